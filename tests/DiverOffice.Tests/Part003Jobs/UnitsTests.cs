/*
 * Opens the units preferences window, steps its pressure list through every entry and checks that
 * the length list follows each choice. It then saves through the private save handler and reads
 * the application's current units back. The shared database base class gives each run a fresh
 * database and project.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because the controllers
    /// and settings they use are shared singletons.
    /// </summary>
    [Collection("Database")]
    public class UnitsTests : BLDatabase
    {
        /// <summary>
        /// Preferences > Units: the length follows the chosen pressure unit, so each pressure unit
        /// offered has its length, and saving stores both.
        /// </summary>
        [Fact]
        public void EachPressureUnitSetsItsLengthAndIsSaved()
        {
            using (FormUnits form = new FormUnits())
            {
                form.Show();
                // Field finds these combo boxes by name among the form's non-public instance
                // fields.
                ComboBox pressure = Field(form, "comboBoxPressure"), length = Field(form, "comboBoxLength");
                for (int i = 0; i < pressure.Items.Count; i++)
                {
                    pressure.SelectedIndex = i;
                    Assert.NotNull(length.SelectedValue);
                    Assert.Equal(pressure.SelectedValue, length.SelectedValue);
                    Assert.Equal(((System.Data.DataRowView)pressure.SelectedItem)["export_name"], ((System.Data.DataRowView)length.SelectedItem)["export_name"]);
                }
                // After the loop the last pressure entry is still selected, so the save must store
                // that entry's ID as both the pressure and the length unit.
                typeof(FormUnits).GetMethod("ButtonSave_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                ApplicationUnitSelections units = ApplicationUnitController.GetInstance().CurrentApplicationUnits;
                Assert.Equal((int)pressure.SelectedValue, units.DiverPressureUnit.UnitID);
                Assert.Equal((int)pressure.SelectedValue, units.LengthUnit.UnitID);
            }
        }

        private static ComboBox Field(Form form, string name)
        {
            return (ComboBox)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
