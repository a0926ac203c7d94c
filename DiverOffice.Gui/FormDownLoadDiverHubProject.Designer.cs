namespace DiverOffice.Gui
{
    partial class FormDownLoadDiverHubProject
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDownLoadDiverHubProject));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labelProjectName = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.checkBoxRememberUsernamePassword = new System.Windows.Forms.CheckBox();
            this.panelStep1 = new System.Windows.Forms.Panel();
            this.labelIntroTextStep3 = new System.Windows.Forms.Label();
            this.buttonViewPassword = new System.Windows.Forms.Button();
            this.panelStep2 = new System.Windows.Forms.Panel();
            this.panelProjectWarningMessage = new System.Windows.Forms.Panel();
            this.labelProjectDoesNotExist = new System.Windows.Forms.Label();
            this.pictureBoxProjectWarning = new System.Windows.Forms.PictureBox();
            this.labelSelectDiverHubProject = new System.Windows.Forms.Label();
            this.comboBoxProjects = new System.Windows.Forms.ComboBox();
            this.panelStep3 = new System.Windows.Forms.Panel();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.groupBoxMonitoringPoints = new System.Windows.Forms.GroupBox();
            this.checkBoxDisplayWarnings = new System.Windows.Forms.CheckBox();
            this.dataGridConvertedPreView = new System.Windows.Forms.DataGridView();
            this.select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewImageColumn();
            this.monitoringPointName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.message = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.monitoringPointData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelStep1.SuspendLayout();
            this.panelStep2.SuspendLayout();
            this.panelProjectWarningMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProjectWarning)).BeginInit();
            this.panelStep3.SuspendLayout();
            this.groupBoxMonitoringPoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridConvertedPreView)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelProjectName
            // 
            resources.ApplyResources(this.labelProjectName, "labelProjectName");
            this.labelProjectName.Name = "labelProjectName";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            // 
            // checkBoxRememberUsernamePassword
            // 
            resources.ApplyResources(this.checkBoxRememberUsernamePassword, "checkBoxRememberUsernamePassword");
            this.checkBoxRememberUsernamePassword.Name = "checkBoxRememberUsernamePassword";
            this.checkBoxRememberUsernamePassword.UseVisualStyleBackColor = true;
            // 
            // panelStep1
            // 
            this.panelStep1.Controls.Add(this.labelIntroTextStep3);
            this.panelStep1.Controls.Add(this.textBoxPassword);
            this.panelStep1.Controls.Add(this.labelPassword);
            this.panelStep1.Controls.Add(this.buttonViewPassword);
            this.panelStep1.Controls.Add(this.labelUsername);
            this.panelStep1.Controls.Add(this.checkBoxRememberUsernamePassword);
            this.panelStep1.Controls.Add(this.textBoxUsername);
            resources.ApplyResources(this.panelStep1, "panelStep1");
            this.panelStep1.Name = "panelStep1";
            // 
            // labelIntroTextStep3
            // 
            resources.ApplyResources(this.labelIntroTextStep3, "labelIntroTextStep3");
            this.labelIntroTextStep3.Name = "labelIntroTextStep3";
            // 
            // buttonViewPassword
            // 
            this.buttonViewPassword.Image = global::DiverOffice.Gui.Properties.Resources.ShowPassword16;
            resources.ApplyResources(this.buttonViewPassword, "buttonViewPassword");
            this.buttonViewPassword.Name = "buttonViewPassword";
            this.buttonViewPassword.TabStop = false;
            this.buttonViewPassword.UseVisualStyleBackColor = true;
            this.buttonViewPassword.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonViewPassword_MouseDown);
            this.buttonViewPassword.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonViewPassword_MouseUp);
            // 
            // panelStep2
            // 
            this.panelStep2.Controls.Add(this.panelProjectWarningMessage);
            this.panelStep2.Controls.Add(this.labelSelectDiverHubProject);
            this.panelStep2.Controls.Add(this.comboBoxProjects);
            this.panelStep2.Controls.Add(this.labelProjectName);
            resources.ApplyResources(this.panelStep2, "panelStep2");
            this.panelStep2.Name = "panelStep2";
            // 
            // panelProjectWarningMessage
            // 
            this.panelProjectWarningMessage.Controls.Add(this.labelProjectDoesNotExist);
            this.panelProjectWarningMessage.Controls.Add(this.pictureBoxProjectWarning);
            resources.ApplyResources(this.panelProjectWarningMessage, "panelProjectWarningMessage");
            this.panelProjectWarningMessage.Name = "panelProjectWarningMessage";
            // 
            // labelProjectDoesNotExist
            // 
            resources.ApplyResources(this.labelProjectDoesNotExist, "labelProjectDoesNotExist");
            this.labelProjectDoesNotExist.Name = "labelProjectDoesNotExist";
            // 
            // pictureBoxProjectWarning
            // 
            this.pictureBoxProjectWarning.Image = global::DiverOffice.Gui.Properties.Resources.Warning16;
            resources.ApplyResources(this.pictureBoxProjectWarning, "pictureBoxProjectWarning");
            this.pictureBoxProjectWarning.Name = "pictureBoxProjectWarning";
            this.pictureBoxProjectWarning.TabStop = false;
            // 
            // labelSelectDiverHubProject
            // 
            resources.ApplyResources(this.labelSelectDiverHubProject, "labelSelectDiverHubProject");
            this.labelSelectDiverHubProject.Name = "labelSelectDiverHubProject";
            // 
            // comboBoxProjects
            // 
            this.comboBoxProjects.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxProjects, "comboBoxProjects");
            this.comboBoxProjects.Name = "comboBoxProjects";
            this.comboBoxProjects.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProjects_SelectedIndexChanged);
            // 
            // panelStep3
            // 
            this.panelStep3.Controls.Add(this.textBoxTitle);
            this.panelStep3.Controls.Add(this.groupBoxMonitoringPoints);
            resources.ApplyResources(this.panelStep3, "panelStep3");
            this.panelStep3.Name = "panelStep3";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.ReadOnly = true;
            this.textBoxTitle.TabStop = false;
            // 
            // groupBoxMonitoringPoints
            // 
            this.groupBoxMonitoringPoints.Controls.Add(this.checkBoxDisplayWarnings);
            this.groupBoxMonitoringPoints.Controls.Add(this.dataGridConvertedPreView);
            resources.ApplyResources(this.groupBoxMonitoringPoints, "groupBoxMonitoringPoints");
            this.groupBoxMonitoringPoints.Name = "groupBoxMonitoringPoints";
            this.groupBoxMonitoringPoints.TabStop = false;
            // 
            // checkBoxDisplayWarnings
            // 
            resources.ApplyResources(this.checkBoxDisplayWarnings, "checkBoxDisplayWarnings");
            this.checkBoxDisplayWarnings.Name = "checkBoxDisplayWarnings";
            this.checkBoxDisplayWarnings.UseVisualStyleBackColor = true;
            this.checkBoxDisplayWarnings.CheckedChanged += new System.EventHandler(this.CheckBoxDisplayWarnings_CheckedChanged);
            // 
            // dataGridConvertedPreView
            // 
            this.dataGridConvertedPreView.AllowUserToAddRows = false;
            this.dataGridConvertedPreView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridConvertedPreView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridConvertedPreView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.select,
            this.status,
            this.monitoringPointName,
            this.message,
            this.monitoringPointData});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridConvertedPreView.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridConvertedPreView, "dataGridConvertedPreView");
            this.dataGridConvertedPreView.Name = "dataGridConvertedPreView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridConvertedPreView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridConvertedPreView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.DataGridConvertedPreView_RowPostPaint);
            // 
            // select
            // 
            this.select.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.select.DataPropertyName = "select";
            resources.ApplyResources(this.select, "select");
            this.select.Name = "select";
            this.select.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.select.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // status
            // 
            this.status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.status.DataPropertyName = "status";
            resources.ApplyResources(this.status, "status");
            this.status.Name = "status";
            this.status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // monitoringPointName
            // 
            this.monitoringPointName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.monitoringPointName.DataPropertyName = "monitoringPointName";
            this.monitoringPointName.FillWeight = 15F;
            resources.ApplyResources(this.monitoringPointName, "monitoringPointName");
            this.monitoringPointName.Name = "monitoringPointName";
            // 
            // message
            // 
            this.message.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.message.DataPropertyName = "message";
            resources.ApplyResources(this.message, "message");
            this.message.Name = "message";
            // 
            // monitoringPointData
            // 
            this.monitoringPointData.DataPropertyName = "monitoringPointData";
            resources.ApplyResources(this.monitoringPointData, "monitoringPointData");
            this.monitoringPointData.Name = "monitoringPointData";
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelBottom.Controls.Add(this.statusStrip1);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabelProgress});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // toolStripStatusLabelProgress
            // 
            this.toolStripStatusLabelProgress.Name = "toolStripStatusLabelProgress";
            resources.ApplyResources(this.toolStripStatusLabelProgress, "toolStripStatusLabelProgress");
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.ButtonFinish_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonFinish);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonBack);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // FormDownLoadDiverHubProject
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelStep2);
            this.Controls.Add(this.panelStep1);
            this.Controls.Add(this.panelStep3);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormDownLoadDiverHubProject";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownLoadDiverHubProject_FormClosing);
            this.panelStep1.ResumeLayout(false);
            this.panelStep1.PerformLayout();
            this.panelStep2.ResumeLayout(false);
            this.panelStep2.PerformLayout();
            this.panelProjectWarningMessage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProjectWarning)).EndInit();
            this.panelStep3.ResumeLayout(false);
            this.panelStep3.PerformLayout();
            this.groupBoxMonitoringPoints.ResumeLayout(false);
            this.groupBoxMonitoringPoints.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridConvertedPreView)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label labelProjectName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.CheckBox checkBoxRememberUsernamePassword;
        private System.Windows.Forms.Button buttonViewPassword;
        private System.Windows.Forms.Panel panelStep1;
        private System.Windows.Forms.Panel panelStep2;
        private System.Windows.Forms.ComboBox comboBoxProjects;
        private System.Windows.Forms.Panel panelStep3;
        private System.Windows.Forms.DataGridView dataGridConvertedPreView;
        private System.Windows.Forms.CheckBox checkBoxDisplayWarnings;
        private System.Windows.Forms.Label labelSelectDiverHubProject;
        private System.Windows.Forms.GroupBox groupBoxMonitoringPoints;
        private System.Windows.Forms.Label labelIntroTextStep3;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelProgress;
        private System.Windows.Forms.DataGridViewCheckBoxColumn select;
        private System.Windows.Forms.DataGridViewImageColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn monitoringPointName;
        private System.Windows.Forms.DataGridViewTextBoxColumn message;
        private System.Windows.Forms.DataGridViewTextBoxColumn monitoringPointData;
        private System.Windows.Forms.Panel panelProjectWarningMessage;
        private System.Windows.Forms.Label labelProjectDoesNotExist;
        private System.Windows.Forms.PictureBox pictureBoxProjectWarning;
    }
}
