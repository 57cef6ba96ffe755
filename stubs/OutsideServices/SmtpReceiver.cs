// Stand-in for the SMTP servers the program sends through (the mail relay and Gmail's SMTP): an SMTP receiver on
// 127.0.0.1 that accepts every message and keeps it whole, attachments included, as <n>.eml, preceded by the
// envelope (X-Envelope-From, X-Envelope-To) and the user name given with AUTH (X-Auth-User). No TLS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace OutsideServices
{
    class SmtpReceiver
    {
        readonly string dir;
        readonly object numberLock = new object();

        public SmtpReceiver(string dir)
        {
            this.dir = Directory.CreateDirectory(dir).FullName;
        }

        public void Start(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Talk(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Talk(TcpClient client)
        {
            // Latin-1 maps every byte to one char and back, so 8-bit message bytes are kept as sent.
            Encoding raw = Encoding.GetEncoding("iso-8859-1");
            using (client)
            using (var reader = new StreamReader(client.GetStream(), raw))
            using (var writer = new StreamWriter(client.GetStream(), raw) { NewLine = "\r\n", AutoFlush = true })
            {
                string from = null, user = null;
                var to = new List<string>();
                writer.WriteLine("220 127.0.0.1 SMTP stand-in ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    string arg = line.Length > verb.Length ? line.Substring(verb.Length + 1) : "";
                    switch (verb)
                    {
                        case "EHLO":
                            writer.WriteLine("250-127.0.0.1");
                            writer.WriteLine("250-8BITMIME");
                            writer.WriteLine("250 AUTH LOGIN PLAIN");
                            break;
                        case "HELO":
                        case "NOOP":
                            writer.WriteLine("250 OK");
                            break;
                        case "AUTH":
                            user = Auth(arg, reader, writer);
                            // Any credentials pass: Auth reads the user name, reads and discards
                            // the password, and 235 follows without a check, whereas a real SMTP
                            // server rejects wrong credentials with 535.
                            writer.WriteLine("235 Authenticated");
                            break;
                        case "MAIL":
                            from = Address(arg);
                            to.Clear();
                            writer.WriteLine("250 OK");
                            break;
                        case "RCPT":
                            // RCPT is accepted even before MAIL, and every address is taken
                            // unchecked, whereas SMTP answers 503 to RCPT with no MAIL; only DATA
                            // insists on both.
                            to.Add(Address(arg));
                            writer.WriteLine("250 OK");
                            break;
                        case "DATA":
                            if (from == null || to.Count == 0)
                            {
                                writer.WriteLine("503 MAIL and RCPT first");
                                break;
                            }
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            var message = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".")
                                message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                            int n = Keep(from, to, user, message.ToString(), raw);
                            writer.WriteLine("250 OK kept as " + n);
                            from = null;
                            to.Clear();
                            break;
                        case "RSET":
                            from = null;
                            to.Clear();
                            writer.WriteLine("250 OK");
                            break;
                        case "QUIT":
                            writer.WriteLine("221 Bye");
                            return;
                        default:
                            writer.WriteLine("502 Command not implemented");
                            break;
                    }
                }
            }
        }

        /// <summary>Reads AUTH PLAIN or LOGIN and returns the user name given.</summary>
        static string Auth(string arg, StreamReader reader, StreamWriter writer)
        {
            string[] parts = arg.Split(' ');
            if (parts[0].ToUpperInvariant() == "PLAIN")
            {
                string token = parts.Length > 1 ? parts[1] : Ask(writer, reader, "");
                string[] fields = Encoding.UTF8.GetString(Convert.FromBase64String(token)).Split('\0');
                return fields.Length > 1 ? fields[1] : "";
            }
            string name = parts.Length > 1 ? parts[1] : Ask(writer, reader, "Username:");
            Ask(writer, reader, "Password:");
            return Encoding.UTF8.GetString(Convert.FromBase64String(name));
        }

        static string Ask(StreamWriter writer, StreamReader reader, string prompt)
        {
            writer.WriteLine("334 " + Convert.ToBase64String(Encoding.ASCII.GetBytes(prompt)));
            return reader.ReadLine();
        }

        static string Address(string arg)
        {
            int start = arg.IndexOf('<'), end = arg.IndexOf('>');
            return start >= 0 && end > start ? arg.Substring(start + 1, end - start - 1) : arg.Substring(arg.IndexOf(':') + 1).Trim();
        }

        int Keep(string from, List<string> to, string user, string message, Encoding raw)
        {
            string envelope = "X-Envelope-From: " + from + "\r\nX-Envelope-To: " + string.Join(", ", to) + "\r\n"
                + (user != null ? "X-Auth-User: " + user + "\r\n" : "");
            lock (numberLock)
            {
                int n = Program.NextNumber(dir, ".eml");
                File.WriteAllText(Path.Combine(dir, n + ".eml"), envelope + message, raw);
                Console.WriteLine("mail " + n + " from " + from + " to " + string.Join(", ", to));
                return n;
            }
        }
    }
}
