/*
 * Edits Swedish ("sv") dictionary texts for web admins. On first load ddlDics is filled with all
 * entries sorted by keyName. Choosing an entry loads its text into tbTxt. Saving writes tbTxt back
 * and reloads it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class Admin_Dictionary : System.Web.UI.Page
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
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IxbeDex.Application.IsWebbAdmin == false)
        {
            Response.Write("Not logged in!");
            Response.End();
            return;
        }

        // Filled only on first load, so a postback keeps the chosen entry.
        if (!IsPostBack)
        {
            ddlDics.DataSource = from x in DictionaryManager.GetAllDictionarys("sv") orderby x.keyName select x;
            ddlDics.DataTextField = "keyName";
            // With no value field, each item's value falls back to its text, so SelectedValue is
            // the keyName used by Get/SetDictionary.
            ddlDics.DataValueField = "";
            ddlDics.DataBind();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DictionaryManager.SetDictionary(ddlDics.SelectedValue, tbTxt.Text, "sv", false);
        // Reads the text back after saving, so the box shows what was stored.
        tbTxt.Text = DictionaryManager.GetDictionary(ddlDics.SelectedValue, "sv");
    }
    protected void ddlDics_SelectedIndexChanged(object sender, EventArgs e)
    {
        tbTxt.Text = DictionaryManager.GetDictionary(ddlDics.SelectedValue, "sv");
    }
}
