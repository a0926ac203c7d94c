/*
 * Wraps one connected logger behind a shared connection object and a type-specific implementation
 * object that carries out each read and write command. The connection holds link settings pushed
 * in by the property setters. Init reads the type reply and swaps in the implementation that
 * matches the logger's type, and ReadSettings then runs the individual reads in a fixed order to
 * fill the cached fields behind the read-only properties. Write methods pad their arguments into
 * fixed-width text fields, send them, and parse the logger's reply back into those same fields, so
 * the cache holds the reply rather than the arguments. Static and instance helpers sort type ids
 * into families that decide parsing, capacity, channel layout and location handling.
 */
using System;
using System.Xml.Serialization;
using DiverOffice.DB;
using System.Collections.Generic;
using System.Linq;

namespace DiverOffice.BL
{
    public class Logger
    {
        /// <summary>
        /// Values 1 to 19 are numbered implicitly in declaration order, starting from DDiver = 1,
        /// so inserting or reordering a member above TdDiver19 shifts every id after it. The
        /// remaining members carry explicit values, which is why TdDiver21 can be listed before
        /// DxtBaro. These numbers are compared throughout the class against the type id that the
        /// implementation reports.
        /// </summary>
        public enum ELoggerType
        {
            DDiver = 1,
            Aquarius2Channels,
            Aquarius1Channel,
            Sewer2Channels,
            Sewer1Channel,
            Rainman,
            DDiverWithAltitude,
            Nautilus,
            CtdDiverStainlessSteel,
            TdDiver,
            OtdDiver,
            CtdDiverCeramic,
            Flowman,
            MiniDiver,
            MicroDiver,
            CeraDiver,
            CtdDiver,
            DxtBaro18,
            TdDiver19,
            TdDiver21 = 21,
            DxtBaro = 20,
            ESense = 52,
            eSoilMct = 53,
			ExtBaro2Channels = 98,
			ExtBaro1Channel = 99
        };

        #region fields ...

        /// <summary>
        /// Set from the first two characters of the type reply in ReadTypeIdAndFirmwareVersion. It
        /// is kept apart from TypeID, which lives on the implementation object.
        /// </summary>
        private int m_loggerID;
		private int m_projectID;

        /// <summary>
        /// The same instance is passed to every implementation that CreateLoggerImp and
        /// DxtSwitchOffRadio build, so link settings pushed through the setters carry over when the
        /// implementation is replaced.
        /// </summary>
        private ILoggerConnection m_conn;  // Here is where the serial or USB connection are done  

        /// <summary>
        /// Starts as the default implementation and is replaced by Init and by DxtSwitchOffRadio.
        /// Almost every device command goes through whichever object is stored here at the moment
        /// of the call.
        /// </summary>
        private LoggerImp m_loggerImp;
        
        private string m_serialNumber;
        private string m_location;
        /// <summary>
        /// Raised only when ReadLocation finds the marker string and reads the special location
        /// instead. WriteLocation leaves it unchanged.
        /// </summary>
        private bool m_locationHasSpecialChars;
        private string m_sampleRate;
        private string m_sampleMethod;
        private string m_sampleRateDataSeries;
        private string m_sampleMethodDataSeries;
        /// <summary>
        /// Raw status text. ReadStatusAndMemory sets it to 13 characters, and Start, StartInFuture
        /// and Stop replace it with their replies. The Status property classifies it by its prefix.
        /// </summary>
        private string m_status;
        private string m_memoryLeft;
        private int m_altitudeValue;
        private string m_altitudeUnit;
        /// <summary>
        /// Holds the range as the logger reports it, while m_pressureRangeValueGUI holds the same
        /// value after the absolute-pressure offset. ReadPressureRange and WritePressureRange
        /// update both together, but the property setters change only one of them.
        /// </summary>
        private double m_pressureRangeValue;
        private double m_pressureRangeValueGUI;
        private string m_pressureRangeUnit;
        private double m_conductivityRangeValue;
        private string m_conductivityRangeUnit;
        private string m_conductivityType;
        private int m_batteryUsed;
        private string m_clock;
        private string m_instrumentNumber;
        
        private bool m_lowBattery;
        private int m_numberOfChannels;
        private string m_firmwareVersion;
        private DateTime m_startDateTime;
        private DateTime m_DiverTime;

        /// <summary>
        /// Holds the whole-number part of the totalisation reply as computed by GetTotalisation. It
        /// is 1 when the reply has no decimal point.
        /// </summary>
        private int m_totalisation;

        /// <summary>
        /// Kept in step with the connection by the DxtDiverType setter. GetDxtLocation branches on
        /// this value.
        /// </summary>
        private DxtController.DiverType m_DxtDiverType;

        #region new connection to handle com10 - com20 properly ...
        /// <summary>
        /// These link settings are written only through their property setters, each of which
        /// pushes the value to the connection at once.
        /// </summary>
        TypeOfConnectedDevice m_ConnectedDevice;
        int m_ComportTimeout;
        bool m_CommunicateToDiver;
        byte[] m_DxtAddress;
        #endregion  

        /// <summary>
        /// Cache of the rate last returned by SetBaudRate. GetBaudRate reads only this field and
        /// never queries the device.
        /// </summary>
        Baudrate m_baudRate;

        #endregion

        #region constructor - new ...

