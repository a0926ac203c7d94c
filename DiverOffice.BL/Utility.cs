using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Configuration;

namespace DiverOffice.BL
{
    /// <summary>
    /// General helper functions.
    /// </summary>
    public static class Utility
    {
        #region fields

        private const string FREE = "free";
        private const string NETWORK = "network";
        private const string DHO = "dho";
        private const string DO_VERSION_KEY = "DOVersion";
        private const string INTERNAL = "internal";
		private const string PLUS = "plus";

        // Memory map of the older Divers: 95 (last log offset) + parameters * 84 (data set block) + 17 (last data set offset).
        public const int LAST_LOG_OFFSET_OLD_DIVERS = 95;
        public const int DATASET_BLOCK_SIZE_OF_MEASURED_VALUES = 84;
        public const int OFFSET_DATE_LAST_DATASET = 17;

        private const double TICKSFOR1_SECOND = 10000000;
        private const double PRESSURE_DIFFERENCE_BETWEEN_ABSOLUTE_AND_RELATIVE_IN_CMH2_O = 950;
        private const int ALTITUDE_VALUE_IN_CM_CAUSE_PRESSURE_CHANGE_ONE_CMH2_O = 1000;

        private const int NUMBER_OF_DIGITS_METER = 5;
        private const int NUMBER_OF_DIGITS_CENTIMETER = 3;
        private const int NUMBER_OF_DIGITS_DECIMETER = 4;
        private const int NUMBER_OF_DIGITS_MILIMETER = 2;
        private const int NUMBER_OF_DIGITS_INCH = 4;
        private const int NUMBER_OF_DIGITS_FEET = 5;
        private const int NUMBER_OF_DIGITS_BAR = 6;
        private const int NUMBER_OF_DIGITS_MILIBAR = 1;
        private const int NUMBER_OF_DIGITS_PASCAL = 0;
        private const int NUMBER_OF_DIGITS_KILOPASCAL = 2;
        private const int NUMBER_OF_DIGITS_HECTOPASCAL = 1;
        private const int NUMBER_OF_DIGITS_POUND_PER_SQUARE_INCH = 3;
        private const int NUMBER_OF_DIGITS_POUND_PER_SQUARE_FEET = 1;
        private const int NUMBER_OF_DIGITS_TON_PER_SQUARE_FEET = 4;
        private const int NUMBER_OF_DIGITS_ATMOSPHERE = 4;
        private const int NUMBER_OF_DIGITS_INCH_HG = 3;
        private const int NUMBER_OF_DIGITS_MILIMETER_HG = 1;

        private const double RANGE_CONDUCTIVITY_1_413 = 1.413;
        private const double RANGE_CONDUCTIVITY_5 = 5;
        private const double RANGE_CONDUCTIVITY_30 = 30;
        private const double RANGE_CONDUCTIVITY_50 = 50;
        private const double RANGE_CONDUCTIVITY_80 = 80;
        private const double RANGE_CONDUCTIVITY_120 = 120;

        #endregion fields

        public static bool CompareArray(byte[] bytesFirst, byte[] bytesSecond)
        {
            // Arrays of different lengths are unequal. Two empty arrays are equal. A null argument
            // throws.
            if (bytesFirst.Length != bytesSecond.Length)
                return false;

            var diffAggr = bytesFirst.Where((t, i) => t != bytesSecond[i]);

            return !diffAggr.Any();
        }

        public static string GetStringFromBytes(byte[] byteString)
        {
            // Each byte becomes the char with the same code, with no encoding applied. An empty
            // array gives an empty string.
            return byteString.Aggregate("", (current, t) => current + ((char)t));
        }	

        #region Calculation

		
		/// <summary>
		/// Return pressure whose datum is absolute value (is also called barometric pressure)
		/// </summary>
		/// <param name="nRelativePressure">Pressure whose datum is relative value</param>
		/// <param name="strPressureUnit">The unit corresponded to the pressure</param>
		/// <param name="nAltitudeValue">The altitude value corresponded to the location</param>
		/// <param name="strAltitudeUnit">The unit of the altitude value corresponded to the location</param>
		/// <returns>Pressure whose datum is absolute value (is also called barometric pressure)</returns>
        public static double ConvertPressureFromRelativeToAbsolute(double nRelativePressure, string strPressureUnit, double nAltitudeValue, string strAltitudeUnit)
        {
            // Absolute = relative + 950 cmH2O - (altitude in cm / 1000) cmH2O, with both terms
            // converted into the pressure unit. For example, 100 m altitude is 10000 cm, so 10
            // cmH2O is deducted and the offset is 940 cmH2O.
            double nAbsolutPressure = nRelativePressure + UnitConvertWrapper.ConvertPressureFromCMH2O(PRESSURE_DIFFERENCE_BETWEEN_ABSOLUTE_AND_RELATIVE_IN_CMH2_O, strPressureUnit)
                - UnitConvertWrapper.ConvertPressureFromCMH2O(UnitConvertWrapper.ConvertLengthToCM(nAltitudeValue, strAltitudeUnit) / ALTITUDE_VALUE_IN_CM_CAUSE_PRESSURE_CHANGE_ONE_CMH2_O, strPressureUnit);
            
            return nAbsolutPressure;
        }

        #endregion

        #region general string functions

        public static bool IsInteger(string strNumber)
        {
            // Only digits are accepted, so a sign or decimal point returns false. A null string
            // throws rather than returning false.
            if (strNumber == "")
                return false;

            return strNumber.All(c => char.IsDigit(c));
        }

