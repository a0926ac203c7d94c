/*
 * Singleton that reads, saves, deletes and validates manual measurements through the database
 * interface, and reads the logger's current values. Two pieces of state link its calls.
 * m_isDeletingMM lets DeleteManualMeasurement move the reference measurement even in the
 * FormLogger version. actualValueCollection must be filled by ReadActualValues or
 * ClearActualValues before ActualValues reads it. Dispose releases the unit controller, logger
 * controller and database it holds, then clears the shared instance so the next GetInstance builds
 * a fresh one.
 */
using System;
using System.Data;
using System.Globalization;
using DiverOffice.DB;


namespace DiverOffice.BL
{
    public class ManualMeasurementController : IDisposable
    {
        private static ManualMeasurementController manualMeasurementController;
        private ApplicationUnitController applicationUnitController;
        private LoggerController loggerController;
        private IDataDB db;
        private ActualValueCollection actualValueCollection;
        /// <summary>
        /// Exclusive bounds for ValidateManualMeasurement: a value must lie strictly between them.
        /// </summary>
        private const int MAXVALUE = 1000000;
        private const int MINVALUE = -1000000;
        /// <summary>
        /// Set only while DeleteManualMeasurement moves the reference flag, and cleared at the end
        /// of SetDefaultManualMeasurement.
        /// </summary>
        private bool m_isDeletingMM = false;

        /// <summary>
        /// Protected rather than private, so a subclass can be built; callers get the shared
        /// instance from GetInstance.
        /// </summary>
        protected ManualMeasurementController()
        {
            this.loggerController = LoggerController.GetInstance();
            this.applicationUnitController = ApplicationUnitController.GetInstance();
            this.db = DataDBController.GetInstance().IDataDB;
        }


        public void Dispose()
        {

            if (this.applicationUnitController != null)
            {
                this.applicationUnitController.Dispose();
                this.applicationUnitController = null;
            }

            if (this.loggerController != null)
            {
                this.loggerController.Dispose();
                this.loggerController = null;
            }
            if (this.db != null)
            {
                this.db.Dispose();
                this.db = null;
            }
            this.actualValueCollection = null;

            // Clearing the static field here lets GetInstance build a new controller later.
            manualMeasurementController = null;
        }

        public static void DisposeInstanceIfExists()
        {
            if (manualMeasurementController != null)
            {
                manualMeasurementController.Dispose();
                manualMeasurementController = null;
            }
        }

        public ApplicationUnit LengthUnit
        { 
            get
            {
                return this.applicationUnitController.CurrentApplicationUnits.LengthUnit;
            }
        }

        #region factoryFunctions
        /// <summary>
        /// Lazily creates the shared instance on the first call.
        /// </summary>
        public static ManualMeasurementController GetInstance()
        {
            if (manualMeasurementController == null)
            {
                manualMeasurementController = new ManualMeasurementController();
            }
            return manualMeasurementController;
        }
        #endregion factoryMethods

        #region GetManualMeasurement
        public DataTable GetManualMeasurement(int locationID)
        {
            DataTable DTmanualMeasurement = new DataTable();
            // Fills the table with every measurement of the location, in the order the database
            // layer returns them.
            this.db.GetManualMeasurement(locationID, DTmanualMeasurement);

            return DTmanualMeasurement;
        }

        /// <summary>
        /// Converts the measurement_value of each row from its own length unit to the application length unit.
        /// </summary>
        public void ConvertValuesToApplicationUnits(DataTable dataTableManualMeasurements)
        {
            foreach (DataRow row in dataTableManualMeasurements.Rows)
            {
                // Each row may have its own unit, so the unit is looked up per row by
                // length_unit_id and the converted value is written back in place.
                ApplicationUnit unit = this.applicationUnitController.LengthUnits.GetApplicationUnit(Convert.ToInt32(row["length_unit_id"]));
                row["measurement_value"] = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(Convert.ToDouble(row["measurement_value"]), unit.ExportName, ParameterType.Length).Value;
            }
        }

        public ManualMeasurement GetManualMeasurement(int locationID, DateTime dateTime)
        {
            DataTable dataTable = new DataTable();
            this.db.GetManualMeasurement(locationID, dateTime, dataTable);

            // Returned only when a row exists; LocationName is left empty.
            ManualMeasurement manualMeasurement = new ManualMeasurement();

            if (dataTable.Rows.Count > 0)
            {
                manualMeasurement.LocationID = locationID;
                manualMeasurement.Date = dateTime;
                manualMeasurement.Time = dateTime;
                // The direct casts need the column types to be exactly int, decimal and bool; a
                // DBNull approval would throw InvalidCastException.
                manualMeasurement.MeasurementID = (int)dataTable.Rows[0]["measurement_id"];
                manualMeasurement.Value = (decimal)dataTable.Rows[0]["measurement_value"];
                manualMeasurement.LengthUnitID = (int)dataTable.Rows[0]["length_unit_id"];
                manualMeasurement.Approved = (bool)dataTable.Rows[0]["approved"];
                return manualMeasurement;
            }

            // Null means no measurement at that exact location and time.
            return null;

        }

