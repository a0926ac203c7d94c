using System.Threading.Tasks;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.Devices;

namespace ALTALIX.Diver.GateSConfigurator.Utilities
{
    public static class CommandModeMessageExtension
    {
        /// <summary>
        /// Runs the message's request/acknowledge/response exchange on a worker thread, so the UI
        /// stays responsive while the gateway answers.
        /// </summary>
        public static Task ExecuteAsync(this CommandModeMessage message, DiverGate gateS)
        {
            return Task.Run(() => message.Execute(gateS));
        }
    }
}
