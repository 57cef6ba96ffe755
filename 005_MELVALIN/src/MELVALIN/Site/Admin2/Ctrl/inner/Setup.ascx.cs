/*
 * Creates the user database when the setup button is pressed. A non-empty tbDb value is checked
 * against the mapped path: an existing file is reported and left alone, otherwise
 * DB_UserProfile.CreateUserDatabase gets it. An empty box falls back to
 * JSM.IUser.Functions.CreateDatabase. The outcome is shown in lblStatus.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN;
using System.IO;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class Setup : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btnCreateUserTbl_Click(object sender, EventArgs e)
        {
            string db = tbDb.Text;
            string str = "";
            if (db != "")
            {
                // Only the existence check uses the mapped path; the creation call below gets the
                // raw text as typed.
                if (File.Exists(Server.MapPath(db)))
                {
                    str = "File exists";
                }
                else
                {
                    DB_UserProfile.CreateUserDatabase(db);
                    str = "Create database";
                }
            }
            else
            {
                // This branch has no existence check, so it runs on every click with an empty box.
                JSM.IUser.Functions.CreateDatabase();
                str = "Create database";
            }
            lblStatus.Text = str;
        }
    }
}
