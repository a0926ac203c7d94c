using System;
using System.Globalization;
using System.Linq;
using System.Text;

using ALTALIX.Diver.Utilities;
using ALTALIX.Diver.Interfaces;

namespace ALTALIX.Diver.Communication.DataLoggerCommands
{
    #region Base Class

    /// <summary>
    /// Base class of the datalogger commands containing helper functionality
    /// such as built the command code with the appregated data field size
    /// </summary>
    public abstract class DataLoggerCommandBase : IDataLoggerCommand
    {
        /// <summary>
        /// Gets the name of the command
        /// </summary>
        /// <example>Set sample rate</example>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Gets the diver command (command with the data field size)
        /// </summary>
        /// <example>L14</example>
        public string DiverCommand
        {
            get
            {
                // The size is appended as uppercase hex without padding, and a size of 0 appends
                // nothing. Example: 20 gives "L14", 17 gives "D11", 64 gives "M40", 36 gives
                // "F24", and 3 gives "S3".
                return CommandCode + (DataFieldSize == 0 ? "" : DataFieldSize.ToString("X"));
            }
        }

        /// <summary>
        /// Gets the code for the command.
        /// </summary>
        public abstract char CommandCode
        {
            get;
        }

        /// <summary>
        /// Gets the size of the data field. 
        /// </summary>
        public abstract byte DataFieldSize
        {
            get;
        }

        /// <summary>
        /// Gets the device for which this command is optimized for
        /// </summary>
        /// <remarks>As the commands are quite generic per logger type a generic command for a diver can be optimized to fit for all the different types of divers.<para>In other words, the commands for a diver and surveyor is almost the same, for a surveyor there are some different sensors which have to be checked and thresholds are higher. Baro diver is even more different</para></remarks>
        public abstract DataLoggerType SupportedDataLoggerType
        {
            get;
        }

        /// <summary>
        /// Gets the request type for the command
        /// </summary>
        public abstract RequestType RequestType
        {
            get;
        }

        /// <summary>
        /// Method will create the needed frame to perform the request
        /// </summary>
        /// <param name="parameter">Data which should be send by the command, this could be a DateTime for example</param>
        /// <returns>Returns the diverframe</returns>
        public abstract DiverFrame CreateRequest(object parameter);

        /// <summary>
        /// Method will process the responce frame and return the responded data in the right type
        /// </summary>
        /// <param name="diverFrame">The diver frame</param>
        /// <returns></returns>
        public virtual object GetResponseData(DiverFrame diverFrame)
        {
            // A bare "F" marks a faulted reply. It cannot be confused with the serial number
            // command, whose DiverCommand is "F24".
            if (diverFrame.DiverCommand == "F")
            {
                throw new Exception("The response is \"Faulted\"");
            }
            if (diverFrame.DiverCommand != this.DiverCommand)
            {
                throw new ArgumentException(string.Format("The Command code {0} does not match {1}", diverFrame.DiverCommand, this.DiverCommand));
            }
            // A missing data field is accepted only for commands whose DataFieldSize is 0.
            // Otherwise the field length must equal DataFieldSize exactly.
            if (this.DataFieldSize != 0 && diverFrame.DataField == null)
            {
                throw new Exception("DataField cannot be null");
            }
            if (diverFrame.DataField != null && diverFrame.DataField.Length != this.DataFieldSize)
            {
                throw new Exception(string.Format("Expected data field size {0} and got {1}", this.DataFieldSize, diverFrame.DataField.Length));
            }
            // Overrides call this method first only for its checks and ignore the value it
            // returns.
            return diverFrame.DataField;
        }
    }
    #endregion

