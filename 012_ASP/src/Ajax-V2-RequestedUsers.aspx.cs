/*
 * Looks up the event named by the eid query value and binds the users linked through its request
 * mappings to a repeater. If the event or its mapping collection is null, an empty list is bound.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.BusinessLogic;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_RequestedUsers : System.Web.UI.Page
{
    protected Repeater repUsers;

    protected void Page_Load(object sender, EventArgs e)
    {
        string eid = Request.QueryString["eid"];

        LoadUsers(eid);
    }

    private void LoadUsers(string eid)
    {
        tblEvent ev = SchemaManager.Instance.RetriveEventWithRequestMapping(eid);
        List<tblUsers> reqUsers = new List<tblUsers>();
        if (ev != null)
        {
            if (ev.tblRequestEventMapping != null)
                reqUsers = ev.tblRequestEventMapping.Select(x => x.tblUsers).ToList();
        }

        repUsers.DataSource = reqUsers;
        repUsers.DataBind();
    }
}
