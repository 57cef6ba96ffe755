/*
 * Shows an event's accountable assignment, saves a new one through a static web method, and builds
 * the HTML options to choose from. Page_Load and LoadEvent load the event from the query string
 * and toggle placeholders, and LoadOptions shows a remove option only when the event type already
 * has an accountable id. UpdateCustomerFK checks authentication and company, applies the chosen id
 * to the event type, saves it as a new custom type and points the event at it. GetCustomerList
 * gathers active activities, projects and customers for the current user's company into clist and
 * renders them as option tags sorted by display name.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.DataAccessLayer;
using System.Web.Services;

public partial class Ajax_V2_EventAdjustCustomer : System.Web.UI.Page
{
    public string accountableId = "";
    public string eventId = "";
    /// <summary>
    /// Filled by the first GetCustomerList call; while it is non-null, later calls return null.
    /// </summary>
    public List<ComboBoxList> clist;


    protected void Page_Load(object sender, EventArgs e)
    {
        string EventId = Request.QueryString["eid"];
        
        if (!String.IsNullOrEmpty(EventId))
            LoadEvent(EventId);
    }

    private void LoadEvent(string eventId)
    {
        SchemaManager sm = SchemaManager.Instance;
        var events = sm.RetrieveEventWithAllInfo(eventId);
        if (events != null)
        {
            LoadOptions(events);
            phEventExist.Visible = true;
            phNoEvent.Visible = false;
        }
        else
        {
            phEventExist.Visible = false;
            phNoEvent.Visible = true;
        }
    }

    private void LoadOptions(tblEvent evt)
    {
        accountableId = evt.tblEventType.AccountableId;
        eventId = evt.pkId;

        // An empty accountable id hides the remove option; any other value shows it.
        if (accountableId == "")
        {
            phOptionRemove.Visible = false;
        }
        else
        {
            phOptionRemove.Visible = true;
        }
    }
    [WebMethod]
    public static string UpdateCustomerFK(string eventId, string AccountableId)
    {
        if (System.Web.HttpContext.Current == null || !System.Web.HttpContext.Current.Request.IsAuthenticated)
            return "Inte inloggad, passet uppdaterades ej";
        SchemaManager sm = SchemaManager.Instance;
        var events = sm.RetrieveEventWithAllInfo(eventId);
        // A company mismatch gets the same not-found text as a missing event.
        if (events != null && !string.Equals(Convert.ToString(events.tblUsers.FkCompanyId), Convert.ToString(IxbeDex.CurrentUser.CompanyId), StringComparison.OrdinalIgnoreCase))
            return "Inget pass kunde hittas."; // "The event could not be found";
        if (events != null)
        {
            var eventType = events.tblEventType;
            eventType.IsCustom = true;
            string newEventTypePkId = "";
            string oldEventTypePkId = "";

            // The chosen id is set on the event type before it is saved, so the new custom type
            // created below carries it.
            sm.SetAccountableFKs(AccountableId, eventType);

            bool eventTypeAdded = sm.CreateEventType(eventType, events.FKCompanyId, ref newEventTypePkId);
            // The ref id from CreateEventType is what the event is switched to, so this call must
            // come after it.
            bool eventChangedEventType = sm.UpdateEventChangeEventType(events, newEventTypePkId, ref oldEventTypePkId);

            if (eventTypeAdded && eventChangedEventType)
                return "ok"; //"The event was updated correctly";
            else
                return "Passet kunde inte uppdateras " + oldEventTypePkId;
        }
        return "Inget pass kunde hittas."; // "The event could not be found";
    }

    public string GetCustomerList()
    {
        string clistSelect = "";
        List<Ixnerix.DataAccessLayer.tblCustomer> customers = new List<Ixnerix.DataAccessLayer.tblCustomer>();
        List<Ixnerix.DataAccessLayer.tblProject> projects = null;
        List<Ixnerix.DataAccessLayer.tblProjectActivity> activitys = null;


        if (clist == null)
        {
            clist = new List<ComboBoxList>();
            // Activities are kept only when both their project and that project's customer are
            // active.
            activitys = Ixnerix.BusinessLogic.Administration.ProjectActivityManager.Instance
                .ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .OrderBy(c => c.tblProject.tblCustomer.customerName)
                .ThenBy(c => c.tblProject.projectName)
                .Where(c => c.tblProject.active && c.tblProject.tblCustomer.active)
                .ToList();
            projects = Ixnerix.BusinessLogic.Administration.ProjectManager.Instance
                .ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .OrderBy(c => c.tblCustomer.customerName)
                .ThenBy(c => c.projectName)
                .Where(c => c.active && c.tblCustomer.active)
                .ToList();
            customers = Ixnerix.BusinessLogic.TimeReport.TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c => c.active).ToList();

            if (customers != null)
            {
                foreach (var item in activitys)
                {
                    // Each name part is HTML-encoded on its own, and the parts are joined with a
                    // raw "&raquo;" entity, so the separator renders as a character instead of
                    // being escaped.
                    clist.Add(new ComboBoxList { CPA = "A_" + item.pkId, CPAName = Server.HtmlEncode(item.tblProject.CustomerName) + " &raquo; " + Server.HtmlEncode(item.tblProject.projectName) + " &raquo; " + Server.HtmlEncode(item.activityName) });
                }
                foreach (var item in projects)
                {
                    clist.Add(new ComboBoxList { CPA = "P_" + item.pkId, CPAName = Server.HtmlEncode(item.CustomerName) + " &raquo; " + Server.HtmlEncode(item.projectName) });
                }
                foreach (var item in customers)
                {
                    // Option values carry a prefix, "A_", "P_" or "C_", that tells activities,
                    // projects and customers apart.
                    clist.Add(new ComboBoxList { CPA = "C_" + item.pkId, CPAName = Server.HtmlEncode(item.customerName) });
                }
            }
            else
            {
                clistSelect = "<option disabled=\"disabled\">Inga projekt</option>";
            }
            // This sort, on the display names, sets the final order for all three kinds together;
            // a customer "Alpha" sorts before "Alpha &raquo; Site", so each customer is listed
            // ahead of its projects and activities.
            foreach (var item in clist.OrderBy(e => e.CPAName))
            {
                // CPAName was already encoded when added, so it is appended as is.
                clistSelect += "<option value=\"" + item.CPA + "\">" + item.CPAName + "</option>";
            }
            return clistSelect;
        }

        return null;
    }
}
