/*
 * Step in which the user picks a configuration mode; CommitAsync copies the choice to
 * MainViewModel.ConfigMode and always returns true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    public class ModeSelectionViewModel : Step
    {
        private ConfigMode selectedConfigMode;

        public override string Header
        {
            get
            {
                return "Mode selection config tool";
            }

        }

        public ConfigMode SelectedConfigMode
        {
            get
            {
                return this.selectedConfigMode;
            }
            set
            {
                // Raises PropertyChanged only for a real change, so re-selecting the same mode
                // sends no notification.
                if (value != this.selectedConfigMode)
                {
                    this.selectedConfigMode = value;
                    this.OnPropertyChanged(() => this.SelectedConfigMode);
                }
            }
        }

        public ModeSelectionViewModel(MainViewModel mainViewModel)
            : base(mainViewModel)
        {

        }

        /// <summary>
        /// Runs no check and cannot fail. The chosen mode reaches MainViewModel only when this
        /// method is called.
        /// </summary>
        public override async Task<bool> CommitAsync()
        {
            this.MainViewModel.ConfigMode = this.SelectedConfigMode;
            return true;
        }

        public override Dictionary<string, string> GetPropertiesOverview()
        {
            Dictionary<string,string> properties = new Dictionary<string, string>();
            // The key is the property name, and the value is the ToString name of the chosen
            // ConfigMode member.
            properties.Add("SelectedConfigMode", this.SelectedConfigMode.ToString());
            return properties;
        }
    }
}
