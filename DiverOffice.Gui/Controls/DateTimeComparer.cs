using System;
using System.Collections;

namespace DiverOffice.Gui.Controls {
    public class DateTimeComparer : IComparer {
        public DateTimeComparer() { }

        /// <summary>
        /// A value that is null or not a parseable date sorts before every valid date and
        /// compares equal to other such values. Parsing uses the current culture.
        /// </summary>
        public int Compare(Object x, Object y) {
            try {
                DateTime dx, dy;
                bool okX = DateTime.TryParse(x as String, out dx);
                bool okY = DateTime.TryParse(y as String, out dy);
                if (!okX || !okY) return okX.CompareTo(okY);
                return DateTime.Compare(dx, dy);
            } catch {
                return 0;
            }
        }
    }
}
