/*
 * Lets a user list, select, create, update and delete bookable objects for the current company,
 * and optionally remove salary entries through a postback. On every load, Page_Load wires the
 * crud-list events and calls LoadObjects, which rebuilds the object list and both dropdowns. The
 * crud-list handlers then fill the form with LoadObject, save it with AddOrUpdateObject, or clear
 * it for a new entry. A "show all" choice is kept in a cookie between visits, and OnPreRender
 * decides whether the new-group input is shown after all handlers have run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_object_ctrlEditObjects : System.Web.UI.UserControl, IPostBackEventHandler
{

    protected ctrl_object_ctrlObjectComboBox CtrlOBjectComboBox1;
    protected CheckBox cbShowAll;
    protected TextBox tbName;
    protected TextBox tbDescription;
    protected TextBox tbCarNr;
    protected TextBox tbRegNr;
    protected TextBox tbCellPhone;
    protected Label lblErrCellPhone;
    protected DropDownList ddlStaffGroup;
    protected TextBox tbNewEmployeeGroup;
    protected DropDownList ddlObjectType;
    protected CheckBox chkBxActive;
    protected Label lblErrActivedate;
    protected Label lblErrComments;
    protected TextBox tbComments;
    protected ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;


    UserManger um = new UserManger();
    ObjectManager om = new ObjectManager();
    SchemaManager sm = SchemaManager.Instance;
    public string Today = "";
    /// <summary>
    /// Written as "block" or "none" and read by the rendered markup. It is set to "none" in
    /// LoadObjects for level-400 users and may be switched to "block" in OnPreRender.
    /// </summary>
    public string DivNewEmployeeDisplayValue = "none";


    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // A single item means the list holds only the "-1" add-new entry (or a single group for
        // level-400 users). Either that or "-1" being selected reveals the text box for naming a
        // new group.
        if (ddlStaffGroup.Items.Count == 1 || ddlStaffGroup.SelectedValue == "-1")
            DivNewEmployeeDisplayValue = "block";
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Formats today as yyyy-MM-dd and then swaps the dashes for slashes, giving yyyy/MM/dd.
        Today = DateTime.Today.ToString("yyyy-MM-dd").Replace("-", "/");

        // Setup crud events
        CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(CtrlTemplateCrudList1_OnCrudAdd);
        // These handlers are attached again on every request, because delegates are not kept
        // across postbacks.
        CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(CtrlTemplateCrudList1_OnCrudDelete);
        CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(CtrlTemplateCrudList1_OnCrudSelelectItem);
        CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(CtrlTemplateCrudList1_OnCrudUpdate);

        ClearLbls();

        if (!IsPostBack)
        { // Only on first view
            // The cookie is read only on the first view; on postbacks the checkbox keeps its
            // posted state. LoadObjects writes the cookie back each time it runs.
            HttpCookie aCookie = Request.Cookies.Get("cbShowAll");
            if (aCookie != null)
                cbShowAll.Checked = Convert.ToBoolean(aCookie.Value);
        }

        // Runs before the checkbox event is attached, so a changed checkbox reloads the list a
        // second time through cbShowAll_CheckedChanged.
        LoadObjects();

        cbShowAll.CheckedChanged += new EventHandler(cbShowAll_CheckedChanged);


        DataBind();
    }

    void cbShowAll_CheckedChanged(object sender, EventArgs e)
    {
        LoadObjects();
    }


    void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        // Records the key handed to the update handler in userId; an empty key later makes
        // AddOrUpdateObject create a new object.
        userId = key;
        AddOrUpdateObject(key);
    }

    void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        userId = key;
        LoadObject(key);

    }

    void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        // The deletion is scoped to the current company. On success, the subject and redirect flag
        // are left for the crud list to log and act on.
        if (om.DeleteObject(key, IxbeDex.CurrentUser.CompanyId))
        {
            CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort bokningsbartobjekt (" + key + ")";
            CtrlTemplateCrudList1.LogDeleteMsg = "";

            // Redirect to edt user
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;

        }

    }

    void CtrlTemplateCrudList1_OnCrudAdd()
    {
        ClearForm();
        // Puts a placeholder name into the cleared form so the new entry is recognisable before it
        // is saved.
        tbName.Text = "#Nytt objekt";

        // Reload crud list
        LoadObjects();
    }

    public void LoadObjects()
    {

        Response.Cookies.Add(new HttpCookie("cbShowAll", this.cbShowAll.Checked.ToString()));
        // Starts from all of the company's objects whose group is not internal; later steps narrow
        // this list.
        var objects = om.GetObjectListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => u.tblObjectGroup.isInternal == false).ToList();


        var users = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.tblEmployeeGroup.isInternal == false).ToList();
        tblUsers currBoosUser = null;
        // Level 400 users see only objects whose group appears in their own
        // tblObjectGroupUserAdmins entries. The SelectMany pairs each object with each admin entry
        // and keeps the object where the group ids match.
        if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel == 400)
        {
            currBoosUser = users.Where(u => u.pkId == ((tblUsers)IxbeDex.CurrentUser.User).pkId).FirstOrDefault();

            objects = objects.SelectMany(u => currBoosUser.tblObjectGroupUserAdmins, (u, e) => new { u, e }).Where(a => a.u.FkObjectGroup == a.e.FkObjectGroupId).Select(a => a.u).ToList();
        }

        if (cbShowAll.Checked == false)
            objects = objects.Where(u => u.active == true).ToList();
        // The list is keyed by pkId and shows an icon followed by the HTML-encoded object name.
        CtrlTemplateCrudList1.LoadCrudList(objects.ToDictionary(key => key.pkId, value => "<img src='static/gfx/ico/settings.png'> " + HttpUtility.HtmlEncode(value.objectName)));



        var userGroups = sm.ListAllObjectGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).Where((ug)=> ug.isInternal == false).OrderBy(ug => ug.name).ToList();


        if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel == 400)
        {
            // Level 400 users get only the groups they administer and no "-1" add-new entry, so
            // they cannot create a group from this form.
            userGroups = userGroups.Join(currBoosUser.tblObjectGroupUserAdmins, g => g.pkId, e => e.FkObjectGroupId, (g, e) => g).ToList();
            DivNewEmployeeDisplayValue = "none";
            ddlStaffGroup.DataSource = userGroups;
        }

        else
        {
            // The "-1" pkId is the sentinel that AddOrUpdateObject and OnPreRender test for to
            // mean "create a new group".
            var newObjectgroup = new tblObjectGroup { pkId = "-1", name = "*Lägg till ny objektgrupp*" };

            userGroups.Add(newObjectgroup);

            ddlStaffGroup.DataSource = userGroups;
        }

        ddlStaffGroup.DataTextField = "name";
        ddlStaffGroup.DataValueField = "pkId";
        ddlStaffGroup.DataBind();

        var objecttypes = sm.ListAllObjectTypes().ToList();
        ddlObjectType.DataSource = objecttypes;
        ddlObjectType.DataTextField = "objectTypeName";
        ddlObjectType.DataValueField = "pkId";
        ddlObjectType.DataBind();
    }
    /// <summary>
    /// An empty key creates a new object and a non-empty key updates the object with that id.
    /// Validation errors stop the method before anything is saved.
    /// </summary>
    private void AddOrUpdateObject(String key)
    {
        String username = key;
        tblObject re = new tblObject();
        re.pkId = key;
        re.objectName = tbName.Text;
        re.description = tbDescription.Text;
        re.comment = tbComments.Text;
        re.identificationValue = tbRegNr.Text;
        re.identificationNumber = tbCarNr.Text;

        // A missing name aborts the save, using the first-name validation text from the user
        // editor's dictionary.
        if (String.IsNullOrEmpty(re.objectName))
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditUsers.tbFirstname.valError", "sv"));
            return;
        }



        // Check if checkboxes are check and send value to user object

        if (chkBxActive.Checked)
            re.active = chkBxActive.Checked;

        // When the sentinel "-1" is selected, a new group is created first, with the typed text
        // used as both name and description and a fresh GUID as its id. The object is linked to
        // the group only if CreateObjectGroup succeeds; otherwise re.tblObjectGroup is left
        // unassigned.
        tblObjectGroup newGroup;
        if (ddlStaffGroup.SelectedValue == "-1")
        {
            if (tbNewEmployeeGroup.Text == "")
            {
                GlobalFunctions.SetErrorMessage("'Objektgrupp' saknar värde.");
                return;
            }

            newGroup = new tblObjectGroup();
            newGroup.description = tbNewEmployeeGroup.Text;
            newGroup.name = tbNewEmployeeGroup.Text;
            newGroup.pkId = Guid.NewGuid().ToString();


            if (sm.CreateObjectGroup(newGroup))
                re.tblObjectGroup = new tblObjectGroup
                {
                    pkId = (newGroup.pkId)
                };
        }
        else
            re.tblObjectGroup = new tblObjectGroup
            {
                pkId = ddlStaffGroup.SelectedValue
            };


        int ObjectTypeId;
        // If the selected value does not parse as an integer, ObjectTypeId stays 0.
        int.TryParse(ddlObjectType.SelectedValue, out ObjectTypeId);
        re.tblObjectType = new tblObjectType { pkId = ObjectTypeId };


        if (username == "")
        {
            String objectId = "";
            re.cellPhone = tbCellPhone.Text;
            re.tblCompany = new tblCompany
            {
                pkId = IxbeDex.CurrentUser.CompanyId
            };

            // CreateObject returns the new id through objectId. That id becomes the crud list's
            // selection, so the redirect lands on the new object.
            if (om.CreateObject(re, IxbeDex.CurrentUser.CompanyId, out objectId))
            {

                CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat objekt " + re.objectName + " (" + key + ")";
                CtrlTemplateCrudList1.LogAddMsg = "";
                CtrlTemplateCrudList1.SelectedValue = objectId;

                // Redirect to edt user
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;

            }
            else
                GlobalFunctions.SetDefaultErrorMessage();

        }
        else
        {
            re.cellPhone = tbCellPhone.Text;

            // Update user
            if (om.UpdateObject(re, IxbeDex.CurrentUser.CompanyId))
            {

                CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat objekt " + re.objectName + " (" + key + ")";
                CtrlTemplateCrudList1.LogUpdateMsg = "";

                // Redirect to edt user
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;

            }
            else
                GlobalFunctions.SetDefaultErrorMessage();

        }
    }
    /// <summary>
    /// Clears the form and then fills it only if the id appears in the current company's object
    /// list. An id from another company, or an unknown id, leaves the form empty.
    /// </summary>
    private void LoadObject(string id)
    {
        // Clear the form
        ClearForm();


        tblObject rp = null;
        if (om.GetObjectListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Any(o => o.pkId == id))
            rp = om.RetriveObject(id);



        if (rp != null)
        {
            tbName.Text = rp.objectName;
            tbComments.Text = rp.comment;
            tbDescription.Text = rp.description;
            tbRegNr.Text = rp.identificationValue;
            tbCarNr.Text = rp.identificationNumber;
            if (rp.active)
                chkBxActive.Checked = true;
            else
                chkBxActive.Checked = false;

            tbCellPhone.Text = rp.cellPhone;

            // Selects the object's group in the dropdown, which LoadObjects has already bound
            // during Page_Load.
            ddlStaffGroup.SelectedValue = rp.tblObjectGroup.pkId;
        }



    }

    /// <summary>
    /// Expects an argument of the form "action:id", for example "removeSalary:42". An empty
    /// argument, or one whose split does not give exactly two parts (such as an id containing a
    /// colon), is ignored.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument))
            return;


        string[] args = eventArgument.Split(':');

        if (args.Length != 2)
            return;

        switch (args[0])
        {
            case "removeSalary":

                string id = args[1];

                if (!string.IsNullOrEmpty(id))
                {
                    if (um.DeleteSalary(id, IxbeDex.CurrentUser.CompanyId))
                    {
                        GlobalFunctions.SetDefaultSuccessMessage();

                        // Add event log for this
                        string title = "{0} har tagit bort lönepost (" + id + ")";
                        string text = "Lönepost (" + id + ") är nu bort taget";

                        EventLogManager.Instance.AddLogDelete(title, text);

                        // Refresh page
                        Response.Redirect(Request.RawUrl);
                    }

                    else
                        GlobalFunctions.SetDefaultErrorMessage();
                }

                break;
        }
    }

    public string userId = "";
    #region Clear Input Forms

    /// <summary>
    /// Resets the editable fields and defaults Active to checked. The group and type dropdowns keep
    /// their current selection.
    /// </summary>
    private void ClearForm()
    {
        tbName.Text = "";
        tbDescription.Text = "";
        tbCellPhone.Text = "";
        chkBxActive.Checked = true;
        tbComments.Text = "";
        tbRegNr.Text = "";
        tbCarNr.Text = "";
    }

    /// <summary>
    /// Called at the start of every Page_Load so error labels from an earlier request do not carry
    /// over.
    /// </summary>
    private void ClearLbls()
    {
        lblErrActivedate.Text = "";
        lblErrCellPhone.Text = "";
    }

    #endregion
}
