/*
 * Serves PNG event images from query-string values for text, colour, background and layout. It
 * checks that the output and background paths stay inside their event graphics folders, then calls
 * EventImage2 under a shared lock to draw the bitmap. Responses are cached publicly for a year,
 * but any exception cuts that to one minute.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System.Data.Sql;
using System.Data.SqlClient;


public class EventImg2 : IHttpHandler
{
    public void ProcessRequest(HttpContext context)
    {
        // The year-long cache headers are set first; the catch below shortens them if anything
        // fails.
        context.Response.Cache.SetExpires(DateTime.Today.AddYears(1));
        context.Response.ContentType = "image/png";
        context.Response.Cache.SetCacheability(HttpCacheability.Public);
        context.Response.Cache.SetMaxAge(TimeSpan.FromDays(365));
        context.Response.Cache.SetLastModified(DateTime.Now.AddDays(-365));

        string lc = HttpUtility.UrlDecode(context.Request.QueryString["lc"]);
        string qc = HttpUtility.UrlDecode(context.Request.QueryString["qc"]);
        string c = HttpUtility.UrlDecode(context.Request.QueryString["c"]);
        string p = HttpUtility.UrlDecode(context.Request.QueryString["p"]);
        // Only l and s are HTML-decoded after URL decoding; w, h and i are used raw.
        string l = HttpUtility.HtmlDecode(HttpUtility.UrlDecode(context.Request.QueryString["l"]));
        string s = HttpUtility.HtmlDecode(HttpUtility.UrlDecode(context.Request.QueryString["s"]));
        string t = HttpUtility.UrlDecode(context.Request.QueryString["t"]);
        string w = context.Request.QueryString["w"];
        string h = context.Request.QueryString["h"];
        string i = context.Request.QueryString["i"];

        // The key is built from the c and p values, with the same defaults that are applied below.
        string key = string.Format("{0}{1}", string.IsNullOrEmpty(c) ? "990000" : c, string.IsNullOrEmpty(p) ? "bgE0.png" : p);
        // c and p go into this path unchecked, so the IsInsideFolder test below is what keeps a
        // value such as p "../x.png" inside the img folder.
        string physicalFileLocation = context.Server.MapPath("~/static/gfx/event/img/" + key);
        int lineCount;
        // A missing or non-numeric count leaves 0; a quoteCount of 0 selects the GenaretBitMap
        // overload without a quote count.
        int.TryParse(lc, out lineCount);
        int quoteCount;
        int.TryParse(qc, out quoteCount);


        try
        {
            int startVirtical;
            int.TryParse(w, out startVirtical);
            int startHorizontal;
            int.TryParse(h, out startHorizontal);

            // A value that is missing, not a number, zero, negative or above 2000 falls back to the
            // default: 35 and 80.
            if (startVirtical < 1 || startVirtical > 2000) startVirtical = 35;
            if (startHorizontal < 1 || startHorizontal > 2000) startHorizontal = 80;
            if (string.IsNullOrEmpty(l)) l = "";
            if (string.IsNullOrEmpty(i)) i = "";
            if (string.IsNullOrEmpty(c)) c = "990000";
            if (string.IsNullOrEmpty(p)) p = "bgE0.png";
            string backgroundFile = context.Server.MapPath("~/static/gfx/event/" + p);
            // A path outside its folder throws here, before any drawing, and the catch applies the
            // one-minute caching.
            if (!IsInsideFolder(context.Server.MapPath("~/static/gfx/event/img/"), physicalFileLocation)
                || !IsInsideFolder(context.Server.MapPath("~/static/gfx/event/"), backgroundFile))
                throw new ArgumentException("Invalid image path.");
            // Only backgrounds whose name starts with "bgE" are drawn. The lock on
            // EventImage.Drawing lets one request draw at a time.
            if (p.StartsWith("bgE") && quoteCount > 0)
                lock (EventImage.Drawing) new EventImage2().GenaretBitMap("#" + c, backgroundFile, physicalFileLocation, l, s, t, lineCount, quoteCount, context, startVirtical, startHorizontal, i);
            else if (p.StartsWith("bgE"))
                lock (EventImage.Drawing) new EventImage2().GenaretBitMap("#" + c, backgroundFile, physicalFileLocation, l, s, t, lineCount, context, startVirtical, startHorizontal, i);
        }
        catch (Exception)
        {
            context.Response.Cache.SetExpires(DateTime.Today.AddMinutes(1));
            context.Response.Cache.SetMaxAge(TimeSpan.FromMinutes(1));
        }        
    }

    /// <summary>
    /// Both paths are resolved and trailing separators trimmed, and a separator is added before the
    /// prefix test. So "img2\x" does not count as inside "img", and the comparison ignores case.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar);
        string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
        return full.Equals(root, StringComparison.OrdinalIgnoreCase)
            || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
    }

    public bool IsReusable
    {
        get
        {
            // False, so the handler instance is not reused for other requests.
            return false;
        }
    }
}