        public int ExistsManualMeasurement(DateTime dateTime, int locationID)
        {
            return this.db.ExistsManualMeasurement(dateTime, locationID);
        }

        public int GetNumberOfManualMeasurements(int locationID)
        {
            return GetManualMeasurement(locationID).Rows.Count;
        }

        public bool HasManualMeasurement(int locationId)
        {
            // An ID of -1 means no row came back.
            if (GetDefaultManualMeasurement(locationId).MeasurementID == -1)
            {
                return false;
            }
            return true;
        }

        public ManualMeasurement GetDefaultManualMeasurement(int locationId)
        {
            DataTable DTmanualMeasurement;
            // In the FormLogger version the most recent measurement serves as the default; other
            // versions use the one flagged as reference.
            if (ApplicationController.ProgramVersion == ProgramVersion.FormLogger)
            {
                DTmanualMeasurement = this.db.GetLastManualMeasurement(locationId);
            }
            else
            {
                DTmanualMeasurement = this.db.GetDefaultManualMeasurement(locationId);

            }

            ManualMeasurement manualMeasurement;

            if (DTmanualMeasurement.Rows.Count > 0)
            {
                manualMeasurement = new ManualMeasurement(DTmanualMeasurement.Rows[0]);
            }
            else
            {
                manualMeasurement = new ManualMeasurement();
            }

            return manualMeasurement;
        }
        #endregion GetManualMeasurement

        #region EditManualMeasurement
        public void SetDefaultManualMeasurement(int manualMeasurementId, int locationId)
        {
            // IDs of 0 or below are ignored, but the deletion flag is still cleared.
            if (manualMeasurementId > 0)
            {
                // FormLogger allows the change only during a deletion.
                if (ApplicationController.ProgramVersion != ProgramVersion.FormLogger || m_isDeletingMM)
                {
                    this.db.SetDefaultManualMeasurement(manualMeasurementId, locationId);
                }
                else
                {
                    throw new CustomBLException(AppStrings.appErrMsgFunctionNotAvaliableOnThisVersion);
                }
            }
            m_isDeletingMM = false;
        }

        public void UpdateManualMeasurements(ManualMeasurement manualMeasurement)
        {
            this.db.UpdateManualMeasurement(manualMeasurement.MeasurementID, manualMeasurement.Value, manualMeasurement.Date, manualMeasurement.LengthUnitID);

        }

        /// <summary> Updates or creates a manual measurement in Database. MeasurementID is used to distinguish between the two possible cases: -
        /// A) A new manual measurement record is inserted. 
        /// B) A manual measurement already exists and just needs to be updated. I.e. A new manual measurement should not be created</summary>
        /// <param name="manualMeasurement"></param>
        /// <exception cref="System.Data.SqlClient.SqlException">Execution Timeout Expired. 
        /// The timeout period elapsed prior to completion of the operation or the server is not responding.</exception>
        /// <exception cref="InvalidCastException">Invalid cast Exception</exception>
        /// <exception cref="NullReferenceException">Null Reference Exception</exception>
        public bool SaveAndEditManualMeasurement(ManualMeasurement manualMeasurement)
        {
            int measurementId = manualMeasurement.MeasurementID;
            // Milliseconds are dropped: a Date on some day with a Time of 14:30:15.250 gives that
            // day at 14:30:15.
            DateTime date = new DateTime(manualMeasurement.Date.Year, manualMeasurement.Date.Month, 
                manualMeasurement.Date.Day,
                manualMeasurement.Time.Hour, manualMeasurement.Time.Minute, manualMeasurement.Time.Second);
            decimal value = manualMeasurement.Value;
            int lengthUnitId = manualMeasurement.LengthUnitID;

            // checks for update or insert new manual measurement 
            if (manualMeasurement.MeasurementID >= 0)
            {
                // An approved stored measurement is left unchanged, and false is returned.
                if (manualMeasurement.Approved)
                {
                    return false;
                }
                return this.db.UpdateManualMeasurement(measurementId, value, date, lengthUnitId);
            }
            try
            {
                // New measurements go through AddManualMeasurement; the database-full error is
                // rethrown as a DataBLException with the application's message.
                return this.db.AddManualMeasurement(manualMeasurement.LocationID, value, date, lengthUnitId);
        }
            catch(DiverOffice.DB.DataBaseFullDBException ex) //SQL Server Express 2000 Dataabse limited to 2GB
            {
                throw new DataBLException(AppStrings.appMsgDatabaseFullMessage, ex);            
        }
        }
        #endregion EditManualMeasurement

