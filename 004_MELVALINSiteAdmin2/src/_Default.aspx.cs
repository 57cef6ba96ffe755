/*
 * Chooses which of two child controls the default admin page shows. When the session entry "__sa"
 * holds "ok", the admin tree is shown and the login is hidden; otherwise the login shows instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace MELVALIN.Site.Admin2
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["__sa"] != null && Session["__sa"].ToString() == "ok")
            {
                ctrlLogin1.Visible = false;
                ctrlAdminTree1.Visible = true;
            }
            else
            {
                ctrlLogin1.Visible = true;
                ctrlAdminTree1.Visible = false;
            }
        }
    }
}
