/*
 * Reads the FTP upload settings from the GateS device when the step is activated, lets the user
 * edit them under validation rules, and writes them back on commit. ActivateAsync clears every
 * field, sends GetFtpParameters and copies host, port and path into the bound properties.
 * CommitAsync builds SetFtpParameters from those same properties. Both methods hold IsBusy for
 * their duration and turn any failure, including a response status other than Succes, into a log
 * entry rather than an exception. Credentials are validated, sent and listed in the overview only
 * while ChangeCredentials is set.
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
  public class FtpSettingsViewModel : Step
  {
    private readonly ILog log;

    private string address;
    private ushort? port;
    private string projectName;
    private bool changeCredentials;
    private string username;
    private string password;

    public override string Header
    {
      get { return "Ftp settings"; }
    }

    public string Address
    {
      get { return this.address; }
      // Each setter raises change notification only when the value differs, so assigning an
      // unchanged value raises nothing.
      set
      {
        if (value != this.address)
        {
          this.address = value;
          this.OnPropertyChanged(() => this.Address);
        }
      }
    }
    public ushort? Port
    {
      get { return this.port; }
      set
      {
        if (value != this.port)
        {
          this.port = value;
          this.OnPropertyChanged(() => this.Port);
        }
      }
    }
    public string ProjectName
    {
      get { return this.projectName; }
      set
      {
        if (value != this.projectName)
        {
          this.projectName = value;
          this.OnPropertyChanged(() => this.ProjectName);
        }
      }
    }
    public bool ChangeCredentials
    {
      get { return this.changeCredentials; }
      set
      {
        if (value != this.changeCredentials)
        {
          this.changeCredentials = value;
          this.OnPropertyChanged(() => this.ChangeCredentials);
        }
      }
    }
    public string Username
    {
      get { return this.username; }
      set
      {
        if (value != this.username)
        {
          this.username = value;
          this.OnPropertyChanged(() => this.Username);
        }
      }
    }
    public string Password
    {
      get { return this.password; }
      set
      {
        if (value != this.password)
        {
          this.password = value;
          this.OnPropertyChanged(() => this.Password);
        }
      }
    }

    public FtpSettingsViewModel(MainViewModel mvm)
      : base(mvm)
    {
      this.log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      this.address = "";
      this.port = null;
      this.projectName = "";
      // Starts true, but ActivateAsync resets it to false on every activation. The read fills only
      // host, port and path, so credentials stay empty until the user opts in.
      this.changeCredentials = true;
      this.username = "";
      this.password = "";

      this.AddValidationFor(() => this.Address).When(() => string.IsNullOrEmpty(this.Address)).Show("Cannot be null or empty");
      // Port is a ushort, so this rule rejects only null and 0.
      this.AddValidationFor(() => this.Port).When(() => !this.Port.HasValue || this.Port <= 0).Show("Cannot be null, negative or 0");
      this.AddValidationFor(() => this.ProjectName).When(() => string.IsNullOrEmpty(this.ProjectName)).Show("Cannot be null or empty");
      // Username and Password are required only while ChangeCredentials is true.
      this.AddValidationFor(() => this.Username).When(() => this.ChangeCredentials && string.IsNullOrEmpty(this.Username)).Show("Cannot be null or empty");
      this.AddValidationFor(() => this.Password).When(() => this.ChangeCredentials && string.IsNullOrEmpty(this.Password)).Show("Cannot be null or empty");
    }

    protected override async Task ActivateAsync()
    {
      await base.ActivateAsync();

      this.IsBusy = true;

      // Fields are cleared before the read, so a failed read leaves empty values rather than those
      // of an earlier activation.
      this.Address = string.Empty;
      this.Port = null;
      this.ProjectName = string.Empty;
      this.Username = string.Empty;
      this.Password = string.Empty;
      this.ChangeCredentials = false;

      var cmd = new GetFtpParameters();
      try
      {
        await cmd.ExecuteAsync(this.MainViewModel.GateS);
        
        // A bad status is raised as an exception so it takes the same log-and-continue path as a
        // transport failure, and the fields stay empty.
        if (cmd.ResponseStatus != ResponseStatus.Succes)
          throw new Exception("Unable to read");

        this.Address = cmd.Host;
        this.Port = cmd.Port;
        this.ProjectName = cmd.Path;
      }
      catch (Exception ex)
      {
        this.log.Error("Error in activating FtpSettings", ex);
      }
      finally
      {
        this.IsBusy = false;
      }
    }

    public async override Task<bool> CommitAsync()
    {
      this.IsBusy = true;

      try
      {
        // Backslashes in the project name become forward slashes, so "a\b" is sent as "a/b".
        // Credentials go as null when ChangeCredentials is false. If Port is null, Port.Value
        // throws inside the try, so the method logs the error and returns false.
        var cmd = new SetFtpParameters(this.Address, this.Port.Value, this.ProjectName.Replace('\\', '/'), this.ChangeCredentials ? this.Username : null, this.ChangeCredentials ? this.Password : null);
        await cmd.ExecuteAsync(this.MainViewModel.GateS);
        
        if (cmd.ResponseStatus != ResponseStatus.Succes)
          throw new Exception("Unable to write");

        return true;
      }
      catch (Exception ex)
      {
        this.log.Error("Error in committing FtpSettings", ex);
        return false;
      }
      finally
      {
        this.IsBusy = false;
      }
    }

    /// <summary>
    /// Lists the pending values for display. The project name appears under "Destination" without
    /// the slash conversion done in CommitAsync, and a null Port shows as an empty string.
    /// </summary>
    public override Dictionary<string, string> GetPropertiesOverview()
    {
      var values = new Dictionary<string, string>();
      values.Add("Address", this.Address);
      values.Add("Port", this.Port.ToString());
      values.Add("Destination", this.ProjectName);

      if (this.ChangeCredentials)
      {
        values.Add("Username", this.Username);
        values.Add("Password", this.Password);
      }

      return values;
    }
  }
}
