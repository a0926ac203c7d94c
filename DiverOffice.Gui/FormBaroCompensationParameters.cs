/*
 * A dialog that edits one location's barometric compensation settings: gravity, latitude,
 * altitude, water density and the DiverHUB option. The constructor builds the gravity and density
 * user control and binds its two combo boxes to type lists from LocationController. The Load
 * handler then fetches the location's stored parameters and fills the control. Apply writes every
 * field back into that same parameters object, tags each value with the current application unit,
 * saves it and closes; Cancel closes without saving.
 */
using System;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui.Controls;
using System.Collections.Generic;

namespace DiverOffice.Gui
{
	public class FormBaroCompensationParameters : Form
	{
		private readonly int m_locationId = -1;
		private ValueUnit m_topOfCasing;
		/// <summary>
		/// Null until the Load handler fetches it; Apply writes into this object, so it needs Load
		/// to have run first.
		/// </summary>
		private BaroCompensationParameters m_baroCompensationParameters;
		private System.ComponentModel.IContainer components;
		private Button buttonApply;
		private Button buttonCancel;
		private Panel panelButtons;
		/// <summary>
		/// Built in code by AddUserControlGravityAndWaterDensity rather than in
		/// InitializeComponent, and null until that call.
		/// </summary>
		private UserControlGravityAndWaterDensitySettings UserControlGravityAndWaterDensity { get; set; }

		public FormBaroCompensationParameters(int locationId, ValueUnit topOfCasing)
		{
			m_locationId = locationId;
			m_topOfCasing = topOfCasing;
			InitializeComponent();
			// Must come before the lines below, which set properties on the control it creates.
			AddUserControlGravityAndWaterDensity();

			var cAU = ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit;
			// Tells the control whether altitude is entered in feet, based on the application's
			// current altitude unit.
			UserControlGravityAndWaterDensity.AltitudeUnitIsFeet = UnitConvertWrapper.UnitIsFeet(cAU.ExportName);

			Dictionary<GravityType, string> gravityDictionary = LocationController.GetInstance().GetGravityTypeList();
			// Binding a dictionary yields KeyValuePair items, so "Value" supplies the shown text
			// and "Key" makes SelectedValue the enum itself; Load and Apply both rely on this.
			UserControlGravityAndWaterDensity.ComboBoxGravity.DataSource = new BindingSource(gravityDictionary, null);
			UserControlGravityAndWaterDensity.ComboBoxGravity.DisplayMember = "Value";
			UserControlGravityAndWaterDensity.ComboBoxGravity.ValueMember = "Key";
			Dictionary<DensityType, string> densityDictionary = LocationController.GetInstance().GetDensityTypeList();
			UserControlGravityAndWaterDensity.ComboBoxDensity.DataSource = new BindingSource(densityDictionary, null);
			UserControlGravityAndWaterDensity.ComboBoxDensity.DisplayMember = "Value";
			UserControlGravityAndWaterDensity.ComboBoxDensity.ValueMember = "Key";
		}

