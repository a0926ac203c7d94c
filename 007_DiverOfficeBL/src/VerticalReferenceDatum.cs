namespace DiverOffice.BL
{
    using DiverOffice.DB;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Holds one datum's id, resource key and display name. Nothing can change these values after
    /// construction.
    /// </summary>
    public class VerticalReferenceDatum
    {
        private int m_id = -1;
        private string m_resourceName = string.Empty;
        private string m_guiName = string.Empty;

        public VerticalReferenceDatum(int id, string resourceName, string guiName)
        {
            this.m_id = id;
            this.m_resourceName = resourceName;
            this.m_guiName = guiName;
        }

        /// <summary>
        /// Copies the values read through the source's properties. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public VerticalReferenceDatum(VerticalReferenceDatum verticalReferenceDatum)
        {
            this.m_id = verticalReferenceDatum.ID;
            this.m_resourceName = verticalReferenceDatum.ResourceName;
            this.m_guiName = verticalReferenceDatum.GuiName;
        }

        public int ID
        {
            get
            {
                return this.m_id;
            }
        }

        public string ResourceName
        {
            get
            {
                return this.m_resourceName;
            }
        }

        public string GuiName
        {
            get
            {
                return this.m_guiName;
            }
        }
    }
}
