using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Globalization;
using System.Runtime.InteropServices;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.DataFormats
{
    public class DatFile
    {

        public const string DATE_TIME_FORMAT = "ss:mm:HH dd/MM/yy";
        public const byte EOF_CHARACTER = 253;

        private byte[] rawData;
        /// <summary>
        /// Initializes a new instance of the <see cref="DatFile" /> class.
        /// </summary>
        private DatFile(byte[] rawData)
        {
            this.rawData = rawData;
            float blocksDecimals = this.rawData.Length / 64f;
            int  blockInteger ;if (this.rawData.Length % 64f == 0){ blockInteger = 0;}else{blockInteger =1;}
            Blocks = (ushort)(blocksDecimals + blockInteger);
            Initialize();
        }

        #region Open Functions

        /// <summary>
        /// Opens the specified path and returns an <see cref="DatFile" /> object.
        /// </summary>
        /// <param name="rawData">The dat file as byte array</param>
        /// <returns>
        /// An <see cref="DatFile" /> object.
        /// </returns>
        public static DatFile Open(byte[] rawData)
        {
            return new DatFile(rawData);
        }

        /// <summary>
        /// Opens the specified path and returns an <see cref="DatFile" /> object.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// An <see cref="DatFile" /> object.
        /// </returns>
        public static DatFile Open(string path)
        {
            string fullPath = Path.GetFullPath(path);
            if (!File.Exists(fullPath))
                throw new FileNotFoundException(path);
            using(FileStream fileStream = File.Open(fullPath, FileMode.Open, FileAccess.Read))
            {
                return Open(fileStream);
            }
        }

        /// <summary>
        /// Opens the specified Stream and returns an <see cref="DatFile" /> object.
        /// </summary>
        /// <param name="stream">The stream representing a .dat file.</param>
        /// <returns>An <see cref="DatFile" />object.</returns>
        public static DatFile Open(Stream stream)
        {
            stream.Position = 0;
            long length = stream.Length;
            byte[] rawData = new byte[length];
            stream.Read(rawData, 0, rawData.Length);
            return Open(rawData);
        }
        #endregion

        #region Public Properties
        
        /// <summary>
        /// The location code to identify the measurement.
        /// Example: 
        /// - 01
        /// - 1009
        /// - bhd4
        /// </summary>
        public string LocationCode { get; private set; }

        /// <summary>
        /// The datalogger serial number
        /// Example: 
        /// - B15115009006104
        /// - D15114009003131
        /// 
        /// This is composoed of:
        /// - B/D Number for identifying Barometer or Diver
        /// - Production code. 
        ///    Character 1: year
        ///    Character 2: calender week
        ///    Character 3,4,5: version code
        /// - Serie Code
        /// - Real Serial Number
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the data logger serie. Is part of the serial number of the datalogger
        /// </summary>
        /// <value>
        /// The data logger serie.
        /// </value>
        public UInt16 DataLoggerSerie { get { return ByteHelper.BytesToDigit((byte)SerialNumber[13], (byte)SerialNumber[14]); } }
        
        /// <summary>
        /// Gets the real serial number of the datloggger
        /// </summary>
        /// <value>
        /// The real serial number.
        /// </value>
        public string RealSerialNumber { get { return SerialNumber.Substring(5, 5); } }

        /// <summary>
        /// Gets instrument number.
        /// </summary>
        /// <value>
        /// The instrument number.
        /// </value>
        public string InstrumentNumber { get; private set; }

        /// <summary>
        /// Get the list of ChannelInfo objects. Containing the reference and range
        /// of the channels. Note at least one channel will be defined
        /// </summary>
        /// <value>
        /// The channels.
        /// </value>
        public ChannelInfo[] Channels { get; private set; }

        /// <summary>
        /// Gets the sample interval.
        /// </summary>
        /// <value>
        /// The sample interval.
        /// </value>
        public TimeSpan SampleInterval { get; private set; }

        /// <summary>
        /// Gets the sample method.
        /// </summary>
        /// <value>
        /// The sample method.
        /// </value>
        public string SampleMethod { get; private set; }

        /// <summary>
        /// Gets the type of the sample.
        /// </summary>
        /// <value>
        /// The type of the sample.
        /// </value>
        public SampleType SampleType { get; private set; }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Gets the stop time.
        /// </summary>
        /// <value>
        /// The stop time.
        /// </value>
        public DateTime StopTime { get; private set; }

        /// <summary>
        /// Gets the last measurement time.
        /// </summary>
        /// <value>
        /// The last measurement time.
        /// </value>
        public DateTime? LastMeasurementTime
        {
            get
            {
                if (measurements.Count == 0)
                    return null;

                return Measurements[Measurements.Count - 1].DateTime;
            }
        }

        /// <summary>
        /// Gets the number of blocks of the raw data.
        /// </summary>
        /// <value>
        /// The number of blocks.
        /// </value>
        public ushort Blocks { get; private set; }

        /// <summary>
        /// The measurements from the .dat file
        /// </summary>
        private List<Measurement> measurements = new List<Measurement>();

        public List<Measurement> Measurements { get { return measurements; } }

        #endregion

        #region Private Functions

        private void Initialize()
        {
            //The first 3 bytes have to be 255, 255, 255
            if (rawData[0] != 255 || rawData[1] != 255 || rawData[2] != 255)
                throw new FormatException("Unable to find the headermarks");

            //The next 20 chars are the location code
            LocationCode = Encoding.ASCII.GetString(rawData, 3, 20).TrimEnd(new char[0]);


            //The next 16 chars are the serial number
            SerialNumber = Encoding.ASCII.GetString(rawData, 23, 16);

            //the next 20 chars is the instrument Number
            InstrumentNumber = Encoding.ASCII.GetString(rawData, 39, 20).TrimEnd(new char[0]);

            //Get the number of channels
            ushort channels = ByteHelper.BytesToDigit((byte)SerialNumber[11], (byte)SerialNumber[12]);

            //Create a zig with the right size
            int structSize = Marshal.SizeOf(typeof(ChannelInfo));
            Channels = new ChannelInfo[channels];
            for (int i = 0; i < channels; i++)
            {
                byte[] x = new byte[structSize];
                Buffer.BlockCopy(rawData, 59 + (i * structSize), x, 0, x.Length);
                ChannelInfo channel = SerializeHelper.BytesToStruct<ChannelInfo>(x);
                Channels[i] = channel;
            }

            string format = @"dd\ hh\:mm\:ss\ f";
            string str = Encoding.ASCII.GetString(rawData, 59 + (channels * structSize), 13);
            TimeSpan ts;
            if (!TimeSpan.TryParseExact(str, format, CultureInfo.InvariantCulture, out ts))
            {
                if (!TryManualParseStringToTimeSpan(str, out ts))
                {
                    throw new Exception(string.Format("Unable to parse {0} to a timespan using format {1}", str, format));
                }
            }
            SampleInterval = ts;

            //if the DXT-Baro is connected then the sample interval is set to one hour.
            //Because the DXT-Baro logger cannot sample 1 hour accurate.
            if (Channels[0].IdentificationCode == "DXT-BARO" && SampleInterval != TimeSpan.FromHours(1))
            {
                SampleInterval = new TimeSpan(1, 0, 0);
            }

            SampleMethod = Encoding.ASCII.GetString(rawData, 72 + (channels * structSize), 4);

            SampleType = (SampleType)Enum.ToObject(typeof(SampleType), (UInt16)SampleMethod[0]);
            if (!Enum.IsDefined(typeof(SampleType), SampleType))
                throw new Exception(string.Format("Unkown sample type {0}", SampleType));
            

            string startTime = Encoding.ASCII.GetString(rawData, 76 + (channels * structSize), 17);

            DateTime sT;
            if (!DateTime.TryParseExact(startTime, DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out sT))
            {
                if(!TryManualParseStringToDateTime(startTime, out sT))
                {
                    throw new Exception(string.Format("Unable to parse start time {0} to a datetime using format {1}", startTime, DATE_TIME_FORMAT));
                }
            }
            StartTime = sT;
            string stopTime = Encoding.ASCII.GetString(rawData, 95 + (channels * structSize), 17);
            DateTime eT;
            if (!DateTime.TryParseExact(stopTime, DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out eT))
            {
                if (!TryManualParseStringToDateTime(stopTime, out eT))
                {
                    throw new Exception(string.Format("Unable to parse stop time {0} to a datetime using format {1}", stopTime, DATE_TIME_FORMAT));
                }
            }
            StopTime = eT;

            //GET the measurements.
            int currentIndex = 112 + (channels * structSize);
            int oneByteMeasurementSize = (Channels.Length * 2) + ((SampleType == SampleType.FixedTime) ? 0 : 1);
            while (currentIndex + oneByteMeasurementSize < rawData.Length && rawData[currentIndex] != EOF_CHARACTER)
            {
                TimeSpan forwardInterval = SampleInterval;
            
                //Parse the interval multiplier.
                if (SampleType == SampleType.EventBased)
                {
                    byte IntervalMultiplier = rawData[currentIndex];

                    if(IntervalMultiplier == 0 && LastMeasurementTime != null || IntervalMultiplier > 250)
                        throw new Exception(string.Format("Invalid interval multiplier {0}", IntervalMultiplier));

                    forwardInterval = SampleInterval.MultiplyBy(IntervalMultiplier);
                    currentIndex += 1; 
                }
                  
                //if there are no measurements yet start at the starttime. 
                Measurement measurement = new Measurement()
                {
                    DateTime = (LastMeasurementTime == null) ? StartTime : LastMeasurementTime.Value + forwardInterval
                }; 

                for (int channelIndex = 0; channelIndex < Channels.Length; channelIndex++)
                {
                    //Read the velue as unsignedLowEndian16
                    byte firstByte = rawData[currentIndex];
                    byte secondByte = rawData[currentIndex + 1];
                    currentIndex += 2;

                    UInt16 measureByte = (UInt16)((secondByte * 250) + firstByte);
                    
                    decimal result = (decimal)measureByte / 30000;

                    decimal value = Channels[channelIndex].Reference + (Channels[channelIndex].Range * result);
                    measurement.Values.Add(value);
                }

                Measurements.Add(measurement);
            }
        }
        #endregion

        #region Public functions

        /// <summary>
        /// Gets a stream based on the rawData. 
        /// </summary>
        /// <returns>
        /// A memoryStream
        /// </returns>
        public Stream GetStream()
        {
            MemoryStream datStream = new MemoryStream();
            datStream.Write(rawData, 0, rawData.Length);
            datStream.Position = 0;
            return datStream;
        }

        /// <summary>
        /// Saves the hdf dataformat as file to the specifed path
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
        public void SaveAsFile(string path, bool overwrite = true)
        {
            GetStream().SaveAsFile(path, overwrite);
        }

        /// <summary>
        /// The Raw data of the DatFile
        /// </summary>
        public ReadOnlyCollection<Byte> RawData { get { return new ReadOnlyCollection<byte>(rawData); }}
        #endregion

        #region Private helper

        /// <summary>
        /// ALTALIX Software makes it possible to set a SampleInterval of multiple days. The Parse(\"Exact\") functions do not allow this
        /// so a quick manual parse. 
        /// </summary>
        /// <param name="string"></param>
        /// <param name="timespan"></param>
        /// <returns></returns>
        private bool TryManualParseStringToTimeSpan(string @string, out TimeSpan timespan)
        {
            // Lenght should always be 13. and else not able to parse this.
            timespan = new TimeSpan();
            if (@string.Length != 13)
                return false;

            int days, hours, minuts, seconds;
            int milliseconds = 0;  // ticks of 100 miliseconds. Need to multiply this by 100 later.

            if (!int.TryParse(@string.Substring(0, 2), out days))
                return false;
            if (!int.TryParse(@string.Substring(3, 2), out hours))
                return false;
            if (!int.TryParse(@string.Substring(6, 2), out minuts))
                return false;
            if (!int.TryParse(@string.Substring(9, 2), out seconds))
                return false;
            if (!int.TryParse(@string.Substring(12, 1), out milliseconds))
                return false;

            timespan = new TimeSpan(days, hours, minuts, seconds, milliseconds*100);

            return true;
        }

        /// <summary>
        /// ALTALIX Software makes it possible to use a day beyond the end of the month.
        /// The datetime functions do not allow this. So parsing manualy
        /// </summary>
        /// <param name="string"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        private bool TryManualParseStringToDateTime(string @string, out DateTime dateTime)
        {
            dateTime = new DateTime();

            string day = @string.Substring(9,2);

            @string = @string.Remove(9, 2).Insert(9, "01");

            if (!DateTime.TryParseExact(@string, DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dateTime))
                return false;

            //create it as they would have done if it was a valid datetimeformat.
            try {

                int dayInt = (day[0] - '0') * 10 + (day[1] - '0');
                dateTime = dateTime + new TimeSpan(dayInt - 1, 0, 0, 0);
            }
            catch {
                return false;
            }
            return true;
        }

        #endregion
    }
}
