/*
 * Sets up the application. At construction it logs the UI, current, installed and invariant
 * cultures, and registers a dispatcher handler that logs any unhandled exception as fatal and
 * shows its message in a message box. The startup handler may turn on communication logging from
 * app settings and switches performance logging off. It then builds the MainViewModel, shows the
 * MainWindow bound to it, and shuts the application down once the view model reports IsFinished as
 * true.
 */
using System;
using System.Linq;
using ALTALIX.Diver.Logging;
using System.Windows;
using ALTALIX.Diver.GateSConfigurator.ViewModels;
using ALTALIX.Diver.GateSConfigurator.Views;
using System.ComponentModel;
using System.Windows.Threading;
using ALTALIX.Diver.Devices;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace ALTALIX.Diver.GateSConfigurator
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    public App()
    {
      var log = log4net.LogManager.GetLogger("Root");

      log.Info(string.Format("CurrentUICulture : {0}", System.Globalization.CultureInfo.CurrentUICulture));
      log.Info(string.Format("CurrentCulture : {0}", System.Globalization.CultureInfo.CurrentCulture));
      log.Info(string.Format("InstalledUICulture : {0}", System.Globalization.CultureInfo.InstalledUICulture));
      log.Info(string.Format("InvariantCulture : {0}", System.Globalization.CultureInfo.InvariantCulture));

      this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnUnhandledException);
    }



    private void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {

      var log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      log.Fatal("An unhandled exception occured", e.Exception);

      // An exception with an empty or whitespace message still shows the generic support text
      // rather than a blank box.
      var message = e.Exception.Message;
      if (string.IsNullOrWhiteSpace(message))
        message = "An Unhandled exception occured please contact support";

      MessageBox.Show(message);
    }



    private void OnStartUp(object sender, StartupEventArgs args)
    {

      var communicationLogEnabled = System.Configuration.ConfigurationManager.AppSettings["CommunicationLogEnabled"];

      // A missing setting, or one that bool.TryParse rejects such as "yes", leaves the directory
      // unset. "True" or "false" in any letter case parse, and only true sets the directory.
      if (!string.IsNullOrEmpty(communicationLogEnabled))
      {
        var enabled = false;

        if (bool.TryParse(communicationLogEnabled, out enabled))
        {
          if (enabled)
          {
            // The folder is under the executable's own directory, for example <exe
            // folder>\Logs\Communication.
            DiverGate.CommunicationLogDirectory = Path.Combine(
             Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
             "Logs", "Communication");
          }
        }
      }

      PerformanceLogger.Enabled = false;


      var viewmodel = new MainViewModel();

      // Contains checks for an exact, case-sensitive argument, so "-gsmradioband" leaves the
      // default mode.
      if (args.Args != null && args.Args.Contains("-GsmRadioBand"))
        viewmodel.ConfigMode = ConfigMode.GSMRadioBand;

      // Subscribing before the window is shown means a finish raised at any point during the
      // window's life reaches the shutdown check.
      viewmodel.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);

      var mainWindow = new MainWindow();

      mainWindow.DataContext = viewmodel;
      mainWindow.Show();

    }


    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The name is tested first, so the cast and the IsFinished read happen only for that
      // property's notifications.
      if (e.PropertyName == "IsFinished" && (sender as MainViewModel).IsFinished)
      {
        Application.Current.Shutdown();
      }
    }
  }
}
