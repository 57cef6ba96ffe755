/*
 * Code-behind for a taxi personal schema context menu that maps two flags to the CSS display
 * values "block" or "none" for the markup. Both flags default to false through their private
 * fields, and nothing here assigns them. IsSchemaOwnerDisplay accepts either flag, while
 * IsSchemaOwnerDisplayAbs accepts only IsOwnerSchema.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;

public partial class ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema : System.Web.UI.UserControl
{
    private bool _IsOwnerSchema = false;
    private bool _CanEditOwnEvents = false;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    public string IsSchemaOwnerDisplay()
    {
        if (IsOwnerSchema || CanEditOwnEvents)
            return "block";

        return "none";
    }
    public string IsSchemaOwnerDisplayAbs()
    {
        if (IsOwnerSchema)
            return "block";

        return "none";
    }

    public bool IsOwnerSchema
    {
        get { return _IsOwnerSchema; }
        set { _IsOwnerSchema = value; }
    }

    public bool CanEditOwnEvents
    {
        get { return _CanEditOwnEvents; }
        set { _CanEditOwnEvents = value; }
    }
}
