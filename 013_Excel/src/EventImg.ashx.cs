/*
 * Serves a PNG drawn from query-string values: colour, background image, label text, subtext,
 * label count and size. Values are parsed and given defaults, and the background path is resolved
 * under the event graphics folder and checked to stay inside it. EventImage then draws the bitmap
 * under a shared lock. Responses are cached publicly for a year, and any exception cuts this to
 * one minute.
 */
using System;
using System.Web;
using System.Drawing.Imaging;
using System.IO;

public class EventImg : IHttpHandler
{

    public void ProcessRequest(HttpContext context)
    {       
        context.Response.Cache.SetExpires(DateTime.Today.AddYears(1));
        context.Response.ContentType = "image/png";
        context.Response.Cache.SetCacheability(HttpCacheability.Public);
        context.Response.Cache.SetMaxAge(new TimeSpan(365, 0, 0, 0));
        string labelCount = context.Request.QueryString["lc"];
        string subText = context.Request.QueryString["s"];

        string fileName = context.Request.QueryString["c"];
        string bgImgName = context.Request.QueryString["p"];
        string labelText = context.Request.QueryString["t"];
        string w = context.Request.QueryString["w"];
        string h = context.Request.QueryString["h"];
        // Built from the raw query values before the defaults below are applied, so a missing "c"
        // or "p" adds nothing here.
        string fullFileName =string.Format("{0}{1}", fileName, bgImgName);
        string filenamePath = context.Server.MapPath("~/static/gfx/event/img/" + fullFileName);

        int imageCount = 0;
        // A missing or non-numeric "lc" leaves imageCount at 0.
        int.TryParse(labelCount, out imageCount); 

        try
        {
            int iW = 0, iH = 0;
            int.TryParse(w, out iW);
            int.TryParse(h, out iH);
            // Unparsed or out-of-range sizes fall back to defaults: for example, w=0 or w=2500
            // gives 35, and a bad height gives 80.
            if (iW<1 || iW > 2000)
            {
                iW = 35;
            }
            if (iH < 1 || iH > 2000)
            {
                iH = 80;
            }

            if (string.IsNullOrEmpty(labelText)){ labelText = "";}

            if (string.IsNullOrEmpty(fileName)) { fileName = "990000"; }
            if (string.IsNullOrEmpty(bgImgName)) { bgImgName = "bgE0.png"; }
            // Only names starting with "bgE" are drawn; otherwise the response carries the PNG
            // headers but no drawing happens.
            if (bgImgName.StartsWith("bgE"))
            {
                string bgPath = Path.GetFullPath(context.Server.MapPath("~/static/gfx/event/" + bgImgName));
                // GetFullPath has already resolved ".." segments, so a name that climbs out of the
                // folder fails this prefix check.
                if (IsInsideFolder(bgPath, context.Server.MapPath("~/static/gfx/event/")))
                {
                    EventImage bm = new EventImage();
                    // The static EventImage.Drawing lock lets only one request draw at a time.
                    lock (EventImage.Drawing) bm.GenaretBitMap("#"+fileName, bgPath, filenamePath, labelText, subText,imageCount, context, iW, iH);
                }
            }
            
        }
        catch (Exception ex)
        {
            // Shortens caching so a failed image is requested again soon.
            context.Response.Cache.SetExpires(DateTime.Today.AddMinutes(1));
            context.Response.Cache.SetMaxAge(new TimeSpan(0, 1, 0));
            
        }
    }

    private static bool IsInsideFolder(string fullPath, string folder)
    {
        // Trims trailing separators and adds exactly one, so "event" cannot match a sibling folder
        // such as "events".
        string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    public bool IsReusable
    {
        get
        {
            // False makes ASP.NET create a new handler for each request.
            return false;
        }
    }
}
