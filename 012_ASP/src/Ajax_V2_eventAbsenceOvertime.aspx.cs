/*
 * Prepares a form for recording absence or overtime on one event, and answers a page-method
 * request that works out where overtime ends. Page_Load reads the event id. Unless the id is empty
 * or the text "undefined", LoadEvent fills the public fields and both time pickers from the
 * event's type and its first absence row. The pickers' hour lists come from DisplayHoursArray and
 * DisplayEndHoursArray, which follow the type's span across midnight. OvertimeEndTime is static
 * and reloads the event on each call.
 */
#region NameSpace
using System;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using MELVALIN;
using System.Transactions;
using System.Data.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessObject;
using Ixnerix.MessageSystem;
using Ixnerix.Common;
using System.Collections.Generic;
using ClosedXML;
using System.Linq;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web;
using System.Web.Services;
#endregion
public partial class Ajax_V2_eventAbsenceOvertime : System.Web.UI.Page, IRequiresSessionState
{
    #region Controls
    protected ctrl_inner_ctrlTimePicker tpOvertimeAbsenceStartTime;
    protected ctrl_inner_ctrlTimePicker tpOvertimeAbsenceEndTime;
    #endregion

    #region Private Properties
    private SchemaManager sm = SchemaManager.Instance;
    #endregion

    #region string and integer propetys
    /// <summary>
    /// "0" means no absence is chosen, and isWholeEvent 1 means the absence covers the whole event.
    /// </summary>
    public string cbAbsenceValue    = "0";
    public Int32 isWholeEvent       = 1;
    public Int32 divAbsenceVisable  = 1;
    public string eventId          = "";
    public string EventTypeTimeEnd = "00:00";
    public string EventTypeTimeStart = "00:00";
    public Int32 EventBreakInMinutes;
    public int EventTypeTimeUnitInt;
    public string hadOriginEvent = "0";
    private string _eid = "";
    public string EventTypeTimeUnit = "0";
    public static int UserOvertime;
    public static string UserSetStartTime;
    private TimeSpan timeSpan = TimeSpan.FromMinutes(UserOvertime);
    public string showAbsType = "none";
    #endregion

    #region Get Accumulated Overtime
    public int GetAccumulatedOvertime()
    {
        UserManger um = new UserManger();
        WebUser currWebUser = IxbeDex.CurrentUser.User;
        // Reads the signed-in user's overtime balance and stores it in the static UserOvertime as
        // well as returning it.
        RetriveOvertimeByUserId_Result userOvertime = um.RetrieveOvertimeByUserId(currWebUser.pkId, 0);
        UserOvertime = userOvertime.saldo;
        return userOvertime.saldo;
 
    }
    #endregion

    #region Page_load
    protected void Page_Load(object sender, System.EventArgs e)
    {
        EnableViewState = false;
        Response.Cache.SetExpires(DateTime.Now.AddDays(-1));
        Response.Cache.SetCacheability(HttpCacheability.NoCache);


        _eid = Request.QueryString["eid"];
        eventId = _eid;

        // The literal text "undefined" is treated like a missing id.
        if (!string.IsNullOrEmpty(_eid) && _eid  != "undefined")
        {
            showAbsType = "block";
            LoadEvent(_eid);
        }
    }
    #endregion

    #region LoadEvent
    private void LoadEvent(string eid)
    {
        tblEvent evt = sm.RetriveEventWithEventType(eid);
        if (evt != null && evt.tblEventType != null)
        {
            tblEventType et = evt.tblEventType;
            EventTypeTimeUnit = et.TimeUnit.ToString();
            EventTypeTimeUnitInt = et.TimeUnit;
            if (et.BreakInMinutes.HasValue)
                EventBreakInMinutes = et.BreakInMinutes.Value;

            EventTypeTimeStart = et.TimeStart.ToString();
            EventTypeTimeEnd = et.TimeEnd.ToString();

            if (et.TimeStart != null && et.TimeEnd != null)
            {
                // The first two characters of the TimeSpan text are the hour, for example "22"
                // from "22:00:00".
                string[] timeHours = DisplayHoursArray(et.TimeStart.ToString().Substring(0, 2), et.TimeEnd.ToString().Substring(0, 2));
                string[] endTimeHours = DisplayEndHoursArray(et.TimeStart.ToString().Substring(0, 2), et.TimeEnd.ToString().Substring(0, 2));

                tpOvertimeAbsenceStartTime.DisplayHours = timeHours;
                tpOvertimeAbsenceEndTime.DisplayHours = endTimeHours;
            }
            //Sätter de fördefinierade värderna på timepickern.
            tpOvertimeAbsenceStartTime.Value = EventTypeTimeStart;

            // Like the start picker just above, the end picker gets the type's exact end time,
            // replacing the whole-hour default that DisplayEndHoursArray set.
            tpOvertimeAbsenceEndTime.Value = EventTypeTimeEnd;

            // No absence row means a fresh whole-event entry. Otherwise only the first row is
            // read, and a partial absence loads its own start and stop times into the pickers.
            if (evt.tblEventAbsence == null || evt.tblEventAbsence.Count == 0)
            {
                cbAbsenceValue = "0";
                isWholeEvent = 1;
                hadOriginEvent = "1";
            }
            else
            {
                cbAbsenceValue = evt.tblEventAbsence.First().FkAbsenceId.ToString();
                if (evt.tblEventAbsence.First().isWholeEvent) isWholeEvent = 1;
                else
                {
                    isWholeEvent = 0;
                    tpOvertimeAbsenceStartTime.Value = evt.tblEventAbsence.First().startTime.ToString();
                    tpOvertimeAbsenceEndTime.Value = evt.tblEventAbsence.First().stopTime.ToString();
                }

                if (evt.tblEventAbsence.First().hadOriginEvent) hadOriginEvent = "1"; else hadOriginEvent = "0";
            }


            eventId = eid;
        }
    }
    #endregion

