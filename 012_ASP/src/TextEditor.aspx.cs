/*
 * Edits one Swedish dictionary text, chosen by the "key" query value, for web admins. Page_Load
 * loads the stored text into Text. btnSave writes the posted tb1 field back under the same key and
 * reloads the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class TextEditor : System.Web.UI.Page
{
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    public string Text { get; set; }
    public string Key { get; set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IxbeDex.Application.IsWebbAdmin)
        {
            Key = Request.QueryString["key"];
            // Without a key Text stays null, and the save handler does nothing.
            if (String.IsNullOrEmpty(Key))
                return;
            Text = DictionaryManager.GetDictionary(Key, "sv");

        }
        else
        {
            Response.Write("Not logged in!");
            Response.End();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Key is set in Page_Load, which runs before click handlers, so on postback it still comes
        // from the query string.
        if (String.IsNullOrEmpty(Key))
            return;
        DictionaryManager.SetDictionary(Key, Request.Form["tb1"], "sv", true);
        Response.Redirect(Request.RawUrl);
    }
}
