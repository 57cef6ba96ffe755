//------------------------------------------------------------------------------
// Control fields of ctrl_ContextMenu_ctrlContextMenuBookableItemSchema (its markup: ctrlContextMenuBookableItemSchema.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_ContextMenu_ctrlContextMenuBookableItemSchema {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEventTypeSelector;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liBookDriver;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liBookSelf;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liCreateEvent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liDelEvent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liDriverEvents;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liEditEvent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liInfoDriver;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liRemoveDriver;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liSendMsg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liSwitchDriver;
    protected global::System.Web.UI.WebControls.Repeater repEventType;
}
