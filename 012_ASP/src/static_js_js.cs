/*
 * Serves the site's client scripts as a single JavaScript response built by joining a fixed,
 * ordered list of script files. Page_Load writes the bundle from Getjs, which takes it from the
 * runtime cache when present and otherwise builds it, minifying only files whose path lacks
 * ".min.". Getjs also saves the bundle to a file named after the site version. It then deletes
 * versioned bundle files whose number is more than five below the current one. Failures while
 * saving or deleting are ignored, so the response still carries the bundle.
 */
using System;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Security.Cryptography;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.MessageSystem;
using ClosedXML.Excel;
using MELVALIN;
using System.Transactions;

public partial class static_js_js : System.Web.UI.Page
{
    /// <summary>
    /// Prefix and suffix put around the site version in saved bundle names; GetFileNumberAsInt
    /// strips both to get the number back.
    /// </summary>
    private const string FileStart = "js_";
    private const string FileEnd = "_.js";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Writes a newline, then the whole bundle, as the response body.
        Response.Write(Environment.NewLine + Getjs());
    }
    private string GetMinifiedStringOfFile(string filepath)
    {
        return mini.MinifyFromSource(filepath);
    }
    /// <summary>
    /// Files are joined in list order, so jQuery is placed before jQuery UI and the plugin files
    /// after it. MapPath resolves each relative name against the folder of the current request.
    /// </summary>
    private List<string> ListOfJavaScriptFilesToOutput()
    {
        return new List<string>() {
		                            Server.MapPath("jquery/jquery-1.7.2.min.js"),
		                            Server.MapPath("jquery-ui/jquery-ui-1.8.22.min.js"),
                                    Server.MapPath("bootstrap/bootstrap.min.js"),
		                            Server.MapPath("jquery/jquery.cookie.js"),
		                            Server.MapPath("jqueryPlugin/jquery.parseTemplate.js"),
		                            Server.MapPath("jqueryPlugin/jquery.numeric.pack.js"),
		                            Server.MapPath("jqueryPlugin/jquery.colorPicker.js"),
		                            Server.MapPath("jqueryPlugin/jquery.contextmenu2.js"),
                                    Server.MapPath("core/core.js"),
                                    Server.MapPath("core/Dialog.js"),
                                    Server.MapPath("core/tooltip.js"),
                                    Server.MapPath("core/Accordion.js"),
                                    Server.MapPath("core/Cookies.js"),
                                    Server.MapPath("calendar/SchemaType1.js"),
                                    Server.MapPath("core/Validation.js"),
                                    Server.MapPath("staffTimer/loginLogout.js"),
                                    Server.MapPath("core/date.format.js"),
                                    Server.MapPath("jqueryPlugin/jquery.deparam.js"),
                                    Server.MapPath("jqueryPlugin/jquery.livequery.js"),
                                    Server.MapPath("jqueryPlugin/jquery.tmpl.min.js"),
                                    Server.MapPath("jqueryPlugin/jquery.ui-timepicker-addon.js"),
                                    Server.MapPath("jqueryPlugin/jquery-ui-sliderAccess.js"),
                                    Server.MapPath("jqueryPlugin/jquery.dd.js"),
                                    Server.MapPath("jqueryPlugin/footable.js"),
                                    Server.MapPath("jquery/ui.combobox.js"),
                                    Server.MapPath("export/export.js"),
                                    Server.MapPath("jqueryPlugin/jquery.buttonSetVertical.js"),
                                    Server.MapPath("jqueryPlugin/jquery.selectToUISlider.js"),
                                    Server.MapPath("Intro/intro.js"),
                                    Server.MapPath("core/IntroTourGuides.js")};

    }
    /// <summary>
    /// Builds the bundle that Getjs serves by appending each listed file in order, minified or as
    /// read.
    /// </summary>
    private string BuildJSFileAndMinifyToString()
    {
        StringBuilder builder = new StringBuilder();


        foreach (var file in ListOfJavaScriptFilesToOutput())
        {
            // The ".min." test runs on the full mapped path, so such files skip the minifier and
            // their text is copied unchanged.
            if (!file.Contains(".min."))
                builder.Append(GetMinifiedStringOfFile(file));
            else
                builder.Append(File.ReadAllText(file));
            // The newline after each file keeps one file's last line and the next file's first
            // line from being joined.
            builder.Append(Environment.NewLine);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Joins a different fixed set of files without minifying any of them. This set includes
    /// json2.js, a different jQuery UI file and loadDoneCallback.js, and it leaves out several
    /// files that the list above has.
    /// </summary>
    private string BuildJSFileToString()
    {
        StringBuilder builder = new StringBuilder();

        builder.Append(File.ReadAllText(Server.MapPath("json/json2.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jquery/jquery-1.7.2.min.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jquery-ui/jquery-ui-1.8.10.custom.min.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jquery/jquery.cookie.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.parseTemplate.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.numeric.pack.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.colorPicker.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("core/core.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("core/Dialog.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("core/tooltip.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("core/Accordion.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("core/Cookies.js")));
        builder.Append(Environment.NewLine);



        builder.Append(File.ReadAllText(Server.MapPath("calendar/SchemaType1.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("core/Validation.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("staffTimer/loginLogout.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("core/date.format.js")));
        builder.Append(Environment.NewLine);



        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.deparam.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.livequery.js")));
        builder.Append(Environment.NewLine);

        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.tmpl.min.js")));

        builder.Append(Environment.NewLine);
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.ui-timepicker-addon.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery-ui-sliderAccess.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.dd.js")));
        builder.Append(Environment.NewLine);


        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("jquery/ui.combobox.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("export/export.js")));
        builder.Append(Environment.NewLine);

        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.buttonSetVertical.js")));
        builder.Append(Environment.NewLine);


        builder.Append(File.ReadAllText(Server.MapPath("jqueryPlugin/jquery.selectToUISlider.js")));
        builder.Append(Environment.NewLine);
        builder.Append(File.ReadAllText(Server.MapPath("core/loadDoneCallback.js")));



        return builder.ToString();
    }
    private string Getjs()
    {
        // Key used to look for an already built bundle in the application-wide runtime cache.
        string cachekey = "jsBulk";

        string o = HttpRuntime.Cache[cachekey] as string;

        // On a miss (no entry, or an entry that is not a string), the bundle is rebuilt from disk.
        if (o == null)
        {
            o = BuildJSFileAndMinifyToString();
        }

        // For example, a SiteVersion of "1.2.30" gives "js_1.2.30_.js", saved in the folder this
        // page maps to.
        var filename = FileStart + IxbeDex.Application.SiteVersion + FileEnd;

        var fullpath = Server.MapPath(filename);

        // Any exception is caught and ignored, and the bundle is still returned. Examples are a
        // name whose stripped form is not an integer, or a file that can't be written or deleted.
        try
        {
            if (filename.EndsWith(FileEnd) && filename.StartsWith(FileStart))
            {
                // Overwrites any existing file with the same name, so repeated requests for one
                // version rewrite the same file.
                File.WriteAllText(fullpath, o, System.Text.Encoding.GetEncoding("utf-8"));
                var directory = new System.IO.DirectoryInfo(Server.MapPath("\\static\\js"));
                // Finds every file ending in "_.js" in the static\js folder, which includes the
                // file just written.
                FileInfo[] Jfiles = directory.GetFiles("*_.js");

                foreach (FileInfo f in Jfiles)
                {
                    // Compares version numbers with the dots removed. With a current number of
                    // 1230, a file numbered 1224 is deleted (1230 - 5 = 1225 > 1224), but 1225 and
                    // the current file are kept.
                    int myFileNumber = GetFileNumberAsInt(filename);
                    int oldNumber = GetFileNumberAsInt(f.ToString());


                    if ((myFileNumber - 5) > oldNumber)
                    {

                        File.Delete(Server.MapPath(f.ToString()));
                    }
                }
            }
		}
		catch (Exception)
		{

		}
        return o;
    }

    /// <summary>
    /// Strips the "js_" prefix, the "_.js" suffix and every dot, then parses what is left. For
    /// example, "js_1.2.30_.js" becomes "1230". Int32.Parse throws if any other characters remain
    /// or the digits exceed Int32's range.
    /// </summary>
    private int GetFileNumberAsInt(string file)
    {
        string version = file.Replace(FileStart, "").Replace(FileEnd, "").Replace(".", "");
        return Int32.Parse(version);
    }

    /// <summary>
    /// One minifier instance per page instance, shared by every file minified during the request.
    /// </summary>
    private JavaScriptMinifier mini = new JavaScriptMinifier();


}
