using System;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments
{
    /// <summary>
    /// Event for a modem line. Message holds the SIM number, the connection name (possibly empty),
    /// the gateway address, the signal value or the provider text, and is null for the other types.
    /// </summary>
    public class GPRSEventArgs : LineInterpretEventArgs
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

        public GPRSEventArgs(string line, EventType type, string message = null)
            : base(line)
        {
            Type = type;
            Message = message;
        }

        #endregion

        #region * Enums *

        public enum EventType
        {
            TurnGsmOn,
            TurnGsmOff,
            InsertSim,
            WrongSimPin,
            SimReady,
            SimRegistered,
            ConnectionLost,
            StartPPP,
            ErrorInPPP,
            ProtocolRejected,
            NoPPPAvailable,
            DiverGateAddressDetermined,
            CreateControlInterface,
            ConnectedToBackend,
            ProviderAnnounced,
            SignalStrengthAnnounced
        }

        #endregion
    }
}
