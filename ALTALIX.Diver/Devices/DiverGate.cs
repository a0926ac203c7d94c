using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.Interfaces;
using ALTALIX.Diver.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace ALTALIX.Diver.Devices
{
    public class DiverGate : IDisposable
    {
        private const int DEEP_SLEEP_RETRIES = 5;
        private const string DATA_MODE_ESCAPE_SEQUENCE = "+++";
        private const int BUFFER_SIZE = 512;
        private const int DEFAULT_RECEIVE_TIMEOUT_IN_SECONDS = 30;
        private const int DEFAULT_SCAN_TIMEOUT_IN_SECONDS = 120;
        private const int DEFAULT_SCAN_DURATION_IN_SECONDS = 29;
        private const int DIVERGATE_SEND_DELAY = 80;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static, so shared by every DiverGate; null disables traffic logging.
        /// </summary>
        public static string CommunicationLogDirectory = null;
        public DiverGateMode Mode { get; private set; }
        /// <summary>
        /// True only after both command mode and a serial number were obtained.
        /// </summary>
        public bool Identified { get => Mode != DiverGateMode.Unkown && !String.IsNullOrEmpty(SerialNumber); }
        public string SerialNumber { get; private set; }
        public DateTime? LastScan { get; private set; }
        public byte? CommSessionDuration { get; internal set; }
        public byte? WakeupSessionDuration { get; internal set; }
        public Dxt LastConnectedDxt { get; internal set; }

        public bool ScanRequired
        {
            get
            {
                if (LastScan.HasValue)
                {
                    var span_since_last_scan = DateTime.Now - LastScan.Value;
                    // When CommSessionDuration is null the comparison is false, so after one scan
                    // no rescan is required. Example: duration 120, last scan 130 s ago gives
                    // true; 60 s ago gives false.
                    return span_since_last_scan.TotalSeconds >= CommSessionDuration && CommSessionDuration.HasValue;
                }

                // Never scanned, so a scan is always required.
                return true;
            }
        }

        public ReadOnlyCollection<string> ScannedDxts { get => scannedDxts.AsReadOnly(); }
        public bool IsConnected { get => Connection != null && Connection.IsOpen; }

        public int? DefaultTimeoutInSeconds
        {
            get
            {
                if (Connection != null)
                    return Connection.DefaultTimeoutInSeconds;

                return null;
            }
        }

        private List<byte> receiveBuffer = new List<byte>();
        private List<string> scannedDxts = new List<string>();
        /// <summary>
        /// Fixed per instance, so all traffic of one gateway appends to a single file.
        /// </summary>
        private readonly string communicationLogFilename = $"Communication_{DateTime.Now.ToString("yyyy-MM-dd HHmmss fffff")}.log";

        private IConnection Connection = null;
        private bool disposed;
        private int diverGateSendDelay;

        /// <summary>
        /// The constructor already talks to the device and blocks for up to the read timeouts.
        /// Callers must check Identified, since a silent gateway does not make it throw.
        /// </summary>
        public DiverGate(IConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("Connection");
            }

            if (!connection.IsOpen)
            {
                throw new ArgumentException("The connection is not connected");
            }

            this.Connection = connection;

            Initialize();
        }

        /// <summary>
        /// Command mode must come first because Identify and the SR settings are command-mode
        /// requests. Each failed step returns quietly, leaving Identified false instead of
        /// throwing.
        /// </summary>
        private void Initialize()
        {
            // First we need to get the GateS into command mode
            ForceIntoCommandMode();

            if (Mode == DiverGateMode.Unkown)
            {
                // If we cannot force the gates into command mode, then it is not responding.. 
                return;
            }

            // Check if the DiverGate is responding and check the returned serial number
            Identify();

            if (String.IsNullOrEmpty(SerialNumber))
            {
                // If we cannot get the Serial Number, it is not responding anymore either and or there is a cummincation failure..
                // Lets just assume it does and abort the initialization
                return;
            }

            // We can define the state transmission settings once we know we can talk to the DiverGate
            DetermineSRSettings();
        }

        ~DiverGate()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only acts while Mode is Unknown. Mode stays Unknown when neither reply matches, which
        /// makes Initialize stop.
        /// </summary>
        private void ForceIntoCommandMode()
        {
            log.Info($"[{Connection.EndPoint}] : Force into command mode");
            // According to the Datasheets the DiverGate enters the Data mode after power on..

            if (Mode == DiverGateMode.Unkown)
            {
                // Refreshing failed or was not yet tried or we just want to make sure the mode is set to data
                byte startControlCharacter = 0xAB;
                byte stopControlCharacter = 0xCD;
                byte commandResponseMessageLength = 0x02;

                // Sending the Escape squene to make the Diver gate enter COMMAND mode, this only works is the DiverGate is already in DATA mode
                var escapeSequenceData = new List<byte>();

                // Request frame: 0xAB, the escape sequence bytes, 0xCD.
                escapeSequenceData.Add(startControlCharacter);
                escapeSequenceData.AddRange(EndianBitConverter.Big.GetBytes(DATA_MODE_ESCAPE_SEQUENCE));
                escapeSequenceData.Add(stopControlCharacter);

                var dataModeEscapeSequence = escapeSequenceData.ToArray();

                Write(dataModeEscapeSequence);

                // This response is returned when the Diver-Gate is in DATA mode
                var response = Read();

                if (response != null)
                {
                    // Accepted reply: at least 5 bytes, 0xAB at index 0, 0xCD at index 4 and
                    // length byte 0x02 at index 3.
                    if (response.Length >= 5 && response[0] == startControlCharacter && response[4] == stopControlCharacter && response[3] == commandResponseMessageLength)
                    {
                        Mode = DiverGateMode.Command;
                        log.Info($"[{Connection.EndPoint}] : Was in \"Command\" mode");
                        return;
                    }
                    else
                    {
                        log.Info($"[{Connection.EndPoint}] : Unkown response:{ String.Join(",", response.Take(4).Select(b => b.ToString("X2"))) }");
                    }
                }
                else
                {
                    // When the Diver-Gate is already in COMMAND mode, we are done
                    // When doing a consequtive send, we should get the response
                    Write(dataModeEscapeSequence);

                    var response2 = Read();
                    if (response2 != null && response2.Length >= 5 && response2[0] == startControlCharacter && response2[4] == stopControlCharacter && response2[3] == commandResponseMessageLength)
                    {
                        Mode = DiverGateMode.Command;
                        log.Info($"[{Connection.EndPoint}] : Was in \"Data\" mode");
                        return;
                    }

                    log.Info($"[{Connection.EndPoint}] : Did not get a confirmation response to confirm it is in command mode now");
                }
            }
        }

        private void Identify()
        {
            var getSerialnumber = new GetSerialNumber();
            log.Info($"[{Connection.EndPoint}] : Identifying the DiverGate");

            try
            {
                getSerialnumber.Execute(this);

                // Any failure, thrown or reported, leaves SerialNumber unset and is only logged.
                if (getSerialnumber.ResponseStatus != ResponseStatus.Succes)
                {
                    throw new Exception($"Failed to retrieve the Diver-Gate serial number: { getSerialnumber.ResponseStatus.ToString() }");
                }

                SerialNumber = getSerialnumber.SerialNumber;

                log.Info($"[{Connection.EndPoint}] : Was identified as “{ SerialNumber }”");
            }
            catch (Exception e)
            {
                log.Error($"[{Connection.EndPoint}] : Failed to identify", e);
            }
        }

        private void DetermineSRSettings()
        {
            var getSRParameters = new GetSRParameters();
            LogInfo("Try to retrieve the SR settings");

            // Setting some default session data, in the case that the retrieval of the SR settings failed
            // These defeault values are test values
            WakeupSessionDuration = DEFAULT_SCAN_DURATION_IN_SECONDS;
            CommSessionDuration = DEFAULT_SCAN_TIMEOUT_IN_SECONDS;

            try
            {
                getSRParameters.Execute(this);
            }
            catch { /* Do not throw an error, and default dates will be used */ }

            if (getSRParameters.ResponseStatus == ResponseStatus.Succes)
            {
                LogInfo($"SR settings retrieved WakupSessionDuration {WakeupSessionDuration} & CommSessionDuration {CommSessionDuration}");
            }
            else
                LogWarning($"Failed to determin the SR setting, using the default WakupSessionDuration {WakeupSessionDuration} & CommSessionDuration {CommSessionDuration}");
        }

        public void Write(byte[] data)
        {
            if (!Connection.IsOpen)
            {
                throw new IOException("The connection is not opened anymore");
            }

            // The diver-gate is not always ready when we for example send the escape sequence after a receive
            // We need to "wait" before we can send something..
            System.Threading.Thread.Sleep(DIVERGATE_SEND_DELAY);

            Connection.Write(data, 0, data.Length);

            // Write discards unconsumed bytes buffered by the Read*Response methods, so a reply to
            // this command is never parsed together with leftovers of an earlier one.
            receiveBuffer.Clear();

            LogCommunication(data, false);
        }

        /// <summary>
        /// Busy-polls DataAvailable without sleeping and returns the first chunk read, up to 512
        /// bytes, not a complete frame. Returns null on a closed connection, a timeout or a
        /// zero-byte read. It does not touch receiveBuffer.
        /// </summary>
        public byte[] Read(int? timeoutInSeconds = null)
        {
            if (!Connection.IsOpen)
            {
                return null;
            }

            if (!timeoutInSeconds.HasValue)
            {
                // No timeout specified, use the connections default
                if (Connection != null)
                    timeoutInSeconds = Connection.DefaultTimeoutInSeconds;
                else
                    timeoutInSeconds = DEFAULT_RECEIVE_TIMEOUT_IN_SECONDS;
            }

            var start = DateTime.Now;

            while ((DateTime.Now - start).TotalSeconds <= timeoutInSeconds)
            {
                // Check if we still have some data in the buffer, data might already read when using the response functions
                if (Connection.DataAvailable)
                {
                    var buffer = new byte[BUFFER_SIZE];

                    var bytesRead = Connection.Read(buffer, 0, buffer.Length);

                    if (bytesRead > 0)
                    {
                        var dataReceived = new byte[bytesRead];
                        Buffer.BlockCopy(buffer, 0, dataReceived, 0, dataReceived.Length);

                        LogCommunication(dataReceived, true);

                        return dataReceived;
                    }

                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Check if the diver gate was in command mode and check if the data contains any valid response frames
        /// </summary>
        /// <param name="timeoutInSeconds"></param>
        /// <returns></returns>
        public byte[] ReadCommandModeResponse(int? timeoutInSeconds = null)
        {
            // We only support a DiverGate command response when the diver has been taking to he DiverGate in command mode
            if (Mode != DiverGateMode.Command)
            {
                return null;
            }

            while (true)
            {
                // Find the next response frame in the received data
                // We do not Read until timout, but only once to get the latests available data set, avoiding a possible block getting the latest available date

                // Drop the first bytes, we received a response which might be a response frame but might also be an error response
                // Just drop the bytes until we find a start controle character
                var startControlByte = receiveBuffer.IndexOf((byte)0xAB);

                // A trimmed buffer puts the start byte at index 0.
                if (startControlByte > 0)
                {
                    receiveBuffer.RemoveRange(0, startControlByte);

                    startControlByte = receiveBuffer.IndexOf((byte)0xAB);
                }

                var stopControlByte = receiveBuffer.IndexOf((byte)0xCD);

                // If we find a start byte followd by a stop byte, we found a command response message..
                if (startControlByte != -1 && stopControlByte != -1)
                {
                    var length = stopControlByte - startControlByte + 1;
                    var data = new byte[length];

                    receiveBuffer.CopyTo(0, data, 0, data.Length);
                    receiveBuffer.RemoveRange(0, data.Length);

                    return data;
                }
                else
                {                    
                    // If we did not find any start or ending byte, or when the connection is closed, return the data in the buffer
                    if (!Connection.IsOpen)
                    {
                        var result = receiveBuffer.ToArray();

                        receiveBuffer.Clear();

                        return result;
                    }

                    // Add received data to the buffer
                    var buffer = new byte[BUFFER_SIZE];
                    int bytesRead = -1;

                    // An explicit timeout uses the timed read overload; otherwise the connection's
                    // own read behaviour applies.
                    if (timeoutInSeconds.HasValue)
                    {
                        bytesRead = Connection.Read(buffer, 0, buffer.Length, timeoutInSeconds.Value);
                    }
                    else
                    {
                        bytesRead = Connection.Read(buffer, 0, buffer.Length);
                    }

                    // A zero-byte read returns null but keeps the buffered bytes for the next
                    // call.
                    if (bytesRead <= 0)
                    {
                        return null;
                    }

                    var data = new byte[bytesRead];
                    Buffer.BlockCopy(buffer, 0, data, 0, data.Length);

                    LogCommunication(data, true);

                    receiveBuffer.AddRange(data);
                }
            }
        }

        /// <summary>
        /// Check if we are in data mode and check if the data represents a valid UART frame
        /// </summary>
        /// <param name="timeoutInSeconds"></param>
        /// <returns></returns>
        public UARTFrame ReadDataModeResponse(int? timeoutInSeconds = null, bool checkForTelitMac = true)
        {
            UARTFrame result = null;

            if (!Connection.IsOpen)
            {
                return result;
            }

            if (!timeoutInSeconds.HasValue)
            {
                // No timeout specified, use the connections default
                if (Connection != null)
                    timeoutInSeconds = Connection.DefaultTimeoutInSeconds;
                else
                    timeoutInSeconds = DEFAULT_RECEIVE_TIMEOUT_IN_SECONDS;
            }

            // Outside data mode the result is always null.
            if (Mode == DiverGateMode.Data)
            {
                var start = DateTime.Now;

                while ((DateTime.Now - start).TotalSeconds <= timeoutInSeconds)
                {
                    // Check if we have any data left in our receive buffer
                    // This is not be possible, but just to make sure we won`t block waiting for a new value..
                    if (Connection.DataAvailable)
                    {
                        var data = new byte[BUFFER_SIZE];

                        var bytesRead = Connection.Read(data, 0, data.Length);

                        if (bytesRead > 0)
                        {
                            var dataReceived = new byte[bytesRead];
                            Buffer.BlockCopy(data, 0, dataReceived, 0, dataReceived.Length);

                            LogCommunication(dataReceived, true);

                            receiveBuffer.AddRange(dataReceived);
                        }
                        else
                        {
                            // A zero-byte read ends the wait with whatever was decoded before.
                            break;
                        }
                    }

                    // Loop until we have found a valid frame type
                    while (receiveBuffer.Count > 5)
                    {
                        // Check if is a valid frame-type
                        UartFrameType frameType = (UartFrameType)Enum.ToObject(typeof(UartFrameType), receiveBuffer[0]);

                        if (Enum.IsDefined(typeof(UartFrameType), frameType))
                        {
                            // Alright, seems to be a valid frame type, but it could just be data in the data, check the telit header data
                            if (
                                    // When we are in data mode, check the telit MAC header..
                                    (checkForTelitMac && receiveBuffer[1] == 0 && receiveBuffer[2] == 0x15 && receiveBuffer[3] == 0x4F && receiveBuffer[4] == 0x10) ||
                                    // other frametype don`t have the telit mac header..
                                    (!checkForTelitMac)
                                )
                            {
                                // We have a valid frame type and maybe found a valid mac address,  lets see if a valid UART frame can be decoded
                                break;
                            }
                        }

                        receiveBuffer.RemoveAt(0);
                    }

                    // Based on the data type determin the length of the uartframe based on the data available
                    uint? expectedFrameLength = null;

                    // At least 10 bytes are needed before a UART frame is decoded.
                    if (receiveBuffer.Count >= 10)
                    {
                        try
                        {
                            result = new UARTFrame(receiveBuffer.ToArray());
                        }
                        catch (Exception e)
                        {
                            LogError("Error in creating the uart frame", e);
                            // A decode failure ends the wait with the result of an earlier pass,
                            // if any.
                            break;
                        }

                        // Let`s see if we have an other supported frame type
                        if (result.FrameType == UartFrameType.Data)
                        {
                            DxtFrame dxtFrame = null;

                            try
                            {
                                dxtFrame = new DxtFrame(result.Payload);
                            }
                            catch { }

                            if (dxtFrame != null)
                            {
                                // When the payload is an DXT-frame
                                // The 9 bytes before the payload and 2 bytes after it
                                expectedFrameLength = (uint)(9 + dxtFrame.Length + 2);
                            }
                        }
                        else if (result.FrameType == UartFrameType.DxtIdentification || result.FrameType == UartFrameType.StartCommunication)
                        {
                            // Always 10 bytes, so skip this byte
                            expectedFrameLength = 11;
                        }
                        else if (result.FrameType == UartFrameType.HayesResponse)
                        {
                            // The Hayes response frame has an unkown length, read till the response is "OK|Error" or timeout
                            expectedFrameLength = (uint)receiveBuffer.Count;
                        }
                        else
                        {
                            // Any other defined frame type escapes to the caller as
                            // NotSupportedException.
                            throw new NotSupportedException();
                        }
                    }

                    if (expectedFrameLength.HasValue && receiveBuffer.Count >= expectedFrameLength)
                    {
                        // quick check if we have a stop character, if not we are probably out of sync again..
                        var stop = (UartFrameType)Enum.ToObject(typeof(UartFrameType), receiveBuffer[(int)expectedFrameLength.Value - 1]);
                        var isStopDefined = Enum.IsDefined(typeof(UartFrameType), stop);

                        // We have more bytes then needed, skipping the read byte function..
                        // based on the expected length, remove expectedFrameLength bytes from the receive buffer
                        receiveBuffer.RemoveRange(0, (int)expectedFrameLength);

                        // Now return the frame short cutting the read until timeout function
                        break;
                    }

                    // Still wait until we have enough bytes received, the data might still be in the receive buffer
                    Thread.Sleep(100);
                }
            }

            return result;
        }

        public void Disconnect(bool goIntoDeepSleep = true)
        {
            // Assume that we are in command mode, and try to send the deep sleep command
            if (goIntoDeepSleep)
            {
                try
                {
                    LogInfo("Disconnecting");

                    if (LastConnectedDxt != null)
                    {
                        LastConnectedDxt.Disconnect();
                    }

                    // We need to be in command mode to send the deep sleep command
                    SetMode(DiverGateMode.Command);

                    // Try to send the deep sleep command
                    for (int i = 0; i < DEEP_SLEEP_RETRIES; i++)
                    {
                        if (!IsConnected)
                        {
                            LogInfo("No need to send Deep Sleep since the connection was already lost");
                            break;
                        }

                        LogInfo("Sending Deep Sleep Command");

                        var deepsleep = new DeepSleep();

                        try
                        {
                            deepsleep.Execute(this);
                        }
                        catch (Exception e) { LogError("Error in sending the deep sleep command", e); }

                        if (deepsleep.ResponseStatus == ResponseStatus.Succes)
                        {
                            LogInfo("Sended Deep Sleep Command");
                            break;
                        }
                        else
                        {
                            LogWarning("Sending Deep Sleep Command was unsuccesfull");
                        }

                        System.Threading.Thread.Sleep(1000);
                    }

                    LogInfo("Disconnected");
                }
                catch (Exception e)
                {
                    LogError("Error during disconnecting", e);
                }
            }

            // Closes the connection whether or not deep sleep was requested or succeeded.
            if (Connection != null && Connection.IsOpen)
            {
                Connection.Close();
            }
        }

        /// <summary>
        /// Unknown is neither a valid target nor a valid starting mode. Asking for the current mode
        /// does nothing.
        /// </summary>
        public void SetMode(DiverGateMode mode)
        {
            if (mode == DiverGateMode.Unkown)
            {
                throw new Exception("Cannot set the mode to unkown");
            }

            if (Mode == DiverGateMode.Unkown)
            {
                throw new Exception("Current mode is unkown");
            }

            if (Mode == mode)
            {
                return;

            }

            var previousMode = Mode;

            LogInfo($"Changing from \"{previousMode.ToString()}\" to \"{mode.ToString()}\" mode");

            if (mode == DiverGateMode.Command)
            {
                // Switch to command mode using escape sequence (3 times plus character)
                Write(EndianBitConverter.Big.GetBytes(DATA_MODE_ESCAPE_SEQUENCE));

                // 1 s pause after the escape sequence.
                System.Threading.Thread.Sleep(1000);

                Mode = DiverGateMode.Command;

                LogInfo($"Changed from \"{ previousMode.ToString() }\" to \"{ Mode.ToString()}\" mode");
            }
            else if (mode == DiverGateMode.Data)
            {
                // Switch to the command mode using the ESC? command
                var dataModeCommand = new SetDataMode();

                // Mode changes only on a successful reply; otherwise it keeps its previous value
                // and the method throws.
                dataModeCommand.Execute(this);

                System.Threading.Thread.Sleep(1000);

                if (dataModeCommand.ResponseStatus == ResponseStatus.Succes)
                {
                    Mode = DiverGateMode.Data;
                    LogInfo($"Changed from \"{ previousMode.ToString() }\" to \"{ Mode.ToString() }\" mode");
                }
                else
                {
                    throw new Exception("Failed to switch GateS Mode");
                }
            }
        }

        public void ScanForDxts()
        {
            if (!ScanRequired)
            {
                throw new Exception("No scann is required at this time");
            }

            if (Mode != DiverGateMode.Command)
            {
                SetMode(DiverGateMode.Command);
            }

            LogInfo($"Scanning for Dxt's");

            var scan = new ScanForDXT();

            // The list is cleared before the scan, so a failed scan leaves it empty.
            scannedDxts.Clear();

            try
            {
                scan.Execute(this);
            }
            catch (Exception e)
            {
                LogError("Error during scanning of dxts", e);
            }

            if (scan.ResponseStatus == ResponseStatus.Succes)
            {
                // LastScan moves only on success, so ScanRequired stays as it was after a failure.
                LastScan = DateTime.Now;

                if (scan.DXTs.Count == 0)
                {
                    LogInfo("No Dxt's found during scan");
                    return;
                }

                scan.DXTs.ForEach((mac) =>
                {
                    LogInfo($"Found DXT {mac} during scanning");
                    // A MAC reported more than once is stored once.
                    if (!scannedDxts.Contains(mac))
                    {
                        scannedDxts.Add(mac);
                    }
                });
            }
            else
            {
                LogWarning("Failed to scan for DXTs");
                throw new Exception($"The command to scan for DXTs returned {scan.ResponseStatus.ToString()}");
            }
        }

        public string LogPrefix { get => $"[{Connection.EndPoint}][{SerialNumber}]"; }

        private void LogCommunication(byte[] data, bool received)
        {
            try
            {
                // Logging happens only when the directory is an absolute, already normalised path.
                // A relative path such as "logs" resolves to something else and disables it.
                var doLog = CommunicationLogDirectory != null && Path.GetFullPath(CommunicationLogDirectory) == CommunicationLogDirectory;

                if (doLog)
                {
                    var directory = CommunicationLogDirectory;

                    if (!Directory.Exists(CommunicationLogDirectory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    using (var stream = File.Open(Path.Combine(directory, communicationLogFilename), FileMode.Append, FileAccess.Write))
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.WriteLine(received ? $"[IN]  { DateTime.Now.ToString("HH:mm:ss:fff dd-MM-yyyy") }" : $"[OUT] { DateTime.Now.ToString("HH:mm:ss:fff dd-MM-yyyy") }");

                        for (int i = 0; i < data.Length; i++)
                        {
                            // 16 bytes per line.
                            if (i != 0 && i % 16 == 0) // We are 16 tot the next line
                            {
                                writer.WriteLine();
                            }

                            writer.Write($"0x{ data[i].ToString("X2") }, ");
                        }

                        writer.WriteLine();
                        writer.WriteLine();
                    }
                }
            }
            catch (Exception e)
            {
                LogWarning($"Unabole to log the communication: `{e.Message}`");
            }

        }

        public void LogInfo(string message) => log.Info($"{LogPrefix} : {message}");
        public void LogWarning(string message) => log.Warn($"{LogPrefix} : {message}");
        public void LogError(string message, Exception e) => log.Error($"{LogPrefix} : {message}", e);

        #region IDisposable Support
        /// <summary>
        /// Disposes the connection without sending deep sleep. The finalizer path leaves the
        /// connection alone.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (Connection != null)
                    {
                        Connection.Dispose();
                        Connection = null;
                    }
                }

                disposed = true;
            }
        }
        #endregion
    }
}
