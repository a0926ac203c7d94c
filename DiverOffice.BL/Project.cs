using System.Collections.Generic;

namespace DiverOffice.BL
{
    /// <summary>
    /// One project as stored in the Projects table: its name, folder, export choices, time type,
    /// merge option and DiverHUB project.
    /// </summary>
    public class Project
    {
        private const int INVALIDPROJECTID = -1;
        private const int FILENAMEFORMATNONE = 4;

        public Project()
        {
            ProjectID = INVALIDPROJECTID;
            ProjectName = string.Empty;
            ProjectFolder = string.Empty;
            FileNameFormatID1 = 0;
            FileNameFormatID2 = 1;
            FileNameFormatID3 = FILENAMEFORMATNONE;
            ExportMON = true;
            ExportColumnsXLSX = new List<XlsxExportColumn>();
            VerticalReferenceDatum = new VerticalReferenceDatum(INVALIDPROJECTID, string.Empty, string.Empty);
            ProjectTimeType = ProjectTimeType.SystemTime;
            MergeTimeSeriesOption = MergeTimeSeries.Manual;
            DiverHubProject = string.Empty;
            DiverHubUid = string.Empty;
            DiverHubFtpUsername = string.Empty;
            DiverHubFtpPassword = string.Empty;
        }

        public int ProjectID { get; set; }

        public string ProjectName { get; set; }

        public string ProjectFolder { get; set; }

        /// <summary>
        /// Parts of an export file name, in order: 0 monitoring point, 1 serial number, 2 date,
        /// 3 time, 4 none.
        /// </summary>
        public int FileNameFormatID1 { get; set; }

        public int FileNameFormatID2 { get; set; }

        public int FileNameFormatID3 { get; set; }

        public bool ExportOnDownload { get; set; }

        public bool ExportDAT { get; set; }

        public bool ExportMON { get; set; }

        public bool ExportCSV { get; set; }

        public bool ExportNITG { get; set; }

        public bool ExportXLSX { get; set; }

        public List<XlsxExportColumn> ExportColumnsXLSX { get; set; }

        public IEnumerable<XlsxExportColumn> XlsxColumns
        {
            get { return ExportColumnsXLSX; }
        }

        public void ClearXlsxColumns()
        {
            ExportColumnsXLSX.Clear();
        }

        public void AddExportXlsxColumn(XlsxExportColumn column)
        {
            ExportColumnsXLSX.Add(column);
        }

        public VerticalReferenceDatum VerticalReferenceDatum { get; set; }

        public int VerticalReferenceDatumID
        {
            get { return VerticalReferenceDatum.ID; }
        }

        public ProjectTimeType ProjectTimeType { get; set; }

        public MergeTimeSeries MergeTimeSeriesOption { get; set; }

        /// <summary>
        /// The name and UID of the DiverHUB project this project was downloaded from; empty when none.
        /// </summary>
        public string DiverHubProject { get; set; }

        public string DiverHubUid { get; set; }

        /// <summary>
        /// The DiverHUB project's FTP account; the password as DiverHUB sends it (see ProjectController.Decrypt).
        /// </summary>
        public string DiverHubFtpUsername { get; set; }

        public string DiverHubFtpPassword { get; set; }
    }
}