        #region DeleteManualMeasurement
        
        /// <remarks> Checks if manualMeasurementId is approved</remarks>
        public bool DeleteManualMeasurement(int measurementID, int locationId)
        {
            // When the location has more than one measurement and the deleted one is the
            // reference, the reference moves first: to the last row, or to the row before it if
            // the deleted one is last. With rows A, B, C, where C is the reference and C is
            // deleted, B becomes the reference. A single measurement is deleted without moving
            // anything.
            DataTable allmeasurements = this.GetManualMeasurement(locationId);
            int totalMeasurements = allmeasurements.Rows.Count;
            if (totalMeasurements > 1)
            {
                foreach (DataRow row in allmeasurements.Rows)
                {
                    if ((int)row["measurement_id"] == measurementID)
                    {
                        if ((bool)row["use_to_reference"])
                        {

                            // Lets SetDefaultManualMeasurement run even in the FormLogger version.
                            m_isDeletingMM = true;
                            if (allmeasurements.Rows[totalMeasurements - 1] != row)
                            {
                                this.SetDefaultManualMeasurement((int)allmeasurements.Rows[totalMeasurements - 1]["measurement_id"], locationId);
                            }
                            else
                            {
                                this.SetDefaultManualMeasurement((int)allmeasurements.Rows[totalMeasurements - 2]["measurement_id"], locationId);
                            }

                        }
                        // The matching row was found, so later rows need no check.
                        break;
                    }
                }
            }
            return this.db.DeleteManualMeasurement(measurementID);

        }
        public bool DeleteManualMeasurementOnLocation(int locationID)
        {
            DataTable dt = new DataTable();
            this.db.GetManualMeasurement(locationID, dt);
            bool result = true;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int id = int.Parse(dt.Rows[i]["measurement_id"].ToString());
                // && stops further deletes once one fails, so the remaining measurements stay
                // stored and false is returned.
                result = result && this.db.DeleteManualMeasurement(id);
            }
            return result;
        }
        #endregion DeleteManualMeasurement

        public bool ValidateManualMeasurement(string value, out string returnedValue)
        {
            bool validate = true;
            // The culture's currency group separator is stripped, so "1,234.5" becomes "1234.5" in
            // a culture that groups with commas.
            if (value.IndexOf(CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator) >= 0)
            {
                value = value.Replace(CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator, "");
            }

            returnedValue = value;

            double dvalue;

            // Parsed with the current culture. The range check excludes both bounds, so 1000000 is
            // rejected.
            if (!double.TryParse(value, out dvalue))
            {
                validate = false;
            }
            else if (!(dvalue < MAXVALUE && dvalue > MINVALUE))
            {
                validate = false;
            }

            if (!validate)
            {
                // On failure the last character is dropped, so "12a" becomes "12"; an empty result
                // becomes "0".
                returnedValue = value.Length > 0 ? value.Substring(0, value.Length - 1) : string.Empty;
            }

            if (returnedValue.Equals(string.Empty))
            {
                returnedValue = "0";
            }
            return validate;
        }
        #region read actual values

        /// <summary>
        /// Reads the actual values and validate for the logger
        /// </summary>
        public void ReadActualValues()
        {
            // Connects to the logger and learns its type before reading, since the parameter types
            // below depend on the type ID.
            loggerController.GetTypeIDLoggerUnchangableInfoAndInitialLoggerConnection();

            this.actualValueCollection = this.loggerController.DownloadActualData();

            for (int i = 0; i < this.actualValueCollection.Count; i++)
            {
                // The parameter type depends on the logger type and the value's position in the
                // collection.
                ParameterType parameterType = Logger.GetParameterType(this.loggerController.TypeID, i);

                this.actualValueCollection[i].ParameterValueUnit =
                    UnitConvertWrapper.ConvertValueUnitToApplicationUnit(
                    this.actualValueCollection[i].ParameterValueUnit,
                    parameterType);

                this.actualValueCollection[i].ParameterType = parameterType;
            }
        }


        /// <summary>
        /// Forgets the values read last, so ActualValues gives an empty table.
        /// </summary>
        public void ClearActualValues()
        {
            // Replaces the last values read with an empty collection.
            this.actualValueCollection = new ActualValueCollection(0);
        }

        #endregion read actual values
        public DataTable ActualValues
        {
            get
            {
                // Before ReadActualValues or ClearActualValues has run, the collection is null and
                // this throws NullReferenceException.
                return this.actualValueCollection.DTActualData;
            }
        }
    }
}
