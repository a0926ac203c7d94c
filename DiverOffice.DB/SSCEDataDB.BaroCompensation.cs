/*
 * Reads and writes barometric compensation settings in a SQL Server Compact database, through one
 * command object, m_cmd, that every method here reuses. The settings live at two levels.
 * Per-location rows are in barocompensationoption, keyed by location_id. Per-project defaults are
 * in defaultbarocompensationoption, keyed by project_id, and also carry a barolocation_id. Other
 * methods read or update plot-setting units and ranges, load the vertical reference datum list,
 * and read quick-program settings. Each method sets m_cmd's text and parameters itself, so calls
 * must not overlap; any SqlCeException is passed to ShowErrors instead of being thrown to the
 * caller.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.Common;

 


namespace DiverOffice.DB
{
   public partial class SSCEDataDB : IDataDB
    {

        #region BaroCompensationOptions
        /// <summary>
        /// Looks up chart_min_max_unit in parametersplotsettings for one parameter type and returns
        /// it through unitId. The bool result only reports whether the query ran without a
        /// SqlCeException.
        /// </summary>
        public bool GetUnitIdFromDefaultPlotSettingsByParameterType(int parameterTypeId,out int unitId)
        {
            // Preset to -1 so the caller still gets a defined value when no row matches or the
            // query fails before the loop assigns it.
            unitId = -1;
            try
            {
                string sql;
                SqlCeDataReader objReader = null;
                sql = "SELECT  chart_min_max_unit From parametersplotsettings where parameter_type_id=" + parameterTypeId;
                // m_cmd is shared, so parameters left by an earlier call are removed before this
                // parameterless query runs.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sql;
                m_cmd.Prepare();
                objReader = m_cmd.ExecuteReader();
                // Every matching row overwrites unitId, so if several rows share the parameter
                // type, the last row read wins; with no rows, unitId stays -1.
                while (objReader.Read())
                {
                    unitId = (int)objReader["chart_min_max_unit"];
                }
                objReader.Close();
                // True is returned even when no row was found, so a caller must test unitId
                // against -1 to tell "not configured" from a real unit.
                return true;
            }
            catch (SqlCeException objError)
            {
                // On a database error the method reports it and returns false; unitId is then
                // still -1.
                ShowErrors(objError);
            }
            return false;
        }

        /// <summary>
        /// Writes new chart_min and chart_max values to every plot-settings row of the given
        /// parameter type. Note the argument order: max comes first, then min.
        /// </summary>
        public bool UpdatedefaultMinMax4PlotSettingsByParameterType(double max, double min, int parameterType)
        {
            try
            {
                // The parameter type is placed in the SQL text, while min and max travel as typed
                // Float parameters.
                m_cmd.CommandText = "UPDATE ParametersPlotSettings SET chart_min=@min, chart_max=@max WHERE parameter_type_id = " + parameterType;
                // Parameters are added without clearing first, so the shared command must arrive
                // here with no @min or @max already in its collection.
                m_cmd.Parameters.Add(new SqlCeParameter("@min", SqlDbType.Float));
                m_cmd.Parameters.Add(new SqlCeParameter("@max", SqlDbType.Float));
                m_cmd.Prepare();
                // Values are set after Prepare and narrowed from double to float. For example,
                // 3.14159265358979 is stored as about 3.141593, and a double beyond float range
                // becomes infinity.
                m_cmd.Parameters["@min"].Value = (float)min;
                m_cmd.Parameters["@max"].Value = (float)max;

                m_cmd.ExecuteNonQuery();
                // The parameters are cleared once the update has run, so the next method starts
                // from an empty collection.
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }
            return false;
        }

        /// <summary>
        /// Returns every vertical reference datum row sorted by display_order. On a SqlCeException
        /// the table that comes back is empty or partly filled, never null.
        /// </summary>
        public DataTable LoadAllVerticalReferenceDatum()
        {
            DataTable datatable = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT vertical_reference_datum_id, resource_name, display_order FROM VerticalReferenceDatum ORDER BY display_order";
                // The adapter wraps the shared command, so Fill runs exactly the SELECT set just
                // above.
                SqlCeDataAdapter objAdapter = new SqlCeDataAdapter(m_cmd);
                datatable.Clear();
                objAdapter.Fill(datatable);
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }
            return datatable;
        }


        /// <summary>
        /// Fills the caller's table with the barocompensationoption rows of one location. True
        /// means the query ran, even if it returned no rows; false means ShowErrors was called.
        /// </summary>
        public bool GetBaroCompensationOptions(int locationID, DataTable dataTable)
        {
            bool bSuccess = false;
            try
            {
                m_cmd.Parameters.Clear();

                // The column order here sets the column order of a freshly filled table. Callers
                // that read columns by index depend on it.
                m_cmd.CommandText = "SELECT baroCompensationOption_id ,\r\n" +
                  "\tlocation_id ,\r\n" +
                    "\tgravitytype ,\r\n" +
                    "\tgravity_unit_id ,\r\n" +
                   "\tgravity_value ,\r\n" +
                     "\tlatitude_value ,\r\n" +
                    "\tlatitude_unit_id ,\r\n" +
                    "\taltitude_value ,\r\n" +
                    "\taltitude_unit_id ,\r\n" +
                    "\tdensitytype ,\r\n" +
                    "\ttds_unit_id ,\r\n" +
                    "\ttds_value " +
                     " FROM barocompensationoption where location_id=" + locationID;
                SqlCeDataAdapter objAdapter = new SqlCeDataAdapter(m_cmd);
                // Clearing first ensures that rows from an earlier location do not remain mixed
                // with this location's rows.
                dataTable.Clear();

                objAdapter.Fill(dataTable);
                bSuccess = true;
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }
            return bSuccess;
        }

        /// <summary>
        /// Inserts a new per-location option row from the given values. It does not check whether
        /// the location already has a row, so the caller decides between this method and
        /// UpdateBaroCompensationOptions.
        /// </summary>
        public bool SaveBaroCompensationOptions(int locationId, int gravityType, int gravity_unit_id, double gravity_value, int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType, int tds_unit_id, double tds_value)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "INSERT barocompensationoption(location_id, gravitytype, gravity_unit_id,gravity_value\r\n" +
                ", latitude_unit_id, latitude_value, altitude_unit_id,altitude_value,densitytype,tds_unit_id,tds_value ) ";
                m_cmd.CommandText += " VALUES(@location_id, @gravitytype, @gravity_unit_id,@gravity_value\r\n" +
                ", @latitude_unit_id, @latitude_value, @altitude_unit_id,@altitude_value,@densitytype,@tds_unit_id,@tds_value)";

                //Create the parameters to build the row
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", SqlDbType.Int));
                // Key and unit or type fields are declared Int, and measured values are declared
                // Decimal, each with its own scale.
                m_cmd.Parameters.Add(new SqlCeParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_unit_id", SqlDbType.Int));
                // Precision 18 with scale 5 allows up to 18 digits, 5 of them after the decimal
                // point, for the gravity value.
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_unit_id", SqlDbType.Int));
                // Latitude and altitude below both use scale 4, so they keep four decimal places.
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_unit_id", SqlDbType.Int));
                // TDS uses scale 1, so it keeps a single decimal place.
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;




                // Prepare runs after every parameter's type, precision and scale is set, and
                // before any value is assigned.
                m_cmd.Prepare();

                //Populate the parameters with their values
                m_cmd.Parameters["@location_id"].Value = locationId;
                m_cmd.Parameters["@gravitytype"].Value = gravityType;
                m_cmd.Parameters["@gravity_unit_id"].Value = gravity_unit_id;
                // The double arguments are assigned to Decimal parameters, and the provider
                // converts them to the declared precision and scale.
                m_cmd.Parameters["@gravity_value"].Value = gravity_value;
                m_cmd.Parameters["@latitude_unit_id"].Value = latitude_unit_id;
                m_cmd.Parameters["@latitude_value"].Value = latitude_value;
                m_cmd.Parameters["@altitude_unit_id"].Value = altitude_unit_id;
                m_cmd.Parameters["@altitude_value"].Value = altitude_value;
                m_cmd.Parameters["@densitytype"].Value = densityType;
                m_cmd.Parameters["@tds_unit_id"].Value = tds_unit_id;
                m_cmd.Parameters["@tds_value"].Value = tds_value;
          
                // The insert happens here. Parameters are cleared only after it completes, so the
                // next call finds an empty collection.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }

            return true;
        }

        /// <summary>
        /// Overwrites every option column of the location's existing row. It does not insert a row
        /// when none exists.
        /// </summary>
        public bool UpdateBaroCompensationOptions(int locationId, int gravityType, int gravity_unit_id, double gravity_value,  int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType,  int tds_unit_id, double tds_value)
        {
            try
            {
                // location_id is set to the same value the WHERE clause matches, so the row keeps
                // its key.
                m_cmd.CommandText = "UPDATE barocompensationoption SET \r\nlocation_id=@location_id, gravitytype=@gravitytype, gravity_unit_id=@gravity_unit_id,gravity_value=@gravity_value\r\n" +
                ", latitude_unit_id=@latitude_unit_id, latitude_value=@latitude_value,\r\naltitude_unit_id=@altitude_unit_id,altitude_value=@altitude_value,\r\ndensitytype=@densitytype,tds_unit_id=@tds_unit_id,tds_value=@tds_value" +
                " WHERE location_id=" + locationId;
                //Create the parameters to build the row
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;




                // As in the insert, Prepare runs after all parameters are declared, and values are
                // bound afterward.
                m_cmd.Prepare();

                //Populate the parameters with their values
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

                // The affected-row count is not read. If no row matches the location, nothing
                // changes and the method still continues to its return.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }

            return true;
        }

        /// <summary>
        /// Removes every option row for the location. Deleting from a location that has no rows
        /// still succeeds and returns true.
        /// </summary>
        public bool DeleteBaroCompensationOptions(int locationID)
        {
            bool bSuccess = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "Delete from barocompensationoption where location_id="+locationID;
                m_cmd.ExecuteNonQuery();
                bSuccess = true;
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }
            return bSuccess;
        }

        #endregion

        #region DefaultBaroCompensationOptions

        /// <summary>
        /// Fills the caller's table with the project's default options. Unlike the per-location
        /// query, this one also returns barolocation_id.
        /// </summary>
        public bool GetDefaultBaroCompensationOptions(int projectID, DataTable dataTable)
        {
            bool bSuccess = false;
            try
            {
                m_cmd.Parameters.Clear();

                // barolocation_id is the third column and may hold NULL when the defaults were
                // saved without a baro location.
                m_cmd.CommandText = "SELECT baroCompensationOption_id ,\r\n" +
                    "\tproject_id ,\r\n" +
                      "    barolocation_id,\r\n" +
                    "\tgravitytype ,\r\n" +
                    "\tgravity_unit_id ,\r\n" +
                   "\tgravity_value ,\r\n" +
                     "\tlatitude_value ,\r\n" +
                    "\tlatitude_unit_id ,\r\n" +
                    "\taltitude_value ,\r\n" +
                    "\taltitude_unit_id ,\r\n" +
                    "\tdensitytype ,\r\n" +
                    "\ttds_unit_id ,\r\n" +
                    "\ttds_value " +
                     " FROM Defaultbarocompensationoption where project_id=" + projectID;
                SqlCeDataAdapter objAdapter = new SqlCeDataAdapter(m_cmd);
                // The table is emptied first, so it holds only this project's default rows after
                // Fill.
                dataTable.Clear();

                objAdapter.Fill(dataTable);
                bSuccess = true;
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }
            return bSuccess;
        }

        /// <summary>
        /// Inserts a project-level default row. barolocation_id accepts -1 to mean "no baro
        /// location."
        /// </summary>
        public bool SaveDefaultBaroCompensationOptions(int projectId, int barolocation_id, int gravityType, int gravity_unit_id, double gravity_value, int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType, int tds_unit_id, double tds_value)
        {
            try
            {
                m_cmd.Parameters.Clear();


                m_cmd.CommandText = "INSERT defaultbarocompensationoption(project_id,barolocation_id, gravitytype, gravity_unit_id,gravity_value\r\n" +
                ", latitude_unit_id, latitude_value, altitude_unit_id,altitude_value,densitytype,tds_unit_id,tds_value ) ";
                m_cmd.CommandText += " VALUES(@project_id,@barolocation_id, @gravitytype, @gravity_unit_id,@gravity_value\r\n" +
                ", @latitude_unit_id, @latitude_value, @altitude_unit_id,@altitude_value,@densitytype,@tds_unit_id,@tds_value)";

                //Create the parameters to build the row
                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", SqlDbType.Int));
                // barolocation_id is declared Int here but may be bound to DBNull below.
                m_cmd.Parameters.Add(new SqlCeParameter("@barolocation_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;


                m_cmd.Prepare();

                //Populate the parameters with their values
                m_cmd.Parameters["@project_id"].Value = projectId;
                // The -1 sentinel becomes SQL NULL. For example, barolocation_id -1 stores NULL,
                // while 7 stores 7.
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
              
                // The insert runs once all eleven values are bound; the parameters are then
                // cleared.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }

            return true;
        }

        /// <summary>
        /// Overwrites every default column of the project's row, including barolocation_id, which
        /// follows the same -1-to-NULL mapping as the insert.
        /// </summary>
        public bool UpdateDefaultBaroCompensationOptions(int projectId, int barolocation_id, int gravityType, int gravity_unit_id, double gravity_value, int latitude_unit_id, double latitude_value, int altitude_unit_id, double altitude_value, int densityType, int tds_unit_id, double tds_value)
        {
            try
            {


                // project_id is set to the value it is matched on, so the row stays attached to
                // the same project.
                m_cmd.CommandText = "UPDATE defaultbarocompensationoption SET \r\nproject_id=@project_id,barolocation_id=@barolocation_id, gravitytype=@gravitytype, gravity_unit_id=@gravity_unit_id,gravity_value=@gravity_value\r\n" +
                ", latitude_unit_id=@latitude_unit_id, latitude_value=@latitude_value,\r\naltitude_unit_id=@altitude_unit_id,altitude_value=@altitude_value,\r\ndensitytype=@densitytype,tds_unit_id=@tds_unit_id,tds_value=@tds_value" +
                " WHERE project_id=" + projectId;
                //Create the parameters to build the row
                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@barolocation_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@gravity_value", SqlDbType.Decimal));
                m_cmd.Parameters["@gravity_value"].Precision = 18;
                m_cmd.Parameters["@gravity_value"].Scale = 5;
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@latitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@latitude_value"].Precision = 18;
                m_cmd.Parameters["@latitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_value", SqlDbType.Decimal));
                m_cmd.Parameters["@altitude_value"].Precision = 18;
                m_cmd.Parameters["@altitude_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@densitytype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@tds_value", SqlDbType.Decimal));
                m_cmd.Parameters["@tds_value"].Precision = 18;
                m_cmd.Parameters["@tds_value"].Scale = 1;

                m_cmd.Prepare();

                //Populate the parameters with their values
                m_cmd.Parameters["@project_id"].Value = projectId;
                // Passing -1 here clears an existing baro-location link in the stored defaults to
                // NULL.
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

                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }

            return true;
        }
        /// <summary>
        /// Deletes the project's default option rows and reports whether the statement ran.
        /// </summary>
        public bool DeleteDefaultBaroCompensationOptions(int nProjectID)
        {
            bool bSuccess = false;
            SqlCeDataReader objReader = null;
           
            try
            {
                // Clear the parameters before running the next query
                m_cmd.Parameters.Clear();
                // UpdateLastProjectID(-1) runs first, inside the same try block. If it raises a
                // SqlCeException, the DELETE is skipped and the method returns false.
                UpdateLastProjectID(-1);
                // The project id is placed in the SQL text; every default row with that project_id
                // is removed.
                m_cmd.CommandText = "DELETE FROM defaultbarocompensationoption WHERE project_id = " + nProjectID;
                m_cmd.ExecuteNonQuery();

                bSuccess = true;
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
                
            }
            catch (Exception ex)
            {
                // Any other exception is caught here and its message read into a local variable,
                // so nothing reaches the caller and the method returns false.
                string err = ex.Message;
            }
            finally
            {
                if (objReader != null)
                {
                    objReader.Close();
                }
            }
            return bSuccess;
        }

        #endregion


        #region QuickProgramSettings
        /// <summary>
        /// Fills the caller's table with the project's quick-program settings: sample method and
        /// rate fields, syncdivertime, inputmpnametype, the barometric pressure with its unit, and
        /// latestcsv.
        /// </summary>
        public bool GetQuickProgramSettings(int projectID, DataTable dataTable)
        {
            bool bSuccess = false;
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT QuickProgramSettings_id ,\r\n" +
                    "\tproject_id ,\r\n" +
                      "    samplemethodrate,\r\n" +
                    "\tsamplemethodrateunit ,\r\n" +
                    "\tsamplemethodvalue ,\r\n" +
                    "\tsyncdivertime ,\r\n" +
                   "\tinputmpnametype ,\r\n" +
                     "\tbarometricpressure ,\r\n" +
                     "\tbarometricpressureunit,\r\n" +
                     "    latestcsv" +
                     " FROM QuickProgramSettings where project_id=" + projectID;
                SqlCeDataAdapter objAdapter = new SqlCeDataAdapter(m_cmd);
                // Old rows are cleared so the table reflects only the requested project.
                dataTable.Clear();

                objAdapter.Fill(dataTable);
                bSuccess = true;
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }
            return bSuccess;
        }

        /// <summary>
        /// Fills the table with altitude_use_toc and use_diverhub_baro_comp of the location's
        /// options, or of the project's defaults.
        /// </summary>
        public bool GetBaroCompensationChoices(int locationID, DataTable dataTable)
        {
            // Passes the location-keyed query to the private helper, which binds locationID as
            // @id.
            return GetBaroCompensationChoices("SELECT altitude_use_toc, use_diverhub_baro_comp FROM BaroCompensationOption WHERE location_id=@id", locationID, dataTable);
        }

        public bool GetDefaultBaroCompensationChoices(int projectID, DataTable dataTable)
        {
            return GetBaroCompensationChoices("SELECT altitude_use_toc, use_diverhub_baro_comp FROM DefaultBaroCompensationOption WHERE project_id=@id", projectID, dataTable);
        }

        /// <summary>
        /// Changes only the two flag columns of the location's row and leaves its other stored
        /// options untouched.
        /// </summary>
        public bool UpdateBaroCompensationChoices(int locationId, bool altitudeUseToc, bool useDiverHubBaroComp)
        {
            return UpdateBaroCompensationChoices("UPDATE BaroCompensationOption SET altitude_use_toc=@altitude_use_toc, use_diverhub_baro_comp=@use_diverhub_baro_comp WHERE location_id=@id",
                locationId, altitudeUseToc, useDiverHubBaroComp);
        }

        /// <summary>
        /// Same two-flag update, applied to the project's default row.
        /// </summary>
        public bool UpdateDefaultBaroCompensationChoices(int projectId, bool altitudeUseToc, bool useDiverHubBaroComp)
        {
            return UpdateBaroCompensationChoices("UPDATE DefaultBaroCompensationOption SET altitude_use_toc=@altitude_use_toc, use_diverhub_baro_comp=@use_diverhub_baro_comp WHERE project_id=@id",
                projectId, altitudeUseToc, useDiverHubBaroComp);
        }

        private bool GetBaroCompensationChoices(string sql, int id, DataTable dataTable)
        {
            try
            {
                // Parameters are cleared both before and after the fill, so the shared command is
                // left empty for the next caller on success.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sql;
                // The parameter type is inferred from the int value, so @id is sent as an integer.
                m_cmd.Parameters.Add(new SqlCeParameter("@id", id));
                SqlCeDataAdapter objAdapter = new SqlCeDataAdapter(m_cmd);
                dataTable.Clear();
                // A missing row gives an empty table and still returns true; false comes only from
                // a SqlCeException.
                objAdapter.Fill(dataTable);
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlCeException objError)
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
                // The bool values fix each parameter's type from the value itself; no explicit
                // SqlDbType is given.
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_use_toc", altitudeUseToc));
                m_cmd.Parameters.Add(new SqlCeParameter("@use_diverhub_baro_comp", useDiverHubBaroComp));
                m_cmd.Parameters.Add(new SqlCeParameter("@id", id));
                // The affected-row count is not checked, so true means the statement ran, not that
                // a row changed.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlCeException objError)
            {
                ShowErrors(objError);
            }
            return false;
        }

        #endregion
    }
}
