/*
 * Finds the welcome page to show. It reads an XML file that names the page and a news date, checks
 * that the page is reachable, and otherwise falls back to a local HTML file in the application
 * folder. GetWelcomeToUrl does this work on a pool thread. The first element read is given two
 * seconds, and failures give defaults instead of exceptions.
 */
namespace DiverOffice.BL
{
    using System;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;

    public class WelcomeTo
    {
        private const string WELCOME_TO_URL = "http://www.diver-software.example/software/diver-office/WelcomeToDiverOffice.html";

        /// <summary>
        /// True only for a 200 reply to a GET sent without a proxy; any failure, including error
        /// statuses that GetResponse throws as WebException, gives false.
        /// </summary>
        private bool RemoteFileExists(string url)
        {
            try
            {
                bool flag = false;
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Proxy = null;
                request.Method = "GET";
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    flag = response.StatusCode == HttpStatusCode.OK;
                }
                return flag;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the page address and its date from the XML file at xmlUrl, off the calling thread.
        /// </summary>
        public Task<(string, DateTime)> GetWelcomeToUrl(string xmlUrl)
        {
            return Task.Run(() =>
            {
                string url;
                DateTime latestNewsDate;
                this.ReadWelcomeToDiverOfficeXmlFile(xmlUrl, out url, out latestNewsDate);
            // Also reached with the built-in default address when the XML read failed, so that
            // address is checked too before the local fallback.
            if (!this.RemoteFileExists(url))
            {
                url = Utility.ApplicationFullPath + @"\WelcomeToDiverOffice.html";
            }
            return (url, latestNewsDate);
            });
        }

        public bool ReadWelcomeToDiverOfficeXmlFile(string XmlUrlString, out string welcomeUrl, out DateTime latestNewsDate)
        {
            bool flag = false;
            welcomeUrl = WELCOME_TO_URL;
            // Defaults returned on any failure: the built-in address and 1 January 1900.
            latestNewsDate = new DateTime(0x76c, 1, 1);
            CancellationTokenSource source = new CancellationTokenSource();
            CancellationToken token = source.Token;
            try
            {
                // A separate request checks existence first, so an unreachable XML file returns
                // false without a reader being opened.
                if (this.RemoteFileExists(XmlUrlString))
                {
                    XmlTextReader reader = new XmlTextReader(XmlUrlString);
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    // Waits up to 2000 ms for the root element with its expected namespace; on
                    // timeout nothing more is read and the defaults stay.
                    if (Task.Factory.StartNew(delegate {
                        reader.ReadStartElement("root", "DiverOffice");
                    }, token).Wait(0x7d0, token))
                    {
                        // The child elements must come in the order date, title, url, and the
                        // title is read and dropped. The date text is parsed with the current
                        // culture. If a later read throws, latestNewsDate may already hold the
                        // parsed date while welcomeUrl keeps its default.
                        string s = reader.ReadElementString("date");
                        latestNewsDate = Convert.ToDateTime(s);
                        reader.ReadElementString("title");
                        welcomeUrl = reader.ReadElementString("url");
                        flag = true;
                    }
                    // Closing frees the connection for the next request to this server.
                    reader.Close();
                }
            }
            catch
            {
            }
            return flag;
        }
    }
}
