/*
 * Builds a payroll report for a date range: Page_Load sets a one-month default range and binds
 * filters, and the postback handlers reread the date textboxes and call LoadData. LoadData
 * generates repeating schedule events week by week, then binds SalaryList, whose lazy load pulls
 * EventList filtered by user, station and owned schedules. Rendering helpers share per-request
 * state: SetCurrentList chooses the active SalaryList item, SetCurrentSortGroup chooses the group
 * within it, and the getters read both through the cached CurrentSortOrderEventList. Column
 * counters (colspan, totalColSpan) grow as header getters run, and done-flags stop a count from
 * being added twice for one group.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.Salary;

public partial class ctrl_reports_ctrlNewSalary : System.Web.UI.UserControl, IPostBackEventHandler {
	private Excel.ExcelObjectSaleryListNew currentExcelList;

	public List<tblEvent> events;
	/// <summary>
	/// Report range. It is set to the current month on first load and reparsed from
	/// tbDateStart/tbDateEnd by the postback handlers and the GetFromDate/GetToDate helpers.
	/// </summary>
	public DateTime dateStart;
	public DateTime dateEnd;
	/// <summary>
	/// Column count for the active list: SetCurrentList sets it to 4 plus the number of OB types,
	/// and GetCalcTotalHourHeader can add one.
	/// </summary>
	public int colspan;
	/// <summary>
	/// Full table width: SetCurrentSortGroup resets it to 9 (10 with flex), and each header getter
	/// adds its column count once per group.
	/// </summary>
	public int totalColSpan = 7;

	/// <summary>
	/// Running counter that only SetCurrentUser advances.
	/// </summary>
	public int GetCurrentUser;
	/// <summary>
	/// Id of the group being rendered. Whether it is an employee group, station, schedule,
	/// customer, project or activity id depends on ddlOrderBy's selected value.
	/// </summary>
	public string CurrentSortGroup;

	public string ddlOrderByIndex = "0";

	/// <summary>
	/// Evaluated once per control instance from the current company's settings; it drives ShowFlex
	/// and the extra column in SetCurrentSortGroup.
	/// </summary>
	public bool CompanyUseFlex = CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.UseFlexSaldo);
	/// <summary>
	/// Company's union deal id, formatted with the invariant culture so the string does not vary
	/// with the request culture.
	/// </summary>
	public string SelectedUnionDeal = IxbeDex.CurrentCompany.GetCompany().fkUnionDealId.ToString(CultureInfo.InvariantCulture);
	private SchemaManager sm = SchemaManager.Instance;

	public Dictionary<String, decimal> TotalOB { get; set; }

	private decimal TotalTotalHours;
	private decimal TotalHours = 0;
	private decimal TotalEjOB = 0;
	private decimal TotalAbsence = 0;
	private decimal TotalVAB = 0;
	private decimal TotalSickness = 0;
	private decimal TotalSickness80 = 0;
	private decimal TotalVaccation = 0;
	private decimal TotalLeaveAbsence = 0;
	private decimal TotalOBAfterPercentAdjustment = 0;
	private decimal TotalKalkHours = 0;
	private decimal TotalFlex = 0;

	/// <summary>
	/// Makes GetCalcTotalHourHeader test for percent OB values only once per sort group;
	/// SetCurrentSortGroup clears it.
	/// </summary>
	private bool _tableCalcHourCountDone;

	/// <summary>
	/// Group id that _currentSortOrderEventList was built for, used as the cache key in
	/// CurrentSortOrderEventList.
	/// </summary>
	private string _currentlyUsedGroupId;
	private List<tblEvent> _currentSortOrderEventList;

	/// <summary>
	/// Plain id/name pair produced by GetEmployeeGroupsFromUserList.
	/// </summary>
	public class EmployeeGroup {
		public string pkId { get; set; }
		public string Name { get; set; }
	}

	/// <summary>
	/// Treats two users as equal when their employee groups share a pkId, so Distinct keeps one
	/// user per group. A null group id hashes to 0, and two null ids compare equal.
	/// </summary>
	public class GroupIdComparer : IEqualityComparer<tblUsers> {
		public bool Equals(tblUsers a, tblUsers b) {
			return a.tblEmployeeGroup.pkId == b.tblEmployeeGroup.pkId;
		}

		public int GetHashCode(tblUsers obj) {
			return obj.tblEmployeeGroup.pkId != null ? obj.tblEmployeeGroup.pkId.GetHashCode() : 0;
		}
	}

	/// <summary>
	/// Chooses the no-schedule placeholder when the user owns no schedules. It sets the export
	/// button visibility from company flags and fills the date textboxes from the range fields.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e) {
		if (SchemaOwnerList == null || SchemaOwnerList.Count < 1) {
			phNoSchemaExist.Visible = true;
			phSchemasExist.Visible = false;
		} else {
			repEmployeeGroup.DataSource = EmployeeGroupList;
			repEmployeeGroup.DataBind();

			repStationGroup.DataSource = StationFilterList;
			repStationGroup.DataBind();
		}

		phOldDataWarning.Visible = false;

		phVismaBtn.Visible = IxbeDex.CurrentCompany.DisplayVismaExport;
		phPaXmlBtn.Visible = IxbeDex.CurrentCompany.DisplayPaXmlExport;
		phHogiaSchemaBtn.Visible = IxbeDex.CurrentCompany.DisplayPaXmlExport;
		phHogiaExceptionsBtn.Visible = IxbeDex.CurrentCompany.DisplayPaXmlExport;

		// First load defaults to the current month: the first day, plus one month, minus one day
		// gives the month's last day. For example, in a 30-day month this lands on the 30th.
		if (!Page.IsPostBack) {
			phEmptyList.Visible = true;
			dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			dateEnd = dateStart.AddMonths(1).AddDays(-1);
		} else {
			phEmptyList.Visible = false;
			phHasDates.Visible = true;
		}

		// The dropdown starts with three items. Appending only when exactly three are present
		// keeps the customer, project and activity options from being added again once they are
		// there.
		if (IxbeDex.CurrentCompany.DisplayCustomerRegister && ddlOrderBy.Items.Count == 3) AppendCpaToDropDownListSort();

		tbDateStart.Text = dateStart.ToString("yyyy-MM-dd");
		tbDateEnd.Text = dateEnd.ToString("yyyy-MM-dd");
	}

	/// <summary>
	/// Expects "name:value" with exactly one colon. Anything else, or an unknown name, is ignored.
	/// "toggleAttested:true" stores the flag in session before reloading, and Boolean.Parse throws
	/// on a value other than true or false.
	/// </summary>
	public void RaisePostBackEvent(string eventArgument) {
		if (String.IsNullOrEmpty(eventArgument)) return;
		var arguments = eventArgument.Split(new[] { ':' });
		if (arguments.Length != 2) return;

		switch (arguments[0]) {
			case "setDate":
				SetDate();
				break;
			case "toggleAttested":
				var showAttested = Boolean.Parse(arguments[1]);
				Session["showAttested"] = showAttested;
				SetDate();
				break;
		}
	}

	/// <summary>
	/// If either textbox fails to parse, both ends fall back to the current month. Thanks to
	/// short-circuiting, dateEnd is not parsed when dateStart fails.
	/// </summary>
	private void SetDate() {
		if (!DateTime.TryParse(tbDateStart.Text, out dateStart) || !DateTime.TryParse(tbDateEnd.Text, out dateEnd)) {
			dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			dateEnd = dateStart.AddMonths(1).AddDays(-1);
		}

		// Dates before a fixed earliest date are raised to it, and the old-data warning is shown.
		// Each end is clamped separately, and no check makes start precede end.
		if (dateStart < new DateTime(2011, 1, 1)) {
			dateStart = new DateTime(2011, 1, 1);
			phOldDataWarning.Visible = true;
		}

		if (dateEnd < new DateTime(2011, 1, 1)) {
			dateEnd = new DateTime(2011, 1, 1);
			phOldDataWarning.Visible = true;
		}

		tbDateStart.Text = dateStart.ToString("yyyy-MM-dd");
		tbDateEnd.Text = dateEnd.ToString("yyyy-MM-dd");

		LoadData();
	}

	/// <summary>
	/// Same parse and fallback as SetDate, but without clamping or writing back to the textboxes,
	/// before reloading in the new sort order.
	/// </summary>
	protected void ddlOrderBy_SelectedIndexChanged(object sender, EventArgs e) {
		ddlOrderByIndex = ddlOrderBy.SelectedValue;

		if (!DateTime.TryParse(tbDateStart.Text, out dateStart) || !DateTime.TryParse(tbDateEnd.Text, out dateEnd)) {
			dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			dateEnd = dateStart.AddMonths(1).AddDays(-1);
		}

		LoadData();
	}

	/// <summary>
	/// Looks the user up again in UserList, which leaves out internal groups, and formats the first
	/// extended record's time bank minutes. It returns "0" when the user or the record is missing.
	/// </summary>
	public string GetUserBankHours(tblUsers user) {
		var u = UserList.FirstOrDefault(e => e.pkId == user.pkId);
		if (u != null) {
			var uEx = u.tblUsersExtended.FirstOrDefault();
			if (uEx != null) {
				var timeBank = uEx.timeBank;
				return GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(timeBank);
			}
		}
		return "0";
	}

	/// <summary>
	/// Formats the time bank's last update as a short date in the current culture, with "0" as the
	/// fallback.
	/// </summary>
	public string GetUserBankHoursDate(tblUsers user) {
		var u = UserList.FirstOrDefault(e => e.pkId == user.pkId);
		if (u != null) {
			var uEx = u.tblUsersExtended.FirstOrDefault();
			if (uEx != null) return uEx.timeBankLastUpdate.ToShortDateString();
		}
		return "0";
	}

	/// <summary>
	/// Daily minutes become hours rounded to two decimals and are multiplied by the business days
	/// in the range. For example, 480 minutes gives 8.00 hours; over 22 business days that is 176,
	/// and "0.##" prints it as "176".
	/// </summary>
	public string GetUserEmploymentRate(tblUsers user) {
		int workMinutesPerDay = (int)user.workMinutesPerDay;
		decimal workHoursPerDay = Math.Round((Decimal)workMinutesPerDay / 60, 2);
		int workDaysForPeriod = DateHelper.GetBusinessDays(dateStart, dateEnd);

		var workHoursForPeriod = workHoursPerDay * workDaysForPeriod;
		return workHoursForPeriod.ToString("0.##");
	}

	/// <summary>
	/// For each company schedule, steps one week at a time from the Monday of dateStart's ISO week,
	/// calling CreateRepeatingEvents for each week. The do-while runs at least one week even when
	/// the range is shorter.
	/// </summary>
	private void LoadData() {
		var schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
		var currentWeek = Convert.ToInt32(GlobalFunctions.getISOWeek(dateStart));
		var tempCurrentWeek = currentWeek;
		var mondayFromDate = GlobalFunctions.GetMondayFromDate(dateStart);
		// Formatting and reparsing the Monday drops any time-of-day part, so later 7-day steps
		// stay on midnight.
		var currentDate = DateTime.Parse(mondayFromDate.ToString("yyyy-MM-dd"));
		var tempCurrentDate = currentDate;
		foreach (var schema in schemaList) {
			// Week and date restart for every schedule, so each schedule covers the same weeks.
			currentWeek = tempCurrentWeek;
			currentDate = tempCurrentDate;
			do {
				sm.CreateRepeatingEvents(currentWeek, schema, currentDate, IxbeDex.CurrentUser.CompanyId);
				currentWeek++;
				currentDate = currentDate.AddDays(7);
			} while (currentDate < dateEnd);
		}

		// Comes after event generation because this is the first read of SalaryList, which
		// triggers the one-time EventList load for this request.
		BindUnionDealSelectDropDown();

		selectStationForSalaryExport.DataSource = StationList.Select(e => new { key = e.pkId, value = e.name });
		selectStationForSalaryExport.DataBind();

		exportPayrollSoftware.DataSource = SoftwareList.Select(e => new { key = e.pkId, value = e.name });
		exportPayrollSoftware.DataBind();

		repEventList.DataSource = SalaryList;
		repEventList.DataBind();

		// The unattested warning applies only to companies with time reporting or the staff timer.
		// Events whose classification is 4 or 14 are not counted as unattested.
		phWarnUnattested.Visible = false;
		if (IxbeDex.CurrentCompany.DisplayTimeReport || IxbeDex.CurrentCompany.DisplayStaffTimer) {
			var anyUnattested = EventList.Any(s => !s.IsAttested && (s.tblEventType.FkEventTypeClassification != 4) && (s.tblEventType.FkEventTypeClassification != 14));
			if (anyUnattested) phWarnUnattested.Visible = true;
		}
	}

	/// <summary>
	/// One dropdown entry per SalaryList item, keyed by that item's union deal id and showing its
	/// name.
	/// </summary>
	private void BindUnionDealSelectDropDown() {
		var unionDealList = SalaryList;

		selectExcelUnionExport.DataSource = unionDealList.Select(e => new { key = e.UnionDealId, value = e.UnionDealName });
		selectExcelUnionExport.DataBind();
	}

	/// <summary>
	/// The values 3, 4 and 5 match the customer, project and activity cases in every ddlOrderBy
	/// switch in this control.
	/// </summary>
	private void AppendCpaToDropDownListSort() {
		ddlOrderBy.Items.AddRange(new[] {
			new ListItem {
				Value = "3",
				Text = "Kund"
			},
			new ListItem {
				Value = "4",
				Text = "Projekt"
			},
			new ListItem {
				Value = "5",
				Text = "Aktivitet"
			}
		});
	}

	/// <summary>
	/// Sums TimeUnit for the user's events in dateStart's calendar year and subtracts the minutes
	/// of the first absence on each event that has absences. It floors at zero and divides by 60.
	/// For example, 3×480 − 240 = 1200, which gives 20.
	/// </summary>
	public decimal TotalScheduledYearWorkHour(string userId) {
		var eventListRegulations = AllEventsThisYear.Where(e => e.FkUserId == userId).ToList();

		var totalWorkHour = eventListRegulations.Sum(s => s.tblEventType.TimeUnit);
		var absenceHours = eventListRegulations.Where(s => s.FkUserId == userId && s.tblEventAbsence != null && s.tblEventAbsence.Count > 0).Sum(s => s.tblEventAbsence.First().timeInMinutes);
		totalWorkHour -= absenceHours;

		if (totalWorkHour < 0) return 0;
		return totalWorkHour / 60;
	}

	/// <summary>
	/// Starts from TimeUnit of the user's events up to dateEnd. Whole-event, year-accountable
	/// absences of classification 2 with no origin event and a start before now add back one day's
	/// minutes per absence record. Partial, non-accountable absences that had an origin event on
	/// normal, staff-timer or report-created events are then subtracted. The result is floored at
	/// zero and divided by 60.
	/// </summary>
	public decimal TotalYearWorkHour(string userId) {
		var eventListRegulations = AllEventsThisYear.Where(e => e.FkUserId == userId && e.dateStart <= dateEnd).ToList();
		var totalWorkHour = eventListRegulations.Sum(s => s.tblEventType.TimeUnit);
		var absenceHours = AllEventsThisYear.Where(s => s.FkUserId == userId && s.tblEventAbsence != null && s.dateStart < DateTime.Now && s.tblEventType.FkEventTypeClassificationId == 2 && s.tblEventAbsence.Count > 0 && s.tblEventAbsence.First().tblAbsence.isYearWorkHourAccountable == true && s.tblEventAbsence.First().isWholeEvent == true && s.tblEventAbsence.First().hadOriginEvent == false).Sum(s => s.tblEventAbsence.Count * s.tblUsers.workMinutesPerDay);
		totalWorkHour += (int)absenceHours;
		var absenceHoursFromPartial = AllEventsThisYear.Where(e => e.FkUserId == userId && e.tblEventAbsence != null && e.dateStart < DateTime.Now && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT) && (e.tblEventAbsence.Count > 0 && e.tblEventAbsence.First().tblAbsence.isYearWorkHourAccountable == false && e.tblEventAbsence.First().hadOriginEvent == true)).Sum(s => s.tblEventAbsence.First().timeInMinutes);
		totalWorkHour -= absenceHoursFromPartial;

		if (totalWorkHour < 0) return 0;
		return totalWorkHour / 60;
	}

	/// <summary>
	/// Narrows CurrentList to the active sort group in the current sort order, then to one user,
	/// and totals only those events. Unknown sort values use the employee-group filter.
	/// </summary>
	public Dictionary<String, decimal> GetUserTotalHoursForSort(string userId) {
		List<tblEvent> newList;

		if (ddlOrderBy.SelectedValue == "0") {
			newList = CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup).Where(e => e.FkUserId == userId).Select(usr => usr).ToList();
		} else if (ddlOrderBy.SelectedValue == "1") {
			newList = CurrentList.Events.Where(c => c.tblSchema.tblStation.pkId == CurrentSortGroup).Where(e => e.FkUserId == userId).Select(usr => usr).ToList();
		} else if (ddlOrderBy.SelectedValue == "2") {
			newList = CurrentList.Events.Where(c => c.tblSchema.pkId == CurrentSortGroup).Where(e => e.FkUserId == userId).Select(usr => usr).ToList();
		} else if (ddlOrderBy.SelectedValue == "3") {
			var tempSortGroup = CurrentSortGroup;
			newList = CurrentList.Events.Where(c => c.tblEventType.CustomerId == tempSortGroup).Where(e => e.FkUserId == userId).Select(usr => usr).ToList();
		} else if (ddlOrderBy.SelectedValue == "4") {
			var tempSortGroup = CurrentSortGroup;
			newList = CurrentList.Events.Where(c => c.tblEventType.ProjectId == tempSortGroup).Where(e => e.FkUserId == userId).Select(usr => usr).ToList();
		} else if (ddlOrderBy.SelectedValue == "5") {
			var tempSortGroup = CurrentSortGroup;
			newList = CurrentList.Events.Where(c => c.tblEventType.ProjectActivityId == tempSortGroup).Where(e => e.FkUserId == userId).Select(usr => usr).ToList();
		} else {
			newList = CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup).Where(e => e.FkUserId == userId).Select(usr => usr).ToList();
		}

		return SalaryReportHelper.GetTotalHoursFromEventList(newList, CurrentList, CurrentSortOrderEventList);
	}

	public string ShowFlex() {
		return CompanyUseFlex ? "" : "display: none;";
	}

	/// <summary>
	/// Break length in hours as a double, using the current culture: 30 minutes gives 0.5. Returns
	/// "-" unless both ends are set.
	/// </summary>
	public string GetBreakFromEvent(tblEvent theEvent) {
		if (theEvent.BreakStartDateTime != null) {
			if (theEvent.BreakEndDateTime != null) {
				return (((TimeSpan)(theEvent.BreakEndDateTime - theEvent.BreakStartDateTime)).TotalMinutes / 60).ToString();
			}
		}
		return "-";
	}

	/// <summary>
	/// Wraps one event in a list so the same totaling helper gives per-row OB figures.
	/// </summary>
	public Dictionary<String, decimal> GetObFromEvent(tblEvent theEvent) {
		var list = new List<tblEvent> { theEvent };
		return SalaryReportHelper.GetTotalHoursFromEventList(list, CurrentList, CurrentSortOrderEventList);
	}

	/// <summary>
	/// Totals for the whole active group. The filters match GetEventsFromSortOrderAndGroup, so the
	/// group sum matches its rows.
	/// </summary>
	public Dictionary<String, decimal> GetSortOrderTotalHours() {
		List<tblEvent> newList;

		switch (ddlOrderBy.SelectedValue) {
			case "0": //Anställd
				newList = CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
				break;
			case "1": //Arbetsställe
				newList = CurrentList.Events.Where(c => c.tblSchema.tblStation.pkId == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
				break;
			case "2": //Schema
				newList = CurrentList.Events.Where(c => c.tblSchema.pkId == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
				break;
			case "3": //Kund
				var tempSortGroup = CurrentSortGroup;
				newList = CurrentList.Events.Where(c => c.tblEventType.CustomerId == tempSortGroup).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
				break;
			case "4": //Projekt
				tempSortGroup = CurrentSortGroup;
				newList = CurrentList.Events.Where(c => c.tblEventType.ProjectId == tempSortGroup).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
				break;
			case "5": //Aktivitet
				tempSortGroup = CurrentSortGroup;
				newList = CurrentList.Events.Where(c => c.tblEventType.ProjectActivityId == tempSortGroup).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
				break;
			default://Avdelning
				newList = CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
				break;
		}
		return SalaryReportHelper.GetTotalHoursFromEventList(newList, CurrentList, CurrentSortOrderEventList);
	}

	/// <summary>
	/// Emits the calculated-hours header only when an OB type in the current list has a percent
	/// value. The check runs once per group, so later calls for that group return an empty string.
	/// When emitted, both column counters grow by one.
	/// </summary>
	public string GetCalcTotalHourHeader() {
		var theHtml = "";
		var showCalc = false;
		if (!_tableCalcHourCountDone) showCalc = CurrentList.OBTypes.Distinct().Where(e => e.tblOBValues.Any(c => c.isPercent)).Any();

		if (showCalc) {
			theHtml = "<th class=\"thHourSum tooltip\" style=\"width:70px;\" title='Poäng eller kalkylerade timmar för avtal med procentuell ersättning för OB.' data-offline='offline'>P./K. Tim</th>";
			colspan++;
			totalColSpan++;
			_tableCalcHourCountDone = true;
		}
		return theHtml;
	}

	/// <summary>
	/// Appends station, then " / " plus the schedule name, then the customer label. Each part stays
	/// empty when its source is null or blank.
	/// </summary>
	public string GetSchemaAndStation(tblEvent evt) {
		var sb = new StringBuilder();

		var schedule = "";
		var station = "";
		var customer = "";

		if (evt.tblSchema != null) {
			schedule = " / " + evt.tblSchema.name;
			if (evt.tblSchema.tblStation != null) station = evt.tblSchema.tblStation.name;
		}

		if (evt.tblEventType != null && !String.IsNullOrEmpty(evt.tblEventType.AccountableId)) customer = "Kund / Alt. Kostnadsställe: " + evt.tblEventType.AccountableId;

		sb.Append(station).Append(schedule).Append(customer);

		return sb.ToString();
	}

	public string GetSchema(tblEvent evt) {
		return evt.tblSchema != null ? evt.tblSchema.name : "";
	}

	/// <summary>
	/// Value "2" (schedule) has no case of its own and shares the default icon.
	/// </summary>
	public string GetTitleIcon() {
		string sort;
		switch (ddlOrderBy.SelectedValue) {
			case "0":
				sort = "group";
				break;
			case "1":
				sort = "coins";
				break;
			case "3":
				sort = "reseller_account";
				break;
			case "4":
				sort = "reseller_account_template";
				break;
			case "5":
				sort = "reseller_programm";
				break;
			default:
				sort = "calendar_view_week";
				break;
		}

		return "<i class='L sprite-big sprite-big-" + sort + "' style='margin-right:10px'></i>";
	}

	/// <summary>
	/// Ghost events get an icon prefix before the type name. A missing type or blank name gives an
	/// empty string.
	/// </summary>
	public string GetEventTitle(tblEvent evt) {
		if ((evt.tblEventType != null && !String.IsNullOrEmpty(evt.tblEventType.Name))) {
			if (evt.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.GHOST_EVENT) return "<i class='L sprite sprite-ghost' style='margin-right:0px'></i>&nbsp" + evt.tblEventType.Name;
			return evt.tblEventType.Name;
		}
		return "";
	}

	/// <summary>
	/// Maps display name to id for the groups shown under the current sort order, and the first id
	/// wins on a duplicate name. Employee groups, stations and schedules come from the given list's
	/// events. Customers, projects and activities are kept when any event in the whole EventList
	/// uses them, and the "Övrigt" entry is always kept.
	/// </summary>
	public Dictionary<String, String> GetGroupListBySortOrder(SalaryReportHelper.UnionDealList list) {
		var result = new Dictionary<String, String>();

		if (ddlOrderBy.SelectedValue == "0") {
			var uList = list.Events.Select(usr => usr.tblUsers).ToList();
			foreach (var eg in EmployeeGroupList)
				if (uList.FindIndex(e => e.FkEmployeeGroup == eg.pkId) != -1) if (!result.ContainsKey(eg.name)) result.Add(eg.name, eg.pkId);
		} else if (ddlOrderBy.SelectedValue == "1") {
			var stationList = list.Events.Select(c => c.tblSchema.tblStation).Distinct();
			foreach (var station in stationList) if (!result.ContainsKey(station.name)) result.Add(station.name, station.pkId);
		} else if (ddlOrderBy.SelectedValue == "2") {
			var scheduleList = list.Events.Select(c => c.tblSchema).Distinct();
			foreach (var schedule in scheduleList) if (!result.ContainsKey(schedule.name)) result.Add(schedule.name, schedule.pkId);
		} else if (ddlOrderBy.SelectedValue == "3") {
			foreach (var c in CustomerList) {
				if (c.pkId != "Övrigt" && !EventList.Any(e => e.tblEventType.CustomerId == c.pkId)) continue;
				if (!result.ContainsKey(c.customerName)) result.Add(c.customerName, c.pkId);
			}
		} else if (ddlOrderBy.SelectedValue == "4") {
			foreach (var p in ProjectList) {
				if (p.pkId != "Övrigt" && !EventList.Any(e => e.tblEventType.ProjectId == p.pkId)) continue;
				if (!result.ContainsKey(p.projectName)) result.Add(p.projectName, p.pkId);
			}
		} else if (ddlOrderBy.SelectedValue == "5") {
			foreach (var a in ProjectActivityList) {
				if (a.pkId != "Övrigt" && !EventList.Any(e => e.tblEventType.ProjectActivityId == a.pkId)) continue;
				if (!result.ContainsKey(a.activityName)) result.Add(a.activityName, a.pkId);
			}
		} else {
			var uList = list.Events.Select(usr => usr.tblUsers).ToList();
			foreach (var eg in EmployeeGroupList)
				if (uList.FindIndex(e => e.FkEmployeeGroup == eg.pkId) != -1) if (!result.ContainsKey(eg.name)) result.Add(eg.name, eg.pkId);
		}

		return result;
	}

	public List<tblEvent> GetEventsFromUserAndSortOrder(string userId) {
		return CurrentSortOrderEventList.Where(e => e.FkUserId == userId).ToList();
	}

	/// <summary>
	/// Rebuilt when empty or when CurrentSortGroup differs from the id it was built for.
	/// SetCurrentList clears it directly, because changing the list alone would not change the key.
	/// </summary>
	private List<tblEvent> CurrentSortOrderEventList {
		get {
			if (_currentSortOrderEventList == null || CurrentSortGroup != _currentlyUsedGroupId) {
				_currentSortOrderEventList = GetEventsFromSortOrderAndGroup();
				_currentlyUsedGroupId = CurrentSortGroup;
			}

			return _currentSortOrderEventList;
		}
		set { _currentSortOrderEventList = value; }
	}

	/// <summary>
	/// Events of CurrentList in the active sort group, ordered by start time. Unknown sort values
	/// fall back to the employee-group filter.
	/// </summary>
	private List<tblEvent> GetEventsFromSortOrderAndGroup() {
		switch (ddlOrderBy.SelectedValue) {
			case "0"://Anställd
				return CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).Select(usr => usr).ToList();
			case "1":// Arbetsställe
				return CurrentList.Events.Where(c => c.tblSchema.tblStation.pkId == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).Select(usr => usr).ToList();
			case "2":// Schema
				return CurrentList.Events.Where(c => c.tblSchema.pkId == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).Select(usr => usr).ToList();
			case "3":// Kund
				var tempSortGroup = CurrentSortGroup;
				return CurrentList.Events.Where(c => c.tblEventType.CustomerId == tempSortGroup).Distinct().OrderBy(e => e.dateStart).Select(usr => usr).ToList();
			case "4":// Projekt
				tempSortGroup = CurrentSortGroup;
				return CurrentList.Events.Where(c => c.tblEventType.ProjectId == tempSortGroup).Distinct().OrderBy(e => e.dateStart).Select(usr => usr).ToList();
			case "5":// Aktivitet
				tempSortGroup = CurrentSortGroup;
				return CurrentList.Events.Where(c => c.tblEventType.ProjectActivityId == tempSortGroup).Distinct().OrderBy(e => e.dateStart).Select(usr => usr).ToList();
			default:// Avdelning
				return CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup).Distinct().OrderBy(e => e.dateStart).Select(usr => usr).ToList();
		}
	}

	/// <summary>
	/// Users with events in the given group, ordered by last name. Distinct uses tblUsers' default
	/// equality. The employee-group case filters on the user's own group, and the other cases
	/// filter on event properties.
	/// </summary>
	public List<tblUsers> GetUsersForCurrentList(string theKey) {
		switch (ddlOrderBy.SelectedValue) {
			case "0"://Anställd
				return
					CurrentList.Events
					.Select(e => e.tblUsers)
					.Where(c => c.FkEmployeeGroup == theKey)
					.Distinct()
					.OrderBy(e => e.LastName)
					.Select(usr => usr)
					.ToList();
			case "1":// Arbetsställe
				return
					CurrentList.Events
					.Where(c => c.tblSchema.tblStation.pkId == theKey)
					.Select(e => e.tblUsers)
					.Distinct()
					.OrderBy(e => e.LastName)
					.Select(usr => usr)
					.ToList();
			case "2":// Schema
				return
					CurrentList.Events
					.Where(c => c.tblSchema.pkId == theKey)
					.Select(e => e.tblUsers)
					.Distinct()
					.OrderBy(e => e.LastName)
					.Select(usr => usr)
					.ToList();
			case "3":// Kund
				var tempKey = theKey;
				return
					CurrentList.Events
					.Where(c => c.tblEventType.CustomerId == tempKey)
					.Select(e => e.tblUsers)
					.Distinct()
					.OrderBy(e => e.LastName)
					.Select(usr => usr)
					.ToList();
			case "4":// Projekt
				tempKey = theKey;
				return
					CurrentList.Events
					.Where(c => c.tblEventType.ProjectId == tempKey)
					.Select(e => e.tblUsers)
					.Distinct()
					.OrderBy(e => e.LastName)
					.Select(usr => usr)
					.ToList();
			case "5":// Aktivitet
				tempKey = theKey;
				return
					CurrentList.Events
					.Where(c => c.tblEventType.ProjectActivityId == tempKey)
					.Select(e => e.tblUsers)
					.Distinct()
					.OrderBy(e => e.LastName)
					.Select(usr => usr)
					.ToList();
			default:// Avdelning
				return
					CurrentList.Events
					.Select(e => e.tblUsers)
					.Where(c => c.FkEmployeeGroup == theKey)
					.Distinct()
					.OrderBy(e => e.LastName)
					.Select(usr => usr)
					.ToList();
		}
	}

	/// <summary>
	/// Acronyms of the event class types that appear in the current group's events. The count joins
	/// totalColSpan only on the first call per group.
	/// </summary>
	public List<string> GetTableEventClassHeaders() {
		var headers = new List<string>();
		headers.AddRange(SalaryReportHelper.GetEventClassTypesFromList(CurrentSortOrderEventList, CurrentList.AllEventClassTypes).Select(ev => ev.acronym).ToList());

		if (!_tableEventHeaderCountDone) {
			totalColSpan += headers.Count;
			_tableEventHeaderCountDone = true;
		}

		return headers;
	}

	public List<string> GetTableEventAddonHeaders() {
		var headers = new List<string>();
		headers.AddRange(SalaryReportHelper.GetEventAddonTypesFromList(CurrentSortOrderEventList, CurrentList.AllEventAddonTypes).Select(ev => ev.acronym).ToList());

		if (!_tableEventAddonHeaderCountDone) {
			totalColSpan += headers.Count;
			_tableEventAddonHeaderCountDone = true;
		}

		return headers;
	}

	private bool _tableEventHeaderCountDone;
	private bool _tableEventAddonHeaderCountDone;
	private bool _tableObHeaderCountDone;

	/// <summary>
	/// OB type names in alphabetical order. Their count is added to totalColSpan once per group,
	/// like the other header getters.
	/// </summary>
	public List<string> GetTableObHeaders() {
		var headers = new List<string>();
		headers.AddRange(CurrentList.OBTypes.OrderBy(e => e.obName).Select(ev => ev.obName).ToList());

		if (!_tableObHeaderCountDone) {
			totalColSpan += headers.Count;
			_tableObHeaderCountDone = true;
		}

		return headers;
	}

	/// <summary>
	/// Marks a row as a red day when any OB entry is a holiday whose name is set and does not start
	/// with "Dag".
	/// </summary>
	public string GetRowCss(tblEvent evt) {
		if (evt.OB != null && evt.OB.Any()) {
			if (evt.OB.Any(e => e.isHoliday && e.holidayName != null && !e.holidayName.StartsWith("Dag"))) return "redDay";
			return "";
		}
		return "";
	}

	public string GetAttestedCss(tblEvent evt) {
		if (evt.IsAttested) return "attestedEvent";
		return "";
	}

	/// <summary>
	/// Attested times are shown only for attested events. The original times below are always
	/// formatted.
	/// </summary>
	public string GetAttestedStartTime(tblEvent evt) {
		if (evt.IsAttested) return evt.AttestedWorkStartDateTime.ToString("HH:mm");
		return "";
	}

	public string GetAttestedEndTime(tblEvent evt) {
		if (evt.IsAttested) return evt.AttestedWorkEndDateTime.ToString("HH:mm");
		return "";
	}

	public string GetOriginalStartTime(tblEvent evt) {
		return evt.OriginalWorkStartDateTime.ToString("HH:mm");
	}

	public string GetOriginalEndTime(tblEvent evt) {
		return evt.OriginalWorkEndDateTime.ToString("HH:mm");
	}

	/// <summary>
	/// Advances the counter and returns an empty string, so nothing is rendered.
	/// </summary>
	public string SetCurrentUser() {
		GetCurrentUser++;
		return "";
	}

	/// <summary>
	/// Tooltip icon carrying the first absence's name. It is empty when the event has no absence
	/// rows.
	/// </summary>
	public string GetAbsenceTitle(tblEvent evt) {
		var html = "";
		if (evt.tblEventAbsence.Count > 0) html = "<img src='static/gfx/ico/error.png' class='L tooltip' data-offline='offline' title='" + evt.tblEventAbsence.FirstOrDefault().tblAbsence.absenceName + "' alt='Frånvaro'> (F) ";
		return html;
	}

	/// <summary>
	/// Starts a new list: clears the cached group events and sets colspan to 4 plus the list's OB
	/// type count, for example 4 + 3 = 7. Returns an empty string.
	/// </summary>
	public string SetCurrentList(SalaryReportHelper.UnionDealList list) {
		_currentSortOrderEventList = null;
		CurrentList = list;
		colspan = 4 + list.OBTypes.Count;
		return "";
	}

	/// <summary>
	/// Starts a new group: clears the header done-flags and resets totalColSpan to its base of 9,
	/// or 10 with flex, before the header getters add their columns.
	/// </summary>
	public string SetCurrentSortGroup(string groupId) {
		CurrentSortGroup = groupId;
		_tableEventHeaderCountDone = false;
		_tableObHeaderCountDone = false;
		_tableCalcHourCountDone = false;
		totalColSpan = 9;
		if (CompanyUseFlex) totalColSpan++;
		return "";
	}

	/// <summary>
	/// Reparses both textboxes. On failure only dateStart is reset, to the first of the current
	/// month.
	/// </summary>
	public string GetFromDate() {
		if (!DateTime.TryParse(tbDateStart.Text, out dateStart) || !DateTime.TryParse(tbDateEnd.Text, out dateEnd)) dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
		return dateStart.ToString("yyyy-MM-dd");
	}

	public string GetToDate() {
		if (!DateTime.TryParse(tbDateStart.Text, out dateStart) || !DateTime.TryParse(tbDateEnd.Text, out dateEnd)) {
			dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			dateEnd = dateStart.AddMonths(1).AddDays(-1);
		}
		return dateEnd.ToString("yyyy-MM-dd");
	}

	/// <summary>
	/// The "Rast" key gets the break-time cell class, and every other key gets none.
	/// </summary>
	public string GetEventHourSumClass(String key) {
		return key == "Rast" ? "tdBreakTime" : "";
	}

	/// <summary>
	/// "0.##" drops trailing zeros: 12.50 gives "12.5" and 3.00 gives "3".
	/// </summary>
	public string GetObValue(Decimal oBvalue) {
		return oBvalue.ToString("0.##");
	}

	List<tblEvent> _allEventsThisYear;
	/// <summary>
	/// Loads every company event in dateStart's calendar year on first read and keeps them for the
	/// instance, so a later change to dateStart does not reload them.
	/// </summary>
	public List<tblEvent> AllEventsThisYear {
		get {
			if (_allEventsThisYear == null) {
				var firstOfYear = new DateTime(dateStart.Year, 1, 1);
				var lastOfYear = new DateTime(dateStart.Year, 12, 31);
				_allEventsThisYear = SchemaManager.Instance.GetEventFromDateIdAndCompany(firstOfYear, lastOfYear, IxbeDex.CurrentUser.CompanyId);
			}
			return _allEventsThisYear;
		}
	}

	List<tblProjectActivity> _projectActivityList;
	/// <summary>
	/// Company activities sorted by customer, then project name. The "Övrigt" entry is appended
	/// last, so it is always present for ungrouped events.
	/// </summary>
	public List<tblProjectActivity> ProjectActivityList {
		get {
			if (_projectActivityList == null) {
				_projectActivityList = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName).ToList();
				_projectActivityList.Add(new tblProjectActivity { pkId = "Övrigt", activityName = "Ej specificerat" });
			}
			return _projectActivityList;
		}
	}

	List<tblProject> _projectList;
	/// <summary>
	/// Projects sorted by customer, then project name, with the "Övrigt" entry appended last.
	/// </summary>
	public List<tblProject> ProjectList {
		get {
			if (_projectList == null) {
				_projectList = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName).ToList();
				_projectList.Add(new tblProject { pkId = "Övrigt", projectName = "Ej specificerat" });
			}

			return _projectList;
		}
	}

	List<tblCustomer> _customerList;
	/// <summary>
	/// Customers sorted by name, with the "Övrigt" entry appended last.
	/// </summary>
	public List<tblCustomer> CustomerList {
		get {
			if (_customerList == null) {
				_customerList = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.customerName).ToList();
				_customerList.Add(new tblCustomer { pkId = "Övrigt", customerName = "Ej specificerat" });
			}

			return _customerList;
		}
	}

	private List<tblAbsence> _allAbsenceTypes;
	public List<tblAbsence> AllAbsenceTypes {
		get {
			if (_allAbsenceTypes != null) return _allAbsenceTypes;

			_allAbsenceTypes = SchemaManager.Instance.ListAllAbsenceTypes();
			return _allAbsenceTypes;
		}
	}

	List<tblEmployeeGroup> _employeeGroupList;
	/// <summary>
	/// Distinct employee groups of UserList by default equality, sorted by name, and computed once
	/// per instance.
	/// </summary>
	public List<tblEmployeeGroup> EmployeeGroupList {
		get {
			if (_employeeGroupList == null) _employeeGroupList = UserList.Select(e => e.tblEmployeeGroup).Distinct().OrderBy(e => e.name).ToList();
			return _employeeGroupList;
		}
	}

	/// <summary>
	/// Active users of one group, taken from the access-filtered list.
	/// </summary>
	public List<tblUsers> GetUsersByGroupId(String groupId) {
		return FilteredUserListByAccess.Where(c => c.tblEmployeeGroup.pkId == groupId && c.IsActive == true).ToList();
	}

	/// <summary>
	/// One entry per distinct group pkId, using GroupIdComparer, with the id and name taken from
	/// the first user seen in each group.
	/// </summary>
	public List<EmployeeGroup> GetEmployeeGroupsFromUserList() {
		var filteredList = UserList.Distinct(new GroupIdComparer()).ToList();
		var result = filteredList.Select(user => new EmployeeGroup { pkId = user.tblEmployeeGroup.pkId, Name = user.tblEmployeeGroup.name }).ToList();
		return result;
	}

	List<tblUsers> _filteredUserListByAccess;
	/// <summary>
	/// A null result from GetFilteredUserListByAccess becomes an empty list, so callers can always
	/// enumerate it.
	/// </summary>
	public List<tblUsers> FilteredUserListByAccess {
		get {
			if (_filteredUserListByAccess == null) {
				_filteredUserListByAccess = GetFilteredUserListByAccess();
				if (_filteredUserListByAccess == null) _filteredUserListByAccess = new List<tblUsers>();
			}
			return _filteredUserListByAccess;
		}
		set { _filteredUserListByAccess = value; }
	}

	/// <summary>
	/// For user level 400, keeps only active users whose group matches one of the groups the
	/// current user administers. For example, with users in G1, G2 and G3 and admin links to G1 and
	/// G3, only active users in G1 and G3 remain. Other levels get the full list.
	/// </summary>
	public List<tblUsers> GetFilteredUserListByAccess() {
		var list = UserList;
		if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel == 400 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel != null) {
			var currBoosUser = list.FirstOrDefault(u => u.pkId == ((tblUsers)IxbeDex.CurrentUser.User).pkId);
			var userList = list.SelectMany(u => currBoosUser.tblEmployeeGroupUserAdmins, (u, e) => new { u, e }).Where(a => a.u.FkEmployeeGroup == a.e.FkEmployeeGroupId && a.u.IsActive == true).Select(a => a.u).ToList();

			return userList;
		}

		return list;
	}

	List<tblUsers> _userList;
	/// <summary>
	/// Company users without internal employee groups, loaded once per instance.
	/// </summary>
	public List<tblUsers> UserList {
		get {
			if (_userList == null) {
				var userManger = new UserManger();
				_userList = userManger.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(e => !e.tblEmployeeGroup.isInternal).ToList();
			}
			return _userList;
		}
	}

	List<SalaryReportHelper.UnionDealList> _salaryList;
	public List<SalaryReportHelper.UnionDealList> SalaryList {
		get {
			if (_salaryList == null) _salaryList = SalaryReportHelper.GetSalaryListFromEventList(EventList);
			return _salaryList;
		}
	}

	private List<tblEvent> _eventList;
	/// <summary>
	/// Loads the range for the whole company, or for one user when hfLoadUser holds an id other
	/// than "-1". It then optionally narrows to one station, sorts by union deal and start time,
	/// and keeps only schedules the user owns. It loads once, so the range must be set before the
	/// first read.
	/// </summary>
	public List<tblEvent> EventList {
		get {
			if (_eventList == null) {
				if (String.IsNullOrEmpty(hfLoadUser.Value) || hfLoadUser.Value == "-1") _eventList = sm.GetEventFromDateIdAndCompanyForSalary(dateStart, dateEnd, IxbeDex.CurrentUser.CompanyId).ToList();
				else _eventList = sm.GetEventFromDateIdAndUserIdForSalary(dateStart, dateEnd, hfLoadUser.Value);

				if (!String.IsNullOrEmpty(hfLoadStation.Value) && hfLoadStation.Value != "-1") {
					var stationId = hfLoadStation.Value;
					_eventList = _eventList.Where(e => e.tblSchema.tblStation.pkId == stationId).ToList();
				}

				if (_eventList != null) _eventList = _eventList.OrderBy(e => e.FkUnionDealId).ThenBy(c => c.WorkStartDateTime).Where(e => SchemaOwnerList.Contains(e.FkSchemaId)).ToList();
			}

			return _eventList;
		}
		set { _eventList = value; }
	}

	/// <summary>
	/// Ids of company schedules the current user owns, and an empty list when no schedules are
	/// returned.
	/// </summary>
	private List<string> GetOwnerListFromEventList() {
		var list = new List<string>();

		var scheduleList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
		if (scheduleList != null) list.AddRange(scheduleList.Where(sch => IxbeDex.CurrentUser.IsOwnerSchema(sch.pkId)).Select(sch => sch.pkId));

		return list;
	}

	List<string> _schemaOwnerList;
	public List<string> SchemaOwnerList {
		get {
			if (_schemaOwnerList == null) _schemaOwnerList = GetOwnerListFromEventList();
			return _schemaOwnerList;
		}
	}

	List<tblStation> _stationFilterList;
	public List<tblStation> StationFilterList {
		get {
			if (_stationFilterList == null) _stationFilterList = SchemaManager.Instance.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.name).ToList();
			return _stationFilterList;
		}
	}

	List<tblStation> _stationList;
	/// <summary>
	/// Starts with a "-1" entry, the same value EventList treats as no station filter, followed by
	/// the distinct stations of EventList.
	/// </summary>
	public List<tblStation> StationList {
		get {
			if (_stationList == null) {
				_stationList = new List<tblStation> { new tblStation { pkId = "-1", name = " -- Alla kostnadsställen --" } };
				_stationList.AddRange(EventList.Select(e => e.tblSchema.tblStation).Distinct().ToList());
			}
			return _stationList;
		}
		set { _stationList = value; }
	}

	/// <summary>
	/// Static, so one cached list is shared by all requests. It is reused only while the company id
	/// matches, and another company's read replaces it. The lock keeps the list and its company id
	/// consistent with each other.
	/// </summary>
	private static List<tblPayrollSoftware> _softwareList;
	private static string _softwareListCompanyId;
	private static readonly object _softwareListLock = new object();
	public static List<tblPayrollSoftware> SoftwareList {
		get {
			var companyId = IxbeDex.CurrentCompany.GetCompany().pkId;
			lock (_softwareListLock) {
				if (_softwareList != null && _softwareListCompanyId == companyId) return _softwareList;
				_softwareList = CompanyManager.Instance.ListActivePayrollSoftwares(companyId);
				_softwareListCompanyId = companyId;
				return _softwareList;
			}
		}
		set { lock (_softwareListLock) { _softwareList = value; } }
	}

	private SalaryReportHelper.UnionDealList _currentList;
	/// <summary>
	/// Defaults to the first SalaryList item and stays null when the list is empty. SetCurrentList
	/// replaces it for each rendered list.
	/// </summary>
	public SalaryReportHelper.UnionDealList CurrentList {
		get {
			if (_currentList == null) _currentList = SalaryList.FirstOrDefault();
			return _currentList;
		}
		set { _currentList = value; }
	}
}
