/*
 * Serves a cached PNG request: it reads the colour, picture, text and size values from the query
 * string, clamps or defaults them, and passes them with the page Context to
 * EventImage.GenaretBitMap. The source name must start with "bgE", and both the source and the
 * target path must resolve inside their folders. The call runs under a lock on EventImage.Drawing,
 * so only one request draws at a time. All errors are swallowed and the response is ended either
 * way.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;

public partial class static_gfx_event_img_EventImg : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetExpires(DateTime.Today.AddYears(1));
        Response.ContentType = "image/png";
        Response.Cache.SetCacheability(HttpCacheability.Public);
        Response.Cache.SetMaxAge(TimeSpan.FromDays(365));

        string LC = Request.QueryString["lc"];
        string S = Request.QueryString["s"];
        string C = Request.QueryString["c"];
        string P = Request.QueryString["p"];
        string T = Request.QueryString["t"];
        string W = Request.QueryString["w"];
        string H = Request.QueryString["h"];

        // NAME is built from the raw c and p values before c gets its default colour, so a missing
        // c gives a target named after p alone.
        string NAME = string.Format("{0}{1}", C, P);

        string filePath = Server.MapPath("~/static/gfx/event/img/" + NAME);
        int LogoColumn = 0;
        // An unparsable lc leaves LogoColumn at 0, because TryParse writes 0 on failure.
        int.TryParse(LC,out LogoColumn);
        try
        {
            int width = 0; 
            int height = 0;
            int.TryParse(W,out width);
            int.TryParse(H, out height);
            // Zero, negative, unparsable or above 2000 sizes fall back to 35 by 80.
            if (width<1 || width > 2000)
                width = 35;
            if(height <1 || height > 2000)
                height = 80;

            if (string.IsNullOrEmpty(T))
                T = "";

            if (string.IsNullOrEmpty(C))
                C = "990000";

            if (!string.IsNullOrEmpty(P) && P.StartsWith("bgE"))
            {
                string sourcePath = Server.MapPath("~/static/gfx/event/" + P);
                // Both checks must pass, so a p such as "bgE/../../x" that climbs out of the event
                // folder draws nothing.
                if (IsUnderFolder(Server.MapPath("~/static/gfx/event/img/"), filePath)
                    && IsUnderFolder(Server.MapPath("~/static/gfx/event/"), sourcePath))
                {
                    lock (EventImage.Drawing) new EventImage().GenaretBitMap("#" + C, sourcePath, filePath, T, S, LogoColumn, Context, width, height);
                }
            }
        }
        catch (Exception)
        {
        }


        Response.End(); 
    }     

    private static bool IsUnderFolder(string folder, string path)
    {
        // The separator is appended so that a sibling such as ".../img2/a.png" does not pass as
        // under ".../img".
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
}
