/*
 * Code-behind for a user control whose only member, Page_Load, is empty.
 */
using System;
using System.Web.UI;
using Ixnerix.BusinessLogic;

public partial class ctrl_manual_ctrlManualTimebank : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
}
