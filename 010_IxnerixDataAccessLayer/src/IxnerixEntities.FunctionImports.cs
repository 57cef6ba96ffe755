/*
 * Wraps database stored procedures as typed methods on the entity context, so callers can run them
 * like ordinary calls. Each method follows the same path: every argument becomes a named
 * ObjectParameter, and a null argument becomes a typed NULL instead of a value. The parameters
 * then go, with the function import's name, to ObjectContext.ExecuteFunction. Methods declared int
 * get back the count the provider reports for the command. Methods declared ObjectResult<T> get
 * the procedure's rows, read as the result is enumerated. The methods share no state beyond the
 * context and its connection, and need no particular call order.
 */
using System;
using System.Data.Objects;

namespace Ixnerix.DataAccessLayer
{
	/// <summary>
	/// The function imports the callers use that the other IxnerixEntities files lack, written in
	/// their style. Parameter names are the procedures' parameter names.
	/// </summary>
	public partial class IxnerixEntities : ObjectContext
	{
		/// <summary>
		/// Both arguments reach the procedure exactly as passed; this method neither checks nor
		/// transforms the new password text.
		/// </summary>
		public int pChangeUserPswrd(string userId, string newPswrd)
		{
			ObjectParameter userIdParameter;
			// The value constructor takes its parameter type from the value, which a null cannot
			// supply. A null argument therefore takes the else branch and is sent as a NULL of the
			// declared type. An empty string is not null, so it is sent as an empty string, not as
			// NULL.
			if (userId != null)
			{
				// The name given here must match the function import's parameter name exactly; a
				// typo is not caught when this file compiles.
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				// The type-only constructor leaves the value unset, so the procedure receives NULL
				// for userId.
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter newPswrdParameter;
			if (newPswrd != null)
			{
				newPswrdParameter = new ObjectParameter("newPswrd", newPswrd);
			}
			else
			{
				newPswrdParameter = new ObjectParameter("newPswrd", typeof(string));
			}
			
			// The non-generic ExecuteFunction returns an int, the count the provider reports for
			// the command, and reads no result rows. Any rows the procedure selects are not
			// returned to the caller.
			return base.ExecuteFunction("pChangeUserPswrd", userIdParameter, newPswrdParameter);
		}
		
		/// <summary>
		/// The result rows each carry one integer column that may be NULL, which is why the element
		/// type is Nullable&lt;int&gt;. An ObjectResult can be enumerated only once, so a caller
		/// that needs the value twice must copy it out first, for example with FirstOrDefault or
		/// ToList.
		/// </summary>
		public ObjectResult<Nullable<int>> pAddBreakOnStaffTimer(string staffTimeId, string userId)
		{
			ObjectParameter staffTimeIdParameter;
			if (staffTimeId != null)
			{
				staffTimeIdParameter = new ObjectParameter("staffTimeId", staffTimeId);
			}
			else
			{
				staffTimeIdParameter = new ObjectParameter("staffTimeId", typeof(string));
			}
			
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			// The first string must be the function import's name in the model's container; it is
			// looked up when this line runs, not when the file compiles.
			return base.ExecuteFunction<Nullable<int>>("pAddBreakOnStaffTimer", staffTimeIdParameter, userIdParameter);
		}
		
		/// <summary>
		/// A single-parameter version of the same shape: a null staffTimeId is sent as a NULL
		/// string.
		/// </summary>
		public ObjectResult<Nullable<int>> pIsOnStaffTimerBreak(string staffTimeId)
		{
			ObjectParameter staffTimeIdParameter;
			if (staffTimeId != null)
			{
				staffTimeIdParameter = new ObjectParameter("staffTimeId", staffTimeId);
			}
			else
			{
				staffTimeIdParameter = new ObjectParameter("staffTimeId", typeof(string));
			}
			
			// The procedure's answer comes back as rows of one nullable integer; an empty result
			// and a NULL row both have to be handled by the caller.
			return base.ExecuteFunction<Nullable<int>>("pIsOnStaffTimerBreak", staffTimeIdParameter);
		}
		
		/// <summary>
		/// Six arguments, three of them value types wrapped in Nullable. Each Nullable argument is
		/// tested with HasValue rather than compared with null, but the effect is the same: no
		/// value means a typed NULL.
		/// </summary>
		public ObjectResult<Nullable<int>> spCreateOrUpdateFlexTime(string userId, string eventId, Nullable<int> saldo, Nullable<System.DateTime> date, string modifiedBy, Nullable<int> triggerId)
		{
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter saldoParameter;
			if (saldo.HasValue)
			{
				// When saldo has a value, the Nullable<int> is boxed as a plain Int32. For
				// example, saldo = 30 yields a boxed 30 and an Int32 parameter. With saldo = null,
				// the else branch below yields an Int32 parameter with no value, that is NULL.
				saldoParameter = new ObjectParameter("saldo", saldo);
			}
			else
			{
				// The type given is the underlying int, not int?, so the procedure still sees an
				// integer-typed parameter when it gets NULL.
				saldoParameter = new ObjectParameter("saldo", typeof(int));
			}
			
			ObjectParameter dateParameter;
			if (date.HasValue)
			{
				dateParameter = new ObjectParameter("date", date);
			}
			else
			{
				// A missing date goes out as a NULL typed as DateTime, not as DateTime.MinValue,
				// so the procedure can tell "no date" apart from any real date.
				dateParameter = new ObjectParameter("date", typeof(System.DateTime));
			}
			
			ObjectParameter modifiedByParameter;
			if (modifiedBy != null)
			{
				modifiedByParameter = new ObjectParameter("modifiedBy", modifiedBy);
			}
			else
			{
				modifiedByParameter = new ObjectParameter("modifiedBy", typeof(string));
			}
			
			ObjectParameter triggerIdParameter;
			if (triggerId.HasValue)
			{
				triggerIdParameter = new ObjectParameter("triggerId", triggerId);
			}
			else
			{
				triggerIdParameter = new ObjectParameter("triggerId", typeof(int));
			}
			
			// The parameter objects are listed in the same order the method declares its
			// arguments.
			return base.ExecuteFunction<Nullable<int>>("spCreateOrUpdateFlexTime", userIdParameter, eventIdParameter, saldoParameter, dateParameter, modifiedByParameter, triggerIdParameter);
		}
		
		/// <summary>
		/// It has the same arguments, null handling and result shape as spCreateOrUpdateFlexTime;
		/// only the procedure name differs. A change to one signature likely needs the same change
		/// in the other.
		/// </summary>
		public ObjectResult<Nullable<int>> spCreateOrUpdateOvertime(string userId, string eventId, Nullable<int> saldo, Nullable<System.DateTime> date, string modifiedBy, Nullable<int> triggerId)
		{
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter saldoParameter;
			if (saldo.HasValue)
			{
				saldoParameter = new ObjectParameter("saldo", saldo);
			}
			else
			{
				saldoParameter = new ObjectParameter("saldo", typeof(int));
			}
			
			ObjectParameter dateParameter;
			if (date.HasValue)
			{
				dateParameter = new ObjectParameter("date", date);
			}
			else
			{
				dateParameter = new ObjectParameter("date", typeof(System.DateTime));
			}
			
			ObjectParameter modifiedByParameter;
			if (modifiedBy != null)
			{
				modifiedByParameter = new ObjectParameter("modifiedBy", modifiedBy);
			}
			else
			{
				modifiedByParameter = new ObjectParameter("modifiedBy", typeof(string));
			}
			
			ObjectParameter triggerIdParameter;
			if (triggerId.HasValue)
			{
				triggerIdParameter = new ObjectParameter("triggerId", triggerId);
			}
			else
			{
				triggerIdParameter = new ObjectParameter("triggerId", typeof(int));
			}
			
			return base.ExecuteFunction<Nullable<int>>("spCreateOrUpdateOvertime", userIdParameter, eventIdParameter, saldoParameter, dateParameter, modifiedByParameter, triggerIdParameter);
		}
		
		/// <summary>
		/// userId and currentUserId are separate string arguments. Passing them in the wrong order
		/// still compiles, because both are strings, and reaches the procedure unnoticed.
		/// </summary>
		public ObjectResult<Nullable<int>> spRemoveAbsenceAndReturnOvertime(string eventId, string userId, string currentUserId, Nullable<System.DateTime> date)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter currentUserIdParameter;
			if (currentUserId != null)
			{
				currentUserIdParameter = new ObjectParameter("currentUserId", currentUserId);
			}
			else
			{
				currentUserIdParameter = new ObjectParameter("currentUserId", typeof(string));
			}
			
			ObjectParameter dateParameter;
			if (date.HasValue)
			{
				dateParameter = new ObjectParameter("date", date);
			}
			else
			{
				dateParameter = new ObjectParameter("date", typeof(System.DateTime));
			}
			
			return base.ExecuteFunction<Nullable<int>>("spRemoveAbsenceAndReturnOvertime", eventIdParameter, userIdParameter, currentUserIdParameter, dateParameter);
		}
		
