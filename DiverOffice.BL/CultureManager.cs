/*
 * Static helpers for culture-dependent formatting. They provide a shared number format with "." as
 * currency decimal separator, the current culture's full date-time pattern with and without a
 * tenths-of-second specifier, and conversion of dot-decimal number text to the current culture's
 * decimal separator.
 */
using System;
using System.Globalization;

namespace DiverOffice.BL
{
    public class CultureManager
    {
        private static NumberFormatInfo nfi;
        /// <summary>
        /// Private constructor: every member is static, so no instance is made.
        /// </summary>
        private CultureManager() { }

        public static NumberFormatInfo NumberFormatInfoWithDotAsDecimalDelimiter 
        { 
            get
            {
                // Created on first use and then shared by every later call; a new NumberFormatInfo
                // starts from culture-independent settings.
                if (nfi == null)
                {
                    nfi = new NumberFormatInfo();
                    nfi.CurrencyDecimalSeparator = ".";
                }
                return nfi;
            }
        }

        public static string FullDateTimePattern
        {
            get
            {
                return DateTimeFormatInfo.CurrentInfo.FullDateTimePattern;
            }
        }

        public static string FullDateTimePatternWithF
        {
            get
            {
                string strFullDateTimeFormat =
                    DateTimeFormatInfo.CurrentInfo.FullDateTimePattern;
                // For a 12-hour pattern the ".f" tenths specifier goes after the seconds, before a
                // trailing AM/PM designator. For example "dddd, MMMM dd, yyyy h:mm:ss tt" becomes "dddd, MMMM dd,
                // yyyy h:mm:ss.f tt".
                int pos = strFullDateTimeFormat.IndexOf("tt");
                int secPos = strFullDateTimeFormat.LastIndexOf("ss");

                // When "tt" is found and the last "ss" comes after it, as in a pattern that puts
                // the designator before the time, ".f" goes straight after that "ss".
                if (pos >= 0 && secPos > pos)
                {
                    strFullDateTimeFormat = strFullDateTimeFormat.Insert(secPos + 2, ".f");
                }
                else if (pos >= 0)
                {
                    // Everything from "tt" on is cut, the rest trimmed, and ".f tt" appended, so
                    // any text after the designator is lost.
                    strFullDateTimeFormat =
                        strFullDateTimeFormat.Substring(0, pos).Trim() + ".f tt";
                }
                else
                {
                    // With no designator, as in a 24-hour pattern, " .f" is appended with a
                    // leading space, so a pattern ending "HH:mm:ss" ends "HH:mm:ss .f".
                    strFullDateTimeFormat = strFullDateTimeFormat + " .f";
                }

                return strFullDateTimeFormat;
            }
        }

        public static string ConvertDoubleWithDotSeperatorToCurrentCultureValue(string value)
        {
            // Blank text is returned unchanged; a null value throws on Trim.
            if (value.Trim().Length > 0)
            {
                string strSeperator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                if (!strSeperator.Equals(@"."))
                {
                    int pos = value.IndexOf(@".");
                    // Replaces every dot only when a dot follows the first character and the
                    // culture separator does not appear past the first character. With "," as
                    // separator, "3.5" becomes "3,5", while "1,234.5" stays as it is.
                    if ((value.IndexOf(strSeperator) <= 0) && (pos > 0))
                    {
                        value = value.Replace(@".", strSeperator);
                    }
                }
            }


            return value;
        }
    }
}
