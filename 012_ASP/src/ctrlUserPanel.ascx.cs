/*
 * User panel. For authenticated requests it shows a shortened user name, the company name and the
 * user's icon, and makes the settings panel visible. Both logout handlers clear CurrentState, sign
 * the user out and redirect.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ctrl_inner_ctrlUserPanel : System.Web.UI.UserControl
{
	public string UserName = "";
	public string CompanyName = "";
	public string Img = "";

	protected void Page_Load(object sender, EventArgs e)
	{
		if (Request.IsAuthenticated)
		{
			string[] tmp = IxbeDex.CurrentUser.User.FullName.Split(' ');
			// Example: "Ab Cd Ef" becomes "Ab C". A single word, or an empty second part from a
			// double space, keeps the full name.
			if (tmp.Length > 1 && tmp[1].Length > 0) UserName = tmp[0] + " " + tmp[1].Substring(0, 1); else UserName = IxbeDex.CurrentUser.User.FullName;
			CompanyName = IxbeDex.CurrentCompany.GetCompany().Name;
			Img = IxbeDex.CurrentUser.User.IcoLevel;

			phUser.Visible = true;
			pnlSettings.Visible = true;

			// DataBind evaluates the markup's binding expressions that read UserName, CompanyName
			// and Img.
			this.DataBind();
		}
		else
			pnlSettings.Visible = false;
	}

	protected void lBtnLogutMini_Click(object sender, EventArgs e)
	{
		CurrentState.ClearState();

		UserManger uMgr = new UserManger();
		uMgr.SignOutUser();
		// Redirecting to "?" reloads the current path with an empty query string.
		Response.Redirect("?");
	}

	protected void lBtnLogut_Click(object sender, EventArgs e)
	{
		CurrentState.ClearState();

		UserManger uMgr = new UserManger();
		uMgr.SignOutUser();
		Response.Redirect("?");
	}
}
