/*
 * Serves the schedule page's AJAX calls. These methods book users onto staffing-need events,
 * create and update event types and events, attach hour classes, move or swap events between
 * users, and run GhostProtocol on selected events. Many of them begin with
 * GlobalFunctions.AjaxUserLoggedOutMessage and read the current user, company and selected schema
 * from IxbeDex and CurrentState; the class implements IRequiresSessionState so that static page
 * methods can use the session. Results go back either as strings ("ok" or a Swedish message) or as
 * anonymous objects with status 0 for success and -1 for failure. The calls chain:
 * StaffNeedsQueueBookUser sends work-request ids to WorkRequestQueueBookUser, which calls
 * MoveEvent, and MoveEventToUser also calls MoveEvent; CreateOrUpdateEvents first calls
 * CreateEventTypeFromWeb and then CreateEvent once for each user and date.
 */
using ClosedXML.Excel;

using MELVALIN;
using MELVALIN.Site;

using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Web.Configuration;
using System.Transactions;

public partial class MethodProxy_Schema2 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Books userToBook onto a staffing-need event. It clones the need event, assigns the clone to
    /// the user, creates it, and registers the booking in the need queue, all inside one
    /// transaction, then writes a log entry.
    /// </summary>
    [WebMethod]
    public static object StaffNeedsQueueBookUser(string userToBook, string eventTypeId, string eventDate, string eventId)
    {
        // An empty id is the caller's signal that every available shift is already taken. It is
        // answered with status 0 and a message, not with -1.
        if (string.IsNullOrEmpty(eventId))
            return new { status = 0, message = "Alla tillgängliga pass är bokade" };

        // Ids carrying the "_workRequest" suffix take the work-request path, which receives the
        // part before the first underscore; for example, "123_workRequest" becomes "123".
        if (eventId.Contains("_workRequest"))
        {
            var result = WorkRequestQueueBookUser(userToBook, eventTypeId, eventDate, eventId.Split('_')[0]);

            // MoveEvent's answer is compared as text: only "ok" counts as success, and any other
            // text is returned to the caller as the message.
            if (result.ToString() == "ok")
                return new { status = 0, message = "Användare bokad" };

            return new { status = -1, message = result };
        }

        // Initiering
        var adminUserId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
        // DateTime.Parse uses the server culture, and it runs before the try block, so an
        // unparsable date throws to the caller instead of reaching the default error below.
        var toDay = DateTime.Parse(eventDate);
        var schemaManager = SchemaManager.Instance;
        var userManager = Ixnerix.DataAccessLayer.UserManager.Instance;
        var message = "";
        var warningMessage = "";
        // The need event is loaded outside the transaction. If it is null, the whole block is
        // skipped and the default error object is returned.
        var sourceEvent = schemaManager.RetriveEvent(eventId);

        try
        {
            // Event creation, the queue booking, the log entry and the optional delete of the need
            // are committed only when scope.Complete runs. Every other return path leaves the
            // scope without completing it, so its enlisted work is rolled back.
            using (var scope = new TransactionScope(TransactionScopeOption.Required,
                                                    new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                if (sourceEvent != null)
                {
                    // The schema's DisconnectNeeds flag chooses the outcome. When it is false, the
                    // booked copy keeps fkOriginalNeedEventId pointing at the need. When it is
                    // true, the need event is deleted after booking.
                    var disconnect = schemaManager.GetSchema(sourceEvent.FkSchemaId).DisconnectNeeds;
                    // The clone carries over the need's data; "-new" is appended to its pkId. The
                    // id the event is finally created under comes back through newEventId, and
                    // that id is used for the queue booking and the log details.
                    var newEvent = Ixnerix.DataAccessLayer.Util.CloneEntity(sourceEvent);

                    newEvent.pkId += "-new";
                    newEvent.tblUsers = new tblUsers { pkId = userToBook };
                    newEvent.dateStart = sourceEvent.dateStart;
                    newEvent.dateEnd = sourceEvent.dateEnd;

                    if (!disconnect)
                        newEvent.fkOriginalNeedEventId = sourceEvent.pkId;

                    var newEventId = "";

                    // Short-circuiting means the queue booking only runs after the event was
                    // created. If the queue booking fails, Complete is skipped, so the created
                    // event is not committed either.
                    if (schemaManager.CreateEvent(newEvent, ref newEventId, ref message, true, ref warningMessage, false) &&
                        Ixnerix.BusinessLogic.SchemaManager.
                            Instance.StaffNeedsQueueBookUser(eventId, adminUserId, userToBook, toDay, newEventId))
                    {
                        // The log text names the acting admin, the booked user, the event type's
                        // date label and the short start date.
                        var logText = string.Format("{0} har lagt ett behovspass på {1} ({2}, {3})",
                                                    IxbeDex.CurrentUser.User.FullName,
                                                    userManager.RetriveUser(userToBook).FullName,
                                                    sourceEvent.tblEventType.DisplayDateLableAndName,
                                                    newEvent.dateStart.ToShortDateString());
                        var logTextShowDetails = string.Format("ID: {0}", newEventId);

                        EventLogManager.Instance.AddLogChange(logText, logTextShowDetails);

                        // With DisconnectNeeds set, the source need event is deleted inside the
                        // same transaction as the booking.
                        if (disconnect)
                            DeleteEvent(sourceEvent.pkId);

                        scope.Complete();

                        return new { status = 0, message = "Användare bokad" };
                    }

                    // A warning from CreateEvent takes precedence over its message. When both are
                    // empty, the method falls through to the generic error.
                    if (!string.IsNullOrWhiteSpace(warningMessage))
                        return new { status = -1, message = warningMessage };

                    if (!string.IsNullOrEmpty(message))
                        return new { status = -1, message = message };
                }
            }
        }
        catch (Exception e)
        {
            // The exception is logged together with the call's arguments, and the caller only gets
            // the generic error object.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "StaffNeedsQueueBookUser", e,
                            new object[] { userToBook, eventTypeId, eventDate });
        }

        // Default error
        return new
        {
            status = -1,
            message = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten."
        };
    }

    /// <summary>
    /// Delegates directly to MoveEvent, passing the date, the event id and the user with the flags
    /// false, true, true. Its result is returned as an object, and StaffNeedsQueueBookUser compares
    /// it with "ok".
    /// </summary>
    public static object WorkRequestQueueBookUser(string userToBook, string eventTypeId, string eventDate, string eventId)
    {
        return MoveEvent(eventDate, eventId, userToBook, false, true, true);
    }

    /// <summary>
    /// Adds each posted user id to CurrentState.SelectedUsers and to the current schema, then
    /// rewrites the schema's user order so the new users come first. It returns true whenever no
    /// exception escapes.
    /// </summary>
    [WebMethod]
    public static bool SetUsersOnSchema(string[] newUsers)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        //lägg till i lista
        if (newUsers != null)
        {
            foreach (var elem in newUsers)
            {
                CurrentState.SelectedUsers.Add(elem);

                SchemaManager.Instance.AddUserToSchema(elem, CurrentState.CurrentSchema.pkId);
            }
        }

        AddUsersToOrder(newUsers);

        return true;
    }

    /// <summary>
    /// Builds the stored user order for the current schema and admin. The posted ids come first,
    /// followed by the users already stored, sorted ascending by their stored order value. Example:
    /// new ["c"] with stored {a:2, b:1} gives ["c","b","a"]. A user who is both posted and stored
    /// appears twice in the array.
    /// </summary>
    private static void AddUsersToOrder(string[] userIds)
    {
        var ordedUsers = new List<string>();
        var usersFromDb = SchemaManager.Instance
                                        .ListUsersOrderByUserAndSchema(CurrentState.CurrentSchema.pkId,
                                                                        ((tblUsers)IxbeDex.CurrentUser.User).pkId)
                                        .ToList();
        // The pairs are sorted by Value, the stored position, so existing users keep their
        // relative order behind the newly added ones.
        usersFromDb.Sort((pair1, pair2) => pair1.Value.CompareTo(pair2.Value));

        if (userIds != null)
            ordedUsers.AddRange(userIds);
        ordedUsers.AddRange(usersFromDb.Select(pair => pair.Key));

        var orderedArray = ordedUsers.ToArray();

        SchemaManager.Instance.CreateAndUpdateOrderBySchemaAndUsers(orderedArray,
                                                                    CurrentState.CurrentSchema.pkId,
                                                                    ((tblUsers)IxbeDex.CurrentUser.User).pkId,
                                                                    IxbeDex.CurrentCompany.GetCompany().pkId);
    }

    /// <summary>
    /// Any exception is logged and reported as false, so a failed lookup looks the same to the
    /// caller as a non-repeating event.
    /// </summary>
    [WebMethod]
    public static bool CheckIfEventIsRepeating(string id)
    {
        try
        {
            return SchemaManager.Instance.CheckIfEventIsRepeating(id);
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CheckIfEventIsRepeating", ex,
                            new object[] { id });
            return false;
        }
    }

    /// <summary>
    /// Parses the posted times and validates the break against the shift. It fills an event type
    /// through GenerateEventType, attaches the schema and accountable keys, and saves it with
    /// CreateEventType. CreateOrUpdateEvents expects a successful result to contain "ok" followed
    /// by the new type id.
    /// </summary>
    [WebMethod]
    public static string CreateEventTypeFromWeb(SchemaManager.EventInfoFromWeb eventInfo)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var schemaManager = Ixnerix.BusinessLogic.SchemaManager.Instance;
        var eventType = new tblEventType();
        var eventDates = new EventDates { breakStartTime = TimeSpan.Zero };

        // Each TimeSpan is also joined to the fixed date 2001-01-01 to build dStart and dEnd; for
        // example, "08:00" becomes 2001-01-01 08:00:00. Only the time part of these values is
        // relevant, and any failed parse ends in the final "fields could not be read" message.
        if (TimeSpan.TryParse(eventInfo.timeStart, out eventDates.startTime) &&
            TimeSpan.TryParse(eventInfo.timeEnd, out eventDates.endTime) &&
            DateTime.TryParse("2001-01-01 " + eventDates.startTime, out eventDates.dStart) &&
            DateTime.TryParse("2001-01-01 " + eventDates.endTime, out eventDates.dEnd))
        {
            // The break start is optional. An empty value keeps TimeSpan.Zero, while a non-empty
            // value that does not parse stops the save.
            if (!string.IsNullOrEmpty(eventInfo.breakStart) && !TimeSpan.TryParse(eventInfo.breakStart, out eventDates.breakStartTime))
                return "Rastens starttid har ett felaktigt värde. Passet sparades ej.";
            
            //Fyll Eventtyp med data
            var overrideSchemaCheckBox = (eventInfo.saveTemplateOnAllSchema == "on");
            
            eventType = GenerateEventType(eventType, eventInfo, ref eventDates);
            
            //sätt Schema som pågående
            if (!eventType.IsCustom && !overrideSchemaCheckBox)
                eventType.tblSchema = new tblSchema { pkId = CurrentState.SelectedSchema };

            var breakInThisType = 0;

            if (eventType.BreakInMinutes != null)
                breakInThisType = (int)eventType.BreakInMinutes.Value;

            //=== START kolla Rast+Tid ===
            if (breakInThisType > 0)
            {
                eventType.BreakStartTime = eventDates.breakStartTime;
                var eventBreak = new TimeRange(eventDates.breakStartTime, (eventDates.breakStartTime.Add(new TimeSpan(0, breakInThisType, 0))));
                var entierEvent = new TimeRange((TimeSpan)eventType.TimeStart, (TimeSpan)eventType.TimeEnd);
                var matchingMinutes = TimeRange.GetMatchingMinutes(eventBreak, entierEvent);

                // The break is accepted only when GetMatchingMinutes for the break range (start to
                // start plus the break minutes) and the shift range equals the full break length.
                if (breakInThisType != Convert.ToInt32(matchingMinutes))
                {
                    // On rejection, BreakStartTime is reset to TimeStart before returning, and
                    // nothing is saved on this path.
                    eventType.BreakStartTime = eventType.TimeStart;
                    return "Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.";
                }
            }
            else
            {
                // A type with no break minutes, or zero, gets BreakStartTime cleared, so no stale
                // start time is kept.
                eventType.BreakStartTime = null;
            }
            //=== SLUT ===

            schemaManager.SetAccountableFKs(eventInfo.hfAccountable, eventType);

            return CreateEventType(eventType, eventInfo);
        }
        
        return "En del av fälten kunde inte tolkas, vänligen kontrollera att allt är korrekt ifyllt.";
    }

    /// <summary>
    /// Applies the posted hour classes to every selected row. Rows with a non-empty ei have their
    /// event's type replaced by a clone that carries the old classes, the competences, the addons,
    /// the description and the new classes. Rows without an ei get a new event built from the
    /// classes. In both cases the overtime balance is adjusted when it changes.
    /// </summary>
    [WebMethod]
    public static string AddEventClassFromWeb(SchemaManager.EventClassFromWeb eventClasses, EventListFromNewAction events, string description)
    {
        try
        {
            GlobalFunctions.AjaxUserLoggedOutMessage("../");
            var result = "ok";
            // Both the rows and the hour classes must be non-empty before anything is written.
            if (events.rows.Count < 1)
                return "Inga pass valda, avbryt och försök igen.";

            if (eventClasses.rows.Count < 1)
                return "Inga timklasser valda, välj timklass eller avbryt.";
            // The description gets a leading newline before it is passed on as the added type
            // description or as the new event's comment.
            if (!string.IsNullOrEmpty(description))
                description = Environment.NewLine + description;
            foreach (EventListFromNewActionRow eventRow in events.rows)
            {
                // ot holds the stored overtime, and it is read only for existing events. For new
                // events it stays 0, so any overtime summed below triggers a balance update.
                var ot = 0;
                var oldTotalHours = 0;
                if (!string.IsNullOrEmpty(eventRow.ei))
                {
                    var existingEvent = Schema.RetrieveEventWithAllInfo(eventRow.ei);
                    var evType = Schema.GetEventTypeFromId(existingEvent.tblEventType.pkId);
                    var evTypeId = evType.pkId;
                    var eventClassOld = Schema.ListEventClassesForEvent(existingEvent);
                    var typeCompetencies = CompetenceManager.ListEventTypeCompetences(evTypeId);
                    var typeAddons = Schema.ListEventTypeAddons(evTypeId);

                    // The stored overtime is read before the type is swapped.
                    // ReplaceEventTypeWithClone returns the clone's id, and the later copies
                    // target that id, using the old type id as their source.
                    ot = Ixnerix.BusinessLogic.SchemaManager.Instance.RetrieveOvertimeByEventId(existingEvent.pkId);
                    var newEvTypeId = Ixnerix.BusinessLogic.SchemaManager.Instance.ReplaceEventTypeWithClone(eventRow.ei, eventRow.et);

                    if (eventClassOld.Count > 0)
                        EventDB.Instance.CopyEventClassToEvent(newEvTypeId, ((tblUsers)Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser()).pkId, evTypeId);

                    foreach (SchemaManager.EventClassRow loadedEventClass in eventClasses.rows)
                    {
                        // The factor is parsed with the invariant culture, so "1.5" reads the same
                        // whatever the server culture is. The other Parse calls throw on bad
                        // input, and the outer catch handles that. Rows processed before a failing
                        // return keep their changes, since no transaction wraps this loop.
                        var eventClass = CreateEventClass(newEvTypeId, int.Parse(loadedEventClass.fkEventClassType), TimeSpan.Parse(loadedEventClass.startTime), TimeSpan.Parse(loadedEventClass.endTime), double.Parse(loadedEventClass.factor, System.Globalization.CultureInfo.InvariantCulture), Boolean.Parse(loadedEventClass.exportClassDespiteAbsence));
                        if (eventClass == null)
                            return "Timklass kunde ej skapas.";

                        // Each class of this type adds factor × ClassTimeUnit, truncated to an int
                        // per class; for example, a factor of 1.5 with a unit of 3 adds 4, not
                        // 4.5.
                        if (eventClass.fkEventClassTypeId == (int)Constants.EventClassType.ÖvertidKomptid)
                            oldTotalHours = oldTotalHours + (int)(eventClass.factor * Ixnerix.BusinessLogic.SchemaManager.Instance.ClassTimeUnit(eventClass.StartTime, eventClass.EndTime));
                    }

                    if (typeCompetencies.Any())
                    {
                        // Only competences flagged requiresCompetence are carried over, as a
                        // comma-joined id list such as "3,7". When none are flagged, an empty
                        // string is passed.
                        var comString = string.Join(",", typeCompetencies
                            .Where(l => l.requiresCompetence)
                            .Select(c => c.fkCompetenceId).ToArray());
                        CompetenceManager.AddCompetencesToEventType(newEvTypeId, comString);
                    }

                    if (typeAddons.Any())
                        Schema.CopyEventAddonToEvent(newEvTypeId, ((tblUsers)IxbeDex.CurrentUser.User).pkId, evTypeId);

                    Ixnerix.BusinessLogic.SchemaManager.Instance.AddNewDescriptionToEventType(newEvTypeId, description);

                    // The balance is written only when the newly summed value differs from the
                    // stored one.
                    if (oldTotalHours != ot)
                        um.CreateOrUpdateOvertimeSaldo(existingEvent.FkUserId, existingEvent.pkId, oldTotalHours, ot);
                }
                else
                {
                    // A row without an ei gets a new event. Its start and end times are taken from
                    // the first posted class, and its colour and background are fixed.
                    var eventInfo = new SchemaManager.EventInfoFromWeb
                    {
                        userId = eventRow.ui,
                        date = eventRow.date,
                        timeStart = eventClasses.rows[0].startTime,
                        timeEnd = eventClasses.rows[0].endTime,
                        text = "",
                        comment = description,
                        color = "CEE3F6",
                        bgImage = "bgE0.png", // Blå färg
                        eventClass = eventClasses,
                    };

                    var eventType = new tblEventType();
                    // Here dStart and dEnd use the row's real date plus the class times, instead
                    // of the 2001-01-01 placeholder used by the other builders.
                    var eventDates = new EventDates
                    {
                        breakStartTime = TimeSpan.Zero,
                        startTime = TimeSpan.Parse(eventClasses.rows[0].startTime),
                        endTime = TimeSpan.Parse(eventClasses.rows[0].endTime),
                        dStart = DateTime.Parse(eventRow.date).Add(TimeSpan.Parse(eventClasses.rows[0].startTime)),
                        dEnd = DateTime.Parse(eventRow.date).Add(TimeSpan.Parse(eventClasses.rows[0].endTime))
                    };
                    eventType = GenerateEventType(eventType, eventInfo, ref eventDates);

                    // The event counts as assigned to a user unless the row's user is the
                    // company's staff-needs dynamic user.
                    var eventSetToUser = eventInfo.userId != IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser();
                    var eventId = CreateEventTypeAndEventReturnEventId(eventType, new tblEvent(), eventInfo, eventSetToUser);

                    // CreateEventTypeAndEventReturnEventId signals failure with this exact text
                    // instead of an id, so the comparison depends on that string staying
                    // unchanged.
                    if (eventId == "Passet kunde inte uppdateras.")
                        return "Fel uppstod vid skapandet av pass, kontakta Exempelbolaget för support.";

                    // For new events the sum is built from the posted rows, where the class type
                    // is compared with the literal 5, instead of from created class objects.
                    foreach (var loadedEventClass in eventClasses.rows)
                        if (int.Parse(loadedEventClass.fkEventClassType) == 5)
                            oldTotalHours = oldTotalHours + (int)(double.Parse(loadedEventClass.factor, System.Globalization.CultureInfo.InvariantCulture) * Ixnerix.BusinessLogic.SchemaManager.Instance.ClassTimeUnit(TimeSpan.Parse(loadedEventClass.startTime), TimeSpan.Parse(loadedEventClass.endTime)));

                    if (oldTotalHours != ot)
                        um.CreateOrUpdateOvertimeSaldo(eventInfo.userId, eventId, oldTotalHours, ot);
                }
            }

            // result is never changed, so every row completing gives "ok".
            return result;
        }
        catch (Exception ex)
        {
            // Failures are logged along with the posted classes and rows, and the caller gets a
            // generic support message.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "AddEventClassFromWeb", ex,
                            new object[] { eventClasses, events });
            return "Ett fel uppstod, kontakta Exempelbolaget för support.";
        }
    }

    /// <summary>
    /// Collects every non-empty ei from the posted rows and returns GhostProtocol's result
    /// unchanged. On an exception it logs the error and returns a status -1 object.
    /// </summary>
    [WebMethod]
    public static object GhostProtocolMultiEvents(EventListFromNewAction events)
    {
        try
        {
            var eventIds = new List<string>();

            foreach (EventListFromNewActionRow eventRow in events.rows)
                if (!string.IsNullOrEmpty(eventRow.ei))
                    eventIds.Add(eventRow.ei);

            return SchemaManager.Instance.GhostProtocol(eventIds);
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "GhostProtocolMultiEvents", ex, new object[] { events });
            return new { status = -1, message = "Ett fel uppstod, försök igen eller kontakta support@exempelbolaget.example" };
        }
    }

    /// <summary>
    /// An empty id skips GhostProtocol and falls through to the same status -1 object that an
    /// exception produces.
    /// </summary>
    [WebMethod]
    public static object GhostProtocolSingleEvent(string eventId)
    {
        try
        {
            if (!string.IsNullOrEmpty(eventId))
            {
                var eventIds = new List<string>();

                eventIds.Add(eventId);

                return SchemaManager.Instance.GhostProtocol(eventIds);
            }
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "GhostProtocolSingleEvent", ex, new object[] { eventId });
        }

        return new { status = -1, message = "Ett fel uppstod, försök igen eller kontakta support@exempelbolaget.example" };
    }

    /// <summary>
    /// Moves every selected event to toUserId through MoveEvent. Failures are sorted into
    /// categories by the text MoveEvent returns, and CreateMoveEventsToUserReturnObject then builds
    /// the response from those categories.
    /// </summary>
    [WebMethod]
    public static MoveEventsToUserReturnObject MoveEventToUser(string toUserId, EventListFromNewAction events)
    {
        var result = new MoveEventsToUserReturnObject { status = "ok" };

        try
        {
            GlobalFunctions.AjaxUserLoggedOutMessage("../");

            // These checks only set status, they do not return, so the loop still runs and later
            // assignments overwrite earlier ones. Example: with no rows and no user, status ends
            // as the "no shifts selected, choose days with shifts" text set below.
            if (events.rows.Count < 1)
                result.status = "Inga pass valda, avbryt och försök igen.";
            if (string.IsNullOrEmpty(toUserId))
                result.status = "Ingen användare hittad, välj vem du vill tilldela passen eller avbryt.";

            var overBooked = new List<tblEvent>();
            var hasOvertime = new List<tblEvent>();
            var hasAttestration = new List<tblEvent>();
            var hasWrongComent = new List<tblEvent>();
            var events_success = new List<tblEvent>();
            var events_failed = new List<tblEvent>();

            foreach (EventListFromNewActionRow eventRow in events.rows)
                if (!string.IsNullOrEmpty(eventRow.ei))
                {
                    var existingEvent = Schema.RetrieveEventWithAllInfo(eventRow.ei);
                    var date = existingEvent.dateStart;
                    // The event's own start date is passed as a short date string in the server
                    // culture; MoveEvent receives the date only as text.
                    var op = MoveEvent(date.ToShortDateString(), existingEvent.pkId, toUserId, false, false, true);

                    // The classification matches substrings of MoveEvent's Swedish messages, so
                    // changing that wording changes which list an event lands in. A failure
                    // matching none of them is recorded only in events_failed.
                    if (op == "ok") events_success.Add(existingEvent);
                    else if (op.Contains("Det finns redan ett pass"))
                        overBooked.Add(existingEvent);
                    else if (op.Contains("Passet har Övertid"))
                        hasOvertime.Add(existingEvent);
                    else if (op.Contains("Passet har frånvaro"))
                        hasAttestration.Add(existingEvent);
                    else if (op.Contains("saknar en eller flera kompetenser"))
                        hasWrongComent.Add(existingEvent);

                    if (op != "ok")
                        events_failed.Add(existingEvent);
                }

            // This overwrites any earlier status when no row had an ei, whether the rows list was
            // empty or not.
            if (events_success.Count < 1 && events_failed.Count < 1)
                result.status = "Inga pass valda, avbryt och välj dagar med pass.";

            result = CreateMoveEventsToUserReturnObject(result, overBooked, hasOvertime, hasAttestration, hasWrongComent);
            return result;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "MoveEventToUser", ex,
                            new object[] { toUserId, events });
            result.status = "Ett fel uppstod, kontakta Exempelbolaget för support.";
            return result;
        }
    }

    /// <summary>
    /// Creates or updates a single event from the edit form. It loads the existing event when an
    /// eventId is posted and decides whether the need queue is moved or deleted. It then builds the
    /// type, checks the break and the daily hour limit, and finally either creates a new type and
    /// event or updates the event's custom type.
    /// </summary>
    [WebMethod]
    public static string CreateOrUpdateEvent(SchemaManager.EventInfoFromWeb eventInfo)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var schemaManager = Ixnerix.BusinessLogic.SchemaManager.Instance;
        var eventType = new tblEventType();
        var _event = new tblEvent();
        var IsOnlyShared = true;
        // The target user is compared with the company's special staff-needs and work-request
        // users. The queue may be deleted when it empties only if the event is neither kind.
        var isStaffNeeds = (eventInfo.userId == IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser());
        var isWorkRequest = (eventInfo.userId == IxbeDex.CurrentCompany.CurrentRequestJobbUser());
        var timesUpdated = false;
        var needQueue = new List<tblNeedEventQueue>();
        var pushQueueToEvent = false;
        var deleteQueueIfEmpty = ( !isStaffNeeds && !isWorkRequest ); // dont delete queue if this cover a need

        var eventDates = new EventDates { breakStartTime = TimeSpan.Zero };

        if (TimeSpan.TryParse(eventInfo.timeStart, out eventDates.startTime) &&
            TimeSpan.TryParse(eventInfo.timeEnd, out eventDates.endTime) &&
            DateTime.TryParse("2001-01-01 " + eventDates.startTime, out eventDates.dStart) &&
            DateTime.TryParse("2001-01-01 " + eventDates.endTime, out eventDates.dEnd))
        {
            if (!string.IsNullOrEmpty(eventInfo.breakStart) && !TimeSpan.TryParse(eventInfo.breakStart, out eventDates.breakStartTime))
                return "Rastens starttid har ett felaktigt värde. Passet sparades ej.";
            
            var overrideSchemaCheckBox = (eventInfo.saveTemplateOnAllSchema == "on");
            var saveAsTemplate = (eventInfo.saveAsTemplate == "on");

            if (!string.IsNullOrEmpty(eventInfo.eventId))
            {
                _event = schemaManager.RetriveEventWithEventType(eventInfo.eventId);

                if (_event != null)
                {
                    eventType = _event.tblEventType;

                    if (eventType != null)
                    {
                        needQueue = schemaManager.GetNeedEventQueue(_event.FkEventTypeId, _event.dateStart);
                        // The queue is pushed only when it holds entries and the event belongs to
                        // the staff-needs user.
                        pushQueueToEvent = (needQueue.Count > 0 && (isStaffNeeds == true));

                        //if times are different, dont push queue
                        var timeStart = eventType.TimeStart.HasValue ? eventType.TimeStart.ToString().Substring(0, 5) : "";
                        var timeEnd = eventType.TimeEnd.HasValue ? eventType.TimeEnd.ToString().Substring(0, 5) : "";

                        if (timeStart != eventInfo.timeStart || timeEnd != eventInfo.timeEnd)
                        {
                            pushQueueToEvent = false;
                            timesUpdated = true;
                        }

                        // IsOnlyShared stays true for new events, and for posted ids with no
                        // matching event. For a loaded event it is true only when the event's type
                        // is not custom.
                        IsOnlyShared = !_event.tblEventType.IsCustom;
                        
                    }
                }
            }

            //Fyll Eventtyp med data
            eventType = GenerateEventType(eventType, eventInfo, ref eventDates);

            //sätt Schema som pågående
            if (!eventType.IsCustom && !overrideSchemaCheckBox)
                eventType.tblSchema = new tblSchema {pkId = CurrentState.SelectedSchema};

            var breakInThisType = 0;

            if (eventType.BreakInMinutes != null)
                breakInThisType = (int)eventType.BreakInMinutes.Value;

            //=== START kolla Rast+Tid ===
            if (breakInThisType > 0)
            {
                eventType.BreakStartTime = eventDates.breakStartTime;
                var eventBreak = new TimeRange(eventDates.breakStartTime, (eventDates.breakStartTime.Add(new TimeSpan(0, breakInThisType, 0))));
                var entierEvent = new TimeRange((TimeSpan)eventType.TimeStart, (TimeSpan)eventType.TimeEnd);
                var matchingMinutes = TimeRange.GetMatchingMinutes(eventBreak, entierEvent);

                if (breakInThisType != Convert.ToInt32(matchingMinutes))
                {
                    eventType.BreakStartTime = eventType.TimeStart;
                    return "Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.";
                }
            }
            else
            {
                eventType.BreakStartTime = null;
            }
            //=== SLUT ===

            if (!AllowShemaHours(eventInfo.date, eventInfo, _event, isStaffNeeds))
                return "Passet överskrider gränsen för antal timmar/dag. Försök igen med ett kortare pass eller utöka total tillåten tid/dag.";

            schemaManager.SetAccountableFKs(eventInfo.hfAccountable, eventType);

            // Skapa ny mall om man har ändrat i standard mall
            if (!IsOnlyShared && _event != null && eventType.IsCustom
                && !string.IsNullOrEmpty(eventInfo.eventId)
                && schemaManager.GetEventTypeCountIfCustom(_event.FkEventTypeId) > 0)
            {
                IsOnlyShared = true;
            }
            
            if (IsOnlyShared || saveAsTemplate)
            {
                // An event created from a need loses its link to the original need when its times
                // were changed, before it is saved.
                if (_event != null && _event.fkOriginalNeedEventId != null)
                {
                    if (timesUpdated)
                        schemaManager.RemoveEventfkOriginalNeedEventId(_event.pkId);
                }
                
                var sAns = CreateEventTypeAndEvent(eventType, _event, eventInfo, deleteQueueIfEmpty);
                
                // After a successful save, the queue is moved onto the event when pushing applies.
                // Otherwise, any queue that existed is deleted. MoveQueueToEvent receives the same
                // id for both arguments.
                if (sAns == "ok")
                {
                    if (pushQueueToEvent)
                        schemaManager.MoveQueueToEvent(_event.pkId, _event.pkId);
                }

                if (sAns == "ok" && !pushQueueToEvent && needQueue.Any())
                    schemaManager.DeleteEventQueue(_event.pkId);
                
                return sAns;
            }
            else
            {

                // This path updates the existing custom type in place, and the queue handling
                // afterwards matches the create path.
                var uAns = UpdateEventTypeForEvent(eventType, _event, eventInfo, deleteQueueIfEmpty);
                if (uAns == "ok")
                {
                    if (pushQueueToEvent)
                        schemaManager.MoveQueueToEvent(_event.pkId, _event.pkId);
                }

                if (uAns == "ok" && !pushQueueToEvent && needQueue.Any())
                    schemaManager.DeleteEventQueue(_event.pkId);

                return uAns;
            }
        }

        return "Tid och Datum kunde inte sättas - var god kontrollera";
    }

    /// <summary>
    /// Creates one event type from the form and then one event per posted user and date, all using
    /// that type. The type result is expected as "ok &lt;id&gt;"; for example, "ok 42" gives "42".
    /// eventInfo is overwritten on each iteration, and events created before a failure are kept,
    /// with the failures reported only as a count.
    /// </summary>
    [WebMethod]
    public static string CreateOrUpdateEvents(SchemaManager.EventInfoFromWeb eventInfo, List<UserDate> eventObject)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var returnNegative = 0;
        var res = CreateEventTypeFromWeb(eventInfo);

        if (res.Contains("ok"))
        {
            var evTypeId = res.Replace("ok ", "");

            foreach (var uds in eventObject)
            {
                eventInfo.userId = uds.ui;
                eventInfo.date = uds.date;
                var resStat = CreateEvent(evTypeId, eventInfo, null, true);

                if (!resStat.Contains("ok"))
                    returnNegative++;
            }

            if (returnNegative > 0)
                return "Ett eller fler pass kunde inte skapas.";

            return "ok";
        }

        return "Kunde inte skapa pass mall.";
    }

    /// <summary>
    /// Swaps the dates of two events, and their users when the users differ. Both cloned placements
    /// must pass the double-booking and overstaffing checks before the loaded events are changed
    /// and saved.
    /// </summary>
    [WebMethod]
    public static string SwapEvent(string eventId, string swapEventId)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        var schemaManager = Ixnerix.BusinessLogic.SchemaManager.Instance;
        var eventFrom = schemaManager.RetriveEventWithRequestMapping(eventId);
        var eventTo = schemaManager.RetriveEventWithRequestMapping(swapEventId);

        // Either id failing to load gives this fixed error text.
        if (eventFrom == null || eventTo == null)
            return "ERROR 6674569";

        var isOverBooked = schemaManager.GetSchema(eventFrom.FkSchemaId).OverbemannaSchema;

        // The clones take the swapped values for the checks, so the loaded events are left
        // unchanged if a check fails.
        var newEventFrom = Ixnerix.DataAccessLayer.Util.CloneEntity(eventFrom);
        var newEventTo = Ixnerix.DataAccessLayer.Util.CloneEntity(eventTo);

        // An event that is attested or has staff time recorded blocks the swap in either
        // direction.
        if (eventFrom.IsAttested || eventFrom.HasStaffTime || eventTo.IsAttested || eventTo.HasStaffTime)
            return "Passet är låst genom attestering eller tidrapportering och kan inte flyttas.";

        var eventFromEventHour = newEventFrom.dateEnd.Date;
        var evenFromStartHour = newEventFrom.dateStart.Date;

        newEventFrom.dateStart = newEventTo.dateStart.Date;
        newEventFrom.dateEnd = newEventTo.dateEnd.Date;

        newEventTo.dateStart = evenFromStartHour.Date;
        newEventTo.dateEnd = eventFromEventHour.Date;

        if (eventFrom.FkUserId != eventTo.FkUserId)
        {
            newEventFrom.tblUsers = new tblUsers {pkId = eventTo.FkUserId};
            newEventTo.tblUsers = new tblUsers {pkId = eventFrom.FkUserId};
        }

        var overloadedCheckFrom = "";
        var overloadedCheckTo = "";
        var eventIdFrom = "";
        var eventIdTo = "";

        var notOverstaffedFlag = false;

        // A double booking is tolerated when the clashing event found is the swap partner itself.
        // The overstaffing check is bypassed when the schema's OverbemannaSchema flag is set.
        // eventIdFrom and overloadedCheckFrom are filled through ref by both calls.
        if (!schemaManager.IsDoubledBooked(newEventFrom, ref eventIdFrom, ref overloadedCheckFrom) || eventIdFrom == newEventTo.pkId)
            if (schemaManager.IsNotOverstaffed(newEventFrom, ref eventIdFrom, ref overloadedCheckFrom) || isOverBooked)
                notOverstaffedFlag = true;

        var notOverstaffedFlagTo = false;

        if (!schemaManager.IsDoubledBooked(newEventTo, ref eventIdTo, ref overloadedCheckTo) || eventIdTo == newEventFrom.pkId)
            if (schemaManager.IsNotOverstaffed(newEventTo, ref eventIdTo, ref overloadedCheckTo) || isOverBooked)
                notOverstaffedFlagTo = true;

        if (notOverstaffedFlag)
        {
            if (notOverstaffedFlagTo)
            {
                var dateStart = eventFrom.dateStart.Date;
                var dateEnd = eventFrom.dateEnd.Date;

                eventFrom.dateStart = eventTo.dateStart.Date;
                eventFrom.dateEnd = eventTo.dateEnd.Date;
                eventTo.dateStart = dateStart.Date;
                eventTo.dateEnd = dateEnd.Date;

                /* Återställer FK.s om man swapar ett event med ett pass i fk-kedjan */
                if (eventFrom.fkSchemaRepeaterItemId != null)
                    eventFrom.fkSchemaRepeaterItemId = "";

                if (eventTo.fkSchemaRepeaterItemId != null)
                    eventTo.fkSchemaRepeaterItemId = "";

                // With the same user on both events, each event is saved with its new dates, and
                // the second save runs only if the first succeeds. With different users,
                // EventChangeUser is called with the two original ids.
                if (eventFrom.FkUserId == eventTo.FkUserId)
                {
                    if (schemaManager.UpdateEvent(eventFrom) && schemaManager.UpdateEvent(eventTo))
                        return "ok";
                    return "error";
                }
                else
                {
                    /* Byter användare mellan händelserna */
                    if (schemaManager.EventChangeUser(eventId, swapEventId))
                        return "ok";
                    return "ERROR";
                }
            }
        }
        // When either side fails its checks, the two messages filled through ref are returned
        // joined by a space.
        return overloadedCheckFrom + " " + overloadedCheckTo;
    }
}
