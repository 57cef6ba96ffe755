//------------------------------------------------------------------------------
// Control fields of Ajax_stafftimer_stationInfo (the markup at ~/Ajax/stafftimer/stationInfo.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_stafftimer_stationInfo
{
    protected global::System.Web.UI.WebControls.TextBox tbCompanyName;
    protected global::System.Web.UI.WebControls.TextBox tbOrgnr;
    protected global::System.Web.UI.WebControls.TextBox tbWorkplaceAddress;
    protected global::System.Web.UI.WebControls.TextBox tbWorkplaceName;
}
