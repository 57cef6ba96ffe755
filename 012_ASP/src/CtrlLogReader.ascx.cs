/*
 * Binds the event log from EventLogManager to the repLog repeater on the first request only, and
 * gives templates FixSpace to show multi-line log text as HTML.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
public partial class ctrl_Log_CtrlLogReader : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            repLog.DataSource = EventLogManager.Instance.GetLog();
            repLog.DataBind();
        }
    }

    /// <summary>
    /// Null gives an empty string and empty text is returned as is; other text is HTML-encoded
    /// first, so the inserted &lt;br /&gt; tags are its only markup.
    /// </summary>
    public string FixSpace(string data)
    {
        if (data == null)
            return "";
        else
            if (data.Length > 0)
                return HttpUtility.HtmlEncode(data).Replace( Environment.NewLine,"<br />" );
            else
                return data;
        
    }
}
