/*
 * Turns schedule-page input into event types, events, event classes, competences and add-ons
 * through the SchemaManager singleton, and splits or clones staff-need events when part of a shift
 * is taken by a user. Posted values arrive as EventInfoFromWeb plus EventDates, are copied into a
 * tblEventType by GenerateEventType, and then go to create or update calls. Most of those calls
 * report back through strings such as "ok", ids prefixed "ok_", or user-facing messages. Several
 * methods read the current user and company from IxbeDex.CurrentUser and the schema from
 * CurrentState, so they need a live request context. Helpers catch exceptions, log them to
 * DBErrorLog and return false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using EventInfoFromWeb = Ixnerix.BusinessLogic.SchemaManager.EventInfoFromWeb;

public partial class MethodProxy_Schema2
    {
        /// <summary>
        /// Sets the accountable keys on the type and creates it for the current company. Only when
        /// that succeeds are the posted event classes written and the event itself created through
        /// CreateEventAndReturnEventId, whose string becomes the result. On failure a fixed message
        /// is returned instead of any text the manager put in error.
        /// </summary>
        public static string CreateEventTypeAndEventReturnEventId(tblEventType cEventType, tblEvent cEvent, EventInfoFromWeb eventInfo, bool checkDoubleBooking)
        {
            SchemaManager sm = SchemaManager.Instance;
            string error = "";

            // Runs before CreateEventType so the type it receives already carries the accountable
            // keys taken from the hidden field value.
            sm.SetAccountableFKs(eventInfo.hfAccountable, cEventType);

            if (sm.CreateEventType(cEventType, IxbeDex.CurrentUser.CompanyId, ref error))
            {
                CreateEventClassesFromEventInfo(error, eventInfo);

                return CreateEventAndReturnEventId(error, eventInfo, cEventType, checkDoubleBooking);
            }
            else
            {
                return "Passet kunde inte uppdateras.";
            }
        }

        /// <summary>
        /// Updates the type behind an existing event, then rebuilds its classes, competences and
        /// add-ons against cEventType.pkId. If changeUpcomingEvents is set, the change is also
        /// pushed to other events in the same repeater. Returns "ok", or the first error message
        /// met.
        /// </summary>
        public static string UpdateEventTypeForEvent(tblEventType cEventType, tblEvent cEvent, EventInfoFromWeb eventInfo, bool checkDoubleBooking)
        {
            SchemaManager sm = SchemaManager.Instance;
            string error = "";

            sm.SetAccountableFKs(eventInfo.hfAccountable, cEventType);

            if (!sm.UpdateEventType(cEvent, cEventType, IxbeDex.CurrentUser.CompanyId, checkDoubleBooking, ref error))
            {
                // The manager can fail without filling error, so a fixed coded message keeps the
                // caller from receiving an empty string.
                if (string.IsNullOrEmpty(error))
                    return "Okänt fel 99823";
                else
                    return error;
            }
            // if eventType could be updated then continue and create eventClasses again
            CreateEventClassesFromEventInfo(cEventType.pkId, eventInfo);
            // The boolean results of these three calls are not checked; each helper logs its own
            // exceptions and the method still goes on to report "ok".
            CreateCompetencesFromEventInfo(cEventType.pkId, eventInfo);
            CreateEventAddonsFromEventInfo(cEventType.pkId, eventInfo);

            // Any text left in error by the repeater update counts as failure, even if the call
            // itself did not throw.
            if (eventInfo.changeUpcomingEvents)
            {
                sm.UpdateEventsWithSameEventTypeInRepeater(cEvent, cEventType.pkId, IxbeDex.CurrentUser.CompanyId, checkDoubleBooking, ref error);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            return "ok";
        }

        /// <summary>
        /// Fills the passed tblEventType in place and returns that same instance. eventDates is
        /// taken by ref because dEnd may be moved one day forward for shifts that cross midnight,
        /// and the caller sees that change.
        /// </summary>
        public static tblEventType GenerateEventType(tblEventType cEventType, EventInfoFromWeb eventInfo, ref EventDates eventDates)
        {
            cEventType.BgImage = eventInfo.bgImage;
            // An HTML checkbox posts "on" when ticked, so any other value, including the "false"
            // set by CreateEventInfoFromWeb, marks the type as custom rather than a template.
            cEventType.IsCustom = (eventInfo.saveAsTemplate != "on");
            cEventType.TimeStart        = eventDates.startTime;
            cEventType.TimeEnd          = eventDates.endTime;
            cEventType.Name             = eventInfo.text;
            cEventType.Alias            = eventInfo.comment;
            cEventType.Color            = eventInfo.color.Replace("#", "");
            cEventType.isActive         = true;
            cEventType.CreateDate       = DateTime.Now;
            cEventType.ModifyDate       = DateTime.Now;
            cEventType.BreakStartTime   = eventDates.breakStartTime;
            // Break minutes only count when a break start was given; otherwise BreakInMinutes is
            // forced to 0 so the subtraction below always has a value.
            if (String.IsNullOrEmpty(eventInfo.breakStart))
                cEventType.BreakInMinutes   = 0;
            else
                cEventType.BreakInMinutes   = eventInfo.breakInMin;

            // An end at or before the start is read as the next day. Example: 22:00 to 06:00
            // becomes a 480-minute span; with a 30-minute break TimeUnit is 450. Equal start and
            // end give 1440 minutes.
            if (eventDates.dEnd <= eventDates.dStart)
            {
                eventDates.dEnd = eventDates.dEnd.AddDays(1);
            }
            cEventType.TimeUnit         = (int)(eventDates.dEnd - eventDates.dStart).TotalMinutes - cEventType.BreakInMinutes.Value;

            // Only the key is set on a new classification object, so the type is linked to an
            // existing classification by id.
            cEventType.tblEventTypeClassification = new tblEventTypeClassification { pkId = eventInfo.eventTypeClassficationId };

            if (cEventType.Color.Contains("#"))
            {
                cEventType.Color = cEventType.Color.Replace("#", "");
            }

            return cEventType;
        }

        /// <summary>
        /// Forwards to the manager and adds the current user's pkId, so it needs a logged-in web
        /// user.
        /// </summary>
        public static tblEventClass CreateEventClass(string fkEventTypeId, int fkEventClassTypeId, TimeSpan startTime, TimeSpan endTime, double factor, bool export)
        {
            return SchemaManager.Instance.CreateEventClass(fkEventTypeId, fkEventClassTypeId, startTime, endTime, ((tblUsers)IxbeDex.CurrentUser.User).pkId, factor, export);
        }

        /// <summary>
        /// Writes one event class for each posted row that fully parses, and silently skips rows
        /// where any field fails to parse. It sums the overtime share of ÖvertidKomptid classes and
        /// compares that total with the overtime already stored for eventInfo.eventId. It calls
        /// um.CreateOrUpdateOvertimeSaldo only when the two totals differ. Returns false only after
        /// a caught exception; empty input or a missing type id returns true with nothing done.
        /// </summary>
        public static bool CreateEventClassesFromEventInfo(string fkEventTypeId, EventInfoFromWeb eventInfo)
        {
            try
            {
                if (eventInfo.eventClass != null && eventInfo.eventClass.rows != null && eventInfo.eventClass.rows.Count > 0 && !String.IsNullOrEmpty(fkEventTypeId))
                {
                    var totalOvertimeFromRow = 0;
                    var totalCurrentOvertime = 0;

                    foreach (var row in eventInfo.eventClass.rows)
                    {
                        TimeSpan startTime;
                        TimeSpan endTime;
                        int fkEventClassTypeId;
                        double factor;
                        bool exportClassDespiteAbsence;

                        // The factor is parsed with the invariant culture, so "1.5" reads as one
                        // and a half whatever the server culture is. The export flag must be text
                        // that bool.TryParse accepts, such as "true" or "false".
                        if (TimeSpan.TryParse(row.startTime, out startTime) && TimeSpan.TryParse(row.endTime, out endTime) && int.TryParse(row.fkEventClassType, out fkEventClassTypeId) && double.TryParse(row.factor, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out factor) && bool.TryParse(row.exportClassDespiteAbsence, out exportClassDespiteAbsence))
                        {
                            tblEventClass ec = CreateEventClass(fkEventTypeId, fkEventClassTypeId, startTime, endTime, factor, exportClassDespiteAbsence);

                            // Each overtime class adds factor times its class time unit, with the
                            // decimal part dropped. Example: factor 1.5 over a unit of 61 gives
                            // 91.5, which adds 91.
                            if (ec != null && ec.fkEventClassTypeId == (int)Constants.EventClassType.ÖvertidKomptid)
                                totalOvertimeFromRow += (int)(ec.factor * SchemaManager.Instance.ClassTimeUnit(ec.StartTime, ec.EndTime));
                        }
                    }

                    // If the event cannot be found, totalCurrentOvertime stays 0, so any overtime
                    // from the rows counts as a difference.
                    tblEvent eventToCheck = SchemaManager.Instance.RetrieveEventWithAllInfo(eventInfo.eventId);

                    if (eventToCheck != null)
                        totalCurrentOvertime = SchemaManager.Instance.RetrieveOvertimeByEventId(eventInfo.eventId);

                    if (totalOvertimeFromRow != totalCurrentOvertime)
                        um.CreateOrUpdateOvertimeSaldo(eventInfo.userId, eventInfo.eventId, totalOvertimeFromRow, totalCurrentOvertime);

                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch(Exception ex)
            {
                DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateEventClassesFromEventInfo", ex, fkEventTypeId, eventInfo);
                return false;
            }
        }

        /// <summary>
        /// Passes the current user's pkId to the manager. Any exception is logged with the inputs
        /// and turned into false.
        /// </summary>
        public static bool CreateEventAddonsFromEventInfo(string fkEventTypeId, EventInfoFromWeb eventInfo)
        {
            try
            {
                return SchemaManager.Instance.CreateEventAddonsFromEventInfo(((tblUsers)IxbeDex.CurrentUser.User).pkId, fkEventTypeId, eventInfo);
            }
            catch(Exception ex)
            {
                DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateEventAddonsFromEventInfo", ex, fkEventTypeId, eventInfo);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when both the competence id text and the type id are non-empty and the
        /// add call does not throw. Empty input returns false without logging, and an exception
        /// returns false after logging.
        /// </summary>
        public static bool CreateCompetencesFromEventInfo(string fkEventTypeId, EventInfoFromWeb eventInfo)
        {
            try
            {
                
                if (!String.IsNullOrEmpty(eventInfo.CompetenceIds) && !String.IsNullOrEmpty(fkEventTypeId))
                {
                    // The id text goes through as given; elsewhere in this class it is built as a
                    // comma-joined list of competence ids.
                    CompetenceManager.AddCompetencesToEventType(fkEventTypeId, eventInfo.CompetenceIds);
                    return true;
                }
            }
            catch(Exception ex)
            {
                DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateCompetencesFromEventInfo", ex, fkEventTypeId, eventInfo);
            }
            return false;
        }

        /// <summary>
        /// Copies events from a source period onto later dates for the listed users. The copy runs
        /// from eventStart up to either a number of whole period lengths or an explicit endDate,
        /// and a repeat count that parses wins over endDate. The reply's status says "ok" or gives
        /// a reason; the double-booked and overstaffed lists are added to it afterwards.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static RepeaterReturnObject CreateRepeatingEventForMultipleUsers(string periodStartDate, string periodEndDate, string startDate, string endDate, string[] userIds, string repeatTimes)
        {
            SchemaManager sm = SchemaManager.Instance;

            List<tblEvent> eventListPrevious = new List<tblEvent>();
            List<tblEvent> eventListAfter = new List<tblEvent>();
            List<tblEvent> doubleBookedEvents = new List<tblEvent>();

            RepeaterReturnObject ret = new RepeaterReturnObject();

            bool dateMissing = string.IsNullOrEmpty(periodStartDate) || string.IsNullOrEmpty(periodEndDate) || string.IsNullOrEmpty(startDate);
            Tuple<bool, List<tblEvent>> success = new Tuple<bool, List<tblEvent>>(false, new List<tblEvent>());

            DateTime periodStart, periodEnd, eventStart, eventEnd;
            if(!dateMissing && DateTime.TryParse(startDate, out eventStart) && DateTime.TryParse(periodStartDate, out periodStart) && DateTime.TryParse(periodEndDate, out periodEnd))
            {
                // A start before the period's last day is moved to the day after it so the copies
                // do not overlap their source. A start equal to periodEnd is not moved.
                if (eventStart < periodEnd)
                    eventStart = periodEnd.AddDays(1);

                int times;
                if (!string.IsNullOrEmpty(repeatTimes) && int.TryParse(repeatTimes, out times))
                {
                    // The period length counts both ends. Example: a 7-day period repeated 3 times
                    // gives eventEnd = eventStart + 20 days, which is three full 7-day blocks.
                    int repeatingDays = (int)(periodEnd - periodStart).TotalDays + 1;
                    eventEnd = eventStart.AddDays(repeatingDays * times - 1);
                }
                else if (!DateTime.TryParse(endDate, out eventEnd))
                {
                    ret.status = "Slutdatum kunde inte ställas in. Det måste antingen finnas ett slutdatum, eller så måste antal gånger fyllas i.";
                    return ret;
                }

                var user = (tblUsers)IxbeDex.CurrentUser.User;
                string pkIdUser = user.pkId;

                string companyId = IxbeDex.CurrentUser.CompanyId;
                string fkSchemaId = CurrentState.SelectedSchema;

                // The three lists are filled by the manager through ref; Item2 of the result holds
                // the events that were created.
                success = sm.CreateRepeatingEventsForUserListAndDates(periodStart, periodEnd, eventStart, eventEnd, userIds, pkIdUser, companyId, fkSchemaId, ref eventListPrevious, ref eventListAfter, ref doubleBookedEvents);

                if (success.Item1)
                    ret.status = "ok";
                else
                    ret.status = "Inga pass kunde skapas av okänd anledning";
            }
            else
            {
                ret.status = "Startdatum kunde inte läsas av.";
            }
            // Also runs when the dates were unreadable; success then still holds its empty list,
            // so no overtime is created. Events found in either returned list are skipped.
            CreateOvertimeFromEventList(success.Item2, eventListPrevious, eventListAfter);
            ret = CreateDoubleBookedOverstaffedReturnObject(ret, eventListPrevious, eventListAfter, doubleBookedEvents, null);
            return ret;
        }

        /// <summary>
        /// Clips a template break to a new event window and returns the break start text and its
        /// minutes, or (null, 0) when they do not overlap. Example: event 08:00–12:00 with a
        /// 60-minute break at 11:30 gives ("11:30:00", 30). A break at 07:30 for 60 minutes gives
        /// the event start and 30.
        /// </summary>
        private static Tuple<string, int> Break(TimeSpan startBreakTime, int breakInMinutes, TimeSpan startEventTime, TimeSpan endEventTime, TimeSpan originalStartTime, TimeSpan originalEndTime)
        {

            var breakTime = new Tuple<string, int>(null, 0);

            TimeSpan day = TimeSpan.FromDays(1);

            TimeSpan startTime = startEventTime;
            TimeSpan startTimeBreak = startBreakTime;
            TimeSpan endTimeBreak = startBreakTime + TimeSpan.FromMinutes(breakInMinutes);

            // For an original shift that crosses midnight, times are moved onto a 48-hour scale.
            // Example: original 22:00–06:00 and piece 00:00–06:00 shifts the start and break by a
            // day, and the end becomes 30 hours. For piece 22:00–02:00 with a 01:00 break, only
            // the break and end move forward.
            if (originalStartTime > originalEndTime)
            {
                if(startTime == TimeSpan.Zero)
                {
                    startTime += day;
                    startTimeBreak += day;
                    endTimeBreak += day;
                }
                else if (startEventTime > endEventTime && startBreakTime < endEventTime) // break after midnight
                {
                    startTimeBreak += day;
                    endTimeBreak += day;
                }

                endEventTime += day;
            }

            // If the adjusted start is not before the end, the window is empty and no break is
            // returned.
            if(startTime < endEventTime)
            {
                 
                if (endTimeBreak <= startTime || startTimeBreak >= endEventTime)
                    return breakTime;

                else if (startTimeBreak <= startTime && endTimeBreak > startTime)
                    return new Tuple<string, int>(startEventTime.ToString(), (int)Math.Round((endTimeBreak - startTime).TotalMinutes));

                else if(endTimeBreak > endEventTime)
                    return new Tuple<string, int>(startBreakTime.ToString(), (int)Math.Round((endEventTime - startTimeBreak).TotalMinutes));

                else
                    return new Tuple<string, int>(startBreakTime.ToString(), breakInMinutes);

            }

            return breakTime;
        }

        /// <summary>
        /// Builds posted-style event input for a new time window from an existing event's type,
        /// with the break clipped to that window. Returns null when the type has no start or end
        /// time. Start and end must parse as TimeSpan or an exception is thrown.
        /// </summary>
        private static EventInfoFromWeb CreateEventInfoFromWeb(tblEvent newEvent, string fkUserId, string newStartTime, string newEndTime, string eventId = null)
        {

            TimeSpan? eventStart = newEvent.tblEventType.TimeStart;
            TimeSpan? eventEnd = newEvent.tblEventType.TimeEnd;

            if(eventStart == null || eventEnd == null)
                return null;

            TimeSpan newStart = TimeSpan.Parse(newStartTime);
            TimeSpan newEnd = TimeSpan.Parse(newEndTime);

            TimeSpan? eventBreakStart = newEvent.tblEventType.BreakStartTime;
            int? eventBreakInt = newEvent.tblEventType.BreakInMinutes;
            DateTime date = newEvent.dateStart;

            DateTime newDate = date.Date;

            Tuple<string, int> breakTime = new Tuple<string, int>(null, 0);
            
            if (eventBreakStart != null && eventBreakInt != null)
                breakTime = Break((TimeSpan)eventBreakStart, (int)eventBreakInt, newStart, newEnd, (TimeSpan)eventStart, (TimeSpan)eventEnd);

            // When the original type crosses midnight and the new start is earlier than the
            // original start, the piece lies after midnight. Example: type 22:00–06:00 on day D
            // with a new start of 01:00 moves the date to D+1.
            if(newStart < eventStart && eventStart > eventEnd)
                newDate = newDate.AddDays(1);

            // The date is written with the invariant culture so later parsing does not depend on
            // server settings.
            string dateString = newDate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            return new EventInfoFromWeb{
                userId = fkUserId,
                date = dateString,
                row = 1,
                eventId = eventId,
                timeStart = newStartTime,
                timeEnd = newEndTime,
                text = newEvent.tblEventType.Name,
                comment = newEvent.tblEventType.Alias,
                color = newEvent.tblEventType.Color,
                breakInMin = breakTime.Item2, 
                breakStart = breakTime.Item1,
                bgImage = newEvent.tblEventType.BgImage,
                saveAsTemplate = "false", 
                saveTemplateOnAllSchema = "false",
                hfAccountable = newEvent.tblEventType.AccountableId,
                changeUpcomingEvents = false
            };
        }

        /// <summary>
        /// Web method that gives the chosen time window of a staff-need event its own event and
        /// reshapes what remains of the need. If both the start and end differ from the original,
        /// the need is split into a piece before and a piece after, and the original is deleted.
        /// Otherwise one remaining piece is created or updated. Event classes and required
        /// competences are copied onto each resulting event. Returns an anonymous object with
        /// status 0 on success or -1 with messages.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Object CloneStaffNeedsAndMoveToUser(string pkId, string newStartTime, string newEndTime)
        {
            SchemaManager sm = SchemaManager.Instance;

            tblEvent eventToClone = sm.RetriveEvent(pkId);

            List<tblEventClass> listOfEventClasses = sm.ListEventClassesForEvent(eventToClone);

            // Only competences marked as required are carried over to the new events.
            List<tblEventTypeCompetence> competencesOriginalEvent = CompetenceManager.ListEventTypeCompetences(eventToClone.FkEventTypeId).Where(c => c.requiresCompetence == true).ToList();

            // The scope uses ReadUncommitted isolation and is completed only on the two success
            // returns; leaving by any other path rolls the work back.
            using (var transactionScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                try
                {
                    if (eventToClone.tblEventType.TimeStart == null || eventToClone.tblEventType.TimeEnd == null)
                        return new { status = -1, msg = "Det gick inte att välja passet. Prova att ladda om sidan och försök igen." };

                    string initialStartTime = eventToClone.tblEventType.TimeStart.Value.ToString();
                    string initialEndTime = eventToClone.tblEventType.TimeEnd.Value.ToString();

                    // Works out the remaining part. If the start moved, the remainder ends at the
                    // new start; if the end moved, it starts at the new end. Example: original
                    // 08:00–16:00 and taking 12:00–16:00 leaves 08:00–12:00.
                    TimeSpan movedStartTimeResult = TimeSpan.Parse(newStartTime) - eventToClone.tblEventType.TimeStart.Value;
                    TimeSpan movedEndTimeResult = eventToClone.tblEventType.TimeEnd.Value - TimeSpan.Parse(newEndTime);

                    if (movedStartTimeResult != TimeSpan.Zero)
                        initialEndTime = newStartTime;

                    if (movedEndTimeResult != TimeSpan.Zero)
                        initialStartTime = newEndTime;

                    // Cut to "HH:mm" only after the parses above. A string shorter than five
                    // characters throws here and is caught below.
                    newStartTime = newStartTime.Substring(0,5);
                    newEndTime = newEndTime.Substring(0,5);

                    EventInfoFromWeb newEventInfo = CreateEventInfoFromWeb(eventToClone, eventToClone.FkUserId, newStartTime, newEndTime, eventToClone.pkId);

                    string newEventId = CreateEventAndReturnEventId(newEventInfo);

                    tblEvent newEvent = sm.RetriveEvent(newEventId);

                    // The reply is a space-separated string. Its element at index 2 is given to
                    // ReplaceEventTypeWithClone, and the reply is checked later for "ok ".
                    string eventToCloneReplaceableString = AddEvents(newEventInfo.date, newEvent.FkEventTypeId, newEvent.pkId, ((tblUsers)IxbeDex.CurrentUser.User).pkId, 0);

                    // When the schema disconnects needs, the new event gets a cloned type and is
                    // read again so later steps use its new FkEventTypeId.
                    if (CurrentState.CurrentSchema.DisconnectNeeds)
                    {
                        var originalEventTypeArr = eventToCloneReplaceableString.Split(' ');
                        sm.ReplaceEventTypeWithClone(newEvent.pkId, originalEventTypeArr[2]);
                        newEvent = sm.RetriveEvent(newEventId);
                    }
                    // update all eventClasses which was cloned from the same source
                    sm.UpdateEventClassOnEvent(listOfEventClasses, newEvent, eventToClone.WorkStartDateTime, eventToClone.WorkEndDateTime);

                    if (competencesOriginalEvent.Any())
                    {
                        string competencesString = string.Join(",", competencesOriginalEvent.Select(l => l.fkCompetenceId));
                        CompetenceManager.AddCompetencesToEventType(newEvent.FkEventTypeId, competencesString);
                    }

                    // The "HH:mm" strings are compared with ToShortTimeString output, whose format
                    // follows the current culture.
                    if(newStartTime != eventToClone.OriginalWorkStartDateTime.ToShortTimeString())
                    {
                        if(newEndTime != eventToClone.OriginalWorkEndDateTime.ToShortTimeString())
                        {
                            // For the middle-part case the two pieces run from the original start
                            // to the new start and from the new end to the original end. Example:
                            // original 08:00–16:00 and taking 10:00–12:00 gives 08:00–10:00 and
                            // 12:00–16:00.
                            EventInfoFromWeb newStaffNeedOne = CreateEventInfoFromWeb(eventToClone, eventToClone.FkUserId, eventToClone.OriginalWorkStartDateTime.ToShortTimeString(), newStartTime, eventToClone.pkId);
                            string newStaffNeedOneId = CreatingStaffNeedFromStaffNeedSplit(newStaffNeedOne);

                            EventInfoFromWeb newStaffNeedTwo = CreateEventInfoFromWeb(eventToClone, eventToClone.FkUserId, initialStartTime, eventToClone.OriginalWorkEndDateTime.ToShortTimeString(), eventToClone.pkId);
                            string newStaffNeedTwoId = CreatingStaffNeedFromStaffNeedSplit(newStaffNeedTwo);

                            
                            // The original is deleted only after both pieces have been requested.
                            // A piece whose creation threw comes back as an empty id and is
                            // skipped below.
                            SchemaManager.Instance.DeleteEvent(eventToClone);

                            List<string> idsForChangedEvent = new List<string>
                            {
                                newStaffNeedOneId,
                                newStaffNeedTwoId
                            };

                            // Ids come back prefixed "ok_", which is stripped before each event is
                            // looked up.
                            foreach (string idForChangedEvent in idsForChangedEvent)
                            {
                                if(!String.IsNullOrEmpty(idForChangedEvent))
                                {
                                    // only update classes if event was created
                                    tblEvent currentEvent = sm.RetriveEvent(idForChangedEvent.Replace("ok_", ""));

                                    if (currentEvent != null)
                                    {
                                        sm.UpdateEventClassOnEvent(listOfEventClasses, currentEvent, eventToClone.WorkStartDateTime, eventToClone.WorkEndDateTime);

                                        if (competencesOriginalEvent.Any())
                                        {
                                            string competencesString = string.Join(",", competencesOriginalEvent.Select(l => l.fkCompetenceId));
                                            CompetenceManager.AddCompetencesToEventType(currentEvent.FkEventTypeId, competencesString);
                                        }
                                    }
                                }
                            }
                            // Commits the split, the deletion and the copied classes and
                            // competences together.
                            transactionScope.Complete();
                            return new { status = 0, msg = "Du har tagit en del av passet." };
                        }
                    }

                    // do createOrUpdate to the full need starting on the new time (newStart to OrignalEnd)
                    EventInfoFromWeb newStaffNeed = CreateEventInfoFromWeb(eventToClone, eventToClone.FkUserId, initialStartTime, initialEndTime, eventToClone.pkId);

                    string newEventToEditId = newStaffNeed.eventId;
                    // When the remainder starts before the taken part, eventId is cleared so
                    // CreateOrUpdateEvent makes a new event and the original is deleted
                    // afterwards. Example: taking 12:00–16:00 from 08:00–16:00 gives 08:00 <
                    // 12:00, so a new event is made. Taking 08:00–12:00 leaves a remainder
                    // starting at 12:00, which is not less than 08:00, so the original is edited
                    // in place.
                    bool initialStartTimeLessThanNewStartTime = TimeSpan.Parse(initialStartTime) < TimeSpan.Parse(newStartTime);

                    if (initialStartTimeLessThanNewStartTime)
                        newStaffNeed.eventId = "";

                    string createOrUpdateEventReturnValue = CreateOrUpdateEvent(newStaffNeed);

                    // is ok? -> original needs seems to be cloned earlier

                    if(createOrUpdateEventReturnValue.Contains("ok") && eventToCloneReplaceableString.Contains("ok "))
                    {
                        if(initialStartTimeLessThanNewStartTime)
                        {
                            sm.DeleteEvent(eventToClone);
                            // The new event's id is taken from the reply after the "ok_" prefix is
                            // stripped.
                            newEventToEditId = createOrUpdateEventReturnValue.Replace("ok_", "");
                        }
                        // update class on eventId
                        tblEvent currentEvent = sm.RetriveEvent(newEventToEditId);
                        if(currentEvent != null)
                        {
                            sm.UpdateEventClassOnEvent(listOfEventClasses, currentEvent, eventToClone.WorkStartDateTime, eventToClone.WorkEndDateTime);

                            if (competencesOriginalEvent.Any())
                            {
                                string competencesString = string.Join(",", competencesOriginalEvent.Select(l => l.fkCompetenceId));
                                CompetenceManager.AddCompetencesToEventType(currentEvent.FkEventTypeId, competencesString);
                            }
                        }
                        Ixnerix.BusinessLogic.LogManager.LogEvent(currentEvent, false);
                        transactionScope.Complete();
                        return new { status = 0, msg = "Du har tagit en del av passet." };
                    }
                    else
                    {
                        // An "ok " AddEvents reply is blanked so that only failing messages reach
                        // the client in dataOne and dataTwo.
                        if(eventToCloneReplaceableString.Contains("ok "))
                            eventToCloneReplaceableString = string.Empty;

                        // Disposing without Complete rolls back everything done inside the scope.
                        transactionScope.Dispose();
                        return new { status = -1, msg = "Ett fel inträffade:<br/>", dataOne = createOrUpdateEventReturnValue, dataTwo = eventToCloneReplaceableString};
                    }
                }
                catch(Exception ex)
                {
                    // Disposing without Complete here rolls back everything done inside the scope
                    // before the error is logged and a generic message returned.
                    transactionScope.Dispose();
                    DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CloneStaffNeedsAndMoveToUser", ex, pkId, newStartTime, newEndTime);
                    return new { status = -1, msg = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten."};
                }
            }
        }

        /// <summary>
        /// Combines a date string and a time string into one DateTime. With endTime set, only the
        /// exact text "00:00:00" is read as midnight at the end of the day. Example: date D with
        /// "00:00:00" gives D+1 00:00, so a 16:00–00:00 shift ends after it starts.
        /// </summary>
        private static DateTime GetDateTimeFromDateAndTimespanStrings(string date, string timespan, bool endTime = false)
        {
            if (endTime && timespan == TimeSpan.Zero.ToString())
                return DateTime.Parse(date).AddDays(1) + TimeSpan.Parse(timespan);
            else
                return DateTime.Parse(date) + TimeSpan.Parse(timespan);
        }

        /// <summary>
        /// Turns one piece of a split need into a new type and event: it builds EventDates, runs
        /// GenerateEventType and passes the result to CreateEventTypeAndEvent. Any exception is
        /// logged and gives an empty string, which the caller treats as no event.
        /// </summary>
        private static string CreatingStaffNeedFromStaffNeedSplit(EventInfoFromWeb newStaffNeed)
        {
            try
            {
                tblEventType newEventType = new tblEventType();
                tblEvent newEvent = new tblEvent();
                EventDates newEventDate = new EventDates();

                // With no break start the break begins at zero, and GenerateEventType also sets
                // the break minutes to 0 because breakStart is empty.
                if (string.IsNullOrEmpty(newStaffNeed.breakStart))
                    newEventDate = new EventDates
                    {
                        breakStartTime = TimeSpan.Zero
                    };
                else
                    newEventDate = new EventDates
                    {
                        breakStartTime = TimeSpan.Parse(newStaffNeed.breakStart)
                    };

                newEventDate.startTime = TimeSpan.Parse(newStaffNeed.timeStart);
                newEventDate.endTime = TimeSpan.Parse(newStaffNeed.timeEnd);
                // Both times are put on the same fixed date, so only the time of day matters and
                // GenerateEventType's next-day rule decides the span.
                newEventDate.dStart = DateTime.Parse("2001-01-01 " + newEventDate.startTime);
                newEventDate.dEnd = DateTime.Parse("2001-01-01 " + newEventDate.endTime);

                newEventType = GenerateEventType(newEventType, newStaffNeed, ref newEventDate);

                return CreateEventTypeAndEvent(newEventType, newEvent, newStaffNeed, false);
            }
            catch(Exception ex)
            {
                DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CreatingStaffNeedFromStaffNeedSplit", ex, newStaffNeed);
                return "";
            }
        }

        /// <summary>
        /// For each created event that is in neither list, reads the event with all its info and
        /// uses the first event class of its type to create or update overtime for the event's
        /// user. Events whose type has no classes are skipped.
        /// </summary>
        private static void CreateOvertimeFromEventList(IEnumerable<tblEvent> eventList, List<tblEvent> doubleBookedEvents, List<tblEvent> overstaffedEvents)
        {

            SchemaManager sm = SchemaManager.Instance;

            foreach (var tblEvent in eventList)
            {
                var ifDoubleBookedOrOverstaffed = doubleBookedEvents.Exists(x => x.pkId == tblEvent.pkId) || overstaffedEvents.Exists(x => x.pkId == tblEvent.pkId);

                var evCF = sm.RetrieveEventWithAllInfo(tblEvent.pkId).tblEventType.tblEventClass.FirstOrDefault();

                if(!ifDoubleBookedOrOverstaffed && evCF != null)
                    Overtime.CreateOrUpdateOvertime(tblEvent.FkUserId, tblEvent.pkId, evCF);
            }
        }
    }
