/*
 * Contract for a connection to a logger: connecting, including at a chosen baud rate for data
 * download, sending commands and reading replies, clearing the port buffer, and setting the
 * timeout, device type, address, logger type and scanning mode.
 */
namespace DiverOffice.BL
{
    public interface ILoggerConnection
    {
        bool Connect();
        bool ConnectForDataDownload(Baudrate baudRate);
        void Disconnect();
        byte[] EmptyComportBuffer();
        TypeOfConnectedDevice GetConnectedDevice();
        DxtController.DiverType GetDxtDiverType();
        /// <summary>
        /// The byte overload returns a bool and is given the expected reply, while the string
        /// overloads return nothing and are given an expected length.
        /// </summary>
        bool SendAndReceive(byte[] bytesCommand, byte[] expectedData, out byte[] obytesReceived);
        void SendAndReceive(string strCommand, int nExpectedDataLength, out byte[] obytesReceived);
        void SendAndReceive(string strCommand, int nExpectedDataLength, out string ostrReceived);
        void SetCommunicateToDiver(bool CommunicateToDiver);
        void SetComportTimeout(int ComportTimeout);
        void SetConnectedDevice(TypeOfConnectedDevice connectedDevice);
        void SetDiverGateInScanningMode(bool ScanOn);
        void SetDxtAddress(byte[] dxtAddress);
        void SetDxtDiverType(DxtController.DiverType DiverType);
        void SetLoggerTypeId(int typeID);
        void TerminateScanningProcess();
    }
}
