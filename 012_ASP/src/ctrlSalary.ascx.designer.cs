//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlSalary (the markup at ~/ctrl/reports/ctrlSalary.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlSalary
{
    protected global::System.Web.UI.WebControls.DropDownList ddlOrderBy;
    protected global::System.Web.UI.WebControls.PlaceHolder phNewDataWarning;
    protected global::System.Web.UI.WebControls.PlaceHolder phPaXmlBtn;
    protected global::System.Web.UI.WebControls.PlaceHolder phVismaBtn;
    protected global::System.Web.UI.WebControls.Repeater repGroups;
    protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
    protected global::System.Web.UI.WebControls.TextBox tbDateStart;
    protected global::System.Web.UI.WebControls.Button btnGetExcel;
}
