using System;

namespace DiverOffice.BL
{
	/// <summary>
	/// DateTimeData Object
	/// </summary>
	public class DateTimeData
	{
		private DateTime m_dateTime;
		private decimal m_value;
		private int m_locationID = -1;
		private int m_DataID = -1;
		private int m_unit_id;
		private bool m_velocity;

		/// <summary>
		/// Constructor. When velocity is true, the UnitID is set to UnitID for Velocity otherwise to VolumePerTime.
		/// </summary>
		/// <param name="locationId"> </param>
		/// <param name="velocity"> </param>
		public DateTimeData(int locationId, bool velocity)
		{
			m_locationID = locationId;
			m_velocity = velocity;
			// The unit is picked once from the current application units; UnitName later looks it
			// up in the list that matches m_velocity, so a UnitID set afterwards must belong to
			// that same list.
			m_unit_id = velocity 
				? ApplicationUnitController.GetInstance().CurrentApplicationUnits.Velocity.UnitID 
				: ApplicationUnitController.GetInstance().CurrentApplicationUnits.VolumePerTime.UnitID;
		}

		/// <summary>
		/// Value.
		/// </summary>
		public decimal Value
		{
			get {return m_value;}
			
			set {m_value = value;}
		}
		
		/// <summary>
		/// DateTime.
		/// </summary>
		public DateTime DateTime
		{
			get {return m_dateTime;}
			
			set {m_dateTime = value;}
		}
		
		/// <summary>
		/// Location ID.
		/// </summary>
		public int LocationID
		{
			get {return m_locationID;}
			
			set {m_locationID = value;}
		}

		/// <summary>
		/// Location name.
		/// </summary>
		public string LocationName
		{
			get
			{
				// Ids of zero or below, including the default of -1, mean no location, and an
				// empty name is returned without a lookup.
				if (this.LocationID > 0)
				{
					return LocationController.GetInstance().GetLocation(LocationID).Name;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// DataID.
		/// </summary>
		public int DataID
		{
			get {return m_DataID;}
			set {m_DataID = value;}
		}
		
		/// <summary>
		/// UnitID.
		/// </summary>
		public int UnitID
		{
			get { return m_unit_id; }
			set { m_unit_id = value; }
		}
		
		/// <summary>
		/// Unit.
		/// </summary>
		public string UnitName
		{
			get
			{
				if (!m_velocity)
					return ApplicationUnitController.GetInstance().VolumePerTimeUnits.GetApplicationUnit(UnitID).GuiName;
				else
					return ApplicationUnitController.GetInstance().Velocity.GetApplicationUnit(UnitID).GuiName;
			}
		}
	}
}
