/*
 * Exposes database procedures and functions, imported into the entity model, as typed methods on
 * the partial IxnerixEntities object context. Where a method takes arguments, each one is wrapped
 * in a named ObjectParameter. A null argument becomes a parameter that carries only its CLR type.
 * The parameters are then passed to the context's ExecuteFunction under the import's name. Methods
 * returning ObjectResult<T> materialize the rows the procedure selects, while methods returning
 * int discard any rows and return the affected-row count. Several imports come in pairs whose
 * second form adds a MergeOption; the methods share no state beyond the context itself and need no
 * call order.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    
    public partial class IxnerixEntities : ObjectContext
    {
        #region Methods
    
        /// <summary>
        /// Wraps the pProjectActivityUpdateFKIds import with both keys as strings. ExecuteFunction
        /// runs the command at once and returns an ObjectResult&lt;tblReturnValue&gt; that reads
        /// rows from the data reader. That result can be enumerated only once, and a second
        /// enumeration throws InvalidOperationException, so callers that need the rows twice should
        /// copy them with ToList first.
        /// </summary>
        public ObjectResult<tblReturnValue> pProjectActivityUpdateFKIds(string pkId, string fkProjectId)
        {
            // ObjectParameter cannot infer a type from a null value, so the type-only constructor
            // is used instead. The procedure then receives a string-typed database null. Every
            // argument below follows the same null-or-value pattern.
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            // The name given to ObjectParameter is how the value is associated with the import's
            // parameter. It must therefore match the parameter name declared for the import in the
            // model, and renaming the C# argument alone changes nothing.
            var fkProjectIdParameter = fkProjectId != null ?
                new ObjectParameter("fkProjectId", fkProjectId) :
                new ObjectParameter("fkProjectId", typeof(string));
    
            // The overload without a MergeOption materializes results with the default AppendOnly
            // option.
            return ExecuteFunction<tblReturnValue>("pProjectActivityUpdateFKIds", pkIdParameter, fkProjectIdParameter);
        }
    
        /// <summary>
        /// Same call as the overload above, with an explicit MergeOption for entity results.
        /// AppendOnly leaves entities the context already tracks with the same key unchanged, and
        /// OverwriteChanges replaces their values with the returned ones. PreserveChanges keeps
        /// local edits, and NoTracking materializes objects that are not attached to the context.
        /// </summary>
        public ObjectResult<tblReturnValue> pProjectActivityUpdateFKIds(string pkId, string fkProjectId, MergeOption mergeOption)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkProjectIdParameter = fkProjectId != null ?
                new ObjectParameter("fkProjectId", fkProjectId) :
                new ObjectParameter("fkProjectId", typeof(string));
    
            // mergeOption goes before the parameter list. The parameters themselves are built
            // exactly as in the first overload, so the two overloads must be kept in step when the
            // import changes.
            return ExecuteFunction<tblReturnValue>("pProjectActivityUpdateFKIds", mergeOption, pkIdParameter, fkProjectIdParameter);
        }
    
        /// <summary>
        /// Wraps pAccountableEventTypeFKIds with four string keys passed by position. Because all
        /// four are strings, swapping fkProjectId and fkProjectActivity at a call site still
        /// compiles but sends the wrong keys. Any of them may be null, and each null arrives as a
        /// typed database null for the procedure to interpret.
        /// </summary>
        public ObjectResult<tblReturnValue> pAccountableEventTypeFKIds(string pkId, string fkCustomerId, string fkProjectId, string fkProjectActivity)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkCustomerIdParameter = fkCustomerId != null ?
                new ObjectParameter("fkCustomerId", fkCustomerId) :
                new ObjectParameter("fkCustomerId", typeof(string));
    
            var fkProjectIdParameter = fkProjectId != null ?
                new ObjectParameter("fkProjectId", fkProjectId) :
                new ObjectParameter("fkProjectId", typeof(string));
    
            // Unlike its neighbours, this parameter name has no Id suffix, and it must still match
            // the import's parameter name exactly.
            var fkProjectActivityParameter = fkProjectActivity != null ?
                new ObjectParameter("fkProjectActivity", fkProjectActivity) :
                new ObjectParameter("fkProjectActivity", typeof(string));
    
            return ExecuteFunction<tblReturnValue>("pAccountableEventTypeFKIds", pkIdParameter, fkCustomerIdParameter, fkProjectIdParameter, fkProjectActivityParameter);
        }
    
        /// <summary>
        /// MergeOption form of the four-key call; the parameter construction is identical to the
        /// overload above.
        /// </summary>
        public ObjectResult<tblReturnValue> pAccountableEventTypeFKIds(string pkId, string fkCustomerId, string fkProjectId, string fkProjectActivity, MergeOption mergeOption)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkCustomerIdParameter = fkCustomerId != null ?
                new ObjectParameter("fkCustomerId", fkCustomerId) :
                new ObjectParameter("fkCustomerId", typeof(string));
    
            var fkProjectIdParameter = fkProjectId != null ?
                new ObjectParameter("fkProjectId", fkProjectId) :
                new ObjectParameter("fkProjectId", typeof(string));
    
            var fkProjectActivityParameter = fkProjectActivity != null ?
                new ObjectParameter("fkProjectActivity", fkProjectActivity) :
                new ObjectParameter("fkProjectActivity", typeof(string));
    
            return ExecuteFunction<tblReturnValue>("pAccountableEventTypeFKIds", mergeOption, pkIdParameter, fkCustomerIdParameter, fkProjectIdParameter, fkProjectActivityParameter);
        }
    
        /// <summary>
        /// Wraps the pListEventsForCustomerByDate import. This method and
        /// ListEventsForCustomerByDate below call differently named imports but both materialize
        /// the ListEventsForCustomerByDate type. A change to that type's properties therefore has
        /// to fit the columns of both procedures. No MergeOption overload exists, so results use
        /// the default.
        /// </summary>
        public ObjectResult<ListEventsForCustomerByDate> pListEventsForCustomerByDate(string fkCustomerId, Nullable<System.DateTime> dateStart, Nullable<System.DateTime> dateEnd)
        {
            var fkCustomerIdParameter = fkCustomerId != null ?
                new ObjectParameter("fkCustomerId", fkCustomerId) :
                new ObjectParameter("fkCustomerId", typeof(string));
    
            // Nullable value types are tested with HasValue rather than compared with null. A
            // present date is boxed as a plain DateTime, and an absent one becomes a
            // DateTime-typed null. For example, dateStart null with dateEnd set sends a database
            // null for the start and the real end value, and the procedure decides how to treat
            // the missing bound.
            var dateStartParameter = dateStart.HasValue ?
                new ObjectParameter("dateStart", dateStart) :
                new ObjectParameter("dateStart", typeof(System.DateTime));
    
            var dateEndParameter = dateEnd.HasValue ?
                new ObjectParameter("dateEnd", dateEnd) :
                new ObjectParameter("dateEnd", typeof(System.DateTime));
    
            return ExecuteFunction<ListEventsForCustomerByDate>("pListEventsForCustomerByDate", fkCustomerIdParameter, dateStartParameter, dateEndParameter);
        }
    
        /// <summary>
        /// Same customer-and-range shape as the two event listings, but the parameters are named
        /// startTime and endTime. The rows map to ListTimeReportEventsForCustomerByDate_Result.
        /// </summary>
        public ObjectResult<ListTimeReportEventsForCustomerByDate_Result> ListTimeReportEventsForCustomerByDate(string fkCustomerId, Nullable<System.DateTime> startTime, Nullable<System.DateTime> endTime)
        {
            var fkCustomerIdParameter = fkCustomerId != null ?
                new ObjectParameter("fkCustomerId", fkCustomerId) :
                new ObjectParameter("fkCustomerId", typeof(string));
    
            var startTimeParameter = startTime.HasValue ?
                new ObjectParameter("startTime", startTime) :
                new ObjectParameter("startTime", typeof(System.DateTime));
    
            var endTimeParameter = endTime.HasValue ?
                new ObjectParameter("endTime", endTime) :
                new ObjectParameter("endTime", typeof(System.DateTime));
    
            return ExecuteFunction<ListTimeReportEventsForCustomerByDate_Result>("ListTimeReportEventsForCustomerByDate", fkCustomerIdParameter, startTimeParameter, endTimeParameter);
        }
    
        /// <summary>
        /// Calls the ListEventsForCustomerByDate import. The method shares its name with its result
        /// type, and the generic argument in the return type still resolves to the type because
        /// only types are looked up in that position.
        /// </summary>
        public ObjectResult<ListEventsForCustomerByDate> ListEventsForCustomerByDate(string fkCustomerId, Nullable<System.DateTime> dateStart, Nullable<System.DateTime> dateEnd)
        {
            var fkCustomerIdParameter = fkCustomerId != null ?
                new ObjectParameter("fkCustomerId", fkCustomerId) :
                new ObjectParameter("fkCustomerId", typeof(string));
    
            var dateStartParameter = dateStart.HasValue ?
                new ObjectParameter("dateStart", dateStart) :
                new ObjectParameter("dateStart", typeof(System.DateTime));
    
            var dateEndParameter = dateEnd.HasValue ?
                new ObjectParameter("dateEnd", dateEnd) :
                new ObjectParameter("dateEnd", typeof(System.DateTime));
    
            return ExecuteFunction<ListEventsForCustomerByDate>("ListEventsForCustomerByDate", fkCustomerIdParameter, dateStartParameter, dateEndParameter);
        }
    
        /// <summary>
        /// Runs spEnableProduct through the non-generic ExecuteFunction, which discards any
        /// selected rows and returns the affected-row count reported by the provider. If the
        /// procedure suppresses row counts the value can be -1, so it is not a dependable success
        /// flag.
        /// </summary>
        public int spEnableProduct(string productId, string companyId, Nullable<bool> enable)
        {
            var productIdParameter = productId != null ?
                new ObjectParameter("productId", productId) :
                new ObjectParameter("productId", typeof(string));
    
            var companyIdParameter = companyId != null ?
                new ObjectParameter("companyId", companyId) :
                new ObjectParameter("companyId", typeof(string));
    
            // enable is a nullable bool: true or false are sent as values. Null sends a bool-typed
            // database null rather than false, so a caller that means "disable" must pass false
            // explicitly.
            var enableParameter = enable.HasValue ?
                new ObjectParameter("enable", enable) :
                new ObjectParameter("enable", typeof(bool));
    
            return ExecuteFunction("spEnableProduct", productIdParameter, companyIdParameter, enableParameter);
        }
    
        /// <summary>
        /// Sets an object's group key through pObjectUpdateFKObjectGroup and returns only the
        /// affected-row count. A null fkObjectGroupId is sent as a string-typed null, and what that
        /// does to the stored key is up to the procedure.
        /// </summary>
        public int pObjectUpdateFKObjectGroup(string pkId, string fkObjectGroupId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkObjectGroupIdParameter = fkObjectGroupId != null ?
                new ObjectParameter("fkObjectGroupId", fkObjectGroupId) :
                new ObjectParameter("fkObjectGroupId", typeof(string));
    
            return ExecuteFunction("pObjectUpdateFKObjectGroup", pkIdParameter, fkObjectGroupIdParameter);
        }
    
        /// <summary>
        /// Unlike the other key updates, this import returns rows of a type that has the same name
        /// as the method, pEventTypeUpdateSchemaFKIds. There is no MergeOption overload for it.
        /// </summary>
        public ObjectResult<pEventTypeUpdateSchemaFKIds> pEventTypeUpdateSchemaFKIds(string pkId, string fkSchemaId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkSchemaIdParameter = fkSchemaId != null ?
                new ObjectParameter("fkSchemaId", fkSchemaId) :
                new ObjectParameter("fkSchemaId", typeof(string));
    
            return ExecuteFunction<pEventTypeUpdateSchemaFKIds>("pEventTypeUpdateSchemaFKIds", pkIdParameter, fkSchemaIdParameter);
        }
    
        /// <summary>
        /// Single-parameter import. The int returned is the affected-row count from
        /// ExecuteFunction, not a return code from the procedure.
        /// </summary>
        public int pRemoveEventSchemaRepeaterFK(string pkId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            return ExecuteFunction("pRemoveEventSchemaRepeaterFK", pkIdParameter);
        }
    
        /// <summary>
        /// This wrapper and the four after it take the same (pkId, fkUnionDealId) pair and differ
        /// only in the import name they call. Picking the wrong method runs a different procedure
        /// with the same arguments and gives no compile-time hint.
        /// </summary>
        public int pSchemaUpdateFkUnionDealId(string pkId, string fkUnionDealId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkUnionDealIdParameter = fkUnionDealId != null ?
                new ObjectParameter("fkUnionDealId", fkUnionDealId) :
                new ObjectParameter("fkUnionDealId", typeof(string));
    
            return ExecuteFunction("pSchemaUpdateFkUnionDealId", pkIdParameter, fkUnionDealIdParameter);
        }
    
        /// <summary>
        /// Same shape as the schema variant, calling pStationUpdateFkUnionDealId. pkId comes first,
        /// then the union deal key.
        /// </summary>
        public int pStationUpdateFkUnionDealId(string pkId, string fkUnionDealId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkUnionDealIdParameter = fkUnionDealId != null ?
                new ObjectParameter("fkUnionDealId", fkUnionDealId) :
                new ObjectParameter("fkUnionDealId", typeof(string));
    
            return ExecuteFunction("pStationUpdateFkUnionDealId", pkIdParameter, fkUnionDealIdParameter);
        }
    
        /// <summary>
        /// Same shape, calling pEmployeeGroupUpdateFkUnionDealId. A null fkUnionDealId is sent as a
        /// string-typed null.
        /// </summary>
        public int pEmployeeGroupUpdateFkUnionDealId(string pkId, string fkUnionDealId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkUnionDealIdParameter = fkUnionDealId != null ?
                new ObjectParameter("fkUnionDealId", fkUnionDealId) :
                new ObjectParameter("fkUnionDealId", typeof(string));
    
            return ExecuteFunction("pEmployeeGroupUpdateFkUnionDealId", pkIdParameter, fkUnionDealIdParameter);
        }
    
        /// <summary>
        /// Same shape, calling pUserUpdateFkUnionDealId. The result is the affected-row count only.
        /// </summary>
        public int pUserUpdateFkUnionDealId(string pkId, string fkUnionDealId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkUnionDealIdParameter = fkUnionDealId != null ?
                new ObjectParameter("fkUnionDealId", fkUnionDealId) :
                new ObjectParameter("fkUnionDealId", typeof(string));
    
            return ExecuteFunction("pUserUpdateFkUnionDealId", pkIdParameter, fkUnionDealIdParameter);
        }
    
        /// <summary>
        /// Last of the union-deal key updates, calling pCompanyUpdateFkUnionDealId with pkId first
        /// like the others.
        /// </summary>
        public int pCompanyUpdateFkUnionDealId(string pkId, string fkUnionDealId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            var fkUnionDealIdParameter = fkUnionDealId != null ?
                new ObjectParameter("fkUnionDealId", fkUnionDealId) :
                new ObjectParameter("fkUnionDealId", typeof(string));
    
            return ExecuteFunction("pCompanyUpdateFkUnionDealId", pkIdParameter, fkUnionDealIdParameter);
        }
    
        /// <summary>
        /// Argument order is reversed relative to the other key updates: schemaId comes first and
        /// pkId second. Both are strings, so a caller who follows the pkId-first habit compiles
        /// cleanly but sends the keys swapped.
        /// </summary>
        public ObjectResult<tblReturnValue> pUpdateStaffTimeSchemaFK(string schemaId, string pkId)
        {
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));
    
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            return ExecuteFunction<tblReturnValue>("pUpdateStaffTimeSchemaFK", schemaIdParameter, pkIdParameter);
        }
    
        /// <summary>
        /// MergeOption form with the same schemaId-then-pkId order as the overload above.
        /// </summary>
        public ObjectResult<tblReturnValue> pUpdateStaffTimeSchemaFK(string schemaId, string pkId, MergeOption mergeOption)
        {
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));
    
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));
    
            return ExecuteFunction<tblReturnValue>("pUpdateStaffTimeSchemaFK", mergeOption, schemaIdParameter, pkIdParameter);
        }

        /// <summary>
        /// Wraps CreateContact with thirteen arguments, every one of which may be null. Null
        /// strings become string-typed nulls, absent times become DateTime-typed nulls, and an
        /// absent fkStatusId or fkStaffId becomes an int-typed null. The non-generic call returns
        /// only the affected-row count, so nothing the procedure selects, such as a new key,
        /// reaches the caller.
        /// </summary>
        public int CreateContact(string company, string firstName, string lastName, Nullable<System.DateTime> timeArrived, Nullable<System.DateTime> timeContact, Nullable<System.DateTime> timeUpdate, Nullable<System.DateTime> timeReturn, string email, string tele, Nullable<int> fkStatusId, Nullable<int> fkStaffId, string message, string metadata)
        {
            var companyParameter = company != null ?
                new ObjectParameter("company", company) :
                new ObjectParameter("company", typeof(string));

            var firstNameParameter = firstName != null ?
                new ObjectParameter("firstName", firstName) :
                new ObjectParameter("firstName", typeof(string));

            var lastNameParameter = lastName != null ?
                new ObjectParameter("lastName", lastName) :
                new ObjectParameter("lastName", typeof(string));

            // The four time arguments are checked independently, so any subset may be supplied.
            // For example, timeArrived set and the other three null sends one DateTime value and
            // three typed nulls.
            var timeArrivedParameter = timeArrived.HasValue ?
                new ObjectParameter("timeArrived", timeArrived) :
                new ObjectParameter("timeArrived", typeof(System.DateTime));

            var timeContactParameter = timeContact.HasValue ?
                new ObjectParameter("timeContact", timeContact) :
                new ObjectParameter("timeContact", typeof(System.DateTime));

            var timeUpdateParameter = timeUpdate.HasValue ?
                new ObjectParameter("timeUpdate", timeUpdate) :
                new ObjectParameter("timeUpdate", typeof(System.DateTime));

            var timeReturnParameter = timeReturn.HasValue ?
                new ObjectParameter("timeReturn", timeReturn) :
                new ObjectParameter("timeReturn", typeof(System.DateTime));

            var emailParameter = email != null ?
                new ObjectParameter("email", email) :
                new ObjectParameter("email", typeof(string));

            var teleParameter = tele != null ?
                new ObjectParameter("tele", tele) :
                new ObjectParameter("tele", typeof(string));

            // fkStatusId and fkStaffId are nullable ints, unlike the string keys used by most
            // other imports in this context.
            var fkStatusIdParameter = fkStatusId.HasValue ?
                new ObjectParameter("fkStatusId", fkStatusId) :
                new ObjectParameter("fkStatusId", typeof(int));

            var fkStaffIdParameter = fkStaffId.HasValue ?
                new ObjectParameter("fkStaffId", fkStaffId) :
                new ObjectParameter("fkStaffId", typeof(int));

            var messageParameter = message != null ?
                new ObjectParameter("message", message) :
                new ObjectParameter("message", typeof(string));

            var metadataParameter = metadata != null ?
                new ObjectParameter("metadata", metadata) :
                new ObjectParameter("metadata", typeof(string));

            return ExecuteFunction("CreateContact", companyParameter, firstNameParameter, lastNameParameter, timeArrivedParameter, timeContactParameter, timeUpdateParameter, timeReturnParameter, emailParameter, teleParameter, fkStatusIdParameter, fkStaffIdParameter, messageParameter, metadataParameter);
        }

        /// <summary>
        /// A null id is not skipped: the procedure is still called, with an int-typed database
        /// null.
        /// </summary>
        public int DeleteCompanyActivity(Nullable<int> id)
        {
            var idParameter = id.HasValue ?
                new ObjectParameter("id", id) :
                new ObjectParameter("id", typeof(int));

            return ExecuteFunction("DeleteCompanyActivity", idParameter);
        }

        /// <summary>
        /// The only parameterless import here, so no ObjectParameter is built and ExecuteFunction
        /// gets just the name. As with every ObjectResult, the rows can be enumerated once.
        /// </summary>
        public ObjectResult<ListCompanysThatOverDrawUsers_Result> ListCompanysThatOverDrawUsers()
        {
            return ExecuteFunction<ListCompanysThatOverDrawUsers_Result>("ListCompanysThatOverDrawUsers");
        }

        /// <summary>
        /// Wraps RemoveUserFromSchema with two string keys and an optional date. A null dateStart
        /// is sent as a DateTime-typed null, not as the current date.
        /// </summary>
        public ObjectResult<tblReturnValue> RemoveUserFromSchema(string userId, string schemaId, Nullable<System.DateTime> dateStart)
        {
            var userIdParameter = userId != null ?
                new ObjectParameter("userId", userId) :
                new ObjectParameter("userId", typeof(string));
    
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));
    
            var dateStartParameter = dateStart.HasValue ?
                new ObjectParameter("dateStart", dateStart) :
                new ObjectParameter("dateStart", typeof(System.DateTime));
    
            return ExecuteFunction<tblReturnValue>("RemoveUserFromSchema", userIdParameter, schemaIdParameter, dateStartParameter);
        }
    
        /// <summary>
        /// MergeOption form; the three parameters are built exactly as in the overload above.
        /// </summary>
        public ObjectResult<tblReturnValue> RemoveUserFromSchema(string userId, string schemaId, Nullable<System.DateTime> dateStart, MergeOption mergeOption)
        {
            var userIdParameter = userId != null ?
                new ObjectParameter("userId", userId) :
                new ObjectParameter("userId", typeof(string));
    
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));
    
            var dateStartParameter = dateStart.HasValue ?
                new ObjectParameter("dateStart", dateStart) :
                new ObjectParameter("dateStart", typeof(System.DateTime));
    
            return ExecuteFunction<tblReturnValue>("RemoveUserFromSchema", mergeOption, userIdParameter, schemaIdParameter, dateStartParameter);
        }
    
        /// <summary>
        /// Takes two user keys that are both strings, so currentUserId and userId can be swapped
        /// without a compiler error. schemaUserId and sortOrder are optional ints that are each
        /// sent as an int-typed null when absent.
        /// </summary>
        public ObjectResult<tblReturnValue> CreateAndUpdateSchemaUserOrder(string currentUserId, string userId, string schemaId, Nullable<int> schemaUserId, Nullable<int> sortOrder)
        {
            var currentUserIdParameter = currentUserId != null ?
                new ObjectParameter("currentUserId", currentUserId) :
                new ObjectParameter("currentUserId", typeof(string));
    
            var userIdParameter = userId != null ?
                new ObjectParameter("userId", userId) :
                new ObjectParameter("userId", typeof(string));
    
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));
    
            var schemaUserIdParameter = schemaUserId.HasValue ?
                new ObjectParameter("schemaUserId", schemaUserId) :
                new ObjectParameter("schemaUserId", typeof(int));
    
            var sortOrderParameter = sortOrder.HasValue ?
                new ObjectParameter("sortOrder", sortOrder) :
                new ObjectParameter("sortOrder", typeof(int));
    
            return ExecuteFunction<tblReturnValue>("CreateAndUpdateSchemaUserOrder", currentUserIdParameter, userIdParameter, schemaIdParameter, schemaUserIdParameter, sortOrderParameter);
        }
    
        /// <summary>
        /// MergeOption form of the same five-argument call, with identical parameter construction.
        /// </summary>
        public ObjectResult<tblReturnValue> CreateAndUpdateSchemaUserOrder(string currentUserId, string userId, string schemaId, Nullable<int> schemaUserId, Nullable<int> sortOrder, MergeOption mergeOption)
        {
            var currentUserIdParameter = currentUserId != null ?
                new ObjectParameter("currentUserId", currentUserId) :
                new ObjectParameter("currentUserId", typeof(string));
    
            var userIdParameter = userId != null ?
                new ObjectParameter("userId", userId) :
                new ObjectParameter("userId", typeof(string));
    
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));
    
            var schemaUserIdParameter = schemaUserId.HasValue ?
                new ObjectParameter("schemaUserId", schemaUserId) :
                new ObjectParameter("schemaUserId", typeof(int));
    
            var sortOrderParameter = sortOrder.HasValue ?
                new ObjectParameter("sortOrder", sortOrder) :
                new ObjectParameter("sortOrder", typeof(int));
    
            return ExecuteFunction<tblReturnValue>("CreateAndUpdateSchemaUserOrder", mergeOption, currentUserIdParameter, userIdParameter, schemaIdParameter, schemaUserIdParameter, sortOrderParameter);
        }
    
        /// <summary>
        /// Single-key call to admin_deleteCompany through the non-generic ExecuteFunction. The int
        /// is the provider's affected-row count and can be -1 if the procedure suppresses counts.
        /// </summary>
        public int admin_deleteCompany(string pkId)
         {
             var pkIdParameter = pkId != null ?
                 new ObjectParameter("pkId", pkId) :
                 new ObjectParameter("pkId", typeof(string));
     
             return ExecuteFunction("admin_deleteCompany", pkIdParameter);
         }

        /// <summary>
        /// Writes an error log entry through pErrorLogWrite with eight string arguments, each of
        /// which may be null. Because this is itself a database call, it can throw, for example
        /// when the connection is what failed. Error handlers that call it should not assume it
        /// succeeds.
        /// </summary>
        public int pErrorLogWrite(string userId, string companyId, string className, string methodName, string parametersContainer, string message, string stacktrace, string exceptionMessage)
        {
            var userIdParameter = userId != null ?
                new ObjectParameter("userId", userId) :
                new ObjectParameter("userId", typeof(string));
    
            var companyIdParameter = companyId != null ?
                new ObjectParameter("companyId", companyId) :
                new ObjectParameter("companyId", typeof(string));
    
            var classNameParameter = className != null ?
                new ObjectParameter("className", className) :
                new ObjectParameter("className", typeof(string));
    
            var methodNameParameter = methodName != null ?
                new ObjectParameter("methodName", methodName) :
                new ObjectParameter("methodName", typeof(string));
    
            // parametersContainer is passed as a single string, so any structure the caller wants
            // to log must already be serialized into it.
            var parametersContainerParameter = parametersContainer != null ?
                new ObjectParameter("parametersContainer", parametersContainer) :
                new ObjectParameter("parametersContainer", typeof(string));
    
            var messageParameter = message != null ?
                new ObjectParameter("message", message) :
                new ObjectParameter("message", typeof(string));
    
            var stacktraceParameter = stacktrace != null ?
                new ObjectParameter("stacktrace", stacktrace) :
                new ObjectParameter("stacktrace", typeof(string));
    
            var exceptionMessageParameter = exceptionMessage != null ?
                new ObjectParameter("exceptionMessage", exceptionMessage) :
                new ObjectParameter("exceptionMessage", typeof(string));
    
            return ExecuteFunction("pErrorLogWrite", userIdParameter, companyIdParameter, classNameParameter, methodNameParameter, parametersContainerParameter, messageParameter, stacktraceParameter, exceptionMessageParameter);
        }

        /// <summary>
        /// Wraps the SQL Server diagram procedure sp_alterdiagram, with the diagram definition as a
        /// byte array. owner_id and version are optional ints that are sent as int-typed nulls when
        /// absent.
        /// </summary>
        public int sp_alterdiagram(string diagramname, Nullable<int> owner_id, Nullable<int> version, byte[] definition)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var versionParameter = version.HasValue ?
                new ObjectParameter("version", version) :
                new ObjectParameter("version", typeof(int));
    
            // A null definition becomes a byte[]-typed null. A non-null array is sent as a binary
            // parameter value.
            var definitionParameter = definition != null ?
                new ObjectParameter("definition", definition) :
                new ObjectParameter("definition", typeof(byte[]));
    
            return ExecuteFunction("sp_alterdiagram", diagramnameParameter, owner_idParameter, versionParameter, definitionParameter);
        }

        #endregion
    }
}
