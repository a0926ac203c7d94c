/*
 * Pairs each XAML file with its class: every partial class here has a generated half that supplies
 * InitializeComponent. Thirteen UserControls carry the names of the wizard's step view models, and
 * MainWindow is the application window. None of these classes holds state or logic; what they show
 * comes from the XAML and its bindings.
 */
namespace ALTALIX.Diver.GateSConfigurator.Views
{
    // Code-behind of the views: each only loads its XAML.

    public partial class ModeSelectionView : System.Windows.Controls.UserControl
    {
        public ModeSelectionView()
        {
            // InitializeComponent loads the XAML and fills the fields for named elements, so any
            // code that uses those fields must run after it.
            InitializeComponent();
        }
    }

    public partial class ConnectionView : System.Windows.Controls.UserControl
    {
        public ConnectionView()
        {
            InitializeComponent();
        }
    }

    public partial class DiagnosticView : System.Windows.Controls.UserControl
    {
        public DiagnosticView()
        {
            InitializeComponent();
        }
    }

    public partial class FtpSettingsView : System.Windows.Controls.UserControl
    {
        public FtpSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class GSMAPNSettingsView : System.Windows.Controls.UserControl
    {
        public GSMAPNSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class SimSettingsView : System.Windows.Controls.UserControl
    {
        public SimSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class RadioSettingsView : System.Windows.Controls.UserControl
    {
        public RadioSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class SimpleAPNSettingsView : System.Windows.Controls.UserControl
    {
        public SimpleAPNSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class SimpleDaemonAndFtpSettingsView : System.Windows.Controls.UserControl
    {
        public SimpleDaemonAndFtpSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class SimpleDiverNetworkSettingsView : System.Windows.Controls.UserControl
    {
        public SimpleDiverNetworkSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class SimpleRadioSettingsView : System.Windows.Controls.UserControl
    {
        public SimpleRadioSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class WakeupSettingsView : System.Windows.Controls.UserControl
    {
        public WakeupSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class GSMRadioBandSettingsView : System.Windows.Controls.UserControl
    {
        public GSMRadioBandSettingsView()
        {
            InitializeComponent();
        }
    }

    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// MainWindow derives from Window, not UserControl, so it is shown as a top-level window
        /// rather than placed inside another view.
        /// </summary>
        public MainWindow()
        {
            // The window's content and bindings exist only once this call returns.
            InitializeComponent();
        }
    }
}
