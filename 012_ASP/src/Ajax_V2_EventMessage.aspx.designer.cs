/// <summary>
/// Ajax_V2_EventMessage
/// </summary>
public partial class Ajax_V2_EventMessage {
    /// <summary>
    /// tbMessageSmall control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox tbMessageSmall;
    
    /// <summary>
    /// tbMessageLarge control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox tbMessageLarge;
}
