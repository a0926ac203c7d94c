using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using DiverOffice.DB;

namespace DiverOffice.DB
{
    // Summary:
    //     Data access database class.
    public partial class DataDB : IDataDB , IDisposable
    {
        // Summary:
        //     Update location prroperty in location table.
        //
        // Parameters:
        //   locatonID:
        //     the location to update.
        //
        //   isBaro:
        //     specifies whether the location property.
        //
        //   baroLocationID:
        //     the associated baro location id.
        //
        //   lengthUnitID:
        //     the length of unit id.
        //
        //   topOfCasing:
        //     the top of casing.
        //
        //   cableLength:
        //     the length of cable.
        //
        //   calculatedCableLength:
        //     the calculated cable length.
        //
        //   useCalculatedCableLength:
        //     specifies whether use the calculated cable length.
        //
        //   upperControlLimit:
        //     the up limit of controlling the length.
        //
        //   lowerControlLimit:
        //     the low limit of controlling the length.
        //
        //   controlLimitReference:
        //     the control limit reference.
        //
        //   stepDetectionThreshold:
        //     the threshold of step detection.
        //
        //   thresholdUnitID:
        //     the id of unit of threshold.
        //
        //   diverManualmeasurementDifference:
        //     the manual measurement difference.
        //
        //   barometricStepDectionThreshold:
        //     the threshold of barometric step detetion.
        //
        //   barometricThresholdUnitID:
        //     the unit id of barometric threshold.
        //
        //   pressureUnitID:
        //     the unit id of pressure.
        //
        //   isReference:
        //     if it is based on referecence location.
        //
        //   referenceMonitoringPointId:
        //     the reference monitoring id.
        public void UpdateLocationProperty(int locatonID, bool isBaro, int? baroLocationID, int? lengthUnitID, decimal? topOfCasing, decimal? cableLength, decimal? calculatedCableLength, bool useCalculatedCableLength, decimal? upperControlLimit, decimal? lowerControlLimit, int controlLimitReference, decimal? stepDetectionThreshold, int? thresholdUnitID, decimal? diverManualmeasurementDifference, decimal? barometricStepDectionThreshold, int? barometricThresholdUnitID, int? pressureUnitID, bool isReference, int? referenceMonitoringPointId)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Locations SET is_baro=@is_baro, baro_location_id=@baro_location_id, length_unit_id=@length_unit_id, top_of_casing=@top_of_casing, cable_length=@cable_length, calculated_cable_length=@calculated_cable_length, use_calculated_cable_length=@use_calculated_cable_length, water_level_upper_control_limit=@water_level_upper_control_limit,water_level_lower_control_limit=@water_level_lower_control_limit,water_level_reference_control_limit=@water_level_reference_control_limit,water_level_step_detection_threshold=@water_level_step_detection_threshold,threshold_unit_id=@threshold_unit_id,  Diver_manualmeasurement_difference=@Diver_manualmeasurement_difference, barometric_step_detection_threshold=@barometric_step_detection_threshold, barometric_threshold_unit_id=@barometric_threshold_unit_id,  pressure_unit_id=@pressure_unit_id,  is_reference=@is_reference, reference_location_id=@reference_location_id  WHERE location_id=" + locatonID;
                m_cmd.Parameters.Add(new SqlParameter("@is_baro", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@baro_location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@length_unit_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@top_of_casing", System.Data.SqlDbType.Decimal));
                // Precision 10 and scale 4 give six integer digits and four decimal digits, for
                // example 123456.7890.
                m_cmd.Parameters["@top_of_casing"].Precision=10;
                m_cmd.Parameters["@top_of_casing"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cable_length", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@cable_length"].Precision=10;
                m_cmd.Parameters["@cable_length"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@calculated_cable_length", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@calculated_cable_length"].Precision=10;
                m_cmd.Parameters["@calculated_cable_length"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@use_calculated_cable_length", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@water_level_upper_control_limit", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_upper_control_limit"].Precision=10;
                m_cmd.Parameters["@water_level_upper_control_limit"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@water_level_lower_control_limit", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_lower_control_limit"].Precision=10;
                m_cmd.Parameters["@water_level_lower_control_limit"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@water_level_reference_control_limit", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@water_level_step_detection_threshold", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_step_detection_threshold"].Precision=10;
                m_cmd.Parameters["@water_level_step_detection_threshold"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@threshold_unit_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Diver_manualmeasurement_difference", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Precision=10;
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@barometric_step_detection_threshold", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@barometric_step_detection_threshold"].Precision=10;
                m_cmd.Parameters["@barometric_step_detection_threshold"].Scale=4;
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@barometric_threshold_unit_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pressure_unit_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@is_reference", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@reference_location_id", System.Data.SqlDbType.Int));
                // Prepare needs precision and scale on every Decimal parameter, so they are set
                // above before this call. Precision 10 with scale 4 allows values up to
                // 999999.9999. A fifth decimal place is rounded, and more than six integer digits
                // overflow.
                m_cmd.Prepare();

                // Set up parameter values.
                m_cmd.Parameters["@is_baro"].Value = isBaro;
                // A parameter whose Value is C# null is treated by SqlClient as not supplied, and
                // the command fails. DBNull.Value is what writes a database NULL. Every nullable
                // argument below follows this pattern.
                if (baroLocationID != null)
                    m_cmd.Parameters["@baro_location_id"].Value = (int)baroLocationID;
                else
                    m_cmd.Parameters["@baro_location_id"].Value = System.DBNull.Value;
                if (lengthUnitID != null)
                    m_cmd.Parameters["@length_unit_id"].Value = (int)lengthUnitID;
                else
                    m_cmd.Parameters["@length_unit_id"].Value = System.DBNull.Value;
                if (topOfCasing != null)
                    m_cmd.Parameters["@top_of_casing"].Value = (decimal)topOfCasing;
                else
                    m_cmd.Parameters["@top_of_casing"].Value = System.DBNull.Value;
                if (cableLength != null)
                    m_cmd.Parameters["@cable_length"].Value = (decimal)cableLength;
                else
                    m_cmd.Parameters["@cable_length"].Value = System.DBNull.Value;
                // This must be set before the calculated-length branch below, because the else
                // branch overrides it. A null calculated length therefore always stores false
                // here, whatever the caller passed.
                m_cmd.Parameters["@use_calculated_cable_length"].Value = useCalculatedCableLength;
                if (calculatedCableLength != null)
                    m_cmd.Parameters["@calculated_cable_length"].Value = (decimal)calculatedCableLength;
                else
                {
                    // With no calculated length there is nothing for the flag to point at. Storing
                    // the flag as true would leave a row that claims to use a missing value.
                    m_cmd.Parameters["@calculated_cable_length"].Value = System.DBNull.Value;
                    //If value is not a number set "Use calculated cable" to false
                    m_cmd.Parameters["@use_calculated_cable_length"].Value = false;
                }
                if (upperControlLimit != null)
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = (decimal)upperControlLimit;
                else
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = System.DBNull.Value;
                if (lowerControlLimit != null)
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = (decimal)lowerControlLimit;
                else
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = System.DBNull.Value;
                // controlLimitReference is not nullable, so this column is always written with a
                // value and never set to NULL.
                m_cmd.Parameters["@water_level_reference_control_limit"].Value = controlLimitReference;
                if (stepDetectionThreshold != null)
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = (decimal)stepDetectionThreshold;
                else
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = System.DBNull.Value;
                if (thresholdUnitID != null)
                    m_cmd.Parameters["@threshold_unit_id"].Value = (int)thresholdUnitID;
                else
                    m_cmd.Parameters["@threshold_unit_id"].Value = System.DBNull.Value;
                if (diverManualmeasurementDifference != null)
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = (decimal)diverManualmeasurementDifference;
                else
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = System.DBNull.Value;
                if (barometricStepDectionThreshold != null)
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = (decimal)barometricStepDectionThreshold;
                else
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = System.DBNull.Value;
                if (barometricThresholdUnitID != null)
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = (int)barometricThresholdUnitID;
                else
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = System.DBNull.Value;
                if (pressureUnitID != null)
                    m_cmd.Parameters["@pressure_unit_id"].Value = (int)pressureUnitID;
                else
                    m_cmd.Parameters["@pressure_unit_id"].Value = System.DBNull.Value;
                // isReference and referenceMonitoringPointId are stored independently. A true flag
                // with a null id, or the reverse, is written exactly as passed.
                m_cmd.Parameters["@is_reference"].Value = isReference;
                if (referenceMonitoringPointId != null)
                    m_cmd.Parameters["@reference_location_id"].Value = (int)referenceMonitoringPointId;
                else
                    m_cmd.Parameters["@reference_location_id"].Value = System.DBNull.Value;

                //Execute SQL command.
                m_cmd.ExecuteNonQuery();
                // Parameters are cleared only after a successful run. On an exception they stay
                // behind, but every method here clears them before building its own command.
                m_cmd.Parameters.Clear();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // SQL errors are reported through ShowErrors and not rethrown, so the caller gets
                // no signal that the update failed.
                ShowErrors(ex);
            }
        }

