//------------------------------------------------------------------------------
// Control fields of Ajax_UserList (its markup: Ajax_UserList.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_UserList {
    protected global::ctrl_user_ctrlUserComboBox CtrlUserComboBox1;
    protected global::ctrl_user_ctrlUserSelectList ctrlUserList1;
}
