/*
 * Turns modem and PPP log lines into GPRSEventArgs raised through LineInterpreted. Most
 * interpreters need the whole line to equal a fixed text apart from case, so surrounding spaces
 * prevent a match. The rest match a prefix and pass the text after it as Message. None of these
 * texts begins with another's prefix, so each line reaches at most one interpreter.
 */
using System;
using DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.LineInterpreterCategories
{
    public class GPRSLineInterpreterCategory : LineInterpreterCategoryBase
    {
        #region * Constructors *

        public GPRSLineInterpreterCategory()
        {
            // Exact-text interpreters pass no message, so handlers receive null in Message for
            // them.
            AddLineInterpreter(line => line.Equals("Function gsmTurnOn", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.TurnGsmOn)); });
            AddLineInterpreter(line => line.Equals("Function gsmTurnOff", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.TurnGsmOff)); });
            AddLineInterpreter(line => line.Equals("SIM Ready", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.SimReady)); });
            AddLineInterpreter(line => line.Equals("Insert SIM", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.InsertSim)); });
            AddLineInterpreter(line => line.Equals("Wrong SIM PIN", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.WrongSimPin)); });
            AddLineInterpreter(line => line.StartsWith("Registered SIM:", StringComparison.OrdinalIgnoreCase), line =>
            {
                // The predicate guarantees a colon, so the SIM number is everything after the
                // first one, trimmed.
                string simNumber = line.Remove(0, line.IndexOf(":") + 1).Trim();
                OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.SimRegistered, simNumber));
            });
            AddLineInterpreter(line => line.Equals("Modem hangup", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.ConnectionLost)); });
            AddLineInterpreter(line => line.Equals("Starting PPP", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.StartPPP)); });
            AddLineInterpreter(line => line.Equals("Error InitPPPoverGPRS", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.ErrorInPPP)); });
            AddLineInterpreter(line => line.Equals("No pppd process", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.NoPPPAvailable)); });
            AddLineInterpreter(line => line.StartsWith("GW address is", StringComparison.OrdinalIgnoreCase), line =>
            {
                // "GW address is" is 13 characters long, so "GW address is X" gives "X" after
                // trimming.
                string address = line.Remove(0, "GW address is".Length).Trim();
                OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.DiverGateAddressDetermined, address));
            });
            AddLineInterpreter(line => line.StartsWith("Protocol-Reject for", StringComparison.OrdinalIgnoreCase), line =>
            {
                // Stays empty when the line has no quote, or only one, because then the first
                // index is -1 or equals the last.
                string connectionName = string.Empty;
                int firstPosition = line.IndexOf('\'');
                int secondPosition = line.LastIndexOf('\'');

                // The substring starts at the opening quote and stops before the closing one, and
                // Trim drops that quote and any spaces, so "Protocol-Reject for 'net1' x" gives
                // "net1".
                if (firstPosition != -1 && secondPosition != firstPosition)
                    connectionName = line.Substring(firstPosition, secondPosition - firstPosition).Trim(' ', '\'');

                OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.ProtocolRejected, connectionName));
            });
            AddLineInterpreter(line => line.Equals("Function gsmCreateControlInterface", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.CreateControlInterface)); });
            AddLineInterpreter(line => line.Equals("Connected to remote server", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.ConnectedToBackend)); });
            AddLineInterpreter(line => line.StartsWith("+CSQ:", StringComparison.OrdinalIgnoreCase), line =>
            {
                // Only the first comma-separated field is passed on, and empty fields are dropped
                // first: "+CSQ: 17,99" gives "17", and "+CSQ: ,5" gives "5".
                string[] signalStrength = line.Remove(0, line.IndexOf(":") + 1).Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.SignalStrengthAnnounced, signalStrength[0].Trim()));
            });
            AddLineInterpreter(line => line.StartsWith("+COPS:", StringComparison.OrdinalIgnoreCase), line =>
            {
                // Everything after the first colon is kept, commas included, so "+COPS: 0,0,Net"
                // gives "0,0,Net".
                string provider = line.Remove(0, line.IndexOf(":") + 1).Trim();
                OnLineInterpreted(new GPRSEventArgs(line, GPRSEventArgs.EventType.ProviderAnnounced, provider));
            });
        }

        #endregion
    }
}
