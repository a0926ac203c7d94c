/*
 * Reads the radio timing of the GateS device on activation and lets the user edit it either as a
 * DXT count in Simple mode or as three raw durations in Advance mode. It writes the timing back on
 * commit only when Change is set. ActivateAsync reads the durations with GetSRParameters, derives
 * a DXT count from the communication session and picks the mode whose formula reproduces the
 * values read. CommitAsync sends either the raw durations or 29, count×15 and 15. Validation
 * applies only while Change is set, and only to the fields of the selected mode.
 */
using log4net;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.GateSConfigurator.Commands;
using ALTALIX.Diver.GateSConfigurator.Utilities;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
  public class RadioSettingsViewModel : Step
  {
    private readonly ILog log;
    /// <summary>
    /// Change gates both CommitAsync and every validation rule. While it is false, nothing is
    /// checked or written.
    /// </summary>
    private bool change;
    private ConfigMode selectedConfigMode;
    private ConfigMode[] availableConfigModes;
    private byte numberOfDXTs;

    private byte wakeupSession, commSession, commSlot;

    public override string Header
    {
      get { return "Radio settings"; }
    }

    public bool Change
    {
      get { return this.change; }
      set
      {
        if (value != this.change)
        {
          this.change = value;
          this.OnPropertyChanged("Change");
        }
      }
    }
    public ConfigMode SelectedConfigMode
    {
      get { return this.selectedConfigMode; }
      set
      {
        if (value != this.selectedConfigMode)
        {
          this.selectedConfigMode = value;
          this.OnPropertyChanged(() => this.SelectedConfigMode);
        }
      }
    }

    public ConfigMode[] AvailableConfigModes
    {
      get { return this.availableConfigModes; }
    }
    public bool IsSimpleMode
    {
      get { return this.SelectedConfigMode == ConfigMode.Simple; }
    }
    public bool IsAdvanceMode
    {
      get { return this.SelectedConfigMode == ConfigMode.Advance; }
    }

    public byte NumberOfDXTs
    {
      get { return this.numberOfDXTs; }
      set
      {
        if (value != this.numberOfDXTs)
        {
          this.numberOfDXTs = value;
          this.OnPropertyChanged(() => this.NumberOfDXTs);
        }
      }
    }

    public byte WakeupSession
    {
      get { return this.wakeupSession; }
      set
      {
        if (value != this.wakeupSession)
        {
          this.wakeupSession = value;
          this.OnPropertyChanged("WakeupSession");
        }
      }
    }

    public byte CommSession
    {
      get { return this.commSession; }
      set
      {
        if (value != this.commSession)
        {
          this.commSession = value;
          this.OnPropertyChanged("CommSession");
        }
      }
    }

    public byte CommSlot
    {
      get { return this.commSlot; }
      set
      {
        if (value != this.commSlot)
        {
          this.commSlot = value;
          this.OnPropertyChanged("CommSlot");
        }
      }
    }

    public RadioSettingsViewModel(MainViewModel mvm)
      : base(mvm)
    {
      this.log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      this.availableConfigModes = new ConfigMode[] { ConfigMode.Simple, ConfigMode.Advance };
      // Starts at 1, the lowest count that Simple-mode validation accepts.
      this.numberOfDXTs = 1;

      this.wakeupSession = 29;
      this.commSession = 30;
      this.commSlot = 30;

      // IsSimpleMode and IsAdvanceMode are derived and have no setters. This handler raises their
      // notifications whenever the mode changes, and it matches on the exact name
      // "SelectedConfigMode".
      this.PropertyChanged += (sender, args) =>
      {
        if (args.PropertyName == "SelectedConfigMode")
        {
          this.OnPropertyChanged(() => this.IsSimpleMode);
          this.OnPropertyChanged(() => this.IsAdvanceMode);
        }
      };

      // The upper bound keeps NumberOfDXTs×15 within a byte in CommitAsync. For example, 17 gives
      // 255, while 18 would give 270 and become 14 after the cast.
      this.AddValidationFor(() => this.NumberOfDXTs).When(() => this.Change && this.IsSimpleMode && (this.NumberOfDXTs < 1 || this.NumberOfDXTs > 17)).Show("Should be between 1 and 17");
      // Advance-mode minimums are checked only while Change is set, so an unchanged device value
      // below them blocks nothing.
      this.AddValidationFor(() => this.WakeupSession).When(() => this.Change && this.IsAdvanceMode && this.WakeupSession < 15).Show("Should be at least 15 seconds (DXT wakeup cycle)");
      this.AddValidationFor(() => this.CommSession).When(() => this.Change && this.IsAdvanceMode && this.CommSession < 10).Show("Minimum is 10 seconds");
      this.AddValidationFor(() => this.CommSlot).When(() => this.Change && this.IsAdvanceMode && this.CommSlot < 10).Show("Minimum is 10 seconds");
    }

    protected async override Task ActivateAsync()
    {
      await base.ActivateAsync();

      this.IsBusy = true;

      // Change and the durations are reset before reading, so a failed read leaves the defaults
      // and Change false.
      this.Change = false;
      this.CommSlot = 30;
      this.CommSession = 30;
      this.WakeupSession = 29;

      var cmd = new GetSRParameters();
      try
      {
        await cmd.ExecuteAsync(this.MainViewModel.GateS);

        if (cmd.ResponseStatus != ResponseStatus.Succes)
          throw new Exception("Unable to read");

        this.WakeupSession = cmd.WakupSessionDuration;
        this.CommSession = cmd.CommSessionDuration;
        this.CommSlot = cmd.CommSlotDuration;

        // Uses integer division: a session of 45 gives 3 DXTs, and so does 50. Values from 0 to 14
        // give 0.
        this.NumberOfDXTs = (byte)(this.CommSession / 15);

        // Simple is chosen only when the values read match what a Simple commit would send. For
        // example, 29/45/15 gives Simple with 3 DXTs, while 29/50/15 gives Advance.
        if (this.WakeupSession == 29 && this.CommSlot == 15 && (this.CommSession % 15) == 0)
        {
          this.SelectedConfigMode = ConfigMode.Simple;
        }
        else
        {
          this.SelectedConfigMode = ConfigMode.Advance;
        }
      }
      catch (Exception ex)
      {
        this.log.Error("Error in activating RadioSettings", ex);
      }
      finally
      {
        this.IsBusy = false;
      }
    }

    public async override Task<bool> CommitAsync()
    {
      // Without Change, the commit reports success at once and the device is not contacted.
      if (!this.Change)
        return true;

      this.IsBusy = true;

      SetSRParameters cmd = null;
      if (this.IsAdvanceMode)
      {
        cmd = new SetSRParameters(this.WakeupSession, this.CommSession, this.CommSlot);
      }
      else
      {
        // Simple mode sends a fixed wakeup of 29, a fixed slot of 15 and a session of
        // NumberOfDXTs×15, so 4 DXTs gives 60.
        cmd = new SetSRParameters((byte)29, (byte)(this.NumberOfDXTs * 15), (byte)15);
      }

      // Execution errors and a status other than Succes are logged and reported as false, so the
      // caller sees no exception.
      try
      {
        await cmd.ExecuteAsync(this.MainViewModel.GateS);
        
        if (cmd.ResponseStatus != ResponseStatus.Succes)
          throw new Exception("Unable to write");

        return true;
      }
      catch (Exception ex)
      {
        this.log.Error("Error in committing RadioSettings", ex);
        return false;
      }
      finally
      {
        this.IsBusy = false;
      }
    }

    /// <summary>
    /// In Simple mode the overview shows the derived values CommitAsync would send, not the stored
    /// durations, which may still hold what was read from the device.
    /// </summary>
    public override Dictionary<string, string> GetPropertiesOverview()
    {
      return this.IsAdvanceMode ?
        new Dictionary<string, string>()
        {
          {"ConfigMode", this.SelectedConfigMode.ToString()},
          {"WakeupSession", this.WakeupSession.ToString()},
          {"CommSlot", this.CommSlot.ToString()},
          {"CommSession", this.CommSession.ToString()}
        } :
        new Dictionary<string, string>()
        {
           {"ConfigMode", this.SelectedConfigMode.ToString()},
           {"WakeupSession", "29"},
           {"CommSlot", "15"},
           {"CommSession", (15 * this.NumberOfDXTs).ToString()},
        };

    }
  }
}
