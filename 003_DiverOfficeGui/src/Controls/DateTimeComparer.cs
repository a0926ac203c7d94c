using System;
using System.Collections;

namespace DiverOffice.Gui.Controls {
    public class DateTimeComparer : IComparer {
        public DateTimeComparer() { }

        /// <summary>
        /// A value that is null or not a parseable date compares equal to everything, so rows
        /// holding such values keep no fixed order. Parsing uses the current culture.
        /// </summary>
        public int Compare(Object x, Object y) {
            try {
                return DateTime.Compare(DateTime.Parse((String)x), DateTime.Parse((String)y));
            } catch {
                return 0;
            }
        }
    }
}
