using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Tests.Part007;
using StandInServers;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// The DiverHUB wizards with a project name typed into step 2 that is not in the list.
    /// </summary>
    [Collection("Database")]
    public class DiverHubWizardsTests : BLDatabase
    {
        /// <summary>
        /// Signs in to a DiverHUB stand-in with one project in step 1, types an unknown project name
        /// in step 2, clicks the button and returns the texts of the message boxes it shows.
        /// </summary>
        private List<string> TypeUnknownProjectAndClick(Form wizard, string button)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string hub = Directory.CreateDirectory(Path.Combine(folder, "hub")).FullName;
            File.WriteAllText(Path.Combine(hub, "a.json"), "{\"project_id\":1,\"project_name\":\"Hub A\",\"Data\":{}}");
            new DiverHubServer(port, hub, "user", "secret").Start();
            ConfigurationManager.AppSettings["DiverHubUri"] = "http://127.0.0.1:" + port + "/";

            wizard.Show();
            wizard.Controls.Find("textBoxUsername", true)[0].Text = "user";
            wizard.Controls.Find("textBoxPassword", true)[0].Text = "secret";
            ((Button)wizard.Controls.Find("buttonNext", true)[0]).PerformClick();
            ComboBox projects = (ComboBox)wizard.Controls.Find("comboBoxProjects", true)[0];
            Assert.Equal(new object[] { "Hub A" }, projects.Items.Cast<object>());
            projects.SelectedIndex = -1;
            projects.Text = "Hub B";

            var messages = new List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                ((Button)wizard.Controls.Find(button, true)[0]).PerformClick();
            }
            finally
            {
                timer.Stop();
            }
            return messages;
        }

        [Fact]
        public void DownloadWizard_NextWithAnUnknownProject_AsksToFillOutAllFields()
        {
            using (var wizard = new FormDownLoadDiverHubProject())
            {
                Assert.Equal(new[] { AppStrings.appDiverHubUploadFillOutAllFields }, TypeUnknownProjectAndClick(wizard, "buttonNext"));
            }
        }

        [Fact]
        public void UploadWizard_UploadWithAnUnknownProject_AsksToFillOutAllFieldsAndCanBeTriedAgain()
        {
            var none = new List<Tuple<int, string>>();
            using (var wizard = new FormUploadToDiverHUB(none, none))
            {
                Assert.Equal(new[] { AppStrings.appDiverHubUploadFillOutAllFields }, TypeUnknownProjectAndClick(wizard, "buttonUpload"));
                Assert.True(wizard.Controls.Find("buttonUpload", true)[0].Enabled);
                Assert.True(wizard.Controls.Find("buttonBack", true)[0].Enabled);
            }
        }
    }
}
