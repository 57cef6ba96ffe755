/*
 * Looks up a customer by the c request parameter and exposes it to the markup as customerResult,
 * after the logged-out check runs.
 */
using System;


using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;


public partial class Ajax_invoiceInfo_customerInfo : System.Web.UI.Page
{
    #region Properties
    public tblCustomer customerResult = new tblCustomer();
    public string customerId = "";
    #endregion
    #region Members
    public tblCustomer companyInfo;
    #endregion
    public tblCustomer GetCustomerInfo(string customerId)
    {
        // Null, empty or "-1" ids return null without querying.
        if(customerId != null && customerId != "-1" && customerId != "")
        {
            companyInfo = TimeReportManager.Instance.GetCustomersById(customerId);
            return companyInfo;
        } else
        {
            return null;
        }        
    }

    protected void Page_Load(object sender, EventArgs e)
    {
         GlobalFunctions.AjaxUserLoggedOutMessage("../../");
     
        customerId = Request.Params["c"]; //customer Id
        // A missing parameter gives null, which passes this check, so customerResult becomes null
        // rather than staying the initial empty customer.
        if(customerId != "" && customerId != "-1")
            customerResult = GetCustomerInfo(customerId);
    }
}
