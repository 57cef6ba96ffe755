/*
 * Page with an empty Page_Load; the ctrlAdminTree in its form does all the work.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MELVALIN.Site.Admin2
{
    public partial class test : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
