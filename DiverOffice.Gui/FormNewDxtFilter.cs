/*
 * Dialog that registers a DXT filter for an address the user types into a masked box. Create runs
 * two checks in order: the text must hold 16 hexadecimal digits, and no filter may already exist
 * for the normalised address. Only then does it ask DxtNetworkController to create the filter. A
 * failed check shows a warning and puts focus back in the box without closing the dialog. A
 * successful create sets DialogResult.OK, and a data error sets Abort.
 */
using System;
using System.Windows.Forms;
using DiverOffice.BL;
using NLog;

namespace DiverOffice.Gui
{
    /// <summary>
    /// This forms creates a new DxtFilter with the mac adress
    /// entered by the user in the form.
    /// </summary>
    public partial class FormNewDxtFilter : Form
    {
        #region Form Creation and Functions

	    private System.ComponentModel.IContainer components;
    	/// <summary>
    	/// Constructor
    	/// </summary>
		public FormNewDxtFilter()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Open help file containing actuall form
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset in finally, so it is restored whether or not the help page
            // opens.
            Cursor = Cursors.WaitCursor;
            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.80.html");
            }
            catch (Exception Err)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, Err);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
		/// Creates a new DxtFilter, checks the mac address and saves it.
		/// </summary>
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            DxtNetworkController DxtNetworkController = DxtNetworkController.GetInstance();

            try
            {
                if (InvalidMacAddressEntered())
                {
                    MessageBox.Show
                        (
                          AppStrings.appMsgInvalidDxtMacAddress,
                          ResourceManagerWrapper.MessageBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Exclamation,
                          MessageBoxDefaultButton.Button1
                        );
                    ActiveControl = maskedTextBoxMacAddress;
                    return;
                }
                // Dashes from the mask are removed, and the helper's result is used both for the
                // existence check and for creation. For example, 0A-1B-2C-3D-4E-5F-60-71 becomes
                // 0A1B2C3D4E5F6071. Messages show the address with its dashes put back by
                // Utility.InsertDashes.
                string MacAddress = Utility.StringToUpperCase(maskedTextBoxMacAddress.Text.Replace("-", string.Empty));
                // The existence check runs before creation, so a duplicate is reported with the
                // dashed address instead of being created a second time.
                if (DxtNetworkController.DxtFilterExists(MacAddress))
                {
                    MessageBox.Show
                        (
                          string.Format(AppStrings.appMsgDxtFilterExists, Utility.InsertDashes(MacAddress)),
                          ResourceManagerWrapper.MessageBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Exclamation,
                          MessageBoxDefaultButton.Button1
                        );
                    ActiveControl = maskedTextBoxMacAddress;
                    return;
                }

                try
                {
                    DxtNetworkController.CreateDxtFilter(MacAddress);
                    // DialogResult is set before the message box, and the modal form closes only
                    // when this handler returns, so the user sees the confirmation first.
                    DialogResult = DialogResult.OK;
                    MessageBox.Show
                        (
                          string.Format(AppStrings.appMsgDxtFilterCreated, Utility.InsertDashes(MacAddress)),
                          ResourceManagerWrapper.MessageBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Information,
                          MessageBoxDefaultButton.Button1
                        );
                }
                catch (DataBLException err)
                {
                    // Error quering, adding or retrieving data from the databse.
                    ResourceManagerWrapper.ShowCommonError(err.ToString(), err);
                    // Abort gives the caller a result distinct from Cancel for a failed database
                    // write, while CustomBLException and other errors below leave the dialog open.
                    DialogResult = DialogResult.Abort;
                }
            }
            catch (CustomBLException err)
            {
                ResourceManagerWrapper.ShowBLCustomError(err.Message, err);
            }
            catch (Exception err)
            {
                // General error
                ResourceManagerWrapper.ShowCommonError(err.Message, err);
            }
        }

        /// <summary>
		/// Sets default values for thev form.
		/// </summary>
		private void FormNewDxtFilter_Load(object sender, EventArgs e)
        {
            ActiveControl = maskedTextBoxMacAddress;
            // Queued with BeginInvoke so the caret move runs after Load has returned, placing an
            // empty selection at index 9 of the masked text.
            BeginInvoke(new MethodInvoker(() => maskedTextBoxMacAddress.Select(9, 0)));
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
        /// True unless the address box holds the 16 hexadecimal digits of a DXT address (the mask's dashes aside).
        /// </summary>
        private bool InvalidMacAddressEntered()
        {
            // For example, 0A-1B-2C-3D-4E-5F-60-71 strips to 16 hex digits and passes, while
            // 0A-1B-2C leaves only six and fails, as does any non-hex letter such as G.
            string address = maskedTextBoxMacAddress.Text.Replace("-", string.Empty).Replace(" ", string.Empty);
            return !System.Text.RegularExpressions.Regex.IsMatch(address, "^[0-9A-Fa-f]{16}$");
        }

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewDxtFilter));
			this.labelMacAddress = new System.Windows.Forms.Label();
			this.maskedTextBoxMacAddress = new System.Windows.Forms.MaskedTextBox();
			this.buttonCreate = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMacAddress
			// 
			resources.ApplyResources(this.labelMacAddress, "labelMacAddress");
			this.labelMacAddress.Name = "labelMacAddress";
			// 
			// maskedTextBoxMacAddress
			// 
			resources.ApplyResources(this.maskedTextBoxMacAddress, "maskedTextBoxMacAddress");
			this.maskedTextBoxMacAddress.Name = "maskedTextBoxMacAddress";
			// 
			// buttonCreate
			// 
			resources.ApplyResources(this.buttonCreate, "buttonCreate");
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.UseVisualStyleBackColor = true;
			this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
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
			// FormNewDxtFilter
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.maskedTextBoxMacAddress);
			this.Controls.Add(this.buttonCreate);
			this.Controls.Add(this.labelMacAddress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormNewDxtFilter";
			this.Load += new System.EventHandler(this.FormNewDxtFilter_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        #region Controls

		private System.Windows.Forms.Label labelMacAddress;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxMacAddress;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonCreate;

		#endregion
	}
}
