/// <summary>
/// Ajax_V2_EventUserRepeater
/// </summary>
public partial class Ajax_V2_EventUserRepeater {
    /// <summary>
    /// ucctrlUserSelectList control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::ctrl_user_ctrlUserSelectList ucctrlUserSelectList;
    
    /// <summary>
    /// ucctrlManualRepeatUser control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::ctrl_manual_ctrlManualRepeatUser ucctrlManualRepeatUser;
}
