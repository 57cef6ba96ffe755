//------------------------------------------------------------------------------
// Control fields of masterpages_SchemaSubMenu (the markup at ~/masterpages/SchemaSubMenu.master).
//------------------------------------------------------------------------------

public partial class masterpages_SchemaSubMenu
{
    protected global::ctrl_inner_ctrlUserGroups ctrlUserGroups1;
}
