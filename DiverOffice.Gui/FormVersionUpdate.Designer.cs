namespace DiverOffice.Gui
{
    partial class FormVersionUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVersionUpdate));
            this.labelVersionUpdateText = new System.Windows.Forms.Label();
            this.groupBoxUpdateOptions = new System.Windows.Forms.GroupBox();
            this.radioButtonIgnore = new System.Windows.Forms.RadioButton();
            this.radioButtonRemind = new System.Windows.Forms.RadioButton();
            this.radioButtonInstall = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.linkLabelWhatsNew = new System.Windows.Forms.LinkLabel();
            this.groupBoxUpdateOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelVersionUpdateText
            // 
            resources.ApplyResources(this.labelVersionUpdateText, "labelVersionUpdateText");
            this.labelVersionUpdateText.Name = "labelVersionUpdateText";
            // 
            // groupBoxUpdateOptions
            // 
            resources.ApplyResources(this.groupBoxUpdateOptions, "groupBoxUpdateOptions");
            this.groupBoxUpdateOptions.Controls.Add(this.radioButtonIgnore);
            this.groupBoxUpdateOptions.Controls.Add(this.radioButtonRemind);
            this.groupBoxUpdateOptions.Controls.Add(this.radioButtonInstall);
            this.groupBoxUpdateOptions.Name = "groupBoxUpdateOptions";
            this.groupBoxUpdateOptions.TabStop = false;
            // 
            // radioButtonIgnore
            // 
            resources.ApplyResources(this.radioButtonIgnore, "radioButtonIgnore");
            this.radioButtonIgnore.Name = "radioButtonIgnore";
            this.radioButtonIgnore.TabStop = true;
            this.radioButtonIgnore.UseVisualStyleBackColor = true;
            // 
            // radioButtonRemind
            // 
            resources.ApplyResources(this.radioButtonRemind, "radioButtonRemind");
            this.radioButtonRemind.Name = "radioButtonRemind";
            this.radioButtonRemind.TabStop = true;
            this.radioButtonRemind.UseVisualStyleBackColor = true;
            // 
            // radioButtonInstall
            // 
            resources.ApplyResources(this.radioButtonInstall, "radioButtonInstall");
            this.radioButtonInstall.Name = "radioButtonInstall";
            this.radioButtonInstall.TabStop = true;
            this.radioButtonInstall.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // linkLabelWhatsNew
            // 
            resources.ApplyResources(this.linkLabelWhatsNew, "linkLabelWhatsNew");
            this.linkLabelWhatsNew.Name = "linkLabelWhatsNew";
            this.linkLabelWhatsNew.TabStop = true;
            this.linkLabelWhatsNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWhatsNew_LinkClicked);
            // 
            // FormVersionUpdate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabelWhatsNew);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxUpdateOptions);
            this.Controls.Add(this.labelVersionUpdateText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormVersionUpdate";
            this.ShowInTaskbar = false;
            this.groupBoxUpdateOptions.ResumeLayout(false);
            this.groupBoxUpdateOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelVersionUpdateText;
        private System.Windows.Forms.GroupBox groupBoxUpdateOptions;
        private System.Windows.Forms.RadioButton radioButtonIgnore;
        private System.Windows.Forms.RadioButton radioButtonRemind;
        private System.Windows.Forms.RadioButton radioButtonInstall;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.LinkLabel linkLabelWhatsNew;
    }
}
