/*
 * Edits a company's schemas inside a user control. A CRUD list control raises add, select, update
 * and delete events, and this class handles them by clearing the form, loading one schema into the
 * form fields, saving the form back through SchemaManager, or deleting. Every request wires those
 * events, takes a schema id from the "key" query string, and rebinds the schema list, the station
 * and union deal drop-downs and the employee-group repeaters. Lazily cached properties hold users,
 * groups, owner mappings and union deals for one request. The markup calls the public helpers to
 * render group titles and "checked" attributes.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ctrl_schema_ctrlEditSchema2 : System.Web.UI.UserControl
{
    SchemaManager sm = SchemaManager.Instance;

    SalaryManager salm = SalaryManager.Instance;
    /// <summary>
    /// CSS display value read by the markup for the new-station block; LoadSchemaList sets it to
    /// "block" when the station drop-down holds only the appended "new station" item, that is when
    /// the company has no stations.
    /// </summary>
    public string DivNewStationDisplayValue = "none";
    /// <summary>
    /// Field initializer, so the current user must already be resolved and castable to tblUsers
    /// when the control is constructed.
    /// </summary>
    private String CurrentUserId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
    /// <summary>
    /// Set from the query string in Page_Load or from a list selection; while null, OwnerList stays
    /// null and LoadSchemaList looks up owners with a null id.
    /// </summary>
    string SelectedSchemaId;

    /// <summary>
    /// The backing fields below are filled lazily by their properties and live on the control
    /// instance, so they cache data for a single request only.
    /// </summary>
    private List<tblSchemaOwnerMapping> _OwnerList;
    private List<tblUnionDeal> _UnionDealList;

    private List<tblEmployeeGroup> _userEmployeeGroup;
    private List<tblEmployeeGroup> _regularUserEmployeeGroup;

    /// <summary>
    /// Written by GetTitle and read by GetUserList, so the markup must call GetTitle for a group
    /// before GetUserList for that same group.
    /// </summary>
    private List<tblUsers> _userListFromGroup;
    private List<tblUsers> _userList;
    private List<tblUsers> _regularUserList;
    private List<tblUsers> _allUsersList;

    //tblSchemaType
    private String _FkSchemaType;


    /// <summary>
    /// Event subscriptions on the CRUD list are not kept between requests, so they are attached
    /// again on every load, postbacks included.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
      
        if (!IsPostBack)
        {
            // Shared schema state is reset only on the first display of the page, not on
            // postbacks.
            CurrentState.CurrentSchema = null;
            CurrentState.SelectedSchema = null;
        }

        CtrlTemplateCrudList1.OnCrudAdd += CtrlTemplateCrudList1_OnCrudAdd;
        CtrlTemplateCrudList1.OnCrudDelete += CtrlTemplateCrudList1_OnCrudDelete;
        CtrlTemplateCrudList1.OnCrudSelelectItem += CtrlTemplateCrudList1_OnCrudSelelectItem;
        CtrlTemplateCrudList1.OnCrudUpdate += CtrlTemplateCrudList1_OnCrudUpdate;

        // Check if we should load the schema from parameter
        string key = Request.QueryString["key"];
        // Only a non-empty key overrides the selection; an absent or empty key leaves
        // SelectedSchemaId null.
        if(!string.IsNullOrEmpty(key))
        {
            SelectedSchemaId = key;
        }

        LoadSchemaList();
    }

    /// <summary>
    /// User level 500 is the only level treated as admin here; the other helpers build on this
    /// test.
    /// </summary>
    public bool IsAdmin()
    {
        return ((tblUsers)IxbeDex.CurrentUser.User).UserLevel == 500;
    }

    /// <summary>
    /// Returns a CSS display value for admin-only markup: "block" for admins, "none" otherwise.
    /// </summary>
    public string AdminDisplay()
    {
        if (!IsAdmin()) return "none";
        return "block";
    }

    /// <summary>
    /// FirstTab and SecondTab return the active-tab classes to exactly one of the two tabs: the
    /// first tab is active for admins and the second for everyone else.
    /// </summary>
    public string FirstTab()
    {
        if (!IsAdmin()) return "";
        return "ui-state-active ui-tabs-selected";
    }

    public string SecondTab()
    {
        if (IsAdmin()) return "";
        return "ui-state-active ui-tabs-selected";
    }

    /// <summary>
    /// Loaded at most once per request and only when a schema id is known; without one it returns
    /// null, which is why every permission helper checks for null.
    /// </summary>
    public List<tblSchemaOwnerMapping> OwnerList
    {
        get
        {
            if (_OwnerList == null && !string.IsNullOrEmpty(SelectedSchemaId))
                _OwnerList = sm.GetOwnerStatusFromSchemaId(SelectedSchemaId);
            return _OwnerList;
        }
        set { _OwnerList = value; }
    }

    /// <summary>
    /// The first entry is a placeholder with pkId -1, followed by the active deals; -1 is the value
    /// SetSchemaUnionDealFk turns into a null foreign key and the fallback LoadUnionDeals selects.
    /// </summary>
    public List<tblUnionDeal> UnionDealList
    {
        get
        {
            if(_UnionDealList == null)
            {
                _UnionDealList = new List<tblUnionDeal>();
                _UnionDealList.Add(new tblUnionDeal { pkId = -1, dealName = "-- Använd huvudavtal --" });
                _UnionDealList.AddRange(salm.GetAllActiveUnionDealList());
                return _UnionDealList;
            }
            return _UnionDealList;
        }
    }

    #region Private Helpers
    /// <summary>
    /// Fills the form from the selected schema of the current company. It relies on the union deal
    /// and station drop-downs already holding items, which LoadSchemaList binds during Page_Load.
    /// If no schema is found, the form is left unchanged.
    /// </summary>
    private void LoadSchema()
    {
        tblSchema currentSchema = sm.GetSchema(SelectedSchemaId, IxbeDex.CurrentUser.CompanyId);
        if (currentSchema != null)
        {
            // Runs first so the union deal drop-down is set before the remaining fields.
            LoadUnionDeals(currentSchema);

            // Exactly one of the published and not-published labels is shown; a past visible-until
            // date below can still replace the published label.
            if (currentSchema.IsPublic)
            {
                divLblIsPublished.Visible = true;
                divLblIsNotPublished.Visible = false;
            }
            else
            {
                divLblIsPublished.Visible = false;
                divLblIsNotPublished.Visible = true;
            }
            cbActive.Checked = currentSchema.IsEnabled;
            cbOverbemanna.Checked = currentSchema.OverbemannaSchema;
            cbAbsenceNeed.Checked = currentSchema.CreateNeedFromAbsence;
            cbPersonerUtanPass.Checked = currentSchema.ShowStaffWithoutEvents;
            cbDayOffAsTemplate.Checked = currentSchema.DayOffAsEventTemplate;
            cbMHDIncludeNeeds.Checked = currentSchema.MHDIncludeNeeds;
            cbMHDIncludeWorkRequest.Checked = currentSchema.MHDIncludeWorkRequest;
            tbName.Text = currentSchema.name;
            cbGiveEvent.Checked = currentSchema.GiveEvent;
            cbOnlyShowIndividualStaff.Checked = currentSchema.OnlyDisplayCurrentUserEvents;
            cbDisconnectNeeds.Checked = currentSchema.DisconnectNeeds;
            cbAllowGhostEvents.Checked = currentSchema.AllowGhostEvents;

            // push settings
            cbGiveEventPush.Checked = currentSchema.GiveEventPush;
            cbQueueEventPush.Checked = currentSchema.QueueEventPush;

            // SelectedValue throws when the station id is not among the bound items; the empty
            // catch leaves the drop-down on its current selection instead.
            try
            {
                ddlStation.SelectedValue = currentSchema.FkStationId;
            }
            catch (Exception) { }

            // Invariant culture writes a '.' decimal point, which AddOrCreate turns into ','
            // before parsing; for example 7.5 is shown as "7.5" and saved from "7,5".
            tbMaxHoursDay.Text = currentSchema.MaxHoursDay.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The "#" format rounds to a whole number and writes nothing for zero: 30 gives "30",
            // 12.6 gives "13", 0 gives "". On save, an empty box fails to parse and becomes 30.
            tbDay1Prc.Text = currentSchema.persCostGoalPrcMonday.ToString("#");
            tbDay2Prc.Text = currentSchema.persCostGoalPrcTuesday.ToString("#");
            tbDay3Prc.Text = currentSchema.persCostGoalPrcWednesday.ToString("#");
            tbDay4Prc.Text = currentSchema.persCostGoalPrcThursday.ToString("#");
            tbDay5Prc.Text = currentSchema.persCostGoalPrcFriday.ToString("#");
            tbDay6Prc.Text = currentSchema.persCostGoalPrcSaturday.ToString("#");
            tbDay7Prc.Text = currentSchema.persCostGoalPrcSunday.ToString("#");
            // Both dates pass through GetMondayFromDate, the same call AddOrCreate uses when
            // saving, so the shown and stored values are computed alike.
            dpActiveRangeStart.Text = GlobalFunctions.GetMondayFromDate(currentSchema.PublishedStartDate).ToShortDateString();
            dpActiveRangeStop.Text = GlobalFunctions.GetMondayFromDate(currentSchema.PublishedStopDate).ToShortDateString();
            // A null visible-until date is shown as today plus ten years, and saving the form
            // would store that value.
            if (currentSchema.VisibleUntilDate != null)
            {
                dpVisibleUntil.Text = ((DateTime)currentSchema.VisibleUntilDate).ToShortDateString();
                // A date before today hides the published label and shows the not-visible label
                // instead.
                if (currentSchema.VisibleUntilDate < DateTime.Now.Date)
                {
                    divLblIsNotVisible.Visible = true;
                    divLblIsPublished.Visible = false;
                }
            }
            else
                dpVisibleUntil.Text = DateTime.Today.AddYears(10).ToShortDateString();
        }
    }

    /// <summary>
    /// Lists the company's employee groups that have admin users, without internal groups, ordered
    /// later for repGroups; it is loaded once per request.
    /// </summary>
    public List<tblEmployeeGroup> UserEmployeeGroup
    {
        get
        {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllEmployeeGroupsByCompanyIdHavingAdminUsers(IxbeDex.CurrentUser.CompanyId).Where(g => !g.isInternal).ToList();
            return _userEmployeeGroup;
        }
    }

    /// <summary>
    /// Keeps one entry per distinct group object among the regular users. Those groups feed
    /// repGroups2 and repRegularUsers.
    /// </summary>
    public List<tblEmployeeGroup> RegularUserEmployeeGroup
    {
        get
        {
            if (_regularUserEmployeeGroup == null)
                _regularUserEmployeeGroup = RegularUserList.Select(e => e.tblEmployeeGroup).Distinct().ToList();
            return _regularUserEmployeeGroup;
        }
    }

    /// <summary>
    /// The whole company user list is fetched once with an empty filter string, then filtered on
    /// each access to levels 400 and 500. Every get returns a new list and does not check IsActive.
    /// </summary>
    public List<tblUsers> UserList
    {
        get
        {
            //Hämta en lista med aktiva användare och filtrera bort de som inte har behörighet.
            if (_userList == null)
            {
                UserManger manager = new UserManger();
                _userList = manager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            }
            return _userList.Where(u =>
                u.UserLevel.Value == 400 || 
                u.UserLevel.Value == 500)
                .ToList();
        }
    }

    /// <summary>
    /// Uses its own company fetch and keeps active users with levels from 100 to 399. For example,
    /// level 99 and level 400 are excluded, while 100 and 399 are kept.
    /// </summary>
    public List<tblUsers> RegularUserList
    {
        get
        {
            //Hämta en lista med aktiva användare och filtrera bort de som inte har behörighet.
            if (_regularUserList == null)
            {
                UserManger manager = new UserManger();
                _regularUserList = manager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            }
            return _regularUserList.Where(u =>
                u.UserLevel.Value < 400 && u.UserLevel.Value > 99 && u.IsActive).ToList();
        }
    }

    /// <summary>
    /// Built once per request, with regular users first and then the level 400/500 users.
    /// </summary>
    public List<tblUsers> AllUsersList
    {
        get
        {
            if(_allUsersList == null)
            {
                _allUsersList = new List<tblUsers>();
                _allUsersList.AddRange(RegularUserList);
                _allUsersList.AddRange(UserList);
            }
            return _allUsersList;
        }
    }

    /// <summary>
    /// Defaults to "1" when unset. The value filters the schema list and is parsed into the schema
    /// type id on save.
    /// </summary>
    public String FkSchemaType
    {
        get
        {
            if (_FkSchemaType == null)
                _FkSchemaType = "1";
            return _FkSchemaType;
        }

        set { _FkSchemaType = value; }
    }

    /// <summary>
    /// Rebinds every list the form needs, including the employee-group repeaters, schema list,
    /// union deals and stations, for the current SelectedSchemaId.
    /// </summary>
    private void LoadSchemaList()
    {
        #region ************ Load Employee Groups and CheckBoxes (Owners) ************
        // These are the employee group ids the current user is mapped to. When the user has none,
        // all regular groups are shown.
        List<string> employeeGroupIdList = sm.GetEmployeeGroupIdByUser(this.CurrentUserId).Select(schemaViewMapping => schemaViewMapping.fkEmployeeGroupId).ToList();

        // Example: with mappings to groups A and C, only regular groups A and C are shown, sorted
        // by name; with no mappings, every regular group is shown.
        var userGroup = employeeGroupIdList.Any() ? RegularUserEmployeeGroup.OrderBy(c => c.name).Where(e => employeeGroupIdList.Any(id => id == e.pkId)) : RegularUserEmployeeGroup.OrderBy(c => c.name);

        // This is the current user's owner mapping on the selected schema, or null when there is
        // none.
        var isAdmin = sm.GetOwnersFromSchemaId(SelectedSchemaId).FirstOrDefault(s => s.fkUserId == this.CurrentUserId);
        tblUsers currentUser = new UserManger().RetriveUser(this.CurrentUserId, true);

        LoadUnionDealList();

        this.repGroups.DataSource = UserEmployeeGroup.OrderBy(c => c.name);
        this.repGroups.DataBind();

        // The regular-user repeaters are bound only for level 500 users or owners of the selected
        // schema; for anyone else they stay unbound.
        if (currentUser.UserLevel == 500 || (isAdmin != null && isAdmin.isOwner))
        {
            this.repGroups2.DataSource = userGroup;
            this.repGroups2.DataBind();

            this.repRegularUsers.DataSource = userGroup;
            this.repRegularUsers.DataBind();
        }
        #endregion

        IEnumerable<tblSchema> schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).Where(e => e.FkSchemaType == FkSchemaType);
        if (schemaList != null)
        {
            // Keys must be unique, because ToDictionary throws on a duplicate pkId. The display
            // text is markup, so the name is HTML-encoded and unpublished schemas get a "*"
            // prefix.
            Dictionary<string, string> schemaNameAndValueDictionary = schemaList.ToDictionary(
                    k => k.pkId,
                    v => "<img src='static/gfx/ico/calendar_view_month.png' /> " + (v.IsPublic ? "" : "*") + HttpUtility.HtmlEncode(v.name)
                );

            // ************ Load Schema List ************
            CtrlTemplateCrudList1.LoadCrudList(schemaNameAndValueDictionary);
        }

        // The value field name "pkid" must match a property of the station objects. The "-1" item
        // is added after binding, so it is always last and marks the new-station choice that
        // AddOrCreate checks.
        ddlStation.DataSource = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        ddlStation.DataTextField = "name";
        ddlStation.DataValueField = "pkid";
        ddlStation.DataBind();
        ddlStation.Items.Add(new ListItem("*Lägg till ny station*", "-1"));
        if (ddlStation.Items.Count == 1)
            DivNewStationDisplayValue = "block";
    }

    /// <summary>
    /// Binds the placeholder and the active deals. It must run before LoadUnionDeals, which looks
    /// values up among these items.
    /// </summary>
    private void LoadUnionDealList()
    {
        ddlSchemaUnionDeal.DataSource = UnionDealList;
        ddlSchemaUnionDeal.DataTextField = "dealName";
        ddlSchemaUnionDeal.DataValueField = "pkId";
        ddlSchemaUnionDeal.DataBind();
    }

    /// <summary>
    /// Selects the schema's union deal, or the -1 placeholder when the schema has none or its deal
    /// is not among the listed active deals.
    /// </summary>
    private void LoadUnionDeals(tblSchema currentSchema)
    {
        string selectedUnionDealId = "-1";
        if(currentSchema.tblUnionDeal != null)
            selectedUnionDealId = currentSchema.tblUnionDeal.pkId.ToString();

        if (ddlSchemaUnionDeal.Items.FindByValue(selectedUnionDealId) == null)
            selectedUnionDealId = "-1";

        ddlSchemaUnionDeal.SelectedValue = selectedUnionDealId;
    }


    /// <summary>
    /// Resets the form to defaults for a new schema; SelectedSchemaId is not changed here.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudAdd()
    {
        ClearForm();
        LoadSchemaList();
    }

    /// <summary>
    /// Sets new-schema defaults of 30 per weekday, a placeholder name, and dates from today to ten
    /// years ahead. Checkboxes not listed here keep their current state.
    /// </summary>
    private void ClearForm()
    {
        tbDay1Prc.Text = "30";
        tbDay2Prc.Text = "30";
        tbDay3Prc.Text = "30";
        tbDay4Prc.Text = "30";
        tbDay5Prc.Text = "30";
        tbDay6Prc.Text = "30";
        tbDay7Prc.Text = "30";
        tbName.Text = "#Nytt schema";
        tbNewStation.Text = "";
        cbActive.Checked = true;
        cbOverbemanna.Checked = true;
        cbAbsenceNeed.Checked = false;
        cbDisconnectNeeds.Checked = false;
        dpActiveRangeStart.Text = DateTime.Today.ToShortDateString();
        dpActiveRangeStop.Text = DateTime.Today.AddYears(10).ToShortDateString();
        dpVisibleUntil.Text = DateTime.Today.AddYears(10).ToShortDateString();
    }

    /// <summary>
    /// The key decides the path: an empty key creates a schema, and any other key updates that
    /// schema.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        AddOrCreate(key);
    }

    /// <summary>
    /// Stores the chosen id before LoadSchema and LoadSchemaList so both of them, and OwnerList,
    /// use it.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        SelectedSchemaId = key;
        LoadSchema();
        LoadSchemaList();
    }

    /// <summary>
    /// Deletion needs only the key and the company id. On success the list control receives log
    /// texts, where "{0}" is left for it to fill, and is told to redirect.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        tblSchema schema = new tblSchema();
        schema.pkId = key;

        if(sm.DeleteSchema(schema, IxbeDex.CurrentUser.CompanyId))
        {
            CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort schema (" + key + ")";
            CtrlTemplateCrudList1.LogDeleteMsg = "Schema(" + key + ") är nu bort taget";
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
        }
        else
            GlobalFunctions.SetDefaultErrorMessage();
    }
    #endregion

    /// <summary>
    /// Maps the placeholder "-1" to a null union deal; any other value is passed through as the
    /// foreign key.
    /// </summary>
    private void SetSchemaUnionDealFk(string schemaId, String fkUnionDealId)
    {
        if (fkUnionDealId == "-1")
            sm.SetSchemaUnionDealFk(schemaId, IxbeDex.CurrentUser.CompanyId, null);
        else
            sm.SetSchemaUnionDealFk(schemaId, IxbeDex.CurrentUser.CompanyId, fkUnionDealId);
    }

    #region Private Methods
    /// <summary>
    /// Validates the form, collects permission checkboxes, builds a tblSchema from the fields, then
    /// updates the schema for a non-empty key or creates a new one. On success it replaces the
    /// owner rows and sets union deal, log texts and redirect on the list control.
    /// </summary>
    private void AddOrCreate(string key)
    {
        string selectedUnionDeal = ddlSchemaUnionDeal.SelectedValue;

        // A name is required; without one the method returns before anything is saved.
        if (tbName.Text.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrleditschema2.tbname.valerror", "sv"));
            return;
        }

        // A station is required: either an existing one, or a new name typed in when "-1" is
        // chosen.
        if (ddlStation.SelectedValue == "-1" && tbNewStation.Text.Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditschema2.ddlStation.valError", "sv"));
            return;
        }


        // These checkboxes are raw HTML inputs rendered by the repeaters, so they are read from
        // the posted form. Checked boxes that share a name post their values joined by commas, and
        // unchecked groups post nothing.
        string cbUsersToAddSchemaOwner = Request.Form["cbUsersToAddSchemaOwner"];
        string cbUsersToAddEconomy = Request.Form["cbUsersToAddEconomy"];
        string cbUsersToSeeStaffNeedsOnly = Request.Form["cbUsersToSeeStaffNeedsOnly"];
        string cbUsersToAddStaffNeedsOnly = Request.Form["cbUsersToAddStaffNeedsOnly"];
        string cbUsersToAddStaffNeedsQueue = Request.Form["cbUsersToAddStaffNeedsQueue"];
        string cbUsersToAddChangeOwnEvent = Request.Form["cbUsersToAddChangeOwnEvent"];
        string cbUsersToRecieveMessage = Request.Form["cbUsersToRecieveMessage"];
        string cbUsersToMoveOwnEventToNeeds = Request.Form["cbUsersToMoveOwnEventToNeeds"];
        string cbUsersToSplitOwnEvents = Request.Form["cbUsersToSplitOwnEvents"];

        // At least one owner must be checked before the schema can be saved.
        if (String.IsNullOrEmpty(cbUsersToAddSchemaOwner))
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditschema2.cbUsersToAdd.valError", "sv"));
            return;
        }

        List<string> allOwners = new List<string>();

        // Each permission array defaults to a single empty string when its checkboxes posted
        // nothing, and it is passed to CreateSchemaOwner in that form.
        String[] userIdsList = { "" };  // Owners
        // Holds the split owner checkbox values.
        String[] economyList = cbUsersToAddSchemaOwner.Split(',');
        String[] economyList2 = { "" };
        String[] staffNeedsList = { "" };
        String[] staffNeedsListEventQueue = { "" };
        String[] staffNeedsListOnly = { "" };
        String[] editOwnEvents = { "" };
        String[] canReceiveMsg = { "" };
        String[] canMoveOwnEventToNeeds = { "" };
        String[] canSplitOwnEvents = { "" };

        if (!string.IsNullOrEmpty(cbUsersToAddEconomy))
        {
            economyList2 = cbUsersToAddEconomy.Split(',');
            allOwners.AddRange(economyList2);
        }
        if (!string.IsNullOrEmpty(cbUsersToSeeStaffNeedsOnly))
        {
            staffNeedsListOnly = cbUsersToSeeStaffNeedsOnly.Split(',');
            allOwners.AddRange(staffNeedsListOnly);
        }
        if (!string.IsNullOrEmpty(cbUsersToAddStaffNeedsQueue))
        {
            staffNeedsListEventQueue = cbUsersToAddStaffNeedsQueue.Split(',');
            allOwners.AddRange(staffNeedsListEventQueue);
        }
        if (!string.IsNullOrEmpty(cbUsersToAddStaffNeedsOnly))
        {
            staffNeedsList = cbUsersToAddStaffNeedsOnly.Split(',');
            allOwners.AddRange(staffNeedsList);
        }
        if (!string.IsNullOrEmpty(cbUsersToAddChangeOwnEvent))
        {
            editOwnEvents = cbUsersToAddChangeOwnEvent.Split(',');
            allOwners.AddRange(editOwnEvents);
        }
        if(!string.IsNullOrEmpty(cbUsersToMoveOwnEventToNeeds))
        {
            canMoveOwnEventToNeeds = cbUsersToMoveOwnEventToNeeds.Split(',');
            allOwners.AddRange(canMoveOwnEventToNeeds);
        }
        if (!string.IsNullOrEmpty(cbUsersToSplitOwnEvents))
        {
            canSplitOwnEvents = cbUsersToSplitOwnEvents.Split(',');
            allOwners.AddRange(canSplitOwnEvents);
        }
        if (!string.IsNullOrEmpty(cbUsersToRecieveMessage))
        {
            canReceiveMsg = cbUsersToRecieveMessage.Split(',');
            allOwners.AddRange(canReceiveMsg);
        }

        // Users from the owner checkboxes are added last, after those from every other permission
        // list.
        allOwners.AddRange(economyList);

        // Unique owners array from all add lists
        userIdsList = allOwners.Distinct().ToArray();

        tblSchema schema = new tblSchema();
        schema.active = true;
        schema.alias = tbName.Text;
        // The schema is linked to the current user by id only.
        schema.tblUsers = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };
        schema.IsEnabled = cbActive.Checked;
        schema.OverbemannaSchema = cbOverbemanna.Checked;
        schema.CreateNeedFromAbsence = cbAbsenceNeed.Checked;
        schema.ShowStaffWithoutEvents = cbPersonerUtanPass.Checked;
        schema.DayOffAsEventTemplate = cbDayOffAsTemplate.Checked;
        schema.MHDIncludeNeeds = cbMHDIncludeNeeds.Checked;
        schema.MHDIncludeWorkRequest = cbMHDIncludeWorkRequest.Checked;
        schema.GiveEvent = cbGiveEvent.Checked;
        schema.OnlyDisplayCurrentUserEvents = cbOnlyShowIndividualStaff.Checked;
        schema.DisconnectNeeds = cbDisconnectNeeds.Checked;
        schema.AllowGhostEvents = cbAllowGhostEvents.Checked;

        schema.GiveEventPush = cbGiveEventPush.Checked;
        schema.QueueEventPush = cbQueueEventPush.Checked;

        // When staff without events are hidden, the shared selected-user list is emptied.
        if (schema.ShowStaffWithoutEvents == false)
            CurrentState.SelectedUsers.Clear();
        // Defaults used when a date box fails to parse: the start becomes now, and the stop and
        // visible-until dates become now plus ten years.
        DateTime datePickerValueFrom = DateTime.Now;
        DateTime datePickerValueFrom2 = DateTime.Now;
        DateTime datePickerValueTo = datePickerValueFrom2.AddYears(10);
        DateTime datePickerValueTo1 = DateTime.Now;
        DateTime datePickerValueTo2 = datePickerValueTo1.AddYears(10);

        DateTime parsedDate;
        // DateTime.TryParse uses the current culture, matching the ToShortDateString output
        // written by LoadSchema and ClearForm.
        if (DateTime.TryParse(dpActiveRangeStart.Text, out parsedDate)) datePickerValueFrom = parsedDate;
        if (DateTime.TryParse(dpActiveRangeStop.Text, out parsedDate)) datePickerValueTo = parsedDate;
        if (DateTime.TryParse(dpVisibleUntil.Text, out parsedDate)) datePickerValueTo2 = parsedDate;

        schema.PublishedStartDate = GlobalFunctions.GetMondayFromDate(datePickerValueFrom);
        schema.PublishedStopDate = GlobalFunctions.GetMondayFromDate(datePickerValueTo);
        schema.VisibleUntilDate = datePickerValueTo2;

        int fkSchemaTypeId = 1;
        // TryParse writes 0 to the out value when parsing fails, so a type of "x" gives schema
        // type id 0 rather than 1.
        int.TryParse(this.FkSchemaType, out fkSchemaTypeId);
        schema.tblSchemaType = new tblSchemaType() { pkId = fkSchemaTypeId };

        // ******** Check for station
        if (ddlStation.SelectedValue == "-1")
        {
            // Add new station
            string stationId = "";
            // A new station is created first so its id, returned through the out parameter, can be
            // linked to the schema.
            tblStation station = new tblStation();
            station.alias = tbNewStation.Text;
            station.name = tbNewStation.Text;
            station = sm.CreateStation(station,out stationId);
            schema.tblStation = new tblStation() { pkId = stationId, tblCompany = new tblCompany { pkId = IxbeDex.CurrentUser.CompanyId } };
        }
        else
        {
            schema.tblStation = new tblStation() { pkId = ddlStation.SelectedValue, tblCompany = new tblCompany { pkId = IxbeDex.CurrentUser.CompanyId } };
        }

        // '.' is replaced by ',' before a current-culture parse. For example, "7.5" becomes "7,5",
        // which parses as 7.5 under a comma-decimal culture. Unparsable or non-positive input
        // stores 0.
        string tempMaxHours = tbMaxHoursDay.Text.Replace(".", ",");
        decimal maxHours = 0;
        if (decimal.TryParse(tempMaxHours, out maxHours) && decimal.Parse(tempMaxHours) > 0)
            schema.MaxHoursDay = maxHours;
        else
            schema.MaxHoursDay = 0;

        // ******** Cost and goals

        decimal prc = 0;
        // Each weekday goal falls back to 30 when its box is empty or unparsable.
        if (decimal.TryParse(tbDay1Prc.Text, out prc)) schema.persCostGoalPrcMonday = prc; else schema.persCostGoalPrcMonday = 30;
        if (decimal.TryParse(tbDay2Prc.Text, out prc)) schema.persCostGoalPrcTuesday = prc; else schema.persCostGoalPrcTuesday = 30;
        if (decimal.TryParse(tbDay3Prc.Text, out prc)) schema.persCostGoalPrcWednesday = prc; else schema.persCostGoalPrcWednesday = 30;
        if (decimal.TryParse(tbDay4Prc.Text, out prc)) schema.persCostGoalPrcThursday = prc; else schema.persCostGoalPrcThursday = 30;
        if (decimal.TryParse(tbDay5Prc.Text, out prc)) schema.persCostGoalPrcFriday = prc; else schema.persCostGoalPrcFriday = 30;
        if (decimal.TryParse(tbDay6Prc.Text, out prc)) schema.persCostGoalPrcSaturday = prc; else schema.persCostGoalPrcSaturday = 30;
        if (decimal.TryParse(tbDay7Prc.Text, out prc)) schema.persCostGoalPrcSunday = prc; else schema.persCostGoalPrcSunday = 30;

        // ******** Check for schema edit or add new
        schema.name = tbName.Text;
        schema.alias = tbName.Text;

        if (schema.alias == "")
            schema.alias = schema.name;

        // A non-empty key updates that schema, and an empty one creates a new schema.
        if (!String.IsNullOrEmpty(key))
        {
            // ********** Update schema **************
            schema.pkId = key;

            // After a successful update, every owner row is deleted and then recreated from the
            // posted checkboxes, so unchecked permissions are removed. The union deal is changed
            // only when the drop-down has a value.
            if (sm.UpdateSchema(schema, IxbeDex.CurrentUser.CompanyId))
            {
                CtrlTemplateCrudList1.LogUpdateMsg = "Schema (" + schema.ToString() + ") är nu uppdaterat";
                CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat schema (" + schema.ToString() + ")";

                // Remove owners

                sm.DeleteSchemaOwner(schema.pkId);

                //Union deals

                if (!String.IsNullOrEmpty(selectedUnionDeal))
                    SetSchemaUnionDealFk(schema.pkId, selectedUnionDeal);

                // Add owners
                sm.CreateSchemaOwner(schema.pkId, userIdsList, economyList, economyList2,
                       staffNeedsListOnly, staffNeedsListEventQueue, staffNeedsList, editOwnEvents, canReceiveMsg, canMoveOwnEventToNeeds, canSplitOwnEvents);

                // The list control redirects after success and reselects the saved schema.
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                CtrlTemplateCrudList1.SelectedValue = schema.pkId;
            }
            else
                GlobalFunctions.SetExceptionErrorMessage(GlobalEnums.SystemEvents.UPDATE_SCHEMA);
            }
        else
        {
            // ********** Add schema **************
            string schemaId = null;
            // CreateSchema returns the new id through the ref parameter, and the union deal and
            // owner rows are then written against that id.
            if (sm.CreateSchema(schema, IxbeDex.CurrentUser.CompanyId, ref schemaId))
            {
                // Set union deal
                if (!String.IsNullOrEmpty(selectedUnionDeal))
                    SetSchemaUnionDealFk(schemaId, selectedUnionDeal);

                CtrlTemplateCrudList1.LogAddMsg = "Schema (" + schema.name + ") är nu skapat";
                CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat ett nytt schema";

                // Add owners
                sm.CreateSchemaOwner(schemaId, userIdsList, economyList, economyList2,
                                        staffNeedsListOnly, staffNeedsListEventQueue, staffNeedsList, editOwnEvents, canReceiveMsg, canMoveOwnEventToNeeds, canSplitOwnEvents);

                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                CtrlTemplateCrudList1.SelectedValue = schemaId;
            }
            else
                GlobalFunctions.SetExceptionErrorMessage(GlobalEnums.SystemEvents.CREATE_SCHEMA);
            }
    }
    #endregion

    #region Help Methods to ASPX
    
    /// <summary>
    /// As a side effect, this stores the group's active level 400/500 users in _userListFromGroup
    /// for GetUserList. It returns the group name in bold when that list is non-empty, and an empty
    /// string otherwise.
    /// </summary>
    public string GetTitle(string pkId, string name)
    {
        this._userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive).ToList();
        if (_userListFromGroup.Any()) return "<b>" + name + "</b>";
        return "";
    }

    /// <summary>
    /// Returns the group name in bold only when the group has an active regular user, and an empty
    /// string otherwise.
    /// </summary>
    public string GetRegularTitle(string pkId, string name)
    {
        if (RegularUserList.Any(u => u.FkEmployeeGroup == pkId && u.IsActive)) return "<b>" + name + "</b>";
        return "";
    }

    /// <summary>
    /// This and the following helpers return the attribute text checked="checked" when the selected
    /// schema has an owner row for the user with that flag set. They return an empty string when
    /// there is no such row or no schema is selected.
    /// </summary>
    public string IsOwnerSchema(String userId)
    {
        if(OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.isOwner).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsOwnerEconomy(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanSeeEconomy).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedSeeEconomy(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanSeeEconomy).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedSeeStaffNeeds(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanSeeStaffNeeds).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedNeedEventQueue(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanNeedEventQueue).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedStaffNeeds(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanUseStaffNeeds).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedChangeOwnEvent(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanEditOwnEvents).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedMoveOwnEventToNeeds(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanMoveOwnEventToNeeds).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedSplitOwnEvents(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanSplitOwnEvents).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    public string IsAllowedToRecieve(String userId)
    {
        if (OwnerList != null && OwnerList.Where(u => u.FkUserId == userId && u.CanReceiveAbsenceMsg).Count() > 0)
            return "checked=\"checked\"";
        return "";
    }

    /// <summary>
    /// Returns the employee group id of a level 400/500 user, or an empty string when the user is
    /// not in UserList or has no group.
    /// </summary>
    public String GetUserGroup(String pkId)
    {
        var list = UserList.Where(u => u.pkId == pkId && !string.IsNullOrEmpty(u.FkEmployeeGroup)).ToList();
        if (list.Count != 0) return list.FirstOrDefault().FkEmployeeGroup.ToString();
        return "";
    }

    /// <summary>
    /// Reads the list GetTitle stored for the most recent group, so GetTitle must have run first.
    /// </summary>
    public List<tblUsers> GetUserList(String pkId)
    {
        return _userListFromGroup.Where(x => (x.UserLevel.HasValue && x.FkEmployeeGroup == pkId && x.UserLevel.Value == 500 || x.UserLevel.Value == 400)).ToList();
    }

    /// <summary>
    /// Filters the regular users to those in the given group.
    /// </summary>
    public List<tblUsers> GetRegularUserList(String pkId)
    {
        return RegularUserList.Where(x => (x.UserLevel.HasValue && x.FkEmployeeGroup == pkId && x.UserLevel.Value < 400)).ToList();
    }
    #endregion
}
