/*
 * Supplies values to the move-events markup. It reads the user id and a hide flag from the query
 * string. The current schema's name is read from CurrentState once on first access and cached.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_Components_MoveEventsComponent : System.Web.UI.Page
{
    public string UserId;
    private string schemaName;
    /// <summary>
    /// Passed to the markup as text. It stays "false" unless a "hide" value is given, and any given
    /// value is copied unchanged.
    /// </summary>
    public string RemoveDatesAndCustomerOptions = "false";


    protected void Page_Load(object sender, EventArgs e)
    {
        UserId = Request.QueryString["uid"];

        string queryParamReomve = Request.QueryString["hide"];

        if (queryParamReomve != null)
            RemoveDatesAndCustomerOptions = queryParamReomve;
    }

    public string SchemaName
    {
        get
        {
            // The schema name is looked up only once per page instance.
            if (schemaName == null)
                schemaName = CurrentState.CurrentSchema.name;

            return schemaName;
        }
    }
    
}
