/*
 * Shows and edits the export settings held in ProjectController.Instance.TempProject. The
 * constructor builds the controls, then copies the stored values into them. OK checks the choices
 * and writes them back to TempProject. It then saves the project and closes the dialog. Cancel
 * closes the dialog without writing anything back.
 */
using DiverOffice.BL;
using System;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    public class FormExportDataSettings : Form
    {
        // Set private members.
        private readonly ProjectController m_projectController;
        /// <summary>
        /// Combo index that ButtonOK_Click treats as "no format". Each name-format combo has five
        /// items, so this is the last index.
        /// </summary>
        private const int INDEX_NONE = 4;
        private System.ComponentModel.IContainer components = null;

        #region Constructor

        public FormExportDataSettings()
        {
            // Get instance of project controller.
            m_projectController = ProjectController.Instance;

            // Initialize Form's controls.
            InitializeComponent();

            // Initialize control's data.
            InitControlSettings();
        }

        #endregion

        #region Methods

        private void InitControlSettings()
        {
            // A null License counts the same as a license without DAT export, so in both cases the
            // DAT box is disabled.
            checkBoxDAT.Enabled = ApplicationController.License?.EnableDatFileExport == true;

            // The stored IDs go straight into SelectedIndex, so each must lie between -1 and 4.
            // Any other value makes ComboBox throw ArgumentOutOfRangeException.
            comboBoxNameFormat1.SelectedIndex = m_projectController.TempProject.FileNameFormatID1;
            comboBoxNameFormat2.SelectedIndex = m_projectController.TempProject.FileNameFormatID2;
            comboBoxNameFormat3.SelectedIndex = m_projectController.TempProject.FileNameFormatID3;

            checkBoxAutoExport.Checked = m_projectController.TempProject.ExportOnDownload;

            // Sets state of export settings.
            checkBoxDAT.Checked = m_projectController.TempProject.ExportDAT;
            checkBoxCSV.Checked = m_projectController.TempProject.ExportCSV;
            checkBoxMON.Checked = m_projectController.TempProject.ExportMON;
            checkBoxNITG.Checked = m_projectController.TempProject.ExportNITG;
            checkboxXLSX.Checked = m_projectController.TempProject.ExportXLSX;

            // Each stored column's enum value, cast to int, is used as an item position. This
            // depends on the enum order matching the nine list items.
            foreach (XlsxExportColumn column in m_projectController.TempProject.XlsxColumns)
            {
                listboxSelectedDataColumns.SetItemChecked((int)column, true);
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // DAT counts as a chosen type only when the license allows it. A checked but disabled
            // DAT box alone is rejected.
            if (!checkBoxMON.Checked && !checkBoxCSV.Checked && !checkBoxNITG.Checked  && !checkboxXLSX.Checked
                && !(checkBoxDAT.Checked && ApplicationController.License?.EnableDatFileExport == true))
            {
                MessageBox.Show(AppStrings.appMsgExportSelectAtLeastOneFileType, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            // Make sure at least one name format option is chosen
            if (comboBoxNameFormat1.SelectedIndex != INDEX_NONE ||
                comboBoxNameFormat2.SelectedIndex != INDEX_NONE ||
                comboBoxNameFormat3.SelectedIndex != INDEX_NONE)
            {
                // Save settings.
                m_projectController.TempProject.FileNameFormatID1 = comboBoxNameFormat1.SelectedIndex;
                m_projectController.TempProject.FileNameFormatID2 = comboBoxNameFormat2.SelectedIndex;
                m_projectController.TempProject.FileNameFormatID3 = comboBoxNameFormat3.SelectedIndex;
                
                // Sets state of export settings.
                m_projectController.TempProject.ExportDAT = checkBoxDAT.Checked;
                m_projectController.TempProject.ExportMON = checkBoxMON.Checked;
                m_projectController.TempProject.ExportCSV = checkBoxCSV.Checked;
                m_projectController.TempProject.ExportNITG = checkBoxNITG.Checked;
                m_projectController.TempProject.ExportXLSX = checkboxXLSX.Checked;

                m_projectController.TempProject.ExportOnDownload = checkBoxAutoExport.Checked;
                
                // The columns are cleared, then rebuilt from the list in index order. For example,
                // if items 0 and 3 are checked, the saved columns become (XlsxExportColumn)0 and
                // (XlsxExportColumn)3.
                var count = 0;
                // Gets the selected XLSX export settings.
                m_projectController.TempProject.ClearXlsxColumns();
                for (; count < listboxSelectedDataColumns.Items.Count; count++)
                {
                    var column = (XlsxExportColumn)count;
                    if (listboxSelectedDataColumns.GetItemChecked(count))
                    {
                        m_projectController.TempProject.AddExportXlsxColumn(column);
                    }
                }

                SaveProject();
            }
            else // display an error message if nothing was selected
            {
                // Reached only when all three combos are at INDEX_NONE. For example, indices 4,4,4
                // come here, while 4,4,2 pass. Returning here keeps the dialog open and leaves
                // TempProject untouched.
                MessageBox.Show(AppStrings.msgSelectionIncorrect, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Runs only after the save branch. SaveProject shows its own errors, so the dialog closes
            // whether or not the save succeeded.
            Close();
        }

        /// <summary>
        /// Writes TempProject to storage through ProjectController.Save. A DataBLException is shown
        /// as a database error and any other exception as a common error. Nothing is rethrown, so
        /// the caller always goes on to close.
        /// </summary>
        private void SaveProject()
        {
            try
            {
                // Save to database.
                m_projectController.Save();
            }
            catch (DataBLException e)
            {
                ResourceManagerWrapper.ShowDBError(e.Message, e);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Closes without copying any control values into TempProject. The designer also gives this
        /// button DialogResult.Cancel and makes it the form's CancelButton, so Escape does the
        /// same.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Dispose & Windows Form Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private System.Windows.Forms.CheckBox checkboxXLSX;
        /// <summary>
        /// The designer starts this box checked, but InitControlSettings overwrites that with the
        /// stored ExportDAT value.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDAT;
        private System.Windows.Forms.CheckBox checkBoxNITG;
        private System.Windows.Forms.CheckBox checkBoxMON;
        private System.Windows.Forms.CheckBox checkBoxCSV;
        private System.Windows.Forms.ComboBox comboBoxNameFormat3;
        private System.Windows.Forms.ComboBox comboBoxNameFormat2;
        private System.Windows.Forms.ComboBox comboBoxNameFormat1;
        private System.Windows.Forms.Label labelFileType;
        private System.Windows.Forms.Label labelFileNameFormat;
        private System.Windows.Forms.CheckBox checkBoxAutoExport;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Nine items whose positions are read as XlsxExportColumn values, both when loading and
        /// when saving.
        /// </summary>
        private System.Windows.Forms.CheckedListBox listboxSelectedDataColumns;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExportDataSettings));
            this.checkboxXLSX = new System.Windows.Forms.CheckBox();
            this.checkBoxDAT = new System.Windows.Forms.CheckBox();
            this.checkBoxNITG = new System.Windows.Forms.CheckBox();
            this.checkBoxMON = new System.Windows.Forms.CheckBox();
            this.checkBoxCSV = new System.Windows.Forms.CheckBox();
            this.comboBoxNameFormat3 = new System.Windows.Forms.ComboBox();
            this.comboBoxNameFormat2 = new System.Windows.Forms.ComboBox();
            this.comboBoxNameFormat1 = new System.Windows.Forms.ComboBox();
            this.labelFileType = new System.Windows.Forms.Label();
            this.labelFileNameFormat = new System.Windows.Forms.Label();
            this.checkBoxAutoExport = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listboxSelectedDataColumns = new System.Windows.Forms.CheckedListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkboxXLSX
            // 
            resources.ApplyResources(this.checkboxXLSX, "checkboxXLSX");
            this.checkboxXLSX.Name = "checkboxXLSX";
            this.checkboxXLSX.UseVisualStyleBackColor = true;
            // 
            // checkBoxDAT
            // 
            resources.ApplyResources(this.checkBoxDAT, "checkBoxDAT");
            this.checkBoxDAT.Checked = true;
            this.checkBoxDAT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDAT.Name = "checkBoxDAT";
            this.checkBoxDAT.UseVisualStyleBackColor = true;
            // 
            // checkBoxNITG
            // 
            resources.ApplyResources(this.checkBoxNITG, "checkBoxNITG");
            this.checkBoxNITG.Name = "checkBoxNITG";
            this.checkBoxNITG.UseVisualStyleBackColor = true;
            // 
            // checkBoxMON
            // 
            resources.ApplyResources(this.checkBoxMON, "checkBoxMON");
            this.checkBoxMON.Name = "checkBoxMON";
            this.checkBoxMON.UseVisualStyleBackColor = true;
            // 
            // checkBoxCSV
            // 
            resources.ApplyResources(this.checkBoxCSV, "checkBoxCSV");
            this.checkBoxCSV.Name = "checkBoxCSV";
            this.checkBoxCSV.UseVisualStyleBackColor = true;
            // 
            // comboBoxNameFormat3
            // 
            this.comboBoxNameFormat3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxNameFormat3, "comboBoxNameFormat3");
            this.comboBoxNameFormat3.Items.AddRange(new object[] {
            resources.GetString("comboBoxNameFormat3.Items"),
            resources.GetString("comboBoxNameFormat3.Items1"),
            resources.GetString("comboBoxNameFormat3.Items2"),
            resources.GetString("comboBoxNameFormat3.Items3"),
            resources.GetString("comboBoxNameFormat3.Items4")});
            this.comboBoxNameFormat3.Name = "comboBoxNameFormat3";
            // 
            // comboBoxNameFormat2
            // 
            this.comboBoxNameFormat2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxNameFormat2, "comboBoxNameFormat2");
            this.comboBoxNameFormat2.Items.AddRange(new object[] {
            resources.GetString("comboBoxNameFormat2.Items"),
            resources.GetString("comboBoxNameFormat2.Items1"),
            resources.GetString("comboBoxNameFormat2.Items2"),
            resources.GetString("comboBoxNameFormat2.Items3"),
            resources.GetString("comboBoxNameFormat2.Items4")});
            this.comboBoxNameFormat2.Name = "comboBoxNameFormat2";
            // 
            // comboBoxNameFormat1
            // 
            this.comboBoxNameFormat1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxNameFormat1, "comboBoxNameFormat1");
            this.comboBoxNameFormat1.Items.AddRange(new object[] {
            resources.GetString("comboBoxNameFormat1.Items"),
            resources.GetString("comboBoxNameFormat1.Items1"),
            resources.GetString("comboBoxNameFormat1.Items2"),
            resources.GetString("comboBoxNameFormat1.Items3"),
            resources.GetString("comboBoxNameFormat1.Items4")});
            this.comboBoxNameFormat1.Name = "comboBoxNameFormat1";
            // 
            // labelFileType
            // 
            resources.ApplyResources(this.labelFileType, "labelFileType");
            this.labelFileType.Name = "labelFileType";
            // 
            // labelFileNameFormat
            // 
            resources.ApplyResources(this.labelFileNameFormat, "labelFileNameFormat");
            this.labelFileNameFormat.Name = "labelFileNameFormat";
            // 
            // checkBoxAutoExport
            // 
            resources.ApplyResources(this.checkBoxAutoExport, "checkBoxAutoExport");
            this.checkBoxAutoExport.Name = "checkBoxAutoExport";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.listboxSelectedDataColumns);
            this.groupBox1.Controls.Add(this.checkboxXLSX);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listboxSelectedDataColumns
            // 
            this.listboxSelectedDataColumns.CheckOnClick = true;
            this.listboxSelectedDataColumns.FormattingEnabled = true;
            this.listboxSelectedDataColumns.Items.AddRange(new object[] {
            resources.GetString("listboxSelectedDataColumns.Items"),
            resources.GetString("listboxSelectedDataColumns.Items1"),
            resources.GetString("listboxSelectedDataColumns.Items2"),
            resources.GetString("listboxSelectedDataColumns.Items3"),
            resources.GetString("listboxSelectedDataColumns.Items4"),
            resources.GetString("listboxSelectedDataColumns.Items5"),
            resources.GetString("listboxSelectedDataColumns.Items6"),
            resources.GetString("listboxSelectedDataColumns.Items7"),
            resources.GetString("listboxSelectedDataColumns.Items8")});
            resources.ApplyResources(this.listboxSelectedDataColumns, "listboxSelectedDataColumns");
            this.listboxSelectedDataColumns.Name = "listboxSelectedDataColumns";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormExportDataSettings
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBoxDAT);
            this.Controls.Add(this.checkBoxNITG);
            this.Controls.Add(this.checkBoxMON);
            this.Controls.Add(this.checkBoxCSV);
            this.Controls.Add(this.comboBoxNameFormat3);
            this.Controls.Add(this.comboBoxNameFormat2);
            this.Controls.Add(this.comboBoxNameFormat1);
            this.Controls.Add(this.labelFileType);
            this.Controls.Add(this.labelFileNameFormat);
            this.Controls.Add(this.checkBoxAutoExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormExportDataSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
