// Stand-in servers for the outside services the program reaches, listening on 127.0.0.1 only:
//   http <port> <folder>                  a static HTTP file server (welcome page and its XML, update feed)
//   ftp <port> <folder> <user> <password>  a small FTP server for the DiverHUB upload (passive mode)
//   knmi <port> <folder>                  KNMI's hourly-data service, answering from the data files in the folder
//   diverhub <port> <folder> <user> <password>  the DiverHUB web service, serving the project files in the folder
// README ("Stand-ins") tells which setting points the program at each.
using System;
using System.Threading;

namespace StandInServers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length >= 3 && args[0] == "http")
            {
                new HttpFileServer(int.Parse(args[1]), args[2]).Start();
            }
            else if (args.Length >= 5 && args[0] == "ftp")
            {
                new FtpServer(int.Parse(args[1]), args[2], args[3], args[4]).Start();
            }
            else if (args.Length >= 3 && args[0] == "knmi")
            {
                new KnmiServer(int.Parse(args[1]), args[2]).Start();
            }
            else if (args.Length >= 5 && args[0] == "diverhub")
            {
                new DiverHubServer(int.Parse(args[1]), args[2], args[3], args[4]).Start();
            }
            else
            {
                Console.Error.WriteLine("usage: StandInServers http <port> <folder> | ftp <port> <folder> <user> <password> | knmi <port> <folder> | diverhub <port> <folder> <user> <password>");
                return 2;
            }
            Console.WriteLine("listening on 127.0.0.1:" + args[1] + ", serving " + args[2]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
