using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ALTALIX.Diver.DataFormats.Household
{
    /// <summary>
    /// Base for one block of a status log: each "key: value" line is mapped by name onto a public
    /// writable property of the concrete subclass via reflection.
    /// </summary>
    public abstract class HouseholdBlockBase
    {
        /// <summary>
        /// All DateTime properties must appear in the log exactly in this form, e.g. "2015/03/01
        /// 14:05:00"; any other layout makes ParseExact throw.
        /// </summary>
        private const string DATETIME_FORMAT = "yyyy/MM/dd HH:mm:ss";

        #region Common

        public string MacAddress { get; protected set; }

        public string SerialNumber { get; protected set; }

        public string FirmwareZE60 { get; protected set; }

        public string BootloaderZE60 { get; protected set; }

        public float? BatteryVoltageInV { get; protected set; }

        #endregion

        /// <summary>
        /// Converters keyed by property type. Nullable types map blank values to null, while
        /// non-nullable types throw on blank input. Floating point values use invariant culture, so
        /// "3.6" parses the same on every machine.
        /// </summary>
        private static readonly Dictionary<Type, Func<string, object>> valueConversionActions = new Dictionary<Type, Func<string, object>>()
            {
                { typeof(string), value => value },
                { typeof(int), value => int.Parse(value) },
                { typeof(int?), value => string.IsNullOrWhiteSpace(value) ? (int?)null : int.Parse(value) },
                { typeof(long), value => long.Parse(value) },
                { typeof(long?), value => string.IsNullOrWhiteSpace(value) ? (long?)null : long.Parse(value) },
                { typeof(float), value => float.Parse(value, CultureInfo.InvariantCulture) },
                { typeof(float?), value => string.IsNullOrWhiteSpace(value) ? (float?)null : float.Parse(value, CultureInfo.InvariantCulture) },
                { typeof(double), value => double.Parse(value, CultureInfo.InvariantCulture) },
                { typeof(double?), value => string.IsNullOrWhiteSpace(value) ? (double?)null : double.Parse(value, CultureInfo.InvariantCulture) },
                { typeof(DateTime), value => DateTime.ParseExact(value, DATETIME_FORMAT, CultureInfo.InvariantCulture) },
                { typeof(DateTime?), value => string.IsNullOrWhiteSpace(value) ? (DateTime?)null : DateTime.ParseExact(value, DATETIME_FORMAT, CultureInfo.InvariantCulture) }
            };

        /// <summary>
        /// Processes the key-value pair
        /// </summary>
        /// <returns>True if key was found ... else false</returns>
        public virtual bool Process(string key, string value)
        {
            // check if a key matches with a property
            // spaces are removed from the key, "%" becomes "Percentage" and a unit in square brackets is appended with "In": "Host GPRS" matches "HostGprs", "Temperature [C]" matches "TemperatureInC"
            string propertyName = GetPropertyNameFromKey(key);
            // IgnoreCase is needed because LogFile lowercases every key, so "hostgprs" must still
            // find HostGprs.
            var property = GetType().GetProperty(propertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
            // Keys without a matching settable property are reported as unhandled rather than
            // thrown; properties with a protected setter still count as writable here.
            if (property == null || !property.CanWrite)
                return false;

            // convert the value to the data-type the key was defined on in this class
            object pValue = value;

            // check if a converter is needed for the value present in the log file
            if (valueConversionActions.ContainsKey(property.PropertyType))
                pValue = valueConversionActions[property.PropertyType](value);

            // assign the value to the property in the class
            property.SetValue(this, pValue, null);

            // A conversion failure throws before this point and leaves the property unchanged.
            return true;
        }

        /// <summary>
        /// Example: "Bit error rate GSM [%]" becomes "BiterrorrateGSM[Percentage]" and then
        /// "BiterrorrateGSMInPercentage".
        /// </summary>
        public string GetPropertyNameFromKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentException("Cannot be null, empty or whitespaces", "key");

            string propertyName = key.Replace(" ", "");
            propertyName = propertyName.Replace("%", "Percentage");

            // check if there are brackets
            string regexPattern = @"\[(.*?)\]"; // matches all values between two square brackets
            
            MatchCollection matches = Regex.Matches(propertyName, regexPattern);
            // Brackets are replaced from last to first so that earlier match indexes stay valid
            // while the string is rewritten.
            for (int i=matches.Count-1; i >= 0; i--)
            {
                Match match = matches[i];
                string start = propertyName.Remove(match.Index);
                string end = propertyName.Substring(match.Index + match.Length);
                string value = match.Value.Substring(1, match.Value.Length - 2); // remove beginning and ending square bracket
                propertyName = string.Format("{0}In{1}{2}", start, value, end);
            }
            
            return propertyName;
        }
    }
}
