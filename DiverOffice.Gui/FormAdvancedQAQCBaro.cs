/*
 * Lets the user edit a location's barometric quality-control settings: an upper and a lower
 * control limit and a step threshold. On load, stored values are converted into the current
 * application units, rounded to four decimals and shown in numeric text boxes beside unit labels.
 * Each box's change handler writes straight into the shared m_location, storing the parsed number
 * with the current unit's export name, or null when the box is empty. OK rejects an upper limit
 * below the lower one, and otherwise passes the location to LocationController and closes; Cancel
 * only closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DiverOffice.BL;
using System.Drawing;

namespace DiverOffice.Gui
{
    public class FormAdvancedQAQCBaro : Form
    {
        /// <summary>
        /// Edited in place by the change handlers; the same instance is later passed to
        /// ModifyLocation on OK.
        /// </summary>
        private Location m_location;
        private IContainer components;
        private GroupBox groupBox1;
        private Label labelThresholdUnit;
        private Controls.NumericTextBox NumericTextBoxThreshold;
        private Label labelThreshold;
        private Label labelD;
        private Label labelC;
        private Label labelUpperControlLimit;
        private Label labelLowerControlLimitUnit;
        private Label labelLowerControlLimit;
        private Label labelUpperControlLimitUnit;
        private Controls.NumericTextBox numericTextBoxUpperControlLimit;
        private Controls.NumericTextBox numericTextBoxLowerControlLimit;
        private Button buttonCancel;
        private Button buttonOk;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private Label label1;
        private GroupBox groupBox2;
        private Button buttonHelp;

        public FormAdvancedQAQCBaro(Location location)
        {
            InitializeComponent();
            m_location = location;
        }
        
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The order check runs only when both limits are set; a cleared box leaves its limit
            // null and skips the check.
            if (m_location.UpperControlLimit != null && m_location.LowerControlLimit != null)
            {
                if (m_location.UpperControlLimit.Value < m_location.LowerControlLimit.Value)
                {
                    ResourceManagerWrapper.ShowWarningMessage(AppStrings.appAdvancedQAQCValueValidationWarning, new Exception());

                    // Returning keeps the form open so the user can correct the values, and
                    // nothing is saved.
                    return;
                }
            }                                        
            
            Save(m_location);
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Edits already written into m_location by the change handlers stay in that object;
            // only the save call is skipped.
            Close();
        }       
     
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Help opens only for the DiverOffice program version; in any other version the button
            // does nothing.
            if (ApplicationController.ProgramVersion == ApplicationController.DOVersion.DiverOffice)
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver_QAQC.htm");
            }
        }

        private void NumericTextBoxThreshold_NumericValueChanged(object sender, EventArgs e)
        {
            // Blank or whitespace-only text clears the threshold to null, while text that fails to
            // parse leaves the previous value unchanged.
            if (NumericTextBoxThreshold.Text.Trim().Length == 0)
                m_location.BaroStepTreshold = null;
            else
            {
                double doubleValue = 0;
                if (Double.TryParse(NumericTextBoxThreshold.Text.Trim(), out doubleValue))
                {
                    // The number is paired with the pressure-per-time unit's export name, so the
                    // stored value carries the unit it was entered in.
                    m_location.BaroStepTreshold = new ValueUnit(doubleValue, ApplicationUnitController.GetInstance().CurrentApplicationUnits.PressureTimeUnit.ExportName);
                }
            }
        }

        #region save

        private void Save(Location location)
        {
            LocationController.GetInstance().ModifyLocation(location);
        }

        #endregion save

        private void FormAdvancedQAQCBaro_Load(object sender, EventArgs e)
        {
            if (m_location.UpperControlLimit != null)
            {
                // Converted to the application's pressure unit, then rounded to four decimals, so
                // 101.32499 is shown as 101.325.
                numericTextBoxUpperControlLimit.NumericValue = Math.Round(UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_location.UpperControlLimit, ParameterType.BAROMETRIC_PRESSURE).Value, 4);
            }

            if (m_location.LowerControlLimit != null)
            {
                numericTextBoxLowerControlLimit.NumericValue = Math.Round(UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_location.LowerControlLimit, ParameterType.BAROMETRIC_PRESSURE).Value, 4);
            }
            // Unit labels are set even when a limit is null, so an empty box still shows which
            // unit to type in.
            labelUpperControlLimitUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DiverPressureUnit.GuiName;
            labelLowerControlLimitUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DiverPressureUnit.GuiName;

            if (m_location.BaroStepTreshold != null)
            {
                // The threshold uses the pressure-per-time conversion with its stored export unit,
                // not the barometric pressure conversion used for the limits.
                NumericTextBoxThreshold.NumericValue = Math.Round(UnitConvertWrapper.ConvertPressurePerTimeToApplicationUnit(m_location.BaroStepTreshold.Value, m_location.BaroStepTreshold.ExportUnit), 4);
            }           
            labelThresholdUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.PressureTimeUnit.GuiName;            
        }

        private void numericTextBoxUpperControlLimit_NumericValueChanged(object sender, EventArgs e)
        {
            if (numericTextBoxUpperControlLimit.Text.Trim().Length == 0)
                m_location.UpperControlLimit = null;
            else
            {
                double doubleValue = 0;
                if (Double.TryParse(numericTextBoxUpperControlLimit.Text.Trim(), out doubleValue))
                {
                    // Stored with the Diver pressure unit's export name, the same unit named by
                    // the label set on load.
                    m_location.UpperControlLimit = new ValueUnit(doubleValue, ApplicationUnitController.GetInstance().CurrentApplicationUnits.DiverPressureUnit.ExportName);
                }
            }
        }

        private void numericTextBoxLowerControlLimit_NumericValueChanged(object sender, EventArgs e)
        {
            if (numericTextBoxLowerControlLimit.Text.Trim().Length == 0)
                m_location.LowerControlLimit = null;
            else
            {
                double doubleValue = 0;
                if (Double.TryParse(numericTextBoxLowerControlLimit.Text.Trim(), out doubleValue))
                {
                    m_location.LowerControlLimit = new ValueUnit(doubleValue, ApplicationUnitController.GetInstance().CurrentApplicationUnits.DiverPressureUnit.ExportName);
                }
            }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Builds the controls and applies their layout and text from the form's resources. All
        /// three numeric boxes accept decimals in a range of -1,000,000 to 1,000,000, because the
        /// sign bit in the last int of each decimal array makes the minimum negative. Only the
        /// threshold box forbids negative input. The NumericValueChanged events are wired to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdvancedQAQCBaro));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelD = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelC = new System.Windows.Forms.Label();
            this.labelUpperControlLimit = new System.Windows.Forms.Label();
            this.labelLowerControlLimitUnit = new System.Windows.Forms.Label();
            this.labelLowerControlLimit = new System.Windows.Forms.Label();
            this.labelUpperControlLimitUnit = new System.Windows.Forms.Label();
            this.numericTextBoxUpperControlLimit = new DiverOffice.Gui.Controls.NumericTextBox();
            this.numericTextBoxLowerControlLimit = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelThresholdUnit = new System.Windows.Forms.Label();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.NumericTextBoxThreshold = new DiverOffice.Gui.Controls.NumericTextBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.labelD);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.labelC);
            this.groupBox1.Controls.Add(this.labelUpperControlLimit);
            this.groupBox1.Controls.Add(this.labelLowerControlLimitUnit);
            this.groupBox1.Controls.Add(this.labelLowerControlLimit);
            this.groupBox1.Controls.Add(this.labelUpperControlLimitUnit);
            this.groupBox1.Controls.Add(this.numericTextBoxUpperControlLimit);
            this.groupBox1.Controls.Add(this.numericTextBoxLowerControlLimit);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelD
            // 
            resources.ApplyResources(this.labelD, "labelD");
            this.labelD.Name = "labelD";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelC
            // 
            resources.ApplyResources(this.labelC, "labelC");
            this.labelC.Name = "labelC";
            // 
            // labelUpperControlLimit
            // 
            resources.ApplyResources(this.labelUpperControlLimit, "labelUpperControlLimit");
            this.labelUpperControlLimit.Name = "labelUpperControlLimit";
            // 
            // labelLowerControlLimitUnit
            // 
            resources.ApplyResources(this.labelLowerControlLimitUnit, "labelLowerControlLimitUnit");
            this.labelLowerControlLimitUnit.Name = "labelLowerControlLimitUnit";
            // 
            // labelLowerControlLimit
            // 
            resources.ApplyResources(this.labelLowerControlLimit, "labelLowerControlLimit");
            this.labelLowerControlLimit.Name = "labelLowerControlLimit";
            // 
            // labelUpperControlLimitUnit
            // 
            resources.ApplyResources(this.labelUpperControlLimitUnit, "labelUpperControlLimitUnit");
            this.labelUpperControlLimitUnit.Name = "labelUpperControlLimitUnit";
            // 
            // numericTextBoxUpperControlLimit
            // 
            this.numericTextBoxUpperControlLimit.AllowDecimal = true;
            this.numericTextBoxUpperControlLimit.AllowNegative = true;
            this.numericTextBoxUpperControlLimit.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.numericTextBoxUpperControlLimit.CheckPrecision = false;
            resources.ApplyResources(this.numericTextBoxUpperControlLimit, "numericTextBoxUpperControlLimit");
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
            this.numericTextBoxUpperControlLimit.NumericScaleOnFocus = ((short)(2));
            this.numericTextBoxUpperControlLimit.NumericScaleOnLostFocus = ((short)(2));
            this.numericTextBoxUpperControlLimit.NumericValue = null;
            this.numericTextBoxUpperControlLimit.NumericValueChanged += new System.EventHandler(this.numericTextBoxUpperControlLimit_NumericValueChanged);
            // 
            // numericTextBoxLowerControlLimit
            // 
            this.numericTextBoxLowerControlLimit.AllowDecimal = true;
            this.numericTextBoxLowerControlLimit.AllowNegative = true;
            this.numericTextBoxLowerControlLimit.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.numericTextBoxLowerControlLimit.CheckPrecision = false;
            resources.ApplyResources(this.numericTextBoxLowerControlLimit, "numericTextBoxLowerControlLimit");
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
            this.numericTextBoxLowerControlLimit.NumericScaleOnFocus = ((short)(2));
            this.numericTextBoxLowerControlLimit.NumericScaleOnLostFocus = ((short)(2));
            this.numericTextBoxLowerControlLimit.NumericValue = null;
            this.numericTextBoxLowerControlLimit.NumericValueChanged += new System.EventHandler(this.numericTextBoxLowerControlLimit_NumericValueChanged);
            // 
            // labelThresholdUnit
            // 
            resources.ApplyResources(this.labelThresholdUnit, "labelThresholdUnit");
            this.labelThresholdUnit.Name = "labelThresholdUnit";
            // 
            // labelThreshold
            // 
            resources.ApplyResources(this.labelThreshold, "labelThreshold");
            this.labelThreshold.Name = "labelThreshold";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureBox2);
            this.groupBox2.Controls.Add(this.labelThresholdUnit);
            this.groupBox2.Controls.Add(this.labelThreshold);
            this.groupBox2.Controls.Add(this.NumericTextBoxThreshold);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // NumericTextBoxThreshold
            // 
            this.NumericTextBoxThreshold.AllowDecimal = true;
            this.NumericTextBoxThreshold.AllowNegative = false;
            this.NumericTextBoxThreshold.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.NumericTextBoxThreshold.CheckPrecision = false;
            resources.ApplyResources(this.NumericTextBoxThreshold, "NumericTextBoxThreshold");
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
            this.NumericTextBoxThreshold.NumericScaleOnFocus = ((short)(2));
            this.NumericTextBoxThreshold.NumericScaleOnLostFocus = ((short)(2));
            this.NumericTextBoxThreshold.NumericValue = null;
            this.NumericTextBoxThreshold.NumericValueChanged += new System.EventHandler(this.NumericTextBoxThreshold_NumericValueChanged);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // FormAdvancedQAQCBaro
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormAdvancedQAQCBaro";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormAdvancedQAQCBaro_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