    #region Method used to set hours in time pickers if it is specified. call this method in load event and send time Pickers variables in
    /// <summary>
    /// Lists start hours as two-digit strings, from start inclusive to stop exclusive, wrapping
    /// past midnight when stop is not later. For example, 22 to 06 gives 22, 23 and 00 through 05,
    /// and equal hours give all 24. The default value is the first hour.
    /// </summary>
    private string[] DisplayHoursArray(string start, string stop)
    {
        int startHour = int.Parse(start);
        int stopHour = int.Parse(stop);
        List<string> s = new List<string>();

        if (startHour < stopHour)
        {
            for (int i = startHour; i < stopHour; i++)
                s.Add(i.ToString("0#"));
        }
        else
        {
            for (int i = startHour; i < 24; i++) // alla timmarbefor midnight
                s.Add(i.ToString("0#"));
            for (int i = 0; i < stopHour; i++) // efter midnight
                s.Add(i.ToString("0#"));
        }

        //Om timpickern är en starttidspicker sätt default start värdet till det första elementet vilket är start tid
        tpOvertimeAbsenceStartTime.Value = s[0] + ":00"; 
        return s.ToArray();
    }

    /// <summary>
    /// End hours run from one past start up to stop inclusive: 22 to 06 gives 23 and 00 through 06,
    /// and 08 to 17 gives 09 through 17. The default value is the last hour.
    /// </summary>
    private string[] DisplayEndHoursArray(string start, string stop)
    {
        int startHour = int.Parse(start);
        int stopHour = int.Parse(stop);
        List<string> s = new List<string>();

        if (startHour < stopHour)
        {
            for (int i = startHour + 1; i <= stopHour; i++)
            s.Add(i.ToString("0#"));
        }
        else
        {
            for (int i = startHour + 1; i < 24; i++) // alla timmarbefor midnight
            s.Add(i.ToString("0#"));
            for (int i = 0; i <= stopHour; i++) // efter midnight
            s.Add(i.ToString("0#"));
        }

        tpOvertimeAbsenceEndTime.Value = s.Last() + ":00";
        return s.ToArray();
    }
    #endregion

    #region set overtime hours
    public string SetOvertimeHours(string start,int end)
    {
        return null;
    }
    #endregion

    #region Test WebMethod
    [WebMethod]
    public static object OvertimeEndTime(string eid, string start,int overtime)
    {
        try
        {
            UserSetStartTime = start;
            SchemaManager sm = SchemaManager.Instance;
            tblEvent evt = sm.RetriveEventWithEventType(eid);
            tblEventType et = evt.tblEventType;
            // Break minutes are added, so the end time covers the overtime plus the type's break.
            if (et.BreakInMinutes.HasValue && et.BreakInMinutes > 0 && et.BreakInMinutes != null)
                overtime = overtime + et.BreakInMinutes.Value;
            TimeSpan? timeStop = et.TimeEnd;
            TimeSpan timeStart = TimeSpan.Parse(start);
            TimeSpan spendMiunutes = TimeSpan.FromMinutes((int)overtime);
            TimeSpan endTime = timeStart.Add(spendMiunutes);
            double hours = endTime.TotalHours;
            // A null type end makes this comparison false, so it takes the second branch.
            if (endTime > timeStop)
            {
                // Wraps a time past midnight: a 23:00 start with 120 minutes gives TotalHours 25,
                // reported as extraHours 1.
                if (hours >= 24) hours -= 24;
                // For example, a 16:00 start with 120 overtime minutes and a 30-minute break gives
                // 150 minutes and an end of 18:30. With a type end of 17:00, this returns
                // extraHours 18, minutes 30, extraMinutes 0, extraTime 18.5 and saldo 2.5.
                return new
                {
                    hours = 0,
                    extraHours = (int)hours,
                    minutes = endTime.Minutes,
                    extraMinutes = timeStop.Value.Minutes,
                    extraTime = endTime.TotalHours,
                    saldo = spendMiunutes.TotalHours
                };

            }
            else
            {
                return new
                {
                    hours = 0,
                    extraHours = endTime.Hours,
                    minutes = endTime.Minutes,
                    saldo = spendMiunutes.TotalHours
                };
            }
        }
        catch (Exception)
        {
            // A missing event, a missing type or an unparsable start throws, and the caller gets
            // null.
            return null;
        }
    }
    #endregion

    /// <summary>
    /// Both options carry the value 0. The label reads as a prompt when no absence is loaded and as
    /// a removal choice when one is.
    /// </summary>
    public string GetFirstOption()
    {
        //Om cbAbsenceValue är satt kommer detta val fungera som en radera val och ha värdet 0
        if (cbAbsenceValue == "0")
            return "<option value='0' > - Välj frånvaro - </option>";
        else
            return "<option value='0' >Ta bort frånvaro</option>";
    }
    public string IsAdmin
    {
        get
        {
            int? userLavel = IxbeDex.CurrentUser.User.UserLevel;
            // Returns "block" for level 400 and above, and "none" otherwise, including for a null
            // level, where the lifted comparison is false.
            if (userLavel >= 400 && userLavel != null)
                return "block";

            return "none";
        }
    }
}
