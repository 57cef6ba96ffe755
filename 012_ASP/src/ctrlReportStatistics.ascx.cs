/*
 * Reads an optional start/end date range from the query string during init, passes a valid range
 * to the child reported-times list, and switches placeholders between the loaded list, an
 * invalid-date notice and an empty state. On load it takes the report type from the current user's
 * company configuration. When a date is not set, it defaults to the current month.
 */
using System;
using System.Collections.Generic;

using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;

using System.Linq;

public partial class ctrl_tidrapport_ctrlReportStatistics : System.Web.UI.UserControl
{
	#region Data

    private Ixnerix.BusinessLogic.SchemaManager sm = Ixnerix.BusinessLogic.SchemaManager.Instance;

	public string reporttype;

	private DateTime? _StartDate=null;
	public  DateTime  StartDate
	{
		get
		{
			// Lazily defaults to day 1 of the current month.
			if (!_StartDate.HasValue)
				_StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			return _StartDate.Value;
		}
		set { _StartDate = value; }
	}

	private DateTime? _EndDate=null;
	public  DateTime  EndDate
	{
		get
		{
			// DaysInMonth gives the month's real last day, so February yields 28 or 29.
			if (!_EndDate.HasValue)
				_EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
			return _EndDate.Value;
		}
		set { _EndDate = value; }
	}

	#endregion

	#region Init & Load

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		SetDate();
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		List<tblTimeReportCompanyConfig> lst = new List<tblTimeReportCompanyConfig>();
		lst =  TimeReportManager.Instance.GetConfigFromCompany(IxbeDex.CurrentUser.CompanyId);

		// An empty config list or a null first entry falls back to report type "1".
		if(lst.Count == 0 || lst.FirstOrDefault() == null)
		{
			reporttype = "1";
			return;
		}

		reporttype = lst.FirstOrDefault().reportType.ToString();
		
	}

	#endregion

	private void SetDate()
	{
		string start = Request.QueryString["start"];
		string end = Request.QueryString["end"];

		if (!String.IsNullOrEmpty(start) && !String.IsNullOrEmpty(end))
		{
			DateTime dtStart;
			DateTime dtEnd;

			// Both values must parse. If either fails, StartDate and EndDate keep their month
			// defaults.
			if (DateTime.TryParse(start, out dtStart) && DateTime.TryParse(end, out dtEnd))
			{
				//Date in correct format

                phHasNoDates.Visible = false;
                phListLoaded.Visible = true;

				StartDate = dtStart;
				EndDate = dtEnd;

				ctrlListReportedTimes.StartDate = StartDate;
				ctrlListReportedTimes.EndDate = EndDate;

				phInvalidDate.Visible = false;
				phHasDates.Visible = true;
			}
			else
			{
				//Date not correct format
				phInvalidDate.Visible = true;

                phHasNoDates.Visible = true;
                phListLoaded.Visible = false;
			}
		}
		else
		{
			// Only this placeholder is set here. The others keep their markup visibility.
			phEmptyList.Visible = true;
		}

		// The text boxes show the effective range in either case, parsed or defaulted.
		tbDateStart.Text = StartDate.ToString("yyyy-MM-dd");
		tbDateEnd.Text = EndDate.ToString("yyyy-MM-dd");
	}
}
