/*
 * Serves Swedish dictionary lookups to client script in two ways: a request with a key query
 * parameter writes the text into the response, and the GetLabel page method returns the text for a
 * given key.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
using System.Data.SqlClient;
using System.Web.Services;

public partial class MethodProxy_Dictionary : System.Web.UI.Page,System.Web.SessionState.IRequiresSessionState {
    protected void Page_Load(object sender, EventArgs e)
    {
        string key = Request.QueryString["key"];
        // A missing or empty key writes nothing.
        if (!string.IsNullOrEmpty(key))
        {
            Response.Write(Ixnerix.BusinessLogic.DictionaryManager.GetDictionary(key, "sv"));
        }
    }

    [WebMethod]
    public static string GetLabel(string keyName)
    {
        return Ixnerix.BusinessLogic.DictionaryManager.GetDictionary(keyName, "sv");
    }
}
