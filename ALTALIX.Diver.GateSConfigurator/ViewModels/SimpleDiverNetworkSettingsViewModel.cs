/*
 * A wizard step that edits a 16-bit network identifier entered as hex text. On activation it reads
 * the current identifier from the device and shows it as four uppercase hex digits. On commit it
 * writes the identifier together with a radio channel taken from the application's RadioChannel
 * setting. The constructor throws unless that setting parses as a byte between 11 and 26, so the
 * step cannot be created without a valid configuration. A validation rule flags any identifier
 * text that does not parse as a 16-bit hex number.
 */
namespace ALTALIX.Diver.GateSConfigurator.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ALTALIX.Diver.GateSConfigurator.Utilities;
    using ALTALIX.Diver.Communication.GateSMessages;
    using ALTALIX.Diver.Communication;
    using System.Configuration;
    using System.Threading.Tasks;
    
    
    /// <summary>
    /// Generated class for the step SimpleDiverNetworkSettings.
    /// </summary>
    public class SimpleDiverNetworkSettingsViewModel : Step {
        
        private readonly log4net.ILog log;
        
        /// <summary>
        /// Hex text of the identifier; it is "1234" until a successful read replaces it.
        /// </summary>
        private string networkId;

        private byte channel;

        /// <summary>
        /// Gets the Header.
        /// </summary>
        public override string Header {
            get {
                return "Diver network settings";
            }
        }

        /// <summary>
        /// Gets or sets the NetworkId.
        /// </summary>
        public string NetworkId {
            get {
                return this.networkId;
            }
            set {
                if ((value != this.networkId)) {
                    this.networkId = value;
                    this.OnPropertyChanged("NetworkId");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleDiverNetworkSettingsViewModel"/> class.
        /// </summary>
        public SimpleDiverNetworkSettingsViewModel(MainViewModel mvm) : 
                base(mvm) {
            this.log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            this.networkId = "1234";
            // Channel passed on commit; replaced below by the configured RadioChannel once it is
            // range-checked.
            this.channel = 11;

            // When returns true for an invalid value, which shows the message. Null text, text
            // that is not hex, and text above FFFF such as "10000" all fail the Convert call and
            // count as invalid.
            this.AddValidationFor(() => this.NetworkId)
                .When(() =>
                {
                    bool isValid = false;
                    if (this.NetworkId != null)
                    {
                        try
                        {
                            Convert.ToUInt16(this.NetworkId, 16);
                            isValid = true;
                        }
                        catch
                        {
                        }
                    }
                    return !isValid;
                })
                .Show("Is not a valid hex string (e.g. 1A2B)");

            byte compareChannel = 0;
            // A missing setting or text that does not fit in a byte (such as "300") fails TryParse
            // and gives the first exception. A value such as "27" parses but fails the range
            // check.
            if (!Byte.TryParse(ConfigurationManager.AppSettings["RadioChannel"], out compareChannel))
            {
                throw new ArgumentException("RadioChannel cannot be read from the config or is not off type byte");
            }
            else if (compareChannel < 11 || compareChannel > 26)
            {
                throw new ArgumentException("RadioChannels valid range is 11 - 26");
            }
            this.channel = compareChannel;
        }

        /// <summary>
        /// Reads the network settings from the DiverGate
        /// </summary>
        /// <returns></returns>
        protected async override System.Threading.Tasks.Task ActivateAsync() {
            await base.ActivateAsync();

            IsBusy = true;
            GetSRParameters GetSrParameters = new GetSRParameters();
            try
            {
                await GetSrParameters.ExecuteAsync(MainViewModel.GateS);

                if (GetSrParameters.ResponseStatus != ResponseStatus.Succes)
                {
                    // Caught below and only logged, so NetworkId keeps its previous value (the
                    // default or the last value read).
                    throw new Exception("Unable to read");
                }

                // Converted to uppercase hex and padded to four digits; for example, 26 becomes
                // "1A" and then "001A".
                NetworkId = GetSrParameters.NetworkId.ToString("X").PadLeft(4, '0');
            }
            catch (Exception e)
            { 
    	        log.Error("Error in Activating DiverNetworkSettings", e); 
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Writes the network settings to the DiverGate
        /// </summary>
        /// <returns></returns>
        public override async Task<Boolean> CommitAsync() {
            IsBusy = true;

            // Parsed before the try block, so text that fails to parse throws out of CommitAsync
            // instead of making it return false.
            UInt16 networkId = Convert.ToUInt16(NetworkId, 16);

            try
            {
                // Sends the identifier, the configured channel, and empty strings for the two
                // remaining parameters.
                SetSRParameters SetSrParameters = new SetSRParameters(networkId, channel, "", "");
                await SetSrParameters.ExecuteAsync(MainViewModel.GateS);

                if (SetSrParameters.ResponseStatus != ResponseStatus.Succes)
                {
                    throw new Exception("Unable to write");
                }

                // True only when the device reports success; any failure is logged and reported as
                // false.
                return true;
            }
            catch (Exception e)
            {
                log.Error("Error in committing a DiverNetworkSettings", e);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Lists only the identifier; the channel is not included in the overview.
        /// </summary>
        public override Dictionary<string, string> GetPropertiesOverview()
        {
 	        Dictionary<string, string> properties = new Dictionary<string, string>();
            properties.Add("NetworkId", this.NetworkId);
            return properties;
        }
    }
}
