/*
 * Loads an event and lists the company's other schemas in a drop-down so the event can be moved to
 * one of them. Page_Load reads the eid query value, sets EventName and SchemaName for the markup,
 * and passes the schema map to LoadSchema, which binds it only on the first request. Any exception
 * is logged and swallowed, so the page still renders with whatever was set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.MessageSystem;
using System.Net.Mail;
using Ixnerix.BusinessLogic.Email;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

public partial class Ajax_V2_MoveEventToSchema : System.Web.UI.Page
{
    public string EventName = "";
    public string SchemaName = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            var schemaManager = SchemaManager.Instance;
            var currentSchema = CurrentState.CurrentSchema;
            //get all schemas
            var tblSchema = schemaManager.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).OrderByDescending(schema => schema.pkId == currentSchema.pkId);
            var schemaName = Request.QueryString["uid"];
            var eventId = Request.QueryString["eid"];
            //get event
            var scheduleEvent = schemaManager.RetriveEventWithRequestMapping(eventId);
            EventName = scheduleEvent.tblEventType.DisplayDateLableAndNameNewLine;
            SchemaName = currentSchema.name;
            // Keyed by schema id with the name as display text; duplicate ids would throw and end
            // up in the catch block.
            var tblSchemaDictionary = tblSchema.ToDictionary(schema => schema.pkId, schema => schema.name);
            tblSchemaDictionary.Remove(currentSchema.pkId);
            LoadSchema(tblSchemaDictionary);
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sender, e);
        }
    }

    /// <summary>
    /// fills the schema drop down list
    /// </summary>
    /// <param name="tblSchemaDictionary">schema diactionary to fill from</param>
    private void LoadSchema(Dictionary<string, string> tblSchemaDictionary)
    {
        // Skipping postbacks keeps the user's selection, because rebinding would reset the list.
        if (IsPostBack)
            return;
        //fill schema drop down list
        schemaDropDownList.DataSource = tblSchemaDictionary;
        schemaDropDownList.DataTextField = "Value";
        schemaDropDownList.DataValueField = "Key";
        schemaDropDownList.DataBind();
    }
}
