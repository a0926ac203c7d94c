/*
 * Edits the QA/QC settings of one Location: the control-limit reference type, upper and lower
 * control limits, step-detection threshold and diver/manual-measurement difference. On load the
 * form fills the reference combo box from AdvancedQAQCController, converts each stored value into
 * the current application unit rounded to four decimals, and shows the unit names. Each change
 * handler writes straight into the shared m_location, storing the typed number with the current
 * unit's export name, or null when the box is emptied. OK checks the limit order for the chosen
 * reference type, then saves through LocationController and closes. Cancel only closes; this form
 * does not undo edits already written into m_location.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    public class FormAdvancedQAQC : Form
    {

        /// <summary>
        /// The Location handed to the constructor; every handler reads and writes it directly, so
        /// it carries the edits as they are typed.
        /// </summary>
        private Location m_location;

        public FormAdvancedQAQC(Location location)
        {
            InitializeComponent();
            m_location = location;

        }

        /// <summary>
        /// BindingSource over a dictionary yields KeyValuePair items, which is why Value is
        /// displayed and Key becomes SelectedValue.
        /// </summary>
        private void PopulateCombobox()
        {
            Dictionary<ControlLimitReferenceType, string> dictionary = AdvancedQAQCController.Instance.GetControlLimitReferenceTypeList();

            comboBoxControlLimitReference.DataSource = new BindingSource(dictionary, null);
            //Display items in DropDownList by Value
            comboBoxControlLimitReference.DisplayMember = "Value";
            //Set SelectedValues by Key
            comboBoxControlLimitReference.ValueMember = "Key";
        }

        /// <summary>
        /// The three picture boxes are stacked, and the one matching the reference type is raised
        /// to the top. A value outside the three cases leaves the current picture in front.
        /// </summary>
        private void PopulatePictureBox(ControlLimitReferenceType indexOfPicture)
        {
            switch (indexOfPicture)
            {
                case ControlLimitReferenceType.Compensation:
                    pictureBox1.BringToFront();
                    break;

                case ControlLimitReferenceType.Customer:
                    pictureBox2.BringToFront();
                    break;

                case ControlLimitReferenceType.WaterLevel:
                    pictureBox3.BringToFront();
                    break;
            }
        }


        /// <summary>
        /// Persists the edited Location through the LocationController instance.
        /// </summary>
        private void Save(Location location)
        {
            LocationController locationController = LocationController.GetInstance();
            locationController.ModifyLocation(location);
        }

        private void FormAdvancedQAQC_Load(object sender, EventArgs e)
        {
            // The handler is detached while the data source is bound, because binding changes the
            // selected index. If it stayed attached, the handler would write whatever item is
            // selected first into m_location before the stored type is selected.
            comboBoxControlLimitReference.SelectedIndexChanged -= new System.EventHandler(this.comboBoxControlLimitReference_SelectedIndexChanged);

            PopulateCombobox();

            comboBoxControlLimitReference.SelectedIndexChanged += new System.EventHandler(this.comboBoxControlLimitReference_SelectedIndexChanged);

            // Selecting by key re-fires the handler, which writes the same type back. The explicit
            // PopulatePictureBox call below also covers the case where the index does not change.
            comboBoxControlLimitReference.SelectedValue = m_location.ControlLimitReferenceType;

            PopulatePictureBox(m_location.ControlLimitReferenceType);

            if (m_location.UpperControlLimit != null)
            {
                // The stored ValueUnit is converted into the current length unit and rounded to
                // four decimals; for example 1.23456 becomes 1.2346.
                numericTextBoxUpperControlLimit.NumericValue = Math.Round(UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_location.UpperControlLimit, ParameterType.Distance).Value, 4);
            }

            if (m_location.LowerControlLimit != null)
            {
                numericTextBoxLowerControlLimit.NumericValue = Math.Round(UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_location.LowerControlLimit, ParameterType.Distance).Value, 4);
            }

            labelUpperControlLimitUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.GuiName;
            labelLowerControlLimitUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.GuiName;

            if (m_location.StepDetectionThreshold != null)
            {
                // The threshold is a length-per-time value, so it uses the length-time conversion
                // with its own stored ExportUnit.
                NumericTextBoxThreshold.NumericValue = Math.Round(UnitConvertWrapper.ConvertLengthTimeToApplicationUnit(m_location.StepDetectionThreshold.Value, m_location.StepDetectionThreshold.ExportUnit), 4);
            }

            labelThresholdUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthTimeUnit.GuiName;

            if (m_location.DiverManualmeasurementDifference != null)
            {
                NumericTextBoxDiverMMDifference.NumericValue = Math.Round(UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_location.DiverManualmeasurementDifference, ParameterType.Distance).Value, 4);
            }

            labelDiverMMDifferenceUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.GuiName;
        }



        /// <summary>
        /// The order check runs only when both limits are set. For WaterLevel or Customer, upper
        /// must not exceed lower: upper 2 with lower 1 is rejected. For Compensation it is the
        /// reverse. Equal values pass both checks. The raw .Value numbers are compared.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (m_location.UpperControlLimit != null && m_location.LowerControlLimit != null)
            {
                //Check validity of upper and lower control limit when ControlLimitReferencet WaterLevel or Customer
                if (m_location.ControlLimitReferenceType == ControlLimitReferenceType.WaterLevel || m_location.ControlLimitReferenceType == ControlLimitReferenceType.Customer)
                {
                    if (m_location.UpperControlLimit.Value > m_location.LowerControlLimit.Value)
                    {
                        // Returning after the warning keeps the dialog open with m_location
                        // unchanged by Save.
                        ResourceManagerWrapper.ShowWarningMessage(AppStrings.appAdvancedQAQCValueValidationWarning, new Exception());
                        return;
                    }
                }
                else if (m_location.ControlLimitReferenceType == ControlLimitReferenceType.Compensation)
                {
                    if (m_location.UpperControlLimit.Value < m_location.LowerControlLimit.Value)
                    {
                        ResourceManagerWrapper.ShowWarningMessage(AppStrings.appAdvancedQAQCValueValidationWarningVrd, new Exception());
                        return;
                    }
                }
            }
            //Else save
            Save(m_location);
            // Close runs only after Save returns.
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads Text rather than NumericValue. Blank text clears the limit to null. Text that
        /// double.TryParse rejects leaves the previous value in place. A parsed number is stored
        /// with the current length unit's export name.
        /// </summary>
        private void numericTextBoxUpperControlLimit_NumericValueChanged(object sender, EventArgs e)
        {
            if (numericTextBoxUpperControlLimit.Text.Trim().Length == 0)
            {
                m_location.UpperControlLimit = null;
            }
            else
            {
                double value;
                if (double.TryParse(numericTextBoxUpperControlLimit.Text.Trim(), out value))
                {
                    m_location.UpperControlLimit = new ValueUnit(value, ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName);
                }
            }
        }

        /// <summary>
        /// Mirrors the upper-limit handler for the lower limit.
        /// </summary>
        private void numericTextBoxLowerControlLimit_NumericValueChanged(object sender, EventArgs e)
        {
            if (numericTextBoxLowerControlLimit.Text.Trim().Length == 0)
            {
                m_location.LowerControlLimit = null;
            }
            else
            {
                double value;
                if (double.TryParse(numericTextBoxLowerControlLimit.Text.Trim(), out value))
                {
                    m_location.LowerControlLimit = new ValueUnit(value, ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName);
                }
            }
        }

        private void comboBoxControlLimitReference_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Because ValueMember is "Key", SelectedValue is the dictionary key and can be cast to
            // the enum.
            m_location.ControlLimitReferenceType = (ControlLimitReferenceType)comboBoxControlLimitReference.SelectedValue;
            PopulatePictureBox((ControlLimitReferenceType)comboBoxControlLimitReference.SelectedValue);
        }

        /// <summary>
        /// Same pattern as the limit handlers, but the value is tagged with the current length-time
        /// unit instead of the length unit.
        /// </summary>
        private void NumericTextBoxThreshold_NumericValueChanged(object sender, EventArgs e)
        {
            if (NumericTextBoxThreshold.Text.Trim().Length == 0)
            {
                m_location.StepDetectionThreshold = null;
            }
            else
            {
                double value;
                if (double.TryParse(NumericTextBoxThreshold.Text.Trim(), out value))
                {
                    m_location.StepDetectionThreshold = new ValueUnit(value, ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthTimeUnit.ExportName);
                }
            }
        }

        /// <summary>
        /// Same pattern again, tagged with the current length unit.
        /// </summary>
        private void NumericTextBoxDiverMMDifference_NumericValueChanged(object sender, EventArgs e)
        {
            if (NumericTextBoxDiverMMDifference.Text.Trim().Length == 0)
            {
                m_location.DiverManualmeasurementDifference = null;
            }
            else
            {
                double value;
                if (double.TryParse(NumericTextBoxDiverMMDifference.Text.Trim(), out value))
                {
                    m_location.DiverManualmeasurementDifference = new ValueUnit(value, ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName);
                }
            }
        }

        /// <summary>
        /// Designer-managed container released in Dispose.
        /// </summary>
        private IContainer components;
        private GroupBox groupBox1;
        private Label labelReference;
        private Label labelUpperControlLimit;
        private Label labelLowerControlLimitUnit;
        private Label labelLowerControlLimit;
        private Label labelUpperControlLimitUnit;
        private Controls.NumericTextBox numericTextBoxUpperControlLimit;
        private Controls.NumericTextBox numericTextBoxLowerControlLimit;
        private ComboBox comboBoxControlLimitReference;
        private PictureBox pictureBox1;
        private Button buttonOk;
        private Button buttonCancel;
        private Label labelD;
        private Label labelC;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private Label labelThreshold;
        private Label labelThresholdUnit;
        private Controls.NumericTextBox NumericTextBoxThreshold;
        private GroupBox groupBox2;
        private PictureBox pictureBoxWaterLevelVariation;
        private GroupBox groupBox3;
        private PictureBox pictureBoxDiverMMDifference;
        private Label labelDiverMMDifferenceUnit;
        private Controls.NumericTextBox NumericTextBoxDiverMMDifference;
        private Label labelE;
        private Label labelDiverMMDifferenceDiscription;
        private Button buttonHelp;

        /// <summary>
        /// Disposes the designer container only when called with disposing true, then defers to the
        /// base Form.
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
        /// Builds the layout from the form's resources. The four numeric boxes are bounded to
        /// ±1000000; the decimal int array holds the low, mid and high words plus flags, and
        /// -2147483648 sets the sign bit. Only the two limit boxes allow negatives. AcceptButton
        /// and CancelButton map Enter to OK and Escape to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdvancedQAQC));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelD = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelC = new System.Windows.Forms.Label();
            this.comboBoxControlLimitReference = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelReference = new System.Windows.Forms.Label();
            this.labelUpperControlLimit = new System.Windows.Forms.Label();
            this.labelLowerControlLimitUnit = new System.Windows.Forms.Label();
            this.labelLowerControlLimit = new System.Windows.Forms.Label();
            this.labelUpperControlLimitUnit = new System.Windows.Forms.Label();
            this.numericTextBoxUpperControlLimit = new DiverOffice.Gui.Controls.NumericTextBox();
            this.numericTextBoxLowerControlLimit = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelThresholdUnit = new System.Windows.Forms.Label();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureBoxWaterLevelVariation = new System.Windows.Forms.PictureBox();
            this.NumericTextBoxThreshold = new DiverOffice.Gui.Controls.NumericTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelDiverMMDifferenceUnit = new System.Windows.Forms.Label();
            this.NumericTextBoxDiverMMDifference = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelE = new System.Windows.Forms.Label();
            this.labelDiverMMDifferenceDiscription = new System.Windows.Forms.Label();
            this.pictureBoxDiverMMDifference = new System.Windows.Forms.PictureBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaterLevelVariation)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDiverMMDifference)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.labelD);
            this.groupBox1.Controls.Add(this.pictureBox3);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.labelC);
            this.groupBox1.Controls.Add(this.comboBoxControlLimitReference);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.labelReference);
            this.groupBox1.Controls.Add(this.labelUpperControlLimit);
            this.groupBox1.Controls.Add(this.labelLowerControlLimitUnit);
            this.groupBox1.Controls.Add(this.labelLowerControlLimit);
            this.groupBox1.Controls.Add(this.labelUpperControlLimitUnit);
            this.groupBox1.Controls.Add(this.numericTextBoxUpperControlLimit);
            this.groupBox1.Controls.Add(this.numericTextBoxLowerControlLimit);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelD
            // 
            this.labelD.AccessibleDescription = null;
            this.labelD.AccessibleName = null;
            resources.ApplyResources(this.labelD, "labelD");
            this.labelD.Font = null;
            this.labelD.Name = "labelD";
            // 
            // pictureBox3
            // 
            this.pictureBox3.AccessibleDescription = null;
            this.pictureBox3.AccessibleName = null;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.BackgroundImage = null;
            this.pictureBox3.Font = null;
            this.pictureBox3.ImageLocation = null;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = null;
            this.pictureBox2.AccessibleName = null;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackgroundImage = null;
            this.pictureBox2.Font = null;
            this.pictureBox2.ImageLocation = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // labelC
            // 
            this.labelC.AccessibleDescription = null;
            this.labelC.AccessibleName = null;
            resources.ApplyResources(this.labelC, "labelC");
            this.labelC.Font = null;
            this.labelC.Name = "labelC";
            // 
            // comboBoxControlLimitReference
            // 
            this.comboBoxControlLimitReference.AccessibleDescription = null;
            this.comboBoxControlLimitReference.AccessibleName = null;
            resources.ApplyResources(this.comboBoxControlLimitReference, "comboBoxControlLimitReference");
            this.comboBoxControlLimitReference.BackgroundImage = null;
            this.comboBoxControlLimitReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxControlLimitReference.Font = null;
            this.comboBoxControlLimitReference.FormattingEnabled = true;
            this.comboBoxControlLimitReference.Name = "comboBoxControlLimitReference";
            this.comboBoxControlLimitReference.SelectedIndexChanged += new System.EventHandler(this.comboBoxControlLimitReference_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelReference
            // 
            this.labelReference.AccessibleDescription = null;
            this.labelReference.AccessibleName = null;
            resources.ApplyResources(this.labelReference, "labelReference");
            this.labelReference.Font = null;
            this.labelReference.Name = "labelReference";
            // 
            // labelUpperControlLimit
            // 
            this.labelUpperControlLimit.AccessibleDescription = null;
            this.labelUpperControlLimit.AccessibleName = null;
            resources.ApplyResources(this.labelUpperControlLimit, "labelUpperControlLimit");
            this.labelUpperControlLimit.Font = null;
            this.labelUpperControlLimit.Name = "labelUpperControlLimit";
            // 
            // labelLowerControlLimitUnit
            // 
            this.labelLowerControlLimitUnit.AccessibleDescription = null;
            this.labelLowerControlLimitUnit.AccessibleName = null;
            resources.ApplyResources(this.labelLowerControlLimitUnit, "labelLowerControlLimitUnit");
            this.labelLowerControlLimitUnit.Font = null;
            this.labelLowerControlLimitUnit.Name = "labelLowerControlLimitUnit";
            // 
            // labelLowerControlLimit
            // 
            this.labelLowerControlLimit.AccessibleDescription = null;
            this.labelLowerControlLimit.AccessibleName = null;
            resources.ApplyResources(this.labelLowerControlLimit, "labelLowerControlLimit");
            this.labelLowerControlLimit.Font = null;
            this.labelLowerControlLimit.Name = "labelLowerControlLimit";
            // 
            // labelUpperControlLimitUnit
            // 
            this.labelUpperControlLimitUnit.AccessibleDescription = null;
            this.labelUpperControlLimitUnit.AccessibleName = null;
            resources.ApplyResources(this.labelUpperControlLimitUnit, "labelUpperControlLimitUnit");
            this.labelUpperControlLimitUnit.Font = null;
            this.labelUpperControlLimitUnit.Name = "labelUpperControlLimitUnit";
            // 
            // numericTextBoxUpperControlLimit
            // 
            this.numericTextBoxUpperControlLimit.AccessibleDescription = null;
            this.numericTextBoxUpperControlLimit.AccessibleName = null;
            this.numericTextBoxUpperControlLimit.AllowDecimal = true;
            this.numericTextBoxUpperControlLimit.AllowNegative = true;
            resources.ApplyResources(this.numericTextBoxUpperControlLimit, "numericTextBoxUpperControlLimit");
            this.numericTextBoxUpperControlLimit.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.numericTextBoxUpperControlLimit.BackgroundImage = null;
            this.numericTextBoxUpperControlLimit.CheckPrecision = false;
            this.numericTextBoxUpperControlLimit.Font = null;
            this.numericTextBoxUpperControlLimit.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericTextBoxUpperControlLimit.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.numericTextBoxUpperControlLimit.Name = "numericTextBoxUpperControlLimit";
            this.numericTextBoxUpperControlLimit.NumericPrecision = 8;
            this.numericTextBoxUpperControlLimit.NumericScaleOnFocus = 2;
            this.numericTextBoxUpperControlLimit.NumericScaleOnLostFocus = 2;
            this.numericTextBoxUpperControlLimit.NumericValue = null;
            this.numericTextBoxUpperControlLimit.NumericValueChanged += new System.EventHandler(this.numericTextBoxUpperControlLimit_NumericValueChanged);
            // 
            // numericTextBoxLowerControlLimit
            // 
            this.numericTextBoxLowerControlLimit.AccessibleDescription = null;
            this.numericTextBoxLowerControlLimit.AccessibleName = null;
            this.numericTextBoxLowerControlLimit.AllowDecimal = true;
            this.numericTextBoxLowerControlLimit.AllowNegative = true;
            resources.ApplyResources(this.numericTextBoxLowerControlLimit, "numericTextBoxLowerControlLimit");
            this.numericTextBoxLowerControlLimit.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.numericTextBoxLowerControlLimit.BackgroundImage = null;
            this.numericTextBoxLowerControlLimit.CheckPrecision = false;
            this.numericTextBoxLowerControlLimit.Font = null;
            this.numericTextBoxLowerControlLimit.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericTextBoxLowerControlLimit.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.numericTextBoxLowerControlLimit.Name = "numericTextBoxLowerControlLimit";
            this.numericTextBoxLowerControlLimit.NumericPrecision = 8;
            this.numericTextBoxLowerControlLimit.NumericScaleOnFocus = 2;
            this.numericTextBoxLowerControlLimit.NumericScaleOnLostFocus = 2;
            this.numericTextBoxLowerControlLimit.NumericValue = null;
            this.numericTextBoxLowerControlLimit.NumericValueChanged += new System.EventHandler(this.numericTextBoxLowerControlLimit_NumericValueChanged);
            // 
            // labelThresholdUnit
            // 
            this.labelThresholdUnit.AccessibleDescription = null;
            this.labelThresholdUnit.AccessibleName = null;
            resources.ApplyResources(this.labelThresholdUnit, "labelThresholdUnit");
            this.labelThresholdUnit.Font = null;
            this.labelThresholdUnit.Name = "labelThresholdUnit";
            // 
            // labelThreshold
            // 
            this.labelThreshold.AccessibleDescription = null;
            this.labelThreshold.AccessibleName = null;
            resources.ApplyResources(this.labelThreshold, "labelThreshold");
            this.labelThreshold.Font = null;
            this.labelThreshold.Name = "labelThreshold";
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = null;
            this.buttonOk.AccessibleName = null;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackgroundImage = null;
            this.buttonOk.Font = null;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.pictureBoxWaterLevelVariation);
            this.groupBox2.Controls.Add(this.labelThreshold);
            this.groupBox2.Controls.Add(this.labelThresholdUnit);
            this.groupBox2.Controls.Add(this.NumericTextBoxThreshold);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // pictureBoxWaterLevelVariation
            // 
            this.pictureBoxWaterLevelVariation.AccessibleDescription = null;
            this.pictureBoxWaterLevelVariation.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxWaterLevelVariation, "pictureBoxWaterLevelVariation");
            this.pictureBoxWaterLevelVariation.BackgroundImage = null;
            this.pictureBoxWaterLevelVariation.Font = null;
            this.pictureBoxWaterLevelVariation.ImageLocation = null;
            this.pictureBoxWaterLevelVariation.Name = "pictureBoxWaterLevelVariation";
            this.pictureBoxWaterLevelVariation.TabStop = false;
            // 
            // NumericTextBoxThreshold
            // 
            this.NumericTextBoxThreshold.AccessibleDescription = null;
            this.NumericTextBoxThreshold.AccessibleName = null;
            this.NumericTextBoxThreshold.AllowDecimal = true;
            this.NumericTextBoxThreshold.AllowNegative = false;
            resources.ApplyResources(this.NumericTextBoxThreshold, "NumericTextBoxThreshold");
            this.NumericTextBoxThreshold.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.NumericTextBoxThreshold.BackgroundImage = null;
            this.NumericTextBoxThreshold.CheckPrecision = false;
            this.NumericTextBoxThreshold.Font = null;
            this.NumericTextBoxThreshold.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.NumericTextBoxThreshold.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.NumericTextBoxThreshold.Name = "NumericTextBoxThreshold";
            this.NumericTextBoxThreshold.NumericPrecision = 8;
            this.NumericTextBoxThreshold.NumericScaleOnFocus = 2;
            this.NumericTextBoxThreshold.NumericScaleOnLostFocus = 2;
            this.NumericTextBoxThreshold.NumericValue = null;
            this.NumericTextBoxThreshold.NumericValueChanged += new System.EventHandler(this.NumericTextBoxThreshold_NumericValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleDescription = null;
            this.groupBox3.AccessibleName = null;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.labelDiverMMDifferenceUnit);
            this.groupBox3.Controls.Add(this.NumericTextBoxDiverMMDifference);
            this.groupBox3.Controls.Add(this.labelE);
            this.groupBox3.Controls.Add(this.labelDiverMMDifferenceDiscription);
            this.groupBox3.Controls.Add(this.pictureBoxDiverMMDifference);
            this.groupBox3.Font = null;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // labelDiverMMDifferenceUnit
            // 
            this.labelDiverMMDifferenceUnit.AccessibleDescription = null;
            this.labelDiverMMDifferenceUnit.AccessibleName = null;
            resources.ApplyResources(this.labelDiverMMDifferenceUnit, "labelDiverMMDifferenceUnit");
            this.labelDiverMMDifferenceUnit.Font = null;
            this.labelDiverMMDifferenceUnit.Name = "labelDiverMMDifferenceUnit";
            // 
            // NumericTextBoxDiverMMDifference
            // 
            this.NumericTextBoxDiverMMDifference.AccessibleDescription = null;
            this.NumericTextBoxDiverMMDifference.AccessibleName = null;
            this.NumericTextBoxDiverMMDifference.AllowDecimal = true;
            this.NumericTextBoxDiverMMDifference.AllowNegative = false;
            resources.ApplyResources(this.NumericTextBoxDiverMMDifference, "NumericTextBoxDiverMMDifference");
            this.NumericTextBoxDiverMMDifference.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.NumericTextBoxDiverMMDifference.BackgroundImage = null;
            this.NumericTextBoxDiverMMDifference.CheckPrecision = false;
            this.NumericTextBoxDiverMMDifference.Font = null;
            this.NumericTextBoxDiverMMDifference.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.NumericTextBoxDiverMMDifference.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.NumericTextBoxDiverMMDifference.Name = "NumericTextBoxDiverMMDifference";
            this.NumericTextBoxDiverMMDifference.NumericPrecision = 8;
            this.NumericTextBoxDiverMMDifference.NumericScaleOnFocus = 2;
            this.NumericTextBoxDiverMMDifference.NumericScaleOnLostFocus = 2;
            this.NumericTextBoxDiverMMDifference.NumericValue = null;
            this.NumericTextBoxDiverMMDifference.NumericValueChanged += new System.EventHandler(this.NumericTextBoxDiverMMDifference_NumericValueChanged);
            // 
            // labelE
            // 
            this.labelE.AccessibleDescription = null;
            this.labelE.AccessibleName = null;
            resources.ApplyResources(this.labelE, "labelE");
            this.labelE.Font = null;
            this.labelE.Name = "labelE";
            // 
            // labelDiverMMDifferenceDiscription
            // 
            this.labelDiverMMDifferenceDiscription.AccessibleDescription = null;
            this.labelDiverMMDifferenceDiscription.AccessibleName = null;
            resources.ApplyResources(this.labelDiverMMDifferenceDiscription, "labelDiverMMDifferenceDiscription");
            this.labelDiverMMDifferenceDiscription.Font = null;
            this.labelDiverMMDifferenceDiscription.Name = "labelDiverMMDifferenceDiscription";
            // 
            // pictureBoxDiverMMDifference
            // 
            this.pictureBoxDiverMMDifference.AccessibleDescription = null;
            this.pictureBoxDiverMMDifference.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxDiverMMDifference, "pictureBoxDiverMMDifference");
            this.pictureBoxDiverMMDifference.BackgroundImage = null;
            this.pictureBoxDiverMMDifference.Font = null;
            this.pictureBoxDiverMMDifference.ImageLocation = null;
            this.pictureBoxDiverMMDifference.Name = "pictureBoxDiverMMDifference";
            this.pictureBoxDiverMMDifference.TabStop = false;
            // 
            // buttonHelp
            // 
            this.buttonHelp.AccessibleDescription = null;
            this.buttonHelp.AccessibleName = null;
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.BackgroundImage = null;
            this.buttonHelp.Font = null;
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            // 
            // FormAdvancedQAQC
            // 
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "FormAdvancedQAQC";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormAdvancedQAQC_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaterLevelVariation)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDiverMMDifference)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
