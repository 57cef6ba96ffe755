using System;


public partial class ctrl_schema_ctrlEditEventTypeTaxi : System.Web.UI.UserControl
{

    // ******************************************************************
    // Class      : ctrl_schema_ctrlEditEventTypeTaxi
    // Procedure  : Page_Load
    // Purpose    : Control initialization
    // Parameters : 
    //              sender  Reference
    //              (i)     
    //              e       Reference
    //              (i)     
    //              
    // ******************************************************************
    protected void Page_Load(object sender, EventArgs e)
    {

        // Every load, postbacks included, sets classification 9 on the shared event type editor.
        // That makes it show only taxi request events. Nothing here checks that the classification
        // exists.
        CtrlEditEventType1.EventTypeClassification = 9;

    } // Page_Load


} // ctrl_schema_ctrlEditEventTypeTaxi
