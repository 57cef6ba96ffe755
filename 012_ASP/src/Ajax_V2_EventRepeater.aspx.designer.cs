/// <summary>
/// Ajax_V2_EventRepeater
/// </summary>
public partial class Ajax_V2_EventRepeater {
    /// <summary>
    /// ucctrlManualRepeatEvent control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::ctrl_manual_ctrlManualRepeatEvent ucctrlManualRepeatEvent;
}
