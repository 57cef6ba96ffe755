/*
 * Has an empty Page_Load and no other members, so the control adds no server-side behaviour of its
 * own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class Database : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
#pragma warning restore 1591
