using System;
using System.Reflection;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    [Collection("Database")]
    public class PreferencesHelpTests : BLDatabase
    {
        /// <summary>
        /// Preferences>Units: the length follows the chosen pressure unit by its ID, and Save stores both.
        /// </summary>
        [Fact]
        public void Units_SaveWithMeterWater_ShowsLevelsInMeter()
        {
            ApplicationUnitController units = ApplicationUnitController.GetInstance();
            using (var form = new FormUnits())
            {
                form.Show();
                var pressure = (ComboBox)typeof(FormUnits).GetField("comboBoxPressure", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                pressure.SelectedValue = units.DiverPressureUnits.GetApplicationUnit("m").UnitID;
                typeof(FormUnits).GetMethod("ButtonSave_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            Assert.Equal("m", units.CurrentApplicationUnits.DiverPressureUnit.ExportName);
            Assert.Equal("m", units.CurrentApplicationUnits.LengthUnit.ExportName);
        }
    }
}
