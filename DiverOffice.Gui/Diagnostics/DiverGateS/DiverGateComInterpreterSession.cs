/*
 * Turns a stream of text chunks into complete lines and tracks a DXT scan, data collection, file
 * upload and backend connection as observable properties. Interpret buffers text and splits it at
 * CR LF. Each trimmed line is recorded and offered to the registered line interpreter categories
 * in order until one accepts it. Categories report results through their LineInterpreted event,
 * which OnLineInterpreted routes by argument type to the Dxt, FTP and GPRS handlers. Those
 * handlers advance CurrentState, which may only move forward through the State values, and update
 * counters, SIM and connection properties, each raising PropertyChanged only when its value
 * actually changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;

namespace DiverOffice.Gui.Diagnostics.DiverGateS
{
    public class DiverGateComInterpreterSession : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised synchronously by OnPropertyChanged. When a change comes from Interpret, handlers
        /// run while the buffer lock is held.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The CurrentState setter compares values by declaration order, so a new stage must sit
        /// where it falls in the sequence. Done must stay last for Finish and TurnGsmOff never to
        /// throw.
        /// </summary>
        public enum State : byte
        {
            Initial,

            ScanningForDxts,
            CollectingData,
            UploadingDataAndConnectToBackend,

            Done
        }

        private DiverGateComInterpreterSession.State _currentState;

        public DiverGateComInterpreterSession.State CurrentState
        {
            get { return this._currentState; }

            private set
            {
                // Moves are forward-only: going from CollectingData back to ScanningForDxts
                // throws, while setting the current value again does nothing and raises no event.
                // Skipping ahead, such as from ScanningForDxts straight to
                // UploadingDataAndConnectToBackend, is allowed.
                if (value < this._currentState)
                {
                    throw new Exception("Cannot go back in state");
                }

                if (value != this._currentState)
                {
                    this._currentState = value;

                    this.OnPropertyChanged("CurrentState");
                }
            }
        }

        /// <summary>
        /// The two-character terminator. Interpret relies on its length when it drops index + 2
        /// characters after each line.
        /// </summary>
        private const string LINE_FEED = "\r\n";
        /// <summary>
        /// Guards _characterBuffer for the whole split-and-interpret pass in Interpret.
        /// </summary>
        private readonly object _characterBufferLock = new object();
        /// <summary>
        /// Holds text received since the last terminator, so a line split across Interpret calls is
        /// joined before it is interpreted.
        /// </summary>
        private string _characterBuffer = String.Empty;
        private List<string> _foundDxts = new List<string>();

        /// <summary>
        /// The setter raises an event only when a different list instance is assigned. Items added
        /// in place are announced separately by ProcessDxtEvent.
        /// </summary>
        public List<string> FoundDxts
        {
            get { return this._foundDxts; }

            private set
            {
                if (value != this._foundDxts)
                {
                    this._foundDxts = value;

                    this.OnPropertyChanged("FoundDxts");
                }
            }
        }

        /// <summary>
        /// Sum of the byte counts parsed from DataReceived messages while in CollectingData.
        /// </summary>
        private int _totalDataRetrievedFromDxts;

        public int TotalBytesRetrievedFromDxts
        {
            get { return this._totalDataRetrievedFromDxts; }

            set
            {
                if (value != this._totalDataRetrievedFromDxts)
                {
                    this._totalDataRetrievedFromDxts = value;

                    this.OnPropertyChanged("TotalBytesRetrievedFromDxts");
                }
            }
        }

        private int _numberOfDataRetrievalsStarted;

        /// <summary>
        /// Counts GetDxtData events, including the one that moves the session out of
        /// ScanningForDxts. It is compared against FoundDxts.Count to end collection.
        /// </summary>
        public int NumberOfDataRetrievals
        {
            get { return this._numberOfDataRetrievalsStarted; }

            private set
            {
                if (value != this._numberOfDataRetrievalsStarted)
                {
                    this._numberOfDataRetrievalsStarted = value;

                    this.OnPropertyChanged("NumberOfDataRetrievals");
                }
            }
        }

        private int _numberOfDataRetrievalsEnded;

        /// <summary>
        /// Counts DataReceived events whose message parsed as an integer.
        /// </summary>
        public int NumberOfSuccessfullDataRetrievals
        {
            get { return this._numberOfDataRetrievalsEnded; }

            private set
            {
                if (value != this._numberOfDataRetrievalsEnded)
                {
                    this._numberOfDataRetrievalsEnded = value;

                    this.OnPropertyChanged("NumberOfSuccessfullDataRetrievals");
                }
            }
        }

        private int _numberOfDxtFileUploadStarted;

        /// <summary>
        /// Incremented on UploadFile events for paths with a .dxt extension in any letter case. The
        /// Successfull counterpart below counts UploadFileComplete events for the same extension.
        /// </summary>
        public int NumberOfDxtFilesUploads
        {
            get { return this._numberOfDxtFileUploadStarted; }

            private set
            {
                if (value != this._numberOfDxtFileUploadStarted)
                {
                    this._numberOfDxtFileUploadStarted = value;

                    this.OnPropertyChanged("NumberOfDxtFilesUploads");
                }
            }
        }

        private int _numberOfDxtFileUploadEnded;

        public int NumberOfSuccessfullDxtFileUploads
        {
            get { return this._numberOfDxtFileUploadEnded; }

            private set
            {
                if (value != this._numberOfDxtFileUploadEnded)
                {
                    this._numberOfDxtFileUploadEnded = value;

                    this.OnPropertyChanged("NumberOfSuccessfullDxtFileUploads");
                }
            }
        }

        private int _numberOfLogFileUploadStarted;

        /// <summary>
        /// Same scheme as the .dxt counters, for paths ending in .log.
        /// </summary>
        public int NumberOfLogFilesUploads
        {
            get { return this._numberOfLogFileUploadStarted; }

            private set
            {
                if (value != this._numberOfLogFileUploadStarted)
                {
                    this._numberOfLogFileUploadStarted = value;

                    this.OnPropertyChanged("NumberOfLogFilesUploads");
                }
            }
        }

        private int _numberOfLogFileUploadEnded;

        public int NumberOfSuccessfullLogFileUploads
        {
            get { return this._numberOfLogFileUploadEnded; }

            private set
            {
                if (value != this._numberOfLogFileUploadEnded)
                {
                    this._numberOfLogFileUploadEnded = value;

                    this.OnPropertyChanged("NumberOfSuccessfullLogFileUploads");
                }
            }
        }

        private SimState _simState;

        /// <summary>
        /// Set from GPRS events in any CurrentState.
        /// </summary>
        public SimState SimState
        {
            get { return _simState; }

            private set
            {
                if (value != _simState)
                {
                    this._simState = value;

                    this.OnPropertyChanged("SimState");
                }
            }
        }

        private string _simProvider;

        public string SimProvider
        {
            get { return _simProvider; }

            private set
            {
                if (value != _simProvider)
                {
                    this._simProvider = value;

                    this.OnPropertyChanged("SimProvider");
                }
            }
        }

        private int? _gprsSignalStrength;

        /// <summary>
        /// Null before any SignalStrengthAnnounced event, and whenever the last such message did
        /// not parse as an integer.
        /// </summary>
        public int? GprsSignalStrength
        {
            get { return _gprsSignalStrength; }

            set
            {
                if (value != _gprsSignalStrength)
                {
                    this._gprsSignalStrength = value;

                    this.OnPropertyChanged("GprsSignalStrength");
                }
            }
        }

        private ConnectionToBackendState _connectionToBackendState;

        /// <summary>
        /// Set to TryingToConnect by CreateControlInterface and to SuccessfullConnected by
        /// ConnectedToBackend. TurnGsmOff sets FailedToConnect, but only while still trying.
        /// </summary>
        public ConnectionToBackendState ConnectionToBackendState
        {
            get { return this._connectionToBackendState; }

            private set
            {
                if (value != this._connectionToBackendState)
                {
                    this._connectionToBackendState = value;

                    this.OnPropertyChanged("ConnectionToBackendState");
                }
            }
        }

        /// <summary>
        /// Categories in registration order. InterpretLine stops at the first one that accepts a
        /// line.
        /// </summary>
        private List<LineInterpreterCategories.LineInterpreterCategoryBase> _lineInterpretersCategories =
            new List<LineInterpreterCategories.LineInterpreterCategoryBase>();
        /// <summary>
        /// Every line passed to InterpretLine, blank ones included, in arrival order.
        /// </summary>
        public List<string> _lines = new List<string>();

        /// <summary>
        /// Returns a read-only wrapper over the current list, so callers see later additions but
        /// cannot change the list through it.
        /// </summary>
        public ReadOnlyCollection<string> Lines
        {
            get { return this._lines.AsReadOnly(); }
        }

        public DiverGateComInterpreterSession()
        {
            // Registration order decides which category sees a line first: Dxt, then GPRS, then
            // FTP.
            this.AddLineInterpreterCategory(new LineInterpreterCategories.DxtLineInterpreterCategory());
            this.AddLineInterpreterCategory(new LineInterpreterCategories.GPRSLineInterpreterCategory());
            this.AddLineInterpreterCategory(new LineInterpreterCategories.FTPLineInterpreterCategory());


            this.Initialize();
        }

        private void Initialize()
        {
            // Writes the field directly, so the forward-only check is bypassed and no CurrentState
            // change is raised.
            this._currentState = DiverGateComInterpreterSession.State.Initial;

            this._lines = new List<string>();

            // A new list always differs from the current one, so this raises a FoundDxts change.
            this.FoundDxts = new List<string>();
            this.NumberOfDataRetrievals = 0;
            this.NumberOfSuccessfullDataRetrievals = 0;

            this.TotalBytesRetrievedFromDxts = 0;

            this.NumberOfDxtFilesUploads = 0;
            this.NumberOfSuccessfullDxtFileUploads = 0;
            this.NumberOfLogFilesUploads = 0;
            this.NumberOfSuccessfullLogFileUploads = 0;

            this.SimState = SimState.Unkown;
        }

        /// <summary>
        /// Null throws. A category already in the list (by Equals) is skipped, so its
        /// LineInterpreted handler is never attached twice.
        /// </summary>
        public void AddLineInterpreterCategory(LineInterpreterCategories.LineInterpreterCategoryBase lineInterpreterCategory)
        {
            if (lineInterpreterCategory == null)
            {
                throw new ArgumentNullException("lineInterpreterCategory");
            }

            if (this._lineInterpretersCategories.Contains(lineInterpreterCategory))
            {
                return;
            }

            this._lineInterpretersCategories.Add(lineInterpreterCategory);
            // This subscription routes each category's results into OnLineInterpreted and from
            // there to the state handlers.
            lineInterpreterCategory.LineInterpreted += new LineInterpreterCategories.LineInterpreterCategoryBase.LineInterpreterEventHandle(OnLineInterpreted);
        }

        /// <summary>
        /// A chunk may hold part of a line or several lines. With an empty buffer, the text AB CR
        /// LF CD CR LF E interprets "AB" and "CD" and keeps "E" until a later call completes it. A
        /// lone CR or LF does not end a line.
        /// </summary>
        public void Interpret(string text)
        {
            // Lines from concurrent calls are therefore handled one at a time, in buffer order.
            lock (this._characterBufferLock)
            {
                this._characterBuffer += text;

                while (true)
                {
                    int index = this._characterBuffer.IndexOf(DiverGateComInterpreterSession.LINE_FEED);

                    if (index == -1)
                    {
                        return;
                    }

                    // Remove(index) keeps the text before the terminator. The next line drops that
                    // text plus the two terminator characters.
                    string line = this._characterBuffer.Remove(index);
                    this._characterBuffer = this._characterBuffer.Remove(0, index + 2);

                    // Trimming strips leading and trailing whitespace, so a line of only spaces
                    // becomes empty.
                    this.InterpretLine(line.Trim());
                }
            }
        }

        private void InterpretLine(string line)
        {
            // Recorded before the empty check, so Lines also holds blank lines.
            this._lines.Add(line);

            if (String.IsNullOrEmpty(line))
            {
                return; //guard clause
            }

            foreach (LineInterpreterCategories.LineInterpreterCategoryBase lineInterpreterCategory in this._lineInterpretersCategories)
            {
                // True means the category claimed the line, and later categories never see it.
                if (lineInterpreterCategory.Interpret(line, this))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Arguments of any other type are ignored.
        /// </summary>
        private void OnLineInterpreted(Object sender, EventArguments.LineInterpretEventArgs args)
        {
            if (args is EventArguments.DxtEventArgs)
            {
                this.ProcessDxtEvent(args as EventArguments.DxtEventArgs);
            }
            else if (args is EventArguments.FTPEventArgs)
            {
                this.ProcessFtpEvent(args as EventArguments.FTPEventArgs);
            }
            else if (args is EventArguments.GPRSEventArgs)
            {
                this.ProcessGPRSEvent(args as EventArguments.GPRSEventArgs);
            }
        }

        /// <summary>
        /// Done is the last State value, so this never throws, and a second call raises nothing.
        /// </summary>
        public void Finish()
        {
            this.CurrentState = State.Done;
        }

        /// <summary>
        /// Dxt events act only in the first three states. Once uploading has started, or the
        /// session is done, they are ignored.
        /// </summary>
        private void ProcessDxtEvent(EventArguments.DxtEventArgs args)
        {
            switch (this.CurrentState)
            {
                case State.Initial:
                    // In Initial, only a StartedScanning event starts the scan. Every other Dxt event is
                    // dropped until then.
                    if (args.Type == EventArguments.DxtEventArgs.EventType.StartedScanning)
                    {
                        this.CurrentState = State.ScanningForDxts;
                    }
                    break;
                case State.ScanningForDxts:
                    {
                        // A FoundDxt with an empty message, or with a name already listed, is
                        // ignored, so each DXT name is stored once.
                        if (args.Type == EventArguments.DxtEventArgs.EventType.FoundDxt)
                        {
                            if (String.IsNullOrEmpty(args.Message))
                            {
                                return;
                            }

                            if (this.FoundDxts.Contains(args.Message))
                            {
                                return;
                            }

                            this.FoundDxts.Add(args.Message);
                            // Needed because Add changes the list in place and never reaches the
                            // FoundDxts setter.
                            this.OnPropertyChanged("FoundDxts");
                        }
                        else if (args.Type == EventArguments.DxtEventArgs.EventType.TurnOffRadio)
                        {
                            // Turning the radio off after a scan that found nothing skips data
                            // collection. If any DXT was found, the event is ignored and the
                            // session stays in ScanningForDxts.
                            if (this._foundDxts.Count > 0)
                            {
                                return;
                            }

                            this.CurrentState = State.UploadingDataAndConnectToBackend;
                        }
                        else if (args.Type == EventArguments.DxtEventArgs.EventType.GetDxtData)
                        {
                            this.CurrentState = State.CollectingData;
                            // Jumping into the CollectingData case makes this first GetDxtData
                            // count as a retrieval as well.
                            goto case State.CollectingData;
                        }

                        break;
                    }
                case State.CollectingData:
                    {
                        if (args.Type == EventArguments.DxtEventArgs.EventType.GetDxtData)
                        {
                            this.NumberOfDataRetrievals++;
                        }
                        else if (args.Type == EventArguments.DxtEventArgs.EventType.DataReceived)
                        {
                            int numberOfBytes;

                            if (String.IsNullOrEmpty(args.Message))
                            {
                                return;
                            }

                            // A message that is not a whole number is ignored. It counts as
                            // neither bytes nor a success.
                            if (!Int32.TryParse(args.Message, out numberOfBytes))
                            {
                                return;
                            }

                            this.TotalBytesRetrievedFromDxts += numberOfBytes;
                            this.NumberOfSuccessfullDataRetrievals++;

                            // Collection ends once as many retrievals have started as DXTs were
                            // found; started retrievals are compared, not successful ones. For
                            // example, with two DXTs found: GetDxtData, then DataReceived "512",
                            // gives 512 bytes, and 2 <= 1 is false. A second GetDxtData, then
                            // DataReceived "300", gives 812, and 2 <= 2 moves to
                            // UploadingDataAndConnectToBackend.
                            if (this.FoundDxts.Count <= this.NumberOfDataRetrievals)
                            {
                                this.CurrentState = State.UploadingDataAndConnectToBackend;
                            }
                        }

                        break;
                    }
                default:
                    break;
            }
        }

        private void ProcessFtpEvent(EventArguments.FTPEventArgs args)
        {
            switch (this.CurrentState)
            {
                case State.CollectingData:
                    // In CollectingData, only StartFtpUpload is acted on. Any other FTP event in that
                    // state is dropped, and FTP events before collection are ignored.
                    if (args.Type != EventArguments.FTPEventArgs.EventType.StartFtpUpload)
                        break;
                    this.CurrentState = State.UploadingDataAndConnectToBackend;
                    // Falling through lets the StartFtpUpload event itself be handled by the upload
                    // branch.
                    goto case State.UploadingDataAndConnectToBackend;

                case State.UploadingDataAndConnectToBackend:
                    // Only file events change counters here. StartFtpUpload, address and error
                    // events leave everything unchanged.
                    switch (args.Type)
                    {
                        case EventArguments.FTPEventArgs.EventType.UploadFile:
                            // The extension is lowercased, so "A1.DXT" and "a1.dxt" both count as
                            // .dxt. Other extensions are counted nowhere.
                            switch (Path.GetExtension(args.Message).ToLower())
                            {
                                case ".dxt":
                                    this.NumberOfDxtFilesUploads++;
                                    break;

                                case ".log":
                                    this.NumberOfLogFilesUploads++;
                                    break;

                                default:
                                    break;
                            }
                            break;

                        // Mirrors UploadFile, counting completed uploads per extension.
                        case EventArguments.FTPEventArgs.EventType.UploadFileComplete:
                            switch (Path.GetExtension(args.Message).ToLower())
                            {
                                case ".dxt":
                                    this.NumberOfSuccessfullDxtFileUploads++;
                                    break;

                                case ".log":
                                    this.NumberOfSuccessfullLogFileUploads++;
                                    break;

                                default:
                                    break;
                            }
                            break;

                        case EventArguments.FTPEventArgs.EventType.InvalidAddress:
                        case EventArguments.FTPEventArgs.EventType.ServerAddressDetermined:
                        case EventArguments.FTPEventArgs.EventType.ErrorUploadingFile:
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        private void ProcessGPRSEvent(EventArguments.GPRSEventArgs args)
        {
            // GPRS events are handled whatever the current stage, unlike Dxt and FTP events.
            switch (args.Type)
            {
                case EventArguments.GPRSEventArgs.EventType.InsertSim:
                    this.SimState = SimState.Insert;
                    break;

                case EventArguments.GPRSEventArgs.EventType.WrongSimPin:
                    this.SimState = SimState.WrongPin;
                    break;

                case EventArguments.GPRSEventArgs.EventType.SimReady:
                    this.SimState = SimState.Ready;
                    break;

                case EventArguments.GPRSEventArgs.EventType.TurnGsmOff:
                    // Done is the highest State, so this setter call never throws.
                    this.CurrentState = DiverGateComInterpreterSession.State.Done;

                    // Only an attempt still in progress is marked failed. A connection already
                    // made keeps SuccessfullConnected.
                    if (this.ConnectionToBackendState == ConnectionToBackendState.TryingToConnect)
                        this.ConnectionToBackendState = ConnectionToBackendState.FailedToConnect;
                    break;

                case EventArguments.GPRSEventArgs.EventType.SimRegistered:
                    this.SimState = SimState.Registered;
                    break;

                case EventArguments.GPRSEventArgs.EventType.ProviderAnnounced:
                    this.SimProvider = args.Message;
                    break;

                case EventArguments.GPRSEventArgs.EventType.SignalStrengthAnnounced:
                    int signalStrength;

                    // For example "17" sets 17, while "" or "n/a" sets the value to null.
                    if (int.TryParse(args.Message, out signalStrength))
                        this.GprsSignalStrength = signalStrength;
                    else
                        this.GprsSignalStrength = null;

                    break;
                case EventArguments.GPRSEventArgs.EventType.CreateControlInterface:
                    // This branch acts up to and during uploading, which data collection may
                    // already have reached. Done leaves both the state and the connection status
                    // unchanged, so the forward-only setter is never asked to go back.
                    if (this.CurrentState <= State.UploadingDataAndConnectToBackend)
                    {
                        CurrentState = State.UploadingDataAndConnectToBackend;

                        this.ConnectionToBackendState = ConnectionToBackendState.TryingToConnect;
                    }
                    break;

                case EventArguments.GPRSEventArgs.EventType.ConnectedToBackend:
                    // Set in any stage, even if no CreateControlInterface event was seen.
                    this.ConnectionToBackendState = ConnectionToBackendState.SuccessfullConnected;
                    break;
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Skips raising the event when nothing is subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
