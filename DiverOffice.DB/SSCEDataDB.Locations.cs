/*
 * Reads and writes rows of the Locations table in a SQL Server Compact data base, and clears the
 * links that other location rows and the defaultbarocompensationoption table hold to a location.
 * Every method reuses the shared command m_cmd and first clears its parameters and sets
 * CommandText, so nothing from an earlier call is carried over. Most methods then declare typed
 * parameters, call Prepare, and only afterwards assign values and execute, turning absent Nullable
 * arguments into DBNull.Value so those columns are stored as NULL. SqlCeException failures are
 * handed to ShowErrors. DeleteLocation first asks CheckLocationConstrainWithCasing whether any
 * Casing rows still point at the location.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace DiverOffice.DB
{
    /// <summary>
    /// Data base implementation by Microsoft SQL Server Compact Edition
    /// </summary>
    public partial class SSCEDataDB : IDataDB
    {
        /// <summary>
        /// Adds a location.
        /// </summary>
        public bool AddLocation(
            out int locationID,
            int project_id, string locationName, bool isBaro,
            Nullable<int> baroLocationID,
            Nullable<int> lengthUnitID,
            Nullable<decimal> topOfCasing,
            Nullable<decimal> cableLength, Nullable<decimal> upperControlLimit, Nullable<decimal> lowerControlLimit,
            int controlLimitReference, Nullable<decimal> stepDetectionThreshold, Nullable<int> thresholdUnitID,
            Nullable<decimal> diverManualmeasurementDifference, Nullable<decimal> barometricStepDectionThreshold, Nullable<int> barometricThresholdUnitID,
            Nullable<int> pressureUnitID,
            bool isReference, Nullable<int> referenceMonitoringPointId
            )
        {
            // Inserts one Locations row with 18 columns, each fed by a parameter of the same name.
            // The INSERT does not list calculated_cable_length, use_calculated_cable_length or any
            // field_ column, so on a new row those are left to the table's own definition.
            // UpdateLocationProperty writes the two cable columns later, and
            // UpdateLocationDiverFieldSettings writes the field_ columns.
            try
            {
                // m_cmd is shared by every method in this class, so parameters left by the
                // previous statement would otherwise stay in the collection next to the ones added
                // below.
                m_cmd.Parameters.Clear();
                // Each @name in the VALUES list must match a parameter added below. A column added
                // to the INSERT therefore needs both a parameter declaration and a value
                // assignment in this method.
                m_cmd.CommandText =
                @"INSERT Locations(project_id, location, is_baro, baro_location_id, length_unit_id, top_of_casing, cable_length,water_level_upper_control_limit,water_level_lower_control_limit,water_level_reference_control_limit, water_level_step_detection_threshold, threshold_unit_id,Diver_manualmeasurement_difference,barometric_step_detection_threshold,barometric_threshold_unit_id, pressure_unit_id, is_reference, reference_location_id ) " +
                @"VALUES(@project_id, @location, @is_baro, @baro_location_id, @length_unit_id, @top_of_casing, @cable_length,@water_level_upper_control_limit,@water_level_lower_control_limit,@water_level_reference_control_limit,@water_level_step_detection_threshold,@threshold_unit_id,@Diver_manualmeasurement_difference, @barometric_step_detection_threshold,@barometric_threshold_unit_id,@pressure_unit_id, @is_reference, @reference_location_id )";

                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", SqlDbType.Int));
                // The location name parameter is declared NVarChar with size 20. DoesLocationExist
                // declares the same type and size when it looks a name up.
                m_cmd.Parameters.Add(new SqlCeParameter("@location", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlCeParameter("@is_baro", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@baro_location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@length_unit_id", SqlDbType.Int));
                // Precision 10 with scale 4 allows at most six digits before the decimal point and
                // four after it, so values run up to 999999.9999. Every decimal parameter in this
                // method is set up the same way.
                m_cmd.Parameters.Add(new SqlCeParameter("@top_of_casing", SqlDbType.Decimal));
                m_cmd.Parameters["@top_of_casing"].Precision = 10;
                m_cmd.Parameters["@top_of_casing"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@cable_length", SqlDbType.Decimal));
                m_cmd.Parameters["@cable_length"].Precision = 10;
                m_cmd.Parameters["@cable_length"].Scale = 4;

                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_upper_control_limit", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_upper_control_limit"].Precision = 10;
                m_cmd.Parameters["@water_level_upper_control_limit"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_lower_control_limit", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_lower_control_limit"].Precision = 10;
                m_cmd.Parameters["@water_level_lower_control_limit"].Scale = 4;
                // The control limit reference is an Int, and its argument is not nullable, so this
                // column always receives a value and never NULL.
                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_reference_control_limit", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_step_detection_threshold", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_step_detection_threshold"].Precision = 10;
                m_cmd.Parameters["@water_level_step_detection_threshold"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@threshold_unit_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlCeParameter("@Diver_manualmeasurement_difference", SqlDbType.Decimal));
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Precision = 10;
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@barometric_step_detection_threshold", SqlDbType.Decimal));
                m_cmd.Parameters["@barometric_step_detection_threshold"].Precision = 10;
                m_cmd.Parameters["@barometric_step_detection_threshold"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@barometric_threshold_unit_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlCeParameter("@pressure_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@is_reference", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@reference_location_id", SqlDbType.Int));

                // Prepare runs once the names and types are declared but before any value is
                // assigned. The values set afterwards are the ones ExecuteNonQuery sends.
                m_cmd.Prepare();

                m_cmd.Parameters["@project_id"].Value = project_id;
                m_cmd.Parameters["@location"].Value = locationName;
                m_cmd.Parameters["@is_baro"].Value = isBaro;
                // Every optional argument follows the same pattern: its value when HasValue,
                // otherwise DBNull.Value. A null baroLocationID therefore stores NULL in
                // baro_location_id.
                if (baroLocationID.HasValue)
                {
                    m_cmd.Parameters["@baro_location_id"].Value = baroLocationID.Value;
                }
                else
                {
                    m_cmd.Parameters["@baro_location_id"].Value = System.DBNull.Value;
                }
                if (lengthUnitID.HasValue)
                {
                    m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID.Value;
                }
                else
                {
                    m_cmd.Parameters["@length_unit_id"].Value = System.DBNull.Value;
                }
                if (topOfCasing.HasValue)
                {
                    // topOfCasing is assigned as a Nullable rather than through .Value. Boxing a
                    // Nullable that has a value yields the plain decimal, so 12.5 is sent as the
                    // decimal 12.5 either way.
                    m_cmd.Parameters["@top_of_casing"].Value = topOfCasing;
                }
                else
                {
                    m_cmd.Parameters["@top_of_casing"].Value = System.DBNull.Value;
                }
                if (cableLength.HasValue)
                {
                    m_cmd.Parameters["@cable_length"].Value = cableLength;
                }
                else
                {
                    m_cmd.Parameters["@cable_length"].Value = System.DBNull.Value;
                }

                if (upperControlLimit.HasValue)
                {
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = upperControlLimit;
                }
                else
                {
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = System.DBNull.Value;
                }
                if (lowerControlLimit.HasValue)
                {
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = lowerControlLimit;
                }
                else
                {
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = System.DBNull.Value;
                }
                // No null branch is needed here, because controlLimitReference is a plain int.
                m_cmd.Parameters["@water_level_reference_control_limit"].Value = controlLimitReference;
                if (stepDetectionThreshold.HasValue)
                {
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = stepDetectionThreshold;
                }
                else
                {
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = System.DBNull.Value;
                }
                if (thresholdUnitID.HasValue)
                {
                    // As with the decimals, boxing the Nullable int stores the int itself, for
                    // example 3 and not a wrapper.
                    m_cmd.Parameters["@threshold_unit_id"].Value = thresholdUnitID;
                }
                else
                {
                    m_cmd.Parameters["@threshold_unit_id"].Value = System.DBNull.Value;
                }
                if (diverManualmeasurementDifference.HasValue)
                {
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = diverManualmeasurementDifference;
                }
                else
                {
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = System.DBNull.Value;
                }
                if (barometricStepDectionThreshold.HasValue)
                {
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = barometricStepDectionThreshold;
                }
                else
                {
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = System.DBNull.Value;
                }
                if (barometricThresholdUnitID.HasValue)
                {
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = barometricThresholdUnitID.Value;
                }
                else
                {
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = System.DBNull.Value;
                }

                if (pressureUnitID.HasValue)
                {
                    m_cmd.Parameters["@pressure_unit_id"].Value = pressureUnitID.Value;
                }
                else
                {
                    m_cmd.Parameters["@pressure_unit_id"].Value = System.DBNull.Value;
                }
                // isReference is stored as a Bit. referenceMonitoringPointId goes into the
                // reference_location_id column, and NULL is stored when it has no value.
                m_cmd.Parameters["@is_reference"].Value = isReference;
                if (referenceMonitoringPointId.HasValue)
                {
                    m_cmd.Parameters["@reference_location_id"].Value = referenceMonitoringPointId.Value;
                }
                else
                {
                    m_cmd.Parameters["@reference_location_id"].Value = System.DBNull.Value;
                }
                
                // The affected-row count returned by ExecuteNonQuery is not used.
                m_cmd.ExecuteNonQuery();
                // Parameters are cleared only when the insert ran without an exception. The next
                // method clears them again in any case.
                m_cmd.Parameters.Clear();
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            // ShowErrors always throws, so this runs only when the insert succeeded; the method
            // then returns true, and locationID holds whatever GetNewIdentity reports.
            locationID = GetNewIdentity();
            return true;
        }

        /// <summary>
        /// Updates a requested location
        /// </summary>
        public void UpdateLocationProperty(
            int locatonID,
            bool isBaro,
            Nullable<int> baroLocationID,
            Nullable<int> lengthUnitID, 
            Nullable<decimal> topOfCasing,
            Nullable<decimal> cableLength,
            Nullable<decimal> calculatedCableLength,
            bool useCalculatedCableLength,
            Nullable<decimal> upperControlLimit, 
            Nullable<decimal> lowerControlLimit, 
            int controlLimitReference, 
            Nullable<decimal> stepDetectionThreshold, 
            Nullable<int> thresholdUnitID, 
            Nullable<decimal> diverManualmeasurementDifference,
            Nullable<decimal> barometricStepDectionThreshold,
            Nullable<int> barometricThresholdUnitID,
            Nullable<int> pressureUnitID,
            bool isReference, 
            Nullable<int> referenceMonitoringPointId
            )
        {
            // Overwrites every setting column of one location, including the two calculated cable
            // length columns that AddLocation leaves out. project_id and the location name are not
            // changed here. The method returns nothing, and an id that matches no row simply
            // changes no row.
            try
            {
                m_cmd.Parameters.Clear();
                // The id is appended as decimal text, so locatonID 42 gives "WHERE
                // location_id=42". The other values travel as parameters.
                m_cmd.CommandText =
                @"UPDATE Locations SET is_baro=@is_baro, baro_location_id=@baro_location_id, length_unit_id=@length_unit_id, top_of_casing=@top_of_casing, cable_length=@cable_length, calculated_cable_length=@calculated_cable_length, use_calculated_cable_length=@use_calculated_cable_length, water_level_upper_control_limit=@water_level_upper_control_limit,water_level_lower_control_limit=@water_level_lower_control_limit,water_level_reference_control_limit=@water_level_reference_control_limit,water_level_step_detection_threshold=@water_level_step_detection_threshold, threshold_unit_id=@threshold_unit_id, Diver_manualmeasurement_difference=@Diver_manualmeasurement_difference,barometric_step_detection_threshold=@barometric_step_detection_threshold, barometric_threshold_unit_id=@barometric_threshold_unit_id, pressure_unit_id=@pressure_unit_id,  is_reference=@is_reference, reference_location_id=@reference_location_id  WHERE location_id=" + locatonID;

                m_cmd.Parameters.Add(new SqlCeParameter("@is_baro", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@baro_location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@length_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@top_of_casing", SqlDbType.Decimal));
                m_cmd.Parameters["@top_of_casing"].Precision = 10;
                m_cmd.Parameters["@top_of_casing"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@cable_length", SqlDbType.Decimal));
                m_cmd.Parameters["@cable_length"].Precision = 10;
                m_cmd.Parameters["@cable_length"].Scale = 4;
                // The calculated cable length has the same decimal(10,4) shape as the entered
                // cable length.
                m_cmd.Parameters.Add(new SqlCeParameter("@calculated_cable_length", SqlDbType.Decimal));
                m_cmd.Parameters["@calculated_cable_length"].Precision = 10;
                m_cmd.Parameters["@calculated_cable_length"].Scale = 4;
                // use_calculated_cable_length is a Bit, so it holds true or false.
                m_cmd.Parameters.Add(new SqlCeParameter("@use_calculated_cable_length", SqlDbType.Bit));

                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_upper_control_limit", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_upper_control_limit"].Precision = 10;
                m_cmd.Parameters["@water_level_upper_control_limit"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_lower_control_limit", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_lower_control_limit"].Precision = 10;
                m_cmd.Parameters["@water_level_lower_control_limit"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_reference_control_limit", SqlDbType.Int));

                // Parameters are added in a different order from their place in the SET list. They
                // are matched to the statement by name, not by position.
                m_cmd.Parameters.Add(new SqlCeParameter("@Diver_manualmeasurement_difference", SqlDbType.Decimal));
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Precision = 10;
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Scale = 4;

                m_cmd.Parameters.Add(new SqlCeParameter("@threshold_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@water_level_step_detection_threshold", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_step_detection_threshold"].Precision = 10;
                m_cmd.Parameters["@water_level_step_detection_threshold"].Scale = 4;

                m_cmd.Parameters.Add(new SqlCeParameter("@barometric_step_detection_threshold", SqlDbType.Decimal));
                m_cmd.Parameters["@barometric_step_detection_threshold"].Precision = 10;
                m_cmd.Parameters["@barometric_step_detection_threshold"].Scale = 4;

                m_cmd.Parameters.Add(new SqlCeParameter("@barometric_threshold_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@pressure_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@is_reference", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@reference_location_id", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@is_baro"].Value = isBaro;
                if (baroLocationID.HasValue)
                {
                    m_cmd.Parameters["@baro_location_id"].Value = baroLocationID.Value;
                }
                else
                {
                    m_cmd.Parameters["@baro_location_id"].Value = System.DBNull.Value;
                }
                if (lengthUnitID.HasValue)
                {
                    // Assigning the Nullable lengthUnitID boxes to its int value, so this is the
                    // same as using .Value.
                    m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                }
                else
                {
                    m_cmd.Parameters["@length_unit_id"].Value = System.DBNull.Value;
                }
                if (topOfCasing.HasValue)
                {
                    m_cmd.Parameters["@top_of_casing"].Value = topOfCasing;
                }
                else
                {
                    m_cmd.Parameters["@top_of_casing"].Value = System.DBNull.Value;
                }
                
                if (cableLength.HasValue)
                {
                    m_cmd.Parameters["@cable_length"].Value = cableLength;
                }
                else
                {
                    m_cmd.Parameters["@cable_length"].Value = System.DBNull.Value;
                }
                // This flag is written first on purpose, because the null branch below may
                // overwrite it. Swapping the two steps would let a stale true survive when there
                // is no calculated length.
                m_cmd.Parameters["@use_calculated_cable_length"].Value = useCalculatedCableLength;

                // Example: useCalculatedCableLength is true and calculatedCableLength is null, so
                // calculated_cable_length becomes NULL and use_calculated_cable_length becomes
                // false. With calculatedCableLength 3.2 and the flag true, both are stored as
                // given.
                if (calculatedCableLength.HasValue)
                {
                    m_cmd.Parameters["@calculated_cable_length"].Value = calculatedCableLength;
                }
                else
                {
                    m_cmd.Parameters["@calculated_cable_length"].Value = System.DBNull.Value;
                    // This makes sure use_calculated_cable_length is never stored as true next to
                    // a NULL calculated length.
                    m_cmd.Parameters["@use_calculated_cable_length"].Value = false;
                }

                if (upperControlLimit.HasValue)
                {
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = upperControlLimit;
                }
                else
                {
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = System.DBNull.Value;
                }
                if (lowerControlLimit.HasValue)
                {
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = lowerControlLimit;
                }
                else
                {
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = System.DBNull.Value;
                }
                // The control limit reference is always written from the plain int argument.
                m_cmd.Parameters["@water_level_reference_control_limit"].Value = controlLimitReference;

                if (stepDetectionThreshold.HasValue)
                {
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = stepDetectionThreshold;
                }
                else
                {
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = System.DBNull.Value;
                }
                // The step detection threshold and its unit are stored as separate columns, and
                // either one may be NULL on its own.
                if (thresholdUnitID.HasValue)
                {
                    m_cmd.Parameters["@threshold_unit_id"].Value = thresholdUnitID;
                }
                else
                {
                    m_cmd.Parameters["@threshold_unit_id"].Value = System.DBNull.Value;
                }
                if (diverManualmeasurementDifference.HasValue)
                {
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = diverManualmeasurementDifference;
                }
                else
                {
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = System.DBNull.Value;
                }
                if (barometricStepDectionThreshold.HasValue)
                {
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = barometricStepDectionThreshold;
                }
                else
                {
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = System.DBNull.Value;
                }
                if (barometricThresholdUnitID.HasValue)
                {
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = barometricThresholdUnitID.Value;
                }
                else
                {
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = System.DBNull.Value;
                }
                if (pressureUnitID.HasValue)
                {
                    // pressureUnitID is assigned boxed. A value of 2 is sent as the int 2.
                    m_cmd.Parameters["@pressure_unit_id"].Value = pressureUnitID;
                }
                else
                {
                    m_cmd.Parameters["@pressure_unit_id"].Value = System.DBNull.Value;
                }
                m_cmd.Parameters["@is_reference"].Value = isReference;
                if (referenceMonitoringPointId.HasValue)
                {
                    m_cmd.Parameters["@reference_location_id"].Value = referenceMonitoringPointId.Value;
                }
                else
                {
                    m_cmd.Parameters["@reference_location_id"].Value = System.DBNull.Value;
                }

                // The number of updated rows is ignored. Zero matching rows and one matching row
                // look the same to the caller.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Marks one location as baro and clears that same location's own baro_location_id in a
        /// single UPDATE. Other rows whose baro_location_id points at this location are left alone;
        /// UpdateLocationBaroLocationIDToNull clears those.
        /// </summary>
        public bool UpdateLocationToBaro(int locationID)
        {
            // retVal stays false unless ExecuteNonQuery returns. If ShowErrors returns after a
            // failure, the caller sees false.
            bool retVal = false;

            try
            {
                m_cmd.Parameters.Clear();
                // locationID is appended as integer text. The two values go through parameters
                // even though both are fixed: true for is_baro and DBNull.Value for
                // baro_location_id.
                m_cmd.CommandText = @"UPDATE Locations SET is_baro=@is_baro, baro_location_id=@baro_location_id  WHERE location_id=" + locationID;

                m_cmd.Parameters.Add(new SqlCeParameter("@is_baro", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@baro_location_id", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@is_baro"].Value = true;
                m_cmd.Parameters["@baro_location_id"].Value = System.DBNull.Value;
                m_cmd.ExecuteNonQuery();
                retVal = true;
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return retVal;
        }

        /// <summary>
        /// Removes references to locationID as a baro location. The row for locationID itself is
        /// not changed. Example: with 7, every location whose baro_location_id is 7 gets NULL, and
        /// then every defaultbarocompensationoption row whose barolocation_id is 7 gets NULL.
        /// </summary>
        public bool UpdateLocationBaroLocationIDToNull(int locationID)
        {
            bool retVal = false;

            try
            {
                m_cmd.Parameters.Clear();
                // The first UPDATE clears links held by other location rows. The second statement
                // runs only if this one returned normally.
                m_cmd.CommandText = @"Update locations set baro_location_id=NULL where baro_location_id=" + locationID;
                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
                // This table names the column barolocation_id, without the underscore used in the
                // Locations table.
                m_cmd.CommandText = @"Update defaultbarocompensationoption set barolocation_id=NULL where barolocation_id="+locationID;

                m_cmd.ExecuteNonQuery();
                // true is returned only once both UPDATE statements have run.
                retVal = true;
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return retVal;
        }

        /// <summary>
        /// Looks up a location by exact name within a project. It returns true and sets locationID
        /// to that row's location_id when at least one row matches; otherwise locationID stays -1.
        /// </summary>
        public bool DoesLocationExist(int projectID, string locationName, out int locationID)
        {
            // The out parameter is set before the try, so it has a value on every path, including
            // a failure that ShowErrors returns from.
            locationID = -1;
            // There is no ORDER BY. If several rows in the project share the name, which
            // location_id comes first is up to the engine.
            const string getsql = @"SELECT location_id FROM Locations WHERE project_id=@project_id AND location=@location";

            SqlCeDataReader myDataReader = null;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = getsql;
                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@location", SqlDbType.NVarChar, 20));
                m_cmd.Prepare();
                m_cmd.Parameters["@project_id"].Value = projectID;
                m_cmd.Parameters["@location"].Value = locationName;

                myDataReader = m_cmd.ExecuteReader();

                // The loop body returns on the first row it reads, so at most one id is read.
                while (myDataReader.Read())
                {
                    locationID = myDataReader.GetInt32(0);
                    return true;
                }

            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            finally
            {
                // finally also runs on the early return inside the loop, so the reader is closed
                // whether a row was found or not.
                if (myDataReader != null)
                    myDataReader.Close();
            }

            return false;
        }

        /// <summary>
        /// Fills the caller's DataTable with every location of the project, sorted by the location
        /// name. The columns listed are the ones AddLocation and UpdateLocationProperty write.
        /// </summary>
        public void GetLocationList(int projectID, DataTable locationList)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // projectID is appended as integer text, for example 5 gives "WHERE project_id = 5
                // ORDER BY location".
                m_cmd.CommandText =
                    "SELECT location_id, location, baro_location_id,  length_unit_id, is_baro, top_of_casing, cable_length, calculated_cable_length, use_calculated_cable_length,water_level_upper_control_limit,water_level_lower_control_limit,water_level_reference_control_limit, water_level_step_detection_threshold , threshold_unit_id, Diver_manualmeasurement_difference,  barometric_step_detection_threshold, barometric_threshold_unit_id,pressure_unit_id,  is_reference,reference_location_id  " +
                    "FROM Locations WHERE project_id = " + projectID + " ORDER BY location";

                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                // Clear removes the rows but keeps the columns, so repeated calls replace the list
                // instead of adding to it.
                locationList.Clear();
                // Fill adds any missing columns to an empty table, so a fresh DataTable can be
                // passed in.
                dataAdapter.Fill(locationList);
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Returns false when Casing rows still refer to the location. DeleteLocation uses it as a
        /// guard before deleting. For example, 3 casings for the location gives a count of 3 and
        /// the result false.
        /// </summary>
        private bool CheckLocationConstrainWithCasing(int locationId)
        {
            bool retVal = true;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = @"SELECT count(*) From Casing where Location_id = "+locationId;
                // ExecuteScalar returns the count(*) result, so i is the number of Casing rows;
                // any exception here is swallowed and leaves the result true, so the delete goes
                // ahead.
                int i = Convert.ToInt32(m_cmd.ExecuteScalar());
                if (i > 0) retVal = false;
            }
            catch (Exception )
            {
            }

            return retVal;
        }

        /// <summary>
        /// Deletes one location row once the Casing check passes. Returns true after the DELETE
        /// runs.
        /// </summary>
        public bool DeleteLocation(int locationID)
        {
            bool retVal = false;
            try
            {
                if (!CheckLocationConstrainWithCasing(locationID))
                {
                    // ConstraintException from System.Data is not a SqlCeException, so the catch
                    // below does not handle it. It reaches the caller, and no DELETE is attempted.
                    throw new ConstraintException();
                }
                
                m_cmd.Parameters.Clear();
                // Only the Locations row is removed. Links held by other rows are cleared by
                // UpdateLocationBaroLocationIDToNull and
                // UpdateReferenceLocationWithCurrentSelectedLocationId.
                m_cmd.CommandText = @"Delete from locations where location_id="+locationID;
                m_cmd.ExecuteNonQuery();
                retVal = true;
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return retVal;
        }

        /// <summary>
        /// Loads only the location name and the is_baro flag for one id. retVal becomes true once
        /// Fill returns, even when no row matches and the table ends up empty.
        /// </summary>
        public bool GetLocation(int locationID, DataTable locationInDataTable)
        {
            bool retVal = false;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = @"SELECT location, is_baro FROM Locations WHERE location_id=" + locationID;

                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                // Clearing first leaves at most the single matching row in the table after Fill.
                locationInDataTable.Clear();
                dataAdapter.Fill(locationInDataTable);
                retVal = true;
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return retVal;
        }

        /// <summary>
        /// Points one location at a baro location. Both ids are ints, so this method cannot store
        /// NULL. Example: (5, 2) runs "Update locations set baro_location_id=2 where
        /// location_id=5".
        /// </summary>
        public bool SetBaroLocationIdForLocation(int locationId, int barolocation_id)
        {
            bool retVal = false;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = @"Update locations set baro_location_id="+barolocation_id.ToString()+" where location_id="+locationId;
                m_cmd.ExecuteNonQuery();
                retVal = true;
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return retVal;
        }

        /// <summary>
        /// Sets reference_location_id to NULL on every location that currently references
        /// currentLocationId. The row for currentLocationId is itself changed only if it references
        /// its own id.
        /// </summary>
        public bool UpdateReferenceLocationWithCurrentSelectedLocationId(int currentLocationId)
        {
            bool retVal = false;
            try
            {
                m_cmd.Parameters.Clear();
                // The matching id is appended as text, while the new value goes through a
                // parameter so that DBNull.Value can be sent.
                m_cmd.CommandText = @"update locations set reference_location_id=@reference_location_id where reference_location_id=" + currentLocationId;
                m_cmd.Parameters.Add(new SqlCeParameter("@reference_location_id", SqlDbType.Int));
                m_cmd.Prepare();
                // DBNull.Value is assigned after Prepare, like the other prepared statements in
                // this class.
                m_cmd.Parameters["@reference_location_id"].Value = System.DBNull.Value;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                retVal = true;
            }

            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return retVal;
        }

        /// <summary>
        /// Fills the table with location_id and the DiverField settings of every location of the
        /// project.
        /// </summary>
        public bool GetLocationsDiverFieldSettings(int projectID, DataTable diverFieldSettings)
        {
            // Uses the SqlCeParameter(name, value) constructor, which takes the parameter type
            // from the int value. No Prepare call is made.
            try
            {
                m_cmd.Parameters.Clear();
                // Only location_id and the field_ columns are read. These are the same columns
                // UpdateLocationDiverFieldSettings writes.
                m_cmd.CommandText = "SELECT location_id, field_sequence_number, field_action_diver, field_instructions, field_sample_method, field_sample_rate, " +
                    "field_length_unit_id, field_max_manual_measurement_diver_difference, field_max_project_time_diver_time_difference FROM Locations WHERE project_id=@project_id";
                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", projectID));
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                diverFieldSettings.Clear();
                // As with the other fill methods, the caller's table is cleared first so only this
                // project's rows remain.
                dataAdapter.Fill(diverFieldSettings);
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlCeException e)
            {
                // If ShowErrors returns, execution falls through to return false.
                ShowErrors(e);
            }
            return false;
        }

        /// <summary>
        /// Writes the DiverField settings of the location; null values are stored as NULL.
        /// </summary>
        public bool UpdateLocationDiverFieldSettings(int locationID, int? sequenceNumber, string actionDiver, string instructions, string sampleMethod,
            string sampleRate, int? lengthUnitID, decimal? maxManualMeasurementDiverDifference, double? maxProjectTimeDiverTimeDifference)
        {
            // Writes the eight field_ columns of one location in a single UPDATE. Every nullable
            // or string argument that is null is stored as NULL.
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Locations SET field_sequence_number=@field_sequence_number, field_action_diver=@field_action_diver, " +
                    "field_instructions=@field_instructions, field_sample_method=@field_sample_method, field_sample_rate=@field_sample_rate, " +
                    "field_length_unit_id=@field_length_unit_id, field_max_manual_measurement_diver_difference=@field_max_manual_measurement_diver_difference, " +
                    "field_max_project_time_diver_time_difference=@field_max_project_time_diver_time_difference WHERE location_id=@location_id";
                // Casting to object boxes the Nullable. A null sequenceNumber boxes to null, so ??
                // picks DBNull.Value, while 5 boxes to the int 5 and is sent as is.
                m_cmd.Parameters.Add(new SqlCeParameter("@field_sequence_number", (object)sequenceNumber ?? DBNull.Value));
                // Strings are already references, so a null actionDiver goes straight to
                // DBNull.Value.
                m_cmd.Parameters.Add(new SqlCeParameter("@field_action_diver", (object)actionDiver ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlCeParameter("@field_instructions", (object)instructions ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlCeParameter("@field_sample_method", (object)sampleMethod ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlCeParameter("@field_sample_rate", (object)sampleRate ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlCeParameter("@field_length_unit_id", (object)lengthUnitID ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlCeParameter("@field_max_manual_measurement_diver_difference", (object)maxManualMeasurementDiverDifference ?? DBNull.Value));
                // The time difference is a double? rather than a decimal, so the type inferred for
                // this parameter follows the double value.
                m_cmd.Parameters.Add(new SqlCeParameter("@field_max_project_time_diver_time_difference", (object)maxProjectTimeDiverTimeDifference ?? DBNull.Value));
                // The location id is added last. Parameters are matched by name, so the WHERE
                // still gets the right value.
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", locationID));
                // As elsewhere, an id that matches no row updates nothing and still returns true.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return false;
        }
    }
}
