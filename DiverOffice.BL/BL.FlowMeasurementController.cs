using System;
using System.Data;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// The FlowMeasurementController class is the controller class for the communication to the database for flow measurements.
    /// </summary>
    public class FlowMeasurementController : IDisposable
    {
        #region Data members

        /// <summary>
        /// An instance of the <see cref="DiverOffice.BL.FlowMeasurementController">FlowMeasurementController Class</see> class. 
        /// </summary>
        private static FlowMeasurementController m_flowMeasurementsController;

        IDataDB m_db;

        /// <summary>
        /// Range constants for flow values; nothing in this class reads them.
        /// </summary>
        const int MAXVALUE = 1000000;
        const int MINVALUE = -1000000;
        #endregion Data members

        #region Disposal

        /// <summary>
        /// Releases memory.
        /// </summary>
        public void Dispose()
        {
            if (m_db != null)
            {
                m_db.Dispose();
                m_db = null;
            }
            // Disposing any instance clears the static slot, so the next GetInstance builds a new
            // controller with a fresh database handle.
            m_flowMeasurementsController = null;
        }

        /// <summary>
        /// Dispose method
        /// Disposes FlowMeasurementController object
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_flowMeasurementsController != null)
            {
                m_flowMeasurementsController.Dispose();
                m_flowMeasurementsController = null;
            }
        }		
        #endregion Disposal

        #region Constructors and Destructors

        /// <summary>
        /// Default contructor.
        /// </summary>
        protected FlowMeasurementController()
        {
            // Takes the database interface owned by DataDBController; Dispose disposes it here.
            m_db = DataDBController.GetInstance().IDataDB;
        }

        #endregion Constructors and Destructors


        #region General methods

        /// <summary>
        /// Getinstance method
        /// Create a new object of the <see cref="FlowMeasurementController">FlowMeasurementController Class</see> class
        /// and returns it. If the member m_flowMeasurementsController already contain an object that returns it.
        /// </summary>
        /// <returns>
        /// The FlowMeasurementController instance.
        /// </returns>
        public static FlowMeasurementController GetInstance()
        {
            // No locking, so concurrent first calls can each create an instance.
            if (m_flowMeasurementsController == null)
            {
                m_flowMeasurementsController = new FlowMeasurementController();
            }
            return m_flowMeasurementsController;
        }

        /// <summary>
        /// Get flow measurements for the location with locationID from the database.
        /// </summary>
        /// <param name="locationID">
        /// The Id for the location to get flow measurements for from the database.
        /// </param>
        public DataTable GetFlowMeasurements(int locationID)
        {
            DataTable dataTable = new DataTable();

            // The database layer fills the table that is passed in.
            m_db.GetFlowMeasurements(locationID, dataTable);

            return dataTable;
        }

        /// <summary>
        /// Add an new flow measurement to the database.
        /// </summary>
        /// <param name="flowMeasurement">
        /// A DateTimeData with values to add to the database.
        /// </param>
        public void AddFlowMeasurements(DateTimeData flowMeasurement)
        {
            m_db.AddFlowMeasurements(
                flowMeasurement.LocationID,
                flowMeasurement.Value,
                flowMeasurement.DateTime,
                flowMeasurement.UnitID
            );
        }

        /// <summary>
        /// Updatea an flow measurement in the database.
        /// </summary>
        /// <param name="flowMeasurement">
        /// A DateTimeData with values to update in the database.
        /// </param>
        public void UpdateFlowMeasurements(DateTimeData flowMeasurement)
        {
            m_db.UpdateFlowMeasurements(
                flowMeasurement.DataID,
                flowMeasurement.Value,
                flowMeasurement.DateTime,
                flowMeasurement.UnitID
            );
        }

        /// <summary>
        /// Delete a flow measurement from the database, if permitted.
        /// </summary>
        /// <param name="flowMeasumentId">
        /// Flow measurement to delete.
        /// </param>
        public void DeleteFlowMeasurements(int flowMeasumentId)
        {
            m_db.DeleteFlowMeasurements(flowMeasumentId);
        }

        /// <summary>
        /// Check if there already can exist a flowmeasurement to the database.
        /// </summary>
        /// <param name="dateTime">
        /// Date to check.
        /// </param>
        /// <returns>
        /// A value indicating whether there already exists a flow measurement.
        /// </returns>
        public int ExistsFlowMeasurement(DateTime dateTime, int locationID)
        {
            return m_db.ExistsFlowMeasurement(dateTime, locationID);
        }

        /// <summary>
        /// Delete all flow measurements for station from the database.
        /// </summary>
        /// <param name="locationId">
        /// Station location to delete flow measurements.
        /// </param>
        /// <returns>
        /// True if all the flow measurements was deleted otherwise false.
        /// Keys for flowhistory can exist in another table.
        /// </returns>
        public bool DeleteFlowMeasurementsOnLocation(int locationId)
        {
            // Deletes row by row. The "flow_measurement_id" column must parse as an int or
            // int.Parse throws.
            DataTable flowMeasurements = GetFlowMeasurements(locationId);
            bool success = true;
            
            for (int ii = 0; ii < flowMeasurements.Rows.Count; ii++)
            {
                int flowMeasurementId = int.Parse(flowMeasurements.Rows[ii]["flow_measurement_id"].ToString());
                // After the first failure the short-circuit skips every later delete, so the
                // remaining rows stay in place and false is returned.
                success = success && m_db.DeleteFlowMeasurements(flowMeasurementId);
            }
            return success;
        }

        #endregion General methods
    }
}
