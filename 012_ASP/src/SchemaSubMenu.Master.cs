/*
 * Master page with a user-group drop-down. On first load it fills the groups and preselects the
 * value from the SelectedStation cookie. Any change of selection reloads the same URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;


public partial class masterpages_SchemaSubMenu : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The handler is attached on every request, postbacks included, so the change event can be
        // raised during postback.
        ctrlUserGroups1.DropDownListChange += new ctrl_inner_ctrlUserGroups.DropDownListChangeHandler(ctrlUserGroups1_DropDownListChange);
        if (!Page.IsPostBack)
        {
            ctrlUserGroups1.LoadGroups();
            //Om kakan finns, använd den som skritet till default
            HttpCookie deptCookie = Request.Cookies.Get("SelectedStation");
            if (deptCookie != null)
            {
                string sd = deptCookie.Value;
                if (sd != null)
                    ctrlUserGroups1.SelectedValue = sd;
            }
        }
    }

    private void ctrlUserGroups1_DropDownListChange(string selectedValue)
    {
        // Redirecting to RawUrl turns the postback into a fresh GET of the same page.
        Response.Redirect(Request.RawUrl);
    }
}
