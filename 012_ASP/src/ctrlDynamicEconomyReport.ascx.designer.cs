//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlDynamicEconomyReport (its markup: ctrlDynamicEconomyReport.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlDynamicEconomyReport {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liCustomerTab;
    protected global::System.Web.UI.WebControls.PlaceHolder phCustomerTab;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmptyList;
    protected global::System.Web.UI.WebControls.PlaceHolder phHasNoDates;
    protected global::System.Web.UI.WebControls.PlaceHolder phInvalidDate;
    protected global::System.Web.UI.WebControls.PlaceHolder phListLoaded;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoUnitsInList;
    protected global::System.Web.UI.WebControls.PlaceHolder phUnitsExist;
    protected global::System.Web.UI.WebControls.Repeater repCustomers;
    protected global::System.Web.UI.WebControls.Repeater repTotal;
    protected global::System.Web.UI.WebControls.Repeater repUnits;
    protected global::System.Web.UI.WebControls.Repeater repUnits2;
    protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
    protected global::System.Web.UI.WebControls.TextBox tbDateStart;
}
