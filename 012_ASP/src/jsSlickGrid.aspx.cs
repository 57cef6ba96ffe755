/*
 * Serves the SlickGrid scripts as one JavaScript response: the drag plugin, grid, column picker,
 * editors and model files from this folder, in that order. Getjs checks HttpRuntime.Cache under
 * jsSlickGrid first and reads the files from disk on a miss.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class static_js_slickgrid_jsSlickGrid : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentType = "text/javascript";
        Response.Write(Environment.NewLine + Getjs());
    }

    string Getjs()
    {
        string key = "jsSlickGrid";
        string js = System.Web.HttpRuntime.Cache[key] as string;
        if (js == null)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(File.ReadAllText(Server.MapPath("jquery.event.drag-2.0.min.js")));
            // No newline separates the drag plugin from slick.grid.js, so those two files are
            // joined directly.
            sb.Append(File.ReadAllText(Server.MapPath("slick.grid.js")));
            sb.Append(Environment.NewLine);
            sb.Append(File.ReadAllText(Server.MapPath("slick.columnpicker.js")));
            sb.Append(Environment.NewLine);
            sb.Append(File.ReadAllText(Server.MapPath("slick.editors.js")));
            sb.Append(Environment.NewLine);
            sb.Append(File.ReadAllText(Server.MapPath("slick.model.js")));
            sb.Append(Environment.NewLine);
            js = sb.ToString();
        }
        return js;
    }


}
