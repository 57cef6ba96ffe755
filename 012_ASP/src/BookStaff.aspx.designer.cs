public partial class Ajax_taxi_BookStaff {

    protected global::System.Web.UI.WebControls.Repeater repBookedUsers;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBookedUsers;

    protected global::ctrl_user_ctrlUserComboBox CtrlUserComboBox1;

    protected global::ctrl_user_ctrlUserSelectList ctrlUserList1;
}
