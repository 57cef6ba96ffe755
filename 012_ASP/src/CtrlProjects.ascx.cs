/*
 * Lists the current user's company projects in a CRUD list control and edits them through a form,
 * with each project tied to a customer id held in a hidden field. Two repeaters are bound to the
 * company's customers, and an inactive filter is driven by the same "cbShowAll" cookie name the
 * customer control writes. A postback argument "filterCustomer:<id>" limits the list to one
 * customer and stores that id in CurrentState.ProjectFilter. The stored filter is reused only when
 * the query string has "sk", and otherwise it is reset. Saving validates the form, then creates a
 * project for an empty key or updates the project with that key.
 */
using System;
using System.Web.UI;
using System.Web.Profile;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using System.Linq;
using MELVALIN.Site;
using Ixnerix.BusinessLogic;
using ASP;
using System.Web;
using System.Web.UI.WebControls;

public partial class ctrl_customer_CtrlProjects : System.Web.UI.UserControl, IPostBackEventHandler
{
    /// <summary>
    /// Holds a project id after a save and is cleared on add. After a project is loaded it holds
    /// that project's customer id instead.
    /// </summary>
    public string selectedKey = "";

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

    protected void Page_Load(object sender, EventArgs e)
    {
        // The cookie is read on every request, including postbacks, so its value replaces the
        // posted checkbox state on each load.
        HttpCookie myCookie = Request.Cookies.Get("cbShowAll");
        if (myCookie != null)
        {
            cbShowAll.Checked = Convert.ToBoolean(myCookie.Value);
        }

        this.CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(this.CtrlTemplateCrudList1_OnCrudAdd);
        this.CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(this.CtrlTemplateCrudList1_OnCrudDelete);
        this.CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(this.CtrlTemplateCrudList1_OnCrudSelelectItem);
        this.CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(this.CtrlTemplateCrudList1_OnCrudUpdate);

        LoadCustomers();

        cbShowAll.CheckedChanged += new EventHandler(cbShowAll_CheckedChanged);

        // The "sk" query value is only tested for presence. Without it, the stored customer filter
        // is cleared and all projects are listed.
        string key = Request.QueryString["sk"];
        if (!string.IsNullOrEmpty(key))
            LoadProjects(CurrentState.ProjectFilter);
        else
        {
            CurrentState.ProjectFilter = "";
            LoadProjects("");
        }

        LoadFilterCustomers();
    }

    // Input checking before input is saved
    private bool ValidateInput()
    {
        if (this.tbProjectName.Text.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlProjects.tbProjectName.valError", "sv"));
            return false;
        }

        // A value of only whitespace counts as no customer chosen.
        if (this.hfCustomer.Value.Trim() == "")
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlProject.hfProject.valError", "sv"));
            return false;
        }

