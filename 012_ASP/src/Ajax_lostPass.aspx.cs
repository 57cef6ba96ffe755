/*
 * Code-behind for a page whose load handler is empty, so it runs no logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;

public partial class Ajax_lostPass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