		private void AddUserControlGravityAndWaterDensity()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaroCompensationParameters));
			UserControlGravityAndWaterDensity = new UserControlGravityAndWaterDensitySettings();
			Controls.Add(UserControlGravityAndWaterDensity);
			// Reads the control's layout and text from the form's resources under the key
			// "UserControlGravityAndWaterDensity".
			resources.ApplyResources(UserControlGravityAndWaterDensity, "UserControlGravityAndWaterDensity");
			UserControlGravityAndWaterDensity.Cursor = Cursors.Arrow;
			UserControlGravityAndWaterDensity.Name = "UserControlGravityAndWaterDensity";
			UserControlGravityAndWaterDensity.Dock = DockStyle.Fill;
		}

		private void FormBaroCompensationOption_Load(object sender, EventArgs e)
		{
			m_baroCompensationParameters = LocationController.GetInstance().GetBaroCompensationParameters(m_locationId);
			// NaN stands for no stored value and shows as an empty box. Gravity gets five
			// decimals, latitude and altitude four, density two, so a stored density of 998.2
			// shows as "998.20".
			UserControlGravityAndWaterDensity.TextBoxGravityValue.Text = double.IsNaN(m_baroCompensationParameters.GravityValue)
				? "" : m_baroCompensationParameters.GravityValue.ToString("f5");
			UserControlGravityAndWaterDensity.LabelGravityUnit.Text = m_baroCompensationParameters.GravityUnit.GuiName;
			UserControlGravityAndWaterDensity.TextBoxLatitudeValue.Text = double.IsNaN(m_baroCompensationParameters.LatitudeValue)
				? "" : m_baroCompensationParameters.LatitudeValue.ToString("f4");
			UserControlGravityAndWaterDensity.LabelLatitudeUnit.Text = m_baroCompensationParameters.LatitudeUnit.GuiName;
			UserControlGravityAndWaterDensity.TextBoxAltitudeValue.Text = double.IsNaN(m_baroCompensationParameters.AltitudeValue)
				? "" : m_baroCompensationParameters.AltitudeValue.ToString("f4");
			UserControlGravityAndWaterDensity.CheckBoxUseToc.Checked = m_baroCompensationParameters.AltitudeUseToc;
			UserControlGravityAndWaterDensity.LabelAltitudeUnit.Text = m_baroCompensationParameters.AltitudeUnit.GuiName;
			UserControlGravityAndWaterDensity.TextBoxDensityValue.Text = double.IsNaN(m_baroCompensationParameters.DensityValue)
				? "" : m_baroCompensationParameters.DensityValue.ToString("f2");
			UserControlGravityAndWaterDensity.LabelDensityUnit.Text = m_baroCompensationParameters.DensityUnit.GuiName;

			// Selecting by enum works because ValueMember is "Key".
			UserControlGravityAndWaterDensity.ComboBoxGravity.SelectedValue = m_baroCompensationParameters.GravityType;
			UserControlGravityAndWaterDensity.ComboBoxDensity.SelectedValue = m_baroCompensationParameters.DensityType;
			// The casing value and both combo selections are set before CalcGravityDensity so the
			// calculation sees the loaded state. The DiverHUB box is set after it, once its handlers
			// are on, so its forced choices take the altitude from the casing and recompute gravity.
			UserControlGravityAndWaterDensity.TopOfCasingValue = m_topOfCasing;
			UserControlGravityAndWaterDensity.CalcGravityDensity();
			UserControlGravityAndWaterDensity.CheckBoxDiverHubBaroComp.Checked = m_baroCompensationParameters.UseDiverHubBaroComp;
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void ButtonApply_Click(object sender, EventArgs e)
		{
			m_baroCompensationParameters.GravityType = (GravityType)UserControlGravityAndWaterDensity.ComboBoxGravity.SelectedValue;
			double valueTemp;
			// Text that fails to parse, including a box left empty for NaN, is replaced by a fixed
			// default: 9.80665 for gravity, 45.5069 for latitude, 0 for altitude and 1000 for
			// density. So a blank latitude is saved as 45.5069, not NaN.
			m_baroCompensationParameters.GravityValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxGravityValue.Text, out valueTemp) ? valueTemp : 9.80665;
			// The unit saved is the current application unit, not the unit loaded from storage,
			// and the typed number is stored with it unconverted.
			m_baroCompensationParameters.GravityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.GravityUnit;
			m_baroCompensationParameters.LatitudeValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxLatitudeValue.Text, out valueTemp) ? valueTemp : 45.5069;
			m_baroCompensationParameters.LatitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LatitudeUnit;
			m_baroCompensationParameters.AltitudeValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxAltitudeValue.Text, out valueTemp) ? valueTemp : 0;
			m_baroCompensationParameters.AltitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit;
			m_baroCompensationParameters.AltitudeUseToc = UserControlGravityAndWaterDensity.CheckBoxUseToc.Checked;
			m_baroCompensationParameters.DensityType = (DensityType)UserControlGravityAndWaterDensity.ComboBoxDensity.SelectedValue;
			m_baroCompensationParameters.DensityValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxDensityValue.Text, out valueTemp) ? valueTemp : 1000;
			m_baroCompensationParameters.DensityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DensityUnit;
			m_baroCompensationParameters.UseDiverHubBaroComp = UserControlGravityAndWaterDensity.CheckBoxDiverHubBaroComp.Checked;
			// Saves the object fetched in Load, now updated with every field above, then closes
			// the form.
			LocationController.GetInstance().SaveBaroCompensationOptions(m_baroCompensationParameters);
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the Apply and Cancel buttons and wires the Load and Click handlers.
		/// buttonCancel is also the form's CancelButton, so pressing Esc takes the same path as
		/// clicking Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaroCompensationParameters));
			buttonApply = new Button();
			buttonCancel = new Button();
			panelButtons = new Panel();
			panelButtons.SuspendLayout();
			SuspendLayout();
			// 
			// buttonApply
			// 
			resources.ApplyResources(buttonApply, "buttonApply");
			buttonApply.Name = "buttonApply";
			buttonApply.UseVisualStyleBackColor = true;
			buttonApply.Click += new EventHandler(ButtonApply_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += new EventHandler(ButtonCancel_Click);
			// 
			// panelButtons
			// 
			resources.ApplyResources(panelButtons, "panelButtons");
			panelButtons.Controls.Add(buttonCancel);
			panelButtons.Controls.Add(buttonApply);
			panelButtons.Name = "panelButtons";
			// 
			// FormBaroCompensationParameters
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			Controls.Add(panelButtons);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormBaroCompensationParameters";
			ShowIcon = false;
			ShowInTaskbar = false;
			Load += new EventHandler(FormBaroCompensationOption_Load);
			panelButtons.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
