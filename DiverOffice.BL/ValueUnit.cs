namespace DiverOffice.BL
{
	/// <summary>
	/// This class is used for exported files.
	/// It contains a unit value in a unit specified in application Units.
	/// </summary>
	public class ValueUnit
	{
		private double m_value;
		private string m_exportUnit;
		private string m_guiUnit;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value"> The value given.</param>
		/// <param name="unit"> The unit given.</param>
		public ValueUnit(double value, string unit)
		{
			// With this constructor the export unit and the GUI unit start out equal; use the
			// three-argument form when they differ.
			m_value = value;
			m_exportUnit = unit;
			m_guiUnit = unit;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ValueUnit(double value, string exportUnit, string guiUnit)
		{
			m_value = value;
			m_exportUnit = exportUnit;
			m_guiUnit = guiUnit;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueUnit(ValueUnit source)
		{
			// Copies the three fields one by one, so later setter calls on either object do not
			// change the other.
			m_value = source.Value;
			m_exportUnit = source.ExportUnit;
			m_guiUnit = source.GuiUnit;
		}

		/// <summary>
		/// The value.
		/// </summary>
		public double Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		/// <summary>
		/// The Unit.
		/// </summary>
		public string ExportUnit
		{
			get { return m_exportUnit; }
			set { m_exportUnit = value; }
		}

		/// <summary>
		/// The Unit.
		/// </summary>
		public string GuiUnit
		{
			get { return m_guiUnit; }
			set { m_guiUnit = value; }
		}
	}
}
