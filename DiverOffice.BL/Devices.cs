using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// Communication devices and the baudrates used with them.
    /// </summary>
    public class Devices
    {
        // The device last connected
        private TypeOfConnectedDevice connectedDevice;


        #region Properties

        public TypeOfConnectedDevice ConnectedDevice
        {
            get { return connectedDevice; }
            set { connectedDevice = value; }
        }

        #endregion
    }
}
