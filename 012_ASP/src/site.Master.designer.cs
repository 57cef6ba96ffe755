//------------------------------------------------------------------------------
// Control fields of masterpages_site (the markup at ~/masterpages/site.master).
//------------------------------------------------------------------------------

public partial class masterpages_site
{
    protected global::System.Web.UI.HtmlControls.HtmlLink css1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divInfoMsgContainer;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStatusMsgContainer;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStatusMsgInner;
    protected global::System.Web.UI.WebControls.PlaceHolder phAdminTools;
    protected global::System.Web.UI.WebControls.Button btnUserLevel;
}
