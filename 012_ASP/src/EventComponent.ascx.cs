/*
 * Prepares values for the event editing markup. On each load it disables caching and view state,
 * redirects anonymous users, and reads a date plus event and event type ids from the query string.
 * IsSelected lets the markup mark the option matching the requested event type.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_Components_EventComponent : System.Web.UI.Page
{
    private SchemaManager sm = SchemaManager.Instance;
    public string Date = "";
    private string eventId = "";
    private string eventTypeId = "";
    public string DisabledOption = "disabled='disabled'";
    public DateTime TheDateWeWant = DateTime.Now;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        EnableViewState = false;
        // Passing true to Redirect ends the response, so the query string is not read for
        // anonymous users.
        if(!Request.IsAuthenticated)
            Response.Redirect("~/Ajax/V2/UserNotLoggedIn.aspx", true);

        Date = Request.QueryString["d"];
        // A missing or unparsable date makes TryParse set DateTime.MinValue. That value, like any
        // past date, is then replaced by the current time.
        DateTime.TryParse(Date, out TheDateWeWant);

        if (TheDateWeWant < DateTime.Now)
            TheDateWeWant = DateTime.Now;

        eventId = Request.QueryString["eid"];
        eventTypeId = Request.QueryString["etid"];
    }

    public string IsSelected(string eventId)
    {
        // The parameter hides the eventId field. The comparison is with the "etid" value, not the
        // "eid" value.
        if (eventId == eventTypeId)
            return "selected='selected'";
        return "";
    }
}