		/// <summary>
		/// It shares the exact argument list of spRemoveAbsenceAndReturnOvertime, but calls a
		/// different procedure.
		/// </summary>
		public ObjectResult<Nullable<int>> spDeleteOvertimeByEventId(string eventId, string userId, string currentUserId, Nullable<System.DateTime> date)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter currentUserIdParameter;
			if (currentUserId != null)
			{
				currentUserIdParameter = new ObjectParameter("currentUserId", currentUserId);
			}
			else
			{
				currentUserIdParameter = new ObjectParameter("currentUserId", typeof(string));
			}
			
			ObjectParameter dateParameter;
			if (date.HasValue)
			{
				dateParameter = new ObjectParameter("date", date);
			}
			else
			{
				dateParameter = new ObjectParameter("date", typeof(System.DateTime));
			}
			
			return base.ExecuteFunction<Nullable<int>>("spDeleteOvertimeByEventId", eventIdParameter, userIdParameter, currentUserIdParameter, dateParameter);
		}
		
		/// <summary>
		/// amountOfRows is optional here. A null is sent as an Int32 NULL, and how many rows that
		/// returns depends on the procedure.
		/// </summary>
		public ObjectResult<RetriveOvertimeByUserId_Result> RetriveOvertimeByUserId(string userId, Nullable<int> amountOfRows)
		{
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter amountOfRowsParameter;
			if (amountOfRows.HasValue)
			{
				amountOfRowsParameter = new ObjectParameter("amountOfRows", amountOfRows);
			}
			else
			{
				amountOfRowsParameter = new ObjectParameter("amountOfRows", typeof(int));
			}
			
			// Each row is materialized as a RetriveOvertimeByUserId_Result object, whose
			// properties must match the procedure's column names and types.
			return base.ExecuteFunction<RetriveOvertimeByUserId_Result>("RetriveOvertimeByUserId", userIdParameter, amountOfRowsParameter);
		}
		
