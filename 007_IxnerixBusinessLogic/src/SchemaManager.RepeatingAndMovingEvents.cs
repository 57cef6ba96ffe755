/*
 * Turns schema repeaters into dated events, moves events between dates, users and schemas under
 * competence, double-booking and overstaff checks, writes shift hand-over messages to the event
 * log, and bulk-deletes or looks up events. The three repeater generators share one path: a week
 * passes only when the schema's IsPublicDate accepts its Monday, the repeater has no activation
 * for that Monday and its StartDate/EndDate span it, after which ActivateSchemaRepeater marks the
 * week and template events are copied into new events in that week. The two move methods clear the
 * event cache before changing anything, split a single copy off events whose Count exceeds one,
 * and delete request mappings only after their checks pass. Most methods catch exceptions, log
 * them through DBErrorLog with their arguments and return false, null, nothing or the list built
 * so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using Ixnerix.DataAccessLayer;
using System.Transactions;
using System.Globalization;
using Ixnerix.Common;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        /// <summary>
        /// Writes one Swedish log line about a shift hand-over: a request from the owner to
        /// requestTo when sendRequest is true, or requestTo's acceptance when it is false. Returns
        /// true once the line is handed to the event log, false when anything throws.
        /// </summary>
        public bool LogGiveEvent(tblEvent eventToLog, string eventOwner, string requestTo, bool sendRequest)
        {      
            try
            {
                string message;
                string mode = "";

                string shiftName = "";
                // A named event type adds its name and a comma as a prefix inside the parentheses;
                // with no type the parentheses start straight with the date.
                if ( eventToLog.tblEventType != null  &&  eventToLog.tblEventType.Name != "")
                {
                    shiftName = eventToLog.tblEventType.Name + ", ";
                }

                // Both texts end with "(shift, start date, start time-end time)", formatted with
                // the current culture; only the start date is printed, so a shift ending after
                // midnight still shows one date. Example: type "Day" from 08:00 to 16:00 gives
                // "(Day, <short date>, 08:00-16:00)".
                if (sendRequest)
                {
                    message = String.Format("{0} har har skickat en förfrågan till {1} om att ta över ett pass ({2}{3}, {4}-{5})", eventOwner, requestTo, shiftName, eventToLog.WorkStartDateTime.ToShortDateString(), eventToLog.WorkStartDateTime.ToShortTimeString(), eventToLog.WorkEndDateTime.ToShortTimeString());
                }
                else
                {
                    message = String.Format("{0} har accepterat att ta emot ett pass från {1} ({2}{3}, {4}-{5})", requestTo, eventOwner, shiftName, eventToLog.WorkStartDateTime.ToShortDateString(), eventToLog.WorkStartDateTime.ToShortTimeString(), eventToLog.WorkEndDateTime.ToShortTimeString());
                }

                // The mode is an empty string and both later arguments are null, so this entry is
                // not tied to a user or company; the in-app variant below fills them.
                Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogChange(message, mode, null, null);
                return true;

            }
            catch (Exception ex)
            {
                // Only requestTo and sendRequest are recorded with the exception; the event and
                // owner are not part of the logged arguments.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogGiveEvent", ex, new object[] { requestTo, sendRequest });
                return false;
            }
        }

        /// <summary>
        /// Builds the same two messages as LogGiveEvent but passes the event owner and the event
        /// type's company id to the log, so the entry is tied to them.
        /// </summary>
        public bool LogGiveEventInApp(tblEvent eventToLog, string eventOwner, string requestTo, bool sendRequest)
        {
            try
            {
                string message;
                string mode = "";

                string shiftName = "";
                if (eventToLog.tblEventType != null && eventToLog.tblEventType.Name != "")
                {
                    shiftName = eventToLog.tblEventType.Name + ", ";
                }

                if (sendRequest)
                {
                    message = String.Format("{0} har har skickat en förfrågan till {1} om att ta över ett pass ({2}{3}, {4}-{5})", eventOwner, requestTo, shiftName, eventToLog.WorkStartDateTime.ToShortDateString(), eventToLog.WorkStartDateTime.ToShortTimeString(), eventToLog.WorkEndDateTime.ToShortTimeString());
                }
                else
                {
                    message = String.Format("{0} har accepterat att ta emot ett pass från {1} ({2}{3}, {4}-{5})", requestTo, eventOwner, shiftName, eventToLog.WorkStartDateTime.ToShortDateString(), eventToLog.WorkStartDateTime.ToShortTimeString(), eventToLog.WorkEndDateTime.ToShortTimeString());
                }

                // Unlike the name prefix above, this reads tblEventType without a null test, so an
                // event with no type ends in the catch block and the method returns false without
                // logging the message.
                Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogChange(message, mode, eventOwner, eventToLog.tblEventType.FkCompanyId);
                return true;

            }
            catch (Exception ex)
            {
                // The error entry uses the label "LogGiveEvent", so failures from both logging
                // methods appear under one name.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogGiveEvent", ex, new object[] { requestTo, sendRequest });
                return false;
            }
        }

        /// <summary>
        /// Passes the id straight to the data layer; because any exception also returns false, a
        /// false result means either not repeating or the lookup failed.
        /// </summary>
        public bool CheckIfEventIsRepeating(string id)
        {
            try
            {
                return Ixnerix.DataAccessLayer.EventDB.Instance.CheckIfEventIsRepeating(id);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CheckIfEventIsRepeating", ex, new object[] { id });
                return false;
            }
        }

        /// <summary>
        /// Creates the repeating events for that whole week according to repeating event list
        /// for a particular schema.
        /// </summary>
        /// <param name="weekNr">The week number.</param>
        /// <param name="schema">The schema to use for repeated event.</param>
        /// <param name="dateMonday">The monday of the week given.</param>
        /// <param name="companyId">The company id.</param>
        public void CreateRepeatingEvents(int weekNr, tblSchema schema, DateTime dateMonday, string companyId)
        {
            // The whole generation runs inside one try block, so an exception from any repeater or
            // template stops the remaining ones; events already created stay.
            try
            {
                // Nothing is generated unless the schema's IsPublicDate accepts the given Monday.
                if (schema.IsPublicDate(dateMonday))
                {
                    // All repeaters of the schema are handled; a null list means there is nothing
                    // to generate.
                    List<tblSchemaRepeater> schemarrepeaterlist = GetSchemaRepeatersFromSchemaId(schema.pkId);
                    if (schemarrepeaterlist != null)
                    {
                        // EndDate must be strictly later than the Monday, so a repeater ending
                        // exactly on that Monday is dropped here.
                        schemarrepeaterlist = schemarrepeaterlist.Where(s => s.EndDate > dateMonday).ToList();
                        foreach (tblSchemaRepeater sc in schemarrepeaterlist)
                        {
                            // A nonzero count means this repeater was already activated for this
                            // Monday, so it is skipped; calling the method twice for the same week
                            // therefore creates its events only once.
                            int count = SchemaRepeaterActivationDB.Instance.GetCountOfActivatedSchemaRepeater(sc.pkId, dateMonday);
                            if (count == 0)
                            {
                                // The repeater must have started on or before the Monday; the
                                // EndDate test repeats the filter above.
                                if (sc.StartDate <= dateMonday && sc.EndDate > dateMonday)
                                {
                                    // Activation is recorded before any event is created; when it
                                    // returns false the repeater is skipped for this week. Once
                                    // activated, the week passes no later count check even if
                                    // event creation below fails.
                                    if (ActivateSchemaRepeater(sc.pkId, dateMonday))
                                    {
                                        // Template events are fetched per repeater, week and
                                        // company, with the repeater's type id cast to the
                                        // SchemaRepeaterTypes enum.
                                        List<tblEvent> repeaterlist = GetEventFromSchemaRepeaterId(sc, dateMonday, companyId, (Constants.SchemaRepeaterTypes)sc.tblSchemaRepeatingType.pkId);
                                        if (repeaterlist != null)
                                        {
                                            foreach (tblEvent eve in repeaterlist)
                                            {
                                                // nEventStart is derived from the Monday and the
                                                // template's dateStart by GetCurrentDayDate and
                                                // becomes start, end and original start of the new
                                                // event.
                                                DateTime nEventStart = GetCurrentDayDate(dateMonday, eve.dateStart);
                                                // A new event is needed only when no event is mapped
                                                // to this repeater and template for the derived
                                                // date, or the mapped one starts before this Monday
                                                // and so belongs to an earlier week.
                                                tblEvent nEvent = GetEventMappedToSchemaRepeaterEventNoEventType(sc.pkId, companyId, eve.pkId, nEventStart);
                                                if (nEvent == null || (nEvent != null && nEvent.dateStart < dateMonday))
                                                {
                                                    // Only starts later than the local DateTime.Now are
                                                    // created. Example: run on a Wednesday at noon, the
                                                    // Monday and Tuesday templates are skipped, yet the
                                                    // repeater is already activated for the week, so
                                                    // they are not created later.
                                                    if (nEventStart > DateTime.Now)
                                                    {
                                                        // The new event copies Body, orderBy and Subject;
                                                        // dateEnd equals dateStart, and type, schema and
                                                        // users are stub entities that carry only the
                                                        // template's ids.
                                                        tblEvent cEvent = new tblEvent();
                                                        cEvent.Body = eve.Body;
                                                        cEvent.orderBy = eve.orderBy;
                                                        cEvent.Subject = eve.Subject;
                                                        cEvent.dateStart = nEventStart;
                                                        cEvent.dateEnd = nEventStart;
                                                        cEvent.originalDateStart = nEventStart;
                                                        cEvent.fkSchemaRepeaterItemId = sc.pkId;
                                                        cEvent.tblEventType = new tblEventType { pkId = eve.FkEventTypeId };
                                                        cEvent.tblSchema = new tblSchema { pkId = eve.FkSchemaId };
                                                        cEvent.tblUsers = new tblUsers { pkId = eve.FkUserId };
                                                        // The creator is the template's user, not the person
                                                        // running the generation.
                                                        cEvent.tblUsersCreateBy = new tblUsers { pkId = eve.FkUserId };
                                                        cEvent.row = 0;
                                                        string id = "";
                                                        // Both the repeater id and the template id are
                                                        // stored, linking the new event to its source.
                                                        cEvent.fkRepeaterEventId = eve.pkId;
                                                        // The result and new id are not checked, so the loop
                                                        // goes on to the next template; only an exception
                                                        // stops the run.
                                                        CreateEvent(cEvent, ref id);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the method returns nothing, so the caller cannot tell
                // how far generation got.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateRepeatingEvents", ex, new object[] { weekNr, schema, dateMonday, companyId });
            }
        }

        /// <summary>
        /// Creates the repeating events for that whole week according to repeating event list
        /// for a particular schema.
        /// </summary>
        /// <param name="weekNr">The week number.</param>
        /// <param name="schema">The schema to use for repeated event.</param>
        /// <param name="dateMonday">The monday of the week given.</param>
        /// <param name="companyId">The company id.</param>
        public List<string[]> CreateRepeatingEventsWithFeedbackForSchemaRepeater(int weekNr, tblSchemaRepeater schemaRep, tblSchema schema, DateTime dateMonday, string companyId)
        {
            // Each entry is a two-string array: the display text and "true" when it describes an
            // error or "false" on success. The list is returned even after an exception, holding
            // the lines built so far.
            List<string[]> rslist = new List<string[]>();
            try
            {
                if (schema.IsPublicDate(dateMonday))
                {
                    // Works on one repeater given by the caller instead of all repeaters of the
                    // schema, with the same activation gate for the Monday.
                    int count = SchemaRepeaterActivationDB.Instance.GetCountOfActivatedSchemaRepeater(schemaRep.pkId, dateMonday);
                    if (count == 0)
                    {
                        // There is no earlier EndDate filter in this method; this range test alone
                        // keeps the Monday inside StartDate and before EndDate.
                        if (schemaRep.StartDate <= dateMonday && schemaRep.EndDate > dateMonday)
                        {
                            if (ActivateSchemaRepeater(schemaRep.pkId, dateMonday))
                            {
                                List<tblEvent> repeaterlist = GetEventFromSchemaRepeaterId(schemaRep, dateMonday, companyId, (Constants.SchemaRepeaterTypes)schemaRep.tblSchemaRepeatingType.pkId);
                                if (repeaterlist != null)
                                {
                                    foreach (tblEvent eve in repeaterlist)
                                    {
                                        DateTime nEventStart = GetCurrentDayDate(dateMonday, eve.dateStart);
                                        // This variant looks up the existing event with
                                        // GetEventMappedToSchemaRepeaterEvent, while the other two
                                        // generators use the NoEventType lookup.
                                        tblEvent nEvent = GetEventMappedToSchemaRepeaterEvent(schemaRep.pkId, companyId, eve.pkId, nEventStart);
                                        if (nEvent == null || (nEvent != null && nEvent.dateStart < dateMonday))
                                        {
                                            if (nEventStart > DateTime.Now)
                                            {
                                                string errorMessage = "";
                                                tblEvent cEvent = new tblEvent();
                                                cEvent.Body = eve.Body;
                                                cEvent.orderBy = eve.orderBy;
                                                cEvent.Subject = eve.Subject;
                                                cEvent.dateStart = nEventStart;
                                                cEvent.dateEnd = nEventStart;
                                                cEvent.originalDateStart = nEventStart;
                                                cEvent.fkSchemaRepeaterItemId = schemaRep.pkId;
                                                cEvent.tblEventType = new tblEventType { pkId = eve.FkEventTypeId };
                                                cEvent.tblSchema = new tblSchema { pkId = eve.FkSchemaId };
                                                cEvent.tblUsers = new tblUsers { pkId = eve.FkUserId };
                                                cEvent.tblUsersCreateBy = new tblUsers { pkId = eve.FkUserId };
                                                cEvent.row = 0;
                                                string id = "";
                                                cEvent.fkRepeaterEventId = eve.pkId;
                                                // This overload reports its problem through
                                                // errorMessage; an empty message counts as success.
                                                CreateEvent(cEvent, ref id, ref errorMessage);
                                                if (string.IsNullOrEmpty(errorMessage))
                                                {
                                                    //Do not display error message if operation is successfull
                                                    string text_suc = nEventStart.ToShortDateString() + " " + eve.tblEventType.DisplayDateLableAndName;
                                                    text_suc += " - " + eve.tblUsers.FullName;
                                                    rslist.Add(new string[] { text_suc, "false" });
                                                }
                                                else
                                                {
                                                    // A fixed double-booking tail, including its <br/>,
                                                    // is cut from the message so the line stays short;
                                                    // other error texts pass through unchanged.
                                                    string text_err = nEventStart.ToShortDateString() + " " + errorMessage.Replace(" med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", "");
                                                    text_err += " - " + eve.tblUsers.FullName;
                                                    rslist.Add(new string[] { text_err, "true" });
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The entry is labelled "CreateRepeatingEvents" and records the schema but not the
                // repeater.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateRepeatingEvents", ex, new object[] { weekNr, schema, dateMonday, companyId });
            }
            return rslist;
        }

        /// <summary>
        /// Creates the repeating events for a given date range (weeknumber always interact with mondays)
        /// For a particular schema.
        /// </summary>
        /// <param name="startDate">The start date of the date range.</param>
        /// <param name="endDate">The end date of the date range.</param>
        /// <param name="schemaRep">The schema repeater whose events have to be used to repeat events with.</param>
        /// <param name="schema">The schema in which repeating events have to be created.</param>
        /// <param name="companyId">The company id.</param>
        public List<string[]> CreateRepeatingEventsWithFeedbackForSchemaRepeaterAndDateRange(DateTime startDate, DateTime endDate, tblSchemaRepeater schemaRep, tblSchema schema, string companyId)
        {
            List<string[]> rslist = new List<string[]>();
            // Week number under the current culture's calendar with weeks starting Monday and the
            // first week holding at least four days of the new year; it is only advanced and
            // logged, not used for generation.
            int weekNr = Convert.ToInt32(CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(startDate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString());
            int originalWeekNr = weekNr;
            // startDate is used as given, not moved to a Monday, so the caller must pass a Monday
            // for the weekly dates to line up.
            DateTime dateMonday = startDate;
            try
            {
                UserManger um = new UserManger();
                // retrieve list of user ids for the schema repeater.
                List<tblUsers> userlist = um.GetUserListFromSchemaRepeaterId(schemaRep.pkId, companyId).ToList();
                // retrieve list of events from id
                List<tblEvent> initialrepeaterEvents = EventDB.Instance.GetEventFromSchemaRepeaterId(schemaRep.pkId, companyId, schemaRep.tblSchemaRepeatingType.pkId).ToList(); ;

                weekNr = originalWeekNr;
                int count = 1;
                // A do-while loop, so the first week runs even when endDate is not after
                // startDate. Example: endDate 15 days after startDate gives weeks at +0, +7 and
                // +14 days; at +21 the test fails.
                do
                {
                    if (schema.IsPublicDate(dateMonday))
                    {
                        // The week's events are built from the cached users and templates before
                        // the activation check, so they are computed even for weeks that are then
                        // skipped.
                        List<tblEvent> repeaterlist = GetRepeatingEventsFromSchemaRepeaterListAndRepeaterUserList(userlist, initialrepeaterEvents, schemaRep, dateMonday, companyId, (Constants.SchemaRepeaterTypes)schemaRep.tblSchemaRepeatingType.pkId);
                        // Same gate as the single-week methods: an activated repeater, or a Monday
                        // outside StartDate to EndDate, produces nothing for that week.
                        int scount = SchemaRepeaterActivationDB.Instance.GetCountOfActivatedSchemaRepeater(schemaRep.pkId, dateMonday);
                        if (scount == 0)
                        {
                            if (schemaRep.StartDate <= dateMonday && schemaRep.EndDate > dateMonday)
                            {
                                if (ActivateSchemaRepeater(schemaRep.pkId, dateMonday))
                                {
                                    if (repeaterlist != null)
                                    {
                                        foreach (tblEvent eve in repeaterlist)
                                        {
                                            DateTime nEventStart = GetCurrentDayDate(dateMonday, eve.dateStart);
                                            // The derived start is checked against events already
                                            // mapped to this repeater and template, as in
                                            // CreateRepeatingEvents.
                                            tblEvent nEvent = GetEventMappedToSchemaRepeaterEventNoEventType(schemaRep.pkId, companyId, eve.pkId, nEventStart);
                                            if (nEvent == null || (nEvent != null && nEvent.dateStart < dateMonday))
                                            {
                                                if (nEventStart > DateTime.Now)
                                                {
                                                    string errorMessage = "";
                                                    tblEvent cEvent = new tblEvent();
                                                    cEvent.Body = eve.Body;
                                                    cEvent.orderBy = eve.orderBy;
                                                    cEvent.Subject = eve.Subject;
                                                    cEvent.dateStart = nEventStart;
                                                    cEvent.dateEnd = nEventStart;
                                                    cEvent.originalDateStart = nEventStart;
                                                    cEvent.fkSchemaRepeaterItemId = schemaRep.pkId;
                                                    // When the template's event type is loaded its
                                                    // TimeStart and TimeEnd go into the stub as well;
                                                    // otherwise the stub carries only the type id.
                                                    if (eve.tblEventType != null)
                                                    {
                                                        cEvent.tblEventType = new tblEventType { pkId = eve.FkEventTypeId, TimeStart = eve.tblEventType.TimeStart, TimeEnd = eve.tblEventType.TimeEnd };
                                                    }
                                                    else
                                                    {
                                                        cEvent.tblEventType = new tblEventType { pkId = eve.FkEventTypeId };
                                                    }
                                                    cEvent.tblSchema = new tblSchema { pkId = eve.FkSchemaId };
                                                    cEvent.tblUsers = new tblUsers { pkId = eve.FkUserId };
                                                    cEvent.tblUsersCreateBy = new tblUsers { pkId = eve.FkUserId };
                                                    cEvent.row = 0;
                                                    string id = "";
                                                    cEvent.fkRepeaterEventId = eve.pkId;
                                                    CreateEvent(cEvent, ref id, ref errorMessage);
                                                    if (string.IsNullOrEmpty(errorMessage))
                                                    {
                                                        //Do not display error message if operation is successfull
                                                        string text_suc = nEventStart.ToShortDateString() + " " + (eve.tblEventType != null ? eve.tblEventType.DisplayDateLableAndName : "");
                                                        text_suc += " - " + eve.tblUsers.FullName;
                                                        rslist.Add(new string[] { text_suc, "false" });
                                                    }
                                                    else
                                                    {
                                                        string text_err = nEventStart.ToShortDateString() + " " + errorMessage.Replace(" med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", "");
                                                        text_err += " - " + eve.tblUsers.FullName;
                                                        rslist.Add(new string[] { text_err, "true" });
                                                    }
                                                }
                                            }
                                            count++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Moves to the next Monday; the loop condition compares this new date with
                    // endDate.
                    weekNr++;
                    dateMonday = dateMonday.AddDays(7);
                } while (dateMonday < endDate);
            }
            catch (Exception ex)
            {
                // The logged weekNr and dateMonday are those of the week that failed; earlier
                // weeks' lines remain in the returned list.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateRepeatingEvents", ex, new object[] { weekNr, schema, dateMonday, companyId });
            }
            return rslist;
        }

        /// <summary>
        /// Switches the user id of the first event, with the second event id.
        /// </summary>
        /// <param name="firstEventId">The first event id.</param>
        /// <param name="secondEventId">The second event id.</param>
        /// <returns></returns>
        public bool EventSwitchBetweenUsers(string firstEventId, string secondEventId)
        {
            // The cache is cleared before the data call, so even a failed switch empties it;
            // exceptions are not caught here.
            DeleteCacheEvent();
            return EventDB.Instance.EventSwitchBetweenUsers(firstEventId, secondEventId);
        }

        /// <summary>
        /// Change user Id for an event
        /// </summary>
        /// <param name="firstEventId">The id of the event whose userid has to be changed.</param>
        /// <param name="secondEventId">The user pkid.</param>
        /// <returns></returns>
        public bool EventChangeUser(string firstEventId, string secondEventId)
        {
            // Per its parameter doc, the second argument is a user pkId, not an event id; the
            // cache is cleared first and exceptions reach the caller.
            DeleteCacheEvent();
            return EventDB.Instance.EventChangeUser(firstEventId, secondEventId);
        }

        /// <summary>
        /// Removes the event schema repeater fk from an event.
        /// </summary>
        /// <param name="eventId">The id of the event.</param>
        /// <returns></returns>
        public bool RemoveEventSchemaRepeaterFK(string eventId)
        {
            // Same pattern: clear the event cache, then let the data layer do the update and
            // return its flag.
            DeleteCacheEvent();
            return EventDB.Instance.RemoveEventSchemaRepeaterFK(eventId);
        }

        /// <summary>
        /// Removes the event fk original need event id from an event.
        /// </summary>
        /// <param name="eventId">The id of the event.</param>
        /// <returns></returns>
        public bool RemoveEventfkOriginalNeedEventId(string eventId)
        {
            // Same pattern as the method above, for the original need event link.
            DeleteCacheEvent();
            return EventDB.Instance.RemoveEventfkOriginalNeedEventId(eventId);
        }

        /// <summary>
        /// Gets the staffneeds user.
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public string GetStaffneedsUser(string companyId)
        {
            // Only forwards to CurrentStaffNeedsDynamicUser with the company id.
            string userId = CurrentStaffNeedsDynamicUser(companyId);
            return userId;
        }

        /// <summary>
        /// Moves the event to a new date / user.
        /// </summary>
        /// <param name="eventId">The event to move.</param>
        /// <param name="date">The new date to move event to</param>
        /// <param name="userId">The new user to whom event has to be assigned.</param>
        /// <returns></returns>
        public string EventMove(string eventId, DateTime date, string userId, ref string doubleBookingText, bool doubleBookCheck = true)
        {
            // The overstaff text filled by the double-booking check stays local; only
            // doubleBookingText reaches the caller.
            string overstaffedText = "";
            // The event is loaded with its request mappings; there is no try block, so a missing
            // event or schema throws to the caller.
            tblEvent cEvent = RetriveEventWithRequestMapping(eventId);
            bool overbemannedSchema = GetSchema(cEvent.FkSchemaId).OverbemannaSchema;
            string oldFkUserId = cEvent.FkUserId;
            DeleteCacheEvent();
            // The new user is set on the loaded entity through its Entity Framework key before
            // either branch, so both the split copy and the in-place move carry it.
            cEvent.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
            // Count above one means the event stands for several identical slots. Example: Count 3
            // moved to a new date gives a new event with Count 1 and leaves the original with
            // Count 2.
            if (cEvent.Count > 1)
            {
                // if count is > 1, then only duplicate and decrease count to one.
                tblEvent cEventDuplicate = Ixnerix.DataAccessLayer.Util.CloneEntity(cEvent);
                cEventDuplicate.Count = 1;
                cEventDuplicate.dateStart = date;
                cEventDuplicate.dateEnd = date;
                // The id is cleared so the clone is stored as a new row; CreateEvent returns its
                // id through id.
                cEventDuplicate.pkId = "";
                string id = "";
                if (EventDB.Instance.CreateEvent(cEventDuplicate, ref id))
                {
                    // The stored copy is reloaded so the double-booking check sees it as saved.
                    cEventDuplicate = RetriveEvent(id);

                    // Competence is tested on the original event with the new user key, while the
                    // double-booking test below uses the stored copy at its new date.
                    if (CheckEventRequirements(cEvent, ref doubleBookingText))
                    {
                        // IsDoubledBooked runs before doubleBookCheck is read, so even with
                        // checking off it may fill doubleBookingText although the move goes on.
                        if (!IsDoubledBooked(cEventDuplicate, ref overstaffedText, ref doubleBookingText) || !doubleBookCheck)
                        {
                            // The original loses one slot only after both checks pass, and is
                            // saved at once.
                            cEvent.Count--;
                            EventDB.Instance.UpdateEvent(cEvent);

                            /// Delete the mappings (Accepted requests), if any new move is made
                            if (cEvent.tblRequestEventMapping != null && cEvent.tblRequestEventMapping.Any())
                            {
                                // Only mappings of the user receiving the slot are deleted; other
                                // users' mappings stay on the original, which still has slots
                                // left. Each deletion clears the cached mapping entries for this
                                // event.
                                foreach (tblRequestEventMapping map in cEvent.tblRequestEventMapping.Where(x => x.tblUsers.pkId == userId).ToList())
                                {
                                    if (RequestEventMappingDB.Instance.DeleteRequestEventMapping(map))
                                    {
                                        CacheManager.DeleteCacheStartsWith("RetriveEventWithRequestMapping_" + Util.CompanyId() + "_" + eventId);
                                    }
                                }
                            }

                            // If the final move fails, null is returned while the decrement and
                            // the copy stay saved.
                            if (EventDB.Instance.EventMove(cEventDuplicate.pkId, date, userId))
                            {
                                return cEventDuplicate.pkId;
                            }
                            return null;
                        }
                    }
                    // Remove the event created bcz the limit is exceeded.
                    EventDB.Instance.DeleteEvent(cEventDuplicate);
                    return null;
                }
                // Creating the copy failed; nothing but the cache was changed.
                return null;
            }
            
            // if count is 1, then just move it to a different date.
            cEvent.dateStart = date.Date;
            cEvent.dateEnd = date.Date;
            // Same checks as the split path, now run on the event itself at its new date.
            if (CheckEventRequirements(cEvent, ref doubleBookingText))
            {
                if (!IsDoubledBooked(cEvent, ref overstaffedText, ref doubleBookingText) || !doubleBookCheck)
                {
                    // The mappings are deleted only once the checks have passed, so a refused
                    // move keeps its requests.
                    if (cEvent.tblRequestEventMapping != null && cEvent.tblRequestEventMapping.Count() > 0)
                    {
                        List<tblRequestEventMapping> deletemappinglist = cEvent.tblRequestEventMapping.Where(x => x.tblUsers.pkId == userId).ToList();
                        // With Count 1 every request mapping is deleted: the other users'
                        // mappings are added to userId's, so each mapping is deleted once.
                        if (cEvent.Count == 1)
                        {
                            deletemappinglist.AddRange(cEvent.tblRequestEventMapping.Where(x => x.tblUsers.pkId != userId));
                        }
                        if (deletemappinglist != null)
                        {
                            foreach (tblRequestEventMapping map in deletemappinglist)
                            {
                                if (RequestEventMappingDB.Instance.DeleteRequestEventMapping(map))
                                {
                                    CacheManager.DeleteCacheStartsWith("RetriveEventWithRequestMapping_" + Util.CompanyId() + "_" + eventId);
                                }
                            }
                        }
                    }
                    // The database move receives date with its time part; on success the same
                    // event id comes back.
                    if (EventDB.Instance.EventMove(cEvent.pkId, date, userId))
                    {
                        return cEvent.pkId;
                    }
                }
            }
            // Null covers every refusal or failure; doubleBookingText, when filled, tells the
            // caller why.
            return null;
        }

        /// <summary>
        /// Moves an event, or one slot of it, to another schema under the given user, with the
        /// target schema's overstaff rule; returns the database move's result, or false on refusal
        /// or error. errorText stays local, while overstaffedText is returned.
        /// </summary>
        public bool EventMoveToAnotherSchema(tblEvent currEvent, string schemaId, ref string overstaffedText, string userId)
        {
            try
            {
                string errorText = "";
                // This value is read from the target schema. When it is true, the overstaff result
                // is ignored.
                bool overbemannedSchema = GetSchema(schemaId).OverbemannaSchema;
                // The cache is cleared before any change, so even a refused move empties it.
                DeleteCacheEvent();
                currEvent.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
                if (currEvent.Count > 1)
                {
                    // if count is > 1, then only duplicate and decrease count to one.
                    tblEvent cEventDuplicate = Ixnerix.DataAccessLayer.Util.CloneEntity(currEvent);
                    // The copy keeps the original dates and gets the target schema id; only the
                    // schema and user change.
                    cEventDuplicate.Count = 1;
                    cEventDuplicate.FkSchemaId = schemaId;
                    cEventDuplicate.pkId = "";
                    string id = "";
                    // A failed insert returns false before the original is touched.
                    if (!EventDB.Instance.CreateEvent(cEventDuplicate, ref id))
                    {
                        return false;
                    }
                    cEventDuplicate = RetriveEvent(id);

                    // IsNotOverstaffed runs first, so overstaffedText can be filled even when the
                    // target schema's setting lets the move go through.
                    if ((IsNotOverstaffed(cEventDuplicate, ref errorText, ref overstaffedText) || overbemannedSchema))
                    {
                        // One slot leaves the original only after the check passes; the update is
                        // saved at once.
                        currEvent.Count--;
                        EventDB.Instance.UpdateEvent(currEvent);

                        /// Delete the available / requested mappings, if any move is made to another schema (current schema other user)
                        /// Accepted mappings are retained to show the accepted event.
                        if (currEvent.tblRequestEventMapping != null && currEvent.tblRequestEventMapping.Any())
                        {
                            // The filter is the reverse of EventMove's split path: mappings of
                            // users other than userId are deleted and the receiving user's stay.
                            List<tblRequestEventMapping> deletemappinglist = currEvent.tblRequestEventMapping.Where(x => x.tblUsers.pkId != userId).ToList();
                            if (deletemappinglist != null)
                            {
                                foreach (tblRequestEventMapping map in deletemappinglist)
                                {
                                    if (RequestEventMappingDB.Instance.DeleteRequestEventMapping(map))
                                    {
                                        CacheManager.DeleteCacheStartsWith("RetriveEventWithRequestMapping_" + Util.CompanyId() + "_" + currEvent.pkId);
                                    }
                                }
                            }
                        }
                        // The copy's move to the schema decides the result; the decrement above is
                        // already saved either way.
                        return EventDB.Instance.EventMoveToAnotherSchema(cEventDuplicate.pkId, schemaId);
                    }
                    // Remove the event created bcz the limit is exceeded.
                    EventDB.Instance.DeleteEvent(cEventDuplicate);
                    return false;
                }
                // if count is 1, then just move it to a another user.
                currEvent.FkSchemaId = schemaId;
                if (IsNotOverstaffed(currEvent, ref errorText, ref overstaffedText) || overbemannedSchema)
                {
                    // The mappings are deleted only once the overstaff check has passed, so a
                    // refused move keeps its requests.
                    if (currEvent.tblRequestEventMapping != null && currEvent.tblRequestEventMapping.Any())
                    {
                        // Starts with the receiving user's mappings; the Count test below decides
                        // whether the others join them.
                        List<tblRequestEventMapping> deletemappinglist = currEvent.tblRequestEventMapping.Where(x => x.tblUsers.pkId == userId).ToList();
                        if (currEvent.Count == 1)
                        {
                            // With Count 1 every mapping is removed: the other users' mappings
                            // are added to userId's, so each mapping is deleted once.
                            deletemappinglist.AddRange(currEvent.tblRequestEventMapping.Where(x => x.tblUsers.pkId != userId));
                        }
                        foreach (tblRequestEventMapping map in deletemappinglist)
                        {
                            if (RequestEventMappingDB.Instance.DeleteRequestEventMapping(map))
                            {
                                CacheManager.DeleteCacheStartsWith("RetriveEventWithRequestMapping_" + Util.CompanyId() + "_" + currEvent.pkId);
                            }
                        }
                    }
                    // The result comes from the database move; on false the mappings deleted above
                    // stay deleted.
                    return EventDB.Instance.EventMoveToAnotherSchema(currEvent.pkId, schemaId);
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing target schema, is logged with the arguments
                // and reported as false.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "EventMoveToAnotherSchema", ex, new object[] { currEvent, schemaId, overstaffedText, userId });
                return false;
            }
        }

        /// <summary>
        /// Deletes all selected events.
        /// </summary>
        /// <param name="periodStart">The period start.</param>
        /// <param name="periodEnd">The period end.</param>
        /// <param name="userIds">The user ids.</param>
        /// <param name="eventIds">The event ids.</param>
        /// <returns></returns>
        public bool DeleteAllSelectedEvents(DateTime periodStart, DateTime periodEnd, string[] userIds, string[] eventIds, string currentUserPkId, string currentSchema)
        {
            // The data layer returns the matching events and each one goes through DeleteEvent
            // here; an exception stops the loop, keeps earlier deletions and returns false.
            try
            {
                DeleteCacheEvent();
                EventDB db = EventDB.Instance;
                foreach (tblEvent item in db.DeleteAllSelectedEvents(periodStart, periodEnd, userIds, eventIds, currentSchema))
                {
                    DeleteEvent(item);
                }
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "DeleteAllSelectedEvents", ex, new object[] { periodStart, periodEnd, userIds, eventIds });
                return false;
            }
        }

        /// <summary>
        /// Same pattern as DeleteAllSelectedEvents, selecting by the customEvents flag instead of
        /// an id list; errors are logged under the "DeleteAllSelectedEvents" label.
        /// </summary>
        public bool DeleteAllCustomEvents(DateTime periodStart, DateTime periodEnd, string[] userIds, bool customEvents, string currentUserPkId, string currentSchema)
        {
            try
            {
                DeleteCacheEvent();
                EventDB db = EventDB.Instance;
                foreach (tblEvent item in db.DeleteAllCustomEvents(periodStart, periodEnd, userIds, customEvents, currentSchema))
                {
                    DeleteEvent(item);
                }
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "DeleteAllSelectedEvents", ex, new object[] { periodStart, periodEnd, userIds, customEvents });
                return false;
            }
        }

        /// <summary>
        /// Retrieves the repeated event list.
        /// </summary>
        /// <param name="eventId">The contains the id of the event.</param>
        /// <returns></returns>
        public List<tblEvent> RetrieveRepeatedEventList(string eventId)
        {
            // Loads the event and returns every event with the same fkSchemaRepeaterItemId; a
            // missing event throws and the method returns null, so null means failure, not an
            // empty result.
            try
            {
                EventDB db = EventDB.Instance;
                tblEvent Event = db.RetriveEvent(eventId);
                return db.GetEventsFromSchemaRepeaterId(Event.fkSchemaRepeaterItemId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "DeleteAllSelectedEvents", ex, new object[] { eventId });
                return null;
            }
        }

        /// <summary>
        /// Retrieves the repeater event list from current event date.
        /// </summary>
        /// <param name="eventId">The contains the id of the event.</param>
        /// <returns></returns>
        public List<tblEvent> RetrieveRepeaterEventListFromCurrentEventDate(string eventId)
        {
            // Like the method above, but the lookup also takes the event's dateStart; failures
            // return null and log under the "DeleteAllSelectedEvents" label.
            try
            {
                EventDB db = EventDB.Instance;
                tblEvent Event = db.RetriveEvent(eventId);
                return db.GetEventsFromSchemaRepeaterIdAndDate(Event.fkSchemaRepeaterItemId, Event.dateStart);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "DeleteAllSelectedEvents", ex, new object[] { eventId });
                return null;
            }
        }

        /// <summary>
        /// Checks the if conditions for event has to be saved.
        /// All events have to be having proper requirement. 
        /// </summary>
        /// <param name="cEvent">The event to check.</param>
        /// <param name="deniedText">The error text as to why event cannot be assigned to user.</param>
        /// <param name="cUser">The current user</param>
        /// <param name="eventTypeId">The current event typeId</param>
        /// <returns></returns>
        public bool CheckEventRequirements(tblEvent cEvent, ref string deniedText, tblUsers cUser = null, string eventTypeId = null)
        {
            // Answers whether the event's user may hold the event: users with a negative level
            // pass at once, all others go through the competence check.
            try
            {
                // Without a passed user, the event's FkUserId is loaded through RetriveUser; a
                // null result then throws at UserLevel and the method returns false.
                if (cUser == null)
                {
                    cUser = um.RetriveUser(cEvent.FkUserId);
                }
                if (cUser.UserLevel < 0)
                {
                    // users with a negative user level need no checks.
                    return true;
                }

                // deniedText is filled only by the competence check; eventTypeId is passed on
                // unchanged and may be null.
                return CompetenceManager.UserHasEventCompetence(cEvent, cUser, eventTypeId, ref deniedText);

            }
            catch (Exception ex)
            {
                // A failure counts as not meeting the requirements, so a move relying on this
                // check is refused.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CheckEventRequirements", ex, new object[] { cEvent.pkId });
                return false;
            }
        }

    }
}
