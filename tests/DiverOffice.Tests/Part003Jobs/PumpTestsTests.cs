using System.Data;
using System.Linq;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// Preferences > Pump tests: a method is added, then edited, as the user does in the dialog.
    /// </summary>
    [Collection("Database")]
    public class PumpTestsTests : BLDatabase
    {
        [Fact]
        public void EditThenSave_ChangesTheMethodBeingEdited()
        {
            // The method list is a singleton that Utility.DisposeAll leaves: drop the one an earlier test's database made.
            SamplingMethodController.DisposeInstanceIfExists();
            using (var form = new FormPumpingTest())
            {
                form.Show();
                Click(form, "buttonAdd");
                EnterAndSave(form, "Pump A");
                Click(form, "buttonEdit");
                EnterAndSave(form, "Pump B");
            }

            DataView methods = SamplingMethodController.GetInstance().LoadMethodList(MethodListCategory.User);
            Assert.Equal(new[] { "Pump B" }, methods.Cast<DataRowView>().Select(r => r[2].ToString()));
        }

        private static void EnterAndSave(Form form, string name)
        {
            form.Controls.Find("textBoxDisplayName", true).Single().Text = name;
            // As the steps grid writes a step: all 48000 samples, one interval apart.
            SamplingMethodCluster step = SamplingMethodController.GetInstance().TempMethod.MethodClusters[0];
            step.NumberOfSamples = 48000;
            step.NumberOfIntervals = 1;
            Click(form, "buttonSave");
        }

        private static void Click(Form form, string button)
        {
            form.Controls.Find(button, true).OfType<Button>().Single().PerformClick();
        }
    }
}
