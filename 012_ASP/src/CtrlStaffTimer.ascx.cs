/*
 * Shows staff time records for the current user's company, together with its stations, schemas and
 * company details. Page_Load binds both station repeaters and then picks a view from the user
 * level: levels 400, 500 and 50 load the full history, the still-open logins and the company info,
 * while level 100 only sets which tabs are visible. Postbacks arrive as "name:value" strings,
 * reload one list and choose the tab to show. Records come from the StaffTimerList cache for the
 * range dateStart to dateEnd, and each loader sets that cache to null before binding so that the
 * current range is used.
 */
using StaffTimer = Ixnerix.BusinessLogic.StaffTimer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using System.Web.UI.HtmlControls;
using ClosedXML.Excel;

public class ctrl_StaffTimer_CtrlStaffTimer : System.Web.UI.UserControl, IPostBackEventHandler
{
    /// <summary>
    /// Tab to show. Each user-level handler sets it to 5 and postback actions set 4 or 5, so 3
    /// remains only when no case in Page_Load matches.
    /// </summary>
    public int currentTab = 3;
    public DateTime dateStart;
    public DateTime dateEnd;
    /// <summary>
    /// Set to 1 only in the tax inspector view (level 50) and to 0 by the other two handlers.
    /// </summary>
    public int isTaxControl = 0;
    private SchemaManager sm = SchemaManager.Instance;
    private List<tblSchema> _currentSchemaList;
    private List<tblSchema> _fullList;

    /// <summary>
    /// Backing cache for StaffTimerList; null means the next read queries again with the current
    /// dates.
    /// </summary>
    public List<tblStaffTime> _staffTimerList = null;

    protected Label Label1;
    protected Label tbCompanyName;
    protected Label Label2;
    protected Label tbOrgnr;
    protected Label Label3;
    protected Label tbWorkplaceName;
    protected Label Label4;
    protected Label tbWorkplaceAddress;
    protected PlaceHolder phCompanyInfo;
    protected PlaceHolder phTabsAdmin;
    protected PlaceHolder phTabsMyTime;
    protected PlaceHolder phTabsTaxInspector;
    protected PlaceHolder phRefreshButton;
    protected HtmlGenericControl divPrint;
    protected TextBox tbDateStart;
    protected TextBox tbDateEnd;
    protected PlaceHolder phTabsTaxInspectorDate;
    protected Repeater repStations2;
    protected Repeater repTaxInfo;
    protected Repeater repStations;
    protected Repeater repTaxOnlyLogins;

    /// <summary>
    /// The history list is read first, using the range set in Page_Load (yesterday to tomorrow);
    /// the logins load then moves dateStart back to 25 days ago, so the fields end up holding that
    /// wider range.
    /// </summary>
    private void SetVisibilityForBoss()
    {
        phTabsAdmin.Visible = true;
        phTabsTaxInspector.Visible = false;
        phRefreshButton.Visible = true;
        currentTab = 5;
        isTaxControl = 0;
        phCompanyInfo.Visible = true;
        LoadDataForTaxControl();
        LoadLoginsDataForTaxControl();
        LoadCompanyInfo();
    }

    /// <summary>
    /// Level 100 loads no records and does not show company info.
    /// </summary>
    private void SetVisiblityForUser()
    {
        phTabsAdmin.Visible = false;
        phTabsTaxInspector.Visible = true;
        phRefreshButton.Visible = true;
        currentTab = 5;
        isTaxControl = 0;
    }

    private void SetVisibilityForTaxInspector()
    {
        phTabsAdmin.Visible = false;
        phTabsTaxInspector.Visible = true;
        phRefreshButton.Visible = true;
        currentTab = 5;
        isTaxControl = 1;
        phCompanyInfo.Visible = true;
        LoadDataForTaxControl();
        LoadLoginsDataForTaxControl();
        LoadCompanyInfo();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        repStations.DataSource = StationList();
        repStations.DataBind();

        repStations2.DataSource = StationList();
        repStations2.DataBind();

        // Default range of one day either side of now, which the first history load uses.
        dateStart = DateTime.Now.AddDays(-1);
        dateEnd = DateTime.Now.AddDays(1);

        // Levels other than 500, 400, 100 and 50 match no case and keep the defaults, with nothing
        // loaded.
        switch (IxbeDex.CurrentUser.User.UserLevel)
        {
            case 500:
            case 400:
                {
                    SetVisibilityForBoss();
                    break;
                }

            case 100:
                {
                    SetVisiblityForUser();
                    break;
                }


            case 50:
                {
                    SetVisibilityForTaxInspector();
                    break;
                }

        }

        // Level 500 already took the boss path above; this step also makes the tax inspector tabs
        // visible alongside the admin tabs.
        if (IxbeDex.CurrentUser.User.UserLevel >= 500)
        {
            phTabsAdmin.Visible = true;
            phTabsTaxInspector.Visible = true;
        }
    }
    public string GetStationName(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.tblStation.name;
        return "";
    }

    public string GetSchemaName(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.name;
        return "";
    }

    /// <summary>
    /// Returns the linked schema's pkId, or "-1" when the record has no schema.
    /// </summary>
    public string GetStationId(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.pkId;
        return "-1";
    }

