/*
 * Registers new entity objects with an Entity Framework ObjectContext and calls database functions
 * that the model exposes as function imports. Each AddTo method passes its argument to
 * ObjectContext.AddObject under an entity set name that equals the argument's type name. The
 * object is only tracked as added until SaveChanges runs on the same context instance. Each
 * function import comes as two overloads. Both build one ObjectParameter per argument, using a
 * typed, valueless parameter when the argument is null, and pass them to ExecuteFunction. The
 * second overload also forwards a caller-chosen MergeOption.
 */
using System;
using System.Data.Objects;

namespace Ixnerix.DataAccessLayer
{
    #region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public partial class IxnerixEntities : ObjectContext
    {
        #region AddTo Methods
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblSchemaMessage(tblSchemaMessage tblSchemaMessage)
        {
            // AddObject finds the entity set by this string at runtime, so the compiler never
            // checks it against the model. The object enters the Added state here and is written
            // only when SaveChanges is called on this same context.
            base.AddObject("tblSchemaMessage", tblSchemaMessage);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblSchemaUserOrder(tblSchemaUserOrder tblSchemaUserOrder)
        {
            // Only the set name and the parameter type change from one AddTo method to the next.
            // Anyone adding a new method must keep the string equal to the entity set name the
            // model declares.
            base.AddObject("tblSchemaUserOrder", tblSchemaUserOrder);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblHogiaObMap(tblHogiaObMap tblHogiaObMap)
        {
            // Adding the object does not query the database. Any conflict with existing rows shows
            // up only when SaveChanges sends the insert.
            base.AddObject("tblHogiaObMap", tblHogiaObMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblHogiaAbsenceMap(tblHogiaAbsenceMap tblHogiaAbsenceMap)
        {
            // Objects added through several AddTo calls stay in this context together, so a single
            // SaveChanges call sends all of them.
            base.AddObject("tblHogiaAbsenceMap", tblHogiaAbsenceMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblHogiaEventClassTypeMap(tblHogiaEventClassTypeMap tblHogiaEventClassTypeMap)
        {
            // Every AddTo method in this class uses the parameter's type name, unchanged, as the
            // entity set name.
            base.AddObject("tblHogiaEventClassTypeMap", tblHogiaEventClassTypeMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblVismaObMap(tblVismaObMap tblVismaObMap)
        {
            // The entity set name is passed as a literal string, so renaming the entity type in
            // code does not update it.
            base.AddObject("tblVismaObMap", tblVismaObMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblVismaEventClassTypeMap(tblVismaEventClassTypeMap tblVismaEventClassTypeMap)
        {
            // Like the other AddTo methods, this method returns nothing. The added object itself
            // is the handle for later changes before saving.
            base.AddObject("tblVismaEventClassTypeMap", tblVismaEventClassTypeMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblPaXmlAbsenceMap(tblPaXmlAbsenceMap tblPaXmlAbsenceMap)
        {
            // The set name here matches the type name letter for letter, including its mixed
            // casing.
            base.AddObject("tblPaXmlAbsenceMap", tblPaXmlAbsenceMap);
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblPaXmlEventClassTypeMap(tblPaXmlEventClassTypeMap tblPaXmlEventClassTypeMap)
        {
            // Registration is specific to this context instance, so an object added here is
            // unknown to any other IxnerixEntities instance.
            base.AddObject("tblPaXmlEventClassTypeMap", tblPaXmlEventClassTypeMap);
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblVismaAbsenceMap(tblVismaAbsenceMap tblVismaAbsenceMap)
        {
            // Any change made to the object after this call and before SaveChanges is included in
            // the insert, because the context tracks the instance itself.
            base.AddObject("tblVismaAbsenceMap", tblVismaAbsenceMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblSystemSetting(tblSystemSetting tblSystemSetting)
        {
            // This follows the same single-call pattern and adds no checks of its own before
            // handing the object to AddObject.
            base.AddObject("tblSystemSetting", tblSystemSetting);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblPayrollSoftware(tblPayrollSoftware tblPayrollSoftware)
        {
            // The string names the entity set, not a database table. The model decides which table
            // the set maps to.
            base.AddObject("tblPayrollSoftware", tblPayrollSoftware);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblCompanySettings(tblCompanySettings tblCompanySettings)
        {
            // The plural in this set name comes from the type name, which is also plural, so the
            // two still match.
            base.AddObject("tblCompanySettings", tblCompanySettings);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblCompanySettingsMapping(tblCompanySettingsMapping tblCompanySettingsMapping)
        {
            // This AddTo method is separate from the one above it, so the two objects are
            // registered in their own sets even if they are related in the model.
            base.AddObject("tblCompanySettingsMapping", tblCompanySettingsMapping);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblFlexTime(tblFlexTime tblFlexTime)
        {
            // If the object should not be inserted after all, it must be detached or deleted from
            // the context before SaveChanges runs.
            base.AddObject("tblFlexTime", tblFlexTime);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblFlexTimeHistory(tblFlexTimeHistory tblFlexTimeHistory)
        {
            base.AddObject("tblFlexTimeHistory", tblFlexTimeHistory);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblFlexTimeTrigger(tblFlexTimeTrigger tblFlexTimeTrigger)
        {
            // The set name is the only value that distinguishes this method's body from the
            // others.
            base.AddObject("tblFlexTimeTrigger", tblFlexTimeTrigger);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblSchemaComponentOrder(tblSchemaComponentOrder tblSchemaComponentOrder)
        {
            base.AddObject("tblSchemaComponentOrder", tblSchemaComponentOrder);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblSchemaComponents(tblSchemaComponents tblSchemaComponents)
        {
            // As with the preceding method, the set name keeps the plural spelling of its type.
            base.AddObject("tblSchemaComponents", tblSchemaComponents);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblEventClass(tblEventClass tblEventClass)
        {
            base.AddObject("tblEventClass", tblEventClass);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblBranch(tblBranch tblBranch)
        {
            // No validation runs here, so required fields are checked only when the database
            // receives the insert.
            base.AddObject("tblBranch", tblBranch);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblCompanyBranch(tblCompanyBranch tblCompanyBranch)
        {
            base.AddObject("tblCompanyBranch", tblCompanyBranch);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblCompanyInfoGA(tblCompanyInfoGA tblCompanyInfoGA)
        {
            base.AddObject("tblCompanyInfoGA", tblCompanyInfoGA);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblEmployeeGroupSchemaViewMapping(tblEmployeeGroupSchemaViewMapping tblEmployeeGroupSchemaViewMapping)
        {
            // The long set name must still equal the type name exactly, because AddObject matches
            // the string in full.
            base.AddObject("tblEmployeeGroupSchemaViewMapping", tblEmployeeGroupSchemaViewMapping);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblSchemaOwnerMapping(tblSchemaOwnerMapping tblSchemaOwnerMapping)
        {
            base.AddObject("tblSchemaOwnerMapping", tblSchemaOwnerMapping);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblPaXmlObMap(tblPaXmlObMap tblPaXmlObMap)
        {
            base.AddObject("tblPaXmlObMap", tblPaXmlObMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblTestEventInfo(tblTestEventInfo tblTestEventInfo)
        {
            // This method registers its object exactly like the other AddTo methods, with nothing
            // specific to its set.
            base.AddObject("tblTestEventInfo", tblTestEventInfo);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblPersonecAbsenceMap(tblPersonecAbsenceMap tblPersonecAbsenceMap)
        {
            base.AddObject("tblPersonecAbsenceMap", tblPersonecAbsenceMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblPersonecEventClassTypeMap(tblPersonecEventClassTypeMap tblPersonecEventClassTypeMap)
        {
            base.AddObject("tblPersonecEventClassTypeMap", tblPersonecEventClassTypeMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblPersonecObMap(tblPersonecObMap tblPersonecObMap)
        {
            base.AddObject("tblPersonecObMap", tblPersonecObMap);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblNeedEventQueue(tblNeedEventQueue tblNeedEventQueue)
        {
            // Calling this adds one object. Queuing several requires one call per object, each
            // followed by the same SaveChanges.
            base.AddObject("tblNeedEventQueue", tblNeedEventQueue);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblCompetence(tblCompetence tblCompetence)
        {
            base.AddObject("tblCompetence", tblCompetence);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblEventTypeCompetence(tblEventTypeCompetence tblEventTypeCompetence)
        {
            base.AddObject("tblEventTypeCompetence", tblEventTypeCompetence);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblUserCompetence(tblUserCompetence tblUserCompetence)
        {
            base.AddObject("tblUserCompetence", tblUserCompetence);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblStaffTimeBreaks(tblStaffTimeBreaks tblStaffTimeBreaks)
        {
            // The plural set name again mirrors the plural type name.
            base.AddObject("tblStaffTimeBreaks", tblStaffTimeBreaks);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblEventAddonType(tblEventAddonType tblEventAddonType)
        {
            base.AddObject("tblEventAddonType", tblEventAddonType);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblEventAddon(tblEventAddon tblEventAddon)
        {
            // The object is added only to its own set. Related objects enter the context only if
            // they are attached or added as well.
            base.AddObject("tblEventAddon", tblEventAddon);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblCompanyTermsAccepted(tblCompanyTermsAccepted tblCompanyTermsAccepted)
        {
            base.AddObject("tblCompanyTermsAccepted", tblCompanyTermsAccepted);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblTermsAndCondition(tblTermsAndCondition tblTermsAndCondition)
        {
            base.AddObject("tblTermsAndCondition", tblTermsAndCondition);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddTotblUsersRefreshToken(tblUsersRefreshToken tblUsersRefreshToken)
        {
            // This is the last AddTo method. Every method above it follows the same one-line body
            // with a different set name.
            base.AddObject("tblUsersRefreshToken", tblUsersRefreshToken);
        }

        #endregion
        #region Function Imports
    
        /// <summary>
        /// The id is sent as a string and the date as an optional DateTime. The result is read as
        /// tblReturnValue rows from the function import of the same name.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventDeleteAllUpcomingFromSchemaRepaterId(string fkSchemaRepeaterTemplateId, Nullable<global::System.DateTime> dateStart)
        {
            // A null id cannot supply a value, so the type-only constructor is used. The resulting
            // parameter carries no value, which is sent as a null, while still declaring its
            // string type.
            var fkSchemaRepeaterTemplateIdParameter = fkSchemaRepeaterTemplateId != null ?
                new ObjectParameter("fkSchemaRepeaterTemplateId", fkSchemaRepeaterTemplateId) :
                new ObjectParameter("fkSchemaRepeaterTemplateId", typeof(string));

            // HasValue picks the branch. A present date is boxed as a plain DateTime, and the
            // empty branch also declares DateTime, so the parameter type is the same either way.
            // Example: a null date gives a DateTime-typed parameter with no value.
            var dateStartParameter = dateStart.HasValue ?
                new ObjectParameter("dateStart", dateStart) :
                new ObjectParameter("dateStart", typeof(global::System.DateTime));

            // This overload leaves merging to ExecuteFunction's default, AppendOnly. The function
            // name string must match the import name exactly as written.
            return base.ExecuteFunction<tblReturnValue>("pEventDeleteAllUpcomingFromSchemaRepaterId", fkSchemaRepeaterTemplateIdParameter, dateStartParameter);
        }

        /// <summary>
        /// This overload matches the previous one but lets the caller choose how returned entities
        /// merge with objects this context already tracks.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventDeleteAllUpcomingFromSchemaRepaterId(string fkSchemaRepeaterTemplateId, Nullable<global::System.DateTime> dateStart, MergeOption mergeOption)
        {
            var fkSchemaRepeaterTemplateIdParameter = fkSchemaRepeaterTemplateId != null ?
                new ObjectParameter("fkSchemaRepeaterTemplateId", fkSchemaRepeaterTemplateId) :
                new ObjectParameter("fkSchemaRepeaterTemplateId", typeof(string));

            var dateStartParameter = dateStart.HasValue ?
                new ObjectParameter("dateStart", dateStart) :
                new ObjectParameter("dateStart", typeof(global::System.DateTime));

            // mergeOption comes before the parameters because ExecuteFunction takes the parameters
            // as a params array, which must be last.
            return base.ExecuteFunction<tblReturnValue>("pEventDeleteAllUpcomingFromSchemaRepaterId", mergeOption, fkSchemaRepeaterTemplateIdParameter, dateStartParameter);
        }

        /// <summary>
        /// Either id may be null independently, so passing null for one still sends the other id's
        /// value.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventChangeUser(string eventId_first, string eventId_second)
        {
            var eventId_firstParameter = eventId_first != null ?
                new ObjectParameter("eventId_first", eventId_first) :
                new ObjectParameter("eventId_first", typeof(string));

            var eventId_secondParameter = eventId_second != null ?
                new ObjectParameter("eventId_second", eventId_second) :
                new ObjectParameter("eventId_second", typeof(string));

            // Both parameters are passed in the order declared, each under the name the function
            // import expects.
            return base.ExecuteFunction<tblReturnValue>("pEventChangeUser", eventId_firstParameter, eventId_secondParameter);
        }

        /// <summary>
        /// Same parameter construction as above, with the MergeOption passed through unchanged.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventChangeUser(string eventId_first, string eventId_second, MergeOption mergeOption)
        {
            var eventId_firstParameter = eventId_first != null ?
                new ObjectParameter("eventId_first", eventId_first) :
                new ObjectParameter("eventId_first", typeof(string));

            var eventId_secondParameter = eventId_second != null ?
                new ObjectParameter("eventId_second", eventId_second) :
                new ObjectParameter("eventId_second", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pEventChangeUser", mergeOption, eventId_firstParameter, eventId_secondParameter);
        }

        /// <summary>
        /// Example: pEventMove("e1", null, "u1") builds eventId "e1", a DateTime-typed date with no
        /// value, and userId "u1", then calls the import once.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventMove(string eventId, Nullable<global::System.DateTime> date, string userId)
        {
            var eventIdParameter = eventId != null ?
                new ObjectParameter("eventId", eventId) :
                new ObjectParameter("eventId", typeof(string));

            // The date is the only nullable value type here. The two strings are checked against
            // null instead of with HasValue.
            var dateParameter = date.HasValue ?
                new ObjectParameter("date", date) :
                new ObjectParameter("date", typeof(global::System.DateTime));

            var userIdParameter = userId != null ?
                new ObjectParameter("userId", userId) :
                new ObjectParameter("userId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pEventMove", eventIdParameter, dateParameter, userIdParameter);
        }

        /// <summary>
        /// This overload adds only the MergeOption. The three parameters are built exactly as in
        /// the overload above.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventMove(string eventId, Nullable<global::System.DateTime> date, string userId, MergeOption mergeOption)
        {
            var eventIdParameter = eventId != null ?
                new ObjectParameter("eventId", eventId) :
                new ObjectParameter("eventId", typeof(string));

            var dateParameter = date.HasValue ?
                new ObjectParameter("date", date) :
                new ObjectParameter("date", typeof(global::System.DateTime));

            var userIdParameter = userId != null ?
                new ObjectParameter("userId", userId) :
                new ObjectParameter("userId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pEventMove", mergeOption, eventIdParameter, dateParameter, userIdParameter);
        }

        /// <summary>
        /// Both ids are strings, so each null check falls back to a string-typed parameter with no
        /// value.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventChangeEventType(string eventId, string eventTypeId)
        {
            var eventIdParameter = eventId != null ?
                new ObjectParameter("eventId", eventId) :
                new ObjectParameter("eventId", typeof(string));

            var eventTypeIdParameter = eventTypeId != null ?
                new ObjectParameter("eventTypeId", eventTypeId) :
                new ObjectParameter("eventTypeId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pEventChangeEventType", eventIdParameter, eventTypeIdParameter);
        }

        /// <summary>
        /// Callers that need to control tracking of the returned rows use this overload.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventChangeEventType(string eventId, string eventTypeId, MergeOption mergeOption)
        {
            var eventIdParameter = eventId != null ?
                new ObjectParameter("eventId", eventId) :
                new ObjectParameter("eventId", typeof(string));

            var eventTypeIdParameter = eventTypeId != null ?
                new ObjectParameter("eventTypeId", eventTypeId) :
                new ObjectParameter("eventTypeId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pEventChangeEventType", mergeOption, eventIdParameter, eventTypeIdParameter);
        }

        /// <summary>
        /// The single request code is sent as a string, or as a typed parameter with no value when
        /// it is null.
        /// </summary>
        public ObjectResult<tblReturnValue> pBookEventByRequest(string requestCode)
        {
            var requestCodeParameter = requestCode != null ?
                new ObjectParameter("requestCode", requestCode) :
                new ObjectParameter("requestCode", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pBookEventByRequest", requestCodeParameter);
        }

        /// <summary>
        /// Same single parameter as the previous overload, plus the caller's MergeOption.
        /// </summary>
        public ObjectResult<tblReturnValue> pBookEventByRequest(string requestCode, MergeOption mergeOption)
        {
            var requestCodeParameter = requestCode != null ?
                new ObjectParameter("requestCode", requestCode) :
                new ObjectParameter("requestCode", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pBookEventByRequest", mergeOption, requestCodeParameter);
        }

        /// <summary>
        /// With no arguments, ExecuteFunction receives an empty parameter array. Unlike the other
        /// imports, which return tblReturnValue, this one returns tblRequestCode rows.
        /// </summary>
        public ObjectResult<tblRequestCode> pCreateNewRequestCode()
        {
            return base.ExecuteFunction<tblRequestCode>("pCreateNewRequestCode");
        }

        public ObjectResult<tblRequestCode> pCreateNewRequestCode(MergeOption mergeOption)
        {
            // Only the merge behaviour differs from the parameterless overload above.
            return base.ExecuteFunction<tblRequestCode>("pCreateNewRequestCode", mergeOption);
        }

        /// <summary>
        /// pkId and fkEmployeeGroupId are sent under those exact names, and either may be null.
        /// </summary>
        public ObjectResult<tblReturnValue> pUserUpdateFKEmployeeGroup(string pkId, string fkEmployeeGroupId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));

            var fkEmployeeGroupIdParameter = fkEmployeeGroupId != null ?
                new ObjectParameter("fkEmployeeGroupId", fkEmployeeGroupId) :
                new ObjectParameter("fkEmployeeGroupId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pUserUpdateFKEmployeeGroup", pkIdParameter, fkEmployeeGroupIdParameter);
        }

        /// <summary>
        /// The parameters are the same as in the overload above, with the MergeOption forwarded to
        /// ExecuteFunction.
        /// </summary>
        public ObjectResult<tblReturnValue> pUserUpdateFKEmployeeGroup(string pkId, string fkEmployeeGroupId, MergeOption mergeOption)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));

            var fkEmployeeGroupIdParameter = fkEmployeeGroupId != null ?
                new ObjectParameter("fkEmployeeGroupId", fkEmployeeGroupId) :
                new ObjectParameter("fkEmployeeGroupId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pUserUpdateFKEmployeeGroup", mergeOption, pkIdParameter, fkEmployeeGroupIdParameter);
        }

        /// <summary>
        /// Only pkId and fkStationId are sent. Any other value the function import needs must come
        /// from the database side.
        /// </summary>
        public ObjectResult<tblReturnValue> pSchemaUpdateFKIds(string pkId, string fkStationId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));

            var fkStationIdParameter = fkStationId != null ?
                new ObjectParameter("fkStationId", fkStationId) :
                new ObjectParameter("fkStationId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pSchemaUpdateFKIds", pkIdParameter, fkStationIdParameter);
        }

        /// <summary>
        /// This overload adds only the MergeOption to the two string parameters.
        /// </summary>
        public ObjectResult<tblReturnValue> pSchemaUpdateFKIds(string pkId, string fkStationId, MergeOption mergeOption)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));

            var fkStationIdParameter = fkStationId != null ?
                new ObjectParameter("fkStationId", fkStationId) :
                new ObjectParameter("fkStationId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pSchemaUpdateFKIds", mergeOption, pkIdParameter, fkStationIdParameter);
        }

        public ObjectResult<tblReturnValue> pGetUserNameSuffix(string userName)
        {
            // The parameter name string is "UserName", with a capital U, while the C# argument is
            // userName. It is the string that must match the function import's parameter.
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pGetUserNameSuffix", userNameParameter);
        }

        /// <summary>
        /// This overload keeps the same "UserName" parameter name and adds the MergeOption.
        /// </summary>
        public ObjectResult<tblReturnValue> pGetUserNameSuffix(string userName, MergeOption mergeOption)
        {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pGetUserNameSuffix", mergeOption, userNameParameter);
        }

        /// <summary>
        /// The warning id is sent as a string, with a typed parameter and no value when it is null.
        /// </summary>
        public ObjectResult<tblReturnValue> pDeleteUserJobWarningById(string warningId)
        {
            var warningIdParameter = warningId != null ?
                new ObjectParameter("warningId", warningId) :
                new ObjectParameter("warningId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pDeleteUserJobWarningById", warningIdParameter);
        }

        public ObjectResult<tblReturnValue> pDeleteUserJobWarningById(string warningId, MergeOption mergeOption)
        {
            var warningIdParameter = warningId != null ?
                new ObjectParameter("warningId", warningId) :
                new ObjectParameter("warningId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pDeleteUserJobWarningById", mergeOption, warningIdParameter);
        }

        /// <summary>
        /// Like the other single-id imports, only the station id is sent, as a string or as a typed
        /// parameter with no value.
        /// </summary>
        public ObjectResult<tblReturnValue> pDeleteStationUnitsMappingByStationId(string stationId)
        {
            var stationIdParameter = stationId != null ?
                new ObjectParameter("stationId", stationId) :
                new ObjectParameter("stationId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pDeleteStationUnitsMappingByStationId", stationIdParameter);
        }

        public ObjectResult<tblReturnValue> pDeleteStationUnitsMappingByStationId(string stationId, MergeOption mergeOption)
        {
            var stationIdParameter = stationId != null ?
                new ObjectParameter("stationId", stationId) :
                new ObjectParameter("stationId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pDeleteStationUnitsMappingByStationId", mergeOption, stationIdParameter);
        }

        /// <summary>
        /// The schema id is the only argument, handled by the same null check as the other string
        /// ids.
        /// </summary>
        public ObjectResult<tblReturnValue> pDeleteSchemaById(string schemaId)
        {
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pDeleteSchemaById", schemaIdParameter);
        }

        public ObjectResult<tblReturnValue> pDeleteSchemaById(string schemaId, MergeOption mergeOption)
        {
            var schemaIdParameter = schemaId != null ?
                new ObjectParameter("schemaId", schemaId) :
                new ObjectParameter("schemaId", typeof(string));

            return base.ExecuteFunction<tblReturnValue>("pDeleteSchemaById", mergeOption, schemaIdParameter);
        }

        /// <summary>
        /// The classification id is a Nullable&lt;int&gt;, so its parameter is typed int even when
        /// it is empty.
        /// </summary>
        public ObjectResult<tblReturnValue> pEventTypeUpdateFKEventTypeClassification(string pkId, Nullable<int> fkEventTypeClassificationId)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));

            // Example: 5 gives a parameter with value 5, while null gives an int-typed parameter
            // with no value. The call itself is the same in both cases.
            var fkEventTypeClassificationIdParameter = fkEventTypeClassificationId.HasValue ?
                new ObjectParameter("fkEventTypeClassificationId", fkEventTypeClassificationId) :
                new ObjectParameter("fkEventTypeClassificationId", typeof(int));

            return base.ExecuteFunction<tblReturnValue>("pEventTypeUpdateFKEventTypeClassification", pkIdParameter, fkEventTypeClassificationIdParameter);
        }

        public ObjectResult<tblReturnValue> pEventTypeUpdateFKEventTypeClassification(string pkId, Nullable<int> fkEventTypeClassificationId, MergeOption mergeOption)
        {
            var pkIdParameter = pkId != null ?
                new ObjectParameter("pkId", pkId) :
                new ObjectParameter("pkId", typeof(string));

            var fkEventTypeClassificationIdParameter = fkEventTypeClassificationId.HasValue ?
                new ObjectParameter("fkEventTypeClassificationId", fkEventTypeClassificationId) :
                new ObjectParameter("fkEventTypeClassificationId", typeof(int));

            return base.ExecuteFunction<tblReturnValue>("pEventTypeUpdateFKEventTypeClassification", mergeOption, pkIdParameter, fkEventTypeClassificationIdParameter);
        }

        /// <summary>
        /// Seven optional values are each turned into their own parameter. Example: ("e1", 3, true,
        /// null, null, false, 60) sends startTime and stopTime as TimeSpan-typed parameters with no
        /// value and all other parameters with values.
        /// </summary>
        public ObjectResult<tblReturnValue> pUpdateEventAddAbsence(string fkEventId, Nullable<int> fkAbsenceId, Nullable<bool> isWholeEvent, Nullable<global::System.TimeSpan> startTime, Nullable<global::System.TimeSpan> stopTime, Nullable<bool> hadOriginEvent, Nullable<int> timeInMinutes)
        {
            var fkEventIdParameter = fkEventId != null ?
                new ObjectParameter("fkEventId", fkEventId) :
                new ObjectParameter("fkEventId", typeof(string));

            var fkAbsenceIdParameter = fkAbsenceId.HasValue ?
                new ObjectParameter("fkAbsenceId", fkAbsenceId) :
                new ObjectParameter("fkAbsenceId", typeof(int));

            var isWholeEventParameter = isWholeEvent.HasValue ?
                new ObjectParameter("isWholeEvent", isWholeEvent) :
                new ObjectParameter("isWholeEvent", typeof(bool));

            // TimeSpan values are boxed as TimeSpan when present. When absent, the parameter is
            // declared as TimeSpan, so the type stays the same either way.
            var startTimeParameter = startTime.HasValue ?
                new ObjectParameter("startTime", startTime) :
                new ObjectParameter("startTime", typeof(global::System.TimeSpan));

            var stopTimeParameter = stopTime.HasValue ?
                new ObjectParameter("stopTime", stopTime) :
                new ObjectParameter("stopTime", typeof(global::System.TimeSpan));

            var hadOriginEventParameter = hadOriginEvent.HasValue ?
                new ObjectParameter("hadOriginEvent", hadOriginEvent) :
                new ObjectParameter("hadOriginEvent", typeof(bool));

            var timeInMinutesParameter = timeInMinutes.HasValue ?
                new ObjectParameter("timeInMinutes", timeInMinutes) :
                new ObjectParameter("timeInMinutes", typeof(int));

            // The parameters are passed in the same order as the method's arguments, each under
            // the name the import declares.
            return base.ExecuteFunction<tblReturnValue>("pUpdateEventAddAbsence", fkEventIdParameter, fkAbsenceIdParameter, isWholeEventParameter, startTimeParameter, stopTimeParameter, hadOriginEventParameter, timeInMinutesParameter);
        }

        /// <summary>
        /// This overload matches the seven-argument overload above, with the MergeOption appended
        /// last.
        /// </summary>
        public ObjectResult<tblReturnValue> pUpdateEventAddAbsence(string fkEventId, Nullable<int> fkAbsenceId, Nullable<bool> isWholeEvent, Nullable<global::System.TimeSpan> startTime, Nullable<global::System.TimeSpan> stopTime, Nullable<bool> hadOriginEvent, Nullable<int> timeInMinutes, MergeOption mergeOption)
        {
            var fkEventIdParameter = fkEventId != null ?
                new ObjectParameter("fkEventId", fkEventId) :
                new ObjectParameter("fkEventId", typeof(string));

            var fkAbsenceIdParameter = fkAbsenceId.HasValue ?
                new ObjectParameter("fkAbsenceId", fkAbsenceId) :
                new ObjectParameter("fkAbsenceId", typeof(int));

            var isWholeEventParameter = isWholeEvent.HasValue ?
                new ObjectParameter("isWholeEvent", isWholeEvent) :
                new ObjectParameter("isWholeEvent", typeof(bool));

            var startTimeParameter = startTime.HasValue ?
                new ObjectParameter("startTime", startTime) :
                new ObjectParameter("startTime", typeof(global::System.TimeSpan));

            var stopTimeParameter = stopTime.HasValue ?
                new ObjectParameter("stopTime", stopTime) :
                new ObjectParameter("stopTime", typeof(global::System.TimeSpan));

            var hadOriginEventParameter = hadOriginEvent.HasValue ?
                new ObjectParameter("hadOriginEvent", hadOriginEvent) :
                new ObjectParameter("hadOriginEvent", typeof(bool));

            var timeInMinutesParameter = timeInMinutes.HasValue ?
                new ObjectParameter("timeInMinutes", timeInMinutes) :
                new ObjectParameter("timeInMinutes", typeof(int));

            // mergeOption again precedes the seven parameters because they form the trailing
            // params array.
            return base.ExecuteFunction<tblReturnValue>("pUpdateEventAddAbsence", mergeOption, fkEventIdParameter, fkAbsenceIdParameter, isWholeEventParameter, startTimeParameter, stopTimeParameter, hadOriginEventParameter, timeInMinutesParameter);
        }

        #endregion
    }

    #endregion
}
