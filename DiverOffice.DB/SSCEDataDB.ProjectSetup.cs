/*
 * Reads and writes project, language and application-wide settings in a SQL Server Compact
 * database through one shared command object, m_cmd, which every method reuses. Each method clears
 * m_cmd's parameters, sets CommandText and binds typed parameters. It then runs a non-query, reads
 * through a data reader, or fills a caller-supplied DataTable with a SqlCeDataAdapter.
 * Application-wide values (current language, last project, preferred units) live in the
 * Application row with application_id 1, and per-project values live in Projects keyed by
 * project_id. A SqlCeException goes to ShowErrors, and failure is reported through a bool, a -1
 * sentinel, or not at all. Because m_cmd is shared, calls must not overlap: each method overwrites
 * the text and parameters of the one before, and DeleteProject depends on this when it calls
 * UpdateLastProjectID part-way through.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace DiverOffice.DB
{
    public partial class SSCEDataDB
    {
        /// <summary>
        /// Removes every LocationLoggerSettings row for the location and returns true unless SQL CE
        /// raises an error. A location with no rows deletes nothing and still returns true.
        /// </summary>
        public bool DeleteLocationLoggerSettings(int locationID)
        {
            bool bSuccessful = true;

            try
            {
                // Clearing first drops parameters left by an earlier call, including one that hit
                // an error before its own trailing Clear ran. A leftover parameter would otherwise
                // be sent along with this command.
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "DELETE FROM LocationLoggerSettings WHERE location_id=@location_id";

                m_cmd.Parameters.Add("@location_id", SqlDbType.Int);

                // Prepare runs after the parameter is declared with its type but before any value
                // is set. The value is assigned afterwards and used when the statement executes.
                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                // Only SqlCeException is caught here; any other exception type passes up to the
                // caller.
                bSuccessful = false;
                ShowErrors(err);
            }

            return bSuccessful;
        }

        /// <summary>
        /// Fills the caller's table with language_id, name and extension for every language except
        /// id 0, sorted by name. There is no return value, so a failed query is visible only
        /// through ShowErrors.
        /// </summary>
        public void GetLanguageList(DataTable languageList)
        {
            try
            {
                DataView dataView = new DataView();

                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT language_id, name, extension from Language where language_id <> 0 order by name";

                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);

                // Emptied before Fill so rows from an earlier call are not kept alongside the new
                // ones. If Fill then fails, the table is left empty rather than holding stale
                // rows.
                languageList.Clear();

                adapter.Fill(languageList);

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
        }

        /// <summary>
        /// Reads the language stored in Application row 1. Returns -1 when that row is missing,
        /// when its language_id is NULL, or when the query raises a SqlCeException.
        /// </summary>
        public int GetCurrentLanguage()
        {
            SqlCeDataReader dataReader = null;

            int languageID = -1;
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT language_id FROM Application WHERE application_id=1";

                dataReader = m_cmd.ExecuteReader();

                // With no rows the loop body never runs and -1 stays. If several rows came back,
                // the last non-null value would be the one returned.
                while (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0))
                    {
                        languageID = dataReader.GetInt32(0);
                    }
                }
                dataReader.Close();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return languageID;
        }

        /// <summary>
        /// Writes languageID into Application row 1 as given, with no check against the Language
        /// table. Returns true whenever the statement runs without a SqlCeException, even if no row
        /// matched and nothing changed.
        /// </summary>
        public bool UpdateCurrentLanguage(int languageID)
        {
            bool successfull = false;

            try
            {

                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE Application SET language_id=@language_id WHERE application_id=1";

                m_cmd.Parameters.Add("@language_id", SqlDbType.Int);
                m_cmd.Parameters["@language_id"].Value = languageID;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();

                // Set only after ExecuteNonQuery returns, so a SqlCeException leaves the result
                // false.
                successfull = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }

            return successfull;
        }

        /// <summary>
        /// Fills the caller's table with project_id and project_name for every project, sorted by
        /// name. It uses the same clear-then-fill steps as GetLanguageList, so a failed Fill leaves
        /// the table empty.
        /// </summary>
        public void GetProjectList(DataTable iDT)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT project_id, project_name FROM Projects ORDER BY project_name";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                iDT.Clear();

                iDA.Fill(iDT);

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
        }

        /// <summary>
        /// Clears the remembered last project and then deletes the project row. The reset happens
        /// whichever project is deleted. For example, if project 3 was last open and project 7 is
        /// deleted, GetLastProjectID afterwards returns -1.
        /// </summary>
        public void DeleteProject(int nProjectID)
        {
            SqlCeDataReader DR = null;

            try
            {
                m_cmd.Parameters.Clear();

                // This call replaces m_cmd's text and sets its own parameters, so the delete
                // command is built only after it returns. It catches its own SqlCeException, so
                // the delete still runs if the reset fails.
                UpdateLastProjectID(-1);

                m_cmd.CommandText = "DELETE FROM Projects WHERE project_id = @project_id";
                m_cmd.Parameters.Add("@project_id", SqlDbType.Int);
                m_cmd.Parameters["@project_id"].Value = nProjectID;
                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            catch (Exception err)
            {
                // Any exception other than SqlCeException is caught and its message read into a
                // local, so it does not reach the caller.
                string str = err.Message;
            }
            finally
            {
                if (DR != null)
                {
                    DR.Close();
                }
            }
        }

        /// <summary>
        /// Loads the project's name, three file name format ids, folder, five export flags,
        /// vertical reference datum id and time type into the caller's table. Returns true whenever
        /// the query runs, even if no project has that id and the table ends up empty. Callers need
        /// to check the row count to detect a missing project.
        /// </summary>
        public bool GetProject(int nProjectID, DataTable dtCurrentProject)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT project_name, file_name_format_id1, file_name_format_id2, file_name_format_id3,  project_folder, export_on_download, export_MON, export_CSV, export_NITG, export_DAT, vertical_reference_datum_id, project_time_type " +
                    " FROM Projects where project_id =@project_id";

                m_cmd.Parameters.Add("@project_id", SqlDbType.Int);
                m_cmd.Parameters["@project_id"].Value = nProjectID;

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtCurrentProject.Clear();

                iDA.Fill(dtCurrentProject);

                m_cmd.Parameters.Clear();

                bSuccessful = true;
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Inserts one Projects row built from the arguments and hands back its id through
        /// projectID. Values are bound by parameter name, so the signature order (exportDAT before
        /// exportMON) differing from the column order has no effect on which column gets which
        /// value. Callers passing positional arguments must still follow the signature.
        /// </summary>
        public bool SaveNewProject(out int projectID, string projectName,
            string projectFolder, int fileNameFormatID1, int fileNameFormatID2,
            int fileNameFormatID3, bool exportOnDownload, bool exportDAT,
            bool exportMON, bool exportCSV, bool exportNITG,
            int verticalReferenceDatumID, int projectTimeType)
        {
            // projectID is assigned after the try/catch rather than inside it because C# requires
            // an out parameter to be definitely assigned on every path, including the one that
            // leaves through the catch block.
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "INSERT Projects" +
                    "(project_name, file_name_format_id1, file_name_format_id2, file_name_format_id3, project_folder, export_on_download, " +
                    "export_MON, export_CSV, export_NITG, export_DAT, vertical_reference_datum_id, project_time_type) " +
                " VALUES(@project_name, @file_name_format_id1, @file_name_format_id2, @file_name_format_id3, @project_folder, @export_on_download, " +
                "@export_MON, @export_CSV, @export_NITG, @export_DAT, @vertical_reference_datum_id, @project_time_type)";

                // The declared types fix how each value is sent: NVarChar sized 100 for the name
                // and 250 for the folder, Bit for the five flags, and Int for the ids.
                m_cmd.Parameters.Add("@project_name", SqlDbType.NVarChar, 100);
                m_cmd.Parameters.Add("@file_name_format_id1", SqlDbType.Int);
                m_cmd.Parameters.Add("@file_name_format_id2", SqlDbType.Int);
                m_cmd.Parameters.Add("@file_name_format_id3", SqlDbType.Int);
                m_cmd.Parameters.Add("@project_folder", SqlDbType.NVarChar, 250);
                m_cmd.Parameters.Add("@export_on_download", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_MON", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_CSV", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_NITG", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_DAT", SqlDbType.Bit);
                m_cmd.Parameters.Add("@vertical_reference_datum_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@project_time_type", SqlDbType.Int);

                // Prepare runs once all twelve parameters are declared and before any value is
                // set, the same order as in DeleteLocationLoggerSettings.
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
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }

            // ShowErrors always throws, so the new ID is read only after the insert succeeded.
            projectID = GetNewIdentity();

            // Returns true on every path that reaches this line, so a failed insert is visible
            // only through ShowErrors.
            return true;
        }

        /// <summary>
        /// Updates the file name formats, folder, export flags, datum and time type of the row with
        /// projectID. An id that matches no row updates nothing and still returns true. The bool
        /// arguments are bound by name, as in SaveNewProject.
        /// </summary>
        public bool SaveExistingProject(int projectID, string projectName,
            string projectFolder, int fileNameFormatID1, int fileNameFormatID2,
            int fileNameFormatID3, bool exportOnDownload, bool exportDAT,
            bool exportMON, bool exportCSV, bool exportNITG,
            int verticalReferenceDatumID, int ProjectTimeType)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE Projects SET " +
                    "file_name_format_id1=@file_name_format_id1," +
                    " file_name_format_id2=@file_name_format_id2, file_name_format_id3=@file_name_format_id3, project_folder=@project_folder, export_on_download=@export_on_download," +
                    "export_MON=@export_MON, export_CSV=@export_CSV, export_NITG=@export_NITG, export_DAT=@export_DAT, " +
                    "vertical_reference_datum_id=@vertical_reference_datum_id, project_time_type=@project_time_type " +
                    " WHERE project_id=@project_id";

                m_cmd.Parameters.Add("@file_name_format_id1", SqlDbType.Int);
                m_cmd.Parameters.Add("@file_name_format_id2", SqlDbType.Int);
                m_cmd.Parameters.Add("@file_name_format_id3", SqlDbType.Int);
                m_cmd.Parameters.Add("@project_folder", SqlDbType.NVarChar, 250);
                m_cmd.Parameters.Add("@export_on_download", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_MON", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_CSV", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_NITG", SqlDbType.Bit);
                m_cmd.Parameters.Add("@export_DAT", SqlDbType.Bit);
                m_cmd.Parameters.Add("@vertical_reference_datum_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@project_time_type", SqlDbType.Int);
                // @project_id is declared last, but the WHERE clause matches it by name, so its
                // position in the collection does not matter.
                m_cmd.Parameters.Add("@project_id", SqlDbType.Int);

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
                m_cmd.Parameters["@project_id"].Value = projectID;

                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }

            // Like SaveNewProject, this returns true on every path that reaches this line; a
            // failed update shows only through ShowErrors.
            return true;
        }

        /// <summary>
        /// Writes a new name for the project; SaveExistingProject leaves the name as it is.
        /// </summary>
        public bool RenameProject(int projectID, string projectName)
        {
            // Unlike the save methods above, this method and the XLSX and DiverHub methods below
            // return false when a SqlCeException reaches their catch. They also skip Prepare and
            // set each value straight after declaring its parameter.
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Projects SET project_name=@project_name WHERE project_id=@project_id";
                m_cmd.Parameters.Add("@project_name", SqlDbType.NVarChar, 100);
                m_cmd.Parameters.Add("@project_id", SqlDbType.Int);
                m_cmd.Parameters["@project_name"].Value = projectName;
                m_cmd.Parameters["@project_id"].Value = projectID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads export_XLSX, export_XLSX_columns and merge_time_series for one project. GetProject
        /// and the two save methods do not read or write these columns. A missing project leaves
        /// the table empty and still returns true.
        /// </summary>
        public bool GetProjectXlsxAndMerge(int projectID, DataTable dtProject)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT export_XLSX, export_XLSX_columns, merge_time_series FROM Projects WHERE project_id=@project_id";
                // Parameters.Add returns the new parameter, so its Value is set in the same
                // statement.
                m_cmd.Parameters.Add("@project_id", SqlDbType.Int).Value = projectID;
                dtProject.Clear();
                new SqlCeDataAdapter(m_cmd).Fill(dtProject);
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the three XLSX and merge settings for one project. xlsxColumns is sent as
        /// NVarChar declared with size 50. A projectID with no matching row changes nothing and
        /// still returns true.
        /// </summary>
        public bool SaveProjectXlsxAndMerge(int projectID, bool exportXLSX, string xlsxColumns, int mergeTimeSeries)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Projects SET export_XLSX=@export_XLSX, export_XLSX_columns=@export_XLSX_columns, merge_time_series=@merge_time_series WHERE project_id=@project_id";
                m_cmd.Parameters.Add("@export_XLSX", SqlDbType.Bit).Value = exportXLSX;
                m_cmd.Parameters.Add("@export_XLSX_columns", SqlDbType.NVarChar, 50).Value = xlsxColumns;
                m_cmd.Parameters.Add("@merge_time_series", SqlDbType.Int).Value = mergeTimeSeries;
                m_cmd.Parameters.Add("@project_id", SqlDbType.Int).Value = projectID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the DiverHub project, uid, FTP user name and FTP password for one project, in that
        /// column order. A missing project leaves the table empty and still returns true, as in
        /// GetProjectXlsxAndMerge.
        /// </summary>
        public bool GetProjectDiverHub(int projectID, DataTable dtProject)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT diver_hub_project, diver_hub_uid, diver_hub_ftp_username, diver_hub_ftp_password FROM Projects WHERE project_id=@project_id";
                m_cmd.Parameters.Add("@project_id", SqlDbType.Int).Value = projectID;
                dtProject.Clear();
                new SqlCeDataAdapter(m_cmd).Fill(dtProject);
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the four DiverHub values as passed, with the text parameters declared 100, 100,
        /// 100 and 250 wide. A projectID that matches no row changes nothing and still returns
        /// true.
        /// </summary>
        public bool SaveProjectDiverHub(int projectID, string diverHubProject, string diverHubUid, string ftpUsername, string ftpPassword)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Projects SET diver_hub_project=@diver_hub_project, diver_hub_uid=@diver_hub_uid, diver_hub_ftp_username=@diver_hub_ftp_username, diver_hub_ftp_password=@diver_hub_ftp_password WHERE project_id=@project_id";
                m_cmd.Parameters.Add("@diver_hub_project", SqlDbType.NVarChar, 100).Value = diverHubProject;
                m_cmd.Parameters.Add("@diver_hub_uid", SqlDbType.NVarChar, 100).Value = diverHubUid;
                m_cmd.Parameters.Add("@diver_hub_ftp_username", SqlDbType.NVarChar, 100).Value = ftpUsername;
                m_cmd.Parameters.Add("@diver_hub_ftp_password", SqlDbType.NVarChar, 250).Value = ftpPassword;
                m_cmd.Parameters.Add("@project_id", SqlDbType.Int).Value = projectID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads last_project_id from Application row 1. Returns -1 for a missing row, a NULL value
        /// or a failed query, which matches how UpdateLastProjectID stores negative ids.
        /// </summary>
        public int GetLastProjectID()
        {
            SqlCeDataReader DR = null;

            int nProjectID = -1;
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT last_project_id FROM Application WHERE application_id=1";

                DR = m_cmd.ExecuteReader();

                while (DR.Read())
                {
                    if (!DR.IsDBNull(0))
                    {
                        nProjectID = DR.GetInt32(0);
                    }
                }
                DR.Close();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return nProjectID;
        }

        /// <summary>
        /// Any negative id is stored as NULL rather than as a number, so both -1 and -5 read back
        /// through GetLastProjectID as -1. Zero and above are stored as given, so 0 reads back as
        /// 0.
        /// </summary>
        public void UpdateLastProjectID(int nLastProjectID)
        {
            try
            {
                m_cmd.Parameters.Clear();

                if (nLastProjectID < 0)
                {
                    // This branch adds no parameter. The Clear above ensures no @last_project_id
                    // from an earlier call is still attached.
                    m_cmd.CommandText = "UPDATE Application SET last_project_id = null " +
                        "WHERE application_id = 1";
                }
                else
                {
                    m_cmd.CommandText = "UPDATE Application SET last_project_id=@last_project_id" +
                        " WHERE application_id=1";
                    m_cmd.Parameters.Add("@last_project_id", SqlDbType.Int);
                    m_cmd.Parameters["@last_project_id"].Value = nLastProjectID;
                }

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
        }



        /// <summary>
        /// Writes ten unit ids to Application row 1. The latitude, gravity, density and TDS columns
        /// are read by GetApplicationUnits but not written here, so they keep whatever values are
        /// already stored.
        /// </summary>
        public void SaveApplicationUnits(int nLengthUnit, int nDiverPressureUnit,
            int nTemperatureUnit, int nConductivityUnit, int nFlowmanUnit,
            int nAltitudeUnit, int nVolumePerTimeUnit, int nVelocity,
            int lengthTimeUnitID, int pressureTimeUnitID)
        {
           try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE Application SET length_unit_id=@length_unit_id, pressure_unit_id=@pressure_unit_id, " +
                    " temperature_unit_id=@temperature_unit_id, conductivity_unit_id=@conductivity_unit_id, " +
                    " flowman_unit_id=@flowman_unit_id , altitude_unit_id=@altitude_unit_id, volumePerTime_unit_id=@volumePerTime_unit_id, velocity_unit_id=@velocity_unit_id, " +
                    " water_level_variation_unit_id=@water_level_variation_unit_id, PressurePerTime_unit_id=@PressurePerTime_unit_id WHERE application_id=1";

                m_cmd.Parameters.Add("@length_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@pressure_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@temperature_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@conductivity_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@flowman_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@altitude_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@volumePerTime_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@velocity_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@water_level_variation_unit_id", SqlDbType.Int);
                m_cmd.Parameters.Add("@PressurePerTime_unit_id", SqlDbType.Int);

                // Prepare runs after all ten parameters are declared and before values are
                // assigned, as in the other prepared commands.
                m_cmd.Prepare();

                m_cmd.Parameters["@length_unit_id"].Value = nLengthUnit;
                m_cmd.Parameters["@pressure_unit_id"].Value = nDiverPressureUnit;
                m_cmd.Parameters["@temperature_unit_id"].Value = nTemperatureUnit;
                m_cmd.Parameters["@conductivity_unit_id"].Value = nConductivityUnit;
                m_cmd.Parameters["@flowman_unit_id"].Value = nFlowmanUnit;
                m_cmd.Parameters["@altitude_unit_id"].Value = nAltitudeUnit;
                m_cmd.Parameters["@volumePerTime_unit_id"].Value = nVolumePerTimeUnit;
                m_cmd.Parameters["@velocity_unit_id"].Value = nVelocity;
                // lengthTimeUnitID is stored in water_level_variation_unit_id, which
                // GetApplicationUnits returns as nLengthTimeUnit.
                m_cmd.Parameters["@water_level_variation_unit_id"].Value = lengthTimeUnitID;
                m_cmd.Parameters["@PressurePerTime_unit_id"].Value = pressureTimeUnitID;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                // There is no return value, so a failed update shows only through ShowErrors.
                ShowErrors(err);
            }
        }



        /// <summary>
        /// Fills all fourteen ref arguments from Application row 1, following the column order of
        /// the SELECT. If that row is missing, the loop does not run, the arguments keep the
        /// caller's values, and the method still returns true.
        /// </summary>
        public bool GetApplicationUnits(ref int nLengthUnit, ref int nDiverPressureUnit,
            ref int nTemperatureUnit, ref int nConductivityUnit, ref int nFlowmanUnit,
            ref int nAltitudeUnit, ref int nVolumePerTimeUnit, ref int nVelocity,
            ref int nLatitudeUnit, ref int nGravityUnit, ref int nDensityUnit,
            ref int nTDSUnit, ref int nLengthTimeUnit, ref int nPressurePerTimeUnit)
        {
            bool bSuccessful = false;

           SqlCeDataReader DR = null;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT length_unit_id, pressure_unit_id, temperature_unit_id, " +
                    " conductivity_unit_id, " +
                " flowman_unit_id, altitude_unit_id, volumePerTime_unit_id, velocity_unit_id, " +
                " latitude_unit_id, gravity_unit_id, density_unit_id, tds_unit_id," +
                "water_level_variation_unit_id, PressurePerTime_unit_id FROM Application WHERE application_id = 1";

                DR= m_cmd.ExecuteReader();

                // Each column is read with GetInt32 and no IsDBNull check, unlike
                // GetCurrentLanguage and GetLastProjectID, so every stored unit id is expected to
                // be a non-null integer.
                while (DR.Read())
                {
                    // The index must match the SELECT list. For example, index 1
                    // (pressure_unit_id) feeds nDiverPressureUnit and index 12
                    // (water_level_variation_unit_id) feeds nLengthTimeUnit. Adding or moving a
                    // column in the query means shifting these indexes to match.
                    nLengthUnit = DR.GetInt32(0);
                    nDiverPressureUnit = DR.GetInt32(1);
                    nTemperatureUnit = DR.GetInt32(2);
                    nConductivityUnit = DR.GetInt32(3);
                    nFlowmanUnit = DR.GetInt32(4);
                    nAltitudeUnit = DR.GetInt32(5);
                    nVolumePerTimeUnit = DR.GetInt32(6);
                    nVelocity = DR.GetInt32(7);
                    nLatitudeUnit = DR.GetInt32(8);
                    nGravityUnit = DR.GetInt32(9);
                    nDensityUnit = DR.GetInt32(10);
                    nTDSUnit = DR.GetInt32(11);
                    nLengthTimeUnit = DR.GetInt32(12);
                    nPressurePerTimeUnit = DR.GetInt32(13);
                }

                DR.Close();

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Loads the LengthUnits lookup rows (unit_id, resource_name, export_name, display_order)
        /// into the caller's table and returns true if the query ran. The unit-list methods below
        /// differ only in the table they read. None of them uses ORDER BY, so any ordering by
        /// display_order is left to the caller.
        /// </summary>
        public bool GetAllLengthUnits(DataTable dtLengthUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM LengthUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtLengthUnits.Clear();

                iDA.Fill(dtLengthUnits);

                // Set only after Fill returns. A SqlCeException leaves the result false, and the
                // table may already be empty because of the Clear above.
                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the AltitudeUnits lookup in the same four-column shape as the length units; a
        /// failed Fill leaves the table empty and returns false.
        /// </summary>
        public bool GetAllAltitudeUnits(DataTable dtAltitudeUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM AltitudeUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtAltitudeUnits.Clear();

                iDA.Fill(dtAltitudeUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the VolumePerTimeUnits lookup in the same four-column shape, with the same
        /// clear-then-fill steps and false result on a SqlCeException.
        /// </summary>
        public bool GetAllVolumePerTimeUnits(DataTable dtVolumePerTimeUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM VolumePerTimeUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtVolumePerTimeUnits.Clear();

                iDA.Fill(dtVolumePerTimeUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the table named Velocity, which lacks the Units suffix the other lookup tables
        /// use; the column list is the same.
        /// </summary>
        public bool GetAllVelocityUnits(DataTable dtVelocityUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM Velocity";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtVelocityUnits.Clear();

                iDA.Fill(dtVelocityUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the PressurePerTimeUnits lookup in the same four-column shape as the other unit
        /// lists.
        /// </summary>
        public bool GetAllPressurePerTimeUnits(DataTable dtPressureTimeUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM PressurePerTimeUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtPressureTimeUnits.Clear();

                iDA.Fill(dtPressureTimeUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads PressureUnits, while GetAllBarometricPressureUnits reads a separate
        /// BarometricUnits table. Both fill the same four columns, so one caller-side table layout
        /// serves either.
        /// </summary>
        public bool GetAllDiverPressureUnits(DataTable dtPressureUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM PressureUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtPressureUnits.Clear();

                iDA.Fill(dtPressureUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads BarometricUnits. None of the fourteen unit columns that GetApplicationUnits
        /// selects is named for barometric units.
        /// </summary>
        public bool GetAllBarometricPressureUnits(DataTable dtPressureUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM BarometricUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtPressureUnits.Clear();

                iDA.Fill(dtPressureUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the TemperatureUnits lookup, with the same steps and result rules as
        /// GetAllLengthUnits.
        /// </summary>
        public bool GetAllTemperatureUnits(DataTable dtTemperatureUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM TemperatureUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtTemperatureUnits.Clear();

                iDA.Fill(dtTemperatureUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the ConductivityUnits lookup, with the same steps and result rules as
        /// GetAllLengthUnits.
        /// </summary>
        public bool GetAllConductivityUnits(DataTable dtConductivityUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM ConductivityUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtConductivityUnits.Clear();

                iDA.Fill(dtConductivityUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the FlowmanUnits lookup in the same four-column shape; an empty lookup table gives
        /// an empty DataTable and still returns true.
        /// </summary>
        public bool GetAllFlowmanUnits(DataTable dtFlowmanUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM FlowmanUnits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtFlowmanUnits.Clear();

                iDA.Fill(dtFlowmanUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }

        /// <summary>
        /// Reads the latitude unit lookup. The application's latitude_unit_id is returned by
        /// GetApplicationUnits but not written by SaveApplicationUnits, so a choice from this list
        /// is not stored through that method.
        /// </summary>
        public bool GetAllLatitudeUnits(DataTable dtLatitudeUnits)
        {
            bool bSuccessful = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM latitudeunits";

                SqlCeDataAdapter iDA = new SqlCeDataAdapter(m_cmd);

                dtLatitudeUnits.Clear();

                iDA.Fill(dtLatitudeUnits);

                bSuccessful = true;

            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bSuccessful;
        }
    }
}
