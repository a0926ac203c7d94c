/*
 * Turns DXT log lines into DxtEventArgs raised through LineInterpreted. The constructor registers
 * one predicate and action per recognised line, and the base class tries them in that order and
 * stops at the first match.
 */
using System;
using DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.LineInterpreterCategories
{
    public class DxtLineInterpreterCategory : LineInterpreterCategoryBase
    {
        #region * Constructors *

        public DxtLineInterpreterCategory()
        {
            AddLineInterpreter(line => line.Equals("Function scanDxt", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new DxtEventArgs(line, DxtEventArgs.EventType.StartedScanning)); });
            // The text after the first colon is the serial number, so "updateDxtList: A12" gives
            // "A12". Without a colon nothing is raised, yet Interpret still reports the line as
            // handled.
            AddLineInterpreter(line => line.StartsWith("updateDxtList", StringComparison.OrdinalIgnoreCase), line =>
            {
                int position = line.IndexOf(':');
                if (position == -1)
                    return;

                string dxtSerialNumber = line.Remove(0, position + 1).Trim();
                OnLineInterpreted(new DxtEventArgs(line, DxtEventArgs.EventType.FoundDxt, dxtSerialNumber));
            });
            AddLineInterpreter(line => line.Equals("Turning off SR", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new DxtEventArgs(line, DxtEventArgs.EventType.TurnOffRadio)); });
            AddLineInterpreter(line => line.Equals("Function getDxtData", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new DxtEventArgs(line, DxtEventArgs.EventType.GetDxtData)); });
            AddLineInterpreter(line => line.StartsWith("receivedRaw", StringComparison.OrdinalIgnoreCase), line =>
            {
                // Removing the prefix by its length works whatever its case, so "RECEIVEDRAW xyz"
                // gives "xyz".
                string dxtDataPageData = line.Remove(0, "receivedRaw".Length).Trim();
                OnLineInterpreted(new DxtEventArgs(line, DxtEventArgs.EventType.DataReceived, dxtDataPageData));
            });
        }

        #endregion
    }
}
