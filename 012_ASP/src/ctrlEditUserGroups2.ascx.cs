/*
 * Edits the current user's company employee groups, leaving out internal ones, through a CRUD list
 * template control. Each load wires the list's add, delete, select and update events and refills
 * both the group list and the union-deal dropdown. Selecting a group records its id and fills the
 * name, alias, union-deal choice and user repeater. The public IsAdmin, IsSalaryAdmin and
 * IsSchemaAdmin helpers return a checked attribute from admin lists loaded for that id. Update
 * reads the ticked user ids from the posted form, checks the name, then either updates the group
 * and replaces its admins or creates a new group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_user_ctrlEditUserGroups2 : System.Web.UI.UserControl
{
    #region Var definition

    private SchemaManager sm = SchemaManager.Instance;
    private SalaryManager salm = SalaryManager.Instance;
    private int success;
    /// <summary>
    /// Set only by the select handler; until then Admins and SchemaAdmins stay null and load
    /// nothing.
    /// </summary>
    private string SelectedGroupId;
    /// <summary>
    /// These caches start null and fill on first read, so each request to the control queries at
    /// most once per list.
    /// </summary>
    private List<tblUnionDeal> _UnionDealList;
    private List<tblUsers> _userList;
    private List<tblEmployeeGroupUserAdmins> _admins;
    private List<tblEmployeeGroupSchemaViewMapping> _schemaAdmins;

    #endregion

    #region Init and Load

    protected void Page_Load(object sender, EventArgs e)
    {
        // The control instance is rebuilt on every request, so the handlers are attached again on
        // each load, postbacks included.
        CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(CtrlTemplateCrudList1_OnCrudAdd);
        CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(CtrlTemplateCrudList1_OnCrudDelete);
        CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(CtrlTemplateCrudList1_OnCrudSelelectItem);
        CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(CtrlTemplateCrudList1_OnCrudUpdate);

        // TryParse leaves success at 0 when "s" is missing or not a number.
        int.TryParse(Request.QueryString["s"], out success);
        // Runs on every request, so the dropdown is bound before any event handler sets its
        // selection.
        LoadEmployeeGroups();
    }

    #endregion

    #region GettersSetters

    private void SetUserGroupUnionDealFk(string userGroupId, string fkUnionDealId)
    {
        // "-1" is the pkId of the placeholder entry that UnionDealList puts first; it is stored as
        // null, meaning the group has no deal of its own.
        if (fkUnionDealId == "-1")
        {
            sm.SetUserGroupUnionDealFk(userGroupId, null, IxbeDex.CurrentUser.CompanyId);
        }
        else
        {
            sm.SetUserGroupUnionDealFk(userGroupId, fkUnionDealId, IxbeDex.CurrentUser.CompanyId);
        }
    }

    private void LoadEmployeeGroups()
    {
        LoadUnionDealList();
        var groupList = sm.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(g => g.isInternal == false);
        if (groupList != null)
        {
            // Keyed by group pkId, so a duplicate id would make ToDictionary throw; the name is
            // HTML-encoded because it is shown next to raw img markup.
            var groups = groupList.ToDictionary(k => k.pkId, v => "<img src='static/gfx/ico/group.png' /> " + HttpUtility.HtmlEncode(v.name));
            CtrlTemplateCrudList1.LoadCrudList(groups);
        }
    }

    private void LoadEmployeeGroup(string groupId)
    {
        // When no group is found, the name, alias, dropdown and user list are left as they were.
        var currentGroup = sm.GetEmployeeGroupById(groupId);
        if (currentGroup != null)
        {
            // Setting the dropdown selection depends on LoadUnionDealList having bound the items
            // earlier in the request, through Page_Load.
            LoadUnionDeals(currentGroup);
            if (currentGroup != null)
            {
                tbName.Text = currentGroup.name;
                tbAlias.Text = currentGroup.alias;
                LoadUsers();                
            }
        }
    }

    private void LoadUnionDealList()
    {
        ddlUserGroupUnionDeal.DataSource = this.UnionDealList;
        ddlUserGroupUnionDeal.DataTextField = "dealName";
        ddlUserGroupUnionDeal.DataValueField = "pkId";
        ddlUserGroupUnionDeal.DataBind();
    }

    private void LoadUnionDeals(tblEmployeeGroup currentGroup)
    {
        // A group with no deal selects the "-1" placeholder; a group whose deal has pkId 7 selects
        // "7".
        string selectedValue = "-1";        
        if (currentGroup.tblUnionDeal != null)
            selectedValue = currentGroup.tblUnionDeal.pkId.ToString();

        ddlUserGroupUnionDeal.SelectedValue = selectedValue;
    }

    public List<tblUnionDeal> UnionDealList
    {
        get
        {
            if (_UnionDealList == null)
            {
                // The placeholder goes first so the dropdown opens on it, followed by every active
                // deal from SalaryManager.
                _UnionDealList = new List<tblUnionDeal> {
                    new tblUnionDeal {
                        pkId = -1,
                        dealName = "-- Använd huvudavtal --"
                    }
                };
                _UnionDealList.AddRange(salm.GetAllActiveUnionDealList());
                return _UnionDealList;
            }
            else
                return _UnionDealList;
        }
    }

    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                var businessLogic = new UserManger();                
                // Active users are fetched once, but the level and group filter below runs on each
                // read and returns a new list.
                _userList = businessLogic.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.IsActive == true).ToList();
            }
            // Keeps only users at level 400 or 500 whose employee group is not internal.
            return _userList.Where(u => 
                                        (
                                            u.UserLevel.Value == 400 ||
                                            u.UserLevel.Value == 500
                                        ) && 
                                        u.tblEmployeeGroup.isInternal == false
                                        ).ToList();
        }
    }
    

    public List<tblEmployeeGroupUserAdmins> Admins
    {
        get
        {
            // Loads only once a group has been selected; otherwise it returns null, or whatever
            // the setter last stored.
            if (_admins == null && !string.IsNullOrEmpty(SelectedGroupId))
            {
                var sm = SchemaManager.Instance;
                _admins = sm.GetEmployeeGroupAdmins(SelectedGroupId);
            }
            return _admins;
        }
        set
        {
            _admins = value;
        }
    }

    public List<tblEmployeeGroupSchemaViewMapping> SchemaAdmins
    {
        get
        {
            if (_schemaAdmins == null && !string.IsNullOrEmpty(SelectedGroupId))
            {
                var sm = SchemaManager.Instance;
                _schemaAdmins = sm.GetEmployeeGroupSchemaAdmins(SelectedGroupId);
            }
            return _schemaAdmins;
        }
        set
        {
            _schemaAdmins = value;
        }
    }

    #endregion

    #region CrudFunctions

    /// <summary>
    /// Saves the form. An empty key means a new group, any other key updates that group.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        string unionDealId = ddlUserGroupUnionDeal.SelectedValue;
        var currentGroup = new tblEmployeeGroup();
        currentGroup.name = tbName.Text;
        currentGroup.alias = tbAlias.Text;
        currentGroup.pkId = key;

        string[] UsersToEditPgroup = null;
        string[] UsersToEditSalary = null;
        string[] UsersToEditGroupSchema = null;
        // Checkboxes that share a name post one value each, and the form collection joins them
        // with commas, so "u1,u3" becomes two ids; when nothing is ticked the array stays null.
        string CheckedUsers = Request.Form["cbUsersToEditPgroups"];
        string CheckedUsersSalary = Request.Form["cbUsersToEditSalary"];
        string CheckedUsersGroupSchema = Request.Form["cbUsersToEditGroupSchema"];

        if (!String.IsNullOrEmpty(CheckedUsers))
            UsersToEditPgroup = CheckedUsers.Split(',');
        if (!String.IsNullOrEmpty(CheckedUsersSalary))
            UsersToEditSalary = CheckedUsersSalary.Split(',');
        if (!String.IsNullOrEmpty(CheckedUsersGroupSchema))
            UsersToEditGroupSchema = CheckedUsersGroupSchema.Split(',');
       
        // The name is checked only after the form is read. A name of spaces passes the length
        // test, but the "#" test trims first, so the "#Ny användargrupp" default from the add
        // handler is rejected until it is renamed.
        if (tbName.Text.Length < 1)
        {
            GlobalFunctions.SetErrorMessage("'Gruppnamn' saknar värde.");
            return;
        }

        if (tbName.Text.Trim().StartsWith("#"))
        {
            GlobalFunctions.SetErrorMessage("'Gruppnamn' kan inte börja på '#'.");
            return;
        }
        
        if (key != "")
        {
            if (sm.UpdateEmployeeGroup(currentGroup))
            {
                // An empty dropdown value leaves the group's deal link as it was.
                if (!string.IsNullOrEmpty(unionDealId))
                    SetUserGroupUnionDealFk(currentGroup.pkId, unionDealId);

                // Admins are deleted and then recreated from the ticks, so a save with no boxes
                // ticked leaves the group with no admins; the salary ids may be null.
                sm.DeleteEmployeeGroupAdmins(key);
                if (UsersToEditPgroup != null)
                    sm.CreateEmployeeGroupAdmins(key, UsersToEditPgroup, UsersToEditSalary);

                this.CtrlTemplateCrudList1.LogAddSubject = "{0} har ändrat användargrupp " + currentGroup.name;
                this.CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                // Keeps the saved group selected in the list.
                CtrlTemplateCrudList1.SelectedValue = key;
            }
            else
                GlobalFunctions.SetDefaultErrorMessage();
            
            // Update Schema admins
            sm.DeleteEmployeeGroupSchemaAdmins(key);
            // Schema admins are replaced outside the success branch, so this step runs even when
            // UpdateEmployeeGroup returns false.
            if (UsersToEditGroupSchema != null)
                sm.CreateEmployeeGroupSchemaAdmins(key, UsersToEditGroupSchema);
            
        }
        else
        {
            string newGroupId = "";
            // The new group's id comes back through the out parameter, and the admin rows and list
            // selection below use it.
            if (sm.CreateEmployeeGroup(currentGroup, out newGroupId))
            {
                if (!string.IsNullOrEmpty(unionDealId))
                    SetUserGroupUnionDealFk(currentGroup.pkId, unionDealId);

                if (UsersToEditPgroup != null)
                    sm.CreateEmployeeGroupAdmins(newGroupId, UsersToEditPgroup, UsersToEditSalary);

                this.CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat användargrupp " + currentGroup.name;
                this.CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                CtrlTemplateCrudList1.SelectedValue = newGroupId;
            }
            else
                GlobalFunctions.SetDefaultErrorMessage();
        }
    }

    /// <summary>
    /// Compares against the group id in the "sk" query value, not SelectedGroupId. Before any group
    /// is selected Admins is null and the result is "".
    /// </summary>
    public string IsAdmin(string userId)
    {
        string id = Request.QueryString["sk"];
        if (Admins != null)
        {
            var result = Admins.Where(u => u.tblUsers.pkId == userId && u.tblEmployeeGroup.pkId == id);
            if (result.Any())
            {
                return "checked=\"checked\"";
            }
        }
        return "";
    }

    public string IsSalaryAdmin(string userId)
    {
        string id = Request.QueryString["sk"];
        if (Admins != null)
        {
            // Same test as IsAdmin, plus the row's CanEditSalary flag.
            var result = Admins.Where(u => u.tblUsers.pkId == userId && u.tblEmployeeGroup.pkId == id && u.CanEditSalary);
            if (result.Any())
            {
                return "checked=\"checked\"";
            }
        }
        return "";
    }

    public string IsSchemaAdmin(string userId)
    {
        string groupId = Request.QueryString["sk"];
        List<tblEmployeeGroupSchemaViewMapping> result = new List<tblEmployeeGroupSchemaViewMapping>();
        // When "sk" is absent or nothing is loaded, the result stays an empty list and the method
        // returns "".
        if (groupId != null && SchemaAdmins != null)
        {
            result = SchemaAdmins.Where(u => u.fkEmployeeGroupId == groupId && u.fkUserId == userId).ToList();            
        }

        if (result.Any())
        {
            return "checked=\"checked\"";
        }
        return "";
    }

    void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        // Stored first so that later reads of Admins and SchemaAdmins load this group's rows.
        SelectedGroupId = key;
        LoadEmployeeGroup(key);
    }

    public void LoadUsers()
    {
        this.repUsers.DataSource = this.UserList;
        this.repUsers.DataBind();
    }

    void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        var currentGroup = new tblEmployeeGroup();
        currentGroup.pkId = key;
        if (sm.DeleteEmployeeGroup(currentGroup))
        {
            // Only the key is known here, so the log text names the group by its pkId.
            this.CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagitbort användargrupp " + currentGroup.pkId;
            this.CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
        }
        else
            GlobalFunctions.SetErrorMessage("Personalgruppen kan ej tas bort. Det får inte finnas någon personal i gruppen, eller någon ikryssad som gruppansvarig. Det är mycket ovanligt att man tar bort en personalgrupp.");
    }

    void CtrlTemplateCrudList1_OnCrudAdd()
    {
        // The "#" prefix makes the update handler refuse this placeholder name until the user
        // changes it.
        tbName.Text = "#Ny användargrupp";
        tbAlias.Text = "";
        LoadEmployeeGroups();
        LoadUsers();
    }

    #endregion
}
