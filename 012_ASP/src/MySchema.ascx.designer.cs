//------------------------------------------------------------------------------
// Control fields of ctrl_schema_MySchema (the markup at ~/ctrl/schema/MySchema.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_MySchema
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divHideAckTimes;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLblNoData;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divShowAckTimes;
    protected global::System.Web.UI.WebControls.Repeater repEvents;
}
