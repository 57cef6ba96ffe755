/*
 * Constant ids and enums for company settings: the two static classes turn members of
 * Constants.CompanySettings into int constants under the names the pages use, and the enums name
 * the values some of those settings hold. Both classes reach the same settings under different
 * names, so one stored row can be read as, for example, CompanySettingType.useFlex or
 * CompanySettingName.Flexwork. Being const, each value is copied into the code that uses it at
 * compile time, so a change to Constants.CompanySettings needs that code rebuilt.
 */
using Ixnerix.Common;

/// <summary>
/// Setting ids of tblCompanySettingsMapping under the names the system settings and attest pages
/// use; the ids are those of Constants.CompanySettings.
/// </summary>
public static class CompanySettingType
{
    public const int useFlex = (int)Constants.CompanySettings.UseFlexSaldo;
    public const int resetFlex = (int)Constants.CompanySettings.ResetFlexSaldo;
    public const int maxFlextime = (int)Constants.CompanySettings.MaxSaldo;
    public const int minFlextime = (int)Constants.CompanySettings.MinSaldo;
    public const int attestAdjustFlex = (int)Constants.CompanySettings.AttestAdjustFlexSaldo;
    public const int currentUserOnTop = (int)Constants.CompanySettings.CurrentUserOnTop;
    public const int standardWorkMinutes = (int)Constants.CompanySettings.StandardWorkMinutes;
    public const int seeSchedules = (int)Constants.CompanySettings.SeeAllSchedules;
    public const int setSchemaStartDate = (int)Constants.CompanySettings.SetPersonalSchemaStartDate;
    public const int exportHogiaObSetting = (int)Constants.CompanySettings.ExportHogiaOB;
    /// <summary>
    /// Same id as CompanySettingName.AttestReportedTimeCheckboxChecked.
    /// </summary>
    public const int getAttestTimeFrom = (int)Constants.CompanySettings.DefaultAttestTime;
    public const int standardWorkHours = (int)Constants.CompanySettings.StandardWorkHours;
    public const int sickLeaves = (int)Constants.CompanySettings.SickLeave;
    public const int sickLeaveSmss = (int)Constants.CompanySettings.SickLeaveSms;
    public const int sickLeaveMails = (int)Constants.CompanySettings.SickLeaveMail;
    /// <summary>
    /// attestWarning and attestWarningHour carry the same ids as
    /// CompanySettingName.AttestActivateWarningAfterNumberOfHours and AttestWarningAfterHours.
    /// </summary>
    public const int attestWarning = (int)Constants.CompanySettings.AttestWarning;
    public const int attestWarningHour = (int)Constants.CompanySettings.AttestWarningHours;
    public const int preventSMS = (int)Constants.CompanySettings.PreventSms;
    public const int useOvertime = (int)Constants.CompanySettings.UseOvertime;
    public const int userCanOvertime = (int)Constants.CompanySettings.UserCanOvertime;
    /// <summary>
    /// These six clock-in and clock-out ids reappear in CompanySettingName as the
    /// AttestUseDefaultTimes group, so both sets name the same six settings.
    /// </summary>
    public const int clockInAttestDefault = (int)Constants.CompanySettings.ClockInAttestDefault;
    public const int clockInBeforeWorkStart = (int)Constants.CompanySettings.ClockInBeforeWorkStart;
    public const int clockInAfterWorkStart = (int)Constants.CompanySettings.ClockInAfterWorkStart;
    /// <summary>
    /// ClockOutAttestDefualt is the member's name in Constants.CompanySettings and has to be
    /// written that way.
    /// </summary>
    public const int clockOutAttestDefault = (int)Constants.CompanySettings.ClockOutAttestDefualt;
    public const int clockOutBeforeWorkEnd = (int)Constants.CompanySettings.ClockOutBeforeWorkEnd;
    public const int clockOutAfterWorkEnd = (int)Constants.CompanySettings.ClockOutAfterWorkEnd;
    public const int exportRegularHoursGrosstransaction = (int)Constants.CompanySettings.ExportRegularHoursGrosstransaction;
    public const int exportTimeClassesGrosstransaction = (int)Constants.CompanySettings.ExportTimeClassesGrosstransaction;
    /// <summary>
    /// The value stored under this id is read as an EventTemplateDisplayOrder, whose members start
    /// at 1.
    /// </summary>
    public const int eventTemplatesSortOrder = (int)Constants.CompanySettings.EventTemplateSortOrder;
    public const int queueMails = (int)Constants.CompanySettings.QueueMail;
    public const int queueSmss = (int)Constants.CompanySettings.QueueSms;
    public const int seeContactInfo = (int)Constants.CompanySettings.SeeContactInfo;
}

