/*
 * Lets a web user book all or part of a need event, and creates, updates, places or deletes events
 * and their event types. BookPartOfEvent checks the requested times and copies the need for the
 * booked interval. It then places the user's event through AddEvents and shrinks, splits or
 * deletes the original need, all inside one TransactionScope. CreateOrUpdateEvent parses form
 * input, builds the event type and passes the save on to CreateEventTypeAndEvent or
 * UpdateEventTypeForEvent. Each method reports through a ReturnObject: a negative ReturnValue
 * means failure, and Message holds either user-facing Swedish text or the id of a new event.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Transactions;
using System.Web;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using Newtonsoft.Json;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Ixnerix.MessageSystem;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        //Metod som markerar eventet som vald_pass
        public static ReturnObject BookPartOfEvent(string userId, string eventId, string startTime, string endTime, ref string bookedEventId)
        {
            // This object is reused as the result on every path, including success; ReturnValue
            // and Message are overwritten before each return.
            var errorReturn = new ReturnObject { ReturnValue = -1, Message = "Det gick inte att välja det aktuella passet. Var god försök igen." };
            try
            {
                var schemaManager = Instance;
                // The need event and everything read from it here (event classes, required
                // competences, schema) are taken before anything changes. Later steps copy them
                // onto the new events and then delete the original.
                var needEvent = schemaManager.RetriveEventWithEventType(eventId);
                var needEventClasses = schemaManager.ListEventClassesForEvent(needEvent);
                var needCompetences = CompetenceManager.ListEventTypeCompetences(needEvent.FkEventTypeId).Where(c => c.requiresCompetence).ToList();
                var schema = schemaManager.GetSchema(needEvent.FkSchemaId);

                // Cleared before validation, so a call rejected by the time checks below leaves
                // the ref argument empty and never returns a stale id.
                bookedEventId = "";
                #region tidkontroll
                // The allowed length is the event type's TimeUnit plus its break, if it has one.
                // For example, TimeUnit 480 with a 30-minute break allows 510 minutes, so a
                // 540-minute request is rejected.
                int timeInMin = needEvent.tblEventType.TimeUnit;
                int diffInMin = DateHelper.GetTimeInMinutesFromTimeSpan(TimeSpan.Parse(startTime), TimeSpan.Parse(endTime));

                if (needEvent.tblEventType.BreakInMinutes != null)
                    timeInMin += needEvent.tblEventType.BreakInMinutes.Value;

                if (diffInMin > timeInMin)
                {
                    errorReturn.ReturnValue = -1;
                    errorReturn.Message = "Start- och/eller sluttid är felaktig, försök igen";
                    return errorReturn;
                }
                // For types shorter than a full day, a request is rejected if it ends at the
                // type's display start, starts at its display end, or has zero length.
                if (timeInMin < 1440)
                {
                    if (endTime == needEvent.tblEventType.DisplayStartTime || startTime == needEvent.tblEventType.DisplayEndTime || startTime == endTime)
                    {
                        errorReturn.ReturnValue = -1;
                        errorReturn.Message = "Start- och/eller sluttid är felaktig, försök igen";
                        return errorReturn;
                    }
                }
                // For a 1440-minute type, start equal to end stands for the whole day. It is
                // accepted only when both values equal the type's display start and end exactly.
                if (timeInMin == 1440 && startTime == endTime)
                {
                    if (!(startTime == needEvent.tblEventType.DisplayStartTime && endTime == needEvent.tblEventType.DisplayEndTime))
                    {
                        errorReturn.ReturnValue = -1;
                        errorReturn.Message = "Start- och/eller sluttid är felaktig, försök igen";
                        return errorReturn;
                    }
                }
                #endregion

                // Nothing inside this scope is kept unless Complete is called. Each failure path
                // returns without Complete, so disposing the scope rolls back the new events and
                // any deletions. ReadUncommitted lets the reads inside the scope see rows that are
                // not yet committed.
                var bookScope = new TransactionScope(TransactionScopeOption.Required,
                    new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted });

                try
                {
                    // Without a stored start and end on the event type there is nothing to split
                    // the need against, so the generic error is returned.
                    if (!needEvent.tblEventType.TimeStart.HasValue || !needEvent.tblEventType.TimeEnd.HasValue)
                    {
                        return errorReturn;
                    }

                    // staffStructStart starts as the type's TimeEnd and becomes startTime when the
                    // booking does not begin at TimeStart. staffEndtime starts as TimeStart and
                    // becomes endTime when the booking does not end at TimeEnd. The remaining need
                    // is later built from staffEndtime to staffStructStart. Example: type
                    // 08:00-16:00 and booking 08:00-12:00 leave 12:00-16:00; booking 12:00-16:00
                    // leaves 08:00-12:00.
                    var staffEndtime = needEvent.tblEventType.TimeStart.Value.ToString();
                    var staffStructStart = needEvent.tblEventType.TimeEnd.Value.ToString();
                    var startTimeDiff = TimeSpan.Parse(startTime) - needEvent.tblEventType.TimeStart.Value;
                    var endTimeDiff = needEvent.tblEventType.TimeEnd.Value - TimeSpan.Parse(endTime);
                    if (startTimeDiff != TimeSpan.Zero)
                    {
                        staffStructStart = startTime;
                    }
                    if (endTimeDiff != TimeSpan.Zero)
                    {
                        staffEndtime = endTime;
                    }
                    // Times are cut to HH:mm here, so the later checks against ToShortTimeString
                    // are plain string comparisons. They match only when both sides have this same
                    // form.
                    startTime = startTime.Substring(0, 5);
                    endTime = endTime.Substring(0, 5);

                    // A separate need event is created for just the booked interval. The user's
                    // event is placed against it, so the original need can still be split or
                    // deleted afterwards.
                    var eventInfo = CreateEventInfoFromWeb(needEvent, needEvent.FkUserId, startTime, endTime,needEvent.pkId);
                    var needEventId = CreateEventAndReturnEventId(eventInfo);


                    var actualNeedEvent = schemaManager.RetriveEvent(needEventId);

                    // Row 0 and the copied need's id are passed. AddEvents returns the new worker
                    // event id in Message when it succeeds.
                    var returnObjectWorker = AddEvents(eventInfo.date, actualNeedEvent.FkEventTypeId, actualNeedEvent.pkId, userId, 0, schema, needEvent.FKCompanyId);


                    if (returnObjectWorker.ReturnValue >= 0)
                    {
                        bookedEventId = returnObjectWorker.Message;
                        // When the schema disconnects needs, the copied need's event type is
                        // replaced with a clone. The event is then read again, and its id becomes
                        // the booked id.
                        if (schema.DisconnectNeeds)
                        {
                            Instance.ReplaceEventTypeWithClone(actualNeedEvent.pkId, returnObjectWorker.Message);
                            actualNeedEvent = schemaManager.RetriveEvent(needEventId);
                            bookedEventId = actualNeedEvent.pkId;
                        }
                    }

                    // The copied need gets the original need's event classes, plus any competences
                    // the original type marks as required.
                    schemaManager.UpdateEventClassOnEvent(needEventClasses, actualNeedEvent, needEvent.WorkStartDateTime, needEvent.WorkEndDateTime);
                    if (needCompetences.Any())
                    {
                        var competences = string.Join(",", needCompetences.Select(l => l.fkCompetenceId));
                        CompetenceManager.AddCompetencesToEventType(actualNeedEvent.FkEventTypeId, competences);
                    }

                    #region skapa listor från passet
                    List<ReturnObject> staffResult = new List<ReturnObject>();

                    // This branch runs when the booking starts and ends away from the original
                    // bounds, so it lies inside the need. The need is split into a part before the
                    // booking and a part after it, and then the original is deleted.
                    if (startTime != needEvent.OriginalWorkStartDateTime.ToShortTimeString() && endTime != needEvent.OriginalWorkEndDateTime.ToShortTimeString())
                    {
                        // The worker's result is checked only here, after the copied need was
                        // already created. Returning without Complete rolls that copy back.
                        if (returnObjectWorker.ReturnValue < 0)
                        {
                            errorReturn.ReturnValue = -1;
                            errorReturn.Message = "Ett fel inträffade: " + returnObjectWorker.Message;
                            return errorReturn;
                        }
                        var staffNeedsInfoSplitStart = CreateEventInfoFromWeb(needEvent, needEvent.FkUserId, needEvent.OriginalWorkStartDateTime.ToShortTimeString(), startTime, needEvent.pkId);
                        var staffNeedsInfoSplitEnd = CreateEventInfoFromWeb(needEvent, needEvent.FkUserId, staffEndtime, needEvent.OriginalWorkEndDateTime.ToShortTimeString(), needEvent.pkId);

                        var staffResultSplitStart = CreatingStaffNeedFromStaffNeedSplit(staffNeedsInfoSplitStart);
                        var staffResultSplitEnd = CreatingStaffNeedFromStaffNeedSplit(staffNeedsInfoSplitEnd);

                        Instance.DeleteEvent(needEvent);

                        List<string> staffEvents = new List<string>();

                        // A split part that failed to create is skipped and does not fail the
                        // booking. Only parts with a non-negative result get classes and
                        // competences.
                        if (staffResultSplitStart.ReturnValue >= 0)
                        {
                            staffEvents.Add(staffResultSplitStart.Message);
                        }
                        if (staffResultSplitEnd.ReturnValue >= 0)
                        {
                            staffEvents.Add(staffResultSplitEnd.Message);
                        }

                        if (staffEvents.Any())
                        {
                            foreach (string eventIdString in staffEvents)
                            {
                                if (!string.IsNullOrEmpty(eventIdString))
                                {
                                    var splitEvent = schemaManager.RetriveEvent(eventIdString);
                                    if (splitEvent != null)
                                    {
                                        schemaManager.UpdateEventClassOnEvent(needEventClasses, splitEvent, needEvent.WorkStartDateTime, needEvent.WorkEndDateTime);
                                        if (needCompetences.Any())
                                        {
                                            var competences = string.Join(",", needCompetences.Select(l => l.fkCompetenceId));
                                            CompetenceManager.AddCompetencesToEventType(splitEvent.FkEventTypeId, competences);
                                        }
                                    }
                                }
                            }
                        }
                        bookScope.Complete();
                        errorReturn.ReturnValue = 0;
                        errorReturn.Message = "Du har tagit en del av passet.";
                        return errorReturn;
                    }
                    else if (startTime == needEvent.OriginalWorkStartDateTime.ToShortTimeString() && endTime == needEvent.OriginalWorkEndDateTime.ToShortTimeString())
                    {
                        if (returnObjectWorker.ReturnValue < 0)
                        {
                            errorReturn.ReturnValue = -1;
                            errorReturn.Message = "Ett fel inträffade: " + returnObjectWorker.Message;
                            return errorReturn;
                        }
                        schemaManager.DeleteEvent(needEvent);
                        bookScope.Complete();
                        errorReturn.ReturnValue = 0;
                        errorReturn.Message = "Du har tagit hela passet.";
                        return errorReturn;
                    }


                    // The remaining cases are bookings that touch exactly one original bound. The
                    // need is then reduced to the single interval that remains, from staffEndtime
                    // to staffStructStart.
                    var staffNeedsInfo = CreateEventInfoFromWeb(needEvent, needEvent.FkUserId, staffEndtime, staffStructStart, needEvent.pkId);
                    var id = staffNeedsInfo.eventId;
                    // True when the remaining need lies before the booking, as in the 12:00-16:00
                    // example where 08:00 is earlier than 12:00. The event id is then cleared so
                    // CreateOrUpdateEvent creates a new event instead of changing the original.
                    // The original is deleted once both results succeed.
                    var endTimeIsLess = TimeSpan.Parse(staffEndtime) < TimeSpan.Parse(startTime);
                    if (endTimeIsLess)
                    {
                        staffNeedsInfo.eventId = "";
                    }

                    var staffNeedsResult = CreateOrUpdateEvent(staffNeedsInfo, schema.pkId);

                    // Both the remaining need and the worker event must have succeeded before the
                    // scope is completed.
                    if (staffNeedsResult.ReturnValue >= 0 && returnObjectWorker.ReturnValue >= 0)
                    {
                        if (endTimeIsLess)
                        {
                            schemaManager.DeleteEvent(needEvent);
                            id = staffNeedsResult.Message;
                        }

                        // When the original need was updated in place, id is still its pkId. When
                        // a new need was created, id is the id returned in staffNeedsResult.
                        var staffEvent = schemaManager.RetriveEvent(id);
                        if (staffEvent != null)
                        {
                            schemaManager.UpdateEventClassOnEvent(needEventClasses, staffEvent, needEvent.WorkStartDateTime, needEvent.WorkEndDateTime);
                            if (needCompetences.Any())
                            {
                                var competences = string.Join(",", needCompetences.Select(l => l.fkCompetenceId));
                                CompetenceManager.AddCompetencesToEventType(staffEvent.FkEventTypeId, competences);
                            }
                        }

                        #region Log

                        LogManager.LogEvent(staffEvent, false);

                        #endregion

                        bookScope.Complete();
                        errorReturn.ReturnValue = 0;
                        errorReturn.Message = "Du har tagit en del av passet.";
                        return errorReturn;
                    }
                    else
                    {
                        // The worker's Message holds an event id when it succeeded. It is cleared
                        // so that only error text ends up in the combined message below.
                        if (returnObjectWorker.ReturnValue >= 0)
                        {
                            returnObjectWorker.Message = string.Empty;
                        }
                    }
                    #endregion
                    bookScope.Dispose();
                    errorReturn.ReturnValue = -1;
                    errorReturn.Message = "Ett fel inträffade: " + staffNeedsResult.Message + " " + returnObjectWorker.Message;
                    return errorReturn;
                }
                catch (Exception exception)
                {
                    // Disposing without Complete rolls back every change made inside the scope.
                    // The caller gets a generic message, and the exception and arguments are
                    // logged.
                    bookScope.Dispose();
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "BookPartOfEvent", exception,  new object[] { userId, eventId, startTime, endTime });
                    return new ReturnObject {ReturnValue = -1, Message = "Något gick fel, ladda om sida och prova igen. Om felet återstår kontakta supporten."};
                }
                finally
                {
                    // Disposes the scope once more after any return from the inner try, including
                    // the success paths that called Complete.
                    if(bookScope !=null) 
                        bookScope.Dispose();
                }
            }
            catch (Exception exception)
            {
                // Catches failures from before the scope exists, such as reading the need or
                // parsing times in the checks above.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "BookPartOfEvent", exception, new object[] { userId, eventId, startTime, endTime });
                return new ReturnObject { ReturnValue = -1, Message = "Tekniskt fel. Försök igen eller kontakta support@schemasupport.example" };
            }
        }


        //Metod som lägger till pass i passbanken
        public static ReturnObject CreateOrUpdateEvent(EventInfoFromWeb eventInfo,string schemaId ) 
        {
            // The technical-error message is the default. Only the parse and break checks below
            // replace it with a specific reason.
            var returnObject = new ReturnObject {ReturnValue = -1, Message = "Tekniskt fel. Försök igen eller kontakta support@schemasupport.example"};
            try
            {
                
                var schemaManager = Instance;
                var cUser = um.RetriveUser(eventInfo.userId, true);
                var cEventType = new Ixnerix.DataAccessLayer.tblEventType();
                var cEvent = new Ixnerix.DataAccessLayer.tblEvent();
                var adding = true;
                // The two system users (the need user and the request user) are not checked for
                // double booking. Any other user is.
                var staffNeedsUser = cUser.UserName == "__StaffNeedsDynamicUser";
                var requestUser = cUser.UserName == "__RequestJobbUser";
                var checkDoubleBooking = !staffNeedsUser && !requestUser;
                // The event times are parsed into TimeSpans and then into DateTimes on one fixed
                // date. This gives the type start and end clock values without depending on the
                // event's real date.
                var eventDates = new EventDates {breakStartTime = TimeSpan.Zero};
                if (TimeSpan.TryParse(eventInfo.timeStart, out eventDates.startTime) &&
                    TimeSpan.TryParse(eventInfo.timeEnd, out eventDates.endTime) &&
                    DateTime.TryParse("2001-01-01 " + eventDates.startTime, out eventDates.dStart) &&
                    DateTime.TryParse("2001-01-01 " + eventDates.endTime, out eventDates.dEnd))
                {
                    // The break start is optional, but a value that is given and cannot be parsed
                    // stops the save.
                    if (!string.IsNullOrEmpty(eventInfo.breakStart))
                    {
                        if (!TimeSpan.TryParse(eventInfo.breakStart, out eventDates.breakStartTime))
                        {
                            returnObject.Message = "Rastens starttid har ett felaktigt värde. Passet sparades ej.";
                            return returnObject;
                        }
                    }

                    // Both flags come from form checkboxes and count as set only when the value is
                    // exactly "on".
                    var saveTemplateOnAllSchema = eventInfo.saveTemplateOnAllSchema == "on";
                    var saveAsTemplate = eventInfo.saveAsTemplate == "on";

                    // For an existing event, adding stays true when its type is not custom.
                    // Editing an event that uses a shared type then creates a new type and event
                    // instead of changing the shared type.
                    if (!string.IsNullOrEmpty(eventInfo.eventId))
                    {
                        cEvent = schemaManager.RetriveEventWithEventType(eventInfo.eventId);
                        if (cEvent != null)
                        {
                            cEventType = cEvent.tblEventType;
                            if (cEventType != null)
                                adding = !cEvent.tblEventType.IsCustom;
                        }
                    }

                    cEventType = GenerateEventType(cEventType, eventInfo, ref eventDates);

                    // A non-custom type that is not saved for all schemas is tied to the given
                    // schema. Otherwise it has no schema link set here.
                    if (!cEventType.IsCustom && !saveTemplateOnAllSchema) { 
                        cEventType.tblSchema = new Ixnerix.DataAccessLayer.tblSchema { pkId = schemaId };

                    }
                        



                    var breakInMin = 0;
                    if (cEventType.BreakInMinutes.HasValue)
                    {
                        breakInMin = cEventType.BreakInMinutes.Value;
                    }

                    // A break must lie wholly inside the event. Example: an event from 08:00 to
                    // 16:00 with a 30-minute break at 15:45 gives 15 matching minutes, not 30, so
                    // the save is rejected.
                    if (breakInMin > 0)
                    {
                        cEventType.BreakStartTime = eventDates.breakStartTime;
                        var breakInterval = new TimeRange(eventDates.breakStartTime, eventDates.breakStartTime.Add(new TimeSpan(0, breakInMin, 0)));
                        var eventInterval = new TimeRange(cEventType.TimeStart.Value, cEventType.TimeEnd.Value);
                        var timeInside = TimeRange.GetMatchingMinutes(breakInterval, eventInterval);

                        if (breakInMin != Convert.ToInt32(timeInside))
                        {
                            // The event type changed here is not saved, because the method returns
                            // the error right away.
                            cEventType.BreakStartTime = cEventType.TimeStart.Value;
                            returnObject.Message = "Rasten är inte rätt placerad. En del eller hela rasten är utanför passtiden.";
                            return returnObject;
                        }
                    }
                    else
                    {
                        // With no break minutes, any break start taken from the form is cleared.
                        var breakStartTime = new TimeSpan?();
                        cEventType.BreakStartTime = breakStartTime;
                    }

                    schemaManager.SetAccountableFKs(eventInfo.hfAccountable, cEventType);
                    // A custom type is normally updated in place. When GetEventTypeCountIfCustom
                    // reports a count above zero, a new type and event are created instead.
                    if (!adding && cEvent != null && cEventType.IsCustom && !string.IsNullOrEmpty(eventInfo.eventId) && schemaManager.GetEventTypeCountIfCustom(cEvent.FkEventTypeId) > 0)
                    {
                        adding = true;
                    }


                    if (adding || saveAsTemplate)
                    {
                        // Before the event is created again, its link to an original need is
                        // removed.
                        if (cEvent != null && cEvent.fkOriginalNeedEventId != null)
                        {
                            schemaManager.RemoveEventfkOriginalNeedEventId(cEvent.pkId);
                        }
                        return CreateEventTypeAndEvent(cEventType, cEvent, eventInfo, checkDoubleBooking);
                    }
                    return UpdateEventTypeForEvent(cEventType, cEvent, eventInfo, checkDoubleBooking);
                }
                // Reached only when one of the time or date parses failed.
                returnObject.Message = "Tid och Datum kunde inte sättas - var god kontrollera";
            }
            catch (Exception exception)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateOrUpdateEvent", exception,  new object[] { eventInfo, schemaId });
                returnObject.Message ="Tekniskt fel. Försök igen eller kontakta support@schemasupport.example";
            }
            return returnObject;
        }



        //Metoden som uppdaterar event i passbanken
        public static ReturnObject UpdateEventTypeForEvent(Ixnerix.DataAccessLayer.tblEventType cEventType, Ixnerix.DataAccessLayer.tblEvent cEvent, EventInfoFromWeb eventInfo, bool checkDoubleBooking)
        {
            var returnObject = new ReturnObject { ReturnValue = -1 };
            try
            {
                var schemaManager = Instance;
                var message = "";
                // This is called for direct callers too, not only through CreateOrUpdateEvent, so
                // the accountable keys are set on both paths.
                schemaManager.SetAccountableFKs(eventInfo.hfAccountable, cEventType);
                // UpdateEventType reports failure by returning false and may fill message. An
                // empty message gets a fixed fallback text with a code.
                if (!schemaManager.UpdateEventType(cEvent, cEventType, Util.RetriveCurrentWebUser().CompanyId, checkDoubleBooking, ref message))
                {
                    if (string.IsNullOrEmpty(message))
                    {
                        returnObject.Message = "Okänt fel 99823";
                        return returnObject;
                    }
                    returnObject.Message = message;
                    return returnObject;
                }
                
                // Classes and competences are taken from the form input only after the type update
                // has succeeded.
                CreateEventClassesFromEventInfo(cEventType.pkId, eventInfo);
                CreateCompetencesFromEventInfo(cEventType.pkId, eventInfo);
                
                // When upcoming events in the repeater are changed, this returns the repeater's
                // message, if any, in place of "ok".
                if (eventInfo.changeUpcomingEvents)
                {
                    // The repeater update reuses message. Any text it leaves there is returned
                    // with ReturnValue -1, and the main update stays saved.
                    schemaManager.UpdateEventsWithSameEventTypeInRepeater(cEvent, cEventType.pkId, Util.RetriveCurrentWebUser().CompanyId, checkDoubleBooking, ref message);
                    if (!string.IsNullOrEmpty(message))
                    {
                        returnObject.Message = message;
                        return returnObject;
                    }
                } 
                
                returnObject.ReturnValue = 0;
                returnObject.Message = "ok";
            }
            catch (Exception exception)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "UpdateEventTypeForEvent", exception, new object[] { cEventType, cEvent, eventInfo, checkDoubleBooking });
                returnObject.Message ="Tekniskt fel. Försök igen eller kontakta support@schemasupport.example";
            }
            return returnObject;
            
        }
        /// <summary>
        /// Metod som lägger till pass 
        /// </summary>
        /// <param name="date">Datum</param>
        /// <param name="eventTypeId">EvTypeId på passet (ev)</param>
        /// <param name="orgEventId">Organisations Event ID</param>
        /// <param name="userId">UserId</param>
        /// <param name="row">Rad som passet presenteras på</param>
        /// <param name="schema">Schema </param>
        public static ReturnObject AddEvents(string date,string eventTypeId,string orgEventId,string userId,int row, Ixnerix.DataAccessLayer.tblSchema schema, string companyId)
        {
            var returnObject = new ReturnObject { ReturnValue = -1,Message = "Tekniskt fel. Försök igen eller kontakta support@schemasupport.example" };
            try
            {
                // When the schema disconnects needs and the source event belongs to the company's
                // need system user, the need itself is moved to the user. It gets a cloned event
                // type, and no new event is created. This path returns ReturnValue 1 with the
                // clone's id, while the normal path returns 0. Callers treat any non-negative
                // value as success.
                if (schema.DisconnectNeeds)
                {
                    var staffNeed = Instance.RetriveEventWithEventType(orgEventId);
                    if (staffNeed != null)
                    {
                        // If the company has no user with this name, indexing [0] throws, and the
                        // catch below returns the technical-error result.
                        var systemUser =  um.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList()[0];
                        var hasStaffNeedsUserId = systemUser.pkId;
                        if (staffNeed.FkUserId == hasStaffNeedsUserId)
                        {
                            // A failed move is returned to the caller unchanged.
                            var moveResult = MoveEvent(date,orgEventId,userId, false, false, true);
                            if (moveResult.ReturnValue >= 0)
                            { 
                                var classes = Instance.ListEventClassesForEvent(staffNeed);
                                var competences = CompetenceManager.ListEventTypeCompetences(staffNeed.FkEventTypeId);
                                var eventAddons = Instance.ListEventTypeAddons(staffNeed.FkEventTypeId);
                                // The classes, competences and addons are read from the original
                                // type before it is swapped. They are then copied onto the clone.
                                var clone = Instance.ReplaceEventTypeWithClone(staffNeed.pkId, staffNeed.FkEventTypeId);

                                if (classes.Count > 0)
                                {
                                    Instance.CopyEventClassToEvent(clone, Util.RetriveCurrentWebUser().pkId, staffNeed.FkEventTypeId);
                                }

                                if (competences.Any())
                                {
                                    foreach (var tblEventTypeCompetence in competences)
                                    {
                                        CompetenceManager.AddCompetencesToEventType(clone, tblEventTypeCompetence.fkCompetenceId.ToString());
                                    }
                                }

                                if (eventAddons.Any())
                                {
                                    Instance.CopyEventAddonToEvent(clone, Util.RetriveCurrentWebUser().pkId, staffNeed.FkEventTypeId);
                                }

                                returnObject.ReturnValue = 1;
                                returnObject.Message = clone; 
                                return returnObject;
                            }
                            return moveResult;
                        }
                    }
                }

                
                var schemaEvent = new Ixnerix.DataAccessLayer.tblEvent();
                var schemaCreated = DateTime.Today;
                // isWorker is false only when the target user is the need system user. CreateEvent
                // receives it along with the schema's overbooking setting.
                var isWorker = um.RetriveUser(userId, true).UserName != "__StaffNeedsDynamicUser";
                // schemaCreated starts as today, but an empty or unparsable date skips creation
                // and returns the date error.
                if (!string.IsNullOrEmpty(date) && DateTime.TryParse(date, out schemaCreated))
                {
                    // The new event keeps the id of the need it came from. The related schema,
                    // type and users are set as objects that carry only pkId.
                    schemaEvent.fkOriginalNeedEventId = orgEventId;
                    schemaEvent.Body = "normal";
                    schemaEvent.Subject = "normal";
                    schemaEvent.dateEnd = schemaCreated.Date;
                    schemaEvent.dateStart = schemaCreated.Date;
                    schemaEvent.tblSchema = new Ixnerix.DataAccessLayer.tblSchema { pkId = schema.pkId };
                    schemaEvent.tblEventType = new Ixnerix.DataAccessLayer.tblEventType { pkId = eventTypeId };
                    schemaEvent.tblUsers = new Ixnerix.DataAccessLayer.tblUsers { pkId = userId };
                    schemaEvent.tblUsersCreateBy = new Ixnerix.DataAccessLayer.tblUsers { pkId = Util.RetriveCurrentWebUser().pkId };
                    schemaEvent.row = row;
                    var overBooking = schema.OverbemannaSchema;

                    var eventId = "";
                    var message = "";
                    var error = "";

                    if (Instance.CreateEvent(schemaEvent, ref eventId, ref message, isWorker, ref error,overBooking))
                    {
                        var newEvent = Instance.RetrieveEventWithAllInfo(eventId);
                        // Overtime is created only when the event's type has at least one event
                        // class, and only the first class is used.
                        var classForOvertime = newEvent.tblEventType.tblEventClass.FirstOrDefault();
                        if (classForOvertime != null)
                        {
                            CreateOrUpdateOvertime(userId, eventId, classForOvertime);
                        }

                        #region Loggning

                        LogManager.LogEvent(newEvent, false);

                        #endregion

                        #region check number of hour per day
                        var eventInfo = CreateEventInfoFromWeb(newEvent, newEvent.FkUserId, newEvent.WorkStartDateTime.ToString("HH:mm"), newEvent.WorkEndDateTime.ToString("HH:mm"),newEvent.pkId);
                        // The daily hour limit is checked after the event exists, so the new event
                        // is part of the check. If the limit is exceeded, the event is removed
                        // through DeleteEvent, which refuses attested events or events with staff
                        // time.
                        var hour = AllowShemaHours(date, eventInfo.timeEnd, eventInfo.timeStart, eventInfo.userId, eventInfo.breakInMin,newEvent,true, schema.pkId, companyId);

                        if (!hour)
                        {
                           
                            DeleteEvent(newEvent.pkId);
                            returnObject.Message = "Passet överskrider gränsen för antal timmar/dag. Försök igen med ett kortare pass eller utöka total tillåten tid/dag.";
                            return returnObject;
                        }
                        #endregion

                        // The link to the source need is removed when the new event falls on
                        // another date or belongs to the need system user.
                        var currentEvent = Instance.RetrieveEventWithAllInfo(orgEventId);

                        var systemUser = um.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList()[0];
                        var hasStaffNeedsUserId = systemUser.pkId;
                        if (currentEvent != null)
                        {
                            if (currentEvent.dateStart != newEvent.dateStart || newEvent.FkUserId == hasStaffNeedsUserId)
                            {
                                Instance.RemoveEventfkOriginalNeedEventId(newEvent.pkId);
                            }
                        }

                        returnObject.ReturnValue = 0;
                        returnObject.Message = eventId;
                        return returnObject;
                    }
                    // CreateEvent can fill either message or error. message takes priority when it
                    // holds any non-blank text.
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        returnObject.Message = message;
                        return returnObject;
                    }
                    returnObject.Message = error;
                    return returnObject;
                }
                returnObject.Message ="Datumet för passet kan inte identifieras";
            }
            catch (Exception exception)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "AddEvents", exception, new object[] { date, eventTypeId, orgEventId, userId, row, schema, companyId });
                returnObject.Message ="Tekniskt fel. Försök igen eller kontakta support@schemasupport.example";
            }
            return returnObject;
        }

        /// <summary>
        /// Returns true only when the event exists, is not attested, has no staff time, and the
        /// data layer delete succeeds. Every other case, including an exception, returns false.
        /// </summary>
        public static bool DeleteEvent(string pkid)
        {
            try
            {
                // The delete needs only the key, so a new object carrying just pkId is passed
                // instead of the loaded event.
                var tEvent = new Ixnerix.DataAccessLayer.tblEvent { pkId = pkid };

                var needsEvent = Instance.RetriveEventWithRequestMapping(pkid);

                var schemaManager = Instance;

                if (needsEvent == null || needsEvent.IsAttested || needsEvent.HasStaffTime)
                    return false;

                if (schemaManager.DeleteEvent(tEvent))
                    return true;
            }
            catch (Exception exception)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "DeleteEvent", exception,new object[] { pkid });
            }
            return false;
        }

    }
}
