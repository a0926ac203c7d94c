// A small FTP server on 127.0.0.1 over one folder, for the DiverHUB upload: one user, passive data
// connections, directory listing, directory making, file upload and download.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandInServers
{
    public class FtpServer
    {
        private readonly TcpListener m_listener;
        private readonly string m_root;
        private readonly string m_user;
        private readonly string m_password;

        public FtpServer(int port, string root, string user, string password)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_root = Path.GetFullPath(root);
            m_user = user;
            m_password = password;
            Directory.CreateDirectory(m_root);
        }

        public void Start()
        {
            m_listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    new Thread(() => Session(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Session(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
            {
                string user = null, cwd = "/";
                bool loggedIn = false;
                TcpListener passive = null;
                writer.WriteLine("220 Stand-in FTP server ready");
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int space = line.IndexOf(' ');
                        string command = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                        string argument = space < 0 ? string.Empty : line.Substring(space + 1);
                        Console.WriteLine("FTP " + (command == "PASS" ? "PASS ****" : line));

                        if (command == "USER") { user = argument; writer.WriteLine("331 Password required"); continue; }
                        if (command == "PASS")
                        {
                            loggedIn = user == m_user && argument == m_password;
                            writer.WriteLine(loggedIn ? "230 Logged in" : "530 Login incorrect");
                            continue;
                        }
                        if (command == "QUIT") { writer.WriteLine("221 Bye"); break; }
                        if (!loggedIn) { writer.WriteLine("530 Not logged in"); continue; }

                        switch (command)
                        {
                            case "SYST": writer.WriteLine("215 UNIX Type: L8"); break;
                            case "NOOP":
                            case "OPTS":
                            // TYPE is accepted but has no effect: every STOR and RETR copies the
                            // bytes unchanged, whereas FTP's ASCII type (TYPE A) has the server
                            // convert line endings.
                            case "TYPE":
                            case "MODE":
                            case "STRU": writer.WriteLine("200 OK"); break;
                            case "PWD":
                            case "XPWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                            case "CWD":
                            case "CDUP":
                                string target = VirtualPath(cwd, command == "CDUP" ? ".." : argument);
                                if (Directory.Exists(LocalPath(target))) { cwd = target; writer.WriteLine("250 OK"); }
                                else writer.WriteLine("550 No such directory");
                                break;
                            case "MKD":
                                string folder = LocalPath(VirtualPath(cwd, argument));
                                if (Directory.Exists(folder) || File.Exists(folder)) writer.WriteLine("550 Already exists");
                                else { Directory.CreateDirectory(folder); writer.WriteLine("257 \"" + VirtualPath(cwd, argument) + "\" created"); }
                                break;
                            case "SIZE":
                                string sized = LocalPath(VirtualPath(cwd, argument));
                                writer.WriteLine(File.Exists(sized) ? "213 " + new FileInfo(sized).Length : "550 No such file");
                                break;
                            case "DELE":
                                string deleted = LocalPath(VirtualPath(cwd, argument));
                                if (File.Exists(deleted)) { File.Delete(deleted); writer.WriteLine("250 Deleted"); }
                                else writer.WriteLine("550 No such file");
                                break;
                            case "PASV":
                            case "EPSV":
                                passive?.Stop();
                                passive = new TcpListener(IPAddress.Loopback, 0);
                                passive.Start();
                                int port = ((IPEndPoint)passive.LocalEndpoint).Port;
                                writer.WriteLine(command == "EPSV"
                                    ? "229 Entering Extended Passive Mode (|||" + port + "|)"
                                    : "227 Entering Passive Mode (127,0,0,1," + (port >> 8) + "," + (port & 255) + ")");
                                break;
                            case "NLST":
                            case "LIST":
                            case "STOR":
                            case "RETR":
                                Transfer(command, argument, cwd, passive, writer);
                                passive = null;
                                break;
                            // Active mode (PORT, EPRT) and commands such as REST, APPE, RNFR, RNTO
                            // and RMD land here with 502, so unlike a full FTP server only passive
                            // data connections work, and transfers cannot be resumed, appended or
                            // renamed.
                            default: writer.WriteLine("502 Command not implemented"); break;
                        }
                    }
                }
                catch (IOException)
                {
                    // The client closed the connection.
                }
                finally
                {
                    passive?.Stop();
                }
            }
        }

        private void Transfer(string command, string argument, string cwd, TcpListener passive, StreamWriter writer)
        {
            if (passive == null) { writer.WriteLine("425 Use PASV first"); return; }
            string path = LocalPath(VirtualPath(cwd, command == "LIST" || command == "NLST" ? argument.StartsWith("-") ? string.Empty : argument : argument));
            // FTP's LIST with a file name sends that file's details, but here any path that is not
            // a folder gets 550; an argument that starts with "-" is taken as listing options, so
            // the current folder is listed instead.
            if ((command == "LIST" || command == "NLST") && !Directory.Exists(path)) { passive.Stop(); writer.WriteLine("550 No such directory"); return; }
            if (command == "RETR" && !File.Exists(path)) { passive.Stop(); writer.WriteLine("550 No such file"); return; }
            if (command == "STOR" && !Directory.Exists(Path.GetDirectoryName(path))) { passive.Stop(); writer.WriteLine("550 No such directory"); return; }

            writer.WriteLine("150 Opening data connection");
            using (TcpClient data = passive.AcceptTcpClient())
            using (NetworkStream dataStream = data.GetStream())
            {
                passive.Stop();
                if (command == "STOR")
                {
                    using (FileStream file = File.Create(path)) dataStream.CopyTo(file);
                }
                else if (command == "RETR")
                {
                    using (FileStream file = File.OpenRead(path)) file.CopyTo(dataStream);
                }
                else
                {
                    StringBuilder listing = new StringBuilder();
                    foreach (string entry in Directory.GetFileSystemEntries(path).OrderBy(e => e, StringComparer.Ordinal))
                    {
                        string name = Path.GetFileName(entry);
                        if (command == "NLST") listing.Append(name).Append("\r\n");
                        else if (Directory.Exists(entry)) listing.Append("drwxr-xr-x 1 ftp ftp 0 ").Append(Directory.GetLastWriteTime(entry).ToString("MMM dd HH:mm", System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(name).Append("\r\n");
                        else listing.Append("-rw-r--r-- 1 ftp ftp ").Append(new FileInfo(entry).Length).Append(' ').Append(File.GetLastWriteTime(entry).ToString("MMM dd HH:mm", System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(name).Append("\r\n");
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(listing.ToString());
                    dataStream.Write(bytes, 0, bytes.Length);
                }
            }
            writer.WriteLine("226 Transfer complete");
        }

        /// <summary>A path relative to the current folder made absolute, with "." and ".." resolved.</summary>
        private static string VirtualPath(string cwd, string argument)
        {
            string combined = argument.StartsWith("/") ? argument : cwd.TrimEnd('/') + "/" + argument;
            var parts = new System.Collections.Generic.List<string>();
            foreach (string part in combined.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                else if (part != ".") parts.Add(part);
            }
            return "/" + string.Join("/", parts);
        }

        private string LocalPath(string virtualPath)
        {
            return Path.Combine(m_root, virtualPath.TrimStart('/'));
        }
    }
}
