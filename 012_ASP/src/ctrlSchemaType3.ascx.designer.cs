//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlSchemaType3 (the markup at ~/ctrl/schema/ctrlSchemaType3.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlSchemaType3
{
    protected global::ctrl_ContextMenu_ctrlContextMenuRegularSchema ctrlContextMenuRegularSchema1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRadioSortOrder;
    protected global::System.Web.UI.WebControls.PlaceHolder phAdvancedOptions;
    protected global::System.Web.UI.WebControls.PlaceHolder phAdvancedOptionsDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phAdvancedSchemaTools;
    protected global::System.Web.UI.WebControls.PlaceHolder phAutoStartGuide;
    protected global::System.Web.UI.WebControls.PlaceHolder phAvailableEvents;
    protected global::System.Web.UI.WebControls.PlaceHolder phAvailableEventsDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phContextAddUser;
    protected global::System.Web.UI.WebControls.PlaceHolder phContextSendMassMail;
    protected global::System.Web.UI.WebControls.PlaceHolder phContextSendMassMailDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phContextWorkRequest;
    protected global::System.Web.UI.WebControls.PlaceHolder phContextWorkRequestDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phEconomics;
    protected global::System.Web.UI.WebControls.PlaceHolder phEconomicsDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phFBScript;
    protected global::System.Web.UI.WebControls.PlaceHolder phFullScreenModeDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phHoverCSS;
    protected global::System.Web.UI.WebControls.PlaceHolder phNewEventTypeHelp;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoSchema;
    protected global::System.Web.UI.WebControls.PlaceHolder phOtherSchemas;
    protected global::System.Web.UI.WebControls.PlaceHolder phPrint;
    protected global::System.Web.UI.WebControls.PlaceHolder phPrintDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phSchemaExist;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffNeeds;
    protected global::System.Web.UI.WebControls.PlaceHolder phToggleFullScreenMode;
    protected global::System.Web.UI.WebControls.PlaceHolder phUserWishSchema;
    protected global::System.Web.UI.WebControls.Repeater repEventType;
}
