/*
 * Gives one shared object for reading, adding, updating and deleting a location's precipitation
 * values through the IDataDB it takes at creation. Each method forwards to one database call.
 * DateTimeData supplies the location id when adding and its own data id when updating.
 */
using System;

using System.Data;

using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// GetInstance creates the instance lazily. Dispose releases the database interface and clears
    /// the static slot, so the next GetInstance call builds a new instance.
    /// </summary>
    public class PrecipitationController :IDisposable 
    {
        #region Variables
        private static PrecipitationController m_precipitationController; //Singleton pattern
        private IDataDB m_db;

        private const int MAXVALUE = 1000000;
        private const int MINVALUE = -1000000;
        #endregion

        protected PrecipitationController() : base()
        {
            this.m_db = DataDBController.GetInstance().IDataDB;
        }

        public static void DisposeInstanceIfExists()
        {
            if (m_precipitationController != null)
            {
                m_precipitationController.Dispose();
                m_precipitationController = null;
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            if (m_db != null)
            {
                m_db.Dispose();
                m_db = null;
            }
            m_precipitationController = null;
        }

        #endregion

        #region Methods
        public static PrecipitationController GetInstance()
        {
            if (m_precipitationController == null)
            {
                m_precipitationController = new PrecipitationController();
            }
            return m_precipitationController;
        }

        public DataTable GetPrecipitation(int locationID)
        {
            DataTable precipitation = new DataTable();
            m_db.GetPrecipitation(locationID, precipitation);
            return precipitation;
        }
        public void AddPrecipitation(DateTimeData precipitation)
        {
            this.m_db.AddPrecipitation(precipitation.LocationID, precipitation.Value, precipitation.DateTime, precipitation.UnitID);
        }
        public void UpdatePrecipitation(DateTimeData precipitation)
        {
            this.m_db.UpdatePrecipitation(precipitation.DataID, precipitation.Value, precipitation.DateTime, precipitation.UnitID);
        }
        public void DeletePrecipitation(int precipitationId)
        {
            this.m_db.DeletePrecipitation(precipitationId);
        }
        public int ExistsPrecipitation(DateTime dateTime, int locationID)
        {
            return this.m_db.ExistsPrecipitation(dateTime, locationID);
        }
        /// <summary>
        /// Loads the location's rows and deletes each one by its precipitation_id. The result stays
        /// true only while every delete so far has returned true, and an empty table gives true. An
        /// id that does not parse as an int throws FormatException.
        /// </summary>
        public bool DeletePrecipitationOnLocation(int locationId)
        {
            DataTable data = GetPrecipitation(locationId);
            bool result = true;
            for (int i = 0; i < data.Rows.Count; i++)
            {
                int precipitationId = int.Parse(data.Rows[i]["precipitation_id"].ToString());
                result = result && this.m_db.DeletePrecipitation(precipitationId);
            }
            return result;
        }
        #endregion
    }
}
