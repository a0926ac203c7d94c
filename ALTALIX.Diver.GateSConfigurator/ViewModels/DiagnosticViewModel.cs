/*
 * A wizard step that, each time it is activated, clears its device fields and then fills them in
 * order: the serial number already held by the connected device object, hardware and firmware
 * version strings, the battery level, and a radio firmware string. The radio string comes from a
 * raw frame exchanged in data mode, after which the device is switched back to command mode. Each
 * value is published through a property that notifies only on change. A failed read stops the
 * remaining reads and is only logged, so fields read earlier stay filled and later ones stay
 * empty. GetPropertiesOverview returns whatever values are current as label/value pairs.
 */
namespace ALTALIX.Diver.GateSConfigurator.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using ALTALIX.Diver.GateSConfigurator.Utilities;
    using ALTALIX.Diver.Communication.GateSMessages;
    using ALTALIX.Diver.Communication;
    using System.Threading.Tasks;
    
    
    /// <summary>
    /// Generated class for the step Diagnostic.
    /// </summary>
    public class DiagnosticViewModel : Step {
        
        /// <summary>
        /// Logger keyed by this class: in a field initializer the current method is the
        /// constructor, whose DeclaringType is DiagnosticViewModel.
        /// </summary>
        private readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        private string serialNumber = string.Empty;

        private string dgFirmware = string.Empty;

        private string dgHardware = string.Empty;

        /// <summary>
        /// Zero both before the first read and after each reset in ActivateAsync, so zero can also
        /// mean the level was not read.
        /// </summary>
        private byte batteryLevel;

        private string srFirmware = string.Empty;

        /// <summary>
        /// Gets the Header.
        /// </summary>
        public override string Header {
            get {
                return "Device information";
            }
        }

        /// <summary>
        /// Gets or sets the SerialNumber.
        /// </summary>
        public string SerialNumber {
            get {
                return this.serialNumber;
            }
            set {
                // Assigning an equal value raises no change notification; the same pattern is used
                // by every setter below.
                if ((value != this.serialNumber)) {
                    this.serialNumber = value;
                    this.OnPropertyChanged(() => this.SerialNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DGFirmware.
        /// </summary>
        public string DGFirmware {
            get {
                return this.dgFirmware;
            }
            set {
                if ((value != this.dgFirmware)) {
                    this.dgFirmware = value;
                    this.OnPropertyChanged(() => this.DGFirmware);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DGHardware.
        /// </summary>
        public string DGHardware {
            get {
                return this.dgHardware;
            }
            set {
                if ((value != this.dgHardware)) {
                    this.dgHardware = value;
                    this.OnPropertyChanged(() => this.DGHardware);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BatteryLevel.
        /// </summary>
        public byte BatteryLevel {
            get {
                return this.batteryLevel;
            }
            set {
                if ((value != this.batteryLevel)) {
                    this.batteryLevel = value;
                    this.OnPropertyChanged(() => this.BatteryLevel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SRFirmware.
        /// </summary>
        public string SRFirmware {
            get {
                return this.srFirmware;
            }
            set {
                if ((value != this.srFirmware)) {
                    this.srFirmware = value;
                    this.OnPropertyChanged(() => this.SRFirmware);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticViewModel"/> class.
        /// </summary>
        public DiagnosticViewModel(MainViewModel mvm) : 
                base(mvm) {
        }

        /// <summary>
        /// Reads information from the DiverGate and display it.
        /// </summary>
        /// <returns></returns>
        protected async override System.Threading.Tasks.Task ActivateAsync() {
            await base.ActivateAsync();

            // IsBusy is cleared in the finally block, so it drops back to false whether the reads
            // succeed or fail.
            IsBusy = true;
            // The serial number is copied from the device object rather than requested. The other
            // fields are cleared so that values from an earlier activation are not shown if a read
            // below fails.
            this.SerialNumber = MainViewModel.GateS.SerialNumber;
            this.DGFirmware = string.Empty;
            this.DGHardware = string.Empty;
            this.BatteryLevel = 0;
            this.SRFirmware = string.Empty;

            try
            {
                GetHWSRVersion getVersionParameters = new GetHWSRVersion();
                log.Info(String.Format("[Activate] Getting version parameters"));
                await getVersionParameters.ExecuteAsync(this.MainViewModel.GateS);
                // A non-success status throws, which skips the battery and radio reads; the catch
                // below only logs.
                if (getVersionParameters.ResponseStatus != ResponseStatus.Succes)
                {
                    log.Error(String.Format("[Activate] Failed to load the version parameters: {0}", getVersionParameters.ResponseStatus));
                    throw new Exception("Unable to read");
                }

                this.DGFirmware = getVersionParameters.SoftwareVersion;
                this.DGHardware = getVersionParameters.HardwareVersion;
                this.log.Info(String.Format("[Activate] FW: {0} HW: {1}", this.DGFirmware, this.DGHardware));

                GetBatteryLevel getBatteryParameters = new GetBatteryLevel();
                log.Info(String.Format("[Activate] Getting battery parameters"));
                await getBatteryParameters.ExecuteAsync(this.MainViewModel.GateS);
                if (getBatteryParameters.ResponseStatus != ResponseStatus.Succes)
                {
                    log.Error(String.Format("[Activate] Failed to load the batery parameters: {0}", getBatteryParameters.ResponseStatus));
                    throw new Exception("Unable to read");
                }
                // The raw byte is stored unchanged, without scaling.
                this.BatteryLevel = getBatteryParameters.Level;
                this.log.Info(String.Format("[Activate] Battery {0}", this.BatteryLevel));

                // Assigned inside the lambda passed to RunAsync and checked after it completes;
                // the null check below covers the case where no frame was read.
                UARTFrame getSRFirmwareResponse = null;

                log.Info(String.Format("[Activate] Getting radio parameters"));
                await RunAsync(() => 
                {
                    // Data mode is entered only if the device is not already in it, but the device
                    // is always set to Command mode after the exchange, whatever mode it was in
                    // before.
                    if (this.MainViewModel.GateS.Mode != ALTALIX.Diver.Devices.DiverGateMode.Data)
                    {
                        this.MainViewModel.GateS.SetMode(ALTALIX.Diver.Devices.DiverGateMode.Data);
                    }

                    // A HayesCommand frame with a fixed address string and a single-byte payload;
                    // the reply is expected as a HayesResponse frame.
                    UARTFrame FirmwareRequest = new UARTFrame(UartFrameType.HayesCommand, "0000000000000000", new byte[] { 0x47 });
                    this.MainViewModel.GateS.Write(FirmwareRequest.Serialize());
                    getSRFirmwareResponse = this.MainViewModel.GateS.ReadDataModeResponse();

                    this.MainViewModel.GateS.SetMode(ALTALIX.Diver.Devices.DiverGateMode.Command);
                });

                if (getSRFirmwareResponse == null)
                    throw new Exception("No response");

                if (getSRFirmwareResponse.FrameType != UartFrameType.HayesResponse)
                    throw new Exception(String.Format("HayesResponse was excepted but the frametype was {0}", getSRFirmwareResponse.FrameType));

                // The first payload byte is a result code, and zero means success. An empty
                // payload throws here and ends up in the catch.
                if (getSRFirmwareResponse.Payload[0] != 0)
                    throw new Exception("Hayes response result was not succes");

                // The bytes after the result code are decoded as ASCII. For example, a 6-byte
                // payload starting with 0 gives a 5-character version string.
                this.SRFirmware = Encoding.ASCII.GetString(getSRFirmwareResponse.Payload, 1, getSRFirmwareResponse.Payload.Length - 1);
                log.Info(String.Format("[Activate] radio version: {0}", SRFirmware));
            }
            catch (Exception e)
            { 
    	        // Exceptions are logged and swallowed, so activation completes normally with
    	        // whatever fields were set before the failure.
    	        log.Error("Error in loading the diagnostic information", e); 
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Five fixed labels in display order. Fields that were never read appear as empty strings,
        /// and the battery is shown in decimal (for example, 87 becomes "87").
        /// </summary>
        public override Dictionary<string, string> GetPropertiesOverview()
        {
 	        Dictionary<string, string> properties = new Dictionary<string, string>();
            properties.Add("Serial number", this.SerialNumber);
            properties.Add("Diver-Gate Firmware", this.DGFirmware);
            properties.Add("Hardware", this.DGHardware);
            properties.Add("Battery Level", this.BatteryLevel.ToString());
            properties.Add("Radio Firmware", this.SRFirmware);
            return properties;
        }
    }
}
