/*
 * Code-behind for a user control; Page_Load is empty, so nothing runs server-side.
 */
using System;
using System.Web.UI;
using Ixnerix.BusinessLogic;

public partial class ctrl_manual_ctrlManualSchemaUser : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
