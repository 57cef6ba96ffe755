// Stand-in for the link shortener (tinyurl's api-create.php): GET /api-create.php?url=<long> keeps the long link
// (links.txt: code TAB url) and answers its short link http://127.0.0.1:<port>/<code> as plain text;
// GET /<code> redirects to the long link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace OutsideServices
{
    class LinkShortener
    {
        readonly string file;
        readonly Dictionary<string, string> links = new Dictionary<string, string>();
        int port;

        public LinkShortener(string dir)
        {
            file = Path.Combine(Directory.CreateDirectory(dir).FullName, "links.txt");
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] kv = line.Split('\t');
                    if (kv.Length == 2) links[kv[0]] = kv[1];
                }
        }

        public void Start(int port)
        {
            this.port = port;
            Program.Serve(port, Handle);
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            if (path == "api-create.php")
            {
                string url = HttpUtility.ParseQueryString(ctx.Request.Url.Query)["url"];
                Uri target;
                if (!Uri.TryCreate(url, UriKind.Absolute, out target))
                {
                    Program.Answer(ctx, 400, "text/plain", Encoding.UTF8, "Error");
                    return;
                }
                string code;
                lock (links)
                {
                    code = null;
                    foreach (var kv in links) if (kv.Value == url) code = kv.Key;
                    if (code == null)
                    {
                        code = ToBase36(links.Count + 1);
                        links[code] = url;
                        File.AppendAllText(file, code + "\t" + url + "\n");
                    }
                }
                // Unlike the real service, whose short links are on its own host, the short link
                // here points back to this listener on the loopback host and the port given to
                // Start, so following it reaches the redirect branch below.
                Program.Answer(ctx, 200, "text/plain", Encoding.UTF8, "http://127.0.0.1:" + port + "/" + code);
                return;
            }
            string longUrl;
            lock (links) links.TryGetValue(path, out longUrl);
            if (longUrl == null)
            {
                Program.Answer(ctx, 404, "text/plain", Encoding.UTF8, "no such link");
                return;
            }
            ctx.Response.StatusCode = 301;
            ctx.Response.RedirectLocation = longUrl;
            ctx.Response.Close();
        }

        static string ToBase36(int n)
        {
            const string digits = "0123456789abcdefghijklmnopqrstuvwxyz";
            string s = "";
            for (n += 36 * 36 * 36; n > 0; n /= 36) s = digits[n % 36] + s;
            return s;
        }
    }
}
