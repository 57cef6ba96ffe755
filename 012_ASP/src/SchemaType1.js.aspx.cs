/*
 * Serves a bundle of schedule-view JavaScript as a single response. Page_Load sets the JavaScript
 * content type and client expiry, then writes the text from Getjs. Getjs reads the bundle from
 * HttpRuntime.Cache and, on a miss, builds it by minifying each file from
 * ListOfJavaScriptFilesToOutput in order and joining them with newlines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class static_js_ctrlSchemaType3_SchemaType1 : System.Web.UI.Page
{
    /// <summary>
    /// One minifier instance per page request, shared by every file in the bundle.
    /// </summary>
    JavaScriptMinifier mini = new JavaScriptMinifier();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentType = "application/javascript";
        // Response.Expires is in minutes, so 10080 lets clients keep the script for seven days.
        Response.Expires = 10080;
        Response.Write(Environment.NewLine + Getjs());
    }

    string Getjs()
    {
        string key = "jsDragAndDropSchema1";
        // When no string is cached under this key, the bundle is rebuilt from disk for this
        // request.
        string js = System.Web.HttpRuntime.Cache[key] as string;
        if (js == null)
        {
            js = BuildJSFileAndMinifyToString(); 
        }
        return js;
    }

    string GetMinifiedStringOfFile(string filepath) { return mini.MinifyFromSource(filepath); }

    List<string> ListOfJavaScriptFilesToOutput()
    {
        List<string> cat = new List<string>();
        StringBuilder sb = new StringBuilder();
        // List order is output order. Paths resolve against this page's folder through
        // Server.MapPath, and ../ reaches the sibling jquery folders.
        cat.Add(Server.MapPath("Init.js"));
        cat.Add(Server.MapPath("CommonSchemaFunctions.js"));
        cat.Add(Server.MapPath("EventShared.js"));
        cat.Add(Server.MapPath("Dialogs.js"));
        cat.Add(Server.MapPath("Print.js"));
        cat.Add(Server.MapPath("personal/Events.js"));
        cat.Add(Server.MapPath("personal/BindsForPersonalSchema.js"));
        cat.Add(Server.MapPath("personal/PersonalSchemaContextMenus.js"));
        cat.Add(Server.MapPath("personal/QuickMode.js"));
        cat.Add(Server.MapPath("personal/StaffNeeds.js"));
        cat.Add(Server.MapPath("Draggable.js"));
        cat.Add(Server.MapPath("Load.js"));
        cat.Add(Server.MapPath("Render.js"));
        cat.Add(Server.MapPath("../jquery/jquery.ui.touch-punch.min.js"));
        cat.Add(Server.MapPath("../jqueryPlugin/jquery.longclick.js"));
        return cat;
    }

    string BuildJSFileAndMinifyToString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (string filepath in ListOfJavaScriptFilesToOutput())
        {
            sb.Append(GetMinifiedStringOfFile(filepath));
            sb.Append(Environment.NewLine);
        }
        return sb.ToString();
    }

    string BuildJSFileToString()
    {
        StringBuilder sb = new StringBuilder();
        // Reads files unminified and joins them with newlines, with no newline after the last
        // file.
        sb.Append(File.ReadAllText(Server.MapPath("Init.js")));    
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("CommonSchemaFunctions.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("personal/Events.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("personal/BindsForPersonalSchema.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("personal/PersonalSchemaContextMenus.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("personal/QuickMode.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("personal/StaffNeeds.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("LoadAndRender.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("../jqueryPlugin/jquery.contextmenu2.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("../jqueryPlugin/jquery.ui.touch.js")));
        sb.Append(Environment.NewLine);
        sb.Append(File.ReadAllText(Server.MapPath("touchr.js")));
        return sb.ToString();
    }

}
