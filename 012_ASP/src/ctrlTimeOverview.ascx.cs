/*
 * Time-report overview for one staff member and one week. Field initializers set defaults for
 * today's week and load the company staff and group lists; they read IxbeDex.CurrentUser.User, so
 * the control expects a signed-in user. Page_Load picks the staff member from CurrentState and
 * moves to the week of the "d" query value. BindSources then loads the user's name, icon and month
 * and week totals for the markup and binds the group and staff repeaters.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Profile;
using System.Web.UI.WebControls;


public partial class ctrl_tidrapport_ctrlTimeOverview : System.Web.UI.UserControl
{
	
	public string qD;
	public string strToday = DateTime.Today.ToString("yyyy-MM-dd");
	public string strWeek = GlobalFunctions.getISOWeek(DateTime.Today);
	public string strQueryDate = GlobalFunctions.GetMondayFromDate(DateTime.Today).ToString("yyyy-MM-dd");
	public string strQueryWeek = GlobalFunctions.GetMondayFromDate(DateTime.Today).AddDays(6).ToString("yyyy-MM-dd");
	public string strNextWeek = GlobalFunctions.GetMondayFromDate(DateTime.Today).AddDays(7).ToString("yyyy-MM-dd");
	public string strPrevWeek = GlobalFunctions.GetMondayFromDate(DateTime.Today).AddDays(-7).ToString("yyyy-MM-dd");
	public string usericon = IxbeDex.CurrentUser.User.IcoLevel;
	public string username = IxbeDex.CurrentUser.User.FullName;
	public string currentuserId = IxbeDex.CurrentUser.User.pkId;

	/// <summary>
	/// Every company user except the one named "admin" appears in the staff list.
	/// </summary>
	public List<tblUsers> stafflist = UserManager.Instance.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(e => e.UserName != "admin").ToList();
	public List<tblEmployeeGroup> empgroup = EmployeeGroupDB.Instance.ListAllEmployeeGroupsByCompanyIdHavingUsers(IxbeDex.CurrentUser.CompanyId);
	public string fakeuserwarning = "";

	public string reporttype;
	public string usermonthtotal;
	public string userweektotal;
	public string usermonthattested;


	public string GetSelectedStaff(string userId)
	{
		// Yields null, rendering nothing, for every staff option except the current one.
		return (userId == currentuserId) ? "selected=\"selected\"" : null;
	}
		 
	protected void Page_Load(object sender, EventArgs e)
	{
		// The first visit stores the signed-in user as the selected staff member; later loads
		// reuse whatever CurrentState holds, which can be another user.
		if (string.IsNullOrEmpty(CurrentState.CurrentStaffId))
			CurrentState.CurrentStaffId = currentuserId;
		else
			currentuserId = CurrentState.CurrentStaffId;

		phControls.Visible = false;
		
		qD = Request.QueryString["d"];

		List<tblTimeReportCompanyConfig> _config = new List<tblTimeReportCompanyConfig>();
		_config = TimeReportManager.Instance.GetConfigFromCompany(IxbeDex.CurrentUser.CompanyId);
		// Takes the report type from the first config row; FirstOrDefault returns null if the
		// company has no rows, and reading reportType then throws.
		reporttype = _config.FirstOrDefault().reportType.ToString();
		if (qD != null) {
			DateTime iD;
			// An unparsable "d" leaves the today-based values from the initializers. A parsed
			// date, such as a Thursday, moves dMonday to that week's Monday, sets strQueryWeek to
			// Sunday (+6) and sets the next and previous links to +7 and -7 days.
			if (DateTime.TryParse(qD, out iD))
			{
				dMonday = GlobalFunctions.GetMondayFromDate(iD);
				strQueryDate = dMonday.ToString("yyyy-MM-dd");
				strQueryWeek = dMonday.AddDays(6).ToString("yyyy-MM-dd");
				strWeek = GlobalFunctions.getISOWeek(dMonday);
				strNextWeek = dMonday.AddDays(7).ToString("yyyy-MM-dd");
				strPrevWeek = dMonday.AddDays(-7).ToString("yyyy-MM-dd");
			}
		}

		BindSources();
	}


	public void BindSources()
	{

		// The month range is taken from dMonday, so a week starting on the last Monday of a month
		// reports that month's totals even where the week runs into the next.
		DateTime dStartDateMonth = new DateTime(dMonday.Year, dMonday.Month, 1);
		DateTime dEndDateMonth = new DateTime(dMonday.Year, dMonday.Month, DateTime.DaysInMonth(dMonday.Year, dMonday.Month));

		

		// A warning is shown when the selected staff member is not the signed-in user.
		if (currentuserId != IxbeDex.CurrentUser.User.pkId)
			fakeuserwarning = "<img src=\"static/gfx/ico/exclamation.png\">&nbsp;Du redigerar nu tider för annan person än dig själv.";

		tblUsers u = um.RetriveUser(currentuserId,true);
		username = u.FullName;
		usericon = u.IcoLevel;

		usermonthtotal = GlobalFunctions.MinutesToHoursNoRound(TimeReportManager.Instance.GetUserWorkHoursByTime(dStartDateMonth, dEndDateMonth, currentuserId));
		userweektotal = GlobalFunctions.MinutesToHoursNoRound(TimeReportManager.Instance.GetUserWorkHoursByTime(dMonday, dMonday.AddDays(6), currentuserId));
		usermonthattested = GlobalFunctions.MinutesToHoursNoRound(TimeReportManager.Instance.GetUserAttestedWorkHoursByTime(dStartDateMonth, dEndDateMonth, currentuserId));

		


		repEmployeeGroup.DataSource = empgroup;
		repEmployeeGroup.DataBind();

		repStaffList.DataSource = stafflist;
		repStaffList.DataBind();
	}

	/// <summary>
	/// Static, so one UserManger instance is shared by every instance of this control.
	/// </summary>
	public static UserManger um = new UserManger();
	/// <summary>
	/// Defaults to this week's Monday; Page_Load replaces it when "d" parses.
	/// </summary>
	public DateTime dMonday = GlobalFunctions.GetMondayFromDate(DateTime.Today);
}
