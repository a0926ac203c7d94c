// Static HTTP file server on 127.0.0.1: GET and HEAD of the files under one folder.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace StandInServers
{
    public class HttpFileServer
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_root;

        public HttpFileServer(int port, string root)
        {
            m_root = Path.GetFullPath(root);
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
                string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                string path = Path.GetFullPath(Path.Combine(m_root, relative));
                string method = context.Request.HttpMethod;
                if (method != "GET" && method != "HEAD")
                {
                    response.StatusCode = 405;
                }
                else if (!path.StartsWith(m_root, StringComparison.Ordinal) || !File.Exists(path))
                {
                    response.StatusCode = 404;
                }
                else
                {
                    // Range and conditional request headers are ignored, so every GET of a file
                    // gets the whole file with status 200.
                    byte[] content = File.ReadAllBytes(path);
                    response.ContentType = ContentType(path);
                    response.ContentLength64 = content.Length;
                    if (method == "GET") response.OutputStream.Write(content, 0, content.Length);
                }
                Console.WriteLine(method + " " + context.Request.Url.AbsolutePath + " " + response.StatusCode);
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

        private static string ContentType(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".html":
                case ".htm": return "text/html; charset=utf-8";
                case ".xml": return "text/xml; charset=utf-8";
                case ".json": return "application/json";
                case ".txt": return "text/plain; charset=utf-8";
                default: return "application/octet-stream";
            }
        }
    }
}
