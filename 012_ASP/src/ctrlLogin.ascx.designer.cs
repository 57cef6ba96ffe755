//------------------------------------------------------------------------------
// Control fields of ctrl_inner_ctrlLogin (its markup: ctrlLogin.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_inner_ctrlLogin {
    protected global::ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser CtrlStaffTimerSignInOutCurrentUser;
    protected global::System.Web.UI.WebControls.Button btnLogin;
    protected global::System.Web.UI.WebControls.Button btnLogout;
    protected global::System.Web.UI.WebControls.Button btnStaffTimeBreak;
    protected global::System.Web.UI.WebControls.Button btnStaffTimeLogin;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLogin;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLogout;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLostPass;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNewUser;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStaffTimerLogin;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divUserSSN;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.LinkButton linkPasswordReset;
    protected global::System.Web.UI.WebControls.TextBox tbPassword;
    protected global::System.Web.UI.WebControls.TextBox tbUserSSN1;
    protected global::System.Web.UI.WebControls.TextBox tbUserSSN2;
    protected global::System.Web.UI.WebControls.TextBox tbUsername;
}
