/*
 * Code-behind for a user control whose empty Page_Load adds no server-side behavior.
 */
using System;
using System.Web.UI;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_manual_ctrlManualSubscribeCalendar : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
}
