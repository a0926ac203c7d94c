/*
 * Backs the wizard step that finds the serial port of a Diver-Gate(S) and hands the chosen device
 * to the main view model. RefreshAsync clears all earlier results and lists the ports that are
 * both present and registered as USBSER devices. In manual mode it only lists those ports for the
 * user. In automatic mode it probes each port and keeps the devices that identify themselves.
 * CommitAsync then either reuses the gate selected during the scan or, in manual mode, probes the
 * chosen port, and passes an identified gate to MainViewModel.SetGateS.
 */
namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    #region Using

    using log4net;

    using Microsoft.Win32;

    using ALTALIX.Diver.Devices;
    using ALTALIX.Diver.GateSConfigurator.Utilities;
    using ALTALIX.Diver.Interfaces;
    using ALTALIX.Diver.IO;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.IO.Ports;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Input;

    #endregion

    /// <summary>
    /// This class represents the connection-view-model.
    /// </summary>
    public class ConnectionViewModel : Step
    {
        #region Variables & Properties

        /// <summary>
        /// This log instance is used to debug this class.
        /// </summary>
        private readonly ILog log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The url to the DiverGate-Driver.
        /// </summary>
        private string diverGateDriverUrl = "http://www.vendor.example/groundwater-software/diver-data-management/diver-office";

        /// <summary>
        /// The url to the DiverGate-Driver.
        /// </summary>
        public string DiverGateDriverUrl
        {
            get
            {
                return this.diverGateDriverUrl;
            }

            // Only the constructor assigns this, when the application settings hold a
            // DiverGateDriverUrl entry; the property change notification lets a bound view pick up
            // the configured address.
            private set
            {
                if (value != this.diverGateDriverUrl)
                {
                    this.diverGateDriverUrl = value;
                    OnPropertyChanged("DiverGateDriverUrl");
                }
            }
        }

        /// <summary>
        /// The SearchMode currently used.
        /// </summary>
        private SearchMode searchMode;

        /// <summary>
        /// The SearchMode can either be automatic or manual.
        /// </summary>
        public SearchMode SearchMode
        {
            get
            {
                return this.searchMode;
            }

            set
            {
                // The check keeps an unchanged mode from raising PropertyChanged, and with it the
                // ManualSearch/AutomaticSearch notifications chained in the constructor.
                if (value != this.searchMode)
                {
                    this.searchMode = value;
                    this.OnPropertyChanged("SearchMode");
                }
            }
        }

        /// <summary>
        /// True if the search is manual.
        /// </summary>
        public bool ManualSearch
        {
            get
            {
                return this.SearchMode == SearchMode.Manual;
            }

            set
            {
                // When the value differs from the current state, the mode is set to Manual, so the
                // check below reads true and a refresh is started. The refresh is not awaited, so
                // the setter returns before the scan ends.
                if (value != this.ManualSearch)
                {
                    this.SearchMode = SearchMode.Manual;
                    if (this.ManualSearch)
                    {
                        RefreshAsync();
                    }
                }
            }
        }

        /// <summary>
        /// True if the search is automatic.
        /// </summary>
        public bool AutomaticSearch
        {
            get
            {
                return this.SearchMode == SearchMode.Automatic;
            }

            set
            {
                // Same pattern as ManualSearch: a differing value sets the mode to Automatic, and
                // the unawaited refresh then probes the ports for gates.
                if (value != this.AutomaticSearch)
                {
                    this.SearchMode = SearchMode.Automatic;
                    if (this.AutomaticSearch)
                    {
                        RefreshAsync();
                    }
                }
            }
        }

        /// <summary>
        /// The com-port-collection this View bind on.
        /// </summary>
        private ThreadSafeObservableCollection<string> comPortCollection = new ThreadSafeObservableCollection<string>();
        
        /// <summary>
        /// The com-port-collection this View bind on.
        /// </summary>
        public ThreadSafeObservableCollection<string> ComPortCollection
        {
            get
            {
                return this.comPortCollection;
            }

            set
            {
                if (value != this.comPortCollection)
                {
                    this.comPortCollection = value;
                    this.OnPropertyChanged("ComPortCollection");
                }
            }
        }            

        /// <summary>
        /// The selected com-port.
        /// </summary>
        private string selectedComPort;

        /// <summary>
        /// Last selected com port, used while refreshing the list of coms.
        /// </summary>
        private string lastSelectedComPort;

        /// <summary>
        /// The selected com-port.
        /// </summary>
        public string SelectedComPort
        {
            get
            {
                return this.selectedComPort;
            }

            set
            {
                // The extra null test lets a null-to-null assignment still raise PropertyChanged,
                // which clears a bound selection after RefreshAsync resets it.
                if (value != this.selectedComPort || this.selectedComPort == null)
                {
                    // Only non-null values are remembered, so the reset to null during a refresh
                    // keeps the last choice, which RefreshAsync uses to restore the selection
                    // afterwards.
                    if (value != null)
                    {
                        this.lastSelectedComPort = value;
                    }
                    this.selectedComPort = value;
                    this.OnPropertyChanged("SelectedComPort");
                }
            }
        }

        /// <summary>
        /// The refresh-command this view bind on.
        /// </summary>
        public ICommand RefreshCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The gates-collection this View bind on.
        /// </summary>
        private ThreadSafeObservableCollection<DiverGate> gateSCollection = new ThreadSafeObservableCollection<DiverGate>();

        /// <summary>
        /// The gates-collection this View bind on.
        /// </summary>
        public ThreadSafeObservableCollection<DiverGate> GateSCollection
        {
            get
            {
                return this.gateSCollection;
            }

            set
            {
                if (value != this.gateSCollection)
                {
                    this.gateSCollection = value;
                    this.OnPropertyChanged("GateSCollection");
                }
            }
        }

        /// <summary>
        /// The selected gates.
        /// </summary>
        private DiverGate selectedGateS;

        /// <summary>
        /// The selected gates.
        /// </summary>
        public DiverGate SelectedGateS
        {
            get
            {
                return this.selectedGateS;
            }

            set
            {
                // As with SelectedComPort, assigning while the current value is null always raises
                // PropertyChanged.
                if (value != this.selectedGateS || this.selectedGateS == null)
                {
                    this.selectedGateS = value;
                    this.OnPropertyChanged("SelectedGateS");
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionViewModel"/> class.
        /// </summary>
        /// <param name="mvm">The mvm.</param>
        public ConnectionViewModel(MainViewModel mvm)
            : base(mvm)
        {           
            // Each invocation of the command awaits a full rescan, the same work the step runs
            // when it is activated.
            this.RefreshCommand = new DelegateCommand(async parameter => await RefreshAsync());

            // The two rules depend on the mode: automatic search needs a selected gate, manual
            // search needs a selected port, and the inactive mode's field is never flagged.
            this.AddValidationFor(() => SelectedGateS)
                .When(() => this.AutomaticSearch && this.SelectedGateS == null)
                .Show("No Diver-Gate(S) is selected");
                
            this.AddValidationFor(() => SelectedComPort)
                .When(() => this.ManualSearch && this.SelectedComPort == null)
                .Show("No Com port is selected");
                
            #region Load the SearchMode when the property has changed.

            // ManualSearch and AutomaticSearch have no backing fields of their own; both read
            // SearchMode, so a change to SearchMode is re-announced under both names to keep
            // radio-button bindings in step.
            PropertyChanged +=
                delegate(object sender, PropertyChangedEventArgs param)
                {
                    if (param.PropertyName == "SearchMode")
                    {
                        OnPropertyChanged("ManualSearch");
                        OnPropertyChanged("AutomaticSearch");
                    }
                };
            #endregion

            // A missing key leaves the built-in default address in place.
            string temp = ConfigurationManager.AppSettings["DiverGateDriverUrl"];
            if (temp != null)
            {
                this.DiverGateDriverUrl = temp;
            }
                
        }
        #region Overrides
        /// <summary>
        /// Performs the wizard step actions asynchronous.
        /// </summary>
        /// <returns></returns>
        protected override async Task ActivateAsync()
        {
            // The scan runs before the base activation, so the lists are filled by the time the
            // step finishes activating.
            await RefreshAsync();
            await base.ActivateAsync();
        }

        /// <summary>
        /// Refreshes this view.
        /// </summary>
        /// <returns></returns>
        private async Task RefreshAsync()
        {
            this.IsBusy = true;
            // A gate that CommitAsync picked in manual mode is set through the field and never
            // added to GateSCollection, so the loop below would not release it; it is disconnected
            // and disposed here instead.
            if (this.SelectedGateS != null && !this.GateSCollection.Contains(this.SelectedGateS))
            {
                this.SelectedGateS.Disconnect(false);
                this.SelectedGateS.Dispose();
            }
            foreach (DiverGate diverGate in this.GateSCollection)
            {
                diverGate.Disconnect(false);
                diverGate.Dispose();
            }

            // Both selections are reset after their sources are emptied; resetting SelectedComPort
            // to null leaves lastSelectedComPort unchanged.
            this.GateSCollection.Clear();
            this.SelectedGateS = null;
            this.SelectedComPort = null;
            this.ComPortCollection.Clear();

            //Seaches for connected SerialPorts
            string[] list = SerialPort.GetPortNames();

            //Gets the registry of the SerialPorts.
            RegistryKey softwareKey = Registry.LocalMachine;
            // HARDWARE\DEVICEMAP\SERIALCOMM maps device names to port names. When the key is
            // absent, the empty array leaves no USBSER ports, so nothing is listed or probed.
            RegistryKey activeSerialCommRegisteryKey = softwareKey.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM");
            string[] valueNames = activeSerialCommRegisteryKey != null
                                      ? activeSerialCommRegisteryKey.GetValueNames()
                                      : new string[0];

            //Alle valueNames welche USBSER bevaten worden naar ts. net 
            //"/Device/USBSER000"komen overeen met echte ports
            List<string> usbsers = valueNames.Where(valueName => valueName.Contains("USBSER"))
                                             .Select(valueName => activeSerialCommRegisteryKey.GetValue(valueName).ToString())
                                             .ToList();
                   
            //Per gevonden port wordt nagekeken of die een DiverGate bevat.
            foreach (string portName in list)
            {                      
                // Only ports reported both by SerialPort.GetPortNames and by a USBSER registry
                // value are used. For example, with ports COM1 and COM3 and a single USBSER value
                // naming COM3, only COM3 is considered.
                if (usbsers.Contains(portName))
                {
                    // Manual mode lists the port without opening it; the user's choice is probed
                    // later in CommitAsync.
                    if (this.ManualSearch)
                    {
                        this.ComPortCollection.Add(portName);
                        continue;
                    }

                    SerialPort serialPort = new SerialPort(portName);
                    try
                    {
                        // Each port is probed in turn, because the loop awaits one probe before
                        // starting the next.
                        await RunAsync(() =>
                                           {
                                               DiverGate diverGateS =
                                                   new DiverGate(new SerialPortConnection(serialPort));


                                               if (diverGateS.Identified)
                                               {
                                                   this.GateSCollection.Add(diverGateS);
                                                  
                                                   // The first identified gate becomes the default
                                                   // selection; later gates are only added to the list.
                                                   if(this.GateSCollection.Count == 1)
                                                   {
                                                       this.SelectedGateS = diverGateS;
                                                   }
                                               }
                                               else
                                               {
                                                   // A device that does not identify itself is
                                                   // disconnected and disposed so the serial port is
                                                   // not left held open.
                                                   diverGateS.Disconnect(false);
                                                   diverGateS.Dispose();
                                               }
                                           });
                    }
                    catch (Exception)
                    {
                        //ignore any read errors 
                    }
                }
            }

            // After a manual scan, the earlier choice is restored if its port is still listed;
            // otherwise the first port is taken. For example, with lastSelectedComPort COM5 and
            // the list [COM3, COM4], COM3 is selected.
            if (this.ManualSearch && this.ComPortCollection.Count > 0)
            {
                if (this.ComPortCollection.Contains(this.lastSelectedComPort))
                {
                    this.SelectedComPort = this.lastSelectedComPort;                   
                }
                else
                {
                    this.SelectedComPort = this.ComPortCollection[0];      
                }
                
            }

            this.IsBusy = false;
        }

        /// <summary>
        /// Commits the changes made.
        /// </summary>
        /// <returns></returns>
        public override async Task<bool> CommitAsync()
        {
            // These checks repeat the constructor's validation rules, and String.IsNullOrEmpty
            // also rejects an empty port name.
            if (
                (this.AutomaticSearch && this.SelectedGateS == null)
                ||
                (this.ManualSearch && String.IsNullOrEmpty(this.SelectedComPort))
                )
            {
                return false;
            }

            if (this.ManualSearch)
            {
                try
                {
                    this.IsBusy = true;

                    // The chosen port is probed only now, because a manual refresh lists ports
                    // without opening them.
                    SerialPort serialPort = new SerialPort(this.SelectedComPort);

                    await RunAsync(() =>
                                     {
                                            DiverGate diverGateS =
                                                new DiverGate(new SerialPortConnection(serialPort));

                                            if (diverGateS.Identified)
                                            {
                                                this.log.Info(String.Format("####SELECTED {0}#####", diverGateS.SerialNumber));
                                                // The backing field is written directly, so no
                                                // SelectedGateS change notification is raised; the
                                                // next RefreshAsync disposes this gate because it is
                                                // not in GateSCollection.
                                                this.selectedGateS = diverGateS;
                                            }
                                            else
                                            {
                                                diverGateS.Disconnect(false);
                                                diverGateS.Dispose();
                                                // The exception sends control to the catch block
                                                // below, which logs it and reports failure, after
                                                // the unidentified device has been released.
                                                throw new Exception();
                                            }
                                     });

                }
                catch (Exception e)
                {
                    this.log.Error("Error in selecting a Diver-Gate(S)", e);
                    return false;
                }
                finally
                {
                    // IsBusy is reset on success and on failure alike, so the view does not stay
                    // in its busy state after a failed probe.
                    this.IsBusy = false;
                }
            }
            
            // In automatic mode this uses the gate chosen during the scan; in manual mode it uses
            // the gate just probed. The step commits only with an identified gate.
            if (this.SelectedGateS != null && this.SelectedGateS.Identified)
            {
                this.MainViewModel.SetGateS(this.SelectedGateS);

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Returns the header of the current Step.
        /// </summary>
        public override string Header
        {
            // Fixed title shown for this wizard step.
            get
            {
                return "Setup connection";
            }
        }

        #endregion



    }
}
