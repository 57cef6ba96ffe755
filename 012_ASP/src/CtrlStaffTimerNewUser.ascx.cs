/*
 * Copies the ssn query value into the public SSN field and the text box on each load; SSN is null
 * when the key is absent.
 */
using System;
using System.Web.Profile;

public partial class ctrl_StaffTimer_CtrlStaffTimerNewUser : System.Web.UI.UserControl
{
    public string SSN = "";
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        SSN = Request.QueryString["ssn"];
        tbSSN.Text = SSN;
    }
}
