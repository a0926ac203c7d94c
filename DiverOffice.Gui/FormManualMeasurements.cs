/*
 * Edits one manual measurement in a dialog. The form keeps a single ManualMeasurement instance,
 * data-bound to the value box and to the unit and location labels, while the date and time pickers
 * are synced by hand through their ValueChanged handlers. A caller loads values with
 * NewAndEditManualMeasurement, and Save hands the instance to the controller singleton and closes
 * the dialog with DialogResult.OK.
 */
using DiverOffice.BL;
using DiverOffice.Gui.Controls;
using System;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    public partial class FormManualMeasurements : Form
    {
        /// <summary>
        /// Created once and never replaced, since every binding set up in the constructor points at
        /// this instance.
        /// </summary>
        private ManualMeasurement manualMeasurement;

        public FormManualMeasurements()
        {
            InitializeComponent();

            manualMeasurement = new ManualMeasurement();

            // Formatting is enabled, so values are converted between the box's DecimalValue and
            // the object's Value through the binding.
            Binding bindValue = new Binding("DecimalValue", manualMeasurement, "Value", true);
            decimalTextBoxManualMeasurement.DataBindings.Add(bindValue);

            RefreshDateTimePicker(manualMeasurement);
            Binding bindManualMeasurementUnit = new Binding("Text", manualMeasurement, "GuiUnit", true);
            labelManualMeasurementUnit.DataBindings.Add(bindManualMeasurementUnit);

            Binding bindValueLocationName = new Binding("Text", manualMeasurement, "LocationName", true);
            labelLocationValue.DataBindings.Add(bindValueLocationName);

            // Runs after InitializeComponent, so it overrides the designer's AllowNegative false
            // and null value: the box accepts -1000000 to 1000000 and starts at 0.
            decimalTextBoxManualMeasurement.Maximum = 1000000;
            decimalTextBoxManualMeasurement.Minimum = -1000000;
            decimalTextBoxManualMeasurement.AllowNegative = true;
            decimalTextBoxManualMeasurement.DecimalValue = 0;
        }

        /// <summary>
        /// Update DatetimePicker date and time fields from object.
        /// </summary>
        /// <param name="manualMeasure"></param>
        private void RefreshDateTimePicker(ManualMeasurement manualMeasure)
        {
            // Handlers are detached while the pickers are set, so setting them does not fire
            // ValueChanged and copy the same values back; removing a newly created delegate works
            // because delegates compare equal by target and method.
            this.dateTimePickerDate.ValueChanged -= new System.EventHandler(dateTimePickerDate_ValueChanged);
            this.dateTimePickerTime.ValueChanged -= new System.EventHandler(this.dateTimePickerTime_ValueChanged);

            this.dateTimePickerDate.Value = manualMeasurement.Date;
            this.dateTimePickerTime.Value = manualMeasurement.Time;

            this.dateTimePickerDate.ValueChanged += new System.EventHandler(dateTimePickerDate_ValueChanged);
            this.dateTimePickerTime.ValueChanged += new System.EventHandler(this.dateTimePickerTime_ValueChanged);
        }

        public void NewAndEditManualMeasurement( ManualMeasurement manualMeasure )
        {
            try
            {
                // Copies fields into the existing instance instead of replacing it, which keeps
                // the constructor's bindings attached; Date and Time go first so the unbound
                // pickers are refreshed before the rest.
                manualMeasurement.Date = manualMeasure.Date;
                manualMeasurement.Time = manualMeasure.Time;
                RefreshDateTimePicker(manualMeasurement);
                manualMeasurement.Value = manualMeasure.Value;
                manualMeasurement.GuiUnit = manualMeasure.GuiUnit;
                manualMeasurement.LocationID = manualMeasure.LocationID;
                manualMeasurement.LocationName = manualMeasure.LocationName;
                manualMeasurement.MeasurementID = manualMeasure.MeasurementID;                
            }
            catch (CommunicationException ex)
            {
                ResourceManagerWrapper.ShowCommunicationError(ex);
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        private void buttonLSCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonLSSave_Click(object sender, EventArgs e)
        {
            // An empty box shows a hint and leaves the dialog open without saving.
            if (decimalTextBoxManualMeasurement.Text == string.Empty)
            {
                MessageBox.Show(AppStrings.appMsgEnterNumberToTextBox, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            try
            {
                // If this call throws, the lines setting DialogResult and closing are skipped, so
                // the dialog stays open after the error is shown.
                bool retVal = ManualMeasurementController.GetInstance().SaveAndEditManualMeasurement(manualMeasurement);

                // A false result only shows a message; the dialog still closes with
                // DialogResult.OK.
                if (!retVal)
                {
                    MessageBox.Show(AppStrings.appMsgManualMeasurementFail, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (CommunicationException ex)
            {
                ResourceManagerWrapper.ShowCommunicationError(ex);
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager m = HelpManager.GetInstance();
                m.OpenHelp(this, "Diver-Office_UsersManual.1.21.html");
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
        }

        private void FormManualMeasurements_KeyDown(object sender, KeyEventArgs e)
        {
            // The form receives F1 even when a child control has focus, because the designer sets
            // KeyPreview.
            if (e.KeyCode == Keys.F1)
            {
                buttonHelp_Click(sender, e);
            }
        }

        private void dateTimePickerDate_ValueChanged(object sender, EventArgs e)
        {
            // Date and Time are stored separately, and each picker updates only its own field.
            manualMeasurement.Date = dateTimePickerDate.Value;
        }

        private void dateTimePickerTime_ValueChanged(object sender, EventArgs e)
        {
            manualMeasurement.Time = dateTimePickerTime.Value;
        }
    }
}
