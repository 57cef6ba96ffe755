/*
 * Page code-behind exposing a CSS display value chosen from the current user's level.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class Ajax_support_schemaHelp : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Returns "block" above level 100, e.g. 150; returns "none" at 100, below it, or for a null
    /// level.
    /// </summary>
    public string IsRealSchemaOwnerDisplay()
    {
        if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel > 100 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel != null)
            return "block";
        else
            return "none";
    }

}
