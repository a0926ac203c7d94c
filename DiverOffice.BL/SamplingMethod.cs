/*
 * Describes one sampling method (short name, display name, description, base sample rate string
 * and ten clusters) and supplies static helpers for sample-rate command strings. A rate string is
 * a unit letter followed by a two-digit value, such as "M05", while the half-second rate is always
 * "T50". GenerateSampleRateCommandString builds these strings and the
 * GetUnitAndValueFromSampleRate overloads split them again. IsValidSampleRate and
 * IsValidFastSampleRate check user input, and the fast-rate checks compare both rates after
 * converting them to seconds. HowLongForFullMemory turns a rate and a sample capacity into
 * seconds.
 */
using System;
using DiverOffice.DB;
using DiverOffice.BL;
namespace DiverOffice.BL
{
	public class SamplingMethod 
	{
        /// <summary>
        /// Every method gets this many clusters, and SamplingMethodClusterCollection.Values packs
        /// them into a 32-byte block.
        /// </summary>
        const int NUMBEROFCLUSTERS = 10;
        const string NEWSHORTNAME = "";
        const string DEFAULTSAMPLERATEVALUE = "01";
        const int SECONDSFOR1HOUR = 3600;
        const int SECONDSFOR1MINUTE = 60; //1 minute = 60 seconds
        const LoggerSampleRateUnit DEFAULTSAMPLERATEUNIT = LoggerSampleRateUnit.Second;//Default Sample Rate unit
        /// <summary>
        /// Upper limit of the regular-to-fast ratio in seconds; IsFastSampleRateRatioCompatible
        /// compares against it.
        /// </summary>
        const double MAXFASTSAMPLERATERATIO = 65535;

        private string baseSampleRate;
        private string shortName;
        private string description;
        private string displayName;
        SamplingMethodClusterCollection methodClusters;

		public SamplingMethod()
		{
            shortName = NEWSHORTNAME;
            description = "";
            displayName = "";
            methodClusters = new SamplingMethodClusterCollection(NUMBEROFCLUSTERS);
            // With the default constants the base rate starts as "S01".
            baseSampleRate = GenerateSampleRateCommandString(DEFAULTSAMPLERATEVALUE, DEFAULTSAMPLERATEUNIT);            
		}

        /// <summary>
        /// An empty short name marks a method that has not been stored yet;
        /// SamplingMethodCollection assigns names such as "LD03" when one is stored.
        /// </summary>
        public bool IsNew()
        {
            if (shortName == NEWSHORTNAME)
                return true;
            else
                return false;
        }

        public SamplingMethodClusterCollection MethodClusters//Store each line in the Editor Clusters DateGridView Property
        {
            get { return methodClusters; }
            set { methodClusters = value; }
        }
        public string BaseSampleRate
        {
            get { return baseSampleRate; }
            set { baseSampleRate = value; }
        }
        public string ShortName 
        {
            get { return shortName; }
            set { shortName = value; }
        }

        public string DisplayName 
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Fails for blank or whitespace-only text; the argument must not be null because Trim is
        /// called on it.
        /// </summary>
        public static bool IsValidDisplayName(string strDisplayName)
        {
            if (strDisplayName.Trim() == "")
                return false;
            return true;
        }

        /// <summary>
        /// Inverse of the letter mapping in GenerateSampleRateCommandString. Any unknown letter,
        /// including lower case, falls back to Hour.
        /// </summary>
        public static LoggerSampleRateUnit GetSampleRateUnitEnum(string strSampleRateUnit)
        {

            switch (strSampleRateUnit)
            {
                case "T":
                    return LoggerSampleRateUnit.HalfSecond;
                case "S":
                    return LoggerSampleRateUnit.Second;
                case "M":
                    return LoggerSampleRateUnit.Minute;
                case "H":
                    return LoggerSampleRateUnit.Hour;
                default:
                    return LoggerSampleRateUnit.Hour;
            }
        }

