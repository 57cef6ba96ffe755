/*
 * Prepares an absence-editing dialog for one event. Each load disables view state and caching,
 * then binds the absence types. Users at level 100 who may not edit their own events get a reduced
 * list. When an eid is given, LoadEvent reads the event and its event type and presets the time
 * pickers, the need checkbox and the public fields used by the page. The hour-list helpers set
 * picker values as a side effect, and LoadEvent then overwrites those values, so the call order
 * matters. GetAccumulatedOvertime reads eventId, so it gives a useful result only after Page_Load
 * has set it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_EventAbsence : System.Web.UI.Page
{
    #region Fields

    /// <summary>
    /// A single shared instance used by every method here.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;
    public int EventBreakInMinutes;
    /// <summary>
    /// Holds the first absence's FkAbsenceId as a string, or "0" when there is none; GetFirstOption
    /// and EventHasOvertime depend on it.
    /// </summary>
    public string cbAbsenceValue = "0";
    public int isWholeEvent = 1;
    public int divAbsenceVisable = 1;
    public string eventId = "";
    public string EventTypeTimeEnd ="00:00";
    public string EventTypeTimeStart = "00:00";
    private string eid = "";
    public string hadOriginEvent = "0";
    public string showAbsType = "none";
    public int UserOvertime;
    TimeSpan timeSpan = TimeSpan.Zero; 
    public int EventTypeTimeUnitInt;
    public string CbNeedFromAbsenceInitialValue = "false";
    public bool FromNeed = false;
    public int EventHasOvertime = 0;
    public bool EventHasTimeclass = false;
    
    #endregion

    #region Controls

    protected System.Web.UI.WebControls.Repeater repAbsenceTypes;
    protected ctrl_inner_ctrlTimePicker tpAbsenceStartTime;
    protected ctrl_inner_ctrlTimePicker tpAbsenceEndTime;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbNeedFromAbsence;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbDeleteOriginalNeed;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divAbsence;

    #endregion
    /// <summary>
    /// Looks up the event by eventId. When the event isn't found it returns the current
    /// UserOvertime, which is 0 unless set earlier, and a null overtime result gives 0.
    /// </summary>
    public int GetAccumulatedOvertime()
    {
        UserManger userManager = new UserManger();
        var currentEvent = sm.RetriveEvent(eventId);
        if (currentEvent != null)
        {
            RetriveOvertimeByUserId_Result overtimeByUser = 
                userManager.RetrieveOvertimeByUserId(currentEvent.FkUserId, 0);

            UserOvertime = overtimeByUser == null ? 0 : overtimeByUser.saldo;
        }
        return UserOvertime;
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        this.EnableViewState = false;
        Response.Cache.SetExpires(DateTime.Now.AddDays(-1));
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

        // The current user's owner-status row for the current schema. With no row, the user is
        // treated as unable to edit own events.
        var ownerStatus = sm.GetOwnerStatusFromSchemaId(CurrentState.CurrentSchema.pkId).FirstOrDefault(s => s.FkUserId == (IxbeDex.CurrentUser.User as tblUsers).pkId);
        var userCanEdiOwnEvens = false;
        if (ownerStatus != null)
            userCanEdiOwnEvens = ownerStatus.CanEditOwnEvents;

        eid = Request.QueryString["eid"];
        eventId = eid;
        var absenceTypes = sm.ListAllAbsenceTypes().OrderBy(a => a.absenceName).ToList();
        // Only user level exactly 100 without edit rights is restricted, to types flagged
        // userCanReport.
        if ((IxbeDex.CurrentUser.User as tblUsers).UserLevel == 100 && !userCanEdiOwnEvens)
        {
            absenceTypes = sm.ListAllAbsenceTypes().Where(a => a.userCanReport == true).OrderBy(a => a.absenceName).ToList();

            var sickAbsenceType = absenceTypes.FirstOrDefault(v => v.pkId == 6);
            var justSickAbsenceType = absenceTypes.FirstOrDefault(a => a.pkId == 9);

            var fieldRetirveManager = CompanyManager.Instance;
            var companySettingsMapping = fieldRetirveManager.GetCompanySettingsMappingByCompanyIdAndSettingId(
                IxbeDex.CurrentCompany.GetCompany().pkId, (int)Ixnerix.Common.Constants.CompanySettings.UserCanOnlyReportTotalSickLeave);
          
            // Renames type 6 on the retrieved object before binding.
            if (sickAbsenceType != null) sickAbsenceType.absenceName = "Sjuk";
            // Type 9 stays only when the company setting UserCanOnlyReportTotalSickLeave is true;
            // if type 9 isn't in the list, Remove does nothing.
            if (!companySettingsMapping.val_bool.HasValue || !companySettingsMapping.val_bool.Value)
                absenceTypes.Remove(justSickAbsenceType);

        }

        repAbsenceTypes.DataSource = absenceTypes;
        repAbsenceTypes.DataBind();

        // The literal "undefined" is treated the same as a missing eid.
        if (!String.IsNullOrEmpty(eid) && eid != "undefined")
        {
            showAbsType = "block";
            LoadEvent(eid);
        }

        
        
    }

    private void LoadEvent(string eid)
    {
        tblEvent cEvent = sm.RetriveEventWithEventType(eid);

        // Set from fkOriginalNeedEventId even when the event has no event type.
        if (cEvent != null && !string.IsNullOrEmpty(cEvent.fkOriginalNeedEventId))
            FromNeed = true;
        if (cEvent != null && cEvent.tblEventType != null)
        {
            tblEventType et = cEvent.tblEventType;
            var schema = sm.GetSchema(cEvent.FkSchemaId);
            EventTypeTimeUnitInt = et.TimeUnit;
            if (cEvent.tblEventType.BreakInMinutes.HasValue)
                EventBreakInMinutes = cEvent.tblEventType.BreakInMinutes.Value;

            EventTypeTimeStart = et.TimeStart.ToString();
            EventTypeTimeEnd = et.TimeEnd.ToString();
            if (et.TimeStart != null && et.TimeEnd != null)
            {
                string[] hoursList = DisplayHoursArray(et.TimeStart.ToString().Substring(0, 2), et.TimeEnd.ToString().Substring(0, 2));
                string[] endHoursList = DisplayEndHoursArray(et.TimeStart.ToString().Substring(0, 2), et.TimeEnd.ToString().Substring(0, 2));

                tpAbsenceStartTime.DisplayHours = hoursList;
                tpAbsenceEndTime.DisplayHours = endHoursList;
            }
            tpAbsenceStartTime.Value = EventTypeTimeStart;
            tpAbsenceEndTime.Value = EventTypeTimeEnd;

            // The checkbox starts from the schema's CreateNeedFromAbsence, and that starting value
            // is kept as a string as well.
            this.cbNeedFromAbsence.Checked = schema.CreateNeedFromAbsence;
            this.cbNeedFromAbsence.Value = schema.CreateNeedFromAbsence.ToString();
            CbNeedFromAbsenceInitialValue = schema.CreateNeedFromAbsence.ToString();
            if (SchemaManager.Instance.ListEventClassesForEvent(cEvent).Count > 0)
                EventHasTimeclass = true;

            // With no absence record, the dialog defaults to a whole-event absence with
            // hadOriginEvent "1".
            if (cEvent.tblEventAbsence == null || cEvent.tblEventAbsence.Count == 0)
            {
                cbAbsenceValue = "0";
                isWholeEvent = 1;
                hadOriginEvent = "1";
            }
            else
            {
                // Only the first absence record is read.
                cbAbsenceValue = cEvent.tblEventAbsence.First().FkAbsenceId.ToString();

                if (cbAbsenceValue == "9")
                    EventHasOvertime = 1;

                if(cEvent.tblEventAbsence.First().isWholeEvent)
                    isWholeEvent = 1;
                else
                {
                    isWholeEvent = 0;
                    tpAbsenceStartTime.Value = cEvent.tblEventAbsence.First().startTime.ToString();

                    // Stop times from 0:00 up to but not including 1:00 are shown as hour 24, so
                    // 00:30 becomes "24:30:00" and an end at midnight stays after the start.
                    if (cEvent.tblEventAbsence.First().stopTime >= TimeSpan.Zero
                        && cEvent.tblEventAbsence.First().stopTime < TimeSpan.Zero.Add(TimeSpan.FromHours(1)))
                    {
                        var time = cEvent.tblEventAbsence.First().stopTime;
                        tpAbsenceEndTime.Value = string.Format("24:{0}:00", time.Value.Minutes);
                    }
                    else
                        tpAbsenceEndTime.Value = cEvent.tblEventAbsence.First().stopTime.ToString();
                }
                
                if (cEvent.tblEventAbsence.First().hadOriginEvent)
                    hadOriginEvent = "1";
                else
                    hadOriginEvent = "0";
                
            }
            eventId = eid;
        }
    }

    /// <summary>
    /// Start hours run from start (inclusive) to stop (exclusive) and wrap past midnight when start
    /// &gt;= stop: 22 and 06 give 22,23,00..05. Equal values give all 24 hours, so the list is
    /// never empty.
    /// </summary>
    private string[] DisplayHoursArray(string start, string stop)
    {
        int Start = int.Parse(start);
        int Stop = int.Parse(stop);

        List<String> hours = new List<string>();
        if (Start < Stop)
        {
            for (int i = Start; i < Stop; i++)
            {
                // "0#" pads one-digit hours with a leading zero, so 7 becomes "07".
                hours.Add(i.ToString("0#"));
            }
        }
        else
        {
            for (int i = Start; i < 24; i++)
            {
                hours.Add(i.ToString("0#"));
            }
            for (int i = 0; i < Stop; i++)
            {
                hours.Add(i.ToString("0#"));
            }
        }
        tpAbsenceStartTime.Value = hours[0] + ":00";
        return hours.ToArray();

    }

    /// <summary>
    /// End hours include stop, and on wrap midnight is written as 24 instead of 00: 22 and 06 give
    /// 22,23,24,01..06, while 08 and 17 give 08..17.
    /// </summary>
    private string[] DisplayEndHoursArray(string start, string stop)
    {
        int Start = int.Parse(start);
        int Stop = int.Parse(stop);
        
        List<String> hours = new List<string>();
        if (Start < Stop)
        {
            for (int i = Start; i <= Stop; i++)
            {
                hours.Add(i.ToString("0#"));
            }
        }
        else
        {
            for (int i = Start; i <= 24; i++)
            {
                hours.Add(i.ToString("0#"));
            }
            for (int i = 1; i <= Stop; i++)
            {
                hours.Add(i.ToString("0#"));
            }
        }
        tpAbsenceEndTime.Value = hours.Last() + ":00";
        return hours.ToArray();
    }

    /// <summary>
    /// The first option reads as a placeholder when no absence exists and as a removal choice when
    /// one does.
    /// </summary>
    public string GetFirstOption()
    {
        if(cbAbsenceValue=="0")
            return "<option value='0' > - Välj frånvaro - </option>";
        else
            return "<option value='0' >Ta bort frånvaro</option>";
    }
    /// <summary>
    /// Returns a CSS display value: "block" for user level 400 or higher, otherwise "none".
    /// </summary>
    public string IsAdmin
    {
        get 
        {
            tblUsers user = IxbeDex.CurrentUser.User as tblUsers;
            if (user.UserLevel >= 400 && user.UserLevel != null)
                return "block";
            else
                return "none";
        }
    }
}
