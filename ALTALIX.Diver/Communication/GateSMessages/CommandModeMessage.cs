/*
 * Implements the command-mode request and response exchange with a DiverGate, plus the concrete
 * messages built on it. The abstract base frames a request as START, little-endian opcode, bit
 * mask, a reserved byte, the parameter bytes and STOP. It stuffs and writes the frame, waits for a
 * five-byte acknowledgement, then reads a response that it unstuffs and decodes field by field
 * from a list of ParameterDefinition entries. Subclasses fix the opcode and receive layout in
 * their constructors, may call SetParameters once with send fields and a BitMask, and expose typed
 * getters that index into ReceivedParameters after Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALTALIX.Diver.Devices;
using ALTALIX.Diver.Utilities;
using System.IO;

namespace ALTALIX.Diver.Communication.GateSMessages
{
    /// <summary>
    /// SendParameters can be set only once, and each Deserialize appends to ReceivedParameters.
    /// Subclass getters with fixed indices therefore assume exactly one decoded response, while
    /// ScanForDXT deliberately collects one value per response.
    /// </summary>
    public abstract class CommandModeMessage
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// START and STOP bound every frame. Serialize writes them, and the acknowledgement and
        /// response checks test for them before reading anything else.
        /// </summary>
        public const byte START = 0xAB;
        public const byte STOP = 0xCD;
        public const byte OFFSET = 0x01;
        public const byte STUFF = 0xEF;
        /// <summary>
        /// Written as the byte after the bit mask in every request. It is also compared with the
        /// acknowledged opcode, where the value 0x00FF raises an "Invalid command format" error.
        /// </summary>
        public const byte RESERVED = 0xFF;

        public UInt16 Opcode { get; private set; }
        /// <summary>
        /// Serialized as two little-endian bytes right after the opcode. Subclasses OR
        /// CommandParameter flags into it to mark which send fields hold settings; left unset it is
        /// the enum's zero value.
        /// </summary>
        public CommandParameter BitMask { get; protected set; }
        public AcknownledgeStatus AcknownledgeStatus { get; protected set; }
        /// <summary>
        /// Null until SetParameters runs. Serialize concatenates the arrays in list order with no
        /// length prefixes, so each array must already have its field's exact width.
        /// </summary>
        public List<byte[]> SendParameters { get; private set; }
        public ResponseStatus ResponseStatus { get; protected set; }
        /// <summary>
        /// Fixed by the constructor. Deserialize walks it in order to cut the response into values.
        /// </summary>
        public List<ParameterDefinition> ReceiveParameterDefinitions { get; private set; }
        /// <summary>
        /// Null until the first Deserialize, which creates the list and appends one boxed value per
        /// definition of a supported type. Reading a subclass getter before then throws.
        /// </summary>
        public List<object> ReceivedParameters { get; private set; }
        /// <summary>
        /// Passed to the final response read in Execute. It is null here and overridden by
        /// GetDxtData.
        /// </summary>
        public virtual int? TimeoutInSeconds { get { return null; } }

        protected CommandModeMessage(UInt16 opcode, List<ParameterDefinition> receiveParameterDefinitions)
        {
            Opcode = opcode;
            ReceiveParameterDefinitions = receiveParameterDefinitions;
        }

        /// <summary>
        /// Throws on a second call, so the bytes a constructor builds cannot be replaced later.
        /// </summary>
        protected void SetParameters(List<byte[]> parameters)
        {
            if(SendParameters != null)
            {
                throw new Exception("Cannot set the parameters more than once");
            }

            SendParameters = parameters;
        }

        /// <summary>
        /// Switches the gateway to command mode if needed, sends the frame, and reads
        /// acknowledgements until one matches this opcode with Ack. It then reads and decodes a
        /// single response. A null or short reply at either stage returns quietly, leaving
        /// ResponseStatus and ReceivedParameters as they were.
        /// </summary>
        public virtual void Execute(DiverGate gateway)
        {
            if(gateway.Mode != DiverGateMode.Command)
            {
                gateway.SetMode(DiverGateMode.Command);
            }

            var sendData = Serialize();
            gateway.Write(sendData);

            // Up to five acknowledgement reads are made. An acknowledgement carrying another
            // command's opcode is logged and the next one is read.
            const int maxRetries = 5;
            for(int retry = 0; retry < maxRetries; retry++)
            {
                var ackMessage = gateway.ReadCommandModeResponse();
                // An acknowledgement is five raw bytes: START, opcode low and high, status, STOP.
                // A null reply or one with fewer than five bytes is treated as a timeout.
                if(ackMessage == null || ackMessage.Length < 5)
                {
                    // Timeout
                    return;
                }

                // A framing mismatch is only logged here; the opcode check below still runs on the
                // same bytes.
                if(ackMessage[0] != START || ackMessage[4] != STOP)
                {
                    string error = string.Format("Invalid protocol of the acknownledgement message. Try {0}", retry);
                    if(retry < maxRetries)
                    {
                        log.Warn(error);
                    }
                    else
                    {
                        throw new InvalidDataException(error);
                    }
                }

                // Read straight from the raw acknowledgement without unstuffing, from bytes 1 and
                // 2 in little-endian order.
                var opcode = EndianBitConverter.Little.ToUInt16(ackMessage, 1);
                if(Opcode != opcode)
                {   
                    // Two opcode values end the exchange at once instead of being retried: 0x00FF
                    // throws for a bad command format, and 0 throws for a communication error.
                    if(opcode == RESERVED)
                    {
                        throw new Exception("Invalid command format");
                    } 
                    
                    if(opcode == 0)
                    {
                        throw new Exception("Communication error");
                    }
                    
                    var error = String.Format("The Opcode ({1}) does not match with the sended Opcode ({2}). Try {0}", retry, opcode.ToString(), Opcode.ToString());
                    if (retry < maxRetries)
                    {
                        log.Warn(error);
                        continue;
                    }

                    throw new Exception(error);
                }

                // Byte 3 carries the acknowledgement status. Only Ack ends the loop; any other
                // status throws immediately rather than retrying.
                AcknownledgeStatus = (AcknownledgeStatus) ackMessage[3];
                if(AcknownledgeStatus == AcknownledgeStatus.Ack)
                {
                    break;
                }

                throw new InvalidDataException("The protocol or its parameters are out of range");

            }

            // This read passes TimeoutInSeconds, whereas the acknowledgement reads above pass no
            // timeout argument.
            var message = gateway.ReadCommandModeResponse(TimeoutInSeconds);
            if(message == null)
            {
                // Timeout
                return;
            }

            // Deserialize throws on a framing or opcode mismatch, and this stage is not retried.
            Deserialize(message);
        }

        /// <summary>
        /// Example: GetBatteryLevel (opcode 0x09, no parameters, bit mask 0) gives AB 09 00 00 00
        /// FF CD before stuffing. That is START, opcode little-endian, mask little-endian, RESERVED
        /// and STOP; any parameters would sit between FF and CD.
        /// </summary>
        protected byte[] Serialize()
        {
            List<byte> messageParts = new List<byte>();

            messageParts.Add(START);
            messageParts.AddRange(EndianBitConverter.Little.GetBytes(Opcode));
            messageParts.AddRange(EndianBitConverter.Little.GetBytes((UInt16)BitMask));
            messageParts.Add(RESERVED);

            if(SendParameters != null)
            {
                foreach(var parameter in SendParameters)
                {
                    messageParts.AddRange(parameter);
                }
            }

            messageParts.Add(STOP);

            var data = messageParts.ToArray();
            // The whole frame, including START and STOP, goes through Stuffing.Stuff. Deserialize
            // reverses this with Stuffing.Unstuff.
            return Stuffing.Stuff(data);
        }

        /// <summary>
        /// Checks framing on the stuffed bytes, unstuffs them, and verifies the opcode at offset 1.
        /// It then reads a little-endian status from offsets 6 and 7 and decodes parameters from
        /// offset 8 onward, in ReceiveParameterDefinitions order.
        /// </summary>
        protected void Deserialize(byte[] stuffedData)
        {
            // An empty array throws IndexOutOfRangeException here before the framing message can
            // be raised.
            if(stuffedData[0] != START || stuffedData[stuffedData.Length - 1] != STOP)
            {
                throw new Exception("Unable to determin find the START and STOP at designated indices");
            }

            var data = Stuffing.Unstuff(stuffedData);

            // A mismatch throws with no retry, unlike the acknowledgement loop in Execute.
            UInt16 opcode = EndianBitConverter.Little.ToUInt16(data, 1);
            if(Opcode != opcode)
            {
                throw new Exception("The Opcode does not match with the sended Opcode. This might be due to multithreading ( not allowed )");
            }

            ResponseStatus = (ResponseStatus) EndianBitConverter.Little.ToUInt16(data, 6);

            if(ReceivedParameters == null)
            {
                ReceivedParameters = new List<object>();
            }

            // Example for GetSRParameters (byte, UInt16, byte, byte, byte): the values come from
            // offsets 8, 9-10, 11, 12 and 13.
            int index = 8;
            foreach(var field in ReceiveParameterDefinitions)
            {
                object extractedData = null;

                // Byte is tested with its own if statement. It matches none of the else-if
                // branches below, so the value read here is kept.
                if(field.Type == typeof(Byte))
                {
                    extractedData = data[index];
                }

                // Strings are read using the definition's Size as their length. Padding is left in
                // and trimmed by the getters.
                if(field.Type == typeof(String))
                {
                    extractedData = EndianBitConverter.Little.ToString(data, index, field.Size);
                }
                else if(field.Type == typeof(UInt16))
                {
                    extractedData = EndianBitConverter.Little.ToUInt16(data, index);
                }
                else if(field.Type == typeof(UInt32))
                {
                    extractedData = EndianBitConverter.Little.ToUInt32(data, index);
                }
                else if(field.Type == typeof(UInt64))
                {
                    extractedData = EndianBitConverter.Little.ToUInt64(data, index);
                }
                else if(field.Type == typeof(Int16))
                {
                    extractedData = EndianBitConverter.Little.ToInt16(data, index);
                }
                else if(field.Type == typeof(Int32))
                {
                    extractedData = EndianBitConverter.Little.ToInt32(data, index);
                }
                else if(field.Type == typeof(Int64))
                {
                    extractedData = EndianBitConverter.Little.ToInt64(data, index);
                }

                // The offset advances by Size even for an unsupported Type. Such a field adds no
                // entry, which shifts every later index in ReceivedParameters by one.
                index += field.Size;
                if(extractedData != null)
                {
                    ReceivedParameters.Add(extractedData);
                }
            }
        }
    }

    /// <summary>
    /// Sends only the header frame with no parameters and defines no receive fields, so only the
    /// response status is decoded.
    /// </summary>
    public class DeepSleep : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x1B;
        
        public DeepSleep() 
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        { }
    }

    /// <summary>
    /// The response carries five fields of 1, 1, 2, 1 and 2 bytes. The getters unbox by index, so
    /// each cast must match the stored type (byte or UInt16) before converting to an enum.
    /// </summary>
    public class GetAutoDxtData : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x1E;

        public DxtListMode DxtListMode
        {
            get { return (DxtListMode) (byte) ReceivedParameters[0]; }
        }

        public DataCollectionMode BaroDataCollectionMode
        {
            get { return (DataCollectionMode) (byte) ReceivedParameters[1]; }
        }

        public UInt16 BaroBlockNumber
        {
            get { return (UInt16) ReceivedParameters[2]; }
        }

        public DataCollectionMode DiverDataCollectionMode
        {
            get { return (DataCollectionMode) (byte) ReceivedParameters[3]; }
        }

        public UInt16 DiverBlockNumber
        {
            get { return (UInt16) ReceivedParameters[4]; }
        }

        public GetAutoDxtData()
            : base(OPCODE,
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(UInt16), Size=2 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(UInt16), Size=2 }
                         })
        { }
    }

    /// <summary>
    /// Level is the single response byte, returned as received with no scaling.
    /// </summary>
    public class GetBatteryLevel : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x09;

        public Byte Level
        {
            get { return (Byte) ReceivedParameters[0]; }
        }

        public GetBatteryLevel() 
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 }
                         })
        { }
    }

    /// <summary>
    /// The response bytes arrive as day, month, years since 2000, hour and minute, the same order
    /// SetDateTime sends. Seconds are always zero.
    /// </summary>
    public class GetDateTime : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x02;

        public DateTime DateTime
        {
            get
            {
                // The year is 2000 plus the third byte, so only years 2000 to 2255 can be
                // represented. A month or day byte out of range makes the DateTime constructor
                // throw.
                return new DateTime(2000 + (byte)ReceivedParameters[2],
                                    (byte)ReceivedParameters[1],
                                    (byte)ReceivedParameters[0],
                                    (byte)ReceivedParameters[3],
                                    (byte)ReceivedParameters[4],
                                    0);

            }
        }

        public GetDateTime() 
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 }
                         })
        { }

    }

    /// <summary>
    /// Sends six fields with all six bit-mask flags set. It defines no receive fields, so
    /// Deserialize extracts only the response status.
    /// </summary>
    public class GetDxtData : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x13;

        /// <summary>
        /// Overrides the null default, so the final read in Execute receives -1.
        /// </summary>
        public override int? TimeoutInSeconds { get { return -1; } }

        public GetDxtData(String macAddress,
                          FileSendMode fileSendMode,
                          DataCollectionMode dataCollectionModeBaro, UInt16 blockNumberBaro,
                          DataCollectionMode dataCollectionModeDiver, UInt16 blockNumberDiver)
            : base(OPCODE, new List<ParameterDefinition>())
        {
            // The field order is: the address via GetMac, the file send mode byte, the baro
            // collection mode byte, the baro block number as two little-endian bytes, the diver
            // collection mode byte, and the diver block number.
            SetParameters(new List<byte[]>()
                {
                    EndianBitConverter.Little.GetBytes(macAddress.GetMac()),
                    new[]{ (byte)fileSendMode },
                    new[]{ (byte)dataCollectionModeBaro },
                    EndianBitConverter.Little.GetBytes(blockNumberBaro),
                    new[]{(byte)dataCollectionModeDiver },
                    EndianBitConverter.Little.GetBytes(blockNumberDiver)
                });
            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth | CommandParameter.Sixth;
        }

        /// <summary>
        /// Defaults are FTP send mode, all baro data from block 0, and no diver data with diver
        /// block 0.
        /// </summary>
        public GetDxtData(String macAddress)
            : this(macAddress, FileSendMode.FTP, DataCollectionMode.AllData, 0, DataCollectionMode.NoData, 0)
        { }

        /// <summary>
        /// Passes a fixed address string to the one-argument constructor.
        /// </summary>
        public GetDxtData()
            : this("00154FFFFFFFFFFF")
        { }
    }

    /// <summary>
    /// The response is a 30-byte host, a UInt16 port and a 60-byte path. The string getters strip
    /// spaces and NULs from both ends, removing the fixed-width padding.
    /// </summary>
    public class GetFtpParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x28;

        public String Host
        {
            get { return ((String) ReceivedParameters[0]).Trim(' ', '\0'); }
        }

        public UInt16 Port
        {
            get { return (UInt16) ReceivedParameters[1]; }
        }

        public String Path
        {
            get { return ((String) ReceivedParameters[2]).Trim(' ', '\0'); }
        }

        public GetFtpParameters()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(string), Size=30 },
                             new ParameterDefinition(){ Type = typeof(UInt16), Size=2 },
                             new ParameterDefinition(){ Type = typeof(string), Size=60 }
                         })
        { }
    }

    /// <summary>
    /// Uses the same host and port layout as the first two fields of GetFtpParameters.
    /// </summary>
    public class GetGPRSParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x27;

        public String Host
        {
            get { return ((String) ReceivedParameters[0]).Trim(' ', '\0'); }
        }

        public UInt16 Port
        {
            get { return (UInt16) ReceivedParameters[1]; }
        }

        public GetGPRSParameters()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(string), Size=30 },
                             new ParameterDefinition(){ Type = typeof(UInt16), Size=2 }
                         })
        { }
    }

    /// <summary>
    /// Reads a 30-byte address and two UInt32 values that the getters turn into IP addresses.
    /// </summary>
    public class GetGSMParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x0B;

        public String Address
        {
            get { return ((String) ReceivedParameters[0]).Trim(' ', '\0'); }
        }

        public System.Net.IPAddress Dns1
        {
            // BitConverter uses the machine's byte order. On a little-endian host the four bytes
            // come back in the order they arrived, and the IPAddress uses that order.
            get { return new System.Net.IPAddress(BitConverter.GetBytes((UInt32) ReceivedParameters[1])); }
        }

        public System.Net.IPAddress Dns2
        {
            get { return new System.Net.IPAddress(BitConverter.GetBytes((UInt32) ReceivedParameters[2])); }
        }

        public GetGSMParameters()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(string), Size=30 },
                             new ParameterDefinition(){ Type = typeof(UInt32), Size=4 },
                             new ParameterDefinition(){ Type = typeof(UInt32), Size=4 }
                         })
        { }
    }

    /// <summary>
    /// The response is two 15-byte strings, hardware version first and software version second.
    /// </summary>
    public class GetHWSRVersion : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x0A;

        public String HardwareVersion
        {
            get { return ((String) ReceivedParameters[0]).Trim(' ', '\0'); }
        }

        public String SoftwareVersion
        {
            get { return ((String) ReceivedParameters[1]).Trim(' ', '\0'); }
        }

        public Devices.DiverGateType DiverGateType
        {
            get
            {
                DiverGateType diverGateType = DiverGateType.Unkown;
                // The gate type comes from the text after the last underscore, compared
                // case-insensitively. For example, "x_c1" gives Mobile and "x_C2" gives Static; no
                // underscore, or any other suffix, leaves Unkown.
                int index = HardwareVersion.LastIndexOf('_');
                if(index != -1)
                {
                    var version = HardwareVersion.Substring(index + 1).ToUpper();
                    if(version == "C1")
                    {
                        diverGateType = DiverGateType.Mobile;
                    }
                    else if(version == "C2")
                    {
                        diverGateType = DiverGateType.Static;
                    }
                }

                return diverGateType;
            }
        }

        public GetHWSRVersion()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(string), Size=15 },
                             new ParameterDefinition(){ Type = typeof(string), Size=15 }
                         })
        { }
    }

    /// <summary>
    /// The response is one 12-byte string, trimmed of spaces and NULs by the getter.
    /// </summary>
    public class GetSerialNumber : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x03;

        public String SerialNumber
        {
            get { return ((String) ReceivedParameters[0]).Trim(' ', '\0'); }
        }

        public GetSerialNumber() 
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(string), Size=12 }
                         })
        { }
    }

    /// <summary>
    /// The response has five fields: a channel byte, a UInt16 network id, and three duration bytes.
    /// </summary>
    public class GetSRParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x0C;

        public Byte Channel
        {
            get { return (Byte) ReceivedParameters[0]; }
        }

        public UInt16 NetworkId
        {
            get { return (UInt16) ReceivedParameters[1]; }
        }

        public Byte WakupSessionDuration
        {
            get { return (Byte) ReceivedParameters[2]; }
        }

        public Byte CommSessionDuration
        {
            get { return (Byte) ReceivedParameters[3]; }
        }

        public Byte CommSlotDuration
        {
            get { return (Byte) ReceivedParameters[4]; }
        }

        public GetSRParameters() 
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(UInt16), Size=2 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 }
                         })
        { }

        /// <summary>
        /// After a successful response, copies the two session durations onto the gateway.
        /// ScanForDXT reads WakeupSessionDuration from there to size its wait.
        /// </summary>
        public override void Execute(DiverGate gateway)
        {
            base.Execute(gateway);

            if(ResponseStatus == ResponseStatus.Succes)
            {
                // Any exception from the gateway setters is swallowed, so this step never fails
                // the command; if the first assignment throws, the second is skipped.
                try
                {
                    gateway.CommSessionDuration = CommSessionDuration;
                    gateway.WakeupSessionDuration = WakupSessionDuration;
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// The response is the current command as a UInt16, followed by one status byte each for the
    /// SR, BT and GSM parts, which the getters cast to the nested enums.
    /// </summary>
    public class GetStatus : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x10;

        public UInt16 CurrentCommand
        {
            get { return (UInt16) ReceivedParameters[0]; }
        }

        public SRStatus SrStatus
        {
            get { return (SRStatus)(byte) ReceivedParameters[1]; }
        }

        public BTStatus BtStatus
        {
            get { return (BTStatus)(byte)ReceivedParameters[2]; }
        }

        public GSMStatus GsmStatus
        {
            get { return (GSMStatus)(byte)ReceivedParameters[3]; }
        }

        public GetStatus() 
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(UInt16), Size=2 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 }
                         })
        { }

        public enum SRStatus
        {
            Off = 0x00,
            Idle = 0x01,
            Busy = 0x02,
            WakeUpSession = 0x03,
            CommSession = 0x04,
            CommSlot = 0x05
        }

        public enum BTStatus
        {
            Off = 0x00,
            Idle = 0x01,
            Discoverable = 0x02,
            Inquiry = 0x03,
            Paired = 0x04,
            RfComm = 0x05
        }

        public enum GSMStatus
        {
            Off = 0x01,
            NotRegistered = 0x01,
            Registered = 0x02,
            StartingGprs = 0x03,
            Gprs = 0x04,
            PPPError = 0x05,
            Ftp = 0x06
        }
    }

    /// <summary>
    /// StartTime uses the same day, month, years-since-2000, hour and minute byte order as
    /// GetDateTime. The sixth field is a UInt16 interval in minutes; for example, 90 gives 1 h 30
    /// min.
    /// </summary>
    public class GetWakeupParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x29;

        public DateTime StartTime
        {
            get
            {
                return new DateTime(2000 + (byte) ReceivedParameters[2],
                                    (byte) ReceivedParameters[1],
                                    (byte) ReceivedParameters[0],
                                    (byte) ReceivedParameters[3],
                                    (byte) ReceivedParameters[4],
                                    0);
            }
        }

        public TimeSpan Interval
        {
            get { return TimeSpan.FromMinutes((UInt16)ReceivedParameters[5]); }
        }

        public GetWakeupParameters()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(byte), Size=1 },
                             new ParameterDefinition(){ Type = typeof(UInt16), Size=2 }
                         })
        { }
    }

    /// <summary>
    /// Type picks the reader in Deserialize and should be byte, string, UInt16, UInt32, UInt64,
    /// Int16, Int32 or Int64. Size is the field width in bytes and the amount the read offset
    /// moves.
    /// </summary>
    public class ParameterDefinition
    {
        public Type Type { get; set; }
        public int Size { get; set; }
    }

    /// <summary>
    /// A header-only request with no parameters and no receive fields.
    /// </summary>
    public class Reboot : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x19;

        public Reboot()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        { }
    }

    /// <summary>
    /// Collects one UInt64 per response over repeated reads until the status is no longer Succes,
    /// and exposes the values as hexadecimal strings.
    /// </summary>
    public class ScanForDXT : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x0E;

        public List<String> DXTs
        {
            // Each value is formatted as uppercase hex and left-padded to 16 digits; for example,
            // 0x1A becomes 000000000000001A.
            get { return ReceivedParameters.Select(obj => ((ulong) obj).ToString("X2").PadLeft(16, '0')).ToList(); }
        }

        public ScanForDXT()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { 
                             new ParameterDefinition(){ Type = typeof(UInt64), Size=8 },
                         })
        { }

        /// <summary>
        /// Unlike the base, this does not switch modes, reads the acknowledgement once with no
        /// retries, and then loops over several responses.
        /// </summary>
        public override void Execute(DiverGate gateWay)
        {
            // Requires the gateway to be in command mode already; it throws instead of switching.
            if(gateWay.Mode != DiverGateMode.Command)
            {
                throw new NotSupportedException("GateSMessages are only supported in Command mode");
            }

            gateWay.Write(this.Serialize());
            var response = gateWay.ReadCommandModeResponse();
            if (response == null || response.Length < 5)
            {
                // Timeout
                return;
            }

            if (response[0] != START || response[4] != STOP)
            {
                throw new InvalidDataException("Invalid protocol of the acknownledgement message");
            }

            var opcode = EndianBitConverter.Little.ToUInt16(response, 1);
            if (Opcode != opcode)
            {
                if (opcode == RESERVED)
                {
                    throw new Exception("Invalid command format");
                }

                if (opcode == 0)
                {
                    throw new Exception("Communication error");
                }

                throw new Exception("The Opcode does not match with the sended Opcode. This might be due to multithreading ( not allowed )");
            }

            AcknownledgeStatus = (AcknownledgeStatus) response[3];
            if(AcknownledgeStatus != AcknownledgeStatus.Ack)
            {
                throw new InvalidDataException("The protocol or if its parameters are out of range");
            }

            do
            {
                // The wait is 40 when the gateway has no wakeup duration, otherwise that duration
                // plus 20. GetSRParameters.Execute fills the duration in.
                response = gateWay.ReadCommandModeResponse(gateWay.WakeupSessionDuration == null ? 40 : gateWay.WakeupSessionDuration + 20);
                // A timeout ends the scan immediately. Values read so far stay in the list, but
                // the trailing-zero removal and status mapping below are skipped.
                if (response == null)
                {
                    // Timeout
                    return;
                }
                // Each Deserialize appends to ReceivedParameters, so the list grows by one entry
                // per response.
                Deserialize(response);
            } while (ResponseStatus == ResponseStatus.Succes);

            // A final value of zero is dropped, so it never appears in DXTs.
            if(ReceivedParameters.Count != 0)
            {
                ulong last = (ulong) ReceivedParameters[ReceivedParameters.Count - 1];
                if(last == 0)
                {
                    ReceivedParameters.RemoveAt(ReceivedParameters.Count - 1);
                }
            } 

            // Both end-of-scan statuses are reported to callers as Succes, so a scan that found
            // nothing still succeeds.
            if(ResponseStatus == ResponseStatus.DxtEnd || ResponseStatus == ResponseStatus.NoDxtFound)
            {
                ResponseStatus = ResponseStatus.Succes;
            }
        }
    }

    /// <summary>
    /// Sends five fields sized like the GetAutoDxtData response (1, 1, 2, 1 and 2 bytes). Only the
    /// second carries the collection mode, the rest are zeros, and all five mask flags are set.
    /// </summary>
    public class SetAutoDxtData : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x0F;

        public SetAutoDxtData(DataCollectionMode collectionMode)
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        { 
            SetParameters( 
                            new List<byte[]>() 
                            { 
                                new byte[]{ 0 },
                                new byte[]{ (byte) collectionMode },
                                new byte[]{ 0, 0 },
                                new byte[]{ 0 },
                                new byte[]{ 0, 0 }
                            });

            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth;
        }
    }

    /// <summary>
    /// A header-only request with no parameters and no receive fields.
    /// </summary>
    public class SetDataMode : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x11;

        public SetDataMode()
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        { }
    }

    public class SetDateTime : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x01;

        /// <summary>
        /// Uses the local time from DateTime.Now.
        /// </summary>
        public SetDateTime()
            : this(DateTime.Now)
        { }

        public SetDateTime(DateTime dateTime)
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        {
            // Years before 2000 cannot be sent as years since 2000 in one byte, so they are
            // rejected.
            if(dateTime < new DateTime(2000, 1, 1))
            {
                throw new ArgumentException("Minimum year is 2000", "Date Time");
            }

            // The field order day, month, years since 2000, hour, minute mirrors what GetDateTime
            // reads back. Seconds are not sent.
            SetParameters(new List<byte[]>()
                {
                    new []{ (byte) dateTime.Day },
                    new []{ (byte) dateTime.Month },
                    new []{ (byte) (dateTime.Year - 2000) },
                    new []{ (byte) dateTime.Hour },
                    new []{ (byte) dateTime.Minute },
                });

            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth;
        }
    }

    public class SetFtpParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x25;

        public SetFtpParameters(String host,
                                UInt16 port, 
                                String folder)
            : this(host, port, folder, null, null)
        { }

        public SetFtpParameters(String host,
                                UInt16 port, 
                                String folder, 
                                String username, 
                                String password)
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        { 
            // All five fields are always sent at fixed widths of 30, 2, 30, 30 and 60. A null
            // username or password is sent as NULs, and its mask flag is left clear.
            SetParameters(
                            new List<byte[]>()
                            { 
                                EndianBitConverter.Little.GetBytes(host.PadRight(30, '\0')),
                                EndianBitConverter.Little.GetBytes(port),
                                EndianBitConverter.Little.GetBytes((username == null ? "" : username).PadRight(30, '\0')),
                                EndianBitConverter.Little.GetBytes((password == null ? "" : password).PadRight(30, '\0')),
                                EndianBitConverter.Little.GetBytes(folder.PadRight(60, '\0')),
                            });
            
            
            // For example, the three-argument constructor gives First | Second | Fifth.
            BitMask = CommandParameter.First | 
                      CommandParameter.Second | 
                      (username == null ? CommandParameter.None : CommandParameter.Third) | 
                      (password == null ? CommandParameter.None : CommandParameter.Fourth) | 
                      CommandParameter.Fifth;
        }
    }

    public class SetGPRSParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x24;

        public SetGPRSParameters(String host, UInt16 port)
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        { 
            // The host is padded to 30 characters with NULs, followed by the little-endian port;
            // both mask flags are set.
            SetParameters(
                            new List<byte[]>() 
                            {
                                EndianBitConverter.Little.GetBytes(host.PadRight(30, '\0')), 
                                EndianBitConverter.Little.GetBytes(port)
                            });

            BitMask = CommandParameter.First | CommandParameter.Second;
        }
    }

    /// <summary>
    /// Every constructor sends the same six fields: address, username and password at 30 each, two
    /// 4-byte DNS addresses, and a 2-byte PIN. The constructors differ only in which fields carry
    /// data and which mask flags are set.
    /// </summary>
    public class SetGSMParameters : CommandModeMessage
    {
        public const UInt16 OPCODE = 0x07;

        public SetGSMParameters()
            : base(OPCODE,
                         new List<ParameterDefinition>()
                         { }) 
        {
            // All fields are zero, and the mask marks the first five, so those settings are sent
            // as empty while the PIN is left unflagged.
            SetParameters(
                           new List<byte[]>() 
                           { 
                                new byte[30],
                                new byte[30],
                                new byte[30],
                                new byte[4],
                                new byte[4],
                                new byte[2]
                            });

            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth;
        }

        public SetGSMParameters(UInt16 pin)
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        {
            SetParameters(
                            new List<byte[]>() 
                            {
                                new byte[30], 
                                new byte[30], 
                                new byte[30], 
                                new byte[4], 
                                new byte[4],
                                EndianBitConverter.Little.GetBytes(pin)
                            });

            // Only the PIN flag is set. The zero-filled fields before it keep the PIN at its fixed
            // offset.
            BitMask = CommandParameter.Sixth;
        }

        public SetGSMParameters(String address, UInt16 pin)
            : base(OPCODE, 
                         new List<ParameterDefinition>()
                         { })
        {
 
            // Address and PIN carry data but all six flags are set, so username, password and both
            // DNS values are sent as zeros.
            SetParameters(
                new List<byte[]>() 
                {
                    EndianBitConverter.Little.GetBytes(address.PadRight(30, '\0')),  
                    new byte[30], 
                    new byte[30], 
                    new byte[4], 
                    new byte[4],
                    EndianBitConverter.Little.GetBytes(pin)
                });

            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth | CommandParameter.Sixth;
        }

        public SetGSMParameters(String address, 
                                String username,
                                String password,
                                System.Net.IPAddress dns1,
                                System.Net.IPAddress dns2)
            : base(OPCODE,
                         new List<ParameterDefinition>()
                         { })
        {
            // The DNS slots are four bytes wide, which GetAddressBytes fills for an IPv4 address;
            // an IPv6 address yields 16 bytes.
            SetParameters(
                            new List<byte[]>()
                            {
                                EndianBitConverter.Little.GetBytes(address.PadRight(30, '\0')),  
                                EndianBitConverter.Little.GetBytes(username.PadRight(30, '\0')), 
                                EndianBitConverter.Little.GetBytes(password.PadRight(30, '\0')), 
                                dns1.GetAddressBytes(), 
                                dns2.GetAddressBytes(),
                                new [] {(byte)0x00, (byte)0x00 }
                            });

            // The PIN slot is sent as two zero bytes with its flag left clear.
            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth;
        }

        public SetGSMParameters(String address, 
                                String username, 
                                String password, 
                                System.Net.IPAddress dns1, 
                                System.Net.IPAddress dns2, 
                                UInt16 pin)
            : base(OPCODE,
                         new List<ParameterDefinition>()
                         { })
        {
            SetParameters(
                            new List<byte[]>() 
                            {
                                EndianBitConverter.Little.GetBytes(address.PadRight(30, '\0')),  
                                EndianBitConverter.Little.GetBytes(username.PadRight(30, '\0')), 
                                EndianBitConverter.Little.GetBytes(password.PadRight(30, '\0')),
                                dns1.GetAddressBytes(),
                                dns2.GetAddressBytes(),
                                EndianBitConverter.Little.GetBytes(pin)
                            });

            // All six fields carry data, and all six flags are set.
            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth | CommandParameter.Sixth;
        }
    }
}
