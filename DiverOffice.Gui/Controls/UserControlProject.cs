/*
 * Shows the shared project's TempProject settings in controls and writes each user change straight
 * back, saving after every change. LoadProject fills the controls while m_isProjectLoading is set,
 * so the change handlers skip writing during that fill. m_projectController is assigned in
 * LoadProject and SetVisibilityAndNameDiverHubProject, and the handlers rely on it being set. Each
 * handler updates one TempProject property and then calls SaveProject, which shows errors instead
 * of throwing. Switching the merge option to automatic goes through a confirmation and a merge
 * dialog, and m_busy stops the handler from running again when it toggles its own radio buttons.
 */
using DiverOffice.BL;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
{
	public partial class UserControlProject : UserControl
	{
		/// <summary>
		/// Each file-name-format combo holds five items (indices 0 to 4), so this is the last one.
		/// The handlers refuse a state where all three combos select it.
		/// </summary>
		private const int INDEX_NONE = 4;

		/// <summary>
		/// True for the whole of LoadProject, so handlers raised by setting controls from code
		/// return without writing to TempProject or saving.
		/// </summary>
		private bool m_isProjectLoading;
		/// <summary>
		/// Re-entry guard for RadioButtonMergeTimeSeries_CheckedChanged, because that handler sets
		/// Checked on its own radio buttons, which raises CheckedChanged again.
		/// </summary>
		private bool m_busy;

		private ProjectController m_projectController;
		private VerticalReferenceDatumController m_verticalReferenceDatumController;

		/// <summary>
		/// Static, so subscribers need no reference to an instance. It is raised once the user has
		/// confirmed the switch to automatic merging.
		/// </summary>
		public static event EventHandler AutoMergeTimeSeriesOptionSelected;

		public UserControlProject()
		{
			this.InitializeComponent();

			this.buttonBrowseProjectFolder.Image = Properties.Resources.OpenFolder16;
		}

		public void LoadProject()
		{
			// Set before any control is touched. Every assignment below can raise a change
			// handler, and the handler must not save half-loaded values.
			m_isProjectLoading = true;
            buttonEditExportSettings.Enabled = false;

            // Load Vertical Reference Datum combobox list.
            m_verticalReferenceDatumController = VerticalReferenceDatumController.GetInstance();
			// Setting DataSource can raise SelectedValueChanged.
			// m_verticalReferenceDatumController is already set at this point, so only the loading
			// flag keeps that handler from saving.
			comboBoxVerticalReferenceDatum.DataSource = m_verticalReferenceDatumController.AllVerticalReferenceDatum.AllDatum;
			comboBoxVerticalReferenceDatum.DisplayMember = m_verticalReferenceDatumController.AllVerticalReferenceDatum.DisplayMemberInDataTable;
			comboBoxVerticalReferenceDatum.ValueMember = m_verticalReferenceDatumController.AllVerticalReferenceDatum.ValueMemberInDataTable;

			// Load project properties.
			m_projectController = ProjectController.Instance;
			labelProjectName.Text = m_projectController.TempProject.ProjectName;
			textBoxProjectFolder.Text = m_projectController.TempProject.ProjectFolder;
			// Stored IDs go straight in as indices, so they must lie in 0..4. A value outside that
			// range makes SelectedIndex throw ArgumentOutOfRangeException.
			comboBoxNameFormat1.SelectedIndex = m_projectController.TempProject.FileNameFormatID1;
			comboBoxNameFormat2.SelectedIndex = m_projectController.TempProject.FileNameFormatID2;
			comboBoxNameFormat3.SelectedIndex = m_projectController.TempProject.FileNameFormatID3;
			checkBoxAutoExport.Checked = m_projectController.TempProject.ExportOnDownload;
			checkBoxDAT.Checked = m_projectController.TempProject.ExportDAT;
			checkBoxCSV.Checked = m_projectController.TempProject.ExportCSV;
			checkBoxMON.Checked = m_projectController.TempProject.ExportMON;
			checkBoxNITG.Checked = m_projectController.TempProject.ExportNITG;
			checkboxXLSX.Checked = m_projectController.TempProject.ExportXLSX;
			// Lists the chosen columns with a trailing separator. For example, columns A and B
			// give "- A; B; ".
			if (checkboxXLSX.Checked)
			{
				var columns = new StringBuilder();
				columns.Append("- ");
				foreach (var column in m_projectController.TempProject.XlsxColumns)
				{
					columns.Append(column.ToString() + "; ");
				}
				labelXlsxColumns.Text = columns.ToString();
				labelXlsxColumns.Visible = true;
			}
			else
			{
				labelXlsxColumns.Visible = false;
			}

			// Selects the entry by ID, which works only after ValueMember has been set above.
			this.comboBoxVerticalReferenceDatum.SelectedValue = m_projectController.TempProject.VerticalReferenceDatum.ID;

			//Load Daylight saving time
			if (m_projectController.TempProject.ProjectTimeType == ProjectTimeType.SystemTime)
			{
				radioButtonSystemTime.Checked = true;
			}
			else if (m_projectController.TempProject.ProjectTimeType == ProjectTimeType.WinterTime)
			{
				radioButtonWinterTime.Checked = true;
			}
			else if (m_projectController.TempProject.ProjectTimeType == ProjectTimeType.SummerTime)
			{
				radioButtonSummerTime.Checked = true;
			}
			else if (m_projectController.TempProject.ProjectTimeType == ProjectTimeType.UTC)
			{
				radioButtonUTC.Checked = true;
			}

			// Load Merge Time Series setting
			if (m_projectController.TempProject.MergeTimeSeriesOption == MergeTimeSeries.Auto)
            {
                this.radioButtonAutoMergeTimeSeries.Checked = true;
			}
			else if (m_projectController.TempProject.MergeTimeSeriesOption == MergeTimeSeries.Manual)
			{
                this.radioButtonManualMergeTimeSeries.Checked = true;
			}

			this.SetVisibilityAndNameDiverHubProject();

			// The flag is cleared before the folder check. A folder picked there then reaches
			// TextBoxProjectFolder_TextChanged and is saved.
			m_isProjectLoading = false;
			buttonEditExportSettings.Enabled = true;
			this.CheckUserHasProjectFolderAccess();
		}

		public void SetProjectName(string projectName)
		{
			this.labelProjectName.Text = projectName;
		}

		/// <summary>
		/// Reads CurrentProject, not TempProject. The panel is hidden when the DiverHub project
		/// name is null, empty or whitespace.
		/// </summary>
		public void SetVisibilityAndNameDiverHubProject()
        {
            // DiverHub project
            m_projectController = ProjectController.Instance;
            this.textBoxDiverHubProjectName.Text = m_projectController.CurrentProject.DiverHubProject;
            this.panelDiverHub.Visible = !String.IsNullOrWhiteSpace(this.textBoxDiverHubProjectName.Text);
        }

		private void ButtonBrowseProjectFolder_Click(object sender, System.EventArgs e)
		{
			this.SelectProjectFolder();
		}

		private void SelectProjectFolder()
		{
			// The dialog opens at the current folder. On Cancel the text box is left unchanged.
			this.folderBrowserDialogProjectFolder.SelectedPath = m_projectController.TempProject.ProjectFolder;
			if (this.folderBrowserDialogProjectFolder.ShowDialog() == DialogResult.OK)
			{
				this.textBoxProjectFolder.Text = this.folderBrowserDialogProjectFolder.SelectedPath;
			}

			// SelectProjectFolder and CheckUserHasProjectFolderAccess call each other. The loop
			// ends when the stored folder is writable or the user presses Cancel in either box.
			this.CheckUserHasProjectFolderAccess();
		}

		private void CheckUserHasProjectFolderAccess()
		{
			// The check uses TempProject.ProjectFolder, which the TextChanged handler has already
			// updated with any newly picked path.
			if (!Utility.HasWriteAccessToFolder(m_projectController.TempProject.ProjectFolder))
			{
				var result = MessageBox.Show(labelProjectFolder.Text + " " + m_projectController.TempProject.ProjectFolder + "\n\n" + AppStrings.appNoWriteAccessToFolder + " " + AppStrings.appMsgSelectProjectFolder,
					ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
				if (result == DialogResult.OK)
				{
					this.SelectProjectFolder();
				}
			}
		}

		private void ButtonEditProjectExportSettings_Click(object sender, EventArgs e)
		{
			using (var form = new FormExportDataSettings())
			{
				form.ShowDialog();
			}
			// Reloads every control from TempProject after the form closes, so whatever the form
			// stored there shows up, including the XLSX column label.
			this.LoadProject();
		}

		private void CheckBoxAutoExport_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isProjectLoading)
			{
				return;
			}
			m_projectController.TempProject.ExportOnDownload = this.checkBoxAutoExport.Checked;
			this.SaveProject();
		}

		private void CheckBoxCSV_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isProjectLoading)
			{
				return;
			}
			m_projectController.TempProject.ExportCSV = this.checkBoxCSV.Checked;
			this.SaveProject();
		}

		private void CheckBoxMON_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isProjectLoading)
			{
				return;
			}
			m_projectController.TempProject.ExportMON = this.checkBoxMON.Checked;
			this.SaveProject();
		}

		private void CheckBoxNITG_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isProjectLoading)
			{
				return;
			}
			m_projectController.TempProject.ExportNITG = this.checkBoxNITG.Checked;
			this.SaveProject();
		}

		private void ComboBoxNameFormat1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_isProjectLoading)
			{
				return;
			}
			// Rejects a state where all three formats are INDEX_NONE. For example, with combos 1
			// and 2 at 4, picking 4 in combo 3 reverts combo 3 and shows the message.
			if (!(comboBoxNameFormat1.SelectedIndex == INDEX_NONE && comboBoxNameFormat2.SelectedIndex == INDEX_NONE && comboBoxNameFormat3.SelectedIndex == INDEX_NONE))
			{
				m_projectController.TempProject.FileNameFormatID1 = comboBoxNameFormat1.SelectedIndex;
				this.SaveProject();
			}
			else
			{
				// This assignment raises the handler again. When the stored index is not 4, the
				// check passes and the same value is written and saved.
				comboBoxNameFormat1.SelectedIndex = m_projectController.TempProject.FileNameFormatID1;
				MessageBox.Show(AppStrings.msgSelectionIncorrect, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void ComboBoxNameFormat2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_isProjectLoading)
			{
				return;
			}
			if (!(comboBoxNameFormat1.SelectedIndex == INDEX_NONE && comboBoxNameFormat2.SelectedIndex == INDEX_NONE && comboBoxNameFormat3.SelectedIndex == INDEX_NONE))
			{
				m_projectController.TempProject.FileNameFormatID2 = comboBoxNameFormat2.SelectedIndex;
				this.SaveProject();
			}
			else
			{
				comboBoxNameFormat2.SelectedIndex = m_projectController.TempProject.FileNameFormatID2;
				MessageBox.Show(AppStrings.msgSelectionIncorrect, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void ComboBoxNameFormat3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_isProjectLoading)
			{
				return;
			}
			if (!(comboBoxNameFormat1.SelectedIndex == INDEX_NONE && comboBoxNameFormat2.SelectedIndex == INDEX_NONE && comboBoxNameFormat3.SelectedIndex == INDEX_NONE))
			{
				m_projectController.TempProject.FileNameFormatID3 = comboBoxNameFormat3.SelectedIndex;
				this.SaveProject();
			}
			else
			{
				comboBoxNameFormat3.SelectedIndex = m_projectController.TempProject.FileNameFormatID3;
				MessageBox.Show(AppStrings.msgSelectionIncorrect, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void ComboBoxVerticalReferenceDatum_SelectedValueChanged(object sender, EventArgs e)
		{
			// The null check covers events raised before LoadProject has assigned the controller.
			if (m_verticalReferenceDatumController == null || m_isProjectLoading)
			{
				return;
			}

			// SelectedValue, the datum ID, is converted to int and used as the index into
			// AllVerticalReferenceDatum.
			m_projectController.TempProject.VerticalReferenceDatum = new VerticalReferenceDatum(m_verticalReferenceDatumController.AllVerticalReferenceDatum[Convert.ToInt32(comboBoxVerticalReferenceDatum.SelectedValue)]);
			this.SaveProject();
		}

		private void OpenProjectFileSubFolder(string subFolder)
		{
			var folder = Path.Combine(this.textBoxProjectFolder.Text, subFolder);
			// Falls back to the project folder itself when the format subfolder does not exist.
			HelpManager.Open(Directory.Exists(folder) ? folder : this.textBoxProjectFolder.Text);
		}

		private void PanelCSVfile_DoubleClick(object sender, EventArgs e)
		{
			this.OpenProjectFileSubFolder("CSV");
		}

		private void PanelDATfile_DoubleClick(object sender, EventArgs e)
		{
			this.OpenProjectFileSubFolder("DAT");
		}

		private void PanelMONfile_DoubleClick(object sender, EventArgs e)
		{
			this.OpenProjectFileSubFolder("MON");
		}

		private void PanelNitgFile_DoubleClick(object sender, EventArgs e)
		{
			this.OpenProjectFileSubFolder("NITG");
		}

		private void PanelXlsxFile_DoubleClick(object sender, EventArgs e)
		{
			this.OpenProjectFileSubFolder("XLSX");
		}

		private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching the time type raises CheckedChanged on both the old and the new button.
			// Ignoring the unchecked one gives a single write and save per switch.
			if (m_isProjectLoading || !((RadioButton)sender).Checked)
			{
				return;
			}

			if (radioButtonWinterTime.Checked)
			{
				m_projectController.TempProject.ProjectTimeType = ProjectTimeType.WinterTime;
			}
			else if (radioButtonUTC.Checked)
			{
				m_projectController.TempProject.ProjectTimeType = ProjectTimeType.UTC;
			}
			else if (radioButtonSummerTime.Checked)
			{
				m_projectController.TempProject.ProjectTimeType = ProjectTimeType.SummerTime;
			}
			else if (radioButtonSystemTime.Checked)
			{
				m_projectController.TempProject.ProjectTimeType = ProjectTimeType.SystemTime;
			}
			this.SaveProject();
		}

		/// <summary>
		/// Nothing is rethrown, so the calling handler finishes normally. The control keeps the
		/// user's value even when the save fails.
		/// </summary>
		private void SaveProject()
		{
			try
			{
				m_projectController.Save();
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

		private void TextBoxDiverHubProjectName_MouseLeave(object sender, EventArgs e)
		{
			// Unsubscribes itself, so the next MouseLeave does not run it again. It then restores
			// the DiverHub project name.
			this.textBoxDiverHubProjectName.MouseLeave -= this.TextBoxDiverHubProjectName_MouseLeave;
			this.textBoxDiverHubProjectName.Text = m_projectController.CurrentProject.DiverHubProject;
		}

		private void TextBoxDiverHubProjectName_MouseMove(object sender, MouseEventArgs e)
		{
			// While Ctrl is held, the box shows DiverHubUid in place of the project name until the
			// mouse leaves.
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				this.textBoxDiverHubProjectName.MouseLeave += this.TextBoxDiverHubProjectName_MouseLeave;
				this.textBoxDiverHubProjectName.Text = m_projectController.CurrentProject.DiverHubUid;
			}
		}

		private void TextBoxProjectFolder_DoubleClick(object sender, EventArgs e)
		{
			HelpManager.Open(this.textBoxProjectFolder.Text);
		}

		/// <summary>
		/// The box is ReadOnly, so only code changes its text: LoadProject (skipped here) and the
		/// folder dialog.
		/// </summary>
		private void TextBoxProjectFolder_TextChanged(object sender, EventArgs e)
		{
            if (m_isProjectLoading)
            {
                return;
            }
            m_projectController.TempProject.ProjectFolder = this.textBoxProjectFolder.Text;
			this.SaveProject();
		}

		private void RadioButtonMergeTimeSeries_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_isProjectLoading || !((RadioButton)sender).Checked || m_busy)
			{
				return;
			}
			// From here on, CheckedChanged raised by the Checked assignments below returns at
			// once. No option is saved from those nested calls.
			m_busy = true;

			if (this.radioButtonAutoMergeTimeSeries.Checked)
            {
                // The user has selected "Auto" instead of "Manual"
                var result = MessageBox.Show(
                    AppStrings.msgAllTimeSeriesMustBeMerged + " " + AppStrings.msgMergeCantBeUndone,
                    ResourceManagerWrapper.ApplicationTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);

                if (result == DialogResult.Yes)
                {
                    // Open the Merge Time series form
                    bool fromProjectSettings = true;
                    var formMergeTimeSeries = new FormMergeTimeSeries(string.Empty, fromProjectSettings);
					formMergeTimeSeries.ShowDialog();

					// Only an OK result from the merge form stores Auto. Any other result falls
					// back to Manual.
					if (formMergeTimeSeries.DialogResult == DialogResult.OK)
					{
						this.radioButtonAutoMergeTimeSeries.Checked = true;
						m_projectController.TempProject.MergeTimeSeriesOption = MergeTimeSeries.Auto;
						this.SaveProject();
					}
					else
					{
						MessageBox.Show(AppStrings.msgMergingTimeSeriesCancelledCannotSetToAutomatic,
							 ResourceManagerWrapper.ApplicationTitle,
							 MessageBoxButtons.OK, MessageBoxIcon.Warning,
							 MessageBoxDefaultButton.Button1);
						// Because m_busy is set, this nested change does not write Manual.
						// TempProject keeps its previous merge option.
						this.radioButtonManualMergeTimeSeries.Checked = true;
					}
					// Raised for both outcomes of the merge form, but only after the user answered
					// Yes.
					AutoMergeTimeSeriesOptionSelected?.Invoke(this, EventArgs.Empty);
				}
				else
                {
                    // On No, the buttons are reset to Manual without saving, because m_busy blocks
                    // the nested handler.
                    this.radioButtonAutoMergeTimeSeries.Checked = false;
					this.radioButtonManualMergeTimeSeries.Checked = true;
				}
            }
            else if (this.radioButtonManualMergeTimeSeries.Checked)
			{
				m_projectController.TempProject.MergeTimeSeriesOption = MergeTimeSeries.Manual;
				this.SaveProject();
			}

			// Cleared only at the end, after all programmatic Checked changes have run their
			// guarded nested calls.
			m_busy = false;
        }
	}
}