        // Summary:
        //     Change a location to a baro location and clear its baro location link.
        //
        // Parameters:
        //   locationID:
        //     the location to be changed to a baro location.
        //
        // Returns:
        //     True if no errors happened,otherwise return false.
        public bool UpdateLocationToBaro(int locationID)
        {
            // This stays false unless ExecuteNonQuery returns without a SqlException. Zero
            // matching rows still counts as success.
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Locations SET is_baro=@is_baro, baro_location_id=@baro_location_id  WHERE location_id=" + locationID;
                m_cmd.Parameters.Add(new SqlParameter("@is_baro", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@baro_location_id", System.Data.SqlDbType.Int));
                m_cmd.Prepare();

                // Set up parameter values.
                m_cmd.Parameters["@is_baro"].Value = true;
                // A baro location does not take compensation from another baro location, so its
                // own link is cleared in the same statement that sets the flag.
                m_cmd.Parameters["@baro_location_id"].Value = System.DBNull.Value;

                //Execute SQL command.
                m_cmd.ExecuteNonQuery();
                bResult = true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        // Summary:
        //     Set the baro location id to null if a location is deleted.
        //
        // Parameters:
        //   locationID:
        //     the deleted location id.
        //
        // Returns:
        //     True if no errors happened,otherwise return false.
        public bool UpdateLocationBaroLocationIDToNull(int locationID)
        {
            bool bResult = false;
            try
            {
                //Update locations.baro_location_id.
                m_cmd.Parameters.Clear();
                // This clears every location that used the deleted location for baro compensation,
                // not the deleted row itself.
                m_cmd.CommandText = "Update locations set baro_location_id=NULL where baro_location_id=" + locationID;
                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
                // The two updates are not wrapped in a transaction. If this second statement
                // fails, the change to locations is kept and the method returns false.
                m_cmd.CommandText = "Update defaultbarocompensationoption set barolocation_id=NULL where barolocation_id=" + locationID;
                m_cmd.ExecuteNonQuery();
                bResult = true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        // Summary:
        //     Check if a location name exists for a project.
        //
        // Parameters:
        //   projectID:
        //     the project id to check.
        //
        //   locationName:
        //     the location name to check.
        //
        //   locationID:
        //     if the location id exists , return the location id for the output parameter.
        //
        // Returns:
        //     True if the location exists , otherwise return false.
        public bool DoesLocationExist(int projectID, string locationName, out int locationID)
        {
            // The value stays -1 when no row matches or when the query fails, so -1 alone does not
            // tell these two cases apart.
            locationID = -1;

            SqlDataReader reader = null;
            try
            {
                // Get location list with selected project id.
                string strCmd = "SELECT location_id FROM Locations WHERE project_id=@project_id AND location=@location";
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = strCmd;
                m_cmd.Parameters.Add(new SqlParameter("@project_id", System.Data.SqlDbType.Int));
                // With an explicit size of 20, SqlClient cuts a longer name to 20 characters
                // before comparing it. Two names that share their first 20 characters therefore
                // match the same row.
                m_cmd.Parameters.Add(new SqlParameter("@location", System.Data.SqlDbType.NVarChar, 20));
                m_cmd.Prepare();
                m_cmd.Parameters["@project_id"].Value = projectID;
                m_cmd.Parameters["@location"].Value = locationName;

                // Execute SQL command and load results into the data list.
                reader = m_cmd.ExecuteReader();
                // This returns on the first row. If duplicate names exist in a project, the id
                // that comes first is used. The finally block still closes the reader on this
                // return.
                while (reader.Read())
                {
                    locationID = reader.GetInt32(0);
                    return true;
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            finally
            {
                // Close data reader.
                if (reader != null)
                    reader.Close();
            }
            // This is reached when no row matched or a SqlException was handled.
            return false;
        }

        // Summary:
        //     Get a location list.
        //
        // Parameters:
        //   projectID:
        //     the project id to get location list.
        //
        //   locationList:
        //     the location list query result .
        public void GetLocationList(int projectID, DataTable locationList)
        {
            try
            {
                // Rows come back sorted by location name, so callers can rely on alphabetical
                // order.
                string strCmd = "SELECT location_id, location, baro_location_id,  length_unit_id, is_baro, top_of_casing, cable_length, calculated_cable_length, use_calculated_cable_length,water_level_upper_control_limit,water_level_lower_control_limit,water_level_reference_control_limit, water_level_step_detection_threshold, threshold_unit_id,  Diver_manualmeasurement_difference, barometric_step_detection_threshold, barometric_threshold_unit_id,pressure_unit_id,  is_reference,reference_location_id  FROM Locations WHERE project_id = " + projectID + " ORDER BY location";
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = strCmd;
                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                // Clearing first makes the table hold only this project's rows. If Fill then
                // fails, the table is left empty, not stale.
                locationList.Clear();
                da.Fill(locationList);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        // Summary:
        //     Check if there's existed casing with locationid.
        //     A location that still has a casing cannot be deleted.
        //
        // Parameters:
        //   locationId:
        //     location id to delete.
        //
        // Returns:
        //     True if the constrain is OK, otherwise return false.
        private bool CheckLocationConstrainWithCasing(int locationId)
        {
            // No try block is used here, so a SqlException from this check goes to the caller's
            // catch.
            bool bResult = true;
            m_cmd.Parameters.Clear();
            // When the Casing table does not exist, the IF produces no result set and
            // ExecuteScalar returns null. The check below then counts that as zero casings and
            // allows the delete.
            m_cmd.CommandText = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[Casing]') AND type in (N'U')) SELECT count(*) From Casing where Location_id = " + locationId;
            object countResult = m_cmd.ExecuteScalar();
            // Null and DBNull both map to 0, so a missing Casing table never blocks deletion.
            int nCount = (countResult == null || countResult == DBNull.Value) ? 0 : Convert.ToInt32(countResult);
            if (nCount > 0)
            {
                bResult = false;
            }
            return bResult;
        }

        // Summary:
        //     Delete a location if no casing refers to it.
        //
        // Parameters:
        //   locationID:
        //     the location id to delete.
        //
        // Returns:
        //     True if no errors happened, otherwise return false.
        public bool DeleteLocation(int locationID)
        {
            bool bResult = false;
            try
            {
                // ConstraintException is not a SqlException, so the catch below does not handle
                // it. It reaches the caller, and this method then neither returns true nor returns
                // false.
                if (!CheckLocationConstrainWithCasing(locationID))
                {
                    //Exception thrown with the upper layer.
                    throw new ConstraintException();
                }
                m_cmd.Parameters.Clear();
                // Only the location row itself is removed here. Baro and reference links that
                // point at it are cleared by separate methods, not by this delete.
                m_cmd.CommandText = "Delete from locations where location_id=" + locationID;
                // A nonexistent id deletes nothing and still returns true.
                m_cmd.ExecuteNonQuery();
                bResult = true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        // Summary:
        //     Get the location info with location id.
        //
        // Parameters:
        //   locationID:
        //     the location id to get info.
        //
        //   locationInDataTable:
        //     the location query result.
        //
        // Returns:
        //     True if no errors happened.
        public bool GetLocation(int locationID, DataTable locationInDataTable)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT location, is_baro FROM Locations WHERE location_id=" + locationID;
                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                // Cleared before Fill so the table holds at most the one requested location. On an
                // unknown id it ends up empty, and the method still returns true.
                locationInDataTable.Clear();
                da.Fill(locationInDataTable);
                bResult = true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        // Summary:
        //     Set the baro link for a specific loggers.
        //
        // Parameters:
        //   locationId:
        //     this is the location id of a specific logger , can be barologger or normal logger.
        //
        //   barolocation_id:
        //     this is the id of the baro location id compensating with the above logger.
        //
        // Returns:
        //     True if no exceptions happened, otherwise return false..
        public bool SetBaroLocationIdForLocation(int locationId, int barolocation_id)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                // The link is always set to a concrete id here. UpdateLocationBaroLocationIDToNull
                // is the path that writes NULL.
                m_cmd.CommandText = "Update locations set baro_location_id=" + barolocation_id.ToString() + " where location_id=" + locationId;
                m_cmd.ExecuteNonQuery();
                bResult = true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        // Summary:
        //     If type changed , the reference needs to be null.
        //
        // Parameters:
        //   currentLocationId:
        //     the location id which is current need to be changed to barotype.
        //
        // Returns:
        //     True if no exception happened , else return false.
        public bool UpdateReferenceLocationWithCurrentSelectedLocationId(int currentLocationId)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                // The WHERE matches every location that uses currentLocationId as its reference,
                // not that location's own row. All of those references become NULL.
                m_cmd.CommandText = "update locations set reference_location_id=@reference_location_id where reference_location_id=" + currentLocationId;
                m_cmd.Parameters.Add(new SqlParameter("@reference_location_id", System.Data.SqlDbType.Int));
                m_cmd.Prepare();
                // DBNull.Value is what writes NULL. Leaving Value as C# null would make SqlClient
                // report the parameter as missing.
                m_cmd.Parameters["@reference_location_id"].Value = System.DBNull.Value;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();

                bResult = true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        // Summary:
        //     Trim start and end time to update the dependent table "dataseries".
        //
        // Parameters:
        //   nDataSeriesID:
        //     the data series id to update.
        //
        //   startDateTime:
        //     the new start time.
        //
        //   endDateTime:
        //     the new end time.
        public void UpdateDataSeriesStartAndEndTime(int nDataSeriesID, DateTime startDateTime, DateTime endDateTime)
        {
            try
            {
                // Update dataseries.
                m_cmd.Parameters.Clear();
                // Only the stored range columns change here. The logger_data blob is not touched,
                // so its contents may extend beyond the new start and end.
                m_cmd.CommandText = "UPDATE DataSeries SET start_time=@start_time, end_time=@end_time WHERE data_series_id=" + nDataSeriesID;
                m_cmd.Parameters.Add(new SqlParameter("@start_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@end_time", System.Data.SqlDbType.DateTime));
                m_cmd.Prepare();

                // SQL Server datetime accepts years 1753 to 9999. DateTime.MinValue, as an
                // example, fails here with a SqlException that ShowErrors handles.
                m_cmd.Parameters["@start_time"].Value = startDateTime;
                m_cmd.Parameters["@end_time"].Value = endDateTime;

                // Execute SQL command.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        // Summary:
        //     Update a dataseries with blob.
        //     When data is received .After raw data is decrypted,save it to the database.
        //
        // Parameters:
        //   nDataSeriesID:
        //     the dataseries id to update.
        //
        //   byteBlob:
        //     the blob to update.
        //
        //   nBlobLength:
        //     the blob length.
        public void UpdateDataSeriesBlob(int nDataSeriesID, byte[] byteBlob, int nBlobLength)
        {
            try
            {
                double dFreeSpacePercent = 0;
                 
                isDBAlmostFull(out dFreeSpacePercent);
                // The test is strictly greater than 95, so exactly 95 percent still passes.
                // DataBaseFullDBException is not a SqlException, so the catch below does not take
                // it and it reaches the caller. The check comes before any parameter or command
                // text is set, so nothing is written when it fires.
                if (dFreeSpacePercent > 95)
                {
                    //Many commands is not executed due to using too much space. Ideally limit should be 99% but we upgrade it to 95% to ensure enough space.
                    throw new DataBaseFullDBException();
                }
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE DataSeries SET logger_data=@logger_data, data_length=@data_length WHERE data_series_id=" + nDataSeriesID;
                // The parameter size is nBlobLength, so at most that many bytes of byteBlob are
                // sent. The same number is stored in data_length, so the two should agree with the
                // array passed in.
                m_cmd.Parameters.Add(new SqlParameter("@logger_data", System.Data.SqlDbType.Image, nBlobLength));
                m_cmd.Parameters.Add(new SqlParameter("@data_length", System.Data.SqlDbType.Int));
                m_cmd.Prepare();

                // Set up parameter values.
                m_cmd.Parameters["@logger_data"].Value = byteBlob;
                m_cmd.Parameters["@data_length"].Value = nBlobLength;

                //Execute command.
                m_cmd.ExecuteNonQuery();
                
                m_cmd.Parameters.Clear();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        // Summary:
        //     Update a dataseries with blob.
        //     When data is received .After raw data is decrypted,save it to the database.It supports baro compensation function.
        //
        // Parameters:
        //   nDataSeriesID:
        //     the dataseries id to update.
        //
        //   byteBlob:
        //     the blob to update.
        //
        //   nBlobLength:
        //     the blob length.
        //
        //   compensationStatusID:
        //     compensation satus id.
        //
        //   compensationType:
        //     baro compensation type.
        public void UpdateDataSeriesBlob(int nDataSeriesID, byte[] byteBlob, int nBlobLength, int compensationStatusID, int compensationType)
        {
            try
            {
                  
                double dFreeSpacePercent =0;
                isDBAlmostFull(out dFreeSpacePercent);
                // This is the same free-space guard as in the other overload. It uses a strict
                // greater-than 95 test, and the exception it throws reaches the caller uncaught.
                if (dFreeSpacePercent>95)
                {
                    //Many commands is not executed due to using too much space. Ideally limit should be 99% but we upgrade it to 95% to ensure enough space.
                    throw new DataBaseFullDBException();
                }
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE DataSeries SET logger_data=@logger_data, data_length=@data_length , compensation_status_id=@compensation_status_id, compensation_type=@compensation_type WHERE data_series_id=" + nDataSeriesID;
                // This is sized by nBlobLength, the same as in the shorter overload. Compensation
                // status and type are written in the same statement, so they cannot differ from
                // the stored blob.
                m_cmd.Parameters.Add(new SqlParameter("@logger_data", System.Data.SqlDbType.Image, nBlobLength));
                m_cmd.Parameters.Add(new SqlParameter("@data_length", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@compensation_status_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@compensation_type", System.Data.SqlDbType.Int));
                m_cmd.Prepare();

                // Set up parameter values.
                m_cmd.Parameters["@logger_data"].Value = byteBlob;
                m_cmd.Parameters["@data_length"].Value = nBlobLength;
                m_cmd.Parameters["@compensation_status_id"].Value = compensationStatusID;
                m_cmd.Parameters["@compensation_type"].Value = compensationType;

                //Execute command.
                m_cmd.ExecuteNonQuery();
                
                m_cmd.Parameters.Clear();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        // Summary:
        //     Update a dataseries property.
        //
        // Parameters:
        //   nDataSeriesID:
        //     data series id to update.
        //
        //   bShowIn3D:
        //     specifies if need to display in 3D.
        //
        //   bShowLegend:
        //     specifies if need to display with legends.
        //
        //   chartTitleID1:
        //     title id of left-axis variable.
        //
        //   chartTitleID2:
        //     title id of right-axis variable.
        //
        //   chartTitleID3:
        //     title id of bottom-axis variable.
        //
        //   setAsDefault:
        //     set with app level.
        //
        //   applyToAll:
        //     apply to all series.
        public void UpdateDataSeriesPlotSettings(int nDataSeriesID, bool bShowIn3D, bool bShowLegend,int chartTitleID1, int chartTitleID2,  int chartTitleID3,bool setAsDefault ,bool applyToAll)
        {
            try
            {
                // The defaults are written first and the series is updated afterwards. If the
                // second statement fails, the application defaults have still changed.
                if (setAsDefault)
                {
                    // Update application.
                    m_cmd.Parameters.Clear();
                    // This has no WHERE clause, so every row of Application receives these
                    // settings.
                    m_cmd.CommandText = "Update Application SET show_three_dimension=@show_three_dimension, show_legend=@show_legend, chart_title_id1=@chart_title_id1, chart_title_id2=@chart_title_id2, chart_title_id3=@chart_title_id3";
                    m_cmd.Parameters.Add(new SqlParameter("@show_three_dimension", System.Data.SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlParameter("@show_legend", System.Data.SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlParameter("@chart_title_id1", System.Data.SqlDbType.Int));
                    m_cmd.Parameters.Add(new SqlParameter("@chart_title_id2", System.Data.SqlDbType.Int));
                    m_cmd.Parameters.Add(new SqlParameter("@chart_title_id3", System.Data.SqlDbType.Int));
                    m_cmd.Prepare();

                    // Set up parameter values.
                    m_cmd.Parameters["@show_three_dimension"].Value = bShowIn3D;
                    m_cmd.Parameters["@show_legend"].Value = bShowLegend;
                    m_cmd.Parameters["@chart_title_id1"].Value = chartTitleID1;
                    m_cmd.Parameters["@chart_title_id2"].Value = chartTitleID2;
                    m_cmd.Parameters["@chart_title_id3"].Value = chartTitleID3;

                    //Execute command.
                    m_cmd.ExecuteNonQuery();                  
                }

                // Update dataseries.
                m_cmd.Parameters.Clear();
                // The trailing space matters, because the WHERE clause is appended directly after
                // it.
                m_cmd.CommandText = "UPDATE DataSeries SET show_three_dimension=@show_three_dimension, show_legend=@show_legend, chart_title_id1=@chart_title_id1, chart_title_id2=@chart_title_id2, chart_title_id3=@chart_title_id3 ";
                // With applyToAll the WHERE is left off, so every data series in the database gets
                // these plot settings and nDataSeriesID is ignored.
                if (!applyToAll)
                    m_cmd.CommandText += "WHERE data_series_id=" + nDataSeriesID;
                m_cmd.Parameters.Add(new SqlParameter("@show_three_dimension", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@show_legend", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@chart_title_id1", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_title_id2", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_title_id3", System.Data.SqlDbType.Int));
                m_cmd.Prepare();

                // Set up parameter values.
                m_cmd.Parameters["@show_three_dimension"].Value = bShowIn3D;
                m_cmd.Parameters["@show_legend"].Value = bShowLegend;
                m_cmd.Parameters["@chart_title_id1"].Value = chartTitleID1;
                m_cmd.Parameters["@chart_title_id2"].Value = chartTitleID2;
                m_cmd.Parameters["@chart_title_id3"].Value = chartTitleID3;

                //Execute command.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        // Summary:
        //     Add the collected dataseries settings.
        //
        // Parameters:
        //   dataSeriesID:
        //     the id of the added data series.
        //
        //   loggerID:
        //     the logger id from logger list.
        //
        //   locationID:
        //     the location id trying to add.
        //
        //   compensationStatusID:
        //     the compensation status id.
        //
        //   compensation_type:
        //     the compensation type.
        //
        //   downloadTime:
        //     the download time.
        //
        //   startTime:
        //     the start time.
        //
        //   endTime:
        //     the end time.
        //
        //   sampleMode:
        //     the sample mode.
        //
        //   sampleRate:
        //     the sample rate.
        //
        //   sampleRateValue:
        //     the value of sample rate.
        //
        //   sampleRateUnit:
        //     the sample unit.
        //
        //   serialInformation:
        //     the serial info.
        //
        //   instrumentNumber:
        //     the ins num.
        //
        //   masterLevel:
        //     the master level.
        //
        //   masterUnit:
        //     the master unit.
        //
        //   altitudeValue:
        //     the altitude.
        //
        //   altitudeUnit:
        //     the unit of altitude
        //
        //   show3D:
        //     specifies if display as 3D view.
        //
        //   showLegend:
        //     specifies if need to display as legend.
        //
        //   chartTitleID1:
        //     title id of left-axis variable
        //
        //   chartTitleID2:
        //     title id of right-axis variable
        //
        //   chartTitleID3:
        //     title id of bottom-axis variable
        //
        // Returns:
        //     True if the insert succeeded; false after a lost connection.
        public bool AddDataSeriesSettings( out int dataSeriesID, int loggerID, int locationID, int compensationStatusID ,int compensation_type,
            DateTime downloadTime, DateTime startTime, DateTime endTime, string sampleMode, string sampleRate, int sampleRateValue, string sampleRateUnit, string serialInformation, 
            string instrumentNumber, double masterLevel, string masterUnit, int altitudeValue, string altitudeUnit, bool show3D, bool showLegend,
            int chartTitleID1, int chartTitleID2, int chartTitleID3)
        {
            try
            {
                double dFreeSpacePercent=0;
                isDBAlmostFull(out dFreeSpacePercent);
                // This is the same free-space guard. It runs before the INSERT is built, so a full
                // database adds no row.
                if (dFreeSpacePercent> 95)
                {
                    //Many commands is not executed due to using too much space. Ideally limit should be 99% but we upgrade it to 95% to ensure enough space. 
                    throw new DataBaseFullDBException();
                }
                m_cmd.Parameters.Clear();
                // The INSERT sets no logger_data or data_length. The blob is added later by
                // UpdateDataSeriesBlob.
                m_cmd.CommandText = "INSERT DataSeries(logger_id, location_id, compensation_status_id, download_time, start_time, end_time, sample_mode, sample_rate, sample_rate_value, sample_rate_unit, serial_information, instrument_number, master_level, master_unit, altitude, altitude_unit, show_three_dimension, show_legend, compensation_type, chart_title_id1, chart_title_id2, chart_title_id3) VALUES(@logger_id, @location_id, @compensation_status_id, @download_time,  @start_time, @end_time, @sample_mode, @sample_rate, @sample_rate_value, @sample_rate_unit,  @serial_information, @instrument_number, @master_level, @master_unit, @altitude, @altitude_unit,  @show_three_dimension, @show_legend, @compensation_type, @chart_title_id1, @chart_title_id2, @chart_title_id3)";
                m_cmd.Parameters.Add(new SqlParameter("@logger_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@compensation_status_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@download_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@start_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@end_time", System.Data.SqlDbType.DateTime));
                // The explicit sizes cut longer strings to that length, for example a 6-character
                // limit for master_unit and altitude_unit, and no error is raised.
                m_cmd.Parameters.Add(new SqlParameter("@sample_mode", System.Data.SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlParameter("@sample_rate", System.Data.SqlDbType.NVarChar, 13));
                m_cmd.Parameters.Add(new SqlParameter("@sample_rate_value", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@sample_rate_unit", System.Data.SqlDbType.NVarChar, 1));
                m_cmd.Parameters.Add(new SqlParameter("@serial_information", System.Data.SqlDbType.NVarChar, 16));
                m_cmd.Parameters.Add(new SqlParameter("@instrument_number", System.Data.SqlDbType.NVarChar, 20));
                // masterLevel is a double sent into Decimal(10,4). It is rounded to four decimal
                // places, and values of 1000000 or more overflow.
                m_cmd.Parameters.Add(new SqlParameter("@master_level", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@master_level"].Precision=10;
                m_cmd.Parameters["@master_level"].Scale=4;
                m_cmd.Parameters.Add(new SqlParameter("@master_unit", System.Data.SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@altitude", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@altitude_unit", System.Data.SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@show_three_dimension", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@show_legend", System.Data.SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@compensation_type", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_title_id1", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_title_id2", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_title_id3", System.Data.SqlDbType.Int));
                m_cmd.Prepare();

                // Set up parameter values.
                m_cmd.Parameters["@logger_id"].Value = loggerID;
                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@compensation_status_id"].Value = compensationStatusID;
                // All three times must lie in the SQL Server datetime range, which runs from 1753
                // to 9999. Otherwise the insert fails with a SqlException.
                m_cmd.Parameters["@download_time"].Value = downloadTime;
                m_cmd.Parameters["@start_time"].Value = startTime;
                m_cmd.Parameters["@end_time"].Value = endTime;
                m_cmd.Parameters["@sample_mode"].Value = sampleMode;
                m_cmd.Parameters["@sample_rate"].Value = sampleRate;
                m_cmd.Parameters["@sample_rate_value"].Value = sampleRateValue;
                m_cmd.Parameters["@sample_rate_unit"].Value = sampleRateUnit;
                m_cmd.Parameters["@serial_information"].Value = serialInformation;
                m_cmd.Parameters["@instrument_number"].Value = instrumentNumber;
                m_cmd.Parameters["@master_level"].Value = masterLevel;
                m_cmd.Parameters["@master_unit"].Value = masterUnit;
                m_cmd.Parameters["@altitude"].Value = altitudeValue;
                m_cmd.Parameters["@altitude_unit"].Value = altitudeUnit;
                m_cmd.Parameters["@show_three_dimension"].Value = show3D;
                m_cmd.Parameters["@show_legend"].Value = showLegend;
                m_cmd.Parameters["@compensation_type"].Value = compensation_type;
                m_cmd.Parameters["@chart_title_id1"].Value = chartTitleID1;
                m_cmd.Parameters["@chart_title_id2"].Value = chartTitleID2;
                m_cmd.Parameters["@chart_title_id3"].Value = chartTitleID3;

                //Execute command.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
                dataSeriesID = -1;
                return false;
            }
            // This is reached only when the insert raised no SqlException. A
            // DataBaseFullDBException is not caught here and leaves the method before this line.
            dataSeriesID = GetNewIdentity();
            // The result is true only after a successful insert; ShowErrors throws on other
            // errors and returns only on a lost connection, which gives false.
            return true;
        }

        /// <summary>
        /// Fills the table with location_id and the DiverField settings of every location of the
        /// project.
        /// </summary>
        public bool GetLocationsDiverFieldSettings(int projectID, DataTable diverFieldSettings)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT location_id, field_sequence_number, field_action_diver, field_instructions, field_sample_method, field_sample_rate, " +
                    "field_length_unit_id, field_max_manual_measurement_diver_difference, field_max_project_time_diver_time_difference FROM Locations WHERE project_id=@project_id";
                m_cmd.Parameters.Add(new SqlParameter("@project_id", projectID));
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                diverFieldSettings.Clear();
                dataAdapter.Fill(diverFieldSettings);
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlException e)
            {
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
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Locations SET field_sequence_number=@field_sequence_number, field_action_diver=@field_action_diver, " +
                    "field_instructions=@field_instructions, field_sample_method=@field_sample_method, field_sample_rate=@field_sample_rate, " +
                    "field_length_unit_id=@field_length_unit_id, field_max_manual_measurement_diver_difference=@field_max_manual_measurement_diver_difference, " +
                    "field_max_project_time_diver_time_difference=@field_max_project_time_diver_time_difference WHERE location_id=@location_id";
                m_cmd.Parameters.Add(new SqlParameter("@field_sequence_number", (object)sequenceNumber ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@field_action_diver", (object)actionDiver ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@field_instructions", (object)instructions ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@field_sample_method", (object)sampleMethod ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@field_sample_rate", (object)sampleRate ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@field_length_unit_id", (object)lengthUnitID ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@field_max_manual_measurement_diver_difference", (object)maxManualMeasurementDiverDifference ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@field_max_project_time_diver_time_difference", (object)maxProjectTimeDiverTimeDifference ?? DBNull.Value));
                m_cmd.Parameters.Add(new SqlParameter("@location_id", locationID));
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlException e)
            {
                ShowErrors(e);
            }
            return false;
        }

        /// <summary>
        /// Fills the table with dat_filename and dat of the series when a DAT file is stored with it.
        /// </summary>
        public bool GetDatFiles(int dataSeriesID, DataTable datFiles)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT dat_filename, dat FROM DataSeries WHERE data_series_id=@data_series_id AND dat IS NOT NULL";
                m_cmd.Parameters.Add(new SqlParameter("@data_series_id", dataSeriesID));
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                datFiles.Clear();
                dataAdapter.Fill(datFiles);
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return false;
        }

        /// <summary>
        /// Stores the name and bytes of the DAT file the series was read from.
        /// </summary>
        public bool UpdateDataSeriesDatFile(int dataSeriesID, string datFileName, byte[] dat)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE DataSeries SET dat_filename=@dat_filename, dat=@dat WHERE data_series_id=@data_series_id";
                m_cmd.Parameters.Add(new SqlParameter("@dat_filename", datFileName));
                m_cmd.Parameters.Add(new SqlParameter("@dat", dat));
                m_cmd.Parameters.Add(new SqlParameter("@data_series_id", dataSeriesID));
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return false;
        }
    }
}
