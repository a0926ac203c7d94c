/*
 * Backs a configuration step (a Step subclass) that reads and writes a wakeup schedule on
 * MainViewModel.GateS. ActivateAsync queries the unit and fills the interval and start time,
 * moving a past start time a few minutes ahead. Two validation rules check the user's edits.
 * CommitAsync then sends, in order, a clock sync, the wakeup time and interval, and a deep sleep
 * command, stopping at the first failed response. The clock value it sent is kept in
 * currentTimeSend, which GetPropertiesOverview reports with the schedule, so that summary expects
 * a commit that got past the clock sync.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.GateSConfigurator.Utilities;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    public class WakeupSettingsViewModel : Step
    {
        private readonly ILog log;

        /// <summary>
        /// Null when the field is left empty; the validation rule below flags both null and values
        /// under 15 minutes.
        /// </summary>
        private System.Nullable<System.TimeSpan> wakeupInterval;

        private System.Nullable<System.DateTime> wakeuptime;

        /// <summary>
        /// Set only after the unit accepts the clock sync in CommitAsync, and null until then.
        /// </summary>
        private System.Nullable<System.DateTime> currentTimeSend;

        #region Properties

        public override string Header { get { return "Wake up settings"; } }

        public System.Nullable<System.TimeSpan> WakeupInterval
        {
            get { return this.wakeupInterval; }
            set
            {
                // Notifies only on a real change, so assigning the same value raises no
                // PropertyChanged.
                if (this.wakeupInterval != value)
                {
                    this.wakeupInterval = value;
                    this.OnPropertyChanged(() => WakeupInterval);
                }
            }
        }

        public System.Nullable<System.DateTime> WakeupTime
        {
            get { return this.wakeuptime; }
            set
            {
                if (this.wakeuptime != value)
                {
                    this.wakeuptime = value;
                    this.OnPropertyChanged(() => WakeupTime);
                }
            }
        }

        #endregion

        #region Constuctor & Activate

        public WakeupSettingsViewModel(MainViewModel mvm) : base(mvm)
        {
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // Defaults to one day between wakeups.
            wakeupInterval = new System.TimeSpan(1, 0, 0, 0);
            // Rounds up to the next full hour: at 14:35 this is today plus 15 hours, 15:00. At
            // 23:35 it is today plus 24 hours, midnight tomorrow.
            wakeuptime = System.DateTime.Today.AddHours(System.DateTime.Now.Hour + 1);
            currentTimeSend = null;

            AddValidationFor(() => WakeupInterval)
                .When(() => {
                    // The condition returns true when the value is invalid. For example, 00:10
                    // gives TotalMinutes 10, which is below 15 and shows the message.
                    bool invalid = false;
                    if (wakeupInterval == null) //Uzeli smo prazno polje
                    {
                        invalid = true;
                    }
                    else if (this.WakeupInterval.Value.TotalMinutes < 15) //Manje od pozvoljenog
                    {
                        invalid = true;
                    }

                    return invalid;
                })
                .Show("Minimal wakeup frequency is 15 minutes");

            AddValidationFor(() => WakeupTime)
                .When(() =>
                {
                    System.DateTime now = System.DateTime.Now;
                    // An empty wakeup time passes this rule; only a non-null time earlier than now
                    // is flagged.
                    if (this.WakeupTime == null) //Uzeli smo prazno polje
                        return false;

                    return this.WakeupTime < now;
                })
                .Show("Should be later than the current time");
        }

        /// <summary>
        /// Any read failure is logged and swallowed, so the fields keep their defaults or earlier
        /// values and IsBusy is cleared either way.
        /// </summary>
        protected override async System.Threading.Tasks.Task ActivateAsync()
        {
            try
            {
                this.IsBusy = true;

                GetWakeupParameters parameters = new GetWakeupParameters();

                this.log.Info(string.Format("[Activate] Getting wakeup parameters"));
                await parameters.ExecuteAsync(this.MainViewModel.GateS);
                if (parameters.ResponseStatus != ALTALIX.Diver.Communication.ResponseStatus.Succes)
                {
                    this.log.Error(string.Format("[Activate] Failed to load the wakeup parameters: {0}", parameters.ResponseStatus));
                    throw new System.Exception("Unable to read");
                }

                this.WakeupInterval = parameters.Interval;
                System.DateTime actualTime = System.DateTime.Now;
                // A start time already in the past becomes now, truncated to the minute, plus five
                // minutes. For example, 09:42:37 becomes 09:47:00.
                if (parameters.StartTime <= actualTime)
                {
                    this.WakeupTime = new System.DateTime(actualTime.Year, actualTime.Month, actualTime.Day, actualTime.Hour, actualTime.Minute, 0) + new System.TimeSpan(0, 5, 0);
                }
                else
                {
                    this.WakeupTime = parameters.StartTime;
                }

            }
            catch (System.Exception ex)
            {
                this.log.Error("Error in activating ", ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region Commit

        /// <summary>
        /// Returns true only if all three commands succeed. A failed response or an exception
        /// returns false, and the later commands are not sent.
        /// </summary>
        public async override System.Threading.Tasks.Task<bool> CommitAsync()
        {
            try
            {
                this.IsBusy = true;

                // Captured once, so the logged, sent and stored values are identical.
                System.DateTime timeToSend = System.DateTime.Now;

                SetDateTime setDateTimeRequest = new SetDateTime(timeToSend);

                this.log.Info(string.Format("[Commit] Setting datetime parameters {0}", timeToSend));
                await CommandModeMessageExtension.ExecuteAsync(setDateTimeRequest, this.MainViewModel.GateS);
                if (setDateTimeRequest.ResponseStatus != ALTALIX.Diver.Communication.ResponseStatus.Succes)
                {
                    this.log.Info(string.Format("[Commit] Failed to set datetime parameters {0}", setDateTimeRequest.ResponseStatus));
                    throw new System.Exception("Unable to synchronize time");
                }

                // Recorded only after the unit reports success, so a failed sync leaves the
                // previous value.
                this.currentTimeSend = timeToSend;

                // If either field is null, Value throws InvalidOperationException. The catch logs
                // it and the method returns false after the clock sync but before the schedule is
                // written.
                SetWakeupParameters setRequest = new SetWakeupParameters(this.WakeupTime.Value, this.WakeupInterval.Value);
                this.log.Info(string.Format("[Commit] Setting wakeup parameters Time:{0} Interval:{1}", this.WakeupTime.Value, this.WakeupInterval.Value));
                await CommandModeMessageExtension.ExecuteAsync(setRequest, this.MainViewModel.GateS);
                if (setRequest.ResponseStatus != ALTALIX.Diver.Communication.ResponseStatus.Succes)
                {
                    this.log.Info(string.Format("[Commit] Failed to set wakeup parameters {0}", setRequest.ResponseStatus));
                    throw new System.Exception("Unable to write");
                }

                // Sent last, after the clock and wakeup schedule are already set on the unit.
                DeepSleep deepsleepRequest = new DeepSleep();
                this.log.Info(string.Format("[Commit] Setting DeepSleep"));
                await CommandModeMessageExtension.ExecuteAsync(deepsleepRequest, this.MainViewModel.GateS);
                if (deepsleepRequest.ResponseStatus != ALTALIX.Diver.Communication.ResponseStatus.Succes)
                {
                    this.log.Info(string.Format("[Commit] Failed to set DeepSleep {0}", deepsleepRequest.ResponseStatus));
                    throw new System.Exception("Unable to deepsleep");
                }

                return true;
            }
            catch (System.Exception ex)
            {
                this.log.Error("Error in commiting the change", ex);
                return false;
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        #endregion

        /// <summary>
        /// Reads Value on all three fields, so it expects a non-null interval and wakeup time and a
        /// commit that set currentTimeSend. A one-day interval appears as "01 00:00".
        /// </summary>
        public override Dictionary<string, string> GetPropertiesOverview()
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            
            //Wakeup interval
            properties.Add("WakeupInterval", this.WakeupInterval.Value.ToString(@"dd\ hh\:mm"));
            
            //Synced time
            properties.Add("SyncedTime", this.currentTimeSend.Value.ToString("yyyy-MM-dd HH:mm"));

            // Uses the same minute-precision format as SyncedTime, for example "2000-01-01 15:00".
            properties.Add("WakeupTime", this.WakeupTime.Value.ToString("yyyy-MM-dd HH:mm"));

            return properties;
        }

    }
}
