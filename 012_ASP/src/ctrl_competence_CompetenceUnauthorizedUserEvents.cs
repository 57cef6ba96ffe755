/*
 * Shows the future events that a user is booked on but lacks a competence for, and offers an AJAX
 * check for the same condition. Page_Load reads the user and competence ids from the query string,
 * looks up the user's full name, then loads the affected events sorted by start date. It binds
 * only the first ten to the repeater. CompetenceEvents turns each event into a display row, and
 * the name must already be set by then because every row carries it. The static web method runs
 * the same lookup from its own parameters and returns only a status code and message.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;

public partial class ctrl_competence_CompetenceUnauthorizedUserEvents : System.Web.UI.Page
{
    /// <summary>
    /// Count of all affected events found by AffectedEvents, set before binding, so it can be
    /// larger than the ten rows shown; for example, 25 events give 25 here but 10 rows.
    /// </summary>
    public int TotalAffectedEvents;

    public string UserId = "";
    public string UserName = "";
    public string CompetenceId = "";

    /// <summary>
    /// On page loading
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Reterive data from Querystring
        UserId = Request.QueryString["u"];
        // Both ids stay strings and are passed unparsed to the business layer.
        CompetenceId = Request.QueryString["c"];

        //Get user name
        UserManger _userManager = new UserManger();
        // This must run before CompetenceEvents, which copies UserName into each row.
        UserName = _userManager.RetriveUser(UserId, true).FullName;

        var affectedEvents = AffectedEvents();
        // Take(10) gets the ten earliest events only because AffectedEvents has already sorted
        // them by dateStart.
        repCompEvents.DataSource = CompetenceEvents(affectedEvents.Take(10).ToList());

        repCompEvents.DataBind();
    }


    /// <summary>
    /// Get affected events
    /// </summary>
    /// <returns></returns>
    public List<Ixnerix.DataAccessLayer.tblEvent> AffectedEvents()
    {
        List<Ixnerix.DataAccessLayer.tblEvent> _eventList = CompetenceManager.ListFutureEventsWhereUserLacksCompetence(UserId, CompetenceId).OrderBy(o => o.dateStart).ToList();
        TotalAffectedEvents = _eventList.Count;
        return _eventList;
    }


    /// <summary>
    /// One repeater row: the formatted start date, the event type's label and the user's name.
    /// </summary>
    public class CompetenceEventsList
    {
        public string Date { get; set; }
        public string Desc { get; set; }
        public string User { get; set; }
    }

    /// <summary>
    /// Get date and description of the given events
    /// </summary>
    /// <param name="eventList"></param>
    /// <returns></returns>
    public List<CompetenceEventsList> CompetenceEvents(List<Ixnerix.DataAccessLayer.tblEvent> eventList)
    {
        try
        {
            List<Ixnerix.DataAccessLayer.tblEvent> _eventList = eventList.ToList();

            // An empty list falls through to return null, not an empty list, so callers get null
            // both when there are no events and after a logged failure.
            if (_eventList.Any())
            {
                List<CompetenceEventsList> _compList = new List<CompetenceEventsList>();
                foreach (var ev in _eventList)
                {
                    // Each event is fetched again, one call per event, to get its event type for
                    // the description.
                    var item = SchemaManager.Instance.RetriveEventWithEventType(ev.pkId);
                    // The short date format follows the current thread culture.
                    var date = item.dateStart.ToShortDateString();
                    var desc = item.tblEventType.DisplayDateLableAndName;
                    
                    _compList.Add(new CompetenceEventsList { Date = date, Desc = desc, User = UserName });
                }

                return _compList;
            }
        }
        catch (Exception ex)
        {
            // Logs the user name and competence id as context, then falls through to the null
            // return.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CompetenceUnauthorizedUserEvents", "CompetenceEvents", ex, new object[] { UserName, CompetenceId });
        }

        return null;
    }

    
    /// <summary>
    /// Check if user has the competence id with event type id
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="competenceId"></param>
    [System.Web.Services.WebMethod]
    public static object CheckFutureEventsForUser(string userId, string competenceId)
    {
        // ID 1 means at least one future event lacks the competence, ID 0 means none do, and ID -1
        // means an exception was logged; Msg is the text for the client.
        try
        {   
            //0 = no change
            //1 = change
           
            var _activeEventsList = CompetenceManager.ListFutureEventsWhereUserLacksCompetence(userId, competenceId);
            
            if (_activeEventsList.Any())
                return new { ID = 1, Msg = "Följande pass är inte längre tillgängliga" };

            return new { ID = 0, Msg = "Inga framtida pass påverkade"  };
        }
        catch (Exception ex)
        {
            Ixnerix.DataAccessLayer.DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CompetenceUnauthorizedUserEvents", "CheckFutureEventsForUser", ex, new object[] { userId, competenceId });
            return new { ID = -1, Msg = "Något gick fel, ladda om sida och prova igen. Om felet återstår vänligen kontakta supporten." };
        }
    }
   
}