        decimal temp;
        // The rate is optional and is parsed with the current culture. For example, "0,00" is
        // valid where the comma is the decimal separator.
        if (!string.IsNullOrEmpty(this.tbRate.Text) && !decimal.TryParse(this.tbRate.Text, out temp))
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlProjects.tbRate.valError", "sv"));
            return false;
        }

        return true;
    }

    private void cbShowAll_CheckedChanged(Object sender, EventArgs e)
    {
        LoadCustomers();

        LoadFilterCustomers();

        string key = Request.QueryString["sk"];
        if (!string.IsNullOrEmpty(key))
            LoadProjects(CurrentState.ProjectFilter);
        else
        {
            CurrentState.ProjectFilter = "";
            LoadProjects("");
        }
    }

    /// <summary>
    /// The filter is a customer pkId, and an empty string means no filter. Results are sorted by
    /// customer name, then by project name.
    /// </summary>
    private void LoadProjects(string filter)
    {
        List<tblProject> list;
        if (filter != "")
            list = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c => c.tblCustomer.pkId == filter).OrderBy(c => c.tblCustomer.customerName).ThenBy(c=>c.projectName).ToList();
        else
            list = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName).ToList();

        Response.Cookies.Add(new HttpCookie("cbShowAll", cbShowAll.Checked.ToString()));

        // With the checkbox off, a project is kept only if both the project and its customer are
        // active.
        if (!cbShowAll.Checked)
            list = list.Where(c => c.active && c.tblCustomer.active).ToList();

        // Only the bold tag and the dash are raw markup, and both names are HTML-encoded.
        // ToDictionary throws on duplicate project pkIds.
        CtrlTemplateCrudList1.LoadCrudList(list.ToDictionary(key => key.pkId, value => "<b>" + HttpUtility.HtmlEncode(value.tblCustomer.customerName) + "</b> - " + HttpUtility.HtmlEncode(value.projectName)));            
    }

    /// <summary>
    /// Binds repCustomers2, using the same query and active filter as LoadFilterCustomers, which
    /// binds repCustomers.
    /// </summary>
    private void LoadCustomers()
    {
        Response.Cookies.Add(new HttpCookie("cbShowAll", cbShowAll.Checked.ToString()));

        List<tblCustomer> list = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId);

        if (!cbShowAll.Checked)
            list = list.Where(c => c.active).ToList();

        repCustomers2.DataSource = list;
        repCustomers2.DataBind();
    }

    private void LoadFilterCustomers()
    {
        Response.Cookies.Add(new HttpCookie("cbShowAll", cbShowAll.Checked.ToString()));

        List<tblCustomer> list = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId);

        if (!cbShowAll.Checked)
            list = list.Where(c => c.active).ToList();

        repCustomers.DataSource = list;
        repCustomers.DataBind();
    }


    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        if (ValidateInput())
        {
            if (string.IsNullOrEmpty(key))
            {
                // Add
                Guid guid = Guid.NewGuid();

                // The created entity starts active, but the checkbox value set below replaces
                // that.
                tblProject newProject = tblProject.CreatetblProject(guid.ToString(), tbProjectName.Text, true);
                newProject.description = tbDescription.Text;
                newProject.projectCode = tbProjectNr.Text;
                // This uses the same current-culture parsing that ValidateInput already checked,
                // so a validated rate parses here. An empty box becomes 0.
                newProject.rate = string.IsNullOrEmpty(tbRate.Text) ? 0 : Decimal.Parse(tbRate.Text);
                // Only the customer's pkId is filled in, taken from the hidden field.
                newProject.tblCustomer = new tblCustomer { pkId = this.hfCustomer.Value };
                newProject.active = cbActive.Checked;

                tblProject result = ProjectManager.Instance.Create(newProject);

                // The id comes from the entity the manager returns, which is used for the log and
                // the selection.
                selectedKey = result.pkId;

                CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat projekt " + newProject.projectName + " (" + selectedKey + ")";
                CtrlTemplateCrudList1.LogAddMsg = "";

                CtrlTemplateCrudList1.SelectedValue = selectedKey;
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            else
            {
                // The stored project is loaded so fields the form does not show keep their values,
                // and then the form values overwrite the rest.
                tblProject existingProject = ProjectManager.Instance.GetProjectById(key);
                existingProject.projectName = tbProjectName.Text;
                existingProject.description = tbDescription.Text;
                existingProject.projectCode = tbProjectNr.Text;
                existingProject.rate = string.IsNullOrEmpty(tbRate.Text) ? 0 : Decimal.Parse(tbRate.Text);
                selectedKey = existingProject.pkId;

                existingProject.tblCustomer = new tblCustomer { pkId = this.hfCustomer.Value };
                existingProject.active = cbActive.Checked;
                existingProject.pkId = key;
                
                if (ProjectManager.Instance.Update(existingProject))
                {
                    CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat projekt " + existingProject.projectName + " (" + key + ")";
                    CtrlTemplateCrudList1.LogUpdateMsg = "";

                    CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                }
            }
        }
    }

    private void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        ClearForm();
        LoadProject(key);
    }

    private void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
    }

    private void CtrlTemplateCrudList1_OnCrudAdd()
    {
        ClearForm();
        tbProjectName.Text = "#Nytt projekt";
        cbActive.Checked = true;
        // The default rate is written with a comma decimal separator, matching how ValidateInput
        // and the save path parse it under a culture that uses a comma.
        tbRate.Text = "0,00";

        selectedKey = "";
        LoadProjects("");
        LoadCustomers();
    }

    /// <summary>
    /// Fills the form from a stored project and sets the active checkbox. An empty or unknown id
    /// instead reloads the unfiltered project list.
    /// </summary>
    private void LoadProject(string pkId)
    {
        if (pkId != "")
        {
            tblProject project = ProjectManager.Instance.GetProjectById(pkId);

            if (project != null)
            {
                tbProjectName.Text = project.projectName;
                tbProjectNr.Text = project.description;
                tbRate.Text = project.rate.ToString();
                tbDescription.Text = project.description;
                tbProjectNr.Text = project.projectCode;
                cbActive.Checked = project.active;
                selectedKey = project.tblCustomer.pkId;
            }
            else
                LoadProjects("");
        }
        else
            LoadProjects("");
    }

    private void ClearForm()
    {
        tbProjectName.Text = "";
        tbProjectNr.Text = "";
        tbRate.Text = "";
        tbDescription.Text = "";
        tbProjectNr.Text = "";
    }

    /// <summary>
    /// Handles postbacks targeted at this control. The argument must split on ':' into exactly two
    /// parts, so "filterCustomer:abc" filters by "abc". A customer id containing ':' and any other
    /// command are ignored.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        string[] array;

        if (string.IsNullOrEmpty(eventArgument))
            return;

        array = eventArgument.Split(new char[] { ':' });

        if (array.Length != 2) return;

        switch (array[0])
        {
            case "filterCustomer":

                // Storing the filter lets later loads that carry "sk" keep showing the same
                // customer's projects.
                CurrentState.ProjectFilter = array[1];

                LoadProjects(array[1]);

                break;
        }
    }
}
