/*
 * Edits where a GateS device uploads over FTP and which daemon endpoint it reaches, as one step of
 * the configurator. The constructor reads the FTP and daemon addresses and ports from app settings
 * and throws if any is missing or invalid, so the user only enters a project name and, optionally,
 * new credentials. Activation clears those inputs and refills the project name from the device's
 * current FTP path. Commit writes the FTP parameters, then the GPRS daemon parameters, and stops
 * at the first failure. IsBusy is set while either device call runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.GateSConfigurator.Utilities;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    public class SimpleDaemonAndFtpSettingsViewModel : Step
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region IStep implementation
        public override string Header { get { return "Ftp settings"; } }
        #endregion

        /// <summary>
        /// Fixed endpoint values: the constructor either fills all four or throws, so the nullable
        /// ports always hold a value by the time commit reads .Value.
        /// </summary>
        private string ftpAddress = "";
        private ushort? ftpPort = null;

        private string daemonAddress = "";
        private ushort? daemonPort = null;

        private string projectName = "";
        public string ProjectName
        {
            get { return projectName; }
            set
            {
                if (value != projectName)
                {
                    projectName = value;
                    OnPropertyChanged(() => ProjectName);
                }
            }
        }

        private string username = "";
        public string Username
        {
            get { return username; }
            set
            {
                if (value != username)
                {
                    username = value;
                    OnPropertyChanged(() => Username);
                }
            }
        }

        private string password = "";
        public string Password
        {
            get { return password; }
            set
            {
                if (value != password)
                {
                    password = value;
                    OnPropertyChanged(() => Password);
                }
            }
        }

        /// <summary>
        /// Gates both the Username and Password validation rules and whether those values are sent
        /// on commit and listed in the overview.
        /// </summary>
        private bool _changeCredential;
        public bool ChangeCredentials
        {
            get { return _changeCredential; }
            set
            {
                if (value != _changeCredential)
                {
                    _changeCredential = value;
                    OnPropertyChanged(() => ChangeCredentials);
                }
            }
        }


        public SimpleDaemonAndFtpSettingsViewModel(MainViewModel mvm) : base(mvm)
        {
            // Project name is always required; the two credential rules below only fail while
            // ChangeCredentials is true, so empty credentials are accepted otherwise.
            AddValidationFor(() => this.ProjectName).When(()=>string.IsNullOrWhiteSpace(ProjectName)).Show("Cannot be null or empty");
            AddValidationFor(() => this.Username).When(() => ChangeCredentials && string.IsNullOrWhiteSpace(Username)).Show("Cannot be null or empty");
            AddValidationFor(() => this.Password).When(() => ChangeCredentials && string.IsNullOrWhiteSpace(Password)).Show("Cannot be null or empty");

            #region FtpSettings

            // AppSettings yields null for an absent key, which the whitespace check below rejects
            // as well.
            this.ftpAddress = ConfigurationManager.AppSettings["FtpAddress"];

            if (string.IsNullOrWhiteSpace(ftpAddress))
                throw new ArgumentNullException("FtpAddress cannot be read from the config or is empty");

            ushort tempTryParse = 0;
            // TryParse fails on a missing key, on non-numeric text and on values outside 0..65535,
            // e.g. "70000", and each of these aborts construction.
            if (!ushort.TryParse(ConfigurationManager.AppSettings["FtpPort"], out tempTryParse))
                throw new ArgumentException("FtpPort cannot be read from the config or is not off type ushort");
            this.ftpPort = tempTryParse;
            #endregion

            #region DaemonSettingss
            this.daemonAddress = ConfigurationManager.AppSettings["DaemonAddress"];
            if (string.IsNullOrWhiteSpace(daemonAddress))
                throw new ArgumentNullException("DaemonAddress cannot be read from the config or is empty");

            ushort daemonTempTryParse = 0;
            if (!ushort.TryParse(ConfigurationManager.AppSettings["DaemonPort"], out daemonTempTryParse))
                throw new ArgumentException("DaemonPort cannot be read from the config or is not off type ushort");
            this.daemonPort = daemonTempTryParse;

            #endregion
        }

        protected override async Task ActivateAsync()
        {
            await base.ActivateAsync();

            try
            {
                this.IsBusy = true;
                // Inputs are reset on every activation so values typed on an earlier visit do not
                // carry over when the device read fails.
                this.ProjectName = string.Empty;
                ChangeCredentials = false;
                Username = String.Empty;
                Password = String.Empty;

                var getFtpRequest = new GetFtpParameters();
                await getFtpRequest.ExecuteAsync(MainViewModel.GateS);

                if (getFtpRequest.ResponseStatus != ResponseStatus.Succes)
                    throw new Exception("Unable to read");

                if (getFtpRequest.Path != null)
                {
                    string tempPath = getFtpRequest.Path;
                    // Slashes are normalised and everything from the first separator on is
                    // dropped, keeping only the first path segment, e.g. "Site1/data/in" becomes
                    // "Site1". A path starting with a slash gives index 0 and an empty name; a
                    // null path leaves the name empty.
                    tempPath = tempPath.Replace("/", @"\");
                    int index = tempPath.IndexOf('\\');
                    if (index != -1)
                        tempPath = tempPath.Remove(index);
                    this.ProjectName = tempPath;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the step still activates with empty fields.
                log.Error("Error in activating FtpSettings", ex);
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        public override async Task<bool> CommitAsync()
        {
            try
            {
                this.IsBusy = true;

                // Backslashes are turned back into forward slashes for the device; with
                // ChangeCredentials off, null is passed instead of the typed credentials.
                var setFtpRequest = new SetFtpParameters(ftpAddress, ftpPort.Value,
                    ProjectName.Replace('\\', '/'), 
                    ChangeCredentials ? Username : null, 
                    ChangeCredentials ? Password : null);

                await setFtpRequest.ExecuteAsync(MainViewModel.GateS);
                if (setFtpRequest.ResponseStatus != ResponseStatus.Succes)
                    throw new Exception("Unable to write FTP parameters");

                // Only reached when the FTP write succeeded, so a failed FTP write leaves the
                // daemon settings untouched.
                var setGPRSrequest = new SetGPRSParameters(daemonAddress, daemonPort.Value);
                await setGPRSrequest.ExecuteAsync(MainViewModel.GateS);

                if (setGPRSrequest.ResponseStatus != ResponseStatus.Succes)
                    throw new Exception("Unable to write Daemon parameters");

                return true;
            }
            catch (Exception ex)
            {
                // Any thrown failure, including a failed response status, ends here and the method
                // falls through to return false.
                log.Error("Error in committing FtpSettings", ex);
            }
            finally
            {
                this.IsBusy = false;
            }
            return false;
        }

        public override Dictionary<string, string> GetPropertiesOverview()
        {
            Dictionary<string, string> propertyOverview = new Dictionary<string, string>();

            propertyOverview.Add("Address", ftpAddress);
            propertyOverview.Add("Port", ftpPort.ToString());
            propertyOverview.Add("ProjectName", this.ProjectName);
            // Credentials are listed only when they will actually be sent, matching the condition
            // used in commit.
            if (ChangeCredentials)
            {
                propertyOverview.Add("Username", username);
                propertyOverview.Add("Password", password);
            }
            return propertyOverview;
        }

    }
}