        /// <summary>
        /// The value is parsed as base-10 and padded to at least two digits, so ("5", Minute) gives
        /// "M05" and ("120", Hour) gives "H120". Non-numeric text throws here, except for
        /// half-second.
        /// </summary>
        public static string GenerateSampleRateCommandString(string strLoggerRateValue, LoggerSampleRateUnit enumLoggerSampleRateUnit)
        {
            string loggerSampleRateUnit;
            switch (enumLoggerSampleRateUnit)
            {
                case LoggerSampleRateUnit.Hour:
                    loggerSampleRateUnit = "H";
                    break;
                case LoggerSampleRateUnit.Minute:
                    loggerSampleRateUnit = "M";
                    break;
                case LoggerSampleRateUnit.Second:
                    loggerSampleRateUnit = "S";
                    break;
                case LoggerSampleRateUnit.HalfSecond:
                    loggerSampleRateUnit = "T";
                    break;
                default:
                    loggerSampleRateUnit = "H";
                    break;
            }
            // Half-second ignores the value text entirely, so no parse happens for it.
            if (loggerSampleRateUnit == "T")
                loggerSampleRateUnit = "T50";
            else
                loggerSampleRateUnit += Convert.ToInt32(strLoggerRateValue, 10).ToString("D2");
            return loggerSampleRateUnit;
        }

        /// <summary>
        /// Expects at least three characters, such as "M05", which gives Minute and "05". A "T50"
        /// gives HalfSecond and an empty value, which matches what IsValidSampleRate requires for
        /// half-second.
        /// </summary>
        public static void GetUnitAndValueFromSampleRate(string strSampleRate, ref LoggerSampleRateUnit enumSampleRateUnit, ref string strSampleRateValue)
        {
            enumSampleRateUnit = GetSampleRateUnitEnum(strSampleRate.Substring(0, 1));
            strSampleRateValue = strSampleRate.Substring(1, 2);
            if (enumSampleRateUnit == LoggerSampleRateUnit.HalfSecond)
                strSampleRateValue = "";
        }

        /// <summary>
        /// Returns the localized unit label and the numeric value. "H24" gives the hour label and
        /// 24. Half-second reports the seconds label with 0.5, so callers see it as 0.5 seconds.
        /// </summary>
        public static void GetUnitAndValueFromSampleRate(string strSampleRate, ref string strSampleRateUnit, ref double nSampleRateValue)
        {
            LoggerSampleRateUnit enumSampleRateUnit = GetSampleRateUnitEnum(strSampleRate.Substring(0, 1));
            switch (enumSampleRateUnit)
            {
                case LoggerSampleRateUnit.Hour:
                    {
                        strSampleRateUnit = AppStrings.appSampleRateUnitHour;
                        break;
                    }
                case LoggerSampleRateUnit.Minute:
                    {
                        strSampleRateUnit = AppStrings.appSampleRateUnitMinute;
                        break;
                    }
                case LoggerSampleRateUnit.Second:
                    {
                        strSampleRateUnit = AppStrings.appSampleRateUnitSecond;
                        break;
                    }
                case LoggerSampleRateUnit.HalfSecond:
                    {
                        strSampleRateUnit = AppStrings.appSampleRateUnitSecond;
                        break;
                    }
                default:
                    strSampleRateUnit = AppStrings.appSampleRateUnitSecond;
                    break;
            }
            // Parsed before the half-second check, so "T50" first reads 50 and is then replaced by
            // 0.5.
            nSampleRateValue = Convert.ToDouble(strSampleRate.Substring(1, 2));
            if (enumSampleRateUnit == LoggerSampleRateUnit.HalfSecond)
                nSampleRateValue = 0.5;
        }

