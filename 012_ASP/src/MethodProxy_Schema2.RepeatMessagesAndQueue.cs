/*
 * Static web methods for a schedule page, called from browser script. They parse string arguments,
 * call SchemaManager or SchemaMessageManager, and turn the outcome into a status string, a bool, a
 * message object or an anonymous result. Repeating events, event copying and moving fill
 * per-category conflict lists by ref. These lists then go to the Create...ReturnObject helpers,
 * which sort each list by start date and flatten every event into date, description and user
 * strings. The current user comes from IxbeDex.CurrentUser and the schema from CurrentState, so
 * each method relies on the session. Most methods catch exceptions, log them through DBErrorLog,
 * and return false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Globalization;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using System.Linq;
using IxbeDex;
using System.Transactions;
using Ixnerix.Common;
using System.Web.UI;

/// <summary>
/// browser methodproxy scheman version
/// </summary>
public partial class MethodProxy_Schema2 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Create return object for repeater
    /// </summary>
    /// <param name="returnObject">object to create from</param>
    /// <param name="doubleBookedEvents">double booked events to add to return object</param>
    /// <param name="overstaffedEvents">overstaffed events to add to return object</param>
    /// <param name="schemaHourLimitedEvents">hour limited events to add to return object</param>
    /// <param name="competenceEvents">competence events list to return to client</param>
    /// <returns>the returnobject with events incorported</returns>
    public static RepeaterReturnObject CreateDoubleBookedOverstaffedReturnObject(RepeaterReturnObject returnObject, List<tblEvent> doubleBookedEvents, List<tblEvent> overstaffedEvents, List<tblEvent> schemaHourLimitedEvents, List<tblEvent> competenceEvents)
    {
            // A list that is empty leaves DoubleBooked as the caller set it. The other three lists
            // are also allowed to be null, which skips their property.
            if (doubleBookedEvents.Count > 0)
            {
                //Order list by date first
                doubleBookedEvents = (from e in doubleBookedEvents
                                      orderby e.dateStart
                                      select e).ToList();

                List<DoubleBookEventList> newList = new List<DoubleBookEventList>();

                foreach (tblEvent e in doubleBookedEvents)
                {
                    string user;
                    // Shows the related user's full name when it is loaded and non-empty;
                    // otherwise it falls back to the raw user key so the row is never blank.
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    // ToShortDateString formats with the current thread culture, so the client
                    // gets the date in the server's culture and not in ISO form.
                    String date = e.dateStart.ToShortDateString();
                    // tblEventType is read without a check, so every event passed in needs its
                    // event type loaded or this line throws.
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new DoubleBookEventList() { date = date, desc = desc, user = user });
                }
                returnObject.DoubleBooked = newList;
            }

            // Same projection as above: sort by dateStart, then map to date/desc/user. Only the
            // result type and the target property differ.
            if (overstaffedEvents != null && overstaffedEvents.Count > 0)
            {
                overstaffedEvents = (from e in overstaffedEvents
                                     orderby e.dateStart
                                     select e).ToList();

                List<OverstaffedEventList> newList = new List<OverstaffedEventList>();
                foreach (tblEvent e in overstaffedEvents)
                {
                    string user;
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    String date = e.dateStart.ToShortDateString();
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new OverstaffedEventList() { date = date, desc = desc, user = user });
                }
                returnObject.Overstaffed = newList;
            }
            
            // Hour-limited events go into HoursLimited. Callers in this document pass null here,
            // so the property stays unset for them.
            if (schemaHourLimitedEvents != null && schemaHourLimitedEvents.Count > 0)
            {
                schemaHourLimitedEvents = (from e in schemaHourLimitedEvents
                                           orderby e.dateStart
                                           select e).ToList();
                List<ShemaHourLimitedEventsList> newList = new List<ShemaHourLimitedEventsList>();
                foreach (tblEvent e in schemaHourLimitedEvents)
                {
                    string user;
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    String date = e.dateStart.ToShortDateString();
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new ShemaHourLimitedEventsList() { date = date, desc = desc, user = user });
                }
                returnObject.HoursLimited = newList;
            }

            // Competence conflicts are filled only by CopyEventsForUserAndPeriod, which passes its
            // ref-filled competence list.
            if (competenceEvents != null && competenceEvents.Count > 0)
            {
                competenceEvents = (from e in competenceEvents
                                    orderby e.dateStart
                                    select e).ToList();
                List<CompetenceEventsList> newList = new List<CompetenceEventsList>();
                foreach (tblEvent e in competenceEvents)
                {
                    string user;
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    String date = e.dateStart.ToShortDateString();
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new CompetenceEventsList() { date = date, desc = desc, user = user });
                }
                returnObject.Competence = newList;
            }
            return returnObject;
    }

    /// <summary>
    /// Builds the result of a move-to-user action with the same sort-then-flatten pattern, but for
    /// double-booked, overtime, absence and competence lists. Each non-empty list replaces the
    /// matching property on returnObject, and the same object is returned.
    /// </summary>
    public static MoveEventsToUserReturnObject CreateMoveEventsToUserReturnObject(MoveEventsToUserReturnObject returnObject, List<tblEvent> doubleBookedEvents, List<tblEvent> overtimEvents, List<tblEvent> absenceEvents, List<tblEvent> competenceEvents)
    {
            if (doubleBookedEvents.Count > 0)
            {
                //Order list by date first
                doubleBookedEvents = (from e in doubleBookedEvents
                                      orderby e.dateStart
                                      select e).ToList();

                // Entries keep the dateStart order from the query above, so the client shows
                // conflicts chronologically.
                List<DoubleBookEventList> newList = new List<DoubleBookEventList>();

                foreach (tblEvent e in doubleBookedEvents)
                {

                    string user;
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    String date = e.dateStart.ToShortDateString();
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new DoubleBookEventList() { date = date, desc = desc, user = user });
                }

                returnObject.DoubleBooked = newList;
            }

            // Overtime events map to OvertimeEventList; null or empty leaves Overtime untouched.
            if (overtimEvents != null && overtimEvents.Count > 0)
            {
                overtimEvents = (from e in overtimEvents
                                 orderby e.dateStart
                                 select e).ToList();

                List<OvertimeEventList> newList = new List<OvertimeEventList>();
                foreach (tblEvent e in overtimEvents)
                {
                    string user;
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    String date = e.dateStart.ToShortDateString();
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new OvertimeEventList() { date = date, desc = desc, user = user });
                }
                returnObject.Overtime = newList;
            }
            // Absence events map to AbsenceEventsList; null or empty leaves Absence untouched.
            if (absenceEvents != null && absenceEvents.Count > 0)
            {
                absenceEvents = (from e in absenceEvents
                                 orderby e.dateStart
                                 select e).ToList();
                List<AbsenceEventsList> newList = new List<AbsenceEventsList>();
                foreach (tblEvent e in absenceEvents)
                {
                    string user;
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    String date = e.dateStart.ToShortDateString();
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new AbsenceEventsList() { date = date, desc = desc, user = user });
                }
                returnObject.Absence = newList;
            }
            // Competence events map to CompetenceEventsList, as in the repeater variant.
            if (competenceEvents != null && competenceEvents.Count > 0)
            {
                competenceEvents = (from e in competenceEvents
                                    orderby e.dateStart
                                    select e).ToList();
                List<CompetenceEventsList> newList = new List<CompetenceEventsList>();
                foreach (tblEvent e in competenceEvents)
                {
                    string user;
                    if (e.tblUsers != null && !String.IsNullOrEmpty(e.tblUsers.FullName))
                        user = e.tblUsers.FullName;
                    else
                        user = e.FkUserId;

                    String date = e.dateStart.ToShortDateString();
                    string desc = e.tblEventType.DisplayDateLableAndName;

                    newList.Add(new CompetenceEventsList() { date = date, desc = desc, user = user });
                }
                returnObject.Competence = newList;
            }
            return returnObject;
    }
    /// <summary>
    /// Creates repeating event.
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public static RepeaterReturnObject CreateRepeatingEvent(string startDate, string endDate, bool[] days, string eventId, string interval, string repeatTimes)
    {
        // Starts as failure with an empty list so the overtime step after the parse branches still
        // gets a valid list when parsing fails early.
        Tuple<bool, List<tblEvent>> retVal = new Tuple<bool, List<tblEvent>>(false, new List<tblEvent>());
            SchemaManager manager = SchemaManager.Instance;
            List<Ixnerix.DataAccessLayer.tblEvent> doubleBookedEventsList = new List<Ixnerix.DataAccessLayer.tblEvent>();
            RepeaterReturnObject returnObject = new RepeaterReturnObject();
            DateTime dayStartDate;

            // An empty or unparseable start date skips creation entirely and only sets a status.
            if (!String.IsNullOrEmpty(startDate) && DateTime.TryParse(startDate, out dayStartDate))
            {
                
                int interval2;
                if (int.TryParse(interval, out interval2))
                {
                    DateTime dayEndDate;
                    int repeatTimes2;
                    // A parsable repeat count wins over endDate. For example, repeatTimes "3" sets
                    // the end 21 days after the start and ignores endDate. Only when the count is
                    // missing or invalid is endDate parsed, and failure then returns at once.
                    if (!string.IsNullOrEmpty(repeatTimes) && int.TryParse(repeatTimes, out repeatTimes2))
                    {
                        dayEndDate = dayStartDate.AddDays(7 * repeatTimes2);
                    }
                    else if (!DateTime.TryParse(endDate, out dayEndDate))
                    {
                        returnObject.status = "Slutdatum kunde inte ställas in. Det måste antingen finnas ett slutdatum, eller så måste antal gånger fyllas i.";
                        return returnObject;
                    }

                    string userId = ((tblUsers) IxbeDex.CurrentUser.User).pkId;
                    // The range given to the manager starts at GetMondayFromDate's result for the
                    // start date, not at the parsed start date itself.
                    DateTime mondayFirst = GlobalFunctions.GetMondayFromDate(dayStartDate);
                    
                    // doubleBookedEventsList is filled by the manager through ref. Item2 holds the
                    // events it created, which feed the overtime step below.
                    retVal = manager.CreateRepeatingEventFromDatesAndManualInput(mondayFirst, dayEndDate, days, eventId, interval2, userId, ref doubleBookedEventsList);
                    if (retVal.Item1)
                        returnObject.status = "ok";
                    else
                        returnObject.status = "Inga pass kunde skapas av okänd anledning";
                }
                else
                    returnObject.status = "Intervall kunde inte tolkas.";
            }
            else
            {
                returnObject.status = "Startdatum kunde inte läsas av.";
            }

            // Runs on every path that reaches here. On parse failures both lists are empty, so
            // there is nothing to process.
            CreateOvertimeFromEventList(retVal.Item2, doubleBookedEventsList, new List<tblEvent>()); //Creat overtime from events if necessary
            // Only double-booked conflicts are reported for repeating events; the other categories
            // are passed as null and stay unset.
            returnObject = CreateDoubleBookedOverstaffedReturnObject(returnObject, doubleBookedEventsList, null, null, null);
            return returnObject;
    }

    /// <summary>
    /// Delete all selected events
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public static bool DeleteAllSelectedEvents(string periodStart, string periodEnd, string[] userIds, string[] eventIds, string customEvents)
    {
        try
        {
            SchemaManager manager = SchemaManager.Instance;

            string viewedSchema = CurrentState.SelectedSchema;
            bool retVal = false;
            bool retVal2 = false;
            DateTime dPeriodStart, dPeriodEnd;
            bool customEventBool;
            // All three inputs must parse, including customEvents as "true"/"false"; otherwise
            // nothing is deleted and false is returned.
            if (DateTime.TryParse(periodStart, out dPeriodStart) && DateTime.TryParse(periodEnd, out dPeriodEnd) && bool.TryParse(customEvents, out customEventBool))
            {
                // Custom events for the given users and period are removed first, independently of
                // the selected-event deletion below.
                if (customEventBool)
                    retVal = manager.DeleteAllCustomEvents(dPeriodStart, dPeriodEnd, userIds, true, ((tblUsers)IxbeDex.CurrentUser.User).pkId, viewedSchema);//Only called if delete overtimes is selected

                // Any null entry in eventIds skips the selected-event deletion. A null array
                // throws inside Contains and ends in the catch, which returns false.
                if (!eventIds.Contains(null))
                    retVal2 = manager.DeleteAllSelectedEvents(dPeriodStart, dPeriodEnd, userIds, eventIds, ((tblUsers)IxbeDex.CurrentUser.User).pkId, viewedSchema);
                
                // Returns true when at least one of the two deletions reported success.
                if (!retVal && !retVal2)
                    return false;
                return true;
            }
            return false;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "DeleteAllSelectedEvents", ex, periodStart, periodEnd, userIds, eventIds, customEvents);
            return false;
        }
    }

    /// <summary>
    /// Ta bort alla repeatade event i serien som ska repeteras 
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    [WebMethod]
    public static bool DeleteAllEventsInSeries(string eventId, string option)
    {
        try
        {
            SchemaManager manager = SchemaManager.Instance;
            int repeatOption;
            // An unparseable option leaves repeatOption at 0, so it behaves like "0" and takes the
            // RetrieveRepeatedEventList branch.
            int.TryParse(option, out repeatOption);
            List<tblEvent> events;
            // Option 0 uses RetrieveRepeatedEventList and option 1 uses
            // RetrieveRepeaterEventListFromCurrentEventDate. Any other number returns false before
            // anything is deleted.
            switch (repeatOption)
            {
                case 0:
                    events = manager.RetrieveRepeatedEventList(eventId);
                    break;
                case 1:
                    events = manager.RetrieveRepeaterEventListFromCurrentEventDate(eventId);
                    break;
                default:
                    return false;
            }

            // Events are deleted one at a time; the return values of DeleteEvent are not checked,
            // so true means every event was passed to it without an exception.
            foreach (tblEvent e in events)
                manager.DeleteEvent(e);

            return true;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "DeleteAllEventsInSeries", ex, eventId, option);
            return false;
        }
    }

    /// <summary>
    /// Kopiera en användares pass under en period till en annan användare
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public static RepeaterReturnObject CopyEventsForUserAndPeriod(string userId, string newUserId, string fromRenderDate, string loadNumberOfDays)
    {
        SchemaManager manager = SchemaManager.Instance;
        List<Ixnerix.DataAccessLayer.tblEvent> doubleBookedEventsList = new List<Ixnerix.DataAccessLayer.tblEvent>();
        List<Ixnerix.DataAccessLayer.tblEvent> overstaffedEventList = new List<Ixnerix.DataAccessLayer.tblEvent>();
        List<Ixnerix.DataAccessLayer.tblEvent> competenceEventList = new List<Ixnerix.DataAccessLayer.tblEvent>();
        RepeaterReturnObject returnObject = new RepeaterReturnObject();
        // Both the render start and the day count must be present, and a target user is required.
        // Otherwise the object is returned with no status set.
        bool timeIsSet = !String.IsNullOrEmpty(fromRenderDate) && !String.IsNullOrEmpty(loadNumberOfDays);
        if (timeIsSet && !String.IsNullOrEmpty(newUserId))
        {
            DateTime panelRenderFromDate;
            int panelRenderNumberOfDays;
            if (DateTime.TryParse(fromRenderDate, out panelRenderFromDate) && int.TryParse(loadNumberOfDays, out panelRenderNumberOfDays))
            {
                // The copy window is the panel's visible range. For example, loadNumberOfDays "7"
                // ends it seven days after the parsed start.
                DateTime panelRenderEndDate = panelRenderFromDate.AddDays(panelRenderNumberOfDays);
                String usersManagedByUserId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
                String companyId = IxbeDex.CurrentUser.CompanyId;
                string schemaId = CurrentState.SelectedSchema;


                // The manager fills the double-booked, overstaffed and competence lists by ref
                // while copying; the user and company of the caller are passed along with the
                // selected schema.
                if (manager.CopyEventsFromUserAndPeriodToNewUser(panelRenderFromDate, panelRenderEndDate, userId, newUserId, usersManagedByUserId, companyId, schemaId, ref doubleBookedEventsList, ref overstaffedEventList, ref competenceEventList))
                    returnObject.status = "ok";
                else
                    returnObject.status = "Inga pass kunde kopieras av okänd anledning";
            }
            else
                returnObject.status = "Datum kunde inte läsas av.";
            // Also runs after a date parse failure, when all three lists are still empty, so only
            // the status is meaningful then.
            returnObject = CreateDoubleBookedOverstaffedReturnObject(returnObject, doubleBookedEventsList, overstaffedEventList, null, competenceEventList);
        }
        return returnObject;
    }

    /// <summary>
    /// Walks back one day at a time until the weekday equals the culture's first day of week,
    /// dropping the time part. For example, a Wednesday in a Monday-first culture steps back twice
    /// to Monday; at most six steps are needed.
    /// </summary>
    public static DateTime GetFirstDayOfWeek(DateTime dayInWeek, CultureInfo cultureInfo)
    {
        DayOfWeek firstDay = cultureInfo.DateTimeFormat.FirstDayOfWeek;
        DateTime firstDayInWeek = dayInWeek.Date;
        while (firstDayInWeek.DayOfWeek != firstDay)
            firstDayInWeek = firstDayInWeek.AddDays(-1);

        return firstDayInWeek;
    }

    /// <summary>
    /// Kopiera användarnas pass under en period till schemats bemanningsbehov
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public static bool CopyEventsToStaffNeeds(string periodStart, string periodEnd, string[] userIds, string needs, string dynamicStartAddDate, string schemaId)
    {
        try
        {
            SchemaManager manager = SchemaManager.Instance;
            String staffNeedsUser = "";
            String companyId = IxbeDex.CurrentUser.CompanyId;
            bool retVal = false;
            DateTime dPeriodStart, dPeriodEnd, dDynamicStartAddDate;

            // Parse results are ignored, so an unreadable date becomes DateTime.MinValue and is
            // still passed to the manager.
            DateTime.TryParse(periodStart, out dPeriodStart);
            DateTime.TryParse(periodEnd, out dPeriodEnd);
            DateTime.TryParse(dynamicStartAddDate, out dDynamicStartAddDate);

            // "Dynamic" copies to the dynamic staff-needs user with the parsed add date. "Static"
            // copies to the static staff-needs user and replaces the add date with the first day
            // of the current week. Any other value leaves staffNeedsUser at its initial value.
            switch (needs)
            {
                case "Dynamic": staffNeedsUser = IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser(); break;
                case "Static":
                    {
                        staffNeedsUser = IxbeDex.CurrentCompany.CurrentStaffNeedsUser();
                        dDynamicStartAddDate = GetFirstDayOfWeek(DateTime.Today, CultureInfo.CurrentCulture);
                        break;
                    }
            }
            retVal = manager.CopyEventsFromUserAndPeriodToStaffNeedsOnSchema(dPeriodStart, dPeriodEnd, userIds, staffNeedsUser, dDynamicStartAddDate, schemaId);
            return retVal;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateSingleMessage",
            ex, periodStart, periodEnd, userIds, needs, dynamicStartAddDate, schemaId);
            return false;
        }
    }

    [WebMethod]
    public static MessageReturnObject CreateMessage(string message, string date, string repeatFrequency, string startDate, string endDate, bool[] days, string eventId, string interval, string repeatTimes)
    {
        try
        {
            GlobalFunctions.AjaxUserLoggedOutMessage("../");
            MessageReturnObject returnObject = new MessageReturnObject();
            int rFrequency;
            // A missing or unparseable frequency becomes 0, which takes the single-message path.
            int.TryParse(repeatFrequency, out rFrequency);
            int eId;
            int.TryParse(eventId, out eId);
            if (rFrequency == 0)
            {
                // The created message text is echoed back to the client in Message.
                string createdMessage = CreateSingleMessage(message, date);
                returnObject.Message = createdMessage;
                return returnObject;
            }
            else
            {
                // A non-zero frequency builds the date list from the repeat inputs; the frequency
                // itself is only passed on for error logging.
                MessageReturnObject repeatMessage = CreateRepeatingMessage(message, date, startDate, endDate,
                                days, eventId, interval, repeatTimes, rFrequency);
                return repeatMessage;
            }
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateMessage", ex);
            return null;
        }
    }

    /// <summary>
    /// Stores one message for the given date on CurrentState.CurrentSchema, not SelectedSchema as
    /// the event methods use. It returns the message text on success and null after logging a
    /// failure.
    /// </summary>
    public static string CreateSingleMessage(string message, string date)
    {
        try
        {
            string userID = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
            string schemaId = CurrentState.CurrentSchema.pkId;
            SchemaMessageManager.CreateMessage(date, message, userID, schemaId);
            return message;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateSingleMessage",
            ex);
            return null;
        }
    }

    /// <summary>
    /// Builds the repeat dates, then stores the message on all of them through
    /// SchemaMessageManager.CreateMessages, passing the original date separately. CreateDateList
    /// removes that date from the list, and a null list from its own failure is passed on
    /// unchanged.
    /// </summary>
    public static MessageReturnObject CreateRepeatingMessage(string message, string date, string startDate, string endDate, bool[] days, string eventId, string interval, string repeatTimes, int frequency)
    {
        try
        {
            string userID = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
            string schemaId = CurrentState.CurrentSchema.pkId;
            MessageReturnObject returnObject = new MessageReturnObject();
            List<DateTime> dates = CreateDateList(date, days, startDate, endDate, interval, repeatTimes);
            SchemaMessageManager.CreateMessages(date, message, dates, userID, schemaId);
            returnObject.Message = message;
            return returnObject;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateRepeatingMessage",
            ex, message, date, startDate, endDate, days, eventId, interval, repeatTimes, frequency);
            return null;
        }
    }

    [WebMethod]
    public static MessageReturnObject UpdateMessage(string messageId, string message, string date, string updateOption)
    {
        string userId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
        MessageReturnObject returnObject = new MessageReturnObject();
        int msgId;
        // Unparseable ids and options become 0 and an unreadable date becomes MinValue. There is
        // no try/catch here, so manager exceptions reach the caller.
        int.TryParse(messageId, out msgId);
        int options;
        int.TryParse(updateOption, out options);
        DateTime msgDate;
        DateTime.TryParse(date, out msgDate);
        // 0 updates the single message, 1 updates every message in its series, and 2 updates the
        // series from msgDate onward. Other values return null without updating.
        switch (options)
        {
            case 0: SchemaMessageManager.UpdateMessage(msgId, message, userId);
                break;
            case 1: SchemaMessageManager.UpdateAllMessages(msgId, message, userId);
                break;
            case 2: SchemaMessageManager.UpdateAllMessagesFromDateForward(msgId, message, userId, msgDate);
                break;
            default: return null;
        }
        returnObject.Message = message;
        return returnObject;
    }

    /// <summary>
    /// Expands repeat settings into concrete dates. days is indexed by DayOfWeek, 0 Sunday to 6
    /// Saturday, so it needs at least seven entries.
    /// </summary>
    public static List<DateTime> CreateDateList(string date, bool[] days, string startDate, string endDate, string interval, string repeatTimes)
    {
        try
        {
            List<DateTime> dates = new List<DateTime>();
            DateTime dayStartDate;
            DateTime.TryParse(startDate, out dayStartDate);
            DateTime msgDate;
            DateTime.TryParse(date, out msgDate);
            int _repeatTimes;
            int.TryParse(repeatTimes, out _repeatTimes);
            DateTime dayEndDate;
            DateTime.TryParse(endDate, out dayEndDate);
            int _interval;
            int.TryParse(interval, out _interval);
            // times counts dates added and is compared with the repeat count; sum is the day
            // offset from the start date.
            int times = 0;
            int sum = 0;
            // A positive repeat count stops after that many matches; otherwise the walk runs until
            // the date passes the end. The days.Contains(true) check stops the loop at once when
            // no weekday is selected, since neither stop condition could ever be reached then.
            while ((_repeatTimes > 0 ? times < _repeatTimes : dayStartDate.AddDays(sum) <= dayEndDate) && days.Contains(true))
            {
                DateTime tempDate = dayStartDate.AddDays(sum);
                if (days[(int)tempDate.DayOfWeek])
                {
                    dates.Add(tempDate);
                    times++;
                }
                // After each Sunday, (interval - 1) whole weeks are skipped, with interval below 1
                // treated as 1. Example: start Monday, Monday and Wednesday selected, interval 2,
                // no count, end 20 days on. Offsets 0 and 2 are added; at offset 6, Sunday, sum
                // jumps by 7 to 14. Offsets 14 and 16 are added; at offset 20 the jump gives 28,
                // which is past the end.
                if ((int)tempDate.DayOfWeek == 0)
                    sum += ((Math.Max(_interval, 1) - 1) * 7);
                sum++;
            }
            // Drops the message's own date when it matches exactly, including time. Offsets only
            // grow, so the list has no duplicates and at most one entry is removed.
            dates.Remove(msgDate);
            return dates;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateDateList",
            ex, date, startDate, days, interval, repeatTimes);
            return null;
        }
    }
    [WebMethod]
    public static bool DeleteMessage(string messageId, string date, string deleteOption)
    {
        try
        {
            int msgId;
            // Unparseable inputs fall back to 0 and MinValue, so a bad option deletes just the
            // single message.
            int.TryParse(messageId, out msgId);
            int options;
            int.TryParse(deleteOption, out options);
            DateTime msgDate;
            DateTime.TryParse(date, out msgDate);
            // 0 deletes one message, 1 its whole series, 2 the series from msgDate onward. Other
            // values return false.
            switch (options)
            {
                case 0: return SchemaMessageManager.DeleteMessage(msgId);
                case 1: return SchemaMessageManager.DeleteAllMessages(msgId);
                case 2: return SchemaMessageManager.DeleteAllMessagesFromDateForward(msgId, msgDate);
                default: return false;
            }
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "DeleteMessage",
            ex, messageId, date);
            return false;
        }
    }

    [WebMethod]
    public static string CreateOrUpdateUserWishEvent(string eventId, string FkEventTypeClassification, string timeStart, string timeEnd, string comment, string name, string color, string date, string dateStart, string dateEnd)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        SchemaManager manager = SchemaManager.Instance;


        // int.Parse throws on a missing or non-numeric classification, and this method has no
        // try/catch, so the exception reaches the caller.
        int eventTypeClassification = int.Parse(FkEventTypeClassification);

        
        // Ta bort det gamla passet
        tblEvent oldEvent;
        // Updating is done as delete-then-create. When the old event exists, its type's
        // classification replaces the one sent by the client.
        if (eventId != null)
        {

            oldEvent = manager.RetriveEvent(eventId);
            
            if (oldEvent != null)
            {
                eventTypeClassification = oldEvent.tblEventType.FkEventTypeClassificationId;
                manager.DeleteEvent(oldEvent);
            }
        }

        // Skapa nytt pass
        string eventTypeId = "";
        // A new custom event type is built for each wish. Name, comment and color are HTML-encoded
        // before storage.
        tblEventType eventType = new tblEventType()
        {
            IsCustom = true,
            TimeEnd = Convert.ToDateTime(timeEnd).TimeOfDay,
            Name = HttpUtility.HtmlEncode(name),
            Alias = HttpUtility.HtmlEncode(comment),
            Color = HttpUtility.HtmlEncode(color),
            BreakInMinutes = 0,
            BreakStartTime = null,
            tblEventTypeClassification = new tblEventTypeClassification()
            {
                pkId = eventTypeClassification
            }
        };

        if (eventTypeClassification == (int)Constants.EventTypeClassification.ABSENCE_EVENT)
            eventType.TimeStart = new TimeSpan(6, 0, 0);  // Sätter alla frånvarostimmar till lika för att inte crasha left outer join med overstaffing
        else
            eventType.TimeStart = Convert.ToDateTime(timeStart).TimeOfDay;

        // Start and end are joined to one fixed dummy day to get the length in minutes. An end
        // earlier than the start is moved to the next day. For example, 22:00 to 06:00 gives 480
        // rather than a negative value.
        DateTime startTime;
        DateTime.TryParse("2001-01-01 " + eventType.TimeStart, out startTime);
        DateTime endTime2;
        DateTime.TryParse("2001-01-01 " + eventType.TimeEnd, out endTime2);
        if (endTime2 < startTime)
            endTime2 = endTime2.AddDays(1);

        eventType.TimeUnit = (int)(endTime2 - startTime).TotalMinutes;

        if (manager.CreateEventType(eventType, IxbeDex.CurrentUser.CompanyId, ref eventTypeId))
        {
            // A single date is used when dateStart and dateEnd both equal date with "/" replaced
            // by "-", or when either is empty; otherwise the event is added for every day in the
            // range.
            if ((dateStart == date.Replace("/", "-") && dateEnd == date.Replace("/", "-")) || String.IsNullOrEmpty(dateStart) || String.IsNullOrEmpty(dateEnd))
                return AddEventToAvaliableSchema(eventTypeId, date, ((tblUsers)IxbeDex.CurrentUser.User).pkId, 0);
            else
                return AddMultipleEventsToAvaliableSchema(eventTypeId, dateStart, dateEnd, ((tblUsers)IxbeDex.CurrentUser.User).pkId);
        }
        else
            return "Kan inte skapa passet.";
    }

    /// <summary>
    /// Registers interest in a staff-needs event for the logged-in user from IxbeDex.CurrentUser,
    /// not for the currentUser argument. It returns an anonymous object where ret 0 means success
    /// and -1 means failure, with a reason message for the client.
    /// </summary>
    [WebMethod]
    public static object StaffNeedsQueueUser(string currentUser, string eventId)
    {
        try
        {
            string userId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
            if (SchemaManager.Instance.QueueUser(userId, eventId))
            {
                return new { ret = 0, reason = "Du har nu anmält ditt intresse." };
            }
            return new { ret = -1, reason = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten." };
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "staffNeedsQueueUser", ex, currentUser, eventId);
            return new { ret = -1, reason = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten." };
        }
    }
    /// <summary>
    /// Reverses StaffNeedsQueueUser for the logged-in user, using the same ret/reason shape.
    /// Exceptions are logged under the queue method's name and reported as ret -1.
    /// </summary>
    [WebMethod]
    public static object StaffNeedsQueueUserCancel(string currentUser, string eventId)
    {
        try
        {
            string userId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
            if (SchemaManager.Instance.QueueUserCancel(userId, eventId))
            {
                return new { ret = 0, reason = "Du har nu avanmält ditt intresse." };
            }
            return new { ret = -1, reason = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten." };
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "staffNeedsQueueUser", ex, currentUser, eventId);
            return new { ret = -1, reason = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten." };
        }
    }
}
