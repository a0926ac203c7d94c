/*
 * Edits the radio and mobile-network settings of a GateS device, where the only user input is the
 * number of DXT loggers sharing the communication session. The constructor reads APN details,
 * session and slot durations, collection mode and DNS servers from app settings and throws on bad
 * numeric or mode values. Activation derives the logger count from the device's current session
 * length. Commit writes GSM parameters, then radio parameters built from that count, then the data
 * collection mode, and stops at the first failure. The overview lists the same values commit
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.GateSConfigurator.Utilities;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    public class SimpleRadioSettingsViewModel : Step
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override string Header { get { return "Radio settings"; } }

        /// <summary>
        /// Starts at 1, the lowest value the validation rule accepts.
        /// </summary>
        private byte numberOfDXTs = 1;
        public byte NumberOfDXTs
        {
            get { return numberOfDXTs; }
            set
            {
                if (value != numberOfDXTs)
                {
                    numberOfDXTs = value;
                    OnPropertyChanged(() => NumberOfDXTs);
                }
            }
        }

        /// <summary>
        /// These initial values never survive construction: the constructor assigns each of them or
        /// throws.
        /// </summary>
        private byte wakeupSession = 29;
        private byte commSession = 30;
        private byte commSlot = 30;
        private DataCollectionMode dataCollectionMode = DataCollectionMode.AllData;
        private string ApnAddress;
        private string ApnUsername;
        private string ApnPassword;
        private IPAddress Dns1;
        private IPAddress Dns2;

        public SimpleRadioSettingsViewModel(MainViewModel mvm) : base(mvm)
        {
            // These three are not checked, so a missing key leaves null, which is then sent on
            // commit and listed in the overview.
            this.ApnAddress = ConfigurationManager.AppSettings["ApnAddress"];
            this.ApnUsername = ConfigurationManager.AppSettings["ApnUsername"];
            this.ApnPassword = ConfigurationManager.AppSettings["ApnPassword"];

            // Example: with a configured session value of 15, 17 loggers give 255, the largest
            // product a byte holds.
            AddValidationFor(() => this.NumberOfDXTs).When(() => NumberOfDXTs < 1 || NumberOfDXTs > 17).Show("Should be between 1 and 17");

            byte tempTryParse = 0;
            // byte.TryParse accepts 0..255 only; "300" or an absent key aborts construction. Zero
            // passes here.
            if (!byte.TryParse(ConfigurationManager.AppSettings["CommSlotDuration"], out tempTryParse))
                throw new ArgumentException("CommSlotDuration cannot be read from the config or is not off type byte");
            this.commSlot = tempTryParse;

            tempTryParse = 0;
            if (!byte.TryParse(ConfigurationManager.AppSettings["CommSessionDuration"], out tempTryParse))
                throw new ArgumentException("CommSessionDuration cannot be read from the config or is not off type byte");
            this.commSession = tempTryParse;

            tempTryParse = 0;
            if (!byte.TryParse(ConfigurationManager.AppSettings["WakeupSessionDuration"], out tempTryParse))
                throw new ArgumentException("WakeupSessionDuration cannot be read from the config or is not off type byte");
            this.wakeupSession = tempTryParse;

            DataCollectionMode tempDCM = DataCollectionMode.NoData;
            // Enum.TryParse is case-sensitive here and also accepts numeric text, even for a
            // number that matches no defined mode.
            if (!Enum.TryParse<DataCollectionMode>(ConfigurationManager.AppSettings["CollectionMode"], out tempDCM))
                throw new ArgumentException("CollectionMode cannot be read from the config or is not off type byte");
            this.dataCollectionMode = tempDCM;

            // A missing or invalid DNS entry falls back to 0.0.0.0, as for the universal SIM card.
            if (!IPAddress.TryParse(ConfigurationManager.AppSettings["ApnDns1"], out this.Dns1))
                this.Dns1 = IPAddress.Any;
            if (!IPAddress.TryParse(ConfigurationManager.AppSettings["ApnDns2"], out this.Dns2))
                this.Dns2 = IPAddress.Any;
        }

        protected override async Task ActivateAsync()
        {
            await base.ActivateAsync();

            try
            {
                this.IsBusy = true;
                var getSRRequest = new GetSRParameters();
                // Unlike the FTP step, nothing is reset first, so a failed read keeps the previous
                // logger count.
                await getSRRequest.ExecuteAsync(MainViewModel.GateS);

                if (getSRRequest.ResponseStatus != ResponseStatus.Succes)
                    throw new Exception("Unable to read");

                var currentCommSessionDuration = getSRRequest.CommSessionDuration;
                // Integer division reverses the product written on commit, e.g. a session of 90
                // with a configured session value of 30 reads back as 3 loggers. A session value of
                // zero from the config would throw here and only be logged.
                NumberOfDXTs = (byte)(currentCommSessionDuration / commSession);

            }
            catch (Exception ex)
            {
                // Errors are only logged; the step still activates.
                log.Error("Error in activating RadioSettings", ex);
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
                // The three writes run in sequence, and a failure at any point skips the rest;
                // writes already done are not undone here.
                this.IsBusy = true;

                var setGSMRequest = new SetGSMParameters(ApnAddress, ApnUsername, ApnPassword, 
                    Dns1, Dns2);
                await setGSMRequest.ExecuteAsync(MainViewModel.GateS);
                if (setGSMRequest.ResponseStatus != ResponseStatus.Succes)
                    throw new Exception("Unable to write GSM parameters");

                // The session length is the logger count times the configured session value, cast
                // to byte; a product that does not fit in a byte throws and nothing more is written.
                // Activation divides by this same value.
                var setRadioRequest = new SetSRParameters(wakeupSession, checked((byte)(NumberOfDXTs * commSession)), commSlot);
                await setRadioRequest.ExecuteAsync(MainViewModel.GateS);

                if (setRadioRequest.ResponseStatus != ResponseStatus.Succes)
                    throw new Exception("Unable to write SR parameters");

                // Reached only after both GSM and radio writes succeeded.
                var setDataModeRequest = new SetAutoDxtData(dataCollectionMode);
                await setDataModeRequest.ExecuteAsync(MainViewModel.GateS);

                if (setDataModeRequest.ResponseStatus != ResponseStatus.Succes)
                    throw new Exception("Unable to write datacollection mode");

                return true;
            }
            catch (Exception ex)
            {
                log.Error("Error in committing RadioSettings", ex);
            }
            finally
            {
                this.IsBusy = false;
            }

            // Reached only through the catch block, so false always means an exception was logged.
            return false;
        }

        public override Dictionary<string, string> GetPropertiesOverview()
        {
            // All keys are distinct, so Add never throws; null config values are stored as null
            // entries.
            Dictionary<string, string> propertyOverview = new Dictionary<string, string>();

            propertyOverview.Add("WakeupSession", wakeupSession.ToString());
            propertyOverview.Add("CommSlot", commSlot.ToString());
            // Shows the same product that commit sends, as an int; commit refuses a product that
            // does not fit in a byte.
            propertyOverview.Add("CommSession", (this.NumberOfDXTs * commSession).ToString());
            propertyOverview.Add("NumberOfDxt", numberOfDXTs.ToString());
            propertyOverview.Add("Address", ApnAddress);
            propertyOverview.Add("Username", ApnUsername);
            propertyOverview.Add("Password", ApnPassword);
            propertyOverview.Add("Dns1", Dns1.ToString());
            propertyOverview.Add("Dns2", Dns2.ToString());
            propertyOverview.Add("DataCollectionMode", dataCollectionMode.ToString());

            return propertyOverview;
        }
    }
}
