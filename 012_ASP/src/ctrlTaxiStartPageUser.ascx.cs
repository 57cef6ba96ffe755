/*
 * Code-behind for the user start page; Page_Load is empty, so nothing is set up in code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
public partial class ctrl_CtrlTaxiStartPageUser : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
