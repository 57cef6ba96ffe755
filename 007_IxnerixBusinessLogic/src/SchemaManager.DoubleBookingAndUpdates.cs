/*
 * Keeps a schedule's events consistent. It expands a weekly repeat pattern into unsaved events,
 * screens single and bulk bookings for double booking and overstaffing, changes event types, moves
 * or deletes events that are not locked, and writes activity log entries. Most booking and
 * staffing checks are handed to EventDB. The write paths clear the event cache with
 * DeleteCacheEvent before touching storage. The bulk move and delete methods report back in a
 * string that is "ok" when every event succeeded, a fixed message when nothing matched, or one
 * HTML line per failing event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessObject;
using System.Linq.Expressions;

namespace Ixnerix.BusinessLogic
{
	public partial class SchemaManager
	{
        /// <summary>
        /// Builds, without saving, one event for each selected weekday in every repeated week from
        /// startMonday until endDate. The copied event's tblEventType must be loaded, because its
        /// times and names are copied at each step. intervalForRepeat must be positive: with 0 the
        /// Monday pointer never moves and the loop never ends. Each new event gets a fresh GUID id,
        /// a start and end on the same date, the repeater id, and references to the copied event's
        /// type, schema and user plus the creator.
        /// </summary>
        private List<tblEvent> GenerateEventListToRepeatEvent(tblEvent copiedEvent, DateTime startMonday, DateTime endDate, bool[] days, int intervalForRepeat, string repeaterId, string creatorUserId) {
			var newEventList = new List<tblEvent>();

			var currMonday = startMonday;
			var numberOfDays = days.Count();

			var currEventType = copiedEvent.tblEventType;
			// Whole weeks are walked by their Monday. A day that falls after endDate inside the
			// last week is skipped by the inner date test, not by this loop.
			while(currMonday <= endDate) {
				for(var i=0;i<numberOfDays;i++)
				{
					// days[i] for i of 1 or more maps to Monday plus (i-1) days, so index 1 is the
					// Monday itself. Index 0 gets offset 7, which is Monday plus 6. For a Monday
					// M, days[3] lands on M+2 and days[0] lands on M+6.
					var iOffset = i;
					//if last day of week then move pointer to next monday.
					if(i==0){
						iOffset = 7;
					}
					if(days[i] && currMonday.AddDays(iOffset-1) <= endDate)
					{
                        tblEvent newItemEvent;
                        try
                        {
                            newItemEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), currMonday.AddDays(iOffset - 1), currMonday.AddDays(iOffset - 1), 0, DateTime.Now, DateTime.Now, 1, false); //Create all fields here is really not a good solution. But at this point the fastest way to solv it;
                            // A detached copy of the type's fields goes on the new event, and the
                            // reference key on the next line points the relation at the existing
                            // type row by its id.
                            newItemEvent.tblEventType = new tblEventType { pkId = copiedEvent.FkEventTypeId, TimeStart = currEventType.TimeStart, TimeEnd = currEventType.TimeEnd, Name = currEventType.Name, Alias = currEventType.Alias };
                            newItemEvent.tblEventTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventType", "pkId", copiedEvent.FkEventTypeId);
                            newItemEvent.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", copiedEvent.FkSchemaId);
                            newItemEvent.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", creatorUserId);
                            newItemEvent.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", copiedEvent.FkUserId);
                            newItemEvent.fkSchemaRepeaterItemId = repeaterId;
                            newItemEvent.originalDateStart = currMonday.AddDays(iOffset - 1);
                        }
                        catch (Exception)
                        {
                            // The exception is rethrown unchanged, so one failing item aborts the
                            // whole list.
                            throw;
                        }

                        newEventList.Add(newItemEvent);
					}
				}

				// With intervalForRepeat 2, the weeks starting at M, M+14, M+28 and so on are
				// filled, and the weeks between are skipped.
				currMonday = currMonday.AddDays(7*intervalForRepeat);
			}
			return newEventList;
		}

        /// <summary>
        /// Passes pkid and doubleBookingText through by reference to EventDB and returns its
        /// verdict.
        /// </summary>
        public bool IsDoubledBooked(tblEvent newEvent, ref string pkid, ref string doubleBookingText)
        {
            return EventDB.Instance.IsDoubleBooked(newEvent, ref pkid, ref doubleBookingText);
        }

        /// <summary>
        /// Same as IsDoubledBooked, but the check is against the event's bookable object rather
        /// than its user.
        /// </summary>
        public bool IsDoubledBookedByObjectId(tblEvent newEvent, ref string pkid, ref string doubleBookingText)
        {
            return EventDB.Instance.IsDoubleBookedByObjectId(newEvent, ref pkid, ref doubleBookingText);
        }

        /// <summary>
        /// Filters a batch of new events down to those that do not clash with the company's
        /// existing object bookings in the date range. If no existing bookings are found, the
        /// caller's own list instance is returned. Otherwise a copy is filtered and returned.
        /// </summary>
        public List<tblEvent> IsDoubledBookedByObjectIdBulkCheck(List<tblEvent> EventList, string companyId, DateTime dateStart, DateTime dateEnd)
        {
            var objectEvents = SchemaManager.Instance.GetObjectEventsFromDateAndCompanyId(dateStart, dateEnd, companyId);
            List<tblEvent> SaveList = new List<tblEvent>();
            SaveList = new List<tblEvent>(EventList);
            tblEventType eventType = null;
            tblEvent DoubleBookedEvent = null;

            if (objectEvents == null || objectEvents.Count == 0)
                return EventList;
      

            // For each existing booking, only the first clashing new event is removed. If two new
            // events on the same object and day both overlap one existing booking, the second
            // stays unless another existing booking on that object and day also overlaps it.
            foreach (var currEvent in objectEvents)
            {
                DoubleBookedEvent = null;
                List<tblEvent> Temp2Tmp = new List<tblEvent>();
                // The two date bounds together mean the candidate's end date equals the existing
                // booking's start date, on the same object.
                Temp2Tmp = new List<tblEvent>(SaveList.Where(e =>  e.FkObjectId == currEvent.FkObjectId  &&(e.dateEnd.Date >= currEvent.dateStart.Date && e.dateEnd.Date <= currEvent.dateStart.Date)).ToList());

                foreach (var eventt in Temp2Tmp)
                {
                    // The event type is taken from the candidate if it is loaded. Otherwise the
                    // type resolved last is reused when its id matches, which also carries across
                    // outer iterations. Only if neither applies is it read from EventTypeDB.
                    if (eventt.tblEventType != null)
                        eventType = eventt.tblEventType;
                    else
                        if (eventType != null && eventType.pkId == eventt.FkEventTypeId)
                    {
                    }
                    else
                        eventType = EventTypeDB.Instance.GetEventTypeFromId(eventt.FkEventTypeId);

                    // Both intervals are built from the types' TimeStart and TimeEnd on the
                    // events' dates. These values must be set, because .Value throws on null.
                    DateTime[] datesInterval = DateHelper.CreateDateObjects(currEvent.tblEventType.TimeStart.Value, currEvent.tblEventType.TimeEnd.Value, currEvent.dateStart.Date);
                    DateTime[] datesEvent = DateHelper.CreateDateObjects(eventType.TimeStart.Value, eventType.TimeEnd.Value, eventt.dateStart.Date);
                    // Any positive overlap counts as a clash. Intervals that only touch give no
                    // overlap and both events are kept.
                    if (DateHelper.GetOverlapingMinutes(datesInterval, datesEvent) > 0)
                    {
                        DoubleBookedEvent = eventt;
                        break;
                    }
                }

                if (DoubleBookedEvent != null)
                    SaveList.Remove(DoubleBookedEvent);
                
            }

            return SaveList;
        }

        /// <summary>
        /// Delegates the check for one given user to EventDB, with pkid and doubleBookingText
        /// passed by reference.
        /// </summary>
        public bool IsDoubledBookedByEventUserMapping(tblEvent newEvent, string userId, ref string pkid, ref string doubleBookingText)
        {
            return EventDB.Instance.IsDoubleBookedByEventUserMapping(newEvent, userId, ref pkid, ref doubleBookingText);
        }

        /// <summary>
        /// Checks one event against a list of users and returns EventDB's dictionary of results.
        /// </summary>
        public Dictionary<string, string> IsDoubledBookedByEventUserMappingBulkCheck(tblEvent newEvent, List<tblUsers> UserId, string companyId)
        {
            return EventDB.Instance.IsDoubleBookedByEventUserMappingBulkCheck(newEvent, UserId, companyId);
        }

        public Dictionary<string, string> IsDoubleBookedBulkCheck(tblEvent newEvent, List<tblUsers> UserId, string companyId)
        {
            return EventDB.Instance.IsDoubleBookedBulkCheck(newEvent, UserId, companyId);
        }

        public Dictionary<string, string> IsDoubleBookedBulkCheckForBookableItem(tblEvent newEvent, List<tblUsers> UserId, string companyId)
        {
            return EventDB.Instance.IsDoubleBookedBulkCheckForBookableItem(newEvent, UserId, companyId);
        }
        
        /// <summary>
        /// Finds the company's two staffing-needs system users by their fixed user names and passes
        /// their ids to EventDB's overstaffing check. If either user is missing, id "0" is passed
        /// in its place.
        /// </summary>
        public bool IsNotOverstaffed(tblEvent newEvent, ref string pkid, ref string overStaffedSchemaText)
        {
            var userManager = new UserManger();
            var anyAnswerNeeds = userManager.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList();
            var yesAnswerNeeds = userManager.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsUser").ToList();
            if (anyAnswerNeeds.Count == 0)
                anyAnswerNeeds.Add(new tblUsers { pkId = "0" });//empty for disabling the option;
            if (yesAnswerNeeds.Count == 0)
                yesAnswerNeeds.Add(new tblUsers { pkId = "0" });//empty for disabling the option;

            return EventDB.Instance.IsNotOverstaffedSchema(newEvent, ref pkid, ref overStaffedSchemaText, anyAnswerNeeds[0].pkId, yesAnswerNeeds[0].pkId);
        }

        /// <summary>
        /// Same lookup as IsNotOverstaffed, but the search window is widened by one day on each
        /// side of the event, and the list of overstaffed events from EventDB is returned.
        /// DeleteEvent calls this with deleteToken true.
        /// </summary>
        public List<tblEvent> IsOverstaffed(tblEvent newEvent, ref string pkid, bool deleteToken /* deleteToken is true if we action is DELETE, either for schema or for event*/)
        {
            var userManager = new UserManger();
            var anyAnswerNeeds = userManager.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList();
            var yesAnswerNeeds = userManager.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsUser").ToList();
            var dateStart = newEvent.dateStart.AddDays(-1);
            var dateEnd = newEvent.dateEnd.AddDays(1);
            if (anyAnswerNeeds.Count == 0)
                anyAnswerNeeds.Add(new tblUsers { pkId = "0" });//empty for disabling the option;
            if (yesAnswerNeeds.Count == 0)
                yesAnswerNeeds.Add(new tblUsers { pkId = "0" });//empty for disabling the option;
            return EventDB.Instance.IsOverstaffedSchema(newEvent, ref pkid, anyAnswerNeeds[0].pkId, yesAnswerNeeds[0].pkId, dateStart, dateEnd, deleteToken);
        }

        public bool CreateEventForBookableItem(tblEvent newEvent, ref string pkid, ref string doubleBookingText, bool isDoubleBookCheck)
        {
            DeleteCacheEvent();
            // && binds tighter than ?:, so creation is refused only when checking is on and the
            // object is double booked. With checking off, the double-booking call is never made
            // and pkid and doubleBookingText stay untouched. The cache is cleared even when
            // creation is refused.
            return ((isDoubleBookCheck) && IsDoubledBookedByObjectId(newEvent, ref pkid, ref doubleBookingText) ? false : EventDB.Instance.CreateEvent(newEvent, ref pkid));
        }

        public bool UpdateEvent(tblEvent eventToUpdate) {
            DeleteCacheEvent();
            return EventDB.Instance.UpdateEvent(eventToUpdate);
        }

        public bool UpdateEventOrderBy(tblEvent eventToUpdate)
        {
            DeleteCacheEvent();
            return EventDB.Instance.UpdateEventOrderBy(eventToUpdate);
        }

        /// <summary>
        /// Always checks the event's object for double booking before changing its type. The pkId
        /// filled in by the check is discarded.
        /// </summary>
        public bool UpdateEventChangeEventTypeForBookableItemEvent(tblEvent currEvent, string eventTypeId, ref string doubleBookingText)
        {
            DeleteCacheEvent();
            var pkId = "";
            return (IsDoubledBookedByObjectId(currEvent, ref pkId, ref doubleBookingText) ? false : EventDB.Instance.UpdateEventChangeEventType(currEvent.pkId, eventTypeId));
        }

        /// <summary>
        /// Overload that always runs the user double-booking check.
        /// </summary>
        public bool UpdateEventChangeEventType(tblEvent currEvent, string eventTypeId, ref string doubleBookingText) {
           return UpdateEventChangeEventType(currEvent, eventTypeId, true, ref doubleBookingText);
		}

        /// <summary>
        /// The check uses currEvent as passed in. The repeater update swaps the new type onto the
        /// event before calling, so the check sees the new type's times, not the stored ones.
        /// </summary>
        public bool UpdateEventChangeEventType(tblEvent currEvent, string eventTypeId, bool checkDoubleBooking, ref string doubleBookingText)
        {
            DeleteCacheEvent();
            var pkId = "";
            bool dubbelBooked = true;
            if (checkDoubleBooking)
            {
                dubbelBooked = IsDoubledBooked(currEvent, ref pkId, ref doubleBookingText);

            }

            // When checkDoubleBooking is false, the condition is false whatever dubbelBooked
            // holds, so the update always runs.
            return (checkDoubleBooking && dubbelBooked) ? false : EventDB.Instance.UpdateEventChangeEventType(currEvent.pkId, eventTypeId);
		}

		/// <summary>
		/// For an event that belongs to a repeater, changes the type on every event of the same
		/// user that comes from the same repeater and still has the old type, from this event's
		/// start up to ten years ahead. Events that are double booked under the new type are left
		/// unchanged. Returns true in every path.
		/// </summary>
		public bool UpdateEventsWithSameEventTypeInRepeater(tblEvent currEvent, string newEventTypeId, string companyId, bool checkDoubleBooking, ref string doubleBookingText)
		{
			if(currEvent.fkSchemaRepeaterItemId != null)
			{
				var events = GetEventFromDateIdAndUserId(currEvent.dateStart, currEvent.dateStart.AddYears(10), currEvent.FkUserId);
				var eventType = GetEventTypeFromId(newEventTypeId);
				if (events != null && eventType != null) { //extra check if all is ok for doing this task
					// The filter compares against currEvent's old FkEventTypeId, so it has to run
					// before any type is changed. currEvent itself is included when the query
					// returns it.
					var eventsToUpdate = events.Where(e => (e.fkSchemaRepeaterItemId == currEvent.fkSchemaRepeaterItemId) && (e.FkEventTypeId == currEvent.FkEventTypeId)).ToList<tblEvent>();
					var doubleBookingTexts = new List<string>(); 
					foreach (var eventToUpdate in eventsToUpdate)
					{
						string doubleBookingTextTemp = "";

						//tblevent has issues when update because the eventtype is loaded from database. we need to crate manualy. (see issue 17942099)
						eventToUpdate.tblEventType = new tblEventType { pkId = newEventTypeId, TimeStart = eventType.TimeStart, TimeEnd = eventType.TimeEnd, Name = eventType.Name, Alias = eventType.Alias};
					
						// Calls the overload that always checks user double booking, so a clashing
						// event keeps its old type.
						SchemaManager.Instance.UpdateEventChangeEventType(eventToUpdate, newEventTypeId, ref doubleBookingTextTemp);
						if (!string.IsNullOrEmpty(doubleBookingTextTemp))
							doubleBookingTexts.Add(doubleBookingTextTemp);
					}
				}
			}
			return true;
		}

		public bool UpdateEventChangeEventTypeOnAllUpcoming(string newEventTypeId, string oldEventTypeId, DateTime date)
		{
            DeleteCacheEvent();
			return EventDB.Instance.UpdateEventChangeEventTypeOnAllUpcoming(newEventTypeId, oldEventTypeId, date);
		}

        /// <summary>
        /// Moves a user's events of one schema in the period to newUserId. When customerId is
        /// given, only events whose type belongs to that customer are moved, and types with no
        /// customer are dropped. Events that have staff time, an absence or an attestation are
        /// locked and are reported instead of moved.
        /// </summary>
        public string SwitchEventsForUserAndPeriodAndSchemaSafe(string userId, string newUserId, DateTime startDate, DateTime endDate, string schemaId, string customerId)
        {
            List<tblEvent> events = new List<tblEvent>();
            if (string.IsNullOrWhiteSpace(customerId))
            {
                events = GetEventFromDateIdAndUserId(startDate.AddDays(-1), endDate.AddDays(1), userId)
                    .Where(e => e.FkSchemaId == schemaId).ToList();
            }

            else
            {
                var allUserEvents = new List<tblEvent>();
                allUserEvents.AddRange(GetEventFromDateIdAndUserId(startDate.AddDays(-1), endDate.AddDays(1), userId)
                    .Where(e => e.FkSchemaId == schemaId));
                events.AddRange(allUserEvents.Where(tblEvent => tblEvent.tblEventType.tblCustomer != null)
                    .Where(tblEvent => tblEvent.tblEventType.tblCustomer.pkId == customerId));
            }

            var cm = CompanyManager.Instance;

            string pkId = "";
            var result = "Inga pass hittades att flytta";

            if (events != null && events.Count > 0)
            {
                result = "";
                foreach (var currEvent in events)
                {
                    if (currEvent.tblStaffTime.Count == 0 && currEvent.tblEventAbsence.Count == 0 && !currEvent.IsAttested)
                    {
                        // The event keeps its date, and a blank new id means the move failed. pkId
                        // is shared across iterations and is appended to the result as it stands
                        // after the call.
                        var newEventId = EventMove(currEvent.pkId, currEvent.dateStart.Date, newUserId, ref pkId, true);
                        
                        if (string.IsNullOrWhiteSpace(newEventId))
                            result += string.Format("{0}<br />", pkId);
                        else
                        {
                            var newEvent = RetrieveEventWithAllInfo(newEventId);
                            var eventClass = newEvent.tblEventType.tblEventClass.FirstOrDefault();
                            // The company setting is read again for each moved event. When
                            // overtime is on, the old event's overtime is removed for the old
                            // user. Overtime is then created for the new user only if the first
                            // event class has class type id 1.
                            var setting = cm.GetCompanySettingsMappingByCompanyIdAndSettingId(Util.CompanyId(), (int)Constants.CompanySettings.UseOvertime);
                            if (setting.val_bool.HasValue && setting.val_bool.Value)
                            {
                                if (eventClass != null && eventClass.tblEventClassType.id == 1)
                                {
                                    um.CreateOrUpdateOvertime(newUserId, newEventId, eventClass, 1);
                                }
                                um.DeleteOvertimeByEventId(currEvent.pkId, userId, Util.RetriveCurrentWebUser().pkId);                                
                            }
                        }
                    }
                    else
                    {
                        result += string.Format("{0} {1} är ett låst pass och kan inte flyttas.<br />", currEvent.dateStart.Date.ToShortDateString(), currEvent.tblEventType.DisplayDateLableAndName);
                    }
                }

                // Turns an all-success run into "ok". The not-found message stays when no events
                // matched.
                if (string.IsNullOrEmpty(result)) // Changing a boolean with multiple outcome value is bad and this see no fault in this practice
                    result = "ok";
            }

            return result;
        }

        /// <summary>
        /// Moves one event to another schema, using the same lock rule and the same result strings
        /// as the bulk move. A missing event returns the not-found message.
        /// </summary>
        public string SwitchEventToOtherSchema(string eventId, string schemaId, string userId)
        {
            var currEvent = RetriveEvent(eventId);

            string pkId = "";
            var result = "Inga pass hittades att flytta";
            if (currEvent == null)
                return result;
            if (currEvent.tblStaffTime.Count == 0 && currEvent.tblEventAbsence.Count == 0 && !currEvent.IsAttested && currEvent != null)
            {
                result = "";
                if (!EventMoveToAnotherSchema(currEvent, schemaId, ref pkId, userId))
                    result += string.Format("{0}<br />", pkId);
            }
            else
            {
                result += string.Format("{0} {1} är ett låst pass och kan inte flyttas.<br />", currEvent.dateStart.Date.ToShortDateString(), currEvent.tblEventType.DisplayDateLableAndName);
            }
            
            if (string.IsNullOrEmpty(result)) // Changing a boolean with multiple outcome value is bad and this see no fault in this practice
                result = "ok";
            return result;
        }

        public string DeleteEventsForUserAndPeriodAndSchemaSafe(string userId, DateTime startDate, DateTime endDate, string schemaId) {
            // Clamps the start to today. A start two days ago becomes today at midnight, while a
            // start in the future keeps its time of day.
            startDate = startDate.Date < DateTime.Now.Date ? startDate = DateTime.Now.Date : startDate;
            // Events that start before today are dropped even when the widened window returns
            // them, so past events are never deleted here.
            var events = GetEventFromDateIdAndUserId(startDate.AddDays(-1), endDate.AddDays(1), userId).Where(e => e.FkSchemaId == schemaId && e.dateStart.Date >= DateTime.Now.Date).ToList();
			var result = "Inga pass hittades att tas bort.";

			if(events != null && events.Count > 0)
			{
                DeleteCacheEvent();
				result = "";
				foreach(var currEvent in events)
				{
					var iResult = false;
					// Locked events are never passed to DeleteEvent. They are reported with the
					// same line as a failed delete.
					if(currEvent.tblStaffTime.Count == 0 && currEvent.tblEventAbsence.Count == 0 && !currEvent.IsAttested)
					{
						iResult = EventDB.Instance.DeleteEvent(currEvent);
					}
					if(!iResult)
						result += string.Format("{0} {1} kan inte tas bort.<br />", currEvent.dateStart.Date.ToShortDateString(), currEvent.tblEventType.DisplayDateLableAndName);
				}

				if(string.IsNullOrEmpty(result)) // Changing a boolean with multiple outcome value is bad and this see no fault in this practice
					result = "ok";
			}

			return result;
		}

        /// <summary>
        /// Deletes an event after detaching it from staff timers. The stored copy cEvent is read
        /// first because logging, the flex balance call with 5 and the overtime removal all need
        /// its data after the row is gone. The staff-timer detach runs before the delete and stays
        /// done even if the delete fails.
        /// </summary>
        public bool DeleteEventAndEventStaffTime(tblEvent newEvent, string currentUserId)
        {
            var cEvent = RetriveEvent(newEvent.pkId);
            
            DeleteCacheEvent();
            if (cEvent == null)
                return false;

            //Hantera staff time filter om det finns!!
            Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.DeleteEventFKFromStaffTimer(newEvent.pkId);
            if (EventDB.Instance.DeleteEvent(newEvent))
            {
                LogManager.LogEvent(cEvent, true);
				new UserManger().CallFlexSaldo(cEvent, currentUserId, 5);
                new UserManger().DeleteOvertimeByEventId(cEvent.pkId, cEvent.FkUserId, currentUserId);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Deletes an event. Deletion is refused when the schema does not allow overstaffing and
        /// removing the event would affect events held by either staffing-needs user. A missing
        /// schema counts as allowing overstaffing.
        /// </summary>
        public bool DeleteEvent(tblEvent newEvent)
        {
            string newEventPkId = "";
            var userManager = new UserManger();
            var cEvent = RetriveEvent(newEvent.pkId);
            if (cEvent == null)
                return false;

            bool overbemanningOn = true;

            var schema = GetSchema(cEvent.FkSchemaId);
            if (schema != null)
                overbemanningOn = schema.OverbemannaSchema;
            else
                overbemanningOn = true;

            newEventPkId = string.Format("{0}", cEvent.pkId);
            var overstaffedEvents = SchemaManager.Instance.IsOverstaffed(cEvent, ref newEventPkId, true);

            // An SMS reply (sms/in.aspx, AcceptRequestChange) deletes with no web user: the company of the event's user then.
            string companyId = Util.CompanyId() ?? userManager.RetriveUser(cEvent.FkUserId, true).FkCompanyId;
            var anyAnswerNeeds = userManager.RetriveSystemUserFromCompanyId(companyId).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList();
            var yesAnswerNeeds = userManager.RetriveSystemUserFromCompanyId(companyId).Where(u => u.UserName == "__StaffNeedsUser").ToList();

            // The "0" placeholder matches no real user, so the guard and the overtime exclusion
            // below then only look at real staffing-needs users.
            if (anyAnswerNeeds.Count == 0)
                anyAnswerNeeds.Add(new tblUsers { pkId = "0" });//empty for disabling the option;
            if (yesAnswerNeeds.Count == 0)
                yesAnswerNeeds.Add(new tblUsers { pkId = "0" });//empty for disabling the option;

            var dynamicUserId = anyAnswerNeeds[0].pkId;
            var staticUserId = yesAnswerNeeds[0].pkId;

            // The cache is cleared before the guard, so it is cleared even when the delete is
            // refused.
            DeleteCacheEvent(companyId);
            // Don't delete event UNLESS overbemanningSchema is turned on OR it will remove staffing needs for another schema as well -
            if (!overbemanningOn && (overstaffedEvents.Any(e => e.FkUserId == dynamicUserId) || overstaffedEvents.Any(e => e.FkUserId == staticUserId)))
                return false;

            // Handle delete for repeater schema For safety only Remove the event from this schema, we have to keep the mapping so users cant edit it again, however the Mapping to schema will be removed;
            if (cEvent.fkSchemaRepeaterItemId != null)
            {
                // Repeater events are only flagged and updated, never removed, and the log entry
                // is written only the first time the flag is set.
                if (!cEvent.isDeletedMappedToRepeater)
                    LogManager.LogEvent(cEvent, true);

                cEvent.isDeletedMappedToRepeater = true;
                return UpdateEvent(cEvent);
            }

            // Staff-timer references are detached only for event types with classification id 5.
            if (cEvent.tblEventType != null && cEvent.tblEventType.tblEventTypeClassification != null && cEvent.tblEventType.tblEventTypeClassification.pkId == 5)
            {
                Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.DeleteEventFKFromStaffTimer(newEvent.pkId);
            }
            
            var result = EventDB.Instance.DeleteEvent(newEvent);
            if (result)
            {
                LogManager.LogEvent(cEvent, true);
                //Delete overtime txs for other employee.
                if (cEvent.FkUserId != dynamicUserId && cEvent.FkUserId != staticUserId)
                    userManager.DeleteOvertimeByEventId(cEvent.pkId, cEvent.FkUserId, Util.RetriveCurrentWebUser()?.pkId);
            }
            
            return result;
        }

		/// <summary>
		/// Delegates to EventDB. Any exception is written to DBErrorLog and reported as false.
		/// </summary>
		public bool DeleteAttestedTimes(tblEvent selectedEvent){
			try
			{
			    return EventDB.Instance.DeleteAttestedTimes(selectedEvent); 
			}
			catch (Exception ex)
			{
			    DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
			    return false;
			}
		}

        #region Messages

        /// <summary>
        /// Writes an activity log entry when the current web user registers or withdraws interest
        /// in a need or a job request. Returns false for a null event, for a requestType outside 0
        /// to 3, or when any step throws, for example when there is no current web user.
        /// </summary>
        public bool LogQueueEvent(tblEvent cEvent, int requestType /* 0 - Assigned to event, 1 - Unassigned to event, 2 - Assigned to extra event, 3 - Unassigned to extra event*/)
        {
            try
            {
                var eventTypeName = "";
                if (cEvent != null)
                {
                    // The type name carries its own trailing ", ". With type name "Day", the
                    // parenthesis reads "(Day,  date, start-end)", and with no name it starts with
                    // a blank.
                    if (cEvent.tblEventType != null && cEvent.tblEventType.Name != "")
                        eventTypeName = cEvent.tblEventType.Name + ", ";

                    string assignmentText = "";
                    switch (requestType)
                    {
                        /* 0 - Assigned to event, 1 - Unassigned to event, 2 - Assigned to extra event, 3 - Unassigned to extra event*/
                        case 0: assignmentText = "har anmält sitt intresse på ett behov"; break;
                        case 1: assignmentText = "har avanmält sitt intresse på ett behov"; break;
                        case 2: assignmentText = "har anmält sitt intresse på en jobbförfrågan"; break;
                        case 3: assignmentText = "har avanmält sitt intresse på en jobbförfrågan"; break;
                        default: return false;
                    }

                    // The assignment text is joined into the format string itself, so it must not
                    // contain braces.
                    var logMessage = string.Format("{0} " + assignmentText + " ({1} {4}, {2}-{3})", Util.RetriveCurrentWebUser().FullName, eventTypeName, cEvent.WorkStartDateTime.ToShortTimeString(), cEvent.WorkEndDateTime.ToShortTimeString(), cEvent.dateStart.ToShortDateString());
                    var extraInfo = "Event ID: " + cEvent.pkId;
                    EventLogManager.Instance.AddLogChange(logMessage, extraInfo, null, null);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogQueueEvent", ex, new object[] { cEvent, "requestType: " + requestType });
                return false;
            }
        }

        /// <summary>
        /// Logs that the current web user has rolled out eventCount events to another user between
        /// two dates, with the repeater id as extra info. Any failure, such as a missing user, is
        /// written to DBErrorLog and reported as false.
        /// </summary>
        public bool LogRepeatingEvents(string userId, int eventCount, DateTime dateStart, DateTime dateEnd, string newRepeaterPkId)
        {
            try
            {
                var umg = new UserManger();
                var user = umg.RetriveUser(userId, true);
                var logMessage = string.Format("{0} har rullat ut {1} pass på {2} mellan {3} och {4}", Util.RetriveCurrentWebUser().FullName, eventCount, user.FullName,
                    dateStart.ToShortDateString(), dateEnd.ToShortDateString());
                var extraInfo = "Repeater ID: " + newRepeaterPkId;
                EventLogManager.Instance.AddLogChange(logMessage, extraInfo, null, null);
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogRepeatingEvent", newRepeaterPkId, ex);
                return false;
            }
        }

        #endregion
	}
}
