/// <summary>
/// Ajax_V2_DeleteAllEvents
/// </summary>
public partial class Ajax_V2_DeleteAllEvents {
    /// <summary>
    /// ucctrlUserSelectList control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::ctrl_user_ctrlUserSelectList ucctrlUserSelectList;
    
    /// <summary>
    /// ucctrlEventSelectList control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::ctrl_schema_ctrlEventSelectList ucctrlEventSelectList;
}
