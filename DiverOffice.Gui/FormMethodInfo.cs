/*
 * Provides a dialog for browsing, creating, editing, saving and deleting user-defined sampling
 * methods, all through the shared controller's TempMethod. Picking a method in the list loads it
 * into TempMethod and then into the fields. Edits to name and description write straight back to
 * TempMethod. Rate changes are validated, then encoded into BaseSampleRate and passed to the step
 * editor, whose sample-count event updates the samples-left label. SetControlStatus switches
 * between browse mode and edit mode, and closing with unsaved changes asks the user to save first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui.Controls;
using System.Runtime.InteropServices;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Static P/Invoke declarations for two User32 window-menu functions, with handles and flags
    /// passed as Int32.
    /// </summary>
    public class WinApi
    {
        [DllImport("User32.dll")]
        public static extern Int32 GetSystemMenu(Int32 hWnd, Int32 bRevert);

        [DllImport("User32.dll")]
        public static extern Int32 RemoveMenu(Int32 hMenu, Int32 nPosition, Int32 wFlags);
    }

    public class FormMethodInfo : Form
    {
        /// <summary>
        /// Singleton controller whose TempMethod is the method shown in the form; every handler
        /// below reads or writes it.
        /// </summary>
        private SamplingMethodController samplingMethodController = null ;

        //Track old method name
        private string m_selectedMethod = null;

        private IContainer components = null;
        private Label labelDisplayName;
        private TextBox textBoxDisplayName;
        private Label labelDescription;
        private TextBox textBoxDescription;
        private Label labelBaseSampleRate;
        /// <summary>
        /// Set up in InitializeComponent to accept whole numbers from 1 to 99 with no negatives.
        /// </summary>
        private NumericTextBox textBoxSampleRateValue;
        private ComboBox comboBoxSampleRateUnit;
        /// <summary>
        /// Its text drives its own colour through labelSamplesLeftValue_TextChanged.
        /// </summary>
        private Label labelSamplesLeftValue;
        private Label labelSamplesLeft;
        private Button buttonSave;
        private MethodEditor methodEditorSteps;
        private Button buttonClose;
        /// <summary>
        /// Bound to the saved-method list: shows DisplayName and returns ShortName as
        /// SelectedValue.
        /// </summary>
        private ComboBox comboBoxPumpTestList;
        private Button buttonCancel;
        private GroupBox GroupBoxPumpTestList;
        private Panel panelIconButtons;
        private Button buttonDelete;
        private Button buttonEdit;
        private Button buttonAdd;
        private Button buttonHelp;
        private ImageList imageList1;
        private ToolTip toolTip1;
       
        public FormMethodInfo()
        {
            InitializeComponent();
            samplingMethodController = SamplingMethodController.GetInstance();
            // Keeps the samples-left label in step with cluster edits in the step editor.
            methodEditorSteps.SummaryOfSamplesChanged += new MethodEditorEventHandler(methodEditorSteps_SummaryOfSamplesChanged);
            m_selectedMethod = string.Empty;
        }

        //*-- Handlers --*

        private void textBoxDisplayName_TextChanged(object sender, EventArgs e)
        {
            // The limit counts UTF-8 bytes of the trimmed text, not characters, so 20 two-byte
            // characters (40 bytes) are rejected. On rejection the last accepted name is written
            // back, which raises this handler again with a name that fits.
            if (Encoding.UTF8.GetBytes(textBoxDisplayName.Text.Trim()).Length > 32)
            {
                textBoxDisplayName.Text = samplingMethodController.TempMethod.DisplayName;
                return;
            }
            else
            {
                // Only the trimmed value is stored; the box itself may still show the leading or
                // trailing spaces.
                samplingMethodController.TempMethod.DisplayName = textBoxDisplayName.Text.Trim();
            }
        }

        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // The description is stored untrimmed and has no length check here.
            samplingMethodController.TempMethod.Description = textBoxDescription.Text;
        }

        //*-- Methods to load information to form --*
        private void LoadDataIntoComponents()
        {
            //Sampling method and description
            textBoxDisplayName.Text = samplingMethodController.TempMethod.DisplayName;
            // Setting these Text properties raises their TextChanged handlers, which write the
            // values back into TempMethod, trimming the display name.
            textBoxDescription.Text = samplingMethodController.TempMethod.Description;
            //Stampling rate
            string rateValue = "";
            // Initial value only, passed by ref so the decoding call can fill in the unit of the
            // stored rate.
            LoggerSampleRateUnit rateUnit = LoggerSampleRateUnit.Hour;

            SamplingMethod.GetUnitAndValueFromSampleRate(samplingMethodController.TempMethod.BaseSampleRate, ref rateUnit, ref rateValue);
            // The cast relies on the four combo items being in the same order as
            // LoggerSampleRateUnit. A change of index raises
            // comboBoxSampleRateUnit_SelectedIndexChanged, which validates and propagates.
            comboBoxSampleRateUnit.SelectedIndex = (int)rateUnit;
            // This raises textBoxSampleRateValue_TextChanged, which can show the rate-range
            // message while loading.
            textBoxSampleRateValue.Text = rateValue;
            // This runs before the rate is pushed to the step editor, so any count the editor
            // event writes then replaces it. A new method starts with the full maximum left.
            if (samplingMethodController.TempMethod.IsNew())
            {
                labelSamplesLeftValue.Text = samplingMethodController.MaximumNumberOfSamplesForUserDefinedSamplingMethod.ToString();
            }
            else
            {
                labelSamplesLeftValue.Text = "0";
            }
            // Re-encodes the rate from the controls into TempMethod and reloads the clusters into
            // the step editor.
            PropagateSampleRateToMethodEditor();
        }

        private int UpdateComboboxSampleMethodList()
        {
            DataView dv;
            dv = samplingMethodController.LoadMethodList(MethodListCategory.UODSampleMethod);
            
            // Column names are looked up by position through the SamplingMethodAttributeNames enum
            // values.
            comboBoxPumpTestList.DisplayMember = dv.Table.Columns[(int)SamplingMethodAttributeNames.DisplayName].ColumnName.ToString();
            comboBoxPumpTestList.ValueMember = dv.Table.Columns[(int)SamplingMethodAttributeNames.ShortName].ColumnName.ToString();
            
            // Members are set before DataSource so binding uses them. Binding can raise
            // SelectedIndexChanged, which reloads TempMethod from the selected item.
            comboBoxPumpTestList.DataSource = dv;

            // Gives the index selected after binding, or -1 when nothing is selected.
            return comboBoxPumpTestList.SelectedIndex;
        }

        private void CreateToolTip(Control control, string tip)
        {
            // Each call builds a separate ToolTip. Delays are in milliseconds: shown after 500 and
            // hidden after 5000.
            ToolTip tip1 = new ToolTip();
            tip1.AutoPopDelay = 5000;
            tip1.InitialDelay = 500;
            tip1.ReshowDelay = 500;
            tip1.ShowAlways = true;
            tip1.SetToolTip(control, tip);
        }

        private void FormMethodInfo_Load(object sender, EventArgs e)
        {
            //Create tool tips
            CreateToolTip(buttonAdd, AppStrings.appSampleMethodToolTipAdd);
            CreateToolTip(buttonEdit, AppStrings.appSampleMethodToolTipEdit);
            CreateToolTip(buttonDelete, AppStrings.appSampleMethodToolTipDelete);
            //						
            UpdateComboboxSampleMethodList();
			
			// With no saved methods there is nothing selected to load, so LoadCurrentSampleMethod
			// takes its empty-method branch and clears the fields.
			if(comboBoxPumpTestList.Items.Count == 0)
			{
				LoadCurrentSampleMethod();
			}
			
            // The form opens in browse mode, with the fields locked until Add or Edit.
            SetControlStatus(UserAction.FormLoad);	
        }

        private void comboBoxSampleRateUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
             // The value box is adjusted first, so ByRecordedData is validated with its empty
             // value and other units are never validated with an empty one.
             SetRateValueAfterUnitIsChanged();

             if (ValidateSampleRate())
             {
                 PropagateSampleRateToMethodEditor();
             }
        }

        /// <summary>
        /// For ByRecordedData the value box is hidden and cleared. For the other units it is shown,
        /// and an empty value becomes "1", so switching from ByRecordedData to Hour yields 1 hour.
        /// Each Text change also runs textBoxSampleRateValue_TextChanged, so one unit change can
        /// validate and propagate twice.
        /// </summary>
        private void SetRateValueAfterUnitIsChanged()
        {
            //If it is by recorded data
             if (comboBoxSampleRateUnit.SelectedIndex == (int)LoggerSampleRateUnit.ByRecordedData)
             {
                 textBoxSampleRateValue.Visible = false;
                 textBoxSampleRateValue.Text = "";
             }
             //otherwise
             else
             {
                 textBoxSampleRateValue.Visible = true;
                 if (textBoxSampleRateValue.Text == "") textBoxSampleRateValue.Text = "1";
             }
        }



        //*-- Save method --*

        #region Save method to database
        private void methodEditorSteps_SummaryOfSamplesChanged(object sender, MethodEditorEventArgs e)
        {
            // Can be negative when the clusters ask for more than the maximum. For example, a
            // maximum of 100 and a summary of 120 shows -20.
            int iLeft = samplingMethodController.MaximumNumberOfSamplesForUserDefinedSamplingMethod - e.SummaryOfSamples;

            labelSamplesLeftValue.Text = iLeft.ToString();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {

                // SaveMethod returns false when a check fails; the form then stays in edit mode
                // with its edits intact.
                if (SaveMethod())
                {
                    // Rebinding resets the selection, so the saved method is selected again by its
                    // ShortName. That selection change reloads TempMethod from the stored list.
                    UpdateComboboxSampleMethodList();
                    if (m_selectedMethod != null)
                    {
                        comboBoxPumpTestList.SelectedValue = m_selectedMethod;
                    }
                }

            }
            catch (Exception es)
            {
                ResourceManagerWrapper.ShowCommonError(es.ToString() , es);
            }

        }

        private bool SaveMethod()
        {
            // remove event handler
            comboBoxPumpTestList.SelectedIndexChanged -= new EventHandler(this.comboBoxPumpTestList_SelectedIndexChanged);

            // The list's selection handler is detached during the checks and the save, so no
            // selection change can reload TempMethod over the edits. The finally block reattaches
            // it on every exit: success, early return or exception.
            try
            {
                // Checks run in a fixed order: display name, rate, clusters per row, all rows,
                // then summary. The first failure shows its message and stops.
                if (!samplingMethodController.IsValidDisplayName(textBoxDisplayName.Text))
                {
                    MessageBox.Show(AppStrings.appMsgSamplingMethodDisplayName, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }

                // ValidateSampleRate shows its own message and focuses the value box.
                if (!ValidateSampleRate()) return false;


                if (!samplingMethodController.IsValidClustersEveryRow(samplingMethodController.TempMethod.MethodClusters))
                {
                    MessageBox.Show(AppStrings.appMsgInvalidClustersEveryRow, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }

                if (!samplingMethodController.IsValidClustersAllRows(samplingMethodController.TempMethod.MethodClusters))
                {
                    MessageBox.Show(AppStrings.appMsgInvalidClustersAllRows, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }

                if (!samplingMethodController.IsValidClustersSummary(samplingMethodController.TempMethod.MethodClusters) )
                {
                    MessageBox.Show(AppStrings.appMsgInvalidClustersSummary, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                //else pass


                samplingMethodController.SaveMethod();
                // The form returns to browse mode only after the controller's save has completed
                // without an exception.
                SetControlStatus(UserAction.Save);
            
                //Record the current method
                m_selectedMethod = samplingMethodController.TempMethod.ShortName;
            }
            finally
            {
                //assign event handler after save
                comboBoxPumpTestList.SelectedIndexChanged += new EventHandler(this.comboBoxPumpTestList_SelectedIndexChanged); 
            }
            // Reached only when every check passed and the save did not throw.
            return true;
        }

        private void labelSamplesLeftValue_TextChanged(object sender, EventArgs e)
        {
            // Any value other than exactly "0" is red, whether samples are left over or
            // over-allocated (negative). Green means the maximum is used exactly.
            if (labelSamplesLeftValue.Text != "0")
            {
                labelSamplesLeftValue.ForeColor = Color.Red;
            }
            else
            {
                labelSamplesLeftValue.ForeColor = Color.Green;
            }
        }

        /// <summary>
        /// The check uses the raw text together with the selected unit. Because text-change
        /// handlers call this, each invalid keystroke can pop the message.
        /// </summary>
        private bool ValidateSampleRate()
        {
            if (!samplingMethodController.IsValidSampleRate(textBoxSampleRateValue.Text, 
                (LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex))
            {
                MessageBox.Show(AppStrings.appMsgSampleRateRange, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                textBoxSampleRateValue.Focus();
                return false;
            }
            return true;
        }

        private void LoadSteps()
        {
            string rateValue = "";
            double newRateValue = 0;

            // This overload of the decoder returns a string and a double. Both are passed to the
            // editor together with the clusters.
            SamplingMethod.GetUnitAndValueFromSampleRate(samplingMethodController.TempMethod.BaseSampleRate, ref rateValue, ref newRateValue);

            methodEditorSteps.LoadClusters(samplingMethodController.TempMethod.MethodClusters, newRateValue, rateValue);
        }

        private void PropagateSampleRateToMethodEditor()
        {
            // Encodes the text and unit into TempMethod's rate string. LoadSteps then decodes that
            // same string, so the editor always sees the rate as stored.
            samplingMethodController.TempMethod.BaseSampleRate = SamplingMethod.GenerateSampleRateCommandString(textBoxSampleRateValue.Text,
                (LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex);
            
            LoadSteps();
        }
        #endregion

        private void textBoxSampleRateValue_TextChanged(object sender, EventArgs e)
        {

            // Wired to both NumericValueChanged and TextChanged, so a single edit can run this
            // more than once.
            if (ValidateSampleRate())
            {
                PropagateSampleRateToMethodEditor();
            }
        }



        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closing goes through FormMethodInfo_FormClosing, where unsaved changes are caught.
            Close();
        }

        private void FormMethodInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // test if user modify sampling method
            if (samplingMethodController.IsTempMethodModified())
            {
                // Yes saves, and closing is cancelled if a check fails or the save throws. No
                // closes and discards the edits. Cancel keeps the form open.
                DialogResult diagR = MessageBox.Show(AppStrings.appMsgUnsavedSamplingMethod, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (diagR == DialogResult.Yes)
                {
                    try
                    {
                        e.Cancel = !SaveMethod();
                    }
                    catch (Exception es)
                    {
                        e.Cancel = true;
                        ResourceManagerWrapper.ShowCommonError(es.ToString(), es);
                    }
                }
                if (diagR == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        // Add new sampling method
        private void NewSampleMethod()
        {

            if (samplingMethodController.CanCreateNewMethod())
            {
                // Clearing the selection raises SelectedIndexChanged, and LoadCurrentSampleMethod
                // then sets up an empty TempMethod and blank fields.
                comboBoxPumpTestList.SelectedIndex=-1;   // Cause clean item on the list
              
                // Edit mode is entered only when the controller allows another method.
                SetControlStatus(UserAction.New);
            }
            else
            {
                MessageBox.Show(AppStrings.appMsgSamplingMethodReachMaximumMethods, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        #region Add sampling method
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                NewSampleMethod();
            }
            catch (Exception es)
            {
                ResourceManagerWrapper.ShowCommonError(es.Message, es);
            }

        }

        #endregion

        #region Edit sampling method
        private void LoadCurrentSampleMethod()
        {

            // With a selection, TempMethod is set from the stored method with that ShortName; with
            // none, it is emptied. The controls are refreshed either way. Load, selection change,
            // edit, cancel and delete all rely on this.
            if (comboBoxPumpTestList.SelectedIndex >= 0)
            {
                string methodShortName = comboBoxPumpTestList.SelectedValue.ToString();
                samplingMethodController.SetTempMethodByShortName(methodShortName);
            }
            else
            {
                samplingMethodController.SetTempMethodEmpty();
            }
            LoadDataIntoComponents();
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Edit does nothing when no method is selected.
                if (comboBoxPumpTestList.SelectedIndex >= 0)
                {
                    LoadCurrentSampleMethod();
                    SetControlStatus(UserAction.Edit);
                }
            }
            catch (Exception es)
            {
                ResourceManagerWrapper.ShowCommonError(es.Message, es);
            }


        }
        #endregion


        /// <summary>
        /// New and Edit unlock the editing fields; every other action returns the form to browse
        /// mode.
        /// </summary>
        private enum UserAction
        {
            New,
            Edit,
            Save,
            Cancel,
            Delete,
            FormLoad
        }

        //Set control status according the action of user
        private void SetControlStatus(UserAction action)
        {
            // Various Actions on the panel sets the Panel state -  true for enabled values.Buttons complementation for cancel/save
            bool panelState;
            switch (action)
            {
                case UserAction.New:
                case UserAction.Edit:
                    panelState = true;
                    break;
                case UserAction.Save:
                case UserAction.Cancel:
                case UserAction.Delete:
                case UserAction.FormLoad:
                    panelState = false;
                    break;
                default:
                    panelState = false;
                    break;
            }


            // sampling method control

            comboBoxPumpTestList.Enabled = !panelState;
            if (!comboBoxPumpTestList.Enabled) comboBoxPumpTestList.SelectedItem =-1;
            textBoxDisplayName.Enabled = panelState;
            textBoxDescription.Enabled = panelState;
            textBoxSampleRateValue.Enabled = panelState;
            comboBoxSampleRateUnit.Enabled = panelState;
            methodEditorSteps.Enabled = panelState;

            // The Add, Edit and Delete buttons and the list are always in the opposite state to
            // the editing fields and to Save and Cancel, so only one mode is usable at a time.
            buttonAdd.Enabled = !panelState;
            buttonEdit.Enabled = !panelState;
            buttonDelete.Enabled = !panelState;

            buttonSave.Enabled = panelState;
            buttonCancel.Enabled = panelState;
            
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            
            // After New the list has no selection, so Cancel falls back to the first saved method.
            // With an empty list it loads an empty method.
            if (comboBoxPumpTestList.SelectedIndex == -1 && comboBoxPumpTestList.Items.Count > 0)
            {
                comboBoxPumpTestList.SelectedIndex = 0;
                
            }
            //Restore the previous Selection 
            LoadCurrentSampleMethod();
            SetControlStatus(UserAction.Cancel);
        }

        #region Delete sampling method

        private void RemoveSelectedSampleMethod()
        {
            if (comboBoxPumpTestList.SelectedIndex >= 0)
            {
                // Deletion happens only after Yes. The list is rebound afterwards, and the current
                // selection is reloaded whatever the answer.
                if (MessageBox.Show(AppStrings.appMsgSamplingMethodDeleteMethod, 
                    ResourceManagerWrapper.MessageBoxTitle, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    string methodShortName = comboBoxPumpTestList.SelectedValue.ToString();
                    samplingMethodController.DeleteSamplingMethod(methodShortName);
                    UpdateComboboxSampleMethodList();
                }
                LoadCurrentSampleMethod();
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                RemoveSelectedSampleMethod();
            }
            catch (Exception es)
            {
                ResourceManagerWrapper.ShowCommonError(es.Message, es);
            }
        }
        #endregion

        private void comboBoxPumpTestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection change replaces TempMethod with the selected stored method, except
            // while SaveMethod has this handler detached.
            LoadCurrentSampleMethod();
        }



        //***Help button for sampling method
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset in finally, even when opening help fails.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                 //Link to the data management manual or the user manual depending on the program version
                 if(ApplicationController.ProgramVersion == ApplicationController.DOVersion.UD)
                 {
                     HelpManager.GetInstance().OpenHelp(this, "Diver_DiverDataManagment15.html");
                 }
                 else
                 {
                    HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.37.html");
                 }
                
                 
            }
            catch (Exception es )
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound,es);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void FormMethodInfo_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 reaches this handler from any control because KeyPreview is set in
            // InitializeComponent.
            if(e.KeyCode == Keys.F1)
            {
             //Call handler
             buttonHelp_Click(sender,e);
            }
        }

        private void textBoxDisplayName_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds imageList1 and toolTip1, so disposing it disposes
            // both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies their localized resources and wires the event handlers. It
        /// also sets the integer rate limits of 1 to 99 and a fixed-size window with no maximize
        /// box and KeyPreview on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMethodInfo));
            this.labelDisplayName = new Label();
            this.textBoxDisplayName = new TextBox();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.labelBaseSampleRate = new Label();
            this.comboBoxSampleRateUnit = new ComboBox();
            this.labelSamplesLeftValue = new Label();
            this.labelSamplesLeft = new Label();
            this.buttonSave = new Button();
            this.buttonClose = new Button();
            this.comboBoxPumpTestList = new ComboBox();
            this.buttonCancel = new Button();
            this.GroupBoxPumpTestList = new GroupBox();
            this.panelIconButtons = new Panel();
            this.buttonDelete = new Button();
            this.buttonEdit = new Button();
            this.buttonAdd = new Button();
            this.imageList1 = new ImageList(this.components);
            this.buttonHelp = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.methodEditorSteps = new MethodEditor();
            this.textBoxSampleRateValue = new NumericTextBox();
            this.GroupBoxPumpTestList.SuspendLayout();
            this.panelIconButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDisplayName
            // 
            resources.ApplyResources(this.labelDisplayName, "labelDisplayName");
            this.labelDisplayName.Name = "labelDisplayName";
            // 
            // textBoxDisplayName
            // 
            resources.ApplyResources(this.textBoxDisplayName, "textBoxDisplayName");
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.TextChanged += new EventHandler(this.textBoxDisplayName_TextChanged);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.TextChanged += new EventHandler(this.textBoxDescription_TextChanged);
            // 
            // labelBaseSampleRate
            // 
            resources.ApplyResources(this.labelBaseSampleRate, "labelBaseSampleRate");
            this.labelBaseSampleRate.Name = "labelBaseSampleRate";
            // 
            // comboBoxSampleRateUnit
            // 
            this.comboBoxSampleRateUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxSampleRateUnit, "comboBoxSampleRateUnit");
            this.comboBoxSampleRateUnit.Items.AddRange(new object[] {
                resources.GetString("comboBoxSampleRateUnit.Items"),
                resources.GetString("comboBoxSampleRateUnit.Items1"),
                resources.GetString("comboBoxSampleRateUnit.Items2"),
                resources.GetString("comboBoxSampleRateUnit.Items3")});
            this.comboBoxSampleRateUnit.Name = "comboBoxSampleRateUnit";
            this.comboBoxSampleRateUnit.SelectedIndexChanged += new EventHandler(this.comboBoxSampleRateUnit_SelectedIndexChanged);
            // 
            // labelSamplesLeftValue
            // 
            resources.ApplyResources(this.labelSamplesLeftValue, "labelSamplesLeftValue");
            this.labelSamplesLeftValue.Name = "labelSamplesLeftValue";
            this.labelSamplesLeftValue.TextChanged += new EventHandler(this.labelSamplesLeftValue_TextChanged);
            // 
            // labelSamplesLeft
            // 
            resources.ApplyResources(this.labelSamplesLeft, "labelSamplesLeft");
            this.labelSamplesLeft.Name = "labelSamplesLeft";
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.toolTip1.SetToolTip(this.buttonSave, resources.GetString("buttonSave.ToolTip"));
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.toolTip1.SetToolTip(this.buttonClose, resources.GetString("buttonClose.ToolTip"));
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // comboBoxPumpTestList
            // 
            this.comboBoxPumpTestList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPumpTestList.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPumpTestList, "comboBoxPumpTestList");
            this.comboBoxPumpTestList.Name = "comboBoxPumpTestList";
            this.comboBoxPumpTestList.SelectedIndexChanged += new EventHandler(this.comboBoxPumpTestList_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // GroupBoxPumpTestList
            // 
            this.GroupBoxPumpTestList.Controls.Add(this.panelIconButtons);
            this.GroupBoxPumpTestList.Controls.Add(this.comboBoxPumpTestList);
            resources.ApplyResources(this.GroupBoxPumpTestList, "GroupBoxPumpTestList");
            this.GroupBoxPumpTestList.Name = "GroupBoxPumpTestList";
            this.GroupBoxPumpTestList.TabStop = false;
            // 
            // panelIconButtons
            // 
            this.panelIconButtons.Controls.Add(this.buttonDelete);
            this.panelIconButtons.Controls.Add(this.buttonEdit);
            this.panelIconButtons.Controls.Add(this.buttonAdd);
            resources.ApplyResources(this.panelIconButtons, "panelIconButtons");
            this.panelIconButtons.Name = "panelIconButtons";
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Add Pump Test.png");
            this.imageList1.Images.SetKeyName(1, "Delete Pump Test.png");
            this.imageList1.Images.SetKeyName(2, "Edit Pump Test.png");
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // methodEditorSteps
            // 
            this.methodEditorSteps.BackColor = SystemColors.Control;
            resources.ApplyResources(this.methodEditorSteps, "methodEditorSteps");
            this.methodEditorSteps.Name = "methodEditorSteps";
            this.methodEditorSteps.NumberOfRows = 10;
            // 
            // textBoxSampleRateValue
            // 
            this.textBoxSampleRateValue.AllowDecimal = false;
            this.textBoxSampleRateValue.AllowNegative = false;
            this.textBoxSampleRateValue.AutoValidate = AutoValidate.EnablePreventFocusChange;
            this.textBoxSampleRateValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxSampleRateValue, "textBoxSampleRateValue");
            this.textBoxSampleRateValue.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.textBoxSampleRateValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.textBoxSampleRateValue.Name = "textBoxSampleRateValue";
            this.textBoxSampleRateValue.NumericPrecision = 3;
            this.textBoxSampleRateValue.NumericScaleOnFocus = 2;
            this.textBoxSampleRateValue.NumericScaleOnLostFocus = 2;
            this.textBoxSampleRateValue.NumericValue = null;
            this.textBoxSampleRateValue.NumericValueChanged += new EventHandler(this.textBoxSampleRateValue_TextChanged);
            this.textBoxSampleRateValue.TextChanged += new EventHandler(this.textBoxSampleRateValue_TextChanged);
            // 
            // FormMethodInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelSamplesLeftValue);
            this.Controls.Add(this.labelSamplesLeft);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.methodEditorSteps);
            this.Controls.Add(this.comboBoxSampleRateUnit);
            this.Controls.Add(this.textBoxSampleRateValue);
            this.Controls.Add(this.labelBaseSampleRate);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDisplayName);
            this.Controls.Add(this.labelDisplayName);
            this.Controls.Add(this.GroupBoxPumpTestList);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormMethodInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.FormMethodInfo_FormClosing);
            this.Load += new EventHandler(this.FormMethodInfo_Load);
            this.KeyDown += new KeyEventHandler(this.FormMethodInfo_KeyDown);
            this.GroupBoxPumpTestList.ResumeLayout(false);
            this.panelIconButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}
