// Stand-in for the push service's HTTP API (Urban Airship): keeps every JSON body POSTed to it as <n>.json and
// answers 202 with the push id it gave it; GET /<n> returns a kept push.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace OutsideServices
{
    class PushReceiver
    {
        readonly string dir;
        readonly object numberLock = new object();

        public PushReceiver(string dir)
        {
            this.dir = Directory.CreateDirectory(dir).FullName;
        }

        public void Start(int port)
        {
            Program.Serve(port, Handle);
        }

        void Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod == "GET")
            {
                string file = Path.Combine(dir, ctx.Request.Url.AbsolutePath.Trim('/') + ".json");
                if (File.Exists(file)) Program.Answer(ctx, 200, "application/json", Encoding.UTF8, File.ReadAllText(file));
                else Program.Answer(ctx, 404, "text/plain", Encoding.UTF8, "no such push");
                return;
            }
            // Any POST is kept without checking credentials, unlike the Airship API, which refuses
            // unauthenticated requests; the push id returned is a file number, not Airship's UUID.
            byte[] body = Program.ReadBody(ctx.Request);
            if (!(ctx.Request.ContentType ?? "").StartsWith("application/json"))
            {
                Program.Answer(ctx, 415, "application/json", Encoding.UTF8, "{\"ok\":false,\"error\":\"Content-Type must be application/json\"}");
                return;
            }
            int n;
            lock (numberLock)
            {
                n = Program.NextNumber(dir, ".json");
                File.WriteAllBytes(Path.Combine(dir, n + ".json"), body);
            }
            Console.WriteLine("push " + n + ": " + Encoding.UTF8.GetString(body));
            Program.Answer(ctx, 202, "application/json", Encoding.UTF8, "{\"ok\":true,\"push_ids\":[\"" + n + "\"]}");
        }
    }
}