        /// <summary>
        /// Begins with a default implementation over a new serial connection, so the type read in
        /// Init has an object to send through before the real type is known.
        /// </summary>
        public Logger()
        {
            try
            {
                m_conn = new SerialConnection();

                m_loggerImp = new LoggerImpDefault(m_conn);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region public properties ...

        /// <summary>
        /// Each link-setting setter stores the value locally and forwards it to the shared
        /// connection straight away. The connection is therefore configured before the next
        /// command, whichever implementation issues that command.
        /// </summary>
        public DxtController.DiverType DxtDiverType
        {
            get { return m_DxtDiverType; }
            set
            {
                m_DxtDiverType = value;
                m_conn.SetDxtDiverType(m_DxtDiverType);
            }
        }

        public byte[] DxtAddress
        {
            get { return m_DxtAddress; }
            set
            {
                m_DxtAddress = value;
                m_conn.SetDxtAddress(m_DxtAddress);
            }
        }  

        public TypeOfConnectedDevice ConnectedDevice
        {
            get { return m_ConnectedDevice; }
            set
            {
                m_ConnectedDevice = value;
                m_conn.SetConnectedDevice(m_ConnectedDevice);
            }
        }

        public int ComportTimeout
        {
            get { return m_ComportTimeout; }
            set
            {
                m_ComportTimeout = value;
                m_conn.SetComportTimeout(m_ComportTimeout);
            }
        }

        public bool CommunicateToDiver
        {
            get { return m_CommunicateToDiver; }
            set
            {
                m_CommunicateToDiver = value;
                m_conn.SetCommunicateToDiver(m_CommunicateToDiver);
            }
        } 

        /// <summary>
        /// Filled by ReadSettings from the implementation's low-battery-voltage check. It stays
        /// false until that read has run.
        /// </summary>
        public bool LowBattery
        {
            get
            {
                return(m_lowBattery);
            }
        }
        /// <summary>
        /// Takes the implementation's capacity, except that a type 7 logger whose trimmed sample
        /// method is anything other than "T" reports 16000. For example, type 7 with method "E"
        /// gives 16000, while " T " gives the implementation's value. SampleMethod must already
        /// have been read, because Trim is called on it.
        /// </summary>
        public int Capacity
        {
            get
            {
                int capacity = m_loggerImp.Capacity;
                if ((TypeID == 7) && (SampleMethod.Trim() != "T"))
                {
                    capacity = 16000;
                }
                return (capacity);
            }
        }
        /// <summary>
        /// The value is read from and written to whichever implementation is current, so it follows
        /// any replacement made by Init or DxtSwitchOffRadio.
        /// </summary>
        public int TypeID
        {
            get
            {
                return(m_loggerImp.TypeID);                        
            }
            set
            {
                m_loggerImp.TypeID = value;
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return m_firmwareVersion;
            }
        }
        public DateTime StartDateTime
        {
            get
            {
                return(m_startDateTime);
            }
            set
            {
                m_startDateTime = value;
            }
        }
        /// <summary>
        /// The parsed logger clock from the last ReadSettings call. Before that call it is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DiverDateTime
        {
            get
            {
                return(m_DiverTime);
            }
        }
        public int LoggerID
        {
            get
            {
                return(m_loggerID);
            }
            set
            {
                m_loggerID = value;
            }
        }
        
        public int ProjectID
        {
            get
            {
                return(m_projectID);
            }
            set
            {
                m_projectID = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return(m_serialNumber);
            }
            set
            {
                m_serialNumber = value;
            }
        }
         public string Location
        {
            get
            {
                return(m_location);
            }
            set
            {
                m_location = value;
            }
        }
        
        public bool LocationHasSpecialChars
        {
            get
            {
                return m_locationHasSpecialChars;
            }
            set
            {
                m_locationHasSpecialChars = value;
            }
        }
        
        public string SampleRate
        {
            get
            {
                return m_sampleRate;
            }
        }
        public string SampleMethod
        {
            get
            {
                return(m_sampleMethod);
            }
        }

        public string SampleRateDataSeries
        {
            get
            {
                return (m_sampleRateDataSeries);
            }
        }
        public string SampleMethodDataSeries
        {
            get
            {
                return (m_sampleMethodDataSeries);
            }
        }

        /// <summary>
        /// Prefixes are checked in order: text starting with "START" gives Started, then text
        /// starting with "STOP" gives Stopped, and anything else counts as a future start. m_status
        /// must be set and at least five characters long, because the first check takes a
        /// five-character substring.
        /// </summary>
        public LoggerStatus Status
        {
			get
			{
                if (m_status.Substring(0, 5) == "START")
                {
                    return LoggerStatus.Started;
                }
                if (m_status.Substring(0, 4) == "STOP")
                {
                    return LoggerStatus.Stopped;
                }
                return LoggerStatus.FutureStart;
			}
        }
        /// <summary>
        /// Held as text, not a number: either the six characters from the status reply or, for a
        /// full 18 DXT baro, the capacity written out as text.
        /// </summary>
        public string MemoryLeft
        {
            get
            {
                return m_memoryLeft;
            }

            set
            {
                m_memoryLeft = value;
            }
        }
        public int AltitudeValue
        {
            get
            {
                return(m_altitudeValue);
            }
        }

        public string AltitudeUnit
        {
            get
            {
                return(m_altitudeUnit);
            }
        }

        /// <summary>
        /// Setting either range property directly does not recompute the other one. Only the read
        /// and write methods derive the GUI value from the raw value.
        /// </summary>
        public double PressureRangeValueGUI
        {
            get
            {
                return m_pressureRangeValueGUI;
            }
            set
            {
                m_pressureRangeValueGUI = value;
            }
        }

        public double PressureRangeValue
        {
            get
            {
                return m_pressureRangeValue;
            }
            set
            {
                m_pressureRangeValue = value;
            }
        }

        public string PressureRangeUnit
        {
            get
            {
                return(m_pressureRangeUnit);
            }
            set
            {
                m_pressureRangeUnit = value;
            }
        }

        public double ConductivityRangeValue
        {
            get
            {
                return(m_conductivityRangeValue);
            }
            set
            {
                m_conductivityRangeValue = value;
            }
        }

        public string ConductivityRangeUnit
        {
            get
            {
                return(m_conductivityRangeUnit);
            }
            set
            {
                m_conductivityRangeUnit = value;
            }
        }

        public string ConductivityType
        {
            get
            {
                return m_conductivityType;
            }
            set
            {
                m_conductivityType = value;
            }
        }

        public int BatteryUsed
        {
            get
            {
                return(m_batteryUsed);
            }
        }
        public string Clock
        {
            get
            {
                return(m_clock);
            }
            set
            {
                m_clock = value;
            }
        }
        /// <summary>
        /// Looks the name up in the LoggerController singleton on every access, using the
        /// implementation's type id. Nothing is cached here.
        /// </summary>
        public string LoggerTypeName
        {
            get
            {
                LoggerController controller = LoggerController.GetInstance();
                return(controller.GetLoggerNameByType(m_loggerImp.TypeID));
            }
        }

		/// <summary>
		/// The product id depends on both the type and the raw pressure range (not the GUI-adjusted
		/// one), so it reflects whichever range was last read or written.
		/// </summary>
		public string LoggerProductID
		{
			get
			{
				LoggerController controller = LoggerController.GetInstance();
				return controller.GetLoggerProductIdByTypeAndRange(m_loggerImp.TypeID, m_pressureRangeValue);
			}
		}

        public string InstrumentNumber
        {
            get
            {
                return m_instrumentNumber;
            }
        }
 
        public int NumberOfChannels
        {
            get
            {
                return(m_numberOfChannels);
            }
        }

        public int Totalistion
        {
            get
            {
                return m_totalisation;
            }
        }
        #endregion

        #region public methods  ...

        /// <summary>
        /// Gets the capacity of the diver  
        /// </summary>
        /// <param name="typeId">The </param>
        /// <returns>The capacity of the diver</returns>
        public static int GetDiverCapacity(int typeId)
        {
            // Starts at 16000. For ids 6, 7, 9, 10 and 12 to 20 it builds a throwaway
            // implementation over a new serial connection just to read its Capacity. Any other id,
            // including 21, keeps 16000. Unlike the Capacity property, it applies no sample-method
            // rule for type 7.
            int capacity = 16000;

            switch (typeId)
            {
                case 6:
                    capacity = (new LoggerImp06(new SerialConnection()).Capacity);
                    break;
                case 7:
                    capacity = (new LoggerImp07(new SerialConnection()).Capacity);
                    break;
                case 9:
                    capacity = (new LoggerImp09(new SerialConnection()).Capacity);
                    break;
                case 10:
                    capacity = (new LoggerImp10(new SerialConnection()).Capacity);
                    break;
                case 12:
                    capacity = (new LoggerImp12(new SerialConnection()).Capacity);
                    break;
                case 13:
                    capacity = (new LoggerImp13(new SerialConnection()).Capacity);
                    break;
                case 14:
                    capacity = (new LoggerImp14(new SerialConnection()).Capacity);
                    break;
                case 15:
                    capacity = (new LoggerImp15(new SerialConnection()).Capacity);
                    break;
                case 16:
                    capacity = (new LoggerImp16(new SerialConnection()).Capacity);
                    break;
                case 17:
                    capacity = (new LoggerImp17(new SerialConnection()).Capacity);
                    break;
				case 18:
					capacity = (new LoggerImp18(new SerialConnection()).Capacity);
					break;
				case 19:
					capacity = (new LoggerImp19(new SerialConnection()).Capacity);
					break;
                case 20:
                    capacity = (new LoggerImp20(new SerialConnection()).Capacity);
                    break;
            }

            return capacity;
        }

        #region DXT ...

		/// <summary>
		/// Sends a type read and discards the reply. It returns true whenever ReadType returns
		/// without throwing.
		/// </summary>
		public bool KeepDxtAlive()
		{
			m_loggerImp.ReadType();
			return true;
		}

		/// <summary>
		/// Baro DXT diver types take the baro path, and every other type goes straight to the diver
		/// location read.
		/// </summary>
		public string GetDxtLocation()
		{
			if (DxtDiverType.Equals(DxtController.DiverType.Baro))
			{
				return GetDxtBaroLocation();
			}
			else 
			{
				return GetDxtDiverLocation();
			}
		}

		private string GetDxtBaroLocation()
		{
			// Only type 18 uses the separate baro location command. Other types fall back to the
			// normal location read below.
			if (m_loggerImp.TypeID == (int)ELoggerType.DxtBaro18)
			{
				// 18DXT has more chars avalaible for Location 
				// so read two more chars
				byte[] byteLocation2;
				m_loggerImp.ReadDxtBaroLocationName(out byteLocation2);

				string str = string.Empty;
				// Each byte is widened to a char on its own, so the bytes are read as single-byte
				// codes. The result is then trimmed and lower-cased, whereas the diver path keeps
				// the original case.
				for (int i = 0; i < byteLocation2.Length; i++)
				{
					str += ((char)byteLocation2[i]).ToString();
				}

				return str.Trim().ToLower();
			}

			return GetDxtDiverLocation();
		}

		private string GetDxtDiverLocation()
		{
			// When the plain location equals the marker string, the real text is read from the
			// special location area, as ReadLocation does, but m_location and the flag are left
			// untouched.
			string location = m_loggerImp.ReadLocation().Trim();
			if (location.Trim().Equals("þþþþþþþþþþþþþþþþþþþþ"))
			{
				location = m_loggerImp.ReadSpecialLocation();
			}

			return location;
		}


		#endregion

		/// <summary>
		/// Reads the last settings on the diver which was programmed 
		/// </summary>
		/// <returns>Tru if the logger exists and the reading is done </returns>
		public bool ReadSettings()
        {
            bool bLoggerConnected = false;

            // Init runs first so that every later read goes through the implementation matching
            // the logger's type. Pressure and conductivity parsing, and the memory check in
            // ReadStatusAndMemory, all depend on that TypeID.
            bLoggerConnected = Init();

            if(bLoggerConnected)
            {
                Read_SerialNumber_BatteryUsed_NumberOfChannels();
                // A channel count of zero ends the sequence with false. At that point only the
                // serial number, battery, channel count and instrument number have been refreshed,
                // and every other cached field keeps its earlier value.
                if (m_numberOfChannels == 0)
                {
                    return false;
                }
                ReadLowBatteryVoltageFlag(); 
                ReadLocation();
                ReadSampleRate();
                ReadSampleMethod();
                // Called with the default capacity of 24000, which is used only when an 18 DXT
                // baro reports full memory.
                ReadStatusAndMemory();
                ReadAltitude();
                ReadPressureRange();
                ReadConductivityRange();
                ReadSampleMethodAndRateDataSeries();
                ReadConductivityType();
                // The diver time comes from a fresh clock read, not from the Clock property.
                ReadDiverDateTime();
                ReadTotalisation();
            }
            // True only when Init succeeded and the channel count was non-zero.
            return bLoggerConnected;
        }

        public bool Init()
        {
            // The type reply is read through the current implementation, and CreateLoggerImp then
            // picks the replacement from the TypeID that implementation reports. On failure the
            // current implementation stays in place.
            if (ReadTypeIdAndFirmwareVersion())
            {
                m_loggerImp = CreateLoggerImp(TypeID);
                return true;
            }
            return false;
        }

        private void ReadLowBatteryVoltageFlag()
        {
            m_lowBattery = m_loggerImp.LowBatterVoltage();
        }

        /// <summary>
        /// Lighter than ReadSettings: it re-selects the implementation and refreshes only the
        /// serial number, battery, channel count and instrument number. The serial read runs
        /// whether or not Init succeeded.
        /// </summary>
        public void CheckLogger()
		{
			Init();
			Read_SerialNumber_BatteryUsed_NumberOfChannels();
		}

        /// <summary>
        /// Reads the type id the firmware version from the connected diver 
        /// </summary>
        /// <returns>True if type and version are read </returns>
        private bool ReadTypeIdAndFirmwareVersion()
        {
            // In the reply, characters 0-1 are the decimal id stored in m_loggerID and characters
            // 15-19 are the firmware version. A reply shorter than two characters counts as no
            // logger and returns false, leaving both fields as they were.
            string type = m_loggerImp.ReadType();

            if (type.Length >= 2)
            {
                m_firmwareVersion = type.Substring(15, 5);
                m_loggerID = Convert.ToInt32(type.Substring(0, 2), 10);
                return true;
            }
            else
            {
                return false;
            } 
        }
        
        private void ReadDiverDateTime()
        {
            // Parses the clock text with Utility.GetDateTimeFromString. This issues a device clock
            // read each time.
            m_DiverTime = Utility.GetDateTimeFromString(GetClock());
        }

        private void Read_SerialNumber_BatteryUsed_NumberOfChannels()
        {
            // The reply uses fixed columns: characters 2-3 are the battery figure, 5-9 the serial
            // number, 11-12 the channel count (trimmed) and 16-35 the instrument number. The reply
            // must therefore be at least 36 characters long. Both numeric fields are parsed as
            // base 10 and throw on non-digits.
            string s = m_loggerImp.ReadSerialNumberAndBatteryAndInstrumentNumber();
            m_serialNumber = s.Substring(5, 5);
            m_numberOfChannels = Convert.ToInt32(s.Substring(11, 2).Trim(), 10);
            m_batteryUsed = Convert.ToInt32(s.Substring(2, 2), 10);
            m_instrumentNumber = s.Substring(16,20);                             
        }

        /// <summary>
        /// Re-reads from the device instead of returning the cache. As a side effect, the battery
        /// figure, channel count and instrument number are refreshed too.
        /// </summary>
        public string GetSerialNumber()
        {
            Read_SerialNumber_BatteryUsed_NumberOfChannels();

            return m_serialNumber;
        }

        /// <summary>
        /// Keeps the text before the first decimal point and parses it as an integer. With no
        /// decimal point the result stays 1. With one, a failed parse gives 0, because TryParse
        /// resets its output. For example, "123.0" gives 123, "abc" gives 1 and ".5" gives 0.
        /// </summary>
        private int GetTotalisation(string totalisation)
        {
            int value = 1;
            {
                var decimalPoint = totalisation.IndexOf(".");
                if (decimalPoint >= 0)
                {
                    totalisation = totalisation.Remove(decimalPoint);
                    int.TryParse(totalisation, out value);
                }
            }

            return value;
        }

        /// <summary>
        /// Trims the plain location. If it matches the marker string, the real text is read from
        /// the special location area and the flag is set. The special text is stored without
        /// trimming.
        /// </summary>
        public virtual void ReadLocation()
        {
            m_location = m_loggerImp.ReadLocation().Trim();
            m_locationHasSpecialChars = false;
            if (m_location.Trim().Equals("þþþþþþþþþþþþþþþþþþþþ"))
            {
                m_location = m_loggerImp.ReadSpecialLocation();
                m_locationHasSpecialChars = true;
            }
        }

        private void ReadSampleRate()
        {
            m_sampleRate = m_loggerImp.ReadSampleRate();
        }
        
        private void ReadSampleMethod()
        {
            m_sampleMethod = m_loggerImp.ReadSampleMethod();
        }
        
        private void ReadSampleMethodAndRateDataSeries()
        {
            // Both fields are cleared first, so a short reply leaves them empty rather than
            // holding values from an earlier read. Characters 0-12 are the rate and 13-16 the
            // method: a 17-character reply fills both, while a 15-character reply fills only the
            // rate.
            m_sampleMethodDataSeries = string.Empty;
            m_sampleRateDataSeries = string.Empty;

            string sampleRateSampleMethod = m_loggerImp.ReadSampleMethodAndRateDataSeries();
            if (sampleRateSampleMethod.Length >= 13)
            {
                m_sampleRateDataSeries = sampleRateSampleMethod.Substring(0, 13); 
            }

            if (sampleRateSampleMethod.Length >= 17)
            {
                m_sampleMethodDataSeries = sampleRateSampleMethod.Substring(13, 4);   
            }
        }

        /// <summary>
        /// Characters 0-12 of the reply are the status and 14-19 the memory-left text. For an 18
        /// DXT baro whose memory-left text equals "00000", the first 64-byte block is read from
        /// offset 0x100. If byte 24 of that block holds the full code, memory left becomes
        /// inCapacity as text, for example "24000" with the default.
        /// </summary>
        public void ReadStatusAndMemory(int inCapacity = 24000)
        {
            string s = m_loggerImp.ReadStatusAndMemory();
            m_status = s.Substring(0, 13);
            m_memoryLeft = s.Substring(14, 6);

            if (m_memoryLeft == "00000" && Is18DxtBaro())
            {
                byte[] byteLoggerData;
                int nActualSize;
                bool bDataEnd;

                GetLoggerData(64, out byteLoggerData, 0x100, out nActualSize, out bDataEnd);

                if (nActualSize >= 24)               
                {
                    if (byteLoggerData[24] == (byte)0xFD) // 0XFD is the memory full code (253)
                    {
                        m_memoryLeft = Convert.ToString(inCapacity);
                    }
                }
            }
        }

        private void ReadAltitude()
        {
            string s = m_loggerImp.ReadAltitude();
            GetAltitudeValueAndAltitudeUnit(s);
        }

        /// <summary>
        /// A blank reply gives value 0 and an empty unit. Otherwise characters 0-9 are the integer
        /// value and 10-15 the unit, both trimmed. For example, a value field "       100" followed
        /// by "m     " gives 100 and "m".
        /// </summary>
        private void GetAltitudeValueAndAltitudeUnit(string strAltitude)
        {
            if (strAltitude.Trim() == "")
            {
                m_altitudeUnit = "";
                m_altitudeValue = 0;
            }
            else
            {
                m_altitudeValue = Convert.ToInt32(strAltitude.Substring(0, 10).Trim(), 10);
                m_altitudeUnit = strAltitude.Substring(10, 6).Trim();
            }
        }

        /// <summary>
        /// Uses the same 10+6 column layout as altitude, but the value is parsed as a double with
        /// CultureManager's number format. The GUI value is then derived from the parsed range.
        /// </summary>
        public void ReadPressureRange()
        {
            string s = m_loggerImp.ReadPressureRange();
            m_pressureRangeValue = Convert.ToDouble(s.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
            m_pressureRangeUnit = s.Substring(10, 6).Trim();

            m_pressureRangeValueGUI = AdjustPressureRangeOnGUIForDiverWithAbsolutePressure(m_pressureRangeValue);
        }

        private void ReadConductivityRange()
        {
            string s = m_loggerImp.ReadConductivityRange();
            GetConductivityRangeValueAndUnit(s);
        }

        private void ReadConductivityType()
        {
            m_conductivityType = m_loggerImp.ReadConductivityType();
        }

        /// <summary>
        /// Only CTD types (9, 12 and 17) parse the reply. For every other type the value is 0 and
        /// the unit empty, whatever the reply contains, and this applies to
        /// WriteConductivityRange's reply as well.
        /// </summary>
        private void GetConductivityRangeValueAndUnit(string conductivityRange)
        {
            if (IsCTDDiver())
            {
                m_conductivityRangeValue = Convert.ToDouble(conductivityRange.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
                m_conductivityRangeUnit = conductivityRange.Substring(10, 6).Trim();
            }
            else
            {
                m_conductivityRangeUnit = "";
                m_conductivityRangeValue = 0;
            }
        }

        /// <summary>
        /// Uses this logger's type to decide whether the absolute-pressure offset applies.
        /// </summary>
        double AdjustPressureRangeOnGUIForDiverWithAbsolutePressure(double nLoggerPressureRangeValue)
        {
            return AdjustPressureRangeOnGUIForDiverWithAbsolutePressure(IsDiverWithAbsPressure(), nLoggerPressureRangeValue);
        }

        /// <summary>
        /// For absolute-pressure types, a range whose integer part is 750 has 600 subtracted, so
        /// 750.9 becomes 150.9. Any other range has 750 subtracted, so 1750 becomes 1000 and 850
        /// becomes 100. The (int) cast truncates before the comparison. Other types pass through
        /// unchanged.
        /// </summary>
        public static double AdjustPressureRangeOnGUIForDiverWithAbsolutePressure(bool isDiverWithAbsPressure, double nLoggerPressureRangeValue)
        {
            if (isDiverWithAbsPressure)
            {
                // atmosphere 750 -> 150
                const int cnPressureOffsetAtMSLAbsolute = 750;
                const int cnPressureOffset = 600;
                const int cnPressureValueA = 750;
    
                double actualPressureRange = nLoggerPressureRangeValue;
                if ((int)actualPressureRange == cnPressureValueA)
                {
                    actualPressureRange -= cnPressureOffset;
                    return actualPressureRange;
                }
                else
                {
                    actualPressureRange -= cnPressureOffsetAtMSLAbsolute;
                    return actualPressureRange;
                }
            }
            else
            {
                return nLoggerPressureRangeValue;
            }
            
        }

        public ActualValueCollection DownloadActualData()
        {
            return m_loggerImp.DownloadActualData();
        }

        /// <summary>
        /// The barometer of a Smart Interface Cable. No command of the reading unit for it is known
        /// here, so the cable's barometer is reported as not present.
        /// </summary>
        public ActualValueCollection GetBaroPressureInterfaceCable()
        {
            // Every call throws, so callers must catch NotSupportedException rather than test for
            // an empty collection.
            throw new NotSupportedException("No Smart Interface Cable barometer is known");
        }

        public bool SetDataDownloadMethod(DataDownloadMethod dataDownloadMethod)
        {
            return m_loggerImp.SetDataDownloadMethod(dataDownloadMethod);
        }

        /// <summary>
        /// Picks the read command by block size: 64 uses the M40 read, 256 the M00 read, and 128 or
        /// any other size the M80 read. The offset is passed through unchanged.
        /// </summary>
        public bool GetLoggerData(int memoryBlockSize, out byte[] byteLoggerData, int nOffset, out int nActualSize, out bool bDataEnd)
        {
            switch (memoryBlockSize)
            {
                case 64:
                    return m_loggerImp.ReadDataM40(out byteLoggerData, nOffset, out nActualSize, out bDataEnd);
                case 256:
                    return m_loggerImp.ReadDataM00(out byteLoggerData, nOffset, out nActualSize, out bDataEnd);
                case 128:
                default:
                    return m_loggerImp.ReadDataM80(out byteLoggerData, nOffset, out nActualSize, out bDataEnd);
            }
        }

        /// <summary>
        /// Has only two paths: 64 uses the M40 read, and every other size, including 128 and 256,
        /// goes to ReadDatam00. That is a separate method from the ReadDataM00 used by
        /// GetLoggerData.
        /// </summary>
        public bool GetBackupData(int memoryBlockSize, out byte[] byteLoggerData, int nOffset, out int nActualSize, out bool bDataEnd)
        {
            switch (memoryBlockSize)
            {
                case 64:
                    return m_loggerImp.ReadDataM40(out byteLoggerData, nOffset, out nActualSize, out bDataEnd);
                default:
                    return m_loggerImp.ReadDatam00(out byteLoggerData, nOffset, out nActualSize, out bDataEnd);
            }
        }

        public bool ReadRowInCalibrationHistoryTable(out byte[] byteLoggerDataM40, int nOffset)
        {
            return m_loggerImp.ReadRowInCalibrationHistoryTable(out byteLoggerDataM40, nOffset); 
        }

        public bool ReadCellInCalibrationReferenceTable(out string strCalibrationCell, int nRow, int nColumn)
        {
            return m_loggerImp.ReadCellInCalibrationReferenceTable(out strCalibrationCell, nRow, nColumn);
        }

        public bool StartCalibration(string strCalibrationStart)
        {
            return m_loggerImp.StartCalibration(strCalibrationStart);
        }

        public bool RestoreFactorySettings()
        {
            return m_loggerImp.RestoreFactorySettings();
        }

        public bool ReadTemperature(out double temperatureValue, out string temperatureUnit)
        {
            return m_loggerImp.ReadTemperature(out temperatureValue, out temperatureUnit);
        }

        /// <summary>
        /// Returns the two-character id text without parsing it, updating any field or re-selecting
        /// the implementation.
        /// </summary>
        public string ReadTypeId()
        {
            return m_loggerImp.ReadType().Substring(0,2);
        }

        public bool ReadCalibrationValue(out string strCalibrationValue)
        {
            return m_loggerImp.ReadCalibrationValue(out strCalibrationValue);
        }

        public bool ReadNewSamplingMethodClusters(out byte[] byteClusters)
        {
            return m_loggerImp.ReadNewSamplingMethodClusters(out byteClusters);
        }

        public bool ReadNewSamplingMethodDisplayName(out string strDisplayName)
        {
            return m_loggerImp.ReadNewSamplingMethodDisplayName(out strDisplayName);
        }

        /// <summary>
        /// The implementation's own success flag is overwritten: the result is true only when the
        /// raw reply parses as a double under the current culture. m_totalisation is updated either
        /// way, from the text before the decimal point.
        /// </summary>
        public bool ReadTotalisation()
        {
            string strValue = string.Empty;
            double temp;
            bool flag = m_loggerImp.ReadTotalisationValue(out strValue);

            m_totalisation = this.GetTotalisation(strValue);
            if (double.TryParse(strValue, out temp))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// The 32-byte buffer allocated first is replaced by whatever the implementation returns
        /// through the out parameter. The first four bytes are read as an Int32 in machine byte
        /// order. Four 0xFF bytes give -1 and a false result, and any other value gives true.
        /// </summary>
        public bool ReadPartialDownloadSettings(out byte[] startTimeNewData)
        {
            startTimeNewData = new byte[32];
            m_loggerImp.ReadPartialDownloadSettings(out startTimeNewData);
            if (BitConverter.ToInt32(startTimeNewData, 0) != -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void ResetPartialDownloadSettings()
        {
            m_loggerImp.ResetPartialDownloadSettings();
        }

        /// <summary>
        /// Dispatches on block size like GetLoggerData, except that 128 has its own case and 256
        /// falls to the default. The offset is shifted by the implementation's diagnostic pointer,
        /// so offset 0x40 with pointer 0x1000 reads at 0x1040.
        /// </summary>
        public bool GetDiagnosticLifetimeData(int memoryBlockSize, out byte[] diagnosticData, int nOffset, out int nActualSize, out bool bDataEnd)
        {
            switch (memoryBlockSize)
            {
                case 64:
                    return m_loggerImp.ReadDataM40(out diagnosticData, nOffset + m_loggerImp.GetPointerDiagnosticLifetimeData(), out nActualSize, out bDataEnd);
                case 128:
                    return m_loggerImp.ReadDataM80(out diagnosticData, nOffset + m_loggerImp.GetPointerDiagnosticLifetimeData(), out nActualSize, out bDataEnd);
                default:
                    return m_loggerImp.ReadDataM00(out diagnosticData, nOffset + m_loggerImp.GetPointerDiagnosticLifetimeData(), out nActualSize, out bDataEnd);
            }
        }

        public void UpdateNewDataDownloadSettings(DateTime NewDataStartTime)
        {
            m_loggerImp.UpdatePartialDownloadSettings(NewDataStartTime);
        }

        /// <summary>
        /// Pads the value to 10 characters and the unit to 6 to form the 16-character field, then
        /// parses the reply into the cached altitude. MakeWrittenAltitudeWork is sent as a separate
        /// command after the write.
        /// </summary>
        public void WriteAltitude(string altitudeValue, string altitudeUnit)
        {
            altitudeValue = altitudeValue.PadRight(10, ' ');
            altitudeUnit = altitudeUnit.PadRight(6, ' ');
            
            string altitudeValueAndUnit = m_loggerImp.WriteAltitude(altitudeValue + altitudeUnit);
            GetAltitudeValueAndAltitudeUnit(altitudeValueAndUnit);
            m_loggerImp.MakeWrittenAltitudeWork();
        }

        /// <summary>
        /// Uses the same 10+6 padding. The reply is parsed only for CTD types, and all other types
        /// end with value 0 and an empty unit.
        /// </summary>
        public void WriteConductivityRange(string conductivityRangeValue, string conductivityRangeUnit)
        {
            conductivityRangeValue = conductivityRangeValue.PadRight(10, ' ');
            conductivityRangeUnit = conductivityRangeUnit.PadRight(6, ' ');

            string conductivityValueAndUnit = m_loggerImp.WriteConductivityRange(conductivityRangeValue + conductivityRangeUnit);
            GetConductivityRangeValueAndUnit(conductivityValueAndUnit);
        }

        /// <summary>
        /// Pads to 20 characters. The cached type is taken from the reply, not from the argument.
        /// </summary>
        public void WriteConductivityType(string conductivityType)
        {
            m_conductivityType = m_loggerImp.WriteConductivityType(conductivityType.PadRight(20, ' '));
        }

        public void WriteSampleRate(string strSampleRate)
        {
            m_sampleRate = m_loggerImp.WriteSampleRate(strSampleRate);
        }

        /// <summary>
        /// Takes the special path when either the new text or the location currently stored in the
        /// DAT head contains two-byte characters. This costs an extra device read of the DAT head,
        /// and it means that replacing a two-byte location with plain text still goes through the
        /// special write. Plain text otherwise goes through the normal write and is trimmed.
        /// m_locationHasSpecialChars is left as it was.
        /// </summary>
        public void WriteLocation(string strLocation)
        {
            if (Utility.DoesInclude2BytesCharacter(strLocation)
                || Utility.DoesInclude2BytesCharacter(ReadSpecialLocationForDATHead(DataDownloadMethod.All)))
            {
                if (Utility.DoesInclude2BytesCharacter(strLocation))
                {
                    // The marker goes into the plain location only when the new text itself has
                    // two-byte characters, so later plain reads divert to the special area as
                    // ReadLocation does.
                    m_loggerImp.WriteLocation("þþþþþþþþþþþþþþþþþþþþ");
                }
                // The cached location comes from the special write's reply, untrimmed.
                m_location = m_loggerImp.WriteSpecialLocation(strLocation);
            }
            else
            {
                m_location = m_loggerImp.WriteLocation(strLocation).Trim();
            }
        }

        public void WriteSampleMethod(string strSampleMethod)
        {
             m_sampleMethod = m_loggerImp.WriteSampleMethod(strSampleMethod);
        }

        public void WriteNewSamplingMethodClusters(byte[] byteValues)
        {
            m_loggerImp.WriteNewSamplingMethodClusters(byteValues);
        }

        public void WriteNewSamplingMethodDisplayName(string strDisplayName)
        {
            m_loggerImp.WriteNewSamplingMethodDisplayName(strDisplayName);
        }

        public bool WriteCellInCalibrationReferenceTable(string strCalibrationCell, int nRow, int nColumn)
        {
            return m_loggerImp.WriteCellInCalibrationReferenceTable(strCalibrationCell, nRow, nColumn);
        }

        /// <summary>
        /// Appends ".0", pads to 10 characters and adds six spaces for an empty unit field, so "42"
        /// is sent as "42.0" followed by twelve spaces. The cached value becomes the integer part
        /// of the reply, and the result is true only when the whole reply parses as a double.
        /// </summary>
        public bool WriteTotalisation(string totalisationValue)
        {
            totalisationValue += ".0";
            totalisationValue = totalisationValue.PadRight(10, ' ');
            string totalisationValueAndUnit = m_loggerImp.WriteTotalisation(totalisationValue + string.Empty.PadRight(6, ' '));
            m_totalisation = GetTotalisation(totalisationValueAndUnit);
            double v;
            if (Double.TryParse(totalisationValueAndUnit, out v))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null unit is sent as six spaces. The reply is parsed with the same 10+6 layout as
        /// ReadPressureRange, and the GUI range is recomputed from it.
        /// </summary>
        public void WritePressureRange(string pressureRangeValue, string pressureUnit)
        {
            pressureRangeValue = pressureRangeValue.PadRight(10, ' ');
            pressureUnit = (pressureUnit ?? string.Empty).PadRight(6, ' ');
            string pressureRangeValueAndUnit = m_loggerImp.WritePressureRange(pressureRangeValue + pressureUnit);
            m_pressureRangeValue = Convert.ToDouble(pressureRangeValueAndUnit.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
            m_pressureRangeUnit = pressureRangeValueAndUnit.Substring(10, 6).Trim();

            m_pressureRangeValueGUI = AdjustPressureRangeOnGUIForDiverWithAbsolutePressure(m_pressureRangeValue);
        }        

        /// <summary>
        /// The location check issues a fresh device read. A type that supports two-byte characters
        /// and whose plain location holds the marker gets its special location copied before
        /// anything else. The copy precedes the reset of partial download settings, and both
        /// precede the start command. The reply becomes the status text, and the method always
        /// returns true.
        /// </summary>
        public bool Start()
        {
            if (LoggerSupports2BytesCharacter() && DoesLocationInclude2BytesCharacter())
            {
                CopySpecialLocationWhenStartingLogger();
            }
            ResetPartialDownloadSettings();

            m_status = m_loggerImp.Start();
            return(true);
        }

        /// <summary>
        /// Does the same preparation as Start, then sends the future start time. The reply becomes
        /// the status, which the Status property classifies as FutureStart unless it begins with
        /// START or STOP.
        /// </summary>
        public bool StartInFuture(DateTime dtFutureDateTime)
        {
            if (LoggerSupports2BytesCharacter() && DoesLocationInclude2BytesCharacter())
            {
                CopySpecialLocationWhenStartingLogger();
            }
            ResetPartialDownloadSettings();

            m_status = m_loggerImp.StartInFuture(dtFutureDateTime);
            return(true);

        }
        /// <summary>
        /// The stop reply replaces the status text. The result is true whenever the command does
        /// not throw.
        /// </summary>
        public bool Stop()
        {
            m_status = m_loggerImp.Stop();
            return(true);
        }

        /// <summary>
        /// Writes the clock first and the UTC offset second, and returns true unconditionally.
        /// </summary>
        public bool SyncClock(DateTime dateTime, double utcOffset)
        {
            m_loggerImp.SyncClock(dateTime);
            m_loggerImp.WriteUtcTimeZone(utcOffset);
			
			return true;
        }

        public void WriteUtcTimeZone(double utcOffset)
        {
            m_loggerImp.WriteUtcTimeZone(utcOffset);
        }

        public void WriteDiverHubUid(string uid)
        {
            m_loggerImp.WriteDiverHubUid(uid);
        }

        /// <summary>
        /// Read the clock on this logger.
        /// </summary>
        /// <returns>The string representation of the clock</returns>
        public string GetClock()
        {
            return m_loggerImp.GetClock();
        }

        /// <summary>
        /// The cached value is the rate the implementation returns, not the argument, and
        /// GetBaudRate later reports that cached value.
        /// </summary>
        public Baudrate SetBaudRate(Baudrate baudRate)
        {
            m_baudRate = m_loggerImp.SetBaudRate(baudRate);
            return m_baudRate;
        }

		public Baudrate GetBaudRate()
		{
			return m_baudRate;
		}

        /// <summary>
        /// The connection methods act on the shared connection directly, bypassing the
        /// implementation, and report true whenever the call does not throw.
        /// </summary>
        public bool Connect()
        {
            m_conn.Connect();

            return(true);
        }

        public bool ConnectForDataDownload(Baudrate baudRate)
        {
            m_conn.ConnectForDataDownload(baudRate);

            return true;
        }

        

        /// <summary>
        /// Forwards the address to the connection without updating m_DxtAddress, so the DxtAddress
        /// property keeps its previous value.
        /// </summary>
        public bool SetDxtAddress(byte[] address)
        {
            m_conn.SetDxtAddress(address);

            return(true);
        }


        public bool Disconnect()
        {
            m_conn.Disconnect();

            return(true);
        }

        /// <summary>
        /// Maps types 6, 7, 9, 10 and 12 to 21 to their own implementation, each built over the
        /// shared connection. Every other id, including 1-5, 8, 11, 52, 53, 98 and 99, gets the
        /// default implementation.
        /// </summary>
        public LoggerImp CreateLoggerImp(int nTypeID)
        {
            switch (nTypeID)
            {
                case (int)ELoggerType.Rainman:
                    return new LoggerImp06(m_conn);
                    
                case (int)ELoggerType.DDiverWithAltitude:
                    return new LoggerImp07(m_conn);
              
                case (int)ELoggerType.CtdDiverStainlessSteel:
                    return new LoggerImp09(m_conn);
                    
                case (int)ELoggerType.TdDiver:
                    return new LoggerImp10(m_conn);
                    
                case (int)ELoggerType.CtdDiverCeramic:
                    return new LoggerImp12(m_conn);

                case (int)ELoggerType.Flowman:
                    return new LoggerImp13(m_conn);
                    
                case (int)ELoggerType.MiniDiver:
                    return new LoggerImp14(m_conn);
                    
                case (int)ELoggerType.MicroDiver:
                    return new LoggerImp15(m_conn);
                    
                case (int)ELoggerType.CeraDiver:
                    return new LoggerImp16(m_conn);

                case (int)ELoggerType.CtdDiver:
                    return new LoggerImp17(m_conn);
                
                case (int)ELoggerType.DxtBaro18:
                    return new LoggerImp18(m_conn);
               
                case (int)ELoggerType.TdDiver19:
                    return new LoggerImp19(m_conn);
              
                case (int)ELoggerType.DxtBaro:
                    return new LoggerImp20(m_conn);
                    
                case (int)ELoggerType.TdDiver21:
                    return new LoggerImp21(m_conn);
                
                default:
                    return new LoggerImpDefault(m_conn);
            }
        }

        /// <summary>
        /// Only type 10 counts as the old TD diver.
        /// </summary>
        public bool IsOldTDDiver()
        {
            if (TypeID == (int)ELoggerType.TdDiver)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each of these helpers compares a single id: 17 for CTD, 18 for the DXT baro under
        /// several names, 19 and 21 for the TD types, 20 for DXT, and 98 and 99 for the two
        /// external baro types. The static forms take the id as an argument, and the instance forms
        /// use TypeID.
        /// </summary>
        public static bool Is17CTD(int nTypeID)
        {
            return nTypeID == (int)ELoggerType.CtdDiver ? true : false;
        }

		public bool Is17CTD()
		{
			return TypeID == (int)ELoggerType.CtdDiver ? true : false;
		}

		public static bool Is18DXT(int nTypeID)
		{
			return nTypeID == (int)ELoggerType.DxtBaro18 ? true : false;
		}

        public bool Is19TD()
        {
            return TypeID == (int)ELoggerType.TdDiver19 ? true : false;
        }

        public bool Is21TD()
        {
            return TypeID == (int)ELoggerType.TdDiver21 ? true : false;
        }

		public bool Is18DxtBaro()
		{
			return TypeID == (int)ELoggerType.DxtBaro18 ? true : false;
		}

		public bool Is18DXT()
		{
			return TypeID == (int)ELoggerType.DxtBaro18 ? true : false;
		}

		public static bool Is19TDDiver(int nTypeID)
        {
            return nTypeID == (int)ELoggerType.TdDiver19 ? true : false;
        }
       
        public bool Is19NTDDiver()
        {
            return TypeID == (int)ELoggerType.TdDiver19 ? true : false;
        }

        public static bool Is20DXT(int nTypeID)
        {
            return nTypeID == (int)ELoggerType.DxtBaro ? true : false;
        }

		public bool Is20DxtBaro()
		{
			return TypeID == (int)ELoggerType.DxtBaro ? true : false;
		}

        public static bool Is98EXT(int nTypeID)
        {
            return nTypeID == (int)ELoggerType.ExtBaro2Channels ? true : false;
        }

        public bool Is98ExtBaro()
        {
            return TypeID == (int)ELoggerType.ExtBaro2Channels ? true : false;
        }

        public static bool Is99EXT(int nTypeID)
        {
            return nTypeID == (int)ELoggerType.ExtBaro1Channel ? true : false;
        }

        public bool Is99ExtBaro()
        {
            return TypeID == (int)ELoggerType.ExtBaro1Channel ? true : false;
        }

        /// <summary>
        /// Uses this logger's TypeID against the same absolute-pressure set that the static
        /// overload checks.
        /// </summary>
        public bool IsDiverWithAbsPressure()
        {
            return Logger.IsDiverWithAbsPressure(TypeID);
        }

        public static bool IsDiverWithAbsPressure(int nTypeID)
        {     
            return IsDiverWithAbsPres(nTypeID);
        }

        /// <summary>
        /// Static counterpart of IsCTDDiver(): types 9, 12 and 17.
        /// </summary>
        public static bool IsCTDDiver(int nTypeID)
        {
            switch (nTypeID)
            {
                case (int)ELoggerType.CtdDiverStainlessSteel:
                case (int)ELoggerType.CtdDiverCeramic:
                case (int)ELoggerType.CtdDiver:
                    return (true);
            }
            return false;
        }

        /// <summary>
        /// The absolute-pressure types are 14 to 21 plus 98 and 99. This set decides whether the
        /// GUI pressure offset is applied.
        /// </summary>
        private static bool IsDiverWithAbsPres(int nTypeID)
        {
			switch (nTypeID)
			{
				case (int)ELoggerType.MiniDiver:
				case (int)ELoggerType.MicroDiver:
				case (int)ELoggerType.CeraDiver:
				case (int)ELoggerType.CtdDiver:
				case (int)ELoggerType.DxtBaro18:
				case (int)ELoggerType.TdDiver19:
                case (int)ELoggerType.DxtBaro:
                case (int)ELoggerType.TdDiver21:
                case (int)ELoggerType.ExtBaro2Channels:
                case (int)ELoggerType.ExtBaro1Channel:
					return (true);
			}
			return false;
        }

        public static bool IsNewTDDiver(int nTypeID)
        {
            return IsNewTDDiverInternal(nTypeID);
        }

        /// <summary>
        /// The same set as the absolute-pressure check, except that type 18 is left out.
        /// </summary>
        static private bool IsNewTDDiverInternal(int nTypeID)
        {
            switch (nTypeID)
            {
                case (int)ELoggerType.MiniDiver:
                case (int)ELoggerType.MicroDiver:
                case (int)ELoggerType.CeraDiver:
				case (int)ELoggerType.CtdDiver:
                case (int)ELoggerType.TdDiver19:
                case (int)ELoggerType.DxtBaro:
                case (int)ELoggerType.TdDiver21:
				case (int)ELoggerType.ExtBaro2Channels:
				case (int)ELoggerType.ExtBaro1Channel:
                    return true;
            }
            return false;
        }

        public bool DoesDiverSupportAveragingSampleMethod()
        {
            return DoesDiverSupportAveragingSampleMethodInternal(TypeID);
        }

        /// <summary>
        /// Only types 15, 16, 17 and 21 support averaging.
        /// </summary>
        static private bool DoesDiverSupportAveragingSampleMethodInternal(int nTypeID)
        {
            switch (nTypeID)
            {
                case (int)ELoggerType.MicroDiver:
                case (int)ELoggerType.CeraDiver:
                case (int)ELoggerType.CtdDiver:
                case (int)ELoggerType.TdDiver21:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Types 15 and 16 only.
        /// </summary>
        public bool IsMicroOrCeraDiver()
        {
            if (TypeID == (int)ELoggerType.MicroDiver ||
                TypeID == (int)ELoggerType.CeraDiver)
            {
                return true;
            }
            return false;
        }

        public bool IsMiniDiver()
        {
            if (TypeID == (int)ELoggerType.MiniDiver)
            {
                return true;
            }
            return false;
        }

		public bool Is12CTDDiver()
		{
			if (TypeID == (int)ELoggerType.CtdDiverCeramic)
			{
				return true;
			}
			return false;
		}

        public static bool Is12CTDDiver(int TypeId)
        {
            if (TypeId == (int)ELoggerType.CtdDiverCeramic)
            {
                return true;
            }
            return false;
        }

		public bool IsCTDDiver()
		{
			switch (TypeID)
			{
				case (int)ELoggerType.CtdDiverStainlessSteel:
				case (int)ELoggerType.CtdDiverCeramic:
				case (int)ELoggerType.CtdDiver:
					return true;
			}
			return false;
		}

		/// <summary>
		/// True for a mini diver or type 19 whose cached raw pressure range is exactly 150 or 750,
		/// so it depends on a prior pressure range read. No other type counts here, not even 18 or
		/// 20.
		/// </summary>
		public bool IsBaro()
		{
			if ((TypeID == (int)ELoggerType.MiniDiver || TypeID == (int)ELoggerType.TdDiver19)
				&& (PressureRangeValue == 150 || PressureRangeValue == 750))
			{
				return true;
			}
			return false;
		}

		public bool IsFlowManOrRainMan()
		{
			return IsFlowManOrRainManInternal(TypeID);
		}

		public bool IsFlowMan()
		{
			return IsFlowMan(TypeID);
		}
		public static bool IsFlowManOrRainMan(int nTypeID)
		{
			return IsFlowManOrRainManInternal(nTypeID);
		}

        public static bool IsFlowMan(int nTypeID)
        {
            return IsFlowManInternal(nTypeID);        
        }

        /// <summary>
        /// Type 17 is excluded as well as 12, so only these two return false. Unknown ids return
        /// true.
        /// </summary>
        public static bool DoesDiverSupportHalfSecond(int nTypeID)
        {
            // 12 (CTD) does not use ".5" (HH) sample rate)
            if (nTypeID == (int)ELoggerType.CtdDiverCeramic || nTypeID == (int)ELoggerType.CtdDiver)
            {
                return false;
            }
            return true;
        }

        static private bool IsFlowManInternal(int nTypeID)
		{
			switch (nTypeID)
			{
				case (int)ELoggerType.Flowman:
					return true;
			}
			return false;
		}

        /// <summary>
        /// Flowman (13) or Rainman (6).
        /// </summary>
        static private bool IsFlowManOrRainManInternal(int nTypeID)
		{
			if (IsFlowManInternal(nTypeID))
			{
				return true;
			}

			switch (nTypeID)
			{
				case (int)ELoggerType.Rainman:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true if the diverid sent in is supported in NITG
		/// </summary>
		/// <param name="loggerTypeID"></param>
		/// <returns></returns>
		public static bool IsSupportedDiverByNITG(int loggerTypeID)
		{
            // Accepts types 7, 9, 10, 12, 14, 15, 16, 17 and 19. Types 18, 20, 21 and all others
            // are rejected.
            if (loggerTypeID == (int)ELoggerType.CtdDiverStainlessSteel 
                || loggerTypeID == (int)ELoggerType.TdDiver 
                || loggerTypeID == (int)ELoggerType.CtdDiverCeramic 
                || loggerTypeID == (int)ELoggerType.MiniDiver 
                || loggerTypeID == (int)ELoggerType.MicroDiver 
                || loggerTypeID == (int)ELoggerType.CeraDiver
                || loggerTypeID == (int)ELoggerType.DDiverWithAltitude
                || loggerTypeID == (int)ELoggerType.CtdDiver
                || loggerTypeID == (int)ELoggerType.TdDiver19)
            {
                return true;
            }
			return false;
		}

		public static bool DoesLoggerSupportAltitude(int loggerTypeID)
		{
            // Works by exclusion: 13 to 20 return false, and every other id, including 21 and
            // unknown ids, returns true. HasAltitude, by contrast, returns true only for 7, 9, 10
            // and 12.
            if (loggerTypeID == (int)ELoggerType.Flowman
                || loggerTypeID == (int)ELoggerType.MiniDiver
                || loggerTypeID == (int)ELoggerType.MicroDiver
                || loggerTypeID == (int)ELoggerType.CeraDiver
                || loggerTypeID == (int)ELoggerType.CtdDiver
                || loggerTypeID == (int)ELoggerType.DxtBaro18
                || loggerTypeID == (int)ELoggerType.TdDiver19
                || loggerTypeID == (int)ELoggerType.DxtBaro)
            {
                return false;
            }
            return true;
		}

		public static bool IsESENSEDiver(int loggerTypeID)
		{
			// Counts type 5 (Sewer1Channel) along with 52 and 53.
			return (loggerTypeID == (int)ELoggerType.ESense || loggerTypeID == (int)ELoggerType.eSoilMct || loggerTypeID == (int)ELoggerType.Sewer1Channel);
		}

        public bool LoggerSupports2BytesCharacter()
        {
            // Covers types 14, 15, 16, 17, 19 and 20. Types 18 and 21 are not in the list, so
            // Start and StartInFuture skip the special location copy for them.
            if (TypeID == (int)ELoggerType.MiniDiver
                || TypeID == (int)ELoggerType.MicroDiver
                || TypeID == (int)ELoggerType.CeraDiver
                || TypeID == (int)ELoggerType.CtdDiver
                || TypeID == (int)ELoggerType.TdDiver19
				|| TypeID == (int)ELoggerType.DxtBaro)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Instance method that ignores the logger's own TypeID and checks only the argument
		/// against 18.
		/// </summary>
		public bool IsLoggerDxtBaro(int loggerTypeID)
		{
			if (loggerTypeID == (int)ELoggerType.DxtBaro18)
			{
				return true;
			}
			return false;
		}

        // If logger has no location stored this function will return false
        // to althet some exist dependecies in other code.
        public bool DoesLocationInclude2BytesCharacter()
        {
            // Issues a fresh location read on every call, instead of using m_location or
            // m_locationHasSpecialChars.
            return (m_loggerImp.ReadLocation().Trim().Equals("þþþþþþþþþþþþþþþþþþþþ"));
        }

        /// <summary>
        /// True only for 7, 9, 10 and 12. The explicit false cases give the same result as the
        /// default.
        /// </summary>
        public static bool HasAltitude(int nLoggerTypeID)
        {
            bool hasAltitude = false;
            switch (nLoggerTypeID)
            {
                case (int)ELoggerType.DDiverWithAltitude:
                case (int)ELoggerType.CtdDiverStainlessSteel:
                case (int)ELoggerType.TdDiver:
                case (int)ELoggerType.CtdDiverCeramic:
                    hasAltitude = true;
                    break;

                case (int)ELoggerType.Rainman : // 6
                case (int)ELoggerType.Flowman : // 13
                case (int)ELoggerType.MiniDiver: // 14
                case (int)ELoggerType.MicroDiver: // 15
                case (int)ELoggerType.CeraDiver: // 16
                case (int)ELoggerType.CtdDiver: // 17
                case (int)ELoggerType.DxtBaro18 : // 18
                case (int)ELoggerType.TdDiver19: // 19
                case (int)ELoggerType.DxtBaro: // 20
                    hasAltitude = false;
                    break;

                default:
                    hasAltitude = false;
                    break;
            }
            return hasAltitude;
        }

        /// <summary>
        /// Maps a channel index to its measured quantity. CTD types give pressure, temperature and
        /// conductivity for channels 0 to 2. Types 10, 14-16, 18-20 and 98 give pressure and
        /// temperature. Types 5, 7 and 99 give pressure on channel 0 only, and type 13 gives the
        /// flow quantity on channel 0. Types 6 and 21, unlisted ids and any out-of-range index give
        /// Unknown.
        /// </summary>
        public static ParameterType GetParameterType(int nLoggerTypeID, int nNthParameter)
        {
            ParameterType parameterType = ParameterType.Unknown;

            switch (nLoggerTypeID)
            {
                case (int)ELoggerType.Sewer1Channel:
                    {
                        if (nNthParameter == 0)
                            parameterType = ParameterType.DiverPressure;
                        break;
                    }
                case (int)ELoggerType.DDiverWithAltitude:
                    {
                        if (nNthParameter == 0)
                        {
                            parameterType = ParameterType.DiverPressure;
                        }
                        else
                        {
                            parameterType = ParameterType.Unknown;
                        }
                        break;
                    }
                case (int)ELoggerType.Rainman:
                    {
                        parameterType = ParameterType.Unknown;
                        break;
                    }
                case (int)ELoggerType.CtdDiverStainlessSteel:
                case (int)ELoggerType.CtdDiverCeramic:
                case (int)ELoggerType.CtdDiver:
                    {
                        switch (nNthParameter)
                        {
                            case 0:
                                parameterType = ParameterType.DiverPressure;
                                break;
                            case 1:
                                parameterType = ParameterType.Temperature;
                                break;
                            case 2:
                                parameterType = ParameterType.Conductivity;
                                break;
                            default:
                                parameterType = ParameterType.Unknown;
                                break;
                        }
                        break;
                    }
                case (int)ELoggerType.Flowman:
                    {
                        if (nNthParameter == 0)
                        {
                            parameterType = ParameterType.Flowman;
                        }
                        else
                        {
                            parameterType = ParameterType.Unknown;
                        }
                        break;
                    }
                case (int)ELoggerType.TdDiver:
                case (int)ELoggerType.MiniDiver:
                case (int)ELoggerType.MicroDiver:
                case (int)ELoggerType.CeraDiver:
                case (int)ELoggerType.DxtBaro18:
				case (int)ELoggerType.TdDiver19:
				case (int)ELoggerType.DxtBaro:
				case (int)ELoggerType.ExtBaro2Channels:
                    {
                        switch (nNthParameter)
                        {
                            case 0:
                                parameterType = ParameterType.DiverPressure;
                                break;
                            case 1:
                                parameterType = ParameterType.Temperature;
                                break;
                            default:
                                parameterType = ParameterType.Unknown;
                                break;
                        }
                        break;
                    }
				case (int)ELoggerType.ExtBaro1Channel:
					{
						if (nNthParameter == 0)
						{
							parameterType = ParameterType.DiverPressure;
						}
						break;
					}

                default:
                    {
                        parameterType = ParameterType.Unknown;
                        break;
                    }
            }

            return parameterType;
        }

		/// <summary>
		/// Most older ids defer to the two-argument overload, where 1, 2, 3, 8 and 11 end as
		/// Unknown because it has no case for them. ESense uses the sub-type: 0 gives pressure then
		/// integrator, 1 gives rain then temperature, and other sub-types give Unknown. eSoilMct
		/// maps channels 0 to 2 to moisture, conductivity and temperature. Types 4, 21 and other
		/// unlisted ids return Unknown.
		/// </summary>
		public static ParameterType GetParameterType(int nLoggerTypeID, int nNthParameter, int nSubLoggerTypeID)
        {
            ParameterType parameterType = ParameterType.Unknown;

            switch (nLoggerTypeID)
            {
                case (int)ELoggerType.Aquarius2Channels:
                case (int)ELoggerType.Aquarius1Channel:
                case (int)ELoggerType.Sewer1Channel:
                case (int)ELoggerType.Rainman:
                case (int)ELoggerType.Nautilus:
                case (int)ELoggerType.DDiver:
                case (int)ELoggerType.DDiverWithAltitude:
                case (int)ELoggerType.OtdDiver:
                case (int)ELoggerType.CtdDiverStainlessSteel:
                case (int)ELoggerType.TdDiver:
                case (int)ELoggerType.CtdDiverCeramic:
                case (int)ELoggerType.Flowman:
                case (int)ELoggerType.MiniDiver:
                case (int)ELoggerType.MicroDiver:
                case (int)ELoggerType.CeraDiver:
                case (int)ELoggerType.CtdDiver:
                case (int)ELoggerType.DxtBaro18:
                case (int)ELoggerType.TdDiver19:
                case (int)ELoggerType.DxtBaro:
                    {
                        parameterType = Logger.GetParameterType(nLoggerTypeID, nNthParameter);
                        break;
                    }

                case (int)ELoggerType.ESense:
                    {
                        switch (nSubLoggerTypeID)
                        {
                            case 0: // Ultrasonic:
                                {
                                    switch (nNthParameter)
                                    {
                                        case 0:
                                            parameterType = ParameterType.DiverPressure;
                                            break;
                                        case 1:
                                            parameterType = ParameterType.Intergrator;
                                            break;
                                    }
                                    break;
                                }
                            case 1: // Tipping:
                                {
                                    switch (nNthParameter)
                                    {
                                        case 0:
                                            parameterType = ParameterType.Rain;
                                            break;

                                        case 1:
                                            parameterType = ParameterType.Temperature;
                                            break;
                                    }
                                    break;
                                }
                        }
                        break;
                    }

				case (int)ELoggerType.eSoilMct:
					{
						switch (nNthParameter)
						{
							case 0:
								parameterType = ParameterType.Moisture;
								break;

							case 1:
								parameterType = ParameterType.Conductivity;
								break;

							case 2:
								parameterType = ParameterType.Temperature;
								break;
						}
						break;
					}

				case (int)ELoggerType.ExtBaro2Channels:
					{
                        parameterType = Logger.GetParameterType(nLoggerTypeID, nNthParameter);
						break;
					}

				case (int)ELoggerType.ExtBaro1Channel:
					{
                        parameterType = Logger.GetParameterType(nLoggerTypeID, nNthParameter);
						break;
					}

                default:
                    break;
            }

            return parameterType;
        }

        /// <summary>
        /// The implementation is given the download method, which decides which stored header
        /// location is returned. WriteLocation asks for All.
        /// </summary>
        public string ReadSpecialLocationForDATHead(DataDownloadMethod dataDownloadMethod)
        {
            return  m_loggerImp.ReadSpecialLocationForDATHead(dataDownloadMethod);
        }

        public bool CopySpecialLocationWhenStartingLogger()
        {
            return m_loggerImp.CopySpecialLocationWhenStartingLogger();
        }

		/// <summary>
		/// Replaces the current implementation before sending the command: type 18 gets its own
		/// implementation, and every other type gets the type 20 one. The replacement stays in use
		/// for later calls until Init runs again.
		/// </summary>
		public bool DxtSwitchOffRadio()
		{
            if (TypeID == (int)ELoggerType.DxtBaro18)
            {
                m_loggerImp = new LoggerImp18(m_conn);               
            }
            else
            {
                m_loggerImp = new LoggerImp20(m_conn);
            }
			return m_loggerImp.DxtSwitchOffRadio();
		}

        #endregion
    }
}
