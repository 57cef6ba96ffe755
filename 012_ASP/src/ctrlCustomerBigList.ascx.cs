/*
 * Shows the current company's customers in a repeater and gives the repeater items helpers that
 * format phone numbers and zip codes. The customer list is fetched lazily unless a caller assigns
 * one first, and it is rebound on every load, postbacks included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.Common;
using ClosedXML.Excel;

public partial class ctrl_customer_ctrlCustomerBigList : System.Web.UI.UserControl
{
    #region Properties

    private List<tblCustomer> _customerList;
    public List<tblCustomer> CustomerList
    {
        set { _customerList = value; }
        get
        {
            // Only a null list triggers the lookup by the current user's company id, so an
            // assigned empty list is kept.
            if (_customerList == null)
                _customerList = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId);
            return _customerList;
        }
    }

    #endregion

    #region Event handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        BindData();
    }

    #endregion

    #region Methods

    private void BindData()
    {
        repCustomerList.DataSource = CustomerList;
        repCustomerList.DataBind();
    }

    public string GetPhoneNumber(tblUsers user)
    {
        tblUsersExtended usrExt = user.tblUsersExtended.FirstOrDefault();

        if (usrExt != null)
        {
            // Only the first extended record is used, and a user without one gets an empty string.
            return FormatPhoneNumber(usrExt.cellPhone);    
        }

        return "";
    }

    public string GetZipCode(tblCustomer cust)
    {
        string res = cust.zipCode.HasValue ? cust.zipCode.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "";

        if(!String.IsNullOrEmpty(res) && res.Length == 5)
        {
            // A five-digit code gets a space after its third digit, so 12345 becomes "123 45".
            // Other lengths are returned unchanged.
            return res.Insert(3, " ");
        }

        return res;
    }

    private string FormatPhoneNumber(string phone)
    {
        if (phone.StartsWith("0") && phone.Length == 10)
            return phone.Insert(8, " ").Insert(6, " ").Insert(3, " - ");
        else
            return phone;
    }

    #endregion
}
