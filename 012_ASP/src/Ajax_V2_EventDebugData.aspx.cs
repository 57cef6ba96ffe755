/*
 * Renders every public property of the event chosen by the e query value as name/value pairs in a
 * repeater. This happens only for local requests or internal administrators. Any exception is
 * logged through DBErrorLog, and the page then renders with the repeater unbound.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using System.Reflection;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_EventDebugData : System.Web.UI.Page
{
    protected Repeater repProperties;

    private SchemaManager sm = SchemaManager.Instance;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            string eid = Request.QueryString["e"];
            if (!string.IsNullOrEmpty(eid))
            {
                // Request.IsLocal is checked first, so local requests skip the user lookup in
                // IsAdmin.
                if (Request.IsLocal || IsAdmin())
                {

                    tblEvent ev = sm.RetrieveEventWithAllInfo(eid);

                    List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
                    if (ev != null)
                    {
                        Type t = ev.GetType();
                        PropertyInfo[] props = t.GetProperties();

                        foreach (PropertyInfo p in props)
                            list.Add(new KeyValuePair<string, object>(p.Name, p.GetValue(ev, null)));
                    }

                    repProperties.DataSource = list;
                    repProperties.DataBind();
                }
            }
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, sender, e);
        }
    }


    public bool IsAdmin()
    {
        try
        {
            tblUsers cuserd = new UserManger().RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);

            // Both conditions must hold; a lookup failure is logged and treated as not admin.
            return cuserd.UserLevel == (int)Constants.UserLevel.Administrator && cuserd.tblEmployeeGroup.isInternal;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
            return false;
        }
    }
}
