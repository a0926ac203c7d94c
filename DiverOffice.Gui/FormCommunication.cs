/*
 * Shows a dialog for choosing the communication port and, when the license allows it, the maximum
 * baud rate for data download. The constructor fills the port list from the machine's serial ports
 * plus a USB entry, ordered by the number in each name, then preselects the stored port and baud
 * rate. OK writes the port choice into the shared MachineInformation instance and any chosen baud
 * rate through the DataController, then closes; on an error the message is shown and the dialog
 * stays open. The Help button and F1 open the user manual.
 */
using System;
using System.Windows.Forms;
using DiverOffice.BL;
using System.Drawing;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO.Ports;
using System.Collections.Generic;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Summary description for FormCommunication.
    /// </summary>
    public class FormCommunication : System.Windows.Forms.Form
    {
        #region - Member Variables -
        
        /// <summary>
        /// Shared instance holding the selected port number, name and USB flag; it is read to
        /// preselect a port and written when OK is pressed.
        /// </summary>
        private readonly MachineInformation m_machineInformation;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ComboBox comboBoxPORT;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Button buttonHelp;
        private Panel panelSelectedPort;
        private System.Windows.Forms.Panel panelMaxSpeed;
        private System.Windows.Forms.ComboBox comboBoxBaudRate;
        private System.Windows.Forms.Label label1;

        #endregion // - Member Variables -

        #region - Properties -

        /// <summary>
        /// Source and store of the maximum download baud rate shown in comboBoxBaudRate.
        /// </summary>
        private readonly DataController m_dataController = DataController.GetInstance();
        
        #endregion // - Properties -
      
        #region - Constructors -
        
        public FormCommunication()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must be assigned before PopulatePortName, because LocateSelectedPort reads
            // SelectedPortNumber from it.
            m_machineInformation = MachineInformation.GetInstance();

            PopulatePortName(m_machineInformation.GetAllSerialPorts());

            // With no license, or with the flag off, the panel is hidden, but the baud rate combo
            // still gets its stored selection below.
            panelMaxSpeed.Visible = ApplicationController.License?.EnableDataDownloadBaudRateSelection ?? false;
            SetComboBoxBaudRate();
        }

        #endregion // - Constructors -

        #region - Methods -
		
		#region	- Event Handlers -
            private void ButtonClose_Click(object sender, System.EventArgs e)
            {
                Close();
            }


            private void ButtonHelp_Click(object sender, System.EventArgs e)
            {
                Cursor = Cursors.WaitCursor;
                try
                {
                    // Any failure while opening help is reported as a missing help file; the
                    // finally block restores the cursor either way.
                    HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.35.html");
                }
                catch (Exception ex)
                {
                    ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
            private void ButtonOk_Click(object sender, System.EventArgs e)
            {
                Cursor = Cursors.WaitCursor;
                try
                {                           
                    // The port is stored before the baud rate, so if saving the baud rate throws,
                    // the new port choice is already in MachineInformation.
                    SaveSelectedPort(comboBoxPORT.SelectedItem.ToString());
                    // The baud rate is saved only when one is selected, so the stored value is
                    // kept otherwise. This also runs while panelMaxSpeed is hidden.
                    if (comboBoxBaudRate.SelectedItem != null)
                        SaveBaudRateToDatabase(Convert.ToInt32(comboBoxBaudRate.SelectedItem));
                    Close();
                }
                catch (DataBLException dataBLException)
                {
                    // Errors from the data layer are shown as database errors and all others as
                    // common errors; in both cases Close is skipped.
                    ResourceManagerWrapper.ShowDBError(dataBLException.Message,
                        dataBLException); 
                }
                catch (Exception exception)
                {
                    ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
            
            /// <summary>
            /// KeyPreview is set in InitializeComponent, so F1 reaches this handler even when a
            /// child control has focus.
            /// </summary>
            private void FormCommunication_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
            {
                if (e.KeyCode == Keys.F1)
                {
                    ButtonHelp_Click(sender, e);
                }
            }
        #endregion	- Event Handlers -

        #region - Other Methods -
            /// <summary>
            /// Maps the first number in each name to that name, with the USB entry always added
            /// first. For example, COM10 gets key 10 and COM2 gets key 2, so COM2 is listed first.
            /// Two different names with the same first number, or two names without digits (both
            /// key -1), make Add throw ArgumentException.
            /// </summary>
            private SortedDictionary<int, string> GetPortDictionary(string[] portName)
            {
                string[] portNameReviewed = RemoveDuplicatedPortName(portName);

                // Keys are integer, because we want sort it by number 
                // in string the key would be sorted by first char only
                SortedDictionary<int, string> portNameDict = new SortedDictionary<int, string>();

                portNameDict.Add(ParseDigital(AppStrings.appCommunicationUSB), 
                                              AppStrings.appCommunicationUSB);

                for (int i = 0; i < portNameReviewed.Length; ++i)
                {
                    portNameDict.Add(ParseDigital(portNameReviewed[i]), portNameReviewed[i]);
                }
                return portNameDict;
            }

            /// <summary>
            /// Linear, case-sensitive search, so names that differ only in case are both kept.
            /// </summary>
            private bool IsPortNameInArray(string portName, ArrayList al)
            {               
                foreach (string item in al)
                {
                    if (portName.Equals(item))
                    {
                        return true;
                    }
                }

                return false;
            }
            
            /// <summary>
            /// Matches on the port number only, not the full name. The loop does not stop at a
            /// match, so the last matching item wins. If nothing matches, the combo stays without a
            /// selection.
            /// </summary>
            private void LocateSelectedPort() 
            {
                int maxItems = comboBoxPORT.Items.Count;
                for (int i = 0; i < maxItems; i++)
                {
                    string itemString = comboBoxPORT.Items[i].ToString();
                    if (ParseDigital(itemString) == m_machineInformation.SelectedPortNumber)
                    {
                        comboBoxPORT.SelectedIndex = i;
                    }
                }
            }

            /// <summary>
            /// Splits on runs of non-digits and returns the first non-empty token as an int, or -1
            /// if there is none. For example, "COM12" splits into "" and "12" and gives 12, while
            /// "ABC" gives -1. A digit run too large for an int makes int.Parse throw
            /// OverflowException.
            /// </summary>
            private int ParseDigital(string inputString)
            {
                Regex r = new Regex("[^0-9]+");
                string[] tokens = r.Split(inputString);
                int returnValue = -1;

                for (int i = 0; i < tokens.Length; ++i)
                {
                    if (tokens[i].Length > 0)
                    {
                        returnValue = int.Parse(tokens[i]);
                        break;
                    }
                }

                return returnValue;
            }

            private void PopulatePortName(string[] portNames)
            {
                // SortedList is sorted when added, not when displayed! 
                // That's why I am using SortedDictionary and Keys for 
                // displaying the information
                SortedDictionary<int, string> dict = 
                    GetPortDictionary(portNames);

                // Clear ComboBox
                comboBoxPORT.Items.Clear();
                if (dict.Count > 0)
                {
                    foreach (int key in dict.Keys)
                    {
                        comboBoxPORT.Items.Add(dict[key]);
                    }
                }

                // Must run after the items are added, because it searches comboBoxPORT.Items.
                LocateSelectedPort();
            }

            /// <summary>
            /// Keeps the first occurrence of each name in input order, so ["COM1","COM3","COM1"]
            /// gives ["COM1","COM3"]. Null input gives an empty array.
            /// </summary>
            private string[] RemoveDuplicatedPortName(string[] portName)
            {
                int length = 0;
                ArrayList al = new ArrayList();

                if (portName != null)
                {
                    for (int i = 0; i < portName.Length; ++i)
                    {
                        if (!IsPortNameInArray(portName[i], al))
                        {
                            al.Add(portName[i]);
                        }
                    }
                    length = al.Count;
                }
                string[] names = new string[length];
                for (int i = 0; i < length; i++)
                {
                    names[i] = al[i] as string;
                }
                return names;
            }

            private void SaveBaudRateToDatabase(int baudRate)
            {
                m_dataController.SetMaxBaudRateForDataDownload(baudRate);
            }

            private void SaveSelectedPort(string selectedPortName)
            {
                // An empty name leaves all three stored values unchanged.
                if (selectedPortName != string.Empty)
                {
                    m_machineInformation.SelectedPortNumber = ParseDigital(selectedPortName);
                    m_machineInformation.SelectedPortName = selectedPortName;

                    // The USB entry is recognised by a case-insensitive comparison of the whole
                    // name, not by its number.
                    if (string.Compare(selectedPortName, AppStrings.appCommunicationUSB, true) == 0)
                        m_machineInformation.USBPortSelected = true;
                    else
                        m_machineInformation.USBPortSelected = false;
                }
            }
        private void SetComboBoxBaudRate()
        {
            // FindString returns the first item whose text starts with the stored value, ignoring
            // case, or -1 when none does, which leaves the combo with no selection.
            comboBoxBaudRate.SelectedIndex = comboBoxBaudRate.FindString(((int)m_dataController.GetMaxBaudRateForDataDownload()).ToString());
        }
        #endregion // - Other Methods

        #region - Windows Form Designer generated code -
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #endregion // - Methods
        /// <summary>
        /// Builds the layout from resources. The port items loaded here are replaced by
        /// PopulatePortName in the constructor, while the baud rate items stay and are matched by
        /// SetComboBoxBaudRate.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCommunication));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.comboBoxPORT = new System.Windows.Forms.ComboBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.panelSelectedPort = new System.Windows.Forms.Panel();
            this.panelMaxSpeed = new System.Windows.Forms.Panel();
            this.comboBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelButtons.SuspendLayout();
            this.panelSelectedPort.SuspendLayout();
            this.panelMaxSpeed.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // comboBoxPORT
            // 
            resources.ApplyResources(this.comboBoxPORT, "comboBoxPORT");
            this.comboBoxPORT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPORT.Items.AddRange(new object[] {
            resources.GetString("comboBoxPORT.Items"),
            resources.GetString("comboBoxPORT.Items1"),
            resources.GetString("comboBoxPORT.Items2")});
            this.comboBoxPORT.Name = "comboBoxPORT";
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // panelSelectedPort
            // 
            resources.ApplyResources(this.panelSelectedPort, "panelSelectedPort");
            this.panelSelectedPort.Controls.Add(this.comboBoxPORT);
            this.panelSelectedPort.Controls.Add(this.labelPort);
            this.panelSelectedPort.Name = "panelSelectedPort";
            // 
            // panelMaxSpeed
            // 
            resources.ApplyResources(this.panelMaxSpeed, "panelMaxSpeed");
            this.panelMaxSpeed.Controls.Add(this.comboBoxBaudRate);
            this.panelMaxSpeed.Controls.Add(this.label1);
            this.panelMaxSpeed.Name = "panelMaxSpeed";
            // 
            // comboBoxBaudRate
            // 
            resources.ApplyResources(this.comboBoxBaudRate, "comboBoxBaudRate");
            this.comboBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaudRate.Items.AddRange(new object[] {
            resources.GetString("comboBoxBaudRate.Items"),
            resources.GetString("comboBoxBaudRate.Items1")});
            this.comboBoxBaudRate.Name = "comboBoxBaudRate";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FormCommunication
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelMaxSpeed);
            this.Controls.Add(this.panelSelectedPort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCommunication";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCommunication_KeyDown);
            this.panelButtons.ResumeLayout(false);
            this.panelSelectedPort.ResumeLayout(false);
            this.panelMaxSpeed.ResumeLayout(false);
            this.panelMaxSpeed.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
