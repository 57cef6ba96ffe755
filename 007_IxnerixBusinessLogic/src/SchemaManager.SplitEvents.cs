/*
 * Splits one scheduled shift into two parts: the first part ends at a chosen time and the second
 * part starts at a chosen time. Either part, or the time between them, can be turned into an open
 * staffing need. SplitEvent takes the user and company from the web context, while SplitEventInApp
 * takes user, company and schema as arguments. Each split clones the shift's template into a new
 * custom template for the shortened first part and builds the second part's event and template
 * from the chosen start up to the template's display end time. It then copies event classes,
 * required competences and addons from the original onto the new parts. All writes run inside one
 * ReadUncommitted TransactionScope that is completed only on the success paths, so an early return
 * or an exception leaves the scope disposed without being committed.
 */
#region Lib
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
#endregion

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        /// <summary>
        /// Builds a new event and a custom, inactive template for the stretch of an existing event
        /// from startTime to endTime, parsed as TimeSpan strings, and returns them with the given
        /// schema id without saving anything. Times are laid on the event's dateStart, and that
        /// date moves forward a day when the stretch lies after midnight of an overnight template.
        /// The break is cut down to what overlaps the stretch and may be removed from one of its
        /// ends.
        /// </summary>
        public static Tuple<tblEvent, tblEventType, string> EventAndEventTypeInApp(string eventId, string startTime, string endTime, string userId, string schemaId, BreakStartAndLength breakStartAndLength = null)
        {

            // The event is loaded together with its template, because the template's times and
            // break drive every later step.
            tblEvent Event = Instance.RetriveEventWithEventType(eventId);
            tblEventType eventType = Event.tblEventType;

            DateTime orgDateStart = Event.dateStart; //datum då passet är satt
            bool passedMidnight = false; //ifall nya eventet ska gå över midnatt
            var timeStart = TimeSpan.Parse(startTime);
            var timeEnd = TimeSpan.Parse(endTime);

            // Both ends start on the booked date; an end that is not after the start is pushed to
            // the next day further down.
            var eventStartDateTime = orgDateStart.Date + timeStart;
            var eventEndDateTime = orgDateStart.Date + timeEnd;

            //kollar om eventets originalstart-och sluttid passerar midnatt för att det ska kunnna
            //kalkyleras hur många minuter passet övergår midnatt, om det inte gör det finns det
            //inget behov att lägga till en dag på alla eventen startDateTime, endDateTime, orgDateStart
            if (eventType.TimeStart >= eventType.TimeEnd && timeStart <= timeEnd)
            {
                // Reached when the source template runs over midnight (its start is at or after
                // its end) but the requested stretch does not wrap on its own, so the stretch is
                // taken to lie after midnight: its end moves to the next day, and passedMidnight
                // tells the later steps to move the date as well.
                eventEndDateTime = eventEndDateTime.AddDays(1);
                passedMidnight = true;
            }

            int breakTimeInMinutes;
            TimeSpan? breakStart = null;

            // A break passed by the caller counts only if its length is positive; otherwise the
            // break length starts at zero and breakStart stays null.
            if (breakStartAndLength != null && breakStartAndLength.LengthInMinutes > 0)
            {
                breakStart = breakStartAndLength.StartTime;
                breakTimeInMinutes = breakStartAndLength.LengthInMinutes;
            }
            else
                breakTimeInMinutes = 0;



            // The source template's own break replaces any break passed in, provided both its
            // start and its length are set.
            if (eventType.BreakStartTime != null)
            {
                if (eventType.BreakInMinutes != null)
                {
                    breakStart = eventType.BreakStartTime;
                    breakTimeInMinutes = (int)eventType.BreakInMinutes;
                }
            }

            // Once a break is known, its length is replaced by the minutes it actually overlaps
            // the stretch, and BreakTimeInMinutes then decides whether it stays inside the stretch
            // or is cut from an end. Example: stretch 08:00–12:00 with a break at 07:30 for 60
            // minutes gives an overlap of 30; the break begins before the stretch, so the start
            // becomes 08:30 and the break is dropped.
            if (breakStart != null)
            {
                // The break end is a clock time plus minutes, so it can reach 24 hours or more
                // when the break runs past midnight.
                TimeSpan breakEnd = breakStart.Value.Add(TimeSpan.FromMinutes(breakTimeInMinutes));
                DateTime breakStartDateTime = orgDateStart.Date + breakStart.Value;
                DateTime breakEndDateTime = orgDateStart.Date + breakEnd;
                // The overlap in minutes is rounded half away from zero before it is converted to
                // an int.
                breakTimeInMinutes = Convert.ToInt32(Math.Round(DateHelper.GetOverlapingMinutes
                    (new DateTime[] { eventStartDateTime, eventEndDateTime },
                    new DateTime[] { breakStartDateTime, breakEndDateTime }),
                    MidpointRounding.AwayFromZero));

                // timeStart, timeEnd, breakStart, eventEndDateTime, passedMidnight and
                // orgDateStart are all passed by ref and may be changed; the return value is the
                // break length the stretch keeps.
                breakTimeInMinutes = BreakTimeInMinutes
                    (breakTimeInMinutes, breakStartDateTime, eventStartDateTime, breakEndDateTime, breakEnd, ref eventEndDateTime, ref passedMidnight, ref timeStart, ref timeEnd, ref breakStart, ref orgDateStart);
            }
            else
            {
                // With no break, the date moves a day only for a stretch past midnight whose end
                // hour is not 0; an end at 00:00 keeps the booked date.
                if (eventEndDateTime.Hour != 0 && passedMidnight)
                    orgDateStart = orgDateStart.AddDays(1);
            }


            // Covers a stretch that wraps (start at or after end) when the template does not
            // itself cross midnight: the end moves to the next day so the duration stays positive.
            if (eventStartDateTime >= eventEndDateTime && !passedMidnight)
            {
                eventEndDateTime = eventEndDateTime.AddDays(1);
            }

            // The total is measured from the possibly moved date plus the possibly adjusted start,
            // to the end's date plus the end time, less the kept break. Example: template
            // 22:00–06:00 on day D and stretch 02:00–06:00 with no break: the end is D+1 06:00 and
            // the date becomes D+1, so 06:00 minus 02:00 on D+1 gives 240.
            DateTime newStartTime = orgDateStart.Date + timeStart;
            double totalTimeInMinutes = Convert.ToInt32((eventEndDateTime.Date + timeEnd - newStartTime).TotalMinutes) - breakTimeInMinutes;

            // The new event keeps the source's subject, body, order and count and is stamped as
            // created by userId; its start and end dates are both the computed date, while the
            // clock times are carried by the template.
            tblEvent e = new tblEvent
            {
                FkUserCreatedById = userId,
                Subject = Event.Subject,
                Body = Event.Body,
                dateStart = orgDateStart,
                dateEnd = orgDateStart,
                orderBy = Event.orderBy,
                Count = Event.Count,
                CreateDate = DateTime.Now,
                ModifyDate = DateTime.Now
            };

            // The template is marked custom and inactive and receives the adjusted times, the kept
            // break and the computed TimeUnit; it copies alias, name, color, image and user count
            // from the source template.
            tblEventType et =
                new tblEventType()
                {
                    FkCompanyId = eventType.pkId,
                    Alias = eventType.Alias,
                    Name = eventType.Name,
                    TimeUnit = (int)totalTimeInMinutes,
                    TimeStart = timeStart,
                    TimeEnd = timeEnd,
                    BreakStartTime = breakStart,
                    BreakInMinutes = breakTimeInMinutes,
                    Color = eventType.Color,
                    BgImage = eventType.BgImage,
                    IsCustom = true,
                    isActive = false,
                    CreateDate = DateTime.Now,
                    ModifyDate = DateTime.Now,
                    userCount = eventType.userCount,
                    FkSchemaId = schemaId
                };

            // The classification and customer links are set through EntityKey values, so the new
            // template points at the same rows by key without the source template's loaded related
            // objects being attached to it.
            if (eventType.tblEventTypeClassification != null)
                et.tblEventTypeClassificationReference.EntityKey = 
                    new System.Data.EntityKey("IxnerixEntities.tblEventTypeClassification", "pkId", eventType.tblEventTypeClassification.pkId);

            if (eventType.tblCustomer != null)
                et.tblCustomerReference.EntityKey =
                    new System.Data.EntityKey("IxnerixEntities.tblCustomer", "pkId", eventType.tblCustomer.pkId);

            // Nothing has been saved yet; SplitEventInApp creates the template first and then the
            // event, linked to that template's new id.
            return new Tuple<tblEvent, tblEventType, string>(e, et, schemaId);
        }

        /// <summary>
        /// Metoden räknar ut ifall breaket justeras pga kollissioner med startdatum i passets start
        /// </summary>
        /// <param name="breakTimeInMinutes"></param>
        /// <param name="breakStartDateTime"></param>
        /// <param name="startDateTime"></param>
        /// <param name="breakEndDateTime"></param>
        /// <param name="breakEnd"></param>
        /// <param name="endDateTime"></param>
        /// <param name="passedMidnight"></param>
        /// <param name="timeStart"></param>
        /// <param name="timeEnd"></param>
        /// <param name="breakStart"></param>
        /// <param name="eventDate"></param>
        /// <returns></returns>
        private static int BreakTimeInMinutes(int breakTimeInMinutes, DateTime breakStartDateTime,
            DateTime startDateTime, DateTime breakEndDateTime, TimeSpan breakEnd, ref DateTime endDateTime, ref bool passedMidnight,
            ref TimeSpan timeStart, ref TimeSpan timeEnd, ref TimeSpan? breakStart, ref DateTime eventDate)
        {


            // A break that overlaps the stretch is cut to fit here; a break with no overlap takes
            // the other branch, where it is only cleared and the date still moves a day for a
            // stretch past midnight.
            if (breakTimeInMinutes > 0)
            {
                // Both flags are computed from the end value as passed in, before it may move to
                // the next day below. The first flag is true when the break begins at or before
                // the stretch start; the second is true when the break ends at or after the
                // stretch end.
                bool breakSlutarEfterPassetsStart = breakStartDateTime <= startDateTime;
                bool breakSlutarInnebassRasteitInnebassPassetsStart = breakEndDateTime >= endDateTime;

                // A stretch whose start is not before its end wraps past midnight, so its end
                // moves a day and passedMidnight is set for the caller.
                if (startDateTime >= endDateTime)
                {
                    endDateTime = endDateTime.AddDays(1);
                    passedMidnight = true;
                }



                // The break covers the stretch start, so the stretch now begins where the break
                // ends, and an end of 24 hours or more is brought back within one day. Example: a
                // break at 23:30 for 60 minutes ends at 24:30, which becomes 00:30.
                if (breakSlutarEfterPassetsStart)
                {
                    if (breakEnd.TotalHours >= 24)
                    {
                        breakEnd = breakEnd.Subtract(TimeSpan.FromHours(24));
                    }

                    timeStart = breakEnd;
                }


                // The break covers the stretch end, so the stretch now ends where the break
                // begins; when that time is under 24 hours, passedMidnight is cleared.
                if (breakSlutarInnebassRasteitInnebassPassetsStart)
                {
                    timeEnd = (TimeSpan)breakStart;
                    if (timeEnd.TotalHours < 24)
                    {
                        passedMidnight = false;
                    }
                }


                // When the break covers both ends, the stretch is set to the break span itself. If
                // the break end is not after its start, the end is set to start plus length less
                // one day, e.g. 23:00 plus 120 minutes less a day gives 01:00.
                if (breakSlutarEfterPassetsStart & breakSlutarInnebassRasteitInnebassPassetsStart)
                {

                    timeStart = (TimeSpan)breakStart;
                    timeEnd = breakEnd;
                    if (timeEnd <= timeStart)
                    {
                        timeEnd = timeStart
                            .Add(TimeSpan.FromMinutes(breakTimeInMinutes))
                            .Subtract(TimeSpan.FromDays(1));
                    }
                }

                // Once the break has been cut from an end, or has become the stretch itself, the
                // stretch carries no break of its own, so its start is cleared and zero is
                // returned.
                if (breakSlutarEfterPassetsStart|breakSlutarInnebassRasteitInnebassPassetsStart)
                {
                    breakStart = null;
                    breakTimeInMinutes = 0;
                }

                // The date moves a day only when the stretch still passes midnight and its final
                // start is before its final end.
                if (passedMidnight && timeStart < timeEnd)
                {
                    eventDate = eventDate.AddDays(1);
                }

            }
            else
            {
                // With no overlap the break start is dropped, but breakTimeInMinutes is returned
                // exactly as the caller computed it.
                if (passedMidnight)
                    eventDate = eventDate.AddDays(1);

                breakStart = null;
            }

            // The caller subtracts this value from the stretch's total minutes.
            return breakTimeInMinutes;
        }

        /// <summary>
        /// Metoden delar upp ett pass i två pass, den ska ha samma pass i hela passet och ifall upppdelningen
        /// ska göras i Behov ska passet markeras som originalbehov, behov markeras som ett originalbehov ifall
        ///  behovet eventuellt delas upp / "Tas bort"
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="firstEventEndTime">Föreslaget starttid för passet</param>
        /// <param name="secondEventStartTime">Föreslaget sluttid för passet</param>
        /// <param name="createStaffNeed">Ifall ett behov ska skapat pass också skas</param>
        /// <param name="currentStaffNeedsDynamicUser">Behovets dynamiska användare. Ifall den är null hämtas
        /// den från företagets tblCompany dynamicUser</param>
        /// <param name="firstEventToNeeds">Parametern sätter det första passet som behov</param>
        /// <param name="secondEventToNeeds">Parameter sätter det andra passet som behov</param>
        /// <returns></returns>
        public object SplitEvent(
            string eventId,
            string firstEventEndTime,
            string secondEventStartTime,
            bool createStaffNeed,
            string currentStaffNeedsDynamicUser,
            bool firstEventToNeeds = false,
            bool secondEventToNeeds = false
            )
        {

            // Every database write of the split shares this scope. Complete is called only on the
            // two success returns, so each failure path leaves the scope to be disposed without
            // committing, and the writes are rolled back.
            TransactionScope myScope =
new TransactionScope(TransactionScopeOption.Required,
new TransactionOptions
{
    IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted
});

            try
            {
                string status = "";
                string message = "";
                string eventTypeId = "";

                // Everything needed from the original shift is read before the shift is changed:
                // its template, event classes, required competences, addons, the linked need id
                // and the work start and end. These values are copied onto the new parts after the
                // first part has moved to a new template.
                tblEvent firstEvent = RetriveEvent(eventId);

                tblEventType et = firstEvent.tblEventType;
                List<tblEventClass> orgEventClassList = EventDB.Instance.ListEventClassesForEvent(firstEvent);
                List<tblEventTypeCompetence> reqComp =
                    CompetenceManager.ListEventTypeCompetences(firstEvent.FkEventTypeId).Where(c => c.requiresCompetence).ToList();
                List<tblEventAddon> eventTypeAddons = Instance.ListEventTypeAddons(firstEvent.FkEventTypeId);
                // The company's dynamic user owns the events placed in the needs; this variant
                // takes it only from the company, with no fallback.
                string currentNeedDynamicUser = CurrentStaffNeedsDynamicUser(firstEvent.FKCompanyId);
                string orgOriginalEventIdIfExists = firstEvent.fkOriginalNeedEventId;

                var orgWorkStart = firstEvent.WorkStartDateTime;
                var orgWorkEnd = firstEvent.WorkEndDateTime;

                // The second part's event and template are built from the chosen second start and
                // the original template's display end time, but they are saved only after the
                // first part has been updated.
                Tuple<tblEvent, tblEventType, string> firstEventTuple =
                EventAndEventType(eventId, secondEventStartTime, et.DisplayEndTime);

                string firstEventTypeId = "";

                //Uppdaterar då passet med nya tiden 
                tblEventType firstEventType = Util.CloneEntity(et);
                // Clearing pkId makes the clone a new template; the first part keeps the original
                // start and ends at firstEventEndTime.
                firstEventType.pkId = "";
                firstEventType.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", Util.CompanyId());
                firstEventType.IsCustom = true;

                firstEventType.TimeEnd = TimeSpan.Parse(firstEventEndTime);
                // breakStartAndLength keeps the original break unchanged for the need created
                // later, while the first part's own break is cut down to the minutes it overlaps
                // the shortened span.
                BreakStartAndLength breakStartAndLength = new BreakStartAndLength() { StartTime = null, LengthInMinutes = 0 };
                int overLapingTime = 0;
                if (firstEventType.BreakStartTime != null && firstEventType.BreakInMinutes != null)
                {
                    breakStartAndLength.StartTime = firstEventType.BreakStartTime;
                    breakStartAndLength.LengthInMinutes = firstEventType.BreakInMinutes.Value;

                    DateTime dt = firstEvent.WorkStartDateTime.Date;
                    DateTime startTime = dt + firstEventType.TimeStart.Value;
                    DateTime endTime = dt + firstEventType.TimeEnd.Value;
                    // A first part whose end is not after its start is taken to run into the next
                    // day.
                    if (startTime >= endTime)
                        endTime = endTime.AddDays(1);
                    DateTime startBreakTime = dt + firstEventType.BreakStartTime.Value;
                    DateTime endBreakTime = startBreakTime.AddMinutes(firstEventType.BreakInMinutes.Value);

                    // Example: original 08:00–16:00 with a 30-minute break at 12:00. With a first
                    // end of 12:15 the overlap is 15, so the first part keeps a 15-minute break;
                    // with a first end of 11:00 the overlap is 0 and the break start is cleared.
                    overLapingTime = Convert.ToInt32(Math.Round(DateHelper.GetOverlapingMinutes
                        (new DateTime[] { startTime, endTime },
                        new DateTime[] { startBreakTime, endBreakTime }),
                        MidpointRounding.AwayFromZero));


                    firstEventType.BreakInMinutes = overLapingTime;
                    if (overLapingTime == 0)
                        firstEventType.BreakStartTime = null;
                }

                // TimeUnit holds the first part's worked minutes: the span from its start to its
                // new end, less the break minutes it keeps.
                firstEventType.TimeUnit = DateHelper.GetTimeInMinutesFromTimeSpan
                    ((TimeSpan)firstEventType.TimeStart, (TimeSpan)firstEventType.TimeEnd) - overLapingTime;
                // The link to an original need is cleared on the loaded entity and, once the event
                // has switched template, in the database as well.
                firstEvent.fkOriginalNeedEventId = null;

                CreateEventType(firstEventType, Util.CompanyId(), ref firstEventTypeId);

                // If the template switch fails, the method returns before anything else is
                // written; the scope is not completed, so the new template is rolled back with it.
                if (UpdateEventChangeEventType(firstEvent, firstEventTypeId, ref message))
                {
                    EventDB.Instance.UpdateOriginalNeedOnEvent(firstEvent.pkId, null);
                }
                else
                {
                    //Ej ok
                    return new { ReturnValue = -1, Message = "Kunde inte uppdatera passets tid." };
                }

                // The second part gets a new template of its own; its event is then linked through
                // key-only stubs for template, schema, user and creator.
                if (CreateEventType(firstEventTuple.Item2, Util.CompanyId(), ref eventTypeId))
                {
                    //kollar ifall ett pass ska skapas i behovet
                    bool createNewNeedFromSelectedEvent = true;
                    //skapar nytt pass ifall det ska ske i behovet eller ej
                    firstEventTuple.Item1.tblEventType = new tblEventType() { pkId = eventTypeId };
                    firstEventTuple.Item1.tblSchema = new tblSchema() { pkId = firstEvent.FkSchemaId };
                    // When the second part goes to the needs, it is owned by the dynamic user and
                    // CreateEvent is told not to create a new need from it; otherwise it keeps the
                    // original shift's user.
                    if (secondEventToNeeds)
                    {
                        createNewNeedFromSelectedEvent = false;
                        firstEventTuple.Item1.tblUsers = new tblUsers() { pkId = currentNeedDynamicUser };
                    }
                    else
                    {
                        firstEventTuple.Item1.tblUsers = new tblUsers() { pkId = firstEvent.FkUserId };
                    }
                    firstEventTuple.Item1.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)Util.RetriveCurrentWebUser()).pkId };
                    // CreateEvent writes the new event's id into status, and that id is used to
                    // load the second part.
                    if (CreateEvent(firstEventTuple.Item1, ref status, ref message, createNewNeedFromSelectedEvent))
                    {
                        //Uppdaterar passklasser
                        tblEvent firstEventNoLongerSplitted = Instance.RetriveEvent(firstEvent.pkId);
                        // Both parts are reloaded so that their new template ids and work start
                        // and end are current before classes, competences and addons are copied.
                        tblEvent secondEvent = Instance.RetriveEvent(status);

                        // Each part receives the original event classes clipped to its own work
                        // span, placed on the right day using the original work start and end.
                        if (orgEventClassList.Count > 0)
                        {
                            UpdateEventClassOnEvent(orgEventClassList, firstEventNoLongerSplitted, orgWorkStart, orgWorkEnd);
                            UpdateEventClassOnEvent(orgEventClassList, secondEvent, orgWorkStart, orgWorkEnd);
                        }

                        //Uppdaterar kompetenser

                        if (reqComp.Any())
                        {
                            // Only competences marked as required are copied to both new
                            // templates, passed as a comma-separated list of ids.
                            string ids = String.Join(",", reqComp.Select(l => l.fkCompetenceId));
                            CompetenceManager.AddCompetencesToEventType(firstEventNoLongerSplitted.FkEventTypeId, ids);
                            CompetenceManager.AddCompetencesToEventType(secondEvent.FkEventTypeId, ids);
                        }
                        //Uppdaterar Tillägg på passet


                        if (eventTypeAddons.Any())
                        {
                            // Addons are copied from the original template to each part's new
                            // template and recorded under the current web user.
                            CopyEventAddonToEvent(firstEventNoLongerSplitted.FkEventTypeId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId, firstEvent.FkEventTypeId);
                            CopyEventAddonToEvent(secondEvent.FkEventTypeId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId, firstEvent.FkEventTypeId);
                        }
                    }
                    else
                    {
                        // Returning without calling Complete discards the work done so far when
                        // the scope is disposed.
                        myScope.Dispose();
                        //Ej ok
                        return new { ReturnValue = -1, Message = "Pass 2 kunde inte skapas. " + message };
                    }
                }
                else
                {
                    myScope.Dispose();
                    //Felmedelande 
                    return new { ReturnValue = -1, Message = "Passmallen för pass 2 kunde inte skapas." };
                }

                //Lägger passet som behov
                if (firstEventToNeeds)
                    EventDB.Instance.EventMove(firstEvent.pkId, firstEvent.dateStart, currentNeedDynamicUser);


                //skapar ett behov
                if (createStaffNeed)
                {
                    // The need is built from the original event id, the two split times and the
                    // original, unclipped break, using the caller's dynamic user rather than the
                    // company's; its new id comes back in status.
                    if (CreateNeedFromEvent(eventId, firstEventEndTime, secondEventStartTime, currentStaffNeedsDynamicUser, out status, false, breakStartAndLength))
                    {
                        if (orgEventClassList.Count > 0)
                        {
                            // The first part is reloaded after the need is created, and its classes
                            // are written again only when it no longer has the template that got them.
                            tblEvent firstEventNoLongerSplitted = Instance.RetriveEvent(firstEvent.pkId);
                            if (firstEventNoLongerSplitted.FkEventTypeId != firstEventTypeId)
                                UpdateEventClassOnEvent(orgEventClassList, firstEventNoLongerSplitted, orgWorkStart, orgWorkEnd);
                        }

                        // The need receives the original event classes clipped to its own span; in
                        // this variant it is not given addons or competences.
                        tblEvent staffNeed = Instance.RetriveEvent(status);
                        if (orgEventClassList.Count > 0)
                        {
                            UpdateEventClassOnEvent(orgEventClassList, staffNeed, orgWorkStart, orgWorkEnd);
                        }

                        // If the original shift came from a need, that need event is deleted, but
                        // only after all the new parts exist.
                        if (!String.IsNullOrEmpty(orgOriginalEventIdIfExists))
                        {
                            DeleteEvent(Instance.RetriveEvent(orgOriginalEventIdIfExists));
                        }

                        // Complete is called only here and on the plain split path; the changes
                        // are committed when finally disposes the scope.
                        myScope.Complete();
                        return new { ReturnValue = 0, Message = "Passet har delats i två och resterande tid har blivit ett behov." };
                    }
                    else
                    {
                        //Ej ok
                        myScope.Dispose();
                        return new { ReturnValue = -1, Message = "Behovet kunde inte skapas." };
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(orgOriginalEventIdIfExists))
                    {
                        DeleteEvent(Instance.RetriveEvent(orgOriginalEventIdIfExists));
                    }

                    myScope.Complete();
                    return new { ReturnValue = 0, Message = "Passet har delats i två." };
                }
            }
            catch (Exception ex)
            {

                // The error is logged with the two split times and the need flag, and the caller
                // gets -1 with a generic message; the scope is not completed, so its changes are
                // discarded.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "SplitEvent", ex,
                    new object[] { firstEventEndTime, secondEventStartTime, createStaffNeed });
                myScope.Dispose();
                return new { ReturnValue = -1, Message = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten." };
            }
            finally
            {
                // finally disposes the scope on every exit, including returns that have already
                // disposed it.
                if (myScope != null)
                    myScope.Dispose();
            }
        }

        /// <summary>
        /// Performs the same split as SplitEvent, but the acting user, company and schema are
        /// passed in rather than read from the web context, and the result comes back in a
        /// ReturnObject. createdEvenstIdList is filled, without duplicates, with the id of each
        /// part and need that is touched.
        /// </summary>
        public ReturnObject SplitEventInApp(
            string eventId,
            string firstEventEndTime,
            string secondEventStartTime,
            bool createStaffNeed,
            string currentStaffNeedsDynamicUser,
            tblUsers cUser,
            tblCompany cCompany,
            string schemaId,
            ref List<string> createdEvenstIdList,
            bool firstEventToNeeds = false,
            bool secondEventToNeeds = false)
        {

            TransactionScope myScope =
            new TransactionScope(TransactionScopeOption.Required,
            new TransactionOptions
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted
            });
            {
                try
                {
                    ReturnObject returnObject = new ReturnObject();

                    // The list is replaced at the start, so any list passed in is discarded and
                    // the caller sees only this split's ids.
                    createdEvenstIdList = new List<string>();

                    try
                    {

                        string status = "";
                        string message = "";
                        string eventTypeId = "";

                        tblEvent firstEvent = RetriveEvent(eventId);

                        // The template's full length is its TimeUnit plus any break. Example: a
                        // TimeUnit of 450 with a 30-minute break gives 480.
                        int totalTimeUnitDB = (int)firstEvent.tblEventType.TimeUnit;
                        var breakInMin = firstEvent.tblEventType.BreakInMinutes;
                        var breakRemovedTotalTime = totalTimeUnitDB;
                        if (breakInMin != null)
                        {
                            breakRemovedTotalTime = totalTimeUnitDB + (int)breakInMin;
                        }


                        // For templates under a full day (1440 minutes), a split time equal to the
                        // shift's displayed start or end is rejected, because one part would then
                        // have no length; at 1440 or more this check is skipped.
                        if (breakRemovedTotalTime < (24 * 60))
                        {
                            if ((firstEventEndTime == firstEvent.tblEventType.DisplayStartTime)
                                || (secondEventStartTime == firstEvent.tblEventType.DisplayEndTime))
                            {
                                returnObject.ReturnValue = -1;
                                returnObject.Message = "Vald tid kan inte vara samma som passets start- eller sluttid";
                                return returnObject;
                            }
                        }






                        tblEventType et = firstEvent.tblEventType;
                        List<tblEventClass> orgEventClassList = EventDB.Instance.ListEventClassesForEvent(firstEvent);
                        List<tblEventTypeCompetence> reqComp =
                            CompetenceManager.ListEventTypeCompetences(firstEvent.FkEventTypeId).Where(c => c.requiresCompetence).ToList();
                        List<tblEventAddon> eventTypeAddons = Instance.ListEventTypeAddons(firstEvent.FkEventTypeId);
                        // The company's dynamic user is preferred; the caller's value is used only
                        // when that lookup returns null.
                        string currentNeedDynamicUser = CurrentStaffNeedsDynamicUser(firstEvent.FKCompanyId) ?? currentStaffNeedsDynamicUser;
                        string orgOriginalEventIdIfExists = firstEvent.fkOriginalNeedEventId;

                        var orgWorkStart = firstEvent.WorkStartDateTime;
                        var orgWorkEnd = firstEvent.WorkEndDateTime;

                        // The second part is built by EventAndEventTypeInApp from the chosen
                        // second start to the display end time, created by the acting user under
                        // the given schema. No break is passed in, so only the template's own
                        // break applies.
                        Tuple<tblEvent, tblEventType, string> firstEventTuple =
                        EventAndEventTypeInApp(eventId, secondEventStartTime, et.DisplayEndTime, cUser.pkId, schemaId);



                        string firstEventTypeId = "";


                        tblEventType firstEventType = Util.CloneEntity(et);
                        firstEventType.pkId = "";
                        // The clone is tied to the company passed in instead of the web context's
                        // company.
                        firstEventType.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", cCompany.pkId);
                        firstEventType.IsCustom = true;

                        firstEventType.TimeEnd = TimeSpan.Parse(firstEventEndTime);
                        BreakStartAndLength breakStartAndLength = new BreakStartAndLength() { StartTime = null, LengthInMinutes = 0 };
                        int overLapingTime = 0;
                        if (firstEventType.BreakStartTime != null && firstEventType.BreakInMinutes != null)
                        {
                            breakStartAndLength.StartTime = firstEventType.BreakStartTime;
                            breakStartAndLength.LengthInMinutes = firstEventType.BreakInMinutes.Value;

                            DateTime dt = firstEvent.WorkStartDateTime.Date;
                            DateTime startTime = dt + firstEventType.TimeStart.Value;
                            DateTime endTime = dt + firstEventType.TimeEnd.Value;
                            if (startTime >= endTime)
                                endTime = endTime.AddDays(1);
                            DateTime startBreakTime = dt + firstEventType.BreakStartTime.Value;
                            DateTime endBreakTime = startBreakTime.AddMinutes(firstEventType.BreakInMinutes.Value);

                            overLapingTime = Convert.ToInt32(Math.Round(DateHelper.GetOverlapingMinutes
                                (new DateTime[] { startTime, endTime },
                                new DateTime[] { startBreakTime, endBreakTime }),
                                MidpointRounding.AwayFromZero));


                            firstEventType.BreakInMinutes = overLapingTime;
                            if (overLapingTime == 0)
                                firstEventType.BreakStartTime = null;
                        }

                        firstEventType.TimeUnit = DateHelper.GetTimeInMinutesFromTimeSpan
                            ((TimeSpan)firstEventType.TimeStart, (TimeSpan)firstEventType.TimeEnd) - overLapingTime;
                        firstEvent.fkOriginalNeedEventId = null;

                        // The first part's template is created for the acting user and company,
                        // and its new id is written into firstEventTypeId.
                        CreateEventTypeInApp(firstEventType, cUser.pkId, cCompany.pkId, ref firstEventTypeId);

                        if (UpdateEventChangeEventType(firstEvent, firstEventTypeId, ref message))
                        {
                            EventDB.Instance.UpdateOriginalNeedOnEvent(firstEvent.pkId, null);
                        }
                        else
                        {
                            //Ej ok
                            returnObject.ReturnValue = -1;
                            returnObject.Message = "Kunde inte uppdatera passets tid.";
                            return returnObject;
                        }

                        // Unlike SplitEvent, the second event goes into the schema passed in
                        // rather than the original event's schema.
                        if (CreateEventTypeInApp(firstEventTuple.Item2, cUser.pkId, cCompany.pkId, ref eventTypeId))
                        {
                            //kollar ifall ett pass ska skapas i behovet
                            bool createNewNeedFromSelectedEvent = true;
                            //skapar nytt pass ifall det ska ske i behovet eller ej
                            firstEventTuple.Item1.tblEventType = new tblEventType() { pkId = eventTypeId };
                            firstEventTuple.Item1.tblSchema = new tblSchema() { pkId = schemaId };
                            if (secondEventToNeeds)
                            {
                                createNewNeedFromSelectedEvent = false;
                                firstEventTuple.Item1.tblUsers = new tblUsers() { pkId = currentNeedDynamicUser };
                            }
                            else
                            {
                                firstEventTuple.Item1.tblUsers = new tblUsers() { pkId = firstEvent.FkUserId };
                            }
                            firstEventTuple.Item1.tblUsersCreateBy = new tblUsers() { pkId = cUser.pkId };
                            if (CreateEvent(firstEventTuple.Item1, ref status, ref message, createNewNeedFromSelectedEvent))
                            {
                                //Uppdaterar passklasser
                                tblEvent firstEventNoLongerSplitted = Instance.RetriveEvent(firstEvent.pkId);
                                tblEvent secondEvent = Instance.RetriveEvent(status);

                                // Each reloaded part is added to the caller's list only if it
                                // loaded and its id is not already in the list.
                                if (firstEventNoLongerSplitted != null &&
                                    !createdEvenstIdList.Contains(firstEventNoLongerSplitted.pkId))
                                    createdEvenstIdList.Add(firstEventNoLongerSplitted.pkId);
                                if (secondEvent != null && !createdEvenstIdList.Contains(secondEvent.pkId))
                                    createdEvenstIdList.Add(secondEvent.pkId);

                                if (orgEventClassList.Count > 0)
                                {
                                    UpdateEventClassOnEventForApp(orgEventClassList, firstEventNoLongerSplitted, orgWorkStart, orgWorkEnd, cUser.pkId);
                                    UpdateEventClassOnEventForApp(orgEventClassList, secondEvent, orgWorkStart, orgWorkEnd, cUser.pkId);
                                }

                                //Uppdaterar kompetenser

                                if (reqComp.Any())
                                {
                                    string ids = String.Join(",", reqComp.Select(l => l.fkCompetenceId));
                                    // In this variant, a failure to copy competences to either
                                    // template aborts the whole split with -1; the second call is
                                    // skipped when the first fails.
                                    if (!CompetenceManager.AddCompetencesToEventTypeInApp(firstEventNoLongerSplitted.FkEventTypeId, ids, cUser.pkId) ||
                                        !CompetenceManager.AddCompetencesToEventTypeInApp(secondEvent.FkEventTypeId, ids, cUser.pkId))
                                    {
                                        myScope.Dispose();
                                        returnObject.ReturnValue = -1;
                                        returnObject.Message = "Problem med överföring av kompetenser, delning av pass avbruten.";
                                        return returnObject;
                                    }

                                }
                                //Uppdaterar Tillägg på passet


                                if (eventTypeAddons.Any())
                                {
                                    CopyEventAddonToEvent(firstEventNoLongerSplitted.FkEventTypeId, cUser.pkId, firstEvent.FkEventTypeId);
                                    CopyEventAddonToEvent(secondEvent.FkEventTypeId, cUser.pkId, firstEvent.FkEventTypeId);
                                }
                            }
                            else
                            {
                                myScope.Dispose();
                                returnObject.ReturnValue = -1;
                                returnObject.Message = "Pass 2 kunde inte skapas. " + message;
                                return returnObject;
                            }
                        }
                        else
                        {
                            myScope.Dispose();
                            returnObject.ReturnValue = -1;
                            returnObject.Message = "Passmallen för pass 2 kunde inte skapas.";
                            return returnObject;
                        }

                        //Lägger passet som behov
                        if (firstEventToNeeds)
                            EventDB.Instance.EventMove(firstEvent.pkId, firstEvent.dateStart, currentNeedDynamicUser);


                        //skapar ett behov
                        if (createStaffNeed)
                        {
                            // The need is created with the caller's dynamic user, the acting user,
                            // company and schema, and the original, unclipped break; its id comes
                            // back in status.
                            if (CreateNeedFromEventInApp(eventId, firstEventEndTime, secondEventStartTime, currentStaffNeedsDynamicUser, cUser.pkId, cCompany.pkId,
                            schemaId, out status, false, breakStartAndLength))
                            {
                                tblEvent staffNeed = Instance.RetriveEvent(status);

                                // The need's id joins the list only if the need loaded and its id
                                // is not already present.
                                if (staffNeed != null && !createdEvenstIdList.Contains(staffNeed.pkId))
                                    createdEvenstIdList.Add(staffNeed.pkId);

                                if (orgEventClassList.Count > 0)
                                {
                                    UpdateEventClassOnEventForApp(orgEventClassList, staffNeed, orgWorkStart, orgWorkEnd, cUser.pkId);

                                }

                                // Unlike SplitEvent, the need also receives the original
                                // template's addons and required competences.
                                if (eventTypeAddons.Any())
                                {
                                    CopyEventAddonToEvent(staffNeed.FkEventTypeId, cUser.pkId, firstEvent.FkEventTypeId);
                                }

                                if (reqComp.Any())
                                {
                                    string ids = String.Join(",", reqComp.Select(l => l.fkCompetenceId));
                                    CompetenceManager.AddCompetencesToEventTypeInApp(staffNeed.FkEventTypeId, ids, cUser.pkId);
                                }


                                if (!String.IsNullOrEmpty(orgOriginalEventIdIfExists))
                                {
                                    DeleteEvent(Instance.RetriveEvent(orgOriginalEventIdIfExists));
                                }

                                // The transaction is committed only here and on the plain split
                                // path.
                                myScope.Complete();
                                returnObject.ReturnValue = 0;
                                returnObject.Message = "Passet har delats i två och resterande tid har blivit ett behov.";
                                return returnObject;
                            }
                            else
                            {
                                //Ej ok
                                myScope.Dispose();
                                returnObject.ReturnValue = -1;
                                returnObject.Message = "Behovet kunde inte skapas.";
                                return returnObject;
                            }
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(orgOriginalEventIdIfExists))
                            {
                                DeleteEvent(Instance.RetriveEvent(orgOriginalEventIdIfExists));
                            }

                            myScope.Complete();
                            returnObject.ReturnValue = 0;
                            returnObject.Message = "Passet har delats i två.";
                            return returnObject;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is logged with the split times and the need flag, and -1 is
                        // set; the list may already hold ids of parts created before the failure.
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), "SplitEventInApp", ex,
                            new object[] { firstEventEndTime, secondEventStartTime, createStaffNeed });
                        myScope.Dispose();

                        returnObject.ReturnValue = -1;
                        returnObject.Message = "Något gick fel, starta om appen och prova igen. Om felet återstår kontakta supporten.";
                    }

                    // Reached only after the catch, and returns the error set there.
                    return returnObject;
                }
                finally
                {
                    // The scope is disposed on every exit, including returns that have already
                    // disposed it.
                    if (myScope != null)
                        myScope.Dispose();
                }
            }
        }

        /// <summary>
        /// Copies event classes, which are time windows on a template, onto an event's template,
        /// keeping for each class only the part that overlaps the event's work span. orgStart and
        /// orgEnd are the original shift's work span and are used to place each class on the
        /// correct day.
        /// </summary>
        public void UpdateEventClassOnEvent(IEnumerable<tblEventClass> orgEventClassList, tblEvent Event, DateTime orgStart, DateTime orgEnd)
        {
            foreach (var eventClass in orgEventClassList)
            {
                // A class holds clock times; it is first placed on the original start date, with
                // its end set by the class length in minutes.
                DateTime start = orgStart.Date.Add(eventClass.StartTime);
                DateTime end = start.AddMinutes(DateHelper.GetTimeInMinutesFromTimeSpan(eventClass.StartTime, eventClass.EndTime));

                TimeSpan totalTime = end - start;
                // A class that misses the original span, starts earlier in the day than the shift
                // and is not a full-day class belongs to the following day. Example: a shift
                // 22:00–06:00 from day D with a class 00:00–06:00: on D the class misses the
                // shift, so it moves to D+1 00:00–06:00.
                if (DateHelper.GetOverlappingDateTimes(start, end, orgStart, orgEnd) == null
                   && orgStart > start && totalTime.Days != 1)
                {
                    start = start.AddHours(24);
                    end = end.AddHours(24);
                }

                // The class is clipped to the target event's work span, which is one part of the
                // split or the need.
                DateTime[] OverlappingDateTimes = DateHelper.GetOverlappingDateTimes(start, end, Event.WorkStartDateTime, Event.WorkEndDateTime);

                // Only an overlap that exists and has length is written, so a class lying wholly
                // outside this part is skipped.
                if (OverlappingDateTimes != null && OverlappingDateTimes[0] != OverlappingDateTimes[1])
                {
                    // The new class receives the clipped clock times, the original class type,
                    // factor and export flag, with the current web user as creator;
                    // FkEventClassTypeId must parse as an integer or the call throws.
                    EventClassDB.Instance.CreateEventClass(Event.FkEventTypeId,
                        Int32.Parse(eventClass.FkEventClassTypeId), OverlappingDateTimes[0].TimeOfDay,
                        OverlappingDateTimes[1].TimeOfDay,
                        ((tblUsers)Util.RetriveCurrentWebUser()).pkId, eventClass.factor, eventClass.exportDespiteAbsence);
                }
            }
        }
    }
}
