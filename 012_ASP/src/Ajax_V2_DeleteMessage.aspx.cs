/*
 * Reads mId and date from the query string and exposes the matching schema message's id and text,
 * plus the date with slashes changed to dashes. When mId is missing or no message is found,
 * CurrentMessageId stays 0 and CurrentMessage stays empty.
 */
using System;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;


public partial class Ajax_V2_DeleteMessage : System.Web.UI.Page
{
    public string CurrentMessage = "";
    public int CurrentMessageId;
    public string StartDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        SchemaMessageManager sm = new SchemaMessageManager();
        var mId = Request.QueryString["mId"];
        // A missing date becomes an empty string, and "1/2/3" becomes "1-2-3".
        var date = (Request.QueryString["date"] ?? "").Replace("/", "-");
        var message = Request.QueryString["message"];

        if (!string.IsNullOrWhiteSpace(date))
            StartDate = date;

        tblSchemaMessage tbl = null;

        if (!String.IsNullOrEmpty(mId))
        {
            int messageId;
            // A non-numeric mId leaves messageId at 0, and 0 is still passed to RetriveMessage.
            Int32.TryParse(mId, out messageId);
            tbl = sm.RetriveMessage(messageId);
        }

        if (tbl == null)
            return;

        CurrentMessageId = tbl.pkId;
        CurrentMessage = tbl.message;

    }
}
