/*
 * Exposes database stored procedures and one composable model function as typed methods on the
 * IxnerixEntities object context, covering competences, event types and their add-ons, refresh
 * tokens, event lists, schemas, messages and terms acceptance. Each procedure wrapper follows the
 * same path: every argument becomes a named ObjectParameter, a null argument becomes a parameter
 * carrying only its CLR type so the database receives a typed NULL, and the parameters go to
 * ObjectContext.ExecuteFunction under the function import's name. Wrappers returning int give the
 * affected-row count. Those returning ObjectResult stream rows that can be read once, while the
 * context is still alive. SplitStringWithIdsIntoTable instead builds a deferred Entity SQL query.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;

namespace Ixnerix.DataAccessLayer
{
	public partial class IxnerixEntities : ObjectContext
	{
		/// <summary>
		/// Runs pUpdateFlexUsers and hands back the row count from ExecuteFunction; nothing else
		/// comes back to the caller, so results of the update can only be seen by querying
		/// afterwards.
		/// </summary>
		public int pUpdateFlexUsers(string usersWithFlex, string companyId)
		{
			ObjectParameter usersWithFlexParameter;
			// For example, pUpdateFlexUsers(null, "42") sends usersWithFlex as a string-typed NULL
			// and companyId with the value "42".
			if (usersWithFlex != null)
			{
				usersWithFlexParameter = new ObjectParameter("usersWithFlex", usersWithFlex);
			}
			else
			{
				// The type-only constructor leaves the value unset but still tells the provider
				// the parameter is a string, which lets the NULL be bound with a known type.
				usersWithFlexParameter = new ObjectParameter("usersWithFlex", typeof(string));
			}
	
			ObjectParameter companyIdParameter;
			if (companyId != null)
			{
				companyIdParameter = new ObjectParameter("companyId", companyId);
			}
			else
			{
				companyIdParameter = new ObjectParameter("companyId", typeof(string));
			}
	
			// The first argument must match a function import name in the model exactly;
			// parameters are passed by the names given to each ObjectParameter.
			return base.ExecuteFunction("pUpdateFlexUsers", usersWithFlexParameter, companyIdParameter);
		}
	
		/// <summary>
		/// Both id lists travel as single strings rather than collections, so callers must join the
		/// ids into whatever text format the procedure parses.
		/// </summary>
		public int pAddCompetencesToUsers(string stringWithUserIds, string stringWithCompetenceIds, string modifiedBy)
		{
			ObjectParameter stringWithUserIdsParameter;
			if (stringWithUserIds != null)
			{
				stringWithUserIdsParameter = new ObjectParameter("stringWithUserIds", stringWithUserIds);
			}
			else
			{
				stringWithUserIdsParameter = new ObjectParameter("stringWithUserIds", typeof(string));
			}
	
			ObjectParameter stringWithCompetenceIdsParameter;
			if (stringWithCompetenceIds != null)
			{
				stringWithCompetenceIdsParameter = new ObjectParameter("stringWithCompetenceIds", stringWithCompetenceIds);
			}
			else
			{
				stringWithCompetenceIdsParameter = new ObjectParameter("stringWithCompetenceIds", typeof(string));
			}
	
			// A null modifiedBy is not replaced here with any default; it reaches the procedure as
			// NULL.
			ObjectParameter modifiedByParameter;
			if (modifiedBy != null)
			{
				modifiedByParameter = new ObjectParameter("modifiedBy", modifiedBy);
			}
			else
			{
				modifiedByParameter = new ObjectParameter("modifiedBy", typeof(string));
			}
	
			return base.ExecuteFunction("pAddCompetencesToUsers", stringWithUserIdsParameter, stringWithCompetenceIdsParameter, modifiedByParameter);
		}
	
		/// <summary>
		/// Mixes a text list of user ids with a single nullable integer competence id, plus company
		/// and modifier strings.
		/// </summary>
		public int pUpdateUserCompetence(string stringWithUserIds, Nullable<int> competenceId, string companyId, string modifiedBy)
		{
			ObjectParameter stringWithUserIdsParameter;
			if (stringWithUserIds != null)
			{
				stringWithUserIdsParameter = new ObjectParameter("stringWithUserIds", stringWithUserIds);
			}
			else
			{
				stringWithUserIdsParameter = new ObjectParameter("stringWithUserIds", typeof(string));
			}
	
			ObjectParameter competenceIdParameter;
			// Nullable<int> is tested with HasValue; when set, the boxed value is sent, so
			// competenceId = 7 becomes an int parameter holding 7.
			if (competenceId.HasValue)
			{
				competenceIdParameter = new ObjectParameter("competenceId", competenceId);
			}
			else
			{
				// typeof(int) keeps the parameter integer-typed when no competence id is given, so
				// the procedure receives an int NULL rather than an untyped one.
				competenceIdParameter = new ObjectParameter("competenceId", typeof(int));
			}
	
			ObjectParameter companyIdParameter;
			if (companyId != null)
			{
				companyIdParameter = new ObjectParameter("companyId", companyId);
			}
			else
			{
				companyIdParameter = new ObjectParameter("companyId", typeof(string));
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
	
			return base.ExecuteFunction("pUpdateUserCompetence", stringWithUserIdsParameter, competenceIdParameter, companyIdParameter, modifiedByParameter);
		}
	
		/// <summary>
		/// Maps each row into ListUserCompetences_Result; the ObjectResult reads rows as it is
		/// enumerated and throws if enumerated a second time, so copy it, for instance with ToList,
		/// before reusing the rows.
		/// </summary>
		public ObjectResult<ListUserCompetences_Result> ListUserCompetences(string userId)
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
	
			return base.ExecuteFunction<ListUserCompetences_Result>("ListUserCompetences", userIdParameter);
		}
	
		/// <summary>
		/// Materializes tblUserCompetence entities under the default AppendOnly merge option, which
		/// attaches new rows to the context but leaves an already-tracked entity with the same key
		/// unchanged.
		/// </summary>
		public ObjectResult<tblUserCompetence> pListUserCompetences(string userId)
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
	
			return base.ExecuteFunction<tblUserCompetence>("pListUserCompetences", userIdParameter);
		}
	
		/// <summary>
		/// Same procedure with a caller-chosen MergeOption: OverwriteChanges refreshes tracked
		/// entities from the returned rows, and NoTracking returns entities the context does not
		/// track.
		/// </summary>
		public ObjectResult<tblUserCompetence> pListUserCompetences(string userId, MergeOption mergeOption)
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
	
			// The merge option goes before the parameter list because the parameters are a params
			// array that must come last.
			return base.ExecuteFunction<tblUserCompetence>("pListUserCompetences", mergeOption, userIdParameter);
		}

		/// <summary>
		/// Links a text list of competence ids to one event type; as with pAddCompetencesToUsers
		/// the list is a single string built by the caller.
		/// </summary>
		public int pAddCompetencesToEventType(string eventType, string stringWithCompetenceIds, string modifiedBy)
		{
			ObjectParameter eventTypeParameter;
			if (eventType != null)
			{
				eventTypeParameter = new ObjectParameter("eventType", eventType);
			}
			else
			{
				eventTypeParameter = new ObjectParameter("eventType", typeof(string));
			}
	
			ObjectParameter stringWithCompetenceIdsParameter;
			if (stringWithCompetenceIds != null)
			{
				stringWithCompetenceIdsParameter = new ObjectParameter("stringWithCompetenceIds", stringWithCompetenceIds);
			}
			else
			{
				stringWithCompetenceIdsParameter = new ObjectParameter("stringWithCompetenceIds", typeof(string));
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
	
			return base.ExecuteFunction("pAddCompetencesToEventType", eventTypeParameter, stringWithCompetenceIdsParameter, modifiedByParameter);
		}
	
		/// <summary>
		/// Returns tblEventTypeCompetence entities for one event type id, tracked with the default
		/// AppendOnly option.
		/// </summary>
		public ObjectResult<tblEventTypeCompetence> pListEventTypeCompetences(string eventTypeId)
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
	
			return base.ExecuteFunction<tblEventTypeCompetence>("pListEventTypeCompetences", eventTypeIdParameter);
		}
	
		/// <summary>
		/// Variant taking a MergeOption, for callers that need fresh values over tracked ones or
		/// untracked results.
		/// </summary>
		public ObjectResult<tblEventTypeCompetence> pListEventTypeCompetences(string eventTypeId, MergeOption mergeOption)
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
	
			return base.ExecuteFunction<tblEventTypeCompetence>("pListEventTypeCompetences", mergeOption, eventTypeIdParameter);
		}
	
		/// <summary>
		/// The user's competences are passed in as one string next to userId, so the procedure
		/// works from that text rather than looking the competences up by itself from userId alone.
		/// </summary>
		public ObjectResult<tblEvent> pListFutureEventsWhereUserLacksCompetence(string userId, string stringWithUserCompetences)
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
	
			ObjectParameter stringWithUserCompetencesParameter;
			if (stringWithUserCompetences != null)
			{
				stringWithUserCompetencesParameter = new ObjectParameter("stringWithUserCompetences", stringWithUserCompetences);
			}
			else
			{
				stringWithUserCompetencesParameter = new ObjectParameter("stringWithUserCompetences", typeof(string));
			}
	
			return base.ExecuteFunction<tblEvent>("pListFutureEventsWhereUserLacksCompetence", userIdParameter, stringWithUserCompetencesParameter);
		}
	
		/// <summary>
		/// MergeOption variant of the same call; the rows are tblEvent entities, so the option
		/// decides whether they replace or keep values of events already tracked.
		/// </summary>
		public ObjectResult<tblEvent> pListFutureEventsWhereUserLacksCompetence(string userId, string stringWithUserCompetences, MergeOption mergeOption)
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
	
			ObjectParameter stringWithUserCompetencesParameter;
			if (stringWithUserCompetences != null)
			{
				stringWithUserCompetencesParameter = new ObjectParameter("stringWithUserCompetences", stringWithUserCompetences);
			}
			else
			{
				stringWithUserCompetencesParameter = new ObjectParameter("stringWithUserCompetences", typeof(string));
			}
	
			return base.ExecuteFunction<tblEvent>("pListFutureEventsWhereUserLacksCompetence", mergeOption, userIdParameter, stringWithUserCompetencesParameter);
		}

		/// <summary>
		/// EdmFunction binds this method to the model function SplitStringWithIdsIntoTable in the
		/// IxnerixEntities namespace, so when it appears inside a LINQ to Entities query it is
		/// translated into a call to that function instead of being run as C#.
		/// </summary>
		[EdmFunction("IxnerixEntities", "SplitStringWithIdsIntoTable")]
		public IQueryable<string> SplitStringWithIdsIntoTable(string stringwithIds)
		{
			ObjectParameter stringwithIdsParameter;
			if (stringwithIds != null)
			{
				stringwithIdsParameter = new ObjectParameter("stringwithIds", stringwithIds);
			}
			else
			{
				stringwithIdsParameter = new ObjectParameter("stringwithIds", typeof(string));
			}
	
			// The "@stringwithIds" placeholder in the Entity SQL text must match the
			// ObjectParameter name exactly, including the lower-case w. Nothing executes here; the
			// query runs only when the IQueryable is enumerated or composed into a larger query.
			return base.CreateQuery<string>("[IxnerixEntities].[SplitStringWithIdsIntoTable](@stringwithIds)", stringwithIdsParameter);
		}
	
		/// <summary>
		/// Returns one string per row of the procedure's result set, filtered by a single event
		/// type argument.
		/// </summary>
		public ObjectResult<string> pListUsersWithEventTypeOnFutureSchema(string eventType)
		{
			ObjectParameter eventTypeParameter;
			if (eventType != null)
			{
				eventTypeParameter = new ObjectParameter("eventType", eventType);
			}
			else
			{
				eventTypeParameter = new ObjectParameter("eventType", typeof(string));
			}
	
			return base.ExecuteFunction<string>("pListUsersWithEventTypeOnFutureSchema", eventTypeParameter);
		}
	
		/// <summary>
		/// Rows are mapped into pListUsersWithFutureEventTypeCounter_Result, a result type rather
		/// than a tracked entity, so no merge option applies.
		/// </summary>
		public ObjectResult<pListUsersWithFutureEventTypeCounter_Result> pListUsersWithFutureEventTypeCounter(string eventType)
		{
			ObjectParameter eventTypeParameter;
			if (eventType != null)
			{
				eventTypeParameter = new ObjectParameter("eventType", eventType);
			}
			else
			{
				eventTypeParameter = new ObjectParameter("eventType", typeof(string));
			}
	
			return base.ExecuteFunction<pListUsersWithFutureEventTypeCounter_Result>("pListUsersWithFutureEventTypeCounter", eventTypeParameter);
		}
	
		/// <summary>
		/// Both arguments are strings, so swapping userId and eventTypeId compiles but sends each
		/// value under the other's name.
		/// </summary>
		public ObjectResult<string> pListFutureEventsByEventTypeAndUser(string userId, string eventTypeId)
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
	
			return base.ExecuteFunction<string>("pListFutureEventsByEventTypeAndUser", userIdParameter, eventTypeIdParameter);
		}

		/// <summary>
		/// The competence id is declared as a string here, unlike the int? in
		/// pUpdateUserCompetence, so a null id goes as a string-typed NULL; each element of the
		/// result is a nullable int read from the procedure's rows.
		/// </summary>
		public ObjectResult<Nullable<int>> pDeleteCompetence(string competenceId)
		{
			ObjectParameter competenceIdParameter;
			if (competenceId != null)
			{
				competenceIdParameter = new ObjectParameter("competenceId", competenceId);
			}
			else
			{
				competenceIdParameter = new ObjectParameter("competenceId", typeof(string));
			}
	
			return base.ExecuteFunction<Nullable<int>>("pDeleteCompetence", competenceIdParameter);
		}

		/// <summary>
		/// Sends a user id and an optional expiry and yields the procedure's string result rows.
		/// </summary>
		public ObjectResult<string> pCreateOrUpdateRefreshToken(string userId, Nullable<System.DateTime> validTo)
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
	
			ObjectParameter validToParameter;
			// For example, validTo = null sends a DateTime-typed NULL, while a set value is boxed
			// and sent as a DateTime.
			if (validTo.HasValue)
			{
				validToParameter = new ObjectParameter("validTo", validTo);
			}
			else
			{
				validToParameter = new ObjectParameter("validTo", typeof(System.DateTime));
			}
	
			return base.ExecuteFunction<string>("pCreateOrUpdateRefreshToken", userIdParameter, validToParameter);
		}
	
		/// <summary>
		/// Calls a separate procedure with the same parameter shape as pCreateOrUpdateRefreshToken;
		/// the two are not interchangeable by name, since each maps to its own function import.
		/// </summary>
		public ObjectResult<string> pCreateOrUpdateUserRefreshToken(string userId, Nullable<System.DateTime> validTo)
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
	
			ObjectParameter validToParameter;
			if (validTo.HasValue)
			{
				validToParameter = new ObjectParameter("validTo", validTo);
			}
			else
			{
				validToParameter = new ObjectParameter("validTo", typeof(System.DateTime));
			}
	
			return base.ExecuteFunction<string>("pCreateOrUpdateUserRefreshToken", userIdParameter, validToParameter);
		}
	
		/// <summary>
		/// Each result element is a nullable int taken from the procedure's rows.
		/// </summary>
		public ObjectResult<Nullable<int>> pDeleteUserRefreshToken(string userId)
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
	
			return base.ExecuteFunction<Nullable<int>>("pDeleteUserRefreshToken", userIdParameter);
		}
	
		/// <summary>
		/// Rows map into pGetUserRefreshToken_Result; enumerate the result once and copy it if it
		/// is needed again.
		/// </summary>
		public ObjectResult<pGetUserRefreshToken_Result> pGetUserRefreshToken(string userId)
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
	
			return base.ExecuteFunction<pGetUserRefreshToken_Result>("pGetUserRefreshToken", userIdParameter);
		}

		/// <summary>
		/// Takes five independent optional filters; for example, showFromDate set and showToDate
		/// null sends a real lower bound and a DateTime-typed NULL upper bound, and what an open
		/// bound means is up to the procedure.
		/// </summary>
		public ObjectResult<ListAllAvailableEventsForUser> pListAllAvailableEventsForUser(string userId, string staffNeedsDynamicId, string companyId, Nullable<System.DateTime> showFromDate, Nullable<System.DateTime> showToDate)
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
	
			ObjectParameter staffNeedsDynamicIdParameter;
			if (staffNeedsDynamicId != null)
			{
				staffNeedsDynamicIdParameter = new ObjectParameter("staffNeedsDynamicId", staffNeedsDynamicId);
			}
			else
			{
				staffNeedsDynamicIdParameter = new ObjectParameter("staffNeedsDynamicId", typeof(string));
			}
	
			ObjectParameter companyIdParameter;
			if (companyId != null)
			{
				companyIdParameter = new ObjectParameter("companyId", companyId);
			}
			else
			{
				companyIdParameter = new ObjectParameter("companyId", typeof(string));
			}
	
			ObjectParameter showFromDateParameter;
			if (showFromDate.HasValue)
			{
				showFromDateParameter = new ObjectParameter("showFromDate", showFromDate);
			}
			else
			{
				showFromDateParameter = new ObjectParameter("showFromDate", typeof(System.DateTime));
			}
	
			ObjectParameter showToDateParameter;
			if (showToDate.HasValue)
			{
				showToDateParameter = new ObjectParameter("showToDate", showToDate);
			}
			else
			{
				showToDateParameter = new ObjectParameter("showToDate", typeof(System.DateTime));
			}
	
			// Parameters are listed in the same order as the method signature: userId,
			// staffNeedsDynamicId, companyId, showFromDate, showToDate.
			return base.ExecuteFunction<ListAllAvailableEventsForUser>("pListAllAvailableEventsForUser", userIdParameter, staffNeedsDynamicIdParameter, companyIdParameter, showFromDateParameter, showToDateParameter);
		}

		/// <summary>
		/// Both event ids are strings; the result elements are nullable bools read from the
		/// procedure's rows.
		/// </summary>
		public ObjectResult<Nullable<bool>> pMoveEventQueueToEvent(string fromEventPkId, string toEventPkId)
		{
			ObjectParameter fromEventPkIdParameter;
			if (fromEventPkId != null)
			{
				fromEventPkIdParameter = new ObjectParameter("fromEventPkId", fromEventPkId);
			}
			else
			{
				fromEventPkIdParameter = new ObjectParameter("fromEventPkId", typeof(string));
			}
	
			ObjectParameter toEventPkIdParameter;
			if (toEventPkId != null)
			{
				toEventPkIdParameter = new ObjectParameter("toEventPkId", toEventPkId);
			}
			else
			{
				toEventPkIdParameter = new ObjectParameter("toEventPkId", typeof(string));
			}
	
			return base.ExecuteFunction<Nullable<bool>>("pMoveEventQueueToEvent", fromEventPkIdParameter, toEventPkIdParameter);
		}
	
		/// <summary>
		/// Several event types are packed into one string argument, and the return is the row count
		/// from ExecuteFunction.
		/// </summary>
		public int pGhostOrUnGhostEventType(string stringWithEventTypes)
		{
			ObjectParameter stringWithEventTypesParameter;
			if (stringWithEventTypes != null)
			{
				stringWithEventTypesParameter = new ObjectParameter("stringWithEventTypes", stringWithEventTypes);
			}
			else
			{
				stringWithEventTypesParameter = new ObjectParameter("stringWithEventTypes", typeof(string));
			}
	
			return base.ExecuteFunction("pGhostOrUnGhostEventType", stringWithEventTypesParameter);
		}

		/// <summary>
		/// Combines a string event type id, an optional int add-on id, an optional decimal value
		/// and a user id.
		/// </summary>
		public int pAddEventAddon(string eventTypeId, Nullable<int> eventAddonId, Nullable<decimal> value, string userId)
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
	
			ObjectParameter eventAddonIdParameter;
			if (eventAddonId.HasValue)
			{
				eventAddonIdParameter = new ObjectParameter("eventAddonId", eventAddonId);
			}
			else
			{
				eventAddonIdParameter = new ObjectParameter("eventAddonId", typeof(int));
			}
	
			ObjectParameter valueParameter;
			// A set value is sent as a decimal, so value = 12.5m arrives as 12.5; a null value
			// goes as a decimal-typed NULL.
			if (value.HasValue)
			{
				valueParameter = new ObjectParameter("value", value);
			}
			else
			{
				valueParameter = new ObjectParameter("value", typeof(decimal));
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
	
			return base.ExecuteFunction("pAddEventAddon", eventTypeIdParameter, eventAddonIdParameter, valueParameter, userIdParameter);
		}
	
		/// <summary>
		/// All three arguments are strings, and the new event type id comes first and the original
		/// last, so swapping them still compiles but reverses the copy direction the procedure
		/// sees.
		/// </summary>
		public ObjectResult<tblReturnValue> pCopyEventAddonToEvent(string neweventTypeId, string createdBy, string originalEventTypeId)
		{
			ObjectParameter neweventTypeIdParameter;
			if (neweventTypeId != null)
			{
				neweventTypeIdParameter = new ObjectParameter("neweventTypeId", neweventTypeId);
			}
			else
			{
				neweventTypeIdParameter = new ObjectParameter("neweventTypeId", typeof(string));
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
	
			ObjectParameter originalEventTypeIdParameter;
			if (originalEventTypeId != null)
			{
				originalEventTypeIdParameter = new ObjectParameter("originalEventTypeId", originalEventTypeId);
			}
			else
			{
				originalEventTypeIdParameter = new ObjectParameter("originalEventTypeId", typeof(string));
			}
	
			return base.ExecuteFunction<tblReturnValue>("pCopyEventAddonToEvent", neweventTypeIdParameter, createdByParameter, originalEventTypeIdParameter);
		}
	
		/// <summary>
		/// MergeOption variant; tblReturnValue rows are entities, so the option controls how they
		/// merge with any already tracked.
		/// </summary>
		public ObjectResult<tblReturnValue> pCopyEventAddonToEvent(string neweventTypeId, string createdBy, string originalEventTypeId, MergeOption mergeOption)
		{
			ObjectParameter neweventTypeIdParameter;
			if (neweventTypeId != null)
			{
				neweventTypeIdParameter = new ObjectParameter("neweventTypeId", neweventTypeId);
			}
			else
			{
				neweventTypeIdParameter = new ObjectParameter("neweventTypeId", typeof(string));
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
	
			ObjectParameter originalEventTypeIdParameter;
			if (originalEventTypeId != null)
			{
				originalEventTypeIdParameter = new ObjectParameter("originalEventTypeId", originalEventTypeId);
			}
			else
			{
				originalEventTypeIdParameter = new ObjectParameter("originalEventTypeId", typeof(string));
			}
	
			return base.ExecuteFunction<tblReturnValue>("pCopyEventAddonToEvent", mergeOption, neweventTypeIdParameter, createdByParameter, originalEventTypeIdParameter);
		}

		/// <summary>
		/// Returns tblEventAddon entities for one event type under the default AppendOnly option.
		/// </summary>
		public ObjectResult<tblEventAddon> pListEventTypeAddons(string eventTypeId)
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
	
			return base.ExecuteFunction<tblEventAddon>("pListEventTypeAddons", eventTypeIdParameter);
		}
	
		/// <summary>
		/// Variant with an explicit MergeOption, for example NoTracking when the add-ons are only
		/// read.
		/// </summary>
		public ObjectResult<tblEventAddon> pListEventTypeAddons(string eventTypeId, MergeOption mergeOption)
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
	
			return base.ExecuteFunction<tblEventAddon>("pListEventTypeAddons", mergeOption, eventTypeIdParameter);
		}

		/// <summary>
		/// The date comes first and is optional; a null date becomes a DateTime-typed NULL while
		/// schemaId is sent as given.
		/// </summary>
		public ObjectResult<pListUsersWithEventTimesOnSchemaAndDate> pListUsersWithEventTimesOnSchemaAndDate(Nullable<System.DateTime> date, string schemaId)
		{
			ObjectParameter dateParameter;
			if (date.HasValue)
			{
				dateParameter = new ObjectParameter("date", date);
			}
			else
			{
				dateParameter = new ObjectParameter("date", typeof(System.DateTime));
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
	
			return base.ExecuteFunction<pListUsersWithEventTimesOnSchemaAndDate>("pListUsersWithEventTimesOnSchemaAndDate", dateParameter, schemaIdParameter);
		}

		/// <summary>
		/// Rows map into pListCompanyUsersAndSchemaView_Result, filtered by one company id.
		/// </summary>
		public ObjectResult<pListCompanyUsersAndSchemaView_Result> pListCompanyUsersAndSchemaView(string companyId)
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
	
			return base.ExecuteFunction<pListCompanyUsersAndSchemaView_Result>("pListCompanyUsersAndSchemaView", companyIdParameter);
		}
	
		/// <summary>
		/// The company is passed under the parameter name currCompany, which must match the
		/// function import's parameter name.
		/// </summary>
		public ObjectResult<pLatestTermsAndConditionVSCompany> pLatestTermsAndConditionVSCompany(string currCompany)
		{
			ObjectParameter currCompanyParameter;
			if (currCompany != null)
			{
				currCompanyParameter = new ObjectParameter("currCompany", currCompany);
			}
			else
			{
				currCompanyParameter = new ObjectParameter("currCompany", typeof(string));
			}
	
			return base.ExecuteFunction<pLatestTermsAndConditionVSCompany>("pLatestTermsAndConditionVSCompany", currCompanyParameter);
		}
	
		/// <summary>
		/// Returns tblReturnValue entities from accepting the latest terms for a user, tracked with
		/// AppendOnly.
		/// </summary>
		public ObjectResult<tblReturnValue> pAcceptLatestTermsAndCondition(string userId)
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
	
			return base.ExecuteFunction<tblReturnValue>("pAcceptLatestTermsAndCondition", userIdParameter);
		}
	
		/// <summary>
		/// MergeOption variant of the accept call, returning the same tblReturnValue entities.
		/// </summary>
		public ObjectResult<tblReturnValue> pAcceptLatestTermsAndCondition(string userId, MergeOption mergeOption)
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
	
			return base.ExecuteFunction<tblReturnValue>("pAcceptLatestTermsAndCondition", mergeOption, userIdParameter);
		}

		/// <summary>
		/// Rows map into pListUserSchemas_Result for one user id.
		/// </summary>
		public ObjectResult<pListUserSchemas_Result> pListUserSchemas(string userId)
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
	
			return base.ExecuteFunction<pListUserSchemas_Result>("pListUserSchemas", userIdParameter);
		}

		/// <summary>
		/// Rows map into pListMessages_Result for one user id; the ObjectResult must be read before
		/// the context is disposed.
		/// </summary>
		public ObjectResult<pListMessages_Result> pListMessages(string userId)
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
	
			return base.ExecuteFunction<pListMessages_Result>("pListMessages", userIdParameter);
		}

		/// <summary>
		/// The parameter is named userid in lower case here, unlike userId elsewhere, and it must
		/// match the import's parameter name.
		/// </summary>
		public ObjectResult<pListAvailableUsersForMessage_Result> pListAvailableUsersForMessage(string userid)
		{
			ObjectParameter useridParameter;
			if (userid != null)
			{
				useridParameter = new ObjectParameter("userid", userid);
			}
			else
			{
				useridParameter = new ObjectParameter("userid", typeof(string));
			}
	
			return base.ExecuteFunction<pListAvailableUsersForMessage_Result>("pListAvailableUsersForMessage", useridParameter);
		}

		/// <summary>
		/// Adds an event id to the same user, staff-need and company arguments used by
		/// pListAllAvailableEventsForUser.
		/// </summary>
		public ObjectResult<pGetSpecificEventWithRightsForUser_Result> pGetSpecificEventWithRightsForUser(string userId, string staffNeedsDynamicId, string companyId, string eventId)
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
	
			ObjectParameter staffNeedsDynamicIdParameter;
			if (staffNeedsDynamicId != null)
			{
				staffNeedsDynamicIdParameter = new ObjectParameter("staffNeedsDynamicId", staffNeedsDynamicId);
			}
			else
			{
				staffNeedsDynamicIdParameter = new ObjectParameter("staffNeedsDynamicId", typeof(string));
			}
	
			ObjectParameter companyIdParameter;
			if (companyId != null)
			{
				companyIdParameter = new ObjectParameter("companyId", companyId);
			}
			else
			{
				companyIdParameter = new ObjectParameter("companyId", typeof(string));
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
	
			return base.ExecuteFunction<pGetSpecificEventWithRightsForUser_Result>("pGetSpecificEventWithRightsForUser", userIdParameter, staffNeedsDynamicIdParameter, companyIdParameter, eventIdParameter);
		}
		
		/// <summary>
		/// Takes a company id and an optional date range and returns one string per result row.
		/// </summary>
		public ObjectResult<string> pListAllFkOriginalNeedEventIdsForPeriod(string companyId, Nullable<System.DateTime> showFromDate, Nullable<System.DateTime> showToDate)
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
	
			ObjectParameter showFromDateParameter;
			if (showFromDate.HasValue)
			{
				showFromDateParameter = new ObjectParameter("showFromDate", showFromDate);
			}
			else
			{
				showFromDateParameter = new ObjectParameter("showFromDate", typeof(System.DateTime));
			}
	
			ObjectParameter showToDateParameter;
			if (showToDate.HasValue)
			{
				showToDateParameter = new ObjectParameter("showToDate", showToDate);
			}
			else
			{
				showToDateParameter = new ObjectParameter("showToDate", typeof(System.DateTime));
			}
	
			return base.ExecuteFunction<string>("pListAllFkOriginalNeedEventIdsForPeriod", companyIdParameter, showFromDateParameter, showToDateParameter);
		}
	}
}
