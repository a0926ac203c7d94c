// FtpSettingsViewModel and RadioSettingsViewModel import this namespace; the commands they use
// (DelegateCommand) live in Utilities, so it holds no type.
namespace ALTALIX.Diver.GateSConfigurator.Commands
{
}
