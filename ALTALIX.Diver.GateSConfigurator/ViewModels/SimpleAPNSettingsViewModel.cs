/*
 * A wizard step that shows a device's GSM APN and DNS settings and optionally writes new ones. The
 * constructor loads a country, provider and APN catalogue from serviceproviders.xml. A
 * PropertyChanged handler then cascades the choice from country to provider to APN and copies the
 * chosen APN into the editable fields. ActivateAsync reads the device's current parameters with
 * GetGSMParameters, and CommitAsync writes the edited values with SetGSMParameters only when
 * Change is set. The enablement flags derive from Change, AutomaticAPN and ManualMode and are
 * re-announced by the same handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.GateSConfigurator.Utilities;
using log4net;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    public class SimpleAPNSettingsViewModel : Step
    {
        /// <summary>
        /// The logger is keyed to the declaring type, found through reflection on the field
        /// initializer's method, so log entries carry this class's name.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Whether the user chose to write new settings; it gates the DNS validations, the write in
        /// CommitAsync and which branch GetPropertiesOverview reports.
        /// </summary>
        private bool change;
        private bool automaticApn;
        private bool manualMode;
        private string address;
        /// <summary>
        /// The Current* fields hold what was read from the device during activation, kept apart
        /// from the editable fields so the overview can report the device's values while Change is
        /// false.
        /// </summary>
        private string currentAddress;
        private string username;
        private string password;
        private string dns1;
        private string dns2;
        private string currentDns1;
        private string currentDns2;
        private string plan;
        private string usage;
        /// <summary>
        /// The catalogue deserialized from serviceproviders.xml; it stays the empty array set in
        /// the constructor if loading fails.
        /// </summary>
        private country[] countries;
        private country selectedCountry;
        private provider selectedProvider;
        private apn selectedApn;

        public override string Header
        {
            get
            {
                return "APN settings";
            }
        }

        public bool Change
        {
            get
            {
                return change;
            }
            set
            {
                if (value != change)
                {
                    change = value;
                    OnPropertyChanged(() => Change);
                }
            }
        }

        public bool AutomaticAPN
        {
            get
            {
                return automaticApn;
            }
            set
            {
                if (value != automaticApn)
                {
                    automaticApn = value;
                    OnPropertyChanged(() => AutomaticAPN);
                }
            }
        }

        public bool ManualMode
        {
            get
            {
                return manualMode;
            }
            set
            {
                if (value != manualMode)
                {
                    manualMode = value;
                    OnPropertyChanged(() => ManualMode);
                }
            }
        }

        /// <summary>
        /// The three flags have no backing field; their change notifications come only from the
        /// handler in the constructor. For example, with Change true, AutomaticAPN false and
        /// ManualMode false, SimpleApnSelectionEnabled is true, ApnFieldsEnabled is false and
        /// ManualModeEnabled is true.
        /// </summary>
        public bool ManualModeEnabled
        {
            get
            {
                return Change && !AutomaticAPN;
            }
        }

        public bool SimpleApnSelectionEnabled
        {
            get
            {
                return Change && !AutomaticAPN && !ManualMode;
            }
        }

        public bool ApnFieldsEnabled
        {
            get
            {
                return Change && !AutomaticAPN && ManualMode;
            }
        }

        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                if (value != address)
                {
                    address = value;
                    OnPropertyChanged(() => Address);
                }
            }
        }

        public string CurrentAddress
        {
            get
            {
                return currentAddress;
            }
            set
            {
                if (value != currentAddress)
                {
                    currentAddress = value;
                    OnPropertyChanged(() => CurrentAddress);
                }
            }
        }

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                if (value != username)
                {
                    username = value;
                    OnPropertyChanged(() => Username);
                }
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                if (value != password)
                {
                    password = value;
                    OnPropertyChanged(() => Password);
                }
            }
        }

        public string Dns1
        {
            get
            {
                return dns1;
            }
            set
            {
                if (value != dns1)
                {
                    dns1 = value;
                    OnPropertyChanged(() => Dns1);
                }
            }
        }

        public string Dns2
        {
            get
            {
                return dns2;
            }
            set
            {
                if (value != dns2)
                {
                    dns2 = value;
                    OnPropertyChanged(() => Dns2);
                }
            }
        }

        public string CurrentDns1
        {
            get
            {
                return currentDns1;
            }
            set
            {
                if (value != currentDns1)
                {
                    currentDns1 = value;
                    OnPropertyChanged(() => CurrentDns1);
                }
            }
        }

        public string CurrentDns2
        {
            get
            {
                return currentDns2;
            }
            set
            {
                if (value != currentDns2)
                {
                    currentDns2 = value;
                    OnPropertyChanged(() => CurrentDns2);
                }
            }
        }

        public string Plan
        {
            get
            {
                return plan;
            }
            set
            {
                if (value != plan)
                {
                    plan = value;
                    OnPropertyChanged(() => Plan);
                }
            }
        }

        public string Usage
        {
            get
            {
                return usage;
            }
            set
            {
                if (value != usage)
                {
                    usage = value;
                    OnPropertyChanged(() => Usage);
                }
            }
        }

        /// <summary>
        /// The setter is private because assigning it starts the selection cascade in the
        /// constructor's handler.
        /// </summary>
        public country[] Countries
        {
            get
            {
                return countries;
            }
            private set
            {
                if (value != countries)
                {
                    countries = value;
                    OnPropertyChanged(() => Countries);
                }
            }
        }

        public country SelectedCountry
        {
            get
            {
                return selectedCountry;
            }
            set
            {
                // The comparison is by reference, so assigning the same catalogue object again
                // raises no notification and does not refill the fields.
                if (value != selectedCountry)
                {
                    selectedCountry = value;
                    OnPropertyChanged(() => SelectedCountry);
                }
            }
        }

        public provider SelectedProvider
        {
            get
            {
                return selectedProvider;
            }
            set
            {
                if (value != selectedProvider)
                {
                    selectedProvider = value;
                    OnPropertyChanged(() => SelectedProvider);
                }
            }
        }

        public apn SelectedApn
        {
            get
            {
                return selectedApn;
            }
            set
            {
                if (value != selectedApn)
                {
                    selectedApn = value;
                    OnPropertyChanged(() => SelectedApn);
                }
            }
        }

        public SimpleAPNSettingsViewModel(MainViewModel mvm)
            : base(mvm)
        {
            address = string.Empty;
            currentAddress = string.Empty;
            username = string.Empty;
            password = string.Empty;
            dns1 = "0.0.0.0";
            dns2 = "0.0.0.0";
            currentDns1 = "0.0.0.0";
            currentDns2 = "0.0.0.0";
            plan = string.Empty;
            usage = string.Empty;

            // An empty array gives bindings a collection even if the XML load below throws.
            countries = new country[0];

            RegisterValidations();

            // The handler is attached before the catalogue is loaded, so the assignment to
            // Countries runs the whole chain. It picks the first country, that country's first
            // provider and that provider's first GSM APN, then SetApnFields copies the APN into
            // the fields.
            PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case "Change":
                        OnPropertyChanged(() => SimpleApnSelectionEnabled);
                        OnPropertyChanged(() => ManualModeEnabled);
                        OnPropertyChanged(() => ApnFieldsEnabled);
                        break;
                    case "AutomaticAPN":
                        SetApnFields();
                        OnPropertyChanged(() => SimpleApnSelectionEnabled);
                        OnPropertyChanged(() => ManualModeEnabled);
                        OnPropertyChanged(() => ApnFieldsEnabled);
                        break;
                    case "ManualMode":
                        // Leaving manual mode restores the values of the selected APN. Entering it
                        // keeps the current address and DNS for editing but clears Plan and Usage,
                        // which come only from catalogue entries.
                        if (!ManualMode)
                        {
                            SetApnFields();
                        }

                        else
                        {
                            Plan = string.Empty;
                            Usage = string.Empty;
                        }

                        OnPropertyChanged(() => SimpleApnSelectionEnabled);
                        OnPropertyChanged(() => ApnFieldsEnabled);
                        break;
                    case "Countries":
                        // A null or empty catalogue clears SelectedCountry, which in turn clears
                        // the provider, the APN and the APN fields.
                        if (Countries != null && Countries.Length > 0)
                        {
                            SelectedCountry = Countries[0];
                        }

                        else
                        {
                            SelectedCountry = null;
                        }

                        break;
                    case "SelectedCountry":
                        if (SelectedCountry != null && SelectedCountry.provider != null
                            && SelectedCountry.provider.Length > 0)
                        {
                            SelectedProvider = SelectedCountry.provider[0];
                        }

                        else
                        {
                            SelectedProvider = null;
                        }

                        break;
                    case "SelectedProvider":
                        if (selectedProvider != null && SelectedProvider.gsm != null
                            && SelectedProvider.gsm.apn != null && SelectedProvider.gsm.apn.Length > 0)
                        {
                            SelectedApn = SelectedProvider.gsm.apn[0];
                        }

                        else
                        {
                            SelectedApn = null;
                        }

                        break;
                    case "SelectedApn":
                        SetApnFields();
                        break;
                }
            };

            try
            {
                // read the list of service providers in an XmlReader
                var settings = new XmlReaderSettings();
                // The DTD is parsed and validated, but validation errors are only logged as
                // warnings, so a well-formed file that breaks the DTD is still deserialized.
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.ValidationType = ValidationType.DTD;
                settings.ValidationEventHandler += delegate(object sender, ValidationEventArgs args)
                {
                    log.Warn("Validation off the service provider failed", args.Exception);
                };
                // The file name is relative, so it is resolved against the process's current
                // working directory.
                var reader = XmlReader.Create("serviceproviders.xml", settings);

                // deserialize the XmlReader to obtain the service providers
                var serializer = new XmlSerializer(typeof (serviceproviders));
                var serviceproviders = serializer.Deserialize(reader) as serviceproviders;
                Countries = serviceproviders.country;
            }

            catch (Exception exception)
            {
                // A missing or malformed file, or a deserialization failure, lands here. The step
                // still works, but the catalogue is left empty.
                log.Fatal("Validation off the service provider failed", exception);
            }
        }

        private void RegisterValidations()
        {
            AddValidationFor(() => Dns1)
                .When(() =>
                {
                    IPAddress ip;
                    return Change && (Dns1 == null || Dns1.Count(x => x == '.') != 3 || !IPAddress.TryParse(Dns1, out ip));
                })
                .Show("Should be a valid IPv4 address (e.g. 0.0.0.0)");

            AddValidationFor(() => Dns2)
                .When(() =>
                {
                    IPAddress ip;
                    return Change && (Dns2 == null || Dns2.Count(x => x == '.') != 3 || !IPAddress.TryParse(Dns2, out ip));
                })
                .Show("Should be a valid IPv4 address (e.g. 0.0.0.0)");
        }

        /// <summary>
        /// Every call resets the fields first, so outside simple selection mode, or with no APN
        /// selected, the result is the reset defaults.
        /// </summary>
        private void SetApnFields()
        {
            // first, reset the APN fields
            ResetApnFields();

            // then, check if an APN has been selected
            if (SelectedApn != null && !AutomaticAPN && !ManualMode)
            {
                Address = SelectedApn.value;
                Username = SelectedApn.username;
                Password = SelectedApn.password;
                if (SelectedApn.dns != null)
                {
                    Dns1 = SelectedApn.dns.Length > 0 ? SelectedApn.dns[0] : "0.0.0.0";
                    Dns2 = SelectedApn.dns.Length > 1 ? SelectedApn.dns[1] : "0.0.0.0";

                    if (SelectedApn.plan != null && SelectedApn.plan.Length > 0)
                    {
                        Plan = SelectedApn.plan[0].type.ToString();
                    }
                }

                if (SelectedApn.usage != null && SelectedApn.usage.Length > 0)
                {
                    // Only the first usage and first plan entry are shown, each as the string form
                    // of its type.
                    Usage = SelectedApn.usage[0].type.ToString();
                }

                if (SelectedApn.plan != null && SelectedApn.plan.Length > 0)
                {
                    Plan = SelectedApn.plan[0].type.ToString();
                }
            }
        }

        /// <summary>
        /// The defaults match the constructor's initial values. The Current* fields are not
        /// touched, so the device readings survive a reset.
        /// </summary>
        private void ResetApnFields()
        {
            Address = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
            Dns1 = "0.0.0.0";
            Dns2 = "0.0.0.0";
            Plan = string.Empty;
            Usage = string.Empty;
        }

        protected override async Task ActivateAsync()
        {
            await base.ActivateAsync();
            // Each activation starts in read-only mode, so a step that is revisited does not keep
            // an earlier decision to change the settings.
            Change = false;

            var response = new GetGSMParameters();

            try
            {
                await response.ExecuteAsync(MainViewModel.GateS);

                if (response.ResponseStatus != ResponseStatus.Succes)
                {
                    // A non-success status is turned into an exception so it follows the same
                    // logging path; the fields then keep whatever values they had before.
                    throw new Exception("Unable to read");
                }

                // The reset clears any credentials, plan and usage left over from the catalogue,
                // because the device response only supplies the address and DNS servers.
                ResetApnFields();
                // Each chained assignment sets both the editable value and its Current* copy from
                // the device response.
                Address = CurrentAddress = response.Address;
                Dns1 = CurrentDns1 = response.Dns1.ToString();
                Dns2 = CurrentDns2 = response.Dns2.ToString();
                // ManualMode is assigned after the fields on purpose. If it switches to true, its
                // handler only clears Plan and Usage and leaves the loaded address and DNS intact.
                // If it switches to false, SetApnFields replaces them with the selected APN's
                // values.
                ManualMode = !string.IsNullOrEmpty(CurrentAddress) || !string.IsNullOrEmpty(Dns1) || !string.IsNullOrEmpty(Dns2);
            }

            catch (Exception exception)
            {
                log.Error("Error in activating GSMSettings", exception);
            }

            finally
            {
                // IsBusy is cleared whether the read succeeds or fails.
                IsBusy = false;
            }
        }

        public override async Task<bool> CommitAsync()
        {
            // An unchanged step counts as committed without contacting the device.
            if (!Change)
            {
                return true;
            }

            IsBusy = true;

            try
            {
                // The backing fields are parsed directly. Text that is not an address makes
                // IPAddress.Parse throw, which is caught below, logged, and reported as a false
                // result.
                var dns1 = IPAddress.Parse(this.dns1);
                var dns2 = IPAddress.Parse(this.dns2);
                // Null strings are replaced with empty ones before they are passed to
                // SetGSMParameters.
                var response = new SetGSMParameters(Address ?? string.Empty, Username ?? string.Empty, Password ?? string.Empty, dns1, dns2);
                await response.ExecuteAsync(MainViewModel.GateS);

                if (response.ResponseStatus != ResponseStatus.Succes)
                {
                    throw new Exception("Unable to write");
                }

                return true;
            }

            catch (Exception exception)
            {
                log.Error("Error in committing GSMSettings", exception);
                return false;
            }

            finally
            {
                // This runs on every exit path, including the returns inside the try and catch
                // blocks.
                IsBusy = false;
            }
        }

        /// <summary>
        /// The result uses different keys depending on Change. When Change is true it lists the new
        /// address, credentials and DNS. When it is false it lists only the three values read from
        /// the device, because username and password are never read back.
        /// </summary>
        public override Dictionary<string, string> GetPropertiesOverview()
        {
            if (Change)
            {
                var result = new Dictionary<string, string>();

                result.Add("Changed", "True");
                result.Add("Address", Address);
                result.Add("Username", Username);
                result.Add("Password", Password);
                result.Add("Dns1", Dns1);
                result.Add("Dns2", Dns2);

                return result;
            }

            else
            {
                var result = new Dictionary<string, string>();

                result.Add("Changed", "False");
                result.Add("CurrentAddress", CurrentAddress);
                result.Add("CurrentDns1", CurrentDns1);
                result.Add("CurrentDns2", CurrentDns2);

                return result;
            }
        }
    }
}
