/*
 * Shows a company's account settings in a user control and saves them back. On each load it copies
 * the company's export flags into checkboxes, binds the drop-down lists and the user repeaters,
 * and then sets every setting control to a default before overriding it with the company's stored
 * setting mappings. The option lists come from fixed dictionaries and from lazily cached
 * properties (payroll software, schema component order, users) that live as long as the control
 * instance. The save handler writes flex users, export flags, payroll software and each setting
 * mapping in turn, then redirects to the same URL. Some settings are stored as list positions, or
 * as booleans derived from positions, so load and save must map them the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using Ixnerix;
using IxbeDex;

public partial class ctrl_systemsettings_ctrlAccountSettings : UserControl
{
    /// <summary>
    /// Initialized when the control is constructed, so the company and user are read once per
    /// control instance and shared by load and save.
    /// </summary>
    readonly CompanyManager companyManager = CompanyManager.Instance;
    readonly tblCompany currentCompany = CurrentCompany.GetCompany();
    /// <summary>
    /// Only used on save, where its pkId is recorded with each setting mapping that is written.
    /// </summary>
    readonly tblUsers currentUser = CurrentUser.User;
    /// <summary>
    /// Comma-joined pkIds of the flex users; it stays empty until LoadPage fills it.
    /// </summary>
    public string flexUsersString = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // These five flags and the future-days value are columns on the company record itself, not
        // setting mappings, and btnSaveInfo_Click writes them back through UpdateCompanyExport.
        exportMonthlyWages.Checked = currentCompany.exportPaXmlForMonthlyWage;
        exportRegularHours.Checked = currentCompany.exportRegularHours;
        exportTimklasser.Checked = currentCompany.exportTimklasser;
        obRegularHours.Checked = currentCompany.exportObRegularHours;
        obTimklasser.Checked = currentCompany.exportObTimklasser;
        // A company with no stored value shows 60 days; any stored number is shown as its plain
        // ToString form.
        if (!currentCompany.futureDaysToShow.HasValue)
            tbNumberOfFutureDays.Value = "60";
        else
            tbNumberOfFutureDays.Value = currentCompany.futureDaysToShow.ToString();

        // LoadPage binds the lists before CompanySettings selects their stored items (a bind
        // after it would select the first item again).
        LoadPage();
        // Arguments are setting ids matched to the parameters by position only, e.g.
        // standardWorkMinutes receives 8, standardWorkHours receives 14 and getAttestTimeFrom
        // receives 13, so inserting or reordering an id shifts every later mapping.
        CompanySettings(1, 2, 3, 4, 5, 6, 8, 9, 10, 11, 14, 13, 15, 19, 20, 22, 23, 24, 25, 26, 27, 28, 30, 31, 32, 34, 35, 37, 39, 40, 42, 43);
        // Must run after CompanySettings, which sets resetFlexsaldoKeyValue. OrderByDescending on
        // the bool puts the matching key first (true sorts above false) and keeps the rest in
        // order, so the stored option becomes the first, default-selected item. If the stored key
        // is the Monthly one, the list reads Månadsvis then Aldrig.
        resetFlexSaldo.DataSource = ResetFlexSaldoOptions.Select(resetFlexSaldoOption => new { key = resetFlexSaldoOption.Key, value = resetFlexSaldoOption.Value }).OrderByDescending(e => e.key == resetFlexsaldoKeyValue);
        resetFlexSaldo.DataBind();
        // OrderList returns null if its query failed, so this repeater can be bound to null.
        repSchemaComponents.DataSource = OrderList;
        repSchemaComponents.DataBind();
    }

    /// <summary>
    /// Binds every list and repeater whose items CompanySettings later selects by index or value,
    /// and builds flexUsersString from the cached user list.
    /// </summary>
    protected void LoadPage()
    {
        payrollSoftwareList.DataSource = SoftwareList.Select(software => new { key = software.pkId, value = software.name });
        payrollSoftwareList.DataBind();

        getAttestFrom.DataSource = GetAttestTimeFrom.Select(getAttestTimeFrom => new { key = getAttestTimeFrom.Key, value = getAttestTimeFrom.Value });
        getAttestFrom.DataBind();

        // Each clock list gets its own sequence, with index 0 for the clock stamp and index 1 for
        // the schedule time. CompanySettings and the save handler rely on that position, not on
        // the key.
        inBeforeSchedual.DataSource = ClockInOut(IsIn: true);
        inAfterSchedual.DataSource = ClockInOut(IsIn: true);
        outBeforeSchedual.DataSource = ClockInOut(IsIn: false);
        outAfterSchedual.DataSource = ClockInOut(IsIn: false);
        inBeforeSchedual.DataBind();
        inAfterSchedual.DataBind();
        outBeforeSchedual.DataBind();
        outAfterSchedual.DataBind();
        repMonthly.DataSource = GetUserListMonthlyWages();
        repMonthly.DataBind();

        repHourly.DataSource = GetUserListHourlyWages();
        repHourly.DataBind();

        // Only active users with a non-null UserLevel are considered, because UserList filters
        // before this. For flex users with ids a and b, the string becomes a,b.
        var ul = UserList.Where(x => x.HasFlex).Select(x => x.pkId).ToList();
        flexUsersString = string.Join(",", ul.ToArray());

    }

    /// <summary>
    /// Cache for SoftwareList. It is filled on first read and can be replaced or cleared through
    /// the setter.
    /// </summary>
    private List<tblPayrollSoftware> _softwareList;

    public List<tblPayrollSoftware> SoftwareList
    {
        get
        {
            if (_softwareList == null)
            {
                using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Sorting on the bool moves the company's current payroll software to the top,
                    // so the drop-down opens with it selected. The other active entries keep the
                    // database order.
                    _softwareList = db.tblPayrollSoftware
                        .Where(softwareList => softwareList.isActive)
                        .OrderByDescending(softwareList => softwareList.pkId == currentCompany.fkPayrollSoftwareId).ToList();
                }
            }
            // When there are no active software rows, a single placeholder with pkId -1 is shown.
            // Saving with it selected posts "-1", which TryParse turns into csId -1.
            if (_softwareList == null || !_softwareList.Any())
                _softwareList = new List<tblPayrollSoftware>{
                new tblPayrollSoftware{pkId = -1, name = " -- Saknar löneprogram --"}
            };
            return _softwareList;
        }
        set => _softwareList = value;
    }

    /// <summary>
    /// A new dictionary is built on each access. Its enum keys become the list values, but the
    /// stored setting is the item's position (SelectedIndex), so the order of these four entries
    /// defines what each stored number means.
    /// </summary>
    public Dictionary<int, string> GetAttestTimeFrom => new Dictionary<int, string>{
            { (int)AttestTimeFrom.SchemaEventTime,"Schematid -> Rapporterad -> Stämplad"},
            { (int)AttestTimeFrom.UserClockTime,"Stämplad -> Schematid -> Rapporterad"}, 
            { (int)AttestTimeFrom.ReportTime,"Rapporterad -> Schematid -> Stämplad"}, 
            { (int)AttestTimeFrom.AtestedTime,"Stämplad -> Rapporterad -> Schematid"}, 
            };

    /// <summary>
    /// Built lazily once per control instance. Key 0 is the clock stamp and key 1 is the schedule
    /// time, matching the index mapping used on load and save.
    /// </summary>
    private Dictionary<int, string> _clockInOrSchedual;

    public Dictionary<int, string> ClockInOrSchedual
    {
        get
        {
            if (_clockInOrSchedual == null)
                _clockInOrSchedual = new Dictionary<int, string>{
            { 0,"Instämpling"},
            { 1,"Schematid"}, 
            };

            return _clockInOrSchedual;
        }
    }

    private Dictionary<int, string> _clockOutOrSchedual;

    public Dictionary<int, string> ClockOutOrSchedual
    {
        get
        {
            if (_clockOutOrSchedual == null)
                _clockOutOrSchedual = new Dictionary<int, string>{
            { 0,"Utstämpling"},
            { 1,"Schematid"}, 
            };

            return _clockOutOrSchedual;
        }
    }

    /// <summary>
    /// Projects the chosen dictionary into the same key/value shape that the other list sources
    /// use. The return type is object because the element type is anonymous.
    /// </summary>
    public object ClockInOut(bool IsIn)
    {
        if (IsIn)
            return ClockInOrSchedual.Select(clockInOrSchedual => new { key = clockInOrSchedual.Key, value = clockInOrSchedual.Value });
        else
            return ClockOutOrSchedual.Select(clockOutOrSchedual => new { key = clockOutOrSchedual.Key, value = clockOutOrSchedual.Value });
    }

    /// <summary>
    /// Get the company settings for the company.
    /// </summary>
    private void CompanySettings(int useFS, int resetFS, int maxSaldo, int minSaldo, int attestAdjustFS, int currentUserOnTop, int standardWorkMinutes, int seeSchedules,
        int setSchemaStartDate, int exportHogiaObSetting, int standardWorkHours, int getAttestTimeFrom, int sickLeaves, int sickLeaveSmss, int sickLeaveMails,
        int attestWarning, int attestWarningHour, int preventSMS, int useOvertime, int userCanOvertime, int clockInAttestDefault, int clockInBeforeWorkStart,
        int clockInAfterWorkStart, int clockOutAttestDefault, int clockOutBeforeWorkEnd, int clockOutAfterWorkEnd, int exportRegularHoursGrosstransaction,
        int exportTimeClassesGrosstransaction, int eventTemplatesSortOrder, int queueMails, int queueSmss, int seeContactInfo)
    {
        // Reads all of the company's setting rows once and picks the first row per setting id, so
        // duplicate rows after the first are ignored. Each control is then reset to a hard-coded
        // default and overwritten only when a row exists and its value column is non-null. For
        // example, with no maxSaldo row the field shows 1200, and with a row whose val_int is 900
        // it shows 900.
        var companySettings = companyManager.ListCompanySettingsMappingsByCompanyId(currentCompany.pkId);
        tblCompanySettingsMapping _useFlex = companySettings.FirstOrDefault(e => e.fkSettingsId == useFS);
        tblCompanySettingsMapping _resetFlex = companySettings.FirstOrDefault(e => e.fkSettingsId == resetFS);
        tblCompanySettingsMapping _maxSaldo = companySettings.FirstOrDefault(e => e.fkSettingsId == maxSaldo);
        tblCompanySettingsMapping _minSaldo = companySettings.FirstOrDefault(e => e.fkSettingsId == minSaldo);
        tblCompanySettingsMapping _attestAdjustFS = companySettings.FirstOrDefault(e => e.fkSettingsId == attestAdjustFS);
        tblCompanySettingsMapping _currentUserOnTop = companySettings.FirstOrDefault(e => e.fkSettingsId == currentUserOnTop);
        tblCompanySettingsMapping _standardWorkMinutes = companySettings.FirstOrDefault(e => e.fkSettingsId == standardWorkMinutes);
        tblCompanySettingsMapping _seeSchedules = companySettings.FirstOrDefault(e => e.fkSettingsId == seeSchedules);
        tblCompanySettingsMapping _setSchemaStartDate = companySettings.FirstOrDefault(e => e.fkSettingsId == setSchemaStartDate);
        tblCompanySettingsMapping _exportHogiaOb = companySettings.FirstOrDefault(e => e.fkSettingsId == exportHogiaObSetting);
        tblCompanySettingsMapping _standardWorkHours = companySettings.FirstOrDefault(e => e.fkSettingsId == standardWorkHours);
        tblCompanySettingsMapping _getAttestTimeFrom = companySettings.FirstOrDefault(e => e.fkSettingsId == getAttestTimeFrom);
        tblCompanySettingsMapping _sickLeaves = companySettings.FirstOrDefault(e => e.fkSettingsId == sickLeaves);
        tblCompanySettingsMapping _sickLeaveSmss = companySettings.FirstOrDefault(e => e.fkSettingsId == sickLeaveSmss);
        tblCompanySettingsMapping _sickLeaveMails = companySettings.FirstOrDefault(e => e.fkSettingsId == sickLeaveMails);
        tblCompanySettingsMapping _attestWarning = companySettings.FirstOrDefault(e => e.fkSettingsId == attestWarning);
        tblCompanySettingsMapping _attestWarningHour = companySettings.FirstOrDefault(e => e.fkSettingsId == attestWarningHour);
        tblCompanySettingsMapping _preventSMS = companySettings.FirstOrDefault(e => e.fkSettingsId == preventSMS);
        tblCompanySettingsMapping _useOvertime = companySettings.FirstOrDefault(e => e.fkSettingsId == useOvertime);
        tblCompanySettingsMapping _userCanOvertime = companySettings.FirstOrDefault(e => e.fkSettingsId == userCanOvertime);
        tblCompanySettingsMapping _clockInAttestDefault = companySettings.FirstOrDefault(e => e.fkSettingsId == clockInAttestDefault);
        tblCompanySettingsMapping _clockInBeforeWorkStart = companySettings.FirstOrDefault(e => e.fkSettingsId == clockInBeforeWorkStart);
        tblCompanySettingsMapping _clockInAfterWorkStart = companySettings.FirstOrDefault(e => e.fkSettingsId == clockInAfterWorkStart);
        tblCompanySettingsMapping _clockOutAttestDefault = companySettings.FirstOrDefault(e => e.fkSettingsId == clockOutAttestDefault);
        tblCompanySettingsMapping _clockOutBeforeWorkEnd = companySettings.FirstOrDefault(e => e.fkSettingsId == clockOutBeforeWorkEnd);
        tblCompanySettingsMapping _clockOutAfterWorkEnd = companySettings.FirstOrDefault(e => e.fkSettingsId == clockOutAfterWorkEnd);
        tblCompanySettingsMapping _exportRegularHoursGrosstransaction = companySettings.FirstOrDefault(e => e.fkSettingsId == exportRegularHoursGrosstransaction);
        tblCompanySettingsMapping _exportTimeClassesGrosstransaction = companySettings.FirstOrDefault(e => e.fkSettingsId == exportTimeClassesGrosstransaction);
        tblCompanySettingsMapping _eventTemplateSortOrder = companySettings.FirstOrDefault(e => e.fkSettingsId == eventTemplatesSortOrder);
        tblCompanySettingsMapping _queueMails = companySettings.FirstOrDefault(e => e.fkSettingsId == queueMails);
        tblCompanySettingsMapping _queueSmss = companySettings.FirstOrDefault(e => e.fkSettingsId == queueSmss);
        tblCompanySettingsMapping _seeContactInfo = companySettings.FirstOrDefault(e => e.fkSettingsId == seeContactInfo);

        // Defaults are applied on every call, so a setting with no stored row or a null value
        // shows these values rather than anything left over from an earlier state of the control.
        useFlexTime.Checked = false;
        attestFlexSaldo.Checked = false;
        currentUserTop.Checked = false;
        minFlexSaldo.Value = "-1200";
        maxFlexSaldo.Value = "1200";
        tbNumberOfDailyMinutes.Value = "480";
        seeAllSchedules.Checked = true;
        setStartDate.Checked = true;
        exportHogiaOB.Checked = true;
        tbNumberOfMonthlyHours.Value = "168";
        // Selecting index 0 relies on LoadPage having already bound getAttestFrom and the four
        // clock lists.
        getAttestFrom.SelectedIndex = 0;
        sickLeave.Checked = false;
        messageSms.Checked = false;
        messageMail.Checked = false;
        chkbAttestWarning.Checked = false;
        attestWarningHours.Value = "1";
        preventSms.Checked = false;
        cbUseOvertime.Checked = false;
        cbUserCanOvertime.Checked = false;
        alwaysClockIn.Checked = false;
        inBeforeSchedual.SelectedIndex = 0;
        inAfterSchedual.SelectedIndex = 0;
        alwaysClockOut.Checked = false;
        outBeforeSchedual.SelectedIndex = 0;
        outAfterSchedual.SelectedIndex = 0;
        exportRegHoursGrosstrans.Checked = true;
        exportTimeClassesGrosstrans.Checked = true;
        rbEventTemplateSortOrder.SelectedValue = "Starttid";
        queueMail.Checked = false;
        queueSms.Checked = false;
        chkbSeeContactInfo.Checked = false;

        if (_useFlex != null)
            if (_useFlex.val_bool.HasValue)
                useFlexTime.Checked = _useFlex.val_bool.Value;

        if (_resetFlex != null)
        {
            // The reset option is not selected here because resetFlexSaldo is bound afterwards in
            // Page_Load. The key is kept in resetFlexsaldoKeyValue and used there to order the
            // list, and it stays 0 when no value is stored.
            if (_resetFlex.val_int.HasValue)
                resetFlexsaldoKeyValue = _resetFlex.val_int.Value;
        }
        if (_maxSaldo != null)
            if (_maxSaldo.val_int.HasValue)
                maxFlexSaldo.Value = (_maxSaldo.val_int.Value).ToString();
        if (_minSaldo != null)
            if (_minSaldo.val_int.HasValue)
                minFlexSaldo.Value = _minSaldo.val_int.Value.ToString();
        if (_attestAdjustFS != null)
            if (_attestAdjustFS.val_bool.HasValue)
                attestFlexSaldo.Checked = _attestAdjustFS.val_bool.Value;
        if (_currentUserOnTop != null)
            if (_currentUserOnTop.val_bool.HasValue)
                currentUserTop.Checked = _currentUserOnTop.val_bool.Value;
        if (_standardWorkMinutes != null)
            if (_standardWorkMinutes.val_int.HasValue)
                tbNumberOfDailyMinutes.Value = _standardWorkMinutes.val_int.Value.ToString();
        if (_seeSchedules != null)
            if (_seeSchedules.val_bool.HasValue)
                seeAllSchedules.Checked = _seeSchedules.val_bool.Value;
        if (_setSchemaStartDate != null)
            if (_setSchemaStartDate.val_bool.HasValue)
                setStartDate.Checked = _setSchemaStartDate.val_bool.Value;
        if (_exportHogiaOb != null)
            if (_exportHogiaOb.val_bool.HasValue)
                exportHogiaOB.Checked = _exportHogiaOb.val_bool.Value;
        if (_standardWorkHours != null)
            if (_standardWorkHours.val_int.HasValue)
                tbNumberOfMonthlyHours.Value = _standardWorkHours.val_int.Value.ToString();
        // The stored integer is used directly as a list position, e.g. 2 selects the third
        // attest-time option (Rapporterad -> Schematid -> Stämplad).
        if (_getAttestTimeFrom != null)
            if (_getAttestTimeFrom.val_int.HasValue)
                getAttestFrom.SelectedIndex = _getAttestTimeFrom.val_int.Value;
        if (_sickLeaves != null)
            if (_sickLeaves.val_bool.HasValue)
                sickLeave.Checked = _sickLeaves.val_bool.Value;
        if (_sickLeaveSmss != null)
            if (_sickLeaveSmss.val_bool.HasValue)
                messageSms.Checked = _sickLeaveSmss.val_bool.Value;
        if (_sickLeaveMails != null)
            if (_sickLeaveMails.val_bool.HasValue)
                messageMail.Checked = _sickLeaveMails.val_bool.Value;
        if (_attestWarning != null)
            if (_attestWarning.val_bool.HasValue)
                chkbAttestWarning.Checked = _attestWarning.val_bool.Value;
        if (_attestWarningHour != null)
            if (_attestWarningHour.val_int.HasValue)
                attestWarningHours.Value = _attestWarningHour.val_int.Value.ToString();
        if (_preventSMS != null)
            if (_preventSMS.val_bool.HasValue)
                preventSms.Checked = _preventSMS.val_bool.Value;
        if (_useOvertime != null)
            if (_useOvertime.val_bool.HasValue)
                cbUseOvertime.Checked = _useOvertime.val_bool.Value;
        if (_userCanOvertime != null)
            if (_userCanOvertime.val_bool.HasValue)
                cbUserCanOvertime.Checked = _userCanOvertime.val_bool.Value;
        if (_clockInAttestDefault != null)
            if (_clockInAttestDefault.val_bool.HasValue)
                alwaysClockIn.Checked = _clockInAttestDefault.val_bool.Value;
        // True selects index 0 (clock stamp) and false selects index 1 (schedule time). The save
        // handler reverses this by storing SelectedIndex == 0.
        if (_clockInBeforeWorkStart != null)
            if (_clockInBeforeWorkStart.val_bool.HasValue)
                inBeforeSchedual.SelectedIndex = _clockInBeforeWorkStart.val_bool.Value ? 0 : 1;
        if (_clockInAfterWorkStart != null)
            if (_clockInAfterWorkStart.val_bool.HasValue)
                inAfterSchedual.SelectedIndex = _clockInAfterWorkStart.val_bool.Value ? 0 : 1;
        if (_clockOutAttestDefault != null)
            if (_clockOutAttestDefault.val_bool.HasValue)
                alwaysClockOut.Checked = _clockOutAttestDefault.val_bool.Value;
        if (_clockOutBeforeWorkEnd != null)
            if (_clockOutBeforeWorkEnd.val_bool.HasValue)
                outBeforeSchedual.SelectedIndex = _clockOutBeforeWorkEnd.val_bool.Value ? 0 : 1;
        if (_clockOutAfterWorkEnd != null)
            if (_clockOutAfterWorkEnd.val_bool.HasValue)
                outAfterSchedual.SelectedIndex = _clockOutAfterWorkEnd.val_bool.Value ? 0 : 1;
        if (_exportRegularHoursGrosstransaction != null)
            if (_exportRegularHoursGrosstransaction.val_bool.HasValue)
                exportRegHoursGrosstrans.Checked = _exportRegularHoursGrosstransaction.val_bool.Value;
        if (_exportTimeClassesGrosstransaction != null)
            if (_exportTimeClassesGrosstransaction.val_bool.HasValue)
                exportTimeClassesGrosstrans.Checked = _exportTimeClassesGrosstransaction.val_bool.Value;
        // A stored sort order matching none of the four cases leaves the default Starttid
        // selected.
        if (_eventTemplateSortOrder != null)
        {
                if(_eventTemplateSortOrder.val_int.HasValue )
                {
                switch (_eventTemplateSortOrder.val_int)
                {
                    case (int) EventTemplateDisplayOrder.SchemaEventTime:
                        rbEventTemplateSortOrder.SelectedValue = "Starttid";
                        break;
                    case (int) EventTemplateDisplayOrder.Length:
                        rbEventTemplateSortOrder.SelectedValue = "Passlängd";
                        break;
                    case (int) EventTemplateDisplayOrder.Name:
                        rbEventTemplateSortOrder.SelectedValue = "Namn";
                        break;
                    case (int) EventTemplateDisplayOrder.Coulor:
                        rbEventTemplateSortOrder.SelectedValue = "Färg";
                        break;
                    default: break;
                }
            }
        }
        if (_queueMails != null)
            if (_queueMails.val_bool.HasValue)
                queueMail.Checked = _queueMails.val_bool.Value;
        if (_queueSmss != null)
            if (_queueSmss.val_bool.HasValue)
                queueSms.Checked = _queueSmss.val_bool.Value;
        if (_seeContactInfo != null)
            if (_seeContactInfo.val_bool.HasValue)
                chkbSeeContactInfo.Checked = _seeContactInfo.val_bool.Value;

    }

    /// <summary>
    /// Holds the stored reset-flex key between CompanySettings and the binding of resetFlexSaldo in
    /// Page_Load. It is 0 unless a stored value was found.
    /// </summary>
    private int resetFlexsaldoKeyValue;

    /// <summary>
    /// A new dictionary is built on each access. Its keys are posted back as
    /// resetFlexSaldo.SelectedValue and parsed as the stored int on save.
    /// </summary>
    public Dictionary<int, string> ResetFlexSaldoOptions =>
        new Dictionary<int, string>{
        { (int)ResetFlexSaldoEnum.Never,"Aldrig"},
        { (int)ResetFlexSaldoEnum.Monthly,"Månadsvis"},
    };

    /// <summary>
    /// Writes in a fixed order: flex users, company export flags, payroll software, then every
    /// setting mapping. A non-numeric or empty number field makes int.Parse throw a FormatException
    /// partway through, after earlier steps have already been stored.
    /// </summary>
    protected void btnSaveInfo_Click(object sender, EventArgs e)
    {
        var userManger = new UserManger();

        // The hidden field's value is passed as-is, so its format is whatever UpdateFlexUsers
        // expects for the company.
        var userIds = hfUserIds.Value;
        userManger.UpdateFlexUsers(userIds, currentCompany.pkId);

        // The export update runs only when a flag or the future-days value differs. A null
        // futureDaysToShow compares unequal to any parsed number, so it triggers the update.
        if (currentCompany.exportPaXmlForMonthlyWage != exportMonthlyWages.Checked ||
            currentCompany.exportRegularHours != exportRegularHours.Checked ||
            currentCompany.exportTimklasser != exportTimklasser.Checked ||
            currentCompany.exportObRegularHours != obRegularHours.Checked ||
            currentCompany.exportObTimklasser != obTimklasser.Checked ||
            currentCompany.futureDaysToShow != int.Parse(tbNumberOfFutureDays.Value))
            companyManager.UpdateCompanyExport(currentCompany.pkId, exportMonthlyWages.Checked, exportRegularHours.Checked, exportTimklasser.Checked, obRegularHours.Checked,
                obTimklasser.Checked, int.Parse(tbNumberOfFutureDays.Value));

        // Only the in-memory company object is updated here; the stored value was written by
        // UpdateCompanyExport above when it changed.
        currentCompany.futureDaysToShow = int.Parse(tbNumberOfFutureDays.Value);

        var softwareItem = payrollSoftwareList.SelectedValue;
        // A value that fails to parse leaves csId at 0. The company is reassigned only when csId
        // differs from its current payroll software id.
        int.TryParse(softwareItem, out int csId);
        if (currentCompany.fkPayrollSoftwareId != csId)
            companyManager.AddPayrollSoftwareToCompany(csId, currentCompany);

        // Maps the selected radio text back to the enum value, the reverse of the switch in
        // CompanySettings. An unmatched text leaves sortOrder at 0.
        var sortOrder = 0;
        switch (rbEventTemplateSortOrder.SelectedValue)
        {
            case "Starttid":
                sortOrder = (int)EventTemplateDisplayOrder.SchemaEventTime;
                break;
            case "Passlängd":
                sortOrder = (int)EventTemplateDisplayOrder.Length;
                break;
            case "Namn":
                sortOrder = (int)EventTemplateDisplayOrder.Name;
                break;
            case "Färg":
                sortOrder = (int)EventTemplateDisplayOrder.Coulor;
                break;
        }


        // Dictionary.Add throws on a duplicate key, so each CompanySettingType may appear only
        // once in this list.
        var settingsToBeUpdated = new Dictionary<int, CompanySettingsValueType>();
        settingsToBeUpdated.Add((int)CompanySettingType.useFlex, new CompanySettingsValueType { Bool = useFlexTime.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.resetFlex, new CompanySettingsValueType { Int = int.Parse(resetFlexSaldo.SelectedValue) });
        settingsToBeUpdated.Add((int)CompanySettingType.maxFlextime, new CompanySettingsValueType { Int = int.Parse(maxFlexSaldo.Value) });
        settingsToBeUpdated.Add((int)CompanySettingType.minFlextime, new CompanySettingsValueType { Int = int.Parse(minFlexSaldo.Value) });
        settingsToBeUpdated.Add((int)CompanySettingType.attestAdjustFlex, new CompanySettingsValueType { Bool = attestFlexSaldo.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.currentUserOnTop, new CompanySettingsValueType { Bool = currentUserTop.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.standardWorkMinutes, new CompanySettingsValueType { Int = int.Parse(tbNumberOfDailyMinutes.Value) });
        settingsToBeUpdated.Add((int)CompanySettingType.seeSchedules, new CompanySettingsValueType { Bool = seeAllSchedules.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.setSchemaStartDate, new CompanySettingsValueType { Bool = setStartDate.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.exportHogiaObSetting, new CompanySettingsValueType { Bool = exportHogiaOB.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.standardWorkHours, new CompanySettingsValueType { Int = int.Parse(tbNumberOfMonthlyHours.Value) });
        // Stores the list position rather than the option's enum key, matching how CompanySettings
        // restores it with SelectedIndex.
        settingsToBeUpdated.Add((int)CompanySettingType.getAttestTimeFrom, new CompanySettingsValueType { Int = getAttestFrom.SelectedIndex });
        settingsToBeUpdated.Add((int)CompanySettingType.sickLeaves, new CompanySettingsValueType { Bool = sickLeave.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.sickLeaveSmss, new CompanySettingsValueType { Bool = messageSms.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.sickLeaveMails, new CompanySettingsValueType { Bool = messageMail.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.attestWarning, new CompanySettingsValueType { Bool = chkbAttestWarning.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.attestWarningHour, new CompanySettingsValueType { Int = int.Parse(attestWarningHours.Value) });
        settingsToBeUpdated.Add((int)CompanySettingType.preventSMS, new CompanySettingsValueType { Bool = preventSms.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.useOvertime, new CompanySettingsValueType { Bool = cbUseOvertime.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.userCanOvertime, new CompanySettingsValueType { Bool = cbUserCanOvertime.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.clockInAttestDefault, new CompanySettingsValueType { Bool = alwaysClockIn.Checked });
        // Index 0 (clock stamp) is saved as true and index 1 (schedule time) as false, the reverse
        // of the mapping in CompanySettings.
        settingsToBeUpdated.Add((int)CompanySettingType.clockInBeforeWorkStart, new CompanySettingsValueType { Bool = (inBeforeSchedual.SelectedIndex == 0) });
        settingsToBeUpdated.Add((int)CompanySettingType.clockInAfterWorkStart, new CompanySettingsValueType { Bool = (inAfterSchedual.SelectedIndex == 0) });
        settingsToBeUpdated.Add((int)CompanySettingType.clockOutAttestDefault, new CompanySettingsValueType { Bool = alwaysClockOut.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.clockOutBeforeWorkEnd, new CompanySettingsValueType { Bool = (outBeforeSchedual.SelectedIndex == 0) });
        settingsToBeUpdated.Add((int)CompanySettingType.clockOutAfterWorkEnd, new CompanySettingsValueType { Bool = (outAfterSchedual.SelectedIndex == 0) });
        settingsToBeUpdated.Add((int)CompanySettingType.exportRegularHoursGrosstransaction, new CompanySettingsValueType { Bool = exportRegHoursGrosstrans.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.exportTimeClassesGrosstransaction, new CompanySettingsValueType { Bool = exportTimeClassesGrosstrans.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.eventTemplatesSortOrder, new CompanySettingsValueType { Int = sortOrder });
        settingsToBeUpdated.Add((int)CompanySettingType.queueMails, new CompanySettingsValueType { Bool = queueMail.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.queueSmss, new CompanySettingsValueType { Bool = queueSms.Checked });
        settingsToBeUpdated.Add((int)CompanySettingType.seeContactInfo, new CompanySettingsValueType { Bool = chkbSeeContactInfo.Checked });

        // Each setting is saved with its own call. A setting sets either Bool or Int, and String
        // is never set here, so null is passed for the unused columns.
        foreach (var settingsItem in settingsToBeUpdated)
            companyManager.SaveOrUpdateCompanySettings(currentCompany.pkId, settingsItem.Key, currentUser.pkId, settingsItem.Value.Bool, settingsItem.Value.Int, settingsItem.Value.String);

        // Reloads the same URL with a fresh GET, so Page_Load shows the values as stored, and a
        // browser refresh does not post the form again.
        Response.Redirect(Request.RawUrl);
    }

    /// <summary>
    /// Cache for OrderList. It stays null after a failed query, so the next read tries again.
    /// </summary>
    private List<tblSchemaComponentOrder> _orderList;

    public List<tblSchemaComponentOrder> OrderList
    {
        get
        {
            try
            {
                if (_orderList == null)
                    _orderList = companyManager.ListComponentOrderByCompanyId(CurrentCompany.GetCompany().pkId);

                return _orderList;
            }
            catch (Exception ex)
            {
                // The error is logged and null is returned instead of rethrowing, so callers get
                // null rather than an exception.
                Ixnerix.DataAccessLayer.DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return null;
            }
        }
    }

    /// <summary>
    /// Carries one setting's value into SaveOrUpdateCompanySettings. Exactly one property is set
    /// per entry in the save handler, and the others stay null.
    /// </summary>
    class CompanySettingsValueType
    {
        public bool? Bool { get; set; }
        public int? Int { get; set; }
        public string String { get; set; }
    }

    public string GetTitle()
    {
        // When the company has both monthly and hourly users, the monthly title wins. When it has
        // neither, an empty string is returned.
        var monthlyUsers = UserList.Any(u => u.SallaryType == (int)SallaryType.Monlthy);
        var hourlyUsers = UserList.Any(u => u.SallaryType == (int)SallaryType.Hourly);

        if (monthlyUsers)
            return "<b>Månadslön</b>";
        if (hourlyUsers)
            return "<b>Timlön</b>";

        return ("");
    }

    /// <summary>
    /// Holds the unfiltered user list. UserList applies its filter on every read and returns a new
    /// list each time.
    /// </summary>
    private List<tblUsers> _userList;

    public List<tblUsers> GetUserListMonthlyWages()
    {
        return UserList.Where(x => x.SallaryType == (int)SallaryType.Monlthy).ToList();
    }

    public List<tblUsers> GetUserListHourlyWages()
    {
        return UserList.Where(x => x.SallaryType == (int)SallaryType.Hourly).ToList();
    }

    /// <summary>
    /// Loads the company's users once per control instance, using the company id from
    /// IxbeDex.CurrentUser with "" as the second argument. It returns only active users whose
    /// UserLevel is set, and every user list in this control goes through this filter.
    /// </summary>
    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                var userManager = new UserManger();
                _userList = userManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            }

            return _userList.Where(u => u.UserLevel != null && u.IsActive).ToList();
        }
    }

    /// <summary>
    /// Returns the checked="checked" attribute text for a user with flex, ready to be written into
    /// checkbox markup. An unknown id, a user without flex, or an exception during the lookup all
    /// yield an empty string.
    /// </summary>
    public string HasFlex(string userId)
    {
        try
        {
            var t = UserList.Where(l => l.pkId == userId).FirstOrDefault();
            if (t != null && t.HasFlex)
            {
                return ("checked=\"checked\"");
            }
        }
        catch (Exception ex)
        {
            // The failing user id is passed along with the exception so the log entry identifies
            // which row caused it.
            DBErrorLog.Log(CurrentUser.User, "ctrl_systemsettings_ctrlAccountSettings", "", ex, userId);
        }

        return ("");
    }

}
