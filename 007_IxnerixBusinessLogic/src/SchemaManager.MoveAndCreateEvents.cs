/*
 * Moves and creates schedule events (shifts) and builds their event types from web input.
 * MoveEvent checks the requested target, then either clones a staff-need template into a new event
 * for the user or moves the existing event with EventMove, and writes a readable change-log line
 * in both cases. The creation path builds a tblEventType with GenerateEventType, saves it,
 * attaches classes, competences or add-ons to the new type id, and then adds or updates the event.
 * Break and CreateEventInfoFromWeb rebuild break data when an event's hours differ from its type's
 * hours. Every public entry catches exceptions, logs them through DBErrorLog and returns a Swedish
 * error message rather than throwing.
 */
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using System;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Transactions;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {

        /// <summary>
        /// Returns ReturnValue 0 with the log text as Message on success. Every failure keeps
        /// ReturnValue -1 and puts a user-facing reason in Message. isStaffNeeds selects the
        /// template-clone path; isWorkRequest only changes the lookup fallback, the requirement row
        /// and the log wording.
        /// </summary>
        public static ReturnObject MoveEvent(string date, string eventId, string userId, bool? isStaffNeeds, bool? isWorkRequest, bool doubleBookCheck)
        {
            // Starts as a failure. Each early return only overwrites Message, so callers can rely
            // on ReturnValue being -1 unless a branch explicitly sets 0.
            ReturnObject retur = new ReturnObject
            {
                ReturnValue = -1,
                Message = "Tekniskt fel.Försök igen eller kontakta support@scheduling.example"
            };

            try
            {
                // Filled by CheckAllEventRequirements when a requirement fails, and returned as
                // Message.
                string error = "";

                //check if user is null
                if (string.IsNullOrEmpty(userId))
                {
                    // An empty target user stops the move before anything is looked up.
                    retur.Message = "Du försöker flytta ett pass till en okänd person. Prova att ladda om sidan och gör om flytten.";
                    return retur;
                }
                            

                //Håll datum för event
                DateTime eventDate = DateTime.Today;

                // A missing date is rejected here. A date string that fails to parse is not
                // rejected: TryParse below then sets eventDate to DateTime.MinValue.
                if (string.IsNullOrEmpty(date))
                {
                    retur.Message = "Datum kan inte hittas.";
                    return retur;
                }


                DateTime.TryParse(date, out eventDate);


                // Singleton used for all event lookups and writes in this method.
                SchemaManager schemaManager = SchemaManager.Instance;

                //Hämtar event - från behov eller passförfrågan
                tblEvent eventToMove = schemaManager.RetriveEventWithRequestMapping(eventId);
                


                // For work requests the event may have no request mapping, so a plain lookup by id
                // is tried before giving up.
                if (isWorkRequest != null)
                    if (isWorkRequest.Value)
                        if (eventToMove == null)
                        {
                            eventToMove = schemaManager.RetriveEvent(eventId);
                        }

                // Holds the event's start date as yyyy-MM-dd for the log text. It is set only
                // after the requirement check.
                string eventDateOriginal = "";
                string moveError = "";
                if (eventToMove != null)
                {
                    // Maps the kind of move to the row number CheckAllEventRequirements expects: 1
                    // for staff need, 2 for work request, 3 for an ordinary shift. Staff need wins
                    // when both flags are true.
                    int row = 0;
                    if (isStaffNeeds == true)
                        row = 1;
                    else if (isWorkRequest == true)
                        row = 2;
                    else
                        row = 3;

                    // Called for its side effects only; the EventInfoFromWeb it builds is not kept
                    // here.
                    CreateEventInfoFromWeb(eventToMove, eventToMove.FkUserId, eventToMove.WorkStartDateTime.ToString("HH:mm"), eventToMove.WorkEndDateTime.ToString("HH:mm"), eventToMove.pkId);
                    // Validates the target user against the event with all three boolean checks
                    // on. On failure the collected error text becomes the returned message.
                    bool allOk = Instance.CheckAllEventRequirements(userId, eventId, row, true, true, true, ref error);
                    eventDateOriginal = eventToMove.dateStart.ToString("yyyy-MM-dd");
                    if (!allOk)
                    {
                        retur.Message = error;
                        return retur;
                    }
                    // Any overtime recorded on the event blocks the move, whichever path would
                    // follow.
                    if (Instance.RetrieveOvertimeByEventId(eventToMove.pkId) > 0)
                    {
                        retur.Message = "Passet har Övertid - Komptid och kan ej flyttas. Ta först bort timklassen från passet!";
                        return retur;
                    }

                }
                //Om behov - kopiera och byt ut datum. Olika flytt för behovsmall och behovsmall med underliggande behov (som använder andra funktioner)
                if (isStaffNeeds != null)
                {
                    // Staff-need path: the template itself is never moved. A dated copy is created
                    // for the chosen user, and the method returns from inside this block in every
                    // case.
                    if (isStaffNeeds.Value)
                    {
                        tblEvent staffNeedTemplate = schemaManager.RetriveEvent(eventId);
                        if (staffNeedTemplate != null)
                        {
                            // Copies the template so the template row stays untouched. The "-new"
                            // suffix below is applied to the copy's own id.
                            tblEvent newStaffNeedWithNewDate = Ixnerix.DataAccessLayer.Util.CloneEntity(staffNeedTemplate);
                            newStaffNeedWithNewDate.pkId = newStaffNeedWithNewDate.pkId + "-new";
                            newStaffNeedWithNewDate.tblUsers = new tblUsers() { pkId = userId };
                            newStaffNeedWithNewDate.dateStart = eventDate.Date;
                            newStaffNeedWithNewDate.dateEnd = eventDate.Date;
                            // Links the copy back to its template. The ordinary move path later
                            // clears this link when such an event changes date.
                            newStaffNeedWithNewDate.fkOriginalNeedEventId = staffNeedTemplate.pkId;
                            string returnValue = "";
                            string _error = "";

                            // The last argument always evaluates to false inside this branch,
                            // because isStaffNeeds is true here. A false result leaves its reason
                            // in _error or moveError.
                            if (schemaManager.CreateEvent(newStaffNeedWithNewDate, ref returnValue, ref moveError, true, ref _error, isStaffNeeds == true ? false : true))
                            {
                                var eventOwner = um.RetriveUser(userId, true).FullName;
                                var currentWebUser = Util.RetriveCurrentWebUser().FullName;

                                string logChangeInfo = "";
                                string anythingElse = "";
                                // Full names are compared, not ids. When they match, the log says
                                // the user took a shift from Behov; otherwise it says the current
                                // user moved it to the named owner.
                                if (eventOwner == currentWebUser)
                                {
                                    logChangeInfo = string.Format("{0} tagit ett pass från Behov ({2}, {1})", currentWebUser, staffNeedTemplate.tblEventType.DisplayDateLableAndName, eventDate.Date.ToShortDateString());
                                    anythingElse = "ID: " + eventId;
                                }
                                else
                                {
                                    logChangeInfo = string.Format("{0} har flyttat ett pass från Behov ({2}, {1}) till {3}", currentWebUser, staffNeedTemplate.tblEventType.DisplayDateLableAndName, eventDate.Date.ToShortDateString(), eventOwner);
                                    anythingElse = "ID: " + eventId;
                                }
                                EventLogManager.Instance.AddLogChange(logChangeInfo, anythingElse);
                                retur.ReturnValue = 0;
                                retur.Message = logChangeInfo;
                                return retur;
                            }
                            else
                            {
                                // The error from CreateEvent's error parameter takes priority.
                                // moveError is used only when _error is blank.
                                if (!string.IsNullOrWhiteSpace(_error))
                                {
                                    retur.Message = _error;
                                    return retur;
                                }
                                retur.Message = moveError;
                                return retur;
                            }


                        }
                        // Reached when isStaffNeeds is true but no template exists under eventId.
                        retur.Message = "Du försöker flytta en behovsmall när behovet inte är sparat. Gå tillbaka till Hantera Behov, tryck på 'spara' och kolla sen schemavy igen.";
                        return retur;

                    }

                }


                //Om inte original StaffNeed - göra vanlig process där eventet flyttas

                if (eventToMove != null)
                {
                    // Attested events and events with reported staff time are locked against
                    // moves.
                    if (eventToMove.IsAttested || eventToMove.HasStaffTime)
                    {
                        retur.Message = "Passet är låst genom attestering eller tidrapportering och kan inte flyttas.";
                        return retur;
                    }
                }
                // An absence that is set on the event also blocks the move until it is removed.
                if (eventToMove != null && eventToMove.Absence != null && eventToMove.Absence.isSet)
                {
                    retur.Message = "Passet har frånvaro (" + eventToMove.Absence.name + ") och kan inte flyttas. Ta bort frånvaron först.";
                    return retur;
                }
                if (eventToMove != null && eventToMove.fkOriginalNeedEventId != null)
                {
                    // The link to the original staff need is dropped only when the date actually
                    // changes. This happens before EventMove, so it stays dropped even if the move
                    // then fails.
                    if (eventToMove.dateStart != eventDate)
                    {
                        schemaManager.RemoveEventfkOriginalNeedEventId(eventId);
                    }
                }

                if (eventToMove != null)
                {
                    // Both users are read before the move, so the log can name the previous owner.
                    var userBeforeMove = um.RetriveUser(eventToMove.FkUserId, true);
                    var userToMove = um.RetriveUser(userId, true);
                    // A non-blank return string means the move succeeded. On failure the reason
                    // comes back through moveError.
                    string returnValue = schemaManager.EventMove(eventId, eventDate, userId, ref moveError, doubleBookCheck);
                    if (!string.IsNullOrWhiteSpace(returnValue))
                    {
                        // A moved event no longer follows its repeater series, so the repeater
                        // link is cleared after a successful move.
                        if (eventToMove.fkSchemaRepeaterItemId != null)
                        {
                            schemaManager.RemoveEventSchemaRepeaterFK(eventId);
                        }

                        // Covers the case where the requirement block above did not run.
                        if (eventDateOriginal == "")
                        {
                            eventDateOriginal = eventToMove.dateStart.ToString("yyyy-MM-dd");
                        }


                        // Default log text. The checks below can replace it, and the last matching
                        // rule wins: owner/actor wording first, then dynamic staff-need wording,
                        // then work-request wording.
                        string logChangeInfo = string.Format("{0} har flyttat ett pass från datum {2} till {1} ", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal);
                        // Adds a trailing ", " so the type name reads cleanly before the times
                        // inside the parentheses. It stays empty when the type has no name.
                        string eventTyp = eventToMove.tblEventType.Name;
                        if (!String.IsNullOrEmpty(eventTyp))
                        {
                            eventTyp += ", ";
                        }

                        // These four conditions split on two questions: did the owner change, and
                        // is the current web user the previous owner. Exactly one of them matches
                        // on every move.
                        if (userBeforeMove.pkId != userToMove.pkId && userBeforeMove.pkId !=Util.RetriveCurrentWebUser().pkId)//Move from one to another user
                        {
                            logChangeInfo = string.Format("{0} har flyttat ett pass från {7}, den {2} till {6} den {1} ({3}{4}-{5})", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString(), userToMove.FullName, userBeforeMove.FullName);
                        }
                        if (userBeforeMove.pkId != userToMove.pkId && userBeforeMove.pkId == Util.RetriveCurrentWebUser().pkId)//Move from one to another user
                        {
                            logChangeInfo = string.Format("{0} har flyttat sitt pass den {2} till {6} den {1} ({3}{4}-{5})", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString(), userToMove.FullName);
                        }
                        if (userBeforeMove.pkId == userToMove.pkId && userBeforeMove.pkId ==Util.RetriveCurrentWebUser().pkId)
                        {
                            logChangeInfo = string.Format("{0} har flyttat sitt pass den {2} till den {1} ({3}{4}-{5})", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString());
                        }
                        if (userBeforeMove.pkId == userToMove.pkId && userBeforeMove.pkId != Util.RetriveCurrentWebUser().pkId)
                        {
                            // Builds the Swedish possessive of the owner's name. A name ending in
                            // "a" gets "s" appended; a name already ending in "s" or "S" gets
                            // nothing.
                            var name_ = userBeforeMove.FullName[userBeforeMove.FullName.Length - 1].ToString();
                            string astext = "s";
                            if (name_.ToLower() == "s")
                                astext = "";
                            logChangeInfo = string.Format("{0} har flyttat {6}{7} pass, från den {2} till den {1} ({3}{4}-{5})", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString(), userBeforeMove.FullName, astext);
                        }
                        // The user named __StaffNeedsDynamicUser stands for unassigned staff need.
                        // Moves to or from it are logged as Behov instead of as a person.
                        if (userToMove.UserName == "__StaffNeedsDynamicUser" || userBeforeMove.UserName == "__StaffNeedsDynamicUser")
                        {
                            if (userBeforeMove.pkId == userToMove.pkId)//same person orgiinal staffneed
                            {
                                logChangeInfo = string.Format("{0} har flyttat ett Behov från datum {2} till {1} ({3}{4}-{5})", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString());
                            }
                            else
                            {
                                if (userToMove.UserName == "__StaffNeedsDynamicUser")//move from userperson to inte staffNeedPerson
                                {
                                    logChangeInfo = string.Format("{0} har flyttat ett pass från {6}, den {2} till Behov den {1} ({3}{4}-{5})", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString(), userBeforeMove.FullName);
                                }
                                else//moveing to a userperson FROM a org staffNeedPerson
                                {
                                    logChangeInfo = string.Format("{0} har flyttat ett pass från Behov, den {2} till {6} den {1} ({3}{4}-{5})", Util.RetriveCurrentWebUser().FullName, eventDate.Date.ToShortDateString(), eventDateOriginal, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString(), userToMove.FullName);
                                }
                            }
                        }


                        //If "work request", change log text
                        if (isWorkRequest != null)
                        {
                            // Work-request wording overrides every text chosen above.
                            if (isWorkRequest == true)
                            {
                                var nameToOffer = um.RetriveUser(userId, true).FullName;
                                // When the request's user differs from the current web user, the
                                // current user offered the shift to someone. Otherwise the user
                                // accepted it themselves.
                                if (Util.RetriveCurrentWebUser() != null && userId != Util.RetriveCurrentWebUser().pkId)
                                {
                                     logChangeInfo = string.Format("{0} har lagt en jobbförfrågan på {5} ({1}{4}, {2}-{3})", Util.RetriveCurrentWebUser().FullName, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString(), eventToMove.dateStart.ToShortDateString(), nameToOffer);

                                }
                                else
                                {
                                    logChangeInfo = string.Format("{0} har accepterat en jobbförfrågan ({1}{4}, {2}-{3})", nameToOffer, eventTyp, eventToMove.WorkStartDateTime.ToShortTimeString(), eventToMove.WorkEndDateTime.ToShortTimeString(), eventToMove.dateStart.ToShortDateString());
                                }

                            }
                        }

                        // The event id is stored with every log entry as extra information.
                        string anythingElse = string.Format("ID: {0}", eventId);
                        EventLogManager.Instance.AddLogChange(logChangeInfo, anythingElse);
                        retur.ReturnValue = 0;
                        retur.Message = logChangeInfo;
                        return retur;
                    }
                    else
                    {
                        retur.Message = moveError;
                        return retur;
                    }

                }



                // Reached only when no event was found and the staff-need path did not apply,
                // which the message treats as deletion by another scheduler.
                retur.Message = "Passet verkar ha tagits bort av annan schemaläggare - Vänligen ladda om sidan";
                return retur;
            }
            catch (Exception ex)
            {
                // Logs every input parameter with the exception. The caller still gets the generic
                // technical-error message.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "MoveEvent", ex, date, date, eventId, userId, isStaffNeeds, isWorkRequest, doubleBookCheck);
                retur.Message = "Tekniskt fel. Försök igen eller kontakta support@scheduling.example";
                return retur;
            }
        }


        /// <summary>
        /// for saving a repeted staffneeds - hantering behov
        /// </summary>
        /// <param name="newStaffNeed"></param>
        private static ReturnObject CreatingStaffNeedFromStaffNeedSplit(EventInfoFromWeb newStaffNeed)
        {
            // Default result, returned only when an exception is caught. The normal path returns
            // the result of CreateEventTypeAndEvent.
            ReturnObject retur = new ReturnObject
            {
                ReturnValue = -1,
                Message = "Tekniskt fel. Försök igen eller kontakta support@scheduling.example"
            };
            try
            {
                tblEventType eventType = new tblEventType();
                tblEvent cEvent = new tblEvent();

                EventDates eventDates = new EventDates();
                // Without a break start, the break starts at TimeSpan.Zero. GenerateEventType then
                // also sets the break length to 0.
                if (string.IsNullOrEmpty(newStaffNeed.breakStart))
                {
                    eventDates = new EventDates
                    {
                        breakStartTime = TimeSpan.Zero
                    };
                }
                else
                {
                    eventDates = new EventDates
                    {
                        breakStartTime = TimeSpan.Parse(newStaffNeed.breakStart)
                    };
                }
                eventDates.startTime = TimeSpan.Parse(newStaffNeed.timeStart);
                eventDates.endTime = TimeSpan.Parse(newStaffNeed.timeEnd);
                // Both times are placed on the same fixed day, so only their clock difference
                // matters. GenerateEventType later adds a day when the end is not after the start.
                eventDates.dStart = DateTime.Parse("2001-01-01 " + eventDates.startTime);
                eventDates.dEnd = DateTime.Parse("2001-01-01 " + eventDates.endTime);


                // Passes a freshly constructed tblEvent and disables the double-booking check.
                return CreateEventTypeAndEvent(GenerateEventType(eventType, newStaffNeed, ref eventDates), cEvent, newStaffNeed, false);


            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "MoveEvent", ex, newStaffNeed);

            }
            return retur;
        }

        /// <summary>
        /// for saving new or updated event and eventType - Kapacitetsuppföljning
        /// </summary>
        /// <param name="cEventType"></param>
        /// <param name="cEvent"></param>
        /// <param name="eventInfo"></param>
        /// <param name="checkDoubleBooking"></param>
        /// <returns></returns>
        public static ReturnObject CreateEventTypeAndEvent(tblEventType cEventType, tblEvent cEvent, EventInfoFromWeb eventInfo, bool checkDoubleBooking)
        {
            // Has no default ReturnValue. The success value comes from CreateEvent or
            // UpdateEventAndEventType.
            ReturnObject retur = new ReturnObject();

            try
            {
                SchemaManager schemaManager = SchemaManager.Instance;
                string returnValue = "";

                // Accountable keys must be set on the type before CreateEventType saves it.
                schemaManager.SetAccountableFKs(eventInfo.hfAccountable, cEventType);

                // On success, returnValue holds the new event type's id, which every following
                // step uses as its key.
                if (schemaManager.CreateEventType(cEventType, eventInfo.companyId, ref returnValue))
                {
                    // Both attach to the newly created type id. Their boolean results are ignored,
                    // so a failure here does not stop the event from being saved.
                    CreateEventClassesFromEventInfo(returnValue, eventInfo);
                    CreateCompetencesFromEventInfo(returnValue, eventInfo);

                    // An event without a pkId is created under the new type. Otherwise the
                    // existing event is switched over to that type.
                    if (string.IsNullOrEmpty(cEvent.pkId))
                    {
                        return CreateEvent(returnValue, eventInfo, cEventType, checkDoubleBooking);
                    }
                    else
                    {
                        return UpdateEventAndEventType(returnValue, cEvent, eventInfo, checkDoubleBooking);
                    }


                }
                else
                {
                    retur.ReturnValue = -1;
                    retur.Message = "Passet kunde inte uppdateras.";
                }

            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEventTypeAndEvent", ex, cEventType, cEvent, eventInfo, checkDoubleBooking);
                retur.ReturnValue = -1;
                retur.Message = "Tekniskt fel. Försök igen eller kontakta support@scheduling.example";
            }

            return retur;
        }


        /// <summary>
        /// Returns true only when competences were actually attached. Missing competence ids, a
        /// missing type id or an exception all return false.
        /// </summary>
        public static bool CreateCompetencesFromEventInfo(string fkEventTypeId, EventInfoFromWeb eventInfo)
        {
            try
            {
                if (!string.IsNullOrEmpty(eventInfo.CompetenceIds) && !string.IsNullOrEmpty(fkEventTypeId))
                {
                    CompetenceManager.AddCompetencesToEventType(fkEventTypeId, eventInfo.CompetenceIds);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateCompetencesFromEventInfo", ex, fkEventTypeId, eventInfo);
            }

            return false;
        }



        /// <summary>
        /// Creates one add-on for each row that has a non-negative add-on type. Returns true
        /// whether or not any rows exist and false only on an exception, so rows processed before a
        /// failing row keep their add-ons.
        /// </summary>
        public bool CreateEventAddonsFromEventInfo(string userId, string fkEventTypeId, EventInfoFromWeb eventInfo)
        {
            try
            {
                if (eventInfo.eventAddon != null && eventInfo.eventAddon.rows != null && eventInfo.eventAddon.rows.Count > 0 && !string.IsNullOrEmpty(fkEventTypeId))
                {
                    foreach (var addon in eventInfo.eventAddon.rows)
                    {
                        // int.Parse throws on non-numeric input, which ends the loop and falls
                        // into the catch.
                        int fkEventTypeAddon = int.Parse(addon.fkEventAddonType);
                        if (fkEventTypeAddon >= 0)
                        {
                            decimal addonValue;
                            // Turns a dot decimal into a comma and writes the change back into the
                            // caller's row object. Under a comma-decimal current culture, "1.5"
                            // becomes "1,5" and decimal.Parse gives 1.5.
                            if (addon.addonValue.Contains("."))
                            {
                                var tmpAddonValue = addon.addonValue.Replace(".", ",");
                                addon.addonValue = tmpAddonValue;
                            }
                            addonValue = decimal.Parse(addon.addonValue);
                            CreateEventAddon(fkEventTypeId, fkEventTypeAddon, addonValue, userId);
                        }
                    }
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEventAddonsFromEventInfo", ex, userId, fkEventTypeId, eventInfo);
            }

            return false;
        }

        /// <summary>
        /// On success Message carries the new event's id, not a text. On failure it carries
        /// AddEvent's error or a generic reason.
        /// </summary>
        public static ReturnObject CreateEvent(string cEventTypePkId, EventInfoFromWeb eventInfo, tblEventType cEventType, bool checkDoubleBooking)
        {
            ReturnObject retur = new ReturnObject();
            try
            {
                tblEvent cEvent = new tblEvent();
                string returnValue = "";
                string error = "";

                // AddEvent writes the new id into returnValue and any failure reason into error.
                if (AddEvent(cEventTypePkId, eventInfo.date, eventInfo.userId, eventInfo.row, eventInfo.schemaId, ref returnValue, ref cEvent, ref error, checkDoubleBooking))
                {
                    // Re-reads the stored event so the log entry reflects what was saved rather
                    // than the local object.
                    cEvent = Instance.RetriveEvent(returnValue); // for createing log

                    LogManager.LogEvent(cEvent, false);
                    retur.ReturnValue = 0;
                    retur.Message = returnValue;

                }
                else
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        retur.ReturnValue = -1;
                        retur.Message = "Passet kunde inte sparas av okänd anledning";
                    }
                    else
                    {
                        retur.ReturnValue = -1;
                        retur.Message = error;
                    }

                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEvent", ex, cEventTypePkId, eventInfo, cEventType, checkDoubleBooking);
                retur.ReturnValue = -1;
                retur.Message = "Tekniskt fel. Försök igen eller kontakta support@scheduling.example";
            }


            return retur;

        }


        /// <summary>
        /// Validates the event against the new type before switching it. Any failure returns at
        /// once with ReturnValue -1.
        /// </summary>
        public static ReturnObject UpdateEventAndEventType(string cEventTypePkId, tblEvent cEvent, EventInfoFromWeb eventInfo, bool checkDoubleBooking)
        {
            ReturnObject retur = new ReturnObject { ReturnValue = -1 };

            try
            {
                string error = "";
                // The last argument passes the new type id, so requirements are checked against
                // the type the event will get.
                if (Instance.CheckEventRequirements(cEvent, ref error, null, cEventTypePkId))
                {
                    if (!Instance.UpdateEventChangeEventType(cEvent, cEventTypePkId, checkDoubleBooking, ref error))
                    {
                        if (string.IsNullOrEmpty(error))
                        {
                            retur.Message = "Passet kunde inte uppdateras.";
                            return retur;
                        }
                        else
                        {
                            retur.Message = error;
                            return retur;
                        }
                    }
                }
                else
                {
                    retur.Message = error;
                    return retur;
                }

                // Also moves later events of the same repeater onto the new type. An error from
                // that call is not reported back.
                if (eventInfo.changeUpcomingEvents)
                {
                    Instance.UpdateEventsWithSameEventTypeInRepeater(cEvent, cEventTypePkId, Util.RetriveCurrentWebUser().CompanyId, checkDoubleBooking, ref error);
                }

                retur.ReturnValue = 0;
                retur.Message = "ok";
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "UpdateEventAndEventType", ex, cEventTypePkId, cEvent, eventInfo, checkDoubleBooking);
                retur.Message = "Tekniskt fel. Försök igen eller kontakta support@scheduling.example";
            }

            return retur;
        }

        /// <summary>
        /// Rebuilds web-style input for an existing event with new clock times, trimming the type's
        /// break to fit. Returns null when the type has no start or end time, or on any exception.
        /// </summary>
        private static EventInfoFromWeb CreateEventInfoFromWeb(tblEvent newEvent, string fkUserId, string newStartTime, string newEndTime, string eventId = null)
        {
            try
            {
                var fsStart = newEvent.tblEventType.TimeStart;
                var fsEnd = newEvent.tblEventType.TimeEnd;


                // Without both type times there is no way to tell whether the type runs overnight,
                // so nothing is built.
                if (!fsStart.HasValue || !fsEnd.HasValue)
                {
                    return null;
                }

                TimeSpan startTS = TimeSpan.Parse(newStartTime);
                TimeSpan endTS = TimeSpan.Parse(newEndTime);
                TimeSpan? breakStart = newEvent.tblEventType.BreakStartTime;
                int? breakMinutes = newEvent.tblEventType.BreakInMinutes;

                DateTime eventDate = newEvent.dateStart.Date;

                // Default of no break and 0 minutes, used when the type has no break start or
                // length.
                Tuple<string, int> breakData = new Tuple<string, int>(null, 0);
                if (breakStart.HasValue && breakMinutes.HasValue)
                {
                    breakData = Break(breakStart.Value, breakMinutes.Value, startTS, endTS, fsStart.Value, fsEnd.Value);
                }
                // For an overnight type, a new start before the type's start falls after midnight,
                // so the event belongs to the next day. For example, with a 22:00–06:00 type and a
                // new start at 02:00, the date moves forward one day.
                if (startTS < fsStart.Value && fsStart.Value > fsEnd.Value)
                {
                    eventDate = eventDate.AddDays(1);
                }

                // The invariant culture fixes the date string format regardless of the server
                // culture.
                string date = eventDate.ToString(CultureInfo.InvariantCulture);
                // Row is always 1 here, and the template flags are the strings "false". The break
                // fields come from Break's result.
                return new EventInfoFromWeb
                {
                    userId = fkUserId,
                    date = date,
                    row = 1,
                    eventId = eventId,
                    timeStart = newStartTime,
                    timeEnd = newEndTime,

                    text = newEvent.tblEventType.Name,
                    comment = newEvent.tblEventType.Alias,
                    color = newEvent.tblEventType.Color,
                    breakInMin = breakData.Item2,
                    breakStart = breakData.Item1,
                    bgImage = newEvent.tblEventType.BgImage,
                    saveAsTemplate = "false",
                    saveTemplateOnAllSchema = "false",
                    hfAccountable = newEvent.tblEventType.AccountableId,
                    changeUpcomingEvents = false,
                    schemaId = newEvent.FkSchemaId,
                    companyId = newEvent.FKCompanyId
                };
            }
            catch (System.Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEventInfoFromWeb", e, newEvent, fkUserId, newStartTime, newEndTime, eventId);
                return null;
            }

        }

        /// <param name="startBreakTime"></param>
        /// <param name="breakInMinutes"></param>
        /// <param name="startEventTime">Klockslag som passet börjar</param>
        /// <param name="endEventTime">Klockslag som passet slutar</param>
        /// <param name="originalStartTime">Klockslag passtypen börjar</param>
        /// <param name="originalEndTime">Klockslag passtypen slutar</param>
        /// <returns></returns>
        static private Tuple<string, int> Break(TimeSpan startBreakTime, int breakInMinutes, TimeSpan startEventTime, TimeSpan endEventTime, TimeSpan originalStartTime, TimeSpan originalEndTime)
        {
            // Returns the break start text and minutes that fall inside the event, or (null, 0)
            // when none do. The text is TimeSpan.ToString output, such as "02:00:00". Returns null
            // on an exception.
            try
            {
                Tuple<string, int> result = new Tuple<string, int>(null, 0);
                TimeSpan timeNextDay = TimeSpan.FromDays(1);

                TimeSpan eventStartFixed = startEventTime;
                TimeSpan eventEndFixed = endEventTime;
                TimeSpan breakStartFixed = startBreakTime;
                // The break end can pass 24:00 here, for example 23:45 plus 30 minutes gives
                // 1.00:15.
                TimeSpan breakEndFixed = startBreakTime + TimeSpan.FromMinutes(breakInMinutes);

                // An overnight type (start later than end) gets its shift end pushed one day
                // forward, so that end comes after start. A shift that starts exactly at midnight
                // is pushed as well, together with the break.
                if (originalStartTime > originalEndTime)
                {
                    eventEndFixed = eventEndFixed + timeNextDay;
                    // If the event starts after the break, the break falls after midnight.
                    // Example: type 22:00–06:00, event 22:00–06:00, break 02:00 for 30 minutes.
                    // The end becomes 30:00, the break becomes 26:00–26:30, and the result is
                    // ("02:00:00", 30).
                    if (eventStartFixed == TimeSpan.Zero)
                    {
                        eventStartFixed = eventStartFixed + timeNextDay;
                        breakStartFixed = breakStartFixed + timeNextDay;
                        breakEndFixed = breakEndFixed + timeNextDay;
                    }
                    else if (startEventTime > endEventTime && startBreakTime < endEventTime) // break after midnight
                    {
                        breakStartFixed = breakStartFixed + timeNextDay;
                        breakEndFixed = breakEndFixed + timeNextDay;
                    }
                }

                // A start equal to or after the adjusted end yields no break. This covers a
                // non-overnight type whose event times cross midnight.
                if (eventStartFixed < eventEndFixed)//If event does not last a full day
                {
                    // A break that only touches the event's edge counts as outside. Example: break
                    // 12:00–13:00 and event 13:00–16:00 gives (null, 0).
                    if (breakEndFixed <= eventStartFixed || breakStartFixed >= eventEndFixed) //Breaks are before event start or after event end, no breaks
                    {
                        return result;
                    }
                    // The break is cut to start at the event start. Example: break 12:00 for 60
                    // minutes and event 12:30–16:00 gives ("12:30:00", 30).
                    if (breakStartFixed <= eventStartFixed && breakEndFixed > eventStartFixed) //If slotpasset starts during a break
                    {
                        return new Tuple<string, int>(startEventTime.ToString(), (int)Math.Round((breakEndFixed - eventStartFixed).TotalMinutes));
                    }
                    // The break is cut at the event end. Example: break 12:00 for 60 minutes and
                    // event 08:00–12:30 gives ("12:00:00", 30).
                    if (breakEndFixed > eventEndFixed)//break continues after the end of the event
                    {
                        return new Tuple<string, int>(startBreakTime.ToString(), (int)Math.Round((eventEndFixed - breakStartFixed).TotalMinutes));
                    }
                    // The whole break lies inside the event and is returned unchanged.
                    return new Tuple<string, int>(startBreakTime.ToString(), breakInMinutes);//If availablity that last a full day, add break as is.
                }
                else
                {
                    return result;
                }
            }
            catch (System.Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "Break", e, startBreakTime, breakInMinutes, startEventTime, endEventTime, originalStartTime, originalEndTime);
                return null;
            }


        }


        /// <summary>
        /// Returns the new event id on success. On failure it returns a Swedish error message, or
        /// null on an exception, so callers must tell an id from a message.
        /// </summary>
        public static string CreateEventAndReturnEventId(EventInfoFromWeb eventInfo)
        {

            try
            {
                tblEventType cEventType = new tblEventType();
                tblEvent cEvent = new tblEvent();
                // Loaded only to decide whether double booking should be checked.
                var user = um.RetriveUser(eventInfo.userId, true);
                // True for a real person and false for the dynamic staff-need user, whose events
                // are created without a double-booking check.
                bool usetIdIsiaNotNeed = user.UserName != "__StaffNeedsDynamicUser";
                EventDates eventDates = new EventDates
                {
                    breakStartTime = TimeSpan.Zero
                };
                if (!string.IsNullOrEmpty(eventInfo.breakStart))
                {
                    eventDates = new EventDates
                    {
                        breakStartTime = TimeSpan.Parse(eventInfo.breakStart)
                    };
                }

                // Short-circuits on the first parse that fails. Both times are then placed on a
                // fixed day, as in CreatingStaffNeedFromStaffNeedSplit.
                if (!TimeSpan.TryParse(eventInfo.timeStart, out eventDates.startTime) || !TimeSpan.TryParse(eventInfo.timeEnd, out eventDates.endTime) || !DateTime.TryParse("2001-01-01 " + eventDates.startTime, out eventDates.dStart) || !DateTime.TryParse("2001-01-01 " + eventDates.endTime, out eventDates.dEnd))
                {
                    return "Tid och Datum kunde inte sättas - var god kontrollera";
                }
                // Also adjusts eventDates.dEnd by reference when the shift crosses midnight.
                cEventType = GenerateEventType(cEventType, eventInfo, ref eventDates);

                // The flag from the user check above becomes checkDoubleBooking.
                var result = CreateEventTypeAndEventReturnEventId(cEventType, cEvent, eventInfo, eventInfo.companyId, usetIdIsiaNotNeed);
                return result;

            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEventAndReturnEventId", ex, eventInfo);
                return null;
            }


        }

        /// <summary>
        /// helper method att generate a clean instance of tblEventType from the Input in the Create Event Slot-passet
        /// </summary>
        /// <param name="cEventType">The object the the value should be put in</param>
        /// <param name="eventInfo"> The class holding the input</param>
        /// <returns>retruns a eventype with the required info  set</returns>
        public static tblEventType GenerateEventType(tblEventType cEventType, EventInfoFromWeb eventInfo, ref EventDates eventDates)
        {
            try
            {
                cEventType.BgImage = eventInfo.bgImage;

                // A template is saved only when the form checkbox value is exactly "on". Any other
                // value, including null, makes a custom type.
                cEventType.IsCustom = (eventInfo.saveAsTemplate != "on");

                cEventType.TimeStart = eventDates.startTime;
                cEventType.TimeEnd = eventDates.endTime;
                cEventType.Name = eventInfo.text;
                cEventType.Alias = eventInfo.comment;
                // Strips "#" from the color. It throws on a null color, which falls into the catch
                // and returns null.
                cEventType.Color = eventInfo.color.Replace("#", ""); // for change of svensk format on color
                cEventType.isActive = true;
                cEventType.CreateDate = DateTime.Now;
                cEventType.ModifyDate = DateTime.Now;
                cEventType.BreakStartTime = eventDates.breakStartTime;
                // No break start means a zero-length break, whatever breakInMin says.
                if (string.IsNullOrEmpty(eventInfo.breakStart))
                {
                    cEventType.BreakInMinutes = 0;
                }
                else
                {
                    cEventType.BreakInMinutes = eventInfo.breakInMin;
                }

                // An end at or before the start is read as next-day. Example: 22:00–06:00 becomes
                // 480 minutes.
                if (eventDates.dEnd <= eventDates.dStart)// is for running times over two days
                {
                    eventDates.dEnd = eventDates.dEnd.AddDays(1);
                }
                // Working minutes exclude the break. With the 480-minute example and a 30-minute
                // break, TimeUnit is 450.
                cEventType.TimeUnit = ((int)(eventDates.dEnd - eventDates.dStart).TotalMinutes - cEventType.BreakInMinutes).Value;

                cEventType.tblEventTypeClassification = new tblEventTypeClassification { pkId = eventInfo.eventTypeClassficationId };
                if (cEventType.Color.Contains("#"))
                {
                    cEventType.Color = cEventType.Color.Replace("#", "");
                }
                return cEventType;
            }
            catch (System.Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "GenerateEventType", e, cEventType, eventInfo);
                return null;
            }
        }

        /// <summary>
        /// Same flow as CreateEventTypeAndEvent, but it always creates a new event, attaches only
        /// event classes and returns a string instead of a ReturnObject.
        /// </summary>
        public static string CreateEventTypeAndEventReturnEventId(tblEventType cEventType, tblEvent cEvent, EventInfoFromWeb eventInfo, string companyId, bool checkDoubleBooking)
        {
            try
            {
                SchemaManager schemaManager = SchemaManager.Instance;
                string returnValue = "";

                schemaManager.SetAccountableFKs(eventInfo.hfAccountable, cEventType);

                if (schemaManager.CreateEventType(cEventType, companyId, ref returnValue))
                {
                    // The result is ignored, so class failures do not stop the event from being
                    // created.
                    CreateEventClassesFromEventInfo(returnValue, eventInfo);
                    return CreateEventAndReturnEventId(returnValue, eventInfo, cEventType, checkDoubleBooking);
                }
                else
                {
                    return "Passet kunde inte uppdateras.";
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEventTypeAndEventReturnEventId", ex, cEventType, cEvent, eventInfo, companyId, checkDoubleBooking);
                return "Tekniskt fel. Försök igen eller kontakta support@scheduling.example";
            }

        }

        /// <summary>
        /// AddEvent fills eventId with the new id and returnValue with any failure reason. The
        /// variable names follow AddEvent's parameter order.
        /// </summary>
        public static string CreateEventAndReturnEventId(string cEventTypePkId, EventInfoFromWeb eventInfo, tblEventType cEventType, bool checkDoubleBooking)
        {
            try
            {
                tblEvent cEvent = new tblEvent();
                string returnValue = "";
                string eventId = "";
                if (AddEvent(cEventTypePkId, eventInfo.date, eventInfo.userId, eventInfo.row, eventInfo.schemaId, ref eventId, ref cEvent, ref returnValue, checkDoubleBooking))
                {
                    // The event is logged only when AddEvent filled in its key.
                    if (cEvent.pkId != null)
                    {
                        LogManager.LogEvent(cEvent, false);
                    }
                    return eventId;
                }
                else
                {
                    if (String.IsNullOrEmpty(returnValue))
                    {
                        return "Passet kunde inte sparas av okänd anledning";
                    }
                    else
                    {
                        return returnValue;
                    }
                }
            }
            catch (System.Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEventAndReturnEventId", e, cEventTypePkId, eventInfo, cEventType, checkDoubleBooking);
                return "Tekniskt fel. Försök igen eller kontakta support@scheduling.example";
            }
        }


        /// <summary>
        /// Creates a class for each row that parses fully; a row with any bad field is skipped
        /// silently. It then brings the overtime balance for eventInfo.eventId in line with the
        /// sum. Returns true even when there were no rows, and false only on an exception.
        /// </summary>
        public static bool CreateEventClassesFromEventInfo(string fkEventTypeId, EventInfoFromWeb eventInfo)
        {
            try
            {
                // Without rows, nothing is created and the overtime balance is left alone.
                if (eventInfo.eventClass != null
                    && eventInfo.eventClass.rows != null
                    && eventInfo.eventClass.rows.Count > 0
                    && !string.IsNullOrEmpty(fkEventTypeId))
                {
                    int currentOvertime = 0;
                    int newOvertime = 0;
                    foreach (EventClassRow eventClassRow in eventInfo.eventClass.rows)
                    {
                        TimeSpan startTime;
                        TimeSpan endTime;
                        int fkEventClassTypeId;
                        double factor;
                        bool export;
                        // The factor is parsed with the invariant culture, so "1.5" is accepted
                        // and a comma decimal is not. The export flag must be "true" or "false".
                        if
                            (
                                TimeSpan.TryParse(eventClassRow.startTime, out startTime)
                                && TimeSpan.TryParse(eventClassRow.endTime, out endTime)
                                && int.TryParse(eventClassRow.fkEventClassType, out fkEventClassTypeId)
                                && double.TryParse(eventClassRow.factor, NumberStyles.Any, CultureInfo.InvariantCulture, out factor)
                                && bool.TryParse(eventClassRow.exportClassDespiteAbsence, out export)
                            )
                        {
                            var eventClass = CreateEventClass(fkEventTypeId, fkEventClassTypeId, startTime, endTime, factor, export);
                            if (eventClass != null)
                            {
                                // Only ÖvertidKomptid classes add to overtime. With factor 1.5 and
                                // ClassTimeUnit returning 60, the row adds 90, truncated to an
                                // int.
                                if (eventClass.fkEventClassTypeId == (int)Ixnerix.Common.Constants.EventClassType.ÖvertidKomptid)
                                {
                                    newOvertime += (int)(eventClass.factor * Instance.ClassTimeUnit(eventClass.StartTime, eventClass.EndTime));
                                }
                            }
                        }
                    }
                    // For an event that does not exist yet, the current overtime stays 0.
                    if (Instance.RetrieveEventWithAllInfo(eventInfo.eventId) != null)
                    {
                        currentOvertime = Instance.RetrieveOvertimeByEventId(eventInfo.eventId);
                    }

                    // The balance is written only when the total changed. Both the new and the old
                    // totals are passed, so the balance can be adjusted by the difference.
                    if (newOvertime != currentOvertime)
                    {
                        um.CreateOrUpdateOvertimeSaldo(eventInfo.userId, eventInfo.eventId, newOvertime, currentOvertime);
                    }
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateEventClassesFromEventInfo", ex, fkEventTypeId, eventInfo, eventInfo);
                return false;
            }
        }

        /// <summary>
        /// wrapper for create event class, created by the current web user
        /// </summary>
        /// <returns></returns>
        public static tblEventClass CreateEventClass(string fkEventTypeId, int fkEventClassTypeId, TimeSpan startTime, TimeSpan endTime, double factor, bool export)
        {
            // Stamps the class with the current web user's id as the creating user.
            return Instance.CreateEventClass(fkEventTypeId, fkEventClassTypeId, startTime, endTime, Util.RetriveCurrentWebUser().pkId, factor, export);
        }

    }
}
