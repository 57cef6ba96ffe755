using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;

namespace App_Code.Tests
{
    /// <summary>The web host on this machine; ./start.sh starts it when its port does not answer.</summary>
    static class Host
    {
        static readonly string port = Environment.GetEnvironmentVariable("IXNERIX_PORT") ?? "8080";
        static string url;

        public static string Url
        {
            get
            {
                if (url == null)
                {
                    if (!Answers())
                    {
                        string root = Path.GetDirectoryName(typeof(Host).Assembly.Location);
                        while (!File.Exists(Path.Combine(root, "start.sh")))
                            root = Path.GetDirectoryName(root);
                        using (var start = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, UseShellExecute = false }))
                            start.WaitForExit();
                    }
                    url = "http://127.0.0.1:" + port + "/";
                }
                return url;
            }
        }

        static bool Answers()
        {
            try
            {
                using (var client = new TcpClient("127.0.0.1", int.Parse(port)))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
