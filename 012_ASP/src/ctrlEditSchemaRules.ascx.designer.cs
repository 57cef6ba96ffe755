//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlEditSchemaRules (its markup: ctrlEditSchemaRules.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlEditSchemaRules {
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::System.Web.UI.WebControls.CheckBox cbDay1;
    protected global::System.Web.UI.WebControls.CheckBox cbDay2;
    protected global::System.Web.UI.WebControls.CheckBox cbDay3;
    protected global::System.Web.UI.WebControls.CheckBox cbDay4;
    protected global::System.Web.UI.WebControls.CheckBox cbDay5;
    protected global::System.Web.UI.WebControls.CheckBox cbDay6;
    protected global::System.Web.UI.WebControls.CheckBox cbDay7;
    protected global::System.Web.UI.WebControls.CheckBox cbDefaultRule;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompensationType;
    protected global::System.Web.UI.WebControls.TextBox dpValidFrom;
    protected global::System.Web.UI.WebControls.TextBox dpValidTo;
    protected global::System.Web.UI.WebControls.TextBox tbAlias;
    protected global::System.Web.UI.WebControls.TextBox tbCalOrder;
    protected global::System.Web.UI.WebControls.TextBox tbCompensation;
    protected global::System.Web.UI.WebControls.TextBox tbDatePicker;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::ctrl_inner_ctrlTimePicker tpTimeEnd1;
    protected global::ctrl_inner_ctrlTimePicker tpTimeEnd2;
    protected global::ctrl_inner_ctrlTimePicker tpTimeEnd3;
    protected global::ctrl_inner_ctrlTimePicker tpTimeEnd4;
    protected global::ctrl_inner_ctrlTimePicker tpTimeEnd5;
    protected global::ctrl_inner_ctrlTimePicker tpTimeEnd6;
    protected global::ctrl_inner_ctrlTimePicker tpTimeEnd7;
    protected global::ctrl_inner_ctrlTimePicker tpTimeStart1;
    protected global::ctrl_inner_ctrlTimePicker tpTimeStart2;
    protected global::ctrl_inner_ctrlTimePicker tpTimeStart3;
    protected global::ctrl_inner_ctrlTimePicker tpTimeStart4;
    protected global::ctrl_inner_ctrlTimePicker tpTimeStart5;
    protected global::ctrl_inner_ctrlTimePicker tpTimeStart6;
    protected global::ctrl_inner_ctrlTimePicker tpTimeStart7;
}