    /// <summary>
    /// Filters the cached FullList by station id and then puts enabled schemas first, each group in
    /// name order: an enabled "B" sorts before a disabled "A" because false sorts before true. Each
    /// call overwrites _currentSchemaList.
    /// </summary>
    public List<tblSchema> GetSchema(string stationIds)
    {
        _currentSchemaList = FullList.Where(s => s.FkStationId == stationIds).OrderBy(s => s.name).ToList();
        if (_currentSchemaList != null)
            _currentSchemaList = _currentSchemaList.OrderBy(x => !x.IsEnabled).ThenBy(y => y.name).ToList();
        return _currentSchemaList;
    }

    /// <summary>
    /// Loaded once per control instance and reused; schemas with FkSchemaType "2" are excluded.
    /// </summary>
    public List<tblSchema> FullList
    {
        get
        {
            if (_fullList == null)
                _fullList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).Where(e => e.FkSchemaType != "2").OrderBy(s => s.name).ToList();
            return _fullList;
        }
    }

    public List<tblStation> StationList()
    {
        return sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
    }

    private void LoadCompanyInfo()
    {
        tblCompanyStaffTimerInfo info = CompanyManager.Instance.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);
        if (info != null)
        {
            tbCompanyName.Text = info.name;
            tbOrgnr.Text = info.organizationNumber;
            // Address, zip code and city are joined with single spaces, so any empty part leaves
            // extra spaces.
            tbWorkplaceAddress.Text = info.workplaceAddress + " " + info.workplaceZipCode + " " + info.workplaceCity;
            tbWorkplaceName.Text = info.workplaceName;
        }
    }

    public void RaisePostBackEvent(string eventArgument)
    {
        if (!String.IsNullOrEmpty(eventArgument))
        {
            String[] arg = eventArgument.Split(':');
            // The argument must split into exactly two parts. The text after the colon is not
            // used, and a bare "setDate" or an unknown name does nothing.
            if (arg.Length == 2)
            {
                switch (arg[0])
                {
                    case "setDate":
                        {
                            SetDate();
                            currentTab = 4;
                            break;
                        }
                    case "refreshHistory":
                        {
                            LoadDataForTaxControl();
                            currentTab = 4;
                            break;
                        }

                    case "refreshLogins":
                        {
                            LoadLoginsDataForTaxControl();
                            currentTab = 5;
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Ignores the date text boxes: the range is always 25 days back to tomorrow and is written
    /// back to the boxes. Only records with no DateOut are bound, newest check-in first.
    /// </summary>
    private void LoadLoginsDataForTaxControl()
    {
        _staffTimerList = null;
        dateStart = DateTime.Now.AddDays(-25);
        dateEnd = DateTime.Now.AddDays(1);
        tbDateStart.Text = dateStart.ToString("yyyy-MM-dd");
        tbDateEnd.Text = dateEnd.ToString("yyyy-MM-dd");
        this.repTaxOnlyLogins.DataSource = StaffTimerList.Where(s => s.DateOut == null).OrderByDescending(s => s.DateIn);
        this.repTaxOnlyLogins.DataBind();
    }
    /// <summary>
    /// Reloads using whatever dateStart and dateEnd hold at this point.
    /// </summary>
    private void LoadDataForTaxControl()
    {
        _staffTimerList = null;
        this.repTaxInfo.DataSource = StaffTimerList.OrderByDescending(s => s.DateIn);
        this.repTaxInfo.DataBind();
    }

    private void SetDate()
    {
        // Empty or unparseable text keeps the current date for that end of the range.
        DateTime parsed;
        if (DateTime.TryParse(tbDateStart.Text, out parsed))
            dateStart = parsed;
        if (DateTime.TryParse(tbDateEnd.Text, out parsed))
            dateEnd = parsed;
        // Writes the dates back in yyyy-MM-dd form so the boxes show what was actually applied.
        tbDateStart.Text = dateStart.ToString("yyyy-MM-dd");
        tbDateEnd.Text = dateEnd.ToString("yyyy-MM-dd");
        LoadDataForTaxControl();
    }

    /// <summary>
    /// History rows get the extra "historyItem" class on top of the shared row class.
    /// </summary>
    public string GetTaxRowClass(bool isHist)
    {
        if (isHist)
            return "oddRowColor_f1f1f1 historyItem";
        else
            return "oddRowColor_f1f1f1";
    }
    /// <summary>
    /// Looks up the record by its pkId in the cached list, not by a user id.
    /// </summary>
    public string GetUserPersNr(string pkId)
    {
        return this.StaffTimerList.Find(s => s.pkId == pkId).tblUsers.PersonalNumber;
    }
    public string GetUsersFullName(string pkId)
    {
        return this.StaffTimerList.Find(s => s.pkId == pkId).tblUsers.FullName;
    }

    public List<tblStaffTime> StaffTimerList
    {
        get
        {
            if (_staffTimerList == null)
            {
                // Records with a null DateIn are dropped, so every bound row has a check-in time.
                _staffTimerList = StaffTimer.Manager.Instance.GetListFromCompanyIdByDate(IxbeDex.CurrentUser.CompanyId, dateStart, dateEnd).Where(e => e.DateIn != null).ToList();
            }
            return _staffTimerList;
        }
    }
}
