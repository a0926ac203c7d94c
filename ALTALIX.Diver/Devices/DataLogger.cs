/*
 * Talks to one data logger through a Dxt. Identify must succeed before any command is sent. If the
 * logger kind is unknown, it asks for the serial number first as Baro and then as Diver, and keeps
 * whichever reply matches the expected serial number. The outcome is cached in Identified and
 * IsBaro, and the reported type sets MaxBlockNumber. Send wraps each command in a DiverFrame
 * inside a DxtFrame and retries up to MAX_COMMAND_RETRIES times. RequestAllData and
 * RequestLastData reconnect the Dxt, switch the gateway to data mode and collect DxtFileSection
 * blocks until the comm slot ends, a read returns null, or an EOF block arrives.
 */
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.DataFormats;
using ALTALIX.Diver.Interfaces;
using ALTALIX.Diver.Utilities;
using System;
using System.Linq;
using ALTALIX.Diver.Communication.DataLoggerCommands;
using log4net;
using System.Reflection;

namespace ALTALIX.Diver.Devices
{
    public class DataLogger
    {
        /// <summary>
        /// Shared by all instances. The Log helpers prefix each message with the gateway serial,
        /// the Dxt MAC and the logger serial.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The Dxt which is connected to this DataLogger
        /// </summary>
        public Dxt Dxt { get; private set; }

        /// <summary>
        /// The serial number of the dataLogger
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the dataLogger is a Baro datalogger
        /// If the vaule is true then is a baro
        /// If the value is false then it is not a baro and that means it is a diver logger
        /// If the value is null then there is no response on the diver type yet.
        /// </summary>
        public bool? IsBaro { get; private set; }

        /// <summary>
        /// Null until identification finishes, true once the serial number matched, and false after
        /// a failed match. Once it is false, Identify throws on every call and never probes again.
        /// </summary>
        public bool? Identified { get; private set; }

        /// <summary>
        /// The max number of blocks that can be downloaded from this logger.
        /// This value depends on the logger type
        /// </summary>
        public UInt16 MaxBlockNumber { get; private set; }

        /// <summary>
        /// PrivateSend counts both full resends and read-only passes against this limit.
        /// </summary>
        public const byte MAX_COMMAND_RETRIES = 4;

        /// <summary>
        /// Passing isBaro skips the Baro/Diver probe, and Identify then only confirms the serial
        /// number. MaxBlockNumber starts at 5256, the same value used for unrecognised types, until
        /// identification sets it.
        /// </summary>
        public DataLogger(Dxt dxt, string serialNumber, bool? isBaro = null)
        {
            if (dxt == null)
                throw new ArgumentException("", "Dxt");
            if (string.IsNullOrEmpty(serialNumber))
                throw new ArgumentException("", "SerialNumber");

            Dxt = dxt;
            SerialNumber = serialNumber;
            IsBaro = isBaro;

            //Pre set the max block number. 
            MaxBlockNumber = 5256;
        }

        /// <summary>
        /// The first call may perform extra exchanges to identify the logger, and it throws if
        /// identification fails.
        /// </summary>
        public object Send(IDataLoggerCommand command, object parameter = null)
        {
            Identify();
            return PrivateSend(command, parameter);
        }

        /// <summary>
        /// Needs IsBaro to be set. Identify calls this directly rather than Send, so it does not
        /// call itself again through Send.
        /// </summary>
        private object PrivateSend(IDataLoggerCommand command, object parameter = null)
        {
            if (!IsBaro.HasValue)
                throw new Exception("Before able to send the datalogger should be defined as baro or diver");

            //Set the correct type of the datalogger      
            DataLoggerType type = (IsBaro.Value) ? DataLoggerType.Baro : DataLoggerType.Diver;

            // SupportedDataLoggerType is tested as flags, so a command limited to Diver is
            // rejected for a Baro before anything is sent.
            if (!command.SupportedDataLoggerType.HasFlag(type))
                throw new Exception(string.Format("The DataLogger command \"{0}\" is not supported by {1}", command.Name, type));

