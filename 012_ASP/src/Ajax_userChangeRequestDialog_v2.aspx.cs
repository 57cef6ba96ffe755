/*
 * Sets up a dialog about one event: it expires the response cache, keeps the eid query value and
 * chooses a title. When the s query value is non-empty, it switches to the swap title and hides
 * the send placeholder. A static web method stores an event id on the current user as the
 * requested swap.
 */
using System;
using System.Web.Services;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_userChangeRequestDialog_v2 : System.Web.UI.Page
{
    #region Public Properties

    public string eventId = "";

    #endregion

    #region Controls

    protected PlaceHolder phSendUserChangeRequest;

    #endregion

    #region Public Properties

    public string dialogTitle = "Begär avbokning av pass";

    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-1));
        this.eventId = Request.QueryString["eid"];

        // Any non-empty s selects swap mode, whatever its value.
        if (Request.QueryString["s"] != null && !string.IsNullOrEmpty(Request.QueryString["s"].ToString()))
        {
            dialogTitle = "Byt pass";
            phSendUserChangeRequest.Visible = false;
        }
        else
            phSendUserChangeRequest.Visible = true;

       
    }

    #endregion

    [WebMethod]
    public static object StoreEventIdByUserRequest(string eId)
    {
        // Saved on the current user so that later requests can read it; the empty string return
        // carries no data.
        IxbeDex.CurrentUser.RequestSwapEventId = eId;
        return "";
    }
}
