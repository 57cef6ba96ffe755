/*
 * Static web methods behind a schedule's context menu: booking and unbooking users on events,
 * adding an event from an event type, editing or deleting an event, and creating or updating an
 * event type together with its event. Each method reads ids from a ContextMenuOption or from loose
 * parameters and calls ObjectManager or SchemaManager. It returns "ok" or a message string for the
 * client to show. BookUserToEvent reports through a ref string, and a value that is neither empty
 * nor "ok" is treated as a message. The current user, company and selected schema come from
 * IxbeDex and CurrentState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject.Taxischema;
using System.Transactions;


public partial class Ajax_taxicontextmenu_updateDB : System.Web.UI.Page
{

    /// <summary>
    /// Nothing is rendered on load; the static methods below do all the work.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Books the new user first and removes the old user only if that booking returned true with an
    /// empty or "ok" response. A booking message is returned as is and the old user stays booked.
    /// If the booking or removal returns false without a message, resp2 is returned, and it still
    /// holds its initial "ok".
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string ReplaceUserOnEvent(string oldUserId, string newUserId, ContextMenuOption dataObj)
    {
        String resp1 = "ok";
        String resp2 = "ok";

        ObjectManager om = new ObjectManager();
        UserManger um = new UserManger();

        List<tblUsers> lstEventUsers = new List<tblUsers>();


        // Booking comes before removal, so a refused booking never leaves the event without the
        // old user.
        bool status = om.BookUserToEvent(newUserId, dataObj.eventId, ref resp1);

        if (string.IsNullOrEmpty(resp1) || resp1 == "ok")
        {
            // Passet upplevs som bokningsbart och den nya föraren är redan inbokad ovan: den gamla tas bort
            if (status && om.RemoveUserFromEvent(oldUserId, dataObj.eventId))
                return "ok";
        }
        else
        {
            resp2 = resp1;

            return resp2;
        }

        return resp2;
    }

    /// <summary>
    /// Books each id in userlist on one event. Ids for which RetriveUser finds no user are skipped
    /// without a message. Booking messages are collected with "&lt;br /&gt;" after each one; for
    /// refusals A and B the result is "A&lt;br /&gt;B&lt;br /&gt;". A false result with no message
    /// replaces sResp, including any messages collected so far, with the capacity text.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string BookStaffListToEvent(string[] userlist, ContextMenuOption dataObj)
    {
        String eventId = dataObj.eventId;

        var resp1 = "ok";
        var sResp = "ok";

        var om = new ObjectManager();
        var um = new UserManger();

        var userList = new List<tblUsers>();

        for (var i = 0; i < userlist.Length; i++)
        {
            string selectedVal = userlist[i].ToString();

            // Vi verfifierar att userId finns men vi bryr oss inte om vad user innehåller just nu, pga brist på funktionalitet
            var user = um.RetriveUser(selectedVal, true);

            if (user != null)
            {
                // Books by the pkId of the retrieved user rather than by the raw string.
                var bookOk = om.BookUserToEvent(user.pkId, eventId, ref resp1);

                if (!string.IsNullOrEmpty(resp1) && resp1 != "ok")
                {
                    // The first message replaces the initial "ok" so it is not prefixed to the
                    // list.
                    if (sResp == "ok")
                        sResp = "";

                    sResp += resp1 + "<br />";
                }
                else
                    if (!bookOk)
                        sResp = "Du kan inte boka in fler användare på passet. Ta bort bokningar eller höj antalet tillåtna bokningar.";
            }
        }

        return sResp;
    }

    /// <summary>
    /// Unbooks dataObj.userId from dataObj.eventId and maps the bool result to "ok" or a message.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string RemoveStaffFromEvent(ContextMenuOption dataObj)
    {
        String eventId = dataObj.eventId;
        String userId = dataObj.userId;

        var om = new ObjectManager();

        if (om.RemoveUserFromEvent(userId, eventId))
            return "ok";
        else
            return "Kan inte avboka personen från passet.";
    }

    /// <summary>
    /// Books a user on the event, falling back to the logged-in user's pkId when currentUserId is
    /// null or empty. On success it returns whatever response BookUserToEvent left, which may be a
    /// message instead of "ok". On false it returns "fail" and drops that message.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string bookSelfToItem(ContextMenuOption dataObj)
    {
        String eventId = dataObj.eventId;
        String currentUserId = dataObj.currentUserId;
        if (string.IsNullOrEmpty(currentUserId))
            currentUserId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;

        string response = "ok";
        var om = new ObjectManager();

        if (om.BookUserToEvent(currentUserId, eventId, ref response))
            return response;
        else
        return "fail";

    }
    
    
    
    /// <summary>
    /// Same as bookSelfToItem but takes dataObj.userId with no fallback.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string bookUserToItem(ContextMenuOption dataObj)
    {
        String eventId = dataObj.eventId;
        String userId = dataObj.userId;

        string response = "ok";

        var om = new ObjectManager();

        if (om.BookUserToEvent(userId, eventId, ref response))
            return response;
        else
            return "fail";
    }
    
    
    
    /// <summary>
    /// Creates a new event with a fresh Guid id from an event type on dataObj.currentDate, and only
    /// for the owner of the selected schema. Other callers get the same reload message as a failed
    /// create. DateTime.Parse throws if currentDate cannot be parsed.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string addEventFromEventType(ContextMenuOption dataObj)
    {
        String eventTypeId = dataObj.eventTypeId;
        String date = dataObj.currentDate;
        String userId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
        Guid g;
        g = Guid.NewGuid();
        String eventId = g.ToString();
        String objectId = dataObj.objectId;

        SchemaManager sm = SchemaManager.Instance;

        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedTaxiSchema))
        {
            tblEvent newEvent = new tblEvent();
            newEvent.tblEventType = sm.GetEventTypeFromId(eventTypeId);
            int addDay = 0;

            // A start later than the end means the type crosses midnight, so the end moves to the
            // next day; 22:00–06:00 on a date ends at 06:00 the day after.
            if (newEvent.tblEventType.TimeStart.Value > newEvent.tblEventType.TimeEnd.Value)
                addDay = 1;

            DateTime dStart = DateTime.Parse(date).Add(newEvent.tblEventType.TimeStart.Value);
            DateTime dEnd = DateTime.Parse(date).AddDays(addDay).Add(newEvent.tblEventType.TimeEnd.Value);

            newEvent.pkId = eventId;
            // Both dateStart and dateEnd hold the start's calendar day; the clock times live on
            // the event type.
            newEvent.dateStart = dStart.Date;
            newEvent.dateEnd = dStart.Date;
            // Seat count comes from the type's userCount, or 1 when that is null.
            if (newEvent.tblEventType.userCount != null)
                newEvent.Count = newEvent.tblEventType.userCount.Value;
            else
                newEvent.Count = 1;
            newEvent.tblUsersCreateBy = new tblUsers() { pkId = userId };
            // Both the navigation object and the EntityKey are set for the creator, and likewise
            // for the object below.
            newEvent.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
            newEvent.tblSchema = new tblSchema { pkId = CurrentState.SelectedTaxiSchema };
            // The event is owned by the company's bookable-item user, not by the caller.
            newEvent.tblUsers = new tblUsers() { pkId = IxbeDex.CurrentCompany.CurrentBookableItemUser() };

            newEvent.tblObject = new tblObject() { pkId = objectId };
            newEvent.tblObjectReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblObject", "pkId", objectId);

            // CreateEventForBookableItem receives authKey by ref; its value is not used
            // afterwards.
            String authKey = null; 

            if (sm.CreateEventForBookableItem(newEvent, ref authKey, true))
                return "ok";

            else
                return "Passet kunde inte bokas in. Laddar om schemat.";

        }

        else
            return "Passet kunde inte bokas in. Laddar om schemat.";
    }

    // "Redigera pass" of the context menu: the shift's own description and number of seats.
    [System.Web.Services.WebMethod]
    public static string UpdateEventDescription(ContextMenuOption dataObj, string description, int count)
    {
        SchemaManager sm = SchemaManager.Instance;
        tblEvent evt = sm.RetriveEvent(dataObj.eventId);

        // A missing event and a caller who does not own the schema get the same message as a
        // failed save.
        if (evt == null || !IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedTaxiSchema))
            return "Passet kunde inte sparas. Laddar om schemat.";

        evt.Description = description;
        evt.Count = count;
        return sm.UpdateEvent(evt) ? "ok" : "Passet kunde inte sparas. Laddar om schemat.";
    }

    /// <summary>
    /// Removes all bookings first and deletes the event only if that succeeds. A delete log entry
    /// is written only when both steps succeed, and each failing step has its own message.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string delEvent(ContextMenuOption dataObj)
    {
        String eventId = dataObj.eventId;

        String schemaId = CurrentState.CurrentTaxiSchema.pkId;
        String companyId = IxbeDex.CurrentUser.CompanyId;

        SchemaManager sm = SchemaManager.Instance;
        ObjectManager om = new ObjectManager();

        // Only pkId is set on the event passed to both calls.
        tblEvent evt = new tblEvent();
        evt.pkId = eventId;

        if (om.DeleteAllUsersFromBookableItem(evt, companyId))
        {
            if (sm.DeleteEvent(evt))
            {
                string message = String.Format("{0} har tagit bort pass ({1}) ", IxbeDex.CurrentUser.User.FullName, eventId);

                EventLogManager.Instance.AddLogDelete(message, "");

                return "ok";
            }
            else
            {
                return "Failed to delete Event";
            }
        }
        else
        {
            return "Failed to delete Users from Event";
        }
    }

    
    /// <summary>
    /// Builds an event type from the form fields, then takes one of three paths. A missing eventId
    /// or "-1" creates a new type and a new event through AddEvent. An existing event whose type is
    /// a template, or whose custom type GetEventTypeCountIfCustom reports as shared, gets a new
    /// type and is switched to it. Otherwise the event's own custom type is updated in place.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static String CreateOrUpdateEvent(String userId, 
                                             String date,
                                             int row,                                             
                                             String eventId,
                                             String objectId,                                    
                                             String timeStart,
                                             String timeEnd,
                                             String text,
                                             String comment,
                                             String color,                                             
                                             int breakInMin,      
                                             String breakStart,  
                                             String bgImage,
                                             String saveAsTemplate,
                                             String saveTemplateOnAllSchema)
    {
        SchemaManager sm = SchemaManager.Instance;
        tblEventType newEventType = new tblEventType();
        tblEvent newEvent = new tblEvent();      

        // Hämta informationen om den finns, av ett gammalt pass
        Boolean flagNewEvent = true;

        if (!string.IsNullOrEmpty(eventId) && eventId != "-1")
        {
            newEvent = sm.RetriveEventWithEventUsersAndEventType(eventId); // Retrieve the current event, with users
            newEventType = newEvent != null ? newEvent.tblEventType : null;   // Retrieve the current eventtype

            if (newEvent != null && newEventType != null)            
                flagNewEvent = !newEvent.tblEventType.IsCustom; // om det finns a gamla standardmallar skapar vi en ny eventtype under raden
            else
            {
                // A lookup with no event or no type falls back to a new type; any event that was
                // found is kept, so its pkId still selects the edit branch below.
                flagNewEvent = true;
                if (newEvent == null)
                    newEvent = new tblEvent();
                newEventType = new tblEventType();
            }
        }
        else
        {
            flagNewEvent = true;
        }

        String response = "";


        // Skapa eventType objektet, för rader och normalt pass

            newEventType.BgImage = bgImage;
            // A checked "on" box saves the type as a template, which means IsCustom is false.
            newEventType.IsCustom = saveAsTemplate == "on" ? false : true; // Custom passet skall markeras 
            // Convert.ToDateTime throws on an unparsable time; only the time of day is kept.
            newEventType.TimeStart = Convert.ToDateTime(timeStart).TimeOfDay;
            newEventType.TimeEnd = Convert.ToDateTime(timeEnd).TimeOfDay;
            newEventType.Name = text;
            // An empty color gets a fixed default.
            if (!string.IsNullOrEmpty(color))
                newEventType.Color = color;
            else
                newEventType.Color = "2B9600";
            newEventType.isActive = true;
            newEventType.BreakInMinutes = breakInMin;

            TimeSpan btTimeStart = TimeSpan.Zero;
            // An unparsable break start is ignored and the value stays at TimeSpan.Zero.
            TimeSpan.TryParse(breakStart, out btTimeStart);

            
            newEventType.Alias = comment;            
            newEventType.userCount = 1;


            /* Ordna nu TimeUnit ( Passets tillgängliga tid */

            DateTime s;
            // Start and end are placed on one fixed day only to measure the shift's length in
            // minutes.
            DateTime.TryParse("2001-01-01 " + newEventType.TimeStart, out s);

            DateTime e;
            DateTime.TryParse("2001-01-01 " + newEventType.TimeEnd, out e);

            string debug = "";

            // An end at or before the start means the shift crosses midnight, so equal times give
            // 24 hours.
            if (e <= s)
                e = e.AddDays(1);

            // Working minutes are the span minus the break; for 22:00–06:00 with a 30 minute break
            // that is 480 − 30 = 450.
            newEventType.TimeUnit = (int)(e - s).TotalMinutes - newEventType.BreakInMinutes.Value;
        
            if (newEventType.BreakInMinutes > 0)
            {
                newEventType.BreakStartTime = btTimeStart;

                TimeRange bTitme = new TimeRange(btTimeStart, btTimeStart.Add(new TimeSpan(0, newEventType.BreakInMinutes.Value, 0)));
                TimeRange cTime = new TimeRange(newEventType.TimeStart.Value, newEventType.TimeEnd.Value);

                double minutesCorrect = TimeRange.GetMatchingMinutes(bTitme, cTime);
            

                // The break is rejected unless GetMatchingMinutes, comparing the break range with
                // the shift range, returns exactly the break length.
                if (newEventType.BreakInMinutes.Value != Convert.ToInt32(minutesCorrect))
                {                
                    newEventType.BreakStartTime = newEventType.TimeStart.Value;
                    return "Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.";                   
                }

            }
            else
            {
                newEventType.BreakStartTime = null;                
            }

            // Colors are stored without the '#'.
            if(newEventType.Color.Contains("#"))
                newEventType.Color = newEventType.Color.Replace("#", "");


            // Sätt UI-event
            newEventType.tblEventTypeClassificationReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventTypeClassification", "pkId", 9);
            newEventType.tblEventTypeClassification = new tblEventTypeClassification() { pkId = 9 };

            // Get if the current event type is share
            if (!flagNewEvent && newEvent != null && newEventType.IsCustom && !string.IsNullOrEmpty(eventId))
                if (sm.GetEventTypeCountIfCustom(newEvent.FkEventTypeId) > 0) // Skapa en copy here
                    flagNewEvent = true;

            // Är ändringen en rad - saknar pkId
            if (flagNewEvent)
            {    // Ny mall

                // On success response is used as the id of the new event type in both branches
                // below.
                if (sm.CreateEventType(newEventType, IxbeDex.CurrentUser.CompanyId, ref response))
                {
                    
                    // An empty pkId means no stored event was loaded, so a new one is created on
                    // the requested row.
                    if (string.IsNullOrEmpty(newEvent.pkId))
                    {
                        // The object is attached through both its navigation property and its
                        // EntityKey before AddEvent fills in the rest.
                        tblEvent tmp = new tblEvent();
                        tmp.tblObject = new tblObject() { pkId = objectId };
                        tmp.tblObjectReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblObject", "pkId", objectId);


                        // Nytt pass (skapa ny event)
                        if (AddEvent(s.Date, s.Date, response, date, userId, row, CurrentState.SelectedTaxiSchema, ref tmp, ref debug, true))
                         {


                                // The log entry names the new event type id, not the event id.
                                string message = String.Format("{0} har lagt till ett nytt pass ({1}) ", IxbeDex.CurrentUser.User.FullName, tmp.FkEventTypeId);

                                EventLogManager.Instance.AddLogInsert(message, "");


                            return "ok";
                        }

                        // debug carries any double-booking or error text from the create call.
                        if (string.IsNullOrEmpty(debug))
                            return "Okänt fel 99823";
                        else
                            return debug;
                    }
                    else
                    {
                        // Redigering av event  (berör endast ett event)
                        if (!sm.UpdateEventChangeEventTypeForBookableItemEvent(newEvent, response, ref debug))
                        {
                            if (string.IsNullOrEmpty(debug))
                                return "Okänt fel 99823";
                            else
                                return debug;
                        }

                        // After switching types, dateEnd is set to the start's day with no extra
                        // day for midnight shifts.
                        newEvent.dateEnd = newEvent.dateStart.Date;
                        newEvent.dateStart = newEvent.dateStart.Date;

                        sm.UpdateEvent(newEvent);
                    }


                }
                else
                    return "Okänt fel 99823";
            }
            else
            {    // Pass (exisiterande event tid skall ändras)

                // The event's own custom type is updated in place, so the change affects only this
                // event.
                if (sm.UpdateEventTypeForBookableItem(newEvent, newEventType, IxbeDex.CurrentUser.CompanyId, ref debug))
                {
                    newEvent.dateEnd = newEvent.dateStart.Date;
                    newEvent.dateStart = newEvent.dateStart.Date;

                    // Here a type that crosses midnight does move dateEnd to the next day.
                    if (newEventType.TimeEnd < newEventType.TimeStart)
                        newEvent.dateEnd = newEvent.dateEnd.AddDays(1);

                    sm.UpdateEvent(newEvent);
                }
                else if (string.IsNullOrEmpty(debug))
                    return "Okänt fel 99823";
                else
                    return debug;
            }

            // Every path that does not return early ends here with "ok".
            return "ok";
        
    }

    /// <summary>
    /// Fills in a new event for the given row on the parsed date, with the given type and schema,
    /// owned by the company's bookable-item user and created by the current user. It has a seat
    /// count of 1 and "normal" body and subject. Both dates hold the parsed day.
    /// </summary>
    private static Boolean AddEvent(DateTime dStart, DateTime dEnd, String eventTypeId, String date, String userId, int row, String schemaId, ref tblEvent newEvent, ref String doubleBookingText, Boolean checkForDoubleBookings)
    {
        DateTime currDate = DateTime.Today;
        DateTime.TryParse(date, out currDate);


        // Fill in the new Event
        newEvent.Body = "normal";
        newEvent.Subject = "normal";

        newEvent.dateEnd = currDate.Date;
        newEvent.dateStart = currDate.Date;

        newEvent.tblSchema = new tblSchema { pkId = schemaId };
        newEvent.tblEventType = new tblEventType { pkId = eventTypeId };
        newEvent.tblUsers = new tblUsers() { pkId = IxbeDex.CurrentCompany.CurrentBookableItemUser() };

        newEvent.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };

        newEvent.row = row;
        newEvent.Count = 1;


        String AuthKey = null;
        // Double-booking checking follows checkForDoubleBookings, and any message comes back to
        // the caller through doubleBookingText.
        return SchemaManager.Instance.CreateEventForBookableItem(newEvent, ref AuthKey, ref doubleBookingText, checkForDoubleBookings);
    }
}
