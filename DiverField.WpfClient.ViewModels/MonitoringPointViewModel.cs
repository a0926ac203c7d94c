/*
 * Drives the monitoring point screen, which either reads a connected Diver logger and downloads
 * its data or, in read-only mode, shows what is already stored for the current location. LoadData
 * picks the path. The logger path reads the logger settings, matches or creates a location, reads
 * live pressures, downloads the series and thins it for the graph; the read-only path loads the
 * stored location and graph from the database. The field readings feed computed checks, and the
 * setters raise change notices by hand for every dependent property; those checks decide the
 * processing error and whether reprogramming is offered. SaveData hands everything to the location
 * saver and then, depending on the location's diver action, returns to the main screen, restarts
 * the diver or opens the programming screen. The logger object, the current location view model
 * and the cancellation source are shared state that LoadData sets up before the save, cancel and
 * program actions use them.
 */
using Caliburn.Micro;
using DiverField.Core.Domain;
using DiverField.Core.Services;
using DiverField.WpfClient.Enums;
using DiverField.WpfClient.Properties;
using DiverField.WpfClient.Services;
using NLog;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using UnitConverter = DiverField.Core.Extensions.UnitConverterExtensions;
using Action = System.Action;
using Parameter = DiverField.Core.Domain.Parameter;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace DiverField.WpfClient.ViewModels
{
    /// <summary>
    /// A Caliburn.Micro screen. Each Set call raises PropertyChanged only for its own property, so
    /// every setter below also raises notices by hand for the computed properties that read it. A
    /// new computed property must be added to those lists, or the view keeps showing its old value.
    /// </summary>
    public class MonitoringPointViewModel : Screen
    {
        #region Fields

        private readonly ApplicationContext _applicationContext;
        private readonly IClockUpdater _clockUpdater;
        private readonly IDiverProgrammer _diverProgrammer;
        private readonly IDataDownloader _dataDownloader;
        private readonly IDbService _dbService;
        private readonly ILocationSaver _locationSaver;
        private readonly MonSerializationService _monSerializationService;
        private readonly ProjectTimeProvider _projectTimeProvider;
        private readonly IShell _shell;
        private readonly IWindowManager _windowManager;
        private bool _actionDiverCompleted;
        private string _actualBarometricPressureUnit;
        private string _actualPressureUnit;
        private double? _barometricPressure;
        private DateTime? _barometricPressureTime;
        private double? _cableLength;
        private DateTime _cableLengthTime;
        /// <summary>
        /// Created anew by DownloadData for each download, and cancelled by CancelDownload, GoBack
        /// and the download error dialog. It stays null until the first download starts.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private int? _capacity;
        private DataGraphViewModel _dataGraphViewModel;
        private DataSeries _dataSeries;
        private string _diverName;
        private double? _diverPressure;
        private DateTime? _diverPressureTime;
        private DateTime? _diverTime;
        private int _downloadPercent;
        private string _fieldNotes;
        /// <summary>
        /// Snapshot of the notes as loaded, set in LoadDataFromLocation. FieldNotesChanged compares
        /// against it so that GoBack can ask whether to save edited notes.
        /// </summary>
        private string _originalFieldNotes;
        private bool _isDataLoaded;
        private bool _isDownloading;
        private bool _isDownloadStarted;
        private bool _isLocationDataChanged;
        private bool _isProgramDiverInitiated;
        private bool _isReadOnly;
        private string _lengthUnit;
        private LocationViewModel _locationViewModel;
        /// <summary>
        /// Connection object for the attached reading unit, recreated by InitializeLogger on every
        /// LoadData. Settings reads, live readings, the download, clock sync and Diver-HUB
        /// programming all go through it, and SaveData reads its serial number and type from it.
        /// </summary>
        private DiverOffice.BL.Logger _logger;
        private double? _manualMeasurementAllowedDifference;
        private DateTime? _manualMeasurementTime;
        private double? _manualMeasurementValue;
        private decimal? _maxProjectTimeAndDiverTimeDifference;
        private string _pressureUnit;
        private string _processingError;
        private DateTime _projectTime;
        private string _samplesTaken;
        private string _serialNumber;
        private bool _compareDiverToBarometricPressure;
        /// <summary>
        /// Loaded value of the compare flag, kept so that CompareDiverToBarometricPressureChanged
        /// can detect a user toggle.
        /// </summary>
        private bool _originalCompareDiverToBarometricPressure;
        #endregion Fields

        #region Constructors

        public MonitoringPointViewModel(ApplicationContext applicationContext, IClockUpdater clockUpdater, IDiverProgrammer diverProgrammer, IShell shell, IDbService dbService, IDataDownloader dataDownloader, ProjectTimeProvider projectTimeProvider, ILocationSaver locationSaver, MonSerializationService monSerializationService, IWindowManager windowManager)
        {
            _applicationContext = applicationContext;
            _clockUpdater = clockUpdater;
            _diverProgrammer = diverProgrammer;
            _shell = shell;
            _dbService = dbService;
            _dataDownloader = dataDownloader;
            _projectTimeProvider = projectTimeProvider;
            _locationSaver = locationSaver;
            _monSerializationService = monSerializationService;
            _windowManager = windowManager;
            // All three timestamps start at the current time for the project's time type, so the
            // time difference is defined before any reading arrives.
            var timeStamp = DiverOffice.BL.ProjectController.GetProjectTime((DiverOffice.BL.ProjectTimeType)applicationContext.CurrentProject.ProjectTimeType);
            _cableLengthTime = timeStamp;
            _diverTime = timeStamp;
            _projectTime = timeStamp;
        }

        #endregion Constructors

        #region Properties

        public string ActualBarometricPressureUnit
        {
            get { return _actualBarometricPressureUnit; }
            set { Set(ref _actualBarometricPressureUnit, value); }
        }

        public string ActualPressureUnit
        {
            get { return _actualPressureUnit; }
            set
            {
                Set(ref _actualPressureUnit, value);
                // DiverPressure is re-notified so that anything bound to it re-reads it when only
                // the unit behind the value changes.
                NotifyOfPropertyChange(() => DiverPressure);
            }
        }

        public bool ActionDiverCompleted
        {
            get { return _actionDiverCompleted; }
            set
            {
                Set(ref _actionDiverCompleted, value);
                // Once the diver action is completed, SaveDataButtonContent always returns the
                // save-and-exit text, so it must be re-read whenever this flag changes.
                NotifyOfPropertyChange(() => SaveDataButtonContent);
            }
        }

        public double? BarometricPressure
        {
            get { return _barometricPressure; }
            set
            {
                Set(ref _barometricPressure, value);
                NotifyOfPropertyChange(() => ManualMeasurementDifference);
                NotifyOfPropertyChange(() => IsManualMeasurementWithinAllowed);
                NotifyOfPropertyChange(() => IsProgramDiver);
                // Each new barometric value is stamped with the current project time. The provider
                // is called with a null-conditional, so the stamp can become null.
                // LoadDataFromLocation and LoadDataFromLogger assign the time after this setter
                // runs to put back the stamp they want.
                BarometricPressureTime = _projectTimeProvider?.GetCurrentProjectTime();
            }
        }

        public DateTime? BarometricPressureTime
        {
            get { return _barometricPressureTime; }
            set { Set(ref _barometricPressureTime, value); }
        }

        /// <summary>
        /// Caliburn.Micro binds this by name as the guard for SaveData. Saving is allowed only
        /// after loading has finished, while no download runs, and while the notes fit the length
        /// limit.
        /// </summary>
        public bool CanSaveData => IsDataLoaded && !IsDownloading && FieldNotesValid;

        public int? Capacity
        {
            get { return _capacity; }
            set { Set(ref _capacity, value); }
        }

        public double? CableLength
        {
            get { return _cableLength; }
            set
            {
                Set(ref _cableLength, value);
                NotifyOfPropertyChange(() => ManualMeasurementDifference);
                NotifyOfPropertyChange(() => IsManualMeasurementWithinAllowed);
                NotifyOfPropertyChange(() => IsProgramDiver);
                // Unlike the barometric stamp, this falls back to the local clock when the
                // provider returns no project time, so CableLengthTime never becomes empty.
                CableLengthTime = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.Now;
            }
        }

        public DateTime CableLengthTime
        {
            get { return _cableLengthTime; }
            set { Set(ref _cableLengthTime, value); }
        }

        /// <summary>
        /// Guard for GoBack: leaving is allowed once a download has begun, because GoBack can
        /// cancel it, or in read-only mode where there is nothing to download.
        /// </summary>
        public bool CanGoBack => IsDownloadStarted || IsReadOnly;

        public bool CompareDiverToBarometricPressure
        {
            get { return _compareDiverToBarometricPressure; }
            set
            {
                // Switching modes changes both the difference formula in
                // ManualMeasurementDifference and the unit and label texts, so all of them and the
                // checks built on them are re-notified.
                Set(ref _compareDiverToBarometricPressure, value);
                NotifyOfPropertyChange(() => DifferenceUnit);
                NotifyOfPropertyChange(() => ManualMeasurementDifferenceTextLimit);
                NotifyOfPropertyChange(() => DifferenceText);
                NotifyOfPropertyChange(() => ManualMeasurementDifference);
                NotifyOfPropertyChange(() => IsManualMeasurementWithinAllowed);
                NotifyOfPropertyChange(() => IsProgramDiver);
            }
        }

        public bool OriginalCompareDiverToBarometricPressure
        {
            get { return _originalCompareDiverToBarometricPressure; }
            set
            {
                Set(ref _originalCompareDiverToBarometricPressure, value);
            }
        }

        /// <summary>
        /// True when the user toggled the compare mode since loading; GoBack treats this like
        /// unsaved data and offers to save.
        /// </summary>
        public bool CompareDiverToBarometricPressureChanged => _compareDiverToBarometricPressure != _originalCompareDiverToBarometricPressure;

        public DataGraphViewModel DataGraphViewModel
        {
            get { return _dataGraphViewModel; }
            set { Set(ref _dataGraphViewModel, value); }
        }

        public DataSeries DataSeries
        {
            get { return _dataSeries; }
            set { Set(ref _dataSeries, value); }
        }

        public string DatFileName { get; set; }

        public string DiverName
        {
            get { return _diverName; }
            set { Set(ref _diverName, value); }
        }

        /// <summary>
        /// Used by both difference formulas. A change can flip IsManualMeasurementWithinAllowed and
        /// therefore IsProgramDiver.
        /// </summary>
        public double? DiverPressure
        {
            get { return _diverPressure; }
            set
            {
                Set(ref _diverPressure, value);
                NotifyOfPropertyChange(() => ManualMeasurementDifference);
                NotifyOfPropertyChange(() => IsManualMeasurementWithinAllowed);
                NotifyOfPropertyChange(() => IsProgramDiver);
            }
        }

        public DateTime? DiverPressureTime
        {
            get { return _diverPressureTime; }
            set
            {
                Set(ref _diverPressureTime, value);
                // Setting the reading time resets ProjectTime to now and copies the reading time
                // into DiverTime. The time check then compares the logger's reading time against
                // the moment it was read. A null reading time becomes the local clock.
                ProjectTime = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.Now;
                DiverTime = _diverPressureTime ?? DateTime.Now;
            }
        }

        public DateTime? DiverTime
        {
            get { return _diverTime; }
            set
            {
                // TimeDifference and both time checks derive from DiverTime and ProjectTime, so
                // they are refreshed here and in the ProjectTime setter.
                Set(ref _diverTime, value);
                NotifyOfPropertyChange(() => TimeDifference);
                NotifyOfPropertyChange(() => IsDiverTimeAvailable);
                NotifyOfPropertyChange(() => IsTimeDifferenceWithinAllowed);
            }
        }

        /// <summary>
        /// In compare mode the difference is a pressure expressed as a water column. For example, a
        /// PressureUnit of "m" yields "mH2O"; otherwise the project's length unit is used.
        /// </summary>
        public string DifferenceUnit => CompareDiverToBarometricPressure ? PressureUnit + "H2O" : LengthUnit;

        public string DifferenceText => CompareDiverToBarometricPressure ? Resources.DifferenceIfBaroCheck : Resources.Difference;

        public string ManualMeasurementDifferenceTextLimit
        {
            get
            {
                // With a limit of 0.05 and length unit "m", the text is the DifferenceLimit
                // resource followed by "0.05 m)". Without a limit, the no-limit resource is used.
                // Both texts end with the closing parenthesis added here.
                if (ManualMeasurementAllowedDifference.HasValue)
                {
                    return CompareDiverToBarometricPressure
                        ? $"{Resources.DifferenceLimit} {ManualMeasurementAllowedDifference.Value} {PressureUnit}H2O)"
                        : $"{Resources.DifferenceLimit} {ManualMeasurementAllowedDifference.Value} {LengthUnit})";
                }
                else
                {
                    return Resources.DifferenceLimit + " " + Resources.NoLimitSet + ")";
                }
            }
        }

        public string TimeDifferenceTextLimit
        {
            get
            {
                // The limit is shown in whole or decimal minutes as stored.
                // IsTimeDifferenceWithinAllowed truncates it to whole minutes before comparing.
                if (MaxProjectTimeAndDiverTimeDifference.HasValue)
                {
                    return $"{Resources.DifferenceLimit} {MaxProjectTimeAndDiverTimeDifference.Value} min)";
                }
                else
                {
                    return Resources.DifferenceLimit + " " + Resources.NoLimitSet + ")";
                }
            }
        }

        public int DownloadPercent
        {
            get { return _downloadPercent; }
            set { Set(ref _downloadPercent, value); }
        }

        public string FieldNotes
        {
            get { return _fieldNotes; }
            set
            {
                // Editing the notes can cross the 4000-character limit, which changes
                // FieldNotesValid and therefore the CanSaveData guard, so both are re-notified
                // with the counter.
                Set(ref _fieldNotes, value);
                NotifyOfPropertyChange(() => FieldNotesValid);
                NotifyOfPropertyChange(() => CanSaveData);
                NotifyOfPropertyChange(() => FieldNotesCharactersCount);
            }
        }

        public string OriginalFieldNotes
        {
            get { return _originalFieldNotes; }
            set { Set(ref _originalFieldNotes, value); }
        }

        public int FieldNotesCharactersCount => FieldNotes?.Length ?? 0;

        /// <summary>
        /// A null note counts as empty. For example, 4000 characters pass and 4001 block saving.
        /// </summary>
        public bool FieldNotesValid => (_fieldNotes ?? string.Empty).Length <= 4000;

        public bool FieldNotesChanged => _fieldNotes != _originalFieldNotes;

        /// <summary>
        /// False when there is no action text or the location's action is None. This reads
        /// _locationViewModel without a null check, so it is only meaningful after LoadData has set
        /// the location.
        /// </summary>
        public bool HasActions => !(string.IsNullOrWhiteSpace(DiverAction) || _locationViewModel.ActionDiver == ActionsEnum.None);

        public bool HasManualInstructions => !string.IsNullOrWhiteSpace(Instructions);

        public string Instructions => _locationViewModel?.Location?.Instructions;

        public string FieldActionDiverStatus => _locationViewModel?.Location?.FieldActionDiverStatus;

        /// <summary>
        /// Splits on each newline character separately, so for Windows text "Check cap\r\nThen..."
        /// the first element is "Check cap". Empty or null instructions give an empty or null
        /// header.
        /// </summary>
        public string InstructionsHeader => Instructions?.Split(Environment.NewLine.ToCharArray()).FirstOrDefault();

        public string DiverAction
        {
            get
            {
                // With no stored field status, or once the action is completed, the text comes
                // from the action itself: the completed resource key such as "DiverRestarted", or
                // the location's own action text. Otherwise the stored status string, such as
                // "DiverNotReplaced", is used as a resource key.
                if (string.IsNullOrWhiteSpace(_locationViewModel?.FieldActionDiverStatus) || ActionDiverCompleted)
                {
                    return ActionDiverCompleted
                        ? Resources.ResourceManager.GetString(ReturnCompletedAction(_locationViewModel?.ActionDiver), Resources.Culture)
                        : _locationViewModel?.DiverAction;
                }
                else
                {
                    return Resources.ResourceManager.GetString(_locationViewModel?.FieldActionDiverStatus, Resources.Culture);
                }
            }
        }

        /// <summary>
        /// Maps an action to the resource key that records it as not done; None or null gives an
        /// empty string. CancelDownload stores this as the field status, and SaveData sends it when
        /// the action is not completed.
        /// </summary>
        private string ReturnFailedAction(ActionsEnum? actionDiver)
        {
            if (actionDiver.HasValue)
            {
                switch (actionDiver)
                {
                    case ActionsEnum.RestartDiver:
                        return "DiverNotRestarted";

                    case ActionsEnum.ReprogramDiver:
                        return "DiverNotReprogrammed";

                    case ActionsEnum.ReplaceDiver:
                        return "DiverNotReplaced";

                    case ActionsEnum.InstallDiver:
                        return "DiverNotInstalled";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Mirror of ReturnFailedAction that gives the completed key. SyncDiverClock writes
        /// "DiverRestarted" straight to the database after a successful restart.
        /// </summary>
        private string ReturnCompletedAction(ActionsEnum? actionDiver)
        {
            if (actionDiver.HasValue)
            {
                switch (actionDiver)
                {
                    case ActionsEnum.RestartDiver:
                        return "DiverRestarted";

                    case ActionsEnum.ReprogramDiver:
                        return "DiverReprogrammed";

                    case ActionsEnum.ReplaceDiver:
                        return "DiverReplaced";

                    case ActionsEnum.InstallDiver:
                        return "DiverInstalled";
                }
            }
            return string.Empty;
        }

        public bool IsDataLoaded
        {
            get { return _isDataLoaded; }
            set
            {
                // Loading finishing enables saving, the graph tab outside read-only mode, and the
                // reprogram prompt, so all three are re-notified.
                Set(ref _isDataLoaded, value);
                NotifyOfPropertyChange(() => CanSaveData);
                NotifyOfPropertyChange(() => IsGraphTabEnabled);
                NotifyOfPropertyChange(() => IsProgramDiver);
            }
        }

        /// <summary>
        /// Plain property without change notice. The download progress callback returns it to the
        /// downloader on every progress report, and SaveData and SetProcessingError read it to flag
        /// a cancelled download.
        /// </summary>
        public bool IsDownloadCancelled { get; set; }

        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                Set(ref _isDownloading, value);
                NotifyOfPropertyChange(() => CanSaveData);
                NotifyOfPropertyChange(() => IsProgramDiver);
            }
        }

        public bool IsDownloadStarted
        {
            get { return _isDownloadStarted; }
            set
            {
                Set(ref _isDownloadStarted, value);
                NotifyOfPropertyChange(() => CanGoBack);
            }
        }

        /// <summary>
        /// In read-only mode the tab follows the stored location's processed flag, and a missing
        /// location counts as false. Otherwise it opens once LoadData has finished.
        /// </summary>
        public bool IsGraphTabEnabled => IsReadOnly ? _locationViewModel?.IsProcessed ?? false : IsDataLoaded;

        public bool IsDiverTimeAvailable => DiverTime.HasValue;

        /// <summary>
        /// Reprogramming is suggested only for actions None or RestartDiver, after loading and
        /// outside a download. It also needs a set limit that is broken: manual difference outside
        /// its limit, or time difference outside its limit. Checks without a limit never trigger
        /// it.
        /// </summary>
        public bool IsProgramDiver => (_locationViewModel?.ActionDiver == ActionsEnum.None || _locationViewModel?.ActionDiver == ActionsEnum.RestartDiver) && !IsDownloading && IsDataLoaded ? (IsManualMeasurementAllowedDifferenceSet && !IsManualMeasurementWithinAllowed) || (IsTimeDifferenceSet && !IsTimeDifferenceWithinAllowed) : false;

        /// <summary>
        /// A missing difference counts as outside. A missing limit counts as 0, so only an exact
        /// match passes. For example, a difference of -0.03 with limit 0.05 passes, because |-0.03|
        /// ≤ 0.05.
        /// </summary>
        public bool IsManualMeasurementWithinAllowed => ManualMeasurementDifference.HasValue ? Math.Abs(ManualMeasurementDifference.Value) <= (ManualMeasurementAllowedDifference ?? 0) : false;

        public bool IsManualMeasurementAllowedDifferenceSet => ManualMeasurementAllowedDifference.HasValue;

        public bool IsTimeDifferenceSet => MaxProjectTimeAndDiverTimeDifference.HasValue;

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                Set(ref _isReadOnly, value);
                NotifyOfPropertyChange(() => CanGoBack);
            }
        }

        public bool IsLocationDataChanged
        {
            get { return _isLocationDataChanged; }
            set { Set(ref _isLocationDataChanged, value); }
        }

        /// <summary>
        /// The limit is truncated to whole minutes, so 2.9 allows 2 minutes. For example, project
        /// time 10:00 and diver time 10:03 with limit 5 passes; with no limit, any non-zero
        /// difference fails. No diver time always fails.
        /// </summary>
        public bool IsTimeDifferenceWithinAllowed => DiverTime.HasValue ? (ProjectTime - DiverTime.Value).Duration() <= TimeSpan.FromMinutes((int)(MaxProjectTimeAndDiverTimeDifference ?? 0)) : false;

        public string LengthUnit
        {
            get { return _lengthUnit; }
            set
            {
                Set(ref _lengthUnit, value);
                NotifyOfPropertyChange(() => ManualMeasurementDifferenceTextLimit);
                NotifyOfPropertyChange(() => DifferenceUnit);
            }
        }

        public double? ManualMeasurementAllowedDifference
        {
            get { return _manualMeasurementAllowedDifference; }
            set
            {
                // The limit affects the check, its label, the "is set" flag and the reprogram
                // prompt, so all four are re-notified.
                Set(ref _manualMeasurementAllowedDifference, value);
                NotifyOfPropertyChange(() => IsManualMeasurementWithinAllowed);
                NotifyOfPropertyChange(() => ManualMeasurementDifferenceTextLimit);
                NotifyOfPropertyChange(() => IsManualMeasurementAllowedDifferenceSet);
                NotifyOfPropertyChange(() => IsProgramDiver);
            }
        }

        public decimal? MaxProjectTimeAndDiverTimeDifference
        {
            get { return _maxProjectTimeAndDiverTimeDifference; }
            set
            {
                Set(ref _maxProjectTimeAndDiverTimeDifference, value);
                NotifyOfPropertyChange(() => IsTimeDifferenceWithinAllowed);
                NotifyOfPropertyChange(() => TimeDifferenceTextLimit);
                NotifyOfPropertyChange(() => IsTimeDifferenceSet);
                NotifyOfPropertyChange(() => IsProgramDiver);
            }
        }

        /// <summary>
        /// Without compare mode, all four readings are required. For example, manual 2.5, cable 10,
        /// diver pressure 9 and barometric 1 give 2.5 − (10 − (9 − 1)) = 0.5. In compare mode only
        /// diver and barometric pressure are used: 9 − 1 = 8. Results are rounded to three
        /// decimals.
        /// </summary>
        public double? ManualMeasurementDifference
        {
            get
            {
                if (!CompareDiverToBarometricPressure)
                {
                    if (!ManualMeasurementValue.HasValue || !CableLength.HasValue || !DiverPressure.HasValue || !BarometricPressure.HasValue)
                    {
                        return null;
                    }

                    return Math.Round(ManualMeasurementValue.Value - (CableLength.Value - (DiverPressure.Value - BarometricPressure.Value)), 3);
                }
                else
                {
                    if (!DiverPressure.HasValue || !BarometricPressure.HasValue)
                    {
                        return null;
                    }

                    return Math.Round(DiverPressure.Value - BarometricPressure.Value, 3);
                }
            }
        }

        public double? ManualMeasurementValue
        {
            get { return _manualMeasurementValue; }
            set
            {
                Set(ref _manualMeasurementValue, value);
                NotifyOfPropertyChange(() => ManualMeasurementDifference);
                NotifyOfPropertyChange(() => IsManualMeasurementWithinAllowed);
                NotifyOfPropertyChange(() => IsProgramDiver);
                // The measurement is stamped with the current project time, possibly null. The
                // loaders assign their own time after this setter to keep a stored stamp.
                ManualMeasurementTime = _projectTimeProvider?.GetCurrentProjectTime();

                // A value differing from the location's last stored measurement marks the location
                // as changed, so GoBack and ProgramDiver will offer to save. This dereferences the
                // location, so it needs LoadData to have set it first.
                if (!_locationViewModel.Location.LastManualMeasurement.MeasurementValue.Equals(ManualMeasurementValue))
                {
                    IsLocationDataChanged = true;
                }
            }
        }

        public DateTime? ManualMeasurementTime
        {
            get { return _manualMeasurementTime; }
            set { Set(ref _manualMeasurementTime, value); }
        }

        public string PressureUnit
        {
            get { return _pressureUnit; }
            set
            {
                Set(ref _pressureUnit, value);
                NotifyOfPropertyChange(() => DifferenceUnit);
                NotifyOfPropertyChange(() => ManualMeasurementDifferenceTextLimit);
            }
        }

        public string ProcessingError
        {
            get { return _processingError; }
            set { Set(ref _processingError, value); }
        }

        public DateTime ProjectTime
        {
            get { return _projectTime; }
            set
            {
                // ProjectTime is the reference side of the time difference; DiverPressureTime
                // resets it, and LoadDataFromLocation restores the stored one.
                Set(ref _projectTime, value);
                NotifyOfPropertyChange(() => TimeDifference);
                NotifyOfPropertyChange(() => IsTimeDifferenceWithinAllowed);
            }
        }

        /// <summary>
        /// Bytes returned by the download and passed unchanged to the location saver together with
        /// DatFileName.
        /// </summary>
        public byte[] RawDiverData { get; set; }

        public string SamplesTaken
        {
            get { return _samplesTaken; }
            set { Set(ref _samplesTaken, value); }
        }

        public string SaveDataButtonContent
        {
            get
            {
                // For example, RestartDiver outside read-only shows the save-and-restart text, but
                // the same action in read-only mode shows save-and-exit. ReplaceDiver and
                // InstallDiver keep their own texts in both modes, and a completed action always
                // shows save-and-exit.
                if (ActionDiverCompleted)
                {
                    return Resources.SaveAndExit;
                }
                switch (_locationViewModel?.ActionDiver)
                {
                    case ActionsEnum.None:
                        return Resources.SaveAndExit;

                    case ActionsEnum.RestartDiver:
                        {
                            if (!IsReadOnly)
                            {
                                return Resources.SaveAndRestart;
                            }
                            return Resources.SaveAndExit;

                        }
                    case ActionsEnum.ReprogramDiver:
                        {
                            if (!IsReadOnly)
                            {
                                return Resources.SaveAndReprogram;
                            }
                            return Resources.SaveAndExit;
                        }
                    case ActionsEnum.ReplaceDiver:
                        return Resources.SaveAndReplace;

                    case ActionsEnum.InstallDiver:
                        return Resources.SaveAndInstall;

                    default:
                        return Resources.SaveAndExit;
                }
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { Set(ref _serialNumber, value); }
        }

        /// <summary>
        /// Diver time minus project time, so a diver clock ahead of the project gives a positive
        /// span. Without a diver time the span is zero.
        /// </summary>
        private TimeSpan DaysTimeDifference => DiverTime.HasValue ? DiverTime.Value - ProjectTime : new TimeSpan();

        public string TimeDifference
        {
            get
            {
                if (DiverTime.HasValue)
                {
                    // The custom "hh:mm:ss" format drops the sign, so a minus is added by hand
                    // when there are no whole days. For example, −90 seconds gives "-00:01:30",
                    // and 1 day 2 hours gives "1 02:00:00", where the day count carries its own
                    // sign.
                    return Math.Abs(DaysTimeDifference.Days) > 0 ?
                        $"{DaysTimeDifference.Days.ToString()} {DaysTimeDifference.ToString(@"hh\:mm\:ss")}"
                        : $"{(Math.Sign(DaysTimeDifference.TotalSeconds) == -1 ? "-" : "")}{DaysTimeDifference.ToString(@"hh\:mm\:ss")}";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool IsProgramDiverInitiated
        {
            get { return _isProgramDiverInitiated; }
            set { Set(ref _isProgramDiverInitiated, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns to the main screen directly, without the unsaved-data prompt that GoBack shows.
        /// </summary>
        public void Close()
        {
            Log.Info("Closing Monitoring Point View");
            _shell.ActivateScreen<MainViewModel>();
        }

        /// <summary>
        /// Asks for confirmation first; only the Yes action changes state, and No just closes the
        /// message.
        /// </summary>
        public void CancelDownload()
        {
            Log.Info("Canceling download data from the Diver");
            var confirmation = new Message()
            {
                ShowCancel = true,
                CancelText = Resources.No,
                OkText = Resources.Yes,
                Title = Resources.CancelMessage_Title,
                Text = Resources.CancelMessage_Text,
                Style = MessageStyle.Normal,
                OkAction = new Action(() =>
                {
                    // The action is recorded as not done before cancelling. Setting IsDataLoaded
                    // lets CanSaveData allow saving whatever was read before the cancel.
                    _locationViewModel.Location.FieldActionDiverStatus = ReturnFailedAction(_locationViewModel?.ActionDiver);
                    IsDownloadCancelled = true;
                    IsDataLoaded = true;
                    _cancellationTokenSource.Cancel();
                    SetCursorLeavingCancelDownload();
                    _shell.HideMessage();
                })
            };

            _shell.ShowMessage(confirmation);
        }

        public void GoBack()
        {
            Log.Info("Going back from Monitoring Point View to Main View");
            // A running download is cancelled before leaving, so the background transfer does not
            // keep the logger busy. The cancelled flag guards against cancelling twice.
            if (IsDownloading && !IsDownloadCancelled)
            {
                IsDownloadCancelled = true;
                _cancellationTokenSource?.Cancel();
                SetCursorLeavingCancelDownload();
            }
            else
            {
                ResetMouseOverrideCursor();
            }
            // Any of the three kinds of edit triggers the save prompt. Yes saves without
            // programming the diver and then returns; No returns without saving.
            if (IsLocationDataChanged || FieldNotesChanged || CompareDiverToBarometricPressureChanged)
            {
                _shell.ShowMessage(new Message
                {
                    Style = MessageStyle.Normal,
                    Title = Resources.SaveDataBeforeLeavingMonitoringPoint_Title,
                    Text = Resources.SaveDataBeforeLeavingMonitoringPoint_Text,
                    ShowCancel = true,
                    CancelText = Resources.No,
                    OkText = Resources.Yes,
                    OkAction = new Action(async () =>
                    {
                        _shell.HideMessage();
                        // The wait indicator covers the view until the save finishes. Only then is
                        // the main screen activated.
                        using (_shell.Wait(GetView() as Control))
                        {
                            await SaveData(false);
                        }
                        _shell.ActivateScreen<MainViewModel>();
                    }),
                    CancelAction = new Action(() =>
                    {
                        _shell.ActivateScreen<MainViewModel>();
                        _shell.HideMessage();
                    })
                });
            }
            else
            {
                _shell.ActivateScreen<MainViewModel>();
            }
        }

        public async Task LoadData()
        {
            Log.Info("Loading data for a location");
            using (_shell.Wait(GetView() as Control, false))
            {
                // The logger object must exist before either branch runs, because both the save
                // and the logger path read it.
                await InitializeLogger();

                DataSeriesGraph graph;

                if (IsReadOnly)
                {
                    _locationViewModel = _applicationContext.CurrentLocation;
                    // The location is reloaded from the database in full and rewrapped, so the
                    // screen shows stored details rather than the list entry held in the
                    // application context.
                    var location = await _dbService.GetLocationDetails(_locationViewModel.Id);
                    _locationViewModel = LocationViewModel.FromLocation(location, _applicationContext, _projectTimeProvider);
                    DiverName = _locationViewModel.Name;
                    ActualPressureUnit = _locationViewModel.ParameterPressureUnit;
                    ActualBarometricPressureUnit = _locationViewModel.BarometricPressureUnit;
                    LengthUnit = _applicationContext.Settings.LengthUnitExportName;
                    PressureUnit = _applicationContext.Settings.PressureUnitExportName;
                    Capacity = _locationViewModel?.Location?.LocationLoggerSettings?.Capacity;
                    ManualMeasurementAllowedDifference = _locationViewModel.DiverManualMeasurementDifference;
                    MaxProjectTimeAndDiverTimeDifference = _locationViewModel?.Location?.MaxProjectTimeAndDiverTimeDifference;
                    SerialNumber = _locationViewModel?.Location?.Logger?.SerialNumber;
                    ActionDiverCompleted = _locationViewModel?.ActionDiverCompleted ?? false;
                    CompareDiverToBarometricPressure = (_locationViewModel?.CompareDiverToBarometricPressure ?? false);
                    await LoadDataFromLocation(_locationViewModel);
                    graph = await _dbService.GetDataSeriesGraphByLocationId(_locationViewModel.Id, _applicationContext.Settings);

                    DataGraphViewModel = new DataGraphViewModel(graph, _applicationContext);

                    if (graph != null)
                    {
                        var series = _locationViewModel?.Location?.LastDataSeries;
                        if (series != null)
                        {
                            // Samples are derived from the stored series length spread over the
                            // graph's parameters. For example, 3000 values for 3 parameters with
                            // capacity 5000 gives "1000 / 5000".
                            SamplesTaken = $"{series.DataLength / graph.Parameters.Count} / {Capacity}";
                        }
                    }
                }
                else
                {
                    await LoadDataFromLogger();
                    // No location was resolved when the logger settings could not be read. The
                    // method then stops before IsDataLoaded is set, and the error dialog raised by
                    // ReadSettingsFromLogger handles navigation.
                    if (_locationViewModel == null)
                    {
                        return;
                    }
                    Capacity = _logger.Capacity;
                    // MemoryLeft is text that is trimmed and parsed as base 10. For example,
                    // capacity 72000 with MemoryLeft " 70000 " gives 2000 taken and "2000 /
                    // 72000".
                    SamplesTaken = $"{Capacity - Convert.ToInt32(_logger.MemoryLeft.Trim(), 10)} / {Capacity}";
                    DiverName = _locationViewModel.Name;
                    ManualMeasurementAllowedDifference = _locationViewModel.DiverManualMeasurementDifference;
                    MaxProjectTimeAndDiverTimeDifference = _locationViewModel?.Location?.MaxProjectTimeAndDiverTimeDifference;
                    ActionDiverCompleted = _locationViewModel?.ActionDiverCompleted ?? false;
                    CompareDiverToBarometricPressure = (_locationViewModel?.CompareDiverToBarometricPressure ?? false);

                    // The logger's current configuration is copied onto the location's stored
                    // logger settings, so the later save records what the device reported during
                    // this visit.
                    var locationLoggerSettings = _locationViewModel?.Location?.LocationLoggerSettings;
                    if (locationLoggerSettings != null)
                    {
                        locationLoggerSettings.DateTimeLastUpdate = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.Now;
                        locationLoggerSettings.FirmwareVersion = _logger.FirmwareVersion;
                        locationLoggerSettings.SampleMode = _logger.SampleMethod;
                        locationLoggerSettings.SampleRate = _logger.SampleRate;
                        locationLoggerSettings.AltitudeUnit = _logger.AltitudeUnit;
                        locationLoggerSettings.Altitude = _logger.AltitudeValue;
                        locationLoggerSettings.PressureRangeValue = _logger.PressureRangeValue;
                        locationLoggerSettings.PressureRangeUnit = _logger.PressureRangeUnit;
                        locationLoggerSettings.ConductivityRangeUnit = _logger.ConductivityRangeUnit;
                        locationLoggerSettings.ConductivityRangeValue = _logger.ConductivityRangeValue;
                        locationLoggerSettings.ConductivityType = _logger.ConductivityType;
                        locationLoggerSettings.Capacity = _logger.Capacity;
                        locationLoggerSettings.SamplesTaken = _logger.Capacity - Convert.ToInt32(_logger.MemoryLeft.Trim(), 10);
                        // The logger reports battery used, and the settings store what is left: 30
                        // used gives 70.
                        locationLoggerSettings.BatteryLeft = 100 - _logger.BatteryUsed;
                        locationLoggerSettings.Status = _logger.Status.ToString();
                    }

                    Log.Info("Location: "+ DiverName);
                    // Notices are raised before the download starts, so instructions and action
                    // texts for the resolved location show while the transfer runs.
                    NotifyProperties();

                    var downloadResult = await DownloadData();

                    // With export on download enabled, the series is exported right after a
                    // download that returned a series, before anything is saved.
                    if (_applicationContext.CurrentProject.ExportOnDownload && downloadResult.DataSeries != null)
                    {
                        _monSerializationService.Export(downloadResult.DataSeries, _applicationContext.CurrentLocation.Location, _logger, _applicationContext.CurrentProject, _applicationContext.Settings);
                    }

                    RawDiverData = downloadResult.RawData;
                    DatFileName = downloadResult.DatFileName;
                    DataSeries = downloadResult.DataSeries;
                    // The first sample time is read from the first point of the first parameter,
                    // so it and the graph are set only when the download returned such a point.
                    if (DataSeries?.Parameters?.FirstOrDefault()?.DataPoints?.FirstOrDefault() != null)
                    {
                        DataSeries.TimeFirstSampleLastDownload = downloadResult.DataSeries.Parameters[0].DataPoints[0].ParameterTime.Value;
                        // The graph is thinned to the configured maximum point count before it is
                        // handed to the graph view model.
                        downloadResult.Graph = await ReduceNumberOfDataPoints(downloadResult.Graph);
                        DataGraphViewModel = new DataGraphViewModel(downloadResult.Graph, _applicationContext);
                    }
                    // A completed logger read always counts as a change, so leaving the screen
                    // offers to save the downloaded data.
                    IsLocationDataChanged = true;
                    locationLoggerSettings.DateTimeLastDataDownload = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.Now;
                }

                NotifyProperties();
                
                // Set last, after all readings and notices, because it enables saving and the
                // graph tab.
                IsDataLoaded = true;
            }
        }

        public void ProgramDiver()
        {
            // The flag is raised before the save question, whatever the answer.
            IsProgramDiverInitiated = true;
            if (IsLocationDataChanged)
            {
                _shell.ShowMessage(new Message
                {
                    Style = MessageStyle.Normal,
                    Title = Resources.SaveDataBeforeProgramDiver_Title,
                    Text = Resources.SaveDataBeforeProgramDiver_Text,
                    ShowCancel = true,
                    CancelText = Resources.No,
                    OkText = Resources.Yes,
                    OkAction = new Action(async () =>
                    {
                        // Choosing to save marks the action as completed before SaveData runs.
                        // After the save, the programming screen is activated whatever screen
                        // SaveData itself switched to.
                        _locationViewModel.Location.FieldActionDiverStatus = ReturnCompletedAction(_locationViewModel?.ActionDiver);
                        _shell.HideMessage();
                        using (_shell.Wait(GetView() as Control))
                        {
                            await SaveData(true);
                        }
                        _shell.ActivateScreen<ProgramDiverViewModel>();
                    }),
                    CancelAction = new Action(() =>
                    {
                        _shell.ActivateScreen<ProgramDiverViewModel>();
                        _shell.HideMessage();
                    })
                });
            }
            else
            {
                // Nothing unsaved, so the programming screen opens at once.
                _shell.ActivateScreen<ProgramDiverViewModel>();
            }
        }

        public async Task SaveData()
        {
            // && binds tighter than ||. This means ReplaceDiver always skips programming, while
            // InstallDiver skips it only when not read-only. RestartDiver and ReprogramDiver skip it
            // when read-only. All other actions program the logger.
            var programDiver = (!IsReadOnly && _locationViewModel?.ActionDiver == ActionsEnum.InstallDiver) || _locationViewModel?.ActionDiver == ActionsEnum.ReplaceDiver
                || (IsReadOnly && (_locationViewModel?.ActionDiver == ActionsEnum.RestartDiver || _locationViewModel?.ActionDiver == ActionsEnum.ReprogramDiver)) ? false : true;

            await SaveData(programDiver);
        }

        /// <summary>
        /// The flag decides whether, after a successful save, the diver action is carried out or
        /// the screen simply returns to main.
        /// </summary>
        private async Task SaveData(bool programDiver)
        {
            Log.Info("Saving data on Monitoring Point screen");
            // The barometric reading is kept in the application context. The next
            // LoadDataFromLogger reuses it when its logger has no barometric sensor cable.
            _applicationContext.CurrentBarometricPressure = BarometricPressure;
            _applicationContext.CurrentBarometricPressureTime = BarometricPressureTime;

            // The processing error is only worked out when a check fails or the download was
            // cancelled; otherwise it is cleared.
            ProcessingError = (!IsManualMeasurementWithinAllowed || !IsTimeDifferenceWithinAllowed || IsDownloadCancelled) ? await SetProcessingError() : string.Empty;

            using (_shell.Wait(GetView() as Control))
            {
                try
                {
                    // TimeDifference holds the day count and clock time separated by a space. The
                    // context joins them with a dot instead, so "1 02:00:00" is sent as
                    // "1.02:00:00", while "-00:01:30" is sent unchanged.
                    var locationId = await _locationSaver.Save(new LocationSaveContext(_locationViewModel)
                    {
                        CableLength = CableLength,
                        DataSeries = DataSeries,
                        DiverPressure = DiverPressure,
                        ManualMeasurementValue = ManualMeasurementValue,
                        BarometricPressure = BarometricPressure,
                        LengthUnit = LengthUnit,
                        ManualMeasurementTime = ManualMeasurementTime,
                        ProjectTime = ProjectTime,
                        DiverPressureTime = DiverPressureTime,
                        BarometricPressureTime = BarometricPressureTime,
                        TimeDifference = TimeDifference.Split(' ').Count() > 1 ? $"{TimeDifference.Split(' ')[0]}.{TimeDifference.Split(' ')[1]}" : TimeDifference,
                        SerialNumber = _logger.SerialNumber,
                        TypeId = _logger.TypeID,
                        ProcessingError = ProcessingError,
                        DatFileName = DatFileName,
                        RawDiverData = RawDiverData,
                        PressureUnit = PressureUnit,
                        ActualBarometricPressureUnit = ActualBarometricPressureUnit,
                        ActualPressureUnit = ActualPressureUnit,
                        CompareDiverToBarometricPressure = CompareDiverToBarometricPressure,
                        MaxProjectTimeAndDiverTimeDifference = _locationViewModel.Location.MaxProjectTimeAndDiverTimeDifference,
                        Instructions = _locationViewModel.Location.Instructions ?? string.Empty,
                        Notes = FieldNotes ?? string.Empty,
                        SequenceNumber = _locationViewModel.Location.SequenceNumber,
                        FieldSampleRate = _locationViewModel.Location.FieldSampleRate ?? string.Empty,
                        FieldActionDiver = _locationViewModel.Location.FieldActionDiver ?? string.Empty,
                        ActionDiverCompleted = _locationViewModel.ActionDiverCompleted,
                        FieldActionDiverStatus = _locationViewModel.ActionDiverCompleted ? ReturnCompletedAction(_locationViewModel?.ActionDiver) : ReturnFailedAction(_locationViewModel?.ActionDiver),
                    });

                    // The saver returns the location id, which for a location first created from
                    // the logger is new, so the context is updated to point at the stored row.
                    _applicationContext.CurrentLocation.Id = locationId;

                    ResetMouseOverrideCursor();

                    // A completed action, or a save that should not program the diver, ends here
                    // on the main screen.
                    if (ActionDiverCompleted || !programDiver)
                    {
                        _shell.ActivateScreen<MainViewModel>();
                        return;
                    }

                    // The firmware notice is shown before the action so the user sees it even when
                    // the programming screen opens next.
                    UpdateDiverFirmware();

                    switch (_locationViewModel?.ActionDiver)
                    {
                        case ActionsEnum.None:
                            {
                                _shell.ActivateScreen<MainViewModel>();
                            }

                            break;

                        case ActionsEnum.RestartDiver:
                            {
                                // The Diver-HUB id is written first. Clock sync then runs whatever
                                // that returned, and the main screen opens after both, with any
                                // success or error message still showing.
                                await ProgramDiverHubUid();
                                await SyncDiverClock();
                                _shell.ActivateScreen<MainViewModel>();
                            }

                            break;

                        case ActionsEnum.ReprogramDiver:
                            {
                                // Reprogram, replace and install all continue on the programming
                                // screen, which works with the logger and location left in the
                                // shared context.
                                _shell.ActivateScreen<ProgramDiverViewModel>();
                            }

                            break;

                        case ActionsEnum.ReplaceDiver:
                            {
                                _shell.ActivateScreen<ProgramDiverViewModel>();
                            }

                            break;

                        case ActionsEnum.InstallDiver:
                            {
                                _shell.ActivateScreen<ProgramDiverViewModel>();
                            }
                            break;

                        default:
                            {
                                _shell.ActivateScreen<MainViewModel>();
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any save failure is logged and reported, and the screen stays open, so the
                    // user can retry.
                    Log.Error(ex, Resources.DatabaseSaveLocationErrorText);
                    _shell.ShowMessage(new Message
                    {
                        Title = Resources.DatabaseSaveErrorTitle,
                        Style = MessageStyle.Error,
                        Text = Resources.DatabaseSaveLocationErrorText
                    });
                }
            }
        }

        private void UpdateDiverFirmware()
        {
            // Only logger types 19 and 21 are checked; every other type returns at once.
            if(_logger.TypeID != 19 && _logger.TypeID != 21)
            {
                return;
            }
            short minVersion = 124;

            // "V" and "." are removed before parsing, so "V1.20" becomes 120, which is below 124
            // and shows the notice. Text that does not parse leaves 0, which also shows it.
            short.TryParse(Regex.Replace(_locationViewModel?.Location?.LocationLoggerSettings.FirmwareVersion, @"[V.]", ""), out short diverVersion);

            if(diverVersion < minVersion)
            {
                _shell.ShowMessage(new Message()
                {
                    Style = MessageStyle.Normal,
                    ShowCancel = false,
                    Title = Resources.FirmwareUpdate_Title,
                    Text = Resources.FirmwareUpdate_Text,
                    OkAction = new Action(async () =>
                    {
                        Log.Info("Firmware update for Diver ("+_logger.SerialNumber+") available. Monitoring point: " + _applicationContext.CurrentLocation.Name + ".");
                        _shell.HideMessage();
                    })
                });
            }
        }

        /// <summary>
        /// Bound to the cancel control's mouse-enter, setting a hand cursor on the whole view.
        /// </summary>
        public void SetCursorOverCancelDownload()
        {
            (GetView() as Control).Cursor = Cursors.Hand;
        }

        /// <summary>
        /// On leaving, the cursor goes back to the wait cursor while downloading, or to the default
        /// when no download runs.
        /// </summary>
        public void SetCursorLeavingCancelDownload()
        {
            (GetView() as Control).Cursor = IsDownloading ? Cursors.Wait : null;
        }

        public void ShowHelp()
        {
            _shell.ShowHelp();
        }

        public void ShowAbout()
        {
            // Opens the about window as a modal dialog.
            _windowManager.ShowDialog(new AboutViewModel());
        }

        /// <summary>
        /// Re-reads live pressure and barometric values from the logger on demand, under the wait
        /// indicator.
        /// </summary>
        public async Task UpdateDiverPressure()
        {
            Log.Info("Updating actual Diver pressure");
            using (_shell.Wait(GetView() as Control))
            {
                await ReadActualDataFromLogger();
            }
        }

        private async Task<DownloadResult> DownloadData()
        {
            // IsDownloadStarted enables GoBack. IsDownloading blocks saving until the method
            // finishes.
            IsDownloadStarted = true;
            IsDownloading = true;
            IsDownloadCancelled = false;

            var downloadContext = new DownloadContext
            {
                DataSeries = new DataSeries
                {
                    FieldWorkIsDone = false,
                    LocationId = _locationViewModel.Id,
                    LoggerId = _logger.LoggerID,
                },
                ProgressNotify = (progress) =>
                {
                    // Progress arrives off the UI thread, so the bound percentage is set on the UI
                    // thread. The returned flag lets the downloader stop after a user cancel.
                    Execute.OnUIThread(() => { DownloadPercent = progress; });
                    return IsDownloadCancelled;
                },
                Settings = _applicationContext.Settings,
                CurrentProjectFolder = _applicationContext.CurrentProject.ProjectFolder
            };
            DownloadResult data = new DownloadResult();
            try
            {
                // A new source is made for each download, so an earlier cancel does not stop this
                // one.
                _cancellationTokenSource = new CancellationTokenSource();
                data = await _dataDownloader.Download(_logger, downloadContext, _cancellationTokenSource.Token, (DiverOffice.BL.Baudrate)_applicationContext.Settings.BaudRate);
                SetParametersPlotSettings(data.DataSeries.Parameters);

                // The logger's start time is written to the location's settings when they exist.
                if (_locationViewModel.Location.LocationLoggerSettings != null)
                {
                    _locationViewModel.Location.LocationLoggerSettings.StartTime = _logger.StartDateTime;
                }

                // Counts points over all parameters. For example, 3 parameters of 500 points give
                // 1500.
                var numberOfSamples = 0;

                if (data?.DataSeries?.Parameters != null)
                {
                    foreach (var parameter in data.DataSeries.Parameters)
                    {
                        numberOfSamples = numberOfSamples + parameter.DataPoints.Count;
                    }
                }

                if (!IsDownloadCancelled)
                {
                    // A finished download with no points shows the no-data message and returns at
                    // once. IsDownloading then stays true until that message's OK clears it.
                    if (numberOfSamples.Equals(0))
                    {
                        if (data?.IsCompleted ?? false)
                        {
                            NoRecordsMessage();
                            return data;
                        }
                    }
                }

                if (!IsDownloadCancelled)
                {
                    // Any of an unsuccessful result, an unfinished result or an error text counts
                    // as failure. This is skipped after a user cancel, because that path is
                    // handled by CancelDownload.
                    if (data?.IsSuccess == false || data?.IsCompleted == false || !string.IsNullOrWhiteSpace(data?.Error))
                    {
                        Log.Error("DownloadData error, " + data.Error);
                        DataDownloadErrorMessage(IsDownloadCancelled);
                    }
                }
            }
            catch (IndexOutOfRangeException e)
            {
                // An index error from the download is reported the same way as an empty logger.
                Log.Error(e, "No records in the Diver - Index out of range exception");
                NoRecordsMessage();
            }
            catch (UnauthorizedAccessException ua)
            {
                // Access denied on the project folder is reported with the folder path in the
                // text.
                Log.Error(ua, Resources.ERROR_AccessDenied_Title);
                _shell.ShowMessage(new Message
                {
                    Title = Resources.ERROR_ProjectFolderDoesNotExist_Title,
                    Style = MessageStyle.Error,
                    Text = string.Format(Resources.ERROR_AccessDenied_Text, _applicationContext.CurrentProject.ProjectFolder)
                });
            }
            catch (Exception ex)
            {
                Log.Error(ex, "DownloadData exception");
                DataDownloadErrorMessage(IsDownloadCancelled);
            }

            // Reached on every path except the no-data return above.
            IsDownloading = false;
            return data;
        }

        private void DataDownloadErrorMessage(bool cancelDownloadError)
        {
            _shell.ShowMessage(new Message
            {
                Style = MessageStyle.Error,
                ShowCancel = false,
                Title = Resources.ERROR_DiverDataDownload_Title,
                Text = Resources.ERROR_DiverDataDownload_Text,
                OkAction = new Action(async () =>
                {
                    ResetMouseOverrideCursor();

                    // After a user cancel, OK only finishes the cancel and keeps the screen, with
                    // data marked loaded so it can be saved.
                    if (cancelDownloadError)
                    {
                        IsDataLoaded = true;
                        _cancellationTokenSource.Cancel();
                        SetCursorLeavingCancelDownload();
                        _shell.HideMessage();
                        return;
                    }

                    // Otherwise the connection error is recorded on the location's last manual
                    // measurement as a resource key name, timestamped, marked processed and saved,
                    // and the main screen reloads the project's locations.
                    _locationViewModel.Location.LastManualMeasurement.RealTimeTime.ProcessingError = await GetNameOf(() => Resources.ERROR_DiverConnection_Tile);
                    _locationViewModel.Location.LastManualMeasurement.DateTime = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.UtcNow;
                    _locationViewModel.Location.LastManualMeasurement.RealTimeTime.IsProcessed = true;
                    await _dbService.SaveLocation(_locationViewModel.Location);

                    _shell.ActivateScreen<MainViewModel>(async m => await m.LoadLocations(_locationViewModel.Location.ProjectId));

                    _shell.HideMessage();
                })
            });
        }

        /// <summary>
        /// Returns the member name in the lambda, for example "Warning_DownloadCanceled" for ()
        /// =&gt; Resources.Warning_DownloadCanceled, so stored processing errors hold resource
        /// keys, not translated text. A body that is not a member access gives null.
        /// </summary>
        private static async Task<string> GetNameOf<T>(Expression<Func<T>> property)
        {
            return await Task.Run(() =>
            {
                var body = (property?.Body as MemberExpression);
                return body?.Member.Name;
            });
        }

        private async Task InitializeLogger()
        {
            // A fresh logger for every load, connected through the reading unit, with the port
            // timeout set here.
            await Task.Run(() => { _logger = new DiverOffice.BL.Logger() { ComportTimeout = 800, ConnectedDevice = DiverOffice.BL.TypeOfConnectedDevice.ReadingUnit }; });
        }

        private async Task LoadDataFromLocation(LocationViewModel model)
        {
            // Values are set before their times, because the value setters stamp the current time.
            // For example, BarometricPressure stamps now, and the next line puts back the stored
            // time. DiverPressureTime resets ProjectTime and DiverTime, which the following lines
            // then overwrite.
            await Task.Run(() =>
            {
                BarometricPressure = _locationViewModel.BarometricPressure;
                BarometricPressureTime = _locationViewModel.BarometricPressureTime;
                CableLength = model.CableLength;                
                CableLengthTime = model.CableLengthTime;
                DiverPressure = model.DiverPressure;
                DiverPressureTime = model.DiverPressureTime;
                DiverTime = model.DiverTime;
                // An id of 0 or a missing last measurement means nothing is stored, so the value
                // stays null instead of a default.
                ManualMeasurementValue = (model.Location?.LastManualMeasurement?.Id ?? 0).Equals(0) ? null : model.Location.LastManualMeasurement.MeasurementValue;
                ManualMeasurementTime = model.ManualMeasurementTime;
                ProcessingError = model.Location?.LastManualMeasurement?.RealTimeTime?.ProcessingError;
                // Without a stored project time, the value set by DiverPressureTime just above is
                // kept.
                ProjectTime = model.Location?.LastManualMeasurement?.RealTimeTime?.ProjectTime ?? ProjectTime;
                FieldNotes = model.Location?.Notes ?? string.Empty;
                // Snapshots are taken after loading, so FieldNotesChanged and
                // CompareDiverToBarometricPressureChanged start false.
                OriginalFieldNotes = FieldNotes;
                OriginalCompareDiverToBarometricPressure = model.CompareDiverToBarometricPressure;
            });
        }

        private async Task LoadDataFromLogger()
        {
            // Everything depends on reading the settings first; if that fails, nothing is loaded
            // and no location is set.
            if (await ReadSettingsFromLogger(true))
            {
                var diverName = _logger.Location;

                // With the UseFakeData app setting equal to "true", a random known location's name
                // replaces the one stored in the logger.
                if (ConfigurationManager.AppSettings["UseFakeData"] == "true")
                {
                    var random = new Random();
                    diverName = _applicationContext.Locations[random.Next(_applicationContext.Locations.Length)].Name;
                }

                // The logger's stored location name is matched against project locations ignoring
                // case under the current culture, and the first match wins.
                _locationViewModel = _applicationContext.Locations.FirstOrDefault(x => string.Equals(x.Name, diverName, StringComparison.CurrentCultureIgnoreCase));

                if (_locationViewModel == null)
                {
                    // An unknown name creates an unsaved location filled from the logger settings
                    // and project units, with an empty last measurement. The saver later gives it
                    // an id.
                    var location = new Location
                    {
                        ProjectId = _applicationContext.CurrentProject.Id,
                        Name = _logger.Location,
                        LengthUnitId = _applicationContext.Settings.LengthUnitId,
                        LengthUnit = _applicationContext.Settings.LengthUnitExportName,
                        PressureUnitId = _applicationContext.Settings.PressureUnitId,
                        PressureUnit = _applicationContext.Settings.PressureUnitExportName,
                        IsBaro = _logger.IsBaro(),
                        UseCalculatedCableLength = false,
                        WaterLevelReferenceControlLimit = 0,
                        IsReference = false,
                        LastManualMeasurement = new ManualMeasurement
                        {
                            RealTimeTime = new RealTimeTime(),
                            RealTimeDataPoints = new List<RealTimeDataPoint>()                            
                        },
                        LocationLoggerSettings = new LocationLoggerSettings
                        {
                            FirmwareVersion = _logger.FirmwareVersion,
                            StartTime = _logger.StartDateTime,
                            SampleMode = _logger.SampleMethod,
                            SampleRate = _logger.SampleRate,
                            Altitude = _logger.AltitudeValue,
                            AltitudeUnit = _logger.AltitudeUnit,
                            PressureRangeValue = _logger.PressureRangeValue,
                            PressureRangeUnit = _logger.PressureRangeUnit,
                            ConductivityRangeValue = _logger.ConductivityRangeValue,
                            ConductivityRangeUnit = _logger.ConductivityRangeUnit,
                            ConductivityType = _logger.ConductivityType,
                            DateTimeLastUpdate = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.UtcNow,
                            Capacity = _logger.Capacity,
                        }
                    };

                    _locationViewModel = LocationViewModel.FromLocation(location, _applicationContext, _projectTimeProvider);
                }
                else
                {
                    try
                    {
                        // A matched location is reloaded with full details. Its name is then
                        // replaced by the logger's spelling, which may differ in case.
                        var location = await _dbService.GetLocationDetails(_locationViewModel.Id);
                        _locationViewModel = LocationViewModel.FromLocation(location, _applicationContext, _projectTimeProvider);
                        _locationViewModel.Name = _logger.Location;
                    }
                    catch (InvalidOperationException e)
                    {
                        Log.Error(e, "Trying to retrieve non existing location from database");
                        // Only the "Sequence contains no elements" message gets the
                        // non-existing-location dialog. Either way, execution continues after the
                        // catch.
                        if (e.Message.Equals("Sequence contains no elements"))
                        {
                            _shell.ShowMessage(new Message
                            {
                                Style = MessageStyle.Error,
                                Title = Resources.ERROR_NonExistingLocation_Title,
                                Text = Resources.ERROR_NonExistingLocation_Text,
                                ShowCancel = false,
                                OkAction = new Action(() =>
                                {
                                    _shell.ActivateScreen<MainViewModel>();
                                    _shell.HideMessage();
                                })
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "Error while getting location details from database");
                        _shell.ShowMessage(new Message
                        {
                            Style = MessageStyle.Error,
                            Title = Resources.ERROR_AccessingLocationError_Title,
                            Text = Resources.ERROR_AccessingLocationError_Text,
                            ShowCancel = false,
                            OkAction = new Action(() =>
                            {
                                _shell.ActivateScreen<MainViewModel>();
                                _shell.HideMessage();
                            })
                        });
                    }

                    // Older locations without logger settings get them created from the logger, so
                    // later code can fill them in.
                    if (_locationViewModel.Location.LocationLoggerSettings == null)
                    {
                        _locationViewModel.Location.LocationLoggerSettings = new LocationLoggerSettings
                        {
                            FirmwareVersion = _logger.FirmwareVersion,
                            StartTime = _logger.StartDateTime,
                            SampleMode = _logger.SampleMethod,
                            SampleRate = _logger.SampleRate,
                            Altitude = _logger.AltitudeValue,
                            AltitudeUnit = _logger.AltitudeUnit,
                            PressureRangeValue = _logger.PressureRangeValue,
                            PressureRangeUnit = _logger.PressureRangeUnit,
                            ConductivityRangeValue = _logger.ConductivityRangeValue,
                            ConductivityRangeUnit = _logger.ConductivityRangeUnit,
                            ConductivityType = _logger.ConductivityType,
                            DateTimeLastUpdate = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.UtcNow,
                            Capacity = _logger.Capacity,
                        };
                    }

                    ManualMeasurementValue = (_locationViewModel?.Location?.LastManualMeasurement?.Id ?? 0).Equals(0) ? null : _locationViewModel.Location.LastManualMeasurement.MeasurementValue;
                }
                // The resolved location becomes the shared current location, which SaveData and
                // the programming screen then use.
                _applicationContext.CurrentLocation = _locationViewModel;
                LengthUnit = _applicationContext.Settings.LengthUnitExportName;
                PressureUnit = _applicationContext.Settings.PressureUnitExportName;
                // Live readings come after the units are set, because the pressures are converted
                // to the project's export unit.
                await ReadActualDataFromLogger();
                if (!BarometricPressure.HasValue && _applicationContext.CurrentBarometricPressure.HasValue)
                {
                    // Without a sensor cable reading, the barometric value from the last save in
                    // this session is reused, together with its original time.
                    BarometricPressure = _applicationContext.CurrentBarometricPressure;
                    BarometricPressureTime = _applicationContext.CurrentBarometricPressureTime;
                }
                CableLengthTime = _projectTimeProvider.GetCurrentProjectTime() ?? DateTime.Now;

                CableLength = _locationViewModel.CableLength;
                // Taken from the logger clock last, replacing the value the DiverPressureTime
                // setter put there during ReadActualDataFromLogger.
                DiverTime = _logger.DiverDateTime;
                ManualMeasurementTime = _locationViewModel.ManualMeasurementTime;
                FieldNotes = _locationViewModel.Location?.Notes ?? string.Empty;

                SerialNumber = _logger.SerialNumber;
            }
        }

        private void NoRecordsMessage()
        {
            _shell.ShowMessage(new Message
            {
                Style = MessageStyle.Normal,
                ShowCancel = false,
                Title = Resources.DiverDoesNotContainData_Title,
                Text = Resources.DiverDoesNotContainData_Text,
                OkAction = new Action(() =>
                {
                    // Confirming the empty-logger notice ends the download state and marks loading
                    // done, so the screen can be saved.
                    IsDownloading = false;
                    IsDataLoaded = true;
                    ResetMouseOverrideCursor();
                    _shell.HideMessage();
                })
            });
        }

        /// <summary>
        /// These properties read the location and are raised by no setter, so they must be notified
        /// by hand whenever the location changes.
        /// </summary>
        private void NotifyProperties()
        {
            NotifyOfPropertyChange(nameof(Instructions));
            NotifyOfPropertyChange(nameof(HasActions));
            NotifyOfPropertyChange(nameof(InstructionsHeader));
            NotifyOfPropertyChange(nameof(HasManualInstructions));
            NotifyOfPropertyChange(nameof(DiverAction));
            NotifyOfPropertyChange(nameof(IsProgramDiver));
            NotifyOfPropertyChange(nameof(FieldActionDiverStatus));
        }

        private async Task ReadActualDataFromLogger()
        {
            DiverOffice.BL.ActualValueCollection actualData = null;
            DiverOffice.BL.ActualValueCollection baroPressureCableData = null;
            // Connection, reads and disconnect run on a worker thread. The results are copied into
            // properties afterwards, on the calling thread.
            await Task.Run(() =>
            {
                try
                {
                    _logger.Connect();
                    actualData = _logger.DownloadActualData();

                    try
                    {
                        // The barometric sensor cable is optional; failing to read it is only
                        // logged, and the Diver reading is kept.
                        baroPressureCableData = _logger.GetBaroPressureInterfaceCable();
                    }
                    catch(Exception e)
                    {
                        Log.Info("Barometric pressure from Smart Interface Cable not present or there is a problem with it: " + e.Message);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e, "ReadActualDataFromLogger exception");
                    // A failed connection or live read shows the download error dialog, and the
                    // disconnect below still runs.
                    DataDownloadErrorMessage(IsDownloadCancelled);
                }
                finally
                {
                    _logger.Disconnect();
                }
            });

            if (actualData != null)
            {
                // Only the first pressure parameter is used. Its value is converted to the
                // project's pressure unit, while the unit it came in is kept in
                // ActualPressureUnit.
                foreach (DiverOffice.BL.ParameterActualValue pressureActualData in actualData)
                {
                    if (pressureActualData.ParameterType == DiverOffice.BL.ParameterType.Pressure)
                    {
                        DiverPressure = UnitConverter.GetConvertedUnit(pressureActualData.ParameterValueUnit.Value, pressureActualData.ParameterValueUnit.ExportUnit, _applicationContext.Settings.PressureUnitExportName, DiverOffice.BL.ParameterType.Pressure);
                        DiverPressureTime = pressureActualData.MeasurementDateTime;
                        ActualPressureUnit = pressureActualData.ParameterValueUnit.ExportUnit;
                        break;
                    }
                }
            }
            if(baroPressureCableData != null)
            {
                foreach (DiverOffice.BL.ParameterActualValue pressureActualData in baroPressureCableData)
                {
                    if (pressureActualData.ParameterType == DiverOffice.BL.ParameterType.BAROMETRIC_PRESSURE)
                    {
                        BarometricPressure = UnitConverter.GetConvertedUnit(pressureActualData.ParameterValueUnit.Value, pressureActualData.ParameterValueUnit.ExportUnit, _applicationContext.Settings.PressureUnitExportName, DiverOffice.BL.ParameterType.BAROMETRIC_PRESSURE);
                        // The barometric stamp is the current project time, not a time reported by
                        // the cable.
                        BarometricPressureTime = _projectTimeProvider?.GetCurrentProjectTime();
                        ActualBarometricPressureUnit = pressureActualData.ParameterValueUnit.ExportUnit;
                        break;
                    }
                }
            }
        }

        private void SetParametersPlotSettings(IEnumerable<Parameter> parameters)
        {
            // Plot settings are looked up by parameter type. Unmatched parameters get axis, chart
            // type and color 0, no limits, and neither autoscale nor inversion.
            var parametersPlotSettings = _applicationContext.Settings.ParametersPlotSettings;

            foreach (var parameter in parameters)
            {
                var parameterPlotSettings = parametersPlotSettings.FirstOrDefault(p => p.ParameterTypeId.Equals(parameter.ParameterTypeId));

                parameter.AxisId = parameterPlotSettings?.AxisId ?? 0;
                parameter.ChartTypeId = parameterPlotSettings?.ChartTypeId ?? 0;
                parameter.ChartMaxValue = (float?)parameterPlotSettings?.ChartMax;
                parameter.ChartMinValue = (float?)parameterPlotSettings?.ChartMin;
                parameter.ChartSeriesColor = parameterPlotSettings?.ChartSeriesColor ?? 0;
                parameter.ChartAxisAutoscale = parameterPlotSettings?.ChartAxisAutoscale ?? false;
                parameter.ChartAxisInverted = parameterPlotSettings?.ChartAxisInverted ?? false;
            }
        }

        private async Task<bool> SyncDiverClock()
        {
            var response = await _clockUpdater.Sync(_logger);

            // Success needs no exception, a synced clock and a logger set to a future start.
            // Anything else shows the error dialog and returns false without touching the
            // database.
            if (response.Exception != null || !response.IsClockSynced || !response.IsLoggerFutureStarted)
            {
                SyncDiverClockErrorMessage(response);
                return false;
            }

            SyncDiverClockSuccessMessage(response);
            Log.Info($"Diver restarted: clock synchronized and future start at: {response.FutureStart}");
            // On success the database records the action as completed with the "DiverRestarted"
            // status.
            await _dbService.UpdateActionDiverCompleted(_locationViewModel.Id, true);
            await _dbService.UpdateActionDiverStatus(_locationViewModel.Id, "DiverRestarted");
            // The setting is compared ignoring case, so "True" also appends the start time to the
            // field notes.
            if (ConfigurationManager.AppSettings["AutoAddFieldNotes"].ToLower() == "true")
            {
                await _dbService.AppendToFieldNotes(_locationViewModel.Id, $"{Resources.DiverClockSyncSuccessPopup_Text} {response.FutureStart.Value:G}");
            }
            return true;
        }

        private async Task<bool> ProgramDiverHubUid()
        {
            // Writes the current project's Diver-HUB id to the logger. Only success is logged.
            var isSuccess = await _diverProgrammer.ProgramDiverHubUid(_applicationContext.CurrentProject.DiverHubUid, _logger);

            if (!isSuccess)
            {
                return false;
            }
            Log.Info($"Diver-HUB project ID programmed: {_applicationContext.CurrentProject.DiverHubUid}");
            return true;
        }

        private void SyncDiverClockSuccessMessage(ClockSyncResponse response)
        {
            // No dialog appears when the response carries no future start time.
            if (response.FutureStart.HasValue)
            {
                _shell.ShowMessage(new Message
                {
                    Style = MessageStyle.Success,
                    ShowCancel = false,
                    Title = Resources.DiverClockSyncSuccessPopup_Title,
                    Text = $"{Resources.DiverClockSyncSuccessPopup_Text} {response.FutureStart.Value:G}",
                    OkAction = new Action(() =>
                    {
                        ResetMouseOverrideCursor();
                        _shell.HideMessage();
                    })
                });
            }
        }

        private void SyncDiverClockErrorMessage(ClockSyncResponse response)
        {
            var messageTextBuilder = new StringBuilder();
            // Text is the status line, then the clock line. For example, Stopped and not synced
            // gives the stopped text, a newline, then the not-synced text. Any other status leaves
            // the text starting with a newline.
            switch (response.LoggerStatus)
            {
                case DiverOffice.BL.LoggerStatus.Started:
                    messageTextBuilder.Append(Resources.ERROR_DiverClockSyncDiverIsRecording_Text);
                    break;
                case DiverOffice.BL.LoggerStatus.Stopped:
                    messageTextBuilder.Append(Resources.ERROR_DiverClockSyncDiverIsStopped_Text);
                    break;
                case DiverOffice.BL.LoggerStatus.FutureStart:
                    messageTextBuilder.Append(Resources.ERROR_DiverClockSyncDiverIsFutureStarted_Text);
                    messageTextBuilder.Append(Environment.NewLine);
                    messageTextBuilder.Append(response.FutureStart.HasValue ? response.FutureStart.Value.ToString("G") : string.Empty);
                    break;
            }

            messageTextBuilder.Append(Environment.NewLine);
            messageTextBuilder.Append(response.IsClockSynced ? Resources.ERROR_DiverClockSyncClockIsSynced_Text : Resources.ERROR_DiverClockSyncClockIsNotSynced_Text);

            _shell.ShowMessage(new Message
            {
                Style = MessageStyle.Error,
                ShowCancel = false,
                Title = Resources.ERROR_DiverClockSync_Title,
                Text = messageTextBuilder.ToString(),
                OkAction = new Action(() =>
                {
                    ResetMouseOverrideCursor();
                    _shell.HideMessage();
                })
            });
        }

        #endregion Methods

        private async Task<bool> ReadSettingsFromLogger(bool redirectToMain = true)
        {
            return await Task.Run(async () =>
            {
                var result = true;
                try
                {
                    // The machine-wide reading unit flag is set before every connect.
                    DiverOffice.BL.MachineInformation.GetInstance().ReadingUnitRemoved = true;
                    _logger.Connect();
                    _logger.ReadSettings();
                }
                catch (Exception e)
                {
                    Log.Error(e, "ReadSettingsFromLogger exception");
                    // The error is stored as the resource key name and shown as a dialog, whose OK
                    // returns to main when redirectToMain is set.
                    ProcessingError = await GetNameOf(() => Resources.ERROR_DiverConnection_Tile);
                    _shell.ShowMessage(new Message
                    {
                        Style = MessageStyle.Error,
                        ShowCancel = false,
                        Title = Resources.ERROR_DiverConnection_Tile,
                        Text = Resources.ERROR_DiverReadSettings_Text,
                        OkAction = new Action(() =>
                        {
                            ResetMouseOverrideCursor();
                            if (redirectToMain)
                            {
                                _shell.ActivateScreen<MainViewModel>();
                            }
                            _shell.HideMessage();
                        })
                    });
                    result = false;
                }
                finally
                {
                    // The logger is disconnected whether the read succeeded or not.
                    _logger.Disconnect();
                }

                return result;
            });
        }

        private async Task<string> SetProcessingError()
        {
            // A cancelled download whose last series is not stored in the database takes priority
            // over every other warning.
            if (IsDownloadCancelled)
            {
                if (!await _dbService.IsLastDataSeriesDownloaded(_locationViewModel.Id))
                {
                    return await GetNameOf(() => Resources.Warning_DownloadCanceled);
                }
            }
            // Both checks passing means no warning.
            if (IsManualMeasurementWithinAllowed && IsTimeDifferenceWithinAllowed)
            {
                return string.Empty;
            }
            else if (new List<bool> { ManualMeasurementValue.HasValue, CableLength.HasValue, DiverPressure.HasValue, BarometricPressure.HasValue }.FindAll(b => b.Equals(false)).Count > 1)
            {
                // More than one of the four readings missing gives one combined warning. For
                // example, no manual measurement and no barometric pressure count 2.
                return await GetNameOf(() => Resources.Warning_MultipleValuesMissing);
            }
            else if (!ManualMeasurementValue.HasValue)
            {
                // With at most one reading missing, the specific missing one is named, in this
                // order.
                return await GetNameOf(() => Resources.Warning_ManualMeasurementMissing);
            }
            else if (!CableLength.HasValue)
            {
                return await GetNameOf(() => Resources.Warning_CableLengthMissing);
            }
            else if (!DiverPressure.HasValue)
            {
                return await GetNameOf(() => Resources.Warning_DiverPressureMissing);
            }
            else if (!BarometricPressure.HasValue)
            {
                return await GetNameOf(() => Resources.Warning_BarometricPressureMissing);
            }
            else if (IsManualMeasurementAllowedDifferenceSet && !IsManualMeasurementWithinAllowed)
            {
                // All readings present but a set limit broken; the manual and time checks share
                // one warning key. Failing checks without a limit give no warning.
                return await GetNameOf(() => Resources.Warning_OutsideOfAllowedDifference);
            }
            else if (IsTimeDifferenceSet && !IsTimeDifferenceWithinAllowed)
            {
                return await GetNameOf(() => Resources.Warning_OutsideOfAllowedDifference);
            }
            else
            {
                return string.Empty;
            }
        }

        private static void ResetMouseOverrideCursor()
        {
            // Clears the application-wide override cursor set by the wait indicators and dialogs.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Class-wide NLog logger, shared by all instances.
        /// </summary>
        private readonly static Logger Log = NLog.LogManager.GetCurrentClassLogger();

        private static async Task<DataSeriesGraph> ReduceNumberOfDataPoints(DataSeriesGraph downloadResultGraph)
        {
            return await Task.Run(() =>
            {
                foreach (var parameter in downloadResultGraph.Parameters)
                {
                    // Each parameter's points are thinned to the count in the
                    // MaxGraphDataPointCount app setting.
                    parameter.DataPoints = LargestTriangleThreeBuckets(parameter.DataPoints.ToList(), int.Parse(ConfigurationManager.AppSettings["MaxGraphDataPointCount"]));
                }
                return downloadResultGraph;
            });
        }

        /// <summary>
        /// Reduces number of data points in graph using Largest-Triangle-Three-Buckets algorithm
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="threshold">The threshold.</param>
        /// <returns></returns>
        private static List<DataPointGraph> LargestTriangleThreeBuckets(List<DataPointGraph> data, int threshold)
        {
            // A threshold of 0, or one not below the point count, returns the list unchanged.
            // Otherwise the first and last points are kept and threshold − 2 buckets each give one
            // point, so the result has exactly threshold points.
            int dataLength = data.Count;
            if (threshold >= dataLength || threshold == 0)
            {
                // Nothing to do
                return data;
            }

            var sampled = new List<DataPointGraph>();

            // Reduce number of data points for graph
            double _every = (double)(dataLength - 2) / (double)(threshold - 2);
            // aInt is the index of the last point picked, the fixed corner of each triangle.
            int aInt = 0;
            int maxAreaPointInt = 0;

            sampled.Add(data[0]); // Always add the first point

            // For example, 10 points with threshold 4 give a step of 8/2 = 4. Bucket 0 chooses
            // among points 1–4, using the average of points 5–8; bucket 1 chooses among 5–8, using
            // point 9; then point 9 is added last.
            for (int i = 0; i < threshold - 2; i++)
            {
                double parameterTimeAverage = 0, parameterValueAverage = 0, area;
                // The averaging range is the next bucket, the one after the one being chosen from.
                int avgRangeStart = (int)(Math.Floor((i + 1) * _every) + 1d);
                int avgRangeEnd = (int)(Math.Floor((i + 2) * _every) + 1d);

                // The last range is clamped to the data length.
                avgRangeEnd = avgRangeEnd < dataLength ? avgRangeEnd : dataLength;

                int avgRangeLength = avgRangeEnd - avgRangeStart;

                // Calculate values for inspected graph point
                while (avgRangeStart < avgRangeEnd)
                {
                    // Times become OLE Automation dates, days as a double, so they can be averaged
                    // and used as coordinates.
                    parameterTimeAverage += Convert.ToDateTime(data[avgRangeStart].ParameterTime).ToOADate();
                    parameterValueAverage += Convert.ToDouble(data[avgRangeStart].ParameterValue);
                    avgRangeStart++;
                }

                parameterTimeAverage = parameterTimeAverage / avgRangeLength;
                parameterValueAverage = parameterValueAverage / avgRangeLength;

                // Calculate point range
                int rangeOffs = (int)(Math.Floor((i + 0) * _every) + 1d);
                // The current bucket, from which one point is chosen.
                int rangeTo = (int)(Math.Floor((i + 1) * _every) + 1d);

                // Point horizontal position (time) - must be converted to double in order to count distance 
                double pointTime = Convert.ToDateTime(data[aInt].ParameterTime).ToOADate();

                double pointValue = Convert.ToDouble(data[aInt].ParameterValue);

                // Starting below zero lets the first candidate win even when every area is 0.
                double nextA = -1d;

                for (; rangeOffs < rangeTo; rangeOffs++)
                {
                    // Triangle area from the points' coordinates
                    area = Math.Abs(
                        (pointTime - parameterTimeAverage) * (Convert.ToDouble(data[rangeOffs].ParameterValue) - pointValue) -
                        (pointTime - Convert.ToDateTime(data[rangeOffs].ParameterTime).ToOADate()) * (parameterValueAverage - pointValue)
                    ) * 0.5d;

                    if (area > nextA)
                    {
                        nextA = area;        // Next a is this b
                        maxAreaPointInt = rangeOffs;
                    }
                }

                sampled.Add(data[maxAreaPointInt]); // Pick this point from the bucket
                aInt = maxAreaPointInt;           // This a is new a
            }

            // The final point is appended so that the thinned line ends where the data does.
            sampled.Add(data[dataLength - 1]);        // Always add last

            return sampled;
        }
    }
}
