/*
 * Builds the absence-entry fragment: it binds the absence types the current user may choose to a
 * repeater and fills the start and end time pickers with selectable hours. Page_Load reads the
 * current user's owner mapping for the current schema. It uses that to decide whether a plain user
 * sees every type or only those with userCanReport. The two hour helpers set picker values as a
 * side effect, and Page_Load then overwrites them with the default times, so those assignments
 * must stay after the helper calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using ASP;

public partial class Ajax_V2_EventAbsenceOnEmpty : System.Web.UI.Page
{
    protected Repeater repAbsenceTypes;
    protected ctrl_inner_ctrlTimePicker tpAbsenceStartTime;
    protected ctrl_inner_ctrlTimePicker tpAbsenceEndTime;
    protected HtmlGenericControl divAbsence;

    private SchemaManager sm = SchemaManager.Instance;
    public string cbAbsenceValue = "0";
    public int EventBreakInMinutes = 0;
    public int isWholeEvent = 1;
    public int divAbsenceVisable = 1;
    public string eventId = "";
    public string EventTypeTimeStart = "08:00";
    public string EventTypeTimeEnd = "16:00";
    public string hadOriginEvent = "0";
    public string showAbsType = "none";

    protected void Page_Load(object sender, EventArgs e)
    {
        // With view state off, nothing is restored on postback, so the list and pickers are
        // rebuilt on every request.
        this.EnableViewState = false;
        Response.Cache.SetExpires(DateTime.Now.AddDays(-1));
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        List<tblAbsence> absenceList = sm.ListAllAbsenceTypes().OrderBy(a => a.absenceName).ToList();
        // First throws InvalidOperationException if no absence type has pkId 9.
        absenceList.Remove(absenceList.First(x => x.pkId == 9));
        tblSchemaOwnerMapping SchemaOwnerMapping = sm.GetOwnerStatusFromSchemaId(CurrentState.CurrentSchema.pkId).FirstOrDefault(s => s.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId);
        bool CanEditOwnEvents = false;
        if (SchemaOwnerMapping != null)
            CanEditOwnEvents = SchemaOwnerMapping.CanEditOwnEvents;
        //If normal user deactivate absencetypes
        if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel == (int)Constants.UserLevel.User && !CanEditOwnEvents)
            absenceList = sm.ListAllAbsenceTypes().Where(a => a.userCanReport).OrderBy(a => a.absenceName).ToList();

        repAbsenceTypes.DataSource = absenceList.ToList();
        repAbsenceTypes.DataBind();

        // Substring(0, 2) expects times like "08:00" with a two-digit hour. With the defaults,
        // start hours run 08 through 15, and the end helper gets "16" for both arguments.
        string[] displayStartTimeHours = DisplayHoursArray(EventTypeTimeStart.Substring(0, 2), EventTypeTimeEnd.Substring(0, 2));
        string[] displayEndTimeHours = DisplayEndHoursArray(EventTypeTimeEnd.Substring(0, 2), EventTypeTimeEnd.Substring(0, 2));
        tpAbsenceStartTime.DisplayHours = displayStartTimeHours;
        tpAbsenceStartTime.Value = EventTypeTimeStart;
        tpAbsenceEndTime.DisplayHours = displayEndTimeHours;
        tpAbsenceEndTime.Value = EventTypeTimeEnd;
        showAbsType = "block";
    }


    /// <summary>
    /// Returns a string array of available hours a user can select in the timepicker
    /// </summary>
    /// <param name="start">The beging time</param>
    /// <param name="stop">The end time</param>
    /// <returns></returns>
    private string[] DisplayHoursArray(string start, string stop)
    {
        //Convert string to int, remove minutes.
        int EventStart = Int32.Parse(start);
        // Example: start 22 and end 06 take the else branch and yield 22, 23, then 00 through 05;
        // equal hours also take that branch.
        int EventEnd = Int32.Parse(stop);

        List<string> hoursArray = new List<string>();
        if (EventStart < EventEnd)
        {
            // The stop hour is excluded here, while DisplayEndHoursArray starts one hour after its
            // start and includes its stop hour.
            for (int i = EventStart; i < EventEnd; i++)
                hoursArray.Add(i.ToString("0#"));
        }
        else
        {
            for (int i = EventStart; i < 24; i++)
                hoursArray.Add(i.ToString("0#"));

            for (int i = 0; i < EventEnd; i++)
                hoursArray.Add(i.ToString("0#"));
        }

        // Sets the picker to the first offered hour; Page_Load overrides this afterwards.
        tpAbsenceStartTime.Value = hoursArray[0] + ":00";

        return hoursArray.ToArray();
    }


    /// <summary>
    /// Returns a string array of available hours a user can select in the timepicker for the endtime.
    /// </summary>
    /// <param name="start">The endtime from Event</param>
    /// <param name="stop">The Eventtime from Event</param>
    /// <returns></returns>
    private string[] DisplayEndHoursArray(string start, string stop)
    {

        //Convert string to int, remove minutes.
        int EventStart = Int32.Parse(start);
        int EventEnd = Int32.Parse(stop);

        List<string> hoursArray = new List<string>();
        if (EventStart < EventEnd)
        {
            // Example: start 16 and stop 16 fall to the else branch, giving 17 through 23 and then
            // 00 through 16, all 24 hours with 16 last.
            for (int i = EventStart + 1; i <= EventEnd; i++)
                hoursArray.Add(i.ToString("0#"));
        }
        else
        {
            for (int i = EventStart + 1; i < 24; i++)
                hoursArray.Add(i.ToString("0#"));

            for (int i = 0; i <= EventEnd; i++)
                hoursArray.Add(i.ToString("0#"));
        }
        // Picks the last offered hour, "16:00" in that example, before Page_Load assigns
        // EventTypeTimeEnd anyway.
        tpAbsenceEndTime.Value = hoursArray.Last() + ":00";
        return hoursArray.ToArray();
    }

    /// <summary>
    /// Used by aspx-page to add first option in select"box.
    /// </summary>
    /// <returns></returns>
    public string GetFirstOption()
    {
        // Only the literal "0" gives the prompt option. Any other value, including an empty
        // string, gives the option labelled for removing an absence, and both options post value
        // 0.
        if (cbAbsenceValue == "0")
            return "<option value='0' > - Välj frånvaro - </option>";
        return "<option value='0' >Ta bort frånvaro</option>";
    }
}
