//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlInvoiceInfo (its markup: ctrlInvoiceInfo.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlInvoiceInfo {
    protected global::System.Web.UI.WebControls.PlaceHolder phTabsInvoiceSchema;
    protected global::System.Web.UI.WebControls.PlaceHolder phTabsInvoiceSchemaLi;
    protected global::System.Web.UI.WebControls.PlaceHolder phTabsInvoiceTimeReport;
    protected global::System.Web.UI.WebControls.PlaceHolder phTabsInvoiceTimeReportLi;
    protected global::System.Web.UI.WebControls.Repeater repCustomers;
    protected global::System.Web.UI.WebControls.Repeater repTRCustomers;
}
