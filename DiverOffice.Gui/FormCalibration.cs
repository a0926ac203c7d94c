/*
 * Lets the user either calibrate a conductivity Diver against chosen reference solutions or
 * restore its factory settings, all through the CalibrationController obtained for the given type
 * id. On the calibrate path, ButtonCalibrate_Click checks the selection and the device type, then
 * calls InitCalibration, Calibrate once per checked solution, and WriteResult, stopping at the
 * first step that returns false. While this runs, the controller's Processing event drives the
 * progress bar and its Calibrating event reports failure reasons. The static
 * CalibrationFailedMessageShown flag is shared by the click handler and the Calibrating handler so
 * that a failed run shows one error box. The mode and solution choices are restored from user
 * settings on Load and saved on FormClosing.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using DiverOffice.BL;

namespace DiverOffice.Gui
{
    public partial class FormCalibration : Form
    {
		private static NLog.Logger nLogger = NLog.LogManager.GetCurrentClassLogger();

		private readonly CalibrationController m_calibrationController;

		public FormCalibration(int typeId)
        {
            InitializeComponent();

            // Cleared so the label shows no leftover text before the first Processing event fills
            // it.
            labelProgressMessage.Text = string.Empty;

			// Get the CalibrationController (Singleton) for the current CtdTypeUser
			m_calibrationController = CalibrationController.GetInstance(typeId);
            // Both handlers write straight to controls, so the controller must raise these events
            // on the UI thread.
            m_calibrationController.Calibrating += CalibrationController_Calibrating;
            m_calibrationController.Processing += CalibrationController_Processing;
        }


		/// <summary>
		/// Handles the Processing event of the CalibrationController control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="ProcessEventArgs"/> instance containing the event data</param>
		private void CalibrationController_Processing(object sender, ProcessEventArgs e)
		{
			// ProgressBar throws ArgumentOutOfRangeException if the value falls outside
			// Minimum..Maximum, which is 0..100 by default, so e.Percent must stay in that range.
			progressBarCalibrating.Value = e.Percent;
			labelProgressMessage.Text = e.Message;
			// The click handler waits for each controller call to return, so without pumping
			// messages here the new percentage and text would not be painted until the whole run
			// ends.
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Handles the Click event of the ButtonCalibrate control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data</param>
		private void ButtonCalibrate_Click(object sender, EventArgs e)
        {
			// Resets the bar so a second run does not start from where the last one stopped.
			progressBarCalibrating.Value = 0;

            if (radioButtonUserCalibration.Checked)
            {
				// Reset Message
				CalibrationController.CalibrationFailedMessageShown = false;
                try
                {
					// At least one reference solution must be ticked, or nothing would be
					// calibrated.
					if (!checkBoxSolution1Point413.Checked &&
                        !checkBoxSolution5Point000.Checked &&
                        !checkBoxSolution12Point88.Checked &&
                        !checkBoxSolution80Point00.Checked)
                    {
                        MessageBox.Show(AppStrings.appMsgCalibrationSelectSolution, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }

					// Get the Ctd Codename (Conductivity that tells us if the user could use the conductivity calibration)
					var (conductivity, conductivityPressureCompensated, twoStepCalibration) = m_calibrationController.IsCeramicCtdDiver();

                    // The tuple tells which calibration kinds the device supports; if none is
                    // true, the device cannot be calibrated here.
                    if (!conductivity && !conductivityPressureCompensated && !twoStepCalibration)
                    {
                        MessageBox.Show(AppStrings.appMsgNotCTDDIver, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    // Show Warning Read & Store in Diver before calibration
                    if ((conductivity || conductivityPressureCompensated) && (MessageBox.Show(AppStrings.appMsgCalibrationWarning, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.Yes))
                    {
                        return;
                    }

                    // The finally block re-enables the form on every exit after this point,
                    // including exceptions and the success path that calls Close.
                    EnableForm(false);

                    // Each step runs only while ok is still true, and the solutions go in a fixed
                    // ascending order whatever the tick order. For example, with 5.000 and 80.00
                    // ticked and Calibrate(5.000) returning false, the 80.00 step and WriteResult
                    // are both skipped.
                    var ok = m_calibrationController.InitCalibration();
                    if (checkBoxSolution1Point413.Checked && ok)
                    {
                        nLogger.Info("Calibrating 1.413 mS/cm solution.");
						// The enum value is divided by 1000 and shown with three decimals, the
						// same formatting FormCalibration_Load uses for the checkbox text, so the
						// prompt names the solution exactly as the user ticked it.
						MessageBox.Show(string.Format(AppStrings.appMsgCalibrationImmerseSolution, ((double)CalibrationSolution.Solution1Point413 / 1000).ToString("F3", CultureInfo.CurrentCulture) ?? ""), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        ok = m_calibrationController.Calibrate(CalibrationSolution.Solution1Point413);
                    }

                    if (checkBoxSolution5Point000.Checked && ok)
                    {
                        nLogger.Info("Calibrating 5.000 mS/cm solution.");
						MessageBox.Show(string.Format(AppStrings.appMsgCalibrationImmerseSolution, ((double)CalibrationSolution.Solution5Point000 / 1000).ToString("F3", CultureInfo.CurrentCulture) ?? ""), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        ok = m_calibrationController.Calibrate(CalibrationSolution.Solution5Point000);
                    }

                    if (checkBoxSolution12Point88.Checked && ok)
                    {
                        nLogger.Info("Calibrating 12.88 mS/cm solution.");
						// Two decimals here and for 80.00, matching the checkbox text set in
						// FormCalibration_Load.
						MessageBox.Show(string.Format(AppStrings.appMsgCalibrationImmerseSolution, ((double)CalibrationSolution.Solution12Point88 / 1000).ToString("F2", CultureInfo.CurrentCulture) ?? ""), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        ok = m_calibrationController.Calibrate(CalibrationSolution.Solution12Point88);
                    }

                    if (checkBoxSolution80Point00.Checked && ok)
                    {
                        nLogger.Info("Calibrating 80.00 mS/cm solution.");
						MessageBox.Show(string.Format(AppStrings.appMsgCalibrationImmerseSolution, ((double)CalibrationSolution.Solution80Point00 / 1000).ToString("F2", CultureInfo.CurrentCulture) ?? ""), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        ok = m_calibrationController.Calibrate(CalibrationSolution.Solution80Point00);
                    }

                    // When a Calibrate step has returned false, this handler shows nothing itself;
                    // any explanation comes from the Calibrating event handler.
                    if (ok)
                    {
                        // The result is written only after every selected solution has succeeded.
                        ok = m_calibrationController.WriteResult();
                        if (ok)
                        {
							MessageBox.Show(AppStrings.appMsgCalibrationSuccess, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            Close();
                        }
                        else if (!CalibrationController.CalibrationFailedMessageShown)
                        {
                            // Shown only if the Calibrating handler has not already reported a
                            // failure. The flag is set afterwards so no later message repeats it.
                            MessageBox.Show(AppStrings.appMsgCalibrationFailed, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            CalibrationController.CalibrationFailedMessageShown = true;
                        }
                    }
                }
                catch (CommunicationException ex)
                {
                    // Must stay ahead of the general Exception catch; C# rejects a more specific
                    // catch that follows a more general one.
                    ResourceManagerWrapper.ShowCommunicationError(ex);
                }
                catch (Exception ex)
                {
                    ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
                }
                finally
                {
                    EnableForm(true);
                }
            }
            else
            {
                try
                {
                    EnableForm(false);

                    // The factory path skips the solution and device-type checks of the calibrate
                    // path and relies on the controller raising exceptions to report failure.
                    m_calibrationController.RestoreFactorySettings();
					MessageBox.Show(AppStrings.appMsgSettingsRestoredSucessfully, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    Close();
                }
                catch (CustomBLException ex)
                {
                    // The exception message is passed as both arguments of the custom error
                    // display.
                    ResourceManagerWrapper.ShowCustomError(ex.Message, ex.Message, ex);
                }
                catch (CommunicationException ex)
                {
                    ResourceManagerWrapper.ShowCommunicationError(ex);
                }
                catch (Exception ex)
                {
                    ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
                }
                finally
                {
                    EnableForm(true);
                }
            }
        }

        /// <summary>
        /// Enables the form.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableForm(bool enable)
        {
            // The progress bar and message label are visible only while the form is disabled, so
            // they appear just for the length of a run.
            Cursor = enable ? Cursors.Default : Cursors.WaitCursor;
            buttonCalibrate.Enabled = enable;
            buttonClose.Enabled = enable;
            progressBarCalibrating.Visible = !enable;
            labelProgressMessage.Visible = !enable;
            groupBoxFactorySettings.Enabled = enable;
            groupBoxUserCalibration.Enabled = enable;
            // Pumps messages so the disabled state and wait cursor are painted before the long
            // synchronous work begins.
            System.Windows.Forms.Application.DoEvents();
        }

		/// <summary>
		/// Handles the Calibrating event of the CalibrationController_CalibrateCTDEvent control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CalibrationEventArgs"/> instance containing the event data.</param>
		private void CalibrationController_Calibrating(object sender, CalibrationEventArgs e)
        {
            // Shows at most one failure box per run, sharing the static flag with
            // ButtonCalibrate_Click, which resets it at the start of each run and checks it after
            // WriteResult.
            if (!CalibrationController.CalibrationFailedMessageShown)
            {
                var message = $"{AppStrings.appMsgCalibrationFailed}\r\n";
                switch (e.Reason)
                {
                    case CalibrationEventArgs.CalibrationError.WrongSolution:
                        message += AppStrings.appMsgCalibrationWrongSolution;
                        break;
                    case CalibrationEventArgs.CalibrationError.MeasurementNotStable:
                        message += AppStrings.appMsgCalibrationMeasurementNotStable;
                        break;
                    case CalibrationEventArgs.CalibrationError.TemperatureOutOfRange:
                        // The temperature message depends on the current application unit: only a
                        // GuiName of exactly "Celsius" gets the Celsius text, and any other unit
                        // gets the Fahrenheit one.
                        var applicationUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.TemperatureUnit;
                        message += applicationUnit.GuiName == "Celsius"
                            ? AppStrings.appMsgCalibrationTemperatureCelsiusOutOfRange
                            : AppStrings.appMsgCalibrationTemperatureFahrenheitOutOfRange;
                        break;
                    default:
                        message = string.Empty;
                        break;
                }
                MessageBox.Show(message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                CalibrationController.CalibrationFailedMessageShown = true;
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ButtonCloseForm_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // Any failure to open the manual, whatever its cause, is reported to the user as a
                // missing help file.
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.67.html");
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// F1 reaches this handler even when a child control has focus, because KeyPreview is set
        /// on the form.
        /// </summary>
        private void FormCalibration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ButtonHelp_Click(sender, e);
            }
        }

        /// <summary>
        /// Re-entry guard for the two radio buttons, which sit in separate group boxes and so are
        /// not made mutually exclusive by WinForms. When the user checks Factory, its handler sets
        /// the flag and unchecks User. User's nested CheckedChanged sees the flag, clears it and
        /// returns, and then the outer handler updates the controls. The guard relies on the other
        /// button's state actually changing; if it does not, no nested event fires and the flag
        /// stays set until the next change.
        /// </summary>
        private bool checkAction;

        private void RadioButtonUserCalibration_CheckedChanged(object sender, EventArgs e)
        {
            if (checkAction)
            {
                checkAction = false;
                return;
            }
            checkAction = true;
            radioButtonFactorySettings.Checked = false;
            SetRadioButtonsStatus();
        }

        private void RadioButtonFactorySettings_CheckedChanged(object sender, EventArgs e)
        {
            if (checkAction)
            {
                checkAction = false;
                return;
            }
            checkAction = true;
            radioButtonUserCalibration.Checked = false;
            SetRadioButtonsStatus();
        }

        /// <summary>
        /// The solution checkboxes are usable only in user-calibration mode, and label1 only in
        /// factory mode.
        /// </summary>
        private void SetRadioButtonsStatus()
        {
            checkBoxSolution12Point88.Enabled = radioButtonUserCalibration.Checked;
            checkBoxSolution1Point413.Enabled = radioButtonUserCalibration.Checked;
            checkBoxSolution5Point000.Enabled = radioButtonUserCalibration.Checked;
            checkBoxSolution80Point00.Enabled = radioButtonUserCalibration.Checked;
            label1.Enabled = radioButtonFactorySettings.Checked;
        }

        /// <summary>
        /// The checkbox captions come from the enum values divided by 1000, formatted in the
        /// current culture, so the decimal separator follows the user's locale.
        /// </summary>
        private void FormCalibration_Load(object sender, EventArgs e)
        {
            checkBoxSolution1Point413.Text = ((double)CalibrationSolution.Solution1Point413 / 1000).ToString("F3", CultureInfo.CurrentCulture) + " mS/cm";
            checkBoxSolution5Point000.Text = ((double)CalibrationSolution.Solution5Point000 / 1000).ToString("F3", CultureInfo.CurrentCulture) + " mS/cm";
            checkBoxSolution12Point88.Text = ((double)CalibrationSolution.Solution12Point88 / 1000).ToString("F2", CultureInfo.CurrentCulture) + " mS/cm";
            checkBoxSolution80Point00.Text = ((double)CalibrationSolution.Solution80Point00 / 1000).ToString("F2", CultureInfo.CurrentCulture) + " mS/cm";
            // Setting Checked here can raise the CheckedChanged handlers and their re-entry guard,
            // so label1 is set explicitly afterwards rather than left to those handlers.
            radioButtonUserCalibration.Checked = Properties.Settings.Default.ctdCalUser;
            radioButtonFactorySettings.Checked = !Properties.Settings.Default.ctdCalUser;
            label1.Enabled = radioButtonFactorySettings.Checked;
            checkBoxSolution1Point413.Checked = Properties.Settings.Default.ctdCalSol1413;
            checkBoxSolution5Point000.Checked = Properties.Settings.Default.ctdCalSol5000;
            checkBoxSolution12Point88.Checked = Properties.Settings.Default.ctdCalSol12880;
            checkBoxSolution80Point00.Checked = Properties.Settings.Default.ctdCalSol80000;
        }

        /// <summary>
        /// Runs on every close path, including the Close calls after a successful run, so the last
        /// mode and solution choices are saved for the next time the dialog opens.
        /// </summary>
        private void FormCalibration_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.ctdCalUser = radioButtonUserCalibration.Checked;
            Properties.Settings.Default.ctdCalSol1413 = checkBoxSolution1Point413.Checked;
            Properties.Settings.Default.ctdCalSol5000 = checkBoxSolution5Point000.Checked;
            Properties.Settings.Default.ctdCalSol12880 = checkBoxSolution12Point88.Checked;
            Properties.Settings.Default.ctdCalSol80000 = checkBoxSolution80Point00.Checked;
            Properties.Settings.Default.Save();
        }
    }
}
