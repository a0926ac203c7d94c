/*
 * Dialog that creates a DXT network from a user-typed name and derives a numeric network id from
 * that name. The Create button is enabled only while the name has non-blank text. On click, the id
 * is computed by CreateNetworkId and stored in the public m_newNetworkId. It is checked with
 * DxtNetworkIdUsed against both id and name, and only then passed with the name to
 * CreateDxtNetwork. The name box handles Ctrl+C, Ctrl+X and Ctrl+V itself, and F1 opens help from
 * anywhere on the form.
 */
using System;
using System.Windows.Forms;
using DiverOffice.BL;
using NLog;
using System.Text;
using System.Security.Cryptography;

namespace DiverOffice.Gui
{
    /// <summary>
    /// This forms creates a new DxtNetwork with the name
    /// entered by the user in the form.
    /// </summary>
    public class FormNewDxtNetwork : Form
    {
        #region Form Creation and Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public FormNewDxtNetwork()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Default values.
        /// </summary>
        private void FormNewDxtNetwork_Load(object sender, EventArgs e)
        {
            textBoxDxtNetworkName.Focus();
            // Create starts disabled because the box is empty on load, and TextChanged re-enables
            // it once a non-blank name is typed.
            buttonCreate.Enabled = false;
        }

        /// <summary>
        /// Enables to Create button if a name is entered.
        /// </summary>
        private void TextBoxProjectName_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only names keep Create disabled, but the untrimmed text is what gets
            // hashed and saved, so leading or trailing spaces change the id.
            if (textBoxDxtNetworkName.Text.Trim().Length != 0)
                buttonCreate.Enabled = true;
            else
                buttonCreate.Enabled = false;
        }

