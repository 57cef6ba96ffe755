/// <summary>
/// Ajax_V2_EventLog
/// </summary>
public partial class Ajax_V2_EventLog {
}
