 /*
  * Compares the entered username and password with the cmsAdminUsername and cmsAdminPassword app
  * settings using exact, case-sensitive string equality. On a match it sets Session["__sa"] to
  * "ok" and redirects to the same URL, so the page is requested again with that session value set.
  * On a mismatch nothing happens.
  */
 using System;
using System.Configuration;
using System.Web;
using System.Web.UI;

using System.Web.UI.WebControls;


#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{

public partial class ctrlLogin : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }



    protected void btnLogin_Click(object sender, EventArgs e)
    {
        string username = tbUsername.Text;
        string password = tbPassword.Text;

        if ((username == ConfigurationManager.AppSettings["cmsAdminUsername"]) && (password == ConfigurationManager.AppSettings["cmsAdminPassword"]))
        {
            Session["__sa"] = "ok";
            Response.Redirect(Request.RawUrl);
        }
    }
}

}
#pragma warning restore 1591
