/*
 * Builds the station picker and chooses which staff timer tabs to show for the current user.
 * Page_Load binds the stations repeater, preselects the station and hides the picker when exactly
 * one station is offered, and then sets tab visibility from the user level. The station list comes
 * from the schemas the user may see (CheckSchemaList), keeping only enabled, public ones. Only
 * stations linked to at least one of those schemas remain. The lists are cached in fields the
 * first time they are read and reused for the rest of the instance's life.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Web.UI.HtmlControls;

public class ctrl_StaffTimer_ctrlStaffTimerOverview : System.Web.UI.UserControl
{
    private List<tblSchema> _schemaList;
    private List<string> _schemaOwnerList;
    private List<tblSchema> _ownerList;
    private SchemaManager sm = SchemaManager.Instance;
    private List<tblStation> _strippedStationList;
    private List<tblSchema> _strippedSchemaList;
    /// <summary>
    /// Filled only when exactly one station is offered.
    /// </summary>
    public string CurrentStationName = "";

    protected Repeater ddlStations;
    protected PlaceHolder phStationSelecter;
    protected PlaceHolder phTaxTabSelect;
    protected PlaceHolder phHistoryTabSelect;
    protected PlaceHolder phLoggedInTabSelect;
    protected PlaceHolder phLogTabSelect;
    protected PlaceHolder phTaxTab;
    protected PlaceHolder phHistoryTab;
    protected PlaceHolder phLoggedInTab;
    protected PlaceHolder phLogTab;
    protected HiddenField hfStationId;

    protected void Page_Load(object sender, EventArgs e)
    {
        BindDropdowns();
        LoadDefaults();
        SetModuleVisibilityBasedOnUserLevel();
    }

    private void LoadDefaults()
    {
        // The second call returns the cached list, so stations are queried only once.
        if (LoadStationList() != null && LoadStationList().Count == 1)
        {
            LoadDefaultStation();
            phStationSelecter.Visible = false;
        }
    }

    /// <summary>
    /// Level 500 shows the logged-in and log tabs, level 400 shows the logged-in tab only when the
    /// user owns a schema, and level 100 or any other level changes nothing.
    /// </summary>
    private void SetModuleVisibilityBasedOnUserLevel()
    {
        switch (IxbeDex.CurrentUser.User.UserLevel)
        {
            case 500:
                {
                    SetAdminVisiblity();
                    break;
                }

            case 400:
                {
                    SetBossVisibility();
                    break;
                }

            case 100:
                {
                    SetUserVisiblity();
                    break;
                }
        }
    }

    private void SetAdminVisiblity()
    {
        phLoggedInTab.Visible = true;
        phLoggedInTabSelect.Visible = true;
        phLogTab.Visible = true;
        phLogTabSelect.Visible = true;
    }

    private void SetBossVisibility()
    {
        if (SchemaOwnerList.Count > 0)
        {
            this.phLoggedInTab.Visible = true;
            this.phLoggedInTabSelect.Visible = true;
        }
    }

    private void SetUserVisiblity()
    {
    }

    private void LoadDefaultStation()
    {
        // Takes the first cached station, and its id goes to the hidden field for the page to
        // read.
        var station = LoadStationList().FirstOrDefault();
        if (station != null)
        {
            CurrentStationName = station.name;
            hfStationId.Value = station.pkId;
        }
    }

    private void BindDropdowns()
    {
        ddlStations.DataSource = LoadStationList();
        ddlStations.DataBind();
    }

    public List<tblSchema> SchemaList
    {
        get
        {
            if (_schemaList == null)
            {
                // Loads every schema of the company in name order, with no type or enabled filter.
                _schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).OrderBy(s => s.name).ToList();
                if (_schemaList == null)
                    _schemaList = new List<tblSchema>();
            }
            return _schemaList;
        }
        set
        {
            _schemaList = value;
        }
    }

    /// <summary>
    /// Collects the pkIds of the schemas for which IsOwnerSchema is true for the current user; the
    /// result is empty when the user owns none.
    /// </summary>
    private List<string> GetOwnerListFromSchemaList()
    {
        List<string> returnValue = new List<string>();
        if (SchemaList != null)
            returnValue.AddRange(SchemaList.Where(sch => IxbeDex.CurrentUser.IsOwnerSchema(sch.pkId)).Select(sch => sch.pkId));
        return returnValue;
    }

    public List<string> SchemaOwnerList
    {
        get
        {
            if (_schemaOwnerList == null)
                _schemaOwnerList = GetOwnerListFromSchemaList();
            return _schemaOwnerList;
        }
    }

    /// <summary>
    /// The schema objects whose pkId appears in SchemaOwnerList.
    /// </summary>
    public List<tblSchema> OwnerList
    {
        get
        {
            if (_ownerList == null)
            {
                if (SchemaList != null)
                    _ownerList = SchemaList.Where(e => SchemaOwnerList.Contains(e.pkId)).ToList();
                if (_ownerList == null)
                    _ownerList = new List<tblSchema>();
            }
            return _ownerList;
        }
        set
        {
            _ownerList = value;
        }

    }
    private List<tblStation> LoadStationList()
    {
        if (_strippedStationList == null)
        {
            // A station whose schemas are all disabled or not public is dropped from the list.
            var schemas = CheckSchemaList().Where(x => x.IsEnabled && x.IsPublic).OrderBy(y => y.name).ToList();
            List<tblStation> userGeneralList = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
            _strippedStationList = userGeneralList.Where(st => schemas.Any(s => s.FkStationId == st.pkId)).ToList();
        }
        return _strippedStationList;
    }

    private IEnumerable<tblSchema> CheckSchemaList()
    {
        if (_strippedSchemaList == null)
        {

            // Users at level 500 or above, or with canViewAllSchema, see every schema of the
            // company.
            if (IxbeDex.CurrentUser.User.UserLevel >= 500 || (IxbeDex.CurrentUser.User.canViewAllSchema == true))
                _strippedSchemaList = SchemaList;
            else
            {
                _strippedSchemaList = new List<tblSchema>();
                // Schemas from view mappings are added first and owned schemas after them. Mapped
                // ids with no matching schema are skipped.
                if (IxbeDex.CurrentUser.User.UserSchemaViewMapping != null && IxbeDex.CurrentUser.User.UserSchemaViewMapping.Any())
                {
                    foreach (var svm in IxbeDex.CurrentUser.User.UserSchemaViewMapping)
                    {
                        var schema = SchemaList.FirstOrDefault(e => e.pkId == svm.FkSchemaId);
                        if (schema != null)
                            _strippedSchemaList.Add(schema);
                    }
                }

                foreach (tblSchema sch in SchemaList)
                    if (IxbeDex.CurrentUser.IsOwnerSchema(sch.pkId))
                        _strippedSchemaList.Add(sch);
            }
            if (_strippedSchemaList == null)
                _strippedSchemaList = new List<tblSchema>();
        }
        // Distinct drops repeats, such as a schema that is both mapped and owned, since both
        // entries are the same object from SchemaList. Each call returns a new list.
        return _strippedSchemaList.Distinct().ToList();
    }
}
