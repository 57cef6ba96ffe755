/*
 * Code-behind for a user control with an empty Page_Load and no other members.
 */
using System;
using System.Web.UI;

public partial class ctrl_manual_ctrlManualStation : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
