/*
 * Lists a company's competences in a template CRUD list and lets a user create, edit or delete one
 * and choose which users hold it. Page_Load wires the list's four events to handlers, sets the
 * delete warning texts, and then fills the list, the employee groups and the users of the
 * user-select control on every request. Selecting an item fills the name and alias boxes and
 * checks the users who hold that competence. Saving either updates the selected id or creates a
 * new competence, then asks the list to redirect with that key selected. Each step catches
 * exceptions, logs them through DBErrorLog and shows a Swedish message instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_comptence_ctrlCompetence : System.Web.UI.UserControl
{
    /// <summary>
    /// Set to the selected key when an item is selected; otherwise it stays empty for the request.
    /// </summary>
    public string CompetenceId = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Subscriptions are added on every load because each request builds a new control
        // instance, so handlers from earlier requests are gone.
        CtrlTemplateCrudList1.OnCrudAdd += CtrlTemplateCrudList1_OnCrudAdd;
        CtrlTemplateCrudList1.OnCrudDelete += CtrlTemplateCrudList1_OnCrudDelete;
        CtrlTemplateCrudList1.OnCrudSelelectItem += CtrlTemplateCrudList1_OnCrudSelelectItem;
        CtrlTemplateCrudList1.OnCrudUpdate += CtrlTemplateCrudList1_OnCrudUpdate;

        CtrlTemplateCrudList1.DeleteText = "Ta bort kompetens";
        CtrlTemplateCrudList1.WarningTitle = "Varning!";
        CtrlTemplateCrudList1.WarningText = "Kompetensen tas bort från alla användare samt alla pass, både framåt och bakåt i tiden.";

        // Runs on postbacks too, so the list is rebuilt from the data store each request.
        LoadCompetences();
        LoadEmployeeGroups();
        LoadUsers();
    }

    private void LoadEmployeeGroups()
    {
        try { ctrlUserSelectList.UserEmployeeGroup = EmployeeGroups; }
        catch (Exception ex) { DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_user_ctrlCompetence", "LoadEmployeeGroups", ex, new object[0]); }
    }
    private void LoadUsers()
    {
        try { ctrlUserSelectList.UserList = UserList; }
        catch (Exception ex) { DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_user_ctrlCompetence", "LoadUsers", ex, new object[0]); }
    }
    private List<tblEmployeeGroup> _employeeGroups;
    private List<tblEmployeeGroup> EmployeeGroups
    {
        get
        {
            // Loaded at most once per instance and sorted by name; if the query throws, the error
            // is logged and null is returned.
            try { if (_employeeGroups == null) _employeeGroups = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.name).ToList(); }
            catch (Exception ex) { DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "EmployeeGroups", ex, new object[0]); }
            return _employeeGroups;
        }
    }

    private List<tblUsers> _userList;
    private List<tblUsers> UserList
    {
        get
        {
            try
            {
                if (_userList == null)
                {
                    UserManger userManger = new UserManger();
                    // Users whose employee group has isInternal set are left out, so they never
                    // appear as choices. Assigning null to UserList makes the next read query
                    // again.
                    _userList = userManger.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(e => e.tblEmployeeGroup.isInternal == false).ToList();
                }
            }
            catch (Exception ex) { DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "UserList", ex, new object[0]); }
            return _userList;
        }
        set { _userList = value; }
    }

    private void LoadCompetences()
    {
        try
        {
            List<tblCompetence> list = Competences;
            if (list != null)
            {
                // The list control takes string keys, so pkId becomes the key; for example, pkId 7
                // named "Svets" becomes the entry "7" → "Svets". A repeated pkId would make
                // ToDictionary throw, which the catch below logs.
                var cm = list.ToDictionary(k => k.pkId.ToString(), v => v.competenceName);
                CtrlTemplateCrudList1.LoadCrudList(cm);
            }
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "LoadCompetences", ex, new object[0]);
            GlobalFunctions.SetErrorMessage("Ett tekniskt fel har uppstått, försök igen senare.");
        }
    }
    private List<tblCompetence> _competences;
    private List<tblCompetence> Competences
    {
        get
        {
            try
            {
                // Returns the field when it is set; otherwise it lists the current company's
                // competences from CompetenceManager on each read.
                if (_competences != null) return _competences;
                return CompetenceManager.ListAllCompetence(IxbeDex.CurrentUser.CompanyId).ToList();  
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "Competences", ex, new object[0]);
                return _competences;
            }
        }
    }

    private bool IsCompanyCompetence(string key)
    {
        int id;
        List<tblCompetence> list = Competences;
        // The key must parse as an int and match a competence of the current company. For example,
        // "12" passes only if such a competence has pkId 12, and "abc" fails. Delete and update
        // use this check to refuse any other key.
        return list != null && int.TryParse(key, out id) && list.Any(c => c.pkId == id);
    }

    private void CtrlTemplateCrudList1_OnCrudAdd()
    {
        try
        {
            // Blank fields plus an empty CheckedUsers, rebound, give a form with no users checked
            // for a new competence.
            tbName.Text = "";
            tbAlias.Text = "";
            ctrlUserSelectList.CheckedUsers = "";
            ctrlUserSelectList.DataBind();
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "CtrlTemplateCrudList1_OnCrudAdd", ex, new object[0]);
            GlobalFunctions.SetErrorMessage("Ett tekninsk fel har uppstått, försök igen senare.");
        }
    }
    private void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        try
        {
            // A non-blank name means an item was loaded into the form; the key must also belong to
            // the current company.
            if (!string.IsNullOrWhiteSpace(tbName.Text) && key != "" && IsCompanyCompetence(key))
            {
                CompetenceManager.DeleteCompetence(key);
                // The log text and the redirect flag are set only after DeleteCompetence returns
                // without throwing.
                CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort kompetens " + tbName.Text;
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            else GlobalFunctions.SetErrorMessage("Välj först en kompetens att ta bort.");
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "CtrlTemplateCrudList1_OnCrudDelete", ex, new object[] { key });
            GlobalFunctions.SetErrorMessage("Ett tekninsk fel har uppstått, försök igen senare.");
        }
    }
    private void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        try
        {
            // int.Parse throws on a non-numeric key, and the catch below reports it as a technical
            // error.
            tblCompetence competence = Competences.Where(l => l.pkId == int.Parse(key)).FirstOrDefault();
            CompetenceId = key;
            if (competence != null)
            {
                tbName.Text = competence.competenceName;
                tbAlias.Text = competence.description;
                // Collects fkUserId from each listed user's competence rows for this key where
                // hasCompetence is true, then joins them with commas. For example, users "a" and
                // "b" give "a,b".
                var checkedUserIds = UserList.SelectMany(l => l.tblUserCompetence.Where(e => e.fkCompetenceId == int.Parse(key) && e.hasCompetence == true)).Select(k => k.fkUserId).ToList<string>();
                ctrlUserSelectList.CheckedUsers = string.Join(",", checkedUserIds);
                ctrlUserSelectList.DataBind();
            }
            else GlobalFunctions.SetErrorMessage("Vald kompetens kunde inte laddas, försök igen senare.");
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "CtrlTemplateCrudList1_OnCrudSelelectItem", ex, new object[] { key });
            GlobalFunctions.SetErrorMessage("Ett tekninsk fel har uppstått, försök igen senare.");
        }
    }
    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(tbName.Text))
            {
                if (key != "")
                {
                    // Because of short-circuiting, UpdateCompetence runs only when the key belongs
                    // to the company.
                    if (!IsCompanyCompetence(key) || CompetenceManager.UpdateCompetence(tbName.Text, tbAlias.Text, key, ctrlUserSelectList.CheckedUsers) == false)
                        GlobalFunctions.SetErrorMessage("Det gick inte att spara kompetensen, försök igen senare.");
                    else CtrlTemplateCrudList1.LogAddSubject = "{0} har ändrat kompetens " + tbName.Text;
                }
                else
                {
                    int removeIt = -1;
                    // On success the out parameter holds the new competence's id. For example, 42
                    // becomes key "42", so the list reselects the new item after the redirect.
                    if (CompetenceManager.CreateCompetence(tbName.Text, tbAlias.Text, ctrlUserSelectList.CheckedUsers, out removeIt) == false)
                        GlobalFunctions.SetErrorMessage("Det gick inte att skapa kompetensen, försök igen senare.");
                    else
                    {
                        key = removeIt.ToString();
                        CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat kompetens " + tbName.Text;
                    }
                }
                // Reached whenever the name is non-blank; SelectedValue receives either the
                // existing key or the id of the newly created competence.
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                CtrlTemplateCrudList1.SelectedValue = key;
                UserList = null; // nollställer så vi kan hämta ny data direkt
            }
            else GlobalFunctions.SetErrorMessage("Namnet på kompetensen kan inte vara tomt!");
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_comptence_ctrlCompetence", "CtrlTemplateCrudList1_OnCrudUpdate", ex, new object[] { key });
            GlobalFunctions.SetErrorMessage("Ett tekninsk fel har uppstått, försök igen senare.");
        }
    }
}
