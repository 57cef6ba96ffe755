/*
 * Page code-behind whose load handler is empty, so no server logic runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;


public partial class Ajax_support_ajaxSupport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
