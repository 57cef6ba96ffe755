/*
 * Edits a company's staff-timer settings and switches the cookie-based clock on this browser. On
 * first load, Page_Load restores the station, schema and create-user choices from the staff-timer
 * cookie. It then fills the company info fields, binds the station and schema lists and picks the
 * visible panel. Saving writes the info row and the company-wide all-units setting. The enable
 * button creates or expires the cookie. The station, schema and save handlers rewrite an existing
 * cookie through UpdateCookie, so its value follows the current dropdowns. The keys read back here
 * (stationId, schemaId, createNewUser, breaks) are among those CookieParam writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Profile;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public partial class ctrl_StaffTimer_CtrlStaffTimerSettings : System.Web.UI.UserControl
{
    private readonly CompanyManager companyManager = CompanyManager.Instance;
    /// <summary>
    /// Field initializers run when the control instance is built, so each request reads the company
    /// and user current at that time.
    /// </summary>
    private readonly tblCompany currentCompany = IxbeDex.CurrentCompany.GetCompany();
    private readonly tblUsers currentUser = IxbeDex.CurrentUser.User;
    public string ClockActivatedOnThisUnit = "<span style='font-weight: bold; color: green;'>Stämpelklocka aktiverad på den här datorn</span>.";
    public string ClockActivatedOnAllUnits = "<span style='font-weight: bold; color: green;'>Stämpelklockan är aktiverad på alla enheter <ins style='color:black'>(för att aktivera/avaktivera den cookie baserade stämpelklockan måste man välja nej på \"Aktivera stämpelklocka på all enheter\")</ins></span>.";
    public string ClockDeactivatedOnThisUnit = "<span style = 'font-weight: bold; color: red;' > Instämplig ej påslagen på den här datorn</span>.";
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
    /// <summary>
    /// Builds the cookie value from six parts. Example: company c1, createNewUser True, station s1,
    /// schema -1, breaks False gives
    /// companyId=c1&amp;createNewUser=True&amp;newEmployeeGroup=&amp;stationId=s1&amp;schemaId=-1&amp;breaks=False.
    /// </summary>
    private static string CookieParam(string companyId, string createNewUser, string newEmployeeGroup, string stationId, string schemaId, string staffTimerBreaks)
    {
        return string.Format("companyId={0}&createNewUser={1}&newEmployeeGroup={2}&stationId={3}&schemaId={4}&breaks={5}", companyId, createNewUser, newEmployeeGroup, stationId, schemaId, staffTimerBreaks);
    }
    private readonly SchemaManager schemaManager = SchemaManager.Instance;
    /// <summary>
    /// Starts with the no-schema entry keyed -1; station schemas are added to this same instance,
    /// so it grows within one request.
    /// </summary>
    private readonly Dictionary<string, string> defaultSchema = new Dictionary<string, string> { { "-1", "- Inget schema -" } };
    /// <summary>
    /// Station id from the cookie; the station change handler compares against it to tell whether
    /// the selection moved.
    /// </summary>
    private string stationId = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Company-wide setting; a stored true selects index 1 of the multi-unit dropdown.
        var staffTimerMultiPlaceSetting = companyManager.GetCompanySettingsMappingByCompanyIdAndSettingId(currentCompany.pkId, (int)Ixnerix.Common.Constants.CompanySettings.AllowStaffClockForAllUnits);

        // Read on every request, postbacks included, so stationId is available to the change
        // handlers.
        stationId = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("stationId");
        var schemaId = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("schemaId");
        var createNewUser = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("createNewUser");

        // First load only; on postback the controls keep their view-state values, and rebinding
        // would replace the user's choices.
        if (!IsPostBack)
        {
            if (staffTimerMultiPlaceSetting != null && staffTimerMultiPlaceSetting.val_bool != null)
                if (staffTimerMultiPlaceSetting.val_bool.Value)
                    ddlMultiUnitStaffTimer.SelectedIndex = 1;

            // Cookie presence alone picks the enabled or disabled panel here; LoadCompanyInfo and
            // ToggleMultiUnitStaffTimer can change that afterwards.
            if (Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME) != null)
            {
                phStaffTimerDisabled.Visible = false;
                phStaffTimerEnabled.Visible = true;
            }
            else
            {
                phStaffTimerEnabled.Visible = false;
                phStaffTimerDisabled.Visible = true;
            }

            // Must run before the cookie's createNewUser is applied, because it also sets
            // ddlAllowCreateNewUser from the saved info, and the later assignment wins.
            LoadCompanyInfo();
            PopulateDdlStation();

            if (!string.IsNullOrWhiteSpace(stationId))
            {
                // FindByValue returns null if the cookie's station is no longer in the list; then
                // nothing is selected.
                if (ddlStation.Items.FindByValue(stationId) != null)
                    ddlStation.Items.FindByValue(stationId).Selected = true;

                // Get the station's schemas
                var schemas = schemaManager.ListSchemasByStationId(stationId).Where(s => s.active).ToList();

                // Active schemas of the cookie's station are appended after the -1 entry before
                // the schema list is bound.
                if (schemas.Any())
                {
                    // Bind ddlSchema with the station's schemas
                    foreach (var schema in schemas)
                        defaultSchema.Add(schema.pkId, schema.name);
                }
            }

            ddlAllowCreateNewUser.SelectedValue = createNewUser;

            PopulateDdlSchema(defaultSchema);

            // Same lookup rule as the station: a schema id absent from the bound list makes
            // FindByValue return null, and nothing is selected.
            if (!string.IsNullOrWhiteSpace(schemaId) && ddlSchema.Items.FindByValue(schemaId) != null) ddlSchema.Items.FindByValue(schemaId).Selected = true;

            // Runs last, so a true all-units choice hides both per-computer panels set above.
            ToggleMultiUnitStaffTimer();
        }
    }

    /// <summary>
    /// Binds station id as each item's value and station name as its text.
    /// </summary>
    private void PopulateDdlStation()
    {
        ddlStation.DataSource = StationDictionary();
        ddlStation.DataTextField = "Value";
        ddlStation.DataValueField = "Key";
        ddlStation.DataBind();
    }

    /// <summary>
    /// Same key/value binding as the station list; callers pass defaultSchema, with or without
    /// added schemas.
    /// </summary>
    private void PopulateDdlSchema(Dictionary<string, string> schemaDictionary)
    {
        ddlSchema.DataSource = schemaDictionary;
        ddlSchema.DataTextField = "Value";
        ddlSchema.DataValueField = "Key";
        ddlSchema.DataBind();
    }

    /// <summary>
    /// Copies the stored staff-timer info into the form, with the tolerance box defaulting to 5
    /// when no offset is stored. Booleans reach the dropdowns as True/False strings through
    /// ToString.
    /// </summary>
    private void LoadCompanyInfo()
    {
        var staffInfo = CompanyManager.Instance.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);

        if (staffInfo != null)
        {
            tbCompanyName.Text = staffInfo.name;
            tbOrgnr.Text = staffInfo.organizationNumber;
            tbWorkplaceAddress.Text = staffInfo.workplaceAddress;
            tbWorkplaceCity.Text = staffInfo.workplaceCity;
            tbWorkplaceName.Text = staffInfo.workplaceName;
            tbWorkplaceZipCode.Text = staffInfo.workplaceZipCode;
            pkId.Text = staffInfo.pkId;
            // Invariant formatting keeps the number as plain digits whatever the request culture
            // is.
            tbMinFlex.Text = staffInfo.staffTimerTimeOffset.GetValueOrDefault(5).ToString(CultureInfo.InvariantCulture);
            cbQuickLogin.Checked = staffInfo.allowQuickLogin;
            ddlAllowEventCreation.SelectedValue = staffInfo.allowStaffTimerCreateEvents.ToString();
            ddlAllowStafftimeBreaks.SelectedValue = staffInfo.allowStaffTimerBreaks.ToString();
            ddlForceComments.SelectedValue = staffInfo.forceComments.ToString();
            ddlAllowCreateNewUser.SelectedValue = staffInfo.allowCreateNewUser.ToString();

            // An empty pkId means the info was never saved, so a not-saved notice replaces both
            // clock panels.
            if (pkId.Text == "")
            {
                phInfoNotSaved.Visible = true;
                phStaffTimerDisabled.Visible = false;
                phStaffTimerEnabled.Visible = false;
            }
            else
                phInfoNotSaved.Visible = false;
        }

        else phInfoNotSaved.Visible = false;
    }

    /// <summary>
    /// Flips which panel shows, then ToggleCookie does the switch based on whether the request
    /// carried the cookie.
    /// </summary>
    protected void btnEnableStaffTimer_Click(object sender, EventArgs e)
    {
        if (phStaffTimerEnabled.Visible)
        {
            phStaffTimerEnabled.Visible = false;
            phStaffTimerDisabled.Visible = true;
        }
        else
        {
            phStaffTimerEnabled.Visible = true;
            phStaffTimerDisabled.Visible = false;
        }

        ToggleCookie();
    }

    /// <summary>
    /// Without the cookie: if any company user lacks a personal number, it lists those users and
    /// stops; otherwise it writes a two-year cookie from the current dropdowns. With the cookie: it
    /// sends the cookie back with a past expiry and reloads the page.
    /// </summary>
    private void ToggleCookie()
    {
        if (Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME) == null)
        {
            var um = new UserManger();

            // Users with a null personal number block activation; the same query is run again to
            // bind the list shown.
            if (um.GetUserListFromCompanyId(IxbeDex.CurrentCompany.GetCompany().pkId).Any(u => u.PersonalNumber == null))
            {
                phErrorMessage.Visible = true;
                repUsers.DataSource = um.GetUserListFromCompanyId(IxbeDex.CurrentCompany.GetCompany().pkId).Where(u => u.PersonalNumber == null);
                repUsers.DataBind();
                return;
            }

            // newEmployeeGroup is always written empty here.
            var cookie = new HttpCookie(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME, CookieParam(IxbeDex.CurrentCompany.GetCompany().pkId, ddlAllowCreateNewUser.SelectedValue, "", ddlStation.SelectedValue, ddlSchema.SelectedValue, ddlAllowStafftimeBreaks.SelectedValue))
                             {
                                 Expires = DateTime.Now.AddYears(2)
                             };

            Response.Cookies.Add(cookie);
            GlobalFunctions.SetSuccessMessage("Stämpelklockan är nu aktiverad på den här datorn. Du behöver inte spara för att den ska vara fortsatt påslagen.");
        }
        else
        {
            var cookie = Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME);
            if (cookie != null)
            {
                // An expiry two days back makes the browser delete the cookie.
                cookie.Expires = DateTime.Now.AddDays(-2);
                Response.Cookies.Add(cookie);
            }

            GlobalFunctions.SetErrorMessage("Stämpelklockan är nu avaktiverad på den här datorn. Du behöver inte spara för att den ska vara fortsatt avslagen.");
            // Reloading the same URL runs first-load code again without the cookie, so the
            // disabled panel shows.
            Response.Redirect(Request.RawUrl);
        }
    }

    protected void ddlToggleMultiUnitStaffTimer_Change(object sender, EventArgs e)
    {
        ToggleMultiUnitStaffTimer();
    }

    /// <summary>
    /// With all-units on, only the all-units panel shows. Otherwise the cookie decides, and this
    /// branch only turns one panel on, leaving the other as it was.
    /// </summary>
    private void ToggleMultiUnitStaffTimer()
    {
        // Lower-casing accepts True or true from the dropdown.
        if (ddlMultiUnitStaffTimer.SelectedValue.ToLower() == "true")
        {
            phStaffTimerAllUnitsEnabled.Visible = true;
            phStaffTimerEnabled.Visible = false;
            phStaffTimerDisabled.Visible = false;
        }
        else
        {
            var cookie = Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME);
            phStaffTimerAllUnitsEnabled.Visible = false;

            if (cookie != null)
            {
                phStaffTimerEnabled.Visible = true;
            }
            else 
            {
                phStaffTimerDisabled.Visible = true;
            }
        }
    }

    /// <summary>
    /// Collects the form into an info row. Dropdown values go through Boolean.Parse, so they must
    /// read True or False; a non-numeric tolerance is stored as 0.
    /// </summary>
    protected void btnSaveInfo_Click(object sender, EventArgs e)
    {
        var newInfo = new tblCompanyStaffTimerInfo
        {
            name = tbCompanyName.Text,
            organizationNumber = tbOrgnr.Text,
            tblCompany = new tblCompany { pkId = IxbeDex.CurrentUser.CompanyId },
            workplaceAddress = tbWorkplaceAddress.Text,
            workplaceCity = tbWorkplaceCity.Text,
            workplaceName = tbWorkplaceName.Text,
            workplaceZipCode = tbWorkplaceZipCode.Text,
            allowQuickLogin = cbQuickLogin.Checked,
            allowStaffTimerCreateEvents = Boolean.Parse(ddlAllowEventCreation.SelectedValue),
            allowStaffTimerBreaks = Boolean.Parse(ddlAllowStafftimeBreaks.SelectedValue),
            forceComments = Boolean.Parse(ddlForceComments.SelectedValue),
            staffTimerTimeOffset = Int32.TryParse(tbMinFlex.Text, out int minFlex) ? minFlex : 0,
            allowCreateNewUser = Boolean.Parse(ddlAllowCreateNewUser.SelectedValue)
        };

        // First save: a new GUID becomes the key. It is written back to the hidden field only when
        // creation succeeds, so after a failed create the next save tries to create again.
        if (pkId.Text == "")
        {
            newInfo.pkId = Guid.NewGuid().ToString();
            if (companyManager.CreateStaffTimerInfo(newInfo))
                pkId.Text = newInfo.pkId;
        }
        else
        {
            newInfo.pkId = pkId.Text;
            companyManager.UpdateStaffTimerInfo(newInfo);
        }

        // Update multiplace setting
        bool val_bool = ddlMultiUnitStaffTimer.SelectedValue.ToLower() == "true";
        // Stores the all-units choice for the company, recorded against the current user.
        companyManager.SaveOrUpdateCompanySettings(currentCompany.pkId, (int)Ixnerix.Common.Constants.CompanySettings.AllowStaffClockForAllUnits, currentUser.pkId, val_bool);

        phInfoNotSaved.Visible = false;

        // Refreshes the cookie only if this browser already has one.
        UpdateCookie();
    }

    /// <summary>
    /// Maps station ids to names from the company's schema-station links, after an all-stations
    /// entry keyed -1. ContainsKey skips stations linked to several schemas, keeping the first name
    /// seen.
    /// </summary>
    private Dictionary<string, string> StationDictionary()
    {
        var userSchemaStationList = schemaManager.GetSchemaAndStationFromCompanyIdList(currentCompany.pkId);

        var stationDictionary = new Dictionary<string, string> { { "-1", "- Alla kostnadsställen -" } };

        foreach (var userSchema in userSchemaStationList)
        {
            if (!stationDictionary.ContainsKey(userSchema.FkStationId))
                stationDictionary.Add(userSchema.FkStationId, userSchema.tblStation.name);
        }

        return stationDictionary;
    }

    /// <summary>
    /// Rebinds the schema list for the chosen station and rewrites the cookie. Both blocks run when
    /// -1 is chosen and the cookie held a different station.
    /// </summary>
    protected void ddlStation_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        // Same dictionary instance as defaultSchema, not a copy, so additions below change the
        // field.
        var schemaDictionaryTemp = defaultSchema;

        if (ddlStation.SelectedValue == "-1")
        {
            // Clears the old selection so the rebound list starts unselected.
            ddlSchema.ClearSelection();

            ddlSchema.DataSource = schemaDictionaryTemp;
            ddlSchema.DataTextField = "Value";
            ddlSchema.DataValueField = "Key";
            ddlSchema.DataBind();

            UpdateCookie();
        }

        // Only a station different from the cookie's gets its active schemas appended and bound.
        if (ddlStation.SelectedValue != stationId)
        {
            // Get the station's schemas
            var schemas = schemaManager.ListSchemasByStationId(ddlStation.SelectedValue).Where(s => s.active);

            // Bind ddlSchema with the station's schemas
            foreach (var schema in schemas)
                schemaDictionaryTemp.Add(schema.pkId, schema.name);

            ddlSchema.DataSource = schemaDictionaryTemp;
            ddlSchema.DataTextField = "Value";
            ddlSchema.DataValueField = "Key";
            ddlSchema.DataBind();

            // Kept for the rest of this request only; the next load reads it from the cookie
            // again.
            stationId = ddlStation.SelectedValue;

            UpdateCookie();
        }
    }

    /// <summary>
    /// A schema change is written to the cookie at once, with no Save needed.
    /// </summary>
    protected void ddlSchema_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateCookie();
    }

    /// <summary>
    /// Rebuilds the whole value from the current dropdowns and renews the two-year expiry. It does
    /// nothing when the request has no cookie, so it never turns the clock on.
    /// </summary>
    private void UpdateCookie()
    {
        var staffTimerCookie = Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME);

        if (staffTimerCookie != null)
        {
            staffTimerCookie.Value = CookieParam(IxbeDex.CurrentCompany.GetCompany().pkId, ddlAllowCreateNewUser.SelectedValue, "", ddlStation.SelectedValue, ddlSchema.SelectedValue, ddlAllowStafftimeBreaks.SelectedValue);
            staffTimerCookie.Expires = DateTime.Now.AddYears(2);

            Response.Cookies.Add(staffTimerCookie);
        }
    }
}
