/*
 * Manages stations for the current user's company. A shared CRUD list control raises add, select,
 * update and delete events, and the handlers here fill or read the form, call SchemaManager to
 * persist stations, and set log text and a redirect flag on the list control. Each request
 * re-subscribes the handlers and reloads the station list. A repeater edits unit links through its
 * markup calls to IsChecked and GetDate, and SetStationUnitMapping saves those links from raw form
 * fields after a station is created or updated. Union deals come from SalaryManager with a leading
 * -1 entry that stands for no station-specific deal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_schema_ctrlEditStation : System.Web.UI.UserControl
{
    private SchemaManager sm = SchemaManager.Instance;
    private SalaryManager salm = SalaryManager.Instance;
    protected System.Web.UI.WebControls.TextBox tbName;
    protected System.Web.UI.WebControls.Repeater repUnits;
    protected System.Web.UI.WebControls.TextBox tbAlias;
    protected System.Web.UI.WebControls.TextBox tbStationLegalName;
    protected System.Web.UI.WebControls.TextBox tbStationOrgnr;
    protected System.Web.UI.WebControls.TextBox tbStationWorkplaceAddress;
    protected System.Web.UI.WebControls.TextBox tbStationWorkplaceZipCode;
    protected System.Web.UI.WebControls.TextBox tbStationWorkplaceCity;
    protected System.Web.UI.WebControls.DropDownList ddlStationUnionDeal;
    protected ctrl_manual_ctrlManualStation ctrlManualStation1;
    protected ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;

    /// <summary>
    /// Filled from the s query-string value; TryParse leaves it 0 when the value is missing or not
    /// an integer.
    /// </summary>
    private int _success;
    private List<tblUnit> _listUnits = null;
    private List<tblStationUnitMapping> _listSuMappings = null;
    private List<tblUnionDeal> _unionDealList = null;
    public string DivNewUnitDisplayValue = "none";
    /// <summary>
    /// Empty until a station is loaded or an update is posted; IsChecked and GetDate treat empty as
    /// no station and fall back to unchecked or the default date.
    /// </summary>
    public string SelectedStationId = "";
    /// <summary>
    /// Set only by LoadStation, so it stays null on requests that do not select a station, and
    /// GetUnionDealSelected then returns an empty string.
    /// </summary>
    public tblStation CurrentStation;
    public List<tblUnit> ListUnits
    {
        // Loaded once per control instance from the company's units ordered by DateStart; the
        // repeater and SetStationUnitMapping both walk this same order, and the positional date
        // lists depend on it.
        get { if (_listUnits == null) _listUnits = sm.ListAllUnitsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(x => x.DateStart).ToList(); return _listUnits; }
        set { _listUnits = value; }
    }
    /// <summary>
    /// Cached after the first call, so later calls return that same list whatever stationId they
    /// pass.
    /// </summary>
    public List<tblStationUnitMapping> ListSuMappings(string stationId) { if (_listSuMappings == null) _listSuMappings = sm.GetStationUnitsMappingsFromStationId(stationId); return _listSuMappings; }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Handlers are attached on every load because event subscriptions are not kept between
        // requests.
        CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(CtrlTemplateCrudList1_OnCrudAdd);
        CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(CtrlTemplateCrudList1_OnCrudDelete);
        CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(CtrlTemplateCrudList1_OnCrudSelelectItem);
        CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(CtrlTemplateCrudList1_OnCrudUpdate);
        Int32.TryParse(Request.QueryString["s"], out _success);
        // Runs on every request, so the union deal dropdown is bound each time, and the station
        // list is loaded whenever the query returns a list.
        LoadStations();
    }

    public List<tblUnionDeal> UnionDealList
    {
        get
        {
            if (_unionDealList == null)
            {
                // The -1 entry is the no-deal choice: LoadUnionDeals selects it when a station has
                // no deal, and SetStationUnionDealFk turns it back into a null foreign key.
                _unionDealList = new List<tblUnionDeal> { new tblUnionDeal { pkId = -1, dealName = "-- Använd huvudavtal --" } };
                _unionDealList.AddRange(salm.GetAllActiveUnionDealList());
                return _unionDealList;
            }
            return _unionDealList;
        }
    }

    /// <summary>
    /// Returns an attribute fragment for a unit checkbox in the repeater, which is checked when a
    /// mapping for the selected station names this unit and is otherwise empty.
    /// </summary>
    public string IsChecked(string unitId)
    {
        if (string.IsNullOrEmpty(SelectedStationId)) return "";
        if (ListSuMappings(SelectedStationId).Count(u => u.FkUnitId == unitId) > 0)
            return " checked='checked' ";
        return "";
    }
    private void LoadUnionDealList()
    {
        ddlStationUnionDeal.DataSource = UnionDealList;
        ddlStationUnionDeal.DataTextField = "dealName";
        ddlStationUnionDeal.DataValueField = "pkId";
        ddlStationUnionDeal.DataBind();
    }
    private void LoadUnionDeals(tblStation station)
    {
        string value = "-1";
        if(station.tblUnionDeal != null)
            value = station.tblUnionDeal.pkId.ToString();
        // Setting SelectedValue relies on the dropdown already being bound, which LoadStations
        // does through LoadUnionDealList in Page_Load.
        ddlStationUnionDeal.SelectedValue = value;
    }
    private void LoadUnits()
    {
        repUnits.DataSource = ListUnits;
        repUnits.DataBind();
    }
    /// <summary>
    /// A pos of 0 returns the mapping's DateStart and any other pos returns its DateEnd, both as
    /// TimeSpan text; with no selected station or no mapping for the unit, defaultDate comes back
    /// unchanged.
    /// </summary>
    public string GetDate(string unitId, string defaultDate, int pos)
    {
        if (SelectedStationId == "") return defaultDate;
        tblStationUnitMapping curr = ListSuMappings(SelectedStationId).FirstOrDefault(u => u.FkUnitId == unitId);
        if (curr != null)
        {
            if (pos == 0) return curr.DateStart.ToString();
            return curr.DateEnd.ToString();
        }

        return defaultDate;

    }

    private void LoadStations()
    {
        List<tblStation> tmpDic = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        LoadUnionDealList();
        if (tmpDic != null)
        {
            // Keys are station ids and values are list markup; only the name is HTML-encoded,
            // while the icon tag goes out as written. ToDictionary throws if two stations share an
            // id.
            Dictionary<string, string> dicStations = tmpDic.ToDictionary(k => k.pkId, v => "<img src='static/gfx/ico/report.png' /> " + System.Web.HttpUtility.HtmlEncode(v.name));
            CtrlTemplateCrudList1.LoadCrudList(dicStations);
        }
    }

    private void LoadStation(string key)
    {
        // A null result leaves the form untouched and SelectedStationId unchanged.
        CurrentStation = sm.GetStationById(key);
        if (CurrentStation != null)
        {
            tbName.Text = CurrentStation.name;
            // Must be set before LoadUnits so that the repeater's IsChecked and GetDate calls see
            // this station's mappings.
            SelectedStationId = key;
            LoadUnits();
            LoadUnionDeals(CurrentStation);
            LoadExtraInfo();
        }
    }
    private void LoadExtraInfo()
    {
        tbAlias.Text = CurrentStation.alias;
        tbStationLegalName.Text = CurrentStation.legalName;
        tbStationOrgnr.Text = CurrentStation.organizationNumber;
        tbStationWorkplaceAddress.Text = CurrentStation.workplaceAddress;
        tbStationWorkplaceZipCode.Text = CurrentStation.workplaceZipCode;
        tbStationWorkplaceCity.Text = CurrentStation.workplaceCity;
    }

    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        // An empty key means a new station; the key is stored first so that the repeater rebind
        // below uses the posted key.
        SelectedStationId = key;
        if(ValidateInputFields())
            AddOrCreate(key);
        // Runs even when validation fails, so the unit checkboxes are rebound either way.
        LoadUnits();
    }
    private bool ValidateInputFields()
    {
        if (tbName.Text.Trim().Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditStation.tbName.valError", "sv"));
            return false;
        }
        return true;
    }

    private void UpdateStation(tblStation curr, string fkUnionDealId, string stationId)
    {
        // The id comes from the list key, because GetStationInfoFromPage builds a fresh entity
        // without one.
        curr.pkId = stationId;
        if (sm.UpdateStation(curr))
        {
            // Mappings and the union deal are written only after the station row is saved; a
            // failed save skips both.
            SetStationUnitMapping(curr.pkId);
            // An empty dropdown value skips the deal update, while -1 clears it.
            if(!string.IsNullOrEmpty(fkUnionDealId))
                SetStationUnionDealFk(curr.pkId, fkUnionDealId);
            CtrlTemplateCrudList1.LogUpdateMsg = "Station(" + curr.name + ") är nu uppdaterad";
            CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat station (" + curr.name + ")";
            // Tells the list control to redirect after success, and SelectedValue keeps this
            // station selected.
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            CtrlTemplateCrudList1.SelectedValue = curr.pkId;
        }
        else
        {
            GlobalFunctions.SetDefaultErrorMessage();
        }
    }
    private void CreateStation(tblStation curr, string fkUnionDealId)
    {
        // The returned entity replaces the argument so that its generated pkId is used for the
        // mappings, the deal link and the list selection.
        curr = sm.CreateStation(curr);
        if (curr != null)
        {
            SetStationUnitMapping(curr.pkId);
            if(!string.IsNullOrEmpty(fkUnionDealId))
                SetStationUnionDealFk(curr.pkId, fkUnionDealId);
            CtrlTemplateCrudList1.LogAddMsg = "Station(" + curr.name + ") är nu skapat";
            CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat en ny station";
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            CtrlTemplateCrudList1.SelectedValue = curr.pkId;
        }
        else
        {
            GlobalFunctions.SetDefaultErrorMessage();
        }
    }

    private tblStation GetStationInfoFromPage()
    {
        // Optional fields are stored as null when left blank, while name and alias keep whatever
        // text was posted, including empty text.
        return new tblStation
        {
            alias = tbAlias.Text,
            name = tbName.Text,
            legalName = !string.IsNullOrEmpty(tbStationLegalName.Text) ? tbStationLegalName.Text : null,
            organizationNumber = !string.IsNullOrEmpty(tbStationOrgnr.Text) ? tbStationOrgnr.Text : null,
            workplaceAddress = !string.IsNullOrEmpty(tbStationWorkplaceAddress.Text) ? tbStationWorkplaceAddress.Text : null,
            workplaceCity = !string.IsNullOrEmpty(tbStationWorkplaceCity.Text) ? tbStationWorkplaceCity.Text : null,
            workplaceZipCode = !string.IsNullOrEmpty(tbStationWorkplaceZipCode.Text) ? tbStationWorkplaceZipCode.Text : null,
        };
    }

    private void AddOrCreate(string key)
    {
        //get station from page
        tblStation tmp = GetStationInfoFromPage();
        // Holds -1 for the no-deal entry and a deal pkId otherwise.
        string ufk = ddlStationUnionDeal.SelectedValue;

        // An empty or null key creates a station; any other key updates that station.
        if (!string.IsNullOrEmpty(key))
        {
            UpdateStation(tmp, ufk, key);
        }
        else
        {
            CreateStation(tmp, ufk);
        }
    }

    private void SetStationUnitMapping(string stationId)
    {
        // Existing links are removed first and replaced only by the units collected below, so when
        // no unit qualifies the station is left with none.
        sm.DeleateAllStationUnitsMappingsFromStationId(stationId);
        List<tblUnit> newUnitStationMappings = new List<tblUnit>();
        int ic = 0;

        // The hidden fields hold comma-separated start and end times, one per unit in ListUnits
        // order.
        string tpStart = Request.Form["tpStart_hf"];
        string tpEnd = Request.Form["tpEnd_hf"];

        string[] lstStart = null;
        string[] lstEnd = null;

        if (!string.IsNullOrEmpty(tpStart))
            lstStart = tpStart.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (!string.IsNullOrEmpty(tpEnd))
            lstEnd = tpEnd.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        // ic counts every listed unit, checked or not, so a checked unit reads the times at its
        // own position. Example: with units A, B and C in DateStart order, tpStart_hf
        // 08:00,09:00,10:00, tpEnd_hf 16:00,17:00,18:00 and only cb_B posted as on, B is linked
        // from 09:00 to 17:00.
        foreach (tblUnit u in ListUnits)
        {
            //om nyckeln finns i collection
            if (Request.Form["cb_" + u.pkId] == "on")
            {
                if (lstStart != null && lstStart.Length > ic)
                {
                    if (lstEnd != null && lstEnd.Length > ic)
                    {
                        // A checked unit whose position lies past the end of either list is
                        // skipped; TimeSpan.Parse throws on text that is not a valid time span.
                        tblUnit tmp = new tblUnit { pkId = u.pkId, DateStart = TimeSpan.Parse(lstStart[ic]), DateEnd = TimeSpan.Parse(lstEnd[ic]) };
                        newUnitStationMappings.Add(tmp);
                    }

                }
            }
            ic++;
        }
        // The create call is made only when at least one link was built.
        if (newUnitStationMappings.Count > 0)
            sm.CreateStationUnitsMappingsFromStationIdArray(stationId, newUnitStationMappings);
    }

    private void SetStationUnionDealFk(string stationId, string fkUnionDealId)
    {
        // The -1 value from UnionDealList clears the station's deal; any other value is passed
        // through as the deal id.
        if (fkUnionDealId == "-1")
            sm.SetStationUnionDealFk(stationId, null, IxbeDex.CurrentUser.CompanyId);
        else
            sm.SetStationUnionDealFk(stationId, fkUnionDealId, IxbeDex.CurrentUser.CompanyId);
    }


    private void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        // Selecting a station fills the name, the extra fields, the unit repeater and the deal
        // dropdown.
        LoadStation(key);
    }

    private void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        tblStation curr = new tblStation();
        string resultMessage = "Kostnadsstället är borttagen!";
        curr.pkId = key;
        // DeleteStationCheckSchemas decides whether the station may be removed and supplies the
        // message shown in either case; when it refuses, nothing is deleted.
        if (sm.DeleteStationCheckSchemas(curr, out resultMessage))
        {
            // Unit links are removed before the station row itself.
            sm.DeleateAllStationUnitsMappingsFromStationId(key);
            if (sm.DeleteStation(curr))
            {
                CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort station (" + key + ")";
                CtrlTemplateCrudList1.LogDeleteMsg = "Station(" + key + ") är nu borttagen";
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                GlobalFunctions.SetSuccessMessage(resultMessage);
            }
            else
            {
                GlobalFunctions.SetDefaultErrorMessage();
            }
        }
        else
        {
            GlobalFunctions.SetErrorMessage(resultMessage);
        }

    }

    private void CtrlTemplateCrudList1_OnCrudAdd()
    {
        // Resets the form for a new station, rebinds the units with no station selected so that
        // none is checked, and reloads the list.
        ClearForm();
        LoadUnits();
        LoadStations();
    }

    private void ClearForm()
    {
        tbAlias.Text = "";
        // The placeholder name lets ValidateInputFields pass if the form is saved unchanged.
        tbName.Text = "#Nytt kostnadsställe";
        tbStationLegalName.Text = "";
        tbStationOrgnr.Text = "";
        tbStationWorkplaceAddress.Text = "";
        tbStationWorkplaceCity.Text = "";
        tbStationWorkplaceZipCode.Text = "";
    }
    /// <summary>
    /// Returns the selected attribute when uid matches the current station's FkUnionDealId,
    /// compared as text; it is empty when no station is loaded or the station has no deal.
    /// </summary>
    public string GetUnionDealSelected(string uid)
    {
        string retval = "";
        if(CurrentStation != null)
            if(CurrentStation.FkUnionDealId != null)
                if (CurrentStation.FkUnionDealId.Value.ToString() == uid)
                    retval = "selected=\"selected\"";
        return retval;
    }

    protected void btnAddUnitMapping_Click(object sender, EventArgs e)
    {

    }
}
