/*
 * Serves one combined stylesheet. GetCss first looks for a string cached under "cssBulk". If none
 * is found, it reads every .css file in each immediate subfolder of this page's folder and joins
 * them with newlines. Outside debug mode it also writes the result to css_<SiteVersion>_.css and
 * deletes versioned files in \static\css that are more than five versions behind. Page_Load writes
 * the result after a leading newline.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Text;
using System.IO;

public partial class static_css_css : System.Web.UI.Page
{
    const string FileStart = "css_";
    const string FileEnd = "_.css";

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Write(Environment.NewLine + GetCss());
    }

    private string GetCss()
    {

        //Define cache key
        string cacheKey = "cssBulk"; 

        //Try get from cache
        string css = System.Web.HttpRuntime.Cache[cacheKey] as string;

        if (css == null) //not in cache
        {
            StringBuilder sb = new StringBuilder();

            // "." is the folder of this page: Mono maps "" to the web root
            string[] cssMappings = Directory.GetDirectories(Server.MapPath("."));

            // Only subfolders are scanned, so .css files placed directly in the page folder are
            // not included; file order follows what Directory returns.
            foreach (var path in cssMappings)
            {
                var files = Directory.GetFiles(path, "*.css");
                foreach (var file in files)
                {
                    sb.Append(File.ReadAllText(file) + Environment.NewLine);
                }
            }

            css = sb.ToString();
        }

        if (!IxbeDex.Application.IsInDebugMode)
        {
            string fileName = FileStart + IxbeDex.Application.SiteVersion + FileEnd;
            string filePath = Server.MapPath(fileName);


            try
            {
                // The name shape is checked before anything is written, because the cleanup below
                // parses the version number out of names built this way.
                if (fileName.EndsWith(FileEnd) && fileName.StartsWith(FileStart))
                {
                    File.WriteAllText(filePath, css);

                    DirectoryInfo di = new DirectoryInfo(Server.MapPath(@"\static\css"));
                    FileInfo[] allFiles = di.GetFiles("*_.css");

                    foreach (var file in allFiles)
                    {
                        // Example: current "css_105_.css" parses to 105, so a stored "css_99_.css"
                        // (99 < 100) is deleted while "css_100_.css" is kept.
                        int fileVersion = GetFileNumberAsInt(fileName);
                        int storedVerion = GetFileNumberAsInt(file.ToString());

                        if ((fileVersion - 5) > storedVerion) //delete files older than 5 versions
                        {
                            File.Delete(Server.MapPath(file.ToString()));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        return css;
    }

    /// <summary>
    /// Strips the prefix, the suffix and every dot, then parses what remains; Int32.Parse throws if
    /// non-digits remain.
    /// </summary>
    private int GetFileNumberAsInt(string file)
    {
        string newPath = file.Replace(FileStart, "").Replace(FileEnd, "").Replace(".", "");

        return Int32.Parse(newPath);

    }




}
