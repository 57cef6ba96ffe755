/*
 * Code-behind for a page whose Page_Load does nothing and which loads no server-side data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessLogic.TimeReport;

public partial class ajax_AddCustomer : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
