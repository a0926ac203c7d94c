using System;
using System.Data;
using System.IO;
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

        public int GetCurrentProjectID()
        {
            return m_tempProject.ProjectID;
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
            project.VerticalReferenceDatumID = Convert.ToInt32(db.LoadAllVerticalReferenceDatum().Rows[0]["vertical_reference_datum_id"]);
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
            project.VerticalReferenceDatumID = Convert.ToInt32(row["vertical_reference_datum_id"]);
            project.ProjectTimeType = (ProjectTimeType)Convert.ToInt32(row["project_time_type"]);
            m_tempProject = project;

            db.UpdateLastProjectID(projectID);
            LocationController.GetInstance().LoadLocationList(projectID);
            return true;
        }

        /// <summary>
        /// Deletes the project with its locations and everything stored on them. The project must
        /// be the loaded one, as its location list is used.
        /// </summary>
        public void DeleteProject(int projectID)
        {
            LocationController locationController = LocationController.GetInstance();
            ManualMeasurementController manualMeasurementController = ManualMeasurementController.GetInstance();
            foreach (Location location in locationController.AllLocations)
            {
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
        /// The project folder, created when missing; without a trailing separator.
        /// </summary>
        public string GetExportFolderName()
        {
            string folder = m_tempProject.ProjectFolder.TrimEnd('\\', '/');
            CheckAndCreateFolderByFolderName(folder);
            return folder;
        }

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

        private static Project NewProject(string projectName)
        {
            Project project = new Project();
            project.ProjectName = projectName;
            project.ProjectFolder = Utility.GetFolder(PROJECT_FOLDER) + (projectName.Length > 0 ? "\\" + projectName : string.Empty);
            return project;
        }
    }
}
