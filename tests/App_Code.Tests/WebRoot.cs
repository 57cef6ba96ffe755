using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace App_Code.Tests
{
    /// <summary>
    /// A request context for code that reads HttpContext.Current and maps ~/ paths, with a
    /// folder as the application's root (Mono's SimpleWorkerRequest maps nothing outside a host).
    /// </summary>
    class WebRoot : SimpleWorkerRequest
    {
        readonly string root;

        WebRoot(string root, string page, string query, TextWriter output) : base("/", root, page, query, output)
        {
            this.root = root;
        }

        public override string MapPath(string virtualPath)
        {
            return Path.Combine(root, virtualPath.TrimStart('/'));
        }

        public static StringWriter Request(string root, string url)
        {
            AppDomain.CurrentDomain.SetData(".appPath", root + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            var uri = new Uri(url);
            var output = new StringWriter();
            HttpContext.Current = new HttpContext(new WebRoot(root, uri.AbsolutePath.TrimStart('/'), uri.Query.TrimStart('?'), output));
            return output;
        }
    }
}
