using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Opens a page of the user's manual. The pages are HTML files in the Help folder beside the
    /// program; a missing page raises FileNotFoundException, which the callers report as "help
    /// file not found".
    /// </summary>
    public class HelpManager
    {
        private static HelpManager m_instance;

        private HelpManager()
        {
        }

        public static HelpManager GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new HelpManager();
            }
            return m_instance;
        }

        public void OpenHelp(IWin32Window owner, string page)
        {
            string file = Path.Combine(Application.StartupPath, "Help", page);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Help page not found", file);
            }
            Process.Start(file);
        }
    }
}
