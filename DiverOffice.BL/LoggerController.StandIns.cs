// Stand-in: the commands of the smart interface cable and the memory place of a Diver's factory
// calibration data appear nowhere in this code or in 004, so these members report that the
// cable gave no answer and that the logger holds no such data. They are only reached from the
// Diver window with a device attached (and the certificate only with a licence).
namespace DiverOffice.BL
{
    public partial class LoggerController
    {
        /// <summary>
        /// Leakage current the smart interface cable reported; empty, as no cable was read.
        /// </summary>
        public string LeakageCurrentSmartInterfaceCable { get; private set; } = string.Empty;

        /// <summary>
        /// Firmware version of the smart interface cable; null means none was read.
        /// </summary>
        public string GetFirmwareVersionSmartInterfaceCable()
        {
            return null;
        }

        /// <summary>
        /// The factory calibration data for a calibration certificate; null with errorNoData set
        /// means nothing was downloaded.
        /// </summary>
        public byte[] DownloadFactoryCalibrationData(out bool errorNoData, out bool cancel)
        {
            errorNoData = true;
            cancel = m_cancelReadData;
            return null;
        }
    }
}
