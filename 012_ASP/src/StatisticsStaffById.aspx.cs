/*
 * Shows one user's schedule for the current month: the userId query value goes to the user
 * schedule control with the month's first and last day, and roll-out turned off.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class Ajax_taxi_StatisticsStaffById : System.Web.UI.Page
{
    public string userId;
    protected void Page_Load(object sender, EventArgs e)
    {
        userId = Request.QueryString["userId"];

        DateTime firstDay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
 
        this.CtrlUserSchema1.CurrentUser = userId;
        this.CtrlUserSchema1.StartDate = firstDay;
        // The last day is the first of next month minus one, so it is the 28th, 29th, 30th or 31st
        // as the month needs.
        this.CtrlUserSchema1.EndDate = firstDay.AddMonths(1).AddDays(-1);
        this.CtrlUserSchema1.RollOutSchema = false;
    }
}
