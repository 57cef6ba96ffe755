/*
 * Removes a user from the schema selected in the session, from a given start date, through a page
 * method called from client script. Page_Load only copies the u query value into userId.
 */
#region NameSpace
using System;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using MELVALIN;
using System.Transactions;
using System.Data.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessObject;
using Ixnerix.MessageSystem;
using Ixnerix.Common;
using System.Collections.Generic;
using ClosedXML;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web;
using System.Web.Services;

#endregion


public partial class Ajax_V2_RemoveUserFromSchema : System.Web.UI.Page, IRequiresSessionState
{
    public string userId = "";

    protected void Page_Load(object sender, System.EventArgs e)
    {
        userId = Request.QueryString["u"];
    }

    [WebMethod]
    public static object RemoveUserFromSchema(string userId, string startDate)
    {
        try
        {
            string schemaId = CurrentState.SelectedSchema;
            // The session selection is updated before the database call, so the user stays
            // deselected even when the removal fails.
            CurrentState.SelectedUsers.Remove(userId);
            if (SchemaManager.Instance.RemoveUserFromSchemaAndDate(userId,schemaId, DateTime.Parse(startDate)))
            {
                return new
                {
                    ok = 0,
                    ErrMessage = "Personen är nu borttagen från schemat."
                };
            }
        }
        catch (Exception e)
        {
            // A bad date or any other exception is logged here and then falls through to the
            // failure result.
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "Ajax_V2_RemoveUserFromSchema", e, userId);
        }

        // ok is 0 on success and -99 when the removal returns false or throws.
        return new
        {
            ok = -99,
            ErrMessage = "Det gick inte att ta bort personen från schemat."
        };
    }
}