        /// <summary>
        /// Returns an empty string when the fast rate passes; otherwise it returns the message of
        /// the first failed check. The checks run in order: diver support, range, fast below
        /// regular, then ratio. The later checks assume the earlier ones passed.
        /// </summary>
        public static string IsValidFastSampleRate(string strLoggerFastRateValue, LoggerSampleRateUnit enumLoggerFastRateUnit, string strLoggerRateValue, LoggerSampleRateUnit enumLoggerRateUnit)
        {
            if (!LoggerController.GetInstance().DoesDiverSupportAveragingSampleMethod())
                return AppStrings.appMsgDiverDoesNotSupportAveragingSampleMethod;
            if (!IsValidSampleRate(strLoggerFastRateValue, enumLoggerFastRateUnit))
                return AppStrings.appMsgFastSampleRateRange;
            if (!IsFastSampleRateSmallerThenRegularSampleRate(strLoggerFastRateValue, enumLoggerFastRateUnit, strLoggerRateValue, enumLoggerRateUnit))
                return AppStrings.appMsgFastSampleRateMustBeSmallerThenRegularSampleRate;
            if (!IsFastSampleRateRatioCompatible(strLoggerFastRateValue, enumLoggerFastRateUnit, strLoggerRateValue, enumLoggerRateUnit))
                return AppStrings.appMsgFastSampleRateRatioNotCompatible;
            return "";
        }

        /// <summary>
        /// Converts a rate to seconds, for example "05" with Minute gives 300 and "02" with Hour
        /// gives 7200. Half-second is always 0.5, and an unlisted unit gives -1.
        /// </summary>
        public static double ConvertSampleRateToSeconds(string strLoggerRateValue, LoggerSampleRateUnit enumLoggerRateUnit)
        {
            double dSeconds;
            int iSamplRate;
            // An empty value counts as 1, so the empty value stored for half-second still
            // converts.
            if (strLoggerRateValue == "")
                iSamplRate = 1;
            else
                iSamplRate = Int32.Parse(strLoggerRateValue);
            switch (enumLoggerRateUnit)
            {
                case LoggerSampleRateUnit.HalfSecond:
                    {
                        dSeconds = (0.5);
                        break;
                    }
                case LoggerSampleRateUnit.Second:
                    {
                        dSeconds = iSamplRate;
                        break;
                    }
                case LoggerSampleRateUnit.Minute:
                    {
                        dSeconds = iSamplRate * SECONDSFOR1MINUTE;
                        break;
                    }
                case LoggerSampleRateUnit.Hour:
                    {
                        dSeconds = iSamplRate * SECONDSFOR1HOUR;
                        break;
                    }
                default:
                    {
                        dSeconds = -1;
                        break;
                    }
            }
            return dSeconds;
        }

        /// <summary>
        /// The comparison is strict, so equal rates such as "60" seconds and "01" minute fail.
        /// </summary>
        private static bool IsFastSampleRateSmallerThenRegularSampleRate(string strLoggerFastRateValue, LoggerSampleRateUnit enumLoggerFastRateUnit, string strLoggerRateValue, LoggerSampleRateUnit enumLoggerRateUnit)
        {
            double dRegularSampleRateSeconds = ConvertSampleRateToSeconds(strLoggerRateValue, enumLoggerRateUnit);
            double dFastSampleRateSeconds = ConvertSampleRateToSeconds(strLoggerFastRateValue, enumLoggerFastRateUnit);
            return (dRegularSampleRateSeconds > dFastSampleRateSeconds);
        }

        private static bool IsFastSampleRateRatioCompatible(string strLoggerFastRateValue, LoggerSampleRateUnit enumLoggerFastRateUnit, string strLoggerRateValue, LoggerSampleRateUnit enumLoggerRateUnit)
        {
            double dRegularSampleRateSeconds = ConvertSampleRateToSeconds(strLoggerRateValue, enumLoggerRateUnit);
            double dFastSampleRateSeconds = ConvertSampleRateToSeconds(strLoggerFastRateValue, enumLoggerFastRateUnit);
            // For a regular rate of 24 hours (86400 s), a fast rate of 1 second gives a ratio of
            // 86400 and fails, while 2 seconds gives 43200 and passes.
            return ((dRegularSampleRateSeconds / dFastSampleRateSeconds) <= MAXFASTSAMPLERATERATIO);
        }        

