/*
 * Chooses which start-page panels a boss, an admin or a plain user sees, and loads two Swedish
 * dictionary texts: one under a shared key and one under a key for the user's level. The text edit
 * panels are shown only when IxbeDex.Application.IsWebbAdmin is true.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
public partial class ctrl_CtrlTaxiStartPageAdmin : System.Web.UI.UserControl
{
    /// <summary>
    /// Shared dictionary key; Text2Id is built from it by appending the user level.
    /// </summary>
    public string TextId = "ctrl_CtrlTaxiStartPageAdmin";
    public string Text = "";
    public string Text2 = "";
    public string Text2Id;
    protected void Page_Load(object sender, EventArgs e)
    {

        // A level matching no case leaves every panel at its markup default.
        switch (IxbeDex.CurrentUser.User.UserLevel)
        {
            case (int)GlobalEnums.UserLevel.boss:
                pnlAdmin.Visible = false;
                pnlBoss.Visible = true;
                pnlUser.Visible = false;
                pnlNewsFromResursbokning.Visible = false;
                break;
            case (int)GlobalEnums.UserLevel.admin:
                pnlAdmin.Visible = true;
                pnlBoss.Visible = false;
                pnlUser.Visible = false;
                pnlNewsFromResursbokning.Visible = true;
                break;
            
            case (int)GlobalEnums.UserLevel.user:
                pnlAdmin.Visible = false;
                pnlBoss.Visible = false;
                pnlUser.Visible = true;
                pnlNewsFromResursbokning.Visible = false;
                break;
            default:
                break;

        }
        // A level of 2, for example, gives the key ctrl_CtrlTaxiStartPageAdmin_2, so each level
        // can have its own text.
        Text2Id = TextId + "_" + IxbeDex.CurrentUser.User.UserLevel.ToString();
        pnlEditText.Visible = IxbeDex.Application.IsWebbAdmin;
        // The second edit panel always follows the first.
        pnlEditText2.Visible = pnlEditText.Visible;
        Text  =  DictionaryManager.GetDictionary(TextId, "sv");
        Text2 =  DictionaryManager.GetDictionary(Text2Id, "sv");


    }
}
