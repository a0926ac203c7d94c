// Stand-in for KNMI's hourly-data service on 127.0.0.1. It answers a POST (or GET) with the form
// fields stns, vars, start and end (YYYYMMDDHH) as KNMI does: comment lines starting with '#', then
// the rows STN,YYYYMMDD,HH,<vars>. The rows come from the files in one folder, in KNMI's own format
// (its hourly files uurgeg_*.txt: '#' comment lines, one of them the header "# STN,YYYYMMDD,HH,...",
// then comma-separated rows), read anew for each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace StandInServers
{
    public class KnmiServer
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_root;

        public KnmiServer(int port, string root)
        {
            m_root = Path.GetFullPath(root);
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = m_listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                Dictionary<string, string> form = Fields(context.Request.Url.Query.TrimStart('?') + "&" + body);
                byte[] content = Encoding.UTF8.GetBytes(Rows(form));
                response.ContentType = "text/plain; charset=utf-8";
                response.ContentLength64 = content.Length;
                response.OutputStream.Write(content, 0, content.Length);
                Console.WriteLine("KNMI " + string.Join("&", form.Select(f => f.Key + "=" + f.Value)));
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception.Message);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        private static Dictionary<string, string> Fields(string encoded)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in encoded.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0) fields[WebUtility.UrlDecode(pair.Substring(0, equals))] = WebUtility.UrlDecode(pair.Substring(equals + 1));
            }
            return fields;
        }

        /// <summary>The answer: the rows of the stations asked for (or ALL) between start and end, with the vars asked for (or ALL).</summary>
        private string Rows(Dictionary<string, string> form)
        {
            string Field(string name, string missing) => form.TryGetValue(name, out string value) && value.Trim() != string.Empty ? value.Trim() : missing;
            string[] stations = Field("stns", "ALL").Split(':').Select(s => s.Trim()).ToArray();
            string[] vars = Field("vars", "ALL").Split(':').Select(v => v.Trim().ToUpperInvariant()).ToArray();
            long start = long.Parse(Field("start", "0"));
            long end = long.Parse(Field("end", long.MaxValue.ToString()));

            var answer = new StringBuilder("# SOURCE: stand-in KNMI hourly-data service\n");
            List<string> columns = null;
            var rows = new List<string>();
            foreach (string file in Directory.GetFiles(m_root).OrderBy(f => f, StringComparer.Ordinal))
            {
                string[] header = null;
                foreach (string line in File.ReadLines(file))
                {
                    string text = line.Trim();
                    if (text.StartsWith("#"))
                    {
                        string comment = text.TrimStart('#').Trim();
                        if (!comment.StartsWith("STN,", StringComparison.OrdinalIgnoreCase)) continue;
                        header = comment.Split(',').Select(c => c.Trim().ToUpperInvariant()).ToArray();
                        if (columns == null) columns = header.Take(3).Concat(header.Skip(3).Where(c => vars.Contains("ALL") || vars.Contains(c))).ToList();
                        continue;
                    }
                    // Values are trimmed, so the rows come out without the column-aligning spaces
                    // that KNMI's own answers carry.
                    string[] values = text.Split(',').Select(v => v.Trim()).ToArray();
                    if (header == null || values.Length < 3 || !long.TryParse(values[1], out long date) || !long.TryParse(values[2], out long hour)) continue;
                    if (!stations.Contains("ALL") && !stations.Contains(values[0])) continue;
                    if (date * 100 + hour < start || date * 100 + hour > end) continue;
                    rows.Add(string.Join(",", values.Take(3).Concat(columns.Skip(3).Select(c => Array.IndexOf(header, c)).Select(i => i >= 0 && i < values.Length ? values[i] : string.Empty))));
                }
            }
            if (columns != null) answer.Append("# ").Append(string.Join(",", columns)).Append("\n#\n");
            foreach (string row in rows) answer.Append(row).Append('\n');
            return answer.ToString();
        }
    }
}
