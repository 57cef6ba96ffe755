/*
 * Code-behind for a user control that hosts the schedule control ctrlSchemaType11 and turns the
 * actions the user performs in it into schedule changes. Page_Load attaches a handler to each
 * event the inner control raises and sets its display flags from ownership and availability mode.
 * The availability mode is on when the URL contains a constant. Each handler works through the
 * shared SchemaManager instance sm: it creates, moves, clones, swaps, edits or deletes events,
 * logs the change and sets a page message. It then either redirects or redraws the control through
 * SchemaRenderEvents. LoadEvents supplies the week's events, and all handlers read shared request
 * state from CurrentState and IxbeDex.CurrentUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Data.Objects.DataClasses;
using System.Data.Objects;
using System.Data;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.MessageSystem;

public partial class ctrl_schema_ctrlSchemaType1Full : System.Web.UI.UserControl
{
    /// <summary>
    /// Inner schedule control whose events are all handled in this class; its settings are applied
    /// again on every load in Page_Load.
    /// </summary>
    protected ctrl_schema_ctrlSchemaType1 ctrlSchemaType11;
    /// <summary>
    /// Cache for CurrentRequestJobbUser; stays null until the property is first read or set.
    /// </summary>
    private string _CurrentRequestJobbUser;
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// On the first read the value is fetched from the current company and cached; later reads
    /// return the cache. If the fetch yields null, the next read fetches again.
    /// </summary>
    public string CurrentRequestJobbUser
    {
        get
        {
            return _CurrentRequestJobbUser = _CurrentRequestJobbUser ?? IxbeDex.CurrentCompany.CurrentRequestJobbUser();
        }
        set { _CurrentRequestJobbUser = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // View state is switched off, so none of the settings below survive a postback; they are
        // applied again on every load.
        EnableViewState = false;

        ctrlSchemaType11.UserGetName += ctrlSchemaType11_UserGetName;
        ctrlSchemaType11.RemoveUser += ctrlSchemaType11_RemoveUser;
        ctrlSchemaType11.SwapUser += ctrlSchemaType11_SwapUser;
        ctrlSchemaType11.AddEvent += ctrlSchemaType11_AddEvent;
        ctrlSchemaType11.SwapEvent += ctrlSchemaType11_SwapEvent;
        ctrlSchemaType11.RemoveEvent += ctrlSchemaType11_RemoveEvent;
        ctrlSchemaType11.MoveEvent += ctrlSchemaType11_MoveEvent;
        ctrlSchemaType11.CloneEvent += ctrlSchemaType11_CloneEvent;
        ctrlSchemaType11.LoadEvents += ctrlSchemaType11_LoadEvents;
        ctrlSchemaType11.EditEvent += ctrlSchemaType11_EditEvent;
        ctrlSchemaType11.SendUserSwapEvent += ctrlSchemaType11_SendUserSwapEvent;
        ctrlSchemaType11.AddEventToAvaliableSchema += ctrlSchemaType11_AddEventToAvaliableSchema;
        // DateTime.Parse throws a FormatException if SelectedWeek is not date text.
        ctrlSchemaType11.StartDate = DateTime.Parse(CurrentState.SelectedWeek);
        ctrlSchemaType11.SelectedWeek = CurrentState.SelectedWeek;
        ctrlSchemaType11.DisplayPrint = true;
        ctrlSchemaType11.DisplayStaffNeeds = true;

        // While the current user has a swap request pending (RequestSwapEventId not empty), the
        // calendar gets a different CSS class.
        if (string.IsNullOrEmpty(IxbeDex.CurrentUser.RequestSwapEventId))
            ctrlSchemaType11.TblCalendarCSS = "tblCalendar";
        else
            ctrlSchemaType11.TblCalendarCSS = "tblCalendarSwapUserReq";
        
        // Availability mode depends only on the raw URL containing the constant.
        ctrlSchemaType11.IsAvaliabilityMode = Request.RawUrl.Contains(Constants.AVALIABLE_SCHEMA_URL);
        // Schema owners get the management buttons except move; the info button is shown only
        // outside availability mode.
        if (ctrlSchemaType11.IsOwnerSchema())
        {
            ctrlSchemaType11.DisplayUserBtnUserMove = false;
            ctrlSchemaType11.DisplayUserBtnUserRemove = true;
            ctrlSchemaType11.DisplayUserBtnUserSwap = true;
            ctrlSchemaType11.DisplayUserBtnUserRemoveAll = true;
            ctrlSchemaType11.DisplayUserBtnUserSwapAll = true;
            ctrlSchemaType11.DisplayUserBtnUserEdit = true;
            ctrlSchemaType11.DisplaySortUsers = true;
            if(!ctrlSchemaType11.IsAvaliabilityMode)
                ctrlSchemaType11.DisplayUserBtnUserInfo = true;
        }

        // This runs after the owner block, so in availability mode it overrides the owner's flags.
        // For example, an owner viewing availability ends up with remove, swap, edit and sort
        // hidden.
        if (ctrlSchemaType11.IsAvaliabilityMode)
        {
            ctrlSchemaType11.DisplayPrint = false;
            ctrlSchemaType11.DisplayUserBtnUserMove = false;
            ctrlSchemaType11.DisplayUserBtnUserRemove = false;
            ctrlSchemaType11.DisplayUserBtnUserSwap = false;
            ctrlSchemaType11.DisplayUserBtnUserRemoveAll = false;
            ctrlSchemaType11.DisplayUserBtnUserSwapAll = false;
            ctrlSchemaType11.DisplayUserBtnUserEdit = false;
            ctrlSchemaType11.DisplayJobRequest = false;
            ctrlSchemaType11.DisplayAddUser = false;
            ctrlSchemaType11.DisplayRuleCost = false;
            ctrlSchemaType11.DisplayStaffNeeds = false;
            ctrlSchemaType11.DisplaySortUsers = false;
            ctrlSchemaType11.DisplayUserWishWarning = true;
        }

        // A missing schema only sets an error message; the configuration above has already been
        // applied.
        if (CurrentState.SelectedSchema == null)
            GlobalFunctions.SetSystemErrorMessage("Schema saknas<br>Tryck <a href='EditSchema.aspx'>här</a> för att lägga till schema ");
    }

    /// <summary>
    /// nameToUse is passed by ref. In availability mode rows 0 and 1 get fixed labels. Other rows,
    /// and all rows in normal mode, keep the name the control passed in.
    /// </summary>
    void ctrlSchemaType11_UserGetName(string userId, int row, ref string nameToUse)
    {
        if (ctrlSchemaType11.IsAvaliabilityMode)
        {
            if (row == 0)
                nameToUse = "Önskeschema";
            else if (row == 1)
                nameToUse = "Schemalagda pass";
        }
    }

    /// <summary>
    /// Removes a user's events in one of two ways: it deletes each listed event id, or it deletes
    /// all upcoming events from a cutoff date. In the first way the result of DeleteEvent is
    /// ignored, so ok stays true.
    /// </summary>
    void ctrlSchemaType11_RemoveUser(List<string> eventId, string userId, bool removeUpcomingEvents, int row)
    {
        bool ok = true;
        if (!removeUpcomingEvents)
        {
            foreach (string s in eventId)
                sm.DeleteEvent(new tblEvent { pkId = s });
        }
        else
        {
            // Returns early when the user is on a repeating schema. The check has already appended
            // the error lines, and the user stays in the selection.
            if (CheckIfUserIsOnRepeaters(userId))
                return;

            // Cutoff date: today if the selected date is today or earlier, otherwise the selected
            // date. For example, with today the 10th, a selected 5th gives the 10th and a selected
            // 20th gives the 20th.
            DateTime todayPlusOneWeek = DateTime.Today;
            if (!(CurrentState.SelectedDate <= todayPlusOneWeek && CurrentState.SelectedDate < todayPlusOneWeek.AddDays(8)))
                todayPlusOneWeek = CurrentState.SelectedDate;

            // Only this branch can make ok false, and with it the error message below.
            ok = sm.DeleteAllUpcomingEvents(CurrentState.CurrentSchema.pkId, userId, todayPlusOneWeek);
        }

        // The user is dropped from the selection in both ways unless the repeater check returned
        // early.
        if (CurrentState.SelectedUsers.Contains(userId))
            CurrentState.SelectedUsers.Remove(userId);

        if (ok)
        {
            GlobalFunctions.SetDefaultSuccessMessage();
        }
        else
        {
            GlobalFunctions.SetDefaultErrorMessage();
        }
    }

    /// <summary>
    /// Adds an event to the company's availability schema. It passes false to AddEvent, so no
    /// double-booking check is made. On success it logs and redirects; on failure it shows the
    /// business-layer text or the default error.
    /// </summary>
    void ctrlSchemaType11_AddEventToAvaliableSchema(string eventTypeId, string date, string userId, int row)
    {
        tblEvent event2 = new tblEvent();
        string textFromBll = "";

        // The availability schema is looked up per company, not taken from CurrentState.
        tblSchema s = sm.GetAvailableSchema(IxbeDex.CurrentUser.CompanyId);
        if(s != null)
        {
            string schemaId = s.pkId;
            if (AddEvent(eventTypeId, date, userId, row, schemaId, ref event2, ref textFromBll,false))
            {
                string logEvent = string.Format("{0} har lagt till ett nytt pass till önskeschema ({1}) ", IxbeDex.CurrentUser.User.FullName, event2.FkEventTypeId);

                Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogInsert(logEvent, "");
                GlobalFunctions.SetDefaultSuccessMessage();
                GlobalFunctions.RedirectSuccess();
            }
            else
            {
                if (string.IsNullOrEmpty(textFromBll))
                    GlobalFunctions.SetDefaultErrorMessage();
                else
                    GlobalFunctions.SetErrorMessage(textFromBll);
            }
        }
        else
        {
            GlobalFunctions.SetErrorMessage("Önskeschema kan inte hittas. Vänligen kontakta support@scheduling.example");
        }
        
        // Reached after either branch whenever control returns here; it redraws the inner control.
        SchemaRenderEvents();
    }

    /// <summary>
    /// Returns true and builds a multi-line error if the user appears in any schema repeater
    /// mapping. The error has a header, one "type: name" line per mapping and a closing line. A
    /// null or empty list returns false and adds no message. Both callers treat true as a reason to
    /// stop.
    /// </summary>
    private bool CheckIfUserIsOnRepeaters(string userId)
    {
        List<tblUserSchemaRepeaterMapping> repeaterMappings = sm.ListUserSchemaReapeterMappingByUserId(userId);
        if (repeaterMappings != null && repeaterMappings.Count > 0)
        {
            string msg = "Kan inte ta bort passen för denna person eftersom denne finns med i följande scheman:";
            GlobalFunctions.AppendErrorMessage(msg);
            foreach (tblUserSchemaRepeaterMapping mapping in repeaterMappings)
            {
                // Reads the repeater and its type through navigation properties, so these must be
                // loaded with the mapping.
                string name = mapping.tblSchemaRepeater.Name;
                string type = mapping.tblSchemaRepeater.tblSchemaRepeatingType.description;

                GlobalFunctions.AppendErrorMessage(type + ": " + name);
            }
            GlobalFunctions.AppendErrorMessage("Ta bort personen från dessa scheman först, och försök igen.");

            return true;
        }

        return false;
    }

    /// <summary>
    /// For each event id, creates a copy for newUserId in the selected week and, when removeOld is
    /// set, deletes the original. Events that are not found, or that already belong to newUserId,
    /// are skipped.
    /// </summary>
    void ctrlSchemaType11_SwapUser(List<string> eventId, string newUserId, bool removeOld, bool swapUpcomingEvents)
    {
        int countSucceeded = 0;
        if (swapUpcomingEvents)
        {
            // The repeater check uses only the owner of the first event, so eventId must be
            // non-empty when swapUpcomingEvents is true.
            string currentUserId = sm.RetriveEvent(eventId[0]).FkUserId;
            if (CheckIfUserIsOnRepeaters(currentUserId))
                return;
        }

        foreach (string s in eventId)
        {
            tblEvent event2 = sm.RetriveEvent(s);
            if (event2 != null && newUserId != event2.FkUserId)
            {
                tblEvent newEvent = new tblEvent();

                // The copy keeps the original's hour and minute and is placed relative to
                // SelectedDate.
                DateTime newDate = CurrentState.SelectedDate;
                DateTime eventDate = event2.dateStart;
                DateTime startDate = new DateTime(newDate.Year, newDate.Month, newDate.Day, event2.dateStart.Hour, event2.dateStart.Minute, 0);
                // Maps DayOfWeek to an offset with Monday as 0 and Sunday as 6. For example, a
                // Wednesday 08:30 event (DayOfWeek 3, offset 2) with SelectedDate Monday the 3rd
                // lands on the 5th at 08:30.
                int day = (int)eventDate.DayOfWeek;
                if (day == 0)
                    day = 6;
                else
                    day -= 1;
                startDate = startDate.AddDays(day);
                newEvent.dateStart = startDate;
                // End is set equal to start, as in CloneEvent and AddEvent.
                newEvent.dateEnd = startDate;
                newEvent.tblEventType = event2.tblEventType;
                // Stub entities carrying only pkId refer to existing rows by key.
                newEvent.tblSchema = new tblSchema { pkId = event2.FkSchemaId };
                newEvent.tblUsersCreateBy = (tblUsers)IxbeDex.CurrentUser.User;
                newEvent.tblUsers = new tblUsers { pkId = newUserId };
                newEvent.row = 0;

                string sReturn = "";
                string sError = string.Empty;

                // The true argument asks CreateEvent to check double bookings. sReturn receives
                // the new event's id for the log. Each failure appends its own error, so several
                // can build up.
                if (sm.CreateEvent(newEvent, ref sReturn, ref sError, true))
                {
                    countSucceeded++;
                    string logEvent = string.Format("{0} har bokat pass ({1}) ", IxbeDex.CurrentUser.User.FullName, sReturn);
                    Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogChange(logEvent, "", null, null);
                    // The original is deleted only after its copy was created, so a failed create
                    // leaves the original in place.
                    if (removeOld)
                        sm.DeleteEvent(event2);
                }
                else
                {
                    if (!string.IsNullOrEmpty(sError))
                        GlobalFunctions.AppendErrorMessage(sError);
                }
            }
        }
        // The count message appears only if at least one copy succeeded; RedirectSuccess is called
        // either way.
        if (countSucceeded > 0)
            GlobalFunctions.AppendSuccessMessage("(" + countSucceeded + ") Bokingarna är nu bytta.");
        GlobalFunctions.RedirectSuccess();
    }

    /// <summary>
    /// The requester's own event is event1, stored earlier in RequestSwapEventId; the clicked event
    /// is event2. The method notifies the schema owners by internal mail, with allow and deny links
    /// carrying a shared request code. The pending request is cleared before the mails go out.
    /// </summary>
    void ctrlSchemaType11_SendUserSwapEvent(string eventId)
    {
        tblEvent event2 = sm.RetriveEventWithEventType(eventId);

        if (event2 != null && !string.IsNullOrEmpty(IxbeDex.CurrentUser.RequestSwapEventId))
        {
            tblEvent event1 = sm.RetriveEventWithEventType(IxbeDex.CurrentUser.RequestSwapEventId);

            GlobalFunctions.SetSuccessMessage("Din förfrågan är nu skickad.");

            // The pending request is cleared here, so a reload shows the normal calendar CSS set
            // in Page_Load.
            IxbeDex.CurrentUser.RequestSwapEventId = "";

            // One request code is shared by every mapping and mail below, so a reply from any
            // owner refers to the same request.
            string requestCode = mm.GetRequestCode();
            string message = Request.Form["tbMsg"];
            // Text longer than 50 characters is cut to its first 49; for example, 60 characters
            // become 49.
            if (message.Length > 50)
                message = message.Substring(0, 49);

            string messageToSender = "";
            if (message.Length > 0)
                messageToSender = (string.Format("pga. \"{0}\"", Server.HtmlEncode(message)));

            tblUsers userToAsk = new UserManger().RetriveUser(event2.FkUserId, true);

            string stationNameToUser = "";
            string schemaNameToUser = "";
            // Station and schema names for the asked user's side come from the schema currently
            // shown. The requester's side, further down, comes from event1's schema.
            tblSchema schemaFromAsker = CurrentState.CurrentSchema;
            tblStation stationFromAsker = schemaFromAsker != null ? SchemaManager.Instance.GetStationById(schemaFromAsker.FkStationId) : null;
            if (schemaFromAsker != null)
                schemaNameToUser = schemaFromAsker.name;
            if (stationFromAsker != null)
                stationNameToUser = stationFromAsker.name;

            tblUsers currentUser = new UserManger().RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);

            string stationNameFromUser = "";
            string schemaNameFromUser = "";
            tblSchema schemaFromAnwserTo = sm.GetSchema(event1.FkSchemaId);
            tblStation stationFromAnwserTo = SchemaManager.Instance.GetStationById(schemaFromAnwserTo.FkStationId);
            if (schemaFromAnwserTo != null)
                schemaNameFromUser = schemaFromAnwserTo.name;
            if (stationFromAnwserTo != null)
                stationNameFromUser = stationFromAnwserTo.name;

            // Placeholders: {0} requester, {1} requester's event, {2} request code in both links,
            // {3} optional reason, {4}/{5} requester's station and schema, {6} asked user, {7}
            // their event, {8}/{9} the shown schema's station and schema.
            const string message1 =
                "Hej, {0} vill byta pass {1} ({4}/{5}) med {6}:s pass {7} ({8}/{9}), {3}.<br>Godkänn tryck <a href=\"#\" onclick=\"allowSwapEventByUser('{2}');\">här</a> eller neka tryck <a href=\"#\" onclick=\"denySwapEventByUser('{2}');\">här.</a>";

            UserManger um = new UserManger();
            List < tblSchemaOwnerMapping > owners = sm.GetOwnersFromSchemaId(event2.FkSchemaId);
            // Owners of event1's schema are added only when it differs from event2's schema.
            if (event2.FkSchemaId != event1.FkSchemaId)
                owners.AddRange(sm.GetOwnersFromSchemaId(event1.FkSchemaId));

            foreach (tblSchemaOwnerMapping schemaOwnerMapping in owners)
            {
                tblUsers ownerUser = um.RetriveUser(schemaOwnerMapping.FkUserId, true);
                string mobilePhone =
                    ownerUser.tblUsersExtended.FirstOrDefault().cellPhone;
                // Records the request under the shared code: the requester's event, the owner to
                // answer, the swap type and the target event.
                sm.CreateRequestEventMapping(requestCode, event1.pkId,
                                             schemaOwnerMapping.FkUserId,
                                             Constants.RequestEventMappingType.RequestSwapByUser, event2.pkId);

                var msg = string.Format(message1, currentUser.FullName, GlobalFunctions.CreateSMSDateText(event1),
                                        requestCode, messageToSender, stationNameFromUser, schemaNameFromUser,
                                        userToAsk.FullName, GlobalFunctions.CreateSMSDateText(event2), stationNameToUser,
                                        schemaNameToUser, requestCode);

                Ixnerix.BusinessLogic.MessageManager mm = Ixnerix.BusinessLogic.MessageManager.Instance;

                var mail = new Mail();
                // MapId ties the mail to the request code; each mail goes from the requester to
                // one owner.
                mail.MapId = requestCode;
                mail.Subject = "Förfrågan om passbyte";
                mail.Body = msg + Ixnerix.Common.Util.GetMessageFooter(IxbeDex.CurrentCompany.GetCompany().Name);
                mail.fkUserIdFrom = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
                mail.fkUserIdTo = schemaOwnerMapping.FkUserId;
                mail.SendDate = DateTime.Now;

                mm.SendMail(mail);
            }

            // Reloads the same URL so the page shows the cleared request and the success message.
            Response.Redirect(Request.RawUrl);
        }
        else
        {
            // Reached when the target event is not found or no request is pending; the pending id
            // is cleared anyway.
            IxbeDex.CurrentUser.RequestSwapEventId = "";
            GlobalFunctions.SetErrorMessage("Ett fel har inträffat, kan inte hitta något pass att byta med. Vänligen avbryt förfrågan.");
        }
    }

    /// <summary>
    /// Applies the posted edit form to the event's type. Template types (not custom) and events
    /// from a repeater item get a newly created type that the event is then switched to; custom
    /// types are updated in place. The method ends with a redirect.
    /// </summary>
    void ctrlSchemaType11_EditEvent(string eventId)
    {
        tblEvent event2 = sm.RetriveEventWithEventType(eventId);

        if (event2 != null && event2.tblEventType != null)
        {
            bool eventFromRepeaterItem = false;
            // An event from a repeater item is saved once and then always takes the new-type path,
            // so the type it shares is not updated.
            if (event2.fkSchemaRepeaterItemId != null)
            {
                eventFromRepeaterItem = true;
                sm.UpdateEvent(event2);
            }

            bool isFromDefaultTemplate = !event2.tblEventType.IsCustom;
            if (eventFromRepeaterItem)
                isFromDefaultTemplate = true;

            tblEventType currentEventType = event2.tblEventType;

            string newEventTypeId = currentEventType.pkId;

            /*Tilldela ansvarig/ansvariga*/

            string accountableUsers = Request.Form["hfAccountable"];
            // The posted hidden field is passed unchanged to SetAccountableFKs.
            sm.SetAccountableFKs(accountableUsers, currentEventType);

            string saveTemplateCheckbox = Request.Form["cbSaveTemplate"];
            // A checked HTML checkbox posts "on" and an unchecked one posts nothing. Checked saves
            // the type as a template (IsCustom false).
            if (saveTemplateCheckbox != null && saveTemplateCheckbox.ToLower() == "on")
                currentEventType.IsCustom = false;
            else
                currentEventType.IsCustom = true;

            // Only the time of day is kept. Convert.ToDateTime throws on text it cannot parse.
            currentEventType.TimeStart = Convert.ToDateTime(Request.Form["timePickerStart_hf"]).TimeOfDay;
            currentEventType.TimeEnd = Convert.ToDateTime(Request.Form["timePickerEnd_hf"]).TimeOfDay;
            currentEventType.Name = Request.Form["tbName"];
            currentEventType.Color = Request.Form["ctrlColorPicker1_hf"];
            currentEventType.Alias = Request.Form["tbAlias"];
            // An empty field means no break; non-numeric text makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(Request.Form["tbBreakInMinutes"]))
                currentEventType.BreakInMinutes = Convert.ToInt32(Request.Form["tbBreakInMinutes"]);
            else
                currentEventType.BreakInMinutes = 0;

            DateTime timeStart;
            // Both times are put on one fixed date so they can be compared as DateTime values.
            DateTime.TryParse("2001-01-01 " + currentEventType.TimeStart, out timeStart);
            DateTime timeEnd;
            DateTime.TryParse("2001-01-01 " + currentEventType.TimeEnd, out timeEnd);
            // An end at or before the start is taken as crossing midnight. For example, 22:00 to
            // 06:00 becomes 480 minutes.
            if (timeEnd <= timeStart) // Start 06:45 / End 06:30 - edge case
                timeEnd = timeEnd.AddDays(1);

            // TimeUnit is the length in minutes minus the break. For example, 08:00 to 16:30 with
            // a 30-minute break gives 510 - 30 = 480.
            currentEventType.TimeUnit = (int)(timeEnd - timeStart).TotalMinutes
                    - (currentEventType.BreakInMinutes == null ? 1 : (int)currentEventType.BreakInMinutes);

            TimeSpan breakTime = new TimeSpan();
            // If TryParse fails, breakTime is left at zero.
            TimeSpan.TryParse(Request.Form["tpBrakeStartTime_hf"], out breakTime);
            if ((int)currentEventType.BreakInMinutes > 0)
            {
                currentEventType.BreakStartTime = breakTime;
                TimeRange rangeBreak = new TimeRange(breakTime, breakTime.Add(new TimeSpan(0, (int)currentEventType.BreakInMinutes, 0)));
                TimeRange rangeEvent = new TimeRange((TimeSpan)currentEventType.TimeStart, (TimeSpan)currentEventType.TimeEnd);

                // The break is accepted only when the matching minutes TimeRange reports equal the
                // full break length. Otherwise the break start is moved to the event start and an
                // error is shown, and saving still continues below.
                double minutes = TimeRange.GetMatchingMinutes(rangeBreak, rangeEvent, false);
                if ((int)currentEventType.BreakInMinutes != Convert.ToInt32(minutes))
                {
                    currentEventType.BreakStartTime = (TimeSpan)currentEventType.TimeStart;
                    GlobalFunctions.SetErrorMessage("Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.");
                }
            }
            else
                currentEventType.BreakStartTime = null;

            // Colors are stored without "#"; for example, "#FF0000" becomes "FF0000".
            if (currentEventType.Color.Contains("#"))
                currentEventType.Color = currentEventType.Color.Replace("#", "");

            string sError = "";
            if (isFromDefaultTemplate)
            {
                // newEventTypeId starts as the old type's id and is replaced through ref by the id
                // of the created type.
                if (sm.CreateEventType(currentEventType, IxbeDex.CurrentUser.CompanyId, ref newEventTypeId))
                {
                    if (!sm.UpdateEventChangeEventType(event2, newEventTypeId, ref sError))
                    {
                        if (string.IsNullOrEmpty(sError))
                            GlobalFunctions.SetDefaultErrorMessage();
                        else
                            GlobalFunctions.SetErrorMessage(sError);
                    }
                }
            }
            else if (!sm.UpdateEventType(event2, currentEventType, IxbeDex.CurrentUser.CompanyId, ref sError))
            {
                if (string.IsNullOrEmpty(sError))
                    GlobalFunctions.SetDefaultErrorMessage();
                else
                    GlobalFunctions.SetErrorMessage(sError);
            }
            // The edited type is set on the local entity just before the redirect reloads the
            // page.
            event2.tblEventType = currentEventType;
            Response.Redirect(Request.RawUrl);
        }
    }

    /// <summary>
    /// Fills the ref list with events from the day before currentDate to seven days after.
    /// Repeating events for the ISO week are created first. In normal mode the list holds schema
    /// events plus available events of one classification. In availability mode, or without a
    /// selected schema, it holds the current user's events and resets the selection to that user.
    /// </summary>
    void ctrlSchemaType11_LoadEvents(ref List<tblEvent> eventList, DateTime currentDate)
    {
        string sId = CurrentState.SelectedSchema;
        tblSchema schema = CurrentState.CurrentSchema;

        int currentWeek = Convert.ToInt32(GlobalFunctions.getISOWeek(currentDate));
        DateTime monday = GlobalFunctions.GetMondayFromDate(currentDate);
        // Formatting to a date string and parsing it back gives midnight of that Monday.
        DateTime mondayDate = DateTime.Parse(monday.ToString("yyyy-MM-dd"));

        var dt = mondayDate.Date;

        // Runs before the queries below so that events it creates for the week are included.
        sm.CreateRepeatingEvents(currentWeek, schema, dt, IxbeDex.CurrentUser.CompanyId);

        if (!string.IsNullOrEmpty(sId) && !ctrlSchemaType11.IsAvaliabilityMode)
        {
            eventList.Clear();
            // Assigning through ref replaces the caller's list object. For example, currentDate
            // Monday the 3rd queries from the 2nd to the 10th.
            eventList = sm.GetEventFromDateIdAndSchema(currentDate.AddDays(-1), currentDate.AddDays(7), sId).Where(e => !e.isDeletedMappedToRepeater).ToList();
            eventList.AddRange(sm.GetEventFromDateIdOnlyAvaliableEvents(currentDate.AddDays(-1), currentDate.AddDays(7), IxbeDex.CurrentCompany.GetCompanyItem()).Where(ec => ec.tblEventType.FkEventTypeClassificationId == 4));

            int? userLevel = ((tblUsers)IxbeDex.CurrentUser.User).UserLevel;
            // userLevel is nullable; a null level compares false against 400, so those users are
            // not filtered.
            if (userLevel < 400)
            {
                // Events whose schema has no VisibleUntilDate are kept; others are kept only if
                // they start on or before that date. For example, with visible-until the 5th, an
                // event on the 6th is dropped.
                eventList = eventList.Where(f =>
                    {
                        if (f.tblSchema.VisibleUntilDate != null)
                        {
                            if (f.tblSchema.VisibleUntilDate != null)
                                return f.dateStart.Date <= (DateTime)f.tblSchema.VisibleUntilDate;
                            return  false;
                        }
                        return true;
                    }).ToList();
            }

        }
        else
        {
            eventList = sm.GetEventFromDateIdAndUserIdInclAvaliableEvents(currentDate.AddDays(-1), currentDate.AddDays(7), ((tblUsers)IxbeDex.CurrentUser.User).pkId, true);
            if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel < 400)
                eventList = eventList.Where(f =>
                    {
                        if (f.tblSchema.VisibleUntilDate != null)
                        {
                            if (f.tblSchema.VisibleUntilDate != null)
                                return f.dateStart.Date <= (DateTime)f.tblSchema.VisibleUntilDate;
                            return false;
                        }
                            return  true;
                    }
                    ).ToList();
            // Events outside classifications 6, 7 and 8 are moved to row 1, which UserGetName
            // labels in availability mode. The list entries are the same entities, so the change
            // shows in eventList.
            eventList.Where(ec => ec.tblEventType.FkEventTypeClassificationId != 8 && ec.tblEventType.FkEventTypeClassificationId != 7 && ec.tblEventType.FkEventTypeClassificationId != 6).ToList().ForEach(e => e.row = 1);
            // The selection is replaced with the current user's id.
            CurrentState.SelectedUsers.Clear();
            CurrentState.SelectedUsers.Add(((tblUsers)IxbeDex.CurrentUser.User).pkId);
            CurrentState.SelectedUsers.Add(((tblUsers)IxbeDex.CurrentUser.User).pkId);
        }
    }

    /// <summary>
    /// Sets the inner control's date and selected week and then redraws it.
    /// </summary>
    void ctrlWeekCalendar1_OnDateChange(string selectedWeek)
    {
        ctrlSchemaType11.SetDate(selectedWeek);
        ctrlSchemaType11.SelectedWeek = selectedWeek;
        SchemaRenderEvents();
    }

    /// <summary>
    /// Copies an event to the given date for userId, keeping its time, type and schema, with the
    /// double-booking check on.
    /// </summary>
    void ctrlSchemaType11_CloneEvent(string eventId, string date, string userId)
    {
        tblEvent oldEvnet = sm.RetriveEvent(eventId);
        if (oldEvnet != null)
        {
            tblEvent newEvent = new tblEvent();

            // DateTime.Parse throws a FormatException on text it cannot parse.
            DateTime dt = DateTime.Parse(date);

            DateTime startDate = new DateTime(dt.Year, dt.Month, dt.Day, oldEvnet.dateStart.Hour, oldEvnet.dateStart.Minute, 0);
            newEvent.dateStart = startDate;
            newEvent.dateEnd = startDate;
            newEvent.tblEventType = oldEvnet.tblEventType;
            newEvent.tblSchema = new tblSchema { pkId = oldEvnet.FkSchemaId };
            newEvent.tblUsersCreateBy = (tblUsers)IxbeDex.CurrentUser.User;
            newEvent.tblUsers = new tblUsers { pkId = userId };
            newEvent.row = 0;

            string sReturn = "";
            string sError = string.Empty;


            if (sm.CreateEvent(newEvent, ref sReturn, ref sError, true))
            {
                string logEvent = string.Format("{0} har bokat pass ({1}) ", IxbeDex.CurrentUser.User.FullName, sReturn);
                Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogChange(logEvent, "", null, null);

                GlobalFunctions.SetSuccessMessage("Bokningen är nu skapad.");
                GlobalFunctions.RedirectSuccess();
            }
            else
            {
                if (string.IsNullOrEmpty(sError))
                    GlobalFunctions.SetDefaultErrorMessage();
                else
                    GlobalFunctions.SetErrorMessage(sError);
            }
        }
        GlobalFunctions.SetDefaultErrorMessage();
        SchemaRenderEvents();
    }

    void ctrlSchemaType11_MoveEvent(string eventId, string date, string userId)
    {
        DateTime newDateTime = DateTime.Today;
        DateTime.TryParse(date, out newDateTime);

        string sError = "";
        // EventMove returns a non-blank string on success and fills sError on failure.
        if (!string.IsNullOrWhiteSpace(sm.EventMove(eventId, newDateTime, userId, ref sError, true)))
        {
            tblEvent currnetEvent = sm.RetriveEventWithEventType(eventId);
            // A moved event from a repeater item gets its own custom copy of its event type, tied
            // to the current company.
            if (currnetEvent.fkSchemaRepeaterItemId != null)
            {
                tblEventType newEventtype = Ixnerix.DataAccessLayer.Util.CloneEntity(currnetEvent.tblEventType);
                newEventtype.pkId = "";
                // The company is referenced by EntityKey, and pkId is cleared before
                // CreateEventType returns the new id in sReturn.
                newEventtype.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", IxbeDex.CurrentUser.CompanyId);
                newEventtype.IsCustom = true;
                string sReturn = "";

                sm.CreateEventType(newEventtype, IxbeDex.CurrentUser.CompanyId, ref sReturn);
                sm.UpdateEventChangeEventType(currnetEvent, sReturn, ref sError);
            }

            string logEvent = string.Format("{0} har flyttat pass ({1}) ", IxbeDex.CurrentUser.User.FullName, eventId);
            Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogChange(logEvent, "", null, null);
            GlobalFunctions.SetSuccessMessage("Bokningen är flyttad.");
            GlobalFunctions.RedirectSuccess();
        }
        else
        {
            if (string.IsNullOrEmpty(sError))
                GlobalFunctions.SetExceptionErrorMessage(GlobalEnums.SystemEvents.MOVE_EVENT);
            else
                GlobalFunctions.SetErrorMessage(sError);
        }
        SchemaRenderEvents();
    }

    /// <summary>
    /// Deletes by a stub carrying only the id. Success logs and redirects; failure sets no message.
    /// </summary>
    void ctrlSchemaType11_RemoveEvent(string eventId)
    {
        tblEvent deleteEvent = new tblEvent();
        deleteEvent.pkId = eventId;
        if (sm.DeleteEvent(deleteEvent))
        {
            string logEvent = string.Format("{0} har tagit bort pass ({1}) ", IxbeDex.CurrentUser.User.FullName, eventId);
            Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogDelete(logEvent, "");

            GlobalFunctions.SetSuccessMessage("Bokningen är nu borttagen.");
            GlobalFunctions.RedirectSuccess();
        }
        SchemaRenderEvents();
    }
    
    /// <summary>
    /// Each of the two events is first saved with an empty repeater item id, then EventChangeUser
    /// swaps their users. The page is redrawn rather than redirected.
    /// </summary>
    void ctrlSchemaType11_SwapEvent(string eventId, string swapEventId)
    {
        tblEvent temp = sm.RetriveEvent(eventId);
        if (temp != null && temp.fkSchemaRepeaterItemId != null)
        {
            temp.fkSchemaRepeaterItemId = "";
            sm.UpdateEvent(temp);
        }
        temp = sm.RetriveEvent(swapEventId);
        if (temp != null && temp.fkSchemaRepeaterItemId != null)
        {
            temp.fkSchemaRepeaterItemId = "";
            sm.UpdateEvent(temp);
        }

        if (sm.EventChangeUser(eventId, swapEventId))
        {
            string logEvent = string.Format("{0} har bytt plats på ({1}) och ({2}) ", IxbeDex.CurrentUser.User.FullName, eventId, swapEventId);
            Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogChange(logEvent, "", null, null);

            GlobalFunctions.SetSuccessMessage("Bokningarna är nu bytta.");
        }
        else
            GlobalFunctions.SetDefaultErrorMessage();
        SchemaRenderEvents();
    }


    /// <summary>
    /// Builds the event into the caller's object through ref, so the caller can read FkEventTypeId
    /// afterwards. The date falls back to TryParse's result. Body and Subject are fixed, and the
    /// schema, type and user are id stubs. Returns CreateEvent's result, with its error text put in
    /// doubleBookingText.
    /// </summary>
    bool AddEvent(string eventTypeId, string date, string userId, int row, string schemaId, ref tblEvent newEvent, ref string doubleBookingText, bool checkForDoubleBookings)
    {
        DateTime newDateTime = DateTime.Today;
        DateTime.TryParse(date, out newDateTime);

        newEvent.Body = "normal";
        newEvent.Subject = "normal";
        newEvent.dateEnd = newDateTime;
        newEvent.dateStart = newDateTime;
        newEvent.tblSchema = new tblSchema { pkId = schemaId };
        newEvent.tblEventType = new tblEventType { pkId = eventTypeId };
        newEvent.tblUsers = new tblUsers { pkId = userId };
        newEvent.tblUsersCreateBy = (tblUsers)IxbeDex.CurrentUser.User;
        newEvent.row = row;

        string sReturn = "";

        return sm.CreateEvent(newEvent, ref sReturn, ref doubleBookingText, checkForDoubleBookings);
    }

    /// <summary>
    /// Adds into the selected schema with the double-booking check on; the failure text comes from
    /// the business layer when it gives one.
    /// </summary>
    void ctrlSchemaType11_AddEvent(string eventTypeId, string date, string userId, int row)
    {
        tblEvent event2 = new tblEvent();
        string textFromBll = "";
        if (AddEvent(eventTypeId, date, userId, row, CurrentState.SelectedSchema, ref event2, ref textFromBll, true))
        {
            string logEvent = string.Format("{0} har lagt till ett nytt pass ({1}) ", IxbeDex.CurrentUser.User.FullName, event2.FkEventTypeId);
            Ixnerix.BusinessLogic.EventLogManager.Instance.AddLogInsert(logEvent, "");

            GlobalFunctions.SetDefaultSuccessMessage();
            GlobalFunctions.RedirectSuccess();
        }
        else
        {
            if (string.IsNullOrEmpty(textFromBll))
                GlobalFunctions.SetDefaultErrorMessage();
            else
                GlobalFunctions.SetErrorMessage(textFromBll);
        }
        SchemaRenderEvents();
    }

    /// <summary>
    /// Changing the user group only redraws the inner control.
    /// </summary>
    void ctrlUserGroups1_DropDownListChange(string selectedValue)
    {
        SchemaRenderEvents();
    }

    /// <summary>
    /// The one place that redraws the inner control; handlers call it after actions that do not
    /// redirect.
    /// </summary>
    void SchemaRenderEvents()
    { 
        ctrlSchemaType11.RenderEvents();
    }

    /// <summary>
    /// Both managers are singletons taken when the control is constructed, so they are ready before
    /// Page_Load.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;
    Ixnerix.BusinessLogic.MessageManager mm = Ixnerix.BusinessLogic.MessageManager.Instance;
    /// <summary>
    /// Static, so one instance is shared by all control instances; the handlers above create their
    /// own UserManger objects instead.
    /// </summary>
    public static UserManger um = new UserManger();
}
