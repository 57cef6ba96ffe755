//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlEditSchema2 (its markup: ctrlEditSchema2.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlEditSchema2 {
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::System.Web.UI.WebControls.CheckBox cbAbsenceNeed;
    protected global::System.Web.UI.WebControls.CheckBox cbActive;
    protected global::System.Web.UI.WebControls.CheckBox cbAllowGhostEvents;
    protected global::System.Web.UI.WebControls.CheckBox cbDayOffAsTemplate;
    protected global::System.Web.UI.WebControls.CheckBox cbDisconnectNeeds;
    protected global::System.Web.UI.WebControls.CheckBox cbGiveEvent;
    protected global::System.Web.UI.WebControls.CheckBox cbGiveEventPush;
    protected global::System.Web.UI.WebControls.CheckBox cbMHDIncludeNeeds;
    protected global::System.Web.UI.WebControls.CheckBox cbMHDIncludeWorkRequest;
    protected global::System.Web.UI.WebControls.CheckBox cbOnlyShowIndividualStaff;
    protected global::System.Web.UI.WebControls.CheckBox cbOverbemanna;
    protected global::System.Web.UI.WebControls.CheckBox cbPersonerUtanPass;
    protected global::System.Web.UI.WebControls.CheckBox cbQueueEventPush;
    protected global::System.Web.UI.WebControls.DropDownList ddlSchemaUnionDeal;
    protected global::System.Web.UI.WebControls.DropDownList ddlStation;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLblIsNotPublished;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLblIsNotVisible;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLblIsPublished;
    protected global::System.Web.UI.WebControls.TextBox dpActiveRangeStart;
    protected global::System.Web.UI.WebControls.TextBox dpActiveRangeStop;
    protected global::System.Web.UI.WebControls.TextBox dpVisibleUntil;
    protected global::System.Web.UI.WebControls.Repeater repGroups;
    protected global::System.Web.UI.WebControls.Repeater repGroups2;
    protected global::System.Web.UI.WebControls.Repeater repRegularUsers;
    protected global::System.Web.UI.WebControls.TextBox tbDay1Prc;
    protected global::System.Web.UI.WebControls.TextBox tbDay2Prc;
    protected global::System.Web.UI.WebControls.TextBox tbDay3Prc;
    protected global::System.Web.UI.WebControls.TextBox tbDay4Prc;
    protected global::System.Web.UI.WebControls.TextBox tbDay5Prc;
    protected global::System.Web.UI.WebControls.TextBox tbDay6Prc;
    protected global::System.Web.UI.WebControls.TextBox tbDay7Prc;
    protected global::System.Web.UI.WebControls.TextBox tbMaxHoursDay;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.TextBox tbNewStation;
}
