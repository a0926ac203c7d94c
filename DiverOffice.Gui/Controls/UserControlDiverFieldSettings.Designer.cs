using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui.Controls
{
    partial class UserControlDiverFieldSettings
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDiverFieldSettings));
            this.panelFastInterval = new System.Windows.Forms.Panel();
            this.comboBoxFastSampleRateUnit = new System.Windows.Forms.ComboBox();
            this.labelFastInterval = new System.Windows.Forms.Label();
            this.comboBoxSampleRateUnit = new System.Windows.Forms.ComboBox();
            this.comboBoxSampleMethod = new System.Windows.Forms.ComboBox();
            this.labelSampleRate = new System.Windows.Forms.Label();
            this.labelSampleMethod = new System.Windows.Forms.Label();
            this.labelDiverFieldSettings = new System.Windows.Forms.Label();
            this.labelRecordInterval = new System.Windows.Forms.Label();
            this.labelMaxDiffManualDiver = new System.Windows.Forms.Label();
            this.groupBoxDiverSettings = new System.Windows.Forms.GroupBox();
            this.groupBoxValidationLimits = new System.Windows.Forms.GroupBox();
            this.labelUnitDifferenceDiverProjectTime = new System.Windows.Forms.Label();
            this.labelMaxDiffDiverProjectTime = new System.Windows.Forms.Label();
            this.labelDifferenceManualDiverUnit = new System.Windows.Forms.Label();
            this.groupBoxNotes = new System.Windows.Forms.GroupBox();
            this.labelnumberOfCharactersUsed = new System.Windows.Forms.Label();
            this.labelNotes = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelInstructions = new System.Windows.Forms.Label();
            this.textBoxInstructions = new System.Windows.Forms.TextBox();
            this.groupBoxActions = new System.Windows.Forms.GroupBox();
            this.buttonApplySequenceNumber = new System.Windows.Forms.Button();
            this.labelSequenceNo = new System.Windows.Forms.Label();
            this.labelActions = new System.Windows.Forms.Label();
            this.comboBoxActions = new System.Windows.Forms.ComboBox();
            this.numericTextBoxSequenceNo = new DiverOffice.Gui.Controls.NumericTextBox();
            this.decimalTextBoxDifferenceDiverProjectTime = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.decimalTextBoxDifferenceManualDiver = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.textBoxFastSampleRateValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.textBoxSampleRateValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.panelFastInterval.SuspendLayout();
            this.groupBoxDiverSettings.SuspendLayout();
            this.groupBoxValidationLimits.SuspendLayout();
            this.groupBoxNotes.SuspendLayout();
            this.groupBoxActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFastInterval
            // 
            resources.ApplyResources(this.panelFastInterval, "panelFastInterval");
            this.panelFastInterval.Controls.Add(this.comboBoxFastSampleRateUnit);
            this.panelFastInterval.Controls.Add(this.textBoxFastSampleRateValue);
            this.panelFastInterval.Controls.Add(this.labelFastInterval);
            this.panelFastInterval.Name = "panelFastInterval";
            // 
            // comboBoxFastSampleRateUnit
            // 
            resources.ApplyResources(this.comboBoxFastSampleRateUnit, "comboBoxFastSampleRateUnit");
            this.comboBoxFastSampleRateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFastSampleRateUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxFastSampleRateUnit.Items"),
            resources.GetString("comboBoxFastSampleRateUnit.Items1"),
            resources.GetString("comboBoxFastSampleRateUnit.Items2")});
            this.comboBoxFastSampleRateUnit.Name = "comboBoxFastSampleRateUnit";
            // 
            // labelFastInterval
            // 
            resources.ApplyResources(this.labelFastInterval, "labelFastInterval");
            this.labelFastInterval.Name = "labelFastInterval";
            // 
            // comboBoxSampleRateUnit
            // 
            resources.ApplyResources(this.comboBoxSampleRateUnit, "comboBoxSampleRateUnit");
            this.comboBoxSampleRateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSampleRateUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxSampleRateUnit.Items"),
            resources.GetString("comboBoxSampleRateUnit.Items1"),
            resources.GetString("comboBoxSampleRateUnit.Items2")});
            this.comboBoxSampleRateUnit.Name = "comboBoxSampleRateUnit";
            // 
            // comboBoxSampleMethod
            // 
            resources.ApplyResources(this.comboBoxSampleMethod, "comboBoxSampleMethod");
            this.comboBoxSampleMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSampleMethod.Name = "comboBoxSampleMethod";
            // 
            // labelSampleRate
            // 
            resources.ApplyResources(this.labelSampleRate, "labelSampleRate");
            this.labelSampleRate.Name = "labelSampleRate";
            // 
            // labelSampleMethod
            // 
            resources.ApplyResources(this.labelSampleMethod, "labelSampleMethod");
            this.labelSampleMethod.Name = "labelSampleMethod";
            // 
            // labelDiverFieldSettings
            // 
            resources.ApplyResources(this.labelDiverFieldSettings, "labelDiverFieldSettings");
            this.labelDiverFieldSettings.Name = "labelDiverFieldSettings";
            // 
            // labelRecordInterval
            // 
            resources.ApplyResources(this.labelRecordInterval, "labelRecordInterval");
            this.labelRecordInterval.Name = "labelRecordInterval";
            // 
            // labelMaxDiffManualDiver
            // 
            resources.ApplyResources(this.labelMaxDiffManualDiver, "labelMaxDiffManualDiver");
            this.labelMaxDiffManualDiver.Name = "labelMaxDiffManualDiver";
            // 
            // groupBoxDiverSettings
            // 
            resources.ApplyResources(this.groupBoxDiverSettings, "groupBoxDiverSettings");
            this.groupBoxDiverSettings.Controls.Add(this.comboBoxSampleMethod);
            this.groupBoxDiverSettings.Controls.Add(this.panelFastInterval);
            this.groupBoxDiverSettings.Controls.Add(this.labelSampleMethod);
            this.groupBoxDiverSettings.Controls.Add(this.labelRecordInterval);
            this.groupBoxDiverSettings.Controls.Add(this.labelSampleRate);
            this.groupBoxDiverSettings.Controls.Add(this.textBoxSampleRateValue);
            this.groupBoxDiverSettings.Controls.Add(this.comboBoxSampleRateUnit);
            this.groupBoxDiverSettings.Name = "groupBoxDiverSettings";
            this.groupBoxDiverSettings.TabStop = false;
            // 
            // groupBoxValidationLimits
            // 
            resources.ApplyResources(this.groupBoxValidationLimits, "groupBoxValidationLimits");
            this.groupBoxValidationLimits.Controls.Add(this.labelUnitDifferenceDiverProjectTime);
            this.groupBoxValidationLimits.Controls.Add(this.decimalTextBoxDifferenceDiverProjectTime);
            this.groupBoxValidationLimits.Controls.Add(this.labelMaxDiffDiverProjectTime);
            this.groupBoxValidationLimits.Controls.Add(this.labelDifferenceManualDiverUnit);
            this.groupBoxValidationLimits.Controls.Add(this.decimalTextBoxDifferenceManualDiver);
            this.groupBoxValidationLimits.Controls.Add(this.labelMaxDiffManualDiver);
            this.groupBoxValidationLimits.Name = "groupBoxValidationLimits";
            this.groupBoxValidationLimits.TabStop = false;
            // 
            // labelUnitDifferenceDiverProjectTime
            // 
            resources.ApplyResources(this.labelUnitDifferenceDiverProjectTime, "labelUnitDifferenceDiverProjectTime");
            this.labelUnitDifferenceDiverProjectTime.Name = "labelUnitDifferenceDiverProjectTime";
            // 
            // labelMaxDiffDiverProjectTime
            // 
            resources.ApplyResources(this.labelMaxDiffDiverProjectTime, "labelMaxDiffDiverProjectTime");
            this.labelMaxDiffDiverProjectTime.Name = "labelMaxDiffDiverProjectTime";
            // 
            // labelDifferenceManualDiverUnit
            // 
            resources.ApplyResources(this.labelDifferenceManualDiverUnit, "labelDifferenceManualDiverUnit");
            this.labelDifferenceManualDiverUnit.Name = "labelDifferenceManualDiverUnit";
            // 
            // groupBoxNotes
            // 
            resources.ApplyResources(this.groupBoxNotes, "groupBoxNotes");
            this.groupBoxNotes.Controls.Add(this.labelnumberOfCharactersUsed);
            this.groupBoxNotes.Controls.Add(this.labelNotes);
            this.groupBoxNotes.Controls.Add(this.textBoxNotes);
            this.groupBoxNotes.Controls.Add(this.labelInstructions);
            this.groupBoxNotes.Controls.Add(this.textBoxInstructions);
            this.groupBoxNotes.Name = "groupBoxNotes";
            this.groupBoxNotes.TabStop = false;
            // 
            // labelnumberOfCharactersUsed
            // 
            resources.ApplyResources(this.labelnumberOfCharactersUsed, "labelnumberOfCharactersUsed");
            this.labelnumberOfCharactersUsed.Name = "labelnumberOfCharactersUsed";
            // 
            // labelNotes
            // 
            resources.ApplyResources(this.labelNotes, "labelNotes");
            this.labelNotes.Name = "labelNotes";
            // 
            // textBoxNotes
            // 
            resources.ApplyResources(this.textBoxNotes, "textBoxNotes");
            this.textBoxNotes.Name = "textBoxNotes";
            // 
            // labelInstructions
            // 
            resources.ApplyResources(this.labelInstructions, "labelInstructions");
            this.labelInstructions.Name = "labelInstructions";
            // 
            // textBoxInstructions
            // 
            resources.ApplyResources(this.textBoxInstructions, "textBoxInstructions");
            this.textBoxInstructions.Name = "textBoxInstructions";
            // 
            // groupBoxActions
            // 
            resources.ApplyResources(this.groupBoxActions, "groupBoxActions");
            this.groupBoxActions.Controls.Add(this.buttonApplySequenceNumber);
            this.groupBoxActions.Controls.Add(this.labelSequenceNo);
            this.groupBoxActions.Controls.Add(this.numericTextBoxSequenceNo);
            this.groupBoxActions.Controls.Add(this.labelActions);
            this.groupBoxActions.Controls.Add(this.comboBoxActions);
            this.groupBoxActions.Name = "groupBoxActions";
            this.groupBoxActions.TabStop = false;
            // 
            // buttonApplySequenceNumber
            // 
            resources.ApplyResources(this.buttonApplySequenceNumber, "buttonApplySequenceNumber");
            this.buttonApplySequenceNumber.Name = "buttonApplySequenceNumber";
            this.buttonApplySequenceNumber.UseVisualStyleBackColor = true;
            this.buttonApplySequenceNumber.Click += new System.EventHandler(this.ButtonApplySequenceNumber_Click);
            // 
            // labelSequenceNo
            // 
            resources.ApplyResources(this.labelSequenceNo, "labelSequenceNo");
            this.labelSequenceNo.Name = "labelSequenceNo";
            // 
            // labelActions
            // 
            resources.ApplyResources(this.labelActions, "labelActions");
            this.labelActions.Name = "labelActions";
            // 
            // comboBoxActions
            // 
            resources.ApplyResources(this.comboBoxActions, "comboBoxActions");
            this.comboBoxActions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxActions.FormattingEnabled = true;
            this.comboBoxActions.Name = "comboBoxActions";
            // 
            // numericTextBoxSequenceNo
            // 
            resources.ApplyResources(this.numericTextBoxSequenceNo, "numericTextBoxSequenceNo");
            this.numericTextBoxSequenceNo.AllowDecimal = false;
            this.numericTextBoxSequenceNo.AllowNegative = false;
            this.numericTextBoxSequenceNo.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.numericTextBoxSequenceNo.CheckPrecision = false;
            this.numericTextBoxSequenceNo.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericTextBoxSequenceNo.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.numericTextBoxSequenceNo.Name = "numericTextBoxSequenceNo";
            this.numericTextBoxSequenceNo.NumericPrecision = 8;
            this.numericTextBoxSequenceNo.NumericScaleOnFocus = 2;
            this.numericTextBoxSequenceNo.NumericScaleOnLostFocus = 2;
            this.numericTextBoxSequenceNo.NumericValue = null;
            // 
            // decimalTextBoxDifferenceDiverProjectTime
            // 
            resources.ApplyResources(this.decimalTextBoxDifferenceDiverProjectTime, "decimalTextBoxDifferenceDiverProjectTime");
            this.decimalTextBoxDifferenceDiverProjectTime.AllowDecimal = true;
            this.decimalTextBoxDifferenceDiverProjectTime.AllowNegative = false;
            this.decimalTextBoxDifferenceDiverProjectTime.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxDifferenceDiverProjectTime.CheckPrecision = false;
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalPrecision = 8;
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalScaleOnFocus = 2;
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalValue = null;
            this.decimalTextBoxDifferenceDiverProjectTime.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.decimalTextBoxDifferenceDiverProjectTime.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.decimalTextBoxDifferenceDiverProjectTime.Name = "decimalTextBoxDifferenceDiverProjectTime";
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalValueChanged += new System.EventHandler(this.DecimalTextBoxDifferenceDiverProjectTime_DecimalValueChanged);
            // 
            // decimalTextBoxDifferenceManualDiver
            // 
            resources.ApplyResources(this.decimalTextBoxDifferenceManualDiver, "decimalTextBoxDifferenceManualDiver");
            this.decimalTextBoxDifferenceManualDiver.AllowDecimal = true;
            this.decimalTextBoxDifferenceManualDiver.AllowNegative = false;
            this.decimalTextBoxDifferenceManualDiver.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxDifferenceManualDiver.CheckPrecision = false;
            this.decimalTextBoxDifferenceManualDiver.DecimalPrecision = 8;
            this.decimalTextBoxDifferenceManualDiver.DecimalScaleOnFocus = 2;
            this.decimalTextBoxDifferenceManualDiver.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxDifferenceManualDiver.DecimalValue = null;
            this.decimalTextBoxDifferenceManualDiver.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.decimalTextBoxDifferenceManualDiver.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.decimalTextBoxDifferenceManualDiver.Name = "decimalTextBoxDifferenceManualDiver";
            // 
            // textBoxFastSampleRateValue
            // 
            resources.ApplyResources(this.textBoxFastSampleRateValue, "textBoxFastSampleRateValue");
            this.textBoxFastSampleRateValue.AllowDecimal = true;
            this.textBoxFastSampleRateValue.AllowNegative = false;
            this.textBoxFastSampleRateValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxFastSampleRateValue.CheckPrecision = false;
            this.textBoxFastSampleRateValue.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.textBoxFastSampleRateValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxFastSampleRateValue.Name = "textBoxFastSampleRateValue";
            this.textBoxFastSampleRateValue.NumericPrecision = 3;
            this.textBoxFastSampleRateValue.NumericScaleOnFocus = 0;
            this.textBoxFastSampleRateValue.NumericScaleOnLostFocus = 2;
            this.textBoxFastSampleRateValue.NumericValue = null;
            // 
            // textBoxSampleRateValue
            // 
            resources.ApplyResources(this.textBoxSampleRateValue, "textBoxSampleRateValue");
            this.textBoxSampleRateValue.AllowDecimal = true;
            this.textBoxSampleRateValue.AllowNegative = false;
            this.textBoxSampleRateValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxSampleRateValue.CheckPrecision = false;
            this.textBoxSampleRateValue.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.textBoxSampleRateValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxSampleRateValue.Name = "textBoxSampleRateValue";
            this.textBoxSampleRateValue.NumericPrecision = 3;
            this.textBoxSampleRateValue.NumericScaleOnFocus = 0;
            this.textBoxSampleRateValue.NumericScaleOnLostFocus = 2;
            this.textBoxSampleRateValue.NumericValue = null;
            // 
            // UserControlDiverFieldSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxActions);
            this.Controls.Add(this.groupBoxNotes);
            this.Controls.Add(this.groupBoxValidationLimits);
            this.Controls.Add(this.groupBoxDiverSettings);
            this.Controls.Add(this.labelDiverFieldSettings);
            this.Name = "UserControlDiverFieldSettings";
            this.Leave += new System.EventHandler(this.UserControlDiverFieldSettings_Leave);
            this.panelFastInterval.ResumeLayout(false);
            this.groupBoxDiverSettings.ResumeLayout(false);
            this.groupBoxValidationLimits.ResumeLayout(false);
            this.groupBoxValidationLimits.PerformLayout();
            this.groupBoxNotes.ResumeLayout(false);
            this.groupBoxNotes.PerformLayout();
            this.groupBoxActions.ResumeLayout(false);
            this.groupBoxActions.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
