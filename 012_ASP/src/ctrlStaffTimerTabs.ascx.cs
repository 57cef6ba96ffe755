/*
 * Code-behind for the tabs control with an empty Page_Load; it defines only typed Profile and
 * ApplicationInstance accessors.
 */
using System;
using System.Web.Profile;

public partial class ctrl_StaffTimer_ctrlStaffTimerTabs : System.Web.UI.UserControl
{
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
