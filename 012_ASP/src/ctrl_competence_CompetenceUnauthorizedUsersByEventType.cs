/*
 * Lists users who have future events of a given event type but lack a given competence, together
 * with how many such events each user has. Page_Load reads the event type and competence ids from
 * the query string and binds the result of UserAndEvents to the repeater. For each user returned
 * by the business layer, UserAndEvents loads that user's competences and keeps the user only when
 * no record matches the competence with hasCompetence set. The static web method applies the same
 * test to the user ids for that event type. It returns only a status code and message, not the
 * list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ixnerix.BusinessLogic;

public partial class ctrl_competence_CompetenceUnauthorizedUsersByEventType : System.Web.UI.Page
{

    /// <summary>
    /// Set in Page_Load from the query string; CompetenceId must parse as an int inside
    /// UserAndEvents, or that method logs and returns null.
    /// </summary>
    public string EventTypeId = "";
    public string CompetenceId = "";
   
    /// <summary>
    /// One repeater row: the user's full name and the number of future events of the event type.
    /// </summary>
    public class UserAndEventsCount
    {
        public string UserName { get; set; }
        public int Count { get; set; }
    }
    

    /// <summary>
    /// On page loading
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Retrive data from requests
        EventTypeId = Request.QueryString["e"];
        CompetenceId = Request.QueryString["c"];

        SchemaManager _manager = SchemaManager.Instance;
        UserManger _userManager = new UserManger();

        //Repeater
        repCompEvents.DataSource = UserAndEvents();
        repCompEvents.DataBind();
    }

    /// <summary>
    /// Get users and their events count
    /// </summary>
    public List<UserAndEventsCount> UserAndEvents()
    {
        try
        {
            UserManger _userManager = new UserManger();

            //get users with active events with the eventtype and their future event Count
            var _activeUsers = Ixnerix.BusinessLogic.CompetenceManager.ListUsersWithFutureEventTypeCounter(EventTypeId);

            // The list starts empty, so when there are no users the method returns an empty list;
            // null comes only from the catch.
            List<UserAndEventsCount> _list = new List<UserAndEventsCount>();
            if (_activeUsers.Any())
            {
                foreach (var user in _activeUsers)
                {
                    //List all users competences
                    var userCompetences = CompetenceManager.ListUsersCompetences(user.userId);

                    // A user whose competence list is null is skipped, not reported as lacking the
                    // competence.
                    if (userCompetences != null)
                    {
                        //see if user has that competence
                        var _checkCompetence = userCompetences.Find(c => c.fkCompetenceId == int.Parse(CompetenceId) && c.hasCompetence);

                        // A record for the competence with hasCompetence false still counts as
                        // lacking it; with records {3,true} and {5,false} and CompetenceId "5",
                        // nothing matches and the user is listed.
                        if (_checkCompetence == null)
                        {
                            var userName = _userManager.RetriveUser(user.userId, true).FullName;
                            // totalEvents is nullable; a null count is shown as 0.
                            _list.Add(new UserAndEventsCount { UserName = userName, Count = user.totalEvents ?? 0 });
                        }
                    }    
                }
            }

            return _list;
        }
        catch (Exception ex)
        {
            // Any failure, including int.Parse on a non-numeric CompetenceId, is logged without
            // context and returns null.
            Ixnerix.DataAccessLayer.DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CompetenceUnauthorizedUsersByEventType", "UserAndEvents", ex, new object[] { });
            return null;

        }
    }

    /// <summary>
    /// Check if users with the event type have the competence id
    /// </summary>
    /// <param name="eventTypeId"></param>
    /// <param name="competenceId"></param>
    [System.Web.Services.WebMethod]
    public static object CheckUsersForEventType(string eventTypeId, string competenceId)
    {
        try
        {
            //0 = no change
            //1 = change

            var _activeUserWithEventTypeList = CompetenceManager.ListUsersWithEventTypeOnFutureSchema(eventTypeId);
            // Collects the ids of users who have the event type but lack the competence.
            List<string> _mismatch = new List<string>();

            if (_activeUserWithEventTypeList.Any())
            {
                foreach (var userId in _activeUserWithEventTypeList)
                {
                    //List all users competences
                    var userCompetences = CompetenceManager.ListUsersCompetences(userId);

                    if (userCompetences != null)
                    {
                        //user has competence
                        var _checkCompetenceUser = userCompetences.Find(c => c.fkCompetenceId == int.Parse(competenceId) && c.hasCompetence);

                        // As in UserAndEvents, a user with a null competence list is never added
                        // here.
                        if (_checkCompetenceUser == null)
                            _mismatch.Add(userId);
                    }
                }

                // ID 1 when any user lacks the competence; ID 0 when none do or no users have the
                // event type; ID -1 after a logged exception.
                if (_mismatch.Any())
                    return new { ID = 1, Msg = "Personal med matchande pass saknar kompetensen" };
            }

            return new { ID = 0, Msg = "Inga personer påverkade" };
        }
        catch (Exception ex)
        {
            Ixnerix.DataAccessLayer.DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CompetenceUnauthorizedUsersByEventType", "CheckUsersForEventType", ex, new object[] { eventTypeId, competenceId });
            return new { ID = -1, Msg = "Något gick fel, ladda om sida och prova igen. Om felet återstår vänligen kontakta supporten." };
        }
    }

}
