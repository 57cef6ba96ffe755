/*
 * Computes, for one schema, event type and date taken from the query string, how many open staff
 * needs remain and which queued events can still be booked, then renders them. Events from the day
 * before to the day after are split into queued needs, held by the dynamic staff-needs user, and
 * filled events, held by any other user except the three placeholder users and without absence
 * rows. A filled event whose fkOriginalNeedEventId points at a queued need removes that need from
 * the bookable list. Page_Load sets the public fields for the markup to read and binds the result
 * of NeedEventListQueues to userQueue.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;

public partial class Ajax_V2_NeedEventQueue : System.Web.UI.Page
{
    private SchemaManager sm = SchemaManager.Instance;
    private UserManager uM = new UserManager();

    public string Date = "";
    public int AvailableNeeds = 0;
    public string EventId = "";
    public string EventTypeId = "";
    public List<string> AvailableEvents = new List<string>();
    public List<object> EventsToBook = new List<object>();
    public string EventsToBookJson;
    public DateTime EventDate = DateTime.Now;
    public int ListCount = 0;
    public int WorkRequestCount = 0;
   
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        EnableViewState = false;

        if (!Request.IsAuthenticated)
            Response.Redirect("UserNotLoggedIn.aspx", true);

        Date = Request.QueryString["d"];
        // If the d value does not parse, TryParse leaves EventDate at DateTime.MinValue rather
        // than the DateTime.Now initializer.
        DateTime.TryParse(Date, out EventDate);

        EventId = Request.QueryString["eid"];
        EventTypeId = Request.QueryString["etid"];

        WorkRequestCount = int.Parse(Request.QueryString["dc"]);

        // hämta detta schemas pass, från igår till imorgon
        var schemaEventsToday = sm.GetEventFromDateIdAndSchema(EventDate.AddDays(-1), EventDate.AddDays(1), CurrentState.CurrentSchema.pkId).Where(u => u.FkEventTypeId == EventTypeId).ToList();

        // ta bort de pass som är tillsatta till idag
        var eventsDistinct = schemaEventsToday
            .Where(s => s.FkUserId != IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser() &&
                        s.FkUserId != IxbeDex.CurrentCompany.CurrentRequestJobbUser() && // Ärendejobb
                        s.FkUserId != IxbeDex.CurrentCompany.CurrentStaffNeedsUser() &&
                        s.tblEventAbsence.Count < 1);

        var queuedEvents = schemaEventsToday.Where(s => s.FkUserId == IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser());

        // Open needs are queued minus filled, floored at zero: 5 queued and 2 filled give 3, while
        // 2 queued and 5 filled give 0. A positive dc count then replaces this value outright.
        AvailableNeeds = queuedEvents.Count() - eventsDistinct.Count();
        if (AvailableNeeds < 0)
            AvailableNeeds = 0;

        if (WorkRequestCount > 0)
            AvailableNeeds = WorkRequestCount;

        // Alla lediga (ej tillsatta) pass
        List<string> allAvailable = queuedEvents.Select(w => w.pkId).ToList();
        // Alla tillsatta pass
        var allTakenEvents = eventsDistinct.Select(w => w.pkId).ToList();

        // Om orginalpassen redan är tillsatta, ta bort dessa ur listan
        foreach (var ev in eventsDistinct)
        {
            // Remove drops only the first matching id, so one filled event cancels exactly one
            // queued need.
            if (allAvailable.Contains(ev.fkOriginalNeedEventId))
            {
                allAvailable.Remove(ev.fkOriginalNeedEventId);
                // Ta bort dessa ifrån Teman
                allTakenEvents.Remove(ev.pkId);
            }
        }

        // Dessa idn ska visas
        AvailableEvents = allAvailable;
        // Spara lediga pass i lista för jsrendering
        EventsToBook = ListEventsForBooking(allAvailable.ToList());

        // When nothing is bookable but a work request count is given, the client still receives
        // one item, serialized as [{"Id":"<eid>_workRequest"}].
        if (EventsToBook.Count < 1 && WorkRequestCount > 0)
            EventsToBookJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(new List<object> { new EventObject { Id = EventId + "_workRequest" } });
        else
            EventsToBookJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(EventsToBook);

        var list = SchemaManager.Instance.NeedEventListQueues(EventTypeId, EventDate, CurrentState.CurrentSchema.pkId);
        if (list.Count > 0)
            ListCount = list.Count;

        userQueue.DataSource = list;
        userQueue.DataBind();
    }

    public class EventObject
    {
        public string Id;
    }
    
    /// <summary>
    /// Wraps each id in an EventObject in input order, so the serializer emits objects with an Id
    /// property instead of bare strings.
    /// </summary>
    public  List<object> ListEventsForBooking(List<string> allAvailable)
    {
        var li = new List<object>();

        foreach (var av in allAvailable)
        {
            var eventObject = new EventObject { Id = av };

            li.Add(eventObject);
        }

        return li;
    }
}
