/*
 * Renders its markup with an expiry set 160 minutes in the past, so the response is treated as
 * already stale.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_UserListRollByOne : System.Web.UI.Page {
    protected void Page_Load(object sender, EventArgs e) {
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-160));
    }
}
