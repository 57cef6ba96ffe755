//------------------------------------------------------------------------------
// Control fields of Ajax_V2_EventClass (the markup at ~/Ajax/V2/EventClass.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_EventClass
{
    protected global::System.Web.UI.WebControls.DropDownList ddlEventClassTypeExtraRow1;
    protected global::System.Web.UI.WebControls.DropDownList ddlEventClassTypeExtraRow2;
    protected global::System.Web.UI.WebControls.DropDownList ddlEventClassTypeExtraRow3;
    protected global::System.Web.UI.WebControls.HiddenField hfEventId;
    protected global::System.Web.UI.WebControls.Repeater repEventClass;
}
