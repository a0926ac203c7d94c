/*
 * Backs a configuration wizard step that reads the GSM access point settings from the connected
 * GateS device. It sorts them into automatic, universal SIM or manual, lets the user edit them and
 * writes them back. ActivateAsync clears the fields, sends a GetGSMParameters message and picks
 * the mode from the reply. CommitAsync sends a SetGSMParameters message built for the chosen mode,
 * but only when Change is set. IsBusy is raised around each device exchange and cleared in finally
 * blocks, and failures are logged rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ALTALIX.Diver.GateSConfigurator.Utilities;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    /// <summary>
    /// A wizard step for the GSM access point; the Step base supplies MainViewModel, IsBusy,
    /// property notification and the validation registration used here.
    /// </summary>
    public class GSMAPNSettingsViewModel : Step
    {
        #region Fields

        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Gates both commit and validation: while false, CommitAsync writes nothing and reports
        /// success, and the DNS rules never fire. ActivateAsync resets it to false on each
        /// activation.
        /// </summary>
        private bool change = false;
        /// <summary>
        /// Starts at UniversalSim until a successful read in ActivateAsync overwrites it.
        /// </summary>
        public APNSettingsMode _selectedApnSettingsMode = APNSettingsMode.UniversalSim;
        /// <summary>
        /// Holds the fixed universal SIM values. They are used both to recognise those values in a
        /// read reply and to write them in UniversalSim mode.
        /// </summary>
        private readonly UniversalSimCardAPNSettings _universalSimCardAPNSettings;

        #endregion

        #region Properties

        public override string Header
        {
            get { return "GSM APN settings"; }
        }

        public bool Change
        {
            get { return change; }
            set
            {
                if (value != change)
                {
                    change = value;
                    OnPropertyChanged(() => Change);
                }
            }
        }

        public APNSettingsMode SelectedApnSettingsMode
        {
            get { return _selectedApnSettingsMode; }
            set
            {
                if (value != _selectedApnSettingsMode)
                {
                    _selectedApnSettingsMode = value;
                    OnPropertyChanged(() => SelectedApnSettingsMode);
                }
            }
        }

        /// <summary>
        /// Derived from the mode with no field of its own, so its change notice comes from the
        /// constructor's PropertyChanged handler.
        /// </summary>
        public bool IsManualMode
        {
            get { return SelectedApnSettingsMode == APNSettingsMode.Manual; }
        }

        private string address;

        public string Address
        {
            get { return address; }
            set
            {
                if (value != address)
                {
                    address = value;
                    OnPropertyChanged("Address");
                }
            }
        }

        private string username;

        public string Username
        {
            get { return username; }
            set
            {
                if (value != username)
                {
                    username = value;
                    OnPropertyChanged("Username");
                }
            }
        }

        private string password;

        public string Password
        {
            get { return password; }
            set
            {
                if (value != password)
                {
                    password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        private string dns1;

        public string Dns1
        {
            get { return dns1; }
            set
            {
                if (value != dns1)
                {
                    dns1 = value;
                    OnPropertyChanged("Dns1");
                }
            }
        }

        private string dns2;

        public string Dns2
        {
            get { return dns2; }
            set
            {
                if (value != dns2)
                {
                    dns2 = value;
                    OnPropertyChanged("Dns2");
                }
            }
        }

        #endregion

        #region Constructor

        public GSMAPNSettingsViewModel(MainViewModel mvm)
            : base(mvm)
        {
            _universalSimCardAPNSettings = new UniversalSimCardAPNSettings();

            address = string.Empty;
            username = string.Empty;
            password = string.Empty;
            dns1 = string.Empty;
            dns2 = string.Empty;

            // Forwards mode changes to IsManualMode; without this, views bound to IsManualMode
            // would keep showing a stale value.
            this.PropertyChanged += (sender, args) =>
                                        {
                                            if (args.PropertyName == "SelectedApnSettingsMode")
                                            { OnPropertyChanged(() => IsManualMode); }
                                        };

            // Empty DNS text passes, because IpAddressNotValid returns false for it. The error
            // only shows in Manual mode with Change set.
            AddValidationFor(() => Dns1).When(() => Change
                && SelectedApnSettingsMode == APNSettingsMode.Manual
                && IpAddressNotValid(Dns1)).Show("Not an IP address");
            AddValidationFor(() => Dns2).When(() => Change
                && SelectedApnSettingsMode == APNSettingsMode.Manual
                && IpAddressNotValid(Dns2)).Show("Not an IP address");
        }
        #endregion

        #region Methods

        protected override async Task ActivateAsync()
        {
            await base.ActivateAsync();

            // Clearing Change first keeps the DNS validation silent while the fields are reset and
            // refilled from the device.
            Change = false;
            IsBusy = true;

            // Fields are emptied before the read so that a failed read leaves blanks instead of
            // values from an earlier activation.
            Address = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
            Dns1 = string.Empty;
            Dns2 = string.Empty;

            var getGSMParametersMessage = new Communication.GateSMessages.GetGSMParameters();
            try
            {
                await getGSMParametersMessage.ExecuteAsync(MainViewModel.GateS);
                // A non-success status is turned into an exception so it reaches the same
                // log-and-continue path as a transport error.
                if (getGSMParametersMessage.ResponseStatus != Communication.ResponseStatus.Succes)
                { throw new Exception("Unable to read"); }

                Address = getGSMParametersMessage.Address;
                Dns1 = getGSMParametersMessage.Dns1.ToString();
                Dns2 = getGSMParametersMessage.Dns2.ToString();

                // The mode is inferred from the reply. All three values empty means Automatic. A
                // match with the universal SIM values, with the address compared ignoring case,
                // means UniversalSim. Anything else is Manual. Username and password play no part
                // in this choice.
                if (string.IsNullOrEmpty(Address)
                    && string.IsNullOrEmpty(Dns1)
                    && string.IsNullOrEmpty(Dns2))
                {
                    SelectedApnSettingsMode = APNSettingsMode.Automatic;
                }
                else if (_universalSimCardAPNSettings.Address.Equals(getGSMParametersMessage.Address, StringComparison.InvariantCultureIgnoreCase)
                    && _universalSimCardAPNSettings.Dns1.Equals(getGSMParametersMessage.Dns1)
                    && _universalSimCardAPNSettings.Dns2.Equals(getGSMParametersMessage.Dns2))
                {
                    SelectedApnSettingsMode = APNSettingsMode.UniversalSim;
                }
                else
                { SelectedApnSettingsMode = APNSettingsMode.Manual; }
            }
            catch (Exception ex)
            { log.Error("Error in activating GSMSettings", ex); }
            finally { IsBusy = false; }
        }

        public override async Task<bool> CommitAsync()
        {
            // With nothing changed, the step counts as committed and no message is sent.
            if (!Change)
            { return true; }

            IsBusy = true;

            try
            {
                Communication.GateSMessages.SetGSMParameters setGSMParametersMessage = null;
                switch (SelectedApnSettingsMode)
                {
                    case APNSettingsMode.Automatic:
                        // Automatic is sent as a message built with no arguments.
                        setGSMParametersMessage = new Communication.GateSMessages.SetGSMParameters();
                        break;
                    case APNSettingsMode.UniversalSim:
                        setGSMParametersMessage = new Communication.GateSMessages.SetGSMParameters(
                            _universalSimCardAPNSettings.Address,
                            _universalSimCardAPNSettings.Username,
                            _universalSimCardAPNSettings.Password,
                            _universalSimCardAPNSettings.Dns1,
                            _universalSimCardAPNSettings.Dns2);
                        break;
                    case APNSettingsMode.Manual:
                        // IPAddress.TryParse sets its out value to null when parsing fails, so the
                        // initial value is discarded and the null check supplies 0.0.0.0. For
                        // example, an empty Dns1 is written to the device as 0.0.0.0.
                        IPAddress dns1 = new IPAddress(0);
                        IPAddress.TryParse(Dns1, out dns1);
                        if (dns1 == null)
                        { dns1 = IPAddress.Parse("0.0.0.0"); }
                        IPAddress dns2 = new IPAddress(0);
                        IPAddress.TryParse(Dns2, out dns2);
                        if (dns2 == null)
                        { dns2 = IPAddress.Parse("0.0.0.0"); }
                        // Null text fields are sent as empty strings; the DNS values are the
                        // parsed or fallback addresses from above.
                        setGSMParametersMessage = new Communication.GateSMessages.SetGSMParameters(
                            Address ?? string.Empty,
                            Username ?? string.Empty,
                            Password ?? string.Empty,
                            dns1,
                            dns2);
                        break;
                }
                // Null here means the mode matched no case, which is reported as a failed commit
                // without contacting the device.
                if (setGSMParametersMessage == null)
                { return false; }

                await setGSMParametersMessage.ExecuteAsync(MainViewModel.GateS);
                // As in ActivateAsync, a non-success status is routed through the catch block.
                if (setGSMParametersMessage.ResponseStatus != Communication.ResponseStatus.Succes)
                { throw new Exception("Unable to write"); }

                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and mapped to false so the caller can keep the step open.
                // IsBusy is still cleared by the finally block.
                log.Error("Error in committing GSMSettings", ex);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public override Dictionary<string, string> GetPropertiesOverview()
        {
            // Only Manual mode lists the individual values; other modes are summarised by the mode
            // name alone. The password is included as entered.
            var overview = new Dictionary<string, string>
                               { { "SelectedAPNSettingsMode", SelectedApnSettingsMode.ToString() } };

            if (SelectedApnSettingsMode == APNSettingsMode.Manual)
            {
                overview.Add("Address", Address);
                overview.Add("Username", Username);
                overview.Add("Password", Password);
                overview.Add("Dns1", Dns1);
                overview.Add("Dns2", Dns2);
            }
            return overview;
        }

        #region IpAddress test

        private bool IpAddressNotValid(string inIPaddress)
        {
            if (string.IsNullOrEmpty(inIPaddress))
            { return false; }
            string[] splitValues = inIPaddress.Split('.');
            if (splitValues.Length != 4)
            { return true; }

            byte[] tempBytes = new byte[splitValues.Length];
            for (int i = 0; i < splitValues.Length; i++)
            {
                var str = splitValues[i];
                Byte tryByteResult;
                if (!Byte.TryParse(str, out tryByteResult))
                { return true; }
                tempBytes[i] = tryByteResult;
            }
            return false;
        }

        #endregion
        #endregion
    }
}