        /// <summary>
        /// Half-second is valid only when the connected diver type supports it and the value is
        /// empty. Every other unit needs an integer from 1 to 99, so "05" passes while "0" and
        /// "100" fail.
        /// </summary>
        public static bool IsValidSampleRate(string strLoggerRateValue, LoggerSampleRateUnit enumLoggerRateUnit)
        {
            string strRateValue = strLoggerRateValue;
            if (enumLoggerRateUnit == LoggerSampleRateUnit.HalfSecond)
            {
                if (!Logger.DoesDiverSupportHalfSecond(LoggerController.GetInstance().TypeID))
                    return false;
                if (strRateValue.Length > 0)
                    return false;
            }
            else
            {
                // The text is normalized through the parsed integer, so a leading zero as in "05"
                // is accepted.
                if (int.TryParse(strRateValue, out int rate))
                {
                    strRateValue = rate.ToString();
                    if (rate >= 1 && rate <= 99)
                    {
                        for (int i = 0; i < strRateValue.Length; i++)
                        {
                            if (!char.IsNumber(strRateValue, i))
                                return false;
                        }

                        int iTmp = Convert.ToInt32(strRateValue);
                        if (iTmp >= 1 && iTmp <= 99)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Two methods are equal when every field matches, with clusters compared through
        /// SamplingMethodClusterCollection.Equals. A null argument gives false.
        /// </summary>
        public bool Equals(SamplingMethod sm)
        {
            if(sm!=null      && sm.BaseSampleRate ==BaseSampleRate
                &&sm.Description == Description 
                && sm.DisplayName == DisplayName
                && sm.MethodClusters.Equals(MethodClusters)
                && sm.ShortName == ShortName)
                return true;
            return false;
        }

        /// <summary>
        /// Calculate length of time in seconds, related to the sampling method, to fill up the diver-memory.
        /// </summary>
        /// <param name="sampleRateValue"> The length of the time period between measurements.</param>
        /// <param name="enumSampleRateUnit"> Unit of the time period.</param> 
        /// <param name="memoryCapacity"> The number of samples the diver can store.</param>    
        /// <returns>Returns the length of time in seconds.</returns>
        public static int HowLongForFullMemory(string sampleRateValue, LoggerSampleRateUnit enumSampleRateUnit, int memoryCapacity)
        {
            // Seconds until the memory is full equal the interval in seconds times the capacity.
            // For example, "10" minutes with a capacity of 1000 gives 600000.
            int result;

            switch (enumSampleRateUnit)
            {                
                case LoggerSampleRateUnit.HalfSecond:
                    {
                        // The value text is not read for half-second; an odd capacity is
                        // truncated, so 3 samples gives 1 second.
                        result = (int)(0.5 * memoryCapacity);
                        break;
                    }
                case LoggerSampleRateUnit.Second:
                    {
                        result = Int32.Parse(sampleRateValue) * memoryCapacity;
                        break;
                    }
                case LoggerSampleRateUnit.Minute:
                    {
                        // Multiplies in long and clamps to Int32.MaxValue, so long hour or minute
                        // intervals with a large capacity cannot wrap negative.
                        result = (int)Math.Min((long)SECONDSFOR1MINUTE * Int32.Parse(sampleRateValue) * memoryCapacity, Int32.MaxValue);
                        break;
                    }
                case LoggerSampleRateUnit.Hour:
                    {
                        result = (int)Math.Min((long)SECONDSFOR1HOUR * Int32.Parse(sampleRateValue) * memoryCapacity, Int32.MaxValue);
                        break;
                    }
                default:
                    {
                        // An unlisted unit yields 0 seconds.
                        result = 0;
                        break;
                    }
            }

            return result;         
        }
    }
}
