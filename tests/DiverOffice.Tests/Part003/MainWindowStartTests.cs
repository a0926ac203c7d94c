using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Gui.Properties;
using DiverOffice.Tests.Part008;
using Xunit;

namespace DiverOffice.Tests.Part003
{
    [Collection("Database")]
    public class MainWindowStartTests
    {
        /// <summary>
        /// Starts the program as Main does, on a database folder with a project and settings whose
        /// first-run questions are answered, and reads the project tree once the main window shows.
        /// </summary>
        [Fact]
        public void Start_OpensTheMainWindowWithTheLastProjectInTheTree()
        {
            string folder = TempDatabase.NewFolder();
            TempDatabase.Open(folder);
            foreach (string key in new[] { "DatabaseFolder", "LogfileFolder", "ProjectFolder", "ProjectFoler" })
            {
                ConfigurationManager.AppSettings[key] = folder;
            }
            LanguageController.GetInstance().LoadLanguageList();
            ProjectController.Instance.CreateProject("start project");
            Utility.DisposeAll();
            Settings.Default.firstTimeLaunchingFreeDO = false;

            List<string> treeTexts = null;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                // Dialogs the start may show (welcome page, update notice) are closed as a user would;
                // the window is read on a later tick, once its own start has finished.
                List<Form> dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList();
                dialogs.ForEach(f => f.Close());
                if (dialogs.Count > 0)
                {
                    return;
                }
                FormMainWindow main = Application.OpenForms.OfType<FormMainWindow>().FirstOrDefault();
                if (main != null && main.Visible && treeTexts == null)
                {
                    TreeView tree = (TreeView)typeof(FormMainWindow).GetField("treeViewBrowser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                    treeTexts = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
                    main.Close();
                }
            };
            timer.Start();
            new SingleInstanceController().Run(new string[0]);
            timer.Stop();

            Assert.Equal(new[] { "start project" }, treeTexts);
        }
    }
}
