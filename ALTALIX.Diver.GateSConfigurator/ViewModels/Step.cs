/*
 * Tracks whether this object is the main view model's current step and calls ActivateAsync or
 * DeactivateAsync only when that status actually changes, then raises an IsCurrent notification.
 * It also re-queries the main view model's NextCommand whenever HasErrors changes, so validation
 * results from the base class decide whether that command can run. Derived classes override the
 * async hooks and use RunAsync for background work and InvokeUI to return to the dispatcher
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels {
    public abstract class Step : ValidationViewModelBase {
        protected MainViewModel MainViewModel {
            get;
            private set;
        }

        private List<Func<bool>> evaluationCritiria = new List<Func<bool>>();
        private bool isBusy;
        private bool isValid;
        /// <summary>
        /// Remembers whether this step was current at the previous CurrentStep notification, so
        /// repeated notifications do not re-run activation or deactivation.
        /// </summary>
        private bool wasCurrent;


        public abstract string Header {
            get;
        }

        public bool IsBusy {
            get { return isBusy; }
            protected set {
                if(value != isBusy) {
                    isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public bool IsValid {
            get { return this.isValid; }
            private set {
                if(value != this.isValid) {
                    this.isValid = value;
                    OnPropertyChanged(() => IsValid);
                }
            }
        }
        public bool IsCurrent => this.MainViewModel.CurrentStep == this;

        
        protected Step(MainViewModel mainViewModel) {
            this.MainViewModel = mainViewModel;

            // Every step subscribes to the same notification: moving from step A to step B makes
            // A's handler call DeactivateAsync and B's handler call ActivateAsync, and the other
            // steps call neither.
            this.MainViewModel.PropertyChanged += async (sender, args) => {
                if (args.PropertyName == this.CallerName(() => MainViewModel.CurrentStep)) {
                    if (this.IsCurrent) {
                        if (!this.wasCurrent)
                            await this.ActivateAsync();
                        this.wasCurrent = true;
                    } else {
                        if (this.wasCurrent)
                            await this.DeactivateAsync();
                        this.wasCurrent = false;
                    }
                    this.OnPropertyChanged(() => IsCurrent);
                }
            };

            // ValidationViewModelBase raises HasErrors after each property validation, so the
            // command's enabled state follows the current error state.
            this.PropertyChanged += (sender, args) => {
                if(args.PropertyName == this.CallerName(() => HasErrors))
                    this.MainViewModel.NextCommand.RaiseCanExecuteChanged();
            };
        }
        
        /// <summary>
        /// The default hooks do nothing, and CommitAsync reports success unless a derived step
        /// overrides it.
        /// </summary>
        protected virtual async Task ActivateAsync() {}
        protected virtual async Task DeactivateAsync() {}
        public virtual async Task<bool> CommitAsync() { return true; }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so a background caller waits until the action has run
        /// on the UI thread.
        /// </summary>
        protected void InvokeUI(Action action) {
            Application.Current.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// The completion source turns thread-pool work into an awaitable task, and an exception
        /// thrown by the action is rethrown at the await.
        /// </summary>
        protected async Task RunAsync(Action action) {
            TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>();

            ThreadPool.QueueUserWorkItem(obj => {
                                                 try {
                                                     action();
                                                     completion.SetResult(true);
                                                 } catch(Exception e) {
                                                     completion.SetException(e);
                                                 }
                                             });
            await completion.Task;
        }
        /// <summary>
        /// Returns a new empty dictionary by default, and derived steps supply their own name and
        /// value pairs.
        /// </summary>
        public virtual Dictionary<string, string> GetPropertiesOverview() {
            return (new Dictionary<string, string>());
        }
    }
}
