/*
 * Answers an AJAX page-method call that carries a request code by passing the code straight to the
 * shared SchemaManager instance and returning the list GiveEventByRequest builds, unchanged.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_AcceptGivenEvent : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {                
    }

    [System.Web.Services.WebMethod]
    public static List<object> AcceptGivenEvent(string rCode)
    {
        return SchemaManager.Instance.GiveEventByRequest(rCode);
    }

}
