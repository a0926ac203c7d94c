/*
 * Reads the whole file into a DataTable at construction, shows it in a read-only preview grid, and
 * saves it through ImportingController.SaveBaroData when OK is pressed with a valid
 * monitoring-point name that is not yet in use. The table keeps its temperature column only when
 * every parsed row has a temperature, and m_numberOfChannels (1 or 2) records that choice for both
 * the temperature unit box and the save. OK is disabled when no line could be parsed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Imports barometric data from a CSV or text file as a new barometer monitoring point.
    /// Each line holds a date and time, the pressure and optionally the temperature, separated by
    /// ';', ',' or a tab; lines that don't start with a date (headers) are skipped. After OK
    /// m_dataSeriesId is the new series, or -999 when nothing was created.
    /// </summary>
    public class FormImportBaroData : Form
    {
        public int m_dataSeriesId = -999;

        private readonly DataTable m_data;
        private readonly int m_numberOfChannels;
        private readonly TextBox m_textBoxLocation;
        private readonly ComboBox m_comboBoxPressureUnit;
        private readonly ComboBox m_comboBoxTemperatureUnit;

        public FormImportBaroData(string file)
        {
            Text = AppStrings.appImportBaroDataTitle;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 440);

            // The file is parsed before the unit boxes are built, because the temperature box is
            // enabled from the channel count that parsing yields.
            m_data = ReadFile(file, out m_numberOfChannels);

            ApplicationUnitController units = ApplicationUnitController.GetInstance();
            m_textBoxLocation = new TextBox { Width = 250, MaxLength = 20, Text = Path.GetFileNameWithoutExtension(file) };
            // The default pressure unit is the barometric unit whose export name matches the
            // current Diver pressure unit, looked up by name across the two unit collections.
            m_comboBoxPressureUnit = UnitComboBox(units.BarometricPressureUnits, units.BarometricPressureUnits.GetApplicationUnit(units.CurrentApplicationUnits.DiverPressureUnit.ExportName).UnitID);
            m_comboBoxTemperatureUnit = UnitComboBox(units.TemperatureUnits, units.CurrentApplicationUnits.TemperatureUnit.UnitID);
            m_comboBoxTemperatureUnit.Enabled = m_numberOfChannels > 1;

            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(6) };
            table.Controls.Add(new Label { Text = "Monitoring point:", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(m_textBoxLocation);
            table.Controls.Add(new Label { Text = "Pressure unit:", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(m_comboBoxPressureUnit);
            table.Controls.Add(new Label { Text = "Temperature unit:", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(m_comboBoxTemperatureUnit);

            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = m_data, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // Grid headers show the DataTable captions set in ReadFile instead of the column
            // names.
            grid.ColumnAdded += (sender, e) => e.Column.HeaderText = m_data.Columns[e.Column.DataPropertyName].Caption;
            // With no parsed rows OK stays disabled, so this form never passes an empty table to
            // SaveBaroData.
            var buttonOk = new Button { Text = "OK", Enabled = m_data.Rows.Count > 0 };
            buttonOk.Click += ButtonOk_Click;
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(buttonCancel);
            panelBottom.Controls.Add(buttonOk);
            Controls.Add(grid);
            Controls.Add(table);
            Controls.Add(panelBottom);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private static ComboBox UnitComboBox(ApplicationUnitCollectionInOneCategory units, int selectedUnitId)
        {
            var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            comboBox.DisplayMember = units.DisplayMemberInDataTable;
            comboBox.ValueMember = units.ValueMemberInDataTable;
            comboBox.DataSource = units.AllUnits.Copy();
            // Each box gets its own copy of the unit table and its own BindingContext, so the two
            // boxes don't share a position and the selection can be set before the box is placed
            // on a form.
            comboBox.BindingContext = new BindingContext();
            comboBox.SelectedValue = selectedUnitId;
            // If the wanted unit ID isn't in the list, the first unit is chosen instead of leaving
            // nothing selected.
            if (comboBox.SelectedIndex < 0 && comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
            return comboBox;
        }

        /// <summary>
        /// Reads the rows into a table with the columns SaveBaroData reads: timestamp, pressure
        /// and, when every row has one, temperature; their captions head the preview grid.
        /// </summary>
        private static DataTable ReadFile(string file, out int numberOfChannels)
        {
            var table = new DataTable();
            table.Columns.Add("timestamp", typeof(DateTime)).Caption = AppStrings.appDateTime;
            table.Columns.Add("pressure", typeof(double)).Caption = AppStrings.appParameterPressureName;
            table.Columns.Add("temperature", typeof(double)).Caption = AppStrings.appParameterTemperatureName;
            bool allTemperatures = true;

            foreach (string line in File.ReadAllLines(file))
            {
                // The first of ';', tab and ',' found in a line becomes that line's separator, so
                // "x;1013,2;8,5" splits on ';' even though it also holds commas; the fields are
                // then stripped of spaces and quotes.
                char separator = new[] { ';', '\t', ',' }.FirstOrDefault(c => line.IndexOf(c) >= 0);
                // A line with no separator becomes a single field, which may still parse as a date
                // but then has no pressure and is skipped.
                string[] fields = separator == '\0' ? new[] { line } : line.Split(separator).Select(f => f.Trim().Trim('"')).ToArray();
                int next = 2;
                DateTime timestamp;
                // The date and the time may stand in two columns.
                if (fields.Length < 3 || !TryParseDate(fields[0] + " " + fields[1], out timestamp))
                {
                    // Falls back to a date in the first field alone, with the pressure in the
                    // second field (next = 1); a header line fails both attempts and is skipped.
                    if (!TryParseDate(fields[0], out timestamp))
                    {
                        continue;
                    }
                    next = 1;
                }
                double pressure, temperature;
                // A missing or unreadable pressure drops the whole line.
                if (fields.Length <= next || !TryParseNumber(fields[next], separator, out pressure))
                {
                    continue;
                }
                DataRow row = table.NewRow();
                row["timestamp"] = timestamp;
                row["pressure"] = pressure;
                // Temperature is optional on each row, but one row without it clears
                // allTemperatures and so removes the column for the whole file.
                if (fields.Length > next + 1 && TryParseNumber(fields[next + 1], separator, out temperature))
                {
                    row["temperature"] = temperature;
                }
                else
                {
                    allTemperatures = false;
                }
                table.Rows.Add(row);
            }

            // Two channels need at least one row and a temperature on every row, so an empty file
            // counts as one channel.
            numberOfChannels = allTemperatures && table.Rows.Count > 0 ? 2 : 1;
            if (numberOfChannels == 1)
            {
                table.Columns.Remove("temperature");
            }
            return table;
        }

        private static bool TryParseDate(string text, out DateTime value)
        {
            // The current culture is tried first and the invariant culture second, so timestamps
            // in either form are accepted.
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
        }

        /// <summary>
        /// A decimal comma is read as a point, except in files whose fields are separated by
        /// commas.
        /// </summary>
        private static bool TryParseNumber(string text, char separator, out double value)
        {
            if (separator != ',')
            {
                // With ';' as separator "1013,25" becomes "1013.25"; with ',' as separator the
                // commas have already split the fields.
                text = text.Replace(',', '.');
            }
            // Parsing is always invariant with NumberStyles.Float, so the point is the decimal
            // mark and thousands separators are rejected.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // The name is trimmed once, so the validation, the duplicate check and the save all
            // see the same text.
            string locationName = m_textBoxLocation.Text.Trim();
            // IsValidLocationName returns a tuple whose message explains the rejection and is
            // shown as it stands.
            var (valid, errorMessage) = LocationController.IsValidLocationName(locationName);
            if (!valid)
            {
                MessageBox.Show(errorMessage, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (LocationController.GetInstance().DoesLocationNameExist(locationName))
            {
                MessageBox.Show(AppStrings.appMsgErrLocationAlreadyExist, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                // Both boxes' selected values are passed as strings; the temperature unit is sent
                // even when its box is disabled for a one-channel file.
                var importSetting = new BaroImportSetting
                {
                    PressureType = m_comboBoxPressureUnit.SelectedValue.ToString(),
                    TemperatureType = m_comboBoxTemperatureUnit.SelectedValue.ToString()
                };
                // DialogResult is set only after SaveBaroData returns, so after an error the
                // dialog stays open and m_dataSeriesId keeps its earlier value.
                m_dataSeriesId = ImportingController.Instance.SaveBaroData(m_data, m_numberOfChannels, locationName, importSetting);
                DialogResult = DialogResult.OK;
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
