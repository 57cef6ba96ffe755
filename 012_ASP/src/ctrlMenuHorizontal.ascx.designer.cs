//------------------------------------------------------------------------------
// Control fields of ctrl_menu_ctrlMenuHorizontal (its markup: ctrlMenuHorizontal.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_menu_ctrlMenuHorizontal {
    protected global::System.Web.UI.WebControls.Repeater repMenu;
    protected global::System.Web.UI.WebControls.Repeater repMenuMini;
    protected global::System.Web.UI.WebControls.Repeater repSelectMenu;
}
