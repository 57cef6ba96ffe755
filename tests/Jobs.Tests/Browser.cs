using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace Jobs.Tests
{
    /// <summary>
    /// One visitor of the site that ./start.sh serves (run here first, and again when the host stops answering): a cookie jar,
    /// redirects followed, and WebForms postbacks that send back the page's hidden fields (__VIEWSTATE,
    /// __EVENTVALIDATION ...) with the visitor's input.
    /// </summary>
    class Browser
    {
        static readonly string port = Environment.GetEnvironmentVariable("IXNERIX_PORT") ?? "8080";
        public static readonly string Root = "http://127.0.0.1:" + port + "/";

        readonly CookieContainer cookies = new CookieContainer();
        public Uri Url { get; private set; }
        public string Html { get; private set; }

        static Browser() => Start();    // start.sh starts whatever of the database, stand-ins and web host does not answer

        static bool Unavailable(HttpWebResponse r) => r == null || (int)r.StatusCode >= 502 && (int)r.StatusCode <= 504;

        static void Start()
        {
            lock (typeof(Browser))
            {
                string dir = Path.GetDirectoryName(typeof(Browser).Assembly.Location);
                while (!File.Exists(Path.Combine(dir, "start.sh")))
                    dir = Path.GetDirectoryName(dir);
                using (var start = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = dir, UseShellExecute = false }))
                    start.WaitForExit();
            }
        }

        public bool HasCookie(string name) => cookies.GetCookies(new Uri(Root)).Cast<Cookie>().Any(c => c.Name == name && c.Value != "");

        /// <summary>The page's text as a reader sees it: no markup, scripts or hidden fields, whitespace folded.</summary>
        public string Text
        {
            get
            {
                string t = Regex.Replace(Html, "(?s)<script.*?</script>|<style.*?</style>", " ");
                t = Regex.Replace(t, "<[^>]+>", " ");
                return Regex.Replace(HttpUtility.HtmlDecode(t), @"\s+", " ");
            }
        }

        public Browser Get(string path) => Send(new Uri(new Uri(Root), path), null);

        /// <summary>A file the visitor downloads (an export), asked for as a browser does (gzip accepted): the answer's bytes.</summary>
        public byte[] Download(string path)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(Root), path));
            request.CookieContainer = cookies;
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            request.Timeout = 300000;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var bytes = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        /// <summary>Sets a cookie as the page's script does (document.cookie), e.g. the chosen schema.</summary>
        public void SetCookie(string name, string value) => cookies.Add(new Uri(Root), new Cookie(name, value));

        /// <summary>Calls a page method as the page's script does (POST of JSON to Page.aspx/Method); returns the answer's "d".</summary>
        public object PageMethod(string pageAndMethod, object args)
        {
            var json = new System.Web.Script.Serialization.JavaScriptSerializer();
            var request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(Root), pageAndMethod));
            request.CookieContainer = cookies;
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            request.Timeout = 300000;
            byte[] bytes = Encoding.UTF8.GetBytes(json.Serialize(args));
            using (var s = request.GetRequestStream())
                s.Write(bytes, 0, bytes.Length);
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var r = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string text = r.ReadToEnd();
                if ((int)response.StatusCode >= 400)
                    throw new InvalidOperationException(pageAndMethod + " answered " + (int)response.StatusCode + ": " + text);
                return ((Dictionary<string, object>)json.DeserializeObject(text))["d"];
            }
        }

        /// <summary>Posts the current page's form: its hidden fields, then the given fields (names may end a control's UniqueID).</summary>
        public Browser Post(params (string name, string value)[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form.Add(new KeyValuePair<string, string>(m.Groups[1].Value, HttpUtility.HtmlDecode(m.Groups[2].Value)));
            foreach (var (name, value) in fields)
            {
                string full = name.Contains("$") || !Html.Contains("$" + name + "\"") ? name : Field(name);
                form.RemoveAll(f => f.Key == full);
                form.Add(new KeyValuePair<string, string>(full, value));
            }
            string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            string body = string.Join("&", form.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value)));
            return Send(new Uri(Url, action), body);
        }

        /// <summary>The full name (UniqueID) of the page's form field whose name ends with "$" + id.</summary>
        public string Field(string id) => Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

        Browser Send(Uri url, string body)
        {
            for (int hops = 0; hops < 10; hops++)
            {
                HttpWebResponse response = Request(url, body);
                for (int wait = 0; body == null && Unavailable(response) && wait < 30; wait++)
                {
                    response?.Dispose();    // the host is down or restarting (a new build in bin/): start.sh starts what does not answer
                    Start();
                    Thread.Sleep(4000);
                    response = Request(url, null);
                }
                if (response == null)
                    throw new InvalidOperationException(url + " does not answer");
                using (response)
                {
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400)
                    {
                        url = new Uri(url, response.Headers["Location"]);
                        body = null;
                        continue;
                    }
                    using (var r = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        Html = r.ReadToEnd();
                    if ((int)response.StatusCode >= 400)
                        throw new InvalidOperationException(url + " answered " + (int)response.StatusCode + ": " + Text);
                    Url = url;
                    return this;
                }
            }
            throw new InvalidOperationException("too many redirects from " + url);
        }

        HttpWebResponse Request(Uri url, string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            request.Timeout = 300000;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (var s = request.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
            }
            try { return (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { return (HttpWebResponse)e.Response; }
            catch (WebException e) when (e.Status == WebExceptionStatus.ConnectFailure && body == null) { return null; }
        }
    }
}
