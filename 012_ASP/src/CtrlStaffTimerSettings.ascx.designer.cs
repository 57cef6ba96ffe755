//------------------------------------------------------------------------------
// Control fields of ctrl_StaffTimer_CtrlStaffTimerSettings (the markup at ~/ctrl/StaffTimer/CtrlStaffTimerSettings.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_StaffTimer_CtrlStaffTimerSettings
{
    protected global::System.Web.UI.WebControls.CheckBox cbQuickLogin;
    protected global::System.Web.UI.WebControls.DropDownList ddlAllowCreateNewUser;
    protected global::System.Web.UI.WebControls.DropDownList ddlAllowEventCreation;
    protected global::System.Web.UI.WebControls.DropDownList ddlAllowStafftimeBreaks;
    protected global::System.Web.UI.WebControls.DropDownList ddlForceComments;
    protected global::System.Web.UI.WebControls.DropDownList ddlMultiUnitStaffTimer;
    protected global::System.Web.UI.WebControls.DropDownList ddlSchema;
    protected global::System.Web.UI.WebControls.DropDownList ddlStation;
    protected global::System.Web.UI.WebControls.PlaceHolder phErrorMessage;
    protected global::System.Web.UI.WebControls.PlaceHolder phInfoNotSaved;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerAllUnitsEnabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerDisabled;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerEnabled;
    protected global::System.Web.UI.WebControls.TextBox pkId;
    protected global::System.Web.UI.WebControls.Repeater repUsers;
    protected global::System.Web.UI.WebControls.TextBox tbCompanyName;
    protected global::System.Web.UI.WebControls.TextBox tbMinFlex;
    protected global::System.Web.UI.WebControls.TextBox tbOrgnr;
    protected global::System.Web.UI.WebControls.TextBox tbWorkplaceAddress;
    protected global::System.Web.UI.WebControls.TextBox tbWorkplaceCity;
    protected global::System.Web.UI.WebControls.TextBox tbWorkplaceName;
    protected global::System.Web.UI.WebControls.TextBox tbWorkplaceZipCode;
    protected global::System.Web.UI.WebControls.Button btnEnableStaffTimer;
    protected global::System.Web.UI.WebControls.Button btnSaveInfo;
}
