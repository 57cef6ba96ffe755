/*
 * Ends unauthenticated requests before load handling runs, and marks authenticated responses
 * no-store.
 */
using System;

public partial class Ajax_Test : System.Web.UI.Page
{
    protected override void OnLoad(EventArgs e)
    {
        if (!Request.IsAuthenticated)
            Response.End();

        base.OnLoad(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
    }
}
