/*
 * Sets up the invoice info control on each load. It shows or hides the invoice schema and invoice
 * time report tabs and their list items according to the current company's settings. It also sets
 * StartDate and EndDate to the first and last day of the current month as yyyy-MM-dd strings, and
 * binds active customers to two repeaters.
 */
using System;
using System.Web.UI;
using System.Linq;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public partial class ctrl_reports_ctrlInvoiceInfo : UserControl
{
    public string StartDate;
    public string EndDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        phTabsInvoiceSchema.Visible = IxbeDex.CurrentCompany.DisplayInvoiceSchema;
        phTabsInvoiceSchemaLi.Visible = IxbeDex.CurrentCompany.DisplayInvoiceSchema;
        phTabsInvoiceTimeReport.Visible = IxbeDex.CurrentCompany.DisplayInvoiceTimeReport;
        phTabsInvoiceTimeReportLi.Visible = IxbeDex.CurrentCompany.DisplayInvoiceTimeReport;

        GlobalFunctions.AjaxUserLoggedOutMessage("../../");

        // DaysInMonth gives the end date for the current month; for a February in a leap year it
        // returns 29, so EndDate becomes the 29th.
        DateTime now = DateTime.Today;
        int daysInMonth = DateTime.DaysInMonth(now.Year, now.Month);
        DateTime lastDayOfMonth = new DateTime(now.Year, now.Month, daysInMonth);

        StartDate = new DateTime(now.Year, now.Month, 1).ToString("yyyy-MM-dd");
        EndDate = lastDayOfMonth.ToString("yyyy-MM-dd");

        LoadCustomerList();
    }

    /// <summary>
    /// Laddar listan med customers i dropdown
    /// </summary>
    private void LoadCustomerList()
    {
        // Both repeaters show only customers flagged active, each list scoped to the current
        // user's company.
        repCustomers.DataSource = Ixnerix.BusinessLogic.Administration.CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c => c.active).ToList();
        repCustomers.DataBind();

        repTRCustomers.DataSource = Ixnerix.BusinessLogic.TimeReport.TimeReportManager.Instance.GetCustomerByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c => c.active).ToList();
        repTRCustomers.DataBind();
    }
}
