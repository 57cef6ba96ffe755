/*
 * Renders a schema select grouped by station for the current user's company, with an optional
 * "none" option. FullList loads and caches the company's schemas of SchemaType, unless a list is
 * assigned first; GetSchema slices it per station with enabled schemas first. GetSchema also picks
 * a default selection when SelectedValue was set to an empty string. Page_Load shows or hides the
 * none option and then runs LoadGroups, which binds only stations that have schemas.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;


public class ctrl_inner_ctrlSchemaSelectPicker : System.Web.UI.UserControl
{
    SchemaManager sm = SchemaManager.Instance;
    string _selectedValue;
    string _schemaType;
    List<tblSchema> _fullList;
    List<tblSchema> _currentSchemaList;

    protected PlaceHolder phShowNoneOption;
    protected Repeater repStations;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(Context.Profile)); }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(Context.ApplicationInstance));
        }
    }

    public string SelectedValue
    {
        set { _selectedValue = value; }
        get
        {
            // Unset reads as "-1", and reading it stores that value, so the auto-select in
            // GetSchema, which tests for "", never fires unless a caller assigned "" explicitly.
            if (_selectedValue == null)
                _selectedValue = "-1";

            return _selectedValue;
        }
    }

    /// <summary>
    /// Returns the ids of all schemas of the current user's company, ordered by schema name
    /// </summary>
    public string[] StationIds
    {
        get
        {
            return sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.name).Select(i => i.pkId).ToArray();
        }
    }

    /// <summary>
    /// Whether the "none" option is displayed
    /// </summary>
    public bool ShowOptionNone
    {
        get;
        set;
    }

    /// <summary>
    /// Returns the schema type the schemas are filtered by. By default it is set to "1".
    /// </summary>
    public string SchemaType
    {
        get
        {
            if (_schemaType == null)
            {
                _schemaType = "1";
                return _schemaType; 
            }

            return _schemaType;
        }
        set
        {
            _schemaType = value;
        }
    }

    /// <summary>
    /// Returns the full list of the chosen schemas
    /// </summary>
    public List<tblSchema> FullList
    {
        get
        {
            if (_fullList == null)
                _fullList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).Where(e => e.FkSchemaType == SchemaType).OrderBy(s => s.name).ToList();

            return _fullList;
        }
        // Assigning a list here replaces the company and SchemaType filter entirely; GetSchema
        // then slices whatever list was given.
        set
        {
            _fullList = value;
        }
    }

    public List<tblSchema> GetSchema(string stationIds)
    {
        _currentSchemaList = FullList.Where(s => s.FkStationId == stationIds).OrderBy(s => s.name).ToList();

        if (_currentSchemaList != null)
            _currentSchemaList = _currentSchemaList.OrderBy(x => !x.IsEnabled).ThenBy(y => y.name).ToList();

        // Only the first call that finds both "" and a non-empty list picks a value; after that
        // SelectedValue is no longer "", e.g. "" with station list [B enabled, A disabled] selects
        // B's pkId and keeps it.
        if (SelectedValue == "" && _currentSchemaList != null && _currentSchemaList.Count != 0)
            SelectedValue = _currentSchemaList.FirstOrDefault().pkId;

        return _currentSchemaList;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Visibility must be set before binding so the none option reflects ShowOptionNone on this
        // request.
        phShowNoneOption.Visible = ShowOptionNone;
        LoadGroups();
    }

    public void LoadGroups()
    {
        List<tblStation> stations = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        List<tblStation> tmpStations = new List<tblStation>();

        if (stations == null || stations.Count == 0)
        {
            GlobalFunctions.SetSystemErrorMessage("Stationer saknas<br>Tryck <a href='Stationer.aspx'>här</a> för att lägga till stationer ");
            return;
        }

        // Stations are filtered in the order the manager returns them, not by name, so that order
        // decides which station's first schema the auto-select in GetSchema takes.
        tmpStations = stations.Where(station => this.GetSchema(station.pkId).Count != 0).ToList();

        repStations.DataSource = tmpStations.OrderBy(e => e.name);
        repStations.DataBind();

    }

    /// <summary>
    /// Gives "*" for disabled schemas and "" for enabled ones, matching the enabled-first order
    /// from GetSchema.
    /// </summary>
    public string IsActive(bool isEnabled)
    {
        if (isEnabled)
            return "";
        else
            return "*";
    }

}
