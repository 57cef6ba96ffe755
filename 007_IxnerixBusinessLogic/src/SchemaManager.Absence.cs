/*
 * Manages absence on scheduled events and converts selected events through the ghost routine.
 * AddAbsence is the entry point: it builds a tblEventAbsence from the request and routes it either
 * to CreateAbsenceForSingleEvent or to CreateAbsenceForMultipleEvents. Both of those pass each
 * event through UpdateEventAddAbsenceInApp, which computes the absence minutes net of any break
 * overlap and saves them. For absence id 9 that helper also books an overtime balance, which
 * OvertimeSaldoFromAbsence builds from OvertimeSaldoCalc, BreakTime and ReturnOvertimeToUser.
 * CreateAbsenceEvent creates a classification-12 event on an empty day and then calls AddAbsence
 * on it, so the two call each other; the public methods log exceptions through DBErrorLog and
 * return -1 or false instead of throwing.
 */
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using Ixnerix.BusinessObject;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.UI;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        /// <summary>
        /// Returns a Tuple&lt;int, string&gt; boxed as object, with 0 on full success and -1
        /// otherwise, plus a message for the user. Events whose type is classified as GHOST_EVENT
        /// are handled apart from the rest: every other event first gets a cloned event type, and
        /// then both groups are passed in comma-joined batches to EventDB.GhostProtocol.
        /// </summary>
        public object GhostProtocol(List<string> events)
        {
            try
            {
                // An empty selection returns -1 at once; a null list makes Any throw inside the
                // try, which ends in the generic error tuple.
                if (!events.Any())
                {
                    return new Tuple<int, string>(-1, "Inga pass valda, välj först vilka pass du vill konvertera");
                }
                else
                {
                    // ret counts converted events and fail counts events that were missing, had no
                    // type or were double booked; together they choose the message at the end.
                    // collidingCompetences stays empty unless IsDoubledBooked writes to it through
                    // its ref argument.
                    int ret = 0, fail = 0;
                    string collidingCompetences = "";
                    List<tblEvent> eventsWithoutAbsence = new List<tblEvent>();
                    List<tblEvent> eventsWithAbsence = new List<tblEvent>();
                    List<string> cloneIds = new List<string>();
                    List<string> cloneIdsWithAbsence = new List<string>();

                    foreach (string eventId in events)
                    {
                        var currentEvent = Instance.RetriveEventWithEventType(eventId);
                        // An event that cannot be loaded, or has no event type, is only counted as
                        // a failure and takes no further part.
                        if (currentEvent == null || currentEvent.tblEventType == null)
                        {
                            fail++;
                        }
                        else if (currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.GHOST_EVENT)
                        {
                            eventsWithAbsence.Add(currentEvent);
                        }
                        else
                        {
                            eventsWithoutAbsence.Add(currentEvent);
                        }
                    }

                    // The class, competence and addon lists are read from the original type id
                    // before cloning, because that id is the source they are copied from.
                    foreach (var eventTwo in eventsWithoutAbsence)
                    {
                        string typeId = eventTwo.FkEventTypeId;
                        var EventClasses = EventDB.Instance.ListEventClassesForEvent(eventTwo);
                        var competenes = CompetenceManager.ListEventTypeCompetences(typeId);
                        var EventAddons = this.ListEventTypeAddons(typeId);

                        // ReplaceEventTypeWithClone has to run before the copies below, because
                        // the id it returns is their target; the original typeId is passed
                        // alongside as the source.
                        var cloneId = Instance.ReplaceEventTypeWithClone(eventTwo.pkId, eventTwo.FkEventTypeId);
                        cloneIds.Add(cloneId);

                        if (EventClasses.Any())
                        {
                            this.CopyEventClassToEvent(cloneId, Util.RetriveCurrentWebUser().pkId, typeId);
                        }
                        if (competenes.Any())
                        {
                            // Only competences flagged requiresCompetence are carried over, so ids
                            // 5 and 8 become "5,8". The Any check above looks at the unfiltered
                            // list, so this string can still be empty.
                            var competenceIds = string.Join(",", competenes.Where(l => l.requiresCompetence).Select(l => l.fkCompetenceId));
                            CompetenceManager.AddCompetencesToEventType(cloneId, competenceIds);
                        }
                        if (EventAddons.Any())
                        {
                            this.CopyEventAddonToEvent(cloneId, Util.RetriveCurrentWebUser().pkId, typeId);
                        }

                        // Every non-ghost event that reaches this line counts as converted; an
                        // exception in any call above ends the whole method in the catch instead.
                        ret++;
                    }

                    // The batch call and cache clearing run only when at least one clone was made.
                    // Both cache keys include the current company, and clearing them after the
                    // database change makes the next reads load the converted events and the new
                    // event types.
                    if (cloneIds.Any())
                    {
                        var eventIdsString = string.Join(",", cloneIds);

                        EventDB.Instance.GhostProtocol(eventIdsString);
                        DeleteCacheEvent(Util.CompanyId());
                        CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + Util.CompanyId());
                    }

                    // Ghost events are not cloned; each is checked for double booking, and only
                    // those that pass are added to the second batch by their existing
                    // FkEventTypeId.
                    foreach (var eventTwo in eventsWithAbsence)
                    {
                        // uniqueId is needed for the ref signature of IsDoubledBooked and is not
                        // read afterwards.
                        string uniqueId = "";
                        if (IsDoubledBooked(eventTwo, ref uniqueId, ref collidingCompetences))
                        {
                            fail++;
                        }
                        else
                        {
                            cloneIdsWithAbsence.Add(eventTwo.FkEventTypeId);
                            ret++;
                        }
                    }

                    if (cloneIdsWithAbsence.Any())
                    {
                        var eventIdsString = string.Join(",", cloneIdsWithAbsence);

                        EventDB.Instance.GhostProtocol(eventIdsString);
                        DeleteCacheEvent(Util.CompanyId());
                        CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + Util.CompanyId());
                    }

                    // Traced: two events converted with no failures give ret 2, fail 0 and a 0
                    // tuple; three selected with one missing give ret 2, fail 1 and a -1 tuple
                    // that asks the user to check the schedule.
                    if (ret == 1 && fail == 0)
                    {
                        return new Tuple<int, string>(0, "Passet har konverterats");
                    }
                    else if (ret > 1 && fail == 0)
                    {
                        return new Tuple<int, string>(0, "Alla pass har konverterats");
                    }
                    else if (ret > 0 && fail > 0)
                    {
                        return new Tuple<int, string>(-1, "Alla pass kunde inte konverteras, kontrollera schemat.");
                    }
                    else if (ret == 0 && fail > 0)
                    {
                        // When nothing was converted, a colliding-competence text set by
                        // IsDoubledBooked is returned in place of the generic double-booking
                        // message.
                        if (!string.IsNullOrEmpty(collidingCompetences))
                        {
                            return new Tuple<int, string>(-1, collidingCompetences);
                        }
                        return new Tuple<int, string>(-1, "Inget pass konverterat, kontrollera dubbelbokningar och kontakta support@scheduler.example om problemet kvarstår.");
                    }
                }
            }
            catch (Exception ex)
            {
                // The selected ids are logged with the exception, and control then falls through
                // to the generic error tuple below.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "GhostProtocol", ex, events);
            }
            return new Tuple<int, string>(-1, "Ett fel uppstod, försök igen eller kontakta support@scheduler.example");
        }

        /// <summary>
        /// abcenceOption drives the path: above 1 marks the absence as covering the whole event,
        /// above 2 sends it to the multi-event path, and below 3 allows a need to be created here.
        /// start and end are parsed with TimeSpan.Parse, so "08:00" works and an unparsable value
        /// throws into the catch. Example: option 2 with createNeed "true" updates one event as a
        /// whole-event absence and then creates one need for it.
        /// </summary>
        public ReturnObject AddAbsence(string userId, string eventId, string schemaId, int absenceId, int abcenceOption, string start, string end, string dateStart, string dateEnd, string createNeed, bool createAbsenceOnEmpty)
        {
            var r = new ReturnObject();
            try
            {
                UserManger um = new UserManger();
                bool createNeedCheck = false;
                // A createNeed that is not a boolean string leaves createNeedCheck false; the
                // parse ignores case, so both "True" and "true" enable it.
                Boolean.TryParse(createNeed, out createNeedCheck);
                // First throws when the company has no system user with this user name, which
                // lands in the catch and returns the technical error; the id found is passed to
                // CreateNeedFromEvent for every need created.
                var dynamicUserId = um.RetriveSystemUserFromCompanyId(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser().CompanyId).First(u => u.UserName == "__StaffNeedsDynamicUser").pkId;
                var minutes = DateHelper.GetTimeInMinutesFromTimeSpan(TimeSpan.Parse(start), TimeSpan.Parse(end));
                // The nested event and absence objects carry only their pkId. hadOriginEvent
                // starts true here and is recomputed only in the single-event removal path.
                var absObj = new tblEventAbsence
                                 {
                                     tblEvent = new tblEvent { pkId = eventId },
                                     tblAbsence = new tblAbsence { pkId = absenceId },
                                     startTime = TimeSpan.Parse(start),
                                     stopTime = TimeSpan.Parse(end),
                                     isWholeEvent = abcenceOption > 1,
                                     hadOriginEvent = true,
                                     timeInMinutes = minutes

                                 };
                // The multi-event path is also taken when absenceId is 0 and both dates are given,
                // whatever the option; CreateAbsenceForMultipleEvents acts only on options 3 and
                // 4, so any other option ends in its failure result there.
                if (abcenceOption > 2 || (absenceId == 0 && !string.IsNullOrEmpty(dateStart) && !string.IsNullOrEmpty(dateEnd)))
                {
                    r = Instance.CreateAbsenceForMultipleEvents(absObj, dateStart, dateEnd, abcenceOption, createNeedCheck, createAbsenceOnEmpty, dynamicUserId, schemaId);
                }
                else
                {
                    r = Instance.CreateAbsenceForSingleEvent(eventId, absObj);
                }
                // Needs are created here only for the single-event options; the multi-event path
                // creates its own per event from createNeeds. A failed need turns the result to -1
                // even though the absence was already saved, as the message says.
                if (createNeedCheck && r.ReturnValue >= 0 && abcenceOption < 3)
                {
                    string needId;
                    if (Instance.CreateNeedFromEvent(eventId, start, end, dynamicUserId, out needId))
                    {
                        r.ReturnValue = 0;
                        r.Message = "Frånvaron har lagts till och ett nytt behov har skapats";
                    }
                    else
                    {
                        r.ReturnValue = -1;
                        r.Message = "Frånvaron har lagts till men behovet kunde inte skapas";
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "Event.cs", "AddAbsence", ex);

                r.ReturnValue = -1;
                r.Message = "Tekniskt fel. Om problemet kvarstår kontakta support@scheduler.example";
            }
            return r;
        }
        /// <summary>
        /// Adds an absence to one event when absObj.FkAbsenceId is above 0, and otherwise removes
        /// the event's existing absences. The result starts as the failure message, so any early
        /// return or exception that skips a success assignment gives -1.
        /// </summary>
        public ReturnObject CreateAbsenceForSingleEvent(string eventId, tblEventAbsence absObj)
        {
            var r = new ReturnObject { ReturnValue = -1, Message = "Frånvaron kunde inte läggas till. Försök igen eller kontakta support@scheduler.example" };
            try
            {
                var dbEvent = RetriveEventWithEventType(eventId);
                if (dbEvent == null)
                {
                    r.Message = "Eventet kunde inte hittas, försök igen eller kontakta support@scheduler.example";
                    return r;
                }
                // Both sides are parsed onto today's date, so only the time of day is compared;
                // when start and stop match the event type's display times, the absence is widened
                // to the whole event. A mismatch never clears a flag the caller already set.
                if (DateTime.Parse(absObj.startTime.ToString()) == DateTime.Parse(dbEvent.tblEventType.DisplayStartTime))
                {
                    if (DateTime.Parse(absObj.stopTime.ToString()) == DateTime.Parse(dbEvent.tblEventType.DisplayEndTime))
                    {
                        absObj.isWholeEvent = true;
                    }
                }
                // A non-null repeater link is overwritten with an empty string and saved before
                // the absence changes, so the stored event no longer points at a repeater item; an
                // already empty value is saved again as well.
                if (dbEvent.fkSchemaRepeaterItemId != null)
                {
                    dbEvent.fkSchemaRepeaterItemId = "";
                    UpdateEvent(dbEvent);
                }
                if (absObj.FkAbsenceId > 0)
                {
                    // The stop time comes before the start time in this call, matching the
                    // parameter order of UpdateEventAddAbsenceInApp.
                    if (UpdateEventAddAbsenceInApp(eventId, absObj.FkAbsenceId, absObj.stopTime, absObj.startTime, absObj.hadOriginEvent, absObj.isWholeEvent, dbEvent.tblEventType.BreakInMinutes))
                    {
                        r.ReturnValue = 0;
                        r.Message = "Frånvaron har lagts till";

                        // RemoveAbsenceAndReturnOvertime runs for every absence id except 9, which
                        // is the id UpdateEventAddAbsenceInApp checks before booking overtime.
                        if (absObj.tblAbsence.pkId != 9)
                        {
                            UserManager.Instance.RemoveAbsenceAndReturnOvertime(dbEvent.pkId, dbEvent.FkUserId, dbEvent.FkUserId, DateTime.Now);
                        }
                    }
                    else
                    {
                        r.Message = "Frånvaron kunde inte läggas till. Försök igen eller kontakta support@scheduler.example";
                    }
                    return r;
                }

                // From here FkAbsenceId is 0 or less, which this method handles as a removal
                // request; hadOriginEvent is recomputed from whether the event has any absence
                // rows. With none, nothing is removed and the failure result is returned.
                if (dbEvent.tblEventAbsence != null && dbEvent.tblEventAbsence.Count > 0)
                {
                    absObj.hadOriginEvent = true;
                }
                else
                {
                    absObj.hadOriginEvent = false;
                }
                if (absObj.hadOriginEvent)
                {
                    // Classification 12 is the one CreateAbsenceEvent assigns to the events it
                    // creates; such an event is deleted outright after its absence rows are
                    // removed. Any other event stays and has its overtime returned only when the
                    // removal succeeded.
                    if (dbEvent.tblEventType.tblEventTypeClassification.pkId != 12)
                    {
                        if (RemoveEventAbsence(eventId))
                        {
                            UserManager.Instance.RemoveAbsenceAndReturnOvertime(dbEvent.pkId, dbEvent.FkUserId, dbEvent.FkUserId, DateTime.Now);
                        }
                    }
                    else
                    {
                        RemoveEventAbsence(eventId);
                        // DeleteEvent receives the stub from absObj, which in calls from
                        // AddAbsence holds only the event id.
                        this.DeleteEvent(absObj.tblEvent);
                    }

                    // The success result is set whether or not RemoveEventAbsence reported
                    // success.
                    r.ReturnValue = 0;
                    r.Message = "Frånvaron har tagits bort";
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateAbsenceForSingleEvent", ex, eventId, absObj);
            }
            return r;
        }
        /// <summary>
        /// Applies the absence to all of one user's events across a date range and can create
        /// absence events on days that have none. Option 3 narrows the range to the reference
        /// event's own date and option 4 uses dateStart and dateEnd; any other option returns -1.
        /// </summary>
        public ReturnObject CreateAbsenceForMultipleEvents(tblEventAbsence absObj, string dateStart, string dateEnd, 
                                                           int abcenceOption, bool createNeeds, bool createAbsenceOnEmpty, 
                                                           string dynamicUserId, string schemaId)
        {
            var r = new ReturnObject();
            try
            {
                List<DateTime> dates = new List<DateTime>();
                var updateCount = 0;
                var removeCount = 0;
                var absenceCount = 0;

                if (abcenceOption == 4 || abcenceOption == 3)
                {
                    // The event named in absObj supplies only the user and, for option 3, the
                    // date; a null result here would throw into the catch.
                    var currentEvent = RetrieveEventWithAllInfo(absObj.tblEvent.pkId);
                    var currentUserId = currentEvent.FkUserId;
                    DateTime parsedDateStart;
                    DateTime parsedDateEnd;
                    if (abcenceOption == 3)
                    {
                        // The date is formatted with the current culture and parsed back by
                        // DateTime.TryParse, which uses the same culture, so the round trip keeps
                        // the day; both ends of the range become that one day.
                        dateStart = currentEvent.dateStart.Date.ToString(CultureInfo.CurrentCulture);
                        dateEnd = currentEvent.dateStart.Date.ToString(CultureInfo.CurrentCulture);
                    }
                    if (DateTime.TryParse(dateStart, out parsedDateStart) && DateTime.TryParse(dateEnd, out parsedDateEnd))
                    {
                        // Events are fetched with one extra day on each side of the range, and the
                        // result of CheckForEmptyDates is used below as the list of days that get
                        // absence events.
                        var events = GetEventFromDateIdAndUserId(parsedDateStart.AddDays(-1), parsedDateEnd.AddDays(1), currentUserId);
                        List<DateTime> datesOnNoneExistingEvent = CheckForEmptyDates(events, parsedDateStart, parsedDateEnd);
                        foreach (var ev in events)
                        {
                            dates.Add(ev.WorkStartDateTime.Date);
                            if (ev != null)
                            {
                                // The same repeater-link clearing as in the single-event path,
                                // done for each fetched event.
                                if (ev.fkSchemaRepeaterItemId != null)
                                {
                                    ev.fkSchemaRepeaterItemId = "";
                                    UpdateEvent(ev);
                                }
                                // The update branch needs a positive absence id and a loaded event
                                // type, and events with classification 4 are left unchanged. When
                                // either condition fails, the else branch removes the event's
                                // absences instead, so a zero absence id clears every fetched
                                // event.
                                if (absObj.FkAbsenceId > 0 && ev.tblEventType != null)
                                {
                                    if (ev.tblEventType.tblEventTypeClassification == null || ev.tblEventType.tblEventTypeClassification.pkId != 4)
                                    {
                                        // The event type's own TimeStart and TimeEnd are used
                                        // instead of the times on absObj, so each event gets an
                                        // absence over its full scheduled span; absObj supplies
                                        // only the flags.
                                        if (UpdateEventAddAbsenceInApp(ev.pkId, absObj.FkAbsenceId, ev.tblEventType.TimeEnd, ev.tblEventType.TimeStart, 
                                            absObj.hadOriginEvent, absObj.isWholeEvent, ev.tblEventType.BreakInMinutes))
                                        {
                                            updateCount++;
                                            if (createNeeds)
                                            {
                                                var needId = "";
                                                // A failed need here is neither counted nor
                                                // reflected in the result.
                                                Instance.CreateNeedFromEvent(ev.pkId, ev.tblEventType.DisplayStartTime, ev.tblEventType.DisplayEndTime, dynamicUserId, out needId);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (RemoveEventAbsence(ev.pkId))
                                    {
                                        removeCount++;
                                    }
                                }
                            }
                        }
                        // Each absence event is created through AddAbsence with
                        // createAbsenceOnEmpty false, so that nested call creates no further
                        // events.
                        if (createAbsenceOnEmpty)
                        {
                            foreach (var date in datesOnNoneExistingEvent)
                            {
                                if (CreateAbsenceEvent(currentUserId, absObj.FkAbsenceId, date.ToShortDateString(), schemaId))
                                {
                                    absenceCount ++;
                                }
                            }
                        }

                        // Success needs at least one updated event; removals and absence events on
                        // empty days alone fall through to the -1 result below. Example: two
                        // shifts updated and one empty day filled give a message reporting 2 and
                        // 1.
                        if (updateCount > 0)
                        {

                            if (absenceCount > 0)
                            {
                                r.ReturnValue = 0;
                                r.Message = "Frånvaro har lagts på " + updateCount + " pass och " + absenceCount + " frånvaropass har skapats på tomma dagar inom tidsintervallet.";
                            }
                            else
                            {
                                r.ReturnValue = 0;
                                r.Message = "Frånvaro har lagts på " + updateCount + " pass";
                            }
                            return r;
                        }
                    }
                }
                r.ReturnValue = -1;
                r.Message = "Frånvaron kunde inte läggas till. Försök igen eller kontakta support@scheduler.example";
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateAbsenceForMultipleEvents", ex, absObj, dateStart, dateEnd);
                r.ReturnValue = -1;
                r.Message = "Frånvaron kunde inte läggas till. Försök igen eller kontakta support@scheduler.example";
            }
            return r;
        }
        /// <summary>
        /// Creates a default event for the user on date, marks it with classification 12 and then
        /// adds the absence through AddAbsence with option 3, which marks it whole-event and runs
        /// the multi-event path for that single day. Returns true only when the event is created
        /// and AddAbsence returns 0 or more.
        /// </summary>
        public bool CreateAbsenceEvent(string userId, int absenceId,string date, string schemaId)
        {
            try
            {
                var eventInfo = EventInfo(userId, date, schemaId);
                eventInfo.eventTypeClassficationId = 12;
                string returnId = CreateEventAndReturnEventId(eventInfo);
                if (!string.IsNullOrWhiteSpace(returnId))
                {
                    if (string.IsNullOrWhiteSpace(returnId))
                    {
                        return false;
                    }
                    // createNeed "false" and createAbsenceOnEmpty false stop this nested call from
                    // creating needs or more events; the 08:00–16:00 defaults from EventInfo are
                    // passed as the absence times.
                    if (AddAbsence(userId, returnId, schemaId, absenceId, 3, eventInfo.timeStart, eventInfo.timeEnd, date, date,"false",false).ReturnValue >= 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateAbsence", ex, userId, absenceId, date);
                return false;
            }
        }


        /// <summary>
        /// Builds the request for a new event with fixed defaults: 08:00 to 16:00, no break, a
        /// fixed colour and background image, and template saving off. The company comes from the
        /// current web user, and CreateAbsenceEvent changes the classification afterwards.
        /// </summary>
        private static EventInfoFromWeb EventInfo(string CurrentUserId, string CurrentUserDate, string schemaId)
        {
            var eventInfo = new EventInfoFromWeb
                                {
                                    userId = CurrentUserId,
                                    companyId = Util.RetriveCurrentWebUser().CompanyId,
                                    schemaId = schemaId,
                                    date = CurrentUserDate,
                                    row = 0,
                                    eventId = "",
                                    timeStart = "08:00:00.0000000",
                                    timeEnd = "16:00:00.0000000",
                                    text = "",
                                    comment = "",
                                    color = "FF0000",
                                    breakInMin = 0,
                                    breakStart = null,
                                    bgImage = "bgE0.png",
                                    saveAsTemplate = "off",
                                    saveTemplateOnAllSchema = "off",
                                    hfAccountable = "",
                                    changeUpcomingEvents = false,
                                    eventTypeClassficationId = 0
                                };
            return eventInfo;
        }

        /// <summary>
        /// Builds the absence row, computes its minutes net of break overlap, saves it with
        /// UpdateEventAddAbsence and, for absence id 9, books an overtime balance. Returns false
        /// only when the save fails, because any exception in the minute calculation just sets the
        /// minutes to 0.
        /// </summary>
        private bool UpdateEventAddAbsenceInApp(string eventId, int absenceId, TimeSpan? endTime, TimeSpan? startTime, bool hadOriginEvent, bool isWholeEvent, int? eventBreakInMinutes)
        {
            UserManger um = new UserManger();
            var absence = new tblEventAbsence
                              {
                                  tblAbsence = new tblAbsence { pkId = absenceId },
                                  tblEvent = new tblEvent { pkId = eventId },
                                  isWholeEvent = isWholeEvent,
                                  stopTime = endTime,
                                  startTime = startTime,
                                  hadOriginEvent = hadOriginEvent
                              };
            // Absence id 2 is forced to whole-event with 0 minutes, but the block below still
            // overwrites the 0 whenever startTime has a value.
            if (absenceId == 2)
            {
                absence.timeInMinutes = 0;
                absence.isWholeEvent = true;
            }
            try
            {
                // A start time without a stop time makes stopTime.Value throw, and the catch turns
                // that into 0 minutes.
                if (absence.startTime != null)
                {
                    int timeInMinutes = DateHelper.GetTimeInMinutesFromTimeSpan(absence.startTime.Value, absence.stopTime.Value);

                    absence.timeInMinutes = timeInMinutes;

                    // Om frånvaron överlappar pausen
                    if (eventBreakInMinutes.HasValue)
                    {
                        // The break start is read from the stored event type, while the break
                        // length comes from the caller's eventBreakInMinutes.
                        var tblEvent = RetrieveEventWithAllInfo(eventId);
                        if (tblEvent.tblEventType.BreakStartTime != null)
                        {
                            TimeSpan breakStart = tblEvent.tblEventType.BreakStartTime.Value;
                            TimeSpan breakEnd = breakStart.Add(TimeSpan.FromMinutes(eventBreakInMinutes.Value));

                            // Both ends are placed on today's date; when start is not before stop,
                            // the absence crosses midnight and its end moves to tomorrow, so
                            // 22:00–06:00 spans eight hours instead of a negative range.
                            DateTime absenceStart = DateTime.Parse(absence.startTime.ToString());
                            DateTime absenceEnd = DateTime.Parse(absence.stopTime.ToString());
                            if (absence.startTime >= absence.stopTime)
                                absenceEnd = absenceEnd.AddDays(1);

                            // breakStart is always taken on today's date, so for an absence that
                            // crosses midnight, a break after midnight falls before the absence
                            // and gives no overlap.
                            DateTime breakStartDate = DateTime.Today + breakStart;
                            DateTime breakEndDate = DateTime.Today + breakEnd;

                            decimal minutes = DateHelper.GetOverlapingMinutes(new[] { absenceStart, absenceEnd }, new[] { breakStartDate, breakEndDate });
                            // The overlap is rounded half away from zero before it is subtracted,
                            // so an overlap of 30.5 minutes removes 31.
                            absence.timeInMinutes = absence.timeInMinutes - decimal.ToInt32(Math.Round(minutes, MidpointRounding.AwayFromZero));
                        }
                    }

                    // A negative result is clamped to 0 minutes.
                    if (absence.timeInMinutes < 0)
                        absence.timeInMinutes = 0;
                }
            }
            catch
            {
                absence.timeInMinutes = 0;
            }

            // The need link is cleared and the id-9 overtime entry written only after a successful
            // save; a failed save changes nothing more.
            bool ret = UpdateEventAddAbsence(absence);
            if (!ret)
            {
                return false;
            }
            else
            {
                // Clear the event's link to its original need event
                RemoveEventfkOriginalNeedEventId(eventId);

                // Overtime
                if (absence.FkAbsenceId == 9)
                {
                    // Fetch the event
                    tblEvent myEvent = RetriveEvent(eventId);

                    // Calculate balance for overtime
                    int overtimeBalance = OvertimeSaldoFromAbsence(myEvent, myEvent.tblEventType, absence);

                    // Create or update overtime
                    um.CreateOrUpdateOvertimeForAbsence(myEvent.FkUserId, absence.tblEvent.pkId, overtimeBalance);
                }
                return true;
            }
        }

        /// <summary>
        /// Calculate the overtime balance from an absence.
        /// </summary>
        /// <param name="currentEvent">The source event.</param>
        /// <param name="eventType">The source event tyoe.</param>
        /// <param name="eventAbsence">The absence.</param>
        /// <returns>An <see cref="int"/> with balance in minutes.</returns>
        private static int OvertimeSaldoFromAbsence(tblEvent currentEvent, tblEventType eventType, tblEventAbsence eventAbsence)
        {
            // Set saldo
            int saldo = 0;

            // Check if the time span for the absence is there
            if (eventAbsence.startTime.HasValue && eventAbsence.stopTime.HasValue)
            {
                // Fetch the start and stop time
                var absenceStart = (TimeSpan)eventAbsence.startTime;
                // When either time is missing, the balance stays 0. Example: an 08:00–16:00
                // absence with a 30-minute break at 12:00 and no earlier entries gives -480 + 30 -
                // 0 = -450 minutes.
                var absenceEnd = (TimeSpan)eventAbsence.stopTime;

                // Calculate overtime balance
                saldo = -SchemaManager.OvertimeSaldoCalc(absenceStart.TotalMinutes, absenceEnd.TotalMinutes);

                // Calculate the break time for the absence
                saldo += SchemaManager.BreakTime(absenceStart, absenceEnd, eventType);

                /* The point with this is to remove the earlier addition of working time for 
                 * the event. As a overtime absence will (if it overlaps the event) start with work 
                 * addition and subtraction. As the time is not an "overtime gain" this will be 
                 * removing that additive and subtractive save. 
                 */
                saldo -= SchemaManager.ReturnOvertimeToUser(currentEvent.FkUserId, currentEvent.pkId, currentEvent.FKCompanyId);
            }
            // Return the overtime balance
            return saldo;
        }

        /// <summary>
        /// Calculate overtime balance
        /// </summary>
        /// <param name="start">An <see cref="double"/>.</param>
        /// <param name="end">An <see cref="double"/>.</param>
        /// <returns>An <see cref="int"/>.</returns>
        private static int OvertimeSaldoCalc(double start, double end)
        {
            // Works in minutes from midnight and wraps when start is not before end: 1320 (22:00)
            // to 360 (06:00) gives 1440 - 1320 + 360 = 480, and equal values give a full 1440.
            return start >= end ? (int)(24.0 * 60 - start + end) : (int)(end - start);
        }

        /// <summary>
        /// Calculate break time for absense.
        /// </summary>
        /// <param name="absenceStart">The <see cref="TimeSpan"/> for absence start.</param>
        /// <param name="absenceEnd">The <see cref="TimeSpan"/> for absence end.</param>
        /// <param name="eventType">The event type <see cref="tblEventType"/>.</param>
        /// <returns>An <see cref="int"/> with value in minutes.</returns>
        private static int BreakTime(TimeSpan absenceStart, TimeSpan absenceEnd, tblEventType eventType)
        {
            // Returns the minutes of the break covered by the absence, tested in this order:
            // absence starts inside the break and ends after it, absence ends inside the break and
            // starts before it, break lies wholly inside the absence. With a 30-minute break at
            // 12:00, 12:10–16:00 gives 20, 08:00–12:15 gives 15 and 08:00–16:00 gives 30. An
            // absence wholly inside the break, such as 12:05–12:20, matches none and gives 0, as
            // does a missing or zero break.
            if (eventType.BreakStartTime.HasValue)
            {
                if (eventType.BreakInMinutes.HasValue)
                {
                    if (eventType.BreakInMinutes.Value > 0)
                    {
                        var breakStart = eventType.BreakStartTime.Value;
                        var breakLength = TimeSpan.FromMinutes(eventType.BreakInMinutes.Value);
                        TimeSpan breakEnd = breakStart.Add(breakLength);

                        if (InBetween(absenceStart, breakStart, breakEnd) && absenceEnd > breakEnd)
                        {
                            return (int)(breakEnd - absenceStart).TotalMinutes;
                        }
                        if (InBetween(absenceEnd, breakStart, breakEnd) && absenceStart < breakStart)
                        {
                            return (int)(absenceEnd - breakStart).TotalMinutes;
                        }
                        if (InBetween(breakStart, absenceStart, absenceEnd) && InBetween(breakEnd, absenceStart, absenceEnd))
                        {
                            return (int)(breakEnd - breakStart).TotalMinutes;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Return overtime to user (delete overtime).
        /// </summary>
        /// <param name="pkUserId">The user pkId <see cref="string"/>.</param>
        /// <param name="eventId">The event pkId <see cref="string"/>.</param>
        /// <param name="companyId">The companyId <see cref="string"/>.</param>
        /// <param name="amountOfRows">Amount of rows to fetch, 0 for all. <see cref="int"/>.</param>
        /// <returns>An <see cref="int"/> with value in minutes.</returns>
        private static int ReturnOvertimeToUser(string pkUserId, string eventId, string companyId, int amountOfRows = 0)
        {
            // All the company's rows are read before filtering by user, so an entry for this
            // event is found however many newer entries the company has.
            var overtimeList =
                um.ListOvertimeByCompanyId(companyId, amountOfRows)
                  .Where(o => o.overtimeHistoryUserId == pkUserId)
                  .ToList();

            // Sums the saldo of this user's entries for this event that have trigger id 2; with no
            // entries, or none matching, the result is 0.
            int minutesToRemove = 0;

            // Clean up old overtime - if exists
            if (overtimeList.Any())
            {
                // Fetch old save from database
                minutesToRemove = overtimeList.Where(e => e.fkEventId == eventId && e.fkTriggerId == 2).Sum(selector => selector.overtimeHistorySaldo);
            }
            return minutesToRemove;
        }

        private static bool InBetween(TimeSpan value, TimeSpan start, TimeSpan end)
        {
            // Both ends are inclusive, so an absence that starts exactly at the break end and runs
            // past it matches the first BreakTime case and yields 0 minutes.
            return value >= start && value <= end;
        }
    }
}
