/*
 * Dxt forwards connection settings and commands to a serial logger connection that it creates
 * itself, so callers work through one object.
 */
using System;

namespace DiverOffice.BL
{      
    public class Dxt
    {
        /// <summary>
        /// Held through the ILoggerConnection interface, but it is a SerialConnection created in
        /// the constructor.
        /// </summary>
        private ILoggerConnection m_conn;

        #region Constructor

        public Dxt()
        {
            try
            {
                this.m_conn = new SerialConnection();               
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true whatever the connection does, and the other setters and the connect,
        /// disconnect and terminate methods below do the same.
        /// </summary>
        public bool SetConnectedDevice(TypeOfConnectedDevice connectedDevice)
        {
            this.m_conn.SetConnectedDevice(connectedDevice);
            return true;
        }

        public bool SetComportTimeout(int comportTimeout)
        {
            this.m_conn.SetComportTimeout(comportTimeout);
            return true;
        }

        public bool SetCommunicateToDiver(bool communicateToDiver)
        {
            this.m_conn.SetCommunicateToDiver(communicateToDiver);
            return true;
        }

        public bool SetDxtAddress(byte[] address)
        {
            this.m_conn.SetDxtAddress(address);
            return true;
        }
     

        public bool SetDiverGateInScanningMode(bool ScanOn)
        {         
            this.m_conn.SetDiverGateInScanningMode(ScanOn);
            return true;
        }

        /// <summary>
        /// Unlike the setters, this passes on the connection's own success result along with the
        /// received bytes.
        /// </summary>
        public bool SendCommandToDxt(byte[] sendCommand, byte[] expectedData, out byte[] receivedData)
        {
            return this.m_conn.SendAndReceive(sendCommand, expectedData, out receivedData);
        }

        public byte[] EmptyComportBuffer()
        {
            return this.m_conn.EmptyComportBuffer();
        }

        public bool TerminateScanningProcess()
        {          
            this.m_conn.TerminateScanningProcess();
            return true;
        }

        public bool DisconnectFromDiverGate()
        {
            this.m_conn.Disconnect();
            return true;
        }
        public bool ConnectToDiverGate()
        {
            this.m_conn.Connect();
            return true;
        }
		#endregion
	}
}
