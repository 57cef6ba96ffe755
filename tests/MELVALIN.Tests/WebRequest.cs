using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: a request of the site in data/ as HttpContext.Current. Mono's MapPath needs a
/// hosted worker request, which reads the application's paths from the AppDomain's data.
/// </summary>
static class WebRequest
{
    public static readonly string Root = Path.Combine(Path.GetDirectoryName(typeof(WebRequest).Assembly.Location), "data");

    public static HttpContext Start(string page, string query)
    {
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        AppDomain.CurrentDomain.SetData(".appPath", Root + Path.DirectorySeparatorChar);
        return HttpContext.Current = new HttpContext(new SimpleWorkerRequest(page, query, new StringWriter()));
    }
}
