using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Opens a page of the user's manual. The pages are HTML files in the Help folder beside the
    /// program (a page may end in "#anchor"); a missing page raises FileNotFoundException, which
    /// the callers report as "help file not found".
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
            int anchor = page.IndexOf('#');
            string file = Path.Combine(Path.GetDirectoryName(typeof(HelpManager).Assembly.Location), "Help", anchor < 0 ? page : page.Substring(0, anchor));
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Help page not found", file);
            }
            Open(anchor < 0 ? file : new System.Uri(file).AbsoluteUri + page.Substring(anchor));
        }

        /// <summary>
        /// Opens a document, folder or address with the desktop's own program. Mono's shell
        /// execute opens only programs, so elsewhere than on Windows xdg-open is asked, with the
        /// program's backslash paths turned into the system's.
        /// </summary>
        public static void Open(string target)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
            {
                Process.Start("xdg-open", "\"" + target.Replace('\\', '/') + "\"");
            }
            else
            {
                Process.Start(target);
            }
        }
    }
}
