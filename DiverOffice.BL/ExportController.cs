/*
 * Gives the program one shared ExportController, created on first use, whose ExportSettings holds
 * the current export choices.
 */
using System.Windows.Forms;

namespace DiverOffice.BL
{
    public class ExportController
    {
        private static ExportController m_exportController;
        private ExportSettings m_exportSettings;

        static ExportController()
        {
        }

        private ExportController()
        {
            m_exportSettings = new ExportSettings();
        }

        public static ExportController Instance
        {
            get
            {
                // Creating it builds ExportSettings, which reads the temporary project's folder,
                // so the project controller must be ready before first access.
                if (m_exportController == null)
                    m_exportController = new ExportController();
                return m_exportController;
            }
        }

        public ExportSettings Settings
        {
            get
            {
                return m_exportSettings;
            }
        }
    }    
}
