/*
 * ExportSettings holds the export choices: target folder, date range, whether to export
 * uncompensated data, and which approval states to include. ExportResult carries how one data
 * series fared in an export.
 */
using System;

namespace DiverOffice.BL
{
    public class ExportSettings
    {
        private string m_exportFolder = string.Empty;
        private bool m_exportUncompensated;
        private DateTime m_dateTimeFrom;
        private DateTime m_dateTimeTo;
        private bool m_advanced;
        private bool m_approved;
        private bool m_unapproved;
        private EnumExportApprovedData m_enumExportApprove;
        /// <summary>
        /// The defaults export everything: uncompensated data, both approved and unapproved series,
        /// ALL in EnumExportApprove, and a date range set to the time of construction. The folder
        /// comes from the temporary project, so ProjectController must be ready.
        /// </summary>
        public ExportSettings()
        {
            m_exportUncompensated = true;
            ExportFolder = ProjectController.Instance.TempProject.ProjectFolder;
            m_advanced = false;
            m_dateTimeFrom = DateTime.Now;
            m_dateTimeTo = DateTime.Now;
            // Approved, Unapproved and EnumExportApprove are separate fields, and setting one does
            // not change the others.
            m_approved = true;
            m_unapproved = true;
            m_enumExportApprove = EnumExportApprovedData.ALL;
        }

        public string ExportFolder
        {
            get
            {
                return m_exportFolder;
            }
            set
            {
                // A folder path without a trailing backslash gets one, which
                // ExportDatFile.ExportFileBegin relies on when it appends its DAT subfolder. An
                // empty string makes Substring throw, and null throws as well.
                if (value.Substring(value.Length - 1, 1) != "\\")
                    value = value + "\\";
                m_exportFolder = value;
            }
        }

        public bool ExportUncompensated
        {
            get
            {
                return m_exportUncompensated;
            }
            set
            {
                m_exportUncompensated = value;
            }
        }

        public DateTime DateTimeFrom
        {
            get 
            {
                return m_dateTimeFrom;
            }
            set
            {
                m_dateTimeFrom = value;
            }
        }

        public DateTime DateTimeTo
        {
            get
            {
                return m_dateTimeTo;
            }
            set
            {
                m_dateTimeTo = value;
            }
        }

        public bool Advance
        {
            get
            {
                return m_advanced;
            }
            set
            {
                m_advanced = value;
            }
        }

        public bool Approved
        {
            get
            {
                return m_approved;
            }
            set
            {
                m_approved = value;
            }
        }

        public bool Unapproved
        {
            get
            {
                return m_unapproved;
            }
            set
            {
                m_unapproved = value;
            }
        }

        public EnumExportApprovedData EnumExportApprove
        {
            get
            {
                return m_enumExportApprove;
            }
            set
            {
                m_enumExportApprove = value;
            }
        }
    }

    /// <summary>
    /// Result record for one data series' export; its fields are only stored and returned, with no
    /// checks.
    /// </summary>
    public class ExportResult
    {
		/// <summary>
		/// MatchUserSelection starts true and the other flags start false; Reason starts as an
		/// empty string, not null.
		/// </summary>
		private bool m_matchUserSelection = true;
		private bool m_flowMan;
		private string m_reason = string.Empty;
		private string m_dataSeriesInfo = string.Empty;
		private bool m_exportSuccessfully;

        public bool MatchUserSelection
        {
            get
            {
                return m_matchUserSelection;
            }
            set
            {
                m_matchUserSelection = value;
            }
        }

        public bool Flowman
        {
            get
            {
                return m_flowMan;
            }
            set
            {
                m_flowMan = value;
            }
        }


        public string Reason
        {
            get
            {
                return m_reason;
            }
            set
            {
                m_reason = value;
            }
        }
        
        public bool ExportSuccessfully
        {
            get
            {
                return m_exportSuccessfully;
            }
            set
            {
                m_exportSuccessfully = value;
            }
        }

    }
}
