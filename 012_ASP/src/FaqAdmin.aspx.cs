/*
 * Manages Swedish FAQ posts for web admins. Page_Load takes the post key from the "key" query
 * value. btnSave creates a post from the posted tb1 body and the subject box, visible to every
 * user level. btnDelete removes the post whose numeric id is the key. Non-admins get a message and
 * the response ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;


public partial class Admin_FaqAdmin : System.Web.UI.Page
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
            // Read on every request, including postbacks, so btnDelete sees the key from the query
            // string.
            Key = Request.QueryString["key"];
            if (String.IsNullOrEmpty(Key))
                return;
        }
        else
        {
            Response.Write("Not logged in!");
            Response.End();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        tblFaq faq = new tblFaq();
        faq.Body = Request.Form["tb1"];
        faq.langCode = "sv";
        // Zero marks a new post for CreateFaqPost.
        faq.PkId = 0;
        faq.Subject = tbSubject.Text;
        faq.UserLevel = 0; //0 = all 

        SupportManager.Instance.CreateFaqPost(faq);
        // Redirecting to the same URL turns the form post into a GET, so a browser refresh does
        // not create the post again.
        Response.Redirect(Request.RawUrl);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        int pkId;
        // A missing or non-numeric key skips the delete but still redirects to the list page.
        if (int.TryParse(Key, out pkId))
            SupportManager.Instance.DeleteFaqPost(pkId, "sv");
        Response.Redirect("FaqAdmin.aspx");
    }
}
