using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DiverOffice.Gui;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// The pages the start (and Help) may show: the welcome page.
    /// </summary>
    [Collection("Database")]
    public class StartDialogsTests
    {
        [Fact]
        public void WelcomePage_ShowsThePagesText()
        {
            string page = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".html");
            File.WriteAllText(page, "<html><body><p>Welcome to this release</p></body></html>");
            using (var form = new FormWelcome(page))
            {
                form.Show();
                Assert.Contains("Welcome to this release", form.Controls.OfType<TextBox>().Single().Text);
            }
            File.Delete(page);
        }
    }
}
