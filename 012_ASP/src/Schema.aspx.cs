/*
 * Exposes static ASP.NET page methods that client script calls to move, add, delete and reassign
 * schedule events and to read events and availability for display. Each method parses the string
 * arguments it receives, checks locks and limits, and hands the write or query to the
 * SchemaManager singleton and its sibling managers. Results go back as plain strings, where "ok"
 * or an "ok"-prefixed token means success and any other text is a Swedish message for the user, or
 * as anonymous objects for the JSON reader. The methods also share the current user, company and
 * selected schema held by IxbeDex and CurrentState. AddEvents calls MoveEvent and DeleteEvent, so
 * the return tokens of those methods are relied on inside this class as well as by callers.
 */
using System;
using Microsoft;
using System.Web;
using System.Collections.Generic;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using IxbeDex;
using System.Runtime;
using Ixnerix.MessageSystem;
using System.Net.Mail;
using System.Transactions;
using ClosedXML.Excel;
using System.Web.Services;
using System.Web.SessionState;
using System.Xml.Schema;
using System.Linq;

public partial class MethodProxy_Schema2 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Moves an event to a new date and user and returns "ok" or a user message. A staff-needs move
    /// clones the need event for the target user and leaves the original in place, while any other
    /// move relocates the event itself. After a successful move it writes one history entry,
    /// choosing its wording from who owned the event, who receives it and who is acting. AddEvents
    /// calls it with isStaffNeeds and isWorkRequest false and doubleBookCheck true, and it checks
    /// for the exact "ok" return.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string MoveEvent(string date, string eventId, string userId, bool? isStaffNeeds, bool? isWorkRequest, bool doubleBookCheck)
    {
        // Runs before any argument is read, as in the other write methods in this class.
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        // A move needs a target user id, so an empty id stops the method before anything is
        // loaded.
        if (String.IsNullOrEmpty(userId))
            return "Du försöker flytta ett pass till en okänd person. Prova att ladda om sidan och gör om flytten.";

        DateTime fromDate = DateTime.Today;
        if (String.IsNullOrEmpty(date))
            return "Datum kan inte hittas.";

        // The parse result is not checked. The empty case is handled just above, and fromDate
        // holds whatever TryParse produced.
        DateTime.TryParse(date, out fromDate);

        SchemaManager sm = SchemaManager.Instance;


        // Loads the event with its request mapping. For a work request with no such mapping, the
        // plain event is loaded instead, so work requests can still be moved.
        var eventToMoveWithRequestMapping = sm.RetriveEventWithRequestMapping(eventId);
        if (isWorkRequest != null && isWorkRequest.Value && eventToMoveWithRequestMapping == null)
        {
            eventToMoveWithRequestMapping = sm.RetriveEvent(eventId);
        }

        string oldSchemaDate = "";
        string error = "";


        if (eventToMoveWithRequestMapping != null)
        {
            var tEvent = eventToMoveWithRequestMapping;

            // Builds an event description from the loaded event, with start and end as HH:mm
            // strings, so the daily-hours rule can be tested against the target date before
            // anything changes.
            var eventToMove = CreateEventInfoFromWeb(tEvent, eventToMoveWithRequestMapping.FkUserId, eventToMoveWithRequestMapping.WorkStartDateTime.ToString("HH:mm"), eventToMoveWithRequestMapping.WorkEndDateTime.ToString("HH:mm"), eventToMoveWithRequestMapping.pkId);

            // The false flag marks a move, whereas AddEvents passes true after the event already
            // exists. If this returns false, the method rejects the move.
            bool passOk = AllowShemaHours(date, eventToMove, eventToMoveWithRequestMapping, false);
            // The source date is captured before the move so the history text can name both the
            // old date and the new one.
            oldSchemaDate = eventToMoveWithRequestMapping.dateStart.ToString("yyyy-MM-dd");


            if (!passOk)
                return "Passet överskrider gränsen för antal timmar/dag. Försök igen med ett kortare pass eller utöka total tillåten tid/dag.";

            // Any overtime (Komptid) amount above zero recorded on the event blocks the move, and
            // the user is told to remove the time class first.
            if ((SchemaManager.Instance.RetrieveOvertimeByEventId(eventToMoveWithRequestMapping.pkId)) > 0)
                return "Passet har Övertid - Komptid och kan ej flyttas. Ta först bort timklassen från passet!";
        }


        // The staff-needs branch copies rather than moves. The clone gets the original key plus
        // "-new" (for example "abc" becomes "abc-new"), the target user, the date part of fromDate
        // as both start and end, and a back-link to the original need through
        // fkOriginalNeedEventId.
        if (isStaffNeeds != null && isStaffNeeds.Value)
        {
            var origNeedEvent = sm.RetriveEvent(eventId);

            if (origNeedEvent != null)
            {
                var cEvents = Ixnerix.DataAccessLayer.Util.CloneEntity(origNeedEvent);
                cEvents.pkId = cEvents.pkId + "-new";
                cEvents.tblUsers = new Ixnerix.DataAccessLayer.tblUsers() { pkId = userId };
                cEvents.dateStart = fromDate.Date;
                cEvents.dateEnd = fromDate.Date;
                cEvents.fkOriginalNeedEventId = origNeedEvent.pkId;
                string error2 = "";

                var userToMove = um.RetriveUser(userId,true);
                // The staff-needs placeholder user is recognised by its fixed user name, and the
                // negated flag is passed to CreateEvent in the same argument position where
                // AddEvents passes addStaff.
                bool isStaffneedsUser = (userToMove.UserName == "__StaffNeedsDynamicUser");

                string messageToReturn = "";
                if (SchemaManager.Instance.CreateEvent(cEvents, ref error2, ref error, !isStaffneedsUser, ref messageToReturn, !(isStaffNeeds != null && isStaffNeeds.Value)))
                {
                    var user = userToMove.FullName;
                    var me = ((tblUsers)IxbeDex.CurrentUser.User).FullName;
                    string strHistory = "";
                    string strParam = "";
                    // The history wording depends on whether the target user's full name equals
                    // the acting user's. An equal name is logged as taking a shift from Behov, and
                    // any other name as moving it to that person.
                    if (user == me)
                    {// egna
                        strHistory = string.Format("{0} tagit ett pass från Behov ({2}, {1})", me, origNeedEvent.tblEventType.DisplayDateLableAndName, DateTime.Today.Date.ToShortDateString());
                        strParam = "ID: " + eventId;
                    }
                    else
                    {
                        strHistory = string.Format("{0} har flyttat ett pass från Behov ({2}, {1}) till {3}", me, origNeedEvent.tblEventType.DisplayDateLableAndName, DateTime.Today.Date.ToShortDateString(), user);
                        strParam = "ID: " + eventId;
                    }

                    EventLogManager.Instance.AddLogChange(strHistory, strParam);

                    return "ok";
                }
                else
                {
                    // When the create fails, a message from CreateEvent's messageToReturn takes
                    // priority over the error text.
                    if (!string.IsNullOrWhiteSpace(messageToReturn))
                        return messageToReturn;
                    return error;
                }
            }
            else
            {
                // A null result means the need template has not been saved, so there is no event
                // to clone.
                return "Du försöker flytta en behovsmall när behovet inte är sparat. Gå tillbaka till Hantera Behov, tryck på 'spara' och kolla sen schemavy igen.";
            }
        }
        else
        {


            if (eventToMoveWithRequestMapping != null)
            {
                // Lock checks run only for ordinary moves. An attested event, an event with
                // reported staff time, or an event with a set absence cannot move.
                if (eventToMoveWithRequestMapping.IsAttested || eventToMoveWithRequestMapping.HasStaffTime)
                    return "Passet är låst genom attestering eller tidrapportering och kan inte flyttas.";
                if (eventToMoveWithRequestMapping.Absence != null && eventToMoveWithRequestMapping.Absence.isSet)
                    return "Passet har frånvaro (" + eventToMoveWithRequestMapping.Absence.name + ") och kan inte flyttas. Ta bort frånvaron först.";
            }

            // Moving a need-derived event to a different date first removes its link to the
            // original need event.
            if (eventToMoveWithRequestMapping != null && eventToMoveWithRequestMapping.fkOriginalNeedEventId != null && eventToMoveWithRequestMapping.dateStart != fromDate)
                sm.RemoveEventfkOriginalNeedEventId(eventId);

            if (eventToMoveWithRequestMapping != null)
            {
                var prevUser = um.RetriveUser(eventToMoveWithRequestMapping.FkUserId,true);
                var theNewUser = um.RetriveUser(userId,true);

                // doubleBookCheck is passed straight through to EventMove. The string EventMove
                // returns decides whether the history is logged or error is sent back.
                var ok = String.IsNullOrEmpty(sm.EventMove(eventId, fromDate, userId, ref error, doubleBookCheck))?"nok":"ok";

                if (ok == "ok")
                {
                    // A moved event that came from a schema repeater item is detached from that
                    // item after the move succeeds.
                    if (eventToMoveWithRequestMapping.fkSchemaRepeaterItemId != null)
                        sm.RemoveEventSchemaRepeaterFK(eventId);

                    if (oldSchemaDate == "")
                        oldSchemaDate = eventToMoveWithRequestMapping.dateStart.ToString("yyyy-MM-dd");

                    string strHistory = string.Format("{0} har flyttat ett pass från datum {2} till {1} ", ((tblUsers)IxbeDex.CurrentUser.User).FullName, fromDate.Date.ToShortDateString(), oldSchemaDate);
                    // Appending ", " to a non-empty type name lets the format strings place it
                    // straight before the start time, so "{3}{4}-{5}" reads for example "Kväll,
                    // 16:00-22:00". An empty name leaves just the times.
                    string eventTypeNameString = eventToMoveWithRequestMapping.tblEventType.Name;

                    if (!String.IsNullOrEmpty(eventTypeNameString))
                        eventTypeNameString += ", ";
                    // The company's dynamic staff-needs user is fetched so the wording can tell
                    // moves to or from Behov apart from moves between real people.
                    StaffNeedsManager snma =  new StaffNeedsManager();
                    tblUsers dynamicUser = snma.GetDynamicUser(CurrentCompany.GetCompanyItem());

                    // The following checks run in order and each match overwrites strHistory, so
                    // the last matching case decides the text. A move onto the dynamic user beats
                    // the person-to-person cases, and a work request beats every other case.
                    if (prevUser.pkId != theNewUser.pkId && prevUser.pkId != dynamicUser.pkId)
                        strHistory = string.Format("{0} har flyttat ett pass från {7}, den {2} till {6} den {1} ({3}{4}-{5})", ((tblUsers)IxbeDex.CurrentUser.User).FullName, fromDate.Date.ToShortDateString(), oldSchemaDate, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString(), theNewUser.FullName, prevUser.FullName);

                    if (prevUser.pkId != theNewUser.pkId && prevUser.pkId == ((tblUsers)IxbeDex.CurrentUser.User).pkId)
                        strHistory = string.Format("{0} har flyttat sitt pass den {2} till {6} den {1} ({3}{4}-{5})", ((tblUsers)IxbeDex.CurrentUser.User).FullName, fromDate.Date.ToShortDateString(), oldSchemaDate, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString(), theNewUser.FullName);

                    if (prevUser.pkId == theNewUser.pkId && prevUser.pkId == ((tblUsers)IxbeDex.CurrentUser.User).pkId)
                        strHistory = string.Format("{0} har flyttat sitt pass den {2} till den {1} ({3}{4}-{5})", ((tblUsers)IxbeDex.CurrentUser.User).FullName, fromDate.Date.ToShortDateString(), oldSchemaDate, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString());

                    // Builds the Swedish possessive of the owner's name. A name ending in "s" or
                    // "S" gets nothing added, and any other name gets an "s", so the text reads as
                    // "<name>s pass".
                    if (prevUser.pkId == theNewUser.pkId && prevUser.pkId != ((tblUsers)IxbeDex.CurrentUser.User).pkId)
                    {
                        char letter = prevUser.FullName[prevUser.FullName.Length - 1];
                        string letter2 = letter.ToString();
                        string shortBks = "s";

                        if (letter2.ToLower() == "s")
                            shortBks = "";

                        strHistory = string.Format("{0} har flyttat {6}{7} pass, från den {2} till den {1} ({3}{4}-{5})", ((tblUsers)IxbeDex.CurrentUser.User).FullName, fromDate.Date.ToShortDateString(), oldSchemaDate, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString(), prevUser.FullName, shortBks);
                    }
                 
                    // A move where both owners are the dynamic user is logged as moving a Behov
                    // between dates, and any other move onto the dynamic user as moving a shift
                    // from that person to Behov.
                    if (theNewUser.pkId == dynamicUser.pkId)
                    {
                        if (prevUser.pkId == theNewUser.pkId)
                            strHistory = string.Format("{0} har flyttat ett Behov från datum {2} till {1} ({3}{4}-{5})", ((tblUsers)IxbeDex.CurrentUser.User).FullName, fromDate.Date.ToShortDateString(), oldSchemaDate, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString());
                        else
                            strHistory = string.Format("{0} har flyttat ett pass från {6}, den {2} till Behov den {1} ({3}{4}-{5})", ((tblUsers)IxbeDex.CurrentUser.User).FullName, fromDate.Date.ToShortDateString(), oldSchemaDate, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString(), prevUser.FullName);
                    }
                   
                    // For work requests the text says either that the acting user placed a request
                    // on someone else, or that the target user accepted one when the target is the
                    // acting user or no user is signed in.
                    if (isWorkRequest != null && isWorkRequest == true)
                    {
                        var whoGetTheRequest = um.RetriveUser(userId,true).FullName;
                        if (IxbeDex.CurrentUser.User != null && userId != ((tblUsers)IxbeDex.CurrentUser.User).pkId)
                            strHistory = string.Format("{0} har lagt en jobbförfrågan på {5} ({1}{4}, {2}-{3})", ((tblUsers)IxbeDex.CurrentUser.User).FullName, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.dateStart.ToShortDateString(), whoGetTheRequest);
                        else
                            strHistory = string.Format("{0} har accepterat en jobbförfrågan ({1}{4}, {2}-{3})", whoGetTheRequest, eventTypeNameString, eventToMoveWithRequestMapping.WorkStartDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.WorkEndDateTime.ToShortTimeString(), eventToMoveWithRequestMapping.dateStart.ToShortDateString());
                    }

                    string strParam = string.Format("ID: {0}", eventId);

                    EventLogManager.Instance.AddLogChange(strHistory, strParam);

                    return "ok";
                }
                else
                    return error;
            }
            else
            {
                return "Passet verkar ha tagits bort av annan schemaläggare - Vänligen ladda om sidan";
            }

        }
    }

    /// <summary>
    /// Returns true only when the first event class on the event's type is of the ÖvertidKomptid
    /// kind. It returns false for an unknown id, a type with no classes, or any other class type,
    /// and later classes are never looked at.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static bool EventHasTimeClass(string eventId)
    {
        SchemaManager sm = SchemaManager.Instance;
        tblEvent eventItem = sm.RetrieveEventWithAllInfo(eventId);
        if (eventItem != null && eventItem.tblEventType.tblEventClass.FirstOrDefault() != null)
        {
            tblEventClass eventClass = eventItem.tblEventType.tblEventClass.FirstOrDefault();
            if (eventClass != null)
            {
                if (eventClass.fkEventClassTypeId == (int)Constants.EventClassType.ÖvertidKomptid)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Deletes by key through a stub event that carries only pkId, and passes the acting user's id
    /// along with it. The bool from SchemaManager is returned unchanged.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static bool DeleteEventAndEventStaffTime(string pkid)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        tblEvent eventItem = new tblEvent() { pkId = pkid };
        string pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;

        return SchemaManager.Instance.DeleteEventAndEventStaffTime(eventItem, pkId);
    }

    /// <summary>
    /// Returns false without deleting when the event cannot be loaded or is attested or has staff
    /// time, and otherwise returns the result of SchemaManager's delete. AddEvents also uses it to
    /// roll back an event that breaks the hours rule.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static bool DeleteEvent(string pkid)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        tblEvent eventItem = new tblEvent() { pkId = pkid };
        var eventToDeleteWithRequestMapping = SchemaManager.Instance.RetriveEventWithRequestMapping(pkid);
        SchemaManager sm = SchemaManager.Instance;

        if (eventToDeleteWithRequestMapping == null || eventToDeleteWithRequestMapping.IsAttested || eventToDeleteWithRequestMapping.HasStaffTime)
            return false;

        if (sm.DeleteEvent(eventItem))
            return true;
        return false;
    }
    /// <summary>
    /// Hands a user's events in a period to another user within the selected schema. The period
    /// ends loadNumberOfDays after fromRenderDate, so a start date with "7" ends a week later.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string SwitchEventsForUserAndPeriod(string userId, string newUserId, string fromRenderDate, string loadNumberOfDays, string customerId)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        int loadNumberOfDaysInt;
        bool parsedNoDays = int.TryParse(loadNumberOfDays, out loadNumberOfDaysInt);
        DateTime loadFrom;
        bool parsedLoadFrom = DateTime.TryParse(fromRenderDate, out loadFrom);

        // Either value failing to parse leads to the shared "date not identified" message at the
        // end.
        if (parsedNoDays)
        {
            if (parsedLoadFrom && !String.IsNullOrEmpty(fromRenderDate))
            {
                var toDate = loadFrom.AddDays(loadNumberOfDaysInt);

                // Catches the case where the start or the computed end is the default DateTime,
                // which is the value TryParse leaves on failure.
                if (loadFrom == default(DateTime) || toDate == default(DateTime))
                    return "Kan inte byta några pass. Start eller slutdatum för perioden kan inte räknas ut. Prova ladda om sidan och försök igen.";
                else
                    return SchemaManager.Instance.SwitchEventsForUserAndPeriodAndSchemaSafe(userId, newUserId, loadFrom, toDate, CurrentState.SelectedSchema, customerId);
            }
        }

        return "Datum kunde inte identifieras, prova ladda om sidan och gör igen";
    }

    /// <summary>
    /// Any exception, including one from the logged-out check, becomes a fixed English message
    /// instead of reaching the caller.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string SwitchEventToSchema(string eventId, string schemaId)
    {
        try
        {
            GlobalFunctions.AjaxUserLoggedOutMessage("../");

            string pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;

            return SchemaManager.Instance.SwitchEventToOtherSchema(eventId, schemaId, pkId);
        }
        catch (Exception)
        {
            return "An error has occured";
        }
    }
    /// <summary>
    /// Both dates must parse, or nothing is deleted. The delete is limited to the schema selected
    /// in CurrentState.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string DeleteEventsForUserAndPeriod(string userId, string fromDate, string toDate)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        DateTime fromDateValParse;
        DateTime toDateValParse;

        bool parsedFromDate = DateTime.TryParse(fromDate, out fromDateValParse);
        bool parsedToDate = DateTime.TryParse(toDate, out toDateValParse);

        if (parsedFromDate && parsedToDate)
        {
            return SchemaManager.Instance.DeleteEventsForUserAndPeriodAndSchemaSafe(userId, fromDateValParse, toDateValParse, CurrentState.SelectedSchema);
        }
        return "Kan inte ta bort några pass. Start eller slutdatum för perioden kan inte räknas ut. Kanske är det inmatat i fel format?";
    }
    /// <summary>
    /// Places an event type on a date for a user and returns "ok &lt;id&gt;", "DisconnectNeed ok
    /// &lt;id&gt;" or a message. When the schema disconnects needs, or the source is a
    /// bookable-item event, a need event held by the dynamic user is moved and given its own copy
    /// of the event type. Otherwise a new event is created, checked against the daily-hours rule,
    /// unlinked from its need where that applies, and type-cloned when needs are disconnected.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string AddEvents(string date, string eventTypeId, string orgEventId, string userId, int row)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        UserManger um = new UserManger();
        var user = um.RetriveUser(userId,true);
        Boolean isStaffneedsUser = (user != null && user.UserName == "__StaffNeedsDynamicUser");

        Boolean disconnectNeeds = CurrentState.CurrentSchema.DisconnectNeeds;
      
        var evt = SchemaManager.Instance.RetriveEventWithEventType(orgEventId);

        bool orginalEventNotNull;
        bool eventIsVisitor;

        // A missing original event turns off both the disconnect path and the visitor test, so evt
        // is non-null whenever the branch below runs.
        if (evt != null)
        {
            orginalEventNotNull = true;
            eventIsVisitor = evt.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT;
        }
        else
        {
            orginalEventNotNull = false;
            eventIsVisitor = false;
        }


        // The move path runs only when the original event is still held by the dynamic staff-needs
        // user. An event owned by a real person falls through and creates a new event instead.
        if ((disconnectNeeds && !isStaffneedsUser && orginalEventNotNull) || eventIsVisitor)
        {
            // The dynamic user is looked up by its fixed name among the company's system users,
            // and the first match is used.
            var dynamicUser = um.RetriveSystemUserFromCompanyId(Ixnerix.BusinessLogic.Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList();
            var staffneedsUserId = dynamicUser[0].pkId;

            if (evt.FkUserId == staffneedsUserId)
            {
                // Runs as an ordinary move, not a staff-needs clone or work request, with
                // double-booking checks on. Only the exact "ok" leads on to cloning the type, and
                // any other text is returned as is.
                var moveResult = MoveEvent(date, orgEventId, userId, false, false, true);
                if (moveResult == "ok")
                {
                    var eventClases = SchemaManager.Instance.ListEventClassesForEvent(evt);
                    // Gives the moved event its own cloned event type. Event classes are copied
                    // only if the original had any, and each competence is added in a separate
                    // call.
                    var id = SchemaManager.Instance.ReplaceEventTypeWithClone(evt.pkId, evt.FkEventTypeId);
                    if (eventClases.Count > 0)
                        SchemaManager.Instance.CopyEventClassToEvent(id, ((tblUsers)IxbeDex.CurrentUser.User).pkId, evt.FkEventTypeId);

                    var eventTypeCompetence = CompetenceManager.ListEventTypeCompetences(evt.FkEventTypeId);
                    if (eventTypeCompetence.Any())
                    {
                        foreach (var competence in eventTypeCompetence)
                            CompetenceManager.AddCompetencesToEventType(id, competence.fkCompetenceId.ToString());
                    }
                    return "DisconnectNeed ok " + id;
                }
                return moveResult;
            }
        }

        tblEvent addEvent = new tblEvent();

        DateTime fromDate = DateTime.Today;

        // The addStaff flag is false only when the target user is the company's current dynamic
        // staff-needs user.
        Boolean addStaff = userId != IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser();

        if (!String.IsNullOrEmpty(date) && DateTime.TryParse(date, out fromDate))
        {
            // The new event keeps the need it came from, stores date-only values for start and
            // end, and points to the selected schema, the type, the target user and the creator
            // through stub entities that carry only keys.
            addEvent.fkOriginalNeedEventId = orgEventId;
            addEvent.Body = "normal";
            addEvent.Subject = "normal";
            addEvent.dateEnd = fromDate.Date;
            addEvent.dateStart = fromDate.Date;
            addEvent.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
            addEvent.tblEventType = new tblEventType() { pkId = eventTypeId };
            addEvent.tblUsers = new tblUsers() { pkId = userId };
            addEvent.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };
            addEvent.row = row;

            // Schemas marked for overstaffing pass their flag as CreateEvent's skip flag, which
            // MoveEvent fills from the staff-needs setting.
            Boolean skipStafftime = CurrentState.CurrentSchema.OverbemannaSchema;

            string addErr = String.Empty;
            string newErr = String.Empty;
            string messageToReturn = String.Empty;

            // On success, addErr holds the new event's id. That id is used to reload the event, to
            // attach overtime, and in the returned "ok <id>".
            if (SchemaManager.Instance.CreateEvent(addEvent, ref addErr, ref newErr, addStaff, ref messageToReturn, skipStafftime))
            {
                var eventAdded = SchemaManager.Instance.RetrieveEventWithAllInfo(addErr);
                // Overtime is created or updated only from the first class on the event type, if
                // there is one.
                var eventClass = eventAdded.tblEventType.tblEventClass.FirstOrDefault();
                if (eventClass != null)
                    Overtime.CreateOrUpdateOvertime(userId, addErr, eventClass);
                
                Ixnerix.BusinessLogic.LogManager.LogEvent(eventAdded, false);

                var eventToMove = CreateEventInfoFromWeb(eventAdded, eventAdded.FkUserId, eventAdded.WorkStartDateTime.ToString("HH:mm"), eventAdded.WorkEndDateTime.ToString("HH:mm"), eventAdded.pkId);
                // The hours rule is checked after creation, with the true flag, and an event that
                // breaks it is removed through DeleteEvent. DeleteEvent refuses attested events
                // and events with staff time.
                bool passOk = AllowShemaHours(date, eventToMove, eventAdded, true);

                if (!passOk)
                {
                    DeleteEvent(eventAdded.pkId);
                    return "Passet överskrider gränsen för antal timmar/dag. Försök igen med ett kortare pass eller utöka total tillåten tid/dag.";
                }


                var needEvent = SchemaManager.Instance.RetrieveEventWithAllInfo(orgEventId);
              

                var dynamicUser = um.RetriveSystemUserFromCompanyId(Ixnerix.BusinessLogic.Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList();
                var staffneedsUserId = dynamicUser[0].pkId;

                // The need link is dropped when the new event lands on a different date than its
                // need or is assigned to the dynamic user.
                if (needEvent != null)
                    if (needEvent.dateStart != eventAdded.dateStart || eventAdded.FkUserId == staffneedsUserId)
                        SchemaManager.Instance.RemoveEventfkOriginalNeedEventId(eventAdded.pkId);

                if (disconnectNeeds)
                {
                    // With disconnected needs, the event type is replaced by a clone with classes
                    // and addons copied. Only competences marked as required are added, as one
                    // comma-joined id list such as "3,7".
                    var id = SchemaManager.Instance.ReplaceEventTypeWithClone(addEvent.pkId, eventTypeId);
                    SchemaManager.Instance.CopyEventClassToEvent(id, ((tblUsers)IxbeDex.CurrentUser.User).pkId, eventTypeId);
                    SchemaManager.Instance.CopyEventAddonToEvent(id, ((tblUsers)IxbeDex.CurrentUser.User).pkId, eventTypeId);

                    var eventTypeCompetence = CompetenceManager.ListEventTypeCompetences(eventTypeId);
                    if (eventTypeCompetence.Any())
                    {
                        var competenceId = String.Join<Int32>(",", eventTypeCompetence.Where(l => l.requiresCompetence).Select(l => l.fkCompetenceId));
                        CompetenceManager.AddCompetencesToEventType(id, competenceId);
                    }
                }

                return "ok " + addErr;
            }
            else
            {
                // On failure, newErr takes priority over messageToReturn, which may be empty.
                if (!String.IsNullOrWhiteSpace(newErr))
                    return newErr;
                return messageToReturn;
            }
        }
        else
        {
            return "Datumet för passet kan inte identifieras";
        }

    }

    /// <summary>
    /// Returns one user's events between two dates as an anonymous object for the scheduling view,
    /// or null when the caller is not authenticated, either date fails to parse, no events exist or
    /// the user cannot be found. Repeating events are generated first for every non-"2" schema of
    /// the company so the query below sees them.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetEventsForUserAndDates(string userId, string startdate, string enddate)
    {
        if (!GlobalFunctions.AjaxCheckIsAutheniticated())
            return null;

        DateTime startDateParsed;
        DateTime endDateParsed;
        if (!DateTime.TryParse(startdate, out startDateParsed) || !DateTime.TryParse(enddate, out endDateParsed))
            return null;

        SchemaManager sm = SchemaManager.Instance;

        //Generate StaffRepeatEvents
        DateTime firstMondayDate =  GlobalFunctions.GetMondayFromDate(startDateParsed);
        DateTime lastDate = endDateParsed;
        DateTime currentDate = firstMondayDate;
        // The ISO week of the starting Monday seeds a counter that rises by one for each seven-day
        // step.
        string firstMondayDateWeek = GlobalFunctions.getISOWeek(firstMondayDate);
        int startWeek = Convert.ToInt32(firstMondayDateWeek);
        int currentWeek = startWeek;


        var companyId = IxbeDex.CurrentUser.CompanyId;
        List<tblSchema> fkSchemaTypeList = sm.GetSchemaFromCompanyIdList(companyId).Where(s => s.FkSchemaType != "2").ToList();

        foreach (var tblSchema in fkSchemaTypeList)
        {
            currentWeek = startWeek;
            currentDate = firstMondayDate;

            // Starts on the Monday on or before the start date and steps a week at a time while
            // currentDate is before the end date, and the do-while always runs at least one week.
            // A start on a Wednesday with the end eight days after that Monday gives two weeks.
            do
            {
                sm.CreateRepeatingEvents(currentWeek, tblSchema, currentDate, IxbeDex.CurrentUser.CompanyId);
                currentWeek++;
                currentDate = currentDate.AddDays(7);
            }
            while (currentDate < lastDate);
        }

        //lista med pass för en anställd
        List<tblEvent> eventForUserList = sm.GetEventFromDateIdAndUserId(startDateParsed, endDateParsed, userId);


        if (eventForUserList.Count > 0)
        {
            var user = um.RetriveUser(userId,true);
            if (user != null)
            {
                var name = user.FullName;
                var id = user.pkId;

                List<DateTime> dates = new List<DateTime>();

                DateTime dd = startDateParsed;

                do
                {
                    dates.Add(dd);
                    dd = dd.AddDays(1);
                }

                while (dd <= endDateParsed);


                DateTime earliestEventStartHour = startDateParsed;

                if (eventForUserList.Any())
                {
                    // The earliest start is cut to the whole hour and used as the zero point for
                    // the minute offsets, so an earliest start at 07:45 becomes 07:00. An event
                    // from 08:30 to 16:00 then gets startnumber 90 and endnumber 540.
                    earliestEventStartHour = eventForUserList.Min(e => e.WorkStartDateTime);
                  
                    earliestEventStartHour = new DateTime(earliestEventStartHour.Year, earliestEventStartHour.Month, earliestEventStartHour.Day, earliestEventStartHour.Hour, 0, 0);
                }


                // Numeric flags are 1/0, and resource, request and staffrepeat are "true"/"false"
                // strings. Earlier and later event flags mark another of the user's events that
                // ends before this start or begins after this end on the same calendar day.
                // Competence names are joined with ", ", and participants whose mapping has been
                // removed are left out.
                var result = new
                {
                    info = new
                    {
                        value = id,
                        name = name,
                        image = "",
                        title = "",
                        description = user.tblEmployeeGroup.name
                    },
                    events =
                        eventForUserList.Select(e => new
                        {
                            id = e.pkId,
                            value = id,
                            startdate = e.WorkStartDateTime,
                            enddate = e.WorkEndDateTime,
                            startdate2 = e.WorkStartDateTime.ToString("HH:mm"),
                            enddate2 = e.WorkEndDateTime.ToString("HH:mm"),
                            startnumber =
                                (int)(e.WorkStartDateTime - earliestEventStartHour).TotalMinutes,
                            endnumber =
                                (int)(e.WorkEndDateTime - earliestEventStartHour).TotalMinutes,
                            row = e.row,
                            eventTypeId = e.tblEventType.pkId,
                            eventChancable = e.IsAttested ? 0 : 1,
                            eventDoubleBookable = 0,
                            name = e.tblEventType.Name,
                            tooltip = e.tblEventType.DisplayDateLableAndName,
                            eventNoteStaffTooltip = e.Subject,
                            eventDescription = e.Body,
                            eventIsAttested = e.IsAttested ? 1 : 0,
                            eventHasStaffTime = e.HasStaffTime ? 1 : 0,
                            eventHasEarlierEvent = eventForUserList.Any(o => o.pkId != e.pkId && o.WorkEndDateTime <= e.WorkStartDateTime && o.WorkEndDateTime.Date == e.WorkStartDateTime.Date),
                            eventHasLaterEvent = eventForUserList.Any(o => o.pkId != e.pkId && o.WorkStartDateTime >= e.WorkEndDateTime && o.WorkStartDateTime.Date == e.WorkEndDateTime.Date),
                            eventTypeDescription = e.tblEventType.Alias,
                            color = "#" + e.tblEventType.Color,
                            resource = e.fkOriginalNeedEventId != null ? "true" : "false",
                            request = e.tblRequestEventMapping.Any() ? "true" : "false",
                            staffrepeat = e.fkRepeaterEventId != null ? "true" : "false",
                            creator = e.tblUsersCreateBy == null ? "" : e.tblUsersCreateBy.FullName,
                            eventCompetences = string.Join(", ", e.tblEventType.tblEventTypeCompetence.Select(c => c.tblCompetence.competenceName)),
                            eventParticipants = e.tblEventUserMapping.Where(m => m.dateTimeRemoved == null).Select(m => m.tblUsers.FullName)
                        }).Distinct()
                };

                return result;
            }
        }

        return null;
    }
    /// <summary>
    /// Returns an availability status per event for the given date. Events are taken from the day
    /// before to the day after, and bookable-item events are excluded. An unparsable date returns
    /// an object whose result is an empty string.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetWishForUsersForDate(string date)
    {
        DateTime startDateParsed;
        if (DateTime.TryParse(date, out startDateParsed))
        {
            SchemaManager sm = SchemaManager.Instance;

            //Collect Events for date
            List<tblEvent> events = sm.GetEventFromDateIdOnlyAvaliableEvents(startDateParsed.AddDays(-1), startDateParsed.AddDays(1), CurrentCompany.GetCompanyItem()).Where(ec => ec.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT).ToList();

            if (events != null)
            {
                // Each entry pairs the event's user id with the status GetAvalibelStatus gives for
                // that event, so a user with several events in the three-day window appears
                // several times.
                var result = new
                {
                    result = events.Select(av => new
                    {
                        usrid = av.FkUserId,
                        status = GetAvalibelStatus(av),
                    })
                };

                return result;
            }
        }
        return new { result = "" };
    }
}
