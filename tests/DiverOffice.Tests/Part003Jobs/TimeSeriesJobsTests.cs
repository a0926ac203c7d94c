/*
 * Drives time series features through the same controllers and controls the program uses, on the
 * fresh database and project each test gets from BLDatabase, with most series made by ImportMon
 * from generated MON files. Several tests show a form first, so its controls get handles and run
 * their load and binding logic before values are set or read. Private event handlers are called by
 * reflection where no public entry exists. The Compensate helper links a well to the imported baro
 * location and runs the water-column compensation, so the export and chart tests can check the
 * compensated output.
 */
using System;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Gui.Controls;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// Time series jobs as the GUI runs them: the data view of a series, its delete, and export after
    /// a barometric compensation.
    /// </summary>
    [Collection("Database")]
    public class TimeSeriesJobsTests : BLDatabase
    {
        [Fact]
        public void DataView_ShowsTheSeriesInTheTableWithItsFormats()
        {
            // Three pressures give three records, which the row count check below expects.
            int seriesID = ImportMon("well v", "..00-A1234  214", 1030, 1031.25, 1032);
            using (var form = new Form())
            {
                var view = new UserControlDataView();
                form.Controls.Add(view);
                form.Show();

                // If loading the series failed here, the row count check below would fail for a
                // less clear reason, so the load is asserted on its own.
                Assert.True(view.PopulateData(seriesID, 0));
                // The table is filled on a pool thread and bound on the form's thread, as in the program.
                Task filled = view.PopulateDataIntoDataGridView();
                // The message loop is pumped instead of blocking on the task, because the binding
                // step runs on this form's thread; a plain Wait here would hold that thread while
                // the task waits for it.
                while (!filled.IsCompleted)
                {
                    Application.DoEvents();
                }
                // GetResult rethrows any exception from the fill, so a failure shows up here
                // instead of staying inside the completed task.
                filled.GetAwaiter().GetResult();

                DataGridView grid = view.Controls.Find("dataGridViewTimeSeries", true).OfType<DataGridView>().Single();
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal(CultureManager.FullDateTimePatternWithF, grid.Columns["date_time"].DefaultCellStyle.Format);
                // The temperature column is found by the start of its header text rather than by
                // column name, so any text after the word does not matter.
                Assert.Equal(Utility.NumberOfDigitsForTemperature, grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText.StartsWith("Temperature")).DefaultCellStyle.Format);
            }
        }

        /// <summary>
        /// Delete on a series while another program holds the database for writing: once SQLite's
        /// 30 s wait is over, the error is shown and the window can be used again.
        /// </summary>
        [Fact]
        public void DeleteASeries_WhileTheDatabaseIsLocked_GivesTheWindowBack()
        {
            // Single throws unless the test folder holds exactly one .sdf file, the project
            // database that the second connection below opens directly.
            string database = Directory.GetFiles(folder, "*.sdf").Single();
            // shown counts the dialogs the callback answers; enabled keeps the window state read
            // inside the main-window action, so it can be asserted after the window is gone.
            int shown = 0;
            bool enabled = false;
            // The callback that receives a form answers each one by setting its DialogResult: OK
            // for the first, the delete question, and Cancel for every later one.
            MonitoringPointsTests.InMainWindow(folder, () => ImportMon("well x", "..00-A1234  214", 1030, 1031), form =>
            {
                // OK to the question whether to delete; the error that follows is closed.
                form.DialogResult = ++shown == 1 ? DialogResult.OK : DialogResult.Cancel;
                return true;
            }, (main, tree) =>
            {
                // Walks from the point to its data-series group node and takes that node's first
                // series; Single throws unless exactly one child has the group's text.
                TreeNode series = MonitoringPointsTests.ExpandedPoint(tree, "well x").Nodes.Cast<TreeNode>().Single(n => n.Text == AppStrings.appTreeNodeDataSeries).Nodes[0];
                tree.SelectedNode = series;
                using (var other = new SqlCeConnection("Data Source=" + database))
                {
                    other.Open();
                    // The open transaction on the other connection is what keeps the database
                    // locked while the delete runs.
                    using (SqlCeTransaction hold = other.BeginTransaction())
                    {
                        SqlCeCommand write = other.CreateCommand();
                        // The id matches no row, so no data changes; the statement only makes the
                        // held transaction write.
                        write.CommandText = "DELETE FROM DataSeries WHERE data_series_id = -1";
                        write.ExecuteNonQuery();

                        // The menu handler is private, so it is called by reflection with a null
                        // sender while the other transaction is still open; the call returns only
                        // after the lock wait has ended and the error has been answered.
                        typeof(FormMainWindow).GetMethod("ToolStripMenuItemDelete_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
                    }
                }
                // Read after the other connection is disposed: the tree must be enabled again and
                // the cursor back to the default one.
                enabled = tree.Enabled && main.Cursor == Cursors.Default;
            });

            // Two dialogs: the delete question and the error that followed it.
            Assert.Equal(2, shown);
            Assert.True(enabled);
        }

        [Fact]
        public void DataView_SearchBeforeTheTableIsFilledSelectsNothing()
        {
            using (var form = new Form())
            {
                var view = new UserControlDataView();
                form.Controls.Add(view);
                form.Show();

                // Search runs before PopulateData or any fill, so the grid has no rows; an
                // exception in the handler would fail the test, and the handler must leave no cell
                // selected.
                typeof(UserControlDataView).GetMethod("ButtonSearch_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { null, EventArgs.Empty });

                Assert.Null(view.Controls.Find("dataGridViewTimeSeries", true).OfType<DataGridView>().Single().CurrentCell);
            }
        }

        /// <summary>
        /// The data filter's list sorted on a date column, as download time, where a series has none.
        /// </summary>
        [Fact]
        public void DataFilterList_SortsADateColumnWithAnEmptyCell()
        {
            // Culture-formatted strings, as the list shows its dates; the two other date columns
            // hold the same early and late values in every row, so only column 4 differs.
            string early = new DateTime(2024, 3, 1, 10, 0, 0).ToString(), late = new DateTime(2024, 3, 2, 10, 0, 0).ToString();
            using (var form = new Form())
            {
                var list = new ListView { View = View.Details };
                form.Controls.Add(list);
                form.Show();
                foreach (string downloaded in new[] { late, "", early })
                {
                    // Rows go in as late, empty, early, so the sort has to move all three.
                    list.Items.Add(new ListViewItem(new[] { "", "well", early, late, downloaded, "1" }));
                }
                // Column 4 is the fifth text of each row; the expected order puts the empty cell
                // first, then the dates in time order.
                list.ListViewItemSorter = new ListViewColumnSorter { SortColumn = 4 };
                list.Sort();

                Assert.Equal(new[] { "", early, late }, list.Items.Cast<ListViewItem>().Select(item => item.SubItems[4].Text));
            }
        }

        [Fact]
        public void DataView_TimeFormatOfACultureWithAmPmBeforeTheTime_KeepsTheTime()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo amPmFirst = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                // The AM/PM designator comes before h:mm:ss; the expected pattern keeps tt and the
                // time as they are and adds tenths only after the seconds.
                amPmFirst.DateTimeFormat.FullDateTimePattern = "yyyy-MM-dd dddd tt h:mm:ss";
                // Changed for this thread only and restored in finally, so later tests on the same
                // thread keep their culture.
                Thread.CurrentThread.CurrentCulture = amPmFirst;
                Assert.Equal("yyyy-MM-dd dddd tt h:mm:ss.f", CultureManager.FullDateTimePatternWithF);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Makes the baro location the well's barometer and saves the well, then compensates the
        /// water series; the assertion requires exactly one series in the list of compensated
        /// series.
        /// </summary>
        private void Compensate(int waterSeries, string wellName)
        {
            LocationController locations = LocationController.GetInstance();
            Location well = locations.GetExistingLocation(wellName);
            well.BaroLocationID = locations.GetExistingLocation("baro").ID;
            locations.ModifyLocation(well);

            // As the compensation dialog runs it: the DataController it uses is disposed afterwards.
            var compensation = new BarometerCompensationController { BaroCompensationMethod = BarometricCompensationMethod.WaterColumnAboveDiver };
            // Later calls in these tests fetch DataController.GetInstance again after this
            // dispose, as the program does after the dialog closes.
            using (DataController dataController = DataController.GetInstance())
            {
                compensation.ValidateAndCompensateDataSeries(dataController.GetDataSeriesWithoutDataPoints(waterSeries), locations, dataController);
            }
            Assert.Single(compensation.BaroCompDoneDataSeriesList);
        }

        [Fact]
        public void ExportAfterBaroCompensation_WritesTheCompensatedSeries()
        {
            // Water minus baro for the second record is 1041 − 1001 = 40, which the export check
            // looks for as 40.000; the first record gives 1030 − 1000 = 30.
            ImportMon("baro", "BB00-B0001  214", 1000, 1001);
            int waterSeries = ImportMon("well e", "..00-A1234  214", 1030, 1041);
            Compensate(waterSeries, "well e");

            // ExportUncompensated false, so the MON export must hold the compensated values.
            var result = DataController.GetInstance().ExportDataSeries(waterSeries, new ExportSettings { ExportUncompensated = false });

            Assert.True(result[ExportFileType.MON].ExportSuccessfully);
            // Searches the whole project folder tree; Single requires exactly one MON file to have
            // been written there.
            string exported = Directory.GetFiles(Path.Combine(folder, "projects", "project1"), "*.MON", SearchOption.AllDirectories).Single();
            Assert.Contains("40.000", File.ReadAllText(exported));
        }

        [Fact]
        public void ChartViewAfterBaroCompensation_ShowsTheCompensatedSeries()
        {
            ImportMon("baro", "BB00-B0001  214", 1000, 1001);
            int waterSeries = ImportMon("well v", "..00-A1234  214", 1030, 1041);
            // As the data view loads a series, before and after the compensation.
            PlotController.GetInstance().FillCurrentDataSeries(waterSeries);
            // The parameter count before compensation is kept, so the check after the reload can
            // show that compensation added parameters to the series.
            int parameters = PlotController.GetInstance().CurrentDataSeries.ParameterList.Count;
            Compensate(waterSeries, "well v");

            // Loaded again, as the data view does, so the plot controller reads the series as it
            // is now stored.
            PlotController.GetInstance().FillCurrentDataSeries(waterSeries);

            Assert.True(PlotController.GetInstance().CurrentDataSeries.ParameterList.Count > parameters);
        }

        [Fact]
        public void PlotSettings_UntickingAutoscaleUnlocksMinAndMax()
        {
            int seriesID = ImportMon("well p", "..00-A1234  214", 1030, 1031);
            PlotController.GetInstance().FillCurrentDataSeries(seriesID);
            using (var form = new FormPlotSettings())
            {
                form.Show();
                DataGridView grid = form.Controls.Find("dataGridViewParameters", true).OfType<DataGridView>().Single();
                // Setting the cell value in code raises the grid's value-changed handling, which
                // must unlock the first row's minimum and maximum at once.
                grid.Rows[0].Cells["dataGridViewCheckBoxColumnAutoscale"].Value = false;

                Assert.False(grid.Rows[0].Cells["dataGridViewTextBoxColumnMinimum"].ReadOnly);
                Assert.False(grid.Rows[0].Cells["dataGridViewTextBoxColumnMaximum"].ReadOnly);
            }
        }

        [Fact]
        public void BaroCompensationParameters_UseTopOfCasingTakesItInTheAltitudeUnit()
        {
            ImportMon("well t", "..00-A1234  214", 1030);
            // Sets the units of a first start, so the altitude unit is m, which the altitude
            // checks below assume.
            PointSettingsAndImportTests.FirstStartUnits();
            using (var form = new FormBaroCompensationParameters(LocationController.GetInstance().GetExistingLocation("well t").ID, new ValueUnit(260, "cm")))
            {
                form.Show();
                var settings = form.Controls.OfType<UserControlGravityAndWaterDensitySettings>().Single();
                settings.CheckBoxUseToc.Checked = true;
                // Ticking top of casing copies 260 cm into the altitude box in m: 260 / 100 = 2.6.
                Assert.Equal(2.6m, (decimal)settings.TextBoxAltitudeValue.NumericValue);
            }
        }

        [Fact]
        public void BaroCompensationParameters_ApplyStoresThePointsLatitudeAndDensity()
        {
            ImportMon("well g", "..00-A1234  214", 1030);
            PointSettingsAndImportTests.FirstStartUnits();
            Location well = LocationController.GetInstance().GetExistingLocation("well g");
            using (var form = new FormBaroCompensationParameters(well.ID, well.TopOfCasing))
            {
                form.Show();
                var settings = form.Controls.OfType<UserControlGravityAndWaterDensitySettings>().Single();
                settings.ComboBoxGravity.SelectedValue = GravityType.Local;
                settings.TextBoxLatitudeValue.Text = "52";
                settings.TextBoxAltitudeValue.Text = "100";
                settings.ComboBoxDensity.SelectedValue = DensityType.Salt;
                settings.TextBoxDensityValue.Text = "1025";
                // Apply stores the options for the location given to the form; the form is
                // disposed before they are read back.
                form.Controls.Find("buttonApply", true).OfType<Button>().Single().PerformClick();
            }

            BaroCompensationParameters stored = LocationController.GetInstance().GetBaroCompensationParameters(well.ID);
            Assert.Equal(GravityType.Local, stored.GravityType);
            Assert.Equal(52, stored.LatitudeValue, 4);
            // The altitude box is in the altitude unit (m).
            Assert.Equal(100, stored.AltitudeValue, 4);
            // Gravity is derived from latitude 52 and altitude 100 and compared to 5 decimals.
            Assert.Equal(Formulas.GetGravity(52, 100), stored.GravityValue, 5);
            Assert.Equal(DensityType.Salt, stored.DensityType);
            Assert.Equal(1025, stored.DensityValue, 3);
        }

        [Fact]
        public void BaroCompensationParameters_StoredDiverHubCompensationTakesTheAltitudeFromTheTopOfCasing()
        {
            ImportMon("well u", "..00-A1234  214", 1030);
            PointSettingsAndImportTests.FirstStartUnits();
            Location well = LocationController.GetInstance().GetExistingLocation("well u");
            BaroCompensationParameters stored = LocationController.GetInstance().GetBaroCompensationParameters(well.ID);
            // Stored options with DiverHub compensation on, top of casing off and altitude 100 m;
            // opening the form must switch top of casing on, take 2.6 m from the 260 cm casing,
            // and derive gravity for latitude 52 at 2.6 m rather than at 100 m.
            stored.UseDiverHubBaroComp = true;
            stored.AltitudeUseToc = false;
            stored.AltitudeValue = 100;
            stored.LatitudeValue = 52;
            LocationController.GetInstance().SaveBaroCompensationOptions(stored);
            using (var form = new FormBaroCompensationParameters(well.ID, new ValueUnit(260, "cm")))
            {
                form.Show();
                var settings = form.Controls.OfType<UserControlGravityAndWaterDensitySettings>().Single();
                Assert.True(settings.CheckBoxUseToc.Checked);
                Assert.Equal(2.6m, (decimal)settings.TextBoxAltitudeValue.NumericValue);
                // double.Parse uses the current culture, the same one the text box was written in.
                Assert.Equal(Formulas.GetGravity(52, 2.6), double.Parse(settings.TextBoxGravityValue.Text), 5);
            }
        }

        [Fact]
        public void DefaultBaroCompensationOptions_ApplyToExistingPointsSetsTheirBaroLocation()
        {
            ImportMon("baro", "BB00-B0001  214", 1000);
            ImportMon("well h", "..00-A1234  214", 1030);
            PointSettingsAndImportTests.FirstStartUnits();
            int baroID = LocationController.GetInstance().GetExistingLocation("baro").ID;
            // The main window's location panel listens to the change.
            EventHandler panel = (sender, e) => { };
            // The event is static, so the handler is removed in finally; otherwise it would stay
            // attached for later tests.
            FormDefaultBaroCompensationOption.LocationBarometerChanged += panel;
            try
            {
                using (var form = new FormDefaultBaroCompensationOption(ProjectController.Instance.TempProject.ProjectID))
                {
                    form.Show();
                    form.Controls.Find("cboboxBarometerLocation", true).OfType<ComboBox>().Single().SelectedValue = baroID;
                    // Apply to existing locations must give well h the chosen baro location and
                    // the 100 m altitude, as the assertions below check.
                    form.Controls.Find("checkBoxApplyToExistingLocations", true).OfType<CheckBox>().Single().Checked = true;
                    form.Controls.Find("UserControlGravityAndWaterDensity", true).OfType<UserControlGravityAndWaterDensitySettings>().Single().TextBoxAltitudeValue.Text = "100";
                    form.Controls.Find("buttonApply", true).OfType<Button>().Single().PerformClick();
                }
            }
            finally
            {
                FormDefaultBaroCompensationOption.LocationBarometerChanged -= panel;
            }

            Assert.Equal(baroID, LocationController.GetInstance().GetExistingLocation("well h").BaroLocationID);
            Assert.Equal(100, LocationController.GetInstance().GetBaroCompensationParameters(LocationController.GetInstance().GetExistingLocation("well h").ID).AltitudeValue, 4);
            // The chosen barometer is also stored in the project's default options.
            Assert.Equal(baroID, LocationController.GetInstance().GetDefaultBaroCompensationOptions(ProjectController.Instance.TempProject.ProjectID).BaroLocationID);
        }
    }
}
