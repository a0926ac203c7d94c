using DiverOffice.BL;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    public partial class FormEditDxtFilter : Form
    {
        private System.ComponentModel.IContainer components = null;

        #region Class Properties & Variables
		
		/// <summary>
		/// The address being replaced. It is passed as the old key to UpdateDxtFilter, so the
		/// caller must set it before the user presses Update.
		/// </summary>
		public string CurrentMacAddress { get; set; }
		
		/// <summary>
		/// Raw mask text with dashes included. The update handler strips them before use.
		/// </summary>
		public String MaskedTextBoxNewMacAddress
        {
            get { return maskedTextBoxNewMacAddress.Text; }
            set { maskedTextBoxNewMacAddress.Text = value; }
		}
		
		#endregion // End of Class Properties & Variables
		
        /// <summary>
        /// True unless the address box holds the 16 hexadecimal digits of a DXT address (the mask's dashes aside).
        /// </summary>
        private bool InvalidMacAddressEntered()
        {
            string address = maskedTextBoxNewMacAddress.Text.Replace("-", string.Empty).Replace(" ", string.Empty);
            return !System.Text.RegularExpressions.Regex.IsMatch(address, "^[0-9A-Fa-f]{16}$");
        }

		#region Windows Form Designer generated code

		private System.Windows.Forms.Label labelNewMacAddress;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxNewMacAddress;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;

        #region FormEditDxtFilter
        /// <summary>
        /// Constructor for Form for editing Existing Filter Mac Addresses.
        /// </summary>
        public FormEditDxtFilter()
        {
            InitializeComponent();
		}
		#endregion	// CONSTRUCTOR FormEditDxtFilter
		
		#endregion

        #region FormEditDxtFilter_Load
        /// <summary>
        /// (Event handler) Event that is fired when Form is about to become visible for the first time.
        /// Focus is set to the Mac Address TextBox.
        /// </summary>
        /// <param name="sender">Object that produced the event</param>
        /// <param name="e">Parameters related to event</param>
        private void FormEditDxtFilter_Load(object sender, EventArgs e)
        {
			ActiveControl = maskedTextBoxNewMacAddress;
		}
		#endregion	// METHOD FormEditDxtFilter_Load

		#region ButtonCancel_Click
        /// <summary>
        /// (Event handler) Closes the Filter Mac Address Form without saving.
        /// </summary>
        /// <param name="sender">The object which produced the event.</param>
        /// <param name="e">Parameters related to the event.</param>
        private void buttonCancel_Click(Object sender, EventArgs e)
        {
        	Close();
        }
		#endregion // end of method buttonCancel_Click
				
		#region ButtonHelp_Click
        /// <summary>
        /// (Event handler) Shows the help file.
        /// </summary>
        /// <param name="sender">The object which produced the event.</param>
        /// <param name="e">Parameters related to the event.</param>
        private void buttonHelp_Click(Object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                HelpManager helpManager = HelpManager.GetInstance();
                helpManager.OpenHelp(this, "Diver-Office_UsersManual.1.80.html");
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
            finally
            {
                // Restored in finally so a failed help call does not leave the wait cursor
                // showing.
                Cursor = Cursors.Default;
            }
        }
		#endregion // end of method buttonHelp_Click
		
		#region ButtonUpdate_Click
        /// <summary>
        /// (Event handler) Updatess The Mac Address and saves the new value to the Database.
        /// </summary>
        /// <param name="sender">The object which produced the event.</param>
        /// <param name="e">Parameters related to the event.</param>
        private void buttonUpdate_Click(Object sender, EventArgs e)
        {
			DxtNetworkController dxtNetworkController = DxtNetworkController.GetInstance();
			try
			{
				// The format check runs first, so the duplicate lookup and the update only see
				// input that passed it.
				if(InvalidMacAddressEntered())
				{
					MessageBox.Show(AppStrings.appMsgInvalidDxtMacAddress, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// No DialogResult is set, so the dialog stays open and focus returns to the
					// box for correction.
					ActiveControl = maskedTextBoxNewMacAddress;
                    return;
				}
				else
				{
                    // Dashes from the mask are stripped before comparing and storing, e.g.
                    // "00-1A-2B-3C-4D-5E" becomes "001A2B3C4D5E". The result also goes through
                    // StringToUpperCase.
                    string maskedTextBoxAddress = Utility.StringToUpperCase(maskedTextBoxNewMacAddress.Text.Replace("-", string.Empty));
					// The lookup uses the same dash-free string that would be stored.
					if (dxtNetworkController.DxtFilterExists(maskedTextBoxAddress))
					{
                        // Dashes are put back only for the message. The stored form stays
                        // dash-free.
                        string formattedAddress = Utility.InsertDashes(maskedTextBoxAddress);
                        MessageBox.Show(String.Format(AppStrings.appMsgDxtFilterExists, formattedAddress), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ActiveControl = maskedTextBoxNewMacAddress;
                        return;
					}
					
					try
					{
                        dxtNetworkController.UpdateDxtFilter(CurrentMacAddress, maskedTextBoxAddress);
                        // Set before the message box. A modal form closes only after this handler
                        // returns, so the user sees the confirmation first.
                        DialogResult = DialogResult.OK;
						MessageBox.Show(AppStrings.appMsgDxtFilterUpdated, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch(DataBLException dbl)
					{
						ResourceManagerWrapper.ShowCommonError(dbl.ToString(), dbl);
						// Abort lets the caller tell a failed save from a cancelled one.
						DialogResult = DialogResult.Abort;
					}
				}
			}
			catch(CustomBLException sne)
			{
				// Errors that reach here leave DialogResult unset, so the dialog stays open.
				ResourceManagerWrapper.ShowBLCustomError(sne.Message, sne);
			}
			catch(Exception ex)
			{
				ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
			}
		}
		#endregion // end of method buttonUpdate_Click

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion	// METHOD Dispose
		
		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditDxtFilter));
            this.labelNewMacAddress = new System.Windows.Forms.Label();
            this.maskedTextBoxNewMacAddress = new System.Windows.Forms.MaskedTextBox();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelNewMacAddress
            // 
            resources.ApplyResources(this.labelNewMacAddress, "labelNewMacAddress");
            this.labelNewMacAddress.Name = "labelNewMacAddress";
            // 
            // maskedTextBoxNewMacAddress
            // 
            resources.ApplyResources(this.maskedTextBoxNewMacAddress, "maskedTextBoxNewMacAddress");
            this.maskedTextBoxNewMacAddress.Name = "maskedTextBoxNewMacAddress";
            // 
            // buttonUpdate
            // 
            resources.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // FormEditDxtFilter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.maskedTextBoxNewMacAddress);
            this.Controls.Add(this.labelNewMacAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormEditDxtFilter";
            this.Load += new System.EventHandler(this.FormEditDxtFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
		#endregion
	}
}
