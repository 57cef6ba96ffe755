/*
 * Loads one event by the "e" query value and exposes its id and short start date as public
 * strings. Both stay empty when the id is missing or "-1", the event is not found, or it has no
 * event type.
 */
using System;
using System.Web;
using System.Web.UI;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_EventRepeater : System.Web.UI.Page
{
    public string currentEventId = string.Empty;
    public string startDate = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        string eventId = Request.QueryString["e"];
        if (!string.IsNullOrEmpty(eventId) && eventId != "-1")
            LoadEvent(eventId);
    }


    private void LoadEvent(string eid)
    {
        var schemaManager = SchemaManager.Instance;

        tblEvent selectedEvent = null;
        if (!string.IsNullOrEmpty(eid))
            selectedEvent = schemaManager.RetrieveEventWithAllInfo(eid);

        // An event without an event type is ignored as if not found.
        if (selectedEvent != null && selectedEvent.tblEventType != null)
        {
            currentEventId = selectedEvent.pkId;
            // The short date format follows the server's current culture.
            startDate = selectedEvent.dateStart.ToShortDateString();
        }
    }
}
