//------------------------------------------------------------------------------
// Control fields of Ajax_V2_GiveEvent (its markup: Ajax_V2_GiveEvent.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_GiveEvent {
    protected global::ctrl_user_ctrlUserComboBox CtrlUserComboBox1;
    protected global::ctrl_user_ctrlUserComboBox CtrlUserComboBox2;
    protected global::ctrl_user_ctrlUserSelectList ctrlUserList1;
    protected global::ctrl_user_ctrlUserSelectList ctrlUserList2;
}
