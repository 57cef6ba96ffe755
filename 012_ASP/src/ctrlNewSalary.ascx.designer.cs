//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlNewSalary (its markup: ctrlNewSalary.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlNewSalary {
    protected global::System.Web.UI.WebControls.DropDownList ddlOrderBy;
    protected global::System.Web.UI.HtmlControls.HtmlSelect exportPayrollSoftware;
    protected global::System.Web.UI.WebControls.HiddenField hfLoadStation;
    protected global::System.Web.UI.WebControls.HiddenField hfLoadUser;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmptyList;
    protected global::System.Web.UI.WebControls.PlaceHolder phHasDates;
    protected global::System.Web.UI.WebControls.PlaceHolder phHogiaExceptionsBtn;
    protected global::System.Web.UI.WebControls.PlaceHolder phHogiaSchemaBtn;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoSchemaExist;
    protected global::System.Web.UI.WebControls.PlaceHolder phOldDataWarning;
    protected global::System.Web.UI.WebControls.PlaceHolder phPaXmlBtn;
    protected global::System.Web.UI.WebControls.PlaceHolder phSchemasExist;
    protected global::System.Web.UI.WebControls.PlaceHolder phVismaBtn;
    protected global::System.Web.UI.WebControls.PlaceHolder phWarnUnattested;
    protected global::System.Web.UI.WebControls.Repeater repEmployeeGroup;
    protected global::System.Web.UI.WebControls.Repeater repEventList;
    protected global::System.Web.UI.WebControls.Repeater repStationGroup;
    protected global::System.Web.UI.HtmlControls.HtmlSelect selectExcelUnionExport;
    protected global::System.Web.UI.HtmlControls.HtmlSelect selectStationForSalaryExport;
    protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
    protected global::System.Web.UI.WebControls.TextBox tbDateStart;
}
