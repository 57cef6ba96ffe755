//------------------------------------------------------------------------------
// Control fields of Ajax_UserAttestTimesInfo (its markup: Ajax_UserAttestTimesInfo.ascx).
//------------------------------------------------------------------------------

public partial class Ajax_UserAttestTimesInfo {
    protected global::System.Web.UI.WebControls.Repeater repUserHours;
}
