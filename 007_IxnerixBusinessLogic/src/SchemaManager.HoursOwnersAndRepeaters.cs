/*
 * Checks whether adding or changing an event would push a schema day's booked time past the
 * schema's daily maximum, and formats that day's total as hours and minutes. AllowShemaHours loads
 * the schema and the day's events and asks GetDateHours for the existing total. It then adjusts
 * that total for the event being created or edited and compares it with MaxHoursDay. GetDateHours
 * adds up three minute totals: ordinary staff, staff-need placeholders and work requests, each
 * reduced by absence minutes. The last two count only when the schema's MHD flags include them.
 * The Current*User helpers resolve system user ids per company and keep them in
 * HttpContext.Current.Items for the request, and the remaining members clear cache entries before
 * passing owner and repeater writes to the data layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using System.Transactions;
using System.Web;
using Ixnerix.MessageSystem;
using Ixnerix.Common;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        /// <summary>
        /// Returns false only when MaxHoursDay is above zero and the computed total is larger, so a
        /// zero maximum never blocks. date is read with DateTime.Parse and the time strings with
        /// TimeSpan.Parse, so malformed text throws.
        /// </summary>
        public static bool AllowShemaHours(string date, string eventInfoTimeEnd, string eventInfoTimeStart, string eventInfoUserId, int eventInfoBreakMin,
           tblEvent cEvent = null, bool fromNeed = false, string schemaId = "", string companyId = "")
        {
            tblUsers selectedUser = (new UserManger()).RetriveUser(eventInfoUserId, true);
            tblCompany currentCompany = CompanyManager.Instance.GetCompanyById(companyId);

            // The new tblSchema is replaced at once by the schema loaded for schemaId and
            // companyId.
            tblSchema currentSchema = new tblSchema();
            currentSchema = SchemaManager.Instance.GetSchema(schemaId, companyId);
            // These two flags decide whether staff-need minutes and work-request minutes count
            // toward the day's total.
            bool staffNeeds = currentSchema.MHDIncludeNeeds;
            bool workRequest = currentSchema.MHDIncludeWorkRequest;

            //Get all events for the viewed schema and date            
            List<tblEvent> eventData = SchemaManager.Instance.GetEventsFromDateIdAndCompanyAndSchemaType(DateTime.Parse(date), DateTime.Parse(date), companyId,(int)SchemaType.Normal).ToList();
            TimeSpan diffMinutes = new TimeSpan();
            TimeSpan totalTime = new TimeSpan();
            // MaxHoursDay is read as hours, e.g. 8 becomes 08:00:00; zero disables the check at
            // the end.
            TimeSpan maxHoursPerDay = TimeSpan.FromHours(double.Parse(currentSchema.MaxHoursDay.ToString()));

            // When the event comes from a staff need, the original need event is dropped from the
            // list so its minutes are not counted next to the event replacing it. cEvent must be
            // non-null on this path.
            if (fromNeed)
            {
                tblEvent currNeed = eventData.FirstOrDefault(x => x.pkId == cEvent.fkOriginalNeedEventId);

                eventData.Remove(currNeed);
            }

            // displayOnSchema is false here, so the result is "h:mm" or "0" with no " / max"
            // suffix.
            string dateHours = GetDateHours(eventData, DateTime.Parse(date), false, staffNeeds, workRequest,currentSchema,currentCompany);
            // "0" is what GetDateHours returns for a zero or negative total; turning it into
            // "00:00" lets the split always yield two parts. Example: "9:05" gives hours 9 and
            // minutes 5.
            if (dateHours == "0")
                dateHours = "00:00";
            string[] parts = dateHours.Split(':');
            int hours = int.Parse(parts[0]);
            int minutes = int.Parse(parts[1]);

            // An event that already has a pkId takes the edit/split path; a new event is measured
            // from the submitted form times instead.
            if (cEvent != null && cEvent.pkId != null) //Edit/Split -form
            {
                tblEvent currentEvent = eventData.FirstOrDefault(x => x.pkId == cEvent.pkId);

                // The day's sum only covers events whose dateStart falls on this date, so when
                // this event's start differs, its worked span minus the event type's break is
                // added here.
                if (DateTime.Parse(date) != cEvent.dateStart)
                {
                    diffMinutes = cEvent.WorkEndDateTime - cEvent.WorkStartDateTime;
                    tblEventType currentEventType = new tblEventType();
                    currentEventType = cEvent.tblEventType;
                    if (currentEventType != null)
                    {
                        if (currentEventType.BreakInMinutes != null && currentEventType.BreakInMinutes > 0)
                        {
                            diffMinutes = diffMinutes.Subtract(TimeSpan.FromMinutes(double.Parse(currentEventType.BreakInMinutes.ToString())));
                        }
                    }
                    
                    // "h" is the hours component only, so whole days in a span of 24 hours or more
                    // are not carried. Example: 7h30 becomes "7:30", adding 7 to hours and 30 to
                    // minutes.
                    string[] diffHourAndMinuts = diffMinutes.ToString(@"h\:mm").Split(':');

                    hours += int.Parse(diffHourAndMinuts[0]);
                    // minutes may now exceed 59; the TimeSpan arithmetic below carries the surplus
                    // into hours.
                    minutes += int.Parse(diffHourAndMinuts[1]);
                }

                // currentEvent is the stored copy of the event in the day's list, and comparing it
                // with cEvent tells an edit apart from a split.
                if(currentEvent != null)
                {
                    // A change in start, end or break counts as an edit. The total is then shifted
                    // by the difference between the old and new event types' TimeUnit, not by the
                    // changed times themselves.
                    if (currentEvent.WorkStartDateTime != cEvent.WorkStartDateTime
                        || currentEvent.WorkEndDateTime != cEvent.WorkEndDateTime 
                        || (currentEvent.tblEventType.BreakInMinutes != cEvent.tblEventType.BreakInMinutes)) //Edit event
                    {
                        // TimeUnit is taken as minutes. Example: old 480, new 540 takes the first
                        // branch and adds 60 minutes.
                        TimeSpan oldSpan = TimeSpan.FromMinutes(double.Parse(currentEvent.tblEventType.TimeUnit.ToString()));
                        TimeSpan newSpan = TimeSpan.FromMinutes(double.Parse(cEvent.tblEventType.TimeUnit.ToString())); 

                        // Both branches come down to total plus (new minus old); equal units
                        // subtract zero.
                        if (oldSpan < newSpan)
                        {
                            diffMinutes = newSpan - oldSpan;
                            totalTime = (TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes)).Add(diffMinutes);
                        }
                        else
                        {
                            diffMinutes = oldSpan - newSpan;
                            totalTime = (TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes)).Subtract(diffMinutes);
                        }
                    }
                    else //Split event
                    {
                        // With unchanged times the event's minutes are already part of the day's
                        // sum, so nothing is added.
                        totalTime = TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes);
                    }
                }
                else
                {
                    // The event is not in this day's list, so the total is the day's sum plus any
                    // span added above for another start date.
                    totalTime = TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes);
                }
            }
            else
            {
                // New event: length is end minus start minus break, e.g. 08:00 to 16:30 with a
                // 30-minute break gives 8:00.
                TimeSpan ts = TimeSpan.Parse(eventInfoTimeEnd) - TimeSpan.Parse(eventInfoTimeStart) - TimeSpan.FromMinutes(double.Parse(eventInfoBreakMin.ToString()));
                // Equal start and end are treated as a full 24-hour shift, and in that case the
                // break is not subtracted.
                if (TimeSpan.Parse(eventInfoTimeEnd) == TimeSpan.Parse(eventInfoTimeStart))
                    ts = TimeSpan.FromHours(24);

               
                // A new event for the dynamic staff-need user, when needs are excluded, or for the
                // request-job user, when work requests are excluded, adds nothing. These users are
                // matched by UserName here, not by the per-company ids used elsewhere.
                if (selectedUser.UserName == "__StaffNeedsDynamicUser" && !staffNeeds)
                {
                    totalTime = TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes);
                }
                else if (selectedUser.UserName == "__RequestJobbUser" && !workRequest)
                {
                    totalTime = TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes);
                }
                else
                {
                    // The new event's span is added to the existing hours and minutes.
                    totalTime = TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes).Add(ts);
                }
                
            }
            // Events created from a repeater item also add their event type's TimeUnit on top of
            // whatever was computed above.
            if (cEvent != null && !string.IsNullOrEmpty(cEvent.fkSchemaRepeaterItemId))
            {
                totalTime = totalTime + TimeSpan.FromMinutes(double.Parse(cEvent.tblEventType.TimeUnit.ToString()));
            }
            // A DEJOUR event zeroes the whole total, including the existing day's minutes, so it
            // always passes the limit.
            if (cEvent != null && cEvent.tblEventType != null && cEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.DEJOUR)
            {
                totalTime = TimeSpan.Zero;
            }

            // Only exceeding the limit fails: with a maximum of 8 hours, 8:00 passes and 8:01
            // returns false.
            if (maxHoursPerDay > TimeSpan.Zero && maxHoursPerDay < totalTime)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Returns the day's total as "h:mm", "0" for zero or negative totals, and with
        /// displayOnSchema and a positive maximum appends it, e.g. "7:30 / 8:00".
        /// </summary>
        public static string GetDateHours(List<tblEvent> eventData, DateTime date, bool displayOnSchema, bool staffNeeds, bool workRequest, tblSchema currentSchema, tblCompany currentCompany)
        {


            // Ordinary users' minutes always count; the staffNeeds flag also changes which
            // need-derived events that sum leaves out.
            int totalDateTimeUnit = GetUsersShemaMinutesOnDate(eventData, date, staffNeeds, currentSchema, currentCompany);
            // The staff-need and work-request totals are always computed, which resolves or
            // creates the system users, even when the flags below leave them out.
            int totalStaffNeedsTimeUnit = GetStaffNeedsMinutesOnDate(eventData, date, currentSchema.pkId, currentCompany.pkId);
            int totalWorkRequestTimeUnit = GetWorkRequestMinutesOnDate(eventData, date, currentSchema.pkId, currentCompany.pkId);

            int total = totalDateTimeUnit;

            if (staffNeeds)
            {
                total += totalStaffNeedsTimeUnit;
            }

            if (workRequest)
            {
                total += totalWorkRequestTimeUnit;
            }

                string displayHours = GetDisplayHoursAndMinutes(total);

            if (string.IsNullOrEmpty(displayHours))
                displayHours = "0";

            if (displayOnSchema && currentSchema.MaxHoursDay > 0)
            {
                TimeSpan t = TimeSpan.FromHours(double.Parse(currentSchema.MaxHoursDay.ToString()));
                // The maximum goes through minutes rounded to whole numbers into the same format,
                // e.g. 8 hours gives 480 and then "8:00".
                string maxHoursPerDay = GetDisplayHoursAndMinutes(Convert.ToInt32(Math.Round(Convert.ToDouble(t.TotalMinutes.ToString()))));
                displayHours = displayHours + " / " + maxHoursPerDay;
                
            }

            return displayHours;
        }

        /// <summary>
        /// Sums event-type TimeUnit for this date and schema over NORMAL_EVENT, DEJOUR and JOUR
        /// events whose Body is not "rjob" and whose owner is not a system user, minus the absence
        /// minutes of the matching events. The result can be negative when absences outweigh
        /// events.
        /// </summary>
        private static int GetUsersShemaMinutesOnDate(List<tblEvent> eventData, DateTime date, bool staffNeeds, tblSchema currentSchema, tblCompany currentCompany)
        {

            int totalEventUnit = 0;
            int totalAbsenceUnit = 0;
            // With staff needs included, events carrying fkOriginalNeedEventId are also left out
            // of the event sum. The absence sum is the same in both branches and excludes only the
            // repeater user.
            if (staffNeeds)
            {
                 // date must be a bare date, since it is compared with dateStart.Date. Each
                 // matching event needs a non-null tblEventType. The user lookups run for every
                 // event, but after the first call they read the request cache.
                 totalEventUnit = eventData.Where(e => e.dateStart.Date == date && e.Body != "rjob" && e.FkSchemaId == currentSchema.pkId && e.FkUserId != CurrentRepeaterUser(currentCompany.pkId) 
                 && e.FkUserId != CurrentStaffNeedsDynamicUser(currentCompany.pkId) && e.FkUserId != CurrentStaffNeedsUser(currentCompany.pkId) && e.fkOriginalNeedEventId == null
                 && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.DEJOUR || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.JOUR)).Sum(x => x.tblEventType.TimeUnit);

                totalAbsenceUnit = eventData.Where(e => (e.Absence != null && e.Absence.isSet) && 
                    e.dateStart.Date == date && e.Body != "rjob" 
                && e.FkSchemaId == currentSchema.pkId && e.FkUserId != CurrentRepeaterUser(currentCompany.pkId) 
                                                    && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.DEJOUR || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.JOUR)).Sum(x => x.Absence.minutes);
            }
            else
            {
                totalEventUnit = eventData.Where(e => e.dateStart.Date == date && e.Body != "rjob" && e.FkSchemaId == currentSchema.pkId && e.FkUserId != CurrentRepeaterUser(currentCompany.pkId)
                 && e.FkUserId != CurrentStaffNeedsDynamicUser(currentCompany.pkId) && e.FkUserId != CurrentStaffNeedsUser(currentCompany.pkId)
                 && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.DEJOUR || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.JOUR)).Sum(x => x.tblEventType.TimeUnit);

                totalAbsenceUnit = eventData.Where(e => (e.Absence != null && e.Absence.isSet) &&
                    e.dateStart.Date == date && e.Body != "rjob"
                && e.FkSchemaId == currentSchema.pkId && e.FkUserId != CurrentRepeaterUser(currentCompany.pkId)
                                                    && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.DEJOUR || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.JOUR)).Sum(x => x.Absence.minutes);
            }

            return totalEventUnit - totalAbsenceUnit;
        }

        /// <summary>
        /// Staff-need minutes: events owned by either staff-need system user, of any
        /// classification, except "rjob" bodies, minus their absence minutes.
        /// </summary>
        private static int GetStaffNeedsMinutesOnDate(List<tblEvent> eventData, DateTime date, string targetSchemaPkId, string targetCompanyPkId)
        {
            int totalEventUnit = eventData.Where(e => e.dateStart.Date == date && e.Body != "rjob" && e.FkSchemaId == targetSchemaPkId && (e.FkUserId == CurrentStaffNeedsDynamicUser(targetCompanyPkId) || e.FkUserId == CurrentStaffNeedsUser(targetCompanyPkId))).Sum(x => x.tblEventType.TimeUnit);

            int totalAbsneceUnit = eventData.Where(e => e.Absence != null && e.Absence.isSet && (e.dateStart.Date == date && e.Body != "rjob" && e.FkSchemaId == targetSchemaPkId && (e.FkUserId == CurrentStaffNeedsDynamicUser(targetCompanyPkId) || e.FkUserId == CurrentStaffNeedsUser(targetCompanyPkId)))).Sum(x => x.Absence.minutes);

            return totalEventUnit - totalAbsneceUnit;
        }

        /// <summary>
        /// Work-request minutes: events owned by the request-job user or whose Body is "rjob".
        /// These are the events the other sums exclude, so an "rjob" event is counted only here.
        /// </summary>
        private static int GetWorkRequestMinutesOnDate(List<tblEvent> eventData, DateTime date, string targetSchemaPkId, string targetCompanyPkId)
        {
            int totalEventUnit = eventData.Where(e => e.dateStart.Date == date && e.FkSchemaId == targetSchemaPkId && (e.FkUserId == CurrentRequestJobbUser(targetCompanyPkId) || e.Body == "rjob")).Sum(x => x.tblEventType.TimeUnit);

            int totalAbsenceUnit = eventData.Where(e => (e.Absence != null && e.Absence.isSet) && e.dateStart.Date == date && e.FkSchemaId == targetSchemaPkId && (e.FkUserId == CurrentRequestJobbUser(targetCompanyPkId) || e.Body == "rjob")).Sum(x => x.Absence.minutes);

            return totalEventUnit - totalAbsenceUnit;
        }

        /// <summary>
        /// Returns the id of the company's "__StaffNeedsUser", cached under its own key in
        /// HttpContext.Current.Items, so a live HTTP request is required. If the user is missing it
        /// is created and then read back. When creation or the read-back fails, null is stored, and
        /// because a stored null reads the same as a missing key, the next call in the request
        /// tries again.
        /// </summary>
        public static string CurrentStaffNeedsUser(string companyId)
        {
            string currentUserId = HttpContext.Current.Items["CurrentStaffNeedsUser"] as string;
            
            if (currentUserId == null)
            {
                UserManger userManger = new UserManger();

                tblUsers user = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault(u => u.UserName == "__StaffNeedsUser");

                if (user == null)
                {
                    tblUsers newUser = new tblUsers();

                    // The system user gets level -1, stays active for 100 years and has a random
                    // GUID string as its password.
                    newUser.ActiveToDate = DateTime.Today.AddYears(100);
                    newUser.UserLevel = -1;
                    newUser.UserName = "__StaffNeedsUser";
                    newUser.Password = Guid.NewGuid().ToString();
                    newUser.tblCompany = new tblCompany { pkId = companyId };
                    // The new user borrows the employee group of the company's first system user,
                    // if there is one.
                    var tempUser = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault();

                    if (tempUser != null)
                    {
                        newUser.tblEmployeeGroup = new tblEmployeeGroup { pkId = tempUser.FkEmployeeGroup };
                    }

                    // One extended-profile row with its own GUID key is attached before saving.
                    newUser.tblUsersExtended.Add(new tblUsersExtended { pkId = Guid.NewGuid().ToString() });

                    if (userManger.CreateUser(newUser, companyId))
                    {
                        // The id is read back by user name after saving instead of being taken
                        // from newUser.
                        tblUsers user2 = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault(u => u.UserName == "__StaffNeedsUser");

                        if (user2 != null)
                        {
                            currentUserId = user2.pkId;
                        }
                    }
                }
                else
                {
                    currentUserId = user.pkId;
                }

                HttpContext.Current.Items["CurrentStaffNeedsUser"] = currentUserId;
            }

            return currentUserId;
        }

        /// <summary>
        /// Same lookup-or-create routine as CurrentStaffNeedsUser, for "__StaffNeedsDynamicUser"
        /// under a separate cache key.
        /// </summary>
        public static string CurrentStaffNeedsDynamicUser(string companyId)
        {
            string currentUserId = HttpContext.Current.Items["CurrentStaffNeedsDynamicUser"] as string;

            if (currentUserId == null)
            {
                UserManger userManger = new UserManger();
                tblUsers user = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault(u => u.UserName == "__StaffNeedsDynamicUser");
                if (user == null)
                {
                    tblUsers newUser = new tblUsers();
                    newUser.ActiveToDate = DateTime.Today.AddYears(100);
                    newUser.UserLevel = -1;
                    newUser.UserName = "__StaffNeedsDynamicUser";
                    newUser.Password = Guid.NewGuid().ToString();
                    newUser.tblCompany = new tblCompany { pkId = companyId };
                    var tempUser = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault();
                    if (tempUser != null)
                    {
                        newUser.tblEmployeeGroup = new tblEmployeeGroup { pkId = tempUser.FkEmployeeGroup };
                    }

                    newUser.tblUsersExtended.Add(new tblUsersExtended { pkId = Guid.NewGuid().ToString() });
                    if (userManger.CreateUser(newUser, companyId))
                    {
                        tblUsers user2 = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault(u => u.UserName == "__StaffNeedsDynamicUser");
                        if (user2 != null)
                        {
                            currentUserId = user2.pkId;
                        }
                    }
                }
                else
                {
                    currentUserId = user.pkId;
                }

                HttpContext.Current.Items["CurrentStaffNeedsDynamicUser"] = currentUserId;
            }

            return currentUserId;
        }

        /// <summary>
        /// Only looks up "__RepeaterUser" and never creates it. When it is absent, null is cached,
        /// which the next call treats as a miss and queries again.
        /// </summary>
        public static string CurrentRepeaterUser(string companyId)
        {
            string currentUserId = HttpContext.Current.Items["CurrentRepeaterUser"] as string;

            if (currentUserId == null)
            {
                UserManger userManger = new UserManger();
                tblUsers user = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault(u => u.UserName == "__RepeaterUser");
                if (user != null)
                {
                    currentUserId = user.pkId;
                }

                HttpContext.Current.Items["CurrentRepeaterUser"] = currentUserId;
            }

            return currentUserId;
        }

        /// <summary>
        /// Lookup-only counterpart for "__RequestJobbUser", with the same null behaviour as
        /// CurrentRepeaterUser.
        /// </summary>
        public static string CurrentRequestJobbUser(string companyId)
        {
            string currentUserId = HttpContext.Current.Items["CurrentRequestJobbUser"] as string;

            if (currentUserId == null)
            {
                UserManger userManger = new UserManger();
                tblUsers user = userManger.RetriveSystemUserFromCompanyId(companyId).FirstOrDefault(u => u.UserName == "__RequestJobbUser");
                if (user != null)
                {
                    currentUserId = user.pkId;
                }

                HttpContext.Current.Items["CurrentRequestJobbUser"] = currentUserId;
            }

            return currentUserId;
        }

        /// <summary>
        /// Formats positive minutes as hours:minutes without wrapping at 24, e.g. 1505 gives
        /// "25:05" and 60 gives "1:00". Zero, negative input or any exception caught below all
        /// yield "".
        /// </summary>
        public static string GetDisplayHoursAndMinutes(int timeInMinutes)
        {
            try
            {
                var mm = 0;
                var hh = 0;

                if (timeInMinutes > 0)
                {
                    hh = timeInMinutes / 60;
                    mm = timeInMinutes % 60;

                    if (mm > 0)
                    {
                        // "0#" pads minutes to two digits, so 5 prints as "05".
                        return string.Format("{0}:{1}", hh, mm.ToString("0#"));
                    }
                    return string.Format("{0}:00", hh);
                }
            }
            catch
            { }


            return "";
        }



        #region SchemaOwner

        /// <summary>
        /// Removes the per-schema owner caches and the per-user owned-schema caches so the next
        /// read reloads them from the database. Call this before any change to a schema's owners.
        /// </summary>
        void ClearCache(string schemaId)
        {
            CacheManager.DeleteCache("GetOwnersFromSchemaId_" + schemaId);
            CacheManager.DeleteCache("GetOwnerStatusFromSchemaId_" + schemaId);
            // Owned-schema lists are keyed by user id, not schema id, so every user's entry is
            // dropped by prefix, because any of them may contain this schema.
            CacheManager.DeleteCacheStartsWith("GetSchemasOwnedByUserId_");
        }

        /// <summary>
        /// Read-through cache: the stored list is returned when present, otherwise it is loaded
        /// from SchemaOwnerMappingDB and stored under the schema-specific key.
        /// </summary>
        public List<tblSchemaOwnerMapping> GetOwnersFromSchemaId(string schemaId)
        {
            string key = "GetOwnersFromSchemaId_" + schemaId;

            List<tblSchemaOwnerMapping> list = CacheManager.RetriveCache(key) as List<tblSchemaOwnerMapping>;
            if (list == null)
            {
                list = SchemaOwnerMappingDB.Instance.GetOwnersFromSchemaId(schemaId);
                CacheManager.CreateCache(key, list);
            }
            return list;
        }

        /// <summary>
        /// Same read-through pattern keyed by user id; ClearCache removes these entries by prefix.
        /// </summary>
        public List<tblSchemaOwnerMapping> GetSchemasOwnedByUserId(string userId)
        {
            string key = "GetSchemasOwnedByUserId_" + userId;

            List<tblSchemaOwnerMapping> list = CacheManager.RetriveCache(key) as List<tblSchemaOwnerMapping>;
            if (list == null)
            {
                list = SchemaOwnerMappingDB.Instance.GetSchemasOwnedByUserId(userId);
                CacheManager.CreateCache(key, list);
            }
            return list;
        }

        public List<tblSchemaOwnerMapping> GetOwnerStatusFromSchemaId(string schemaId)
        {
            string key = "GetOwnerStatusFromSchemaId_" + schemaId;

            List<tblSchemaOwnerMapping> list = CacheManager.RetriveCache(key) as List<tblSchemaOwnerMapping>;
            if (list == null)
            {
                list = SchemaOwnerMappingDB.Instance.GetOwnerStatusFromSchemaId(schemaId);
                CacheManager.CreateCache(key, list);
            }
            return list;
        }

        /// <summary>
        /// The cache is cleared before the write, and the parallel permission arrays are passed
        /// through unchanged to the data layer.
        /// </summary>
        public bool CreateSchemaOwner(string schemaId, string[] userIds, string[] userSchemaOwner, string[] userIdEconomy, string[] userStaffSeeOnly, string[] userStaffNeedsQueue, string[] userStaffNeedsOnly, string[] userChangeOwnEvent, string[] userRecieveAbsenceMsg, string[] userMoveOwnEventToNeeds, string[] userCanSplitOwnEvents)
        {
            ClearCache(schemaId);
            return SchemaOwnerMappingDB.Instance.CreateSchemaOwner(schemaId, userIds, userSchemaOwner, userIdEconomy, userStaffSeeOnly, userStaffNeedsQueue, userStaffNeedsOnly,userChangeOwnEvent,userRecieveAbsenceMsg, userMoveOwnEventToNeeds,userCanSplitOwnEvents);
        }

        public bool DeleteSchemaOwner(string schemaId)
        {
            ClearCache(schemaId);
            return SchemaOwnerMappingDB.Instance.DeleteSchemaOwner(schemaId);
        }

        #endregion

        #region SchemaRepeaterActivation

        /// <summary>
        /// Only the repeater id is known here, so the repeater cache entries of every schema are
        /// removed by prefix.
        /// </summary>
        public bool ActivateSchemaRepeater(string schemaRepeaterId, DateTime activatedDate)
        {
            CacheManager.DeleteCacheStartsWith("GetSchemaRepeaterFromSchemaId_file_");
            return SchemaRepeaterActivationDB.Instance.ActivateSchemaRepeater(schemaRepeaterId, activatedDate);
        }

        

        /// <summary>
        /// Not cached; each call reads the count from the database.
        /// </summary>
        public int GetCountOfActivatedSchemaRepeater(string schemaRepeaterId, DateTime activatedDate)
        {
            return SchemaRepeaterActivationDB.Instance.GetCountOfActivatedSchemaRepeater(schemaRepeaterId, activatedDate);
        }

        public bool DeleteSchemaRepeaterActivation(string schemaRepeaterId)
        {
            CacheManager.DeleteCacheStartsWith("GetSchemaRepeaterFromSchemaId_file_");
            return SchemaRepeaterActivationDB.Instance.DeleteSchemaRepeaterActivation(schemaRepeaterId);
        }

        #endregion

        #region SchemaRepeater

        public bool UpdateSchemaRepeater(tblSchemaRepeater srToUpdate)
        {
            CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + srToUpdate.FkSchemaId);
            return SchemaRepeaterDB.Instance.UpdateSchemaRepeater(srToUpdate);
        }

        /// <summary>
        /// Same as UpdateSchemaRepeater but also calls DeleteCacheEvent with an empty string, so
        /// cached events are dropped as well.
        /// </summary>
        public bool UpdateSchemaRepeaterAndDeleteCache(tblSchemaRepeater srToUpdate)
        {
            CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + srToUpdate.FkSchemaId);
            SchemaManager.Instance.DeleteCacheEvent("");
            return SchemaRepeaterDB.Instance.UpdateSchemaRepeater(srToUpdate);
        }

        public bool CreateSchemaRepeater(tblSchemaRepeater newSchemaRepeater, ref string pkId)
        {
            CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + newSchemaRepeater.FkSchemaId);
            return SchemaRepeaterDB.Instance.CreateSchemaRepeater(newSchemaRepeater, ref pkId);
        }

        /// <summary>
        /// A null pkId means the repeater is new. In that case the ref pkId receives the created
        /// id, while an update leaves pkId untouched.
        /// </summary>
        public bool CreateOrUpdateSchemaRepeater(tblSchemaRepeater currSr, ref string pkId)
        {
            if (currSr.pkId == null)
            {
                return CreateSchemaRepeater(currSr, ref pkId);
            }
            else
            {
                return UpdateSchemaRepeater(currSr);
            }
        }

        public bool DeleteSchemaRepeater(tblSchemaRepeater srToDelete)
        {
            // A pkId of "-1" marks a repeater that was never stored, so true is returned without
            // touching the cache or the database.
            if (srToDelete.pkId != "-1")
            {
                CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + srToDelete.FkSchemaId);
                return SchemaRepeaterDB.Instance.DeleteSchemaRepeater(srToDelete);
            }
            return true;
        }

        public bool DeleteSchemaRepeaterAndAllUpcomingEvents(tblSchemaRepeater schemaRepeater, DateTime deleteDate)
        {
            // The "-1" guard matches DeleteSchemaRepeater; removing the repeater and its events
            // from deleteDate onward is handed to EventDB.
            if (schemaRepeater.pkId != "-1")
            {
                CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + schemaRepeater.FkSchemaId);
                return EventDB.Instance.DeleteSchemaRepeaterAndAllUpcomingEvents(schemaRepeater, deleteDate);
            }
            return true;
        }

        public bool ResetRepeatersEvents(tblSchemaRepeater schemaRepeater, DateTime deleteDate)
        {
            if (schemaRepeater.pkId != "-1")
            {
                CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + schemaRepeater.FkSchemaId);
                // Only the repeater's id and deleteDate are passed to EventDB; the same "-1" guard
                // returns true without a reset.
                return EventDB.Instance.ResetRepeatersEvents(schemaRepeater.pkId, deleteDate);
            }
            return true;
        }
        #endregion
    }
}
