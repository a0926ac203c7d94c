using System.Runtime.InteropServices;

namespace DiverOffice.BL
{
    /// <summary>
    /// Write Value into INI
    /// </summary>
    public class IniWriter
    {
        /// <summary>
        /// This calls the Win32 API directly. The returned status is ignored by WriteValue.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern int WritePrivateProfileString(string iniSection, string iniKey, string iniValue,
                                                            string iniFilePath);

        /// <summary>
        /// Write Logger Right Settings
        /// </summary>
        /// <param name="iniSection">section of Key</param>
        /// <param name="iniKey">Key</param>
        /// <param name="iniValue">Value of Key</param>
        /// <param name="iniFilePath">iniFilePath</param>
        public static void WriteValue(string iniSection, string iniKey, string iniValue, string iniFilePath)
        {
            // Failures, for example a path that is not writable, are not reported to the caller.
            WritePrivateProfileString(iniSection, iniKey, iniValue, iniFilePath);
        }
    }
}
