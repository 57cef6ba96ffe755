//------------------------------------------------------------------------------
// Control fields of Ajax_StaffTimerLoginExtended (the markup at ~/Ajax/StaffTimerLoginExtended.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_StaffTimerLoginExtended
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCommentField;
    protected global::System.Web.UI.WebControls.PlaceHolder phNotLoggedIn;
    protected global::System.Web.UI.WebControls.PlaceHolder phSchemas;
    protected global::System.Web.UI.WebControls.PlaceHolder phSelReason;
    protected global::System.Web.UI.WebControls.PlaceHolder phAbort;
    protected global::System.Web.UI.WebControls.PlaceHolder phAbortAndLogOut;
    protected global::System.Web.UI.WebControls.PlaceHolder phEvents;
    protected global::System.Web.UI.WebControls.PlaceHolder phLogOutStay;
    protected global::System.Web.UI.WebControls.PlaceHolder phLoggedIn;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerEvent;
    protected global::System.Web.UI.WebControls.Repeater repEvents;
    protected global::System.Web.UI.WebControls.Repeater repReason;
    protected global::System.Web.UI.WebControls.Repeater repStation;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl selNonScheduelledEvent;
}
