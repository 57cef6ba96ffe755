//------------------------------------------------------------------------------
// Control fields of ctrl_inner_ctrlAccordionMenu (its markup: ctrlAccordionMenu.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_inner_ctrlAccordionMenu {
    protected global::System.Web.UI.WebControls.Repeater repMenu;
    protected global::System.Web.UI.WebControls.Repeater repMenuMini;
    protected global::System.Web.UI.WebControls.Repeater repSelectMenu;
}
