/*
 * Builds the calendar data for the current schema over a date range, returned as an anonymous
 * object for the page's script. The method returns null if the caller is not authenticated or the
 * start date does not parse. It first works out whether the user counts as an administrator,
 * either by user level or by owning the schema, and reads two display flags from the SchemaSetup
 * cookie. It then gathers events from several layers and filters them by role, competence and
 * schema visibility. Next it adds placeholder rows for users who should appear without events.
 * Finally it projects the users, staff-need events, messages and sort order into the result.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using Ixnerix.BusinessLogic;
using MELVALIN.Site;
using IxbeDex;

public partial class MethodProxy_Schema2 : System.Web.UI.Page
{
    /// <summary>
    /// Exposed to the page's script as a static page method, so there is no page instance state and
    /// everything comes from HttpContext, CurrentState and CurrentUser.
    /// </summary>
    [WebMethod]
    public static object GetEventsFromDate(string startdate, int days, string skipRollOut, string imageLinkStyle)
    {
        //check authentication
        if (!GlobalFunctions.AjaxCheckIsAutheniticated()) return null;

        SchemaManager schemaManager = SchemaManager.Instance;
        SchemaMessageManager schemaMessageManager = new SchemaMessageManager();
        // The schema's owner list, used only to promote owners to the same rights as
        // administrators.
        List<tblSchemaOwnerMapping> isSchemaOwner = schemaManager.GetOwnersFromSchemaId(CurrentState.CurrentSchema.pkId);

        // The SchemaSetup cookie may carry the AllSchema and Wish sub-keys read below. If the
        // cookie is missing, both flags stay false.
        HttpCookie schemaCookie = HttpContext.Current.Request.Cookies["SchemaSetup"];
        var includeWishes = false;
        var includeAllUsers = false;

        var userIsAdmin = false;
        DateTime startDate = DateTime.Today;
        DateTime endDate = DateTime.Today;
        // Defaults to ten years ahead. It is replaced by the schema's VisibleUntilDate when one is
        // set.
        DateTime validTo = startDate.AddYears(10);

        var schema = CurrentState.CurrentSchema;

        //Check if the schema has expired
        if (schema.VisibleUntilDate.HasValue) validTo = schema.VisibleUntilDate.Value;

        // Users at or above Administrator level count as admins. Schema owners are promoted in the
        // next check.
        if (((tblUsers)CurrentUser.User).UserLevel >= (int)Ixnerix.Common.Constants.UserLevel.Administrator)
            userIsAdmin = true;

        //Is this user in the list of schema owners?
        if (isSchemaOwner != null)
            if (isSchemaOwner.Count(u => u.FkUserId == ((tblUsers)CurrentUser.User).pkId) > 0)
                userIsAdmin = true;

        //to much information to the cookie, so instead we calculate as below.
        if (schemaCookie != null && schemaCookie.Value != null)
        {
            // Only the exact value "1" switches a flag on. Any other value, or a missing sub-key,
            // leaves it false.
            string schemaAll = schemaCookie["AllSchema"];
            string wish = schemaCookie["Wish"];

            if (!string.IsNullOrEmpty(schemaAll) && schemaAll == "1")
                includeAllUsers = true;

            if (!string.IsNullOrEmpty(wish) && wish == "1")
                includeWishes = true;
        }

        // The all-users layer is honoured only for admins and owners, so a plain user's cookie
        // cannot widen what they see.
        if (!userIsAdmin) includeAllUsers = false;

        // If parsing fails, the whole block is skipped and the method reaches the final return
        // null.
        if (DateTime.TryParse(startdate, out startDate))
        {
            //same as GlobalFunctions.GetMonday, but we need the startDate afterwards.
            DateTime monday = GlobalFunctions.GetMondayFromDate(startDate);
            // When days is 0 (single-day view), the exact parsed date is kept. Otherwise the range
            // snaps to the Monday of that week. For example, days 7 with a Wednesday start gives
            // Monday through the following Monday.
            if (days != 0)
                startDate = monday;
            endDate = startDate.AddDays(days);

            // The week number comes from the Monday rather than from startDate, so it matches the
            // aligned week. Convert.ToInt32 throws if the string is not numeric.
            String ISOWeekString = GlobalFunctions.getISOWeek(monday);

            int ISOWeekInt = Convert.ToInt32(ISOWeekString);

            //load calendar list
            var avalibleEventList = schemaManager.GetEventFromDateIdOnlyAvaliableEvents(startDate.AddDays(-1), endDate.AddDays(1), CurrentCompany.GetCompanyItem())
                .Where(ec => ec.tblEventType.FkEventTypeClassificationId != (int)Ixnerix.Common.Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT).ToList();

            List<tblEvent> eventData = new List<tblEvent>();
            List<tblEvent> ownEvents = new List<tblEvent>();
            List<tblEvent> ownEvents2 = new List<tblEvent>();
            List<tblEvent> schemaEvents = new List<tblEvent>();
            List<tblSchemaMessage> messageData = new List<tblSchemaMessage>();


            #region Get Layers
            //If the user TEMPORARY toggles on other schemas, ON THIS COMPUTER, the cookie will follow.
            if (includeAllUsers)
            {
                // The all-users layer takes company-wide events of schema type SCHEMA within the
                // exact range, without the one-day padding used elsewhere. The events are ordered
                // by event type start time.
                ownEvents2 = schemaManager.GetEventsFromDateIdAndCompanyAndSchemaType(startDate, endDate, CurrentCompany.GetCompany().pkId, (int)Ixnerix.BusinessLogic.SchemaType.SCHEMA).ToList();
                ownEvents.AddRange(ownEvents2.OrderBy(e => e.tblEventType.TimeStart));
            }
            else
            {
                // The window here is one day wider on each side than startDate to endDate.
                schemaEvents = schemaManager.GetEventFromDateIdAndSchema(startDate.AddDays(-1), endDate.AddDays(1), schema.pkId).OrderBy(e => e.tblEventType.TimeStart).ToList();
                ownEvents.AddRange(schemaEvents);

                if (!userIsAdmin)
                {
                    //If a user has an event on the schema, but the schema is manually toggled to "own only"
                    var eventsToAdd = schemaManager.GetEventFromDateIdAndUserId(startDate.AddDays(-1), endDate.AddDays(1), ((tblUsers)CurrentUser.User).pkId);
                    // Events already on this schema are excluded because schemaEvents already
                    // holds them. This keeps a user's own events from being added twice.
                    var onlyEventsNotOnScheam2 = eventsToAdd.Where(e => e.FkSchemaId != schema.pkId).ToList();

                    ownEvents.AddRange(onlyEventsNotOnScheam2);
                }
            }

            #endregion

            // Users below Scheduler level who are not admins or owners never see ghost events.
            if (((tblUsers)CurrentUser.User).UserLevel < (int)Ixnerix.Common.Constants.UserLevel.Scheduler && !userIsAdmin)
            {
                ownEvents = ownEvents.Where(e => e.tblEventType.FkEventTypeClassificationId != (int)Ixnerix.Common.Constants.EventTypeClassification.GHOST_EVENT).ToList();
            }

            // Job requests are events owned by the company's request-job pseudo user. Staff-need
            // events below are identified by the same pattern with other pseudo users.
            var jobRequests = ownEvents.Where(x => x.FkUserId == CurrentCompany.CurrentRequestJobbUser()).ToList();
            messageData = schemaMessageManager.GetMessageFromDateAndSchema(startDate.AddDays(-1), endDate.AddDays(1), schema.pkId);
            // This call takes no dates, so every staff-need event on the schema is loaded. This
            // list is what the result returns as events.
            var staffNeedsEventList = schemaManager.GetEventFromSchemaIdAndUserId(schema.pkId, CurrentCompany.CurrentStaffNeedsUser());
            var staffNeedsDynamicList = ownEvents.Where(x => x.FkUserId == CurrentCompany.CurrentStaffNeedsDynamicUser()).ToList();
            // Keyed by event pkId. It is filled only in the company-specific branch below, where
            // Add would throw on a repeated key.
            var tempDictionary = new Dictionary<string, List<string>>();

            if (!userIsAdmin)
            {
                // A non-admin keeps only events on the current schema or events they own.
                eventData = ownEvents.Where(e => e.FkSchemaId == CurrentState.CurrentSchema.pkId || e.FkUserId == ((tblUsers)CurrentUser.User).pkId).ToList();

                // For this one company id, a job request is kept if any of its mappings lacks a
                // swap target. The mapped user ids are recorded for each kept request.
                if (CurrentUser.CompanyId == "ed4213cc-8115-4fba-b04d-1855ade70e86")
                {
                    jobRequests = jobRequests.Where(x => x.tblRequestEventMapping.Any(f => f.tblEventTargetForSwap == null)).ToList();
                    foreach (var jobRequest in jobRequests)
                        tempDictionary.Add(jobRequest.pkId, jobRequest.tblRequestEventMapping.Select(f => f.FkUserId).ToList());
                }
                else
                    jobRequests = jobRequests.Where(x => x.tblRequestEventMapping.Any(f => f.FkUserId == ((tblUsers)CurrentUser.User).pkId && f.tblEventTargetForSwap == null)).ToList();

                foreach (var jobRequest in jobRequests)
                {
                    // A request is removed from eventData only when none of its mappings is for
                    // the current user and all of its mappings are of the RequestBoking type.
                    var requestMappings = jobRequest.tblRequestEventMapping.Where(y => (y.FkUserId != null && y.FkUserId == ((tblUsers)CurrentUser.User).pkId) || y.FkRequestEventMappingType != RequestBoking).ToList();
                    if (!requestMappings.Any())
                        eventData.Remove(jobRequest);
                }

                // Each event is checked against its own schema's VisibleUntilDate, comparing dates
                // only. Events on schemas with no such date always pass.
                eventData = eventData.Where(f => !f.tblSchema.VisibleUntilDate.HasValue || f.dateStart.Date <= f.tblSchema.VisibleUntilDate.Value).ToList();

                var currentUserObject = UserManager.Instance.RetriveUser(((tblUsers)CurrentUser.User).pkId);
                var eventsWithoutCompetence = new List<tblEvent>();
                foreach (var staffNeed in staffNeedsDynamicList)
                {
                    string competenceMessage = "";
                    // Dynamic staff needs the user lacks competence for are dropped. The message
                    // filled in by the check is discarded.
                    if (!CompetenceManager.UserHasEventCompetence(staffNeed, currentUserObject, null, ref competenceMessage))
                        eventsWithoutCompetence.Add(staffNeed);
                }

                if (eventsWithoutCompetence.Any())
                    staffNeedsDynamicList = staffNeedsDynamicList.Except(eventsWithoutCompetence).ToList();
            }
            else
                eventData.AddRange(ownEvents);

            // Results depend on WorkStartDateTime order, whatever order the layers were gathered
            // in.
            eventData = eventData.OrderBy(e => e.WorkStartDateTime).ToList(); //re-sorting array with all events in specific order

            // The staff status is computed from the filtered and sorted events, together with the
            // full staff-need list for the aligned range.
            string staffStatus = GetStaffNeedsStatus(eventData, staffNeedsEventList, startDate, endDate);

            List<tblEvent> resultEventData;

            // This builds a new list without daily messages, so the wish and placeholder additions
            // below never change eventData.
            resultEventData = eventData.Where(e => e.tblEventType.FkEventTypeClassificationId != (int)Ixnerix.Common.Constants.EventTypeClassification.DAILY_MESSAGE).ToList();

            //for wish functionality
            List<tblSchemaUsers> wishList = SchemaManager.Instance.ListUsersForSchema(schema.pkId);

            //adding non certain events for users (the wishes)
            if (includeWishes)
            {
                List<string> schemaUserIds = new List<string>(); //all users on the schema

                if (wishList != null && wishList.Any())
                {
                    foreach (var item in wishList)
                    {
                        // These are the users on the schema. Available events are added as wishes
                        // only when they belong to one of them.
                        schemaUserIds.Add(item.tblUsers.pkId);
                    }
                }
                //now we need to go through each event, and look if we have that user
                foreach (var item in avalibleEventList)
                {
                    // The bounds use the raw startdate string, not the Monday-aligned startDate,
                    // and both are strict. With days 7 and a Wednesday input, only events starting
                    // after Wednesday 00:00 and before the next Wednesday are added.
                    if (item.dateStart > DateTime.Parse(startdate))
                        if (item.dateStart < (DateTime.Parse(startdate).AddDays(days)))
                            if (schemaUserIds.Contains(item.FkUserId))
                                resultEventData.Add(item);
                }
            }


            //Prepare to save dates
            List<DateTime> selectedDates = new List<DateTime>();
            DateTime tempDate = startDate; //create a temporary date that is increased the while loop

            // Because this is a do-while, at least one date is always added. Days 0 gives one
            // entry, and days 7 gives eight because endDate is included.
            do
            {
                selectedDates.Add(tempDate);
                tempDate = tempDate.AddDays(1);
            } while (tempDate <= endDate);


            foreach (string userId in CurrentState.SelectedUsers)
            {
                // A bare placeholder event carrying only the user id makes each selected user
                // appear as a row even with no events.
                if (resultEventData.Count(e => e.tblUsers.pkId == userId) == 0)
                {
                    resultEventData.Add(new tblEvent()
                    {
                        tblUsers = new tblUsers()
                        {
                            pkId = userId
                        }
                    });
                }
            }


            //Create users list
            if (wishList != null && wishList.Any())
                wishList = wishList.FindAll(e => e.tblSchemaUserOrder.FirstOrDefault() != null); //get users without order from "remaining"

            // If no schema user has an order entry, the full schema user list is reloaded instead.
            if (wishList == null || !wishList.Any()) wishList = SchemaManager.Instance.ListUsersForSchema(schema.pkId); //we fill with all users, if we didn't have any ordered user.

            //We need to load in the wanted users. Then we need to count their orders, to be able to fill the user list.
            List<tblSchemaUsers> adminList = new List<tblSchemaUsers>();

            foreach (var item in wishList)
            {
                // Inactive users are excluded from the list used for sort order and placeholders.
                if (item.tblUsers.IsActive)
                    adminList.Add(item);
            }

            wishList = adminList;

            // For each schema user, this takes the order entry set by the current user and drops
            // users without one. The rest are sorted ascending by SortOrder into id, name and
            // order rows.
            var sortOrderList = (from a in (from i in wishList select new { wishList = i, tblSchemaUserOrder = i.tblSchemaUserOrder.FirstOrDefault(e => e.fkUserId == ((tblUsers)CurrentUser.User).pkId) }).Where(a => a.tblSchemaUserOrder != null) orderby a.tblSchemaUserOrder.SortOrder select new UserSortOrder { sortOrder = a.tblSchemaUserOrder.SortOrder, userId = a.tblSchemaUserOrder.tblSchemaUsers.tblUsers.pkId, FirstName=a.tblSchemaUserOrder.tblSchemaUsers.tblUsers.FirstName }).ToList();


            var wishListIds = wishList.Select(e => e.tblUsers.pkId).Distinct().ToList();
            foreach (var usersId in wishListIds)
            {
                // Schema users without any event get a placeholder row only when the schema has
                // ShowStaffWithoutEvents switched on.
                if (resultEventData.Count(e => e.tblUsers.pkId == usersId) == 0 && schema.ShowStaffWithoutEvents)
                {
                    resultEventData.Add(new tblEvent()
                    {
                        tblUsers = new tblUsers()
                        {
                            pkId = usersId
                        }
                    });
                }
            }

            //If the user isn't an administrator, add that user too.
            if (!userIsAdmin)
            {
                // A non-admin always gets a row for themselves, added whether or not they already
                // have events.
                resultEventData.Add(new tblEvent()
                {
                    tblUsers = new tblUsers()
                    {
                        pkId = ((tblUsers)CurrentUser.User).pkId
                    }
                });
            }

            //fulhack för att det av någon anledning filtrerdes bort events i agendan när man inte hade delegering som planerare.
            var user = um.RetriveUser(((tblUsers)CurrentUser.User).pkId, true);
            // These are the employee groups the user belongs to and the schema administrators of
            // the user's own group, used to shape userList below.
            var UserGroup = SchemaManager.Instance.GetEmployeeGroupIdByUser(user.pkId);
            var schemaAdmins = SchemaManager.Instance.GetEmployeeGroupSchemaAdmins(user.FkEmployeeGroup);

            List<tblUsers> userList = new List<tblUsers>();

            // Schedulers with groups get only company users in those groups, with the full company
            // list fetched once per group. Everyone else gets the whole company.
            if (user.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.Scheduler && UserGroup != null && UserGroup.Any())
            {
                foreach (var userGroup in UserGroup)
                {
                    userList.AddRange(um.GetUserAllListFromCompanyId(CurrentUser.CompanyId, "").FindAll(e => e.tblEmployeeGroup != null && e.tblEmployeeGroup.pkId == userGroup.fkEmployeeGroupId));
                }
            }
            else
            {
                userList = um.GetUserAllListFromCompanyId(CurrentUser.CompanyId, "");
            }
            if (userList != null && userList.Any())
            {
                // Plain users with group schema admins lose the inactive users, and those admins
                // are appended.
                if (user.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.User && schemaAdmins != null && schemaAdmins.Any())
                {
                    userList = userList.FindAll(u => u.IsActive);
                    userList.AddRange(schemaAdmins.Select(admin => um.RetriveUser(admin.fkUserId, true)));
                }
            }
            // When the schema only displays the current user's events, a plain user is narrowed to
            // themselves in both the user list and eventData.
            if (user.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.User && CurrentState.CurrentSchema.OnlyDisplayCurrentUserEvents)
            {
                userList = userList.Where(u => u.pkId == ((tblUsers)CurrentUser.User).pkId).ToList();
                eventData = eventData.Where(e => e.FkUserId == ((tblUsers)CurrentUser.User).pkId).ToList();
            }
            // Placeholder events always carry a user, but real events might not, so null users are
            // filtered out before the list is projected.
            var users = resultEventData.Select(e => e.tblUsers).Where(x => x != null).Distinct();

            //Need to store earliest and latest activities for show earlier/later buttons
            double earliestMinutesFromMidnight = 0;
            double latestMinutesFromStart = 0;
            var minimumEventDate = startDate;
            var maximumEventDate = startDate;
            // The defaults stay at startDate and zero minutes unless the single-day branch below
            // finds events.
            var earliestEventStartHour = startDate;

            if (days == 0)
            {
                if (eventData.Any())
                {
                    minimumEventDate = eventData.Min(e => e.WorkStartDateTime);
                    maximumEventDate = eventData.Max(e => e.WorkEndDateTime);
                    // For example, an earliest start at 07:30 gives 450 minutes. The latest end is
                    // measured from the start day's midnight, so an end at 02:00 on the next day
                    // gives 120 plus 1440, which is 1560.
                    earliestMinutesFromMidnight = minimumEventDate.TimeOfDay.TotalMinutes;

                    //Some schemas need an end time later than 24:00
                    if (maximumEventDate.Date > minimumEventDate.Date)
                        latestMinutesFromStart = maximumEventDate.TimeOfDay.TotalMinutes+1440;
                    else
                        latestMinutesFromStart = maximumEventDate.TimeOfDay.TotalMinutes;
                }
            }

            if (days == 0)
            {
                // Only the day view splits each event into one-day pieces. The split runs after
                // the min and max are taken, so those use the unsplit times.
                var newEventData = new List<tblEvent>();
                foreach (var e in eventData)
                {
                    newEventData.AddRange(e.SplitEventForOneDay());
                }
                eventData = newEventData;
            }

            // The three pseudo-user entries have empty names and fixed type markers so the client
            // can tell them apart from real users of type _user.
            var returnVal2 = new
            {
                isLoggedIn = HttpContext.Current.Request.IsAuthenticated,
                date = startDate.ToString("yyyy-MM-dd") + " - " + endDate.ToString("yyyy-MM-dd"),
                eventDate = startDate.ToString("yyyy-MM-dd"),
                eventDateEnd = endDate.ToString("yyyy-MM-dd"),
                staffStatus = staffStatus,
                jobRequestUser = new
                {
                    id = CurrentCompany.CurrentRequestJobbUser(),
                    firstName = "",
                    lastName = "",
                    type = "__RequestJobbUser",
                    imageId = "",
                },
                staffNeedsUser = new
                {
                    id = CurrentCompany.CurrentStaffNeedsUser(),
                    firstName = "",
                    lastName = "",
                    type = "__StaffNeedsUser",
                    imageId = "",
                },
                staffNeedUserDynamic = new
                {
                    id = CurrentCompany.CurrentStaffNeedsDynamicUser(),
                    firstName = "",
                    lastName = "",
                    type = "__StaffNeedsDynamicUser",
                    imageId = "",
                },
                users = users.Select(e => new
                {
                    id = e.pkId,
                    firstName = e.FirstName,
                    lastName = e.LastName,
                    type="_user"
                }),
                other = new object() { },
                events = staffNeedsEventList.Select(evList => new { uid = evList.tblUsers.pkId, id = evList.pkId, d = evList.dateStart.ToString("yyyy-MM-dd"), c = evList.tblSchema.name, imgLink = GetLink(evList, false, imageLinkStyle), l = evList.tblEventType.DisplayDateLableAndName, h = 0, eE = evList.tblEventType.TimeEnd, eL = string.Join(", ", evList.tblEventType.tblEventTypeCompetence.Where(c => c.requiresCompetence).Select(c => c.tblCompetence.competenceName)), eS = evList.tblEventType.TimeStart, cpa = string.Join(", ", evList.tblEventType.tblEventTypeCompetence.Select(c => c.tblCompetence.competenceName)) })
                    .GroupBy(evList => new { evList.uid, evList.id, evList.d, evList.c, evList.imgLink, evList.l, evList.h, evList.eE, evList.eL, evList.eS, evList.cpa }).Select(needGroup => new
                {
                    uid = needGroup.Key.uid,
                    id = needGroup.Key.id,
                    d = needGroup.Key.d,
                    c = needGroup.Key.c,
                    imgLink = needGroup.Key.imgLink,
                    l = needGroup.Key.l,
                    h = needGroup.Key.h,
                    start = needGroup.Key.eS,
                    end = needGroup.Key.eE
                }),
                sortOrder = sortOrderList,
                messages = messageData.Select(m => new { id = m.pkId, d = m.date.ToString("yyyy-MM-dd"), message = m.message })

            };

            // The grouping on all projected fields collapses staff-need rows whose projections are
            // identical. The competence strings are part of the key but are left out of the
            // output.
            return returnVal2;
        }
        // This is reached when startdate cannot be parsed as a date.
        return null;
    }
}
