using System;
using System.Web;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;

/// <summary>
/// Drop-down of the company's user groups (employee groups). The chosen group is kept in the
/// cookie "SelectedStation", which the pages read as the default selection.
/// </summary>
public partial class ctrl_inner_ctrlUserGroups : System.Web.UI.UserControl
{
    public delegate void DropDownListChangeHandler(string selectedValue);
    public event DropDownListChangeHandler DropDownListChange;

    public string SelectedValue
    {
        get { return ddlUserGroups.SelectedValue; }
        set
        {
            if (ddlUserGroups.Items.FindByValue(value) != null)
                ddlUserGroups.SelectedValue = value;
        }
    }

    public void LoadGroups()
    {
        ddlUserGroups.Items.Clear();
        foreach (var group in SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId))
            ddlUserGroups.Items.Add(new ListItem(group.name, group.pkId));
    }

    protected void ddlUserGroups_SelectedIndexChanged(object sender, EventArgs e)
    {
        Response.Cookies.Add(new HttpCookie("SelectedStation", ddlUserGroups.SelectedValue));
        if (DropDownListChange != null)
            DropDownListChange(ddlUserGroups.SelectedValue);
    }
}
