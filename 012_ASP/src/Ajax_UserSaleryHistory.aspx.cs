/*
 * Shows the salary history of the user given in the u query string. It fetches the current
 * company's salary list, filters it to that user and binds it to a repeater. A small holder type
 * for one salary period sits alongside.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_UserSaleryHistory : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry in the past keeps browsers from reusing a cached copy of this response.
        Response.Cache.SetExpires(System.DateTime.Now.AddMinutes(-1));
        string u = Request.QueryString["u"];
        if (!String.IsNullOrEmpty(u))
        {
            LoadeUserSalery(u); // Läs in historiken för denna användare
        }
    }
    private void LoadeUserSalery(string userId)
    {
        UserManger userMgr = new UserManger();
        // The whole company list is filtered in memory, so an unknown id binds an empty list.
        var _SalaryHistory = userMgr.GetCompanySalaryList(IxbeDex.CurrentUser.CompanyId).Where(x => x.UserId == userId).ToList();

        repSalary.DataSource = _SalaryHistory;
        repSalary.DataBind();
    }
}
public class SalaryHelper
{
    public DateTime DateStart { get; set; }
    public DateTime DateEnd { get; set; }
    public string UserId { get; set; }
    public Decimal HourSalary { get; set; }
}
