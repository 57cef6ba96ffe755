/*
 * Sets up a dialog for asking to cancel or swap a schedule event, choosing the visible placeholder
 * by whether the s query value is non-empty. A static page method records an event id on the
 * current user for a later swap request.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using System;
using System.Web.Services;

public partial class Ajax_userChangeRequestDialog : System.Web.UI.Page
{
    public string eventId = "";
    public string dialogTitle = "Begär avbokning av pass";


    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry one minute in the past keeps the response from being reused from a cache.
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-1));

        // eventId is null when the eid parameter is absent.
        eventId = Request.QueryString["eid"];

        // Any non-empty s switches the dialog to swap mode with its own title; otherwise the
        // cancellation request form is shown.
        if (Request.QueryString["s"] != null && !String.IsNullOrEmpty(Request.QueryString["s"].ToString()))
        {
            dialogTitle = "Byt pass";
            this.phSendUserChangeRequest.Visible = false;
            this.phSendUserSwapEventRequest.Visible = true;
        }
        else
        {
            this.phSendUserChangeRequest.Visible = true;
            this.phSendUserSwapEventRequest.Visible = false;
        }
    }

    [WebMethod]
    public static object StoreEventIdByUserRequest(string eId)
    {
        // The id is kept on the current user object, and the empty string returned carries no
        // data.
        IxbeDex.CurrentUser.RequestSwapEventId = eId;
        return "";
    }
}
