/*
 * Lets the user pick a serial port and a GSM radio band, then writes the band to the Diver-Gate(S)
 * over that port. RefreshAsync fills CommPortCollection with the ports that can be opened and
 * selects the first one. CommitAsync checks the port with IsCommConnectedAsync, then sends
 * ChangeGSMRadioBandRequest, and on success shows a message and calls MainViewModel.Finish.
 * GsmRadioBandChangeErrorMessage carries the outcome of a failed commit and is cleared whenever
 * the port or band selection changes. ActivateAsync resets the band to EU and reloads the port
 * list each time the step is entered.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.GateSConfigurator.Utilities;
using Xceed.Wpf.Toolkit;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    public class GSMRadioBandSettingsViewModel : Step
    {
        /// <summary>
        /// Holds only the names of ports that could be opened during the last refresh; RefreshAsync
        /// clears and refills this instance rather than replacing it.
        /// </summary>
        private ThreadSafeObservableCollection<string> _commPortCollection;
        public string _selectedCommPort;
        public GSMRadioBand _selectedGSMRadioBand;
        /// <summary>
        /// An empty string means no error is shown. Only CommitAsync sets a text; the constructor's
        /// handler, ActivateAsync and the start of CommitAsync clear it.
        /// </summary>
        private string _gsmRadioBandChangeErrorMessage;


        public override string Header
        {
            get { return "GSM radio band settings"; }
        }

        public ThreadSafeObservableCollection<string> CommPortCollection
        {
            get { return _commPortCollection; }
            set
            {
                if (value != _commPortCollection)
                {
                    _commPortCollection = value;
                    OnPropertyChanged(() => CommPortCollection);
                }
            }
        }

        public string SelectedCommPort
        {
            get { return _selectedCommPort; }
            set
            {
                if (value != _selectedCommPort)
                {
                    _selectedCommPort = value;
                    OnPropertyChanged(() => SelectedCommPort);
                }
            }
        }

        public GSMRadioBand SelectedGSMRadioBand
        {
            get { return _selectedGSMRadioBand; }
            set
            {
                if (value != _selectedGSMRadioBand)
                {
                    _selectedGSMRadioBand = value;
                    OnPropertyChanged(() => SelectedGSMRadioBand);
                }
            }
        }

        public string GsmRadioBandChangeErrorMessage
        {
            get { return _gsmRadioBandChangeErrorMessage; }
            set
            {
                if (value != _gsmRadioBandChangeErrorMessage)
                {
                    _gsmRadioBandChangeErrorMessage = value;
                    OnPropertyChanged(() => GsmRadioBandChangeErrorMessage);
                }
            }
        }

        public ICommand RefreshCommand { get; set; }

        public GSMRadioBandSettingsViewModel(MainViewModel mainViewModel)
            : base(mainViewModel)
        {
            this._commPortCollection = new ThreadSafeObservableCollection<string>();
            this._selectedGSMRadioBand = GSMRadioBand.EU;
            this._gsmRadioBandChangeErrorMessage = string.Empty;

            // Lets the user rescan the ports. The rescan also reselects the first port that opens,
            // and through the handler below that clears any error message.
            this.RefreshCommand = new DelegateCommand(async (parameter) =>
                {
                    await this.RefreshAsync();
                });

            // Marks the step invalid with this text while SelectedCommPort is null, empty or
            // whitespace, as after a refresh that finds no port that opens.
            this.AddValidationFor(() => SelectedCommPort)
                .When(() => string.IsNullOrWhiteSpace(SelectedCommPort))
                .Show("No Comm port is selected");

            //empty the error message if the user changes the SelectedCommPort or the SelectedGSMRadioBand property
            this.PropertyChanged += (sender, args) =>
                {
                    // Only these two properties are matched, so setting
                    // GsmRadioBandChangeErrorMessage inside this handler does not trigger it
                    // again.
                    if (args.PropertyName == GetPropertyName(() => SelectedCommPort) || args.PropertyName == GetPropertyName(() => SelectedGSMRadioBand))
                    {
                        this.GsmRadioBandChangeErrorMessage = string.Empty;
                    }
                };
        }

        protected override async Task ActivateAsync()
        {
            // Each activation starts from EU, whatever was chosen before, and from an empty error.
            this.SelectedGSMRadioBand = GSMRadioBand.EU;
            this.GsmRadioBandChangeErrorMessage = string.Empty;
            await this.RefreshAsync();
        }

        public override async Task<bool> CommitAsync()
        {
            // IsBusy is reset on every exit path: explicitly in the first catch, and in the
            // finally of the second try.
            this.IsBusy = true;
            this.GsmRadioBandChangeErrorMessage = string.Empty;

            try
            {
                //first check if the selected comm port, is connected to the diver-gate
                var isCommPortConnected = await this.IsCommConnectedAsync(this.SelectedCommPort);
                // A false result is turned into an exception, so a false result and a thrown one
                // both reach the same catch and show the same port error.
                if (!isCommPortConnected)
                    throw new Exception();
            }
            catch
            {
                this.GsmRadioBandChangeErrorMessage = "The selected COM port is not connected. Make sure the correct COM port is selected and the COM cable is connected correctly to the Diver-Gate(S) and your computer.";
                this.IsBusy = false;
                return false;
            }

            try
            {
                //create the change gsm radio band request instance
                var changeGsmRadioBandRequest = new ChangeGSMRadioBandRequest(this.MainViewModel.GateS, this.SelectedCommPort);
                // Sends the chosen band through MainViewModel.GateS on the selected port; any
                // exception from it leads to the retry message below.
                await changeGsmRadioBandRequest.ExecuteAsync(this.SelectedGSMRadioBand);

                MessageBox.Show("The GSM radio band is configured successfully. Restart the Diver-Gate(S) by repowering the device. The configuration tool will now close.", "GSM radio band");
                // On success the tool is closed through MainViewModel.Finish, and false is still
                // returned, as on every path of this method.
                this.MainViewModel.Finish();
                return false;
            }
            catch (Exception e)
            {
                this.GsmRadioBandChangeErrorMessage = "An error occured during configuring the GSM radio band. Make sure only the \"Status\" led is blinking before retrying";
                return false;
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Refresh the list of available comm ports of this pc
        /// </summary>
        /// <returns></returns>
        private async Task RefreshAsync()
        {
            // Clearing first drops ports that have disappeared or can no longer be opened.
            this.CommPortCollection.Clear();

            //get a list off all available comm port names
            var commPortNames = SerialPort.GetPortNames();

            foreach (string commPort in commPortNames)
            {
                SerialPort serialPort = null;
                try
                {
                    // A port is listed only if Open succeeds. The finally closes it again, so it
                    // is free for IsCommConnectedAsync and the band request.
                    serialPort = new SerialPort(commPort);
                    serialPort.Open();
                    this.CommPortCollection.Add(commPort);
                }
                catch
                {
                    //no error handling is needed since if the comm port cannot be opened, it is not added to the collection
                }
                finally
                {
                    if (serialPort != null && serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }
                }
            }

            // With an empty list SelectedCommPort keeps its earlier value; otherwise the first
            // listed port is chosen.
            if (this.CommPortCollection.Count > 0)
                this.SelectedCommPort = this.CommPortCollection[0];
        }

        /// <summary>
        /// Check if the selected comm port is connected with the diver gate(s)
        /// </summary>
        /// <param name="commPort"></param>
        private async Task<bool> IsCommConnectedAsync(string commPort)
        {
            // Opens SelectedCommPort at 115200 baud, 8 data bits, no parity, one stop bit and no
            // handshake, and listens on it for lines ending in CR LF. Meanwhile it runs
            // GetSerialNumber against MainViewModel.GateS. The result is true only when the
            // response succeeds and the expected line has been seen.
            SerialPort serialPort = null;
            string totalText = string.Empty;
            string characterBuffer = string.Empty;
            bool isCommConfirmedConnected = false;
            // The DataReceived handler runs on a thread of the SerialPort, so the buffers it
            // shares are changed only under this lock.
            object characterBufferLock = new object();

            try
            {
                //open a serial connection on the selected comm port
                serialPort = new SerialPort(this.SelectedCommPort);
                serialPort.BaudRate = 115200;
                serialPort.StopBits = StopBits.One;
                serialPort.DataBits = 8;
                serialPort.Parity = Parity.None;
                serialPort.Handshake = Handshake.None;

                serialPort.Open();

                totalText = string.Empty;
                characterBuffer = string.Empty;
                isCommConfirmedConnected = false;

                //callback for receiving data
                serialPort.DataReceived += (sender, args) =>
                {
                    string data = string.Empty;

                    var bytesToRead = serialPort.BytesToRead;

                    if (bytesToRead == -1)
                        return;

                    var buffer = new byte[bytesToRead];

                    var read = serialPort.Read(buffer, 0, buffer.Length);

                    // Read can return fewer bytes than BytesToRead reported; trimming the array
                    // keeps the unused zero bytes out of the decoded text.
                    if (read != bytesToRead)
                    {
                        Array.Resize(ref buffer, read);
                    }

                    data = Encoding.ASCII.GetString(buffer, 0, buffer.Length);

                    lock (characterBufferLock)
                    {
                        totalText += data;
                        characterBuffer += data;

                        while (true)
                        {
                            // Extracts every complete line in the buffer, and a partial line stays
                            // in characterBuffer until a later event brings its CR LF. For
                            // example, with "X\r\nY" the index is 1, the message is "X" and the
                            // buffer becomes "Y".
                            int endOfMessageCRLF = characterBuffer.IndexOf("\r\n");
                            if (endOfMessageCRLF == -1)
                            {
                                break;
                            }

                            string message = characterBuffer.Remove(endOfMessageCRLF).Trim();
                            characterBuffer = characterBuffer.Remove(0, endOfMessageCRLF + 2);

                            // The comparison ignores case and is made after Trim, so leading and
                            // trailing whitespace does not prevent a match.
                            if (message.Equals("ab 03 00 00 00 ff cd", StringComparison.InvariantCultureIgnoreCase))
                            {
                                isCommConfirmedConnected = true;
                            }
                        }
                    }
                };

                //try to get a serialnumber (command mode message) from the get serialnumber call
                //if this works everything is ok and the connection is set
                var getSerialNumberMessage = new GetSerialNumber();

                await getSerialNumberMessage.ExecuteAsync(this.MainViewModel.GateS);

                // Any status other than Succes ends the check at once, without waiting for the
                // line.
                if(getSerialNumberMessage.ResponseStatus != ResponseStatus.Succes)
                    return false;

                // Both conditions are needed: the request must succeed and the expected line must
                // have been seen on this port. That line comes in on the port's own thread and may
                // follow the request's completion, so it is waited for up to 5 seconds.
                for (int waited = 0; waited < 5000 && !System.Threading.Volatile.Read(ref isCommConfirmedConnected); waited += 10)
                    await Task.Delay(10);

                if(!isCommConfirmedConnected)
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Closes the port on every exit, including the returns inside try, so the band
                // request can open it afterwards.
                if (serialPort != null && serialPort.IsOpen)
                {
                    serialPort.Close();
                }
            }
        }
    }
}