		public static bool IsInRange(int strInteger, int nMinimum, int nMaximum)
		{
			// Both bounds are inclusive.
			return (strInteger >= nMinimum) && (strInteger <= nMaximum);
		}
		#endregion

		#region General DateTime functions

        /// <returns>DateTime</returns>
        /// <param name="strDateTimeReverse">String with format "ss:mm:hh dd/MM/yy"</param>
        public static DateTime GetDateTimeFromStringReverse(string strDateTimeReverse)
        {
            // The input is "ss:mm:hh dd/MM/yy" (17 characters), reordered into "yy/MM/dd
            // hh:mm:ss", so the two-digit-year path always applies. For example, "45:30:12
            // 05/01/00" gives 2000-01-05 12:30:45.
            return GetDateTimeFromString(
                strDateTimeReverse.Substring(15, 2) + "/" +
                strDateTimeReverse.Substring(12, 2) + "/" +
                strDateTimeReverse.Substring(9, 2) + " " +
                strDateTimeReverse.Substring(6, 2) + ":" +
                strDateTimeReverse.Substring(3, 2) + ":" +
                strDateTimeReverse.Substring(0, 2));
        }

        public static DateTime GetDateTimeFromString(string strDateTime)
        {
            // Layout yy/MM/dd hh:mm:ss, extended yyyy/MM/dd hh:mm:ss
            int nPos = 0;
            int nYear;

            // Length 19 means a four-digit year ("yyyy/MM/dd hh:mm:ss"). Every other length is
            // read as a two-digit year, with all later fields shifted two places left. Separator
            // characters are skipped by position and never checked.
            if (strDateTime.Length == 19)
            {
                nYear = Convert.ToInt32(strDateTime.Substring(0, 4), 10);//YYYY
                nPos += 5;
            }
            else
            {
                // Two-digit years pivot at 50: "49" gives 2049 and "50" gives 1950.
                nYear = Convert.ToInt32(strDateTime.Substring(0, 2), 10);//YY, years around 50 belongs to past 19xx  
                nYear += nYear < 50 ? 2000 : 1900;
                nPos += 3;
            }
            
            // reads "01" of "2000/01/05"
            int nMonth = Convert.ToInt32(strDateTime.Substring(nPos, 2), 10);
            nPos += 3;

            // reads "05" of "2000/01/05"
            int nDay = strDateTime.Substring(nPos, 1)[0];
            // The day is built from the first character's code minus '0', times ten, plus the
            // second digit. For example, "05" gives 0 * 10 + 5 = 5.
            nDay = 10 * (nDay - '0') + Convert.ToInt32(strDateTime.Substring(nPos + 1, 1), 10);
            nPos += 3;

            int nHour = Convert.ToInt32(strDateTime.Substring(nPos, 2), 10);
            nPos += 3;
            int nMinute = Convert.ToInt32(strDateTime.Substring(nPos, 2), 10);
            nPos += 3;
            int nSecond = Convert.ToInt32(strDateTime.Substring(nPos, 2), 10);
            nPos += 3;
            int nMySecond = 0;
            // Length 20 only occurs with a two-digit year, as "yy/MM/dd hh:mm:ss.cc". The two
            // extra digits are hundredths, so times ten gives milliseconds: "12" gives 120 ms.
            if (strDateTime.Length == 20)
            {
                nMySecond = Convert.ToInt32(strDateTime.Substring(nPos, 2), 10) * 10;
            }

            // If the day is 0, make the day to 1
            if (nDay == 0)
                nDay = 1;

            // normalise the date
            if (nMonth == 0)
                nMonth = 1;

            // Days beyond the month's length roll into the following months. For example,
            // "01/02/30" becomes 2 March 2001, because February 2001 has 28 days. A month above 12
            // is not normalised, so DaysInMonth throws.
            while (nDay > DateTime.DaysInMonth(nYear, nMonth))
            {
                nDay -= DateTime.DaysInMonth(nYear, nMonth);
                nMonth++;

                if (nMonth > 12)
                {
                    nMonth -= 12;
                    nYear++;
                }
            }

            return new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond, nMySecond);
        }
		/// <summary>
		/// Converts a DateTime from UTC (Coordinated Universal Time) to local specified timezone 
        /// Summertime exception!!!
		/// </summary>
		/// <param name="projectTimeType">The type of the project time.</param>
		/// <param name="utcTimestamp">The datetime with UTC (Coordinated Universal Time) which needs to be converted.</param>
		/// <returns>The converted DateTime</returns>
        public static DateTime ConvertUtcToProjectTime(ProjectTimeType projectTimeType, DateTime utcTimestamp)
        {
            DateTime utcDateTime = DateTime.UtcNow;
            // The offset is measured between the project clock and UTC at the moment of the call,
            // and is then applied unchanged to any timestamp. For example, a project clock two
            // hours ahead adds two hours. It is rounded to whole minutes, as the two clocks are
            // read one after the other.
            double timeZoneTimeSpan = Math.Round((ProjectController.Instance.GetProjectTime() - utcDateTime).TotalMinutes) / 60;

            return utcTimestamp.AddHours(timeZoneTimeSpan);
        }
		#endregion
		
        #region StandardDeviation, Average, Interpolation

        /// <summary>
        /// Calculate the Standard Deviation from the <paramref name="nValues"/>.
        /// </summary>
        /// <param name="nValues">The sample values (must be at least two).</param>
        /// <returns>Returns the Standard-Deviation.</returns>
        /// <exception cref="MathException">If there are less than two samples, or the <paramref name="nValues"/> is null, then a Math-Exception is thrown.</exception>
        public static double CalculateStandardDeviation(int[] nValues)
		{
			// At least two values are required, because the sum is divided by n - 1.
			if (nValues == null || nValues.GetLength(0) < 2)
				throw new MathException();

			// compute average
			double nAverage = CalculateAverage(nValues);

			// accumulate
			double sum = 0;
			for (int i = 0; i < nValues.GetLength(0); i++)
				sum += (nValues[i] - nAverage) * (nValues[i] - nAverage);

			// return Standard Deviation
			return Math.Sqrt(sum / (nValues.GetLength(0) - 1));
		}

