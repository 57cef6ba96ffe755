/*
 * Renders schemas of the current user's company grouped by station through the repStations
 * repeater. FullList loads the company's schemas of SchemaType once and caches them; GetSchema
 * then slices that cache per station, enabled schemas first. LoadGroups runs on every load,
 * reports an error when the company has no stations, and otherwise binds only stations that have
 * at least one schema. SchemaType must be set before FullList is first read, since later changes
 * do not refilter the cached list.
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


public class ctrl_inner_ctrlSchemaPicker : System.Web.UI.UserControl
{
    SchemaManager sm = SchemaManager.Instance;

    string _schemaType;
    List<tblSchema> _fullList;
    List<tblSchema> _currentSchemaList;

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
        get {
            // Cached after the first read, so the SchemaType in force at that moment fixes the
            // filter for the rest of the request.
            if (_fullList == null)
                _fullList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).Where(e => e.FkSchemaType == SchemaType).OrderBy(s => s.name).ToList();

            return _fullList;
        }
    }

    public List<tblSchema> GetSchema(string stationIds)
    {
        _currentSchemaList = FullList.Where(s => s.FkStationId == stationIds).OrderBy(s => s.name).ToList();

        if (_currentSchemaList != null)
            _currentSchemaList = _currentSchemaList.OrderBy(x => !x.IsEnabled).ThenBy(y => y.name).ToList();

        return _currentSchemaList;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LoadGroups();
    }

    public void LoadGroups()
    {
        List<tblStation> stations = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        List<tblStation> tmpStations = new List<tblStation>();

        // With no stations the error message is set and the repeater is never bound, so the
        // control shows no groups.
        if (stations == null || stations.Count == 0)
        {
            GlobalFunctions.SetSystemErrorMessage("Stationer saknas<br>Tryck <a href='Stationer.aspx'>här</a> för att lägga till stationer ");
            return;
        }

        // GetSchema is called once per station here and overwrites _currentSchemaList each time,
        // so afterwards it holds the last station's schemas.
        tmpStations = stations.Where(station => this.GetSchema(station.pkId).Count != 0).ToList();

        repStations.DataSource = tmpStations.OrderBy(e => e.name);
        repStations.DataBind();

    }

    /// <summary>
    /// Returns "*" for a disabled schema so its label can be marked, and "" for an enabled one.
    /// </summary>
    public string IsActive(bool isEnabled)
    {
        if (isEnabled)
            return "";
        else
            return "*";
    }
}
