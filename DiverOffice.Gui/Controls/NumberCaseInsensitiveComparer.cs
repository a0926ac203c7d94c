/*
 * Compares two strings as Int64 values when both are non-empty digit strings, so "9" sorts before
 * "10", and otherwise falls back to the inherited case-insensitive comparison.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace DiverOffice.Gui.Controls {
    public class NumberCaseInsensitiveComparer : CaseInsensitiveComparer {
        public NumberCaseInsensitiveComparer() { }

        /// <summary>
        /// Hides the base Compare, so it runs only when called through this type, as
        /// ListViewColumnSorter does.
        /// </summary>
        public int Compare(Object x, Object y) {
            if (x is String && this.IsWholeNumber((String)x) && y is String && this.IsWholeNumber((String)y)) {
                return base.Compare(Convert.ToInt64(x), Convert.ToInt64(y));
            }
            return base.Compare(x, y);
        }

        private Boolean IsWholeNumber(String strNumber) {
            Regex objNotWholePattern = new Regex("[^0-9]");
            return strNumber.Length > 0 && !objNotWholePattern.IsMatch(strNumber);
        }
    }
}
