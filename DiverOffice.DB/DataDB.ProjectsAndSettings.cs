/*
 * Reads and writes application settings, projects, languages, logger settings per location, DXT
 * filters and unit lookup tables in a SQL Server database, as one part of the partial DataDB
 * class. Every method reuses the single shared command m_cmd. Each one first clears its parameters
 * and replaces its text, so nothing from the previous call carries over. A SqlException is caught
 * and passed to ShowErrors. If ShowErrors returns, the method falls back to a value such as -1,
 * false, null, 0, an empty string or a built-in default. Global settings are kept in the
 * Application row whose application_id is 1, and that row is addressed directly by the SQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DiverOffice.DB
{
    public partial class DataDB : IDataDB, IDisposable
	{
        #region Location Loggger Settings

        /// <summary>
        /// Inserts one logger configuration row for a location and returns the identity value that
        /// GetNewIdentity reports afterwards. When the insert fails with a SqlException, the error
        /// is passed to ShowErrors, which throws; when it returns (a lost connection), -1 is returned.
        /// </summary>
        public int CreateLocationLoggerSettings(int locationId, int loggerId, DateTime startTime, 
            String sampleMode, String sampleRate, int altitudeValue, String altitudeUnit, 
            double pressureRange, String pressureRangeUnit, 
            double conductivityRange, String conductivityUnit, String conductivityType, 
            String firmwareVersion, DateTime dateTimeLastUpdate, int capacity)
        {
            // The insert and the identity lookup are separate steps; GetNewIdentity is reached
            // only after the insert has finished without a SqlException.
            try
            {
                // m_cmd is shared by every method of the class, so parameters left over from an
                // earlier call must be removed before this command's parameters are declared.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = 
                    "INSERT LocationLoggerSettings (location_id, logger_id " +
                    ", start_time " +
                    ", sample_mode " +
                    ", sample_rate " +
                    ", altitude " +
                    ", altitude_unit " +
                    ", pressure_range_value " +
                    ", pressure_range_unit " +
                    ", conductivity_range_value " +
                    ", conductivity_range_unit " +
                    ", conductivity_type  " +
                    ", firmware_version  " +
                    ", date_time_last_update " +
                    ", capacity " +
                    ") VALUES (@location_id, @logger_id, @start_time, @sample_mode, @sample_rate" +
                    ", @altitude, @altitude_unit" +
                    ", @pressure_range, @pressure_range_unit" +
                    ", @conductivity_range, @conductivity_range_unit, @conductivity_type" +
                    ", @firmware_version, @date_time_last_update" +
                    ", @capacity" +
                    ")";

                // The parameters are declared with explicit types and sizes before Prepare, and
                // their values are filled in only after Prepare.
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@logger_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@sample_mode", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlParameter("@sample_rate", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlParameter("@altitude", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@altitude_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@pressure_range", SqlDbType.Decimal));
                // SqlCommand.Prepare needs Precision and Scale on decimal parameters. Precision 10
                // with scale 4 holds up to six digits before the point and four after, for example
                // 123456.7890.
                m_cmd.Parameters["@pressure_range"].Precision = 10;
                m_cmd.Parameters["@pressure_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@pressure_range_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@conductivity_range", SqlDbType.Decimal));
                m_cmd.Parameters["@conductivity_range"].Precision = 10;
                m_cmd.Parameters["@conductivity_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@conductivity_range_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@conductivity_type", SqlDbType.NVarChar, 1));
                m_cmd.Parameters.Add(new SqlParameter("@firmware_version", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@date_time_last_update", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@capacity", SqlDbType.Int));
                // Prepare runs once the SQL text and every parameter definition are in place; the
                // values assigned afterwards go into the prepared statement.
                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationId;
                m_cmd.Parameters["@logger_id"].Value = loggerId;
                // DateTime.MinValue (year 1) lies before the first date that the SQL datetime type
                // accepts (1753), so it serves as the "no start time" marker and is stored as
                // NULL. dateTimeLastUpdate gets no such mapping and is written as given.
                if (startTime != DateTime.MinValue)
                    m_cmd.Parameters["@start_time"].Value = startTime;
                else
                    m_cmd.Parameters["@start_time"].Value = DBNull.Value;
                m_cmd.Parameters["@sample_mode"].Value = sampleMode;
                m_cmd.Parameters["@sample_rate"].Value = sampleRate;
                m_cmd.Parameters["@altitude"].Value = altitudeValue;
                m_cmd.Parameters["@altitude_unit"].Value = altitudeUnit;
                // The double values are passed to Decimal(10,4) parameters and are converted when
                // the command is sent.
                m_cmd.Parameters["@pressure_range"].Value = pressureRange;
                m_cmd.Parameters["@pressure_range_unit"].Value = pressureRangeUnit;
                m_cmd.Parameters["@conductivity_range"].Value = conductivityRange;
                m_cmd.Parameters["@conductivity_range_unit"].Value = conductivityUnit;
                m_cmd.Parameters["@conductivity_type"].Value = conductivityType;
                m_cmd.Parameters["@firmware_version"].Value = firmwareVersion;
                m_cmd.Parameters["@date_time_last_update"].Value = dateTimeLastUpdate;
                m_cmd.Parameters["@capacity"].Value = capacity;

                // An insert error surfaces here as a SqlException, which skips the clear below and
                // the identity lookup.
                m_cmd.ExecuteNonQuery();
                // Clearing after the insert leaves no parameters on the shared command, which
                // GetNewIdentity then runs on.
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                // If ShowErrors returns instead of throwing, -1 is the identity value the caller
                // sees for a failed insert.
                ShowErrors(ex);
                return -1;
            }

            // A failed insert has already returned -1 from the catch block.
            return GetNewIdentity();
        }

        /// <summary>
        /// Returns logger setting for location
        /// </summary>
        public DataTable GetLocationLoggerSettingsById(int locationSettingsId)
        {
            // The id is written straight into a SQL condition that GetLocationLoggerSettings
            // appends after "AND". With id 7 the condition reads
            // "LocationLoggerSettings.location_logger_settings_id = 7".
            String parameter = "  LocationLoggerSettings.location_logger_settings_id = " + locationSettingsId;

            return GetLocationLoggerSettings(parameter);
        }

        /// <summary>
        /// Returns every settings row stored for the location, each joined with its logger's serial
        /// number and type. The result is an empty table if there are none, or null after a
        /// SqlException that ShowErrors lets through.
        /// </summary>
        public DataTable GetLocationLoggerSettingsByLocation(int locationId)
        {
            // The same appended-condition scheme as the lookup by settings id, filtering on
            // location_id instead. Location 3 gives "LocationLoggerSettings.location_id = 3".
            String parameter = "  LocationLoggerSettings.location_id = " + locationId;

            return GetLocationLoggerSettings(parameter);
        }

        /// <summary>
        /// Shared query behind both public lookups. The caller supplies the final WHERE condition
        /// as raw SQL text. The result is a new DataTable, or null when a SqlException occurred and
        /// ShowErrors returned.
        /// </summary>
        private DataTable GetLocationLoggerSettings(String parameter)
        {
            DataTable dt = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                // The WHERE clause joins the two tables on logger_id, so a settings row whose
                // logger is missing from Loggers is left out of the result.
                m_cmd.CommandText = "SELECT " +
                    "  LocationLoggerSettings.location_logger_settings_id, " +
                    "  LocationLoggerSettings.location_id, " +
                    "  LocationLoggerSettings.logger_id, " +
                    "  LocationLoggerSettings.start_time, " +
                    "  LocationLoggerSettings.sample_mode, " +
                    "  LocationLoggerSettings.sample_rate, " +
                    "  LocationLoggerSettings.altitude, " +
                    "  LocationLoggerSettings.altitude_unit, " +
                    "  LocationLoggerSettings.pressure_range_value, " +
                    "  LocationLoggerSettings.pressure_range_unit, " +
                    "  LocationLoggerSettings.conductivity_range_value, " +
                    "  LocationLoggerSettings.conductivity_range_unit, " +
                    "  LocationLoggerSettings.conductivity_type, " +
                    "  LocationLoggerSettings.firmware_version, " +
                    "  LocationLoggerSettings.date_time_last_update, " +
                    "  LocationLoggerSettings.capacity, " +
                    "  Loggers.serial_number, " +
                    "  Loggers.logger_type_id " +
                    "FROM " +
                    "  LocationLoggerSettings, " +
                    "  Loggers " +
                    " WHERE " +
                    "  Loggers.Logger_id = LocationLoggerSettings.Logger_id AND " + parameter;

                // The adapter runs m_cmd as its select command and opens no connection of its own
                // beyond what the command already holds.
                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dt.Clear();
                da.Fill(dt);

            }
            catch (SqlException ex)
            {
                // Setting dt to null before ShowErrors means that callers receive null, not a
                // partly filled table, whenever the query failed and ShowErrors returned.
                dt = null;
                ShowErrors(ex);
            }

            return dt;
        }

        /// <summary>
        /// Removes all settings rows for the location in one statement. A location with no rows
        /// still returns true, because deleting zero rows raises no error.
        /// </summary>
        public bool DeleteLocationLoggerSettings(int locationID)
        {
            bool bSuccess = true;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "DELETE FROM LocationLoggerSettings WHERE location_id=@location_id";

                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;

                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                bSuccess = false;
                ShowErrors(ex);
            }

            // The result is false only when a SqlException was caught and ShowErrors returned.
            return bSuccess;
        }


        #endregion 

		#region Languages

		/// <summary>
		/// Fills the caller's table in place, so the caller owns the table and any columns it
		/// defined beforehand. The table is cleared first, so rows from an earlier call do not pile
		/// up.
		/// </summary>
		public void GetLanguageList(DataTable languageList)
		{
			try
			{
				m_cmd.Parameters.Clear();
				// The row with language_id 0 is excluded, and the remaining rows are sorted by
				// name.
				m_cmd.CommandText = "SELECT language_id, name, extension from Language where language_id <> 0 order by name";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				languageList.Clear();
				da.Fill(languageList);
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		/// <summary>
		/// Returns the language_id stored in the Application row. The result is -1 when there is no
		/// row, the column is NULL, or a SqlException was handled.
		/// </summary>
		public int GetCurrentLanguage()
		{
			SqlDataReader rd = null;
			int lang = -1;
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT language_id FROM Application WHERE application_id=1";

				rd = m_cmd.ExecuteReader();
				// The loop keeps the last non-null value read. Only the application_id 1 row is
				// selected, so at most that row's value is used.
				while (rd.Read())
				{
					if (rd.IsDBNull(0) == false)
						lang = rd.GetInt32(0);
				}
				rd.Close();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return lang;
		}

		/// <summary>
		/// Returns true only when the update ran without a SqlException. Updating zero rows still
		/// counts as success.
		/// </summary>
		public bool UpdateCurrentLanguage(int languageID)
		{
			bool ret = false;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Application SET language_id=" + languageID + " WHERE application_id=1";
				m_cmd.ExecuteNonQuery();
				ret = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return ret;
		}

		#endregion

		#region Projects

		/// <summary>
		/// Fills the caller's table with project ids and names, sorted by name, after clearing it.
		/// </summary>
		public void GetProjectList(DataTable iDT)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT project_id, project_name FROM Projects ORDER BY project_name";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				iDT.Clear();
				da.Fill(iDT);
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		/// <summary>
		/// Clears the remembered last project before deleting. Because UpdateLastProjectID runs on
		/// the same m_cmd, it must be called before the DELETE text is set, or it would replace
		/// that text.
		/// </summary>
		public void DeleteProject(int nProjectID)
		{
			SqlDataReader rd = null;
			try
			{
				m_cmd.Parameters.Clear();
				// A negative id stores NULL in last_project_id, so GetLastProjectID returns -1
				// afterwards.
				UpdateLastProjectID(-1);
				// The project id is concatenated into the statement as a number, so no parameters
				// are needed here.
				m_cmd.CommandText = "DELETE FROM Projects WHERE project_id = " + nProjectID;
				m_cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			catch (Exception e)
			{
				String msg = e.Message;
			}
			finally
			{
				if (rd != null) rd.Close();
			}
		}

		/// <summary>
		/// Loads one project's settings into the caller's table. The columns come in the order of
		/// the SELECT list below, and callers that read by position depend on that order.
		/// </summary>
		public bool GetProject(int nProjectID, DataTable dtCurrentProject)
		{
			bool ret = false;
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT project_name, file_name_format_id1, file_name_format_id2, file_name_format_id3, "
										+ " project_folder, export_on_download, export_MON, export_CSV, export_NITG, export_DAT, vertical_reference_datum_id, project_time_type "
										+ " FROM Projects where project_id =" + nProjectID;

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				dtCurrentProject.Clear();
				da.Fill(dtCurrentProject);
				// The result is true even when no project matched; the caller has to check the row
				// count of dtCurrentProject to tell a missing project from a found one.
				ret = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return ret;
		}

		/// <summary>
		/// Refuses to create a project when the database reports more than 95 percent used.
		/// DataBaseFullDBException is not a SqlException, so it passes out of this method to the
		/// caller. Insert errors go to ShowErrors; when it returns (a lost connection), the method
		/// returns false with projectID set to -1.
		/// </summary>
		public bool SaveNewProject(out int projectID, string projectName, string projectFolder,
						int fileNameFormatID1, int fileNameFormatID2, int fileNameFormatID3,
						bool exportOnDownload, bool exportDAT, bool exportMON, bool exportCSV, bool exportNITG,
						int verticalReferenceDatumID, int projectTimeType)
		{
			try
			{
                // isDBAlmostFull reports the percentage of the database in use through its out
                // parameter. The check is strictly greater than 95, so 95.0 still allows the
                // insert and 95.1 does not.
                double used;
                isDBAlmostFull(out used);
                if (used > 95)
                {
                    // SqlException is sealed, so this exception cannot be one, and the catch below
                    // does not stop it; it leaves the method before projectID is assigned.
                    throw new DataBaseFullDBException();
                }
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "INSERT Projects" +
					"(project_name, file_name_format_id1, file_name_format_id2, file_name_format_id3, " +
					" project_folder, export_on_download, export_MON, export_CSV, export_NITG, export_DAT, vertical_reference_datum_id, project_time_type) " +
					" VALUES" +
					"(@project_name, @file_name_format_id1, @file_name_format_id2, @file_name_format_id3, " +
					" @project_folder, @export_on_download, @export_MON, @export_CSV, @export_NITG, @export_DAT, " +
					" @vertical_reference_datum_id, @project_time_type)";

				m_cmd.Parameters.Add(new SqlParameter("@project_name", SqlDbType.NVarChar, 100));
				m_cmd.Parameters.Add(new SqlParameter("@file_name_format_id1", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@file_name_format_id2", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@file_name_format_id3", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@project_folder", SqlDbType.NVarChar, 250));
				m_cmd.Parameters.Add(new SqlParameter("@export_on_download", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_MON", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_CSV", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_NITG", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_DAT", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@vertical_reference_datum_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@project_time_type", SqlDbType.Int));
				// Prepare runs after all twelve parameters are declared with their types and
				// sizes, and before any value is set.
				m_cmd.Prepare();

				m_cmd.Parameters["@project_name"].Value = projectName;
				m_cmd.Parameters["@file_name_format_id1"].Value = fileNameFormatID1;
				m_cmd.Parameters["@file_name_format_id2"].Value = fileNameFormatID2;
				m_cmd.Parameters["@file_name_format_id3"].Value = fileNameFormatID3;
				m_cmd.Parameters["@project_folder"].Value = projectFolder;
				m_cmd.Parameters["@export_on_download"].Value = exportOnDownload;
				m_cmd.Parameters["@export_MON"].Value = exportMON;
				m_cmd.Parameters["@export_CSV"].Value = exportCSV;
				m_cmd.Parameters["@export_NITG"].Value = exportNITG;
				m_cmd.Parameters["@export_DAT"].Value = exportDAT;
				m_cmd.Parameters["@vertical_reference_datum_id"].Value = verticalReferenceDatumID;
				m_cmd.Parameters["@project_time_type"].Value = projectTimeType;

				m_cmd.ExecuteNonQuery();
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
				// The out parameter must be assigned on every normal return. -1 marks that no
				// project was created.
				projectID = -1;
				return false;
			}
			// The new project's id is read through GetNewIdentity only after the insert has
			// succeeded and the shared command's parameters have been cleared.
			projectID = GetNewIdentity();
			return true;
		}

		/// <summary>
		/// Overwrites every stored project setting except the name for the row with the given
		/// projectID. The name is changed only through RenameProject.
		/// </summary>
		public bool SaveExistingProject(int projectID, string projectName, string projectFolder,
						int fileNameFormatID1, int fileNameFormatID2, int fileNameFormatID3,
						bool exportOnDownload, bool exportDAT, bool exportMON, bool exportCSV, bool exportNITG,
						int verticalReferenceDatumID, int ProjectTimeType)
		{
			try
			{
				m_cmd.Parameters.Clear();
				// The WHERE clause is the last parameter in the text, and @project_id is declared
				// last among the parameters, so the definitions follow the order of the SQL.
				m_cmd.CommandText = "UPDATE Projects SET" +
					" file_name_format_id1=@file_name_format_id1, " +
					" file_name_format_id2=@file_name_format_id2, " +
					" file_name_format_id3=@file_name_format_id3, " +
					" project_folder=@project_folder, " +
					" export_on_download=@export_on_download," +
					" export_MON=@export_MON, " +
					" export_CSV=@export_CSV, " +
					" export_NITG=@export_NITG, " +
					" export_DAT=@export_DAT, " +
					" vertical_reference_datum_id=@vertical_reference_datum_id, " +
					" project_time_type=@project_time_type " +
					" WHERE project_id=@project_id";


				m_cmd.Parameters.Add(new SqlParameter("@file_name_format_id1", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@file_name_format_id2", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@file_name_format_id3", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@project_folder", SqlDbType.NVarChar, 250));
				m_cmd.Parameters.Add(new SqlParameter("@export_on_download", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_MON", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_CSV", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_NITG", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@export_DAT", SqlDbType.Bit));
				m_cmd.Parameters.Add(new SqlParameter("@vertical_reference_datum_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@project_time_type", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));
				m_cmd.Prepare();

				m_cmd.Parameters["@file_name_format_id1"].Value = fileNameFormatID1;
				m_cmd.Parameters["@file_name_format_id2"].Value = fileNameFormatID2;
				m_cmd.Parameters["@file_name_format_id3"].Value = fileNameFormatID3;
				m_cmd.Parameters["@project_folder"].Value = projectFolder;
				m_cmd.Parameters["@export_on_download"].Value = exportOnDownload;
				m_cmd.Parameters["@export_MON"].Value = exportMON;
				m_cmd.Parameters["@export_CSV"].Value = exportCSV;
				m_cmd.Parameters["@export_NITG"].Value = exportNITG;
				m_cmd.Parameters["@export_DAT"].Value = exportDAT;
				m_cmd.Parameters["@vertical_reference_datum_id"].Value = verticalReferenceDatumID;
				m_cmd.Parameters["@project_time_type"].Value = ProjectTimeType;
				// If no project has this id, the update changes zero rows and raises no exception.
				m_cmd.Parameters["@project_id"].Value = projectID;

				m_cmd.ExecuteNonQuery();
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return true;
		}

		/// <summary>
		/// Writes a new name for the project; SaveExistingProject leaves the name as it is.
		/// </summary>
		public bool RenameProject(int projectID, string projectName)
		{
			// Unlike the longer save methods, this one sets the parameter values directly without
			// calling Prepare.
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Projects SET project_name=@project_name WHERE project_id=@project_id";
				m_cmd.Parameters.Add(new SqlParameter("@project_name", SqlDbType.NVarChar, 100));
				m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));
				m_cmd.Parameters["@project_name"].Value = projectName;
				m_cmd.Parameters["@project_id"].Value = projectID;
				m_cmd.ExecuteNonQuery();
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads three export and merge columns of one project into the caller's table, which is
		/// cleared first. The result is false only after a SqlException that ShowErrors returns
		/// from.
		/// </summary>
		public bool GetProjectXlsxAndMerge(int projectID, DataTable dtProject)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT export_XLSX, export_XLSX_columns, merge_time_series FROM Projects WHERE project_id=@project_id";
				// Parameters.Add returns the new parameter, so its Value can be set in the same
				// statement.
				m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int)).Value = projectID;
				dtProject.Clear();
				new SqlDataAdapter(m_cmd).Fill(dtProject);
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the three export and merge settings of one project. xlsxColumns is bound as
		/// NVarChar with size 50.
		/// </summary>
		public bool SaveProjectXlsxAndMerge(int projectID, bool exportXLSX, string xlsxColumns, int mergeTimeSeries)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Projects SET export_XLSX=@export_XLSX, export_XLSX_columns=@export_XLSX_columns, merge_time_series=@merge_time_series WHERE project_id=@project_id";
				m_cmd.Parameters.Add(new SqlParameter("@export_XLSX", SqlDbType.Bit)).Value = exportXLSX;
				m_cmd.Parameters.Add(new SqlParameter("@export_XLSX_columns", SqlDbType.NVarChar, 50)).Value = xlsxColumns;
				m_cmd.Parameters.Add(new SqlParameter("@merge_time_series", SqlDbType.Int)).Value = mergeTimeSeries;
				m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int)).Value = projectID;
				m_cmd.ExecuteNonQuery();
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the hub-related columns of one project into the caller's table, using the same
		/// clear-then-fill pattern as GetProjectXlsxAndMerge.
		/// </summary>
		public bool GetProjectDiverHub(int projectID, DataTable dtProject)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT diver_hub_project, diver_hub_uid, diver_hub_ftp_username, diver_hub_ftp_password FROM Projects WHERE project_id=@project_id";
				m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int)).Value = projectID;
				dtProject.Clear();
				new SqlDataAdapter(m_cmd).Fill(dtProject);
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the four hub-related project columns in one UPDATE, each bound as a typed
		/// NVarChar parameter with a fixed size.
		/// </summary>
		public bool SaveProjectDiverHub(int projectID, string diverHubProject, string diverHubUid, string ftpUsername, string ftpPassword)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Projects SET diver_hub_project=@diver_hub_project, diver_hub_uid=@diver_hub_uid, diver_hub_ftp_username=@diver_hub_ftp_username, diver_hub_ftp_password=@diver_hub_ftp_password WHERE project_id=@project_id";
				m_cmd.Parameters.Add(new SqlParameter("@diver_hub_project", SqlDbType.NVarChar, 100)).Value = diverHubProject;
				m_cmd.Parameters.Add(new SqlParameter("@diver_hub_uid", SqlDbType.NVarChar, 100)).Value = diverHubUid;
				m_cmd.Parameters.Add(new SqlParameter("@diver_hub_ftp_username", SqlDbType.NVarChar, 100)).Value = ftpUsername;
				m_cmd.Parameters.Add(new SqlParameter("@diver_hub_ftp_password", SqlDbType.NVarChar, 250)).Value = ftpPassword;
				m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int)).Value = projectID;
				m_cmd.ExecuteNonQuery();
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the ID of the project last selected by the user
		/// </summary>
		/// <returns>The id of the last selected project or -1 if no project is selected</returns>
		public int GetLastProjectID()
		{
			SqlDataReader rd = null;
			int lastProjectId = -1;
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT last_project_id FROM Application WHERE application_id=1";

				rd = m_cmd.ExecuteReader();
				// Reads only the application_id 1 row. A NULL column leaves the -1 default, which
				// is how a cleared last project is reported.
				while (rd.Read())
				{
					if (rd.IsDBNull(0) == false)
						lastProjectId = rd.GetInt32(0);
				}
				rd.Close();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return lastProjectId;
		}

		/// <summary>
		/// Records which project was last selected. Any negative argument, not just -1, stores
		/// NULL.
		/// </summary>
		public void UpdateLastProjectID(int nLastProjectID)
		{
			try
			{
				m_cmd.Parameters.Clear();
				// NULL is written as a literal in the SQL rather than as a parameter value, so no
				// parameter is needed in either branch.
				if (nLastProjectID < 0)
        {
          m_cmd.CommandText = "UPDATE Application SET last_project_id = null WHERE application_id = 1";
        }
				else
				{
        	// The id is concatenated as a number. Project 12 gives "UPDATE Application SET
        	// last_project_id=12 WHERE application_id=1".
        	m_cmd.CommandText = "UPDATE Application SET last_project_id=" + nLastProjectID + " WHERE application_id=1";
				}
				
				m_cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		#endregion

		#region Application settings

		/// <summary>
		/// Returns the stored wake-up session value, falling back to 30.
		/// </summary>
		public int GetDgsWakeUpSession()
		{
			SqlDataReader rd = null;
			int dgsWakeUpSession = -1;
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT dgs_WakeUpSession FROM Application WHERE application_id=1";

				rd = m_cmd.ExecuteReader();
				while (rd.Read())
				{
					if (rd.IsDBNull(0) == false)
						dgsWakeUpSession = rd.GetInt32(0);
				}
				rd.Close();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			// -1 at this point covers three cases: no row, a NULL column, or a handled
			// SqlException. A value of -1 actually stored in the table also ends up here and is
			// returned as 30.
			if (dgsWakeUpSession == -1)
			{
				dgsWakeUpSession = 30;
			}

			return dgsWakeUpSession;
		}

		public void SetDgsWakeUpSession(int dgsWakeUpSession)
		{
			try
			{
				m_cmd.Parameters.Clear();
				// The value is concatenated into the SQL as a number; SetDgsWakeUpSession(45)
				// sends "dgs_WakeUpSession =45".
				m_cmd.CommandText = "UPDATE Application SET dgs_WakeUpSession =" + dgsWakeUpSession + " WHERE application_id=1";
				m_cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}
		/// <summary>
		/// Same pattern as GetDgsWakeUpSession, but with a default of 60.
		/// </summary>
		public int GetDgsCommunicationSession()
		{
			SqlDataReader rd = null;
			int dgsCommunicationSession = -1;
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT dgs_CommunicationSession FROM Application WHERE application_id=1";

				rd = m_cmd.ExecuteReader();
				while (rd.Read())
				{
					if (rd.IsDBNull(0) == false)
						dgsCommunicationSession = rd.GetInt32(0);
				}
				rd.Close();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			// As in GetDgsWakeUpSession, a missing row, a NULL column, a handled error or a stored
			// -1 all yield the default, which here is 60.
			if (dgsCommunicationSession == -1)
			{
				dgsCommunicationSession = 60;
			}
			return dgsCommunicationSession;
		}

		public void SetDgsCommunicationSession(int dgsCommunicationSession)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Application SET dgs_CommunicationSession =" + dgsCommunicationSession + " WHERE application_id=1";
				m_cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		/// <summary>
		/// ExecuteScalar returns the first column of the first row. If no row exists it returns
		/// null, which Convert.ToInt32 turns into 0, the same value returned after a handled
		/// SqlException.
		/// </summary>
		public int GetMaxBaudRateForDataDownload()
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT max_baud_rate_data_download FROM Application WHERE application_id=1";
				return Convert.ToInt32(m_cmd.ExecuteScalar());
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return 0;
		}

		public void SetMaxBaudRateForDataDownload(int baudRate)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Application SET max_baud_rate_data_download=@baud_rate WHERE application_id=1";
				// AddWithValue infers the parameter type from the .NET value, which here is an
				// int.
				m_cmd.Parameters.AddWithValue("@baud_rate", baudRate);
				m_cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		/// <summary>
		/// Convert.ToString turns both a missing row (null) and a NULL column (DBNull) into an
		/// empty string, so an empty result cannot be told apart from a handled error.
		/// </summary>
		public string GetDiverHubUsername()
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT diver_hub_username FROM Application WHERE application_id=1";
				return Convert.ToString(m_cmd.ExecuteScalar());
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Same empty-string behaviour as GetDiverHubUsername, applied to the password column.
		/// </summary>
		public string GetDiverHubPassword()
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT diver_hub_password FROM Application WHERE application_id=1";
				return Convert.ToString(m_cmd.ExecuteScalar());
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Both values are written in one UPDATE. AddWithValue infers an NVarChar parameter from
		/// each string.
		/// </summary>
		public void SetDiverHubUsernamePassword(string username, string password)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Application SET diver_hub_username=@username, diver_hub_password=@password WHERE application_id=1";
				m_cmd.Parameters.AddWithValue("@username", username);
				m_cmd.Parameters.AddWithValue("@password", password);
				m_cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		/// <summary>
		/// Fills the caller's table with all stored MAC addresses in ascending order, after
		/// clearing it.
		/// </summary>
		public void GetDxtFilterList(DataTable dxtFilterList)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT mac_address FROM DxtFilters ORDER BY mac_address";
				dxtFilterList.Clear();
				new SqlDataAdapter(m_cmd).Fill(dxtFilterList);
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		/// <summary>
		/// Inserts one MAC address and returns false only when a SqlException was caught and
		/// ShowErrors returned.
		/// </summary>
		public bool AddDxtFilter(string macAddress)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "INSERT INTO DxtFilters (mac_address) VALUES (@mac_address)";
				m_cmd.Parameters.AddWithValue("@mac_address", macAddress);
				m_cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Renames a filter entry by matching its current MAC address exactly.
		/// </summary>
		public bool UpdateDxtFilter(string currentMacAddress, string newMacAddress)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE DxtFilters SET mac_address=@new_mac_address WHERE mac_address=@mac_address";
				m_cmd.Parameters.AddWithValue("@new_mac_address", newMacAddress);
				m_cmd.Parameters.AddWithValue("@mac_address", currentMacAddress);
				// ExecuteNonQuery returns the number of rows changed. A currentMacAddress that
				// matches nothing changes 0 rows and gives false, the same as a handled
				// SqlException.
				return m_cmd.ExecuteNonQuery() > 0;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return false;
		}
		#endregion Application settings

		#region Applications Units

		/// <summary>
		/// Saves ten unit ids to the Application row. Latitude, gravity, density and TDS units are
		/// read by GetApplicationUnits but are not written here.
		/// </summary>
		public void SaveApplicationUnits(int nLengthUnit, int nDiverPressureUnit, int nTemperatureUnit,
										 int nConductivityUnit, int nFlowmanUnit, int nAltitudeUnit,
										 int nVolumePerTimeUnit, int nVelocity, int lengthTimeUnitID, int pressureTimeUnitID)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "UPDATE Application SET " +
				 "length_unit_id=@length_unit_id, pressure_unit_id=@pressure_unit_id, " +
				 " temperature_unit_id=@temperature_unit_id, conductivity_unit_id=@conductivity_unit_id, " +
				 " flowman_unit_id=@flowman_unit_id , altitude_unit_id=@altitude_unit_id, " +
				 " volumePerTime_unit_id=@volumePerTime_unit_id, velocity_unit_id=@velocity_unit_id, " +
				 " water_level_variation_unit_id=@water_level_variation_unit_id, PressurePerTime_unit_id=@PressurePerTime_unit_id" +
				 " WHERE application_id=1";

				m_cmd.Parameters.Add(new SqlParameter("@length_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@pressure_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@temperature_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@conductivity_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@flowman_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@altitude_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@volumePerTime_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@velocity_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@water_level_variation_unit_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@PressurePerTime_unit_id", SqlDbType.Int));
				m_cmd.Prepare();

				m_cmd.Parameters["@length_unit_id"].Value = nLengthUnit;
				m_cmd.Parameters["@pressure_unit_id"].Value = nDiverPressureUnit;
				m_cmd.Parameters["@temperature_unit_id"].Value = nTemperatureUnit;
				m_cmd.Parameters["@conductivity_unit_id"].Value = nConductivityUnit;
				m_cmd.Parameters["@flowman_unit_id"].Value = nFlowmanUnit;
				m_cmd.Parameters["@altitude_unit_id"].Value = nAltitudeUnit;
				m_cmd.Parameters["@volumePerTime_unit_id"].Value = nVolumePerTimeUnit;
				m_cmd.Parameters["@velocity_unit_id"].Value = nVelocity;
				// lengthTimeUnitID is stored in the water_level_variation_unit_id column;
				// GetApplicationUnits returns that column as nLengthTimeUnit.
				m_cmd.Parameters["@water_level_variation_unit_id"].Value = lengthTimeUnitID;
				m_cmd.Parameters["@PressurePerTime_unit_id"].Value = pressureTimeUnitID;

				m_cmd.ExecuteNonQuery();
				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}

		/// <summary>
		/// Reads fourteen unit ids from the Application row into the ref arguments. If no row is
		/// found, the caller's values stay unchanged and the result is still true.
		/// </summary>
		public bool GetApplicationUnits(ref int nLengthUnit, ref int nDiverPressureUnit, ref int nTemperatureUnit,
										 ref int nConductivityUnit, ref int nFlowmanUnit, ref int nAltitudeUnit,
										 ref int nVolumePerTimeUnit, ref int nVelocity, ref int nLatitudeUnit, ref int nGravityUnit,
										 ref int nDensityUnit, ref int nTDSUnit, ref int nLengthTimeUnit, ref int nPressurePerTimeUnit)
		{
			bool ret = false;
			SqlDataReader rd = null;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT length_unit_id, pressure_unit_id, temperature_unit_id, " +
									" conductivity_unit_id, " +
									" flowman_unit_id, altitude_unit_id, volumePerTime_unit_id, velocity_unit_id, " +
									" latitude_unit_id, gravity_unit_id, density_unit_id, tds_unit_id, water_level_variation_unit_id, PressurePerTime_unit_id " +
									" FROM Application WHERE application_id = 1";

				rd = m_cmd.ExecuteReader();
				// Columns are read by position, so the index of each GetInt32 call must match the
				// position of that column in the SELECT list above.
				while (rd.Read())
				{
					nLengthUnit = rd.GetInt32(0);
					nDiverPressureUnit = rd.GetInt32(1);
					nTemperatureUnit = rd.GetInt32(2);
					nConductivityUnit = rd.GetInt32(3);
					nFlowmanUnit = rd.GetInt32(4);
					nAltitudeUnit = rd.GetInt32(5);
					nVolumePerTimeUnit = rd.GetInt32(6);
					nVelocity = rd.GetInt32(7);
					nLatitudeUnit = rd.GetInt32(8);
					nGravityUnit = rd.GetInt32(9);
					nDensityUnit = rd.GetInt32(10);
					nTDSUnit = rd.GetInt32(11);
					nLengthTimeUnit = rd.GetInt32(12);
					nPressurePerTimeUnit = rd.GetInt32(13);
				}
				rd.Close();
				ret = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			finally
			{
				// Closes the reader when an exception leaves the try block before the earlier
				// Close. On the normal path the reader is already closed and closing it again has
				// no effect.
				if (rd != null) rd.Close();
			}
			return ret;
		}
		
		/// <summary>
		/// Fills the caller's table from LengthUnits. The query has no ORDER BY; display_order is
		/// returned so that callers can sort the rows themselves.
		/// </summary>
		public bool GetAllLengthUnits(DataTable dtLengthUnits)
		{
			bool bSuccess = false;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM LengthUnits";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				dtLengthUnits.Clear();
				da.Fill(dtLengthUnits);

				bSuccess = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return bSuccess;
		}

		/// <summary>
		/// Same shape as GetAllLengthUnits, reading from AltitudeUnits.
		/// </summary>
		public bool GetAllAltitudeUnits(DataTable dtAltitudeUnits)
		{
			bool bSuccess = false;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM AltitudeUnits";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				dtAltitudeUnits.Clear();
				da.Fill(dtAltitudeUnits);

				bSuccess = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return bSuccess;
		}

		/// <summary>
		/// Same shape as GetAllLengthUnits, reading from VolumePerTimeUnits.
		/// </summary>
		public bool GetAllVolumePerTimeUnits(DataTable dtVolumePerTimeUnits)
		{
			bool bSuccess = false;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM VolumePerTimeUnits";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				dtVolumePerTimeUnits.Clear();
				da.Fill(dtVolumePerTimeUnits);

				bSuccess = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return bSuccess;
		}

		/// <summary>
		/// Same shape as GetAllLengthUnits, but the rows come from the table named Velocity.
		/// </summary>
		public bool GetAllVelocityUnits(DataTable dtVelocityUnits)
		{
			bool bSuccess = false;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM Velocity";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				dtVelocityUnits.Clear();
				da.Fill(dtVelocityUnits);

				bSuccess = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return bSuccess;
		}


		/// <summary>
		/// Same shape as GetAllLengthUnits, reading from PressurePerTimeUnits.
		/// </summary>
		public bool GetAllPressurePerTimeUnits(DataTable dtPressureTimeUnits)
		{
			bool bSuccess = false;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM PressurePerTimeUnits";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				dtPressureTimeUnits.Clear();
				da.Fill(dtPressureTimeUnits);

				bSuccess = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return bSuccess;
		}
		/// <summary>
		/// Same shape as GetAllLengthUnits, reading from PressureUnits. The result is false only
		/// after a handled SqlException.
		/// </summary>
		public bool GetAllDiverPressureUnits(DataTable dtPressureUnits)
		{
			bool bSuccess = false;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM PressureUnits";

				SqlDataAdapter da = new SqlDataAdapter(m_cmd);
				dtPressureUnits.Clear();
				da.Fill(dtPressureUnits);

				bSuccess = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return bSuccess;
		}

		#endregion

	}
}
