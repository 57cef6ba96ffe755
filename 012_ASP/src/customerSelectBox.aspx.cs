/*
 * Binds the active customers of the current user's company to repCustomers on every load, and
 * keeps the list in the public customers field.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.TimeReport;

public partial class Ajax_invoiceInfo_customerSelectBox : System.Web.UI.Page
{
    public List<tblCustomer> customers = new List<tblCustomer>();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Inactive customers are filtered out in memory after the manager call.
        customers = TimeReportManager.Instance.GetCustomerByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c=>c.active).ToList();
        repCustomers.DataSource = customers;
        repCustomers.DataBind();
    }
}
