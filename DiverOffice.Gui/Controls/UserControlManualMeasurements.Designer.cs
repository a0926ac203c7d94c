using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
{
    partial class UserControlManualMeasurements
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panelButtons;
        private Button buttonEditManualMeasurement;
        private Button buttonDeleteManualMeasurement;
        private Button buttonNewManualMeasurement;
        private DataGridView dataGridViewManualMeasurements;
        private Button buttonDefault;
        private ContextMenuStrip contextMenuStripSetDefault;
        private ToolStripMenuItem setDefaultToolStripMenuItem;
        private Button buttonImport;
        private DataGridViewCheckBoxColumn useToReference;
        private DataGridViewTextBoxColumn DateTime;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn length_unit_id;
        private DataGridViewTextBoxColumn measurement_id;
        private DataGridViewCheckBoxColumn approved;
        private DataGridViewTextBoxColumn location_id;
        private Button buttonExport;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlManualMeasurements));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.buttonEditManualMeasurement = new System.Windows.Forms.Button();
            this.buttonDeleteManualMeasurement = new System.Windows.Forms.Button();
            this.buttonNewManualMeasurement = new System.Windows.Forms.Button();
            this.dataGridViewManualMeasurements = new System.Windows.Forms.DataGridView();
            this.useToReference = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.length_unit_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.measurement_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.approved = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.location_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripSetDefault = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewManualMeasurements)).BeginInit();
            this.contextMenuStripSetDefault.SuspendLayout();
            this.SuspendLayout();
            //
            // panelButtons
            //
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonExport);
            this.panelButtons.Controls.Add(this.buttonImport);
            this.panelButtons.Controls.Add(this.buttonDefault);
            this.panelButtons.Controls.Add(this.buttonEditManualMeasurement);
            this.panelButtons.Controls.Add(this.buttonDeleteManualMeasurement);
            this.panelButtons.Controls.Add(this.buttonNewManualMeasurement);
            this.panelButtons.Name = "panelButtons";
            //
            // buttonExport
            //
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.ButtonExport_Click);
            //
            // buttonImport
            //
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.ButtonImport_Click);
            //
            // buttonDefault
            //
            resources.ApplyResources(this.buttonDefault, "buttonDefault");
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.UseVisualStyleBackColor = true;
            this.buttonDefault.Click += new System.EventHandler(this.ButtonDefault_Click);
            //
            // buttonEditManualMeasurement
            //
            resources.ApplyResources(this.buttonEditManualMeasurement, "buttonEditManualMeasurement");
            this.buttonEditManualMeasurement.Name = "buttonEditManualMeasurement";
            this.buttonEditManualMeasurement.UseVisualStyleBackColor = true;
            this.buttonEditManualMeasurement.Click += new System.EventHandler(this.ButtonMMEdit_Click);
            //
            // buttonDeleteManualMeasurement
            //
            resources.ApplyResources(this.buttonDeleteManualMeasurement, "buttonDeleteManualMeasurement");
            this.buttonDeleteManualMeasurement.Name = "buttonDeleteManualMeasurement";
            this.buttonDeleteManualMeasurement.UseVisualStyleBackColor = true;
            this.buttonDeleteManualMeasurement.Click += new System.EventHandler(this.ButtonMMDelete_Click);
            //
            // buttonNewManualMeasurement
            //
            resources.ApplyResources(this.buttonNewManualMeasurement, "buttonNewManualMeasurement");
            this.buttonNewManualMeasurement.Name = "buttonNewManualMeasurement";
            this.buttonNewManualMeasurement.UseVisualStyleBackColor = true;
            this.buttonNewManualMeasurement.Click += new System.EventHandler(this.ButtonMMNew_Click);
            //
            // dataGridViewManualMeasurements
            //
            resources.ApplyResources(this.dataGridViewManualMeasurements, "dataGridViewManualMeasurements");
            this.dataGridViewManualMeasurements.AllowUserToAddRows = false;
            this.dataGridViewManualMeasurements.AllowUserToDeleteRows = false;
            this.dataGridViewManualMeasurements.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewManualMeasurements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewManualMeasurements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.useToReference,
            this.DateTime,
            this.Value,
            this.length_unit_id,
            this.measurement_id,
            this.approved,
            this.location_id});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewManualMeasurements.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewManualMeasurements.MultiSelect = false;
            this.dataGridViewManualMeasurements.Name = "dataGridViewManualMeasurements";
            this.dataGridViewManualMeasurements.ReadOnly = true;
            this.dataGridViewManualMeasurements.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewManualMeasurements.RowTemplate.ContextMenuStrip = this.contextMenuStripSetDefault;
            this.dataGridViewManualMeasurements.RowTemplate.ReadOnly = true;
            this.dataGridViewManualMeasurements.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewManualMeasurements.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewManualMeasurements.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewManualMeasurements_CellContentClick);
            this.dataGridViewManualMeasurements.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewManualMeasurements_CellDoubleClick);
            this.dataGridViewManualMeasurements.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewManualMeasurements_ColumnHeaderMouseClick);
            //
            // useToReference
            //
            this.useToReference.FillWeight = 50F;
            resources.ApplyResources(this.useToReference, "useToReference");
            this.useToReference.Name = "useToReference";
            this.useToReference.ReadOnly = true;
            //
            // DateTime
            //
            this.DateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.DateTime, "DateTime");
            this.DateTime.Name = "DateTime";
            this.DateTime.ReadOnly = true;
            //
            // Value
            //
            this.Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Value, "Value");
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            //
            // length_unit_id
            //
            resources.ApplyResources(this.length_unit_id, "length_unit_id");
            this.length_unit_id.Name = "length_unit_id";
            this.length_unit_id.ReadOnly = true;
            //
            // measurement_id
            //
            resources.ApplyResources(this.measurement_id, "measurement_id");
            this.measurement_id.Name = "measurement_id";
            this.measurement_id.ReadOnly = true;
            //
            // approved
            //
            resources.ApplyResources(this.approved, "approved");
            this.approved.Name = "approved";
            this.approved.ReadOnly = true;
            //
            // location_id
            //
            resources.ApplyResources(this.location_id, "location_id");
            this.location_id.Name = "location_id";
            this.location_id.ReadOnly = true;
            //
            // contextMenuStripSetDefault
            //
            resources.ApplyResources(this.contextMenuStripSetDefault, "contextMenuStripSetDefault");
            this.contextMenuStripSetDefault.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setDefaultToolStripMenuItem});
            this.contextMenuStripSetDefault.Name = "contextMenuStripSetDefault";
            //
            // setDefaultToolStripMenuItem
            //
            resources.ApplyResources(this.setDefaultToolStripMenuItem, "setDefaultToolStripMenuItem");
            this.setDefaultToolStripMenuItem.Name = "setDefaultToolStripMenuItem";
            this.setDefaultToolStripMenuItem.Click += new System.EventHandler(this.SetDefaultToolStripMenuItem_Click);
            //
            // UserControlManualMeasurements
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewManualMeasurements);
            this.Controls.Add(this.panelButtons);
            this.Name = "UserControlManualMeasurements";
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewManualMeasurements)).EndInit();
            this.contextMenuStripSetDefault.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
