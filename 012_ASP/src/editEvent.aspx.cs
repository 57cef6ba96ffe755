/*
 * Reads the eventId query-string value on load and exposes it through a public field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_taxi_editEvent : System.Web.UI.Page
{
    public string eventId;
    protected void Page_Load(object sender, EventArgs e)
    {
        eventId = Request.QueryString["eventId"];
    }
}