		/// <summary>
        /// Calculate the average value from the <paramref name="nValues"/>.
		/// </summary>
		/// <param name="nValues">The sample values (must be at least one).</param>
		/// <returns>Returns the average.</returns>
		/// <exception cref="MathException">If there are no samples, or the <paramref name="nValues"/> is null, then a Math-Exception is thrown.</exception>
		public static double CalculateAverage(int[] nValues)
		{
			if (nValues == null || nValues.GetLength(0) < 1)
				throw new MathException();

			// acumulate
			double sum = 0;
			for (int i = 0; i < nValues.GetLength(0); i++)
				sum += nValues[i];

			// For example, {1, 2, 3} sums to 6 and gives 2.
			return sum / nValues.GetLength(0);
		}

        public static double LinearInterpolation(double X, double X2, double X1, double Y2, double Y1)
        {
            double nValue = 0;

            // Determine the distance between the first x-y-Pair (Y)
            try
            {
                // This is Y2 + (X - X2) * slope. For example, points (0,0) and (10,20) at X = 5
                // give 10. When X2 equals X1, double division gives Infinity or NaN rather than
                // throwing.
                nValue = X * ((Y2 - Y1) / (X2 - X1)) + Y2 - X2 * ((Y2 - Y1) / (X2 - X1));
            }
            catch(Exception ex)
            {
                throw new MathException(ex.Message, ex.InnerException);
            }

            return nValue;
        }

        #endregion

