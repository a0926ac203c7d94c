using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// Singleton over the Projects table. It holds the loaded project (TempProject), whose folder is
    /// the export folder and whose settings choose the export formats, file names and project time.
    /// A new instance loads the last project the database remembers.
    /// </summary>
    public class ProjectController
    {
        private const string PROJECT_FOLDER = "ProjectFolder";
        private const int FILENAMEFORMAT_MONITORINGPOINT = 0;
        private const int FILENAMEFORMAT_SERIALNUMBER = 1;
        private const int FILENAMEFORMAT_DATE = 2;
        private const int FILENAMEFORMAT_TIME = 3;
        private const string COMPENSATED = "compensated";

        private static ProjectController m_projectController;
        private readonly IDataDB db;
        private Project m_tempProject;

        private ProjectController()
        {
            db = DataDBController.GetInstance().IDataDB;
            m_tempProject = NewProject(string.Empty);
        }

        #region Instance

        public static ProjectController Instance
        {
            get { return GetInstance(); }
        }

        public static ProjectController GetInstance()
        {
            if (m_projectController == null)
            {
                // Set before the last project is loaded, as loading reaches the location
                // controller, which asks for this instance.
                m_projectController = new ProjectController();
                int lastProjectID = m_projectController.db.GetLastProjectID();
                if (lastProjectID > 0)
                {
                    m_projectController.LoadProject(lastProjectID);
                }
            }
            return m_projectController;
        }

        /// <summary>
        /// Builds a new controller, e.g. after the database connection was switched.
        /// </summary>
        public static ProjectController RefreshInstance()
        {
            m_projectController = null;
            return GetInstance();
        }

        public static void DisposeInstanceIfExists()
        {
            m_projectController = null;
        }

        #endregion

        /// <summary>
        /// The loaded project; a project with ID -1 when none is loaded.
        /// </summary>
        public Project TempProject
        {
            get { return m_tempProject; }
        }

        /// <summary>
        /// The loaded project, as TempProject.
        /// </summary>
        public Project CurrentProject
        {
            get { return m_tempProject; }
        }

        public int GetCurrentProjectID()
        {
            return m_tempProject.ProjectID;
        }

        public string GetCurrentProjectName()
        {
            return m_tempProject.ProjectName;
        }

        public bool IsNoProjectInDB()
        {
            return GetProjectList().Rows.Count == 0;
        }

        /// <summary>
        /// Whether a project has that name, ignoring case as the database's names do.
        /// </summary>
        public bool ProjectNameUsed(string projectName)
        {
            return GetProjectList().Rows.Cast<DataRow>().Any(row => string.Equals(row["project_name"].ToString(), projectName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Creates the folder a new project of that name gets under the configured project folder.
        /// </summary>
        public void CreateFolderByProjectName(string projectName)
        {
            CheckAndCreateFolderByFolderName(NewProject(projectName).ProjectFolder);
        }

        /// <summary>
        /// project_id and project_name of every project, by name.
        /// </summary>
        public DataTable GetProjectList()
        {
            DataTable projectList = new DataTable();
            db.GetProjectList(projectList);
            return projectList;
        }

        /// <summary>
        /// Stores a new project with default settings in a folder of its name under the
        /// configured project folder, and makes it the loaded project.
        /// </summary>
        public bool CreateProject(string projectName)
        {
            Project project = NewProject(projectName);
            // The first vertical reference datum in display order.
            project.VerticalReferenceDatum = VerticalReferenceDatumController.GetInstance().AllVerticalReferenceDatum[Convert.ToInt32(db.LoadAllVerticalReferenceDatum().Rows[0]["vertical_reference_datum_id"])];
            int projectID;
            if (!db.SaveNewProject(out projectID, project.ProjectName, project.ProjectFolder,
                project.FileNameFormatID1, project.FileNameFormatID2, project.FileNameFormatID3,
                project.ExportOnDownload, project.ExportDAT, project.ExportMON, project.ExportCSV,
                project.ExportNITG, project.VerticalReferenceDatumID, (int)project.ProjectTimeType))
            {
                return false;
            }
            return LoadProject(projectID);
        }

        /// <summary>
        /// Loads the project, remembers it as the last project and loads its locations. False
        /// when no project has that ID.
        /// </summary>
        public bool LoadProject(int projectID)
        {
            DataTable dataTable = new DataTable();
            if (!db.GetProject(projectID, dataTable) || dataTable.Rows.Count == 0)
            {
                return false;
            }
            DataRow row = dataTable.Rows[0];
            Project project = new Project();
            project.ProjectID = projectID;
            project.ProjectName = row["project_name"].ToString();
            project.ProjectFolder = row["project_folder"].ToString();
            project.FileNameFormatID1 = Convert.ToInt32(row["file_name_format_id1"]);
            project.FileNameFormatID2 = Convert.ToInt32(row["file_name_format_id2"]);
            project.FileNameFormatID3 = Convert.ToInt32(row["file_name_format_id3"]);
            project.ExportOnDownload = Convert.ToBoolean(row["export_on_download"]);
            project.ExportMON = Convert.ToBoolean(row["export_MON"]);
            project.ExportCSV = Convert.ToBoolean(row["export_CSV"]);
            project.ExportNITG = Convert.ToBoolean(row["export_NITG"]);
            project.ExportDAT = Convert.ToBoolean(row["export_DAT"]);
            project.VerticalReferenceDatum = VerticalReferenceDatumController.GetInstance().AllVerticalReferenceDatum[Convert.ToInt32(row["vertical_reference_datum_id"])];
            project.ProjectTimeType = (ProjectTimeType)Convert.ToInt32(row["project_time_type"]);
            DataTable xlsxAndMerge = new DataTable();
            db.GetProjectXlsxAndMerge(projectID, xlsxAndMerge);
            row = xlsxAndMerge.Rows[0];
            project.ExportXLSX = Convert.ToBoolean(row["export_XLSX"]);
            project.ExportColumnsXLSX = row["export_XLSX_columns"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(column => (XlsxExportColumn)Convert.ToInt32(column)).ToList();
            project.MergeTimeSeriesOption = (MergeTimeSeries)Convert.ToInt32(row["merge_time_series"]);
            DataTable diverHub = new DataTable();
            db.GetProjectDiverHub(projectID, diverHub);
            row = diverHub.Rows[0];
            project.DiverHubProject = row["diver_hub_project"].ToString();
            project.DiverHubUid = row["diver_hub_uid"].ToString();
            project.DiverHubFtpUsername = row["diver_hub_ftp_username"].ToString();
            project.DiverHubFtpPassword = row["diver_hub_ftp_password"].ToString();
            m_tempProject = project;

            db.UpdateLastProjectID(projectID);
            LocationController.GetInstance().LoadLocationList(projectID);
            return true;
        }

        /// <summary>
        /// Loads the project with that name; false when there is none.
        /// </summary>
        public bool LoadProject(string projectName)
        {
            DataRow row = GetProjectList().Rows.Cast<DataRow>().FirstOrDefault(r => r["project_name"].ToString() == projectName);
            return row != null && LoadProject(Convert.ToInt32(row["project_id"]));
        }

        /// <summary>
        /// Stores the loaded project's settings.
        /// </summary>
        public void Save()
        {
            Project project = m_tempProject;
            if (!db.SaveExistingProject(project.ProjectID, project.ProjectName, project.ProjectFolder,
                project.FileNameFormatID1, project.FileNameFormatID2, project.FileNameFormatID3,
                project.ExportOnDownload, project.ExportDAT, project.ExportMON, project.ExportCSV,
                project.ExportNITG, project.VerticalReferenceDatumID, (int)project.ProjectTimeType)
                || !db.SaveProjectXlsxAndMerge(project.ProjectID, project.ExportXLSX,
                string.Join(",", project.ExportColumnsXLSX.Select(column => (int)column)), (int)project.MergeTimeSeriesOption))
            {
                throw new DataBLException("ProjectController.Save() ", project.ProjectName);
            }
        }

        /// <summary>
        /// Renames the loaded project and stores the new name.
        /// </summary>
        public void RenameProject(string newProjectName)
        {
            if (!db.RenameProject(m_tempProject.ProjectID, newProjectName))
            {
                throw new DataBLException("ProjectController.RenameProject() ", newProjectName);
            }
            m_tempProject.ProjectName = newProjectName;
        }

        /// <summary>
        /// Deletes the project with its locations and everything stored on them. The project must
        /// be the loaded one, as its location list is used.
        /// </summary>
        public void DeleteProject(int projectID)
        {
            DeleteProject(projectID, null);
        }

        /// <summary>
        /// As DeleteProject(int), reporting each location to the worker (percentage done, and
        /// the text shown) when one is given.
        /// </summary>
        public void DeleteProject(int projectID, BackgroundWorker worker)
        {
            LocationController locationController = LocationController.GetInstance();
            ManualMeasurementController manualMeasurementController = ManualMeasurementController.GetInstance();
            List<Location> locations = locationController.AllLocations.ToList();
            for (int i = 0; i < locations.Count; i++)
            {
                Location location = locations[i];
                if (worker != null)
                {
                    worker.ReportProgress(i * 100 / locations.Count, AppStrings.appDeleting + " " + location.Name);
                }
                DataController.GetInstance().DeleteDataSeriesOnLocation(location.ID);
                foreach (DataRow row in manualMeasurementController.GetManualMeasurement(location.ID).Rows)
                {
                    db.DeleteManualMeasurement(Convert.ToInt32(row["measurement_id"]));
                }
                db.DeleteLocationLoggerSettings(location.ID);
                db.DeleteBaroCompensationOptions(location.ID);
                db.DeleteLocation(location.ID);
            }
            db.DeleteDefaultBaroCompensationOptions(projectID);
            db.DeleteQuickProgramSettings(projectID);
            db.DeleteProject(projectID);
            if (projectID == m_tempProject.ProjectID)
            {
                m_tempProject = NewProject(string.Empty);
                locationController.LoadLocationList(m_tempProject.ProjectID);
            }
        }

        /// <summary>
        /// A project added to the database from outside (a restore) becomes the loaded one.
        /// </summary>
        public void AddProjectToList(Project project)
        {
            if (project.ProjectID != m_tempProject.ProjectID)
            {
                LoadProject(project.ProjectID);
            }
        }

        /// <summary>
        /// The project folder, created when missing; with a trailing separator, as the callers
        /// append folder and file names to it.
        /// </summary>
        public string GetExportFolderName()
        {
            string folder = m_tempProject.ProjectFolder.TrimEnd('\\', '/') + "\\";
            CheckAndCreateFolderByFolderName(folder);
            return folder;
        }

        /// <summary>
        /// Whether the loaded project exports at least one file type. DAT counts only where the
        /// licence allows DAT export, as only then is it written.
        /// </summary>
        public bool AtLeastOneExportFileTypeSelected()
        {
            return SelectedExportFileTypeList().Count > 0;
        }

        /// <summary>
        /// The file types the loaded project exports, e.g. "MON, CSV".
        /// </summary>
        public string SelectedExportFileTypes()
        {
            return string.Join(", ", SelectedExportFileTypeList());
        }

        private List<ExportFileType> SelectedExportFileTypeList()
        {
            List<ExportFileType> types = new List<ExportFileType>();
            if (m_tempProject.ExportDAT && ApplicationController.License?.EnableDatFileExport == true)
            {
                types.Add(ExportFileType.DAT);
            }
            if (m_tempProject.ExportMON)
            {
                types.Add(ExportFileType.MON);
            }
            if (m_tempProject.ExportCSV)
            {
                types.Add(ExportFileType.CSV);
            }
            if (m_tempProject.ExportNITG)
            {
                types.Add(ExportFileType.NITG);
            }
            if (m_tempProject.ExportXLSX)
            {
                types.Add(ExportFileType.XLSX);
            }
            return types;
        }

        public MergeTimeSeries GetMergeTimeSeriesOption()
        {
            return m_tempProject.MergeTimeSeriesOption;
        }

        #region DiverHUB

        public string GetDiverHubUid()
        {
            return m_tempProject.DiverHubUid;
        }

        public string GetDiverHubProjectName()
        {
            return m_tempProject.DiverHubProject;
        }

        public void SaveDiverHubProjectName(string diverHubProjectName)
        {
            m_tempProject.DiverHubProject = diverHubProjectName;
            SaveDiverHub();
        }

        public void SaveDiverHubProjectUid(string diverHubUid)
        {
            m_tempProject.DiverHubUid = diverHubUid;
            SaveDiverHub();
        }

        public void SaveDiverHubFtpCredentials(string ftpUsername, string ftpPassword)
        {
            m_tempProject.DiverHubFtpUsername = ftpUsername;
            m_tempProject.DiverHubFtpPassword = ftpPassword;
            SaveDiverHub();
        }

        /// <summary>
        /// Stores the loaded project's DiverHUB project, UID and FTP account.
        /// </summary>
        private void SaveDiverHub()
        {
            Project project = m_tempProject;
            if (!db.SaveProjectDiverHub(project.ProjectID, project.DiverHubProject, project.DiverHubUid, project.DiverHubFtpUsername, project.DiverHubFtpPassword))
            {
                throw new DataBLException("ProjectController.SaveDiverHub() ", project.ProjectName);
            }
        }

        /// <summary>
        /// The remembered DiverHUB sign-in; empty strings when none.
        /// </summary>
        public string GetDiverHubUsername()
        {
            return db.GetDiverHubUsername();
        }

        public string GetDiverHubPassword()
        {
            return db.GetDiverHubPassword();
        }

        public void SaveDiverHubUsernamePassword(string username, string password)
        {
            db.SetDiverHubUsernamePassword(username, password);
        }

        /// <summary>
        /// The plain text of an FTP password as DiverHUB sends it. DiverHUB's own cipher is not
        /// known here; the password travels Base64-encoded (UTF-8).
        /// </summary>
        public string Decrypt(string encryptedText)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encryptedText));
        }

        #endregion

        public void CheckAndCreateFolderByFolderName(string folderName)
        {
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }
        }

        /// <summary>
        /// The name (without extension) an exported or downloaded file gets: the project's three
        /// name parts joined by "_", and "_compensated" for compensated data.
        /// </summary>
        public string GetExportFileName(string location, string serialNumber, bool compensated)
        {
            DateTime projectTime = GetProjectTime();
            string fileName = string.Empty;
            foreach (int nameFormatID in new int[] { m_tempProject.FileNameFormatID1, m_tempProject.FileNameFormatID2, m_tempProject.FileNameFormatID3 })
            {
                string part;
                switch (nameFormatID)
                {
                    case FILENAMEFORMAT_MONITORINGPOINT:
                        part = location;
                        break;
                    case FILENAMEFORMAT_SERIALNUMBER:
                        part = serialNumber;
                        break;
                    case FILENAMEFORMAT_DATE:
                        part = projectTime.ToString("yyyyMMdd");
                        break;
                    case FILENAMEFORMAT_TIME:
                        part = projectTime.ToString("HHmmss");
                        break;
                    default:
                        continue;
                }
                fileName += (fileName.Length > 0 ? "_" : string.Empty) + (part ?? string.Empty).Trim();
            }
            return compensated ? fileName + "_" + COMPENSATED : fileName;
        }

        /// <summary>
        /// The current time in the project's time type: system time, UTC, or the local standard
        /// (winter) time, one hour later in summer time.
        /// </summary>
        public DateTime GetProjectTime()
        {
            return GetProjectTime(m_tempProject.ProjectTimeType);
        }

        public static DateTime GetProjectTime(ProjectTimeType projectTimeType)
        {
            DateTime utcNow = DateTime.UtcNow;
            switch (projectTimeType)
            {
                case ProjectTimeType.UTC:
                    return utcNow;
                case ProjectTimeType.WinterTime:
                    return utcNow + TimeZoneInfo.Local.BaseUtcOffset;
                case ProjectTimeType.SummerTime:
                    return utcNow + TimeZoneInfo.Local.BaseUtcOffset + TimeSpan.FromHours(1);
                default:
                    return DateTime.Now;
            }
        }

        /// <summary>
        /// The offset in hours of the project time from UTC.
        /// </summary>
        public double GetUtcOffsetFromProjectTime()
        {
            switch (m_tempProject.ProjectTimeType)
            {
                case ProjectTimeType.UTC:
                    return 0;
                case ProjectTimeType.WinterTime:
                    return TimeZoneInfo.Local.BaseUtcOffset.TotalHours;
                case ProjectTimeType.SummerTime:
                    return TimeZoneInfo.Local.BaseUtcOffset.TotalHours + 1;
                default:
                    return TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
            }
        }

        private static Project NewProject(string projectName)
        {
            Project project = new Project();
            project.ProjectName = projectName;
            project.ProjectFolder = Utility.GetFolder(PROJECT_FOLDER) + (projectName.Length > 0 ? "\\" + projectName : string.Empty);
            return project;
        }
    }
}
