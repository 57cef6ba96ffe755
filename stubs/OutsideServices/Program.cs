// Stand-ins of the outside services, all on 127.0.0.1, each keeping what it receives as files under one data folder:
//   SmsGateway    the SMS gateway (MobileCtrl XML over HTTP)   IXNERIX_SMS_PORT   (9081)
//   SmtpReceiver  the SMTP relay and the Gmail SMTP servers     IXNERIX_SMTP_PORT  (2525)
//   PushReceiver  the push service's HTTP API                   IXNERIX_PUSH_PORT  (9082)
//   LinkShortener the link shortener (tinyurl)                  IXNERIX_LINK_PORT  (9083)
// Data folder: IXNERIX_OUTSIDE_DATA (default ./outside-data). The web site's SMS inbox: IXNERIX_SMS_IN_URL.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace OutsideServices
{
    static class Program
    {
        static void Main()
        {
            string data = Path.GetFullPath(Env("IXNERIX_OUTSIDE_DATA", "outside-data"));
            new SmsGateway(Path.Combine(data, "sms"), Env("IXNERIX_SMS_IN_URL", "http://127.0.0.1:8080/sms/in.aspx")).Start(int.Parse(Env("IXNERIX_SMS_PORT", "9081")));
            new SmtpReceiver(Path.Combine(data, "mail")).Start(int.Parse(Env("IXNERIX_SMTP_PORT", "2525")));
            new PushReceiver(Path.Combine(data, "push")).Start(int.Parse(Env("IXNERIX_PUSH_PORT", "9082")));
            new LinkShortener(Path.Combine(data, "links")).Start(int.Parse(Env("IXNERIX_LINK_PORT", "9083")));
            Console.WriteLine("outside-service stand-ins running, data in " + data);
            Thread.Sleep(Timeout.Infinite);
        }

        static string Env(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }

        /// <summary>Runs handler for every request to http://127.0.0.1:port/ on a thread of its own.</summary>
        public static void Serve(int port, Action<HttpListenerContext> handler)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { handler(ctx); }
                        catch (Exception ex) { Console.Error.WriteLine(ex); Answer(ctx, 500, "text/plain", Encoding.UTF8, ex.Message); }
                    });
                }
            }) { IsBackground = true }.Start();
        }

        public static byte[] ReadBody(HttpListenerRequest request)
        {
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public static void Answer(HttpListenerContext ctx, int status, string contentType, Encoding encoding, string body)
        {
            try
            {
                byte[] bytes = encoding.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = contentType + "; charset=" + encoding.WebName;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
        }

        /// <summary>Next free number n for files named n.ext in dir, so numbering goes on after a restart.</summary>
        public static int NextNumber(string dir, string ext)
        {
            int max = 0;
            foreach (string f in Directory.GetFiles(dir, "*" + ext))
            {
                int n;
                if (int.TryParse(Path.GetFileNameWithoutExtension(f), out n) && n > max) max = n;
            }
            return max + 1;
        }
    }
}
