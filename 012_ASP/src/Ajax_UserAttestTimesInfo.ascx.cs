/*
 * Builds an AJAX page that lists one user's work shifts for attestation, and exposes web methods
 * that save attested times and read flex balances. Page_Load binds repUserHours to EventList.
 * EventList's lazy getter loads events and staff-timer records for the query-string date range and
 * turns timer records that have no matching event into synthetic events. It then drops attested or
 * unowned events, filters by station or schema, and sorts the result. The public helpers take one
 * event or StaffTimerInfo and return HTML fragments, CSS class names or HH:mm times. Cached lists
 * sit in private fields that are filled on first read, so several getters depend on others having
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Web.UI.WebControls;
using System.Web.Services;
using Ixnerix.Common;
using System.Text;
using System.Linq.Expressions;
using System.Net.Mail;
using Ixnerix.DataAccessLayer.Salary;

public partial class Ajax_UserAttestTimesInfo : System.Web.UI.Page
{
    #region members

    /// <summary>
    /// Shared manager singletons: sm is used for schema, event and type lookups, and cm for company
    /// settings.
    /// </summary>
    private readonly SchemaManager sm = SchemaManager.Instance;
    private readonly CompanyManager cm = CompanyManager.Instance;
    /// <summary>
    /// Read once, when the page object is constructed, from the current company. Some methods use
    /// this value while others ask IxbeDex again.
    /// </summary>
    private string companyId = IxbeDex.CurrentCompany.GetCompany().pkId;
    
    /// <summary>
    /// Source identifiers placed in the order lists built by GetAttestTimeFrom and its helpers.
    /// Schedual means the planned time, Report means the time the staff member entered
    /// (DateIn/OutDesired), and Stamp means the stamped clock time.
    /// </summary>
    private const int Schedual = 0;
    private const int Report = 1;
    private const int Stamp = 2;

    /// <summary>
    /// Backing fields for the query-string properties below. Apart from _ContainerId, their getters
    /// overwrite them on every read.
    /// </summary>
    private string _ContainerId;
    private string _StationId;
    private string _SchemaId;
    private string _UserId;
    private DateTime _DateStart;
    private DateTime _DateStop;

    #endregion

    #region life cycle
    /// <summary>
    /// Reading EventList here is what triggers the whole load, filter and sort chain. The repeater
    /// is bound only for authenticated requests.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        // An expiry time in the past stops the browser or a proxy from reusing an earlier response
        // for this data.
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-1));

        if (Request.IsAuthenticated)
        {
            repUserHours.DataSource = EventList;
            repUserHours.DataBind();
        }
    }

    #endregion

    #region methods

    /// <summary>
    /// Compares the event's work end with either the reported end (DateOutDesired) or the stamped
    /// end (DateOut). If isReported is true but no reported end exists, it falls back to the
    /// stamped end. If neither value exists, the result is false.
    /// </summary>
    private bool EndTimeMatchCheck(tblEvent currEvent, tblStaffTime staffTime, bool isReported)
    {
        var result = false;
        if (isReported && staffTime.DateOutDesired.HasValue)
        {
            // The "g" format holds only the short date and short time, so seconds are ignored. For
            // example, 16:00:45 and 16:00:05 on the same day count as a match.
            result = currEvent.WorkEndDateTime.ToString("g") ==
                     staffTime.DateOutDesired.Value.ToString("g");
        }
        else if (staffTime.DateOut.HasValue)
        {
            result = currEvent.WorkEndDateTime.ToString("g") ==
                     staffTime.DateOut.Value.ToString("g");
        }
        return result;
    }

    /// <summary>
    /// Mirrors EndTimeMatchCheck for the start side, using DateInDesired or DateIn against
    /// WorkStartDateTime, with the same fallback and the same false result when neither value is
    /// set.
    /// </summary>
    private bool StartTimeMatchCheck(tblEvent currEvent, tblStaffTime staffTime, bool isReported)
    {
        var result = false;
        if (isReported && staffTime.DateInDesired.HasValue)
        {
            result = currEvent.WorkStartDateTime.ToString("g") ==
                     staffTime.DateInDesired.Value.ToString("g");
        }
        else if (staffTime.DateIn.HasValue)
        {
            result = currEvent.WorkStartDateTime.ToString("g") ==
                     staffTime.DateIn.Value.ToString("g");
        }
        return result;
    }

    /// <summary>
    /// Both ends must match for the row to count as unchanged.
    /// </summary>
    private bool SchemaTimesMatchReportedTimes(tblEvent currEvent, tblStaffTime staffTime, bool isReported)
    {
        return StartTimeMatchCheck(currEvent, staffTime, isReported) && EndTimeMatchCheck(currEvent, staffTime, isReported);
    }

	/// <summary>
	/// Decides whether a row's attest checkbox starts ticked, based on the
	/// AttestReportedTimeCheckboxChecked setting. Setting 0 always ticks. Settings 1 and 3 compare
	/// the schedule with stamped times. Any other value, such as 2, compares with reported times.
	/// For example, with setting 2, a shift planned 08:00–16:00 whose reported times are
	/// 08:00–16:00 starts ticked, while a shift reported as 08:00–16:15 does not.
	/// </summary>
	public bool PreCheckCheckbox(tblEvent currEvent, tblStaffTime staffTime, int companyAttestSetting)
	{
		const int SelectAll = 0;
		const int ReportedTime = 1;
		const int StampedTime = 3;

		if (companyAttestSetting == SelectAll)
			return true;
		if (companyAttestSetting == ReportedTime || companyAttestSetting == StampedTime)
		  return SchemaTimesMatchReportedTimes(currEvent, staffTime, false);

		return SchemaTimesMatchReportedTimes(currEvent, staffTime, true);
	}
	
	/// <summary>
	/// Returns a checked attribute for the row, or an empty string. Attested events, events without
	/// an event type, and non-zero settings with no staff time all get an empty string. With
	/// setting 0, every unattested typed event is ticked even when it has no staff time.
	/// </summary>
	public string GetMatchingTimesClass(tblEvent currEvent)
	{
		var companyAttestSetting = cm.GetCompanySettings<int>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)CompanySettingName.AttestReportedTimeCheckboxChecked);

		if (currEvent != null && currEvent.tblEventType != null && !currEvent.IsAttested)
		{
			if (companyAttestSetting != 0 && currEvent.tblStaffTime != null && currEvent.tblStaffTime.Count > 0)
			{
				var staffTime = currEvent.tblStaffTime.FirstOrDefault();
				if (staffTime != null && PreCheckCheckbox(currEvent, staffTime, companyAttestSetting))
					return "checked='checked'";
			}
			else if (companyAttestSetting == 0)
				return "checked='checked'";
		}
	
		return "";
	}
	
	
	/// <summary>
	/// The tooltip title carries the absence name. Rows without an absence start time get only a
	/// non-breaking space, which keeps the cell from collapsing.
	/// </summary>
	public string GetAbsenceStatus(tblEvent evt)
	{
		if (evt.Absence.TimeStart.HasValue)
		{
			var absenceName = evt.Absence.name;
			return "<i class='sprite sprite-error L tooltip' data-offline='offline' title='" + absenceName + "'></i>&nbsp;";
		}

		return "&nbsp;";
	}

	/// <summary>
	/// Picks an icon for how the shift came about; the existing comments give the meaning of
	/// classifications 5 and 10.
	/// </summary>
	public string GetStaffTimerCreatedStatus(tblEvent evt)
	{
		string html = "";
		if ( evt.tblEventType.FkEventTypeClassification == 5 ) // schema - stämplat jobb
		{
			// Helt klart en stämpelklocka grejj!
			html = "<i class='sprite sprite-computer L tooltip' data-offline='offline' title='Passet är skapat av stämpelklockan'></i>&nbsp;";
		}
		else if ( evt.tblEventType.FkEventTypeClassification == 10 && evt.FkUserCreatedById == null ) // schema - Rapporterad tid
		{
			html = "<i class='sprite sprite-time L tooltip' data-offline='offline' title='Ej schemalagd rapporterad tid av personal'></i>&nbsp;";
		}
		// Any other classification, or a classification 10 event with FkUserCreatedById set,
		// returns an empty string.
		return html;
	}


	/// <summary>
	/// Absence takes precedence: a row with both an absence and staff time gets only "hasAbsence".
	/// </summary>
	public string GetEventStatusClass(tblEvent evt)
	{
		var cssClass = "";
		if (evt.Absence.TimeStart.HasValue)
		{
			cssClass = "hasAbsence";
		}
		else if (evt.tblStaffTime != null && evt.tblStaffTime.Count > 0)
		{
			cssClass = "hasStaffTime";
		}

		return cssClass;
	}

	/// <summary>
	/// Sundays are always red. On other days, a row is red only if some OB entry is a holiday with
	/// a name that does not start with "Dag". Events with no OB entries are never red on weekdays.
	/// </summary>
	public string GetRowCss(tblEvent evt)
	{
        if (evt.dateStart.DayOfWeek == DayOfWeek.Sunday)
            return "redDay";

        if (evt.OB != null && evt.OB.Any())
        {
            if (evt.OB.Any(e => e.isHoliday && e.holidayName != null && !e.holidayName.StartsWith("Dag")))
                return "redDay";
            else return "";

        }
        else
            return "";
    }

    /// <summary>
    /// Returns the first event class that the data layer lists for the event, or null when the list
    /// is null or empty.
    /// </summary>
    public tblEventClass GetAttestEventClass(tblEvent currentEvent)
    {
      var returnList = ListEventClassesForEvent(currentEvent);

      if (returnList != null)
      {
        var firstOrDefault = returnList.FirstOrDefault();
        if (firstOrDefault != null)
          return firstOrDefault;
      }

      return null;
    }

    /// <summary>
    /// The boolean setting is returned as 1 or 0 rather than true or false.
    /// </summary>
    public int IsAttestWarningActive()
    {
        var warningIsActive = cm.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)CompanySettingName.AttestActivateWarningAfterNumberOfHours);
        return warningIsActive ? 1 : 0;
    }

    public int AttestWarningHours()
    {
        return cm.GetCompanySettings<int>(companyId, (int) CompanySettingName.AttestWarningAfterHours);
    }

	/// <summary>
	/// Decides whether the scheduled start should take priority over a stamped start, by prepending
	/// Schedual to orderList in place. If the stamp is before the displayed start,
	/// AttestUseDefaultTimesAdjusted keeps the list unchanged. If the stamp is at or after the
	/// displayed start, AttestEnableUseDefaultHourAdjustingForBreak does. Returns the same list
	/// instance.
	/// </summary>
	public List<int> StampedIn(tblEvent currentEvent, tblStaffTime staffTime, List<int> orderList)
	{
		var useStampedStart = cm.GetCompanySettings<bool>(companyId, (int) CompanySettingName.AttestUseDefaultTimesAdjusted);
		var useStampedStartForLunch = cm.GetCompanySettings<bool>(companyId, (int) CompanySettingName.AttestEnableUseDefaultHourAdjustingForBreak);

		var enEventType = currentEvent.tblEventType;

    // Events without a type, without staff time, or with an empty stamped start are left in the
    // original order.
    if (enEventType == null || staffTime == null || staffTime.StampedStartTime == "")
      return orderList;

		// Both values are time strings parsed into DateTime for comparison. For example, with
		// stamp 07:55, display start 08:00 and the setting off, {Stamp, Schedual, Report} becomes
		// {Schedual, Stamp, Schedual, Report}, so the planned 08:00 is chosen first.
		if (DateTime.Parse(staffTime.StampedStartTime) < DateTime.Parse(enEventType.DisplayStartTime))
		{
			if (useStampedStart)
				return orderList;
			orderList.Insert(0, Schedual);
		}
		else
		{
			if (useStampedStartForLunch)
				return orderList;
			orderList.Insert(0, Schedual);
		}

		return orderList;
	}

	/// <summary>
	/// End-side twin of StampedIn: it uses StampedEndTime against DisplayEndTime and the two "End"
	/// settings to decide whether Schedual is prepended.
	/// </summary>
	public List<int> StampedOut(tblEvent currentEvent, tblStaffTime staffTime, List<int> orderList)
	{
		var useStampedEnd = cm.GetCompanySettings<bool>(companyId, (int)CompanySettingName.AttestUseDefaultTimesAdjustedEnd);
		var useStampedEndForLunch = cm.GetCompanySettings<bool>(companyId, (int)CompanySettingName.AttestEnableUseDefaultHourAdjustingForBreakEnd);

		var enEventType = currentEvent.tblEventType;

		if (enEventType == null || staffTime == null || staffTime.StampedEndTime == "")
			return orderList;

		if (DateTime.Parse(staffTime.StampedEndTime) < DateTime.Parse(enEventType.DisplayEndTime))
		{
			if (useStampedEnd)
				return orderList;
			orderList.Insert(0, Schedual);
		}
		else
		{
			if (useStampedEndForLunch)
				return orderList;
			orderList.Insert(0, Schedual);
		}

		return orderList;
	}

	/// <summary>
	/// The start-side and end-side adjustment runs only when AttestUseDefaultTimes or
	/// AttestUseDefaultTimesEnd, respectively, is off. When it is on, the stamp-first list is
	/// returned unchanged.
	/// </summary>
	public List<int> StampedInOrOut(tblEvent currentEvent, tblStaffTime staffTime, List<int> orderList, bool isStartTime)
	{
		var useStampedStart = cm.GetCompanySettings<bool>(companyId, (int)CompanySettingName.AttestUseDefaultTimes);
		var useStampedEnd = cm.GetCompanySettings<bool>(companyId, (int)CompanySettingName.AttestUseDefaultTimesEnd);

		if (isStartTime && !useStampedStart)
			orderList = StampedIn(currentEvent, staffTime, orderList);
		else if(!isStartTime && !useStampedEnd)
			orderList = StampedOut(currentEvent, staffTime, orderList);

		return orderList;

	}

	/// <summary>
	/// Chooses the time shown in a row's attest input. Attested events show their attested time.
	/// Otherwise the AttestReportedTimeCheckboxChecked setting picks the source order: 0 means
	/// schedule first, 1 means stamp then schedule, 2 means report then schedule, and 3 means stamp
	/// then report. Orders 1 and 3 may be adjusted by StampedInOrOut.
	/// </summary>
	public string GetAttestTimeFrom(tblEvent currentEvent, bool isStartTime)
	{
		var order = cm.GetCompanySettings<int>(companyId, (int)CompanySettingName.AttestReportedTimeCheckboxChecked);

		// The new instance is replaced at once. When the event has no staff time, staffTime ends
		// up null, and the source helpers treat null as "no value".
		var staffTime = new tblStaffTime();
		staffTime = currentEvent.tblStaffTime.FirstOrDefault();

	    if (currentEvent.IsAttested)
	    {
	        return !isStartTime ? currentEvent.AttestedWorkEndDateTime.ToString("HH:mm") : currentEvent.AttestedWorkStartDateTime.ToString("HH:mm");
	    }

		List<int> orderList;
		switch (order)
		{
			case 0:
				orderList = new List<int> { Schedual, Report, Stamp };
				break;
			case 1:
				orderList = StampedInOrOut(currentEvent, staffTime, new List<int> {Stamp, Schedual, Report}, isStartTime);
				break;
			case 2:
				orderList = new List<int> { Report, Schedual, Stamp };
				break;
			case 3:
				orderList = StampedInOrOut(currentEvent, staffTime, new List<int> { Stamp, Report, Schedual }, isStartTime);
				break;
			// Any other setting value returns GetSchemaDispStartTime directly, without building an
			// order list.
			default:
				return GetSchemaDispStartTime(currentEvent);
		}

		var time = GetAttestTimeFrom(currentEvent, staffTime, orderList, isStartTime);
		
		// If every source was blank, the scheduled display time for the requested side is used.
		if (string.IsNullOrWhiteSpace(time))
		{
            time = isStartTime ? GetSchemaDispStartTime(currentEvent) : GetSchemaDispEndTime(currentEvent);
		}
		return time;
	}

	/// <summary>
	/// Walks the sources in order and returns the first value that is not blank. "&amp;nbsp;" from
	/// a scheduled classification 10 event is not whitespace, so it counts as found and stops the
	/// search. An unknown source id returns the scheduled display time at once. If the list runs
	/// out, the scheduled start time is returned, even when the end side was asked for.
	/// </summary>
	private string GetAttestTimeFrom(tblEvent currentEvent, tblStaffTime staffTime, IEnumerable<int> orderList, bool isStartTime)
	{
		foreach (var index in orderList)
		{
			string time;

			switch (index)
			{
				case Schedual:
					time = SchedualedTime(currentEvent, isStartTime);
					break;
				case Report:
					time = ReportedTime(currentEvent, staffTime, isStartTime);
					break;
				case Stamp:
					time = StampedTime(currentEvent, staffTime, isStartTime);
					break;
				default:
					return isStartTime ? GetSchemaDispStartTime(currentEvent) : GetSchemaDispEndTime(currentEvent);
			}

			if (!string.IsNullOrWhiteSpace(time))
				return time;
		}

        return GetSchemaDispStartTime(currentEvent);
    }

	/// <summary>
	/// Events without FkEventTypeId yield an empty string, so the loop moves on to the next source.
	/// </summary>
	private string SchedualedTime(tblEvent currentEvent, bool isStartTime)
	{
		if (currentEvent.FkEventTypeId == null)
			return "";

		if (isStartTime)
			return GetSchemaDispStartTime(currentEvent);

		return GetSchemaDispEndTime(currentEvent);
	}

	/// <summary>
	/// When the event carries staff times, the first one replaces the passed record. A stamped
	/// string is returned only when the matching DateIn or DateOut is set.
	/// </summary>
	private static string StampedTime(tblEvent currentEvent, tblStaffTime staffTime, bool isStartTime)
	{
		if (currentEvent.tblStaffTime != null && currentEvent.tblStaffTime.Count > 0)
			staffTime = currentEvent.tblStaffTime.FirstOrDefault();

		if (staffTime == null)
			return "";

        if (isStartTime)
        {
            if (staffTime.DateIn.HasValue)
                return staffTime.StampedStartTime;
        }
        else
        {
			if (staffTime.DateOut.HasValue)
				return staffTime.StampedEndTime;
        }

		return "";
	}

	/// <summary>
	/// Same substitution rule as StampedTime, but it returns the preformatted desired-time strings,
	/// and only when the matching DateInDesired or DateOutDesired is set.
	/// </summary>
	private static string ReportedTime(tblEvent currentEvent, tblStaffTime staffTime, bool isStartTime)
    {
	 	if (currentEvent.tblStaffTime != null && currentEvent.tblStaffTime.Count > 0)
			staffTime = currentEvent.tblStaffTime.FirstOrDefault();

	    if (staffTime != null)
	    {
	        if (isStartTime)
	        {
	            if (staffTime.DateInDesired.HasValue)
	                return staffTime.DateInDesiredTime;
            }
	        else
	        {
	            if (staffTime.DateOutDesired.HasValue)
		            return staffTime.DateOutDesiredTime;
	        }
	    }
	    return "";
    }


    /// <summary>
    /// The class depends only on whether attest records exist, not on IsAttested.
    /// </summary>
    public string GetAttestClass(tblEvent evt)
    {
        if (evt.tblAttestedTimes != null && evt.tblAttestedTimes.Count > 0)
        {
            return "attested";
        }
        else
        {
            return "notAttested";
        }
    }

    /// <summary>
    /// Absence rows get the "(F) " prefix. If the event type has no name, its DisplayDateLable is
    /// used instead. The method expects tblEventType to be set.
    /// </summary>
    public string GetEventDisplayName(tblEvent evt)
    {
        var displayName = "";

        if (evt.Absence.TimeStart.HasValue)
        {
            displayName += "(F) ";
        }

        if (!string.IsNullOrEmpty(evt.tblEventType.Name))
        {
            displayName += evt.tblEventType.Name;
        }
        else
        {
            displayName += evt.tblEventType.DisplayDateLable;
        }
        return displayName;
    }

    public string GetSchemaNameFromEvent(tblEvent evt)
    {
        if (evt.tblSchema != null)
        {
            return evt.tblSchema.name;
        }
        else
        {
            return "";
        }
    }

    #endregion

    #region properites

    /// <summary>
    /// Builds StationId_SchemaId_UserId once and caches it. For example, s=A, sc=B and id=C give
    /// "A_B_C", and a missing station and schema give "__C". A value set through the setter is kept
    /// unless it is empty.
    /// </summary>
    public string ContainerId
    {
        get
        {
            if (string.IsNullOrEmpty(_ContainerId))
            {
                var theKey = new StringBuilder();
                theKey.Append(StationId);
                theKey.Append("_");
                theKey.Append(SchemaId);
                theKey.Append("_");
                theKey.Append(UserId);

                _ContainerId = theKey.ToString();
            }
            return _ContainerId;
        }
        set { _ContainerId = value; }
    }

    /// <summary>
    /// The getter always reloads from query key "s", so a value assigned through the setter is
    /// replaced on the next read. SchemaId ("sc") and UserId ("id") work the same way.
    /// </summary>
    public string StationId
    {
        get
        {
            _StationId = Request.QueryString["s"];
            return _StationId;
        }
        set { _StationId = value; }
    }

    public string SchemaId
    {
        get
        {
            _SchemaId = Request.QueryString["sc"];
            return _SchemaId;
        }
        set { _SchemaId = value; }
    }

    public string UserId
    {
        get
        {
            _UserId = Request.QueryString["id"];
            return _UserId;
        }
        set { _UserId = value; }
    }

    /// <summary>
    /// Taken from "d1" on each read and parsed with DateTime.Parse. Without d1, it is one month
    /// before now.
    /// </summary>
    public DateTime DateStart
    {
        get
        {
            if (!string.IsNullOrEmpty(Request.QueryString["d1"]))
            {
                _DateStart = DateTime.Parse(Request.QueryString["d1"]);
            }
            else
            {
                _DateStart = DateTime.Now.AddMonths(-1);
            }
            return _DateStart;
        }
    }

    /// <summary>
    /// Taken from "d2" on each read; without d2 it is now. EventListFromDB and StaffTimerList use
    /// it as the range end.
    /// </summary>
    public DateTime DateStop
    {
        get
        {
            if (!string.IsNullOrEmpty(Request.QueryString["d2"]))
            {
                _DateStop = DateTime.Parse(Request.QueryString["d2"]);
            }
            else
            {
                _DateStop = DateTime.Now;
            }
            return _DateStop;
        }
    }

    /// <summary>
    /// Unattested classification 10 events have no planned time to show, so they render a
    /// non-breaking space. All other events show OriginalWorkStartDateTime. A null event gives an
    /// empty string.
    /// </summary>
    public string GetSchemaDispStartTime(tblEvent evt)
    {
        if (evt != null)
        {
            if (evt.tblEventType.FkEventTypeClassification == 10 && !evt.IsAttested)
                return "&nbsp;";
            else
                return evt.OriginalWorkStartDateTime.ToString("HH:mm");
        }
        return "";
    }

    /// <summary>
    /// Only attested events produce a value: the attested start as HH:mm. Any other event gives an
    /// empty string.
    /// </summary>
    public string GetAttestDispStartTime(tblEvent evt)
    {
        if (evt != null && evt.IsAttested)
        {
            if (evt.tblEventType.FkEventTypeClassification == 10 && !evt.IsAttested)
                return "&nbsp;";
            else
                return evt.AttestedWorkStartDateTime.ToString("HH:mm");
        }
        return "";
    }

    /// <summary>
    /// End-side twin of GetSchemaDispStartTime, using OriginalWorkEndDateTime.
    /// </summary>
    public string GetSchemaDispEndTime(tblEvent evt)
    {
        if (evt != null)
        {
            if (evt.tblEventType.FkEventTypeClassification == 10 && !evt.IsAttested)
                return "&nbsp;";
            else
                return evt.OriginalWorkEndDateTime.ToString("HH:mm");
        }
        return "";
    }

    /// <summary>
    /// End-side twin of GetAttestDispStartTime, using AttestedWorkEndDateTime.
    /// </summary>
    public string GetAttestDispEndTime(tblEvent evt)
    {
        if (evt != null && evt.IsAttested)
        {
            if (evt.tblEventType.FkEventTypeClassification == 10 && !evt.IsAttested)
                return "&nbsp;";
            else
                return evt.AttestedWorkEndDateTime.ToString("HH:mm");
        }
        return "";
    }

    /// <summary>
    /// Looks the event up by id in the cached EventList. Break minutes from the first staff time
    /// win; GetBreakTime signals "none" with "-". Otherwise the event type's BreakInMinutes is
    /// used, but only when it is positive and a BreakStartTime exists. Any exception, including an
    /// id not found, yields "0".
    /// </summary>
    public string GetBreakMinutes(string eventId)
    {
        var currEvent = EventList.FirstOrDefault(e => e.pkId == eventId);
        try
        {
            var reportedBreakTime = GetBreakTime(currEvent);
            if (reportedBreakTime != "-")
                return reportedBreakTime;

            if (currEvent.tblEventType != null
                && currEvent.tblEventType.BreakInMinutes != null
                && currEvent.tblEventType.BreakInMinutes > 0
                && currEvent.tblEventType.BreakStartTime != null)
                return currEvent.tblEventType.BreakInMinutes.Value.ToString();

            return "0";
        }
        catch
        {
            return "0";
        }
    }


    /// <summary>
    /// No break means no start time. Otherwise the event's own BreakStartDateTime is used. Failing
    /// that, the break is placed at the midpoint of the reported window, then of the stamped
    /// window. For example, reported 08:00–16:00 gives 12:00.
    /// </summary>
    public string GetBreakStartTime(string eventId)
    {
        var currEvent = EventList.FirstOrDefault(e => e.pkId == eventId);
        try
        {
            if (this.GetBreakMinutes(eventId) == "0")
                return "";
            else
            {
                if (currEvent != null && currEvent.BreakStartDateTime != null)
                    return currEvent.BreakStartDateTime.Value.ToString("HH:mm");

                if (currEvent == null)
                    return "";
                var currStaffTime = currEvent.tblStaffTime.FirstOrDefault();
                if (currStaffTime != null && (currStaffTime.DateInDesired != null && currStaffTime.DateOutDesired != null))
                {
                    var breakStartTime = currStaffTime.DateInDesired.Value.ToString("HH:mm");
                    var breakEndTime = currStaffTime.DateOutDesired.Value.ToString("HH:mm");
                    var avarageTime = AvarageTime(breakStartTime, breakEndTime);
                    return avarageTime;
                }

                if (currStaffTime != null && (currStaffTime.DateIn != null && currStaffTime.DateOut != null))
                {
                    var breakStartTime = currStaffTime.DateIn.Value.ToString("HH:mm");
                    var breakEndTime = currStaffTime.DateOut.Value.ToString("HH:mm");
                    var avarageTime = AvarageTime(breakStartTime, breakEndTime);
                    return avarageTime;
                }


                return "";
            }
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Returns "0" unless the company uses flex and the event's user has flex. Otherwise it sums
    /// flexSaldo over the user's flex history rows that point to this event; for example, rows of
    /// 30 and -10 give "20". Any failure also gives "0".
    /// </summary>
    public string GetEventFlexTime(string eventid)
    {
        var currEvent = EventList.FirstOrDefault(e => e.pkId == eventid);
        try
        {
            if (UseFlex() != "true" || currEvent == null)
                return "0";

            var m = new UserManger();
            var u = m.RetriveUser(currEvent.FkUserId, true);
            if (u != null && !u.HasFlex) return "0";
            var f = m.GetFlexTimeByUserId(currEvent.FkUserId);
            var list = m.ListFlexTimeHistoryByFlexId(f.pkId, currEvent.FkUserId);
            var time = 0;
            foreach (var t in list)
            {
                if (t.fkEventId == currEvent.pkId)
                    time = time + t.flexSaldo;
            }
            return time.ToString();
        }
        catch
        {
            return "0";
        }
    }

    /// <summary>
    /// Page method that reloads the event by id and sums its flex history rows the same way. It
    /// does not check the Flexwork setting or HasFlex. An empty id returns an empty string.
    /// </summary>
    [WebMethod]
    public static string UpdateFlexTime(string eventId)
    {
        if (!string.IsNullOrEmpty(eventId))
        {
            var m = new UserManger();
            var sm = SchemaManager.Instance;

            var currEvent = sm.RetriveEventWithEventType(eventId);

            var f = m.GetFlexTimeByUserId(currEvent.FkUserId);
            var list = m.ListFlexTimeHistoryByFlexId(f.pkId, currEvent.FkUserId);
            var time = 0;
            foreach (var t in list)
            {
                if (t.fkEventId == currEvent.pkId)
                    time = time + t.flexSaldo;
            }
            return time.ToString();
        }

        return "";
    }

	/// <summary>
	/// Returns the setting as the strings "true" or "false"; GetEventFlexTime compares against
	/// "true".
	/// </summary>
	public string UseFlex()
	{
		var cm = CompanyManager.Instance;
	    return cm.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int) CompanySettingName.Flexwork) ? "true" : "false";
	}

	/// <summary>
	/// Returns the clock time halfway between two HH:mm strings, measured from startTime. A string
	/// that cannot be parsed leaves its value at DateTime.MinValue. For example, 08:00 and 17:00
	/// give 12:30, and 17:00 and 08:00 give a 9 h gap, half of which added to 17:00 is 21:30.
	/// </summary>
	public string AvarageTime(string startTime, string endTime)
	{
		if (endTime == "00:00") //fix for midnight
			endTime = "24:00";

		DateTime dtStartTime;
		DateTime.TryParse(startTime, out dtStartTime);
		DateTime dtEndTime;
		DateTime.TryParse(endTime, out dtEndTime);

		TimeSpan timeDif;

	    timeDif = dtEndTime > dtStartTime
	                  ? dtEndTime - dtStartTime
	                  : dtStartTime - dtEndTime;

		var avarageTs = new TimeSpan(timeDif.Ticks / 2);
		var returnTime = dtStartTime + avarageTs;
		var returnTimeString = returnTime.ToString("HH:mm");
		return returnTimeString ?? "";
    }

    /// <summary>
    /// Stamped start of the first staff time as HH:mm, or an empty string when there is no staff
    /// time, no DateIn, or an exception.
    /// </summary>
    public string GetStaffTimeDispStartTime(tblEvent currEvent)
    {
        var formatedTime = "";
        try
        {
            if (currEvent.tblStaffTime != null && currEvent.tblStaffTime.Count > 0)
            {
                var firstOrDefault = currEvent.tblStaffTime.FirstOrDefault();
	              if (firstOrDefault != null && firstOrDefault.DateIn != null)
                {
                    var time = firstOrDefault.DateIn.Value;
                    formatedTime = time.ToString("HH:mm");
                }
            }
            return formatedTime;
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Stamped end of the first staff time as HH:mm. An event without staff times, or one whose
    /// first staff time has no DateOut, gives an empty string.
    /// </summary>
    public string GetStaffTimeDispEndTime(tblEvent currEvent)
    {
        try
        {
            var formatedTime = "";
            var staff = currEvent.tblStaffTime.FirstOrDefault();
            if (staff != null && (currEvent.tblStaffTime != null && (currEvent.tblStaffTime.Count > 0 && staff.DateOut != null)))
            {
                var statime = currEvent.tblStaffTime.FirstOrDefault();
                if (statime != null && statime.DateOut != null) formatedTime = statime.DateOut.Value.ToString("HH:mm");
            }
            return formatedTime;
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Reported (desired) start of the first staff time as HH:mm, else an empty string.
    /// GetStartTime falls back to the schedule when this is empty.
    /// </summary>
    public string GetWorkedTimeDispStartTime(tblEvent currEvent)
    {
        try
        {
            var stafftime = currEvent.tblStaffTime.FirstOrDefault();
            var formatedTime = "";

            if (stafftime != null && (currEvent.tblStaffTime != null && (currEvent.tblStaffTime.Count > 0 && stafftime.DateInDesired != null)))
                formatedTime = currEvent.tblStaffTime.FirstOrDefault().DateInDesired.Value.ToString("HH:mm");

            return formatedTime;
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Reported (desired) end of the first staff time as HH:mm, else an empty string; used by
    /// GetEndTime.
    /// </summary>
    public string GetWorkedTimeDispEndTime(tblEvent currEvent)
    {
        try
        {
            var stafftime = currEvent.tblStaffTime.FirstOrDefault();
            var formatedTime = "";

            if (stafftime != null && (currEvent.tblStaffTime != null && (currEvent.tblStaffTime.Count > 0 && stafftime.DateOutDesired != null)))
                formatedTime = (currEvent.tblStaffTime.FirstOrDefault().DateOutDesired.Value).ToString("HH:mm");

            return formatedTime;
        }
        catch
        {
            return "";
        }
    }

	/// <summary>
	/// Returns the first staff time's breakInMinutes as text, or "-" when none is recorded.
	/// GetBreakMinutes relies on "-" to move on to the event type's break.
	/// </summary>
	public string GetBreakTime(tblEvent currEvent)
	{
        try
        {
            var firstOrDefault = currEvent.tblStaffTime.FirstOrDefault();
            if (firstOrDefault != null && (currEvent.tblStaffTime != null && (currEvent.tblStaffTime.Count > 0 && firstOrDefault.breakInMinutes != null)))
            {
                var breaktime = firstOrDefault.breakInMinutes.Value;
                return breaktime.ToString();
            }

            return "-";

        }
        catch (Exception)
        {
            return "-";
        }
	}

    /// <summary>
    /// Id of the first attest record, or an empty string when the event has none.
    /// </summary>
    public string GetAttestedId(tblEvent currEvent)
    {
        try
        {
            return currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0 ? currEvent.tblAttestedTimes.FirstOrDefault().pkId : "";
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Order of preference: the attested start formatted by Util.GetEventTime, then the reported
    /// start, then the scheduled display start. Exceptions give an empty string.
    /// </summary>
    public string GetStartTime(tblEvent currEvent)
    {
        try
        {
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                if (currEvent.tblAttestedTimes.FirstOrDefault() != null)
                    return
                        Ixnerix.Common.Util.GetEventTime(currEvent.tblAttestedTimes.FirstOrDefault().attestedStartTime);
            }

            var time = "";
            time = GetWorkedTimeDispStartTime(currEvent);
            return time != "" ? time : GetSchemaDispStartTime(currEvent);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Both list methods pass straight through to the EventDB singleton.
    /// </summary>
    public List<tblEventClass> ListEventClassesForEvent(tblEvent currEvent)
    {
       
       return EventDB.Instance.ListEventClassesForEvent(currEvent);
    }
    public List<tblEventAddon> ListEventAddonsForEvent(tblEvent currEvent)
    {

      return EventDB.Instance.ListEventAddonsForEvent(currEvent);
    }

	/// <summary>
	/// Reloads the full event from the store on every call, and returns CSS display values: "block"
	/// when the event type has at least one event class, "none" otherwise.
	/// </summary>
	public string EventHasClasses(tblEvent currEvent)
	{
		var evt = sm.RetrieveEventWithAllInfo(currEvent.pkId);
		if (evt != null)
		{
			var type = evt.tblEventType;
			if (type != null)
			{
				var eventClass = type.tblEventClass;
				if (eventClass != null && eventClass.Count > 0)
					return "block";
			}
		}

		return "none";
	}

    /// <summary>
    /// End-side twin of GetStartTime: attested end, then reported end, then scheduled display end.
    /// </summary>
    public string GetEndTime(tblEvent currEvent)
    {
        try
        {
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                return Ixnerix.Common.Util.GetEventTime(currEvent.tblAttestedTimes.FirstOrDefault().attestedEndTime);
            }
            var time = "";
            time = GetWorkedTimeDispEndTime(currEvent);
            return time != "" ? time : GetSchemaDispEndTime(currEvent);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Id stored as createdBy on the first attest record, or an empty string when there is none.
    /// </summary>
    public string GetCreatedById(tblEvent currEvent)
    {
        try
        {
            return currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0 ? currEvent.tblAttestedTimes.FirstOrDefault().createdBy : "";
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Staff-time comments are stored as "a|b". The first part becomes the icon tooltip and the
    /// second is shown after "In:". A comment with no pipe shows only the tooltip and the label.
    /// Both parts are HTML-encoded. Rows are ordered by DateIn, and the result always starts with a
    /// non-breaking space.
    /// </summary>
    public string GetUserCommentIn(tblEvent currEvent)
    {
        var staffTimes = currEvent.tblStaffTime.OrderBy(e => e.DateIn).ToList();

        var comment = "&nbsp;";
        foreach (var item in staffTimes)
        {
            if (!string.IsNullOrEmpty(item.ComentIn))
            {
                var splittedComment = item.ComentIn.Split('|');
                if (splittedComment.Count() == 1)
                    comment +=
                        "<span class='spanGrayComment'><img src='static/gfx/ico/information.png' class='L tooltip' height='12' width='12' title='" +
                        HttpUtility.HtmlEncode(splittedComment[0]) +
                        "' data-offline='offline' alt='Info'><span class='L'>In</span></span><br />";
                else if (splittedComment.Count() > 1)
                    comment +=
                        "<span class='spanGrayComment'><img src='static/gfx/ico/information.png' class='L tooltip' height='12' width='12' title='" +
                        HttpUtility.HtmlEncode(splittedComment[0]) +
                        "' data-offline='offline' alt='Info'><span class='L'>In:&nbsp;</span><span class='L'>" + HttpUtility.HtmlEncode(splittedComment[1]) + "</span></span><br />";
            }
        }
        return comment;
    }

    /// <summary>
    /// Same layout as GetUserCommentIn for ComentOut, with the label "Ut" and no trailing line
    /// break.
    /// </summary>
    public string GetUserCommentOut(tblEvent currEvent)
    {
        var staffTimes = currEvent.tblStaffTime.OrderBy(e => e.DateIn).ToList();

        var comment = "&nbsp;";
        foreach (var item in staffTimes)
        {
            if (!string.IsNullOrEmpty(item.ComentOut))
            {
                var splittedComment = item.ComentOut.Split('|');
                if (splittedComment.Count() == 1)
                    comment +=
                        "<span class='spanGrayComment'><img src='static/gfx/ico/information.png' class='L tooltip' height='12' width='12' title='" +
                        HttpUtility.HtmlEncode(splittedComment[0]) +
                        "' data-offline='offline' alt='Info'><span class='L'>Ut</span></span>";
                else if (splittedComment.Count() > 1)
                    comment +=
                        "<span class='spanGrayComment'><img src='static/gfx/ico/information.png' class='L tooltip' height='12' width='12' title='" +
                        HttpUtility.HtmlEncode(splittedComment[0]) +
                        "' data-offline='offline' alt='Info'><span class='L'>Ut:&nbsp;</span><span class='L'>" + HttpUtility.HtmlEncode(splittedComment[1]) + "</span></span>";
            }
        }
        return comment;
    }

    /// <summary>
    /// The literal text "undefined" is treated as no comment. The result is HTML-encoded.
    /// </summary>
    public string GetComment(tblEvent currEvent)
    {
        try
        {
            var comment = "";
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                comment = currEvent.tblAttestedTimes.FirstOrDefault().attestedComment;
                if (comment == "undefined") comment = "";
            }
            return HttpUtility.HtmlEncode(comment);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Looks the creator's name up in UserList. That list excludes users of internal employee
    /// groups, so those names render as empty.
    /// </summary>
    public string GetAttesterName(tblEvent currEvent)
    {
        try
        {
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                return "<b>Attesterat:</b> " + GetUserFullNameFromPkId(currEvent.tblAttestedTimes.FirstOrDefault().createdBy) + " ";
            }
            return "";
        }
        catch
        {
            return "";
        }
    }

    public string GetAttesterDate(tblEvent currEvent)
    {
        try
        {
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                return currEvent.tblAttestedTimes.FirstOrDefault().createdDateTime + "<br />";
            }
            return "";
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// "Uppdaterat" is shown only when the Seconds part of modifiedDateTime minus createdDateTime
    /// is non-zero. GetAttesterUpdateDate and GetHistoryLink use the same test.
    /// </summary>
    public string GetAttesterUpdateName(tblEvent currEvent)
    {
        try
        {
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                if ((currEvent.tblAttestedTimes.FirstOrDefault().modifiedDateTime - currEvent.tblAttestedTimes.FirstOrDefault().createdDateTime).Seconds != 0)
                {
                    return "<b>Uppdaterat:</b> " + GetUserFullNameFromPkId(currEvent.tblAttestedTimes.FirstOrDefault().modifiedBy) + " ";
                }
            }
            return "";
        }
        catch
        {
            return "";
        }
    }

    public string GetAttesterUpdateDate(tblEvent currEvent)
    {
        try
        {
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                if ((currEvent.tblAttestedTimes.FirstOrDefault().modifiedDateTime - currEvent.tblAttestedTimes.FirstOrDefault().createdDateTime).Seconds != 0)
                {
                    return currEvent.tblAttestedTimes.FirstOrDefault().modifiedDateTime + "<br />";
                }
            }
            return "";
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// The link passes the event id to the client-side LoadAttestedHistory function.
    /// </summary>
    public string GetHistoryLink(tblEvent currEvent)
    {
        try
        {
            if (currEvent.tblAttestedTimes != null && currEvent.tblAttestedTimes.Count > 0)
            {
                if ((currEvent.tblAttestedTimes.FirstOrDefault().modifiedDateTime - currEvent.tblAttestedTimes.FirstOrDefault().createdDateTime).Seconds != 0)
                {
                    return "<a href=\"javascript:void(0)\" onclick=\"LoadAttestedHistory('" + currEvent.pkId + "')\">Visa historik</a>";
                }
            }
            return "";
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Searches only the cached UserList and returns an empty string for an unknown id.
    /// </summary>
    private string GetUserFullNameFromPkId(string userId)
    {
        var users = UserList.Where(e => e.pkId == userId);
        var tblUsers = users.FirstOrDefault();
        return tblUsers != null ? tblUsers.FullName : "";
    }

    public string GetStaffInfoClass(tblEvent currEvent)
    {
        if (currEvent.tblStaffTime != null && currEvent.tblStaffTime.Count > 0)
        {
            return "showStaffInfo";
        }
        return "noShowStaffInfo";
    }

	/// <summary>
	/// Id of the first staff time, or an empty string when the event has none or its collection is
	/// null.
	/// </summary>
	public string GetStaffTimerIdFromEvent(tblEvent evt)
	{
	  if (evt.tblStaffTime != null && evt.tblStaffTime.FirstOrDefault() != null)
	  {
	    return evt.tblStaffTime.FirstOrDefault().pkId;
	  }
		return "";
	}

	public string GetReportTimeTitle(StaffTimerInfo info)
	{
		var html = "";
		if (!string.IsNullOrEmpty(info.title))
			html += info.title;
		
		return html;
	}
	public string GetClock(StaffTimerInfo info)
	{
		var html = "";

		if (!string.IsNullOrEmpty(info.date))
			html += "<div style='width:160px;float:left;'><span style='color:#777'>Stämplat:</span> " + info.date + "</div>";

		return html;
	}

	public string GetReport(StaffTimerInfo info)
	{
		var html = "";
		if(!string.IsNullOrEmpty(info.dateDesired))
			html += "<div style='width:160px;float:left'><span style='color:#777'>Angivet:</span> " + info.dateDesired + "</div>";
		return html;
	}

	/// <summary>
	/// Decoding before encoding prevents double escaping: a stored "&amp;amp;" becomes "&amp;" and
	/// is written out once as "&amp;amp;".
	/// </summary>
	public string GetComment(StaffTimerInfo info)
	{
		var html = "";
		if (!string.IsNullOrEmpty(info.comment))
			html += "<div class='L C'><span style='color:#777'>Kommentar:</span> " + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(info.comment)) + "</div>";

		return html;
	}

	/// <summary>
	/// Groups the entries built from one staff-time record; GenerateStaffInfoList returns one group
	/// per record.
	/// </summary>
	public class StaffTimerInfoList
	{
		public List<StaffTimerInfo> info { get; set; }
	}

	public class StaffTimerInfo
	{
		public string title { get; set; }
		public string date { get; set; }
		public string comment { get; set; }
		public string dateDesired { get; set; }
	}

	/// <summary>
	/// An icon appears only when the first staff time has an in or out comment that
	/// CommentHasUserEnteredValue accepts.
	/// </summary>
	public string GetCommentStatus(tblEvent evt)
	{
		var html = "";
		var staff = evt.tblStaffTime.FirstOrDefault();
		if (staff != null)
		{
			if (!string.IsNullOrEmpty(staff.ComentIn) || !string.IsNullOrEmpty(staff.ComentOut))
			{
				var comentIn = staff.ComentIn;
				var comentOut = staff.ComentOut;
				if (CommentHasUserEnteredValue(comentIn) || CommentHasUserEnteredValue(comentOut))
					html = "<i class='sprite sprite-comment_add L attestRowTools tooltip hasComment clickable' data-offline='offline' title='Klicka för att visa kommentarer' style='margin:2px 0 0 5px'></i>";
			}
		}
		return html;
	}

	/// <summary>
	/// In "a|b" comments, only the part after the first pipe counts, and it must be longer than one
	/// character after trimming. For example, "x|ok" is true and "x| y" is false. A comment without
	/// a pipe needs at least two characters.
	/// </summary>
	public bool CommentHasUserEnteredValue(string comment)
	{
		if (comment != null)
		{
			if (comment.Contains('|'))
			{
				var tmp = comment.Split('|');
				if (tmp.Length > 1 && tmp[1].Trim().Length > 1)
					return true;

			}
			else if (comment.Length > 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Marks the entry whose id equals fkEventClassType as selected; an id that matches nothing
	/// leaves every option unselected.
	/// </summary>
	public string GenerateOptionsFromEventClassTypeList(int fkEventClassType)
	{
		var selected = "";
		var returnString = "";

		foreach (var item in EventClassTypes)
		{
			if (fkEventClassType == item.id)
				selected = "selected='selected'";
			else
				selected = ""; 

			returnString += "<option value='" + item.id + "' " + selected + ">" + item.name + "</option>";
		}
		return returnString;
	}

	/// <summary>
	/// A value below 1 selects the disabled "Timklass" placeholder. The placeholder and the final
	/// "Ta bort" option both use the value -1.
	/// </summary>
	public string GetEventClassSelect(int currentFkEventClassType)
	{
		var nullIsSelected = "";
		var returnString = "";

		var current = currentFkEventClassType;

		if (current < 1)
			nullIsSelected = "selected='selected'";

		returnString += "<select class='tb selEventClass' style='width:200px;'>";
		returnString += "<option value='-1' disabled='disabled' " + nullIsSelected + "> -- Timklass  -- </option>";
		returnString += GenerateOptionsFromEventClassTypeList(current);
		returnString += "<option value='-1'> -- Ta bort -- </option>";
		returnString += "</select>";

		return returnString;
	}

	/// <summary>
	/// Same structure as GetEventClassSelect, built over the active addon types.
	/// </summary>
	public string GetEventAddonSelect(int currentFkEventAddonType)
	{
		var nullIsSelected = "";

		if (currentFkEventAddonType < 1)
			nullIsSelected = "selected='selected'";

		var returnString = "";

		returnString += "<select class='tb selEventAddon' style='width:200px; padding: 3px;'>";
		returnString += "<option value='-1' disabled='disabled' " + nullIsSelected + "> -- Välj ett tillägg -- </option>";
		returnString += GenerateOptionsFromEventAddonTypeList(currentFkEventAddonType);
		returnString += "<option value='-1'> -- Ta bort när passet uppdateras -- </option>";
		returnString += "</select>";

		return returnString;
	}

	public string GenerateOptionsFromEventAddonTypeList(int fkEventAddonType)
	{
		var selected = "";
		var returnString = "";

		foreach (var item in EventAddonTypes)
		{
			if (fkEventAddonType == item.id)
				selected = "selected='selected'";
			else
				selected = "";

			returnString += "<option value='" + item.id + "' " + selected + ">" + item.name + "</option>";
		}
		return returnString;
	}

	/// <summary>
	/// Loaded once from sm on first read and cached in _eventAddonTypes.
	/// </summary>
	public List<tblEventAddonType> EventAddonTypes
	{
		get { return _eventAddonTypes ?? (_eventAddonTypes = sm.ListAllActiveEventAddons()); }
		set { _eventAddonTypes = value; }
	}

	/// <summary>
	/// Id 13 hides the time picker; every other id shows it inline.
	/// </summary>
	public string DisplayTimepicker(int id)
	{
		return (id == 13 ? "none" : "inline");
	}

	public string UsesFactor(bool factor)
	{
		return (!factor ? "none" : "inline");
	}


	public List<StaffTimerInfo> GetStaffInfoFromList(StaffTimerInfoList list)
	{
		return list.info;
	}

	/// <summary>
	/// Staff times are processed in DateIn order. For each one, an end entry is built if an out
	/// time exists and a start entry if an in time exists. The end entry is added before the start
	/// entry. Dates use "yyyy-MM-dd HH:mm". Records with neither side are skipped.
	/// </summary>
	public List<StaffTimerInfoList> GenerateStaffInfoList(tblEvent currEvent)
	{
		var staffTimerList = currEvent.tblStaffTime.OrderBy(e => e.DateIn).ToList();
		var staffInfoList = new List<StaffTimerInfoList>();
		foreach (var stItem in staffTimerList)
		{
			var infoList = new List<StaffTimerInfo>();
			StaffTimerInfo infoIn = null;
			StaffTimerInfo infoOut = null;
			if (stItem.DateIn != null || stItem.DateInDesired != null)
			{
				infoIn = new StaffTimerInfo();
				infoIn.title = "Start";
				if (stItem.DateIn != null) 
					infoIn.date = stItem.DateIn.Value.ToString("yyyy-MM-dd HH:mm");
				infoIn.comment = stItem.ComentIn;
				if (stItem.DateInDesired != null) 
					infoIn.dateDesired = stItem.DateInDesired.Value.ToString("yyyy-MM-dd HH:mm");
				else
					infoIn.dateDesired = "";
			}

			if (stItem.DateOut != null || stItem.DateOutDesired != null)
			{
				infoOut = new StaffTimerInfo();
				infoOut.title = "Slut";
				if (stItem.DateOut != null) 
					infoOut.date = stItem.DateOut.Value.ToString("yyyy-MM-dd HH:mm");
				infoOut.comment = stItem.ComentOut;
				if (stItem.DateOutDesired != null) 
					infoOut.dateDesired = stItem.DateOutDesired.Value.ToString("yyyy-MM-dd HH:mm");
				else
					infoOut.dateDesired = "";
			}
			if (infoOut != null) infoList.Add(infoOut);
			if (infoIn != null) infoList.Add(infoIn);
			if (infoList.Count > 0)
				staffInfoList.Add(new StaffTimerInfoList { info = infoList });
		}
		return staffInfoList;
	}


    /// <summary>
    /// Page method that saves one row's attest. If date, start or end fail to parse, it returns a
    /// single ReturnObject carrying a message. Otherwise it returns a one-item list: with the saved
    /// id and event id on success, or with the manager's message on failure. Any exception yields
    /// an empty string.
    /// </summary>
    [WebMethod]
    public static object AttestTimes(Ixnerix.BusinessLogic.AttestedTimes.AttestEventInfoFromWeb eventInfo)
    {
        var attestManager = new AttestedTimes();
        try
        {
            var id = eventInfo.aId;
            DateTime newDate;
            TimeSpan newStartTime;
            TimeSpan newEndTime;

            if (DateTime.TryParse(eventInfo.date, out newDate) && TimeSpan.TryParse(eventInfo.sTime, out newStartTime) &&
                TimeSpan.TryParse(eventInfo.eTime, out newEndTime))
            {
                var attestedTimes = new tblAttestedTimes();
                attestedTimes.attestedComment = eventInfo.com;

                attestedTimes.attestedStartTime = newStartTime;
                attestedTimes.attestedEndTime = newEndTime;
                attestedTimes.modifiedBy = IxbeDex.CurrentUser.User.pkId;
                attestedTimes.modifiedDateTime = DateTime.Now;
                TimeSpan originalSchemaStartTime;
                TimeSpan originalSchemaEndTime;
                // When the original scheduled times sent by the client cannot be parsed, the new
                // attested times are stored as the originals too.
                if (TimeSpan.TryParse(eventInfo.osTime.Trim(), out originalSchemaStartTime) && TimeSpan.TryParse(eventInfo.oeTime.Trim(), out originalSchemaEndTime))
                {
                    attestedTimes.originalSchemaStartTime = originalSchemaStartTime;
                    attestedTimes.originalSchehmaEndTime = originalSchemaEndTime;
                }
                else
                {
                    attestedTimes.originalSchemaStartTime = newStartTime;
                    attestedTimes.originalSchehmaEndTime = newEndTime;
                }
                // A stub event carrying only its key tells CreateOrUpdateAttestTimes which event
                // to attest.
                attestedTimes.tblEvent = new tblEvent
                {
                    pkId = eventInfo.eId
                };

                var msg = "";
                var returnList = new List<object>();
                var returnEventId = "";

                // id, msg and returnEventId are passed by ref and are filled in by the manager.
                if (attestManager.CreateOrUpdateAttestTimes(attestedTimes, newDate, eventInfo, IxbeDex.CurrentUser.User.pkId, IxbeDex.CurrentUser.User.UserLevel, ref id, ref msg, ref returnEventId))
                {
                    returnList.Add(new ReturnObject { Id = id, Msg = "", eventId = returnEventId });
                    return returnList.ToList();
                }
            
                returnList.Add(new ReturnObject { Id = "", Msg = msg });
                return returnList.ToList();
            }
            return new ReturnObject { Id = id, Msg = "Datum kunde inte identifieras." };
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Serialised back to the client as the web method's result. Only the public properties carry
    /// data.
    /// </summary>
    private class ReturnObject
    {
        public string eventId { get; set; }
        private string _Id = "";
        public string Id { get; set; }

        private string _errorMessage = "";
        public string Msg { get; set; }

        private string _sTime = "";
        public string Stime { get; set; }

        private string _eTime = "";
        public string Etime { get; set; }
    }

    /// <summary>
    /// Company users outside internal employee groups, loaded once per request. Name lookups such
    /// as GetUserFullNameFromPkId search only this list.
    /// </summary>
    public List<tblUsers> UserList
    {
        get
        {
            if (_UserList == null)
            {
                var um = new UserManger();

                _UserList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.tblEmployeeGroup.isInternal == false).ToList();
                if (_UserList == null)
                    _UserList = new List<tblUsers>();

            }
            return _UserList;
        }
        set { _UserList = value; }
    }

    /// <summary>
    /// Built from _EventList directly, so it must first be read after EventList has assigned that
    /// field. It is then cached even if the event list changes later.
    /// </summary>
    public List<tblSchema> OwnerList
    {
        get
        {
            if (_ownerList == null)
            {
                _ownerList = GetOwnerListFromEventList();
            }
            return _ownerList;
        }
    }

    /// <summary>
    /// The order is fixed: merge and drop deleted events, then assign _EventList.
    /// GetEventListForReturn reads EventList, and gets this partial list only because the field is
    /// already non-null. Access filtering follows, then a station filter (or else a schema filter),
    /// then sorting by date and event-type start. The station filter expects each event's tblSchema
    /// to be set.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (_EventList == null)
            {
                _EventList = GenerateEventListFromEventListAndStaffTimerList(EventListFromDB, StaffTimerList).Where(e => !e.isDeletedMappedToRepeater).ToList();
                _EventList = GetEventListForReturn();
                _EventList = RemoveEventsWithNoAccessForCurrentUser(_EventList);

                if (!string.IsNullOrEmpty(StationId))
                {
                    _EventList =
                        _EventList.Where(e => e.tblSchema.FkStationId == StationId)
                            .OrderBy(o => o.dateStart)
                            .ThenBy(o => o.tblEventType.TimeStart)
                            .ToList();
                }
                else if (!string.IsNullOrEmpty(SchemaId))
                {
                    _EventList =
                        _EventList.Where(e => e.FkSchemaId == SchemaId)
                            .OrderBy(o => o.dateStart)
                            .ThenBy(o => o.tblEventType.TimeStart)
                            .ToList();
                }
                else
                {
                    _EventList =
                        _EventList.OrderBy(o => o.dateStart)
                            .ThenBy(o => o.tblEventType.TimeStart)
                            .ToList();
                }

            }
            return _EventList;
        }
        set { _EventList = value; }
    }

    /// <summary>
    /// Keeps only classifications 0, 5 and 10. Unless showAttested parses as true, events with
    /// attest records are dropped too; a missing or unparseable value counts as false.
    /// </summary>
    private List<tblEvent> GetEventListForReturn()
    {
        bool showAttested;
        bool.TryParse(Request.QueryString["showAttested"], out showAttested);
        if (showAttested)
            return EventList.Where(e => e.tblEventType.tblEventTypeClassification.pkId == 0 || e.tblEventType.tblEventTypeClassification.pkId == 5 || e.tblEventType.tblEventTypeClassification.pkId == 10).ToList();
            
        else
            return
                EventList.Where(
                    e =>
                    e.tblAttestedTimes.Count == 0 && (e.tblEventType.tblEventTypeClassification.pkId == 0 || e.tblEventType.tblEventTypeClassification.pkId == 5 || e.tblEventType.tblEventTypeClassification.pkId == 10))
                    .ToList();
    }

    /// <summary>
    /// Adds one schema stub per event whose schema the current user owns, so the same id may appear
    /// more than once; Contains ignores the duplicates.
    /// </summary>
    private List<tblSchema> GetOwnerListFromEventList()
    {
        var ownerList = new List<tblSchema>();
        foreach (var ev in _EventList)
        {
            if (IxbeDex.CurrentUser.IsOwnerSchema(ev.FkSchemaId))
                ownerList.Add(new tblSchema { pkId = ev.FkSchemaId });
        }

        return ownerList;
    }

    /// <summary>
    /// Keeps only events whose schema id appears in OwnerList.
    /// </summary>
    public List<tblEvent> RemoveEventsWithNoAccessForCurrentUser(List<tblEvent> list)
    {
        return list.Where(evt => OwnerList.Select(schema => schema.pkId).Contains( evt.FkSchemaId )). ToList();
    }

    public List<tblSchema> SchemaListFromDB
    {
        get
        {
            if (_SchemaListFromDB == null)
            {
                _SchemaListFromDB = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
            }
            return _SchemaListFromDB;
        }
    }

    /// <summary>
    /// Schema ids come from loaded events whose schema type is null or "1", and are matched against
    /// all company schemas. Both lists are cached after the first read.
    /// </summary>
    public List<tblSchema> SchemaList
    {
        get
        {
            if (_SchemaList == null)
            {
                if (_SchemaIdList == null)
                    _SchemaIdList = EventListFromDB.Where(s => s.tblSchema.FkSchemaType == null || s.tblSchema.FkSchemaType == "1").Select(s => s.FkSchemaId).Distinct().ToList();
                _SchemaList = SchemaListFromDB.Where(s => _SchemaIdList.Contains(s.pkId)).Distinct().ToList();
            }
            return _SchemaList;
        }
        set { _SchemaList = value; }
    }

    /// <summary>
    /// The id must exist in SchemaListFromDB; its station id is read from the first match.
    /// </summary>
    public string GetStationIdFromSchemaId(string schemaId)
    {
        return SchemaListFromDB.Where(s => s.pkId == schemaId).FirstOrDefault().FkStationId;
    }

    /// <summary>
    /// Distinct stations of SchemaList, cached. Distinct works on the object instances returned
    /// with the schemas.
    /// </summary>
    public List<tblStation> StationList
    {
        get
        {
            if (_StationList == null)
                if (SchemaList != null)
                    _StationList = SchemaList.Select(s => s.tblStation).Distinct().ToList();
                else
                    _StationList = new List<tblStation>();
            return _StationList;
        }
    }

    /// <summary>
    /// Timer records whose FkEventType is not an id of a loaded event become synthetic events. Each
    /// gets a new GUID, a classification of 10, desired times as its type start and end, and the
    /// date of DateIn (or DateInDesired when DateIn is missing). Real events are appended after
    /// them. The result is cached, so later calls return the first result whatever arguments they
    /// receive.
    /// </summary>
    public List<tblEvent> GenerateEventListFromEventListAndStaffTimerList(List<tblEvent> eventList, List<tblStaffTime> staffTimerList)
    {
        if (_EventAndStaffTimerList == null && eventList != null)
        {
            _EventAndStaffTimerList = new List<tblEvent>();
            eventIdList = eventList.Select(e => e.pkId).ToList();
            if (staffTimerList != null)
            {
                var stalone = staffTimerList.Where(e => !eventIdList.Contains(e.FkEventType)).ToList();
                foreach (var item in stalone)
                {
						var tmpSchema = SchemaList.Where(e => e.pkId == item.tblSchema.pkId).FirstOrDefault();
						var returnEvent = new tblEvent
						{
						    pkId = Guid.NewGuid().ToString(),
						    tblSchema = item.tblSchema,
						    tblEventType = new tblEventType
						    {
						        TimeStart = item.DateInDesired == null ? new TimeSpan() : item.DateInDesired.Value.TimeOfDay,
						        TimeEnd = item.DateOutDesired == null ? new TimeSpan() : item.DateOutDesired.Value.TimeOfDay,
                                tblEventTypeClassification = new tblEventTypeClassification { pkId = 10 }
						    },
							dateStart = item.DateIn == null ? (item.DateInDesired.Value.Date) : item.DateIn.Value.Date
						};
						// Points the timer record's event reference at the new synthetic id, so it
						// is tied to that event rather than left unmatched.
						item.tblEventReference.EntityKey = new EntityKey("IxnerixEntities.tblEvent", "pkId", returnEvent.pkId); 
                    returnEvent.tblStaffTime.Add(item);
                    _EventAndStaffTimerList.Add(returnEvent);


                }
            }
            _EventAndStaffTimerList.AddRange(eventList);
        }
        return _EventAndStaffTimerList;
    }

    /// <summary>
    /// Queries one day either side of the range, with the end capped at now. For example, when d2
    /// lies in the future, the upper bound is today plus one day.
    /// </summary>
    public List<tblEvent> EventListFromDB
    {
        get
        {
            if (_EventListFromDB == null)
            {
                var startDate = DateStop;

                if (DateStop > DateTime.Now)
                    startDate = DateTime.Now;

                _EventListFromDB = sm.GetEventFromDateIdAndUserId(DateStart.Date.AddDays(-1), startDate.Date.AddDays(1), UserId);
            }
            return _EventListFromDB;
        }
        set { _EventListFromDB = value; }
    }



    /// <summary>
    /// Timer records for UserId between DateStart.Date and DateStop.Date, loaded once per request.
    /// </summary>
    public List<tblStaffTime> StaffTimerList
    {
        get
        {
            if (_StaffTimerList == null)
            {
                var startDate = DateStop;

                if (DateStop > DateTime.Now)
                    startDate = DateTime.Now;
                _StaffTimerList = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.GetListFromUserIdByDate(UserId, DateStart.Date, DateStop.Date.AddDays(0));
            }
        return _StaffTimerList;
    }

    }

    /// <summary>
    /// Active event class types, loaded once and used by GenerateOptionsFromEventClassTypeList.
    /// </summary>
    public List<tblEventClassType> EventClassTypes
    {
        get { return _EventClassTypes ?? (_EventClassTypes = sm.ListAllActiveEventTypeClass()); }
        set { _EventClassTypes = value; }
    }

    private List<tblEventAddonType> _eventAddonTypes;


    private List<tblUsers> _UserList;

    private List<tblSchema> _ownerList;

    private List<tblEvent> _EventList;

    private List<tblSchema> _SchemaListFromDB;

    private List<string> _SchemaIdList;
    private List<tblSchema> _SchemaList;
    private List<tblStation> _StationList;

    /// <summary>
    /// Ids of the loaded events, filled by GenerateEventListFromEventListAndStaffTimerList to find
    /// unmatched timer records.
    /// </summary>
    private List<string> eventIdList;
    private List<tblEvent> _EventAndStaffTimerList;

    private List<tblEvent> _EventListFromDB;

    private List<tblStaffTime> _StaffTimerList;

    private List<tblEventClassType> _EventClassTypes;
    #endregion

}