/// <summary>
/// The attest settings under the names the attest dialog reads them by.
/// </summary>
public static class CompanySettingName
{
    /// <summary>
    /// Every constant here equals one in CompanySettingType; mapping one of them to a different
    /// member would make the two names point at different settings.
    /// </summary>
    public const int Flexwork = (int)Constants.CompanySettings.UseFlexSaldo;
    public const int AttestReportedTimeCheckboxChecked = (int)Constants.CompanySettings.DefaultAttestTime;
    public const int AttestActivateWarningAfterNumberOfHours = (int)Constants.CompanySettings.AttestWarning;
    public const int AttestWarningAfterHours = (int)Constants.CompanySettings.AttestWarningHours;
    public const int AttestUseDefaultTimes = (int)Constants.CompanySettings.ClockInAttestDefault;
    /// <summary>
    /// Despite the names, this is the ClockInBeforeWorkStart setting and the next is
    /// ClockInAfterWorkStart; the End variants below map to the clock-out ones the same way.
    /// </summary>
    public const int AttestUseDefaultTimesAdjusted = (int)Constants.CompanySettings.ClockInBeforeWorkStart;
    public const int AttestEnableUseDefaultHourAdjustingForBreak = (int)Constants.CompanySettings.ClockInAfterWorkStart;
    public const int AttestUseDefaultTimesEnd = (int)Constants.CompanySettings.ClockOutAttestDefualt;
    public const int AttestUseDefaultTimesAdjustedEnd = (int)Constants.CompanySettings.ClockOutBeforeWorkEnd;
    public const int AttestEnableUseDefaultHourAdjustingForBreakEnd = (int)Constants.CompanySettings.ClockOutAfterWorkEnd;
}

/// <summary>
/// Order of the attest time sources; the position in the settings dropdown is what is stored.
/// </summary>
public enum AttestTimeFrom
{
    /// <summary>
    /// The values are explicit, so reordering the members keeps the numbers; a stored 2 reads as
    /// ReportTime.
    /// </summary>
    SchemaEventTime = 0,
    UserClockTime = 1,
    ReportTime = 2,
    /// <summary>
    /// A stored value above 3 still casts to AttestTimeFrom but matches no named member.
    /// </summary>
    AtestedTime = 3
}

/// <summary>
/// Sort order of the event templates (company setting EventTemplateSortOrder).
/// </summary>
public enum EventTemplateDisplayOrder
{
    /// <summary>
    /// Numbering starts at 1, so default(EventTemplateDisplayOrder), which is 0, matches no member
    /// and a zero setting selects no named order.
    /// </summary>
    SchemaEventTime = 1,
    Length = 2,
    Name = 3,
    /// <summary>
    /// Coulor is the member's spelling; parsing by name needs it exactly as written.
    /// </summary>
    Coulor = 4
}

/// <summary>
/// When the flex saldo is reset (company setting ResetFlexSaldo).
/// </summary>
public enum ResetFlexSaldoEnum
{
    /// <summary>
    /// Never is 0, the enum's default, so a zero setting reads as no reset.
    /// </summary>
    Never = 0,
    Monthly = 1
}

/// <summary>
/// tblUsers.SallaryType.
/// </summary>
public enum SallaryType
{
    /// <summary>
    /// Monlthy is 0 and so the default; a zero SallaryType reads as monthly.
    /// </summary>
    Monlthy = 0,
    Hourly = 1
}