        #region NumberOfDigits for Messtool
        // The over range limit is one more digit
        public static string GetNumberOfDigitsForPressure(string unitName, double pressureRange)
        {
            int nNumberOfDigits = -1;

            if (UnitConvertWrapper.UnitIsMeter(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_METER;
            }
            else if (UnitConvertWrapper.UnitIsCentiMeter(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_CENTIMETER;
            }
            else if (UnitConvertWrapper.UnitIsDeciMeter(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_DECIMETER;
            }
            else if (UnitConvertWrapper.UnitIsMiliMeter(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_MILIMETER;
            }
            else if (UnitConvertWrapper.UnitIsInch(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_INCH;
            }
            else if (UnitConvertWrapper.UnitIsFeet(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_FEET;
            }
            else if (UnitConvertWrapper.UnitIsBar(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_BAR;
            }
            else if (UnitConvertWrapper.UnitIsMiliBar(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_MILIBAR;
            }
            else if (UnitConvertWrapper.UnitIsPascal(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_PASCAL;
            }
            else if (UnitConvertWrapper.UnitIsKiloPascal(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_KILOPASCAL;
            }
            else if (UnitConvertWrapper.UnitIsHectoPascal(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_HECTOPASCAL;
            }
            else if (UnitConvertWrapper.UnitIsPoundPerSquareInch(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_POUND_PER_SQUARE_INCH;
            }
            else if (UnitConvertWrapper.UnitIsPoundPerSquareFeet(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_POUND_PER_SQUARE_FEET;
            }
            else if (UnitConvertWrapper.UnitIsTonPerSquareFeet(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_TON_PER_SQUARE_FEET;
            }
            else if (UnitConvertWrapper.UnitIsAtmosphere(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_ATMOSPHERE;
            }
            else if (UnitConvertWrapper.UnitIsInch_HG(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_INCH_HG;
            }
            else if (UnitConvertWrapper.UnitIsMilimeter_HG(unitName))
            {
                nNumberOfDigits = NUMBER_OF_DIGITS_MILIMETER_HG;
            }
            // one digit less for large ranges, to leave room for over range
            if (UnitConvertWrapper.ConvertPressureToCMH2O(pressureRange, unitName) > 3750 && nNumberOfDigits > 0)
                nNumberOfDigits--;
            
            string strNumberOfDigits;
            // An unrecognised unit keeps -1 and falls back to the generic three-decimal format.
            if (nNumberOfDigits < 0)
            {
                strNumberOfDigits = Utility.NumberOfDigitsForUnknownParameter; // 3 digits
            }
            else
            {
                strNumberOfDigits = "F" + nNumberOfDigits.ToString();
            }

            return strNumberOfDigits;
        }
	    public static string GetNumberOfDigitsForPressureRange(double pressureRange, string unitName)
        {
            string strNumberOfDigits = "F0"; //Zero digits for all units except for meter and feet

            if (UnitConvertWrapper.UnitIsFeet(unitName))
            {
                //Number of digits for pressure range "TO55/10", "TO55/15", "TO200/15"
                strNumberOfDigits = "F1";
            }
            else if (UnitConvertWrapper.UnitIsMeter(unitName))
            {
                // Number of digits for pressure range "TO1000/15"
                if (Math.Round(pressureRange, 1) == 1.5) 
                {
                    strNumberOfDigits = "F1";
                }
            }
            
            return strNumberOfDigits;
        }

        public static string GetCorrespondingPressureRangeUnit(string unitName)
        {
            string strPressureRangeUnit = "";

            // Pressure is in meter
            // Pressye is in cm
            // Pressure is in mm
            // Pressure is in decimal meter
            // Pressure is in inch
            // Pressure is in foot
            // Pressure is in bar
            // Pressure is in milibar
            // Pressure is in pascal
            // Pressure is in kilopascal
            // Pressure is in hectopascal
            // Pressure is in pound per squre inch
            // Pressure is in pound per squre feet
            // Pressure is in ton per squre feet
            // Pressure is in atmosphere
            // Pressure is in inch of mercury
            // Pressure is in milimeter of mercury

            if (UnitConvertWrapper.UnitIsMeter(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsCentiMeter(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsDeciMeter(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsMiliMeter(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsInch(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.FEET_H2O.ToString();
            else if (UnitConvertWrapper.UnitIsFeet(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.FEET_H2O.ToString();
            else if (UnitConvertWrapper.UnitIsBar(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsMiliBar(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsPascal(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsKiloPascal(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsHectoPascal(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsPoundPerSquareInch(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.FEET_H2O.ToString();               
            else if (UnitConvertWrapper.UnitIsPoundPerSquareFeet(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.FEET_H2O.ToString();               
            else if (UnitConvertWrapper.UnitIsTonPerSquareFeet(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.FEET_H2O.ToString();               
            else if (UnitConvertWrapper.UnitIsAtmosphere(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.MH2O.ToString();
            else if (UnitConvertWrapper.UnitIsInch_HG(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.FEET_H2O.ToString();
            else if (UnitConvertWrapper.UnitIsMilimeter_HG(unitName)) 
                strPressureRangeUnit = UnitConvertWrapper.FEET_H2O.ToString();
            
            return strPressureRangeUnit;
        }

        public static string NumberOfDigitsForTemperature
        {
            get { return "F3"; }
        }

        public static string NumberOfDigitsForUnknownParameter
        {
            get { return "F3"; }
        }

		/// <summary>
		/// Gets the correcsponding format of displaying flowman range.
		/// </summary>
		/// <param name="range">The range of flowman.</param>
		/// <returns>The format of displaying flowman range.</returns>
        public static string GetNumberOfDigitsForFlowman(string range)
		{
			string strNumberOfDigtis = string.Empty;

			// An empty or non-numeric range returns an empty format string, not a default.
			if (!range.Equals(string.Empty))
            {
				double maxDecimal = 32768;
				double value;
				if (Double.TryParse(range, out value))
				{
					int numberOfDigit = 0;
					int zoom = 10;
					// The decimals are the number of extra factors of ten that keep value *
					// 10^(n+1) below 32768. For example, range "20" gives 200, 2000 and 20000
					// below the limit, then 200000 above it, so "F3". For range "5000" the first
					// product is 50000, so the result is an empty string.
					while (value * zoom < maxDecimal)
					{
						zoom *= 10;
						numberOfDigit++;
					}

					if (numberOfDigit != 0)
						strNumberOfDigtis = "F" + numberOfDigit.ToString();
				}
			}

			return strNumberOfDigtis;
        }

        public static string GetNumberOfDigitsForConductivity(double conductivityRange)
        {
            string strNumberOfDigits = Utility.NumberOfDigitsForUnknownParameter;
            // Exact double comparison is used, so only these literal ranges are matched. Every
            // other range keeps three decimals.
            if (conductivityRange == RANGE_CONDUCTIVITY_1_413 || conductivityRange == RANGE_CONDUCTIVITY_5)
            {
                strNumberOfDigits = "F5";
            }
            else if (conductivityRange == RANGE_CONDUCTIVITY_30 || conductivityRange == RANGE_CONDUCTIVITY_50 || conductivityRange == RANGE_CONDUCTIVITY_80 || conductivityRange == RANGE_CONDUCTIVITY_120)
            {
                strNumberOfDigits = "F3";
            }
            return strNumberOfDigits;
        }

        /// <summary>
        /// The number format for a conductivity range given in another unit than mS/cm.
        /// </summary>
        public static string GetNumberOfDigitsForConductivity(double conductivityRange, string unitName)
        {
            return GetNumberOfDigitsForConductivity(Telnetia.Ms.Units.UnitConverter.Conductivity.Convert(conductivityRange, unitName, Telnetia.Ms.Units.UnitConverter.Conductivity.mScm));
        }

		#endregion

		#region General folder functions
		
		/// <summary>
		/// Gets the full path of current application.
		/// </summary>
		/// <value>The full path of current application.</value>
        public static string ApplicationFullPath
        {
            get
            {
                string name = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // CodeBase is a file URI. After GetDirectoryName it begins with "file:\", and
                // those six characters are stripped to leave a plain path. The length check keeps
                // Substring from throwing on short names.
                if (name.Length > 5 && name.Substring(0,6) == "file:\\")
                    name = name.Substring(6);
                else if (name.StartsWith("file:/"))   // Mono on Linux: the path keeps its leading "/"
                    name = name.Substring(5);
                return name;
            }
        }

        #endregion

        #region Calculation of stop time

        /// <summary>
        /// Calculate end time that the logging time will stop.
        /// </summary>
        /// <param name="startTime">Logging start time.</param>
        /// <param name="sampleRate">Sample sate.</param>
        /// <param name="capacity">Max free sapce.</param>
        /// <param name="averaging">Is averaging.</param>
        /// <returns>The end time that logging stops.</returns>
        public static DateTime CalculateStopTime(DateTime startTime, string sampleRate, int capacity, bool averaging = false)
        {
            LoggerSampleRateUnit nSampleRateUnit = LoggerSampleRateUnit.Hour;
            string strSampleRateValue = "";
            SamplingMethod.GetUnitAndValueFromSampleRate(sampleRate, ref nSampleRateUnit, ref strSampleRateValue);
            double nSampleRate = SamplingMethod.ConvertSampleRateToSeconds(strSampleRateValue, nSampleRateUnit);
            // The first sample is taken at startTime, so capacity samples span capacity - 1
            // intervals. Averaging adds half an interval. For example, a 60 s rate with capacity
            // 100 gives 99 * 60 = 5940 s, or 5970 s with averaging.
            TimeSpan ts = averaging
                ? new TimeSpan((long)(TICKSFOR1_SECOND * ((nSampleRate * (capacity - 1)) + nSampleRate / 2)))
                : new TimeSpan((long)(TICKSFOR1_SECOND * nSampleRate * (capacity - 1)));
            return startTime.Add(ts);
        }

        #endregion

        #region Check if string is numeric

        /// <summary>
        /// Checks if string is numeric.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <returns>True is string is numeric.</returns>
        public static bool IsNumeric(string value)
        {
            double result;
            // This parses with the current culture, so the accepted decimal separator depends on
            // the machine's settings. Null returns false.
            return double.TryParse(value, out result);
        }

        #endregion

        #region Logfile

        /// <summary>
        /// Log the error message
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void LogErrorMessage(string message)
        {
            try
            {
                StreamWriter w = new StreamWriter(GetFolder("LogfileFolder") + @"\Diver.Office.Exception.File.txt", true);
                w.WriteLine("Time:    " + DateTime.Now);
                w.WriteLine("Version: " + AppStrings.AppVersionNumber);
                w.WriteLine("Message: " + message);
                w.WriteLine();
                w.WriteLine("===================================================================");
                w.WriteLine();
                w.Close();
                w.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Log all errors and exceptions to a textfile.
        /// </summary>
        public static void LogErrorMessage(Exception e)
        {
            try
            {
                // Super special case for Data, FieldDevice- and Communicationexceptions, due to internal UnknownExceptions
                if (e is DataBLException || e is CustomBLException ||
                   e is FieldDeviceException || e is NoSerieImportedException ||
                   e is CommunicationException || e is FileContentErrorException ||
                   e is DiverNotSupportedException || e is ConnectOleDbException)
                {
                    // Only one level is unwrapped, so the logged message and stack trace belong to
                    // the inner exception of these wrapper types.
                    if (e.InnerException != null)
                        e = e.InnerException;
                }

                StreamWriter w = new StreamWriter(GetFolder("LogfileFolder") + @"\Diver.Office.Exception.File.txt", true);
                w.WriteLine("Time:    " + DateTime.Now);
                w.WriteLine("Version: " + AppStrings.AppVersionNumber);
                w.WriteLine("Message: " + e.Message);
                w.WriteLine();
                if (e.InnerException != null)
                {
                    w.WriteLine("Inner Exception: " + e.InnerException.Message);
                    w.WriteLine();
                }
                w.WriteLine("StackTrace: " + e.StackTrace);
                w.WriteLine();
                w.WriteLine("===================================================================");
                w.WriteLine();
                w.Close();
                w.Dispose();
            }
            catch { }
        }

        public static void LogDxtNetworkIdChange(byte[] dxtAddress, string OldNetworkName, string NewNetworkName)
        {
            try
            {
                StreamWriter w = new StreamWriter(GetFolder("LogfileFolder") + "\\DxtNetworkIdChangeLog.txt", true);
                w.WriteLine("DXT-Address: " + ByteArrayToHexString(dxtAddress));
                w.WriteLine();
                w.WriteLine("Time:        " + DateTime.Now.ToString());
                w.WriteLine("Old Network: " + OldNetworkName);
                w.WriteLine("New Network: " + NewNetworkName);
                w.WriteLine();
                w.WriteLine("===================================================================");
                w.WriteLine();
                w.Close();
                w.Dispose();
            }
            catch { }
        }

        #endregion

        #region hex functions

        public static byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");           // get rid of spaces
            byte[] buffer = new byte[s.Length / 2];
            // Spaces are removed first, and each pair of hex digits becomes one byte. An odd
            // number of digits throws on the last Substring.
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        public static string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            return sb.ToString().ToUpper();
        }
        #endregion

		#region Get DiverOffice version from app.config

		public static ApplicationController.DOVersion GetDOVersionFromAppConfig()
		{
			ApplicationController.DOVersion doversion = ApplicationController.DOVersion.Free;
			try
			{
				string version = System.Configuration.ConfigurationManager.AppSettings[DO_VERSION_KEY];

				// A missing key, "free", or any unrecognised value yields Free, because the
				// variable is initialised to Free and the switch has no default. Case and
				// surrounding spaces are ignored.
				if (version == null || (version.ToLower().Trim() == FREE))
					doversion = ApplicationController.DOVersion.Free;
				else
				{
					switch (version.ToLower().Trim())
					{
						case NETWORK:
							doversion = ApplicationController.DOVersion.Network;
							break;
						case DHO:
							doversion = ApplicationController.DOVersion.DHO;
							break;
						case INTERNAL:
							doversion = ApplicationController.DOVersion.Internal;
							break;
						case PLUS:
							doversion = ApplicationController.DOVersion.Plus;
							break;
					}
				}
			}
			catch (Exception ex)
			{
				Utility.LogErrorMessage(ex);
			}

			return doversion;
		}

		#endregion

		#region File Path

		/// <summary>
		/// Use this function when the UsersProductDataFilePath is displayed to user.
		/// If this directory does not exist, then generate this directory.
		/// </summary>
		/// <value>The users product data path.</value>
		public static string UsersProductDataPath
		{
			get
			{
				string name = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;

				string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + name;

				if (!Directory.Exists(folderPath))
				{
					Directory.CreateDirectory(folderPath);
				}
                // Creation and granting run on every read of this property.
                GrantPrivilege(folderPath);

				return folderPath;
			}

		}

        public static string GetCommonProductDataFilePath(string FileName)
        {
            string pathAppCommon = Utility.ApplicationFullPath;
            // A trailing backslash is removed so the joined path never contains a double
            // separator.
            if (pathAppCommon.Substring(pathAppCommon.Length-1).Equals("\\"))
                pathAppCommon = pathAppCommon.Substring(0,pathAppCommon.Length-1);
            FileInfo fileAppCommon = new System.IO.FileInfo(pathAppCommon);

            string fileAppResult = pathAppCommon + "\\" + FileName;

            string pathLocCommon = Utility.GetFolder("ProjectFolder");
            if (pathLocCommon.Substring(pathLocCommon.Length - 1).Equals("\\"))
                pathLocCommon = pathLocCommon.Substring(0,pathLocCommon.Length - 1);
            string fileLocCommon = pathLocCommon + "\\" + FileName;
            // The project-folder copy always wins. If it is missing, the copy beside the
            // application is copied there once. The project-folder path is returned even when
            // neither file exists.
            if (File.Exists(fileLocCommon))
            {
                return fileLocCommon;
            }
            else if (File.Exists(fileAppResult))
            {
                System.IO.File.Copy(fileAppResult, fileLocCommon);
            }
            
            return fileLocCommon;
        }

		
		/// <summary>
		/// Gets the folder according to folder type defined in app.config.
		/// </summary>  
		/// <param name="typeOfFolder">The type of folder. Such as "ProjectFolder", "Setfile Folder", etc.</param>
		/// <returns>The folder path with permission ready to be used in DiverOffice</returns>
		public static string GetFolder(string typeOfFolder)
        {
            string appfolderPath = GetFolderFromConfigFile(typeOfFolder);

            // Only a folder created here gets the Users Modify rule. The access rules of an
            // existing folder are left as they are.
            if(!Directory.Exists(appfolderPath))
            {
                CreateFolder(appfolderPath);
            }
            
            return appfolderPath;
        }

        /// <summary>
        /// Create the folder with Modify permission
        /// </summary>
        /// <param name="ApplicationFolderPath">path of the Creation</param>
        public static void CreateFolder(string ApplicationFolderPath)
        {
            SecurityIdentifier BuiltinUsersSecurityIdentifier;
            BuiltinUsersSecurityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

            // Create the ApplicationFolderPath
            DirectoryInfo directoryInfo = Directory.CreateDirectory(ApplicationFolderPath);

            bool modified = false;
            // Get a DirectorySecurity object that represents the 
            // current security settings. Mono has no ACLs: the folder then keeps its rights.
            DirectorySecurity AccessControlDirectorySecurity;
            try { AccessControlDirectorySecurity = directoryInfo.GetAccessControl(); }
            catch (PlatformNotSupportedException) { return; }

            // Add the FileSystemAccessRule to the security settings.
            AccessRule AccessControlFileSystemAccessRule;

            AccessControlFileSystemAccessRule = new FileSystemAccessRule
                    (BuiltinUsersSecurityIdentifier,
                    FileSystemRights.Modify,
                    InheritanceFlags.ContainerInherit |
                        InheritanceFlags.ObjectInherit,
                    PropagationFlags.InheritOnly,
                    AccessControlType.Allow);
            // InheritOnly with container and object inheritance means the rule reaches subfolders
            // and files created below. The folder's own entry is not changed.
            AccessControlDirectorySecurity.ModifyAccessRule(
                    AccessControlModification.Add,
                    AccessControlFileSystemAccessRule,
                    out modified);

            // Set the new access settings.
            directoryInfo.SetAccessControl(AccessControlDirectorySecurity);
        }

        public static bool GrantPrivilege(string path)
        {
            bool result = false;

            try
            {
                if (Directory.Exists(path))
                {
                    // Get the current directory object ACLs.
                    DirectoryInfo dInfo = new DirectoryInfo(path);
                    DirectorySecurity dSecurity = dInfo.GetAccessControl();

                    SecurityIdentifier BuiltinAuthenticatedUsersSecurityIdentifier;
                    BuiltinAuthenticatedUsersSecurityIdentifier = new SecurityIdentifier(WellKnownSidType.NetworkSid, null);

                    // ObjectInherit gives full control on files inside the folder, not on its
                    // subfolders. The identifier is translated to an account name before the rule
                    // is built.
                    dSecurity.AddAccessRule(new FileSystemAccessRule(BuiltinAuthenticatedUsersSecurityIdentifier.Translate(typeof(NTAccount)),
                                                 FileSystemRights.FullControl, InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));

                    //Apply the changed ACLs.
                    dInfo.SetAccessControl(dSecurity);
                    dInfo.Refresh();
                }
                // The result is true also when the folder does not exist. It is false only when
                // reading or writing the access rules throws, and that exception is logged.
                result = true;
            }
            catch (Exception ex)
            {
                Utility.LogErrorMessage(ex);
            }

            return result;
        }

		/// <summary>
		/// Gets the folder path from the configuration file.
		/// </summary>
		/// <param name="typeOfFolder">Type of folder.</param>
		/// <returns>Folder defined in config file.</returns>
		public static string GetFolderFromConfigFile(string typeOfFolder)
		{ 
			string folder = System.Configuration.ConfigurationManager.AppSettings[typeOfFolder];

			string name = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
			// Tokens match exactly and case-sensitively. A missing or empty setting falls back to
			// the common application data folder plus the entry assembly name. Any other value,
			// including other %VAR% forms, is returned without expansion.
			switch (folder)
			{
				case "%APPDATA%":
					folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + name;
					break;
				case "%LOCALAPPDATA%":
					folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + name;
					break;
				case "%PROGRAMDATA%":
					folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + name;
					break;
				case "":
					folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + name;
					break;
				case null:
					folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + name;
					break;
				default: // any other value is used as the folder path
					break;
			}

			return folder;
		}	

        #endregion

        #region Dispose

        public static void DisposeAll()
        {
            ApplicationUnitController.DisposeInstanceIfExists();
            BLTransaction.DisposeInstanceIfExists();
            CalibrationController.DisposeInstanceIfExists();
            DataController.DisposeInstanceIfExists();
            EvaporationController.DisposeInstanceIfExists();
            FlowMeasurementController.DisposeInstanceIfExists();
            IncompleteDataController.DisposeInstanceIfExists();
            LanguageController.DisposeInstanceIfExists();
            LocationController.DisposeInstanceIfExists();
            PlotController.DisposeInstanceIfExists();
            PrecipitationController.DisposeInstanceIfExists();
            ProductionDataController.DisposeInstanceIfExists();
            ProjectController.DisposeInstanceIfExists();
            SychronizeDataController.DisposeInstanceIfExists();
            VerticalReferenceDatumController.DisposeInstanceIfExists();
            ApplicationController.DisposeInstanceIfExists();
            DiverOffice.DB.DataDBController.DisposeInstanceIfExists();
            ManualMeasurementController.DisposeInstanceIfExists();
            ApplicationUnitController.DisposeInstanceIfExists();
            LoggerController.DisposeInstanceIfExists();
            ImportingController.DisposeInstanceIfExists();
        }

        #endregion

        #region String
        public static bool DoesInclude2BytesCharacter(string strWord)
        {
            bool bInclude2Bytes = false;
            int nStrWord = strWord.Length;
            for (int i = 0; i < nStrWord; i++)
            {
                string strTemp = strWord.Substring(i, 1);
                // Any character outside ASCII needs at least two UTF-8 bytes, so this detects any
                // non-ASCII character.
                if (System.Text.Encoding.UTF8.GetBytes(strTemp).Length >= 2)
                {
                    bInclude2Bytes = true;
                    break;
                }
            }
            return bInclude2Bytes;
        }

        /// <summary>
        /// Drops every character that DoesInclude2BytesCharacter finds; removed tells whether any was.
        /// </summary>
        public static (bool removed, string value) Remove2ByteCharacters(string strWord)
        {
            string value = new string(strWord.Where(c => !DoesInclude2BytesCharacter(c.ToString())).ToArray());
            return (value.Length != strWord.Length, value);
        }

        /// <summary>
        /// A dash between each pair of characters, e.g. "001A2B" gives "00-1A-2B".
        /// </summary>
        public static string InsertDashes(string hex)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < hex.Length; i += 2)
            {
                result.Append(i > 0 ? "-" : string.Empty).Append(hex.Substring(i, Math.Min(2, hex.Length - i)));
            }
            return result.ToString();
        }

        public static string StringToUpperCase(string text)
        {
            return text.ToUpperInvariant();
        }
        #endregion String

        public static T Clamp<T>(T value, T minimum, T maximum) where T : IComparable<T>
        {
            return value.CompareTo(minimum) < 0 ? minimum : value.CompareTo(maximum) > 0 ? maximum : value;
        }

        /// <summary>
        /// Deletes the user settings file when it can't be read, so the program starts with its
        /// defaults. Returns whether it did.
        /// </summary>
        public static bool UserConfigCorrupt()
        {
            try
            {
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                return false;
            }
            catch (ConfigurationErrorsException ex)
            {
                string fileName = ex.Filename ?? (ex.InnerException as ConfigurationErrorsException)?.Filename;
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                {
                    return false;
                }
                File.Delete(fileName);
                return true;
            }
        }

        #region FTP
        private static FtpWebRequest CreateFtpRequest(string url, string method, string userName, string password)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Credentials = new NetworkCredential(userName, password);
            return request;
        }

        /// <summary>
        /// Lists the folder at url and tells whether directoryName is in it. Errors, such as a
        /// refused login, are thrown as WebException.
        /// </summary>
        public static void FtpDirectoryExists(string url, string directoryName, string userName, string password, out bool exists)
        {
            FtpWebResponse response = null;
            exists = ListFtpDirectory(url, userName, password, ref response).Contains(directoryName, StringComparer.OrdinalIgnoreCase);
        }

        public static void FtpCreateDirectory(string url, string directoryName, string userName, string password)
        {
            using (FtpWebResponse response = (FtpWebResponse)CreateFtpRequest(url.TrimEnd('/') + "/" + directoryName, WebRequestMethods.Ftp.MakeDirectory, userName, password).GetResponse())
            {
            }
        }

        /// <summary>
        /// The file names in the folder at url. When the listing fails, response is null and the
        /// list is empty.
        /// </summary>
        public static IEnumerable<string> GetFilesInFtpDirectory(string url, string userName, string password, ref FtpWebResponse response)
        {
            try
            {
                return ListFtpDirectory(url, userName, password, ref response);
            }
            catch (WebException ex)
            {
                LogErrorMessage(ex);
                response = null;
                return new List<string>();
            }
        }

        private static List<string> ListFtpDirectory(string url, string userName, string password, ref FtpWebResponse response)
        {
            List<string> names = new List<string>();
            response = (FtpWebResponse)CreateFtpRequest(url.TrimEnd('/') + "/", WebRequestMethods.Ftp.ListDirectory, userName, password).GetResponse();
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        names.Add(line.Trim().Substring(line.Trim().LastIndexOf('/') + 1));
                    }
                }
            }
            response.Close();
            return names;
        }
        #endregion FTP

        public static void WriteAccessRightCheck(string path)
        {
            if (Directory.Exists(path))
            {
                try
                {
                    // Write access is proved by creating and removing a subfolder. Any failure
                    // becomes a CustomBLException carrying the path.
                    Directory.CreateDirectory(path + "\\testdirectory");
                    Directory.Delete(path + "\\testdirectory", false);
                }
                catch (Exception ex)
                {
                    throw new CustomBLException(string.Format(path + "\n" + AppStrings.appNoWriteAccessToFolder, path), ex);
                }
            }
            else
            {
                throw new CustomBLException(string.Format(AppStrings.appFolderDoesNotExist, path));
            }
        }

        public static bool HasWriteAccessToFolder(string foldername, int logLevel = 0)
        {
            bool result = false;
            try
            {
                if (Directory.Exists(foldername))
                {
                    string TestWriteFolder = @"\DO_teztdirektorie";
                    // to secure testfolder not exist
                    if (Directory.Exists(foldername + TestWriteFolder))
                        TestWriteFolder = @"\Tezt46_32-1+DiverOffice";
                    
                    // test folder writing
                    Directory.CreateDirectory(foldername + TestWriteFolder);
                    Directory.Delete(foldername + TestWriteFolder, false);

                    result = true;
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            return result;
        }

        /// <summary>
        /// What the user chose to hear of a new version: notify or not; remind later is notify
        /// (again after 14 days), ignore is not.
        /// </summary>
        public enum VersionUpdate
        {
            NotificationOn,
            NotificationOff,
            REMIND = NotificationOn,
            IGNORE = NotificationOff
        }
    }

    /// <summary>
    /// Represent mathematical exceptions
    /// </summary>
    public class MathException : System.ApplicationException
    {
        public MathException()
        {
        }

        public MathException(string strMessage)
            : base(strMessage)
        {
        }

        public MathException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
        }
    }

    /// <summary>
    /// This class is used to attach a string to an enumeration (used like #define).
    /// </summary>
    public class StringValueAttribute : System.Attribute
    {
        private string _value;

        public StringValueAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Write the important information to log file
    /// </summary>
    /// <remarks>
    /// The methods of this class are used for writing the information to file "Diver.Office.Log.File"
    /// </remarks>
    public class Log
    {
        #region Properties
        public System.IO.StreamWriter sw;

        private static Log m_log;

        private string sFileName = string.Empty;
        #endregion Properties

        #region Methods
        
        public Log()
        {
            // The file name is fixed when the instance is built, so the singleton keeps writing to
            // the file of its first day. Month and day are not zero-padded.
            sFileName = Utility.GetFolder("LogfileFolder") + @"\Diver.Office.Log.File_dd_" + System.DateTime.Now.Year.ToString() + "-" +
                System.DateTime.Now.Month.ToString() + "-" +
                System.DateTime.Now.Day.ToString() + ".txt";
        }

        public static Log Instance
        {
            get
            {
                if (m_log == null)
                {
                    m_log = new Log();
                }
                return m_log;
            }
        }

        /// <summary>
        /// function of open file and if the file doesn't exist it will create a new one
        /// </summary>
        public bool OpenFile()
        {
            return OpenFile(true);
        }

        /// <summary>
        /// function of open file and if the file doesn't exist it will create a new one
        /// </summary>
        public bool OpenFile(bool appendFile)
        {
            try
            {
                sw = new StreamWriter(sFileName, appendFile);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// function of  writing the message to the file
        /// </summary>
        /// <param name="sInfo">description information</param>
        public void WriteLog(string sInfo)
        {
            sInfo = DateTime.Now.ToString("hh:mm:ss.fffffff") + " " + sInfo;
            // Nothing is written until OpenFile has succeeded.
            if (sw != null)
                sw.WriteLine(sInfo);
        }

        /// <summary>
        /// function of  writing the message to the file
        /// </summary>
        /// <param name="aData">the bytes to write</param>
        public void WriteByteArrayLog(byte[] aData)
        {
            byte[] aTmpByte = new byte[1];
            string sHexFormat = string.Empty;
            string sStrFormat = string.Empty;
            // Two lines are written: the hex bytes, then each byte in printable form.
            for (int i = 0; i < aData.Length; i++)
            {
                sHexFormat = sHexFormat + aData[i].ToString("X2") + " ";
                aTmpByte[0] = aData[i];
                sStrFormat = sStrFormat + " " + Util.ToPrintableStr(aData[i]) + " ";
            }
            if (sw != null)
            {
                sw.WriteLine(sHexFormat);
                sw.WriteLine(sStrFormat);
            }
        }

        /// <summary>
        /// function of  writing the message to the file
        /// </summary>
        /// <param name="aData">the bytes to write</param>
        /// <param name="Len">the number of bytes to write</param>
        public void WriteByteArrayLog(byte[] aData, int Len)
        {
            byte[] aTmpByte = new byte[Len];
            // Only the first Len bytes are logged. Len must not exceed the array length.
            Util.ArrayCopy(aData, 0, ref aTmpByte, 0, Len);
            WriteByteArrayLog(aTmpByte);
        }
        /// <summary>
        /// function of  closing the log file
        /// </summary>
        public void CloseLog()
        {
            if (sw != null)
            {
                // The writer is flushed before it is closed so that buffered lines reach the file.
                sw.Flush();
                sw.Close();
            }
        }
        #endregion Methods
    }
}
