/*
 * Holds the main window's class-wide members: a logger, a private enum naming three tree view sort
 * orders, the executing assembly, a static welcome-form flag and a static splash screen reference,
 * all shared by every instance.
 */
namespace DiverOffice.Gui {
    using System;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.ComponentModel;


    using DiverOffice.BL;
    using DiverOffice.Gui.Controls;

    using Draretor.CalibrationCertificate;
    using System.Net.Http;
    using NLog;



    public partial class FormMainWindow : Form
    {
        private static readonly NLog.Logger nLogger = LogManager.GetCurrentClassLogger();

        private enum TreeViewSortOrder
        {
            NameDesc,
            NameAsc,
            SequenceNo
        }

        private static readonly Assembly _assembly = Assembly.GetExecutingAssembly();
        private static bool m_welcomeToDiverOfficeFormActive = false;
        private static FormSplashScreen splash = null;

    }
}
