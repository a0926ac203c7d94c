using System;

namespace DiverOffice.BL
{
	/// <summary>
	/// DataFilter.
	/// </summary>
	public class DataFilter
	{
		/// <summary>
		/// DEFAULTENDDATETIME is read once when the type is first used, so a filter created later
		/// still ends at that first moment unless InitialStartAndEndDateTime is called.
		/// </summary>
		private static DateTime DEFAULTSTARTDATETIME = new DateTime(1990,1,1,0,0,0);
		private static DateTime DEFAULTENDDATETIME = DateTime.Now;

		private bool m_unfit;
		private bool m_barometric;

		/// <summary>
		/// Every compensation state and both location kinds start enabled; Unfit and Barometric
		/// start false.
		/// </summary>
		private bool m_unCompensated = true;
		private bool m_compensated = true;
		private bool m_partlyCompensated = true;

		private bool m_regularLocation = true;
		private bool m_baroLocation = true;

		private DateTime m_startDate = DEFAULTSTARTDATETIME;
		private DateTime m_startTime = DEFAULTSTARTDATETIME;
		private DateTime m_endDate = DEFAULTENDDATETIME;
		private DateTime m_endTime = DEFAULTENDDATETIME;

		/// <summary>
		/// Empty constructor
		/// </summary>
		public DataFilter()
		{
		}

		/// <summary>
		/// UnCompensated.
		/// </summary>
		public bool UnCompensated
		{
			get { return m_unCompensated; }
			set { m_unCompensated = value; }
		}

		/// <summary>
		/// Compensated.
		/// </summary>
		public bool Compensated
		{
			get { return m_compensated; }
			set { m_compensated = value; }
		}

		/// <summary>
		/// PartlyCompensated.
		/// </summary>
		public bool PartlyCompensated
		{
			get { return m_partlyCompensated; }
			set { m_partlyCompensated = value; }
		}

		/// <summary>
		/// Unfit.
		/// </summary>
		public bool Unfit
		{
			get { return m_unfit; }
			set { m_unfit = value; }
		}

		/// <summary>
		/// Barometric.
		/// </summary>
		public bool Barometric
		{
			get { return m_barometric; }
			set { m_barometric = value; }
		}

		/// <summary>
		/// RegularLocation.
		/// </summary>
		public bool RegularLocation
		{
			get { return m_regularLocation; }
			set { m_regularLocation = value; }
		}

		/// <summary>
		/// BaroLocation.
		/// </summary>
		public bool BaroLocation
		{
			get { return m_baroLocation; }
			set { m_baroLocation = value; }
		}

		/// <summary>
		/// Only series that can be uploaded to Diver-HUB.
		/// </summary>
		public bool SuitableForHub { get; set; }

		/// <summary>
		/// StartTime.
		/// </summary>
		public DateTime StartTime
		{
			get { return m_startTime; }
			set { m_startTime = value;}
		}

		/// <summary>
		/// EndTime.
		/// </summary>
		public DateTime EndTime
		{
			get { return m_endTime; }
			set { m_endTime = value;}
		}

		/// <summary>
		/// StartDate.
		/// </summary>
		public DateTime StartDate
		{
			get { return m_startDate; }
			set { m_startDate = value;}
		}

		/// <summary>
		/// EndDate.
		/// </summary>
		public DateTime EndDate
		{
			get { return m_endDate; }
			set { m_endDate = value;}
		}

		/// <summary>
		/// Resets the start and end date and time to their defaults.
		/// </summary>
		public void InitialStartAndEndDateTime()
		{
			m_startDate = DEFAULTSTARTDATETIME;
			m_startTime = DEFAULTSTARTDATETIME;
			// The end date is moved a day ahead so that readings taken later today still fall
			// inside the range, while the end time is set to the current moment.
			m_endDate = DateTime.Now.AddDays(1);
			m_endTime = DateTime.Now;
		}
	}
}
