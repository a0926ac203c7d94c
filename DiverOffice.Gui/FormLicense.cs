/*
 * Shows a licensing dialog with three tabs: one showing this machine's UID, one for entering and
 * validating a license, and one showing the current license. Load sets up the activation control
 * with the product name, the license type and the public key. A caller must assign that key to
 * CertificatePublicKeyData before the form is shown. The activate button validates the entered
 * license, saves it to license.lic in the application data folder and, when validation reports it
 * is needed, restarts the application.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NLog;

namespace DiverOffice.Gui
{
    public class FormLicense : Form
    {
        public FormLicense()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only settable from outside and read only in Load, so it must be assigned before the form
        /// is shown for the activation control to receive it.
        /// </summary>
        public byte[] CertificatePublicKeyData { private get; set; }

        private void FormLicense_Load(object sender, EventArgs e)
        {
            licenseActivateControl.AppName = Application.ProductName;
            licenseActivateControl.LicenseObjectType = typeof (Draretor.DiverOffice.License.DraretorLicense);
            licenseActivateControl.CertificatePublicKeyData = CertificatePublicKeyData;

            licenseUIDControl.AppName = Application.ProductName;
            // If the UID cannot be shown, the error is logged and the UID tab is removed by its
            // Name key, which leaves the activate and info tabs usable.
            try
            {
                licenseUIDControl.ShowUID();
            }
            catch (Exception exception)
            {
                //BlockingFips enabled
                nLogger.Info("License: Hiding tabPageUid after FIPS exception.");
                nLogger.Error(exception);

                tabControl1.TabPages.RemoveByKey("tabPageUid");
            }

            licenseInfoControl.ShowLicenseInfo(BL.ApplicationController.License);
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            bool restartRequired;
            if (licenseActivateControl.ValidateLicense(out restartRequired))
            {
                // This overwrites any earlier license.lic, and it is written only after
                // ValidateLicense has succeeded.
                File.WriteAllText(
                    Path.Combine(BL.ApplicationController.GetApplicationDataPath(), "license.lic"),
                    licenseActivateControl.LicenseBASE64String);
                if (restartRequired)
                {
                    Close();

                    // Restart starts a new instance, and Environment.Exit then ends this process
                    // with code -1 so that the old instance does not keep running.
                    Application.Restart();

                    Application.Exit();
                    Environment.Exit(-1);

                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
        }

        #region InitializeComponent

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private OpenFileDialog openFileDialogLicense;
        private Button buttonClose;
        private Draretor.License.Windows.Controls.LicenseActivateControl licenseActivateControl;
        private Draretor.License.Windows.Controls.LicenseUIDControl licenseUIDControl;
        private TabControl tabControl1;
        private TabPage tabPageUid;
        private TabPage tabPageActivate;
        private TabPage tabPageInfo;
        private Draretor.License.Windows.Controls.LicenseInfoControl licenseInfoControl;
        private Button buttonActivate;
        private static readonly Logger nLogger = LogManager.GetCurrentClassLogger();

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLicense));
            this.openFileDialogLicense = new System.Windows.Forms.OpenFileDialog();
            this.buttonClose = new System.Windows.Forms.Button();
            this.licenseActivateControl = new Draretor.License.Windows.Controls.LicenseActivateControl();
            this.licenseUIDControl = new Draretor.License.Windows.Controls.LicenseUIDControl();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageUid = new System.Windows.Forms.TabPage();
            this.tabPageActivate = new System.Windows.Forms.TabPage();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.tabPageInfo = new System.Windows.Forms.TabPage();
            this.licenseInfoControl = new Draretor.License.Windows.Controls.LicenseInfoControl();
            this.tabControl1.SuspendLayout();
            this.tabPageUid.SuspendLayout();
            this.tabPageActivate.SuspendLayout();
            this.tabPageInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialogLicense
            // 
            this.openFileDialogLicense.FileName = "Open License File";
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // licenseActivateControl
            // 
            resources.ApplyResources(this.licenseActivateControl, "licenseActivateControl");
            this.licenseActivateControl.AppName = null;
            this.licenseActivateControl.LicenseObjectType = null;
            this.licenseActivateControl.Name = "licenseActivateControl";
            this.licenseActivateControl.ShowMessageAfterValidation = true;
            // 
            // licenseUIDControl
            // 
            resources.ApplyResources(this.licenseUIDControl, "licenseUIDControl");
            this.licenseUIDControl.AppName = null;
            this.licenseUIDControl.Name = "licenseUIDControl";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageUid);
            this.tabControl1.Controls.Add(this.tabPageActivate);
            this.tabControl1.Controls.Add(this.tabPageInfo);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageUid
            // 
            this.tabPageUid.Controls.Add(this.licenseUIDControl);
            resources.ApplyResources(this.tabPageUid, "tabPageUid");
            this.tabPageUid.Name = "tabPageUid";
            this.tabPageUid.UseVisualStyleBackColor = true;
            // 
            // tabPageActivate
            // 
            this.tabPageActivate.Controls.Add(this.buttonActivate);
            this.tabPageActivate.Controls.Add(this.licenseActivateControl);
            resources.ApplyResources(this.tabPageActivate, "tabPageActivate");
            this.tabPageActivate.Name = "tabPageActivate";
            this.tabPageActivate.UseVisualStyleBackColor = true;
            // 
            // buttonActivate
            // 
            resources.ApplyResources(this.buttonActivate, "buttonActivate");
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // tabPageInfo
            // 
            this.tabPageInfo.Controls.Add(this.licenseInfoControl);
            resources.ApplyResources(this.tabPageInfo, "tabPageInfo");
            this.tabPageInfo.Name = "tabPageInfo";
            this.tabPageInfo.UseVisualStyleBackColor = true;
            // 
            // licenseInfoControl
            // 
            this.licenseInfoControl.DateFormat = null;
            this.licenseInfoControl.DateTimeFormat = null;
            resources.ApplyResources(this.licenseInfoControl, "licenseInfoControl");
            this.licenseInfoControl.Name = "licenseInfoControl";
            // 
            // FormLicense
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormLicense";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FormLicense_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageUid.ResumeLayout(false);
            this.tabPageActivate.ResumeLayout(false);
            this.tabPageInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
