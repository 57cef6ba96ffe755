/*
 * Runs an admin editor for the current company's object groups, hosted around a reusable CRUD list
 * control whose add, delete, select and update events are handled here. Page_Load attaches the
 * handlers and fills the list with non-internal groups. Selecting a group copies its name and
 * description into the text boxes and binds the user repeater. Saving writes the group, then
 * replaces its admin set with the user ids posted from the page. ObjectList, UserList and Admins
 * each query once per control instance and then filter the cached result on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;

using Ixnerix.Common;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_object_ctrlEditObjectGroups : System.Web.UI.UserControl
{
    private SchemaManager sm = SchemaManager.Instance;
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)(Context.ApplicationInstance); } }

    /// <summary>
    /// The handlers are attached again on every request, because event wiring is not kept between
    /// postbacks. A missing or non-numeric "s" value leaves success at 0.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(CtrlTemplateCrudList1_OnCrudAdd);
        CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(CtrlTemplateCrudList1_OnCrudDelete);
        CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(CtrlTemplateCrudList1_OnCrudSelelectItem);
        CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(CtrlTemplateCrudList1_OnCrudUpdate);

        int.TryParse(Request.QueryString["s"], out success);
        LoadObjectGroups();
    }

    private void LoadObjectGroups()
    {
        // Groups whose isInternal is null are kept, since only true is filtered out.
        var objectGroup = sm.ListAllObjectGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(g => g.isInternal != true);
        if (objectGroup != null)
        {
            // Keys are group ids, and ToDictionary throws if two groups share one. Each name is
            // HTML-encoded before the icon markup is prepended, so only the img tag is rendered as
            // HTML.
            Dictionary<string, string> list = objectGroup.ToDictionary(k => k.pkId, v => "<img src='static/gfx/ico/group.png' /> " + HttpUtility.HtmlEncode(v.name));
            CtrlTemplateCrudList1.LoadCrudList(list);
        }
    }

    #region Object list
    private List<tblObject> _objectList;
    public List<tblObject> ObjectList
    {
        get
        {
            if (_objectList == null)
            {
                ObjectManager om = new ObjectManager();
                _objectList = om.GetObjectListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => u.active == true).ToList();
            }
            // Active objects are cached once per instance. Each read returns a new list with
            // objects in internal groups removed.
            return _objectList.Where(u => u.tblObjectGroup.isInternal != true).ToList();
        }
    }
    #endregion
    #region users
    private List<tblUsers> _userList;
    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                UserManger um = new UserManger();
                _userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.IsActive == true).ToList();
            }
            // Only users at level 400 or 500 whose employee group is not internal are returned.
            return _userList.Where(u => (u.UserLevel.Value == 400 || u.UserLevel.Value == 500) && u.tblEmployeeGroup.isInternal != true).ToList();
        }
    }
    #endregion
    #region Object group admins
    private List<tblObjectGroupUserAdmins> _admins;
    public List<tblObjectGroupUserAdmins> Admins
    {
        get
        {
            // Stays null until a group has been selected. After the first load, the same list is
            // returned even if SelectedGroupId changes later.
            if (_admins == null && !string.IsNullOrEmpty(SelectedGroupId))
            {
                SchemaManager sm = SchemaManager.Instance;
                _admins = sm.GetObjectGroupAdmins(SelectedGroupId);
            }
            return _admins;
        }
        set { _admins = value; }
    }
    #endregion
    #region CRUD list
    private int success;
    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        tblObjectGroup group = new tblObjectGroup();
        group.name = tbName.Text;
        group.description = tbDescription.Text;
        group.pkId = key;

        // Checkboxes that share one name post their checked values as a comma-separated string, so
        // the split gives one user id per checked box.
        string[] adminArr = null;
        if (!string.IsNullOrEmpty(Request.Form["cbUsersToEditPgroups"]))
            adminArr = Request.Form["cbUsersToEditPgroups"].Split(',');

        if (tbName.Text.Length < 1)
        {
            GlobalFunctions.SetErrorMessage("'Gruppnamn' saknar värde.");
            return;
        }
        // The name is trimmed before the check, so " #x" is rejected too. This also rejects the
        // "#Ny objektgrupp" placeholder set on add, which forces a rename before saving.
        if (tbName.Text.Trim().StartsWith("#"))
        {
            GlobalFunctions.SetErrorMessage("'Gruppnamn' kan inte börja på '#'.");
            return;
        }

        // An empty key means no group is selected, so a new group is created.
        if (key != "")//update
        {
            if (sm.UpdateObjectGroup(group))
            {
                // The admins are deleted and then recreated from the posted ids. If nothing is
                // checked, the group is left with no admins.
                sm.DeleteObjectGroupAdmins(key);//Ta bort admins
                if (adminArr != null) sm.CreateObjectGroupAdmins(key, adminArr);
                CtrlTemplateCrudList1.LogAddSubject = "{0} har ändrat objektgrupp " + group.name;
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                // Setting SelectedValue keeps the edited group selected after the redirect.
                CtrlTemplateCrudList1.SelectedValue = key;
                return;
            }
            GlobalFunctions.SetDefaultErrorMessage();
            return;
        }
        else//Create
        {
            string newObGrIdKey = "";
            if (sm.CreateObjectGroup(group, out newObGrIdKey))
            {
                if (adminArr != null) sm.CreateObjectGroupAdmins(newObGrIdKey, adminArr);
                CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat objektgrupp " + group.name;
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                CtrlTemplateCrudList1.SelectedValue = newObGrIdKey;
                return;
            }
            GlobalFunctions.SetDefaultErrorMessage();
            return;
        }
    }

    public string IsAdmin(string userId)
    {
        if (Admins != null)
        {
            // Matches on the group id in the "sk" query value, not on SelectedGroupId. Returns the
            // checked attribute text, or an empty string for users who are not admins.
            string id = Request.QueryString["sk"] as string;
            if (Admins.Where(u => u.tblUsers.pkId == userId && u.tblObjectGroup.pkId == id).Count() > 0)
                return "checked=\"checked\"";
        }
        return "";
    }

    private string SelectedGroupId;
    private void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        tblObjectGroup group = sm.GetObjectGroupById(key);
        // Must be set before LoadUsers, because Admins only loads once SelectedGroupId has a
        // value. If the group is not found, the text boxes keep their previous contents.
        SelectedGroupId = key;

        if (group != null)
        {
            tbName.Text = group.name;
            tbDescription.Text = group.description;
            LoadUsers();
        }
    }

    public void LoadUsers()
    {
        repUsers.DataSource = UserList;
        repUsers.DataBind();
    }

    private void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        // Only the id is filled in, so the log line names the group by its id.
        tblObjectGroup g = new tblObjectGroup();
        g.pkId = key;
        if (sm.DeleteObjectGroup(g))
        {
            CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagitbort objektgrupp " + g.pkId;
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            return;
        }
        GlobalFunctions.SetDefaultErrorMessage();
    }

    private void CtrlTemplateCrudList1_OnCrudAdd()
    {
        tbName.Text = "#Ny objektgrupp";
        tbDescription.Text = "";
        //Populera med tomma värden innan uppdatera
        LoadObjectGroups();
        // No group is selected on add, so Admins stays null and IsAdmin returns an empty string
        // for every user.
        LoadUsers();
    }
    #endregion
}
