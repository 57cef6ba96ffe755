using System;


public partial class ctrl_schema_ctrlEditSchemaTaxi : System.Web.UI.UserControl
{

    // ****************************************************************************
    // Class      : ctrl_schema_ctrlEditSchemaTaxi
    // Procedure  : Page_Load
    // Purpose    : Control initialization
    // Parameters : 
    //              sender  Reference
    //              (i)     
    //              e       Reference
    //              (i)     
    //              
    // ****************************************************************************
    protected void Page_Load(object sender, EventArgs e)
    {

        // Every load, postbacks included, points the shared schema editor at the taxi schedule
        // type. This control does not check whether the value is valid. The value stays a string
        // because the editor's FkSchemaType property takes text, and "2" is the key of the taxi
        // schedule type.
        CtrlEditSchema1.FkSchemaType = "2";

    } // Page_Load


} // ctrl_schema_ctrlEditSchemaTaxi