    /// <summary>
    /// Sends a start time to the logger. It is registered under the System request type, so its key
    /// is "System|B11".
    /// </summary>
    public class FutureStartCommand : DataLoggerCommandBase
    {
        /// <summary>
        /// This format always gives 17 characters (8 for the date, 1 space, 8 for the time), which
        /// matches DataFieldSize and the length check in the base class.
        /// </summary>
        private const string DATE_TIME_FORMAT = "yy/MM/dd HH:mm:ss";

        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Future Start";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'B';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 17;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.System;
            }
        }

        /// <summary>
        /// Creates the diverframe with the DateTime parameter
        /// </summary>
        /// <param name="parameter">Should be of type DateTime or DateTime?</param>
        /// <returns></returns>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter");
            }
            // A DateTime? with a value boxes to a plain DateTime, and one without a value boxes to
            // null. The checks below therefore only repeat what the first two already cover.
            if (!(parameter is DateTime) && !(parameter is DateTime?))
            {
                throw new ArgumentException("Parameter should be off type DateTime");
            }

            if (parameter is DateTime?)
            {
                if (!((DateTime?)parameter).HasValue)
                {
                    throw new ArgumentException("DateTime? does not has a value", "Parameter");
                }
            }

            string stringFormattedDateTime = ((DateTime)parameter).ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            return new DiverFrame(DiverCommand, EndianBitConverter.Little.GetBytes(stringFormattedDateTime));
        }

        /// <summary>
        /// Gets the responsed data, DateTime
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns>Returns the DateTime</returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            // The two-digit year is expanded by the invariant culture's calendar rules when it is
            // parsed.
            string dateString = EndianBitConverter.Little.ToString(diverFrame.DataField, 0, DataFieldSize);
            DateTime dateTime;
            if (!DateTime.TryParseExact(dateString, DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dateTime))
            {
                throw new Exception(string.Format("Unable to parse {0} to a datetime using format {1}", dateString, DATE_TIME_FORMAT));
            }
            return dateTime;
        }
    }

    /// <summary>
    /// Get the date & time 
    /// </summary>
    public class GetDateTimeCommand : DataLoggerCommandBase
    {
        private const string DATE_TIME_FORMAT = "yy/MM/dd HH:mm:ss";

        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Get the date & time";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'D';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 17;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Get;
            }
        }

        /// <summary>
        /// Creates the diverframe with no parameter
        /// </summary>
        /// <param name="parameter">Should be null</param>
        /// <returns></returns>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter != null)
            {
                throw new ArgumentException("No parameter can be set");
            }
            // This request carries no data field, and the reply is expected to carry 17
            // characters.
            return new DiverFrame(this.DiverCommand, null);
        }


        /// <summary>
        /// Gets the responsed data, DateTime
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns>Returns the DateTime</returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            string dateString = EndianBitConverter.Little.ToString(diverFrame.DataField, 0, DataFieldSize);
            DateTime dateTime;
            if (!DateTime.TryParseExact(dateString, DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dateTime))
            {
                throw new Exception(string.Format("Unable to parse {0} to a datetime using format {1}", dateString, DATE_TIME_FORMAT));
            }
            return dateTime;
        }
    }

    /// <summary>
    /// Gets a memory block
    /// </summary>
    /// <example>
    /// void GetMemoryBlock()
    /// {
    ///      GetMemoryBlockCommand cmd = new GetMemoryBlockCommand();
    ///      DiverFrame requestFrame = cmd.CreateRequest((ushort)1000);
    /// }
    /// void ReadFrame(DiverFrame diverFrame)
    /// {
    ///      byte[] memoryBlock = (byte[])cmd.GetResponseData(diverFrame);
    /// }
    /// </example>
    public class GetMemoryBlockCommand : DataLoggerCommandBase
    {
        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Get memory block";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'M';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 64;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Get;
            }
        }

        /// <summary>
        /// Creates the diverframe with the ushort parameter
        /// </summary>
        /// <param name="parameter">Should be of type ushort</param>
        /// <returns></returns>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter");
            }
            if (!(parameter is ushort))
            {
                throw new ArgumentException("Parameter must be of type ushort", "Parameter");
            }

            // The block index is turned into a byte offset. Example: index 1000 gives 64000, which
            // is sent as "0FA00".
            int address = ((ushort)parameter) * 64;// Get the correct offset
            // PadLeft only adds leading zeros and never shortens the text.
            string stringAddress = address.ToString("X").PadLeft(5, '0'); // Format 00000 and hex
            return new DiverFrame(this.DiverCommand, EndianBitConverter.Little.GetBytes(stringAddress));
        }

        /// <summary>
        /// Processes the responsed diverframe and returns the responded data
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns>Returns byte[] containing the retreived data memory block</returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            return EndianBitConverter.Little.GetBytes(diverFrame.DataField);
        }
    }

    /// <summary>
    /// Get product identification
    /// </summary>
    /// <example>
    /// ProductIdentification prod = (ProductIdentification)cmd.GetResponseData(diverFrame);
    /// </example>
    public class GetProductIdentification : DataLoggerCommandBase
    {
        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Get product identification";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'C';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Get;
            }
        }

        /// <summary>
        /// Processes the responsed diverframe and returns the responded data of <see cref="ProductIdentification"/>
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns>Returns <see cref="ProductIdentification"/></returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            // The reply must split on ':' into exactly three parts. The first part must be an
            // integer, or int.Parse throws a FormatException.
            string data = ALTALIX.Diver.Utilities.EndianBitConverter.Little.ToString(diverFrame.DataField, 0, diverFrame.DataField.Length);
            string[] part = data.Split(':');
            if (part.Length != 3)
            {
                throw new Exception(string.Format("Invalid product identification format: `{0}`", data));
            }
            return new ProductIdentification()
            {
                Type = int.Parse(part[0]),
                Name = part[1].Trim(),
                SoftwareVersion = part[2].Trim()
            };
        }

        /// <summary>
        /// Creates the frame to request the product identification
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override DiverFrame CreateRequest(object parameter)
        {
            return new DiverFrame(this.DiverCommand, null);
        }
    }

    /// <summary>
    /// Defines the product identification 
    /// </summary>
    public class ProductIdentification
    {
        public int Type { get; set; }
        public string Name { get; set; }
        public string SoftwareVersion { get; set; }
    }

    /// <summary>
    /// Gets the sample rate
    /// </summary>
    /// <example>
    /// TimeSpan timeSpan = (TimeSpan)cmd.GetResponseData(diverFrame);
    /// </example>
    public class GetSampleRateCommand : DataLoggerCommandBase
    {
        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Gets the sample rate";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'S';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Get;
            }
        }


        /// <summary>
        /// Creates the diverframe with no parameter
        /// </summary>
        /// <param name="parameter">Should be null</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Throws an ArgumentException when an argument is provided</exception>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter != null)
            {
                throw new ArgumentException("No parameter can be set");
            }
            return new DiverFrame(DiverCommand, null);
        }

        /// <summary>
        /// Gets the responsed data object (TimeSpan) from the diver frame
        /// </summary>
        /// <remarks>The time is returned as a <see cref="TimeSpan"/></remarks>
        /// <param name="diverFrame"></param>
        /// <returns></returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            string data = ALTALIX.Diver.Utilities.EndianBitConverter.Little.ToString(diverFrame.DataField, 0, DataFieldSize);
            if (data.Length != 3)
            {
                throw new Exception("TimeSpan should be formated as YXX and therefor of size 3");
            }

            // The first character is the unit: H for hours, M for minutes, S for seconds, and T
            // for steps of 10 ms.
            char y = data[0];
            string xx = data.Substring(1);

            byte xxValue = 0;
            // byte.TryParse also accepts a leading space, so " 5" reads as 5.
            if (!byte.TryParse(xx, out xxValue))
            {
                throw new Exception(string.Format("Unable to parse {0} to byte value", xx));
            }

            if (xxValue >= 100)
            {
                throw new Exception(string.Format("The value {0} is not in range of TimeSpan (0-99 not)", xxValue));
            }

            switch (y)
            {
                case 'H':
                    return new TimeSpan(xxValue, 0, 0);
                case 'M':
                    return new TimeSpan(0, xxValue, 0);
                case 'S':
                    return new TimeSpan(0, 0, xxValue);
                case 'T':
                    // A T value counts in steps of 10 ms. Example: "T50" gives 500 ms.
                    return new TimeSpan(0, 0, 0, 0, xxValue * 10);
            }

            throw new Exception(string.Format("Unit type {0} is unkown", y));
        }
    }

    /// <summary>
    /// Get the serial number information 
    /// </summary>
    /// <example>
    /// SerialNumberInformation serial = (SerialNumberInformation)cmd.GetResponseData(diverFrame);
    /// </example>
    public class GetSerialNumberInformationCommand : DataLoggerCommandBase
    {
        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Get the serial number information";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'F';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 36;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Get;
            }
        }

        /// <summary>
        /// Creates the diverframe with no parameter
        /// </summary>
        /// <param name="parameter">Should be null</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Throws an ArgumentException when an argument is provided</exception>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter != null)
            {
                throw new ArgumentException("No parameter can be set");
            }
            return new DiverFrame(DiverCommand, null);
        }

        /// <summary>
        /// Gets the responsed data object (<see cref="SerialNumberInformation"/>) from the diver frame
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns></returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            // The fields are taken at fixed positions. Any non-numeric text at positions 2–3,
            // 11–12 or 13–14 makes int.Parse throw. Positions 13–14 are the same ones GetDiverType
            // reads from a file's serial number.
            string data = ALTALIX.Diver.Utilities.EndianBitConverter.Little.ToString(diverFrame.DataField, 0, diverFrame.DataField.Length);
            return new SerialNumberInformation()
            {
                BatteryCapacity = int.Parse(data.Substring(2, 2)),
                SerialNumber = data.Substring(5, 5),
                Channels = int.Parse(data.Substring(11, 2)),
                Type = int.Parse(data.Substring(13, 2))
            };
        }
    }

    /// <summary>
    /// Defines the serial number information
    /// </summary>
    public class SerialNumberInformation
    {
        public int BatteryCapacity { get; set; }
        public string SerialNumber { get; set; }
        public int Channels { get; set; }
        public int Type { get; set; }
    }

    /// <summary>
    /// Gets the status
    /// </summary>
    /// <example>
    /// string status = (string)cmd.GetResponseData(diverFrame);
    /// </example>
    public class GetStatusCommand : DataLoggerCommandBase
    {
        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Gets the status";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return '#';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Get;
            }
        }

        /// <summary>
        /// Creates the diverframe with no paramater
        /// </summary>
        /// <param name="parameter">Should be null</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Throws an ArgumentException when an argument is provided</exception>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter != null)
            {
                throw new ArgumentException("No parameter can be set");
            }
            return new DiverFrame(DiverCommand, null);
        }

        /// <summary>
        /// Gets the responsed data object (string) from the diver frame
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns></returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            // The reply is returned as raw text, with no parsing or trimming.
            return ALTALIX.Diver.Utilities.EndianBitConverter.Little.ToString(diverFrame.DataField, 0, diverFrame.DataField.Length);
        }
    }

    /// <summary>
    /// Set the date & time
    /// </summary>
    /// <example>
    /// cmd.CreateRequest(DateTime.Now);
    /// </example>
    public class SetDateTimeCommand : DataLoggerCommandBase
    {
        private const string DATE_TIME_FORMAT = "yy/MM/dd HH:mm:ss";

        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Set the date & time";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'D';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 17;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Set;
            }
        }

        /// <summary>
        /// Creates the diverframe with the DateTime parameter
        /// </summary>
        /// <param name="parameter">Should be off type DateTime</param>
        /// <returns></returns>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter");
            }
            // Only a boxed DateTime is accepted. A DateTime? with a value boxes to DateTime and
            // passes as well.
            if (!(parameter is DateTime))
            {
                throw new ArgumentException("Parameter should be off type DateTime");
            }
            return new DiverFrame(DiverCommand, EndianBitConverter.Little.GetBytes(((DateTime)parameter).ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Gets the responsed data, DateTime
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns>Returns the DateTime</returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);
            string dateString = EndianBitConverter.Little.ToString(diverFrame.DataField, 0, DataFieldSize);
            DateTime dateTime;
            if (!DateTime.TryParseExact(dateString, DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dateTime))
            {
                throw new Exception(string.Format("Unable to parse {0} to a datetime using format {1}", dateString, DATE_TIME_FORMAT));
            }
            return dateTime;
        }
    }

    /// <summary>
    /// Set the location code
    /// </summary>
    /// <example>
    /// cmd.CreateRequest("My first divver");
    /// </example>
    public class SetLocationCodeCommand : DataLoggerCommandBase
    {
        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Set Location Code";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'L';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Set;
            }
        }

        /// <summary>
        /// Creates the diverframe with the string parameter
        /// </summary>
        /// <param name="parameter">Should be of type string</param>
        /// <returns></returns>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter");
            }

            string locationCode = parameter as string;
            if (locationCode == null)
            {
                throw new ArgumentException("Parameter should be a string");
            }

            // Codes longer than 20 characters are rejected rather than cut short, because the
            // frame must match DataFieldSize.
            if (locationCode.Length > 20)
            {
                throw new ArgumentException(string.Format("Max length of the location code is 20 not {0}", locationCode.Length));
            }

            // Padding with spaces brings the data field to the fixed length of 20 that the base
            // class checks.
            return new DiverFrame(DiverCommand, EndianBitConverter.Little.GetBytes(locationCode.PadRight(20, ' ')));
        }

        /// <summary>
        /// Processes the response frame
        /// </summary>
        /// <returns>Returns the location code (as a string)</returns>
        /// <exception cref="ArgumentException">Throws an ArgumentExpcetion when the diverframe differs other then the data</exception>
        /// <exception cref="Exception">Throws a general exception when a invalid response is detected</exception>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame); 

            string locationCode = ALTALIX.Diver.Utilities.EndianBitConverter.Little.ToString(diverFrame.DataField, 0, DataFieldSize);
            // Trimming removes the padding, but it also removes any trailing spaces the caller
            // included in the code.
            return locationCode.TrimEnd(' '); 
        }
    }

    /// <summary>
    /// Set the sample rate
    /// </summary>
    /// <example>
    /// cmd.CreateRequest(new TimeSpan(0, 0, 20));
    /// </example>
    public class SetSampleRateCommand : DataLoggerCommandBase
    {
        /// <summary>
        /// <see cref="DataLoggerCommandBase.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return "Set Sample Rate";
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.CommandCode"/>
        /// </summary>
        public override char CommandCode
        {
            get
            {
                return 'S';
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.DataFieldSize"/>
        /// </summary>
        public override byte DataFieldSize
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.SupportedDataLoggerType"/>
        /// </summary>
        public override DataLoggerType SupportedDataLoggerType
        {
            get
            {
                return DataLoggerType.Diver;
            }
        }

        /// <summary>
        /// <see cref="DataLoggerCommandBase.RequestType"/>
        /// </summary>
        public override RequestType RequestType
        {
            get
            {
                return RequestType.Set;
            }
        }

        /// <summary>
        /// Creates the diverframe with the TimeSpan parameter
        /// </summary>
        /// <param name="parameter">Should be of type TimeSpan or TimeSpan?</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Throws an ArgumentException when no argument is provided</exception>
        public override DiverFrame CreateRequest(object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter");
            }



            // A TimeSpan? with a value boxes to TimeSpan, so the unboxing cast below works for
            // both accepted forms.
            if (!((parameter is TimeSpan) || ((parameter is TimeSpan?) && ((TimeSpan?)parameter).HasValue)))
            {
                throw new ArgumentException("Parameter should be off type TimeSpan");
            }

            TimeSpan newSampleInterval = (TimeSpan)parameter;
            string formattedTimeSpan = string.Empty;

            // Values below 500 ms are rejected outright.
            if (newSampleInterval.TotalMilliseconds < 500)
            {
                throw new ArgumentException("Parameter should be more atleast 500 MS");
            }

            // Every interval from 500 ms to 990 ms is sent as "T50", which means 500 ms. Example:
            // 800 ms is stored as 500 ms.
            if (newSampleInterval.TotalMilliseconds <= 990)
            {
                formattedTimeSpan = "T50";
            }
            else if (newSampleInterval.TotalSeconds >= 1 && newSampleInterval.TotalSeconds <= 99)
            {
                formattedTimeSpan = string.Format("S{0}", ((int)newSampleInterval.TotalSeconds).ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
            else if (newSampleInterval.TotalMinutes >= 1 && newSampleInterval.TotalMinutes <= 99)
            {
                formattedTimeSpan = string.Format("M{0}", ((int)newSampleInterval.TotalMinutes).ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
            else if (newSampleInterval.TotalHours >= 1 && newSampleInterval.TotalHours <= 99)
            {
                formattedTimeSpan = string.Format("H{0}", ((int)newSampleInterval.TotalHours).ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
            else
            {
                throw new ArgumentException("Parameter should be less then 99 hours");
            }

            // The data field is three characters long, matching DataFieldSize.
            return new DiverFrame(DiverCommand, EndianBitConverter.Little.GetBytes(formattedTimeSpan));
        }

        /// <summary>
        /// Processes the diver frame and return <see cref="TimeSpan"/>
        /// </summary>
        /// <param name="diverFrame"></param>
        /// <returns>Returns <see cref="TimeSpan"/></returns>
        public override object GetResponseData(DiverFrame diverFrame)
        {
            base.GetResponseData(diverFrame);

            string data = ALTALIX.Diver.Utilities.EndianBitConverter.Little.ToString(diverFrame.DataField, 0, DataFieldSize);
            if (data.Length != 3)
            {
                throw new Exception("TimeSpan should be formated as YXX and therefor of size 3");
            }

            char y = data[0];
            string xx = data.Substring(1);

            byte xxValue = 0;
            if (!byte.TryParse(xx, out xxValue))
            {
                throw new Exception(string.Format("Unable to parse {0} to byte value", xx));
            }

            if (xxValue >= 100)
            {
                throw new Exception(string.Format("The value {0} is not in range of TimeSpan (0-99 not)", xxValue));
            }

            switch (y)
            {
                case 'H':
                    return new TimeSpan(xxValue, 0, 0);
                case 'M':
                    return new TimeSpan(0, xxValue, 0);
                case 'S':
                    return new TimeSpan(0, 0, xxValue);
                case 'T':
                    return new TimeSpan(0, 0, 0, 0, xxValue * 10);
            }

            throw new Exception(string.Format("Unit type {0} is unkown", y));
        }
    }
}
