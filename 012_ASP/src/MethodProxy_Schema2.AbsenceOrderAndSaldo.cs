/*
 * Serves as the server side of a scheduling page's AJAX calls, exposed as static page methods that
 * read the signed-in user, company and selected schema from session-backed state. Absence handling
 * is the main flow: CreateAbsenceEvent builds a default event and then calls AddAbsence inside one
 * transaction, and GetUsersToSendMessagesTo then notifies schema owners through
 * SendSickLeaveNotice. EventAndEventType and CreateNeedFromEvent copy an event and its type into a
 * new staffing need, recomputing its length in minutes. The remaining methods save and load the
 * schema's user sort order, split events, link payroll software to the company and adjust flex and
 * overtime balances. Most methods catch exceptions, log them and return a failure value instead of
 * throwing to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using System.Web.Services;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Transactions;

public partial class MethodProxy_Schema2 : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Adds a full-day "day off" event for the given user and date on the selected schema, creating
    /// the company's day-off event type on first use, and returns "ok" or a Swedish message for the
    /// client to show.
    /// </summary>
    [WebMethod]
    public static string AddDayOff(string alias, string onAllSchemas, string hbCurrentUserDate, string hbCurrentUserId)
    {

        // Runs before any session-dependent lookup so that a logged-out caller is handled first.
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        SchemaManager schemaManager = SchemaManager.Instance;
        DateTime dateTime = DateTime.Today;

        // An empty date is rejected before parsing; any other string is passed to TryParse, and
        // its result is not checked.
        if (String.IsNullOrEmpty(hbCurrentUserDate)) return "Datum kan av någon anledning inte hittas. Prova igen.";

        DateTime.TryParse(hbCurrentUserDate, out dateTime);


        // Looks up the company's existing day-off event type so repeated calls reuse it instead of
        // creating a new type each time.
        tblEventType eventType = schemaManager.GetDayOffEventType(IxbeDex.CurrentCompany.GetCompany().pkId);

        if (eventType == null) {
            string newEventTypePkId = "";

            // The new type spans the whole day: start and end are both midnight and TimeUnit is
            // 1440 minutes (24 × 60), the same minute unit EventAndEventType computes.
            eventType = new tblEventType()
            {
                IsCustom = true,
                TimeStart = new TimeSpan(0, 0, 0),
                TimeEnd = new TimeSpan(0, 0, 0),
                TimeUnit = (int)1440,
                Name = "Ledig",
                Color = "CCCCCC",
                BgImage = null,
                BreakInMinutes = null
            };

            // CreateEventType fills newEventTypePkId by ref; the new event below needs that id, so
            // a failed create ends the call here.
            if (!schemaManager.CreateEventType(eventType, IxbeDex.CurrentCompany.GetCompany().pkId, ref newEventTypePkId)) return "Passet Ledigt kunde inte hittas.";

            eventType.pkId = newEventTypePkId;
        }

        // The alias comes from the client, so it is HTML-encoded before it is stored; an empty
        // alias clears any earlier one.
        if (!String.IsNullOrEmpty(alias)) eventType.Alias = HttpUtility.HtmlEncode(alias);
        else eventType.Alias = "";
        
        string eventId = "";


        if (eventType != null)
        {
            // Related rows are referenced by stub objects carrying only a pkId, and both dates are
            // set to the parsed day with its time dropped.
            tblEvent newEvent = new tblEvent()
            {
                Body = "normal",
                Subject = "normal",
                dateEnd = dateTime.Date,
                dateStart = dateTime.Date,
                tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema },
                tblEventType = new tblEventType() { pkId = eventType.pkId },
                tblUsers = new tblUsers() { pkId = hbCurrentUserId },
                tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId }
            };

            string errorMessageForNeedTimeRemainings = "";


            // CreateEvent may write a user-facing reason into errorMessageForNeedTimeRemainings;
            // that text is returned when present, otherwise a generic message.
            if (schemaManager.CreateEvent(newEvent, ref eventId, ref errorMessageForNeedTimeRemainings, true))
            {
                // Format placeholders are used out of order: {2} is the type's display label and
                // {1} the event type id shown in parentheses.
                string messageBody = String.Format("{0} har lagt till nytt pass: {2} ({1}) ", IxbeDex.CurrentUser.User.FullName, newEvent.FkEventTypeId, eventType.DisplayDateLableAndName);

                EventLogManager.Instance.AddLogInsert(messageBody, "");

                return "ok";
            }
            else
            {
                if (String.IsNullOrEmpty(errorMessageForNeedTimeRemainings)) return "Något gick fel - Schemat laddas nu om.";
                else return errorMessageForNeedTimeRemainings;
            }
        }


        return "Något gick fel - Schemat laddas nu om.";
    }

    /// <summary>
    /// Builds the default event request used for absences: an 08:00–16:00 shift with no break, no
    /// comment and template saving turned off, for the given user and date.
    /// </summary>
    private static SchemaManager.EventInfoFromWeb EventInfo(string hbCurrentUserId, string hbCurrentUserDate)
    {
        SchemaManager.EventInfoFromWeb eventInfo = new SchemaManager.EventInfoFromWeb
        {
            userId = hbCurrentUserId,
            date = hbCurrentUserDate,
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
    /// Parses the request's times, derives the event type through GenerateEventType and then
    /// creates the type and the event, returning the result string from
    /// CreateEventTypeAndEventReturnEventId, or a Swedish error when the times cannot be parsed.
    /// </summary>
    public static string CreateEventAndReturnEventId(SchemaManager.EventInfoFromWeb eventInfo) {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var schemaManager = SchemaManager.Instance;

        tblEventType newEventType = new tblEventType();

        tblEvent newEvent = new tblEvent();

        // Compares the target user with the company's dynamic staff-needs user; the flag is passed
        // on so events for that placeholder user can be handled differently.
        bool isNotDynamicUser = eventInfo.userId != IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser();

        var eventDates = new EventDates
        {
            breakStartTime = TimeSpan.Zero
        };

        // When a break start is given, the EventDates struct is replaced with one that holds the
        // parsed break; TimeSpan.Parse throws on malformed input.
        if (!string.IsNullOrEmpty(eventInfo.breakStart))
            eventDates = new EventDates { breakStartTime = TimeSpan.Parse(eventInfo.breakStart)};

        // Each time is parsed as a TimeSpan and also combined with one fixed calendar date into a
        // DateTime, so dStart and dEnd differ only by time of day; for example 08:00 and 16:00
        // become the same date at 08:00 and at 16:00. Any failed parse returns the error.
        if (!TimeSpan.TryParse(eventInfo.timeStart, out eventDates.startTime) || !System.TimeSpan.TryParse(eventInfo.timeEnd, out eventDates.endTime) || !DateTime.TryParse("2001-01-01 " + eventDates.startTime, out eventDates.dStart) || !System.DateTime.TryParse("2001-01-01 " + eventDates.endTime, out eventDates.dEnd))
        {
            return "Tid och Datum kunde inte sättas - var god kontrollera";
        }

        // GenerateEventType receives eventDates by ref and may change the parsed times it holds.
        newEventType = GenerateEventType(newEventType, eventInfo, ref eventDates);

        return CreateEventTypeAndEventReturnEventId(newEventType, newEvent, eventInfo, isNotDynamicUser);
    }

    /// <summary>
    /// Creates a default event for the user and day and records the absence on it; both steps run
    /// in one transaction, so an event is kept only if the absence is saved too.
    /// </summary>
    [WebMethod]
    public static string CreateAbsenceEvent(AbsenceInputFromWeb dataObj)
    {
        try
        {
            var eventInfo = EventInfo(dataObj.hbCurrentUserId, dataObj.hbCurrentUserDate);
            // Tags the generated event type with event type classification 12 before it is
            // created.
            eventInfo.eventTypeClassficationId = 12;
            // A ReadUncommitted scope joins or starts an ambient transaction; leaving the using
            // block without Complete rolls back the event created below.
            using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required,
                new TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                string eventId = CreateEventAndReturnEventId(eventInfo);

                if (!string.IsNullOrWhiteSpace(eventId))
                {
                    dataObj.eventId = eventId;
                    if (string.IsNullOrWhiteSpace(dataObj.eventId))
                        transaction.Dispose();
                    // AddAbsence needs the new event id in dataObj.eventId, which is why it is
                    // assigned first.
                    string isSuccess = AddAbsence(dataObj);
                    if (isSuccess == "ok")
                    {
                        // Commits only when AddAbsence reports exactly "ok"; any other result
                        // falls through to the generic failure message.
                        transaction.Complete();
                        return "ok";
                    }
                    else
                    {
                        transaction.Dispose();
                    }
                }
            }

            return "Kunde inte skapa frånvaro. Prova att ladda om sidan. Om problemet kvarstår, kontakta support";
        }
        catch (Exception exception)
        {
            // The request object is logged with the exception so the failing input can be traced;
            // the caller still gets the generic message below.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateAbsence", exception, new object[] { dataObj });
        }

        return "Kunde inte skapa frånvaro. Prova att ladda om sidan. Om problemet kvarstår, kontakta support";
    }
    #region Post sickLeaveMessage

    /// <summary>
    /// Sends a notice about an added or removed absence to the schema's owners who accept absence
    /// messages, choosing mail and/or SMS from company settings, and returns a Swedish status text.
    /// </summary>
    [WebMethod]
    public static string GetUsersToSendMessagesTo(AbsenceInputFromWeb dataObj)
    {
        // Stays the result when the sender is unknown or an exception occurs; otherwise
        // SendSickLeaveNotice's text replaces it.
        string error = "Systemet kunde inte skicka meddelande till berörd administratör/schemaläggare.";
        try
        {
            DateTime tempDate;
            // Absences on past days are saved without a notice; a date that cannot be parsed does
            // not stop the notice.
            if (DateTime.TryParse(dataObj.hbCurrentUserDate, out tempDate))
            {
                if (tempDate < DateTime.Today)
                    return "Frånvaron har lagts till, men meddelande har ej skickats på grund av att passet låg bakåt i tiden.";
            }

            var schema = CurrentState.CurrentSchema;
            string companyId = IxbeDex.CurrentCompany.GetCompany().pkId;

            UserManger um = new UserManger();
            var sender = um.RetriveUser(dataObj.hbCurrentUserId, true);
            var evnt = SchemaManager.Instance.RetriveEvent(dataObj.eventId);
            var station = SchemaManager.Instance.GetStationById(schema.FkStationId);
            // Uses the event type's display date as the shift name when the type has no name.
            string eventName = String.IsNullOrWhiteSpace(evnt.tblEventType.Name)
                ? evnt.tblEventType.DisplayDate
                : evnt.tblEventType.Name;
            if (sender != null)
            {
                // selAbsence "0" selects the wording for a removed absence; any other value
                // selects the wording for a reported one. Slashes in the date are replaced by
                // dashes.
                string messageBody = string.Format(dataObj.selAbsence != "0"
                    ? "{0} har anmält \"{1}\" på passet: {2}, {3} ({4}/{5})."
                    : "{0} har tagit bort \"{1}\" från passet: {2}, {3} ({4}/{5}).",
                    sender.FullName, dataObj.hfAbsenceName, eventName, dataObj.hbCurrentUserDate.Replace("/", "-"), station.name, schema.name);

                // Recipients are the schema setters and admins for this company and schema,
                // filtered next by the owner mappings.
                var schemaSettersWithoutAdmin = new UserManger().GetSchemaSetterAndAdminListFromCompanyId(companyId, schema.pkId);
                var schemaOwnerMappings = SchemaManager.Instance.GetOwnerStatusFromSchemaId(schema.pkId);

                var schemaSetters = SchemaSetters(schemaSettersWithoutAdmin, schemaOwnerMappings);

                var sickLeaveSMSSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.SickLeaveSms);
                var sickLeaveMailSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.SickLeaveMail);
                // A missing setting or one with no boolean value counts as off, so with neither
                // set no external message channel is enabled.
                bool sendAsSMS = SettingsMapping(sickLeaveSMSSetting);
                bool sendAsMail = SettingsMapping(sickLeaveMailSetting);

                error = SendSickLeaveNotice(dataObj.hfAbsenceName, messageBody, schemaSetters, sendAsSMS, sendAsMail);
            }
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "GetUsersToSendMessagesTo", e, new object[] { });
        }
        return error;
    }

    /// <summary>
    /// Returns the users in userList who also own the schema with CanReceiveAbsenceMsg set, in
    /// owner-mapping order; SingleOrDefault throws if userList holds the same user id twice.
    /// </summary>
    private static List<tblUsers> SchemaSetters(List<tblUsers> userList, List<tblSchemaOwnerMapping> schemaOwnerMappings)
    {
        List<tblUsers> schemaSetters = new List<tblUsers>();
        foreach (var ownerMapping in schemaOwnerMappings)
        {
            var schemaSetter = userList.SingleOrDefault(user => ownerMapping.CanReceiveAbsenceMsg && user.pkId == ownerMapping.FkUserId);
            if(schemaSetter != null)
                schemaSetters.Add(schemaSetter);
        }
        return schemaSetters;
    }

    /// <summary>
    /// Reads a company setting as a boolean, treating a null setting or a null val_bool as false.
    /// </summary>
    private static bool SettingsMapping(tblCompanySettingsMapping settings)
    {
        if (settings != null)
            if (settings.val_bool.HasValue)
                return settings.val_bool.Value;
        return false;
    }

    /// <summary>
    /// Stores an internal mail for each recipient and sends an external message through the chosen
    /// channels, returning a Swedish text that lists the first names of recipients who got an
    /// external message.
    /// </summary>
    public static string SendSickLeaveNotice(string absenceName, string body, List<tblUsers> sendTo, bool sendAsSMS, bool sendAsMail)
    {
        try
        {
            MessageManager manager = MessageManager.Instance;
            string names = "";
            // A null or empty recipient list skips sending and returns a note that no recipients
            // were found.
            if (sendTo != null && sendTo.Any())
            {
                foreach (var user in sendTo)
                {
                    //Create mail
                    Ixnerix.MessageSystem.Mail mail = new Ixnerix.MessageSystem.Mail
                    {
                        Subject = HttpUtility.HtmlEncode(absenceName),
                        Body = HttpUtility.HtmlEncode(body),
                        fkUserIdFrom = IxbeDex.CurrentUser.User.pkId,
                        fkUserIdTo = user.pkId,
                        SendDate = DateTime.Now
                    };
                    
                    //Save mail in database
                    manager.SendMail(mail);

                    // Reads the phone number from the user's first extended record; First throws
                    // when there is none, which ends the loop in the catch below.
                    MessageManager.EmailAndSms msgObject = manager.GenerateMessageObjectForSending(user.tblUsersExtended.First().cellPhone, absenceName, body,
                        MessageManager.MessageTypesId.SickLeaveFromEmployee,
                        IxbeDex.CurrentUser.CompanyId, user.Email);

                    // The internal mail is already saved at this point even if no external message
                    // object can be built for this user.
                    if (msgObject != null)
                    {
                        // Names are joined with " och " only between entries, so two recipients A
                        // and B produce "A och B".
                        if (!string.IsNullOrWhiteSpace(names))
                            names += " och ";
                        
                        manager.SendMessage(msgObject, sendAsMail, sendAsSMS);
                        names += user.FirstName;
                    }
                }
                return string.Format("Frånvaron har skickats till {0}", names);
            }
            else
            {
                return "Frånvaron har lagts till, men meddelande kunde ej skickas för att mottagare saknas.";
            }
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "SendSickLeaveNotice", e, new object[] { });
            return "Det uppstod ett fel.";
        }
    }

    #endregion

    /// <summary>
    /// Reports whether the user appears among the schema's owners, in any owner mapping; any
    /// exception is logged and reported as false.
    /// </summary>
    [WebMethod]
    public static bool IsSchemaOwner(string fkUserId, string fkSchemaId)
    {
        try
        {
            var owners = SchemaManager.Instance.GetOwnerStatusFromSchemaId(fkSchemaId);
            foreach (var owner in owners)
                if (owner.FkUserId == fkUserId)
                    return true;
            return false;
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "IsSchemaOwner", e, new object[] { });
            return false;
        }
    }

    /// <summary>
    /// Records an absence on an existing event, then optionally turns the absent time into a
    /// staffing need and removes the need the event was filled from; returns "ok" once the event id
    /// has passed validation.
    /// </summary>
    [WebMethod]
    public static string AddAbsence(AbsenceInputFromWeb dataObj)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        // The event is read before the absence is written so its original-need link is captured as
        // it was before the change.
        var evnt = SchemaManager.Instance.RetriveEvent(dataObj.eventId);

        var fkOriginalNeedEventId = evnt.fkOriginalNeedEventId;

        int absenceId;
        // Form values that fail to parse leave 0 or false, so a missing absence selection reads as
        // absence 0 and the checkboxes as unchecked.
        int.TryParse(dataObj.selAbsence, out absenceId);

        int absenceTypeId;
        int.TryParse(dataObj.selAbsenceType, out absenceTypeId);

        bool createNeedFromAbsence;
        bool.TryParse(dataObj.cbCreateNeedFromAbsence, out createNeedFromAbsence);

        bool deleteOriginalNeed;
        bool.TryParse(dataObj.cbDeleteOriginalNeed, out deleteOriginalNeed);

        string type = "";

        if (string.IsNullOrEmpty(dataObj.eventId) || dataObj.eventId == "undefined") return "Kan inte hitta användaren för passet. Prova att ladda om sidan. Om problemet kvarstår, kontakta support@scheduling.example";

        // && binds tighter than ||: the multi-event path runs when absenceTypeId is above 2, or
        // when absenceId is 0 and both date-picker bounds are filled; every other case uses the
        // single-event path.
        if (absenceTypeId > 2 || absenceId == 0 && !string.IsNullOrEmpty(dataObj.dp_dpStart) && !string.IsNullOrEmpty(dataObj.dp_dpStop))
        {
            CreateAbsenceForMultipleEvents(absenceId, dataObj);
        }
        else
        {
            CreateAbsenceForSingleEvent(absenceId, dataObj);
        }

        // No need is created when selAbsence is "0", even if the checkbox is set.
        if (createNeedFromAbsence && dataObj.selAbsence != "0")
        {
            Schema.CreateNeedFromEvent(
                dataObj.eventId,
                dataObj.tpAbsenceStartTime_hf,
                dataObj.tpAbsenceEndTime_hf,
                IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser(),
                out type);
        }

        // The original need is deleted when a new need replaces it or when the user asked for
        // deletion, and only if the event came from one.
        if (!string.IsNullOrEmpty(fkOriginalNeedEventId))
            if (createNeedFromAbsence || deleteOriginalNeed)
                DeleteEvent(fkOriginalNeedEventId);

        return "ok";
    }

    /// <summary>
    /// Copies an event and its type into a new need covering startTime to endTime: the type is
    /// saved first, because the event copy must reference the new type id.
    /// </summary>
    [WebMethod]
    public static bool CreateNeedFromEvent(string eventId, string startTime, string endTime)
    {
        try
        {
            var tuple = EventAndEventType(eventId, startTime, endTime);

            var eventToCopy = tuple.Item1;
            var eventTypeToCopy = tuple.Item2;
            var schemaId = tuple.Item3;
            
            string eventTypeId = null;
            //Save the eventtype
            if (SchemaManager.Instance.CreateEventType(eventTypeToCopy, IxbeDex.CurrentCompany.GetCompany().pkId, ref eventTypeId))
            {
                eventTypeToCopy.pkId = eventTypeId;
                string type = null;
                //Save the event
                return SchemaManager.Instance.CreateEventFromAbsence(eventToCopy, ref type, eventTypeId, schemaId, IxbeDex.CurrentUser.User.pkId, IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser());
            }
            return false;
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateNeedFromEvent", e, new object[] { });
            return false;
        }
    }

    /// <summary>
    /// Reads an event with its type and returns unsaved copies of both, reshaped to
    /// startTime–endTime, plus the source event's schema id as the third item.
    /// </summary>
    public static Tuple<tblEvent, tblEventType, string> EventAndEventType(string eventId, string startTime,
        string endTime)
    {
        var eventToCopy = SchemaManager.Instance.RetriveEventWithEventType(eventId);
        var eventTypeToCopy = eventToCopy.tblEventType;

        // Parse throws on malformed times; the exception reaches the caller, which for
        // CreateNeedFromEvent is its catch block.
        var startTimeSpan = TimeSpan.Parse(startTime);
        var endTimeSpan = TimeSpan.Parse(endTime);

        int totalUnitMinuits;
        // An end at or before the start is taken to cross midnight: 22:00 to 06:00 gives 24h − 16h
        // = 480 minutes, and equal times give a full 1440. Otherwise it is the plain difference,
        // so 08:00 to 16:00 gives 480.
        if (startTimeSpan >= endTimeSpan)
        {
            double totalMinuits = (TimeSpan.FromHours(24) - (startTimeSpan - endTimeSpan)).TotalMinutes;
            totalUnitMinuits = Convert.ToInt32(totalMinuits);
        }
        else
        {
            double totalMinuts = (endTimeSpan - startTimeSpan).TotalMinutes;
            totalUnitMinuits = Convert.ToInt32(totalMinuts);
        }

        // The copy keeps content, dates, order and count but not the source event's id, user or
        // schema, and records the current user as creator.
        tblEvent newEvent = new tblEvent()
        {
            FkUserCreatedById = IxbeDex.CurrentUser.User.pkId,

            Subject = eventToCopy.Subject,
            Body = eventToCopy.Body,
            dateStart = eventToCopy.dateStart,
            dateEnd = eventToCopy.dateEnd,
            orderBy = eventToCopy.orderBy,

            Count = eventToCopy.Count,

            CreateDate = DateTime.Now,
            ModifyDate = DateTime.Now
        };

        // The copied type drops any break and is created inactive, taking its length from the
        // computed minutes and the new start and end times.
        tblEventType newEventType = new tblEventType()
        {
            FkCompanyId = eventTypeToCopy.FkCompanyId,
            Alias = eventTypeToCopy.Alias,
            Name = eventTypeToCopy.Name,
            TimeUnit = totalUnitMinuits,
            TimeStart = startTimeSpan,
            TimeEnd = endTimeSpan,
            BreakStartTime = null,
            BreakInMinutes = 0,
            Color = eventTypeToCopy.Color,
            BgImage = eventTypeToCopy.BgImage,
            FkEventTypeClassification = eventTypeToCopy.FkEventTypeClassificationId,
            IsCustom = eventTypeToCopy.IsCustom,
            isActive = false,
            CreateDate = DateTime.Now,
            ModifyDate = DateTime.Now,
            userCount = eventTypeToCopy.userCount,
            FkSchemaId = eventTypeToCopy.FkSchemaId

        };
        Tuple<tblEvent, tblEventType, string> tuple = new Tuple<tblEvent, tblEventType, string>(newEvent, newEventType, eventToCopy.FkSchemaId);
        return tuple;
    }

    #region Save and update custom order
    /// <summary>
    /// Stores the schema's sort mode as an integer; a value that is not an integer returns false
    /// without calling the manager.
    /// </summary>
    [WebMethod]
    public static bool SaveSortOrderEnum(string sortOrderEnum)
    {
        try
        {
            var manager = SchemaManager.Instance;

            var schemaId = CurrentState.CurrentSchema.pkId;
            int intSortOrderEnum;
            if (int.TryParse(sortOrderEnum, out intSortOrderEnum))
                return manager.UpdateSortOrderEnumBySchemaId(schemaId, intSortOrderEnum, IxbeDex.CurrentUser.CompanyId);
            else
            {
                return false;
            }
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CreateAndUpdateOrderBySchemaAndUsers", e, new object[] { sortOrderEnum });
            return false;
        }
    }

    /// <summary>
    /// Saves the current user's custom ordering of users on the current schema, passing the
    /// client's id array in its given order.
    /// </summary>
    [WebMethod]
    public static bool SaveCustomUserOrder(string[] userIdArray)
    {
        try
        {
            var manager = SchemaManager.Instance;

            var schemaId = CurrentState.CurrentSchema.pkId;

            var currentUserId = IxbeDex.CurrentUser.User.pkId;

            var currentCompanyId = IxbeDex.CurrentCompany.GetCompany().pkId;

            return manager.CreateAndUpdateOrderBySchemaAndUsers(userIdArray, schemaId, currentUserId, currentCompanyId);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "SaveCustomUserOrder", e, userIdArray);
            return false;
        }
    }

    /// <summary>
    /// Saves one user's position on the current schema; this overload has no WebMethod attribute
    /// and can only be called from server code.
    /// </summary>
    public static bool SaveCustomUserOrder(string userId, int orderId = -1)
    {
        try
        {
            
            var currentUserId = IxbeDex.CurrentUser.User.pkId;
            var schemaId = CurrentState.CurrentSchema.pkId;
            var currentCompanyId = IxbeDex.CurrentCompany.GetCompany().pkId;


            return SchemaManager.Instance.CreateAndUpdateOrderBySchemaAndUser(userId, schemaId, currentUserId, currentCompanyId, orderId);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "SaveCustomUserOrder", e, new object[] { userId, orderId});
            return false;
        }
    }

    /// <summary>
    /// Returns the key of the last entry the order lookup yields for this user, or 0 when it yields
    /// none or throws.
    /// </summary>
    [WebMethod]
    public static int LoadCustomUserOrder(string userId)
    {
        try
        {
            var manager = SchemaManager.Instance;

            var schemaId = CurrentState.CurrentSchema.pkId;
            var currentUserId = IxbeDex.CurrentUser.User.pkId;


            int orderId = 0;

            var dictionary = manager.RetreiveSchemaUserOrder(schemaId, currentUserId, userId);

            foreach (var item in dictionary)
                orderId = item.Key;

            return orderId;
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "CreateAndUpdateOrderBySchemaAndUsers", e, new object[] { userId });
            return 0;
        }
    }


    #endregion

    #region split event

    /// <summary>
    /// Splits an event at the given times, refusing events that carry a compensatory overtime
    /// entry; failures return an anonymous object with ReturnValue -1 and a Swedish message.
    /// </summary>
    [WebMethod]
    public static object SplitEvent(string eventId, string firstEventEndTime, string secondEventStartTime, string createStaffNeed, string firstEventToNeedsString, string secondEventToNeedsString)
    {
        try
        {
            bool firstEventToNeeds = false;
            bool secondEventToNeeds = false;
            
            // The two need flags stay false when their strings are not "true" or "false", while an
            // unparsable createStaffNeed aborts the split.
            bool.TryParse(firstEventToNeedsString, out firstEventToNeeds);
            bool.TryParse(secondEventToNeedsString, out secondEventToNeeds);

            var overtimeResult = SchemaManager.Instance.RetrieveOvertimeByEventId(eventId);

            // Any positive overtime result for the event blocks the split until that time class is
            // removed.
            if (overtimeResult > 0)
            {
                return new { ReturnValue = -1, Message = "Passet har timklassen Övertid - Komptid vilken måste tas bort innan passet kan delas" };
            }

            bool createStaffNeedBool;
            if (Boolean.TryParse(createStaffNeed, out createStaffNeedBool))
            {
                return Schema.SplitEvent(eventId, firstEventEndTime, secondEventStartTime, createStaffNeedBool, IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser(), firstEventToNeeds, secondEventToNeeds);
            }
            else
            {
                return new { ReturnValue = -1, Message = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten." };
            }
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "SplitEvent", e, new object[] { firstEventEndTime, secondEventStartTime, createStaffNeed });
            return new { ReturnValue = -1, Message = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten." };
        }
    }
    #endregion
    /// <summary>
    /// Returns the current schema's id; the parameter is not used.
    /// </summary>
    [WebMethod]
    public static string RetrieveCurrentSchemaId(string orka)
    {
        return CurrentState.CurrentSchema.pkId;
    }

    #region AddOrCreatePayrollSoftwareToCompany
    /// <summary>
    /// Links a payroll system to the company, reusing an existing system whose name matches, else
    /// the id from the client, else creating a new system with the given name.
    /// </summary>
    [WebMethod]
    public static bool AddOrCreatePayrollSoftwareToCompany(string payrollId, string payrollName)
    {
        try
        {
            tblCompany currentCompany = IxbeDex.CurrentCompany.GetCompany();
            List<tblPayrollSoftware> listOfStandardPayrollSoftwares = CompanyManager.Instance.GetAllPayrollSoftwares(currentCompany.pkId);

            int payrollIdToCompare = -1;

            //if payrollId already exits as a payroll software, set payrollId equal to that payroll software
            foreach (tblPayrollSoftware ps in listOfStandardPayrollSoftwares)
            {
                // The name comparison ignores case under the current culture; when several names
                // match, the last one wins.
                if (string.Equals(ps.name, payrollName, StringComparison.CurrentCultureIgnoreCase))
                    payrollIdToCompare = ps.pkId;
            }

            //if you were able to parse PayrollId from GUI, or if paroll id above was set
            if (PayrollParse(payrollId, ref payrollIdToCompare))
                return CompanyManager.Instance.AddPayrollSoftwareToCompany(payrollIdToCompare, currentCompany);

            return CompanyManager.Instance.CreateNewPayrollSoftware(payrollName, currentCompany);
        }
        catch (Exception)
        {

            return false;
        }
    }

    /// <summary>
    /// Returns true when a positive id is already set, keeping it; otherwise tries to parse
    /// payrollId into it, so a name match always takes precedence over the client's id.
    /// </summary>
    private static bool PayrollParse(string payrollId, ref int payrollIdParsed)
    {
        if (payrollIdParsed > 0)
            return true;
        if (string.IsNullOrWhiteSpace(payrollId))
            return false;
        if (Int32.TryParse(payrollId, out payrollIdParsed))
            return true;
        return false;
    }
    #endregion

    #region Get PayrollPkId by company
    /// <summary>
    /// Returns the pkId of the company's payroll system, 0 when none is set and -1 when the lookup
    /// throws.
    /// </summary>
    [WebMethod]
    public static int GetPayrollPkIdByCompany()
    {
        try
        {
            

            int? companyPayrollId = IxbeDex.CurrentCompany.GetCompany().fkPayrollSoftwareId;
           
            return companyPayrollId.HasValue ? CompanyManager.Instance.GetPayrollSoftwareByCompany(companyPayrollId.Value).pkId : 0;
        }
        catch (Exception)
        {
            return -1;
        }
    }
    #endregion

    /// <summary>
    /// Counts the user's events whose start equals date exactly, so a start with a time of day
    /// other than that of date does not count.
    /// </summary>
    public static int GetEventCountForUserFromEventList(List<tblEvent> eventList, DateTime date, string userId)
    {
        int count = 0;
        count = eventList.Count(e => e.FkUserId == userId && e.dateStart == date);
        return count;
    }

    #region Reset FlexSaldo
    /// <summary>
    /// Resets flex balances for the listed users with the integer action code; a non-integer code
    /// returns false, and true means only that the call did not throw.
    /// </summary>
    [WebMethod]
    public static bool ResetFlexSaldo(List<string> userIdList, string resetAction)
    {
        try
        {
            int action;
            if (!Int32.TryParse(resetAction, out action))
                return false;
            UserManger manager = new UserManger();
            manager.CallFlexSaldo(userIdList, IxbeDex.CurrentUser.User.pkId, action);
            return true;
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "ResetFlexSaldo", e, new object[] {  });
            return false;
        }
    }
    #endregion

    #region Change FlexSaldo for user
    /// <summary>
    /// Sets one user's flex balance to the given integer through FlexSaldo, recording the current
    /// user as the one who changed it; non-integer input returns false.
    /// </summary>
    [WebMethod]
    public static bool ChangeFlexSaldoForUser(string userId, string newFlexSaldo)
    {
        try
        {
            int flexSaldo;
            if (!Int32.TryParse(newFlexSaldo, out flexSaldo))
                return false;

            UserManger manager = new UserManger();
            manager.FlexSaldo(userId, IxbeDex.CurrentUser.User.pkId, 7, 0, flexSaldo);
            return true;
        }
        catch (Exception e)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "ChangeFlexSaldoForUser", e, new object[] { });
            return false;
        }
    }
    #endregion
    #region ResetFlexSaldo


    /// <summary>
    /// Forwards to Overtime.ChangeOvertimeSaldoForUser and returns its result unchanged.
    /// </summary>
    [WebMethod]
    public static bool ChangeOvertimeSaldoForUser(string userPkId, string newOvertimeSaldo)
    {
        return Overtime.ChangeOvertimeSaldoForUser(userPkId, newOvertimeSaldo);
    }

   #endregion 
    /// <summary>
    /// Forwards the time class id to Overtime.HasFactor and returns its answer.
    /// </summary>
    [WebMethod]
    public static bool HasFactor(string timeClassId)
    {
        return Overtime.HasFactor(timeClassId);
    }
    /// <summary>
    /// Resolves the event's type id from eventInfo.eventId and creates event classes for that type;
    /// it always returns an empty string.
    /// </summary>
    [WebMethod]
    public static string CreateEventClass(SchemaManager.EventInfoFromWeb eventInfo)
    {
        var eventTypeId = SchemaManager.Instance.RetriveEvent(eventInfo.eventId).FkEventTypeId;
        CreateEventClassesFromEventInfo(eventTypeId, eventInfo);
        return "";
    }
    /// <summary>
    /// Checks whether the requested hours are allowed on the current schema for the current
    /// company; note that the end time is passed before the start time in the SchemaManager call.
    /// </summary>
    public static bool AllowShemaHours(string date, SchemaManager.EventInfoFromWeb eventInfo, tblEvent cEvent, bool fromNeed)
    {
        var currentSchema = CurrentState.CurrentSchema;
        string currentCompanyId = IxbeDex.CurrentCompany.GetCompany().pkId;

        bool result = SchemaManager.AllowShemaHours(date, eventInfo.timeEnd, eventInfo.timeStart, eventInfo.userId, eventInfo.breakInMin, cEvent, fromNeed, currentSchema.pkId,
            currentCompanyId);
        return result;
    }
}
