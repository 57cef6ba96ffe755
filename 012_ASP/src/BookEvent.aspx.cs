/*
 * Serves a request-code booking page. Page_Load resolves the rCode query parameter to a request
 * mapping and shows one of three dialog frames. Two static page methods, callable from client
 * script, book or queue the event for a code. Each turns the numeric outcome into a coloured HTML
 * span holding Swedish dictionary text.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using System.Web.Services;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;

public partial class Ajax_BookEvent : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        String rCode = Request.QueryString["rCode"];

        tblRequestEventMapping req = SchemaManager.Instance.GetRequestEventMappingFromCode(rCode);
        // A null mapping means the code matched nothing, so only the third frame is shown; each
        // branch leaves exactly one frame visible.
        if (req != null)
        {
            // Booking-queue mappings get the second frame, and every other mapping type gets the
            // first.
            if (req.FkRequestEventMappingType == Constants.RequestEventMappingTypeId.RequestBokingQueue)
            {
                CtrlDialogFrame1.Visible = false;
                CtrlDialogFrame2.Visible = true;
                CtrlDialogFrame3.Visible = false;
            }
            else
            {
                CtrlDialogFrame1.Visible = true;
                CtrlDialogFrame2.Visible = false;
                CtrlDialogFrame3.Visible = false;
            }
        }
        else
        {
            CtrlDialogFrame1.Visible = false;
            CtrlDialogFrame2.Visible = false;
            CtrlDialogFrame3.Visible = true;
        }
    }

    [WebMethod]
    public static string BookEventByRequest(string rCode)
    {
        string tenderTaker = "";
        // tenderTaker is passed by ref so the business layer can hand back text; only the -100
        // branch uses it, as the red message itself.
        int result = SchemaManager.Instance.BookEventByRequest(rCode, ref tenderTaker);
        // Zero means success, and every other nonzero code except -100 is treated as the event
        // already being taken.
        if (result == 0)
        {
            //Du har fått passet
            return "<span style='color:green;'>" + DictionaryManager.GetDictionary("mail.reply.booking.ok", "sv") + "</span>";
        }
        else if (result == -100)
        {
            //Okänt fel..
            return "<span style='color:red;'>" + tenderTaker + "</span>";

        }
        else
        {
            //Passet tilldelat
            return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.booking.taken", "sv") + "</span>";

        }
    }

    [WebMethod]
    public static string QueueEventByRequest(string rCode)
    {
        int result = SchemaManager.Instance.QueueEventByRequest(rCode);

        // Codes 0 to 2 render green and 3 renders red with the already-taken text; any other code,
        // including negatives, falls to the generic red error message.
        switch (result)
        {
            case 0:
                return "<span style='color:green;'>" + DictionaryManager.GetDictionary("mail.reply.queueing.ok", "sv") + "</span>";
            case 1:
                return "<span style='color:green;'>" + DictionaryManager.GetDictionary("mail.reply.queueing.alredyBooked", "sv") + "</span>";
            case 2:
                return "<span style='color:green;'>Du är redan tilldelad passet</span>";
            case 3:
                return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.booking.taken", "sv") + "</span>";
            default:
                return "<span style='color:red;'>Okänt fel, vänligen försök igen.</span>";
        }
    }
}
