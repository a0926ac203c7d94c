using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// Communication devices and the baudrates used with them.
    /// </summary>
    public class Devices
    {
        /// <summary>
        /// Records which kind of communication device was connected last.
        /// </summary>
        public enum TypeOfConnectedDevice
        {
            ReadingUnit,
            DiverGate
        }

        /// <summary>
        /// Values are the baud rates themselves, so a cast to int gives the rate.
        /// </summary>
        public enum Baudrate
        {
            baud9k6 = 9600,
            baud19k2 = 19200,
            baud115k2 = 115200
        }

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
