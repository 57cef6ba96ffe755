/// <summary>
/// Ajax_V2_EventTemplatesDragList
/// </summary>
public partial class Ajax_V2_EventTemplatesDragList {
    /// <summary>
    /// repEventType control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Repeater repEventType;
}
