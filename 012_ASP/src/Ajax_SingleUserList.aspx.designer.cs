//------------------------------------------------------------------------------
// Control fields of Ajax_SingleUserList (its markup: Ajax_SingleUserList.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_SingleUserList {
    protected global::System.Web.UI.WebControls.PlaceHolder phAdd;
    protected global::System.Web.UI.WebControls.PlaceHolder phCopy;
    protected global::System.Web.UI.WebControls.PlaceHolder phSwap;
    protected global::System.Web.UI.WebControls.PlaceHolder phSwapAllUpcomingForSchema;
}
