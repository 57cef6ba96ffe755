/*
 * Business operations for a scheduling system: creating single events, recording overtime, linking
 * event types to a customer, project or activity, and maintaining event types, holidays, rules,
 * schemas and weekly turnover or cost-goal rows per schema. Reads of holidays, rules and schemas
 * go through the web cache under a key made of a fixed prefix plus the company id, loading from
 * the matching singleton DB class on a miss and storing the result. Writes clear the related cache
 * keys before delegating, so the next read reloads. The current web user supplies the creator or
 * updater id, and many writes return false when there is none. Several methods catch exceptions,
 * log them with their inputs through DBErrorLog, and return false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using System.Transactions;
using System.Security.Principal;
using Ixnerix.BusinessLogic.Administration;


namespace Ixnerix.BusinessLogic
{
    //***********************************
    // SchemaManager
    //***********************************
    public partial class SchemaManager
    {




        





        //***********************************
        // AddEvent
        //***********************************
        private static bool AddEvent(string eventTypeId, string date, string userId, int row, string schemaId, ref string eventId, ref tblEvent newEvent, ref string doubleBookingText, bool isCheckDoubleBooking)
        {
            // Every failure is reported only as false, with doubleBookingText carrying any
            // message, so callers cannot tell a bad date from a clash or an exception.
            try
            {
                // The Today default is never used. If the string is empty or cannot be parsed, the
                // else branch returns false.
                DateTime dDate = DateTime.Today;
                if (!string.IsNullOrEmpty(date) && DateTime.TryParse(date, out dDate))
                {
                    // The body and subject are fixed to "normal" rather than taken from any input.
                    newEvent.Body = "normal";
                    newEvent.Subject = "normal";

                    // Start and end both become midnight of the parsed day, so a value with a time
                    // of day still yields a zero-length, whole-day event.
                    newEvent.dateEnd = dDate.Date;
                    newEvent.dateStart = dDate.Date;



                    // These related entities are stubs holding only a key, which point at existing
                    // rows by id rather than carrying loaded data.
                    newEvent.tblSchema = new tblSchema() { pkId = schemaId };
                    newEvent.tblEventType = new tblEventType() { pkId = eventTypeId };
                    newEvent.tblUsers = new tblUsers() { pkId = userId };

                    // The creator is the logged-in web user. With no web user the cast result is
                    // null, the property access throws, and the catch turns that into false.
                    newEvent.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)Util.RetriveCurrentWebUser()).pkId };

                    newEvent.row = row;

                    // CreateEvent fills eventId and, when it finds a clash, doubleBookingText. Its
                    // result is passed straight back to the caller.
                    return Instance.CreateEvent(newEvent, ref eventId, ref doubleBookingText, isCheckDoubleBooking);

                }
                else
                {
                    // A user-facing message goes out through doubleBookingText, so the caller can
                    // show it the same way as a double-booking message.
                    doubleBookingText = "Datum kunde inte hittas för passet. Prova igen.";
                    return false;
                }

            }
            catch (Exception ex)
            {
                // The label "Event.cs" together with every argument is logged, so the failing call
                // can be traced from the log.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "AddEvent", ex, new object[] { eventTypeId, date, userId, row, schemaId, doubleBookingText, isCheckDoubleBooking });
                return false;
            }
        }








        //***********************************
        // CreateOrUpdateOvertime
        //***********************************
        public static bool CreateOrUpdateOvertime(string pkUserId, string eventId, tblEventClass eventClass)
        {
            try
            {

                // The event is loaded first because its company id decides whether overtime
                // applies. A missing event throws on the next line and ends up as false in the
                // catch.
                tblEvent currEvent = Instance.RetriveEvent(eventId);

                bool r = false;

                // When the company setting UseOvertime is off, the method returns false before
                // anything is written.
                if (!CompanyManager.Instance.GetCompanySettings<bool>(currEvent.FKCompanyId, (int)Constants.CompanySettings.UseOvertime))
                {//ONLY calculate_ratio if companysetting is TRUE
                    return false;
                }

                if (eventClass != null)
                {
                    // Only the ÖvertidKomptid class type triggers the call below. Any other type,
                    // or a null eventClass, leaves r false.
                    if (eventClass.fkEventClassTypeId == (int)Constants.EventClassType.ÖvertidKomptid)
                    {
                        // Delegates to um with the user, event, class and a final argument of 1.
                        // Its boolean result decides whether the cache is cleared.
                        r = um.CreateOrUpdateOvertime(pkUserId, eventId, eventClass, 1);
                    }

                    if (r)
                    {
                        // After a successful write, this clears the "komptid" list cached for the
                        // current web user's company, so the next read reloads from the database.
                        CacheManager.DeleteCache("GetUserAllListFromCompanyId_" + ((tblUsers)Util.RetriveCurrentWebUser()).FkCompanyId + "komptid");
                    }
                }
                return r;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CreateOrUpdateOvertime", ex, new object[] { pkUserId, eventId, eventClass });
                return false;
            }
        }






        //***********************************
        // SetAccountableFKs
        //***********************************
        public void SetAccountableFKs(string accountableId, tblEventType cEventType)
        {

            // accountableId is expected as a prefix, an underscore and an id. An empty value, or
            // "-99" or "-1", clears all three links in the else branch below.
            if (
                    !string.IsNullOrEmpty(accountableId)
                    &&
                    (accountableId != "-99" && accountableId != "-1")
                    )
            {

                // For example, "P_42" splits to ["P", "42"] and id becomes "42". Any segments
                // after the second are ignored.
                string[] aSplit = accountableId.Split('_');
                if (aSplit.Length > 1)
                {
                    string id = aSplit[1];
                    switch (aSplit[0])
                    {
                        // The customer prefix sets only the customer and clears project and
                        // activity, so no stale lower-level link remains.
                        case "C":
                            cEventType.tblCustomer = new tblCustomer() { pkId = id };
                            cEventType.tblProjectActivity = null;
                            cEventType.tblProject = null;
                            break;


                        case "P":
                            // The project is loaded only to find its customer. If no project is
                            // found, reading tblCustomer throws, because nothing here catches it.
                            tblProject project = ProjectManager.Instance.GetProjectById(id);
                            cEventType.tblProject = new tblProject() { pkId = id };
                            cEventType.tblCustomer = new tblCustomer() { pkId = project.tblCustomer.pkId };
                            cEventType.tblProjectActivity = null;
                            break;


                        case "A":
                            {
                                // The activity is loaded so that its project and that project's
                                // customer can be filled in as well. All three links then form one
                                // consistent chain.
                                tblProjectActivity aProjectActivityManager = ProjectActivityManager.Instance.GetById(id);
                                
                                cEventType.tblProjectActivity = new tblProjectActivity() { pkId = id };
                                cEventType.tblProject = new tblProject() { pkId = aProjectActivityManager.tblProject.pkId };
                                cEventType.tblCustomer = new tblCustomer() { pkId = aProjectActivityManager.tblProject.tblCustomer.pkId };
                            }
                            break;

                        // An unknown prefix leaves the existing links on cEventType unchanged,
                        // unlike a value without an underscore, which clears them.
                        default:
                            break;
                    }

                }
                else
                {
                    // A value with no underscore cannot name an entity, so every link is removed.
                    cEventType.tblProjectActivity = null;
                    cEventType.tblProject = null;
                    cEventType.tblCustomer = null;
                }
            }
            else
            {
                cEventType.tblProjectActivity = null;
                cEventType.tblProject = null;
                cEventType.tblCustomer = null;
            }
        }


        #region SchemaEventType

        //***********************************
        // CreateEventType
        //***********************************
        public bool CreateEventType(tblEventType newEventType, string companyId, ref string pkId)
        {
            // Event caches and the company's event-type list are cleared before the write, and
            // they stay cleared even when the create fails or no user is logged in.
            DeleteCacheEvent(companyId);
            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + companyId);
            return Util.RetriveCurrentWebUser() != null ? EventTypeDB.Instance.CreateEventType(newEventType, companyId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId, ref pkId) : false;
        }

        /// <summary>
        /// This variant takes the creating user's id as a parameter instead of reading the web
        /// user. A null or empty userId returns false without touching the database, but the caches
        /// have already been cleared.
        /// </summary>
        public bool CreateEventTypeInApp(tblEventType newEventType,string userId, string companyId, ref string pkId)
        {
            DeleteCacheEvent(companyId);
            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + companyId);
            return !String.IsNullOrEmpty(userId) ? EventTypeDB.Instance.CreateEventType(newEventType, companyId, userId, ref pkId) : false;            
        }

        //***********************************
        // CreateEventTypeKeepCache
        //***********************************
        public bool CreateEventTypeKeepCache(tblEventType newEventType, string companyId, ref string pkId)
        {
            // No cache is cleared, so cached event-type and event lists for the company stay as
            // they were until something else removes them.
            return Util.RetriveCurrentWebUser() != null ? EventTypeDB.Instance.CreateEventType(newEventType, companyId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId, ref pkId) : false;
        }


        //***********************************
        // UpdateEventType
        //***********************************
        public bool UpdateEventType(tblEventType eventTypeToUpdate, string companyId)
        {
            // Both caches are cleared first, and then the update is recorded with the current web
            // user as updater.
            DeleteCacheEvent(companyId);
            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + companyId);

            return EventTypeDB.Instance.UpdateEventType(eventTypeToUpdate, ((tblUsers)Util.RetriveCurrentWebUser()).pkId);
        }



        /// <summary>
        /// This convenience overload always runs the double-booking check.
        /// </summary>
        public bool UpdateEventType(tblEvent currEvent, tblEventType eventTypeToUpdate, string companyId, ref string doubleBookingText)
        {
            return UpdateEventType(currEvent, eventTypeToUpdate, companyId, true, ref doubleBookingText);
        }

        /// <summary>
        /// Returns false when the event clashes with another booking or when there is no web user.
        /// In both cases the caches have already been cleared.
        /// </summary>
        public bool UpdateEventType(tblEvent currEvent, tblEventType eventTypeToUpdate, string companyId, bool checkDoubleBooking, ref string doubleBookingText)
        {
            DeleteCacheEvent(companyId);
            string cacheKey = "GetEventTypeFromCompanyId_" + companyId;
            string doubleBookingid = string.Empty;
            CacheManager.DeleteCache(cacheKey);
            // The starting value of true matters only when checking is on, because the condition
            // below short-circuits when checking is off.
            bool isDoubleBooked = true;
            

                if (checkDoubleBooking)
                {
                    // IsDoubleBooked fills doubleBookingText with a description of the clash.
                    // doubleBookingid is filled too but is not used afterwards.
                    isDoubleBooked = EventDB.Instance.IsDoubleBooked(currEvent, ref doubleBookingid, ref doubleBookingText);
                }

                // The update runs when checking is skipped or no clash was found.
                if (!checkDoubleBooking || !isDoubleBooked)
                {
                    if (Util.RetriveCurrentWebUser() != null)
                    {
                        return EventTypeDB.Instance.UpdateEventType(eventTypeToUpdate, ((tblUsers)Util.RetriveCurrentWebUser()).pkId);
                    }
                }

            return false;
        }


        /// <summary>
        /// Always checks clashes by the booked object rather than by the event, and never skips the
        /// check. Unlike the overload above, it does not test for a web user before using it.
        /// </summary>
        public bool UpdateEventTypeForBookableItem(tblEvent currEvent, tblEventType eventTypeToUpdate, string companyId, ref string doubleBookingText)
        {
            DeleteCacheEvent(companyId);
            string cacheKey = "GetEventTypeFromCompanyId_" + companyId;
            string doubleBookingid = string.Empty;
            CacheManager.DeleteCache(cacheKey);
            bool isDoubleBooked;

            isDoubleBooked = EventDB.Instance.IsDoubleBookedByObjectId(currEvent, ref doubleBookingid, ref doubleBookingText);

            if (!isDoubleBooked)
            {
                return EventTypeDB.Instance.UpdateEventType(eventTypeToUpdate, ((tblUsers)Util.RetriveCurrentWebUser()).pkId);
            }

            return false;
        }


        //***********************************
        // SetEventTypeIsCustom
        //***********************************
        public bool SetEventTypeIsCustom(string pkId, bool isCustom, string companyId)
        {
            // Clears the event and event-type caches, then changes the custom flag with the web
            // user as updater, or returns false when there is none.
            DeleteCacheEvent(companyId);
            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + companyId);

            return Util.RetriveCurrentWebUser() != null ? EventTypeDB.Instance.SetEventTypeIsCustom(pkId, isCustom, ((tblUsers)Util.RetriveCurrentWebUser()).pkId) : false;
        }


        //***********************************
        // SetEventTypeActiveStatus
        //***********************************
        public bool SetEventTypeActiveStatus(string pkId, bool isActive, string companyId)
        {
            // Follows the same pattern for the active flag, so the next read of the company's
            // event types reflects the new status.
            DeleteCacheEvent(companyId);
            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + companyId);

            return Util.RetriveCurrentWebUser() != null ? EventTypeDB.Instance.SetEventTypeActiveStatus(pkId, isActive, ((tblUsers)Util.RetriveCurrentWebUser()).pkId) : false;
        }


        //***********************************
        // DeleteEventType
        //***********************************
        public bool DeleteEventType(tblEventType eventTypeToDelete, string companyId)
        {
            // The delete receives the company id rather than a user id, so no web user is needed
            // here.
            DeleteCacheEvent(companyId);
            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + companyId);

            return EventTypeDB.Instance.DeleteEventType(eventTypeToDelete, companyId);
        }


        //***********************************
        // GetEventTypeTemplate
        //***********************************
        public tblEventType GetEventTypeTemplate(string pkId, string companyId)
        {
            // Searches the company's list by key and returns null when no event type matches.
            return GetEventTypeTemplateFromCompanyId(companyId).FirstOrDefault(e => e.pkId == pkId);
        }


        //***********************************
        // GetEventTypeTemplateFromCompanyId
        //***********************************
        public List<tblEventType> GetEventTypeTemplateFromCompanyId(string companyId)
        {
            string cacheKey = "GetEventTypeFromCompanyId_" + companyId;

            // This reads the same key that the event-type writes clear. On a miss the list comes
            // from the database but is not stored here, so each miss queries again.
            List<tblEventType> ets = HttpContext.Current.Cache[cacheKey] as List<tblEventType>;

            if (ets == null)
            {
                ets = EventTypeDB.Instance.GetEventTypeTemplateFromCompanyId(companyId);
            }

            return ets;
        }


        //***********************************
        // GetDayOffEventType
        //***********************************
        public tblEventType GetDayOffEventType(string companyId)
        {
            try
            {
                // Reads a cached day-off type under its own key but never stores it. Any
                // exception, such as HttpContext.Current being null outside a request, is logged
                // and gives null.
                string cacheKey = "GetDayOffEventFromCompanyId_" + companyId;

                tblEventType ets = HttpContext.Current.Cache[cacheKey] as tblEventType;

                if (ets == null)
                {
                    ets = EventTypeDB.Instance.GetDayOffEventType(companyId);
                }

                return ets;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
                return null;
            }
        }
        //***********************************
        // GetEventTypeFromId
        //***********************************
        public tblEventType GetEventTypeFromId(string pkId)
        {
            // Goes straight to the database, with no cache involved.
            return EventTypeDB.Instance.GetEventTypeFromId(pkId);
        }

        //***********************************
        // AddNewDescriptionToEventType
        //***********************************
        public void AddNewDescriptionToEventType(string eventTypePkId, string description)
        {

            // Passes the id and text through to the data layer unchanged. Nothing is returned and
            // no cache is cleared.
            EventTypeDB.Instance.AddNewDescriptionToEventType(eventTypePkId, description);

        }

        #endregion

        #region SchemaHolidays

        //***********************************
        // ListHolidaysFromCompanyId
        //***********************************
        public List<tblHolidays> ListHolidaysFromCompanyId(string companyId)
        {
            // This key has no underscore before the company id, unlike most keys in this class, so
            // any code that clears it must use exactly this form.
            string cacheKey = "ListHolidaysFromCompanyId" + companyId;

            List<tblHolidays> holidays = HttpContext.Current.Cache[cacheKey] as List<tblHolidays>;

            if (holidays == null)
            {
                holidays = HolidaysDB.Instance.ListHolidaysFromCompanyId(companyId);

                // The loaded list is cached, so later calls for the company skip the database
                // until the key is cleared.
                CacheManager.CreateCache(cacheKey, holidays);
            }

            return holidays;
        }


        //***********************************
        // ListHolidaysFromCompanyIdAndDate
        //***********************************
        public List<tblHolidays> ListHolidaysFromCompanyIdAndDate(string companyId, DateTime startDate, DateTime endDate)
        {
            // Filters in memory over the company's cached holidays instead of querying by date.
            List<tblHolidays> holidays = new List<tblHolidays>();

            List<tblHolidays> holidaysAll = ListHolidaysFromCompanyId(companyId);

            foreach (var holiday in holidaysAll)
            {

                // A holiday is kept only when the helper reports more than zero overlapping
                // minutes with the requested range. A holiday with a null start or end throws on
                // .Value.
                if (DateHelper.GetOverlapingMinutes(new DateTime[] { startDate, endDate }, new DateTime[] { holiday.startDateTime.Value, holiday.endDateTime.Value }) > 0)
                {
                    holidays.Add(holiday);
                }


            }

            return holidays;
        }

        #endregion

        #region SchemaRule

        //***********************************
        // GetRule
        //***********************************
        public tblRules GetRule(string pkId, string companyId)
        {
            // Looks the rule up in the cached company list and returns null when the id is not
            // found.
            List<tblRules> rules = GetAllRulesFromCompanyId(companyId);
            tblRules tRules = rules.Where(r => r.pkId == pkId).FirstOrDefault();
            return tRules;
        }


        //***********************************
        // GetAllRulesFromCompanyId
        //***********************************
        public List<tblRules> GetAllRulesFromCompanyId(string companyId)
        {
            // This read-through cache key is the one that UpdateRule, CreateRule and both
            // DeleteRule overloads clear.
            string cacheKey = "GetRulesFromCompanyId_" + companyId;

            List<tblRules> rules = HttpContext.Current.Cache[cacheKey] as List<tblRules>;

            if (rules == null)
            {
                rules = RulesDB.Instance.GetRulesFromCompanyId(companyId);

                CacheManager.CreateCache(cacheKey, rules);
            }

            return rules;
        }

        //***********************************
        // GetRulesFromCompanyId
        //***********************************
        public List<tblRules> GetRulesFromCompanyId(string companyId, DateTime currentDate)
        {
            List<tblRules> rules = GetAllRulesFromCompanyId(companyId);

            // Moves currentDate back to the Monday of its week, keeping the time of day. Rules are
            // then tested against that Monday.
            if (currentDate.DayOfWeek != DayOfWeek.Monday)
            {
                // DayOfWeek counts Sunday as 0, so Sunday gives -1, which is replaced by 6.
                // Wednesday (3) moves back 2 days, and Sunday moves back 6 days to the Monday
                // before it.
                int subtractDays = ((int)currentDate.DayOfWeek - 1);
                currentDate = currentDate.AddDays(-(subtractDays == -1 ? 6 : subtractDays));
            }

            if (rules != null)
            {
                // Both validity bounds are inclusive, so a rule starting or ending on that Monday
                // is included.
                return rules.Where(x => currentDate >= x.DateValidFrom && currentDate <= x.DateValidTo).ToList();
            }

            return null;
        }

        //***********************************
        // UpdateRule
        //***********************************
        public bool UpdateRule(tblRules newRule, string companyId)
        {
            // Clearing before the write means the cache is dropped even when there is no web user
            // and false is returned.
            CacheManager.DeleteCache("GetRulesFromCompanyId_" + companyId);//Cache kill
            return Util.RetriveCurrentWebUser() != null ? RulesDB.Instance.UpdateRule(newRule, companyId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId) : false;
        }


        //***********************************
        // CreateRule
        //***********************************
        public bool CreateRule(tblRules newRule, string companyId)
        {
            CacheManager.DeleteCache("GetRulesFromCompanyId_" + companyId);//Cache kill
            return Util.RetriveCurrentWebUser() != null ? RulesDB.Instance.CreateRule(newRule, companyId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId) : false;
        }


        //***********************************
        // DeleteRule
        //***********************************
        public bool DeleteRule(string ruleId, string companyId)
        {
            // The delete needs only the key, so a stub holding just pkId stands in for the rule.
            tblRules rule = new tblRules() { pkId = ruleId };
            CacheManager.DeleteCache("GetRulesFromCompanyId_" + companyId);
            return RulesDB.Instance.DeleteRule(rule, companyId);
        }


        //***********************************
        // DeleteRule
        //***********************************
        public bool DeleteRule(tblRules newRule, string companyId)
        {
            CacheManager.DeleteCache("GetRulesFromCompanyId_" + companyId);
            return RulesDB.Instance.DeleteRule(newRule, companyId);
        }

        #endregion

        #region Station / Schema


        //***********************************
        // GetSchema
        //***********************************
        public tblSchema GetSchema(string schemaId)
        {

            try
            {
                // Uses the current web user's company, so this overload returns null when no one
                // is logged in. Exceptions are logged and also give null.
                return Util.RetriveCurrentWebUser() != null ? GetSchema(schemaId, Util.RetriveCurrentWebUser().CompanyId) : null;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchema", ex, new object[] { schemaId });
            }
            return null;
        }


        //***********************************
        // GetAvailableSchema
        //***********************************
        public tblSchema GetAvailableSchema(string companyId)
        {

            // This read-through cache holds a single schema. Its key has no underscore before the
            // company id.
            string cacheKey = "GetAvailableSchema" + companyId;

            tblSchema schema = HttpContext.Current.Cache[cacheKey] as tblSchema;

            if (schema == null)
            {
                schema = SchemaDB.Instance.GetAvaliableSchema(companyId);

                CacheManager.CreateCache(cacheKey, schema);
            }

            return schema;
        }

        //***********************************
        // GetSchema
        //***********************************
        public tblSchema GetSchema(string schemaId, string companyId)
        {
            // Searches the cached company list and returns null when the id is not found.
            return GetSchemaFromCompanyIdList(companyId).FirstOrDefault(s => s.pkId == schemaId);

        }

        //***********************************
        // UpdateSchema
        //***********************************
        public bool UpdateSchema(tblSchema newSchema, string companyId)
        {
            // Both schema list caches are cleared, along with the event caches, because events
            // cached for the company may carry schema data.
            CacheManager.DeleteCache("GetSchemaFromCompanyIdList_" + companyId);
            CacheManager.DeleteCache("GetSchemaAndStationFromCompanyIdList_" + companyId);
            DeleteCacheEvent(companyId);

            return SchemaDB.Instance.UpdateSchema(newSchema, companyId);
        }

        //***********************************
        // CreateSchema
        //***********************************
        public bool CreateSchema(tblSchema newSchema, string companyId, ref string schemaId)
        {
            // Clears only the two schema list caches. Event caches are left alone here, unlike in
            // UpdateSchema.
            CacheManager.DeleteCache("GetSchemaFromCompanyIdList_" + companyId);
            CacheManager.DeleteCache("GetSchemaAndStationFromCompanyIdList_" + companyId);

            return SchemaDB.Instance.CreateSchema(newSchema, companyId, ref schemaId);
        }



        //***********************************
        // SetSchemaUnionDealFk
        //***********************************
        public bool SetSchemaUnionDealFk(string stationId, string companyId, string fkUnionDealId)
        {

            // Prefix deletes remove every cached event list for the company, including the salary
            // variants, because their keys append further parts after the company id.
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompany_" + companyId);
            CacheManager.DeleteCache("GetSchemaFromCompanyIdList_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForSalary_" + companyId);
            // The stationId is passed as the id to update. The companyId is used only to build the
            // cache keys.
            return SchemaDB.Instance.SetSchemaUnionDealFk(stationId, fkUnionDealId);
        }


        //***********************************
        // DeleteSchema
        //***********************************
        public bool DeleteSchema(tblSchema schema, string companyId)
        {
            // The caches are cleared before any deletion, so they are gone even if a later step
            // throws.
            CacheManager.DeleteCache("GetSchemaFromCompanyIdList_" + companyId);
            CacheManager.DeleteCache("GetSchemaAndStationFromCompanyIdList_" + companyId);

            // The schema's owner and each of its repeaters are removed before the schema row
            // itself, so no dependent rows point at a deleted schema.
            Instance.DeleteSchemaOwner(schema.pkId);

            foreach (var item in Instance.GetSchemaRepeatersFromSchemaId(schema.pkId))
            {
                Instance.DeleteSchemaRepeater(item);
            }

            return SchemaDB.Instance.DeleteSchema(schema, companyId);
        }
        #endregion



        //***********************************
        // GetSchemaFromCompanyIdList
        //***********************************
        public List<tblSchema> GetSchemaFromCompanyIdList(string companyId)
        {
            // This is the key that the schema writes, SetSchemaUnionDealFk and
            // UpdateSortOrderEnumBySchemaId clear.
            string cacheKey = "GetSchemaFromCompanyIdList_" + companyId;

            List<tblSchema> schemas = HttpContext.Current.Cache[cacheKey] as List<tblSchema>;

            if (schemas == null)
            {
                schemas = SchemaDB.Instance.GetSchemaFromCompanyIdList(companyId);

                CacheManager.CreateCache(cacheKey, schemas);
            }

            return schemas;
        }


        //***********************************
        // GetSchemaAndStationFromCompanyIdList
        //***********************************
        public List<tblSchema> GetSchemaAndStationFromCompanyIdList(string companyId)
        {
            // This list is cached under a separate key, which UpdateSchema, CreateSchema and
            // DeleteSchema clear. SetSchemaUnionDealFk and UpdateSortOrderEnumBySchemaId do not
            // clear it.
            string cacheKey = "GetSchemaAndStationFromCompanyIdList_" + companyId;

            List<tblSchema> schemas = HttpContext.Current.Cache[cacheKey] as List<tblSchema>;

            if (schemas == null)
            {
                schemas = SchemaDB.Instance.GetSchemaAndStationFromCompanyIdList(companyId);

                CacheManager.CreateCache(cacheKey, schemas);
            }

            return schemas;
        }

        //***********************************
        // CreateSchemaWeekTurnover
        //***********************************
        public bool CreateSchemaWeekTurnover(tblSchema schema, string unitId, DateTime startMondayDate)
        {
            // The data-layer method takes the date before the unit id, so the argument order
            // differs from this method's own signature.
            return SchemaDB.Instance.CreateWeekTurnoverBySchema(schema, startMondayDate, unitId);
        }


        //***********************************
        // UpdateSortOrderEnumBySchemaId
        //***********************************
        public bool UpdateSortOrderEnumBySchemaId(string currentSchemaId, int sortOrderEnum, string companyId)
        {
            try
            {
                // Clearing the cache before the write means the next list read reloads the new
                // sort order.
                CacheManager.DeleteCache("GetSchemaFromCompanyIdList_" + companyId);

                return SchemaDB.Instance.UpdateSortOrderEnumBySchemaId(currentSchemaId, sortOrderEnum);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateSortOrderEnumBySchemaId", ex, new object[] { currentSchemaId, sortOrderEnum });
            }
            return false;
        }


        //***********************************
        // UpdateOrCreateWeekTurnoverCostGoalBySchema
        //***********************************
        public bool UpdateOrCreateWeekTurnoverCostGoalBySchema(int persCostGoalPrc, int daynumber, DateTime startMondayDate, string schemaId, string unitId)
        {
            try
            {
                // Fetches the week row first. If none exists, one is created and fetched again, so
                // a row exists before any field is set.
                tblWeekTurnoverSchema wts = GetWeekTurnoverSchema(schemaId, unitId, startMondayDate);

                //if empty then Create one
                if (wts == null)
                {
                    tblSchema schemaTmp = new tblSchema() { pkId = schemaId };

                    if (!CreateSchemaWeekTurnover(schemaTmp, unitId, startMondayDate))
                    {
                        return false;
                    }

                    wts = GetWeekTurnoverSchema(schemaId, unitId, startMondayDate);
                }

                // Still null after creation means the new row could not be read back, and false is
                // returned.
                if (wts != null)
                {

                    // 1 to 6 map to Monday to Saturday. Both 0 and 7 mean Sunday, which matches
                    // DayOfWeek numbering (Sunday is 0) and Monday-first numbering (Sunday is 7).
                    switch (daynumber)
                    {
                        case 1: wts.persCostGoalPrcMonday = persCostGoalPrc; break;

                        case 2: wts.persCostGoalPrcTuesday = persCostGoalPrc; break;

                        case 3: wts.persCostGoalPrcWednesday = persCostGoalPrc; break;

                        case 4: wts.persCostGoalPrcThursday = persCostGoalPrc; break;

                        case 5: wts.persCostGoalPrcFriday = persCostGoalPrc; break;

                        case 6: wts.persCostGoalPrcSaturday = persCostGoalPrc; break;

                        case 0:
                        case 7: wts.persCostGoalPrcSunday = persCostGoalPrc; break;

                        // Any other day number changes no field, yet the row is still saved and
                        // true is returned.
                        default:
                            break;
                    }

                    // The update's own result is not checked. Reaching this line returns true.
                    SchemaDB.Instance.UpdateWeekTurnoverBySchema(wts);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateWeekTurnoverBySchema", ex, new object[] { persCostGoalPrc, daynumber, startMondayDate, schemaId });
            }
            return false;
        }

        /// <summary>
        /// Here a pkId of 0 marks a row that has not been saved yet. A null wts throws at that
        /// test, is logged, and gives false.
        /// </summary>
        public bool UpdateOrCreateWeekTurnoverBySchema(tblWeekTurnoverSchema wts, DateTime startMondayDate, string schemaId, string unitId)
        {
            try
            {

                //if empty then Create one
                if (wts.pkId == 0)
                {
                    tblSchema schemaTmp = new tblSchema() { pkId = schemaId };

                    if (!CreateSchemaWeekTurnover(schemaTmp, unitId, startMondayDate))
                    {
                        return false;
                    }

                    // After the row is created, its new key is copied onto the caller's object, so
                    // the update below writes every other field the caller set into that row. A
                    // failed read-back throws and is caught.
                    wts.pkId = GetWeekTurnoverSchema(schemaId, unitId, startMondayDate).pkId;
                }

                if (wts != null)
                {

                    // Saves the whole object as supplied, so all of the caller's turnover and
                    // cost-goal fields are written at once.
                    SchemaDB.Instance.UpdateWeekTurnoverBySchema(wts);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateWeekTurnoverBySchema2", ex, new object[] { wts, startMondayDate, schemaId, unitId });
            }
            return false;
        }

        //***********************************
        // UpdateOrCreateWeekTurnoverBySchema
        //***********************************
        public bool UpdateOrCreateWeekTurnoverBySchema(int persCostGoalPrc, int daynumber, DateTime startMondayDate, string schemaId, string unitId)
        {
            try
            {
                // Follows the same fetch-or-create flow as the cost-goal method, but writes
                // turnover fields, with the value passed in persCostGoalPrc.
                tblWeekTurnoverSchema wts = GetWeekTurnoverSchema(schemaId, unitId, startMondayDate);

                //if empty then Create one
                if (wts == null)
                {
                    tblSchema schemaTmp = new tblSchema() { pkId = schemaId };

                    if (!CreateSchemaWeekTurnover(schemaTmp, unitId, startMondayDate))
                    {
                        return false;
                    }

                    wts = GetWeekTurnoverSchema(schemaId, unitId, startMondayDate);
                }

                if (wts != null)
                {

                    // Uses the same day mapping: 1 to 6 are Monday to Saturday, and 0 or 7 are
                    // Sunday. Any other number saves the row unchanged and still returns true.
                    switch (daynumber)
                    {
                        case 1: wts.turnoverMonday = persCostGoalPrc; break;

                        case 2: wts.turnoverTuesday = persCostGoalPrc; break;

                        case 3: wts.turnoverWednesday = persCostGoalPrc; break;

                        case 4: wts.turnoverThursday = persCostGoalPrc; break;

                        case 5: wts.turnoverFriday = persCostGoalPrc; break;

                        case 6: wts.turnoverSaturday = persCostGoalPrc; break;

                        case 0:
                        case 7: wts.turnoverSunday = persCostGoalPrc; break;

                        default:
                            break;
                    }

                    SchemaDB.Instance.UpdateWeekTurnoverBySchema(wts);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateWeekTurnoverBySchema", ex, new object[] { persCostGoalPrc, daynumber, startMondayDate, schemaId });
            }
            return false;
        }


        //***********************************
        // GetWeekTurnoverSchema
        //***********************************
        public tblWeekTurnoverSchema GetWeekTurnoverSchema(string schemaId, string unitId, DateTime startMondayDate)
        {
            // Returns the row for one schema, unit and week, or whatever the data layer gives when
            // none exists. Callers above treat null as missing.
            return SchemaDB.Instance.GetWeekTurnoverSchema(schemaId, unitId, startMondayDate);
        }

        //***********************************
        // GetWeekTurnoverSchema
        //***********************************
        public List<tblWeekTurnoverSchema> GetWeekTurnoverSchema(string schemaId, string unitId, DateTime startMondayDate, DateTime endMondayDate)
        {
            // The range overload returns one row per stored week between the two Mondays, as the
            // data layer selects them.
            return SchemaDB.Instance.GetWeekTurnoverSchema(schemaId, unitId, startMondayDate, endMondayDate);
        }


        //***********************************
        // GetWeekTurnoverSchemaByCompanyId
        //***********************************
        public List<tblWeekTurnoverSchema> GetWeekTurnoverSchemaByCompanyId(string companyId, DateTime startMondayDate)
        {
            // Returns the rows for every schema in the company for one week, read straight from
            // the database with no cache.
            return SchemaDB.Instance.GetWeekTurnoverSchemaByCompanyId(companyId, startMondayDate);
        }


        //***********************************
        // GetWeekTurnoverSchemaByCompanyId
        //***********************************
        public List<tblWeekTurnoverSchema> GetWeekTurnoverSchemaByCompanyId(string companyId, DateTime startMondayDate, DateTime endMondayDate)
        {
            // This is the company-wide range variant, again with no caching.
            return SchemaDB.Instance.GetWeekTurnoverSchemaByCompanyId(companyId, startMondayDate, endMondayDate);
        }
    }
}
