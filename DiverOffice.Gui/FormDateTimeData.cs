/*
 * Edits a DateTimeData object that the caller passes in. The picker and the text box are filled
 * from it, and only a successful OK writes the new date, time and value back into that same
 * object, so Cancel leaves it unchanged. A DateTime of MinValue counts as unset, and the picker
 * then starts at the current time.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Edits the date, time and value of one measurement (e.g. a discharge) in place; the
    /// caller reads the data back after OK. A new measurement starts at the present time.
    /// </summary>
    public class FormDateTimeData : Form
    {
        private readonly DateTimeData m_data;
        private readonly DateTimePicker m_dateTimePicker;
        private readonly TextBox m_textBoxValue;

        public FormDateTimeData(DateTimeData data)
        {
            m_data = data;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(330, 120);

            // The custom format joins the current culture's short date and long time patterns, so
            // seconds can be edited too; with en-US this gives M/d/yyyy h:mm:ss tt.
            m_dateTimePicker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                Location = new Point(110, 12),
                Width = 200,
                Value = data.DateTime == DateTime.MinValue ? DateTime.Now : data.DateTime
            };
            m_textBoxValue = new TextBox { Location = new Point(110, 44), Width = 120, Text = data.Value.ToString(CultureInfo.CurrentCulture) };
            // OK has no DialogResult of its own; ButtonOk_Click sets one only after the value
            // parses, so a bad entry keeps the dialog open.
            var buttonOk = new Button { Text = "OK", Location = new Point(154, 84) };
            buttonOk.Click += ButtonOk_Click;
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 84) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Date and time:", Location = new Point(12, 15), AutoSize = true },
                m_dateTimePicker,
                new Label { Text = "Value:", Location = new Point(12, 47), AutoSize = true },
                m_textBoxValue,
                new Label { Text = data.UnitName, Location = new Point(236, 47), AutoSize = true },
                buttonOk,
                buttonCancel
            });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            decimal value;
            // The value is parsed in the current culture, the same culture used to display it, and
            // NumberStyles.Number accepts a sign and thousands separators; on failure the text is
            // selected for correction and nothing is written back.
            if (!decimal.TryParse(m_textBoxValue.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
            {
                m_textBoxValue.Focus();
                m_textBoxValue.SelectAll();
                return;
            }
            m_data.DateTime = m_dateTimePicker.Value;
            m_data.Value = value;
            DialogResult = DialogResult.OK;
        }
    }
}