        /// <summary>
        /// Creates a new downloader network, checks the variables and saves them.
        /// </summary>
        private void ButtonCreate_Click(object sender, EventArgs e)
        {
            DxtNetworkController DxtNetworkController = DxtNetworkController.GetInstance();

            try
            {
                // Attempt to create network
                m_newNetworkId = CreateNetworkId(textBoxDxtNetworkName.Text);
                // A true result shows a warning and returns without setting DialogResult, so the
                // dialog stays open for another name.
                if (DxtNetworkController.DxtNetworkIdUsed(m_newNetworkId, textBoxDxtNetworkName.Text))
                {
                    MessageBox.Show
                        (
                          AppStrings.appMsgCannotCreateDxtNetwork,
                          ResourceManagerWrapper.MessageBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning,
                          MessageBoxDefaultButton.Button1
                        );
                    return;
                }

                try
                {
                    DxtNetworkController.CreateDxtNetwork(textBoxDxtNetworkName.Text, m_newNetworkId);
                    // OK closes the modal dialog, and m_newNetworkId still holds the id that was
                    // just created.
                    DialogResult = DialogResult.OK;
                }
                catch (DataBLException err)
                {
                    nLogger.Error(err, "DataBLException in ButtonCreate_Click");
                    // Error quering, adding or retrieving data from the databse.
                    ResourceManagerWrapper.ShowCommonError(err.ToString(), err);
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
        /// Holds the id last computed by ButtonCreate_Click; it is 0 before any click.
        /// </summary>
        public int m_newNetworkId;

        /// <summary>
        /// Creates a Network Id from network name 
        /// </summary>
        public int CreateNetworkId(string networkName)
        {
            // If string is like networkid=xxxx we will and up here
            string strKey = "networkid=";

                        // Setting sample networkname
            byte[] encodeThis = Encoding.ASCII.GetBytes(networkName);
            
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            byte[] hashedBytes = md5Provider.ComputeHash(encodeThis);
            
            // Index 0 and 15 of the hashedBytes is parsed "randomly" to calculated function
            int calculatedNetworkId = CalculateNetworkId(hashedBytes[0], hashedBytes[15]); // newNetworkId is the 'original' calculation for networks that didn't need adjusting.

            // Comparing a prefix no longer than the name keeps Substring from throwing on names
            // shorter than the ten-character key.
            int minimumLength = Math.Min(strKey.Length, networkName.Length);
            string strMinimumLengthString = networkName.Substring(0, minimumLength);

            if (strMinimumLengthString.ToLower() == strKey)
            {
                int convertedFromText;
                
                // Check for invalid text  
                try
                {
                    // If fewer than four characters follow the prefix, or they cannot be parsed as
                    // hexadecimal, the exception is logged and replaced by a generic one.
                    // ButtonCreate_Click then reports it as a general error.
                    convertedFromText = (256 * Convert.ToInt32(networkName.Substring(strKey.Length, 2), 16)) + Convert.ToInt32(networkName.Substring(strKey.Length + 2, 2), 16);
                }
                catch (Exception ex)
                {
                    nLogger.Error(ex, "CreateNetworkId(string networkName)");
                    throw new Exception("Not a valid network ID");
                }

                return convertedFromText;
            }
            else // Normal - random network id's
            {
                return calculatedNetworkId; 
            }
        }

        /// <summary>
        /// Each byte equal to 0xAB or 0xCD is raised by one, so neither half of the hashed id ever
        /// takes those values. For example, bytes 0xAB and 0x12 become 0xAC and 0x12, giving
        /// 256*172 + 18 = 44050.
        /// </summary>
        private int CalculateNetworkId(int upperByte, int lowerByte)
        {
            // The values are adjusted with +1 if they're equal to 0XAB or 0XCD 
            if ((upperByte == 0xAB) || (upperByte == 0xCD))
                upperByte = upperByte + 1;

            if ((lowerByte == 0xAB) || (lowerByte == 0xCD))
                lowerByte = lowerByte + 1;
                        
            // 0XAB=171 and 0XCD=205
            return (256 * upperByte) + lowerByte; 
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Open help file containing actual form
        /// </summary>
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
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
        /// Handles clipboard keys itself. Ctrl+V inserts text at the caret, replacing any
        /// selection, but only when the pasted text plus the current text is shorter than 128
        /// characters; the key press is suppressed either way. Ctrl+C copies a non-empty selection.
        /// Ctrl+X copies the selection and removes it, leaving the caret where the selection began.
        /// </summary>
        private void TextBoxProjectName_KeyDown(object sender, KeyEventArgs e)
        {
            bool handled = false;
            bool Cut = (e.KeyCode == Keys.X) && (e.Modifiers == Keys.Control);
            bool Copy = (e.KeyCode == Keys.C) && (e.Modifiers == Keys.Control);

            // hanterar paste på ett speciellt sätt
            if ((e.KeyCode == Keys.V) && (e.Modifiers == Keys.Control))
            {
                string pasteStr = string.Empty;
                pasteStr = Clipboard.GetText(TextDataFormat.Text);

                // The current length is counted whole, selection included, so a paste that would
                // replace a selection is measured against the text before removal.
                if ((pasteStr.Length + textBoxDxtNetworkName.Text.Length) < 128)
                {
                    // Detta är nödvändigt då std-inst för 
                    // paste förstör offset då mkt kod
                    // realtar på offset för att placera texten rätt
                    // lite annorlunda än std. uudda skitstök MS.

                    int startPos = textBoxDxtNetworkName.SelectionStart;
                    int selectionLength = textBoxDxtNetworkName.SelectionLength;
                    // Setting Text in both the Remove and the Insert step raises TextChanged each
                    // time, which keeps the Create button state in step, and the caret is then
                    // placed after the pasted text.
                    textBoxDxtNetworkName.Text = textBoxDxtNetworkName.Text.Remove (startPos,selectionLength);
                    textBoxDxtNetworkName.Text = textBoxDxtNetworkName.Text.Insert(startPos, pasteStr);
                    textBoxDxtNetworkName.SelectionStart = startPos + pasteStr.Length;
                }
                handled = true;
            }

            if ( Copy ) {
                if (textBoxDxtNetworkName.SelectionLength > 0)
                    Clipboard.SetText(textBoxDxtNetworkName.SelectedText);
                e.Handled = true;
            }
            else if (Cut) {
                int startPos = textBoxDxtNetworkName.SelectionStart;
                if (textBoxDxtNetworkName.SelectionLength > 0)
                    Clipboard.SetText(textBoxDxtNetworkName.SelectedText);

                textBoxDxtNetworkName.Text = textBoxDxtNetworkName.Text.Remove(startPos,textBoxDxtNetworkName.SelectionLength);
                textBoxDxtNetworkName.SelectionStart = startPos;
                e.Handled = true;
            }
            else if (handled)
                e.SuppressKeyPress = true;
            else
                base.OnKeyDown (e);
        }

        private void FormNewDxtNetwork_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys pressed in child controls also arrive here because KeyPreview is true.
            if (e.KeyCode == Keys.F1)
            {
                ButtonHelp_Click(sender, e);
            }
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewDxtNetwork));
            this.labelProjectName = new System.Windows.Forms.Label();
            this.textBoxDxtNetworkName = new System.Windows.Forms.TextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelProjectName
            // 
            resources.ApplyResources(this.labelProjectName, "labelProjectName");
            this.labelProjectName.Name = "labelProjectName";
            this.toolTip1.SetToolTip(this.labelProjectName, resources.GetString("labelProjectName.ToolTip"));
            // 
            // textBoxDxtNetworkName
            // 
            resources.ApplyResources(this.textBoxDxtNetworkName, "textBoxDxtNetworkName");
            this.textBoxDxtNetworkName.Name = "textBoxDxtNetworkName";
            this.toolTip1.SetToolTip(this.textBoxDxtNetworkName, resources.GetString("textBoxDxtNetworkName.ToolTip"));
            this.textBoxDxtNetworkName.TextChanged += new System.EventHandler(this.TextBoxProjectName_TextChanged);
            this.textBoxDxtNetworkName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxProjectName_KeyDown);
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.buttonCreate);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Name = "panelButtons";
            this.toolTip1.SetToolTip(this.panelButtons, resources.GetString("panelButtons.ToolTip"));
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // buttonCreate
            // 
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.toolTip1.SetToolTip(this.buttonCreate, resources.GetString("buttonCreate.ToolTip"));
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.ButtonCreate_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            // 
            // FormNewDxtNetwork
            // 
            this.AcceptButton = this.buttonCreate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelProjectName);
            this.Controls.Add(this.textBoxDxtNetworkName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormNewDxtNetwork";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FormNewDxtNetwork_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormNewDxtNetwork_KeyDown);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelProjectName;
        private System.Windows.Forms.TextBox textBoxDxtNetworkName;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonCreate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private static NLog.Logger nLogger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