            //Create the diverFrame that should be send to the datalogger
            DiverFrame request = command.CreateRequest(parameter);

            //Create the DxtFrame which should be send to the Dxt
            DxtFrame dxtFrame = new DxtFrame(DxtFrameType.DiverFrame, type, request.Serialize());

            // When set, the next pass reads another frame without resending, and that pass still
            // uses up one try.
            bool onlyReadResponseThisTime = false;
            for (int tries = 0; tries < MAX_COMMAND_RETRIES; tries++)
            {
                LogInfo(string.Format("Sending command {0}", request.DiverCommand));

                //Send the dxtFrame to the dxt
                DxtFrame response = null;

                if (!onlyReadResponseThisTime)
                    response = Dxt.Send(dxtFrame);
                else
                    response = Dxt.ReadDxtFrame();

                onlyReadResponseThisTime = false;
                
                // A null response just uses up the try, and the next pass resends the frame.
                if (response != null)
                {
                    // A frame for the other logger type is skipped, and the next frame is read
                    // without resending.
                    if (response.DataLoggerType != type)
                    {
                        LogWarning("The DataloggerType in the response does not match the request");
                        onlyReadResponseThisTime = true;
                        continue;
                    }

                    DiverFrame responseData = null;
                    try
                    {
                        responseData = new DiverFrame(response.Payload);

                        // If the request is not "F", a mismatched reply is logged as an error and
                        // the next frame is read. For "F", the mismatch is only logged and the
                        // flag stays false, so the mismatched reply is still returned below.
                        if (responseData.DiverCommand != request.DiverCommand)
                        {
                            if (request.DiverCommand != "F")
                            {
                                LogWarning("The response was an \"Error\"");
                                onlyReadResponseThisTime = true;
                            }
                            else
                            {
                                LogWarning(string.Format("The response {0} does not match the request {1}", responseData.DiverCommand, request.DiverCommand));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // responseData stays null, so the next pass resends the request.
                        LogWarning("Error in deserializing the response", e);
                    }

                    if (responseData != null && !onlyReadResponseThisTime)
                        return command.GetResponseData(responseData);
                }
        }

            // Reached once every try ended without an accepted reply.
            throw new Exception(string.Format("Unable to execute {0} succesfully", command.GetType().Name));
        }

        public void Identify()
        {
            // Uses the cached result: it returns at once after success and throws at once after
            // failure.
            if (Identified.HasValue)
            {
                if (!Identified.Value)
                    throw new Exception(string.Format("Data logger {0} got a false identification on dxt {1}", SerialNumber, Dxt.Mac));
                else
                    return;
            }

            GetSerialNumberInformationCommand command = new GetSerialNumberInformationCommand();
            // The kind is unknown, so the same serial-number request is sent under each logger
            // type.
            if (!IsBaro.HasValue)
            {
                DiverFrame request = command.CreateRequest(null);
                // The first pass (i == 0) tries Baro and the second tries Diver. The first match
                // wins.
                for (byte i = 0; i < 2; i++)
                {
                    DxtFrame dxtFrame = new DxtFrame(DxtFrameType.DiverFrame, (i == 0) ? DataLoggerType.Baro : DataLoggerType.Diver, request.Serialize());
                    DxtFrame dxtResponse = Dxt.Send(dxtFrame);
                    // A missing reply throws at once, so the other kind is not tried.
                    if (dxtResponse == null)
                        throw new Exception(string.Format("No response from datalogger {0}", SerialNumber));

                    DiverFrame response = new DiverFrame(dxtResponse.Payload);
                    SerialNumberInformation responseData = command.GetResponseData(response) as SerialNumberInformation;

                    string serialNumber = responseData.SerialNumber;
                    if (string.IsNullOrEmpty(serialNumber))
                        throw new Exception("Unable to read the serial number");

                    // The matching reply sets the kind and marks the logger as identified before
                    // the loop stops.
                    if (serialNumber == SerialNumber) // we found the datalogger type
                    {
                        IsBaro = (i == 0);
                        Identified = true;
                        LogInfo(string.Format("Defined as {0}", (IsBaro.Value ? "Baro" : "diver")));
                        SetMaxBlocksBasedOnType(responseData.Type);
                        break;
                    }
                }

                // Neither kind returned the expected serial number, so the failure is cached and
                // reported.
                if (!IsBaro.HasValue)
                {
                    Identified = false;
                    throw new Exception(string.Format("Was unable to identify data logger {0} connected to dxt {1}", SerialNumber, Dxt.Mac));

                }
            }
            
            // Runs only when IsBaro came from the constructor. After a successful probe,
            // Identified is already true and this step is skipped.
            if (!Identified.HasValue)
            {
                SerialNumberInformation data = PrivateSend(command) as SerialNumberInformation;
                string serial = data.SerialNumber;
                if (serial == SerialNumber)
                {
                    Identified = true;
                    SetMaxBlocksBasedOnType(data.Type);
                    return;
                }
                else
                {
                    Identified = false;
                    throw new Exception(string.Format("Unable to identify the {0} {1} on dxt {2}. Found: {3}", (IsBaro.Value) ? "Baro" : "Diver", SerialNumber, Dxt.Mac, serial));
                }
            }
        }

        /// <summary>
        /// Type 14 depends on the logger kind: 1505 blocks for a Baro and 1880 for a Diver. Types
        /// 15 and 16 give 3755. Type 17 and any other type give 5256.
        /// </summary>
        private void SetMaxBlocksBasedOnType(int type)
        {
            UInt16 max = 0;
            switch (type)
            {
                case 14: // Able to calculate it. Need to know the datalogger type. 
                    if (IsBaro.HasValue && IsBaro.Value)
                        max = 1505;
                    else
                        max = 1880;
                    break;

                case 15: // Datalogger diver 2 staps
                case 16: // Datalogger diver 4 staps
                    max = 3755;
                    break;
                    
                case 17: // Baro mini-diver                
                    max = 5256;
                    break;

                default: //Not supported
                    max = 5256;
                    break;

            }
            MaxBlockNumber = max;
        }

        public DxtFileSectionCollection RequestAllData()
        {
           return RequestData(DxtFrameType.AllData);
        }

        public DxtFileSectionCollection RequestLastData()
        {
            return RequestData(DxtFrameType.LastData);
        }

        /// <summary>
        /// Only AllData and LastData frame types are allowed. Every other type throws before any
        /// I/O.
        /// </summary>
        private DxtFileSectionCollection RequestData(DxtFrameType frametype)
        {
            if (frametype != DxtFrameType.AllData && frametype != DxtFrameType.LastData)
                throw new NotSupportedException(string.Format("Only All & LastData are supported not {0}", frametype));

            Identify();

            LogInfo(string.Format("Requesting {0}", frametype));
            DxtFileSectionCollection sectionCollection = new DxtFileSectionCollection();

            // The Dxt is always disconnected first if needed and then connected again, so the
            // download starts on a new connection.
            if (Dxt.Connected)
                Dxt.Disconnect();

            Dxt.Connect(240);
        
            if (Dxt.Gateway.Mode != DiverGateMode.Data)
                Dxt.Gateway.SetMode(DiverGateMode.Data);

            //Bepaal het type dat 
            DataLoggerType type = (IsBaro.Value) ? DataLoggerType.Baro : DataLoggerType.Diver;
            // This request frame carries no payload, only the frame type and the logger kind.
            DxtFrame dxtFrame = new DxtFrame(frametype, type);

            UARTFrame uFrame = new UARTFrame(UartFrameType.Data, Dxt.Mac, dxtFrame.Serialize());
         
            Dxt.Gateway.Write(uFrame.Serialize());

            try
            {
                // The loop ends when the comm slot closes, a read returns null, or an EOF rule
                // below breaks out.
                while (Dxt.InCommSlot)
                {
                    UARTFrame fmResponse = Dxt.Gateway.ReadDataModeResponse(null, true);

                    if (fmResponse == null)
                        break;

                    // Any mismatch in MAC, UART frame type, Dxt frame type or logger type throws.
                    // The catch below turns that into a partial result.
                    if (fmResponse.MacAddress != uFrame.MacAddress)
                        throw new Exception(string.Format("Mac address {0} does not match the expected {1}", fmResponse.MacAddress, uFrame.MacAddress));

                    if (fmResponse.FrameType != uFrame.FrameType)
                        throw new Exception(string.Format("Uart frameType {0} does not match the expected {1}", fmResponse.FrameType, uFrame.FrameType));

                    DxtFrame dxtResponse = new DxtFrame(fmResponse.Payload);

                    if (dxtResponse.FrameType != dxtFrame.FrameType)
                        throw new Exception(string.Format("Dxt frametype {0} does not match the expected {1}", dxtResponse.FrameType, dxtFrame.FrameType));

                    if (dxtResponse.DataLoggerType != dxtFrame.DataLoggerType)
                        throw new Exception(string.Format("DataloggerType {0} does not match the expected {1}", dxtResponse.DataLoggerType, dxtFrame.DataLoggerType));

                    // Reads 88 bytes as a DxtFileSection, starting at index 1 of the serialized
                    // UART frame so that its first byte is skipped.
                    byte[] rawData = new byte[88];
                    Buffer.BlockCopy(fmResponse.Serialize(), 1, rawData, 0, rawData.Length);

                    DxtFileSection sectionData = SerializeHelper.BytesToStruct<DxtFileSection>(rawData);

                    // A section whose serial number is only spaces or nulls is ignored, and
                    // reading continues.
                    if(!string.IsNullOrEmpty(sectionData.SerialNumber.Trim(' ', '\0'))) // dat gaat dus fout als het einde van de blijkt te zijn bereikt
                    {
                        LogInfo(string.Format("Received block #{0} for {1}", sectionData.BlockNumber, sectionData.SerialNumber));

                        // A foreign serial number throws for a Diver. For a Baro, the section is
                        // skipped, or reading stops if that section holds the EOF.
                        if (sectionData.SerialNumber != SerialNumber)
                        {
                            if (type == DataLoggerType.Diver)
                                throw new Exception(string.Format("Serial number {0} does not match the expected {1}", sectionData.SerialNumber, SerialNumber));
                            else if (sectionData.ContainsEOF)
                                break;
                            else
                                continue;
                        }

                        sectionCollection.Add(sectionData);

                        // A Diver stops after adding its EOF section. A Baro keeps reading until
                        // the slot ends or a read returns null.
                        if (type == DataLoggerType.Diver && sectionData.ContainsEOF)
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so the caller receives whatever sections
                // arrived before the failure.
                Dxt.Gateway.LogError(string.Format("Error in requesting {0} for {1}", frametype, SerialNumber), e);
            }
            return sectionCollection;
        }

        /// <summary>
        /// Writes at info level with the same prefix as the warning and error helpers.
        /// </summary>
        private void LogInfo(string message)
        {
            log.Info(string.Format("[{0}][{1}][{2}] : {3}", Dxt.Gateway.SerialNumber, Dxt.Mac, SerialNumber, message));
        }

        private void LogWarning(string message, Exception e = null)
        {
            log.Warn(string.Format("[{0}][{1}][{2}] : {3}", Dxt.Gateway.SerialNumber, Dxt.Mac, SerialNumber, message), e);
        }

        private void LogError(string message, Exception e = null)
        {
            log.Error(string.Format("[{0}][{1}][{2}] : {3}", Dxt.Gateway.SerialNumber, Dxt.Mac, SerialNumber, message), e);
        }
    }
}
