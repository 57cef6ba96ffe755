/*
 * Page methods let client script store the chosen repeater start and end dates in CurrentState;
 * each returns an empty string, and Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.Web.Services;


public partial class MethodProxy_ctrlSchemaBuilder : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {protected void Page_Load(object sender, EventArgs e)
    {
        ;
    }

    [WebMethod]
    public static object SetSelectedStartDateForRepeater(string date)
    {
        // The date string is stored as received, without parsing or checking.
        CurrentState.CurrentRepeaterStartDate = date;
        return "";
    }

    [WebMethod]
    public static object SetSelectedEndDateForRepeater(string date)
    {
        CurrentState.CurrentRepeaterEndDate = date;
        return "";
    }
}