		/// <summary>
		/// This is the company-level counterpart of RetriveOvertimeByUserId, with the same
		/// amountOfRows handling and a company id in place of the user id.
		/// </summary>
		public ObjectResult<ListOvertimeByCompanyId_Result> ListOvertimeByCompanyId(string companyId, Nullable<int> amountOfRows)
		{
			ObjectParameter companyIdParameter;
			if (companyId != null)
			{
				companyIdParameter = new ObjectParameter("companyId", companyId);
			}
			else
			{
				companyIdParameter = new ObjectParameter("companyId", typeof(string));
			}
			
			ObjectParameter amountOfRowsParameter;
			if (amountOfRows.HasValue)
			{
				amountOfRowsParameter = new ObjectParameter("amountOfRows", amountOfRows);
			}
			else
			{
				amountOfRowsParameter = new ObjectParameter("amountOfRows", typeof(int));
			}
			
			return base.ExecuteFunction<ListOvertimeByCompanyId_Result>("ListOvertimeByCompanyId", companyIdParameter, amountOfRowsParameter);
		}
		
		/// <summary>
		/// This returns only the affected-row count; the new description is not read back.
		/// </summary>
		public int pAddNewDescriptionToEventType(string eventTypeId, string description)
		{
			ObjectParameter eventTypeIdParameter;
			if (eventTypeId != null)
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", eventTypeId);
			}
			else
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", typeof(string));
			}
			
			ObjectParameter descriptionParameter;
			if (description != null)
			{
				descriptionParameter = new ObjectParameter("description", description);
			}
			else
			{
				descriptionParameter = new ObjectParameter("description", typeof(string));
			}
			
			return base.ExecuteFunction("pAddNewDescriptionToEventType", eventTypeIdParameter, descriptionParameter);
		}
		
		/// <summary>
		/// The result type carries the function's own name rather than a _Result suffix. Rows are
		/// materialized into that type, so its properties must line up with the procedure's
		/// columns. dateStart and dateEnd are each sent as NULL when missing.
		/// </summary>
		public ObjectResult<ListEventsForCalendarByUserIdAndDate> ListEventsForCalendarByUserIdAndDate(string userId, Nullable<System.DateTime> dateStart, Nullable<System.DateTime> dateEnd)
		{
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter dateStartParameter;
			if (dateStart.HasValue)
			{
				dateStartParameter = new ObjectParameter("dateStart", dateStart);
			}
			else
			{
				dateStartParameter = new ObjectParameter("dateStart", typeof(System.DateTime));
			}
			
			ObjectParameter dateEndParameter;
			if (dateEnd.HasValue)
			{
				dateEndParameter = new ObjectParameter("dateEnd", dateEnd);
			}
			else
			{
				dateEndParameter = new ObjectParameter("dateEnd", typeof(System.DateTime));
			}
			
			return base.ExecuteFunction<ListEventsForCalendarByUserIdAndDate>("ListEventsForCalendarByUserIdAndDate", userIdParameter, dateStartParameter, dateEndParameter);
		}
		
		/// <summary>
		/// This procedure takes no parameters, so the call passes only the function import name.
		/// </summary>
		public ObjectResult<ListLowActivityCompanies_Result> ListLowActivityCompanies()
		{
			return base.ExecuteFunction<ListLowActivityCompanies_Result>("ListLowActivityCompanies");
		}
		
		/// <summary>
		/// Same shape as the method above: no parameters, and rows of a dedicated result type.
		/// </summary>
		public ObjectResult<ListCompaniesWithNoMaxUsers_Result> ListCompaniesWithNoMaxUsers()
		{
			return base.ExecuteFunction<ListCompaniesWithNoMaxUsers_Result>("ListCompaniesWithNoMaxUsers");
		}
		
		public ObjectResult<ListCustomerSoonToBeInActive_Result> ListCustomerSoonToBeInActive()
		{
			return base.ExecuteFunction<ListCustomerSoonToBeInActive_Result>("ListCustomerSoonToBeInActive");
		}
		
		/// <summary>
		/// This passes a single event id; only the reported count comes back.
		/// </summary>
		public int pNeedEventQueueDeleteEvent(string eventId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			return base.ExecuteFunction("pNeedEventQueueDeleteEvent", eventIdParameter);
		}
		
		/// <summary>
		/// Two string ids in a row. Their order in a call decides which one the procedure takes as
		/// the event and which as the original need event.
		/// </summary>
		public int UpdateOriginalNeedIdOnEvent(string eventId, string originalNeedEventId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter originalNeedEventIdParameter;
			if (originalNeedEventId != null)
			{
				originalNeedEventIdParameter = new ObjectParameter("originalNeedEventId", originalNeedEventId);
			}
			else
			{
				originalNeedEventIdParameter = new ObjectParameter("originalNeedEventId", typeof(string));
			}
			
			return base.ExecuteFunction("UpdateOriginalNeedIdOnEvent", eventIdParameter, originalNeedEventIdParameter);
		}
		
		/// <summary>
		/// Rows of a single string column come back. The caller reads the procedure's answer from
		/// the first one, if any.
		/// </summary>
		public ObjectResult<string> pReplaceTblEventTypeWithClone(string eventId, string eventTypeId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter eventTypeIdParameter;
			if (eventTypeId != null)
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", eventTypeId);
			}
			else
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", typeof(string));
			}
			
			return base.ExecuteFunction<string>("pReplaceTblEventTypeWithClone", eventIdParameter, eventTypeIdParameter);
		}
		
		/// <summary>
		/// Five arguments of which four are strings, so a call that mixes up eventTypeId, userId,
		/// staffNeedUser or schemaId still compiles. Only eventDate is a Nullable value, sent as a
		/// DateTime NULL when missing.
		/// </summary>
		public int pNeedEventQueueUserRequest(string eventTypeId, string userId, Nullable<System.DateTime> eventDate, string staffNeedUser, string schemaId)
		{
			ObjectParameter eventTypeIdParameter;
			if (eventTypeId != null)
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", eventTypeId);
			}
			else
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", typeof(string));
			}
			
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter eventDateParameter;
			if (eventDate.HasValue)
			{
				eventDateParameter = new ObjectParameter("eventDate", eventDate);
			}
			else
			{
				eventDateParameter = new ObjectParameter("eventDate", typeof(System.DateTime));
			}
			
			ObjectParameter staffNeedUserParameter;
			if (staffNeedUser != null)
			{
				staffNeedUserParameter = new ObjectParameter("staffNeedUser", staffNeedUser);
			}
			else
			{
				staffNeedUserParameter = new ObjectParameter("staffNeedUser", typeof(string));
			}
			
			ObjectParameter schemaIdParameter;
			if (schemaId != null)
			{
				schemaIdParameter = new ObjectParameter("schemaId", schemaId);
			}
			else
			{
				schemaIdParameter = new ObjectParameter("schemaId", typeof(string));
			}
			
			return base.ExecuteFunction("pNeedEventQueueUserRequest", eventTypeIdParameter, userIdParameter, eventDateParameter, staffNeedUserParameter, schemaIdParameter);
		}
		
		/// <summary>
		/// userId comes before eventTypeId here, the reverse of pNeedEventQueueUserRequest. A call
		/// copied from that method with the arguments kept in the same order would pass them
		/// swapped.
		/// </summary>
		public int pNeedEventQueueUserCancel(string userId, string eventTypeId, Nullable<System.DateTime> eventDate)
		{
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter eventTypeIdParameter;
			if (eventTypeId != null)
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", eventTypeId);
			}
			else
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", typeof(string));
			}
			
			ObjectParameter eventDateParameter;
			if (eventDate.HasValue)
			{
				eventDateParameter = new ObjectParameter("eventDate", eventDate);
			}
			else
			{
				eventDateParameter = new ObjectParameter("eventDate", typeof(System.DateTime));
			}
			
			return base.ExecuteFunction("pNeedEventQueueUserCancel", userIdParameter, eventTypeIdParameter, eventDateParameter);
		}
		
		/// <summary>
		/// This takes the same eventTypeId, eventDate and schemaId as the request method and
		/// returns rows of pNeedEventListQueues_Result.
		/// </summary>
		public ObjectResult<pNeedEventListQueues_Result> pNeedEventListQueues(string eventTypeId, Nullable<System.DateTime> eventDate, string schemaId)
		{
			ObjectParameter eventTypeIdParameter;
			if (eventTypeId != null)
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", eventTypeId);
			}
			else
			{
				eventTypeIdParameter = new ObjectParameter("eventTypeId", typeof(string));
			}
			
			ObjectParameter eventDateParameter;
			if (eventDate.HasValue)
			{
				eventDateParameter = new ObjectParameter("eventDate", eventDate);
			}
			else
			{
				eventDateParameter = new ObjectParameter("eventDate", typeof(System.DateTime));
			}
			
			ObjectParameter schemaIdParameter;
			if (schemaId != null)
			{
				schemaIdParameter = new ObjectParameter("schemaId", schemaId);
			}
			else
			{
				schemaIdParameter = new ObjectParameter("schemaId", typeof(string));
			}
			
			return base.ExecuteFunction<pNeedEventListQueues_Result>("pNeedEventListQueues", eventTypeIdParameter, eventDateParameter, schemaIdParameter);
		}
		
		/// <summary>
		/// All four arguments are strings: the existing event, the booker, the user and a new event
		/// id. Only their positions keep them apart.
		/// </summary>
		public int pNeedEventQueueBookUser(string eventId, string bookerId, string userId, string newEventId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter bookerIdParameter;
			if (bookerId != null)
			{
				bookerIdParameter = new ObjectParameter("bookerId", bookerId);
			}
			else
			{
				bookerIdParameter = new ObjectParameter("bookerId", typeof(string));
			}
			
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			ObjectParameter newEventIdParameter;
			if (newEventId != null)
			{
				newEventIdParameter = new ObjectParameter("newEventId", newEventId);
			}
			else
			{
				newEventIdParameter = new ObjectParameter("newEventId", typeof(string));
			}
			
			return base.ExecuteFunction("pNeedEventQueueBookUser", eventIdParameter, bookerIdParameter, userIdParameter, newEventIdParameter);
		}
		
		/// <summary>
		/// The target event type comes first and the source last, with createdBy between them.
		/// Swapping the two type ids compiles and runs the procedure in the opposite direction.
		/// </summary>
		public int pCopyEventClassToEvent(string toEventType, string createdBy, string fromEventType)
		{
			ObjectParameter toEventTypeParameter;
			if (toEventType != null)
			{
				toEventTypeParameter = new ObjectParameter("toEventType", toEventType);
			}
			else
			{
				toEventTypeParameter = new ObjectParameter("toEventType", typeof(string));
			}
			
			ObjectParameter createdByParameter;
			if (createdBy != null)
			{
				createdByParameter = new ObjectParameter("createdBy", createdBy);
			}
			else
			{
				createdByParameter = new ObjectParameter("createdBy", typeof(string));
			}
			
			ObjectParameter fromEventTypeParameter;
			if (fromEventType != null)
			{
				fromEventTypeParameter = new ObjectParameter("fromEventType", fromEventType);
			}
			else
			{
				fromEventTypeParameter = new ObjectParameter("fromEventType", typeof(string));
			}
			
			return base.ExecuteFunction("pCopyEventClassToEvent", toEventTypeParameter, createdByParameter, fromEventTypeParameter);
		}
		
		/// <summary>
		/// This sends one event id and returns only the reported count.
		/// </summary>
		public int pRemoveEventfkOriginalNeedEventId(string eventId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			return base.ExecuteFunction("pRemoveEventfkOriginalNeedEventId", eventIdParameter);
		}
		
		/// <summary>
		/// eventId comes before schemaId; both are strings, so their order in a call matters.
		/// </summary>
		public int MoveEventToAnotherSchema(string eventId, string schemaId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter schemaIdParameter;
			if (schemaId != null)
			{
				schemaIdParameter = new ObjectParameter("schemaId", schemaId);
			}
			else
			{
				schemaIdParameter = new ObjectParameter("schemaId", typeof(string));
			}
			
			return base.ExecuteFunction("MoveEventToAnotherSchema", eventIdParameter, schemaIdParameter);
		}
		
		/// <summary>
		/// This passes the event and the user, and returns the reported count rather than any rows.
		/// </summary>
		public int pDeleteAllOvertimeOnEvent(string eventId, string userId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			ObjectParameter userIdParameter;
			if (userId != null)
			{
				userIdParameter = new ObjectParameter("userId", userId);
			}
			else
			{
				userIdParameter = new ObjectParameter("userId", typeof(string));
			}
			
			return base.ExecuteFunction("pDeleteAllOvertimeOnEvent", eventIdParameter, userIdParameter);
		}
		
		/// <summary>
		/// Unlike pDeleteAllOvertimeOnEvent, this reads rows: one nullable integer column per row,
		/// to be enumerated once.
		/// </summary>
		public ObjectResult<Nullable<int>> pRetrieveOvertimeByEventId(string eventId)
		{
			ObjectParameter eventIdParameter;
			if (eventId != null)
			{
				eventIdParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				eventIdParameter = new ObjectParameter("eventId", typeof(string));
			}
			
			return base.ExecuteFunction<Nullable<int>>("pRetrieveOvertimeByEventId", eventIdParameter);
		}
	}
}
