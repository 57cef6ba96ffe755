/*
 * Code-behind for a user control whose empty Page_Load adds no server-side behavior.
 */
using System;
using System.Web.UI;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_manual_ctrlManualAttestTimes : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
}
