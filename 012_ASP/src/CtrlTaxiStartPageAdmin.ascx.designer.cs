//------------------------------------------------------------------------------
// Control fields of ctrl_CtrlTaxiStartPageAdmin (the markup at ~/ctrl/CtrlTaxiStartPageAdmin.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_CtrlTaxiStartPageAdmin
{
    protected global::System.Web.UI.WebControls.Panel pnlAdmin;
    protected global::System.Web.UI.WebControls.Panel pnlBoss;
    protected global::System.Web.UI.WebControls.Panel pnlEditText;
    protected global::System.Web.UI.WebControls.Panel pnlEditText2;
    protected global::System.Web.UI.WebControls.Panel pnlNewsFromResursbokning;
    protected global::System.Web.UI.WebControls.Panel pnlUser;
}
