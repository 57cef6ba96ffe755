/*
 * Uploads a GUI resource file, a dll, or both, then calls Scan.Update. A .gui file is stored in
 * ~/GUI/Resource/ and a .dll in ~/GUI/Resource/bin/ under the client's file name. Files with any
 * other extension are not saved, but the scan still runs whenever at least one upload box had a
 * file.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class update : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {



        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {

            if (ulGui.HasFile || ulDll.HasFile)
            {
                // An empty file in either box is skipped while the other box is still handled.
                if (ulGui.PostedFile.ContentLength > 0)
                {
                    string ext = Path.GetExtension(ulGui.PostedFile.FileName);
                    // The extension test is exact and case-sensitive, so a name ending in ".GUI"
                    // is not saved.
                    if (ext == ".gui")
                    {
                        // Path.GetFileName keeps only the name part, dropping any directories the
                        // client sent with it.
                        ulGui.SaveAs(Server.MapPath("~/GUI/Resource/") + Path.GetFileName(ulGui.PostedFile.FileName));
                    }

                }
                if (ulDll.PostedFile.ContentLength > 0)
                {
                    string ext = Path.GetExtension(ulDll.PostedFile.FileName);
                    if (ext == ".dll")
                    {
                        ulDll.SaveAs(Server.MapPath("~/GUI/Resource/bin/") + Path.GetFileName(ulDll.PostedFile.FileName));
                    }
                }
                

                // The request thread pauses one second after saving and before the scan runs.
                System.Threading.Thread.Sleep(1000);
                Scan.Update();
            }
        }
    }
}
