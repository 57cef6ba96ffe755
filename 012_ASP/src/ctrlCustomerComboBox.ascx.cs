/*
 * Shows the current company's customers in a repeater as a combo box, with a width that can be set
 * and an optional detailed label for each customer. The list is fetched lazily unless assigned
 * first, and it is bound on every load.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.Administration;

public partial class ctrl_customer_ctrlCustomerComboBox : System.Web.UI.UserControl
{
    #region Properties
    private List<tblCustomer> _customerList;
    public List<tblCustomer> CustomerList
    {
        set { _customerList = value; }
        get
        {
            if (_customerList == null)
                _customerList = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId);
            return _customerList;
        }
    }

    private string _width;
    public string Width
    {
        set { _width = value; }
        get
        {
            // A width that was never set falls back to "180".
            if (_width == null)
                _width = "180";
            return _width;
        }
    }

    public string GetWidth()
    {
        return Width;
    }

    private Boolean _showFullInfoSet;
    public Boolean ShowFullInfo
    {
        set
        {
            // The assigned value is not stored. The getter returns true once the setter has run at
            // all, and false before that.
            _showFullInfoSet = true;
        }

        get
        {
            if (!_showFullInfoSet)
                return false;
            return true;
        }
    }
    #endregion

    #region Menu event handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        repCustomer.DataSource = CustomerList;
        repCustomer.DataBind();
    }

    public string GetCustomerInfo(tblCustomer cust)
    {
        // With ShowFullInfo on, non-empty parts are appended in order. Name "Alpha", number "42",
        // city "Lund" and address "Main 1" give "Alpha [42] Lund (Main 1)". An empty part is
        // skipped together with its brackets.
        string result = cust.customerName;

        if(ShowFullInfo)
        {
            if(!String.IsNullOrEmpty(cust.customerNr))
            {
                result += " [" + cust.customerNr + "]";
            }

            if (!String.IsNullOrEmpty(cust.city))
            {
                result += " " + cust.city;
            }

            if (!String.IsNullOrEmpty(cust.address))
            {
                result += " (" + cust.address + ")";
            }
        }

        return result;
    }

    #endregion
}
