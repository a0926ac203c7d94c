/*
 * Drives two start-up windows directly, not through the main window. The welcome window is built
 * on a temporary HTML file and must show that file's text in its one text box. The update question
 * is answered with its remind option, and the main window's notification check then reads that
 * choice back. The update test changes the user setting that holds the choice and puts the stored
 * value back before asserting.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DiverOffice.Gui;
using DiverOffice.Gui.Properties;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// The pages the start (and Help) may show: the welcome page and the update question.
    /// </summary>
    [Collection("Database")]
    public class StartDialogsTests
    {
        [Fact]
        public void WelcomePage_ShowsThePagesText()
        {
            // A fresh GUID name keeps repeated runs from sharing the page; the file is removed
            // only after the form is disposed.
            string page = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".html");
            File.WriteAllText(page, "<html><body><p>Welcome to this release</p></body></html>");
            using (var form = new FormWelcome(page))
            {
                form.Show();
                Assert.Contains("Welcome to this release", form.Controls.OfType<TextBox>().Single().Text);
            }
            File.Delete(page);
        }

        [Fact]
        public void UpdateQuestion_RemindMeLaterAsksAgainAfter14Days()
        {
            string stored = Settings.Default.versionNotification;
            var latest = new Version(9, 9, 0);
            using (var form = new FormVersionUpdate(null, latest, new Version(1, 0, 0), new Uri("http://127.0.0.1:8780/setup.exe")))
            {
                form.Controls.Find("radioButtonRemind", true).OfType<RadioButton>().Single().Checked = true;
                // Invokes the private OK handler through reflection, so the choice is stored
                // without clicking.
                typeof(FormVersionUpdate).GetMethod("buttonOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            // Fourteen days later, as the main window's start reads the choice.
            string[] choice = Settings.Default.versionNotification.Split(',');
            // The setting is split on commas; fields 0 and 1 are kept and the third becomes the
            // date 14 days back, written dd/MM/yyyy in the invariant culture.
            Settings.Default.versionNotification = choice[0] + "," + choice[1] + "," + DateTime.Now.AddDays(-14).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // GetUninitializedObject builds the main window without running its constructor, and
            // SuppressFinalize keeps the finalizer from running on that half-built object.
            object main = FormatterServices.GetUninitializedObject(typeof(FormMainWindow));
            GC.SuppressFinalize(main);
            object asks = typeof(FormMainWindow).GetMethod("VersionNotificationDisplay", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { latest });
            Settings.Default.versionNotification = stored;

            Assert.Equal(true, asks);
        }
    }
}
