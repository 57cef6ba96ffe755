/*
 * Handles the schedule page's client-side calls as static page web methods: they create, edit,
 * swap, replace, move and delete scheduled events, and they add absences, all through the
 * SchemaManager singleton. Session-scoped values in CurrentState (selected schema, selected users,
 * selected date) and the logged-in user and company from IxbeDex feed most calls, so
 * SetUsersOnSchema must run before GetEventsFromDate for the chosen users to appear. Most methods
 * return the string "ok" on success and otherwise a double-booking message or an error text, which
 * the caller shows to the user. GetEventsFromDate builds one anonymous object with users,
 * staff-needs summaries and per-day events, and uses GetUser, GetAvalibelStatus and GetLink to
 * shape each entry.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Services;

public partial class taxi_taxiSchema : System.Web.UI.Page
{

  /// <summary>
  /// Refills CurrentState.SelectedUsers with the posted user ids. A null array skips the adding
  /// loop, and the method returns true in every case, so the client gets no failure signal from it.
  /// </summary>
  [WebMethod]
  public static Boolean SetUsersOnSchema(String[] newUsers)
  {

    CurrentState.SelectedUsers = null;
    
    if (newUsers != null)
    {
      foreach (var u in newUsers)
        CurrentState.SelectedUsers.Add(u);
    }

    return true;

  }

  /// <summary>
  /// Builds a one-day event from string ids and passes it to SchemaManager.CreateEvent, whose
  /// result it returns. The event is filled through the caller's ref argument, so the caller can
  /// read the created values such as FkEventTypeId afterwards, and doubleBookingText carries any
  /// conflict message back.
  /// </summary>
  static bool AddEvent(string eventTypeId, string date, string userId, int row, string schemaId, ref tblEvent newEvent, ref string doubleBookingText,bool checkForDoubleBookings)
  { 

    DateTime tempDate = DateTime.Today;
    DateTime.TryParse(date, out tempDate);

    newEvent.Body = "normal";
    newEvent.Subject = "normal";
    newEvent.dateEnd = tempDate;
    newEvent.dateStart = tempDate;
    // The related rows are given as new objects holding only a pkId, so CreateEvent receives
    // references to existing schema, type and user records by key rather than full records.
    newEvent.tblSchema = new tblSchema() { pkId = schemaId };
    newEvent.tblEventType = new tblEventType() { pkId = eventTypeId };
    newEvent.tblUsers = new tblUsers() { pkId = userId };
    // The creating user is always the logged-in user, whatever userId the event is scheduled for.
    newEvent.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };
    newEvent.row = row;
    
    string htmlReturnString = "";
    
       return SchemaManager.Instance.CreateEvent(newEvent, ref htmlReturnString, ref doubleBookingText,checkForDoubleBookings);
     

  }

  /// <summary>
  /// Saves the shift dialog. With no eventId, or an event whose type is not custom, a new event
  /// type is created; the event is then either created or repointed to that type. When the loaded
  /// event's type is custom, that type is updated in place instead. Returns "ok", a double-booking
  /// message, a break-placement message, "ERROR" or an unknown-error text.
  /// </summary>
  [WebMethod]
  public static string CreateOrUpdateEvent(
    string userId, 
    string date, 
    int row, 
    string eventId, 
    string timeStart, 
    string timeEnd, 
    string text,
    string comment, 
    string color, 
    int breakInMin, 
    string breakStart,
    string bgImage, 
    string saveAsTemplate)
  {

    SchemaManager manager = SchemaManager.Instance;
    tblEventType eventType = new tblEventType();

    //search for previous created eventdata
    tblEvent orginalEvent = new tblEvent();

    bool addAsEventType = true;

    // An event that cannot be loaded, or that has no type, falls back to empty objects, so the
    // code below takes the "create new type" path.
    if (!string.IsNullOrEmpty(eventId))
    {

      orginalEvent = manager.RetriveEventWithEventType(eventId);
      // Only custom types are edited in place; a shared template type is never overwritten here,
      // and a new type is created instead.
      eventType = orginalEvent != null ? orginalEvent.tblEventType : null;

      //check if this event type is custom created
      if ((orginalEvent != null) && (eventType != null))
        addAsEventType = !orginalEvent.tblEventType.IsCustom;
      else
      {
        addAsEventType = true;
        if (orginalEvent == null)
          orginalEvent = new tblEvent();
        eventType = new tblEventType();
      }

    }
    else
      addAsEventType = true;





    string newEventTypeId = "";


    eventType.BgImage = bgImage;
    // A saveAsTemplate value of exactly "on" makes the type a reusable template (IsCustom false);
    // any other value, null included, makes it custom.
    eventType.IsCustom = saveAsTemplate == "on" ? false : true;
    eventType.TimeStart = Convert.ToDateTime(timeStart).TimeOfDay; ;
    eventType.TimeEnd = Convert.ToDateTime(timeEnd).TimeOfDay; ;
    eventType.Name = text;
    eventType.Color = color;
    eventType.isActive = true;
    eventType.BreakInMinutes = breakInMin;
    TimeSpan tempBreakStart = TimeSpan.Zero;
    // A break start that does not parse leaves tempBreakStart at TimeSpan.Zero.
    TimeSpan.TryParse(breakStart, out tempBreakStart);
    eventType.Alias = comment;

    //get start time in datetime
    DateTime timeStartInDateTimeFormat;
    // The TimeSpan is put on a fixed date, giving a string such as "2001-01-01 22:00:00", so start
    // and end can be compared and subtracted as DateTimes.
    DateTime.TryParse("2001-01-01 " + eventType.TimeStart, out timeStartInDateTimeFormat);

    //get end time in datetime
    DateTime timeEndInDateTimeFormat;
    DateTime.TryParse("2001-01-01 " + eventType.TimeEnd, out timeEndInDateTimeFormat);

    string htmlString = "";

    // An end at or before the start is taken as a shift past midnight. For example 22:00 to 06:00
    // moves the end to the next day, giving 480 minutes.
    if (timeEndInDateTimeFormat <= timeStartInDateTimeFormat)
      timeEndInDateTimeFormat = timeEndInDateTimeFormat.AddDays(1);

    // TimeUnit is the shift length minus the break. Continuing the example, 480 minutes with a
    // 30-minute break gives 450.
    eventType.TimeUnit = (int)((TimeSpan)(timeEndInDateTimeFormat - timeStartInDateTimeFormat)).TotalMinutes - (int)eventType.BreakInMinutes;


    //validate that break is within the timeinterval
    if (eventType.BreakInMinutes > 0)
    {

      eventType.BreakStartTime = tempBreakStart;

      TimeRange intervalBreak = new TimeRange(tempBreakStart, tempBreakStart.Add(new TimeSpan(0, (int)eventType.BreakInMinutes, 0)));
      TimeRange intervalTimeEntity = new TimeRange(eventType.TimeStart.Value, eventType.TimeEnd.Value);

      // The overlap minutes between the break and the shift, as reported by TimeRange, must equal
      // the whole break length. A 30-minute break starting 15 minutes before the shift overlaps
      // only 15 minutes and is rejected.
      double matchCount = TimeRange.GetMatchingMinutes(intervalBreak, intervalTimeEntity, false);

      if ((int)eventType.BreakInMinutes != Convert.ToInt32(matchCount))
      {
        eventType.BreakStartTime = eventType.TimeStart.Value;
        // Nothing has been saved yet when this message is returned. It says in Swedish that the
        // break is misplaced and partly or wholly outside the shift.
        return "Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.";
      }

    }
    else
      eventType.BreakStartTime = null;



    // Colours are stored without the leading hash, for example "#770e0e" becomes "770e0e",
    // matching the bare hex form that GetLink writes into its query string.
    if (eventType.Color.Contains("#"))
      eventType.Color = eventType.Color.Replace("#", "");


    // Only a successful CreateEventType yields the newEventTypeId that both branches below depend
    // on.
    if (addAsEventType)
    {

      //save data as eventType


      if (manager.CreateEventType(eventType, IxbeDex.CurrentUser.CompanyId, ref newEventTypeId))
      {

        //if not exist as event add new event
        if (string.IsNullOrEmpty(orginalEvent.pkId))
        {
          // An event with no pkId was never stored, so a new event is created in the selected
          // schema with the newly created type and the double-booking check turned on.
          tblEvent newEvent = new tblEvent();
          string doubelBookingText = "";

          if (AddEvent(newEventTypeId, date, userId, row, CurrentState.SelectedSchema, ref newEvent, ref doubelBookingText,true))
          {
            // The log text (Swedish: "<user> has added a new shift (<type id>)") uses
            // FkEventTypeId read back from newEvent after AddEvent filled it.
            string info = String.Format("{0} har lagt till ett nytt pass ({1}) ", IxbeDex.CurrentUser.User.FullName, newEvent.FkEventTypeId);

            //log this event

            EventLogManager.Instance.AddLogInsert(info, info);

            return "ok";
          }
          else
          {

            // A double-booking message takes priority over the generic Swedish "unknown error"
            // text with its numeric code.
            if (!string.IsNullOrEmpty(doubelBookingText))
              return doubelBookingText;

            return "Okänt fel 99823";
          }
          

        }
        else
        {
          //change evetType
          string doubelBookingText = "";
          // An existing event whose type was a template keeps its own row and is pointed at the
          // new type, so the template itself stays unchanged.
          if(!manager.UpdateEventChangeEventType(orginalEvent, newEventTypeId,ref doubelBookingText))
          {
            if (!string.IsNullOrEmpty(doubelBookingText))
              return doubelBookingText;

            return "Okänt fel 99823";
          }

        }


      }
      else
        return "ERROR";


    }
    else
    {

      // update data as eventType
      if (!manager.UpdateEventType(orginalEvent, eventType, IxbeDex.CurrentUser.CompanyId, ref htmlString))
      {

        // UpdateEventType reports failure details through htmlString; when it leaves that empty,
        // the generic error text is returned.
        if (string.IsNullOrEmpty(htmlString))
          return "Okänt fel 99823";
        else
          return htmlString;
      }

    }

    // Reached after any successful path: type update, type change, or the creation branches that
    // did not already return.
    return "ok";
  }

  /// <summary>
  /// Exchanges two events. If the first event is not double-booked, both are detached from their
  /// repeater items, EventChangeUser is called with the two ids, and their start dates are
  /// exchanged. When saving either event fails, the user change is called again with the ids
  /// reversed and the dates are restored. Returns "ok", "ERROR", an error code text, or the
  /// double-booking text.
  /// </summary>
  [WebMethod]
  public static string SwapEvent(string eventId, string swapEventId)
  {

    SchemaManager manager = SchemaManager.Instance;
    tblEvent orginalEvent = manager.RetriveEvent(eventId);
    tblEvent swapEvent = manager.RetriveEvent(swapEventId);

    // Both events must load; neither is changed otherwise.
    if (orginalEvent == null || swapEvent == null)
      return "ERROR 6674569";

    // save status
    string doublebookingHtmlData = "";
    // Only the first event is checked for a double booking, in its current state before the swap.
    string doublebookingStringData = "";

    //check double booking
    if (!manager.IsDoubledBooked(orginalEvent, ref doublebookingHtmlData, ref doublebookingStringData))
    {

      //remove connection to repeaterEventItem
      if (orginalEvent.fkSchemaRepeaterItemId != null)
      {
        
         // Setting the repeater item to an empty string and saving takes each event out of its
         // repeating series before it is moved.
         orginalEvent.fkSchemaRepeaterItemId = "";
        manager.UpdateEvent(orginalEvent);
        
      }

      if (swapEvent.fkSchemaRepeaterItemId != null)
      {

        swapEvent.fkSchemaRepeaterItemId = "";
        manager.UpdateEvent(swapEvent);

      }

      //move events
      if (manager.EventChangeUser(eventId, swapEventId))
      {
        // Dates are exchanged in memory only after EventChangeUser succeeds, and tempStartDate
        // keeps the first event's date for the rollback below.
        DateTime tempStartDate = orginalEvent.dateStart;
        orginalEvent.dateStart = swapEvent.dateStart;
        swapEvent.dateStart = tempStartDate;

        // The || short-circuits, so if the first save fails the second event is not saved before
        // the rollback runs.
        if (!manager.UpdateEvent(orginalEvent) || !manager.UpdateEvent(swapEvent))
        {
          // The rollback calls EventChangeUser with the ids in reverse order, then restores both
          // dates. Its own results are not checked.
          manager.EventChangeUser(swapEventId, eventId);
          swapEvent.dateStart = orginalEvent.dateStart;
          orginalEvent.dateStart = tempStartDate;
          manager.UpdateEvent(orginalEvent);
          manager.UpdateEvent(swapEvent);

          return "ERROR";
        }
        else
        {
          string info = String.Format("{0} har bytt plats på ({1}) och ({2}) ", IxbeDex.CurrentUser.User.FullName, eventId, swapEventId);
          // The change log text, in Swedish, says the user swapped the places of the two event
          // ids.
          EventLogManager.Instance.AddLogChange(info, info);
        }
        
      }
      else
        return "ERROR";

    }
    else
      return doublebookingStringData;

    return "ok";

  }

  /// <summary>
  /// Puts an event in the place of another one: the first event takes the second's date and user,
  /// and the second is deleted. Returns "ERROR" only when either id fails to load, and returns the
  /// double-booking text when the moved event would clash.
  /// </summary>
  [WebMethod]
  public static string ReplaceEvent(string eventId, string eventToRemoveId)
  {

    SchemaManager manager = SchemaManager.Instance;
    tblEvent orginalEvent = manager.RetriveEvent(eventId);
    tblEvent eventToRemove = manager.RetriveEvent(eventToRemoveId);

    if (orginalEvent != null && eventToRemove != null)
    {
      //remove connection to repeaterEventItem
      orginalEvent.fkRepeaterEventId = "";


      // save status
      string doublebookingHtmlData = "";
      string doublebookingStringData = "";

      // The date is changed before the double-booking check, so the check tests the event at its
      // destination date.
      orginalEvent.dateStart = eventToRemove.dateStart;

      //check double booking
      if (!manager.IsDoubledBooked(orginalEvent, ref doublebookingHtmlData, ref doublebookingStringData))
      {

        // The delete runs only after EventMove succeeds, so a failed move never removes the target
        // event.
        if(EventDB.Instance.EventMove(orginalEvent.pkId, eventToRemove.dateStart, eventToRemove.FkUserId))
          manager.DeleteEvent( eventToRemove);


      }
      else
      {
        if (!string.IsNullOrEmpty(doublebookingStringData))
          return doublebookingStringData;
      }

    }
    else
      return "ERROR";

    return "ok";
  }

  /// <summary>
  /// Moves an event to another date and user. With isStaffNeeds true, the original is left in place
  /// and a copy is created for the user, so a staff-needs entry can be filled without using it up.
  /// Otherwise the event itself is moved. If it belonged to a repeater item, it is given its own
  /// custom copy of its event type. Returns "ok", "Err" or the double-booking text.
  /// </summary>
  [WebMethod]
  public static string MoveEvent(string date, string eventId, string userId, bool? isStaffNeeds)
  {

    DateTime tempDate = DateTime.Today;
    DateTime.TryParse(date, out tempDate);

    SchemaManager manager = SchemaManager.Instance;

    string doublebookingString = "";

    // A null isStaffNeeds is treated as false.
    if (isStaffNeeds != null && ((bool)isStaffNeeds))
    {
      tblEvent orginalEvent = manager.RetriveEvent(eventId);
      if (orginalEvent != null)
      {
        tblEvent newEvent = Ixnerix.DataAccessLayer.Util.CloneEntity<tblEvent>(orginalEvent);
        // The copy's key gets a "-new" suffix; for example "abc" becomes "abc-new". Only user and
        // dates differ from the original otherwise.
        newEvent.pkId += "-new";
        newEvent.tblUsers = new tblUsers() { pkId = userId };
        newEvent.dateStart = tempDate;
        newEvent.dateEnd = tempDate;

        string doublebookingHtmlData = "";
        if (manager.CreateEvent(newEvent, ref doublebookingHtmlData, ref doublebookingString, true))
        {
          string info = String.Format("{0} har flyttat pass ({1}) ", IxbeDex.CurrentUser.User.FullName, eventId);
          EventLogManager.Instance.AddLogChange(info, info);

          return "ok";
        }
        else
          return doublebookingString;

      }
      // "Err" is returned only when the staff-needs source event cannot be loaded.
      return "Err";

    }
    else
    {

     var moveResult =  manager.EventMove(eventId, tempDate, userId,ref doublebookingString,true);
     // EventMove signals success with a non-blank result; a blank result means failure, and the
     // double-booking text is then returned.
     if (!string.IsNullOrWhiteSpace(moveResult))
      {
        // The event is reloaded with its type after the move because the type is needed for the
        // clone below.
        tblEvent orginalEvent = manager.RetriveEventWithEventType(eventId);
        if (orginalEvent.fkSchemaRepeaterItemId != null)
        {

          // The cloned type gets an empty key so it is stored as a new row, is attached to the
          // current company by entity key, and is marked custom. The results of CreateEventType
          // and UpdateEventChangeEventType are not checked.
          tblEventType clonedEventType = Ixnerix.DataAccessLayer.Util.CloneEntity<tblEventType>(orginalEvent.tblEventType);
          clonedEventType.pkId = "";
          clonedEventType.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", IxbeDex.CurrentUser.CompanyId);
          clonedEventType.IsCustom = true;

          string newEventTypeId = "";
          manager.CreateEventType(clonedEventType, IxbeDex.CurrentUser.CompanyId, ref newEventTypeId);


          //change evetType
          manager.UpdateEventChangeEventType(orginalEvent, newEventTypeId, ref doublebookingString);


        }
        string info = String.Format("{0} har flyttat pass ({1}) ", IxbeDex.CurrentUser.User.FullName, eventId);
        EventLogManager.Instance.AddLogChange(info, info);

        return "ok";
      }
      else
        return doublebookingString;
    }

  }

  /// <summary>
  /// Deletes by key alone: the event passed to DeleteEvent carries only its pkId.
  /// </summary>
  [WebMethod]
  public static Boolean DeleteEvent(string pkid)
  {
    tblEvent data = new tblEvent();
    data.pkId = pkid;

    SchemaManager manager = SchemaManager.Instance;
    return manager.DeleteEvent(data);
  }

  /// <summary>
  /// Same construction as AddEvent, but always in the session's selected schema and with the
  /// double-booking check on.
  /// </summary>
  [WebMethod]
  public static string AddEvents(string date, string eventTypeId, string userId, int row)
  {

    tblEvent newEvent = new tblEvent();

    DateTime tempDate = DateTime.Today;
    DateTime.TryParse(date, out tempDate);

    newEvent.Body = "normal";
    newEvent.Subject = "normal";
    newEvent.dateEnd = tempDate;
    newEvent.dateStart = tempDate;
    newEvent.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
    newEvent.tblEventType = new tblEventType() { pkId = eventTypeId };
    newEvent.tblUsers = new tblUsers() { pkId = userId };
    newEvent.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };
    newEvent.row = row;

    string htmlReturnString = "";
    string doubleBooking = "";
    // On success the client receives "ok " followed by any HTML that CreateEvent wrote. On failure
    // it receives the double-booking text, which may be empty.
    if (SchemaManager.Instance.CreateEvent(newEvent, ref htmlReturnString, ref doubleBooking,true))
      return "ok " + htmlReturnString;

    return doubleBooking;
  }

  /// <summary>
  /// Builds the schedule view for the period from startdate to startdate plus days. It returns null
  /// when startdate does not parse. The result is an anonymous object that the page method
  /// serializes for the client.
  /// </summary>
  [WebMethod]
  public static object GetEventsFromDate(string startdate, int days)
  {

    DateTime fromDate = DateTime.Today;
    DateTime toDate = DateTime.Today;

    if (DateTime.TryParse(startdate, out fromDate))
    {
      // The date list below includes both ends, so days = 6 yields 7 dates.
      toDate = fromDate.AddDays(days);

      SchemaManager manager = SchemaManager.Instance;
      List<tblEvent> staffNeedsEventList = manager.GetEventFromSchemaIdAndUserId(CurrentState.CurrentSchema.pkId, IxbeDex.CurrentCompany.CurrentStaffNeedsUser());
      // Available-time entries are loaded for the company, excluding type classification 4. Both
      // event queries use the window from one day before the start to toDate plus days plus one.
      // With days = 6, that runs from one day before the start to 13 days after it.
      List<tblEvent> avalibleEventList = manager.GetEventFromDateIdOnlyAvaliableEvents(fromDate.AddDays(-1), toDate.AddDays(days + 1), IxbeDex.CurrentCompany.GetCompanyItem()).Where(ec => ec.tblEventType.FkEventTypeClassificationId != 4).ToList();
      var eventData = manager.GetEventFromDateIdAndSchema(fromDate.AddDays(-1), toDate.AddDays(days + 1), CurrentState.CurrentSchema.pkId);

      //get users
      Ixnerix.BusinessLogic.UserManger userManager = new Ixnerix.BusinessLogic.UserManger();
      // The do/while adds fromDate even when days is zero or negative, so the list always has at
      // least one date.
      List<DateTime> dateList = new List<DateTime>();
      DateTime currentDate = fromDate;
      do
      {
        dateList.Add(currentDate);
        currentDate = currentDate.AddDays(1);
      } while (currentDate <= toDate);

      //add user with no events to list
      foreach (string userId in CurrentState.SelectedUsers)
      {
        // A selected user with no events in the window gets a placeholder event carrying only the
        // user id, so that user still gets a row.
        if (eventData.Count(x => x.FkUserId == userId) == 0)
          eventData.Add(new tblEvent { tblUsers = new tblUsers { pkId = userId } });
      }

      //get the company's users with user level 100 or higher
      IEnumerable<tblUsers> userList = userManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(user => user.UserLevel >= 100);

      //get all unik users
      IEnumerable<tblUsers> schemaUsers = eventData.Select(u =>
        userList.Where(userItem => userItem.pkId == u.FkUserId).FirstOrDefault()
        ).Where(x => x != null).Distinct();

      // StaffNeeds groups the staff-needs events by user, type, weekday, count and link. The group
      // size becomes count and is appended to the link as "&lc=". eventIds lists every staff-needs
      // event of that type, across all groups. For each date, month and ISO week number are filled
      // only on Mondays. Events are matched on an exact dateStart equality with that date.
      var returnList = new
      {
        Authenticated = HttpContext.Current.Request.IsAuthenticated,

        periodTitle = (fromDate.ToString("yyyy-MM-dd") + " - " + toDate.ToString("yyyy-MM-dd")),
        users = schemaUsers.Select(u => GetUser(u, avalibleEventList)),
        StaffNeeds = staffNeedsEventList.Select(ev => new
        {
          uid = ev.FkUserId,
          id = ev.FkEventTypeId,
          imgLink = GetLink(ev, false),
          c = ev.Count,
          d = (int)ev.dateStart.DayOfWeek
        })
        .GroupBy(evList => new { evList.uid, evList.id, evList.d, evList.c, evList.imgLink })
        .Select(g => new
        {
          uid = g.Key.uid,
          eventTypeId = g.Key.id,
          eventIds = GetEventIdArrayString(staffNeedsEventList, g.Key.id),
          d = g.Key.d,
          count = g.Count(),
          i = g.Key.imgLink + "&lc=" + g.Count()
        }),

        days = dateList.OrderBy(date => date).Select(date => new
        {
          month = date.DayOfWeek == DayOfWeek.Monday ? date.ToString("MMM") : "",
          weekNumber = date.DayOfWeek == DayOfWeek.Monday ? GlobalFunctions.getISOWeek(date) : "",
          day = date.ToString("dd"),
          displayDate = date.ToString("ddd"),
          events = eventData.Where(ev => ev.dateStart == date).Select(ev => new
          {
            uid = ev.FkUserId,
            id = ev.FkEventTypeId,
            evId = ev.pkId,
            imgLink = GetLink(ev, true),
            c = ev.Count
          })
        }).Distinct()
      };

      return returnList;


    }
    else
      return null;
  }

  /// <summary>
  /// Collects the pkIds of all listed events with the given type id, in list order.
  /// </summary>
  static string[] GetEventIdArrayString( List<tblEvent> staffNeedsEventList,string eventTypeId)
  {
    return staffNeedsEventList.Where(ev => ev.FkEventTypeId == eventTypeId).Select(ev => ev.pkId).ToArray();
  }

  /// <summary>
  /// The comma-joined form of the same ids; for example ids "a" and "b" give "a,b".
  /// </summary>
  static string xGetEventIdArrayString(List<tblEvent> staffNeedsEventList, string eventTypeId)
  {
    return String.Join(",", staffNeedsEventList.Where(ev => ev.FkEventTypeId == eventTypeId).Select(ev => ev.pkId).ToArray());
  }

  /// <summary>
  /// Shapes one user row with the available-time entries whose FkUserId matches the user.
  /// </summary>
  static object GetUser(tblUsers user,List<tblEvent> avalibleEventList)
  {
    return new
    {
      id = user.pkId,
      name = user.FullName,
      eventsAvalible = avalibleEventList.Where(av => av.FkUserId == user.pkId).Select(av => GetAvalibelStatus(av)),
      userName = user.UserName
    };
  }


  /// <summary>
  /// Builds the title, colour, info and day shown for one available-time entry.
  /// </summary>
  public static object GetAvalibelStatus(tblEvent item)
  {
    string title = "";
    string color = "";
    string info = "";
    // In a custom format, "/" is replaced by the culture's date separator. The Replace turns a "-"
    // separator back into "/", so day always reads like yyyy/MM/dd.
    string day = item.dateStart.ToString("yyyy/MM/dd").Replace("-", "/");

    // Classifications 8 and 7 get fixed colours and a time-range title; 6 gets only DisplayDate;
    // any other classification leaves title and colour empty.
    if (item.tblEventType != null)
      if (item.tblEventType.tblEventTypeClassification != null)
        switch (item.tblEventType.tblEventTypeClassification.pkId)
        {
          case 8:
            color = "#59AB77";
            title = item.tblEventType.DisplayDateLable;
            // A "00:00-00:00" label means the type has no times, so the plain DisplayDate is shown
            // instead.
            if (title == "00:00-00:00")
              title = item.tblEventType.DisplayDate;
            break;
          case 7:
            color = "#AB5959";
            title = item.tblEventType.DisplayDateLable;
            if (title == "00:00-00:00")
              title = item.tblEventType.DisplayDate;
            break;
          case 6:
            title = item.tblEventType.DisplayDate;
            break;
        }


    var eventType = item.tblEventType;
    // Info combines the time label and the type's alias, and is filled whatever the
    // classification.
    info = eventType.DisplayDateLable + " " + eventType.Alias;
    return new { title = title, color = color, info = info, day = day };
  }

  /// <summary>
  /// Builds the query string for the event's rendered tile image: colour, background image, fixed
  /// 80x35 size, title and time label, plus the count when includeCount is set. Returns "" for a
  /// null event or a type whose DisplayDate equals the empty-type constant. An example result is
  /// "c=770e0e&amp;p=bgE0.png&amp;xw=80&amp;xh=35&amp;t=Day&amp;s=08:00-17:00".
  /// </summary>
  public static string GetLink(tblEvent _event, bool includeCount)
  {

    string imgW = "80";
    string imgH = "35";
    string info = "";

    if (_event != null)
      if (_event.tblEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
      {

        string color = "770e0e";
        string bgImage = "bgE0.png";
        string ap = "?";
        int lc = _event.Count;
        string lcString = lc.ToString();

        if (_event != null)
        {
          // An event that has absences while its type is not an absence type is prefixed with "(F)
          // ", so the tile shows that part of the shift is absence.
          if (_event.tblEventAbsence.Count > 0 && _event.tblEventType.tblEventTypeClassification.pkId != (int)Ixnerix.Common.Constants.EventTypeClassification.ABSENCE_EVENT)
            ap = "(F) " + _event.tblEventType.DisplayDate;
          else
            ap = _event.tblEventType.DisplayDate;

          if (!string.IsNullOrEmpty(_event.tblEventType.Name))
            info = _event.tblEventType.DisplayDateLable;


          // As in GetAvalibelStatus, a "00:00-00:00" label is treated as no time range and left
          // out.
          if (info == "00:00-00:00")
            info = "";

          if (_event.tblEventType.Color != null)
            color = _event.tblEventType.Color;

          if (_event.tblEventType.BgImage != null)
            bgImage = _event.tblEventType.BgImage;

        }

        // The count variant is used for per-day events. The staff-needs list calls without the
        // count and appends its own "&lc=" group size instead.
        if (includeCount)
          return String.Format("c={0}&p={1}&xw={2}&xh={3}&t={4}&s={5}&lc={6}", color, bgImage, imgW, imgH, ap, info, lcString);
        else
          return String.Format("c={0}&p={1}&xw={2}&xh={3}&t={4}&s={5}", color, bgImage, imgW, imgH, ap, info);


      }
    return "";

  }
  
  /// <summary>
  /// Records absence. With no eventId, or with an absence type above 2, a new custom absence event
  /// type is created, plus one absence event per day. Otherwise the absence is attached to, or
  /// removed from, the existing event. Outcomes are reported through GlobalFunctions messages, and
  /// the method always returns "ok".
  /// </summary>
  [WebMethod]
  public static string AddAbsence(string eventId, string hfHadOriginEvent, string selAbsence, string selAbsenceType, string hfAbsenceName, string dp_dpStart, string dp_dpStop,
      string tpAbsenceStartTime_hf, string tpAbsenceEndTime_hf, string hbCurrentUserDate, string hbCurrentUserId, string hfEventTypeTimeEnd, string hfEventTypeTimeStart, string hfEventBreakInMinutes)
  {

    SchemaManager manager = SchemaManager.Instance;

    // restCount is the number of days to create. It stays 1 for partial and whole-day absences.
    int restCount = 1;
    int absenceId = 0;
    int.TryParse(selAbsence, out absenceId);

    DateTime tempDateBegining = DateTime.Today; ;
    DateTime tempDateEnd = DateTime.Today; ;

    // create new absence
    if (eventId == "" || (eventId != "" && int.Parse(selAbsenceType) > 2))
    {
      //1 = Partiell frånvaro
      //2 = Heldag
      //3 = Siste dag i anställning
      //4 = Period
      if (!string.IsNullOrEmpty(selAbsence))
      {

        if (selAbsenceType == "4") {
        if(DateTime.TryParse(dp_dpStart, out tempDateBegining) && DateTime.TryParse(dp_dpStop, out tempDateEnd))
        {
          // Period days are counted inclusively; for example Monday to Friday gives 4 + 1 = 5.
          restCount = tempDateEnd.Subtract(tempDateBegining).Days + 1;
          // A stop date two days before the start gives -2 + 1 = -1, which is reset to 1. A stop
          // date one day before the start gives 0, and then no days are created.
          if (restCount < 0) restCount = 1;

        }
          }
        else if (selAbsenceType == "3") {
          // The last-employment case starts at the session's selected date and covers five
          // consecutive calendar days.
          tempDateBegining = CurrentState.SelectedDate;
          restCount = 5;
          }

        // One custom event type is shared by all absence days created in this call.
        tblEventType tblAbsenceEvent = new tblEventType();
        tblAbsenceEvent.IsCustom = true;
        //set times
        tblAbsenceEvent.TimeStart = new TimeSpan(0, 0, 0);
        tblAbsenceEvent.TimeEnd = new TimeSpan(0, 0, 0);
        
        // Only partial absence has real times; the other types keep 00:00-00:00. TimeSpan.Parse
        // throws on unparsable time fields.
        if (selAbsenceType == "1")
        {
          tblAbsenceEvent.TimeStart = TimeSpan.Parse(tpAbsenceStartTime_hf);
          tblAbsenceEvent.TimeEnd = TimeSpan.Parse(tpAbsenceEndTime_hf);

        }

        if (!string.IsNullOrEmpty(hfAbsenceName))
          tblAbsenceEvent.Name = hfAbsenceName;
        else
          tblAbsenceEvent.Name = "";

        // The absence classification set here is the one GetLink checks to decide against the "(F)
        // " prefix.
        tblAbsenceEvent.Color = GlobalEnums.SystemColors.Absence;
        tblAbsenceEvent.BgImage = GlobalEnums.SystemBackgroundImage.Absence;
        tblAbsenceEvent.BreakInMinutes = null;
        tblAbsenceEvent.Alias = "";
        tblAbsenceEvent.TimeUnit = 0;
        //test if it absence
        tblAbsenceEvent.tblEventTypeClassification = new tblEventTypeClassification() { pkId = (int)Ixnerix.Common.Constants.EventTypeClassification.ABSENCE_EVENT };

        string absenceResultStatus = "";

        // absenceResultStatus receives the new type's id, which every absence event below refers
        // to.
        if (manager.CreateEventType(tblAbsenceEvent, IxbeDex.CurrentUser.CompanyId, ref absenceResultStatus))
        {

          for (int i = 0; i < restCount; i++)
          {

            bool IsWeekend = false;
            DateTime date = DateTime.Today;


            // Period and last-day absences step from the start date and skip Saturdays and
            // Sundays. Skipped days still use up a loop pass, so five passes starting on a Friday
            // create three events. The other types use the date sent by the client.
            if (selAbsenceType == "4" || selAbsenceType == "3")
            {
              date = tempDateBegining.AddDays(i);
              
              if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                IsWeekend = true;
            }

            else
              DateTime.TryParse(hbCurrentUserDate, out date);
           
            if (!IsWeekend)
            {

              tblEvent newAbsence = new tblEvent();
              newAbsence.Body = "absence";
              newAbsence.Subject = "absence";
              newAbsence.dateEnd = date;
              newAbsence.dateStart = date;
              newAbsence.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
              newAbsence.tblEventType = new tblEventType() { pkId = absenceResultStatus };
              newAbsence.tblUsers = new tblUsers() { pkId = hbCurrentUserId };
              newAbsence.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };
              string doubleBooking = "";

              // eventId is passed as CreateEvent's second ref argument. The value it holds
              // afterwards is what UpdateEventAddAbsence attaches the absence record to.
              if (manager.CreateEvent(newAbsence, ref eventId, ref doubleBooking,true))
              {
                UpdateEventAddAbsence(eventId, absenceId, tblAbsenceEvent.TimeEnd, tblAbsenceEvent.TimeStart, hfHadOriginEvent, tpAbsenceStartTime_hf, tpAbsenceEndTime_hf, selAbsenceType, hfEventTypeTimeEnd, hfEventTypeTimeStart, hfEventBreakInMinutes);

                string info = String.Format("{0} har lagt till ett nytt pass ({1}) ", IxbeDex.CurrentUser.User.FullName, newAbsence.FkEventTypeId);
                EventLogManager.Instance.AddLogInsert(info, info);
                // The Swedish message confirms the booking for that date. Each day gets its own
                // success or error message.
                GlobalFunctions.AppendSuccessMessage("Bokning den " + date.ToString("yyyy-MM-dd") + " är genomförd.");
              }
              else
              {
                if (!string.IsNullOrEmpty(doubleBooking))
                  GlobalFunctions.AppendErrorMessage(doubleBooking);
                else
                  GlobalFunctions.AppendDefaultErrorMessage();
              }
            }

          }

        }
        else
          GlobalFunctions.AppendDefaultErrorMessage();



      }
    }

    //add absence to existing event
    else
    {

      // Existing event path: a repeater-linked event is first taken out of its series and saved,
      // so the absence applies to this one occurrence.
      tblEvent orginalEvent = manager.RetriveEvent(eventId);

      if(orginalEvent != null)
        if (orginalEvent.fkSchemaRepeaterItemId != null)
        {

          orginalEvent.fkSchemaRepeaterItemId = "";
          manager.UpdateEvent(orginalEvent);

        }


      // A positive absence id attaches the absence, using the times from the hidden fields.
      // Otherwise a flag of "1" removes any existing absence from the event.
      if (absenceId > 0)
        UpdateEventAddAbsence(eventId, absenceId, null, null, hfHadOriginEvent, tpAbsenceStartTime_hf, tpAbsenceEndTime_hf, selAbsenceType, hfEventTypeTimeEnd, hfEventTypeTimeStart, hfEventBreakInMinutes);

      //remove absence from event
      else if (!string.IsNullOrEmpty(hfHadOriginEvent) && hfHadOriginEvent == "1")
        manager.RemoveEventAbsence(eventId);

      // A default success message is set on this path even if the calls above failed.
      GlobalFunctions.SetDefaultSuccessMessage();
    }
    return "ok"; 

  }


  /// <summary>
  /// Creates the tblEventAbsence link between an event and an absence reason, works out its start,
  /// stop and length in minutes, and saves it through SchemaManager.UpdateEventAddAbsence,
  /// returning that result.
  /// </summary>
  static bool UpdateEventAddAbsence(string eventId, int absenceId, TimeSpan? eventTypeEndTime, TimeSpan? eventTypeStartTime, string hfHadOriginEvent, string tpAbsenceStartTime_hf, string tpAbsenceEndTime_hf,
      string selAbsenceType, string hfEventTypeTimeEnd, string hfEventTypeTimeStart, string hfEventBreakInMinutes)
  {


    SchemaManager manager = SchemaManager.Instance;

    tblEventAbsence newAbsence = new tblEventAbsence();

    newAbsence.tblAbsence = new tblAbsence() { pkId = absenceId };
    newAbsence.tblEvent = new tblEvent() { pkId = eventId };

    // Without explicit times, as on the existing-event path, the event type's own start and end
    // from the hidden fields are used.
    if (!eventTypeEndTime.HasValue)
    {
      newAbsence.stopTime = Convert.ToDateTime(hfEventTypeTimeEnd).TimeOfDay;
      newAbsence.startTime = Convert.ToDateTime(hfEventTypeTimeStart).TimeOfDay;
    }
    else
    {
      newAbsence.stopTime = eventTypeEndTime;
      newAbsence.startTime = eventTypeStartTime;
    }

    // Only absence type "2" marks the whole event as absent.
    if (selAbsenceType == "2")
      newAbsence.isWholeEvent = true;
    else
      newAbsence.isWholeEvent = false;


    // Absence id 1 gets no time range override; its minutes are still recalculated in the try
    // block below.
    if (absenceId == 1)
    {
      newAbsence.timeInMinutes = 0;

      if (hfHadOriginEvent != null && !string.IsNullOrEmpty(hfHadOriginEvent.ToString()) && hfHadOriginEvent.ToString() == "1")
        newAbsence.hadOriginEvent = true;
      else
        newAbsence.hadOriginEvent = false;



    }
    else if (hfHadOriginEvent != null && !string.IsNullOrEmpty(hfHadOriginEvent.ToString()) && hfHadOriginEvent.ToString() == "1")
    {
      // With the origin flag "1", the absence covers only the time picked in the dialog instead of
      // the whole shift.
      newAbsence.startTime = Convert.ToDateTime(tpAbsenceStartTime_hf).TimeOfDay;
      newAbsence.stopTime = Convert.ToDateTime(tpAbsenceEndTime_hf).TimeOfDay;
      newAbsence.hadOriginEvent = true;
    }
    else
      newAbsence.hadOriginEvent = false;

    try
    {
      // The length is the helper's minutes between start and stop, minus any break, and never
      // below zero. For example, if the helper reports 540 minutes for 08:00 to 17:00, a 60-minute
      // break leaves 480.
      int timeInMinutesRaw = DateHelper.GetTimeInMinutesFromTimeSpan(newAbsence.startTime.Value, newAbsence.stopTime.Value);

      newAbsence.timeInMinutes = timeInMinutesRaw;

      // The break is subtracted in full, even when the absence covers only part of the shift.
      if (hfEventBreakInMinutes != null && !string.IsNullOrEmpty(hfEventBreakInMinutes))
        newAbsence.timeInMinutes -= int.Parse(hfEventBreakInMinutes);

      if (newAbsence.timeInMinutes < 0)
        newAbsence.timeInMinutes = 0;

    }
    catch
    {
      // Any failure, such as a missing time value or an unparsable break field, stores zero
      // minutes instead of aborting the save.
      newAbsence.timeInMinutes = 0;


    }

    // The absence is saved even when its minutes fell back to zero.
    return manager.UpdateEventAddAbsence(newAbsence);
  }




}
