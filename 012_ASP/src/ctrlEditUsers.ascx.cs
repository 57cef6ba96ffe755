/*
 * Drives an ASP.NET user control for listing, creating, editing and deleting a company's staff
 * records, including group membership, user level, active state, schedule visibility, competences,
 * union deal and dated salary rows. Page_Load wires the CRUD list events, restores the
 * show-inactive choice from a cookie, and binds the user list and group dropdown from lazily
 * cached lists. Selecting a user fills the form through LoadUser, and saving goes through
 * AddOrUpdateUser, which validates, creates or updates the user, then writes schema views,
 * competences, union deal and salary rows. The UserId field carries the selected key between the
 * CRUD handlers and SetSalaryData.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Collections;
using System.Globalization;
using Ixnerix.Common;

public partial class ctrl_user_ctrlEditUsers : System.Web.UI.UserControl, IPostBackEventHandler
{
    /// <summary>
    /// Markup for the show-inactive toggle; Page_Load picks one of the two labels from
    /// cbShowAll.Checked, so the label reflects the current filter and not the action.
    /// </summary>
    private const string InactiveStaffLabel = "<img src='static/gfx/ico/check_box_unchecked.png' class='L' style='margin-right:5px;'/>Visa inaktiva";
    private const string ActiveStaffLabel = "<img src='static/gfx/ico/check_box.png' class='L' style='margin-right:5px;'/>Dölj inaktiva";

    /// <summary>
    /// um is a new instance per control, while the other managers come from static Instance
    /// properties.
    /// </summary>
    private readonly UserManger um = new UserManger();
    private readonly SchemaManager sm = SchemaManager.Instance;
    private readonly CompanyManager cm = CompanyManager.Instance;
    private readonly SalaryManager _salm = SalaryManager.Instance;

    /// <summary>
    /// Set on every Page_Load to today's date in yyyy/MM/dd form, with slashes in place of dashes.
    /// </summary>
    public string Today = "";
    /// <summary>
    /// Holds the key of the user being selected or updated; SetSalaryData reads it to filter and
    /// assign salary rows.
    /// </summary>
    public string UserId = "";
    /// <summary>
    /// Remembers the last station seen while the schema repeater renders, so GetCurrentStation
    /// emits one header row per station.
    /// </summary>
    private string _currentStationId = "";

    /// <summary>
    /// Active state of the loaded user; AddOrUpdateUser refreshes it from the database to detect a
    /// reactivation that must count against the license.
    /// </summary>
    public bool ActiveCheckedOnLoad = true;
    /// <summary>
    /// Filled by LoadUser from the user's schema-view mappings and read by IsSchemaVisible to
    /// pre-check schema boxes.
    /// </summary>
    private List<tblUserSchemaViewMapping> _userSchemaViewList = new List<tblUserSchemaViewMapping>();
    /// <summary>
    /// The user loaded into the form; SetAdminRightsForLoadedUser and IsSchemaVisible depend on it
    /// being set first.
    /// </summary>
    public tblUsers CurrUser;

    public string ShowInactiveStaffLabel = "";
    /// <summary>
    /// JSON array of the loaded user's salary rows, left as an empty array when salary is hidden or
    /// no user is loaded.
    /// </summary>
    public string SalaryString = "[]";
    /// <summary>
    /// CSS display value for the new-group input; OnPreRender and SetEmployeeGroupDropDown switch
    /// it between none and block.
    /// </summary>
    public string DivNewEmployeeDisplayValue = "none";

    /// <summary>
    /// Overwritten in SetSalaryData with the pay type of each newly created salary row.
    /// </summary>
    public bool Monthly = false;
    /// <summary>
    /// Backing flag used only when the current user's level is below 500.
    /// </summary>
    private bool _displaySalary;

    /// <summary>
    ///  Vi hämtar hem timmar per vecka
    /// </summary>
    public int GetMonthlyHours()
    {
        // Reads the company's StandardWorkHours integer setting; when the mapping or its value is
        // null it falls back to 168.
        tblCompanySettingsMapping mh = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.StandardWorkHours);
        if (mh != null)
            if (mh.val_int != null)
            {
                int hours = (int)mh.val_int;
                return hours;
            }
        // Returnerar default om ingen hittas.

        return 168;
    }

    /// <summary>
    /// Also gates the personal-number format check in AddOrUpdateUser.
    /// </summary>
    public bool DisplayPersonalNumber
    {
        get { return IxbeDex.CurrentCompany.DisplayStaffTimer; }
    }

    public bool DisplayTaxiDetails
    {
        get { return IxbeDex.CurrentCompany.DisplayTaxi; }
    }

    public bool DisplaySalary
    {
        get
        {
            // Levels below 500 get the flag computed by SetAdminRightsForLoadedUser; level 500 and
            // above, or a null level, always see salary.
            if (IxbeDex.CurrentUser.User.UserLevel < 500 && IxbeDex.CurrentUser.User.UserLevel != null)
                return _displaySalary;
            return true;
        }
        set
        {
            _displaySalary = value;
        }
    }

    public bool DisplayExportDetails
    {
        get 
        { 
            // True when either export module is enabled on the current company.
            if (IxbeDex.CurrentCompany.DisplayPaXmlExport || IxbeDex.CurrentCompany.DisplayVismaExport)
                return true;
            return false;
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // A level 500 user with only one group item, which is then the added "-1" entry, or any
        // user who has chosen "-1", sees the new-group input.
        if (this.ddlStaffGroup.Items.Count == 1 && IxbeDex.CurrentUser.User.UserLevel == 500)
        {
            this.DivNewEmployeeDisplayValue = "block";
        }
        else if (this.ddlStaffGroup.SelectedValue == "-1")
        {
            this.DivNewEmployeeDisplayValue = "block";
        }

        // Only group admins may add users, so the add button is hidden otherwise.
        if (!IsUserGroupAdmin)
            CtrlTemplateCrudList1.VisibleBtnAdd = false;
    }

  

    /// <summary>
    /// Runs on every request, first load and postback, so event wiring and list binding must happen
    /// here each time.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Använd för sorteringstabler
        Today = DateTime.Today.ToString("yyyy-MM-dd").Replace("-", "/");

        // Delegate subscriptions do not survive postbacks, so the CRUD events are attached on each
        // load before the child control raises them.
        CtrlTemplateCrudList1.OnCrudAdd += CtrlTemplateCrudList1_OnCrudAdd;
        CtrlTemplateCrudList1.OnCrudDelete+=CtrlTemplateCrudList1_OnCrudDelete;
        CtrlTemplateCrudList1.OnCrudSelelectItem+=CtrlTemplateCrudList1_OnCrudSelelectItem;
        CtrlTemplateCrudList1.OnCrudUpdate+=CtrlTemplateCrudList1_OnCrudUpdate;
        
        ClearLbls();

        this.CtrlUserComboBox1.Width = "172";

        // The cookie is read only on first load; on postback the checkbox keeps its posted state.
        if (!IsPostBack)
        {
            HttpCookie cookie = this.Request.Cookies.Get("cbShowAll");
            if (cookie != null)
                cbShowAll.Checked = Convert.ToBoolean(cookie.Value);
        }

        if (cbShowAll.Checked)
            this.ShowInactiveStaffLabel = ActiveStaffLabel;
        else
            this.ShowInactiveStaffLabel = InactiveStaffLabel;

        // LoadUsers binds the user lists before DataBind so the data-bound markup sees the
        // filtered list.
        LoadUsers();

        SetEmployeeGroupDropDown();

        // Change events fire after Load, so subscribing here still catches this request's toggle;
        // the handler then rebuilds the already cached filtered list.
        cbShowAll.CheckedChanged += cbShowAll_CheckedChanged;

        DataBind();


          // The levels persist in view state across postbacks, so they are only added once;
          // Administrator (500) is offered only to users above level 400.
          if (ddlLevel.Items.Count == 0)
        {
            ddlLevel.Items.Add(new ListItem("Användare", "100"));
            ddlLevel.Items.Add(new ListItem("Schemaläggare", "400"));

            if (IxbeDex.CurrentUser.User.UserLevel > 400)
                ddlLevel.Items.Add(new ListItem("Administratör", "500"));
        }

        // Impersonation is shown only to internal administrators.
        if(IsInternal())
            btnLoginAsUser.Visible = true;
    }
    public string LoggedInUser()
    {
        return IxbeDex.CurrentUser.User.pkId;
    }

    /// <summary>
    /// True only for a level 500 user whose own employee group is flagged internal.
    /// </summary>
    public bool IsInternal()
    {
        if (IxbeDex.CurrentUser.User.UserLevel == 500)
            return um.RetriveUser(IxbeDex.CurrentUser.User.pkId,true).tblEmployeeGroup.isInternal;
        return false;
    }

    /// <summary>
    /// Clearing the cache forces FilteredUserList to re-read cbShowAll.Checked when LoadUsers runs
    /// again.
    /// </summary>
    void cbShowAll_CheckedChanged(object sender, EventArgs e)
    {
        _filteredUserList = null;
        LoadUsers();
    }

    /// <summary>
    /// UserId is set before saving because SetSalaryData on the update path reads that field rather
    /// than a parameter.
    /// </summary>
    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        UserId = key;
        AddOrUpdateUser(key);
    }

    /// <summary>
    /// Loads the selected user into the form and binds the competence list to the user's current
    /// competences.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        UserId = key;
        LoadUser(key);
        LoadUsersCompetences(key);
    }

    /// <summary>
    /// When the manager refuses the delete, an error asking to deactivate instead is shown and no
    /// log or redirect is set.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        //Det gick int att ta bort användaren.
        if (!um.DeleteUser(key, IxbeDex.CurrentUser.CompanyId))
        {
            GlobalFunctions.SetErrorMessage("Användaren kan inte tas bort då den tidigare blivit schemalagd. Avaktivera istället användaren.");
            return;
        }

        // The key is appended to the log subject; the "{0}" placeholder is left for the CRUD list
        // to fill.
        CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort användare (" + key + ")";
        CtrlTemplateCrudList1.LogDeleteMsg = "";
        CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
    }

    /// <summary>
    /// Resets the form to defaults and seeds a placeholder first name and a generated password for
    /// the new user.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudAdd()
    {
        ClearForm();
        tbFirstname.Text = "#Ny användare";
        tbPassword.Text = Ixnerix.Common.Util.GetRandomPassword();
    }

    /// <summary>
    /// "-1" is the placeholder item from UnionDealList meaning the main agreement, stored as a null
    /// foreign key.
    /// </summary>
    private void SetUserUnionDealFk(string userId, string fkUnionDealId)
    {
        if (fkUnionDealId == "-1")
        {
            um.SetUserUnionDealFk(userId, null, IxbeDex.CurrentUser.CompanyId);
        }
        else
        {
            um.SetUserUnionDealFk(userId, fkUnionDealId, IxbeDex.CurrentUser.CompanyId);
        }
    }

    private void SetUserListCrud()
    {
        // Keys are user ids; each value is HTML with a sprite icon and the encoded full name, so
        // names cannot inject markup.
        CtrlTemplateCrudList1.LoadCrudList(FilteredUserList.ToDictionary(key => key.pkId, value => "<i class='sprite sprite-" + value.Sprite + "'></i> " + HttpUtility.HtmlEncode(value.FullName)));
    }

/// <summary>
/// Narrows UserList for schedulers (level 400) to users in groups they administer with a lower
/// level, then drops inactive users unless show-all is checked.
/// </summary>
public List<tblUsers> GetFilteredUserList()
{
    var filteredUserList = UserList;

    if (IxbeDex.CurrentUser.User.UserLevel == 400)
    {
        var currBoosUser = filteredUserList.FirstOrDefault(u => u.pkId == IxbeDex.CurrentUser.User.pkId);

        if (currBoosUser != null)
        {
            // Each user is paired with each admin mapping of the current scheduler; a user
            // survives when its group matches a mapping and its level is below the scheduler's, so
            // a level 100 user in an administered group stays while another level 400 user in it
            // is dropped.
            filteredUserList = filteredUserList.SelectMany(u => currBoosUser.tblEmployeeGroupUserAdmins, (u, e) => new { u, e })
                .Where(a => a.u.FkEmployeeGroup == a.e.FkEmployeeGroupId
                    && a.u.UserLevel < currBoosUser.UserLevel)
                .Select(a => a.u)
                .ToList();
        }
    }

    // Applied for every level, after the scheduler filter.
    if (!cbShowAll.Checked)
    {
        filteredUserList = filteredUserList.Where(u => u.IsActive).ToList();
    }

    return filteredUserList;
}

   
    /// <summary>
    /// Level 500 is always an admin; a level 400 user counts only when one of the groups in
    /// EmployeeGroupList is among the groups they administer; other levels get false.
    /// </summary>
    public bool IsUserGroupAdmin
    {
        get {

        if (!(IxbeDex.CurrentUser.User.UserLevel == 400))
        {
            return IxbeDex.CurrentUser.User.UserLevel == 500;
        }
        else
        {
            var CurrUser = this.UserList.FirstOrDefault(u => u.pkId == IxbeDex.CurrentUser.User.pkId);

            if (CurrUser != null)
            {
                // Här vill vi bara ha med de grupper användaren administrerar.

                var result =
                (from g in EmployeeGroupList
                 join e in CurrUser.tblEmployeeGroupUserAdmins on g.pkId equals e.FkEmployeeGroupId
                 select g).ToList();

                if (result.Any())
                    return true;
            }
            // For a level 400 user without a match this comparison yields false.
            return IxbeDex.CurrentUser.User.UserLevel == 500;
        }
        
        }
    }

    private List<tblEmployeeGroup> _employeeGroupFiltered;
    /// <summary>
    /// Cached per request; schedulers see only groups they administer, everyone else sees all
    /// groups plus a "-1" entry that opens the new-group input.
    /// </summary>
    public List<tblEmployeeGroup> EmployeeGroupFiltered
    {
        get
        {
            if (_employeeGroupFiltered == null)
            {
                var filteredEmpGroupList = EmployeeGroupList;

                // For other levels the "-1" item is added to the list object EmployeeGroupList
                // caches, since filteredEmpGroupList refers to it.
                if (IxbeDex.CurrentUser.User.UserLevel == 400)
                {
                    var CurrUser = this.UserList.FirstOrDefault(u => u.pkId == IxbeDex.CurrentUser.User.pkId);

                    if (CurrUser != null)
                    {
                        // Här vill vi bara ha med de grupper användaren administrerar.

                        filteredEmpGroupList =
                        (from g in filteredEmpGroupList
                         join e in CurrUser.tblEmployeeGroupUserAdmins on g.pkId equals e.FkEmployeeGroupId
                         select g).ToList();
                    }
                }
                else
                {
                    // Så att ny personalgrupp kan läggas till.
                    filteredEmpGroupList.Add(new tblEmployeeGroup() {pkId = "-1", name = "*Lägg till ny personalgrupp*"});
                }

                _employeeGroupFiltered = filteredEmpGroupList;
            }


            return _employeeGroupFiltered;
        }
    }

    private void SetEmployeeGroupDropDown()
    {

        // Schedulers cannot create groups, so the new-group input starts hidden for them.
        if (IxbeDex.CurrentUser.User.UserLevel == 400)
            DivNewEmployeeDisplayValue = "none";

        this.ddlStaffGroup.DataSource = EmployeeGroupFiltered;
        this.ddlStaffGroup.DataTextField = "name";
        this.ddlStaffGroup.DataValueField = "pkId";
        this.ddlStaffGroup.DataBind();
    }

    /// <summary>
    /// Laddar alla användare som finns i bolaget.
    /// </summary>
    public void LoadUsers()
    {
        //Cookies.
        this.Response.Cookies.Add(new HttpCookie("cbShowAll", cbShowAll.Checked.ToString()));

        // Rebinds the union deal dropdown; the current user's deal is selected afterwards in
        // LoadUnionDeals.
        LoadUnionDealList();
        //Vi har en checkbox för att visa de "inaktiva".
        SetUserListCrud();
        // Both list controls share the same cached filtered list as the CRUD list.
        this.ucctrlUserBigList.UserList = FilteredUserList;
        this.CtrlUserComboBox1.UserList = FilteredUserList;
    }

    private void UpdateUserSchemaView(string userId)
    {
        // Checkboxes sharing the name cbSchemasToView post as one comma-joined value, which is
        // split into schema ids.
        var schemasToView = Request.Form["cbSchemasToView"];
        //Standard för alla.
        string[] schemas = { "" };

        if (!String.IsNullOrEmpty(schemasToView))
            schemas = schemasToView.Split(',');

        // Vi tar först bort alla och skapar sedan alla som är ifyllda.

        um.DeleteUserSchemaView(userId, IxbeDex.CurrentUser.CompanyId);

        // Mappings are always deleted first; when nothing is checked the user ends with no schema
        // views.
        if (!String.IsNullOrEmpty(schemasToView))
            um.CreateUserSchemaView(userId, schemas, IxbeDex.CurrentUser.CompanyId);
    }


    /// <summary>
    /// Kontrollera om maxantalet av användare för bolaget är nådd.
    /// </summary>
    /// <returns></returns>
    private bool MaxUsersAllowedReached(bool reactivatingUser)
    {
        // Counts active users in UserList and adds one when reactivating; with maxUsers 10, ten
        // active users plus a reactivation give 11, which exceeds the limit, while nine give 10
        // and pass.
        var company = IxbeDex.CurrentCompany.GetCompany();

        if (company != null)
            if (company.maxUsers != null && UserList != null)
            {
                var userCount = UserList.Where(e => e.IsActive).ToList().Count;
                if (reactivatingUser)
                    userCount += 1;

                if (userCount > company.maxUsers)
                    return true;
            }
        return false;
    }

    /// <summary>
    /// Builds a detached tblUsers from the form, validates it, resolves level, active state and
    /// group, then creates a new user when the key is empty or updates the existing one.
    /// </summary>
    private void AddOrUpdateUser(string key)
    {
        var username = tbUsername.Text;
        var puserId = key;
        decimal hoursalary = 0;
        var userlevel = 100;

        var unionDealId = ddlUserUnionDeal.SelectedValue;
        // Skapa en ny tblUsers post.
        var tblUser = new tblUsers()
        {
            pkId = key,
            FirstName = tbFirstname.Text,
            LastName = tbLastname.Text,
            UserName = username,
            Email = tbEmail.Text,
            Comments = tbComments.Text
        };

        // A blank password box leaves Password unset so an update does not overwrite it.
        if (!String.IsNullOrWhiteSpace(tbPassword.Text))
            tblUser.Password = tbPassword.Text;

        var workMinutesPerDay = 480.00M;
        // On a parse failure TryParse replaces the 480 default, but the property is only assigned
        // on success.
        if (Decimal.TryParse(tbWorkMinutesPerDay.Text, out workMinutesPerDay))
            tblUser.workMinutesPerDay = workMinutesPerDay;

        tblUser.Adress = tbAdress.Text;
        tblUser.City = tbCity.Text;
        // Spaces are stripped, so "123 45" is stored as "12345".
        tblUser.PostalCode = tbPostalCode.Text.Replace(" ", string.Empty);
        tblUser.Area = tbArea.Text;
        tblUser.TaxiNumber = tbTaxiNumber.Text;
        tblUser.ExternalEmployeeNumber = tbExternalEmployeeNumber.Text;

        if (rbSallaryType.SelectedValue == "Månadslön")
            tblUser.SallaryType = 0;
        else
            tblUser.SallaryType = 1;

        // The two personal-number boxes are joined with a dash, giving a "123456-7890" shape when
        // both are filled.
        var personalNumber = tbPersonalNumber.Text + "-" + tbPersonalNumber2.Text;
        tblUser.PersonalNumber = personalNumber;

        // An empty box or "0" stores null; any other text goes through decimal.Parse with the
        // current culture.
        if (string.IsNullOrEmpty(tbAltEmployeeTax.Text) || tbAltEmployeeTax.Text == "0")
            tblUser.AlternativeEmployersTax = null;
        else
            tblUser.AlternativeEmployersTax = decimal.Parse(tbAltEmployeeTax.Text);

        if (tblUser.FirstName.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditUsers.tbFirstname.valError", "sv"));
            return;
        }
        else if (tblUser.LastName.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditUsers.tbLastname.valError", "sv"));
            return;
        }
        else if (tblUser.UserName.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditUsers.tbUserName.valError", "sv"));
            return;
        }
        else if (this.DisplayPersonalNumber && !Regex.IsMatch(tblUser.PersonalNumber, @"\d{6}\-\d{4}") && rbUserActive.Checked)
        {
            // The pattern is not anchored, so it accepts any text containing six digits, a dash
            // and four digits; it is checked only when the personal-number module is on and the
            // user is marked active.
            GlobalFunctions.SetErrorMessage("Personnummer är inte korrekt ifyllt. Detta måste göras om man har modulen Stämpelklocka aktiverad.");
            return;
        }
        else if (String.IsNullOrEmpty(key) && !Ixnerix.Common.Util.ValidatePassword(tbPassword.Text))
        {
            // Password strength is enforced only for new users, where the key is empty.
            GlobalFunctions.SetErrorMessage("'Lösenordet' är inte tillräckligt säkert.");
            return;
        }

        // If the level does not parse, TryParse sets userlevel to 0.
        Int32.TryParse(ddlLevel.SelectedValue, out userlevel);
        tblUser.UserLevel = userlevel;

        // Inactive users get an end date ten years in the past and active ones fifty years ahead;
        // LoadUser treats an end date after now as active.
        if (rbUserInactive.Checked)
            tblUser.ActiveToDate = DateTime.Now.AddYears(-10);
        else
            tblUser.ActiveToDate = DateTime.Now.AddYears(50);

        if (cbUserCanViewAllSchema.Checked)
            tblUser.canViewAllSchema = true;
        else
            tblUser.canViewAllSchema = false;

        // "-1" means the new-group option: the typed name becomes both alias and name of a group
        // with a fresh GUID.
        if (ddlStaffGroup.SelectedValue == "-1")
        {
            //Skapas ny personalgrupp.
            if (tbNewEmployeeGroup.Text == "")
            {
                GlobalFunctions.SetErrorMessage("'Personal grupp' saknar värde.");
                return;
            }
            var newEmpGroup = new tblEmployeeGroup
                {
                    alias = tbNewEmployeeGroup.Text,
                    name = tbNewEmployeeGroup.Text,
                    pkId = Guid.NewGuid().ToString()
                };
            // The user gets a stub group holding only the key; if creation returns false no group
            // is assigned here.
            if (sm.CreateEmployeeGroup(newEmpGroup))
            {
                tblUser.tblEmployeeGroup = new tblEmployeeGroup {pkId = newEmpGroup.pkId};
            }
        }
        else
        {
            tblUser.tblEmployeeGroup = new tblEmployeeGroup{pkId = ddlStaffGroup.SelectedValue};
        }

        // Ny post.
        if (puserId == "")
        {
            // New users are blocked only when the current active count already exceeds the
            // license.
            if (!MaxUsersAllowedReached(false)) //Är uppladdningen påbörjad och usern ny.
            {
                //Validera först mot användarnamn. Måste vara unikt.
                int countUserName = um.GetCountOfUserName(username);
                if (countUserName > 0)
                {
                    // The existing count is appended, so "anna" with two matches becomes "anna2",
                    // and the new name is written back to the textbox.
                    username = username + countUserName.ToString(CultureInfo.InvariantCulture);
                    GlobalFunctions.SetErrorMessage("'Användarnamnet' finns redan, system automatgenerade ett nytt. ('" + username + "')");
                    this.tbUsername.Text = username;
                    tblUser.UserName = username;
                }

                // A new extended record carries cell phone, bank details and an hourly salary that
                // is always 0 here.
                var temp = new tblUsersExtended { pkId = Guid.NewGuid().ToString() };
                var tblusers = temp;

                tblUser.tblUsersExtended.Add(tblusers);
                tblusers.cellPhone = tbCellPhone.Text;
                tblusers.hourSalery = hoursalary;
                tblusers.bankAccount = tbKontonummer.Text;
                tblusers.clearingNumber = tbClearingnummer.Text;

                tblUser.tblCompany = new tblCompany { pkId = IxbeDex.CurrentUser.CompanyId };

                string ouserId;
                // On success the returned id, not the form key, is used for every follow-up write.
                if (um.CreateUser(tblUser, IxbeDex.CurrentUser.CompanyId, out ouserId))
                {
                    UpdateUserSchemaView(ouserId);

                    // Competences, schema views, union deal and salary rows are written only after
                    // the user row exists.
                    CompetenceManager.AddCompetencesToUsers(ouserId, ctrlCompetenceList.SelectedCompetencesIds);

                    if (!String.IsNullOrEmpty(unionDealId))
                        SetUserUnionDealFk(ouserId, unionDealId);

                    //Vi matar in all lönedata i databasen här.
                    SetSalaryData(ouserId);

                    CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat användare " + tblUser.FullName + " (" + tblUser.pkId + ")";
                    CtrlTemplateCrudList1.LogAddMsg = "";
                    CtrlTemplateCrudList1.SelectedValue = ouserId;
                    CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                }
                else
                {
                    GlobalFunctions.SetDefaultErrorMessage();
                }
            }
            else
            {
                ClearForm();
                GlobalFunctions.SetErrorMessage("Licensen tillåter inga fler aktiva användare.");
            }
        }
        else
        {
            //Finns det framtida pass där eventuella kompetenser försvinner?
            var eventInFutureWhereUserLacksCompetence = CompetenceManager.ListFutureEventsWhereUserLacksCompetence(tblUser.pkId, ctrlCompetenceList.UnSelectedCompetencesIds);
            if (eventInFutureWhereUserLacksCompetence.Any())
            {
                GlobalFunctions.SetErrorMessage(
                    "Framtida pass med kompetenskrav måste hanteras innan du kan spara.");
                // Response.Redirect ends the request by default, so the update below does not run
                // while such future shifts exist.
                Response.Redirect(Request.RawUrl);
            }

            //Avgör om användaren ska räknas med i licensen.
            bool currentlyActive = false;
            // Re-reads the stored active state because the field's value from LoadUser does not
            // carry over to this postback.
            var user = um.RetriveUser(puserId, true);
            if (user != null)
                this.ActiveCheckedOnLoad = user.IsActive;

            //Ska vi aktivera en inaktiv user.
            if (rbUserActive.Checked && !ActiveCheckedOnLoad)
                currentlyActive = true;

            // Only a reactivation is checked against the license; saving a user who stays active
            // or inactive is never blocked here.
            if (!MaxUsersAllowedReached(currentlyActive) || !currentlyActive)
            {
                //Validera först mot användarnamn. Måste vara unikt.
                int countUserName = um.GetCountOfUserName(username);
                if (countUserName > 0)
                {

                  var checkUser =  um.RetriveUserFromUsernameOrTele(username);

                  // A match owned by the user being edited keeps the name; only a different owner
                  // triggers the numeric suffix.
                  if (checkUser.pkId != puserId)
                  {
                      username = username + countUserName.ToString(CultureInfo.InvariantCulture);
                      GlobalFunctions.SetErrorMessage("'Användarnamnet' finns redan, system automatgenerade ett nytt. ('" + username + "')");
                  }


                    this.tbUsername.Text = username;
                    tblUser.UserName = username;
                }

                var tblusers = new tblUsersExtended();
                tblusers.cellPhone = tbCellPhone.Text;
                tblusers.hourSalery = hoursalary;
                tblusers.clearingNumber = tbClearingnummer.Text;
                tblusers.bankAccount = tbKontonummer.Text;
                
                // The extended record has no key, so how it is merged is up to UpdateUser.
                tblUser.tblUsersExtended.Add(tblusers); 
                //Vi gör en vanlig uppdatering.
                if (um.UpdateUser(tblUser,IxbeDex.CurrentUser.CompanyId))
                {
                    // Called without an id, so SetSalaryData uses the UserId field set by the CRUD
                    // update handler.
                    CompetenceManager.AddCompetencesToUsers(tblUser.pkId, ctrlCompetenceList.SelectedCompetencesIds);

                    UpdateUserSchemaView(tblUser.pkId);

                    if (!String.IsNullOrEmpty(unionDealId))
                        SetUserUnionDealFk(tblUser.pkId, unionDealId);
                    //Vi lägger in all lönedata i databasen.
                    SetSalaryData();


                    CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat användare " + tblUser.FullName + " (" + key + ")";
                    CtrlTemplateCrudList1.LogUpdateMsg = "";
                    CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                }
                else
                {
                    GlobalFunctions.SetDefaultErrorMessage();
                }
            }
            else
            {
                GlobalFunctions.SetErrorMessage("Licensen tillåter inga fler aktiva användare.");
            }
        }
    }

    /// <summary>
    /// Anropas när användare sparar informationen. Vi måste matcha alla items med aktuell lönedata.
    /// </summary>
    /// <param name="userId"></param>
    private void SetSalaryData(string userId = null)
    {
        // The Where is deferred, so UserId is compared each time FirstOrDefault enumerates, after
        // the loop has applied any userId argument.
        var salaryData = um.GetCompanySalaryList(IxbeDex.CurrentUser.CompanyId).Where(x => x.UserId == UserId);
        var serializedSalaryData = tbSalaryData.Text;

        // tbSalaryData holds the client-side salary grid as a JSON array of TempSalaryObject.
        var newSalaryList = MELVALIN.Serialize.JSON.DeserializeJson<List<TempSalaryObject>>(serializedSalaryData);
        foreach (var item in newSalaryList)
        {
            // The open-ended marker is stored as the sentinel date that GetSalaryDate turns back
            // into "Tillsvidare".
            if (item.DateEnd == "Tillsvidare")
                item.DateEnd = "2100-01-01";

            //Vi matchar med alla items i formuläret.
            if(userId != null)
                UserId = userId;
            // matchar items
            var match = salaryData.FirstOrDefault(x => x.GuidId == item.pkId);
            // Rows with a known GUID are updated only when start date, hourly rate, salary or pay
            // type differ from the stored values; rows not in the form are left untouched.
            if (match != null)
            {
                //Gå inte in och uppdatera om inte datumet ändrats. Eller timlönen, lönen eller lönetypen.

                if (match.DateStart.ToString("yyyy-MM-dd") != item.DateStart || match.HourSalary.ToString(CultureInfo.InvariantCulture) != item.HourSalary
                    || Convert.ToString(match.Salary, CultureInfo.InvariantCulture) != (item.Salary ?? "") || match.IsMonthly != item.IsMonthly)
                {
                    decimal? salary = null;
                    // Dots are replaced by commas before Convert.ToDecimal under the current
                    // culture, so "12.5" parses as 12.5 where comma is the decimal separator.
                    if(!string.IsNullOrWhiteSpace(item.Salary))
                        salary = Convert.ToDecimal(item.Salary.Replace(".", ","));

                    //Vi uppdaterar
                    var updateSalary = new tblUsersSalary
                        {
                            pkId = item.pkId,
                            hourSalary = Convert.ToDecimal(item.HourSalary.Replace(".", ",")),
                            isMonthly = item.IsMonthly == "Månad",
                            salary = salary,
                            modifiedBy = IxbeDex.CurrentUser.User.pkId,
                            modifiedDate = Convert.ToDateTime(item.DateStart)
                        };

                    // modifiedDate carries the row's start date, not the time of the edit.
                    um.UpdateSalary(updateSalary, IxbeDex.CurrentUser.CompanyId);
                }
            }
            else
            {
        
                //Blanka datum sätts till 2000-01-01.
                if (item.DateStart == "")
                    item.DateStart = "2000-01-01";

                // Unmatched rows are new: a blank start date becomes the year 2000 default and
                // "Månad" marks a monthly salary.
                Monthly = item.IsMonthly == "Månad";

                // Här ska värdena läggas in i ny lönepost.
                var newSalary = new tblUsersSalary
                    {
                        pkId = Guid.NewGuid().ToString(),
                        fkCompanyId = IxbeDex.CurrentUser.CompanyId,
                        fkUserId = UserId,
                        hourSalary = Convert.ToDecimal(item.HourSalary.Replace(".", ",")),
                        salary = string.IsNullOrWhiteSpace(item.Salary) ? (decimal?)null : Math.Round(Convert.ToDecimal(item.Salary.Replace(".", ",")), 2),
                        isMonthly = Monthly,
                        modifiedBy = IxbeDex.CurrentUser.User.pkId,
                        modifiedDate = Convert.ToDateTime(item.DateStart),
                    };

                um.CreateSalary(newSalary, IxbeDex.CurrentUser.CompanyId);
            }
        }

    }

    /// <summary>
    /// Laddar en lista med scheman i bolaget.
    /// </summary>
    private void LoadSchemaList()
    {
        // Only schemas of type "1" are listed.
        repSchemaList.DataSource = sm.GetSchemaAndStationFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).Where(e => e.FkSchemaType == "1");
        repSchemaList.DataBind();
    }

    /// <summary>
    /// 1. Avgör om man ska visa lön.
    /// </summary>
    private void SetAdminRightsForLoadedUser()
    {
        //Finns det några rättigheter för att rädigera personalgrupper på "laddade" användare.
        if (IxbeDex.CurrentUser.User.UserLevel < 500 && IxbeDex.CurrentUser.User.UserLevel != null)
        {
            //Kontrollera om denne user har rättigheter att redigera hela bolaget.
            var CurrUser = this.UserList.FirstOrDefault(u => u.pkId == IxbeDex.CurrentUser.User.pkId);
            //Vi behöver filtera på CurrentUser också
            var empGroupOfLoadedEmployee = this.CurrUser.tblEmployeeGroup;

            // For levels below 500, salary is shown only when the current user administers the
            // loaded user's group with CanEditSalary set; if the current user is not in UserList
            // the flag keeps its previous value.
            if (CurrUser != null)
            {
                //Vi filtrerar för att se om den anställde är med i grupper som användaren 'driver'.
                this.DisplaySalary = CurrUser.tblEmployeeGroupUserAdmins.Where(
                    e => e.FkEmployeeGroupId == empGroupOfLoadedEmployee.pkId && e.FkUserId == IxbeDex.CurrentUser.User.pkId && e.CanEditSalary == true).ToList().Any();
            }
        }
        else
        {
            //Lön ska visas.
            DisplaySalary = true;
        }

        //Sätt Lön enablat?
        this.phSalaryTab.Visible = DisplaySalary;
        // Both salary tab placeholders follow the same flag.
        this.phSalaryTabSelect.Visible = DisplaySalary;
    }

    /// <summary>
    /// All members are strings or bools mirroring the salary grid columns.
    /// </summary>
    public class SalaryDataForUser
    {
        public string pkId;
        public string HourSalary;
        public bool IsMonthly;
        public string Salary;
        public string DateStart;
        public string DateEnd;
        public string Remove;
    }

    /// <summary>
    /// Shape of each row deserialized from tbSalaryData; IsMonthly is the text "Månad" for monthly
    /// pay.
    /// </summary>
    public class TempSalaryObject
    {
        public string HourSalary { get; set; }
        public string Salary { get; set; }
        public string IsMonthly { get; set; }
        public string pkId { get; set; }
        public string DateStart { get; set; }
        public string DateEnd { get; set; }
    }

    /// <summary>
    /// Hämta ut all lönedata för laddat id.
    /// </summary>
    /// <returns></returns>
    public string GetUserSalaryData(string userId)
    {
        // Returns "[]" when the user has no salary rows.
        var companyUsersSalary =
            um.GetCompanySalaryList(IxbeDex.CurrentUser.CompanyId).Where(x => x.UserId == userId).ToList();

        if (!companyUsersSalary.Any())
            return "[]";

        var arrList = new ArrayList();

        foreach (var item in companyUsersSalary)
        {
            // DateEnd goes through GetSalaryDate, which shows "Tillsvidare" only when the short
            // date string equals the sentinel, which depends on the current culture's short date
            // format; Remove carries the row GUID in a guidId attribute for the client.
            arrList.Add(new
            {
                pkId = item.GuidId,
                HourSalary = item.HourSalary,
                IsMonthly = item.IsMonthly,
                Salary = item.Salary,
                DateStart = item.DateStart.ToShortDateString(),
                DateEnd = GetSalaryDate(item.DateEnd.ToShortDateString()),
                Remove = "<span class=\"imgSalarayRemove\" guidId=\"" + item.GuidId + "\">Ta bort</span>"
            });
        }

        // JavaScriptSerializer turns the ArrayList of anonymous objects into the JSON stored in
        // SalaryString.
        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        return serializer.Serialize(arrList);
    }

    /// <summary>
    /// Laddar ett laddat id.
    /// </summary>
    /// <param name="id"></param>
    private void LoadUser(string id)
    {
        // The form is cleared first so fields missing on the loaded user do not keep previous
        // values.
        ClearForm();
        var user = um.RetriveUser(id, true);

        if (user != null)
        {
            // CurrUser must be set before SetAdminRightsForLoadedUser, which reads its group.
            this.CurrUser = user;
            SetAdminRightsForLoadedUser();

            // Appends to the list, so IsSchemaVisible can mark the user's schemas as checked.
            _userSchemaViewList.AddRange(user.tblUserSchemaViewMapping);

            LoadUnionDeals(user);
            LoadSchemaList();
            LoadUsersCompetences(user.pkId);

            // Salary data leaves the server only when DisplaySalary allows it.
            if (DisplaySalary)
                this.SalaryString = GetUserSalaryData(id);
            else
                this.SalaryString = "[]";

            // Without the messaging module the send-login button stays as is and the cell phone
            // box is locked.
            if (IxbeDex.CurrentCompany.DisplayMessages)
                btnSendLogin.Enabled = true;
            else
            {
                this.btnSendLogin.ToolTip = "Modulen för att skicka mail och SMS är inte aktiverad";
                this.tbCellPhone.ReadOnly = true;
                this.tbCellPhone.CssClass = "ui-state-disabled tb phone";
            }

            tblUsersExtended extendedInfo = user.tblUsersExtended.FirstOrDefault();

            this.tbFirstname.Text = user.FirstName;
            this.tbLastname.Text = user.LastName;
            this.tbUsername.Text = user.UserName;
            this.tbComments.Text = user.Comments;
            // A stored 9999 is shown as the 480 default; other values are formatted without
            // trailing zeros.
            this.tbWorkMinutesPerDay.Text = user.workMinutesPerDay == 9999 ? "480" : String.Format("{0:0.##}",user.workMinutesPerDay);
            this.tbAdress.Text = user.Adress;
            this.tbCity.Text = user.City;
            this.tbPostalCode.Text = user.PostalCode;
            this.tbTaxiNumber.Text = user.TaxiNumber;
            this.tbArea.Text = user.Area;
            this.tbExternalEmployeeNumber.Text = user.ExternalEmployeeNumber;
            
            // 0 means monthly pay; null or any other value shows hourly.
            if (user.SallaryType == 0 && user.SallaryType != null)
                rbSallaryType.SelectedValue = "Månadslön";
            else
                rbSallaryType.SelectedValue = "Timlön";

            string personalNumber = user.PersonalNumber;
            // A value like "123456-7890" splits into "123456" and "7890", skipping the dash at
            // index 6; shorter values leave both boxes empty.
            if (!String.IsNullOrEmpty(personalNumber) && personalNumber.Length >= 11)
            {
                this.tbPersonalNumber.Text = personalNumber.Substring(0, 6);
                this.tbPersonalNumber2.Text = personalNumber.Substring(7, 4);
            }

            if (user.AlternativeEmployersTax.HasValue)
                this.tbAltEmployeeTax.Text = user.AlternativeEmployersTax.ToString() ;
            else
                this.tbAltEmployeeTax.Text = "0";

            this.tbEmail.Text = user.Email;
            try
            {
                // Setting a value not in the list throws, so unknown levels fall back to "100".
                this.ddlLevel.SelectedValue = user.UserLevel.ToString();
            }
            catch (Exception)
            {
                this.ddlLevel.SelectedValue = "100";
            }

            // CompareTo returns 1 only when the end date is later than now.
            if (user.ActiveToDate != null && user.ActiveToDate.Value.CompareTo(DateTime.Now) == 1)
            {
                this.rbUserActive.Checked = true;
                this.rbUserInactive.Checked = false;
            }
            else
            {
                this.rbUserInactive.Checked = true;
                this.rbUserActive.Checked = false;
            }

            //Vi spar ner värdet i en state som används för validering vid uppdatering av user.
            ActiveCheckedOnLoad = this.rbUserActive.Checked;

            // A null canViewAllSchema is treated as allowed.
            if ((user.canViewAllSchema != null && user.canViewAllSchema == true) || user.canViewAllSchema == null)
                cbUserCanViewAllSchema.Checked = true;
            else
                cbUserCanViewAllSchema.Checked = false;

            if (extendedInfo != null)
            {
                tbCellPhone.Text = extendedInfo.cellPhone;
                this.tbKontonummer.Text = extendedInfo.bankAccount;
                this.tbClearingnummer.Text = extendedInfo.clearingNumber;
            }

            // Shows the salary in effect today; the 0 argument is passed through as is.
            lblCurrentSalary.Text = um.GetSalaryFromDate(DateTime.Today, user.pkId, 0,user.FkCompanyId).ToString(CultureInfo.InvariantCulture);
            // Assumes the loaded user has a group; its key must exist in the dropdown.
            this.ddlStaffGroup.SelectedValue = user.tblEmployeeGroup.pkId;
        }
    }

    private void LoadUsersCompetences(string pkId)
    {
        try
        {
            // Only competences with hasCompetence set are pre-selected, as a comma-joined id list.
            var competences = CompetenceManager.ListUsersCompetences(pkId);
            if (competences != null)
                this.ctrlCompetenceList.SelectedCompetencesIds = String.Join(",", competences.Where(l => l.hasCompetence).Select(l => l.fkCompetenceId));
            this.ctrlCompetenceList.DataBind();
        }
        catch (Exception exception)
        {
            // Failures are logged with the key and the form carries on without competences.
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_user_ctrlEditUsers", "LoadUsersCompetences", exception, new object[] { pkId });
        }

    }


    /// <summary>
    /// Laddar listan med alla kollektivavtal.
    /// </summary>
    private void LoadUnionDealList()
    {
        // The "-1" placeholder comes first, then every active deal.
        this.ddlUserUnionDeal.DataSource = UnionDealList;
        this.ddlUserUnionDeal.DataTextField = "dealName";
        this.ddlUserUnionDeal.DataValueField = "pkId";
        this.ddlUserUnionDeal.DataBind();
    }

    /// <summary>
    /// Laddar ett specifikt kollektivavtal för specifik användare.
    /// </summary>
    /// <param name="currentUser"></param>
    private void LoadUnionDeals(tblUsers currentUser)
    {
        // Users without a deal show the "-1" main-agreement item.
        string selectedValue = "-1";

        if (currentUser.tblUnionDeal != null)
            selectedValue = currentUser.tblUnionDeal.pkId.ToString(CultureInfo.InvariantCulture);

        this.ddlUserUnionDeal.SelectedValue = selectedValue;
    }

    /// <summary>
    /// Client script posts arguments like "removeSalary:&lt;guid&gt;" or "loadUser:&lt;id&gt;";
    /// anything that does not split into exactly two parts is ignored.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (String.IsNullOrEmpty(eventArgument))
            return;

        string[] data = eventArgument.Split(':');
        if (data.Length != 2) return;

        switch (data[0])
        {
            case "removeSalary":
                string guid = data[1];
                if (String.IsNullOrEmpty(guid)) { return; }
                var messageSubject = "";
                var messageText = "";

                // A successful delete is logged and the page redirects to reload the salary grid;
                // a failure only shows an error.
                if (um.DeleteSalary(guid, IxbeDex.CurrentUser.CompanyId))
                {
                    GlobalFunctions.SetDefaultSuccessMessage();

                    messageSubject = "{0} har tagit bort lönepost (" + guid + ")";
                    messageText = "Lönepost (" + guid + ") är nu bort taget";
                    

                    //Skickar in till databasen som en ändring.
                    EventLogManager.Instance.AddLogDelete(messageSubject, messageText);
                    Response.Redirect(Request.RawUrl);
                }
                else
                {
                    GlobalFunctions.SetDefaultErrorMessage();
                }
                break;
            // Loads the user form directly, without the competence refresh the CRUD select path
            // adds.
            case "loadUser":
                string key = data[1];
                LoadUser(key);
                break;
        }
    }

    /// <summary>
    /// Blanks the form and applies company defaults for work minutes and see-all-schedules, falling
    /// back to 480 and checked when unset.
    /// </summary>
    private void ClearForm()
    {
        this.lblCurrentSalary.Text = "0";
        this.tbFirstname.Text = "";
        this.tbLastname.Text = "";
        this.tbPassword.Text = "";
        this.tbUsername.Text = "";
        this.tbEmail.Text = "";
        this.tbCellPhone.Text = "";
        this.tbClearingnummer.Text = "";
        this.tbKontonummer.Text = "";
        this.tbAltEmployeeTax.Text = "0";
        this.ddlLevel.SelectedIndex = 0;
        this.rbUserActive.Checked = true;
        this.tbComments.Text = "";
        this.tbPersonalNumber.Text = "";
        this.tbPersonalNumber2.Text = "";
        this.tbAdress.Text = "";
        this.tbPostalCode.Text = "";
        this.tbCity.Text = "";

        //Måste ladda om scheman
        LoadSchemaList();

        //Standard för nyskapad användare betr. arbetstid.
        var workHourSetting = cm.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.StandardWorkMinutes);
        // Both settings are read from the current company's settings mapping.
        if (workHourSetting != null && workHourSetting.val_int != null)
            this.tbWorkMinutesPerDay.Text = workHourSetting.val_int.Value.ToString();
        else
            this.tbWorkMinutesPerDay.Text = "480";

        //Standard för nyskapad användare, huruvida den försts ska se alla scheman eller bara ett specifikt

        var viewCurrentUsers = cm.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.SeeAllSchedules);

        if (viewCurrentUsers != null && viewCurrentUsers.val_bool != null)
            this.cbUserCanViewAllSchema.Checked = viewCurrentUsers.val_bool.Value;
        else
            this.cbUserCanViewAllSchema.Checked = true;
        //Om inte bolaget har meddelanden, ska vi inte tillåta ändringar i fältet mobil.
        if (!IxbeDex.CurrentCompany.DisplayMessages)
        {
            //Sätter standardinnehåll i fältet
            this.tbCellPhone.Text = "0000000000";
            // Without messaging the cell phone gets a placeholder of zeros and is locked.
            this.tbCellPhone.ReadOnly = true;
            this.tbCellPhone.CssClass = "ui-state-disabled tb phone";
        }
    }

    /// <summary>
    /// Error labels are cleared on every load so messages do not carry over.
    /// </summary>
    private void ClearLbls()
    {
        lblErrEmail.Text = "";
        lblErrPassword.Text = "";
        lblErrUserlevel.Text = "";
        lblErrUsername.Text = "";
        lblErrCellPhone.Text = "";
    }

    protected void btnSendLogin_click(object sender, EventArgs e)
    {
        // Sends a reset link for the username in the form; success and failure are both written to
        // the change log.
        if (um.ChangePswrdLink(tbUsername.Text))
        {
            EventLogManager.Instance.AddLogChange(
                "{0} har skickat en återställningslänk till: " + tbUsername.Text, "");
        }
        else
        {
            EventLogManager.Instance.AddLogChange(
                "{0} misslyckades med att skicka en återställningslänk till: " + tbUsername.Text, "");
        }
    }

    /// <summary>
    /// Hämtar datum och översätter i listan till TILLSVIDARE istället för 2100-01-01.
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public string GetSalaryDate(string date)
    {
        //Är det tillsvidareanställning.
        if (date == "2100-01-01")
            return "Tillsvidare";
        else
            return date;
    }

    /// <summary>
    /// Hämta ut aktuell station. Renderar ut en bredd datacell om en ny station hittas.
    /// </summary>
    /// <param name="schema"></param>
    /// <returns></returns>
    public string GetCurrentStation(tblSchema schema)
    {
        // Needs the schemas ordered by station; each change of FkStationId emits one header row
        // spanning two columns.
        var html = "";

        if (_currentStationId != schema.FkStationId)
        {
            html = "<tr><td colspan='2' class='headerNew'><b>" + schema.tblStation.name + "</b></td></tr>";
            _currentStationId = schema.FkStationId;
        }
        return html;
    }

    public string IsSchemaVisible(string schemaId)
    {
        var schemaOwners = SchemaManager.Instance.GetOwnersFromSchemaId(schemaId);

        // With no loaded user, no attribute is returned.
        if(CurrUser == null)
            return "";

        // Owners of the schema and users of level 500 or more get a disabled box.
        if ((schemaOwners != null && schemaOwners.Count(u => u.FkUserId == CurrUser.pkId) > 0) || CurrUser.UserLevel >= 500)
            return "disabled=\"disabled\"";

        // Schemas in the user's view list are rendered checked.
        if (_userSchemaViewList != null && _userSchemaViewList.Count(u => u.FkSchemaId == schemaId) > 0)
            return "checked=\"checked\"";
         
        return "";
    }

    public List<tblUsers> UserList
    {
        get
        {
            // Cached for the request; users in internal groups are excluded, which also limits the
            // login-as target list.
            if (_userList == null)
                _userList =
                    um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId)
                        .Where(u => u.tblEmployeeGroup.isInternal == false).ToList();

            return _userList;
        }
        set { _userList = value; }
    }

    private List<tblUsers> _userList;

    private List<tblUsers> _filteredUserList;
    public List<tblUsers> FilteredUserList
    {
        get
        {
            // Built once per request from GetFilteredUserList; cbShowAll_CheckedChanged clears it
            // to force a rebuild.
            if (_filteredUserList == null)
                _filteredUserList = GetFilteredUserList();

            return _filteredUserList;
        }
        set { _filteredUserList = value; }
    }

    private List<tblEmployeeGroup> _employeeGroupList;
    public List<tblEmployeeGroup> EmployeeGroupList
    {
        get
        {
            // Excludes internal groups and sorts by name.
            if (_employeeGroupList == null)
                _employeeGroupList =
                    this.sm.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => u.isInternal == false).OrderBy(ug => ug.name).ToList();

            return _employeeGroupList;
        }
        set { _employeeGroupList = value; }
    }
    
    private List<tblUnionDeal> _unionDealList;
    
    public List<tblUnionDeal> UnionDealList
    {
        get
        {
            if (_unionDealList == null)
            {
                //Vi måste lägga till ett tomt avtal.
                _unionDealList = new List<tblUnionDeal>
                {
                    new tblUnionDeal
                    {
                        // -1 is the sentinel key that SetUserUnionDealFk stores as null.
                        pkId = -1,
                        dealName = "-- Använd huvudavtal --"
                    }
                };
                _unionDealList.AddRange(this._salm.GetAllActiveUnionDealList());  
                return _unionDealList;
            }
            return _unionDealList;
        }
    }

    /// <summary>
    /// Only internal administrators may impersonate, and only a user in UserList named by the "sk"
    /// query value.
    /// </summary>
    protected void btnLoginAsUser_OnClick(object sender, EventArgs e)
    {
        //Vi ska logga in som vald användare.

        if (!IsInternal())
            return;

        var selectedUserId = Request.QueryString["sk"];
        if (String.IsNullOrEmpty(selectedUserId) || !UserList.Any(u => u.pkId == selectedUserId))
            return;

        // The current session state is cleared before a ticket for the chosen user is saved.
        CurrentState.ClearState();

        var user = um.RetriveUser(selectedUserId, true);
        int ticketExpTimeMin = 60;

        // The ticket lifetime in minutes comes from the TicketExparationTime app setting.
        int.TryParse(System.Configuration.ConfigurationManager.AppSettings["TicketExparationTime"], out ticketExpTimeMin);


        if (user != null)
        {
           
            var userman = new UserManger();
             // The ticket runs from now for the configured minutes; the redirect reloads the page
             // under the new identity.
             userman.SaveUserTicket(1, user, DateTime.Now, DateTime.Now.AddMinutes(ticketExpTimeMin),true);
             Response.Redirect(Request.RawUrl);
        }
    }
}
