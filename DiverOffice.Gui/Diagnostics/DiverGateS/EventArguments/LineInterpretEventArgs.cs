/*
 * Base event data that keeps the log line a category matched, so handlers can show it whatever
 * derived type they receive.
 */
using System;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments
{
    public class LineInterpretEventArgs : EventArgs
    {
        #region * Properties *

        public string Line { get; private set; }

        #endregion

        #region * Constructors *

        public LineInterpretEventArgs(string line)
        {
            Line = line;
        }

        #endregion
    }
}
