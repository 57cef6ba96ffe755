/*
 * Sets up an absence dialog for one event, identified by the "eid" query value, and exposes public
 * fields and helper methods that the page markup reads when it renders. Page_Load turns off
 * caching, binds the absence types in name order and, when an id is given, calls LoadEvent.
 * LoadEvent reads the event type's start and end times to build the hour list and start value for
 * the time picker, then copies any existing absence into the public fields. GetAbsenceType and
 * GetFirstOption build option HTML from the state that LoadEvent leaves behind.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_Absence : System.Web.UI.Page {
    SchemaManager sm = SchemaManager.Instance;

    public string cbAbsenceValue = "0";
    public int isWholeEvent = 1;
    public int divAbsenceVisable = 1;
    public string eventId = "";
    public string EventTypeTimeEnd = "00";
    public string EventTypeTimeStart = "00";
    public string hadOriginEvent = "0";
    public int EventBreakInMinutes = 0;
    private string eid = "";

    protected void Page_Load(object sender, EventArgs e) {
        EnableViewState = false;
        // An expiry date in the past together with NoCache keeps browsers from reusing an old copy
        // of the dialog.
        Response.Cache.SetExpires(DateTime.Now.AddDays(-1));
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        eid = Request.QueryString["eid"];
        eventId = eid;
        repAbsenceTypes.DataSource = sm.ListAllAbsenceTypes().OrderBy(a => a.absenceName);
        repAbsenceTypes.DataBind();
        CtrlDialogFrame.DialogTitle = "Frånvaro";
        if (!String.IsNullOrEmpty(eid))
            LoadEvent(eid);
    }

    private void LoadEvent(string eid) {
        tblEvent eventx = sm.RetriveEventWithEventType(eid);
        if (eventx != null && eventx.tblEventType != null) {
            tblEventType eventt = eventx.tblEventType;
            // The break stays at its default of 0 minutes when the event type has no break value.
            if (eventx.tblEventType.BreakInMinutes.HasValue)
                EventBreakInMinutes = eventx.tblEventType.BreakInMinutes.Value;
            EventTypeTimeEnd = eventt.TimeEnd.ToString();
            EventTypeTimeStart = eventt.TimeStart.ToString();
            if (eventt.TimeStart != null && eventt.TimeEnd != null) {
                // The first two characters of the time text are taken as the hour, so "08:00:00"
                // gives "08".
                string startTime = (eventt.TimeStart.ToString().Substring(0, 2));
                string[] timeDisplayHours = DisplayHoursArray(startTime, (eventt.TimeEnd.ToString().Substring(0, 2)));
                tpAbsenceStartTime.DisplayHours = timeDisplayHours;
            }
            // This assignment overrides the start value that DisplayHoursArray has just set, so
            // the picker starts at the event type's full start time.
            tpAbsenceStartTime.Value = EventTypeTimeStart;

            // With no absence rows the dialog opens for a new whole-event absence, and
            // hadOriginEvent is set to "1".
            if (eventx.tblEventAbsence == null || eventx.tblEventAbsence.Count == 0) {
                cbAbsenceValue = "0";
                isWholeEvent = 1;
                hadOriginEvent = "1";
            } else {
                // Only the first absence row is read; any further rows are ignored.
                cbAbsenceValue = eventx.tblEventAbsence.First().FkAbsenceId.ToString();
                if (eventx.tblEventAbsence.First().isWholeEvent)
                    isWholeEvent = 1;
                else {
                    isWholeEvent = 0;
                    tpAbsenceStartTime.Value = eventx.tblEventAbsence.First().startTime.ToString();
                }
                if (eventx.tblEventAbsence.First().hadOriginEvent)
                    hadOriginEvent = "1";
                else
                    hadOriginEvent = "0";
            }
            eventId = eid;
        }
    }

    public string GetAbsenceType() {
        string ret = "";
        // Without an event id only the whole-day option (value 2) is offered; with an id, the
        // time-of-day option (value 1) comes before it.
        if (eventId == "")
            ret += "<option value=\"2\" selected=\"selected\">Hela dagen</option>";
        else {
            ret = "<option value=\"1\" >Tid på dagen</option>";
            ret += "<option value=\"2\" selected=\"selected\">Hela dagen</option>";
        }
        return ret;

    }

    /// <summary>
    /// Returns the selectable hours from start up to, but not including, stop, and wraps past
    /// midnight when stop is not later than start. For example, "08" to "17" gives 08 through 16,
    /// and "22" to "06" gives 22, 23, 00 through 05. When start and stop are equal, all 24 hours
    /// are listed, beginning at start.
    /// </summary>
    private string[] DisplayHoursArray(string start, string stop) {
        int intStart = int.Parse(start);
        int intStop = int.Parse(stop);
        List<string> timeDisplayHours = new List<string>();
        if (intStart < intStop) {
            for (int i = intStart; i < intStop; i++)
                timeDisplayHours.Add(i.ToString("0#"));
        } else {
            for (int i = intStart; i < 24; i++)
                timeDisplayHours.Add(i.ToString("0#"));
            for (int i = 0; i < intStop; i++)
                timeDisplayHours.Add(i.ToString("0#"));
        }
        // The picker defaults to the first listed hour on the full hour, so "22" gives "22:00".
        tpAbsenceStartTime.Value = timeDisplayHours[0] + ":00";
        return timeDisplayHours.ToArray();
    }

    public string GetFirstOption() {
        // "0" means no absence is set, so the first option prompts for a choice; otherwise it
        // offers to remove the current absence.
        if (cbAbsenceValue == "0")
            return "<option value='0' > - Välj frånvaro - </option>";
        else
            return "<option value='0' >Ta bort frånvaro</option>";
    }
}
