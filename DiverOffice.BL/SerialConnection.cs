/*
 * Sends commands to a logger over a serial port and blocks the caller until a reply is complete, a
 * timeout fires or a port error arrives. The logger is reached either through a reading unit or
 * through a DiverGate. Callers first pick the device, timeout, address and diver type with the Set
 * methods; Connect then opens the port and attaches the DataReceived handler those settings
 * choose. Each SendAndReceive overload clears the read state, wraps and writes the command, then
 * waits on an AutoResetEvent that the handlers, the error handler or the timer signal.
 * allDataReady tells a valid reply apart from a failed wake-up. Replies collect in one shared
 * buffer guarded by lock(this), and each failed attempt closes and reopens the port before
 * retrying.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Management;
using System.Configuration;

namespace DiverOffice.BL
{
    public class SerialConnection : ILoggerConnection
    {
        #region Members

        /// <summary>
        /// ThrowException reports a timeout when this is set. PrepareRead clears it before every
        /// command.
        /// </summary>
        private bool timeOutRead;
        /// <summary>
        /// Maximum number of send attempts. It starts at 5, and SetConnectedDevice lowers it to 2
        /// for a DiverGate.
        /// </summary>
        int m_NumberOfRetries = TIMESOFRETRY;
        
        /// <summary>
        /// Set true when the port opens and before each read. port_ErrorReceived clears it, which
        /// makes CheckDiverResponse signal early and makes ThrowException report a lost connection.
        /// </summary>
        private bool connected;
        /// <summary>
        /// The single wake-up signal between the data, error and timer callbacks on one side and
        /// the blocked receive methods on the other. Each receive method resets it before waiting.
        /// </summary>
        AutoResetEvent autoEvent = new AutoResetEvent(false);
        /// <summary>
        /// Only a callback that has accepted a complete reply sets this true. A wait that ends
        /// while it is still false counts as a failure, whether the cause was a timeout, an error
        /// or a wrong length.
        /// </summary>
        private bool allDataReady;
        /// <summary>
        /// Checked in WrapAndSendCommand: for a reading unit, ids up to and including 11 get a
        /// wake-up byte before each command.
        /// </summary>
        private int loggerTypeId;
        /// <summary>
        /// Grows as each failing step appends its name. The only replacement happens in
        /// InitSettings, which sets it to the application's communication error text when the port
        /// cannot be opened.
        /// </summary>
        private string errorMessage;

        private const int TIMESOFRETRY = 5;
        private const int TIMESOFRETRYDIVERGATE = 2;

        /// <summary>
        /// Milliseconds. InitSettings copies it into the port read and write timeouts at connect
        /// time, and every receive uses it as the timer due time.
        /// </summary>
        private int m_ComportTimeout;
        /// <summary>
        /// Each arriving chunk of data restarts this timer, so the timeout measures silence between
        /// chunks rather than the total reply time.
        /// </summary>
        private System.Threading.Timer timerTimeout;
        private SerialPort port;
        private TypeOfConnectedDevice m_ConnectedDevice;
        private DxtController.DiverType m_DxtDiverType;
        /// <summary>
        /// Expected to hold at least 8 bytes. WrapAndSendCommand copies 8 of them into the frame,
        /// and CheckDiverResponse looks for the whole array in the reply.
        /// </summary>
        private byte[] m_DxtAddress;
        private bool m_CommunicateToDiver;
        
        /// <summary>
        /// Reply length that the data handlers compare against m_BytesInReadBuffer. It is set by
        /// PrepareRead from the length argument or from the pattern length.
        /// </summary>
        private int m_ExpectedDataLength;

        private const int m_ReadBufferSIZE = 2048;
        /// <summary>
        /// Fixed-size buffer that receives all reply bytes. Reads are capped at the free space left
        /// in it, so anything beyond 2048 bytes is never stored.
        /// </summary>
        byte[] m_ReadBuffer = new byte[m_ReadBufferSIZE];
        /// <summary>
        /// Offset of the diver payload inside the buffer. It is 13 behind a DiverGate, matching the
        /// 13-byte header that WrapAndSendCommand builds, and 0 otherwise. CheckDiverResponse
        /// recomputes it from where the address is found.
        /// </summary>
        int m_StartOfDiverResponseInReadBuffer = 13;
        int m_NumBytesInDiverResponse;
        /// <summary>
        /// Fill level of m_ReadBuffer. PrepareRead resets it to 0, so each reply starts at offset
        /// 0.
        /// </summary>
        int m_BytesInReadBuffer = 0;
        
        /// <summary>
        /// When on, port_DataReadDiverGate accepts a reply as soon as the expected pattern appears
        /// anywhere in the buffer, rather than requiring an exact length.
        /// </summary>
        private bool m_DiverGateInScanningMode;

        /// <summary>
        /// Serialises port writes and the drain in EmptyComport. It is separate from lock(this),
        /// which guards the read state shared with the callbacks.
        /// </summary>
        object lockerOfPortWrite = new object();
        /// <summary>
        /// Time of the last read. WrapAndSendCommand measures from it to space out DiverGate
        /// writes.
        /// </summary>
        DateTime m_lastResponseRead = DateTime.Now;
        
        /// <summary>
        /// Byte pattern the DiverGate handler searches for, where 255 in the pattern matches any
        /// byte. Null means no reply is expected.
        /// </summary>
        byte[] m_expectedData = null;
        /// <summary>
        /// Minimum gap in milliseconds between the last read and the next write to a diver through
        /// the DiverGate.
        /// </summary>
        int m_DiverGateSendDelay = 0;
        #endregion


        public SerialConnection()
        {
            // create a timer with timer callback object 
            timerTimeout = new Timer(new TimerCallback(TimeoutHappening), null,
                                      System.Threading.Timeout.Infinite, // Timer will not start count down
                                      m_ComportTimeout);
            // If the DiverGateSendDelay setting is missing or not an integer, the call throws, the
            // empty catch swallows it and the delay stays 0.
            try
            {
                int delay = Convert.ToInt32(ConfigurationManager.AppSettings["DiverGateSendDelay"].Trim());
                m_DiverGateSendDelay = delay;
            }
            catch { }
        }
        /// <summary>
        /// Must be called before Connect, because InitSettings picks the port name, baud rate and
        /// data handler from the device. For example, DiverGate gives a payload offset of 13 and 2
        /// retries.
        /// </summary>
        public void SetConnectedDevice(TypeOfConnectedDevice device)
        {
            m_ConnectedDevice = device;

            //DS5-78 USBLink failed after communicating with DiverGate
            //DiverGate with DS3-53! -> not possible to receice a USBLink anymore
            if (device == TypeOfConnectedDevice.DiverGate)
            {
                m_StartOfDiverResponseInReadBuffer = 13;
                m_NumberOfRetries = TIMESOFRETRYDIVERGATE;
            }
            else
            {
                m_StartOfDiverResponseInReadBuffer = 0;
                m_NumberOfRetries = TIMESOFRETRY;
            }
        }

        /// <summary>
        /// Port timeouts take this value only at the next connect, while each later wait uses it
        /// for the timer.
        /// </summary>
        public void SetComportTimeout(int ComportTimeout)
        {
            m_ComportTimeout = ComportTimeout;
        }

        /// <summary>
        /// Read twice: at connect time it chooses between port_DataReadDiver and
        /// port_DataReadDiverGate, and at send time it decides whether a DiverGate frame is wrapped
        /// around the command.
        /// </summary>
        public void SetCommunicateToDiver(bool CommunicateToDiver)
        {
            m_CommunicateToDiver = CommunicateToDiver;
        }

        public TypeOfConnectedDevice GetConnectedDevice()
        {
            return m_ConnectedDevice;
        }

        public void SetLoggerTypeId(int typId)
        {
            loggerTypeId = typId;
        }

        public void SetDxtAddress(byte[] address)
        {
            m_DxtAddress = address;
        }
        public void SetDxtDiverType(DxtController.DiverType diverType)
        {
            DxtDiverType = diverType;
        }
       
        public DxtController.DiverType GetDxtDiverType()
        {
            return DxtDiverType;
        }

        public DxtController.DiverType DxtDiverType
        {
            get { return m_DxtDiverType; }
            set { m_DxtDiverType = value; }
        }

        public void SetDiverGateInScanningMode(bool ScanOn)
        {
            m_DiverGateInScanningMode = ScanOn;
        }

        #region Public Functions

        /// <summary>
        /// Main Connect function.
        /// </summary>
        public bool Connect()
        {
            // Always returns true; a failure instead surfaces as the CommunicationException that
            // InitSettings throws. The 9600 baud rate is used only for a reading unit, since a
            // DiverGate is fixed at 115200.
            InitSettings(Baudrate.baud9k6);
            return true;
        }
        /// <summary>
        /// The requested baud rate affects only a reading unit.
        /// </summary>
        public bool ConnectForDataDownload(Baudrate baudRate)
        {
            InitSettings(baudRate);
            return true;
        }
        /// <summary>
        /// Disconnect function. 
        /// </summary>
        public void Disconnect()
        {

            // Stops the timer before closing the port, so no timeout fires while the port is shut.
            // The port object is disposed but kept, and the next InitSettings replaces it.
            connected = false;

            if (port != null)
            {
                timerTimeout.Change(System.Threading.Timeout.Infinite, m_ComportTimeout);
                port.Close();
                port.Dispose();
            }
        }

        public void TerminateScanningProcess()
        {
        }
        #endregion

        #region Events and delegates

        /// <summary>
        /// Runs on a thread-pool thread. It wakes the waiter without setting allDataReady, so the
        /// wait counts as a failure.
        /// </summary>
        private void TimeoutHappening(Object state)
        {
            autoEvent.Set();
        }
        #endregion

        #region Private Functions

        #region Error throwing

        /// <summary>
        /// Keeps only the message text of ex, appended to strMessage. All three flags on the new
        /// exception stay false.
        /// </summary>
        private void ThrowException(String strMessage,Exception ex)
        {
            throw new CommunicationException(strMessage + ex.Message);
        }

        /// <summary>
        /// Always throws, choosing the flag from the current state. If timeOutRead is set it throws
        /// with Timeout; if not connected it throws with LostConnection and sets connected back to
        /// true; otherwise it throws with no flag.
        /// </summary>
        private void ThrowException()
        {
            if (timeOutRead)
            {
                timeOutRead = false;
                errorMessage = errorMessage + "ReceiveResponse() \n TimeOut\n";
                CommunicationException comEx = new CommunicationException(errorMessage);
                comEx.Timeout = true;
                throw comEx;
            }

            else
            {
                if (!connected)
                {
                    connected = true;
                    errorMessage = errorMessage + "ReceiveResponse() \n Not connected\n";
                    CommunicationException comEx = new CommunicationException(errorMessage);
                    comEx.LostConnection = true;
                    throw comEx;
                }
                else
                {
                    errorMessage = errorMessage + "ReceiveResponse() \n Error Message From Logger\n";
                    CommunicationException comEx = new CommunicationException(errorMessage);
                    throw comEx;
                }
            }
        }
        #endregion

        /// <summary>
        /// main sending and receiving function.
        /// </summary>
        /// <param name="bytesCommand">Command to be send to logger in bytearray format</param>
        /// <param name="expectedData">bytesarray of expected data </param>
        /// <param name="obytesReceived">received data</param>
        /// <returns>true if succeeded</returns>
        public bool SendAndReceive(byte[] bytesCommand, byte[] expectedData, out byte[] obytesReceived)
        {
            // Sends a raw command and waits for a reply matching expectedData. The loop condition
            // i++ < m_NumberOfRetries allows m_NumberOfRetries + 1 attempts, so a DiverGate with 2
            // retries gets 3. A null expectedData returns true right after the write.
            bool successed = false;
            obytesReceived = null;

            m_expectedData = expectedData;

            try
            {
                int i = 0;
                do
                {
                    SendCommand(bytesCommand, expectedData);
                    
                    if (expectedData == null) // No response  data expected
                    {
                        return true;
                    }
                    
                    // On success the whole buffer is returned from offset 0, headers included.
                    if(ReceiveDiverGateResponse())
                    {
                        obytesReceived = new byte[m_BytesInReadBuffer];
                        Buffer.BlockCopy(m_ReadBuffer, 0, obytesReceived, 0, m_BytesInReadBuffer);
                        return true;
                    }
                    
                    // Partial bytes are handed out but the loop still retries. If every attempt
                    // fails, the method returns false and obytesReceived holds the bytes from the
                    // last attempt.
                    if (m_BytesInReadBuffer > 0) //some data was received -> data in buffer will be used
                    {
                        obytesReceived = new byte[m_BytesInReadBuffer];
                        Buffer.BlockCopy(m_ReadBuffer, 0, obytesReceived, 0, m_BytesInReadBuffer);

                        if (expectedData == null) // No response  data expected
                        {
                            return true;
                        }

                        successed = false; //important to check timeout
                    }

                    else if (expectedData == null) // No response  data expected
                    {
                        return true;
                    }

                    //close and open again the port
                    port.Close();
                    // The same SerialPort object is reopened, so the DataReceived handler stays
                    // attached for the next attempt.
                    port.Open();

                } while (i++ < m_NumberOfRetries);

                return successed;
            }
            catch (System.Exception ex)
            {
                // Any failure, including the CommunicationException from SendCommand, is rethrown
                // with the accumulated message and the name of this method.
                ThrowException(errorMessage + "SendAndReceive\n", ex);
            }
            return successed;
        }

        /// <summary>
        /// The timer is armed and the event reset under lock(this). The wait itself happens outside
        /// the lock, because the callbacks that set the event need lock(this) to run.
        /// </summary>
        private bool ReceiveDiverGateResponse()
        {
            bool response;
            lock (this)
            {
                response = false;
                timerTimeout.Change(m_ComportTimeout, m_ComportTimeout);

                //wait until all data was read
                autoEvent.Reset();
            }
            autoEvent.WaitOne();

            lock (this)
            {
                if (allDataReady)
                {
                    response = true;
                }

                // Stops the timer so no timeout from this wait can fire during the next one.
                timerTimeout.Change(System.Threading.Timeout.Infinite, m_ComportTimeout);
                return response;
            }
        }

        /// <summary>
        /// Help function. Used for Diver functions and for responses with data.
        /// </summary>
        /// <param name="strCommand">Command for diver in string format</param>
        /// <param name="nExpectedDataLength">Number of expected data</param>
        /// <param name="obytesReceived">bytearray of the responsedata</param>
        public void SendAndReceive(string strCommand, int nExpectedDataLength, out byte[] obytesReceived)
        {
            // Sends a diver command and returns only the payload slice that CheckDiverResponse
            // located. It makes at most m_NumberOfRetries attempts, for example 5 for a reading
            // unit. After the last failure, ThrowException() reports the cause from the current
            // state.
            obytesReceived = new byte[0];
            try
            {
                int i = 0;
                do
                {
                    SendCommand(strCommand, nExpectedDataLength);
                    if (ReceiveResponseByte(out obytesReceived))
                    {
                        return;
                    }
                    port.Close();
                    port.Open();

                    i++;
                } while (i < m_NumberOfRetries);
            }
            catch (System.Exception ex)
            {
                ThrowException(errorMessage + "SendAndReceive\n", ex);
            }
            ThrowException();
        }

        /// <summary>
        /// Help Function, used in the debugging mechanism for Airpressure.
        /// </summary>
        /// <param name="strCommand">Command for diver in string format</param>
        /// <param name="nExpectedDataLength">Number of expected data</param>
        /// <param name="ostrReceived">string of the responsedata</param>
        public void SendAndReceive(string strCommand, int nExpectedDataLength, out string ostrReceived)
        {
            // A zero length means no reply is expected, so the method returns right after the
            // write. The CommunicationException thrown after the last attempt is caught below and
            // rethrown with the accumulated message.
            ostrReceived = "";
            
            try
            {
                int i = 0;
                do
                {
                    SendCommand(strCommand, nExpectedDataLength);
                    if (nExpectedDataLength == 0)  // No response  data expected when
                    {
                        return;
                    }
                    if (ReceiveResponse(out ostrReceived)) 
                    {
                        return;
                    }

                    port.Close();
                    port.Open();

                    i++;
                } while (i < m_NumberOfRetries);
                throw new CommunicationException();
            }

            catch (System.Exception ex)
            {
                ThrowException(errorMessage + "SendAndRecieve\n", ex);
            }
            ThrowException();
        }

        /// <summary>
        /// Must run before the write, so reply bytes land from offset 0 and an earlier error or
        /// timeout cannot end the new wait. It also resets RTS and DTR, which the byte[] overload
        /// does not do.
        /// </summary>
        private void PrepareRead(int nExpectedDataLength)
        {
            RTSDTR();
            m_BytesInReadBuffer = 0;
            timeOutRead = false;
            connected = true;
            allDataReady = false;
            m_ExpectedDataLength = nExpectedDataLength;
        }

        /// <summary>
        /// Takes the reply length from the pattern; a null pattern gives 0.
        /// </summary>
        private void PrepareRead(byte[] expectedData)
        {

            m_BytesInReadBuffer = 0;
            timeOutRead = false;
            connected = true;
            allDataReady = false;

            if (expectedData != null)
            {
                m_ExpectedDataLength = expectedData.Length;
            }
            else
            {
                m_ExpectedDataLength = 0;
            }

            m_expectedData = expectedData;
        }
       
        /// <summary>
        /// The same array is passed as both the diver command and the frame, so a direct DiverGate
        /// send writes it unchanged.
        /// </summary>
        private bool SendCommand(byte[] bytesCommand, byte[] expectedData)
        {
            try
            {
                PrepareRead(expectedData);
                WrapAndSendCommand(bytesCommand, bytesCommand);
            }
            catch (System.Exception ex)
            {
                errorMessage = errorMessage + "SendCommand(byte[], byte[])\n" + ex.Message;
                throw new CommunicationException(errorMessage);
            }
            return true;
        }

        private bool SendCommand(byte[] bytesCommand, int nm_ExpectedDataLength)
        {
            try
            {
                PrepareRead(nm_ExpectedDataLength);
                WrapAndSendCommand(bytesCommand, bytesCommand); 
            }
            catch (System.Exception ex)
            {
                errorMessage = errorMessage + "SendCommand(byte[],int)\n" + ex.Message;
                throw new CommunicationException(errorMessage);
            }
            return true;
        }

        /// <summary>
        /// Each character is cast to a byte, keeping its low 8 bits. The frame array is 13 bytes
        /// longer than the command to hold the DiverGate header; a 4-character command gives a
        /// 17-byte frame.
        /// </summary>
        private bool SendCommand(string strDiverCommand, int nExpectedDataLength)
        {
            byte[] diverCommandInBytes = new byte[strDiverCommand.Length];
            byte[] dxtCommand = new byte[13+diverCommandInBytes.Length];

            for (int i = 0; i < strDiverCommand.Length; i++)
            {
                diverCommandInBytes[i] = (byte)strDiverCommand[i];
            }
                        
            try
            {
                PrepareRead(nExpectedDataLength);
                WrapAndSendCommand(diverCommandInBytes, dxtCommand);

            }
            catch (System.Exception ex)
            {
                errorMessage = errorMessage 
                    + "SendCommand(string, int)\n" 
                    + strDiverCommand 
                    + ex.Message;

                throw new CommunicationException(errorMessage);
            }
            return true;
        }

        /// <summary>
        /// Opens a fresh connection, which first disconnects any current one, reads away whatever
        /// bytes are waiting and closes the port. The drained bytes are not returned. The caller
        /// must Connect again before sending.
        /// </summary>
        public byte[] EmptyComportBuffer()
        {
            byte[] response = null;
            try
            {
                Connect();
                EmptyComport();
                Disconnect();
                return response;
            }
            catch (System.Exception ex)
            {
                errorMessage = errorMessage + "SendCommand()\n" 
                                            + "Empty Comport"
                                            + ex.Message;

                throw new CommunicationException(errorMessage);
            }
            
        }

        /// <summary>
        /// Reads exactly the bytes already waiting, without waiting for more. It returns null when
        /// nothing is waiting.
        /// </summary>
        private byte[] EmptyComport()
        {
            byte[] response = null;
            
            int nBytesRead = 0;
            
            lock (lockerOfPortWrite) //protect port access
            {
                nBytesRead = port.BytesToRead;

                if (nBytesRead > 0)
                {
                    response = new byte[nBytesRead];
                    port.Read(response, 0, nBytesRead);
                }
                
                return response;
            }
        }
        private void WrapAndSendCommand(byte[] diverCommandInBytes, byte[] dxtCommandInBytes)
        {
            switch (m_ConnectedDevice)
            {
                case TypeOfConnectedDevice.ReadingUnit:
                    // Index 1 is read, so a reading-unit command needs at least 2 bytes. A wake-up
                    // byte is sent first when that byte equals 67 or loggerTypeId is 11 or lower.
                    if (diverCommandInBytes[1] == 67
                        || loggerTypeId < 11 
                        || loggerTypeId == 11)
                    {
                        byte[] ca = { (byte)LoggerCommand.WakeupCommand[0] };
                        port.Write(ca, 0, 1);
                        System.Threading.Thread.Sleep(LoggerCommand.WaitTimeAfterWakeup);
                    }

                    lock (lockerOfPortWrite)
                    {
                        port.Write(diverCommandInBytes, 0, diverCommandInBytes.Length);
                    }
                    break;
                case TypeOfConnectedDevice.DiverGate:

                    // Frame layout: byte 0 is the start byte, bytes 1 to 8 the address, byte 9 the
                    // command code, byte 10 the length counted from byte 9, byte 11 zero, byte 12
                    // the diver type, and the diver command from byte 13. A 17-byte frame gets 8
                    // in byte 10.
                    if (m_CommunicateToDiver)
                    {
                        string Command = string.Empty;
                        //Send to Diver via DiverGate
                        dxtCommandInBytes[0] = 0x01;        // STX Character
                        dxtCommandInBytes[9] = 0xAB;        // dxt command
                        dxtCommandInBytes[10] = (byte)(dxtCommandInBytes.Length - 9);
                        dxtCommandInBytes[11] = 0x00;       // org diver no. always 0
                        dxtCommandInBytes[12] = (byte)m_DxtDiverType;           // diver Type
                                                                                //fill in commands if any
                        System.Buffer.BlockCopy(diverCommandInBytes, 0, dxtCommandInBytes, 13, diverCommandInBytes.Length);
                        System.Buffer.BlockCopy(m_DxtAddress, 0, dxtCommandInBytes, 1, 8);

                        lock (lockerOfPortWrite)
                        {
                            //if the communication to logger is not smooth adjust this value
                            TimeSpan t = (System.DateTime.Now - m_lastResponseRead);
                            double d = t.TotalMilliseconds;
                            string rest = ", Delay=" + (m_DiverGateSendDelay - (int)d);

                            // With a 100 ms delay and a last read 30 ms ago, this sleeps for 70
                            // ms. Once the gap already exceeds the delay, there is no sleep.
                            if (d < m_DiverGateSendDelay)
                                System.Threading.Thread.Sleep(m_DiverGateSendDelay - (int)d);
                            port.Write(dxtCommandInBytes, 0, dxtCommandInBytes.Length);
                        }
                    }
                    else
                    {
                        // Send direct to DiverGate
                        lock (lockerOfPortWrite)
                        {
                            port.Write(dxtCommandInBytes, 0, dxtCommandInBytes.Length);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the string one byte per character from the payload offset and length that
        /// CheckDiverResponse stored. When the reply is not ready, the string stays empty.
        /// </summary>
        private bool ReceiveResponse(out String ostrReceived)
        {
            bool res = false;
            lock (this)
            {
                ostrReceived = "";
                res = false;
                timerTimeout.Change(m_ComportTimeout, m_ComportTimeout);
                //wait until all data was read
                autoEvent.Reset();
            }
            autoEvent.WaitOne();


            lock (this)
            {
                if (allDataReady)
                {
                    for (int i = m_StartOfDiverResponseInReadBuffer; 
                        i < m_StartOfDiverResponseInReadBuffer + m_NumBytesInDiverResponse; i++)
                        ostrReceived = ostrReceived + ((char)m_ReadBuffer[i]);
                    res = true;
                }

                timerTimeout.Change(System.Threading.Timeout.Infinite, m_ComportTimeout);

                return res;
            }
        }

        /// <summary>
        /// Copies the payload slice that CheckDiverResponse located. obytesReceived is null when
        /// the wait ended without a complete reply.
        /// </summary>
        private bool ReceiveResponseByte(out Byte[] obytesReceived)
        {
            bool res = false;
            lock (this)
            {                                
                timerTimeout.Change(m_ComportTimeout, m_ComportTimeout);
                //wait until all data was read
                autoEvent.Reset();
            }
            autoEvent.WaitOne();

            lock (this)
            {
                if (allDataReady)
                {
                    obytesReceived = new Byte[m_NumBytesInDiverResponse];
                    Buffer.BlockCopy(m_ReadBuffer, m_StartOfDiverResponseInReadBuffer, 
                        obytesReceived, 0, m_NumBytesInDiverResponse);
                    res = true;
                }
                else
                {
                    obytesReceived = null;
                }

                timerTimeout.Change(System.Threading.Timeout.Infinite, m_ComportTimeout);
                
                return res;
            }
        }

        /// <summary>
        /// Filters out end-of-file notifications, so only character arrivals are processed.
        /// </summary>
        private bool IsSerialDataChars(SerialDataReceivedEventArgs e)
        {
            if (e.EventType != System.IO.Ports.SerialData.Chars)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Handler for a reading unit and for diver traffic through a DiverGate. Each chunk
        /// restarts the timeout, is appended to the buffer and is then checked as a whole reply.
        /// </summary>
        private void port_DataReadDiver(object sender, SerialDataReceivedEventArgs e)
        {
            lock (this)
            {
                if (!IsSerialDataChars(e))  
                    return;                 

                timerTimeout.Change(m_ComportTimeout, m_ComportTimeout);
                ReadComportBuffer();
                CheckDiverResponse();
                return;
 
           }
        }
        /// <summary>
        /// Handler for commands sent to the DiverGate itself. It decides completion by searching
        /// for m_expectedData rather than by checksum.
        /// </summary>
        private void port_DataReadDiverGate(object sender, SerialDataReceivedEventArgs e)
        {

            lock (this)
            {
                if (!IsSerialDataChars(e))
                {
                    return;
                }

                timerTimeout.Change(m_ComportTimeout, m_ComportTimeout);

                int bytesRead;

                // With no pattern, the waiting bytes are read into the start of the buffer without
                // advancing m_BytesInReadBuffer, so they are consumed but not kept.
                if (m_expectedData == null)
                {
                    bytesRead = port.BytesToRead;
                    port.Read(m_ReadBuffer, 0, bytesRead);
                }
                else
                {
                    bytesRead = port.Read(m_ReadBuffer, m_BytesInReadBuffer, m_ReadBufferSIZE-m_BytesInReadBuffer);
                    m_BytesInReadBuffer = m_BytesInReadBuffer + bytesRead;
                }

                // In scanning mode, a reply is complete once the pattern is found anywhere. Until
                // then the method keeps waiting for more data or for the timer, rather than
                // signalling a failure.
                if (m_DiverGateInScanningMode)
                {
                    if (m_BytesInReadBuffer >= m_ExpectedDataLength)
                    {
                        byte[] readBuffer = new byte[m_BytesInReadBuffer];
                        byte[] foundBytes = new byte[m_ExpectedDataLength];
                        Buffer.BlockCopy(m_ReadBuffer, 0, readBuffer, 0, m_BytesInReadBuffer);
                        int pos = ByteSearch(readBuffer, m_expectedData, 0, 255, out foundBytes);
                        if (pos != -1)
                        {
                            allDataReady = true;
                            autoEvent.Set();
                            return;
                        }
                    }
                    return;
                }

                else
                {
                    // Outside scanning, only an exact length is checked. With a 6-byte pattern, 4
                    // bytes keep waiting, 6 bytes are searched, and 8 bytes signal a failure.
                    if (m_BytesInReadBuffer >= m_ExpectedDataLength)
                    {
                        if (m_BytesInReadBuffer == m_ExpectedDataLength)
                        {
                            byte[] readBuffer = new byte[m_BytesInReadBuffer];
                            byte[] foundBytes = new byte[m_ExpectedDataLength];
                            Buffer.BlockCopy(m_ReadBuffer, 0, readBuffer, 0, m_BytesInReadBuffer);
                            if (m_expectedData != null)
                            {
                                int pos = ByteSearch(readBuffer, m_expectedData, 0, 255, out foundBytes);
                                if (pos != -1)
                                {
                                    allDataReady = true;
                                    autoEvent.Set();
                                }
                                else
                                {
                                    autoEvent.Set();
                                }
                                return;
                            }
                            return;
                        }
                        else
                        {
                            autoEvent.Set();
                        }
                        return;
                    }
                    return;
                }
            }      
        }

        /// <summary>
        /// Reads at most the free space left in the buffer and records the time for the DiverGate
        /// send delay.
        /// </summary>
        private void ReadComportBuffer()
        {
            int nBytesRead = port.BytesToRead;
            nBytesRead = port.Read(m_ReadBuffer, m_BytesInReadBuffer, m_ReadBufferSIZE - m_BytesInReadBuffer);
            m_BytesInReadBuffer = m_BytesInReadBuffer + nBytesRead;

            m_lastResponseRead = DateTime.Now;
        }

        private void CheckDiverResponse()
        {
            int len = 0;
            byte[] fullResponse;
            if (m_ConnectedDevice == TypeOfConnectedDevice.DiverGate)
            {
                // Behind a DiverGate, the payload is located from the address. It starts 12 bytes
                // after the address start and leaves out the last 2 bytes. With the address at 1
                // and 30 bytes buffered, the payload starts at 13 and is 15 bytes long, leaving
                // bytes 28 and 29 out. m_DxtAddress must be set for this to run.
                if (m_BytesInReadBuffer > 15)
                {
                    byte[] foundBytes = new byte[m_DxtAddress.Length];
                    int nFound = ByteSearch(m_ReadBuffer, m_DxtAddress, 0, 255, out foundBytes);
                    if (nFound <= (m_BytesInReadBuffer - 8))
                    {
                        m_StartOfDiverResponseInReadBuffer = nFound + 12;
                        m_NumBytesInDiverResponse = m_BytesInReadBuffer - (nFound + 14);
                        fullResponse = new byte[m_NumBytesInDiverResponse];
                        Buffer.BlockCopy(m_ReadBuffer, m_StartOfDiverResponseInReadBuffer, fullResponse, 0, m_NumBytesInDiverResponse);

                    }
                    else
                        return;
                }
                else
                    return;
            }
            else
            {
                fullResponse = new byte[m_BytesInReadBuffer];
                Buffer.BlockCopy(m_ReadBuffer, 0, fullResponse, 0, m_BytesInReadBuffer);
                m_NumBytesInDiverResponse = m_BytesInReadBuffer;
            }

            len = fullResponse.Length;
            // The logger's error reply ends the wait as a failure straight away, rather than
            // waiting for the timeout.
            if (len >= LoggerCommand.ErrorResponse.Length && Utility.CompareArray(fullResponse, LoggerCommand.ErrorResponse) == true)
            {
                autoEvent.Set();
                return;
            }
            if (connected == false)
            {
                autoEvent.Set();
                return;
            }
            // A reply must match the expected length exactly. The one exception is a reading unit,
            // which may return 6 extra bytes. Any other longer reply ends the wait as a failure.
            if (fullResponse.Length >= m_ExpectedDataLength)
            {
                if (fullResponse.Length != m_ExpectedDataLength)
                {
                    if (m_ConnectedDevice != TypeOfConnectedDevice.ReadingUnit
                        || fullResponse.Length != (m_ExpectedDataLength + 6))
                    {
                        autoEvent.Set();
                        return;
                    }
                }
                // The checksum computed over every byte except the last is compared with the value
                // derived from the last byte.
                UInt16 BCCCalculated = LoggerCommand.CalculateBCC(fullResponse, fullResponse.Length - 1);
                UInt16 BCCReceived = LoggerCommand.CalculateBCC((UInt16)fullResponse[fullResponse.Length - 1]);
                if (BCCReceived == BCCCalculated)
                {
                    allDataReady = true;
                    autoEvent.Set();
                    return;
                }
                else
                {
                    int nBccLen;
                    // The alternate checksum covers nBccLen bytes and is compared with the byte
                    // that follows them. This comparison only happens when that byte lies before
                    // the end of the reply.
                    UInt16 BCCCalculatedWorkAround = LoggerCommand.CalculateWorkAroundBCC(fullResponse, out nBccLen);

                    //since DiverGate v1.00.04 sometimes the data length does not match;
                    // the checksum calculated with accumulating the excess data will be correct
                    if (nBccLen < (fullResponse.Length - 1))
                    {
                        BCCReceived = LoggerCommand.CalculateBCC((UInt16)fullResponse[nBccLen + 1]);
                        if (BCCCalculatedWorkAround == BCCReceived)
                        {
                            allDataReady = true;
                            autoEvent.Set();
                            return;
                        }
                    }

                    // A 39-byte reply with this fixed four-byte header is accepted even though its
                    // checksum failed.
                    if (fullResponse[0] == 1 && fullResponse[1] == 77 && fullResponse[2] == 50 && fullResponse[3] == 48 && fullResponse.Length == 39)
                    {
                        // Diver version 1cmH2O, 10m Diver  ^
                        allDataReady = true;
                        autoEvent.Set();
                        return;
                    }
                    autoEvent.Set();
                    return;
                }
            }
        
            // A reply shorter than expected is accepted only behind a DiverGate, and only as a
            // 39-byte reply with one of two fixed headers. Anything else returns without
            // signalling, so the wait goes on for more data or the timer.
            if (m_ConnectedDevice == TypeOfConnectedDevice.DiverGate )
            {
                if (fullResponse.Length == 39)
                {
                    if ((fullResponse[0] == 1 && fullResponse[1] == 77 && fullResponse[2] == 50 && fullResponse[3] == 48)
                        || (fullResponse[0] == 1 && fullResponse[1] == 78 && fullResponse[2] == 50 && fullResponse[3] == 52))
                    {
                        // Diver version 1cmH2O, 10m Diver  ^
                        allDataReady = true;
                        autoEvent.Set();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Signals completion when EndOfScan finds its marker in the buffered bytes. Otherwise it
        /// leaves the wait running.
        /// </summary>
        private void FinishedScanning()
        {
            byte[] readBuffer = new byte[m_BytesInReadBuffer];
            Buffer.BlockCopy(m_ReadBuffer, 0, readBuffer, 0, m_BytesInReadBuffer);
            if (EndOfScan(readBuffer))
            {
                allDataReady = true;
                autoEvent.Set();
                return;
            }
            return;
        }
        /// <summary>
        /// A zero expected length completes immediately. Fewer bytes keep waiting, more bytes fail,
        /// and an exact length succeeds only if m_expectedData is found. A null pattern returns
        /// without signalling.
        /// </summary>
        private void CheckDiverGateResponse()
        {
            if (m_ExpectedDataLength == 0)
            {
                allDataReady = true;
                autoEvent.Set();
                return;
            }

            if (m_BytesInReadBuffer < m_ExpectedDataLength)
                return;

            if ( m_BytesInReadBuffer != m_ExpectedDataLength)
            {
                autoEvent.Set();
                return;
            }

            byte[] readBuffer = new byte[m_BytesInReadBuffer];
            byte[] foundBytes = new byte[m_ExpectedDataLength];
            Buffer.BlockCopy(m_ReadBuffer, 0, readBuffer, 0, m_BytesInReadBuffer);
            if (m_expectedData == null)
                return;

            int pos = ByteSearch(readBuffer, m_expectedData, 0, 255, out foundBytes);
            if (pos != -1)
            {
                allDataReady = true;
                autoEvent.Set();
            }
            else
            {
                autoEvent.Set();
            }

        }
        /// <summary>
        /// Clears connected first, so it is true only after Open succeeds. Any existing port is
        /// disposed and replaced, and the handler is chosen from the device settings, so those
        /// settings must be in place beforehand. Any failure replaces errorMessage and throws with
        /// InvalidPort set.
        /// </summary>
        private void InitSettings(Baudrate baudRate)
        {
            connected = false;
            try
            {   
            
                if (port != null)
                {
                    Disconnect();   //to close and dispose the connection
                }
                port = new SerialPort();
                port.ErrorReceived +=
                    new SerialErrorReceivedEventHandler(port_ErrorReceived);
                switch (m_ConnectedDevice)
                {
                    case TypeOfConnectedDevice.ReadingUnit:
                        port.DataReceived +=
                            new SerialDataReceivedEventHandler(port_DataReadDiver);
                        port.PortName = ""+MachineInformation.GetInstance().GetUSBReadingUnitComPort();
                        port.BaudRate = (int)baudRate;
                        break;
                    case TypeOfConnectedDevice.DiverGate:
                        if (m_CommunicateToDiver)
                            port.DataReceived +=
                                new SerialDataReceivedEventHandler(port_DataReadDiver);
                        else
                            port.DataReceived +=
                                new SerialDataReceivedEventHandler(port_DataReadDiverGate);
                        port.PortName = "" + MachineInformation.GetInstance().GetDiverGateComPort();
                        // A DiverGate always runs at 115200 baud, whatever baud rate was
                        // requested.
                        port.BaudRate = 115200;
                        break;
                    default:
                        break;
                }

                RTSDTR();            //initial RTS DTR settings

                port.Parity = Parity.None;
                port.DataBits = 8;
                port.StopBits = StopBits.One;
                port.ReadTimeout = m_ComportTimeout;
                port.WriteTimeout = m_ComportTimeout;
                port.Close();
                port.Open();
                connected =true;
        
            }
            catch (System.Exception)
            {
                // Error occured while initialising connection
                errorMessage = AppStrings.appMsgCommunicationError;
                CommunicationException comException = new CommunicationException(errorMessage);
                comException.InvalidPort = true;
                throw comException;

            }
            
        }

        /// <summary>
        /// Clears connected and wakes the waiter. The wait counts as a failure unless allDataReady
        /// was already set.
        /// </summary>
        private void port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            lock (this)
            {
                errorMessage = errorMessage + "port_ErrorReceived()\n";
                connected = false;
                autoEvent.Set();
            }
        }

        /// <summary>
        /// Returns an empty string for a device type other than a reading unit or a DiverGate.
        /// </summary>
        private string GetComPort()
        {
            string strPort = "";
            switch (m_ConnectedDevice)
            {
                case TypeOfConnectedDevice.ReadingUnit:
                    strPort =  MachineInformation.GetInstance().GetUSBReadingUnitComPort();
                    break;
                case TypeOfConnectedDevice.DiverGate:
                    strPort = MachineInformation.GetInstance().GetDiverGateComPort();
                    break;

            }
            return strPort;
        }
        /// <summary>
        /// Leaves RTS off and DTR on, writing each line only when it differs from the wanted state.
        /// </summary>
        private void RTSDTR()
        {
            if (port.RtsEnable == true)
            {
                port.RtsEnable = false;
            }

            if (port.DtrEnable == false)
            {
                port.DtrEnable = true;
            }
        }

        /// <summary>
        /// Looks for a 9-byte marker, 0x06 followed by eight zero bytes, anywhere in the buffer.
        /// The marker holds no 0xff byte, so the wildcard never applies.
        /// </summary>
        public bool EndOfScan(byte[] buffer)
        {
            
            bool found = false;
            byte wildcard = 0xff;
            byte[] foundBytes = new byte[11];
            
            byte[] searchBytes = new byte[9];
            searchBytes[0] = 0x06;
            for (int i = 1; i < 9; i++)
            {
                searchBytes[i] = 0;
            }
            
            int foundIndex = ByteSearch(buffer, searchBytes, 0, wildcard, out foundBytes);
            if (foundIndex != -1)
            {

                found = true;
            }
           
            return found;            
        }

        /// <summary>
        /// Search for occurence of a searchBytes in a buffer
        /// Buffer values of value wildcard will be treated to match any search bytes
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="searchBytes"></param>
        /// <param name="foundBytes"></param>
        /// <returns></returns>
        public static int ByteSearch(byte[] buffer, 
                               byte[] searchBytes, 
                               int start, 
                               byte wildcard, out byte[] foundBytes)
        { 
            // Returns the index of the first match at or after start, copying the matched bytes
            // into foundBytes. It returns -1 with foundBytes all zero when the inputs are empty,
            // the pattern is longer than the buffer, or start is past the last position where the
            // pattern fits. A pattern byte equal to wildcard matches any buffer byte. For buffer
            // {5,1,2,3} and pattern {1,255,3}, it returns 1 with foundBytes {1,2,3}.
            int found = -1;
            bool loopfound = false;
            foundBytes = new byte[searchBytes.Length];
            for (int i = 0; i < searchBytes.Length; i++)
            {
                foundBytes[i] = 0;
            }

            if ((buffer.Length == 0) || (searchBytes.Length == 0) || 
                (start > buffer.Length - searchBytes.Length) || 
                (buffer.Length < searchBytes.Length))
                return found;
            for (int i = start; i <= buffer.Length - searchBytes.Length; i++)
            {
                if (buffer[i] == searchBytes[0] || searchBytes[0] == wildcard)
                {
                    if (buffer.Length > 1) //searchBytes contains more data than byte[0]
                    {
                        loopfound = true;
                        for (int k = 1; k <= searchBytes.Length - 1; k++)
                        {
                            if (buffer[i + k] != searchBytes[k] && searchBytes[k] != wildcard)
                            {
                                //error occured
                                loopfound = false;
                                break;
                            }
                        }                        
                        if (loopfound == false)
                        {
                            continue;
                        }
                        else
                        {

                            found = i;
                            //if we found it it's time to fill the foundBytes array
                            for (int k = 0; k < searchBytes.Length; k++)
                            {
                                foundBytes[k] = buffer[found + k];
                            }
                           
                            break;                                
                        }
                    }
                    else //only one byte has to be compared and it matches
                    {
                        found = i;                                               
                        break;
                    }
                }
            }
               
            return found;
        }
        #endregion
    }
}
