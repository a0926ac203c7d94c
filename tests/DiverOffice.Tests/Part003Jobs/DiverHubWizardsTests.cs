/*
 * Drives the DiverHUB download and upload wizards against local HTTP and FTP servers on free
 * loopback ports, found by binding a listener to port 0 and releasing it.
 * TypeUnknownProjectAndClick signs in, replaces the listed project with a typed name the server
 * does not know, then clicks a button while a timer collects and closes each modal message box.
 * Both unknown-project tests expect exactly the fill-out-all-fields text from it. The upload test
 * sends a 200 KB DAT file to the FTP root and checks both the stored bytes and the kilobytes on
 * the progress bar.
 */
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
            // Port 0 lets the system choose a free port; it is read and released so the server can
            // bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string hub = Directory.CreateDirectory(Path.Combine(folder, "hub")).FullName;
            // The server's only project, so step 2 must list just "Hub A".
            File.WriteAllText(Path.Combine(hub, "a.json"), "{\"project_id\":1,\"project_name\":\"Hub A\",\"Data\":{}}");
            new DiverHubServer(port, hub, "user", "secret").Start();
            ConfigurationManager.AppSettings["DiverHubUri"] = "http://127.0.0.1:" + port + "/";

            wizard.Show();
            wizard.Controls.Find("textBoxUsername", true)[0].Text = "user";
            wizard.Controls.Find("textBoxPassword", true)[0].Text = "secret";
            ((Button)wizard.Controls.Find("buttonNext", true)[0]).PerformClick();
            ComboBox projects = (ComboBox)wizard.Controls.Find("comboBoxProjects", true)[0];
            Assert.Equal(new object[] { "Hub A" }, projects.Items.Cast<object>());
            // Clearing the selection first leaves no list item chosen, so the wizard only sees the
            // typed name "Hub B".
            projects.SelectedIndex = -1;
            projects.Text = "Hub B";

            var messages = new List<string>();
            // PerformClick blocks inside the message box's modal loop. This timer still ticks
            // there, so it can read and close the box, and the click then returns.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // With ?., a modal form without a msgbox_text field adds null rather than
                    // throwing. The list then fails the equality checks.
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
                // Stopped in finally so an exception from the click leaves no timer closing forms
                // in later tests.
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

        /// <summary>
        /// A series with a DAT file of 200 kB is uploaded to the project's DAT folder on the FTP
        /// stand-in, and the progress bar shows the 200 kilobytes sent.
        /// </summary>
        [Fact]
        public void UploadWizard_UploadsADatFileOfMoreThan100Kilobytes()
        {
            int series = ImportMon("well u", "..00-A1234  214", 1030);
            // 200 × 1024 = 204800 bytes, which the progress bar should show as 200 kilobytes.
            byte[] dat = new byte[200 * 1024];
            DiverOffice.DB.DataDBController.GetInstance().IDataDB.UpdateDataSeriesDatFile(series, "well u.DAT", dat);
            int[] ports = new int[2];
            for (int i = 0; i < ports.Length; i++)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                ports[i] = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            string hub = Directory.CreateDirectory(Path.Combine(folder, "hub")).FullName;
            // The FTP password goes into the project data as Base64 of its UTF-8 bytes. The FTP
            // server below is started with the plain value.
            File.WriteAllText(Path.Combine(hub, "a.json"), "{\"project_id\":1,\"project_name\":\"HubA\",\"Data\":{\"ftp_username\":\"ftp\",\"ftp_password\":\""
                + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("ftp secret")) + "\"}}");
            new DiverHubServer(ports[0], hub, "user", "secret").Start();
            ConfigurationManager.AppSettings["DiverHubUri"] = "http://127.0.0.1:" + ports[0] + "/";
            // Parent.FullName makes the "ftp" folder the FTP root. The project's "HubA" subfolder
            // is where the DAT file should land.
            string ftp = Directory.CreateDirectory(Path.Combine(folder, "ftp", "HubA")).Parent.FullName;
            new FtpServer(ports[1], ftp, "ftp", "ftp secret").Start();
            ConfigurationManager.AppSettings["DiverHubFtpUri"] = "ftp://127.0.0.1:" + ports[1] + "/";

            // As in the program, the upload worker reports its progress on the window's thread.
            var context = System.Threading.SynchronizationContext.Current;
            // Without this context, progress reports would not reach the bar on this thread. The
            // previous context is restored in finally.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var wizard = new FormUploadToDiverHUB(new List<Tuple<int, string>> { Tuple.Create(series, "well u") }, new List<Tuple<int, string>>());
            var bar = (ToolStripProgressBar)typeof(FormUploadToDiverHUB).GetField("toolStripProgressBar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
            int kilobytesShown = -1;
            var timer = new Timer { Interval = 200 };
            // The bar is read when the upload report shows; the report closes as the user does, and
            // the wizard closes after it.
            timer.Tick += (sender, e) => Application.OpenForms.OfType<FormShowLog>().ToList().ForEach(f => { kilobytesShown = bar.Value; f.Close(); });
            timer.Start();
            try
            {
                wizard.Show();
                wizard.Controls.Find("textBoxUsername", true)[0].Text = "user";
                wizard.Controls.Find("textBoxPassword", true)[0].Text = "secret";
                ((Button)wizard.Controls.Find("buttonNext", true)[0]).PerformClick();
                ((ComboBox)wizard.Controls.Find("comboBoxProjects", true)[0]).SelectedIndex = 0;
                ((Button)wizard.Controls.Find("buttonUpload", true)[0]).PerformClick();
                // Messages are pumped until the wizard disposes itself after the report closes, or
                // 30 seconds pass.
                for (DateTime end = DateTime.Now.AddSeconds(30); !wizard.IsDisposed && DateTime.Now < end;)
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                timer.Stop();
                // Disposes the wizard even when the loop ended by timeout.
                wizard.Dispose();
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }

            Assert.Equal(dat, File.ReadAllBytes(Path.Combine(ftp, "HubA", "DAT", "well u.DAT")));
            // 204800 bytes / 1024 = 200.
            Assert.Equal(200, kilobytesShown);
        }

        [Fact]
        public void UploadWizard_UploadWithAnUnknownProject_AsksToFillOutAllFieldsAndCanBeTriedAgain()
        {
            var none = new List<Tuple<int, string>>();
            using (var wizard = new FormUploadToDiverHUB(none, none))
            {
                Assert.Equal(new[] { AppStrings.appDiverHubUploadFillOutAllFields }, TypeUnknownProjectAndClick(wizard, "buttonUpload"));
                // Both buttons stay enabled after the message, so the user can correct the name
                // and try the upload again.
                Assert.True(wizard.Controls.Find("buttonUpload", true)[0].Enabled);
                Assert.True(wizard.Controls.Find("buttonBack", true)[0].Enabled);
            }
        }
    }
}
