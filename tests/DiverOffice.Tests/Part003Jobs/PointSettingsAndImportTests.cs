/*
 * Drives a point's Diver settings, field settings and location panels, the number and decimal
 * boxes, the manual measurement dialog and the barometric and location settings import dialogs.
 * Each test builds the control or form and shows it so its handles exist, then sets its child
 * controls or calls its private handlers by reflection. It then checks both what the control shows
 * and what LocationController, DataController or ManualMeasurementController hold afterwards.
 * Tests that expect cm or cm H2O call FirstStartUnits before any control or dialog is made, so
 * those units are what the controls read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Gui.Controls;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// A point's Diver settings panel, and the barometric data and location settings imports with
    /// the program's units (cm, cm H2O).
    /// </summary>
    [Collection("Database")]
    public class PointSettingsAndImportTests : BLDatabase
    {
        /// <summary>
        /// The units the Units dialog saves at the first start: cm, cm H2O, °C, mS/cm, m.
        /// </summary>
        internal static void FirstStartUnits()
        {
            // The cm results further on rely on this call coming first: a cable length of 1.5 m
            // shows as 150, and the import dialogs' unit boxes read "cm".
            ApplicationUnitController.GetInstance().SaveApplicationUnits(2, 2, 1, 1, 1);
        }

        [Fact]
        public void DiverSettingsPanel_ShowsTheSampleMethodOfThePointsDiver()
        {
            // The point "well s" and its Diver exist only through this import; the panel reads the
            // sample method from that point's logger settings.
            ImportMon("well s", "..00-A1234  214", 1030, 1031);
            using (var form = new Form())
            {
                var panel = new UserControlLoggerSettings();
                form.Controls.Add(panel);
                // Shown before Initialize and PopulateDataWithLoggerSettings, so the panel's combo
                // boxes have handles when they are filled, as in the program.
                form.Show();
                panel.Initialize();
                panel.PopulateDataWithLoggerSettings(LocationController.GetInstance().GetExistingLocation("well s").ID);
                // SelectedValue may be null or padded; the null-conditional Trim makes a null
                // compare unequal to "T" instead of throwing.
                Assert.Equal("T", ((string)panel.Controls.Find("comboBoxSampleMethod", true).OfType<ComboBox>().Single().SelectedValue)?.Trim());
            }
        }

        [Fact]
        public void FieldSettingsPanel_AfterRefreshSetsTheSequenceNumberInTheCurrentController()
        {
            ImportMon("well f", "..00-A1234  214", 1030);
            using (var form = new Form())
            {
                var panel = new UserControlDiverFieldSettings();
                form.Controls.Add(panel);
                form.Show();
                // Toolbar Refresh, then the tree's point is shown in the panel.
                LocationController.DisposeInstanceIfExists();
                int id = LocationController.GetInstance().GetExistingLocation("well f").ID;
                panel.PopulateDataWithDiverFieldSettings(id);
                // Setting NumericValue alone stores nothing; the number reaches the point only
                // through the Apply click on the next line.
                panel.Controls.Find("numericTextBoxSequenceNo", true).OfType<NumericTextBox>().Single().NumericValue = 4;
                panel.Controls.Find("buttonApplySequenceNumber", true).OfType<Button>().Single().PerformClick();
                // Read back from the current controller's project list, which is the list the rest
                // of the program sees after the refresh.
                Assert.Equal(4, LocationController.GetInstance().AllLocationsInCurrentProject.Single(l => l.ID == id).DiverFieldSequenceNumber);
            }
        }

        [Fact]
        public void FieldSettingsPanel_AnotherSettingDoesNotStoreAnUnappliedSequenceNumber()
        {
            ImportMon("well n", "..00-A1234  214", 1030);
            using (var form = new Form())
            {
                var panel = new UserControlDiverFieldSettings();
                form.Controls.Add(panel);
                form.Show();
                int id = LocationController.GetInstance().GetExistingLocation("well n").ID;
                panel.PopulateDataWithDiverFieldSettings(id);
                panel.Controls.Find("numericTextBoxSequenceNo", true).OfType<NumericTextBox>().Single().NumericValue = 4;
                // Changing another field stores the point at once: its 5 arrives as 5.0 in the
                // stored difference, while the sequence number typed just before stays unapplied.
                panel.Controls.Find("decimalTextBoxDifferenceDiverProjectTime", true).OfType<DecimalTextBox>().Single().DecimalValue = 5m;

                Location stored = LocationController.GetInstance().GetLocation(id);
                Assert.Equal(5.0, stored.DiverFieldMaxProjectTimeAndDiverTimeDifference);
                // Null because the typed 4 was never applied, even though the point was saved by
                // the other field.
                Assert.Null(stored.DiverFieldSequenceNumber);
                // Applied, so that leaving the panel asks nothing.
                panel.Controls.Find("buttonApplySequenceNumber", true).OfType<Button>().Single().PerformClick();
            }
        }

        [Fact]
        public void LocationPanel_CancelShowsAndKeepsTheLengthsInTheProgramsUnit()
        {
            ImportMon("well l", "..00-A1234  214", 1030);
            FirstStartUnits();
            LocationController locations = LocationController.GetInstance();
            Location well = locations.GetExistingLocation("well l");
            // Stored in metres so that the panel has to convert it: 1.5 m at the first-start unit
            // cm is 150.
            well.CableLength = new ValueUnit(1.5, "m");
            locations.ModifyLocation(well);
            using (var form = new Form())
            {
                var panel = new UserControlLocation();
                form.Controls.Add(panel);
                form.Show();
                // The finally runs DisableEvents even when an assertion fails, so the panel is
                // unhooked from the static event before the next test.
                try
                {
                    panel.StartUserControlLocation(well.ID);
                    // Cancel reloads the point into the panel; the lengths it shows must still be
                    // in cm and must not be shown again in the stored metres.
                    typeof(UserControlLocation).GetMethod("ButtonLSCancel_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { null, EventArgs.Empty });

                    Assert.Equal(150m, Convert.ToDecimal(panel.Controls.Find("decimalTextBoxtCableLength", true).OfType<DecimalTextBox>().Single().DecimalValue));
                    ValueUnit stored = LocationController.GetInstance().GetLocation(well.ID).CableLength;
                    // Converted back to the program's length unit, the stored value must still be
                    // 1.5 m, that is 150 cm, to six decimals, so Cancel wrote nothing changed.
                    Assert.Equal(150, UnitConvertWrapper.ConvertValueUnitToApplicationUnit(stored, ParameterType.LengthDimension).Value, 6);
                }
                finally
                {
                    // The panel listens to a static event of the default compensation dialog.
                    typeof(UserControlLocation).GetMethod("DisableEvents", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, null);
                }
            }
        }

        /// <summary>
        /// A number box that takes negatives, as the calculated cable length: minus replaces the
        /// number with a lone sign, and plus then drops the sign; the clipboard keys take the empty box.
        /// </summary>
        [Fact]
        public void NumberBox_MinusClearsTheValueAndPlusThenClearsTheBox()
        {
            using (var form = new Form())
            {
                var box = new NumericTextBox { AllowNegative = true };
                form.Controls.Add(box);
                form.Show();
                // Starts from a real value so that the minus key has a number to replace.
                box.NumericValue = 12m;
                TextBox inner = box.Controls.OfType<TextBox>().Single();
                MethodInfo keyPress = typeof(NumericTextBox).GetMethod("tbNumeric_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic);

                // The handler is called directly with the inner TextBox as sender, as its KeyPress
                // event would be. "12" becomes a lone "-", which holds no number, so NumericValue
                // is null.
                keyPress.Invoke(box, new object[] { inner, new KeyPressEventArgs('-') });
                Assert.Equal("-", inner.Text);
                Assert.Null(box.NumericValue);

                // Plus on the lone "-" drops the sign and leaves the box empty.
                keyPress.Invoke(box, new object[] { inner, new KeyPressEventArgs('+') });
                Assert.Equal("", inner.Text);

                // Copy and cut of the empty box leave the clipboard as it is.
                Clipboard.SetText("-");
                // The clipboard was set to "-" just before, so if it still reads "-" afterwards,
                // neither Ctrl+C nor Ctrl+X on the empty box wrote to it.
                MethodInfo keyDown = typeof(NumericTextBox).GetMethod("tbNumeric_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.C) });
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.X) });
                Assert.Equal("-", Clipboard.GetText());
            }
        }

        /// <summary>
        /// A whole-number box, as the sample interval: deleting the first digit of 100 leaves "00".
        /// </summary>
        [Fact]
        public void NumberBox_WithoutDecimalsTakesTheDeletionOfTheFirstDigit()
        {
            using (var form = new Form())
            {
                // NumericScaleOnFocus 0 makes a box with no decimals, as the sample interval uses.
                var box = new NumericTextBox { NumericScaleOnFocus = 0 };
                form.Controls.Add(box);
                form.Show();
                TextBox inner = box.Controls.OfType<TextBox>().Single();
                // Setting the inner Text directly needs no key events; the box's value must follow
                // the text as it changes.
                inner.Text = "100";
                // "00" is what deleting the leading 1 of "100" leaves; the box keeps it and reads
                // it as 0 instead of refusing the edit.
                inner.Text = "00";

                Assert.Equal(0m, box.NumericValue);
                inner.Text = "7";
                Assert.Equal(7m, box.NumericValue);
            }
        }

        /// <summary>
        /// New manual measurement: the box starts at 0, and Save keeps that value without any
        /// typing.
        /// </summary>
        [Fact]
        public void ManualMeasurementDialog_SavesTheShownValueWithoutTyping()
        {
            ImportMon("well m", "..00-A1234  214", 1030);
            int id = LocationController.GetInstance().GetExistingLocation("well m").ID;
            using (var form = new FormManualMeasurements())
            {
                // Filled before Show, as the program opens a new measurement; no value is given,
                // so the box shows its start value.
                form.NewAndEditManualMeasurement(new ManualMeasurement { LocationID = id, LocationName = "well m", GuiUnit = "cm" });
                form.Show();
                // Checked before Save, which would stop on its message box for an empty box.
                Assert.Equal("0", form.Controls.Find("decimalTextBoxManualMeasurement", true).OfType<DecimalTextBox>().Single().Text);

                // Save is called by reflection with a null sender, which the handler must accept.
                typeof(FormManualMeasurements).GetMethod("buttonLSSave_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                // The point was just imported and had no manual measurements, so exactly one row
                // shows that Save stored the shown 0.
                Assert.Equal(1, ManualMeasurementController.GetInstance().GetManualMeasurement(id).Rows.Count);
            }
        }

        /// <summary>
        /// A decimal box, as the manual measurement: the clipboard keys change the text shown and
        /// the value alike.
        /// </summary>
        [Fact]
        public void DecimalBox_ClipboardKeysKeepTheBoxAndTheValueAlike()
        {
            using (var form = new Form())
            {
                var box = new DecimalTextBox { AllowNegative = true };
                form.Controls.Add(box);
                form.Show();
                TextBox inner = box.Controls.OfType<TextBox>().Single();
                MethodInfo keyDown = typeof(DecimalTextBox).GetMethod("TbDecimal_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
                // With 125 in the box, selecting (1, 1) below picks out the "2".
                box.DecimalValue = 125m;

                inner.Select(1, 1);
                // Cut removes the selected "2": the text becomes "15", the value 15, and the
                // clipboard holds "2".
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.X) });
                Assert.Equal("15", inner.Text);
                Assert.Equal(15m, box.DecimalValue);
                Assert.Equal("2", Clipboard.GetText());

                // A lone minus sign holds no value yet.
                inner.Text = "-";
                // The caret sits after the lone sign with nothing selected, so the paste inserts
                // there: "-" plus "2.5" gives "-2.5".
                inner.Select(1, 0);
                Clipboard.SetText("2.5");
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.V) });
                Assert.Equal("-2.5", inner.Text);
                // Selecting the "2" of "-2.5" and pasting "3" replaces it, giving "-3.5", and the
                // value must follow as -3.5.
                inner.Select(1, 1);
                Clipboard.SetText("3");
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.V) });
                Assert.Equal("-3.5", inner.Text);
                Assert.Equal(-3.5m, box.DecimalValue);

                inner.Text = "-";
                // Cutting the whole lone "-" empties the box, leaves its value null, and puts "-"
                // on the clipboard; the check at the end relies on that.
                inner.Select(0, 1);
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.X) });
                Assert.Equal("", inner.Text);
                Assert.Null(box.DecimalValue);

                // With nothing selected, copy and cut leave the box and the clipboard as they are.
                box.DecimalValue = 4m;
                // Only a caret, no selection, so copy and cut have nothing to take.
                inner.Select(1, 0);
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.C) });
                keyDown.Invoke(box, new object[] { inner, new KeyEventArgs(Keys.Control | Keys.X) });
                Assert.Equal("4", inner.Text);
                // Still the "-" from the earlier cut, so neither key wrote the empty selection to
                // the clipboard.
                Assert.Equal("-", Clipboard.GetText());
            }
        }

        /// <summary>
        /// A decimal box from 0 up: 0.5 is typed as "0", "." and "5".
        /// </summary>
        [Fact]
        public void DecimalBox_TakesTypedKeysUpToItsBounds()
        {
            using (var form = new Form())
            {
                // Minimum 0 bounds the box from below; the keys typed next all stay at or above
                // it.
                var box = new DecimalTextBox { Minimum = 0m };
                form.Controls.Add(box);
                form.Show();
                TextBox inner = box.Controls.OfType<TextBox>().Single();
                MethodInfo keyPress = typeof(DecimalTextBox).GetMethod("TbDecimal_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic);

                foreach (char key in "0.5")
                {
                    var press = new KeyPressEventArgs(key);
                    // The handler only accepts or refuses a key (Handled stays false if accepted);
                    // it does not insert the character, so the test appends it itself. This means
                    // "0." must be accepted as a step even though it is not yet a whole number.
                    keyPress.Invoke(box, new object[] { inner, press });
                    Assert.False(press.Handled);
                    inner.AppendText(key.ToString());
                }
                // After "0", "." and "5" the text is "0.5", and the value must be the same.
                Assert.Equal(0.5m, box.DecimalValue);
            }
        }

        [Fact]
        public void BaroDataImport_ReadsDateAndTimeColumnsInTheProgramsPressureUnit()
        {
            FirstStartUnits();
            // Tab-separated, with date and time in separate columns, and two records with
            // pressures 1025.0 and 1026.0.
            string file = WriteFile("baro two.txt", "2024-04-02\t00:30:00\t1025.0\n2024-04-02\t01:30:00\t1026.0\n");
            using (var form = new FormImportBaroData(file))
            {
                form.Show();
                ((Button)form.AcceptButton).PerformClick();
                DataSeries series = DataController.GetInstance().GetDataSeries(form.m_dataSeriesId);
                LoggerParameter pressure = series.ParameterList.GetFirstParameter();
                Assert.Equal(2, pressure.Records.Count);
                // The first record keeps 1025 as read, to three decimals, and the range's export
                // unit names the program's pressure unit.
                Assert.Equal(1025, pressure.Records[0].CurrentValue, 3);
                Assert.Equal("cm", pressure.OriginalRange.ExportUnit);
            }
        }

        [Fact]
        public void BaroDataImport_PreviewGridHasPlainHeaders()
        {
            FirstStartUnits();
            // Semicolon-separated, with date and time in one column, then pressure and
            // temperature: three columns in all.
            string file = WriteFile("baro head.txt", "2024-04-02 00:30:00;1025.0;10.5\n");
            using (var form = new FormImportBaroData(file))
            {
                form.Show();
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                // The headers must be exactly the program's strings for date/time, pressure and
                // temperature, in that order and with nothing added.
                Assert.Equal(new[] { AppStrings.appDateTime, AppStrings.appParameterPressureName, AppStrings.appParameterTemperatureName },
                    grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            }
        }

        [Fact]
        public void LocationSettingsImport_UnitBoxesStartOnTheProgramsLengthUnit()
        {
            FirstStartUnits();
            // A header row naming each column, then one point, "well A", with a cable length of
            // 150 and a top of casing of 200.
            string file = WriteFile("points.csv", "Monitoring point,Sequence,Cable length,Top of casing,Action,Sample interval,Instructions,Max difference,Max time difference\nwell A,1,150,200,None,60,none,5,10\n");
            using (var form = new FormImportLocationSettings(file))
            {
                form.Show();
                ComboBox cableLengthSource = form.Controls.Find("comboBoxCableLengthSource", true).OfType<ComboBox>().Single();
                // The source combo boxes are filled only after Show, through the message loop.
                // Messages are pumped until the list has items or 20 seconds pass, and NotEmpty
                // then turns a timeout into a failure.
                for (DateTime end = DateTime.Now.AddSeconds(20); cableLengthSource.Items.Count == 0 && DateTime.Now < end;)
                {
                    Application.DoEvents();
                }
                Assert.NotEmpty(cableLengthSource.Items);
                foreach (string unit in new[] { "comboBoxCableLengthUnitSource", "comboBoxTopOfCasingUnitSource", "comboBoxDifferenceManualDiverUnitSource" })
                {
                    // With lengths in cm, all three unit boxes must start on cm before the user
                    // picks anything.
                    Assert.Equal("cm", form.Controls.Find(unit, true).OfType<ComboBox>().Single().Text);
                }
            }
        }

        /// <summary>
        /// Finish whose save throws in the worker: the error is shown and the dialog stays open
        /// with its buttons back, so the user can try again or cancel.
        /// </summary>
        [Fact]
        public void LocationSettingsImport_AFailedSaveShowsTheErrorAndReturnsTheDialogToIdle()
        {
            FirstStartUnits();
            string file = WriteFile("points save.csv", "Monitoring point,Sequence\nwell A,1\n");
            using (var form = new FormImportLocationSettings(file))
            {
                form.Show();
                ComboBox pointSource = form.Controls.Find("comboBoxMonitoringPoint", true).OfType<ComboBox>().Single();
                // Waits, as in the test above, for the dialog's lists to be filled before moving
                // on.
                for (DateTime end = DateTime.Now.AddSeconds(20); pointSource.Items.Count == 0 && DateTime.Now < end;)
                {
                    Application.DoEvents();
                }
                Type type = typeof(FormImportLocationSettings);
                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // AppStates is a private nested enum, so its SaveData value is found by name. This
                // puts the dialog in the state Finish leaves it in while the worker saves.
                type.GetMethod("SetAppState", flags).Invoke(form, new[] { Enum.Parse(type.GetNestedType("AppStates", flags), "SaveData") });
                string shown = null;
                var timer = new Timer { Interval = 200 };
                // The error box is modal and opens inside the completed handler, so only this
                // timer can reach it. It reads the box's msgbox_text, or null if there is no such
                // field, and closes it so that the handler returns.
                timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f != form).ToList().ForEach(f => { shown = (string)f.GetType().GetField("msgbox_text", flags)?.GetValue(f); f.Close(); });
                timer.Start();
                // A completed event carrying an IOException stands for a save that threw in the
                // worker.
                type.GetMethod("BgWorkerSaveData_RunWorkerCompleted", flags)
                    .Invoke(form, new object[] { null, new System.ComponentModel.RunWorkerCompletedEventArgs(null, new IOException("The disk is full."), false) });
                timer.Stop();

                Assert.Equal("The disk is full.", shown);
                Assert.False(form.IsDisposed);
                // Cancel enabled again shows the dialog is back at rest rather than still in
                // SaveData.
                Assert.True(form.Controls.Find("buttonCancel", true).Single().Enabled);
            }
        }

        /// <summary>
        /// Real-time data > Recalculate cable length, with the barometric pressure entered in m H2O:
        /// the manual measurement plus the Diver pressure less the barometric pressure, in cm.
        /// </summary>
        [Fact]
        public void RealTimeData_RecalculateCableLengthTakesTheBarometricPressureInItsUnit()
        {
            FirstStartUnits();
            ImportMon("well c", "..00-A1234  214", 1030);
            LocationController locations = LocationController.GetInstance();
            LocationLoggerSettings settings = locations.GetLocationLoggerSettings(locations.GetExistingLocation("well c").ID);
            using (var form = new FormRealTimeDiverData("well c", settings, Part007Devices.LoggerControllerTests.ControllerOn(new Part007Devices.FakeDiver())))
            {
                // Each of the four boxes is set directly, without the Diver, so the result depends
                // only on these values.
                form.Controls.Find("comboBoxBarometricPressureUnit", true).OfType<ComboBox>().Single().SelectedValue = 2;   // m H2O
                form.Controls.Find("decimalTextBoxBarometricPressure", true).OfType<DecimalTextBox>().Single().DecimalValue = 10m;
                // Worked example: the barometric 10 m H2O is 1000 cm; the manual measurement 50
                // plus the Diver pressure 1100, less 1000, gives the 150 cm checked below.
                form.Controls.Find("decimalTextBoxDiverPressure", true).OfType<DecimalTextBox>().Single().DecimalValue = 1100m;
                form.Controls.Find("decimalTextBoxManualMeasurement", true).OfType<DecimalTextBox>().Single().DecimalValue = 50m;

                // Called by reflection with a null sender; the handler reads the four boxes and
                // writes the result to the calculated cable length box.
                typeof(FormRealTimeDiverData).GetMethod("ButtonRecalculateCableLength_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, EventArgs.Empty });

                Assert.Equal(150m, (decimal)form.Controls.Find("decimalTextBoxCalculatedCableLength", true).OfType<DecimalTextBox>().Single().DecimalValue);
            }
        }
    }
}
