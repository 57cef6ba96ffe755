/*
 * Shows and saves one company's weekly turnover, per unit and schema, for the week that starts on
 * DMonday. Page_Load takes the week from the "d" query value, data-binds, and then picks the
 * full-access or no-access placeholder from OwnedSchemaCount, which IsOwner raises on each
 * successful check. GetCurrentWeekTurnoverBySchemaId loads one schema's row into
 * CurrentWeekTurnover and adds its days to the Sum properties. The save handler reads seven posted
 * fields per editable schema and unit, writes them through SchemaManager, and redirects back to
 * the same URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_reports_ctrlOverview : System.Web.UI.UserControl
{
	private SchemaManager sm = SchemaManager.Instance;
	public tblWeekTurnoverSchema CurrentWeekTurnover = new tblWeekTurnoverSchema();
	/// <summary>
	/// Defaults to the Monday of the current week; Page_Load replaces it when a "d" query value is
	/// present.
	/// </summary>
	public DateTime DMonday = GlobalFunctions.GetMondayFromDate(DateTime.Today);

	/// <summary>
	/// Running totals across every GetCurrentWeekTurnoverBySchemaId call in this request; null day
	/// values are skipped.
	/// </summary>
	public int SumMonday { get; set; }
	public int SumTuesday { get; set; }
	public int SumWednesday { get; set; }
	public int SumThursday { get; set; }
	public int SumFriday { get; set; }
	public int SumSaturday { get; set; }
	public int SumSunday { get; set; }

	private List<tblSchema> _listSchema;

	public List<tblSchema> ListSchema
	{
		get
		{
			// Loaded once per control instance, then cached, so later reads in the same request
			// reuse the first result.
			return _listSchema ?? (_listSchema = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId));
		}

		set
		{
			_listSchema = value;
		}
	}

    private List<tblUnit> _unitListWhereSchemasExist;

    public List<tblUnit> UnitListWhereSchemasExist
    {
        get
        {
            if (_unitListWhereSchemasExist == null)
            {
                var list = sm.ListAllUnitsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(u => u.sortOrder).ToList();
                // Keeps only units (ordered by sortOrder) that have at least one station-matched
                // schema the user passes IsOwner for, so building this list can raise
                // OwnedSchemaCount.
                _unitListWhereSchemasExist = list.Where(unit => GenerateSchemaListFromUnitId(unit.pkId).Any()).ToList();
            }
            return _unitListWhereSchemasExist;
        }
        set { _unitListWhereSchemasExist = value; }
    }

	public string CurrentUnitId = "";

	protected void Page_Load(object sender, EventArgs e)
	{
		string querySelectedMonday = Request.QueryString["d"];
		if (!String.IsNullOrEmpty(querySelectedMonday))
		{
			DateTime dtQsMonday;
            if (DateTime.TryParse(querySelectedMonday, out dtQsMonday))
                DMonday = GlobalFunctions.GetMondayFromDate(dtQsMonday);
            else
                DMonday = GlobalFunctions.GetMondayFromDate(DateTime.Today);
		}

		// On first load this reads UnitListWhereSchemasExist, whose filtering calls IsOwner and
		// raises OwnedSchemaCount before the access check below.
		if (!Page.IsPostBack)
            LoadSchemaList();

		this.DataBind();

        // Users with no owned schemas are blocked only if the company also forbids turnover input
        // by ordinary users.
        if (OwnedSchemaCount == 0 && !IxbeDex.CurrentCompany.AllowTurnOverInputByUsers)
        {
            phFullAccess.Visible = false;
            phNoAccess.Visible = true;
        }
        else
        {
            phFullAccess.Visible = true;
            phNoAccess.Visible = false;
        }
	}

	#region Functions

	public string GetNext7Days()
	{
		DateTime dt = new DateTime(DMonday.Ticks).AddDays(7);
		String text = String.Format(@"<span style='cursor:pointer' onclick=""window.location.href='?d={0}'"" class='next'>Kommande</span>", dt.ToString("yyyy-MM-dd"));
		// The link is offered only while the next week falls before the year two years from today;
		// for example, a page viewed in year Y links forward through weeks in year Y+1.
		if (dt.Year < DateTime.Today.AddYears(2).Year)
			return text;
		return "";
	}

	public string GetPrev7Days()
	{
		DateTime dt = new DateTime(DMonday.Ticks).AddDays(-7);
		String text = String.Format(@"<span style='cursor:pointer' onclick=""window.location.href='?d={0}'"" class='prev'>Föregående</span>", dt.ToString("yyyy-MM-dd"));
		// Backward navigation stops once the previous week would fall before the fixed lower year
		// bound.
		if (dt.Year >= 2009)
			return text;
		return "";
	}


	private List<tblWeekTurnoverSchema> _wtsList;

	public List<tblWeekTurnoverSchema> WtsList
	{
	    // Cached on first read with whatever DMonday holds then, so it must not be read before
	    // Page_Load has set the week.
	    get { return _wtsList ?? (_wtsList = sm.GetWeekTurnoverSchemaByCompanyId(IxbeDex.CurrentUser.CompanyId, DMonday)); }
	}

	public void LoadSchemaList()
	{
		redStation.DataSource = UnitListWhereSchemasExist;
	}


    public List<tblSchema> GetSchemaFromUnitId(string unitId)
    {
        var list = ListSuMappings(unitId);
        var allschemas = ListSchema;
        // Inner join on FkStationId: a schema is returned once for each mapping of this unit with
        // its station, so duplicate mappings repeat it.
        return allschemas.Join(list, s => s.FkStationId, ls => ls.FkStationId, (s, ls) => s).ToList();
    }

    public string SetCurrentUnitId(string unitId)
    {
        CurrentUnitId = unitId;
        return "";
    }

	/// <summary>
	/// Returns an empty string; its work is the side effect on CurrentWeekTurnover and the day
	/// sums. A schema the user may not see, or one with no row for this unit and week, yields an
	/// all-zero row and adds nothing to the sums.
	/// </summary>
	public string GetCurrentWeekTurnoverBySchemaId(string schemaId, string unitId)
	{
        if (!IsOwner(schemaId))
        {
            CurrentWeekTurnover = new tblWeekTurnoverSchema()
            {
                turnoverMonday = 0,
                turnoverTuesday = 0,
                turnoverWednesday = 0,
                turnoverThursday = 0,
                turnoverFriday = 0,
                turnoverSaturday = 0,
                turnoverSunday = 0
            };

            return "";
        }
        CurrentWeekTurnover = WtsList.FirstOrDefault(s => s.FkSchemaId == schemaId && s.FkUnitId == unitId);

		if (CurrentWeekTurnover == null)
		{
            CurrentWeekTurnover = new tblWeekTurnoverSchema()
            {
                turnoverMonday = 0,
                turnoverTuesday = 0,
                turnoverWednesday = 0,
                turnoverThursday = 0,
                turnoverFriday = 0,
                turnoverSaturday = 0,
                turnoverSunday = 0
            };

		}
		else
		{
		    if (CurrentWeekTurnover.turnoverMonday != null) SumMonday += (int) CurrentWeekTurnover.turnoverMonday;
		    if (CurrentWeekTurnover.turnoverTuesday != null) SumTuesday += (int) CurrentWeekTurnover.turnoverTuesday;
		    if (CurrentWeekTurnover.turnoverWednesday != null) SumWednesday += (int) CurrentWeekTurnover.turnoverWednesday;
		    if (CurrentWeekTurnover.turnoverThursday != null) SumThursday += (int) CurrentWeekTurnover.turnoverThursday;
		    if (CurrentWeekTurnover.turnoverFriday != null) SumFriday += (int) CurrentWeekTurnover.turnoverFriday;
		    if (CurrentWeekTurnover.turnoverSaturday != null) SumSaturday += (int) CurrentWeekTurnover.turnoverSaturday;
		    if (CurrentWeekTurnover.turnoverSunday != null) SumSunday += (int) CurrentWeekTurnover.turnoverSunday;
		}
			
		return "";
	}
	#endregion

    protected void tbSaveTurnoverYesterday_Click(object sender, EventArgs e)
    {
        var userlevel = ((tblUsers)IxbeDex.CurrentUser.User).UserLevel;
        // A user level of 500 or more may save every schema, whatever the owner mappings say.
        bool isSuperUser = (userlevel >= 500 && userlevel.HasValue);

        
        foreach (var unit in UnitListWhereSchemasExist)
        {
            string unitId = unit.pkId;
            foreach (var schema in GetSchemaFromUnitId(unitId))
            {
                if (IsOwner(schema.pkId) || isSuperUser)
                {
                    var wts = sm.GetWeekTurnoverSchema(schema.pkId, unitId, DMonday);
                    // With no stored row for this schema, unit and week, a new one is filled and
                    // handed to the upsert below.
                    wts = wts ?? new tblWeekTurnoverSchema();

                    for (int i = 0; i < 7; i++)
                    {

                        // Field names carry day index, schema id and unit id; for example,
                        // "tbTurnover_3_S1|U1" is Wednesday of schema S1 at unit U1.
                        string itemname = String.Format("tbTurnover_{0}_{1}|{2}", i, schema.pkId, unitId);
                        string t = Request.Form[itemname];

                        int id = 0;
                        // A missing or non-numeric field leaves id at 0, so a blank box saves zero
                        // rather than keeping the old value.
                        Int32.TryParse(t, out id);
                        
                        switch (i)
                        {
                            // Index 0 is Sunday and 1 through 6 are Monday through Saturday.
                            case 0:
                                wts.turnoverSunday = id;
                                break;
                            case 1:
                                wts.turnoverMonday = id;
                                break;
                            case 2:
                                wts.turnoverTuesday = id;
                                break;
                            case 3:
                                wts.turnoverWednesday = id;
                                break;
                            case 4:
                                wts.turnoverThursday = id;
                                break;
                            case 5:
                                wts.turnoverFriday = id;
                                break;
                            case 6:
                                wts.turnoverSaturday = id;
                                break;
                        }


                    }

                    sm.UpdateOrCreateWeekTurnoverBySchema(wts, DMonday, schema.pkId, unitId);
                }

            }
        }
        // Passing true ends the response here, and the reload fetches the stored values for the
        // same week.
        Response.Redirect(Request.RawUrl, true);

    }

    public List<tblSchemaOwnerMapping> OwnerList(string schemaId)
    {
        var list = sm.GetOwnersFromSchemaId(schemaId);

        return list;
    }

    public List<tblSchema> GenerateSchemaListFromUnitId(string unitId)
    {
        var listSum = ListSuMappings(unitId);

        var schemaList = ListSchema
            .Where(s =>
            {
                // A schema qualifies only if its station is mapped to this unit and the user
                // passes IsOwner for it.
                if (listSum.Count(x => x.FkStationId == s.FkStationId) > 0)
                    return IsOwner(s.pkId);

                return false;
            }).ToList();

        return schemaList;
    }


    private List<tblStationUnitMapping> _listSuMappings;
    public List<tblStationUnitMapping> ListSuMappings(string unitId)
    {
        // Queries again on every call; the field holds only the latest unit's mappings and is not
        // used as a cache.
        _listSuMappings = sm.GetStationUnitsMappingsFromUnitId(unitId);
        return _listSuMappings;
    }

    /// <summary>
    /// Counts successful IsOwner checks, not distinct schemas, so the same schema checked twice
    /// counts twice; it stays 0 when the company flag makes IsOwner return early.
    /// </summary>
    public int OwnedSchemaCount = 0;

    public bool IsOwner(string schemaId)
    {
        // When the company allows input by users, every schema is treated as owned without
        // touching OwnedSchemaCount.
        if (IxbeDex.CurrentCompany.AllowTurnOverInputByUsers)
            return true;

        var userlevel = ((tblUsers)IxbeDex.CurrentUser.User).UserLevel;
        if (userlevel >= 500 && userlevel.HasValue)
        {
            OwnedSchemaCount++;
            return true;
        }

        var ownerlist = OwnerList(schemaId);
        if (ownerlist != null)
            if (ownerlist.Count(u => u.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId && u.CanSeeEconomy) > 0)
            {
                OwnedSchemaCount++;
                return true;
            }

        return false;
    }
}
