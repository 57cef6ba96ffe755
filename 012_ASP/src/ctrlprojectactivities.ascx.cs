/*
 * Edits project activities through a template CRUD list. The list shows activities, selecting one
 * fills the form, and saving creates or updates an activity. A "show all" checkbox, remembered in
 * a cookie, decides whether inactive projects and customers are hidden in the activity list and in
 * both project repeaters. A project filter arrives as a postback argument and is kept in
 * CurrentState; it is reapplied only while the "sk" query parameter is present and is cleared on
 * other loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;

public partial class ctrl_customer_CtrlProjectActivities : System.Web.UI.UserControl, IPostBackEventHandler
{
    
    /// <summary>
    /// The project pkId of the activity being edited, or empty when adding a new one.
    /// </summary>
    public string selectedKey = "";
    #region Event handlers
    protected void Page_Load(object sender, EventArgs e)
    {

        // The checkbox state is restored from the cookie before any list loads, so the lists are
        // filtered by the remembered state.
        HttpCookie cookieShowAll = Request.Cookies.Get("cbShowAll");
        if(cookieShowAll != null)
            cbShowAll.Checked = System.Convert.ToBoolean(cookieShowAll.Value);
        
        // The handlers are attached on every request because event subscriptions are not kept
        // across postbacks.
        CtrlTemplateCrudList1.OnCrudAdd += CtrlTemplateCrudList1_OnCrudAdd;
        CtrlTemplateCrudList1.OnCrudDelete += CtrlTemplateCrudList1_OnCrudDelete;
        CtrlTemplateCrudList1.OnCrudSelelectItem += CtrlTemplateCrudList1_OnCrudSelelectItem;
        CtrlTemplateCrudList1.OnCrudUpdate += CtrlTemplateCrudList1_OnCrudUpdate;

        LoadProjects();

        // Subscribing here still works because ASP.NET raises control change events after Load.
        cbShowAll.CheckedChanged += new EventHandler(cbShowAll_CheckedChanged);

        string key = Request.QueryString["sk"];
        if (!String.IsNullOrEmpty(key))
            LoadProjectsActivities(CurrentState.ProjectActivityFilter);
        else
        {
            //reset it
            CurrentState.ProjectActivityFilter = "";
            LoadProjectsActivities("");
        }
        LoadFilterProjects();
    }

    void cbShowAll_CheckedChanged(object sender, EventArgs e)
    {
        // Saves the new checkbox state in the cookie, then rebuilds all three lists so they follow
        // it.
        Response.Cookies.Add(new HttpCookie("cbShowAll", cbShowAll.Checked.ToString()));
        LoadFilterProjects();
        
        string key = Request.QueryString["sk"];
        if (!String.IsNullOrEmpty(key))
            LoadProjectsActivities(CurrentState.ProjectActivityFilter);
        else
        {
            //reset it
            CurrentState.ProjectActivityFilter = "";
            LoadProjectsActivities("");
        }
        LoadProjects();
    }

    private void LoadProjectsActivities(string filter)
    {
        List<tblProjectActivity> projectActivities;
        // A non-empty filter is a project pkId, and that project's activities are sorted by
        // project name. The unfiltered company list is sorted by customer name, then by project
        // name.
        if (filter != "")
        {
            projectActivities = ProjectActivityManager.Instance.ListAllByProjectId(filter)
                                         .OrderBy(c => c.tblProject.projectName)
                                         .ThenBy(c => c.tblProject.projectName)
                                         .ToList();
        }
        else
        {
            projectActivities = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
                                         .OrderBy(c => c.tblProject.tblCustomer.customerName)
                                         .ThenBy(c => c.tblProject.projectName)
                                         .ToList();
        }

        // Unless show-all is checked, an activity is kept only when both its project and that
        // project's customer are active.
        if (!cbShowAll.Checked)
            projectActivities = projectActivities.Where(c => c.tblProject.active && c.tblProject.tblCustomer.active).ToList();

        // Keys are activity pkIds, and ToDictionary throws on a duplicate. Each label reads
        // "<b>Customer</b> - Project - Activity", with every name HTML-encoded but the bold tags
        // left as markup.
        CtrlTemplateCrudList1.LoadCrudList(projectActivities.ToDictionary(key => key.pkId,
                                            value => "<b>" + HttpUtility.HtmlEncode(value.tblProject.tblCustomer.customerName) + "</b> - " + HttpUtility.HtmlEncode(value.tblProject.projectName) + " - " + HttpUtility.HtmlEncode(value.activityName)));
    }

    private void LoadProjects()
    {
        // Binds to repProjects2. LoadFilterProjects runs the same query and active filter but
        // binds repProjects.
        List<tblProject> projList = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        if (!cbShowAll.Checked)
            projList = projList.Where(c => c.active && c.tblCustomer.active).ToList();
        repProjects2.DataSource = projList;
        repProjects2.DataBind();
    }

    private void LoadFilterProjects()
    {
        List<tblProject> projList = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        if (!cbShowAll.Checked)
            projList = projList.Where(c => c.tblCustomer.active && c.active).ToList();
        repProjects.DataSource = projList;
        repProjects.DataBind();
    }

    void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        // Nothing is saved when validation fails, because ValidateInput has already set the error
        // message.
        if (ValidateInput())
        {
            Guid newGuid = Guid.NewGuid();
            // The entity is built from the form in both cases. The new Guid stays its id only when
            // creating, since an update overwrites pkId with the key.
            tblProjectActivity newProjAct = tblProjectActivity.CreatetblProjectActivity(newGuid.ToString(),
                                                                      tbActivityName.Text, 
                                                                      true                                                                
                                                                      );
            newProjAct.description = tbDescription.Text;
            newProjAct.activityName = tbActivityName.Text;
            newProjAct.activityCode = tbActivityCode.Text;
            // ValidateInput has already checked the text with Decimal.TryParse in the same
            // culture, so Parse does not fail here. An empty rate is stored as 0.
            newProjAct.rate = String.IsNullOrEmpty(tbRate.Text) ? 0 : Decimal.Parse(tbRate.Text);
            // The project is referenced by a stub that holds only the pkId taken from the hidden
            // field hfProject.
            newProjAct.tblProject = new tblProject() { pkId = hfProject.Value };
            newProjAct.active = true;



            // An empty key means a new activity. Otherwise the key is the pkId of the activity to
            // update.
            if (String.IsNullOrEmpty(key))
            {
                tblProjectActivity projActAdded = ProjectActivityManager.Instance.Create(newProjAct);
                string newKey = projActAdded.pkId;
                // The log subject uses the pkId of the entity returned by Create.
                CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat en projektaktivitet " + newProjAct.activityCode + " -" + newProjAct.activityName + " (" + newKey + ")";
                CtrlTemplateCrudList1.LogAddMsg = "";
   
                CtrlTemplateCrudList1.SelectedValue = newKey;
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            else
            {
                tblProjectActivity projActOld = ProjectActivityManager.Instance.GetById(key);
                // selectedKey takes the project the activity belonged to before this update, even
                // if hfProject now names a different one.
                selectedKey = projActOld.tblProject.pkId;
                newProjAct.tblProject = new tblProject() { pkId = hfProject.Value };
                newProjAct.pkId = key;
                // The log text and the redirect flag are set only when Update reports success.
                if (ProjectActivityManager.Instance.Update(newProjAct))
                {
                    CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat projektaktivitet " + newProjAct.activityCode + " -" + newProjAct.activityName + " (" + key + ")";
                    CtrlTemplateCrudList1.LogUpdateMsg = "";
                    CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                }

                
            }
        }
    }

    void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        ClearForm();
        // An empty key only clears the form.
        if (key != "")
            LoadProjectActivity(key);
    }

    void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
    }
   
    void CtrlTemplateCrudList1_OnCrudAdd()
    {
        ClearForm();
        selectedKey = "";
        // Prefills defaults for a new activity and reloads the activity list with no project
        // filter. CurrentState.ProjectActivityFilter is left as it was.
        tbActivityName.Text = "#Ny aktivitet";
        tbRate.Text = "0,00";
        LoadProjectsActivities("");
        LoadProjects();
    }
    #endregion

    #region Methods
    private void LoadProjectActivity(string pkId)
    {
        tblProjectActivity projAct = ProjectActivityManager.Instance.GetById(pkId);
        // If no activity is found, the form stays as ClearForm left it.
        if (projAct != null)
        {
            tbActivityName.Text = projAct.activityName;
            tbActivityCode.Text = projAct.activityCode;
            // The rate is written in the current culture, the same culture Decimal.Parse uses when
            // saving.
            tbRate.Text = projAct.rate.ToString();
            tbDescription.Text = projAct.description;
            selectedKey = projAct.tblProject.pkId;
        }
    }

    private void ClearForm()
    {
        tbActivityName.Text = "";
        tbActivityCode.Text = "";
        tbRate.Text = "";
        tbDescription.Text = "";
    }

    private Boolean ValidateInput()
    {
        // The checks run in order and stop at the first failure, which sets a message fetched from
        // the dictionary for "sv". An empty rate passes and is later saved as 0.
        if (hfProject.Value.Trim() == "")
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlProjectActivity.hfProject.valError", "sv"));
            return false;
        }
        
        if (tbActivityName.Text.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlProjectActivity.tbActivityName.valError", "sv"));
            return false;
        }

        decimal numCheck;
        if (!String.IsNullOrEmpty(tbRate.Text) && !Decimal.TryParse(tbRate.Text, out numCheck))
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlProjectActivity.tbRate.valError", "sv"));
            return false;
        }
        return true;
    }

    public void RaisePostBackEvent(string eventArgument)
    {
        if (!String.IsNullOrEmpty(eventArgument))
        {
            // Arguments take the form "command:value", so "filterProject:abc" filters to project
            // abc. Anything without exactly one colon is ignored.
            string[] args = eventArgument.Split(':');
            if (args.Length != 2)
                return;

            switch (args[0])
            {
                case "filterProject":
                    // A non-empty value must be the pkId of one of the current company's projects,
                    // or the argument is ignored. An empty value clears the filter and shows all
                    // of the company's activities.
                    if (args[1] != "" && !ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).Any(p => p.pkId == args[1]))
                        break;
                    // The filter is stored so that later loads carrying the "sk" query parameter
                    // reapply it.
                    CurrentState.ProjectActivityFilter = args[1];
                    LoadProjectsActivities(args[1]);
                    break;
            }
        }
    }
    #endregion



}
