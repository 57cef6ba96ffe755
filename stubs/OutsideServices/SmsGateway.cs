// Stand-in for the SMS gateway (Telenor MobileCtrl, XML over HTTP, ISO-8859-1).
//   POST .../sendsms  <mobilectrl_sms>: keeps the request as sent/<id>.xml, answers <mobilectrl_response>
//                     (status 0 = accepted; 1 = customer id, password, message or recipient missing).
//   POST .../status   <mobilectrl_delivery_status_request>: answers <mobilectrl_delivery_status> from the kept request
//                     (delivered, or scheduled while its start_delivery lies ahead; status 1 for an unknown id).
//   GET/POST /receive?from=<number>&text=<text>[&to=<url>]: delivers a reply the way the gateway does, as a POST of
//                     <mobilectrl_received_sms> to the site's SMS inbox; kept as received/<n>.xml.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace OutsideServices
{
    class SmsGateway
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        readonly string sentDir, receivedDir, inboxUrl;
        readonly object numberLock = new object();

        public SmsGateway(string dir, string inboxUrl)
        {
            sentDir = Directory.CreateDirectory(Path.Combine(dir, "sent")).FullName;
            receivedDir = Directory.CreateDirectory(Path.Combine(dir, "received")).FullName;
            this.inboxUrl = inboxUrl;
        }

        public void Start(int port)
        {
            Program.Serve(port, Handle);
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            if (path.EndsWith("/sendsms")) Xml(ctx, Send(Program.ReadBody(ctx.Request)));
            else if (path.EndsWith("/status")) Xml(ctx, Status(Program.ReadBody(ctx.Request)));
            else if (path == "/receive") Receive(ctx);
            else Program.Answer(ctx, 404, "text/plain", Encoding.UTF8, "unknown path " + path);
        }

        static void Xml(HttpListenerContext ctx, XElement answer)
        {
            Program.Answer(ctx, 200, "text/xml", Latin1, "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n" + answer);
        }

        XElement Send(byte[] body)
        {
            XElement sms = XDocument.Load(new MemoryStream(body)).Root;
            XElement header = sms.Element("header");
            string message = (string)sms.Element("payload")?.Element("sms")?.Element("message") ?? "";
            string[] to = sms.Descendants("to_msisdn").Select(x => x.Value.Trim()).Where(x => x.Length > 0).ToArray();
            string now = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Only presence is tested: any non-blank customer_id and password pass and are never
            // compared with an account, whereas the real gateway refuses wrong credentials.
            if (string.IsNullOrWhiteSpace((string)header?.Element("customer_id")) || string.IsNullOrWhiteSpace((string)header?.Element("password"))
                || message.Length == 0 || to.Length == 0)
            {
                return new XElement("mobilectrl_response", new XElement("status", 1), new XElement("code", 1), new XElement("errorcode", 1),
                    new XElement("message", "Missing customer_id, password, message or to_msisdn"), new XElement("datetime", now));
            }
            int id;
            lock (numberLock)
            {
                id = Program.NextNumber(sentDir, ".xml");
                File.WriteAllBytes(Path.Combine(sentDir, id + ".xml"), body);
            }
            Console.WriteLine("sms " + id + " to " + string.Join(",", to) + ": " + message);
            return new XElement("mobilectrl_response", new XElement("status", 0), new XElement("mobilectrl_id", id), new XElement("code", 0),
                new XElement("message", "Accepted for " + to.Length + " recipient(s)"), new XElement("datetime", now));
        }

        XElement Status(byte[] body)
        {
            string id = ((string)XDocument.Load(new MemoryStream(body)).Root.Element("mobilectrl_id") ?? "").Trim();
            int n;
            string file = Path.Combine(sentDir, id + ".xml");
            if (!int.TryParse(id, out n) || !File.Exists(file))
            {
                return new XElement("mobilectrl_delivery_status", new XElement("mobilectrl_id", id), new XElement("status", 1),
                    new XElement("delivery_status", "unknown"), new XElement("message", "No message with id " + id));
            }
            XElement sms = XDocument.Load(file).Root;
            string[] to = sms.Descendants("to_msisdn").Select(x => x.Value.Trim()).ToArray();
            DateTime start;
            // Delivery is never really tracked. A kept request whose start_delivery (yyyyMMddHHmm,
            // local time) lies after the local clock reports scheduled. Any other request reports
            // delivered at once, including one with no start_delivery or one that cannot be
            // parsed, whether or not a handset received it.
            bool later = DateTime.TryParseExact((string)sms.Element("header").Element("start_delivery") ?? "", "yyyyMMddHHmm",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out start) && start > DateTime.Now;
            string state = later ? "scheduled" : "delivered";
            return new XElement("mobilectrl_delivery_status", new XElement("mobilectrl_id", id), new XElement("status", 0),
                new XElement("delivery_status", state),
                new XElement("message", "Message " + id + " to " + string.Join(", ", to) + " " + state + (later ? " for " + start.ToString("yyyy-MM-dd HH:mm") : "")));
        }

        void Receive(HttpListenerContext ctx)
        {
            var q = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
            if (ctx.Request.HttpMethod == "POST") q.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Program.ReadBody(ctx.Request))));
            string from = (q["from"] ?? "").Trim(), text = q["text"] ?? "";
            if (from.Length == 0 || text.Length == 0)
            {
                Program.Answer(ctx, 400, "text/plain", Encoding.UTF8, "from and text are needed");
                return;
            }
            // The gateway gives the sender in international form and the text URL-encoded in Windows-1252.
            if (from.StartsWith("0")) from = "+46" + from.Substring(1);
            int n;
            string xml;
            lock (numberLock)
            {
                n = Program.NextNumber(receivedDir, ".xml");
                xml = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n" + new XElement("mobilectrl_received_sms",
                    new XElement("header", new XElement("mobilectrl_id", "in" + n), new XElement("customer_id", q["customer"] ?? ""),
                        new XElement("datetime", DateTime.Now.ToString("yyyyMMddHHmmss"))),
                    new XElement("payload", new XElement("sms", new XAttribute("account", q["account"] ?? ""), new XAttribute("premiumrate", "0"),
                        new XAttribute("destination_address", q["destination"] ?? ""),
                        new XElement("message", HttpUtility.UrlEncode(text, Encoding.GetEncoding(1252))), new XElement("from_msisdn", from))));
                File.WriteAllText(Path.Combine(receivedDir, n + ".xml"), xml, Latin1);
            }
            string url = q["to"] ?? inboxUrl;
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=ISO-8859-1";
                try
                {
                    client.UploadData(url, "POST", Latin1.GetBytes(xml));
                    Program.Answer(ctx, 200, "text/plain", Encoding.UTF8, "delivered in" + n + " from " + from + " to " + url);
                }
                catch (WebException ex)
                {
                    Program.Answer(ctx, 502, "text/plain", Encoding.UTF8, "in" + n + " not delivered to " + url + ": " + ex.Message);
                }
            }
        }
    }
}
