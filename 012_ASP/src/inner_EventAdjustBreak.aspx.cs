/*
 * Renders a page for adjusting one event's break and saves a change through a static web method.
 * Page_Load reads the event id from the query string, LoadEvent fetches the event and toggles the
 * found and not-found placeholders, and LoadOptions copies the event type's break length and start
 * time into the page fields. UpdateEventBreak reloads the event, rejects callers who are not
 * authenticated or who belong to another company, and validates the break against the event's
 * start and end times. It then recomputes the worked minutes and saves the edited event type as a
 * new custom type that the event is switched to.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using System;
using Ixnerix.DataAccessLayer;
using System.Web.Services;

public partial class Ajax_V2_EventAdjustBreak : System.Web.UI.Page
{
    /// <summary>
    /// Break length as text, defaulting to "0"; it stays empty when no event was loaded.
    /// </summary>
    public string tbBreakInMinutes = "";
    public string eventId = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an "eid" value nothing is loaded, and neither placeholder's visibility is set
        // here.
        string EventId = Request.QueryString["eid"];
        
        if (!String.IsNullOrEmpty(EventId))
            LoadEvent(EventId);
    }

    private void LoadEvent(string eventId)
    {
        SchemaManager sm = SchemaManager.Instance;
        var events = sm.RetrieveEventWithAllInfo(eventId);
        if (events != null)
        {
            phEventExist.Visible = true;
            phNoEvent.Visible = false;
            LoadOptions(events);
        }
        else
        {
            phEventExist.Visible = false;
            phNoEvent.Visible = true;
        }
    }

    public void LoadOptions(tblEvent evt)
    {
        eventId = evt.pkId;
        

        tbBreakInMinutes = evt.tblEventType.BreakInMinutes == null ? "0" : evt.tblEventType.BreakInMinutes.Value.ToString();
        // The TimeSpan is shown as two-digit hours and minutes, so a start of 9 h 5 min becomes
        // "09:05".
        tpBrakeStartTime.Value = evt.tblEventType.BreakStartTime == null ? "" : string.Format("{0:hh\\:mm}", evt.tblEventType.BreakStartTime.Value);

    }
    [WebMethod]
    public static string UpdateEventBreak(string eventId, string breakInMinutes, string breakStartTime)
    {
        if (System.Web.HttpContext.Current == null || !System.Web.HttpContext.Current.Request.IsAuthenticated)
            return "Inte inloggad, passet uppdaterades ej";

        SchemaManager sm = SchemaManager.Instance;
        var events = sm.RetrieveEventWithAllInfo(eventId);
        // The event owner's company id and the current user's company id are compared as strings,
        // ignoring case; a mismatch returns the same text as a missing event.
        if (events != null && !string.Equals(Convert.ToString(events.tblUsers.FkCompanyId), Convert.ToString(IxbeDex.CurrentUser.CompanyId), StringComparison.OrdinalIgnoreCase))
            return "Passet kunde inte hittas.";
        int BreakInMinutes = 0;
        if (events != null)
        {
            TimeSpan time;

            var TimeParse = TimeSpan.TryParse(breakStartTime, out time);
            // On a failed parse, TryParse leaves BreakInMinutes at 0, so non-numeric minutes fall
            // into the branch that clears the break rather than returning a format error.
            var intParse = int.TryParse(breakInMinutes, out BreakInMinutes);
            var eventType = events.tblEventType;
            // A break is kept only when it is longer than zero minutes and a start time was given;
            // otherwise the else branch removes it.
            if (BreakInMinutes > 0 && !String.IsNullOrEmpty(breakStartTime))
            {
                if (TimeParse && intParse)
                {

                    eventType.BreakStartTime = time;
                    eventType.BreakInMinutes = BreakInMinutes;

                    // The break runs from its start for the given minutes, so 12:00 with 30
                    // minutes gives 12:00–12:30.
                    var tr = new TimeRange(time, time.Add(new TimeSpan(0, BreakInMinutes, 0)));

                    var eventTr = new TimeRange(eventType.TimeStart.Value, eventType.TimeEnd.Value);

                    //Kolla tiden
                    var haha = TimeRange.GetMatchingMinutes(tr, eventTr, false);
                    // The break is accepted only when GetMatchingMinutes, converted to an int,
                    // equals the full break length.
                    if (BreakInMinutes != Convert.ToInt32(haha))
                    {
                        eventType.BreakStartTime = eventType.TimeStart.Value;
                        return "Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.";//"The break is not placed within the workday correctly";
                    }


                    // Worked minutes are the work span minus the break, e.g. 08:00–17:00 is 540
                    // minutes, minus 30 gives 510.
                    eventType.TimeUnit = (int) (events.WorkEndDateTime - events.WorkStartDateTime).TotalMinutes - BreakInMinutes;
                }
                else
                    return "Pass i antal minuter eller tiden på dygnet är fel formaterade. Tid skall anges som 12:30"; // "Please set correct time (Ex 14:32 or if date included 20/09/2012 14:32";
            }
            else
            {
                eventType.BreakStartTime = null;
                eventType.BreakInMinutes = null;
                eventType.TimeUnit = (int) (events.WorkEndDateTime - events.WorkStartDateTime).TotalMinutes;
            }
            eventType.IsCustom = true;

            string newEventTypePkId = "";
            string oldEventTypePkId = "";
            // CreateEventType fills newEventTypePkId through ref, and that id is needed by the
            // next call, so the two calls must stay in this order.
            bool eventTypeAdded = sm.CreateEventType(eventType, events.FKCompanyId, ref newEventTypePkId);
            bool eventChangedEventType = sm.UpdateEventChangeEventType(events, newEventTypePkId, ref oldEventTypePkId);

            // Only "ok" counts as success; the client gets a message with the old type id if
            // either step fails.
            if (eventTypeAdded && eventChangedEventType)
                return "ok"; //"The event was updated correctly";
            else
                return "Passet kunde inte uppdateras " + oldEventTypePkId;
        }
        return "Pass i antal minuter eller tiden på dygnet är fel formaterade. Tid skall anges som 12:30"; // "Please set correct time (Ex 14:32 or if date included 20/09/2012 14:32";
    }

}
