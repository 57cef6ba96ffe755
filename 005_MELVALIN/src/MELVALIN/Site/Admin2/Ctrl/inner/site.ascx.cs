/*
 * Code-behind for the site control; its load handler is empty and adds no behaviour.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class site : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }


    }
}
