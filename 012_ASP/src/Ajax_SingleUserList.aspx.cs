/*
 * Chooses which panel of the user-list dialog is shown from the "type" query value and keeps the
 * "evs", "type" and "uid" values for the markup. All four placeholders start hidden and exactly
 * one is then shown: "3" shows copy, "4" shows swap, "5" shows swap-all-upcoming, and any other
 * value, including a missing one, shows add.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_SingleUserList : System.Web.UI.Page {
    public string evs = "";
    public string type = "";
    public string userid = "";

    protected void Page_Load(object sender, EventArgs e) {
        evs = Request.QueryString["evs"];
        type = Request.QueryString["type"];
        userid = Request.QueryString["uid"];

        phSwap.Visible = false;
        phAdd.Visible = false;
        phCopy.Visible = false;
        phSwapAllUpcomingForSchema.Visible = false;

        switch (type) {
            case "3":
                phCopy.Visible = true;
                break;
            case "4":
                phSwap.Visible = true;
                break;
            case "5":
                phSwapAllUpcomingForSchema.Visible = true;
                break;
            default:
                phAdd.Visible = true;
                break;
        }
        // The expiry is set in the past so the response is treated as already stale.
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-160));

    }
}
