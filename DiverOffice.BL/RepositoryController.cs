namespace DiverOffice.BL
{
    /// <summary>
    /// Answers questions about what the database holds across the other controllers.
    /// </summary>
    public class RepositoryController
    {
        // KnmiWebservice stores KNMI data on a barometric location named "KNMI " and the station.
        private const string KNMI_LOCATION_PREFIX = "knmi ";

        private static RepositoryController m_repositoryController;

        private RepositoryController()
        {
        }

        public static RepositoryController Instance
        {
            get
            {
                if (m_repositoryController == null)
                {
                    m_repositoryController = new RepositoryController();
                }
                return m_repositoryController;
            }
        }

        /// <summary>
        /// Whether the location is a barometric location holding KNMI data.
        /// </summary>
        public bool IsKNMIBaro(int locationID)
        {
            Location location = LocationController.GetInstance().GetLocation(locationID);
            return location != null && location.IsBaro && location.Name.StartsWith(KNMI_LOCATION_PREFIX, System.StringComparison.Ordinal);
        }
    }
}
