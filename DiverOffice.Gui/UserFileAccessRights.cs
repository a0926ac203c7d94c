using System;
using System.IO;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Tells whether the current user can read and write a folder or a file, by trying it: a
    /// folder is listed and a temporary file is created and deleted in it; a file is opened for
    /// reading and for writing (its content is left unchanged).
    /// </summary>
    public class UserFileAccessRights
    {
        private readonly string m_path;
        private readonly bool m_canRead;
        private readonly bool m_canWrite;

        public UserFileAccessRights(string path)
        {
            m_path = path;
            m_canRead = Try(CheckRead);
            m_canWrite = Try(CheckWrite);
        }

        public bool canRead()
        {
            return m_canRead;
        }

        public bool canWrite()
        {
            return m_canWrite;
        }

        public override string ToString()
        {
            return string.Format("{0}: read={1}, write={2}", m_path, m_canRead, m_canWrite);
        }

        private static bool Try(Action check)
        {
            try
            {
                check();
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

        private void CheckRead()
        {
            if (Directory.Exists(m_path))
            {
                Directory.GetFileSystemEntries(m_path);
            }
            else
            {
                using (new FileStream(m_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) { }
            }
        }

        private void CheckWrite()
        {
            if (Directory.Exists(m_path))
            {
                string probe = Path.Combine(m_path, Path.GetRandomFileName());
                using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write)) { }
                File.Delete(probe);
            }
            else
            {
                using (new FileStream(m_path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)) { }
            }
        }
    }
}
