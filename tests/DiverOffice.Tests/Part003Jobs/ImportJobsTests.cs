using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Gui.Controls;
using DiverOffice.Tests.Part007;
using DiverOffice.Tests.Part008;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    [Collection("Database")]
    public class ImportJobsTests : BLDatabase
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Shows a dialog as the program does while a timer answers the modal windows it opens:
        /// answer gets each one and returns true once it has dealt with it, else it is closed.
        /// Modal windows of other threads, such as the splash, are left to close themselves.
        /// </summary>
        internal static void WithModalAnswers(Func<Form, bool> answer, Action run)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !f.InvokeRequired).ToList())
                {
                    if (!answer(form))
                    {
                        form.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                run();
            }
            finally
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// A file dropped on the running program whose Diver type is unknown: the question comes once.
        /// </summary>
        [Fact]
        public void DroppedFileOfUnknownType_AsksForTheTypeOnce()
        {
            string file = WriteFile("unknown.MON", MonFile.Text("unknown well", "..00-U0001  000", new DateTime(2024, 3, 1), 1030, 1031));
            int questions = 0;
            MonitoringPointsTests.InMainWindow(folder, () => { }, form =>
            {
                if (form is FormAskForUser)
                {
                    questions++;
                    // The second type in the list, as a user picks one.
                    DataGridView types = Field<DataGridView>(form, "dataGridViewDiverTypeRange");
                    types.CurrentCell = types.Rows[1].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                    Field<Button>(form, "buttonSelect").PerformClick();
                    return true;
                }
                return false;
            }, (main, tree) => main.ImportDatMonFiles(new[] { file }));

            Assert.Equal(1, questions);
        }

        [Fact]
        public void KnmiImportDialog_Opens()
        {
            bool shown = false;
            using (var form = new FormImportKNMIBaroData())
            {
                WithModalAnswers(f => { shown |= f == form; return false; }, () => form.ShowDialog());
            }
            Assert.True(shown);
        }

        [Fact]
        public void KnmiImportDialog_PickingVoorschoten_ShowsItAsTheSelectedStation()
        {
            using (var form = new FormImportKNMIBaroData())
            {
                Field<RadioButton>(form, "voorschoten").Checked = true;
                Assert.Equal("Voorschoten", Field<TextBox>(form, "selectedStation").Text);
            }
        }

        /// <summary>
        /// The manual measurements panel of a point, reloaded after a measurement is made the default
        /// (the code behind the licence-gated Default button).
        /// </summary>
        [Fact]
        public void ManualMeasurementsPanel_SetDefault_ShowsTheNewDefault()
        {
            ImportMon("well m", "..00-A1234  214", 1030, 1031);
            Location well = LocationController.GetInstance().GetExistingLocation("well m");
            foreach (int day in new[] { 1, 2 })
            {
                var measurement = new ManualMeasurement { LocationID = well.ID, MeasurementID = -1, Value = 1.5m + day, Date = new DateTime(2024, 3, day, 12, 0, 0), Time = new DateTime(2024, 3, day, 12, 0, 0), LengthUnitID = 1 };
                Assert.True(ManualMeasurementController.GetInstance().SaveAndEditManualMeasurement(measurement));
            }

            using (var form = new Form())
            {
                var panel = new UserControlManualMeasurements();
                form.Controls.Add(panel);
                form.Show();
                panel.PopulateDataGridWithManualMeasurements(ProjectController.Instance.GetCurrentProjectID(), well.ID, well.Name);
                DataGridView grid = Field<DataGridView>(panel, "dataGridViewManualMeasurements");
                DataGridViewRow second = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToDecimal(r.Cells["Value"].Value) == 3.5m);
                second.Selected = true;

                bool error = false;
                WithModalAnswers(f => { error = true; return false; },
                    () => typeof(UserControlManualMeasurements).GetMethod("ButtonDefault_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { null, EventArgs.Empty }));

                Assert.False(error);
                Assert.Equal(new[] { false, true }, grid.Rows.Cast<DataGridViewRow>().OrderBy(r => Convert.ToDecimal(r.Cells["Value"].Value)).Select(r => Convert.ToBoolean(r.Cells["useToReference"].Value)));
            }
        }
    }
}
