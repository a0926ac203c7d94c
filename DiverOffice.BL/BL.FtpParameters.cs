/*
 * Holds an FTP host and path as two settable strings.
 */
namespace DiverOffice.BL
{
    public class FtpParameters
    {
        public string Host
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }
    }
}
