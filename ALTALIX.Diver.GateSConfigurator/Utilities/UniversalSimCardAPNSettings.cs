using System.Configuration;
using System.Net;

namespace ALTALIX.Diver.GateSConfigurator.Utilities
{
    /// <summary>
    /// The APN of the universal SIM card, as the app settings give it (ApnAddress, ApnUsername,
    /// ApnPassword, ApnDns1, ApnDns2); a missing DNS counts as 0.0.0.0.
    /// </summary>
    public class UniversalSimCardAPNSettings
    {
        public string Address { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
        public IPAddress Dns1 { get; private set; }
        public IPAddress Dns2 { get; private set; }

        public UniversalSimCardAPNSettings()
        {
            Address = ConfigurationManager.AppSettings["ApnAddress"] ?? string.Empty;
            Username = ConfigurationManager.AppSettings["ApnUsername"] ?? string.Empty;
            Password = ConfigurationManager.AppSettings["ApnPassword"] ?? string.Empty;
            IPAddress dns;
            Dns1 = IPAddress.TryParse(ConfigurationManager.AppSettings["ApnDns1"], out dns) ? dns : IPAddress.Any;
            Dns2 = IPAddress.TryParse(ConfigurationManager.AppSettings["ApnDns2"], out dns) ? dns : IPAddress.Any;
        }
    }
}
