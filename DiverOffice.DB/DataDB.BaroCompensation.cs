/*
 * Reads and writes barometric compensation settings per location and per project, quick program
 * settings per project, and Dxt network records, along with the default network id kept in the
 * Application row whose application_id is 1. Every method reuses the shared command m_cmd in the
 * same order: clear its parameter collection, set CommandText, add parameters, then run the
 * command with ExecuteNonQuery, ExecuteReader or a SqlDataAdapter that fills a caller-supplied
 * DataTable. The insert methods and UpdateQuickProgramSettings first read a fill percentage from
 * isDBAlmostFull and throw DataBaseFullDBException above 95. A SqlException is passed to
 * ShowErrors instead of propagating, so what the method returns after one varies by method.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DiverOffice.DB
{
    public partial class DataDB : IDataDB, IDisposable
    {
        /// <summary>
        /// The Function is added for adding Baromatric Compensation Options Details into DB
        /// this is called during the Program of the Divers .
        /// </summary>
        public bool SaveBaroCompensationOptions(int locationId, int gravityType, int gravity_unit_id, double gravity_value, int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType, int tds_unit_id, double tds_value)
        {
            try
            {
                // isDBAlmostFull reports the fill level through its out argument. Only values
                // strictly above 95 throw, so 95.0 still inserts while 95.01 stops the method
                // before m_cmd is touched.
                double lfdblPercentage = 0;
                isDBAlmostFull(out lfdblPercentage);
                if (lfdblPercentage > 95)
                {
                    throw new DataBaseFullDBException();
                }

                // m_cmd is shared by every method in this class, so its parameter collection is
                // emptied first. Otherwise parameters left by an earlier call, for example one
                // that threw before reaching its closing Clear, would sit next to the new ones
                // under the same names.
                m_cmd.Parameters.Clear();
                // The statement is built from three strings, and the embedded \r\n are only
                // whitespace to SQL Server. INSERT pairs the column list with the VALUES list by
                // position, so the two lists must keep the same order.
                m_cmd.CommandText = "INSERT barocompensationoption(location_id, gravitytype, gravity_unit_id,gravity_value\r\n";
                m_cmd.CommandText += ", latitude_unit_id, latitude_value, altitude_unit_id,altitude_value,densitytype,tds_unit_id,tds_value ) ";
                m_cmd.CommandText += " VALUES(@location_id, @gravitytype, @gravity_unit_id,@gravity_value\r\n, @latitude_unit_id, @latitude_value, @altitude_unit_id,@altitude_value,@densitytype,@tds_unit_id,@tds_value)";

                // Each parameter is declared with an explicit SqlDbType before Prepare and given
                // its value afterwards. Every @name in CommandText needs a matching entry here, or
                // SQL Server rejects the statement because a scalar variable is undeclared.
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@gravity_unit_id", SqlDbType.Int));
                // Prepare requires Precision and Scale on Decimal parameters. Scale 5 limits
                // gravity_value to five fractional digits, so a double such as 9.8123456 reaches
                // the column with only five of them.
                m_cmd.Parameters.Add(new SqlParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlParameter("@latitude_unit_id", SqlDbType.Int));
                // Latitude is declared as decimal(18,4), so for example 52.123456 is sent with
                // four fractional digits.
                m_cmd.Parameters.Add(new SqlParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@altitude_unit_id", SqlDbType.Int));
                // Altitude uses the same decimal(18,4) declaration as latitude.
                m_cmd.Parameters.Add(new SqlParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@tds_unit_id", SqlDbType.Int));

                // TDS keeps one fractional digit with Scale 1, so an input of 512.37 is stored
                // with a single digit after the point.
                m_cmd.Parameters.Add(new SqlParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;
              

                // Prepare runs once all types, precisions and scales are set. The values assigned
                // below fill the prepared parameters, and each double is converted to the declared
                // decimal type when the command executes.
                m_cmd.Prepare();
                m_cmd.Parameters["@location_id"].Value = locationId;

                m_cmd.Parameters["@gravitytype"].Value = gravityType;
                m_cmd.Parameters["@gravity_unit_id"].Value = gravity_unit_id;
                m_cmd.Parameters["@gravity_value"].Value = gravity_value;
                m_cmd.Parameters["@latitude_unit_id"].Value = latitude_unit_id;
                m_cmd.Parameters["@latitude_value"].Value = latitude_value;
                m_cmd.Parameters["@altitude_unit_id"].Value = altitude_unit_id;
                m_cmd.Parameters["@altitude_value"].Value = altitude_value;
                m_cmd.Parameters["@densitytype"].Value = densityType;
                m_cmd.Parameters["@tds_unit_id"].Value = tds_unit_id;
                m_cmd.Parameters["@tds_value"].Value = tds_value;
                // ExecuteNonQuery returns the affected row count, and that count is discarded.
                m_cmd.ExecuteNonQuery();
                // A second Clear leaves m_cmd without parameters for the next caller. It is
                // skipped when ExecuteNonQuery throws.
                m_cmd.Parameters.Clear();
            }
            catch (SqlException sqlex)
            {
                // A SqlException, such as a key violation or a lost connection, is reported
                // through ShowErrors and not rethrown. Control then falls through to the return
                // below.
                ShowErrors(sqlex);
            }
            // The result is true on every path that returns normally, so callers learn of a
            // SqlException only through ShowErrors.
            return true;
        }

        /// <summary>
        /// the function is added to update the baro comp Options details into DB only if the record exsists into DB
        /// </summary>
        public bool UpdateBaroCompensationOptions(int locationId, int gravityType, int gravity_unit_id, double gravity_value, int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType, int tds_unit_id, double tds_value)
        {
            try
            {
                // Unlike SaveBaroCompensationOptions, this method makes no isDBAlmostFull check,
                // so the update runs whatever the fill level.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE barocompensationoption SET \r\n";
                // location_id is assigned the same value the WHERE clause filters on, so the key
                // is rewritten with itself and only the other columns change. If no row has this
                // location_id, zero rows are affected and no error is raised.
                m_cmd.CommandText += "location_id=@location_id, gravitytype=@gravitytype, gravity_unit_id=@gravity_unit_id,gravity_value=@gravity_value\r\n";
                m_cmd.CommandText += ", latitude_unit_id=@latitude_unit_id, latitude_value=@latitude_value,\r\n";
                m_cmd.CommandText += "altitude_unit_id=@altitude_unit_id,altitude_value=@altitude_value,\r\n";
                m_cmd.CommandText += "densitytype=@densitytype,tds_unit_id=@tds_unit_id,tds_value=@tds_value WHERE location_id=@location_id";

                // The declarations and scales match SaveBaroCompensationOptions, so a value is
                // stored with the same precision whether it was inserted or updated.
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@gravity_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlParameter("@latitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@altitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@tds_unit_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;
              

                // Prepare again needs the Decimal precision and scale set above before it runs.
                m_cmd.Prepare();


                m_cmd.Parameters["@location_id"].Value = locationId;

                m_cmd.Parameters["@gravitytype"].Value = gravityType;
                m_cmd.Parameters["@gravity_unit_id"].Value = gravity_unit_id;
                m_cmd.Parameters["@gravity_value"].Value = gravity_value;
                m_cmd.Parameters["@latitude_unit_id"].Value = latitude_unit_id;
                m_cmd.Parameters["@latitude_value"].Value = latitude_value;
                m_cmd.Parameters["@altitude_unit_id"].Value = altitude_unit_id;
                m_cmd.Parameters["@altitude_value"].Value = altitude_value;
                m_cmd.Parameters["@densitytype"].Value = densityType;
                m_cmd.Parameters["@tds_unit_id"].Value = tds_unit_id;
                m_cmd.Parameters["@tds_value"].Value = tds_value;
                // The row count is ignored here as well. A WHERE clause that matched nothing still
                // ends with true below.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException sqlex)
            {
                // The SqlException is reported and swallowed, the same as in the insert.
                ShowErrors(sqlex);
            }
            return true;
        }

        /// <summary>
        /// The function will delete the baro compensation options of the location from the DB
        /// </summary>
        public bool DeleteBaroCompensationOptions(int locationID)
        {
          
            // bResult becomes true only after ExecuteNonQuery returns, so false means a
            // SqlException was reported.
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
             
                //delete records from the database
                m_cmd.CommandText = "Delete from barocompensationoption where location_id=@location_id";
                // The SqlParameter(string, object) constructor infers Int from the int argument,
                // so no explicit type or Prepare is needed for this single-key statement.
                m_cmd.Parameters.Add(new SqlParameter("@location_id", locationID));
                // Every row with this location_id is removed. Zero matching rows still counts as
                // success.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
              
                bResult = true;
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            return bResult;
        }




        /// <summary>
        /// Fills dataTable with the Defaultbarocompensationoption rows for projectID. It returns
        /// true on success and false after ShowErrors when the query fails.
        /// </summary>
        public bool GetDefaultBaroCompensationOptions(int projectID, DataTable dataTable)
        {
            bool bResult = false;

            try
            {
                m_cmd.Parameters.Clear();
                // The selected columns give dataTable its schema on the first fill.
                // barolocation_id can come back as DBNull, because the save and update methods
                // below store -1 as NULL.
                m_cmd.CommandText = "SELECT baroCompensationOption_id ,\r\n" +
                                  "	project_id ,\r\n" +
                                  "    barolocation_id,\r\n" +
                                  "	gravitytype ,\r\n" +
                                  "	gravity_unit_id ,\r\n" +
                                  "	gravity_value ,\r\n" +
                                  "	latitude_value ,\r\n" +
                                  "	latitude_unit_id ,\r\n" +
                                  "	altitude_value ,\r\n" +
                                  "	altitude_unit_id ,\r\n" +
                                  "	densitytype ,\r\n" +
                                  "	tds_unit_id ,\r\n" +
                                  "	tds_value  FROM Defaultbarocompensationoption where project_id=@project_id";
                m_cmd.Parameters.Add(new SqlParameter("@project_id", projectID));

                // The adapter runs m_cmd as its SelectCommand. Fill opens the connection if it is
                // closed and restores that state afterwards.
                SqlDataAdapter sda = new SqlDataAdapter(m_cmd);
                // Clear drops old rows but keeps the columns, so calling this repeatedly for
                // different projects replaces rows instead of appending them.
                dataTable.Clear();
                sda.Fill(dataTable);
                // Clearing after a successful read keeps @project_id from lingering on the shared
                // command.
                m_cmd.Parameters.Clear();
                bResult = true;
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            return bResult;
        }

        /// <summary>
        /// The Function is added for adding Baromatric Compensation Options Details into DB
        /// this is called during the Program of the Divers .
        /// </summary>
        public bool SaveDefaultBaroCompensationOptions(int projectId, int barolocation_id, int gravityType, int gravity_unit_id, double gravity_value, int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType, int tds_unit_id, double tds_value)
        {
            try
            {
                // The same fill check as the per-location insert applies: a percentage above 95
                // throws before anything is written.
                double lfdblPercentage = 0;
                isDBAlmostFull(out lfdblPercentage);
                if (lfdblPercentage > 95)
                {
                    throw new DataBaseFullDBException();
                }

                m_cmd.Parameters.Clear();
                // This insert has the same column set as the per-location one, but the row is
                // keyed by project_id plus an optional barolocation_id.
                m_cmd.CommandText = "INSERT defaultbarocompensationoption(project_id,barolocation_id, gravitytype, gravity_unit_id,gravity_value\r\n";
                m_cmd.CommandText += ", latitude_unit_id, latitude_value, altitude_unit_id,altitude_value,densitytype,tds_unit_id,tds_value ) ";
                m_cmd.CommandText += " VALUES(@project_id,@barolocation_id, @gravitytype, @gravity_unit_id,@gravity_value\r\n, @latitude_unit_id, @latitude_value, @altitude_unit_id,@altitude_value,@densitytype,@tds_unit_id,@tds_value)";

                // project_id and barolocation_id are Int like the other ids, and the Decimal
                // declarations below repeat the scales of the per-location methods.
                m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@barolocation_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@gravity_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlParameter("@latitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@altitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@tds_unit_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;
              

                // Prepare needs the precision and scale of every Decimal parameter, which are all
                // set above.
                m_cmd.Prepare();
                m_cmd.Parameters["@project_id"].Value = projectId;
                // -1 marks that no baro location is set and is written as NULL, not as the number.
                // For example, barolocation_id -1 stores NULL and barolocation_id 7 stores 7.
                if (barolocation_id == -1)
                {
                    m_cmd.Parameters["@barolocation_id"].Value = DBNull.Value;
                }
                else
                {
                    m_cmd.Parameters["@barolocation_id"].Value = barolocation_id;
                }

                m_cmd.Parameters["@gravitytype"].Value = gravityType;
                m_cmd.Parameters["@gravity_unit_id"].Value = gravity_unit_id;
                m_cmd.Parameters["@gravity_value"].Value = gravity_value;
                m_cmd.Parameters["@latitude_unit_id"].Value = latitude_unit_id;
                m_cmd.Parameters["@latitude_value"].Value = latitude_value;
                m_cmd.Parameters["@altitude_unit_id"].Value = altitude_unit_id;
                m_cmd.Parameters["@altitude_value"].Value = altitude_value;
                m_cmd.Parameters["@densitytype"].Value = densityType;
                m_cmd.Parameters["@tds_unit_id"].Value = tds_unit_id;
                m_cmd.Parameters["@tds_value"].Value = tds_value;
                // The affected row count is discarded, as in the other writes.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException sqlex)
            {
                // The SqlException is reported and not rethrown, so true is returned below anyway.
                ShowErrors(sqlex);
            }
            return true;
        }

        /// <summary>
        /// the function is added to update the baro comp Options details into DB only if the record exsists into DB
        /// </summary>
        public bool UpdateDefaultBaroCompensationOptions(int projectId,int barolocation_id, int gravityType, int gravity_unit_id, double gravity_value, int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType, int tds_unit_id, double tds_value)
        {
            try
            {
                // No isDBAlmostFull check is made before this update.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE defaultbarocompensationoption SET \r\n";
                m_cmd.CommandText += "project_id=@project_id,barolocation_id=@barolocation_id, gravitytype=@gravitytype, gravity_unit_id=@gravity_unit_id,gravity_value=@gravity_value\r\n";
                m_cmd.CommandText += ", latitude_unit_id=@latitude_unit_id, latitude_value=@latitude_value,\r\n";
                m_cmd.CommandText += "altitude_unit_id=@altitude_unit_id,altitude_value=@altitude_value,\r\n";
                // The WHERE clause on project_id means every default row of the project receives
                // these values, and project_id is assigned its own value.
                m_cmd.CommandText += "densitytype=@densitytype,tds_unit_id=@tds_unit_id,tds_value=@tds_value WHERE project_id=@project_id";

                // The parameter set and decimal scales mirror SaveDefaultBaroCompensationOptions,
                // so the inserted and updated values have the same precision.
                m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@barolocation_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@gravity_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlParameter("@latitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@altitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@tds_unit_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;
              

                m_cmd.Prepare();

                m_cmd.Parameters["@project_id"].Value =projectId;
                // The same -1 to NULL mapping as the insert applies, so an update can also clear a
                // stored barolocation_id.
                if (barolocation_id == -1)
                {
                    m_cmd.Parameters["@barolocation_id"].Value = DBNull.Value;
                }
                else
                {
                    m_cmd.Parameters["@barolocation_id"].Value = barolocation_id;
                }
                m_cmd.Parameters["@gravitytype"].Value = gravityType;
                m_cmd.Parameters["@gravity_unit_id"].Value = gravity_unit_id;
                m_cmd.Parameters["@gravity_value"].Value = gravity_value;
                m_cmd.Parameters["@latitude_unit_id"].Value = latitude_unit_id;
                m_cmd.Parameters["@latitude_value"].Value = latitude_value;
                m_cmd.Parameters["@altitude_unit_id"].Value = altitude_unit_id;
                m_cmd.Parameters["@altitude_value"].Value = altitude_value;
                m_cmd.Parameters["@densitytype"].Value = densityType;
                m_cmd.Parameters["@tds_unit_id"].Value = tds_unit_id;
                m_cmd.Parameters["@tds_value"].Value = tds_value;
                // With no row for projectId nothing changes, and the method still returns true.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException sqlex)
            {
                // The error is reported and the method falls through to return true.
                ShowErrors(sqlex);
            }
            return true;
        }

        /// <summary>
        /// The function will delete the default baro compensation options of the project from the DB
        /// </summary>
        public bool DeleteDefaultBaroCompensationOptions(int nProjectID)
        {
            // bResult becomes true only once the DELETE has run without throwing.
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();

                // UpdateLastProjectID(-1) runs first and inside the same try. If it throws, the
                // DELETE is never attempted and false is returned.
                UpdateLastProjectID(-1);
                //delete records from the database
                m_cmd.CommandText = "DELETE FROM defaultbarocompensationoption WHERE project_id = @project_id";
                // The project id parameter is typed Int through inference from the int value.
                m_cmd.Parameters.Add(new SqlParameter("@project_id", nProjectID));
                // Every default option row for the project is deleted, and zero matches is not an
                // error.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                bResult = true;
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            catch (Exception ex)
            {
                // Any exception other than SqlException, including one raised by
                // UpdateLastProjectID, lands here. Its message is only read into a local, nothing
                // is reported, and the method returns false.
                String message = ex.Message;
            }
            return bResult;
        }


        /// <summary>
        /// Fills dataTable with the QuickProgramSettings rows for projectID. It returns true on
        /// success and false after ShowErrors.
        /// </summary>
        public bool GetQuickProgramSettings(int projectID, DataTable dataTable)
        {
            bool bResult = false;

            try
            {
                m_cmd.Parameters.Clear();
                // These columns become the DataTable schema; callers read them by these names.
                m_cmd.CommandText = "SELECT QuickProgramSettings_id ,\r\n" +
                                  "	project_id ,\r\n" +
                                  "    samplemethodrate,\r\n" +
                                  "	samplemethodrateunit ,\r\n" +
                                  "	samplemethodvalue ,\r\n" +
                                  "	syncdivertime ,\r\n" +
                                  "	inputmpnametype ,\r\n" +
                                  "	barometricpressure ,\r\n" +
                                  "	barometricpressureunit,\r\n" +
                                  "    latestcsv FROM QuickProgramSettings where project_id=@project_id";
                m_cmd.Parameters.Add(new SqlParameter("@project_id", projectID));

                // The adapter runs the shared command as its select command, opening and restoring
                // the connection as needed.
                SqlDataAdapter sda = new SqlDataAdapter(m_cmd);
                // Clearing first ensures the table holds only this project's rows after Fill.
                dataTable.Clear();
                sda.Fill(dataTable);
                m_cmd.Parameters.Clear();
                bResult = true;
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            return bResult;
        }

        /// <summary>
        /// The Function is added for adding the quick program settings of a project into DB
        /// </summary>
        public bool SaveQuickProgramSettings(int projectId, int samplemethodrate, int samplemethodrateunit, string samplemethodvalue, bool syncdivertime, int inputmpnametype, double barometricpressure, int barometricpressureunit, string latestcsv)
        {
            try
            {
                double lfdblPercentage = 0;
                // Inserts are refused once the reported fill percentage exceeds 95.
                isDBAlmostFull(out lfdblPercentage);
                if (lfdblPercentage > 95)
                {
                    throw new DataBaseFullDBException();
                }

                m_cmd.Parameters.Clear();
                // The column list and the VALUES list below pair by position, so both must keep
                // the same order of nine entries.
                m_cmd.CommandText = "INSERT QuickProgramSettings( project_id,  samplemethodrate,  samplemethodrateunit, \r\n" +
            "            samplemethodvalue,  syncdivertime,\r\n" +
            "             inputmpnametype, barometricpressure,\r\n" +
            "             barometricpressureunit, latestcsv ) ";
                m_cmd.CommandText += " VALUES(@project_id,  @samplemethodrate,  @samplemethodrateunit, \r\n" +
            "            @samplemethodvalue,  @syncdivertime,\r\n" +
            "             @inputmpnametype, @barometricpressure,\r\n" +
            "             @barometricpressureunit,@latestcsv)";

                m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@samplemethodrate", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@samplemethodrateunit", SqlDbType.Int));
                // Prepare requires a Size on variable-length parameters. With Size 20, a longer
                // samplemethodvalue is cut to 20 characters when sent.
                m_cmd.Parameters.Add(new SqlParameter("@samplemethodvalue", SqlDbType.NVarChar,20));
                // Bit carries the C# bool: true is stored as 1 and false as 0.
                m_cmd.Parameters.Add(new SqlParameter("@syncdivertime", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@inputmpnametype", SqlDbType.Int));

                // barometricpressure is sent as decimal(18,5), so at most five fractional digits
                // reach the column.
                m_cmd.Parameters.Add(new SqlParameter("@barometricpressure", SqlDbType.Decimal));
                m_cmd.Parameters["@barometricpressure"].Precision = 18;
                m_cmd.Parameters["@barometricpressure"].Scale = 5;

                m_cmd.Parameters.Add(new SqlParameter("@barometricpressureunit", SqlDbType.Int));

                // Size 250 satisfies Prepare, and any latestcsv string longer than that is cut at
                // 250 characters.
                m_cmd.Parameters.Add(new SqlParameter("@latestcsv", SqlDbType.NVarChar, 250));

                m_cmd.Prepare();
                m_cmd.Parameters["@project_id"].Value = projectId;

                m_cmd.Parameters["@samplemethodrate"].Value = samplemethodrate;
                m_cmd.Parameters["@samplemethodrateunit"].Value = samplemethodrateunit;
                m_cmd.Parameters["@samplemethodvalue"].Value = samplemethodvalue;
                m_cmd.Parameters["@syncdivertime"].Value = syncdivertime;
                m_cmd.Parameters["@inputmpnametype"].Value = inputmpnametype;

                m_cmd.Parameters["@barometricpressure"].Value = barometricpressure;
                m_cmd.Parameters["@barometricpressureunit"].Value = barometricpressureunit;

                m_cmd.Parameters["@latestcsv"].Value = latestcsv;


                // The affected row count is discarded, and true is returned even if a SqlException
                // was reported below.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            return true;
        }

        /// <summary>
        /// the function is added to update the quick program settings of a project into DB only if the record exsists into DB
        /// </summary>
        public bool UpdateQuickProgramSettings(int projectId, int samplemethodrate, int samplemethodrateunit, string samplemethodvalue, bool syncdivertime, int inputmpnametype, double barometricpressure, int barometricpressureunit, string latestcsv)
        {
            try
            {
                double lfdblPercentage = 0;
                // Unlike the baro compensation updates, this update also checks the fill level and
                // throws above 95.
                isDBAlmostFull(out lfdblPercentage);
                if (lfdblPercentage > 95)
                {
                    throw new DataBaseFullDBException();
                }

                m_cmd.Parameters.Clear();
                // project_id appears only in the WHERE clause, so the key itself is never
                // rewritten. When no row matches, nothing changes and true is still returned.
                m_cmd.CommandText = "update QuickProgramSettings set  samplemethodrate=@samplemethodrate, \r\n" +
            "            samplemethodrateunit=@samplemethodrateunit, \r\n" +
            "            samplemethodvalue=@samplemethodvalue,  syncdivertime=@syncdivertime,\r\n" +
            "             inputmpnametype=@inputmpnametype, barometricpressure=@barometricpressure,\r\n" +
            "             barometricpressureunit=@barometricpressureunit, latestcsv=@latestcsv   where  project_id=@project_id";


                m_cmd.Parameters.Add(new SqlParameter("@samplemethodrate", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@samplemethodrateunit", SqlDbType.Int));
                // The NVarChar sizes 20 and 250 match SaveQuickProgramSettings, so both paths cut
                // long strings at the same lengths.
                m_cmd.Parameters.Add(new SqlParameter("@samplemethodvalue", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlParameter("@syncdivertime", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@inputmpnametype", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@barometricpressure", SqlDbType.Decimal));
                m_cmd.Parameters["@barometricpressure"].Precision = 18;
                m_cmd.Parameters["@barometricpressure"].Scale = 5;

                m_cmd.Parameters.Add(new SqlParameter("@barometricpressureunit", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlParameter("@latestcsv", SqlDbType.NVarChar, 250));

                // @project_id is added last. SqlClient binds parameters by name, so their order in
                // the collection doesn't have to follow the order in the text.
                m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));

                m_cmd.Prepare();
              
                m_cmd.Parameters["@samplemethodrate"].Value = samplemethodrate;
                m_cmd.Parameters["@samplemethodrateunit"].Value = samplemethodrateunit;
                m_cmd.Parameters["@samplemethodvalue"].Value = samplemethodvalue;
                m_cmd.Parameters["@syncdivertime"].Value = syncdivertime;
                m_cmd.Parameters["@inputmpnametype"].Value = inputmpnametype;

                m_cmd.Parameters["@barometricpressure"].Value = barometricpressure;
                m_cmd.Parameters["@barometricpressureunit"].Value = barometricpressureunit;

                m_cmd.Parameters["@latestcsv"].Value = latestcsv;

                m_cmd.Parameters["@project_id"].Value = projectId;


                // The row count from the update is ignored.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            return true;
        }

        /// <summary>
        /// The function will delete the quick program settings of the project from the DB
        /// </summary>
        public bool DeleteQuickProgramSettings(int nProjectID)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();

                // As in DeleteDefaultBaroCompensationOptions, UpdateLastProjectID(-1) runs before
                // the delete. A failure there skips the DELETE and the method returns false.
                UpdateLastProjectID(-1);
                //delete records from the database
                m_cmd.CommandText = "DELETE FROM QuickProgramSettings WHERE project_id = @project_id";
                // The project id is typed Int by inference.
                m_cmd.Parameters.Add(new SqlParameter("@project_id", nProjectID));
                // All quick program settings rows of the project are deleted, and zero matches
                // still counts as success.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                bResult = true;
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            catch (Exception ex)
            {
                // A non-SQL exception is absorbed without being reported, and false is returned.
                String message = ex.Message;
            }
            return bResult;
        }

        /// <summary>
        /// Fills dxtNetworkList with every DxtNetworks row sorted by network_name. No result flag
        /// is returned, so a caller sees a failure only through ShowErrors.
        /// </summary>
        public void GetDxtNetworkList(DataTable dxtNetworkList)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // network_id, network_string_id and network_name become the table's columns. The
                // clear above also drops any parameters left on m_cmd.
                m_cmd.CommandText = "SELECT network_id, network_string_id, network_name FROM DxtNetworks ORDER BY network_name";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                // Clearing first replaces the previous list instead of appending to it.
                dxtNetworkList.Clear();
                da.Fill(dxtNetworkList);
            }
            catch (SqlException sqlEx)
            {
                ShowErrors(sqlEx);
            }
        }

        public int GetDefaultDxtNetwork()
        {
            SqlDataReader thisReader = null;
            // -1 is returned when no Application row has application_id 1, when its dxt_network_id
            // is NULL, or when the query fails.
            int iRetVal = -1;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT dxt_network_id FROM Application WHERE application_id=1";

                thisReader = m_cmd.ExecuteReader();
                // Every row is read, and each non-null value overwrites the previous one, so with
                // several rows the last non-null value wins.
                while (thisReader.Read())
                {
                    if (!thisReader.IsDBNull(0))
                    {
                        iRetVal = thisReader.GetInt32(0);
                    }
                }
                // Closing the reader frees the connection for the next command run on m_cmd.
                thisReader.Close();
            }
            catch (SqlException sqlEx)
            {
                ShowErrors(sqlEx);
            }
            return iRetVal;
        }
        
        public string GetDefaultDxtNetworkName()
        {
            SqlDataReader thisReader = null;      
            // The empty string is the result when nothing matches, the name is NULL, or the query
            // fails.
            string retName = "";
            try
            {
                m_cmd.Parameters.Clear();
                // The subquery resolves the default network id inline, so one query gives the same
                // name as calling GetDefaultDxtNetwork and then GetNetworkNameById. If that id
                // matches no network, the result stays empty.
                m_cmd.CommandText = "SELECT network_name FROM DxtNetworks WHERE network_id IN (SELECT dxt_network_id FROM Application WHERE application_id=1)";

                thisReader = m_cmd.ExecuteReader();
                // If several networks matched, the last non-null name read would be returned.
                while (thisReader.Read())
                {
                    if (!thisReader.IsDBNull(0))
                    {
                        retName = thisReader.GetString(0);
                    }
                }
                thisReader.Close();
            }
            catch (SqlException sqlEx)
            {
                ShowErrors(sqlEx);
            }
            return retName;
        }

        public bool SetNetworkAsDefault(int SelectedNetworkId)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                // Only the Application row with application_id 1 holds the default. The id is not
                // checked against DxtNetworks here, so any int is written.
                m_cmd.CommandText = "UPDATE Application SET dxt_network_id = @NetworkId WHERE application_id=1";
                // This parameter is not cleared after execution; the opening Clear of whichever
                // method runs next removes it.
                m_cmd.Parameters.Add(new SqlParameter("@NetworkId", SelectedNetworkId));

                m_cmd.ExecuteNonQuery();                
                // Zero affected rows, for example when the Application row is missing, still
                // returns true.
                bResult = true;
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);                
            }
            return bResult;
        }
        
        public string GetNetworkNameById(int NetworkId)
        {
            SqlDataReader thisReader = null;
            // The empty string comes back when no network has this id, its name is NULL, or the
            // query fails.
            string retName = "";
            try
            {
                m_cmd.Parameters.Clear();
                // network_id is matched exactly against the given id.
                m_cmd.CommandText = "SELECT network_name FROM DxtNetworks WHERE network_id = @NetworkId";
                m_cmd.Parameters.Add(new SqlParameter("@NetworkId", NetworkId));

                thisReader = m_cmd.ExecuteReader();
                while (thisReader.Read())
                {
                    if (!thisReader.IsDBNull(0))
                    {
                        retName = thisReader.GetString(0);
                    }
                }
                // The reader is closed before returning so m_cmd can run its next command.
                thisReader.Close();
            }
            catch (SqlException sqlEx)
            {
                ShowErrors(sqlEx);
            }
            return retName;
        }

        public bool DeleteNetwork(int SelectedNetworkId)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                // Only the DxtNetworks row is removed; Application.dxt_network_id is left as it
                // is. GetDefaultDxtNetwork can then still return the removed id, while
                // GetDefaultDxtNetworkName returns an empty string.
                m_cmd.CommandText = "DELETE FROM DxtNetworks WHERE network_id = @NetworkId";
                m_cmd.Parameters.Add(new SqlParameter("@NetworkId", SelectedNetworkId));

                m_cmd.ExecuteNonQuery();
                // True is returned even if no network had this id.
                bResult = true;
            }
            catch (SqlException sqlex)
            {
                ShowErrors(sqlex);
            }
            return bResult;
        }        

        /// <summary>
        /// Fills the table with altitude_use_toc and use_diverhub_baro_comp of the location's
        /// options, or of the project's defaults.
        /// </summary>
        public bool GetBaroCompensationChoices(int locationID, DataTable dataTable)
        {
            // Both public readers pass SQL whose single key is bound to @id, so one private helper
            // serves location rows and project default rows alike.
            return GetBaroCompensationChoices("SELECT altitude_use_toc, use_diverhub_baro_comp FROM BaroCompensationOption WHERE location_id=@id", locationID, dataTable);
        }

        public bool GetDefaultBaroCompensationChoices(int projectID, DataTable dataTable)
        {
            // This reads the same two flags from the project's default row instead of a location
            // row.
            return GetBaroCompensationChoices("SELECT altitude_use_toc, use_diverhub_baro_comp FROM DefaultBaroCompensationOption WHERE project_id=@id", projectID, dataTable);
        }

        public bool UpdateBaroCompensationChoices(int locationId, bool altitudeUseToc, bool useDiverHubBaroComp)
        {
            // Only these two flag columns change. The values written by
            // UpdateBaroCompensationOptions stay intact, and a missing location row means nothing
            // is updated.
            return UpdateBaroCompensationChoices("UPDATE BaroCompensationOption SET altitude_use_toc=@altitude_use_toc, use_diverhub_baro_comp=@use_diverhub_baro_comp WHERE location_id=@id",
                locationId, altitudeUseToc, useDiverHubBaroComp);
        }

        public bool UpdateDefaultBaroCompensationChoices(int projectId, bool altitudeUseToc, bool useDiverHubBaroComp)
        {
            // This is the project-level counterpart; every default row with this project_id
            // receives the two flags.
            return UpdateBaroCompensationChoices("UPDATE DefaultBaroCompensationOption SET altitude_use_toc=@altitude_use_toc, use_diverhub_baro_comp=@use_diverhub_baro_comp WHERE project_id=@id",
                projectId, altitudeUseToc, useDiverHubBaroComp);
        }

        private bool GetBaroCompensationChoices(string sql, int id, DataTable dataTable)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sql;
                m_cmd.Parameters.Add(new SqlParameter("@id", id));
                SqlDataAdapter objAdapter = new SqlDataAdapter(m_cmd);
                // Old rows are removed first, so the table reflects only the requested key after
                // Fill.
                dataTable.Clear();
                objAdapter.Fill(dataTable);
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlException objError)
            {
                ShowErrors(objError);
            }
            return false;
        }

        private bool UpdateBaroCompensationChoices(string sql, int id, bool altitudeUseToc, bool useDiverHubBaroComp)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sql;
                // The SqlParameter(string, object) constructor infers Bit for the bools and Int
                // for id. These three names must match the placeholders in sql, or SQL Server
                // rejects the statement.
                m_cmd.Parameters.Add(new SqlParameter("@altitude_use_toc", altitudeUseToc));
                m_cmd.Parameters.Add(new SqlParameter("@use_diverhub_baro_comp", useDiverHubBaroComp));
                m_cmd.Parameters.Add(new SqlParameter("@id", id));
                // Zero matching rows is not an error here: true is returned as long as no
                // SqlException occurs.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlException objError)
            {
                ShowErrors(objError);
            }
            return false;
        }
    }
}
