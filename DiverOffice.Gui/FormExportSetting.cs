/*
 * Runs a modal dialog that edits a caller-supplied ExportSettings object: Load copies the settings
 * and the remembered compensated/uncompensated choice into the controls, and OK writes the control
 * values back and closes with DialogResult.OK. The time-interval checkbox and the radio buttons
 * also write through as they change, to the settings object and to Settings.Default respectively,
 * so those writes stand even if the dialog is cancelled. Every handler that can fail reports the
 * error through ResourceManagerWrapper instead of letting it escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DiverOffice.Gui.Properties;
using DiverOffice.BL;
using System.Data;

namespace DiverOffice.Gui
{
  public class FormExportSetting : Form
  {
    /// <summary>
    /// Read on Load and written on OK and by the checkbox handler; the caller reads the results
    /// from this same instance after ShowDialog returns.
    /// </summary>
    private readonly ExportSettings m_exportSettings;

    #region WindowsFormsDesigner

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox textBoxExportFolder;
    private System.Windows.Forms.Button buttonBrowseExportFolder;
    private System.Windows.Forms.Label labelExportFolder;
    private System.Windows.Forms.RadioButton radioButtonUncompensated;
    private System.Windows.Forms.RadioButton radioButtonCompensated;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogExportFolder;
    private System.Windows.Forms.ImageList imageListFolder;
    private System.Windows.Forms.Label labelExportFile;
    private System.Windows.Forms.Label labelExportFileType;
    private System.Windows.Forms.Button buttonHelp;
    private ToolTip toolTip1;
    private GroupBox groupBoxTimeInterval;
    private Label labelTo;
    private Label labelFrom;
    private DateTimePicker dateTimePickerTimeEnd;
    private DateTimePicker dateTimePickerTimeStart;
    private DateTimePicker dateTimePickerDateEnd;
    private DateTimePicker dateTimePickerDateStart;
    private CheckBox checkBoxTimeInterval;
    private GroupBox groupBoxCompensated;
    private ComboBox comboBoxApprove;
    private Panel panelButtons;
    private Button buttonEdit;

    #endregion

    public FormExportSetting(ExportSettings exportSettings)
    {
      this.m_exportSettings = exportSettings;
      this.InitializeComponent();

    }

    /// <summary>
    /// Set defaults on load
    /// </summary>
    private void FormExportSetting_Load(object sender, System.EventArgs e)
    {
      // Becomes false only once every step below succeeds, so any exception makes the finally
      // block close the dialog instead of showing half-filled controls.
      var closeAfterError = true;
      try
      {
        if (m_exportSettings != null)
        {
          // The remembered choice overrides whatever the caller passed. Setting the radio buttons
          // below fires their CheckedChanged handlers, which write the same value back.
          m_exportSettings.ExportUncompensated = Settings.Default.exportSettingSelect_Comp;

          this.textBoxExportFolder.Text = m_exportSettings.ExportFolder;
          this.radioButtonUncompensated.Checked = m_exportSettings.ExportUncompensated;
          this.radioButtonCompensated.Checked = !m_exportSettings.ExportUncompensated;

          this.labelExportFileType.Text = ProjectController.Instance.SelectedExportFileTypes();
          this.checkBoxTimeInterval.Checked = m_exportSettings.Advance;

          // CheckedChanged fires only when the value actually changes, so the enabled state is set
          // here explicitly for the case where Advance matches the designer default.
          this.groupBoxTimeInterval.Enabled = this.checkBoxTimeInterval.Checked;
          this.dateTimePickerDateStart.Value = m_exportSettings.DateTimeFrom;
          this.dateTimePickerTimeStart.Value = m_exportSettings.DateTimeFrom;
          this.dateTimePickerDateEnd.Value = m_exportSettings.DateTimeTo;
          this.dateTimePickerTimeEnd.Value = m_exportSettings.DateTimeTo;

          // The combo has two items, so an enum value outside 0..1 makes SelectedIndex throw; the
          // generic handler then closes the dialog.
          this.comboBoxApprove.SelectedIndex = (int)m_exportSettings.EnumExportApprove;

          // The height ends up as 66% of the current width, truncated; for example, width 500
          // gives height 330.
          var d1 = Width;
          var d2 = (int)(d1 * 0.44);

          groupBoxTimeInterval.Visible = true;
          checkBoxTimeInterval.Visible = true;
          groupBoxCompensated.Visible = false;

          d2 = (int)(d1 * 0.66);

          this.Size = new Size(d1, d2);

        }

        // This line is also reached when m_exportSettings is null, so that case leaves the
        // controls at their designer defaults and keeps the dialog open.
        this.buttonOK.Select();
        closeAfterError = false;
      }
      catch (CommunicationException err)
      {
        ResourceManagerWrapper.ShowCommunicationError(err);
      }
      catch (DataBLException err)
      {
        ResourceManagerWrapper.ShowDBError(err.Message, err);
      }
      catch (Exception err)
      {
        ResourceManagerWrapper.ShowCommonError(err.Message, err);
      }
      finally
      {
        if (closeAfterError)
        {
          this.Close();
        }
      }
    }

    /// <summary>
    /// Close and set export data. Do advanced checks.
    /// </summary>
    private void ButtonOK_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        m_exportSettings.ExportUncompensated = this.radioButtonUncompensated.Checked;
        m_exportSettings.ExportFolder = this.textBoxExportFolder.Text;

        // Time interval for export
        if (m_exportSettings.Advance)
        {
          // Takes the date part from the date picker and the time part from the time picker;
          // milliseconds are dropped. For example, a chosen day with time 14:05:30 gives that day
          // at 14:05:30.000.
          m_exportSettings.DateTimeFrom = new DateTime(
            this.dateTimePickerDateStart.Value.Year,
            this.dateTimePickerDateStart.Value.Month,
            this.dateTimePickerDateStart.Value.Day,
            this.dateTimePickerTimeStart.Value.Hour,
            this.dateTimePickerTimeStart.Value.Minute,
            this.dateTimePickerTimeStart.Value.Second);
          m_exportSettings.DateTimeTo = new DateTime(
            this.dateTimePickerDateEnd.Value.Year,
            this.dateTimePickerDateEnd.Value.Month,
            this.dateTimePickerDateEnd.Value.Day,
            this.dateTimePickerTimeEnd.Value.Hour,
            this.dateTimePickerTimeEnd.Value.Minute,
            this.dateTimePickerTimeEnd.Value.Second);
        }

        if (!m_exportSettings.ExportUncompensated)
        {
          // The combo index maps directly onto the enum, matching the cast used on Load.
          m_exportSettings.EnumExportApprove = (EnumExportApprovedData)comboBoxApprove.SelectedIndex;

        }

        // This is skipped when an exception is thrown, so the dialog stays open with DialogResult
        // unset after the error is shown.
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      catch (CommunicationException err)
      {
        ResourceManagerWrapper.ShowCommunicationError(err);
      }
      catch (DataBLException err)
      {
        ResourceManagerWrapper.ShowDBError(err.Message, err);
      }
      catch (Exception err)
      {
        ResourceManagerWrapper.ShowCommonError(err.Message, err);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Close form.
    /// </summary>
    private void ButtonClose_Click(object sender, EventArgs e)
    {
      // buttonClose is also the form's CancelButton, so Escape ends up here too.
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    /// <summary>
    /// Open browse dialog in export folder dialog
    /// </summary>
    private void ButtonBrowseExportFolder_Click(object sender, EventArgs e)
    {
      try
      {
        // Starts browsing from the current folder. The text box is read-only, so this dialog is
        // the only way the user can change the path.
        this.folderBrowserDialogExportFolder.SelectedPath = this.textBoxExportFolder.Text;

        if (folderBrowserDialogExportFolder.ShowDialog() == DialogResult.OK)
        {
          this.textBoxExportFolder.Text = folderBrowserDialogExportFolder.SelectedPath;
        }
      }
      catch (CommunicationException err)
      {
        ResourceManagerWrapper.ShowCommunicationError(err);
      }
      catch (DataBLException err)
      {
        ResourceManagerWrapper.ShowDBError(err.Message, err);
      }
      catch (Exception err)
      {
        ResourceManagerWrapper.ShowCommonError(err.Message, err);
      }
    }



    private void ButtonHelp_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.33.html#10000455");
      }
      catch (System.Exception err)
      {
        // Any failure to open the help is reported as a missing help file, whatever the actual
        // exception was.
        ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, err);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// KeyPreview is on, so F1 reaches the form even when a child control has focus.
    /// </summary>
    private void FormExportSetting_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F1)
      {
        ButtonHelp_Click(sender, e);
      }
    }

    /// <summary>
    /// [13.0] Advanced export (time interval)
    /// </summary>
    private void CheckBoxTimeInterval_CheckedChanged(object sender, System.EventArgs e)
    {
      // Written immediately rather than on OK, so it is not undone by Cancel.
      this.m_exportSettings.Advance = this.checkBoxTimeInterval.Checked;
      this.groupBoxTimeInterval.Enabled = this.checkBoxTimeInterval.Checked;
    }

    /// <summary>
    /// Remember which of the radio buttons that was selected.
    /// </summary>
    private void RadioButtonCompensated_CheckedChanged(object sender, EventArgs e)
    {
      // Switching radio buttons fires CheckedChanged on both buttons; only the one that became
      // checked records the choice.
      if (!this.radioButtonCompensated.Checked)
      {
        return;
      }
      // Stored as "uncompensated = false"; Load reads this key back into ExportUncompensated.
      Settings.Default.exportSettingSelect_Comp = false;
    }

    /// <summary>
    /// Remember which of the radio buttons that was selected.
    /// </summary>
    private void RadioButtonUncompensated_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.radioButtonUncompensated.Checked)
      {
        return;
      }
      // Hides the approval combo whenever uncompensated is chosen. Nothing in this dialog shows it
      // again, and Load hides it too.
      groupBoxCompensated.Visible = false;
      Settings.Default.exportSettingSelect_Comp = true;
    }

    // Add Export features
    private void ButtonEdit_Click(object sender, EventArgs e)
    {
      var formExportData = new FormExportDataSettings();
      // The child dialog may change which file types are selected, so the label is refreshed after
      // it closes, whatever its result.
      formExportData.ShowDialog();

      this.labelExportFileType.Text = ProjectController.Instance.SelectedExportFileTypes();
    }

    #region WindowsFormsDesigner code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components owns the image list and tooltip; the child controls are disposed by the base
      // Form.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExportSetting));
      this.textBoxExportFolder = new System.Windows.Forms.TextBox();
      this.buttonBrowseExportFolder = new System.Windows.Forms.Button();
      this.imageListFolder = new System.Windows.Forms.ImageList(this.components);
      this.labelExportFolder = new System.Windows.Forms.Label();
      this.radioButtonUncompensated = new System.Windows.Forms.RadioButton();
      this.radioButtonCompensated = new System.Windows.Forms.RadioButton();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonClose = new System.Windows.Forms.Button();
      this.folderBrowserDialogExportFolder = new System.Windows.Forms.FolderBrowserDialog();
      this.labelExportFile = new System.Windows.Forms.Label();
      this.labelExportFileType = new System.Windows.Forms.Label();
      this.buttonHelp = new System.Windows.Forms.Button();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.groupBoxTimeInterval = new System.Windows.Forms.GroupBox();
      this.labelTo = new System.Windows.Forms.Label();
      this.labelFrom = new System.Windows.Forms.Label();
      this.dateTimePickerTimeEnd = new System.Windows.Forms.DateTimePicker();
      this.dateTimePickerTimeStart = new System.Windows.Forms.DateTimePicker();
      this.dateTimePickerDateEnd = new System.Windows.Forms.DateTimePicker();
      this.dateTimePickerDateStart = new System.Windows.Forms.DateTimePicker();
      this.checkBoxTimeInterval = new System.Windows.Forms.CheckBox();
      this.groupBoxCompensated = new System.Windows.Forms.GroupBox();
      this.comboBoxApprove = new System.Windows.Forms.ComboBox();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.buttonEdit = new System.Windows.Forms.Button();
      this.groupBoxTimeInterval.SuspendLayout();
      this.groupBoxCompensated.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // textBoxExportFolder
      // 
      resources.ApplyResources(this.textBoxExportFolder, "textBoxExportFolder");
      this.textBoxExportFolder.Name = "textBoxExportFolder";
      this.textBoxExportFolder.ReadOnly = true;
      this.toolTip1.SetToolTip(this.textBoxExportFolder, resources.GetString("textBoxExportFolder.ToolTip"));
      // 
      // buttonBrowseExportFolder
      // 
      resources.ApplyResources(this.buttonBrowseExportFolder, "buttonBrowseExportFolder");
      this.buttonBrowseExportFolder.Name = "buttonBrowseExportFolder";
      this.toolTip1.SetToolTip(this.buttonBrowseExportFolder, resources.GetString("buttonBrowseExportFolder.ToolTip"));
      this.buttonBrowseExportFolder.UseVisualStyleBackColor = true;
      this.buttonBrowseExportFolder.Click += new System.EventHandler(this.ButtonBrowseExportFolder_Click);
      // 
      // imageListFolder
      // 
      this.imageListFolder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFolder.ImageStream")));
      this.imageListFolder.TransparentColor = System.Drawing.Color.Magenta;
      this.imageListFolder.Images.SetKeyName(0, "Open Folder.png");
      // 
      // labelExportFolder
      // 
      resources.ApplyResources(this.labelExportFolder, "labelExportFolder");
      this.labelExportFolder.Name = "labelExportFolder";
      this.toolTip1.SetToolTip(this.labelExportFolder, resources.GetString("labelExportFolder.ToolTip"));
      // 
      // radioButtonUncompensated
      // 
      resources.ApplyResources(this.radioButtonUncompensated, "radioButtonUncompensated");
      this.radioButtonUncompensated.Checked = true;
      this.radioButtonUncompensated.Name = "radioButtonUncompensated";
      this.radioButtonUncompensated.TabStop = true;
      this.toolTip1.SetToolTip(this.radioButtonUncompensated, resources.GetString("radioButtonUncompensated.ToolTip"));
      this.radioButtonUncompensated.UseVisualStyleBackColor = true;
      this.radioButtonUncompensated.CheckedChanged += new System.EventHandler(this.RadioButtonUncompensated_CheckedChanged);
      // 
      // radioButtonCompensated
      // 
      resources.ApplyResources(this.radioButtonCompensated, "radioButtonCompensated");
      this.radioButtonCompensated.Name = "radioButtonCompensated";
      this.toolTip1.SetToolTip(this.radioButtonCompensated, resources.GetString("radioButtonCompensated.ToolTip"));
      this.radioButtonCompensated.UseVisualStyleBackColor = true;
      this.radioButtonCompensated.CheckedChanged += new System.EventHandler(this.RadioButtonCompensated_CheckedChanged);
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.toolTip1.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
      // 
      // buttonClose
      // 
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Name = "buttonClose";
      this.toolTip1.SetToolTip(this.buttonClose, resources.GetString("buttonClose.ToolTip"));
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
      // 
      // folderBrowserDialogExportFolder
      // 
      resources.ApplyResources(this.folderBrowserDialogExportFolder, "folderBrowserDialogExportFolder");
      // 
      // labelExportFile
      // 
      resources.ApplyResources(this.labelExportFile, "labelExportFile");
      this.labelExportFile.Name = "labelExportFile";
      this.toolTip1.SetToolTip(this.labelExportFile, resources.GetString("labelExportFile.ToolTip"));
      // 
      // labelExportFileType
      // 
      resources.ApplyResources(this.labelExportFileType, "labelExportFileType");
      this.labelExportFileType.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.labelExportFileType.Name = "labelExportFileType";
      this.toolTip1.SetToolTip(this.labelExportFileType, resources.GetString("labelExportFileType.ToolTip"));
      // 
      // buttonHelp
      // 
      resources.ApplyResources(this.buttonHelp, "buttonHelp");
      this.buttonHelp.Name = "buttonHelp";
      this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
      this.buttonHelp.UseVisualStyleBackColor = true;
      this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
      // 
      // groupBoxTimeInterval
      // 
      resources.ApplyResources(this.groupBoxTimeInterval, "groupBoxTimeInterval");
      this.groupBoxTimeInterval.Controls.Add(this.labelTo);
      this.groupBoxTimeInterval.Controls.Add(this.labelFrom);
      this.groupBoxTimeInterval.Controls.Add(this.dateTimePickerTimeEnd);
      this.groupBoxTimeInterval.Controls.Add(this.dateTimePickerTimeStart);
      this.groupBoxTimeInterval.Controls.Add(this.dateTimePickerDateEnd);
      this.groupBoxTimeInterval.Controls.Add(this.dateTimePickerDateStart);
      this.groupBoxTimeInterval.Name = "groupBoxTimeInterval";
      this.groupBoxTimeInterval.TabStop = false;
      this.toolTip1.SetToolTip(this.groupBoxTimeInterval, resources.GetString("groupBoxTimeInterval.ToolTip"));
      // 
      // labelTo
      // 
      resources.ApplyResources(this.labelTo, "labelTo");
      this.labelTo.Name = "labelTo";
      this.toolTip1.SetToolTip(this.labelTo, resources.GetString("labelTo.ToolTip"));
      // 
      // labelFrom
      // 
      resources.ApplyResources(this.labelFrom, "labelFrom");
      this.labelFrom.Name = "labelFrom";
      this.toolTip1.SetToolTip(this.labelFrom, resources.GetString("labelFrom.ToolTip"));
      // 
      // dateTimePickerTimeEnd
      // 
      resources.ApplyResources(this.dateTimePickerTimeEnd, "dateTimePickerTimeEnd");
      this.dateTimePickerTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      this.dateTimePickerTimeEnd.Name = "dateTimePickerTimeEnd";
      this.dateTimePickerTimeEnd.ShowUpDown = true;
      this.toolTip1.SetToolTip(this.dateTimePickerTimeEnd, resources.GetString("dateTimePickerTimeEnd.ToolTip"));
      // 
      // dateTimePickerTimeStart
      // 
      resources.ApplyResources(this.dateTimePickerTimeStart, "dateTimePickerTimeStart");
      this.dateTimePickerTimeStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      this.dateTimePickerTimeStart.Name = "dateTimePickerTimeStart";
      this.dateTimePickerTimeStart.ShowUpDown = true;
      this.toolTip1.SetToolTip(this.dateTimePickerTimeStart, resources.GetString("dateTimePickerTimeStart.ToolTip"));
      // 
      // dateTimePickerDateEnd
      // 
      resources.ApplyResources(this.dateTimePickerDateEnd, "dateTimePickerDateEnd");
      this.dateTimePickerDateEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dateTimePickerDateEnd.Name = "dateTimePickerDateEnd";
      this.toolTip1.SetToolTip(this.dateTimePickerDateEnd, resources.GetString("dateTimePickerDateEnd.ToolTip"));
      // 
      // dateTimePickerDateStart
      // 
      resources.ApplyResources(this.dateTimePickerDateStart, "dateTimePickerDateStart");
      this.dateTimePickerDateStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dateTimePickerDateStart.Name = "dateTimePickerDateStart";
      this.toolTip1.SetToolTip(this.dateTimePickerDateStart, resources.GetString("dateTimePickerDateStart.ToolTip"));
      // 
      // checkBoxTimeInterval
      // 
      resources.ApplyResources(this.checkBoxTimeInterval, "checkBoxTimeInterval");
      this.checkBoxTimeInterval.Name = "checkBoxTimeInterval";
      this.toolTip1.SetToolTip(this.checkBoxTimeInterval, resources.GetString("checkBoxTimeInterval.ToolTip"));
      this.checkBoxTimeInterval.UseVisualStyleBackColor = true;
      this.checkBoxTimeInterval.CheckedChanged += new System.EventHandler(this.CheckBoxTimeInterval_CheckedChanged);
      // 
      // groupBoxCompensated
      // 
      resources.ApplyResources(this.groupBoxCompensated, "groupBoxCompensated");
      this.groupBoxCompensated.Controls.Add(this.comboBoxApprove);
      this.groupBoxCompensated.Name = "groupBoxCompensated";
      this.groupBoxCompensated.TabStop = false;
      this.toolTip1.SetToolTip(this.groupBoxCompensated, resources.GetString("groupBoxCompensated.ToolTip"));
      // 
      // comboBoxApprove
      // 
      resources.ApplyResources(this.comboBoxApprove, "comboBoxApprove");
      this.comboBoxApprove.FormattingEnabled = true;
      this.comboBoxApprove.Items.AddRange(new object[] {
            resources.GetString("comboBoxApprove.Items"),
            resources.GetString("comboBoxApprove.Items1")});
      this.comboBoxApprove.Name = "comboBoxApprove";
      this.toolTip1.SetToolTip(this.comboBoxApprove, resources.GetString("comboBoxApprove.ToolTip"));
      // 
      // panelButtons
      // 
      resources.ApplyResources(this.panelButtons, "panelButtons");
      this.panelButtons.Controls.Add(this.buttonHelp);
      this.panelButtons.Controls.Add(this.buttonClose);
      this.panelButtons.Controls.Add(this.buttonOK);
      this.panelButtons.Name = "panelButtons";
      this.toolTip1.SetToolTip(this.panelButtons, resources.GetString("panelButtons.ToolTip"));
      // 
      // buttonEdit
      // 
      resources.ApplyResources(this.buttonEdit, "buttonEdit");
      this.buttonEdit.Name = "buttonEdit";
      this.toolTip1.SetToolTip(this.buttonEdit, resources.GetString("buttonEdit.ToolTip"));
      this.buttonEdit.UseVisualStyleBackColor = true;
      this.buttonEdit.Click += new System.EventHandler(this.ButtonEdit_Click);
      // 
      // FormExportSetting
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonClose;
      this.Controls.Add(this.buttonEdit);
      this.Controls.Add(this.panelButtons);
      this.Controls.Add(this.radioButtonCompensated);
      this.Controls.Add(this.checkBoxTimeInterval);
      this.Controls.Add(this.groupBoxTimeInterval);
      this.Controls.Add(this.labelExportFileType);
      this.Controls.Add(this.labelExportFile);
      this.Controls.Add(this.radioButtonUncompensated);
      this.Controls.Add(this.textBoxExportFolder);
      this.Controls.Add(this.buttonBrowseExportFolder);
      this.Controls.Add(this.labelExportFolder);
      this.Controls.Add(this.groupBoxCompensated);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "FormExportSetting";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.Load += new System.EventHandler(this.FormExportSetting_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormExportSetting_KeyDown);
      this.groupBoxTimeInterval.ResumeLayout(false);
      this.groupBoxTimeInterval.PerformLayout();
      this.groupBoxCompensated.ResumeLayout(false);
      this.panelButtons.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

  }
}
