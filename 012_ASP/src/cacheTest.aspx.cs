/*
 * Lists the ASP.NET cache for web admins. It writes the entry count, then each cache key on its
 * own line, ordered by key.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;

public partial class cacheTest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IxbeDex.Application.IsWebbAdmin)
            Response.End();

        var sorted = from DictionaryEntry x in Cache orderby x.Key select x;

        // Count enumerates the cache once and the loop enumerates it again, so the count and the
        // listed keys come from separate passes and can differ if entries change.
        Response.Write(sorted.Count() + "<br>");
        foreach (DictionaryEntry item in (from x in sorted
                       where x.Key.ToString().StartsWith("",StringComparison.OrdinalIgnoreCase) select x))
        {
            Response.Write(item.Key);
            Response.Write("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
            Response.Write("<br>");
        }
    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
