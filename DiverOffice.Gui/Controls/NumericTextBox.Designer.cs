namespace DiverOffice.Gui.Controls
{
    partial class NumericTextBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericTextBox));
            this.tbNumeric = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tbNumeric
            // 
            resources.ApplyResources(this.tbNumeric, "tbNumeric");
            this.tbNumeric.Name = "tbNumeric";
            this.tbNumeric.Validating += new System.ComponentModel.CancelEventHandler(this.tbNumeric_Validating);
            // 
            // NumericTexBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Controls.Add(this.tbNumeric);
            this.Name = "NumericTexBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tbNumeric;
    }
}
