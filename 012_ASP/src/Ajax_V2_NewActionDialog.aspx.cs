/*
 * Builds the choices for a new-action dialog and binds them to repActionTypes, offering the
 * ghost-events toggle only when the current schema exists and has AllowGhostEvents set.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;

public partial class Ajax_V2_NewActionDialog : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        var actionTypes = new List<ActionType>();
        // The entry with the empty Id comes first, so the list opens on a prompt rather than on an
        // action.
        actionTypes.Add(new ActionType { Id = "", Name = "- Välj händelse -" });
        actionTypes.Add(new ActionType { Id = "event", Name = "Lägg till pass" });
        actionTypes.Add(new ActionType { Id = "eventClass", Name = "Lägg till timklass" });
        actionTypes.Add(new ActionType { Id = "moveEvents", Name = "Flytta pass till..." });

        var schema = SchemaManager.Instance.GetSchema(CurrentState.CurrentSchema.pkId);

        // A null schema is treated as not allowing ghost events.
        if (schema != null && schema.AllowGhostEvents)
            actionTypes.Add(new ActionType { Id = "ghostEvents", Name = "Spökpass på/av" });

        repActionTypes.DataSource = actionTypes;
        repActionTypes.DataBind();
    }

    public class ActionType
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
