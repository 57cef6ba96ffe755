//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlSchemaTypeTaxi (the markup at ~/ctrl/schema/ctrlSchemaTypeTaxi.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlSchemaTypeTaxi
{
    protected global::ctrl_inner_ctrlTaxiSchemaPicker ctrlTaxiSchemaPicker1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divAddObject;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divJobRequest;
    protected global::System.Web.UI.WebControls.Panel pnlSchema;
}
