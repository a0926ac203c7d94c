/*
 * Carries one DXT event decoded from a log line: the raw line kept by the base class, the kind of
 * event and an optional message.
 */
using System;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments
{
    public class DxtEventArgs : LineInterpretEventArgs
    {
        #region * Properties *

        public EventType Type
        {
            get;
            private set;
        }

        public string Message
        {
            get;
            private set;
        }

        #endregion

        #region * Constructors *

        /// <summary>
        /// Message stays null unless given; DxtLineInterpreterCategory passes the serial number for
        /// FoundDxt and the trimmed received text for DataReceived.
        /// </summary>
        public DxtEventArgs(string line, EventType type, string message = null)
            : base(line)
        {
            Type = type;
            Message = message;
        }

        #endregion

        #region * Enums *

        public enum EventType
        {
            StartedScanning,
            FoundDxt,
            TurnOffRadio,
            GetDxtData,
            DataReceived
        }

        #endregion
    }
}
