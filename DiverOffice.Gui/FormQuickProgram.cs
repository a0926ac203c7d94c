using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Programs several Divers with the same settings, one after another on the reading unit:
    /// the fixed sample rate, the clock (synchronised to project time), a future start, and the
    /// monitoring point (unchanged, typed in, or looked up by serial number in a CSV file of
    /// "serial number;monitoring point" lines). Closes with DialogResult.Yes when a new
    /// monitoring point was added.
    /// </summary>
    public class FormQuickProgram : Form
    {
        private readonly QuickProgramSettings m_settings = new QuickProgramSettings();
        private readonly LoggerController m_loggerController = LoggerController.GetInstance();
        private readonly NumericUpDown m_numericRate;
        private readonly ComboBox m_comboBoxRateUnit;
        private readonly CheckBox m_checkBoxSyncTime;
        private readonly DateTimePicker m_dateTimePickerStart;
        private readonly ComboBox m_comboBoxMPType;
        private readonly TextBox m_textBoxMonitoringPoint;
        private readonly ListView m_listViewProgrammed;
        private readonly Dictionary<string, string> m_monitoringPointsFromFile = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private bool m_newLocationAdded;

        public FormQuickProgram()
        {
            Text = "Quick program";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 420);

            m_numericRate = new NumericUpDown { Minimum = 1, Maximum = 99, Value = m_settings.SampleMethodRate, Width = 60 };
            m_comboBoxRateUnit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
            m_comboBoxRateUnit.Items.AddRange(new object[] { AppStrings.appSampleRateUnitHour, AppStrings.appSampleRateUnitMinute, AppStrings.appSampleRateUnitSecond });
            m_comboBoxRateUnit.SelectedIndex = (int)m_settings.SampleMethodRateUnit;
            m_checkBoxSyncTime = new CheckBox { Text = "Synchronise the Diver's clock with project time", Checked = m_settings.SyncDiverTime, AutoSize = true };
            m_dateTimePickerStart = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Value = m_settings.FutureStartDateTime, Width = 160 };
            m_comboBoxMPType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            m_comboBoxMPType.Items.AddRange(new object[] { AppStrings.appQuickProgramSettingMPTypeFile, AppStrings.appQuickProgramSettingMPTypeManual, AppStrings.appQuickProgramSettingMPTypeNoChange });
            m_comboBoxMPType.SelectedIndex = (int)QuickProgramSettingsMPType.NoChange;
            m_textBoxMonitoringPoint = new TextBox { Width = 160, MaxLength = 20 };
            var buttonFile = new Button { Text = "CSV file...", AutoSize = true };
            buttonFile.Click += ButtonFile_Click;

            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3, Padding = new Padding(6) };
            table.Controls.Add(new Label { Text = AppStrings.appQuickProgramSettingsRecordInterval, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(m_numericRate);
            table.Controls.Add(m_comboBoxRateUnit);
            table.Controls.Add(new Label { Text = AppStrings.appQuickProgramSettingsStartTime, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(m_dateTimePickerStart);
            table.Controls.Add(m_checkBoxSyncTime);
            table.Controls.Add(new Label { Text = "Monitoring point:", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(m_comboBoxMPType);
            var panelMP = new FlowLayoutPanel { AutoSize = true, Margin = Padding.Empty };
            panelMP.Controls.Add(m_textBoxMonitoringPoint);
            panelMP.Controls.Add(buttonFile);
            table.Controls.Add(panelMP);

            m_listViewProgrammed = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            m_listViewProgrammed.Columns.Add(AppStrings.appQuickProgramSettingsSerialNumber, 140);
            m_listViewProgrammed.Columns.Add("Monitoring point", 140);
            m_listViewProgrammed.Columns.Add(AppStrings.appQuickProgramSettingsProgrammed, 240);

            var buttonProgram = new Button { Text = "Program connected Diver", AutoSize = true };
            buttonProgram.Click += ButtonProgram_Click;
            var buttonClose = new Button { Text = "Close" };
            buttonClose.Click += (sender, e) => Close();
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(buttonClose);
            panelBottom.Controls.Add(buttonProgram);
            Controls.Add(m_listViewProgrammed);
            Controls.Add(table);
            Controls.Add(panelBottom);
            CancelButton = buttonClose;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            DialogResult = m_newLocationAdded ? DialogResult.Yes : DialogResult.No;
            base.OnFormClosing(e);
        }

        private void ButtonFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "csv files (*.csv)|*.csv|txt files (*.txt)|*.txt" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                m_monitoringPointsFromFile.Clear();
                foreach (string line in File.ReadAllLines(dialog.FileName))
                {
                    string[] fields = line.Split(';', ',', '\t');
                    if (fields.Length >= 2 && fields[0].Trim().Length > 0)
                    {
                        m_monitoringPointsFromFile[fields[0].Trim()] = fields[1].Trim();
                    }
                }
                m_settings.LatestCSV = dialog.FileName;
                m_textBoxMonitoringPoint.Text = Path.GetFileName(dialog.FileName);
                m_comboBoxMPType.SelectedIndex = (int)QuickProgramSettingsMPType.File;
            }
        }

        private void ButtonProgram_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            string serialNumber = string.Empty;
            string monitoringPoint = string.Empty;
            string status;
            try
            {
                serialNumber = m_loggerController.GetSerialNumber().Trim();
                switch ((QuickProgramSettingsMPType)m_comboBoxMPType.SelectedIndex)
                {
                    case QuickProgramSettingsMPType.File:
                        m_monitoringPointsFromFile.TryGetValue(serialNumber, out monitoringPoint);
                        break;
                    case QuickProgramSettingsMPType.Manual:
                        monitoringPoint = m_textBoxMonitoringPoint.Text.Trim();
                        break;
                }
                if (!string.IsNullOrEmpty(monitoringPoint))
                {
                    var (valid, reason) = LocationController.IsValidLocationName(monitoringPoint);
                    if (!valid)
                    {
                        throw new QuickProgramException(reason);
                    }
                    m_loggerController.WriteLocation(monitoringPoint);
                }

                var rateUnit = (LoggerSampleRateUnit)m_comboBoxRateUnit.SelectedIndex;
                m_loggerController.WriteSampleMethod(m_settings.SampleMethodValue);
                m_loggerController.WriteSampleRate(m_numericRate.Value.ToString(), rateUnit);
                if (m_checkBoxSyncTime.Checked)
                {
                    m_loggerController.SyncClock(ProjectController.Instance.GetProjectTime(), ProjectController.Instance.GetUtcOffsetFromProjectTime());
                }
                m_loggerController.StartLoggerInFuture(m_dateTimePickerStart.Value);
                m_newLocationAdded = m_loggerController.AddLoggerLocation(out var _) || m_newLocationAdded;
                status = QuickProgramSettingsStatus.Finished;
            }
            catch (Exception ex)
            {
                status = AppStrings.appQuickProgramSettingsError + " " + ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            m_listViewProgrammed.Items.Insert(0, new ListViewItem(new[] { serialNumber, monitoringPoint ?? string.Empty, status }));
        }
    }
}
