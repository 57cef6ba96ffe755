/*
 * Reads the eventId query-string value into a public field when the page loads.
 */
using System;
using System.Web;
using System.Web.UI;
using Ixnerix.BusinessLogic;

public partial class Ajax_V2_DeleteEvents : System.Web.UI.Page
{
    public string EventId;
    protected void Page_Load(object sender, EventArgs e)
    {
        EventId = Request.QueryString["eventId"];
        
    }
}
