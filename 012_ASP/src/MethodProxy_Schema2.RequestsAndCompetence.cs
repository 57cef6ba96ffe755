/*
 * Static web methods on this page handle schedule requests and competence clean-up for AJAX calls,
 * each returning either a status string or an anonymous object with ID 1 or -1. The swap,
 * cancellation and comp-time requests follow one pattern: they fetch a request code from
 * MessageManager, store a request-event mapping for each schema owner under that code, and send
 * each owner an internal Mail whose HTML links pass the code to client-side allow/deny handlers.
 * The cancellation and comp-time requests also send an SMS and, where the owner has an address, an
 * email. ReplaceEvent moves one event onto another's date and user, then deletes the replaced one.
 * The competence methods find future events of users lacking a competence and hand each one to the
 * class's MoveEvent or DeleteEvent, comparing the success count with the event count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Web.Services;

using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;


public partial class MethodProxy_Schema2 : System.Web.UI.Page
{
	#region methods

	/// <summary>
	/// Sends a swap request to the owners of the schemas of both events. It returns "ok" once every
	/// owner has been sent a mapping and a mail, or an error text if the swap event or eventId is
	/// missing.
	/// </summary>
	[WebMethod]
    public static string SendUserSwapEvent(string eventId, string swapEventId, string msgBody)
    {
        // Called first in every web method here with the same relative path.
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        var schemaManager = SchemaManager.Instance;
        var messageManager = Ixnerix.BusinessLogic.MessageManager.Instance;

        tblEvent SwapEvent = schemaManager.RetriveEventWithEventType(swapEventId);

        // Only the swap event and the eventId string are checked here. workEvent is not checked
        // before it is used below.
        if (SwapEvent == null || string.IsNullOrEmpty(eventId)) { return "Ett fel har inträffat, kan inte hitta något pass att byta med. Vänligen avbryt förfrågan."; }

        tblEvent workEvent = schemaManager.RetriveEventWithEventType(eventId);
        string result = "ok";

        // The swap id kept on the current user is reset before any owner is contacted, so it is
        // cleared even if a later step throws.
        IxbeDex.CurrentUser.RequestSwapEventId = "";

        // One code is shared by all owners' mappings and mails, so any owner's approve/deny link
        // refers to the same request.
        string requestCode = messageManager.GetRequestCode();

        string encodedMsgBody = HttpUtility.HtmlEncode(msgBody);

        // The limit applies to the encoded text, so "&" counts as five characters. An encoded body
        // of 60 characters is cut to its first 49, while one of exactly 50 is kept whole.
        if (encodedMsgBody.Length > 50) encodedMsgBody = encodedMsgBody.Substring(0, 49);

        string msgText = "";

        // An empty message adds no reason clause, so placeholder {3} becomes an empty string.
        if (encodedMsgBody.Length > 0) msgText = String.Format("pga. \"{0}\"", encodedMsgBody);

        tblUsers TargetUser = um.RetriveUser(SwapEvent.FkUserId);
        string station = "";
        string schema = "";

        // The station and schema names shown for the swap event come from the schema currently
        // selected in CurrentState, not from the swap event's own schema.
        tblSchema SwapSchema = CurrentState.CurrentSchema;
        tblStation SwapStation = SwapSchema != null ? SchemaManager.Instance.GetStationById(SwapSchema.FkStationId) : null;

        if (SwapSchema != null) schema = SwapSchema.name;
        if (SwapStation != null) station = SwapStation.name;

        tblUsers requestUser = um.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId);
        string rststation = "";
        string rstschema = "";

        // The requester's station and schema names come from the schema that holds workEvent.
        tblSchema schema2 = schemaManager.GetSchema(workEvent.FkSchemaId);
        tblStation station2 = SchemaManager.Instance.GetStationById(schema2.FkStationId);

        if (schema2 != null) rstschema = schema2.name;
        if (station2 != null) rststation = station2.name;

        // Placeholders: {0} requester, {1} work event date text, {2} request code used by both
        // links, {3} reason, {4}/{5} requester's station/schema, {6} target user, {7} swap event
        // date text, {8}/{9} station/schema from the current schema.
        string msgMessageText = "Hej, {0} vill byta pass {1} ({4}/{5}) med {6}:s pass {7} ({8}/{9}), {3}.<br>" +
                        "Godkänn tryck <a href=\"#\" onclick=\"allowSwapEventByUser('{2}');\">här</a> eller neka tryck <a href=\"#\" onclick=\"denySwapEventByUser('{2}');\">här.</a>";

        List<tblSchemaOwnerMapping> mOwners = schemaManager.GetOwnersFromSchemaId(SwapEvent.FkSchemaId);

        // When the two events lie on different schemas, the owners of both are notified. A user
        // who owns both schemas is in the list twice and so gets two mappings and two mails.
        if (SwapEvent.FkSchemaId != workEvent.FkSchemaId)
        {
            mOwners.AddRange(schemaManager.GetOwnersFromSchemaId(workEvent.FkSchemaId));
        }

        foreach (tblSchemaOwnerMapping mOwner in mOwners)
        {
            tblUsers owner = um.RetriveUser(mOwner.FkUserId);
            // The mapping links the request code to the work event, the owner and the swap event,
            // so an approval can find both events.
            schemaManager.CreateRequestEventMapping(requestCode, workEvent.pkId, mOwner.FkUserId, Constants.RequestEventMappingType.RequestSwapByUser, SwapEvent.pkId);

            // string.Format ignores the trailing requestCode argument because the template has no
            // placeholder beyond {9}.
            string msg = string.Format(msgMessageText, 
                requestUser.FullName, 
                GlobalFunctions.CreateSMSDateText(workEvent), 
                requestCode, 
                msgText,
                rststation,
                rstschema,
                TargetUser.FullName, 
                GlobalFunctions.CreateSMSDateText(SwapEvent),
                station,
                schema,requestCode
            );


            var mm = Ixnerix.BusinessLogic.MessageManager.Instance;
            Mail mail = new Mail
            {
                MapId = requestCode,
                Subject = "Förfrågan om passbyte",
                Body = msg + Ixnerix.Common.Util.GetMessageFooter(IxbeDex.CurrentCompany.GetCompany().Name),
                fkUserIdFrom = ((tblUsers)IxbeDex.CurrentUser.User).pkId,
                fkUserIdTo = mOwner.FkUserId,
                SendDate = DateTime.Now

            };
            mm.SendMail(mail);
        }
        // result never changes from "ok" after the early return, so any failure past that point
        // surfaces only as an exception.
        return result;
    }

    /// <summary>
    /// Skickar förfrågan om ledighet genom att spara förfrågan i db.
    /// Sedan skickas sms/EE till ägare av aktuellt schema.
    /// </summary>
    /// <returns>text om resultat. Skall vara "ok" ifall allt gick bra.</returns>
    [WebMethod]
    public static string SendUserChangeRequest(string eventId, string msgBody)
    {
        // Same session check as the other request methods.
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        var messageManager = Ixnerix.BusinessLogic.MessageManager.Instance;
        var sm = SchemaManager.Instance;

        // The default text is returned only when the event lookup gives null. Finding the event
        // switches the result to "ok" before anything is sent.
        string result = "Din begäran kunde ej slutföras. Passet verkar vara låst. Prata med din schemaläggare.";

        tblEvent e = sm.RetriveEventWithEventType(eventId);

        if (e != null)
        {
            result = "ok";
            tblSchema schema = sm.GetSchema(e.FkSchemaId);
            tblStation station = sm.GetStationById(schema.FkStationId);

            string schemaName = "";
            string stationName = "";
            if (schema != null) schemaName = schema.name;
            if (station != null) stationName = station.name;

            tblUsers currUser = um.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId);

            string encodedMsgBody = HttpUtility.HtmlEncode(msgBody);
            // Same encoded-length cap as the swap request: more than 50 characters keeps the first
            // 49.
            if (encodedMsgBody.Length > 50) encodedMsgBody = encodedMsgBody.Substring(0, 49);

            string msgText = "";
            if (encodedMsgBody.Length > 0) msgText = String.Format("pga. \"{0}\"", encodedMsgBody);

            string msgRequestCode = messageManager.GetRequestCode();

            // The SMS asks the owner to reply with the request code followed by "ja" or "nej", so
            // the code must be the same one stored in the mapping below.
            string smsMessageText = string.Format("Hej, {0} vill avboka ett pass {1} ({4}/{5}) {3}. " +
                    "Godkänn svara \"{2} ja\". Neka svara \"{2} nej\".", currUser.FullName,
                    GlobalFunctions.CreateSMSDateText(e), 
                    msgRequestCode,
                    msgText,
                    stationName, schemaName);

            // The email carries no request code and only points the reader to log in, so an answer
            // to it goes through the internal message.
            string emailMessageText = string.Format("Hej, {0} vill avboka ett pass {1} ({3}/{4}) {2}. " +
                "Logga in på www.schemaportal.example och kontrollera dina meddelanden.", 
                currUser.FullName,
                GlobalFunctions.CreateSMSDateText(e), 
                msgText,
                 stationName, schemaName
                );


            string msgMessageText = string.Format("Hej, {0} vill avboka ett pass {1} ({4}/{5}) {3}.<br>" +
                    "Godkänn tryck <a href=\"#\" onclick=\"allowTimeOff('{2}');\">här</a> eller neka tryck <a href=\"#\" onclick=\"denyTimeOff('{2}');\">här.</a>",
                    currUser.FullName,
                    GlobalFunctions.CreateSMSDateText(e), 
                    msgRequestCode,
                    msgText,
                    stationName, schemaName);
            
            StringBuilder sb = new StringBuilder();
            // Owners who have no user record or no extended user row are skipped entirely: they
            // get no mapping, no mail, no SMS and are left out of the log.
            foreach (var owner in sm.GetOwnersFromSchemaId(e.FkSchemaId))
            {
                var user = um.RetriveUser(owner.FkUserId);
                if (user != null && user.tblUsersExtended != null && user.tblUsersExtended.FirstOrDefault() != null)
                {
                    // The phone number is read from the first extended row only.
                    string cellPhone = user.tblUsersExtended.FirstOrDefault().cellPhone;

                    SchemaManager.Instance.CreateRequestEventMapping(msgRequestCode, e.pkId, owner.FkUserId, Constants.RequestEventMappingType.RequestChange);
                    
                    var mm = Ixnerix.BusinessLogic.MessageManager.Instance;

                    Mail mail = new Mail
                    {
                        MapId = msgRequestCode,
                        Subject = "Begäran om ledighet",
                        Body = msgMessageText + Ixnerix.Common.Util.GetMessageFooter(IxbeDex.CurrentCompany.GetCompany().Name),
                        fkUserIdFrom = ((tblUsers)IxbeDex.CurrentUser.User).pkId,
                        fkUserIdTo = owner.FkUserId,
                        SendDate = DateTime.Now

                    };
                    mm.SendMail(mail);

                    var sendDate = DateTime.Now;
                    // An owner with an empty or null Email still gets the SMS, because SendMessage
                    // is called with doSendEmail false.
                    var doSendEmail = !string.IsNullOrEmpty(user.Email);

                    var timeOffSms =
                        messageManager.GenerateMessageObjectForSending(
                        cellPhone,
                        "Begäran om borttagning av pass",
                        smsMessageText,
                        msgRequestCode,
                        Ixnerix.BusinessLogic.MessageManager.MessageTypesId.MakeTimeOffRequest,
                        currUser.FkCompanyId,
                        sendDate,
                        user.Email,
                        emailMessageText);

                    messageManager.SendMessage(timeOffSms, doSendEmail, true);

                    // Builds a list such as "12, 34, " of notified owner ids for the log entry.
                    sb.AppendFormat("{0}, ", owner.FkUserId);
                }
            }

            //priority b logging
            var logLeveMessage = String.Format("{0} har skickat begäran av avbokning av pass ({1}) med sms ", IxbeDex.CurrentUser.User.FullName, eventId);
            // The log entry is written even when no owner qualified, in which case the recipient
            // text is just "Till:".
            EventLogManager.Instance.AddLogInsert(logLeveMessage, "Till:" + sb);
        }
        return result;
    }


    /// <summary>
    /// Sends a comp-time request to the schema owners. It mirrors SendUserChangeRequest step for
    /// step, but uses comp-time wording in the SMS and the internal mail.
    /// </summary>
    [WebMethod]
    public static string SendUserOvertimeRequest(string eventId, string msgBody)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        var messageManager = Ixnerix.BusinessLogic.MessageManager.Instance;
        var sm = SchemaManager.Instance;

        // As in the cancellation request, this text is returned only when the event is not found.
        string result = "Din begäran kunde ej slutföras. Passet verkar vara låst. Prata med din schemaläggare.";

        tblEvent e = sm.RetriveEventWithEventType(eventId);

        if (e != null)
        {
            result = "ok";
            tblSchema schema = sm.GetSchema(e.FkSchemaId);
            tblStation station = sm.GetStationById(schema.FkStationId);

            string schemaName = "";
            string stationName = "";
            if (schema != null) schemaName = schema.name;
            if (station != null) stationName = station.name;

            tblUsers currUser = um.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId);

            string encodedMsgBody = HttpUtility.HtmlEncode(msgBody);
            // The encoded and capped body is not placed in any of the texts below, so the user's
            // message is not sent to the owners.
            if (encodedMsgBody.Length > 50) encodedMsgBody = encodedMsgBody.Substring(0, 49);

            string msgRequestCode = messageManager.GetRequestCode();

            // The SMS uses {0}–{4} with no reason slot. The reply format "<code> ja" or "<code>
            // nej" matches the mapping created below.
            string smsMessageText = string.Format("Hej, {0} vill ta ut komp  {1} ({3}/{4}). " +
                    "Godkänn svara \"{2} ja\". Neka svara \"{2} nej\".", currUser.FullName,
                    GlobalFunctions.CreateSMSDateText(e), msgRequestCode,
                    stationName, schemaName);

            // Unlike the SMS and the internal mail, the email text uses the cancellation wording.
            string emailMessageText = string.Format("Hej, {0} vill avboka ett pass {1} ({2}/{3}). " +
                "Logga in på www.schemaportal.example och kontrollera dina meddelanden.",
                 currUser.FullName, GlobalFunctions.CreateSMSDateText(e),
                 stationName, schemaName);


            string msgMessageText = string.Format("Hej, {0} vill ta ut komp {1} ({3}/{4}).<br>" +
                    "Godkänn tryck <a href=\"#\" onclick=\"allowTimeOff('{2}');\">här</a> eller neka tryck <a href=\"#\" onclick=\"denyTimeOff('{2}');\">här.</a>",
                    currUser.FullName,
                    GlobalFunctions.CreateSMSDateText(e),
                    msgRequestCode,
                    stationName, schemaName);

            StringBuilder sb = new StringBuilder();
            foreach (var owner in sm.GetOwnersFromSchemaId(e.FkSchemaId))
            {
                var user = um.RetriveUser(owner.FkUserId);
                if (user != null && user.tblUsersExtended != null && user.tblUsersExtended.FirstOrDefault() != null)
                {
                    string cellPhone = user.tblUsersExtended.FirstOrDefault().cellPhone;

                    // The mapping type is RequestChange, the same as for cancellation requests, so
                    // both kinds of request are stored alike.
                    SchemaManager.Instance.CreateRequestEventMapping(msgRequestCode, e.pkId, owner.FkUserId, Constants.RequestEventMappingType.RequestChange);

                    var mm = Ixnerix.BusinessLogic.MessageManager.Instance;

                    Mail mail = new Mail
                    {
                        MapId = msgRequestCode,
                        Subject = "Begäran om ledighet",
                        Body = msgMessageText + Ixnerix.Common.Util.GetMessageFooter(IxbeDex.CurrentCompany.GetCompany().Name),
                        fkUserIdFrom = ((tblUsers)IxbeDex.CurrentUser.User).pkId,
                        fkUserIdTo = owner.FkUserId,
                        SendDate = DateTime.Now

                    };
                    mm.SendMail(mail);

                    var sendDate = DateTime.Now;
                    var doSendEmail = !string.IsNullOrEmpty(user.Email);

                    var timeOffSms =
                        messageManager.GenerateMessageObjectForSending(
                        cellPhone,
                        "Begäran om borttagning av pass",
                        smsMessageText,
                        msgRequestCode,
                        Ixnerix.BusinessLogic.MessageManager.MessageTypesId.MakeTimeOffRequest,
                        currUser.FkCompanyId,
                        sendDate,
                        user.Email,
                        emailMessageText);

                    messageManager.SendMessage(timeOffSms, doSendEmail, true);

                    sb.AppendFormat("{0}, ", owner.FkUserId);
                }
            }

            //priority b logging
            var logLeveMessage = String.Format("{0} har skickat begäran av avbokning av pass ({1}) med sms ", IxbeDex.CurrentUser.User.FullName, eventId);
            // The log text is the same as the cancellation request's, so the two kinds cannot be
            // told apart in the event log.
            EventLogManager.Instance.AddLogInsert(logLeveMessage, "Till:" + sb);
        }
        return result;
    }




    /// <summary>
    /// Moves the event eventId onto the date and user of eventToRemoveId, then deletes the latter.
    /// It returns "ok" on success, a lock message, a double-booking message, or "ERROR".
    /// </summary>
    [WebMethod]
    public static string ReplaceEvent(string eventId, string eventToRemoveId)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        var sm = SchemaManager.Instance;


        var eventToMove = sm.RetriveEventWithRequestMapping(eventId);
        var eventToReplace = sm.RetriveEventWithRequestMapping(eventToRemoveId);

        // Either event being attested or having staff time stops the replacement before anything
        // is changed.
        if (eventToMove.IsAttested || eventToMove.HasStaffTime || eventToReplace.IsAttested ||  eventToReplace.HasStaffTime)
        {
            return "Passet är låst genom attestering eller tidrapportering och kan inte ersättas.";
        }

        // Both events must exist and belong to the same schema; otherwise the result is "ERROR".
        if (eventToMove != null && eventToReplace != null && eventToMove.FkSchemaId == eventToReplace.FkSchemaId)
        {
            // The repeater reference is emptied on the in-memory event before the double-booking
            // check.
            eventToMove.fkRepeaterEventId = "";
            //Perform actions

            string unFinishedMessage = "";
            string movingOnTopMessage = "";

            // Only the date parts are copied, so the double-booking check compares the moved event
            // against the replaced event's day.
            eventToMove.dateStart = eventToReplace.dateStart.Date;
            eventToMove.dateEnd = eventToReplace.dateEnd.Date;

            // unFinishedMessage and movingOnTopMessage are filled by IsDoubledBooked through ref
            // and decide the branch below.
            bool doubleBooked = sm.IsDoubledBooked(eventToMove, ref unFinishedMessage, ref movingOnTopMessage);

            //Noting stops us from flyttning here
            if (!doubleBooked || unFinishedMessage == eventToReplace.pkId)
            {
                // A clash is accepted when the event that IsDoubledBooked reports in
                // unFinishedMessage is the one being replaced, since it is deleted after the move.
                // The move uses the replaced event's full start time and user.
                if (EventDB.Instance.EventMove(eventToMove.pkId, eventToReplace.dateStart,  eventToReplace.FkUserId))
                {
                    //Now let's delete old event
                    sm.DeleteEvent(eventToReplace);

                    //Update Overtime
                    Overtime.DeleteOvertimeByEventId(eventToMove.pkId, eventToMove.FkUserId);
                    // After a successful move, the replaced event is deleted and the overtime rows
                    // of the moved event are removed.
                    var ok = sm.RetrieveEventWithAllInfo(eventToMove.pkId);
                    if (ok != null && ok.tblEventType.tblEventClass != null &&
                        ok.tblEventType.tblEventClass.FirstOrDefault() != null)
                    {
                        var firstOrDefault = ok.tblEventType.tblEventClass.FirstOrDefault();
                    }
                }
                else
                {
                    return "ERROR";
                }
            }
            else
            {
                // A double booking with a message from IsDoubledBooked returns that message; a
                // double booking without one returns "ERROR".
                if (!string.IsNullOrEmpty(movingOnTopMessage))
                {
                    return movingOnTopMessage;
                }
                return "ERROR";
            }
        }
        else
        {
            return "ERROR";
        }

        return "ok";
    }

    /// <summary>
    /// Moves the user's future events that need the given competence to the company's staff-needs
    /// user. The result is ID 1 only if every move returns "ok".
    /// </summary>
    [WebMethod]
    public static object MoveCompetenceEventsToNeed(string usrId, string competenceId)
    {
        List<tblEvent> events = CompetenceManager.ListFutureEventsWhereUserLacksCompetence(usrId, competenceId);

        // The target comes from the company of the first listed event, so every event in this call
        // goes to that one target.
        string moveToEventId = SchemaManager.Instance.GetStaffneedsUser(events[0].FKCompanyId);
        int moved = 0;

        foreach (tblEvent e in events)
        {
            DateTime date = e.dateStart;
            // Each event is passed with its start date as a short date string. For example, five
            // events with four "ok" results give moved 4 and the ID -1 reply.
            string result = MoveEvent(date.ToShortDateString(), e.pkId, moveToEventId, false, false, true);
            if (result == "ok")
                moved += 1;
        }

        if(moved == events.Count)
            return new { ID = 1, Msg = "Alla pass flyttades till rörligt behov" };
        else
            return new { ID = -1, Msg = "Alla pass kunde inte flyttas, kontrollera schemat." };
    }

    /// <summary>
    /// Does the same move for every user who has the event type on a future schema and lacks the
    /// competence. Any exception is logged and a generic ID -1 reply is returned.
    /// </summary>
    [WebMethod]
    public static object MoveCompetenceEventsToNeed_Bulk(string eventTypeId, string competenceId)
    {
        try
        {
            var sm = SchemaManager.Instance;
            List<string> usersWithEventOnSchemaId = CompetenceManager.ListUsersWithEventTypeOnFutureSchema(eventTypeId);
            List<string> usersWithoutCompetence = new List<string>();
            int count = 0;

            foreach (string userId in usersWithEventOnSchemaId)
            {
                List<tblUserCompetence> competences = CompetenceManager.ListUsersCompetences(userId);
                // Users with no competence rows at all are never added, so their events stay where
                // they are.
                if (competences.Any())
                {
                    // A user counts as lacking only when no row matches the competence id,
                    // compared as text, with hasCompetence true.
                    tblUserCompetence comp = competences.Find(x => x.fkCompetenceId.ToString() == competenceId && x.hasCompetence);
                    if (comp == null)
                    {
                        usersWithoutCompetence.Add(userId);
                    }
                }
            }

            foreach (string userId in usersWithoutCompetence)
            {
                List<string> events = sm.ListFutureEventsByEventTypeAndUser(userId, eventTypeId);
                // The target is taken from the current company, not from each event's company as
                // in the single-user version.
                string moveToEventId = SchemaManager.Instance.GetStaffneedsUser(IxbeDex.CurrentCompany.GetCompany().pkId);
                int moved = 0;

                foreach (string e in events)
                {
                    tblEvent evt = sm.RetriveEvent(e);
                    DateTime date = evt.dateStart;
                    string result = MoveEvent(date.ToShortDateString(), evt.pkId, moveToEventId, false, false, true);
                    if (result == "ok")
                        moved += 1;
                }

                // count counts users whose events were not all moved. One such user among many is
                // enough for the ID -1 reply.
                if (moved != events.Count)
                    count++;
            }

            if (count > 0)
                return new { ID = -1, Msg = "Alla pass kunde inte flyttas, kontrollera schemat." };
            else
                return new { ID = 1, Msg = "Alla pass flyttades till rörligt behov" };
        }
        catch (Exception e)
        {
            // The method name and both arguments are logged with the exception before the generic
            // reply is returned.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "MoveCompetenceEventsToNeed_Bulk", e,
                new object[] { eventTypeId, competenceId });

            return new { ID = -1, Msg = "Tekniskt fel. Ladda om sidan och försök igen" };
        }
    }

    /// <summary>
    /// Deletes the user's future events that need the given competence. It returns ID 1 only when
    /// DeleteEvent returns true for each one.
    /// </summary>
    [WebMethod]
    public static object DeleteCompetenceEvents(string usrId, string competenceId)
    {
        List<tblEvent> events = CompetenceManager.ListFutureEventsWhereUserLacksCompetence(usrId, competenceId);
        int deleted = 0;

        foreach (tblEvent e in events)
        {
            if (DeleteEvent(e.pkId))
                deleted += 1;
        }
        // An empty event list gives 0 == 0 and so the success reply.
        if (deleted == events.Count)
            return new { ID = 1, Msg = "Alla pass har tagits bort" };
        else
            return new { ID = -1, Msg = "Alla pass kunde inte tas bort, kontrollera schemat." };
    }

    /// <summary>
    /// Bulk delete for users holding the event type on a future schema. It uses the same competence
    /// test as the bulk move, so users with no competence rows are skipped.
    /// </summary>
    [WebMethod]
    public static object DeleteCompetenceEvents_Bulk(string eventTypeId, string competenceId)
    {
        try
        {
            var sm = Ixnerix.BusinessLogic.SchemaManager.Instance;
            List<string> usersWithEventOnSchemaId = CompetenceManager.ListUsersWithEventTypeOnFutureSchema(eventTypeId);
            List<string> usersWithoutCompetence = new List<string>();
            int count = 0;

            foreach (string userId in usersWithEventOnSchemaId)
            {
                List<tblUserCompetence> competences = CompetenceManager.ListUsersCompetences(userId);
                if (competences.Any())
                {
                    tblUserCompetence comp = competences.Find(x => x.fkCompetenceId.ToString() == competenceId && x.hasCompetence);
                    if (comp == null)
                    {
                        usersWithoutCompetence.Add(userId);
                    }
                }
            }

            foreach (string userId in usersWithoutCompetence)
            {
                List<string> events = sm.ListFutureEventsByEventTypeAndUser(userId, eventTypeId);
                int deleted = 0;

                foreach (string eventId in events)
                {
                    if (DeleteEvent(eventId))
                        deleted += 1;
                }

                // A user whose events were not all deleted adds one to count, and any non-zero
                // count gives the ID -1 reply.
                if (deleted != events.Count)
                    count++;
            }

            if (count > 0)
                return new { ID = -1, Msg = "Alla pass kunde inte tas bort, kontrollera schemat." };
            else
                return new { ID = 1, Msg = "Alla pass har tagits bort" };
        }
        catch (Exception e)
        {
            // The exception is logged with this method's name and both arguments, and a generic ID
            // -1 reply is returned.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "DeleteCompetenceEvents_Bulk", e,
                new object[] { eventTypeId, competenceId });

            return new { ID = -1, Msg = "Tekniskt fel. Ladda om sidan och försök igen" };
        }
    }
	#endregion
}
