/*
 * Lists the current user's company customers and lets the user add, view and edit them through an
 * embedded CRUD list control plus a text-box form. A "show all" checkbox decides whether inactive
 * customers are listed, and its state is written to a cookie on every list load and read back on
 * the first request. Page_Load wires the CRUD list's events and reloads the list on every request.
 * Selecting a key fills the form from the stored customer. Saving validates the form, then either
 * creates a customer (empty key) or updates the one with that key, and sets log text and a
 * redirect flag on the CRUD list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using ASP;
using MELVALIN.Site;
using System.Web;
using System.Globalization;


public partial class ctrl_customer_CtrlCustomers : System.Web.UI.UserControl
{
    /// <summary>
    /// Set on every load to one of the two label strings below, matching the checkbox state.
    /// </summary>
    public string ShowInactiveStaffLabel = "";
    private string InactiveStaffLabel = "<img src='static/gfx/ico/check_box_unchecked.png' class='L' style='margin-right:5px;'/>Visa inaktiva";
    private string ActiveStaffLabel = "<img src='static/gfx/ico/check_box.png' class='L' style='margin-right:5px;'/>Dölj inaktiva";
    /// <summary>
    /// Holds the key from the last item selection and stays empty otherwise.
    /// </summary>
    public string SelectedKey = "";

    //// It set a custom (strongly typed) profile for this control
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    ////It sets a custom (strongly typed) application object for this control
    protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }


    /***********************/
    //Page Events
    /***********************/
    protected void Page_Load(object sender, EventArgs e)
    {
        // The cookie is applied only on the first request; on postbacks the posted checkbox state
        // is kept.
        if(!IsPostBack)
        {
            HttpCookie myCookie = Request.Cookies.Get("cbShowAll");
            if (myCookie != null)
            {
                // Convert.ToBoolean accepts only "True" or "False" (any case) and throws on any
                // other cookie value.
                cbShowAll.Checked = Convert.ToBoolean(myCookie.Value);
            }
        }

        if (cbShowAll.Checked)
            ShowInactiveStaffLabel = ActiveStaffLabel;
        else
            ShowInactiveStaffLabel = InactiveStaffLabel;

        // Handlers are attached again on each request because event wiring does not survive
        // between postbacks.
        this.CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(this.CtrlTemplateCrudList1_OnCrudAdd);
        this.CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(this.CtrlTemplateCrudList1_OnCrudDelete);
        this.CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(this.CtrlTemplateCrudList1_OnCrudSelelectItem);
        this.CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(this.CtrlTemplateCrudList1_OnCrudUpdate);

        // The list is rebuilt before any event handler runs, so every response shows current data
        // even when no handler reloads it.
        LoadCustomers();            

        // Change events fire after Page_Load on a postback, so subscribing here still catches the
        // checkbox toggle.
        cbShowAll.CheckedChanged += new EventHandler(cbShowAll_CheckedChanged);
    }


    /***********************/
    //Internal
    /***********************/
    private void cbShowAll_CheckedChanged (Object sender, EventArgs e)
    {
        LoadCustomers();
    }

    private void LoadCustomers()
    {
        // The cookie has no expiry, so it lasts only for the browser session.
        Response.Cookies.Add(new HttpCookie("cbShowAll", cbShowAll.Checked.ToString()));

        List<tblCustomer> list = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId);
        if (!cbShowAll.Checked)
            list = list.Where(c => c.active).ToList();

        // Sorting by name gives the big list, the combo box and the CRUD list the same order.
        if (list != null)
            list = list.OrderBy(e => e.customerName).ToList();

        ucctrlCustomerBigList.CustomerList = list;

        CtrlCustomerComboBox1.Width = "172";
        CtrlCustomerComboBox1.CustomerList = list;
        CtrlCustomerComboBox1.ShowFullInfo = true;
        // Keys are customer pkIds and the values are HTML-encoded names. ToDictionary throws if
        // two customers share a pkId.
        CtrlTemplateCrudList1.LoadCrudList(list.ToDictionary(key => key.pkId, value => HttpUtility.HtmlEncode(value.customerName)));            
    }

    // Input checking before input is saved
    private bool ValidateInput()
    {
        
        // Only the name is required, and every other field may be left empty.
        if (this.tbCustomerName.Text.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlCustomers.tbCustomerName.valError", "sv"));
            return false;
        }            

        return true;
    }
    
    /***********************/
    //Events
    /***********************/
    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        if (ValidateInput())
        {
            string customerName = tbCustomerName.Text;
            string address = tbAddress.Text;
            string zipCode = tbZipCode.Text;
            string city = tbCity.Text;
            string tele = tbTele.Text;
            string email = tbEmail.Text;
            string customerNr = tbCustomerNr.Text;
            string commentsAdminOnly = tbCommentAdmin.Text;
            string commentsForEveryone = tbCommentEveryone.Text;
            bool active = cbActive.Checked;

            // A fresh id is always made, but it is kept only when creating. For an update, pkId is
            // overwritten with the key.
            Guid guid = Guid.NewGuid();

            tblCustomer newCustomer = tblCustomer.CreatetblCustomer(guid.ToString(), customerName, active);
            newCustomer.address = address;

            if (!String.IsNullOrEmpty(zipCode))
            {
                int zip = 0;
                // A zip that fails to parse is stored as 0. For example, "12 345" fails because of
                // the inner space. An empty box leaves zipCode unset.
                int.TryParse(zipCode, out zip);
                newCustomer.zipCode = zip;
            }

            newCustomer.city = city;
            newCustomer.telephone = tele;
            newCustomer.email = email;
            newCustomer.customerNr = customerNr;
            newCustomer.active = active;

            newCustomer.commentsAdminOnly = commentsAdminOnly;
            newCustomer.commentsForEveryone = commentsForEveryone;

            //Add new customer
            if (String.IsNullOrEmpty(key))
            {
                string tmpSelectedKey = "";
                // The manager returns the created customer's id through the out parameter. That id
                // is used for the log text and for selecting the new entry.
                CustomerManager.Instance.CreateCustomer(newCustomer, out tmpSelectedKey);

                // "{0}" stays unformatted here, so the subject is a template string for the CRUD
                // list.
                CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat kund " + newCustomer.customerName + " (" + tmpSelectedKey + ")";
                CtrlTemplateCrudList1.LogAddMsg = "";

                CtrlTemplateCrudList1.SelectedValue = tmpSelectedKey;
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            //Update exising customer
            else
            {
                newCustomer.pkId = key;

                // Log text and the redirect flag are set only when the update reports success.
                if (CustomerManager.Instance.UpdateCustomer(newCustomer))
                {
                    CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat kund " + newCustomer.customerName + " (" + key + ")";
                    CtrlTemplateCrudList1.LogUpdateMsg = "";

                    CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                }
            }
        }
    }

    private void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        ClearForm();
        LoadCustomers(key);            

        SelectedKey = key;
    }

    private void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
    }

    private void CtrlTemplateCrudList1_OnCrudAdd()
    {
        ClearForm();
        // The placeholder name is non-empty, so saving without editing still passes ValidateInput.
        tbCustomerName.Text = "#Ny kund";
        cbActive.Checked = true;

        LoadCustomers();
    }

    /// <summary>
    /// An empty id only reloads the list. An id with no stored customer leaves the form as the
    /// caller left it.
    /// </summary>
    private void LoadCustomers(string pkId)
    {
        if (pkId != "")
        {
            tblCustomer customer = CustomerManager.Instance.GetCustomersById(pkId);

            if (customer == null)
                return;

            tbCustomerName.Text = customer.customerName;
            tbAddress.Text = customer.address;
            // A null zip shows an empty box, so saving again leaves zipCode unset.
            tbZipCode.Text = customer.zipCode.HasValue ? customer.zipCode.Value.ToString(CultureInfo.InvariantCulture) : "";
            tbCity.Text = customer.city;
            tbTele.Text = customer.telephone;
            tbEmail.Text = customer.email;
            tbCustomerNr.Text = customer.customerNr;
            cbActive.Checked = customer.active;

            tbCommentEveryone.Text = customer.commentsForEveryone;
            tbCommentAdmin.Text = customer.commentsAdminOnly;
            
        }
        else
        {                
            LoadCustomers();
        }
    }

    /// <summary>
    /// The active checkbox and both comment boxes are not reset here. Callers that need a fixed
    /// active state set it themselves.
    /// </summary>
    private void ClearForm()
    {
        tbCustomerName.Text = "";
        tbAddress.Text = "";
        tbZipCode.Text = "";
        tbCity.Text = "";
        tbTele.Text = "";
        tbEmail.Text = "";
        tbCustomerNr.Text = "";
    }
}
