//------------------------------------------------------------------------------
// Control fields of Ajax_V2_EventEditor (its markup: Ajax_V2_EventEditor.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_EventEditor {
    protected global::ctrl_competence_ctrlCompetenceList ctrlCompetenceList;
    protected global::System.Web.UI.WebControls.PlaceHolder phAccountable;
    protected global::System.Web.UI.WebControls.PlaceHolder phCompetenceTab;
    protected global::System.Web.UI.WebControls.PlaceHolder phEditEventAdvanced;
    protected global::System.Web.UI.WebControls.PlaceHolder phExistingEvent;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoExistingEvent;
    protected global::System.Web.UI.WebControls.PlaceHolder phOptionRemove;
    protected global::System.Web.UI.WebControls.PlaceHolder phRepeatingEventOptions;
    protected global::System.Web.UI.WebControls.PlaceHolder plcCustommerComments;
    protected global::System.Web.UI.WebControls.Repeater repEventClass;
    protected global::ctrl_inner_ctrlTimePicker timePickerEnd;
    protected global::ctrl_inner_ctrlTimePicker timePickerStart;
    protected global::ctrl_inner_ctrlTimePicker tpBrakeStartTime;
}
