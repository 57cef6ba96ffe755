//------------------------------------------------------------------------------
// Control fields of ctrl_systemsettings_ctrlAccountSettings (its markup: ctrlAccountSettings.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_systemsettings_ctrlAccountSettings {
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox alwaysClockIn;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox alwaysClockOut;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox attestFlexSaldo;
    protected global::System.Web.UI.HtmlControls.HtmlInputText attestWarningHours;
    protected global::System.Web.UI.WebControls.Button btnSaveInfo;
    protected global::System.Web.UI.WebControls.CheckBox cbUseOvertime;
    protected global::System.Web.UI.WebControls.CheckBox cbUserCanOvertime;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkbAttestWarning;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkbSeeContactInfo;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox currentUserTop;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox exportHogiaOB;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox exportMonthlyWages;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox exportRegHoursGrosstrans;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox exportRegularHours;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox exportTimeClassesGrosstrans;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox exportTimklasser;
    protected global::System.Web.UI.HtmlControls.HtmlSelect getAttestFrom;
    protected global::System.Web.UI.WebControls.HiddenField hfUserIds;
    protected global::System.Web.UI.HtmlControls.HtmlSelect inAfterSchedual;
    protected global::System.Web.UI.HtmlControls.HtmlSelect inBeforeSchedual;
    protected global::System.Web.UI.HtmlControls.HtmlInputText maxFlexSaldo;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox messageMail;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox messageSms;
    protected global::System.Web.UI.HtmlControls.HtmlInputText minFlexSaldo;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox obRegularHours;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox obTimklasser;
    protected global::System.Web.UI.HtmlControls.HtmlSelect outAfterSchedual;
    protected global::System.Web.UI.HtmlControls.HtmlSelect outBeforeSchedual;
    protected global::System.Web.UI.WebControls.DropDownList payrollSoftwareList;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox preventSms;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox queueMail;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox queueSms;
    protected global::System.Web.UI.WebControls.RadioButtonList rbEventTemplateSortOrder;
    protected global::System.Web.UI.WebControls.Repeater repHourly;
    protected global::System.Web.UI.WebControls.Repeater repMonthly;
    protected global::System.Web.UI.WebControls.Repeater repSchemaComponents;
    protected global::System.Web.UI.WebControls.DropDownList resetFlexSaldo;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox seeAllSchedules;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox setStartDate;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox sickLeave;
    protected global::System.Web.UI.HtmlControls.HtmlInputText tbNumberOfDailyMinutes;
    protected global::System.Web.UI.HtmlControls.HtmlInputText tbNumberOfFutureDays;
    protected global::System.Web.UI.HtmlControls.HtmlInputText tbNumberOfMonthlyHours;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox useFlexTime;
}
