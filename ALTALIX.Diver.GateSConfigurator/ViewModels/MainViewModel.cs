/*
 * Drives a step-by-step wizard over a list of Step view models. Setting ConfigMode rebuilds that
 * list but keeps the single mode-selection object, so the wizard can stay on it. NextCommand runs
 * NextAsync, which validates and commits the current step before moving to the one after it. After
 * the last step commits, each step's values are gathered into Overview and IsCompleted is set, and
 * the next press only sets IsFinished. CanExecute is asked again whenever the current step changes
 * or a commit fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ALTALIX.Diver.Devices;
using ALTALIX.Diver.GateSConfigurator.Utilities;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    /// <summary>
    /// The wizard: the steps of the chosen ConfigMode, the current one, and Next, which validates
    /// and commits the current step and moves on. After the last step it shows what each step
    /// set (GetPropertiesOverview), and Next then finishes.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Created once and reused in every layout, so the Contains check in ConfigMode finds it
        /// and the wizard stays on mode selection after a mode is picked.
        /// </summary>
        private readonly ModeSelectionViewModel modeSelection;
        private List<Step> steps;
        private Step currentStep;
        private ConfigMode configMode;
        private bool isCompleted;
        private bool isFinished;
        private List<KeyValuePair<string, Dictionary<string, string>>> overview;

        public DelegateCommand NextCommand { get; private set; }

        public DiverGate GateS { get; private set; }

        public List<Step> Steps
        {
            get { return steps; }
            private set
            {
                steps = value;
                OnPropertyChanged(() => Steps);
            }
        }

        public Step CurrentStep
        {
            get { return currentStep; }
            set
            {
                if (value != currentStep)
                {
                    currentStep = value;
                    OnPropertyChanged(() => CurrentStep);
                    // Whether Next is enabled depends on the new step's HasErrors and IsBusy, so
                    // bindings must ask CanExecute again.
                    NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Setting the mode lays out its steps; mode selection stays the first step, except in
        /// GSMRadioBand mode, which the -GsmRadioBand argument starts.
        /// </summary>
        public ConfigMode ConfigMode
        {
            get { return configMode; }
            set
            {
                configMode = value;
                var list = new List<Step>();
                // Simple and Advance each give eight steps, starting with mode selection and
                // Connection; GSMRadioBand gives only Connection and its band step; a value
                // matched by no case gives mode selection and Connection.
                if (value != ConfigMode.GSMRadioBand)
                    list.Add(modeSelection);
                // Every set builds fresh step objects for all steps but mode selection.
                list.Add(new ConnectionViewModel(this));
                switch (value)
                {
                    case ConfigMode.Simple:
                        list.Add(new DiagnosticViewModel(this));
                        list.Add(new SimpleDaemonAndFtpSettingsViewModel(this));
                        list.Add(new SimpleDiverNetworkSettingsViewModel(this));
                        list.Add(new SimpleRadioSettingsViewModel(this));
                        list.Add(new SimpleAPNSettingsViewModel(this));
                        list.Add(new WakeupSettingsViewModel(this));
                        break;
                    case ConfigMode.Advance:
                        list.Add(new DiagnosticViewModel(this));
                        list.Add(new FtpSettingsViewModel(this));
                        list.Add(new GSMAPNSettingsViewModel(this));
                        list.Add(new SimSettingsViewModel(this));
                        list.Add(new RadioSettingsViewModel(this));
                        list.Add(new WakeupSettingsViewModel(this));
                        break;
                    case ConfigMode.GSMRadioBand:
                        list.Add(new GSMRadioBandSettingsViewModel(this));
                        break;
                }
                Steps = list;
                OnPropertyChanged(() => ConfigMode);
                // A current step that is not in the new list, such as mode selection in
                // GSMRadioBand mode or a step of the old layout, gives way to the first step.
                if (!list.Contains(CurrentStep))
                    CurrentStep = list[0];
            }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
            private set
            {
                isCompleted = value;
                OnPropertyChanged(() => IsCompleted);
            }
        }

        /// <summary>
        /// Per step header, the values GetPropertiesOverview gives once every step is committed.
        /// </summary>
        public List<KeyValuePair<string, Dictionary<string, string>>> Overview
        {
            get { return overview; }
            private set
            {
                overview = value;
                OnPropertyChanged(() => Overview);
            }
        }

        public bool IsFinished
        {
            get { return isFinished; }
            private set
            {
                isFinished = value;
                OnPropertyChanged(() => IsFinished);
            }
        }

        public MainViewModel()
        {
            // Once completed, Next stays enabled so it can finish; before that it needs a current
            // step that has no errors and is not busy.
            NextCommand = new DelegateCommand(async parameter => await NextAsync(),
                parameter => IsCompleted || (CurrentStep != null && !CurrentStep.HasErrors && !CurrentStep.IsBusy));
            modeSelection = new ModeSelectionViewModel(this);
            Steps = new List<Step> { modeSelection };
            CurrentStep = modeSelection;
        }

        public void SetGateS(DiverGate gateS)
        {
            GateS = gateS;
            OnPropertyChanged(() => GateS);
        }

        public void Finish()
        {
            IsFinished = true;
        }

        private async Task NextAsync()
        {
            // The press after the overview is shown ends the wizard.
            if (IsCompleted)
            {
                Finish();
                return;
            }

            var step = CurrentStep;
            step.ValidateAll();
            // The short-circuit skips the commit of a step with errors, and a commit that returns
            // false also keeps the step current.
            if (step.HasErrors || !await step.CommitAsync())
            {
                NextCommand.RaiseCanExecuteChanged();
                return;
            }

            // Mode selection's commit may have laid out new steps, so the index is taken now.
            int index = Steps.IndexOf(step);
            // Example: in GSMRadioBand mode, committing Connection at index 0 moves to index 1,
            // and committing index 1 finds no next step and builds the overview.
            if (index + 1 < Steps.Count)
            {
                CurrentStep = Steps[index + 1];
            }
            else if (!IsFinished)
            {
                // Headers and values come in step order, with mode selection included whenever it
                // is in the list.
                Overview = Steps.Select(s => new KeyValuePair<string, Dictionary<string, string>>(s.Header, s.GetPropertiesOverview())).ToList();
                IsCompleted = true;
                NextCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
