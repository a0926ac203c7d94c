using System;
using System.Data;
using DiverOffice.DB;

namespace DiverOffice.BL
{
	/// <summary>
	/// EvaporationController.
	/// </summary>
	public class EvaporationController : IDisposable
	{
		/// <summary>
		/// These limits are declared here but are not checked by any method in this class.
		/// </summary>
		const int MAXVALUE = 1000000;
		const int MINVALUE = -1000000;

		private IDataDB m_db=null;

		private static EvaporationController m_evaporationController;
		
		/// <summary>
		/// Release resources held.
		/// </summary>
		public void Dispose()
		{
			if (m_db != null)
			{
				m_db.Dispose();
				m_db = null;
			}
			// Clearing the static field lets GetInstance build a new controller on the current
			// data source.
			m_evaporationController = null;
		}

		/// <summary>
		/// This DisposeInstanceIfExists forces this instance to release all resources 
		/// in prepartaion for a new DataDBController object hold different Data Source.
		/// </summary>
		public static void DisposeInstanceIfExists()
		{
			if (m_evaporationController != null)
			{
				m_evaporationController.Dispose();
				m_evaporationController = null;
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		protected EvaporationController()
		{
			m_db = DataDBController.GetInstance().IDataDB;
		}


		/// <summary>
		/// This is a singleton pattern. when this is called, if an EvaporationController object has already 
		/// been created, return that object.  If not, create a new one.
		/// </summary>
		/// <returns> Returns an EvaporationController object</returns>
		public static EvaporationController GetInstance()
		{
			if (m_evaporationController == null)
				m_evaporationController = new EvaporationController();

			return m_evaporationController;
		}


		/// <summary>
		/// Get all evaporation related to location.
		/// </summary>
		/// <param name="locationID">locationID</param>
		/// <returns>DataTable</returns>
		public DataTable GetEvaporation(int locationID)
		{
			DataTable dtEvaporationData = new DataTable();
			m_db.GetEvaporation(locationID,dtEvaporationData);

			return dtEvaporationData;
		}

		/// <summary>
		/// Add new evaporation measurement to another existing at the same location as evaporation.
		/// </summary>
		/// <param name="evaporation">Evaporation object</param>
		public void AddEvaporation(DateTimeData evaporation)
		{
			m_db.AddEvaporation(evaporation.LocationID, evaporation.Value, evaporation.DateTime, evaporation.UnitID);
		}

		/// <summary>
		/// Update existing evaporation at the same location as evaporation.
		/// </summary>
		/// <param name="evaporation">Evaporation object</param>
		public void UpdateEvaporation(DateTimeData evaporation)
		{
			m_db.UpdateEvaporation(evaporation.DataID, evaporation.Value, evaporation.DateTime, evaporation.UnitID);
		}

		/// <summary>
		/// Delete existing evaporation at the same location as evaporation.
		/// </summary>
		/// <param name="evaporationId"></param>
		public void DeleteEvaporation(int evaporationId)
		{
			m_db.DeleteEvaporation(evaporationId);
		}
		
		/// <summary>
		/// Returns the id of the evaporation at the given date and time and location.
		/// </summary>
		public int ExistsEvaporation(DateTime dateTime, int locationID)
		{
			return	m_db.ExistsEvaporation(dateTime, locationID);
		}

		/// <summary>
		/// Deletes all evaporation of the given location.
		/// </summary>
		public bool DeleteEvaporationOnLocation(int locationId)
		{
			DataTable temp = GetEvaporation(locationId);
			bool deleted = true;

			for (int i = 0; i < temp.Rows.Count; i++)
			{
				// The id is parsed from its text form, so any numeric column type works.
				int evaporationId = System.Int32.Parse(temp.Rows[i]["evaporation_id"].ToString());
				// With short-circuit evaluation, once one delete returns false no further rows are
				// deleted.
				deleted = deleted && m_db.DeleteEvaporation(evaporationId);
			}

			return deleted;
		}
	}
}
