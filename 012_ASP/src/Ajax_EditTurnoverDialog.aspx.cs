/*
 * Backs a dialog page that only declares session access; its load handler does no work, so the
 * code-behind adds nothing to what the page renders.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_EditTurnoverDialog : System.Web.UI.Page, IRequiresSessionState
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
}
