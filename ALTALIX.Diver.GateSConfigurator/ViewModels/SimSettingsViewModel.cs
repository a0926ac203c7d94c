/*
 * A wizard step for the SIM PIN, built on Step and MainViewModel. Each time the step is activated,
 * it resets the PIN to "0000" and clears ChangePin. Commit succeeds at once without device contact
 * when ChangePin is off. Otherwise it parses the PIN as a ushort and sends SetGSMParameters to
 * MainViewModel.GateS. An unparsable PIN, a non-success response or any exception makes it return
 * false. Errors are logged, and IsBusy stays set for the duration.
 */
using log4net;
using System;
using System.Threading.Tasks;
using ALTALIX.Diver.GateSConfigurator.Utilities;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
 public class SimSettingsViewModel : Step
 {
   #region Properties

   public override string Header
   {
     get { return "SIM settings"; }
   }

   private bool changePin;

   public bool ChangePin
   {
     get { return changePin; }
     set
     {
       if (value != changePin)
       {
         changePin = value;
         OnPropertyChanged("ChangePin");
       }
     }
   }

   private string pin = "0000";

   public string Pin
   {
     get { return pin; }
     set
     {
       if (value != pin)
       {
         pin = value;
         OnPropertyChanged("Pin");
       }
     }
   }

   #endregion

   #region Member

   private readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

   #endregion

   #region Constructor

   public SimSettingsViewModel(MainViewModel mvm)
     : base(mvm)
   {
   }

   #endregion

   #region Methods

   protected override async Task ActivateAsync()
   {
     await base.ActivateAsync();

     Pin = "0000";
     ChangePin = false;
   }

   public override async Task<bool> CommitAsync()
   {

     if (!ChangePin)
       return true;

     IsBusy = true;

     try
     {
       ushort pin = 0;
       // The PIN must fit 0–65535. "1234" gives 1234, "70000" or "12a4" returns false, and "0012"
       // is sent as 12.
       if (ChangePin && !ushort.TryParse(Pin, out pin))
         return false;

       var cmGsmParameters = new Communication.GateSMessages.SetGSMParameters(pin);

       await cmGsmParameters.ExecuteAsync(MainViewModel.GateS);

       // Throwing sends a failed response into the catch, so it is logged like any other error.
       if (cmGsmParameters.ResponseStatus != Communication.ResponseStatus.Succes)
         throw new Exception("Unable to write");


       return true;
     }
     catch (Exception exc)
     {
       log.Error("Error in committing SimSettings", exc);
       return false;
     }
     finally
     {
       // This also runs on the early return false after a failed parse, so the busy flag is never
       // left set.
       IsBusy = false;
     }
   } 

   #endregion
 }
}
