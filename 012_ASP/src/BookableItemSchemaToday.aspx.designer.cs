//------------------------------------------------------------------------------
// Control fields of Ajax_taxi_BookableItemSchemaToday (its markup: BookableItemSchemaToday.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_taxi_BookableItemSchemaToday {
    protected global::ctrl_ContextMenu_ctrlContextMenuBookableItemSchema ctrlContextMenu1;
    protected global::System.Web.UI.WebControls.Repeater repTodaysBookings;
    protected global::System.Web.UI.WebControls.Repeater repUserBookings;
}
