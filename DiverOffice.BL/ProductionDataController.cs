/*
 * Gives one shared object for reading, adding, updating and deleting a location's production data
 * through the IDataDB it takes at creation. Each method forwards to one database call.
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
    public class ProductionDataController :IDisposable 
    {
        #region Variables
        private static ProductionDataController m_productionDataController; //Singleton pattern
        private IDataDB m_db;

        private const int MAXVALUE = 1000000;
        private const int MINVALUE = -1000000;
        #endregion

        protected ProductionDataController() : base()
        {
            this.m_db = DataDBController.GetInstance().IDataDB;
        }

        public static void DisposeInstanceIfExists()
        {
            if (m_productionDataController != null)
            {
                m_productionDataController.Dispose();
                m_productionDataController = null;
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
            m_productionDataController = null;
        }

        #endregion

        #region Methods
        public static ProductionDataController GetInstance()
        {
            if (m_productionDataController == null)
            {
                m_productionDataController = new ProductionDataController();
            }
            return m_productionDataController;
        }

        public DataTable GetProductionData(int locationID)
        {
            DataTable productionData = new DataTable();
            m_db.GetProductionData(locationID, productionData);
            return productionData;
        }
        public void AddProductionData(DateTimeData prodData)
        {
            this.m_db.AddProductionData(prodData.LocationID, prodData.Value, prodData.DateTime, prodData.UnitID);
        }
        public void UpdateProductionData(DateTimeData prodData)
        {
            this.m_db.UpdateProductionData(prodData.DataID, prodData.Value, prodData.DateTime, prodData.UnitID);
        }
        public void DeleteProductionData(int prodDataId)
        {
            this.m_db.DeleteProductionData(prodDataId);
        }
        public int ExistsProductionData(DateTime prodDateTime, int locationID)
        {
            return this.m_db.ExistsProductionData(prodDateTime, locationID);
        }
        /// <summary>
        /// Loads the location's rows and deletes each one by its production_data_id. The result
        /// stays true only while every delete so far has returned true, and an empty table gives
        /// true. An id that does not parse as an int throws FormatException.
        /// </summary>
        public bool DeleteProductionDataOnLocation(int locationId)
        {
            DataTable data = GetProductionData(locationId);
            bool result = true;
            for (int i = 0; i < data.Rows.Count; i++)
            {
                int prodDataId = int.Parse(data.Rows[i]["production_data_id"].ToString());
                result = result && this.m_db.DeleteProductionData(prodDataId);
            }
            return result;
        }
        #endregion
    }
}
