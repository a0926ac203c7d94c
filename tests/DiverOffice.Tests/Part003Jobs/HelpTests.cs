using System.IO;
using DiverOffice.Gui;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    public class HelpTests
    {
        /// <summary>
        /// The export settings' Help names a page with an anchor: the page ships beside the program and
        /// is found (opening it may still fail here, with no desktop program to show it); a page that
        /// isn't there is reported as not found.
        /// </summary>
        [Fact]
        public void AShippedPageWithAnAnchorIsFound_AMissingPageIsNot()
        {
            System.Exception opening = Record.Exception(() => HelpManager.GetInstance().OpenHelp(null, "Diver-Office_UsersManual.1.33.html#10000455"));

            Assert.IsNotType<FileNotFoundException>(opening);
            Assert.Throws<FileNotFoundException>(() => HelpManager.GetInstance().OpenHelp(null, "no-such-page.html"));
        }
    }
}
