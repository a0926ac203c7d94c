// Stand-in for the DiverHUB web service on 127.0.0.1, for one account. It answers the program's two
// JSON POSTs from the project files in one folder (each <name>.json one project: project_id,
// project_name and Data, as the program's DiverHubModels.ProjectForDiverOfficeModel):
//   DiverOffice/GetProjectNames  {Username, Password}             the projects, their Data without the
//                                                                 monitoring points and hardware
//   DiverOffice/GetProjectData   {Username, Password, ProjectId}  the whole project; 204 if there is none
// (DiverOffice.BL's Credentials and ProjectDataRequest). A wrong user or password gives 401, any other path 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServers
{
    public class DiverHubServer
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_root;
        private readonly string m_user;
        private readonly string m_password;

        public DiverHubServer(int port, string root, string user, string password)
        {
            m_root = Path.GetFullPath(root);
            m_user = user;
            m_password = password;
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context = m_listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath.Trim('/');
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                JObject request = context.Request.HttpMethod == "POST" && body.TrimStart().StartsWith("{") ? JObject.Parse(body) : new JObject();
                string[] values = new[] { "Username", "Password", "ProjectId" }
                    .Select(name => (string)request.GetValue(name, StringComparison.OrdinalIgnoreCase)).TakeWhile(v => v != null).ToArray();
                string answer = null;

                if (path != "DiverOffice/GetProjectNames" && path != "DiverOffice/GetProjectData" || values.Length < 2)
                {
                    response.StatusCode = 404;
                }
                else if (values[0] != m_user || values[1] != m_password)
                {
                    response.StatusCode = 401;
                }
                else if (path == "DiverOffice/GetProjectNames")
                {
                    var projects = new JArray();
                    foreach (JObject project in Projects())
                    {
                        (project["Data"] as JObject)?.Remove("MonitoringPoints");
                        (project["Data"] as JObject)?.Remove("Hardwares");
                        projects.Add(project);
                    }
                    answer = projects.ToString(Formatting.None);
                }
                else
                {
                    JObject project = Projects().FirstOrDefault(p => values.Length > 2 && (string)p["project_id"] == values[2]);
                    if (project == null) response.StatusCode = 204;
                    else answer = project.ToString(Formatting.None);
                }

                if (answer != null)
                {
                    byte[] content = Encoding.UTF8.GetBytes(answer);
                    response.ContentType = "application/json; charset=utf-8";
                    response.ContentLength64 = content.Length;
                    response.OutputStream.Write(content, 0, content.Length);
                }
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + response.StatusCode);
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

        private IEnumerable<JObject> Projects()
        {
            return Directory.GetFiles(m_root, "*.json").OrderBy(f => f, StringComparer.Ordinal).Select(f => JObject.Parse(File.ReadAllText(f)));
        }
    }
}
