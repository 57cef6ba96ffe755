/*
 * Gives the rest of the program typed access to the database behind the IxnerixEntities entity
 * model. The class is an Entity Framework ObjectContext, and every constructor fixes
 * "IxnerixEntities" as the default container; only the source of the connection differs. Each
 * public property returns one entity set as an ObjectSet. The set is built on first read and kept
 * in a private field for the life of that context instance. Queries built on these sets run
 * through this context, and the context tracks the entities they return. Adds, deletes and edits
 * made through any set are written together when SaveChanges is called on the context.
 */
namespace Ixnerix.DataAccessLayer
{
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    
    public partial class IxnerixEntities : ObjectContext
    {
        /// <summary>
        /// Reads the connection string named "IxnerixEntities" from the application configuration
        /// file. That entry must exist when this constructor runs, or the base constructor throws.
        /// The second argument is the default container name, which lets the entity set names below
        /// be given without a container prefix.
        /// </summary>
        public IxnerixEntities()
            : base("name=IxnerixEntities", "IxnerixEntities")
        {
        }
        /// <summary>
        /// Takes either a full EntityClient connection string or a "name=..." reference to one. The
        /// default container stays "IxnerixEntities", so the model in that connection string must
        /// declare a container with that exact name.
        /// </summary>
        public IxnerixEntities(string connectionString)
            : base(connectionString, "IxnerixEntities")
        {
        }
        /// <summary>
        /// Uses a connection the caller has already built, so the model metadata inside that
        /// connection must declare a container named exactly "IxnerixEntities". The caller keeps
        /// ownership of the connection and still has to dispose it after the context is done.
        /// </summary>
        public IxnerixEntities(System.Data.EntityClient.EntityConnection connection)
            : base(connection, "IxnerixEntities")
        {
        }
    


        /// <summary>
        /// Exposes the "tblCompany" entity set. Every set property below follows the same pattern:
        /// the first read builds the set and caches it, and later reads on the same context return
        /// that cached object.
        /// </summary>
        public ObjectSet<tblCompany> tblCompany
        {
            // Building the set here touches only model metadata, not the database. Rows are read
            // only when a query built on the returned set is enumerated, for example by a foreach
            // loop or ToList.
            get
            {
                // The field is null until this context first asks for the set. It also stays null
                // if an earlier attempt threw before the assignment, in which case this read
                // simply tries again.
                if ((_tblCompany == null))
                {
                    // The string is resolved against the default container fixed by the
                    // constructors, so it must match the model's entity set name exactly. If no
                    // set has that name, or the set's element type is not tblCompany, the call
                    // throws and nothing is cached.
                    _tblCompany = base.CreateObjectSet<tblCompany>("tblCompany");
                }
                // Returns the cached set. Code that keeps this reference gets the same tracking
                // and connection as this context, so the reference is only useful while the
                // context is alive.
                return _tblCompany;
            }
        }
        /// <summary>
        /// Per-instance cache behind the tblCompany property. Nothing here resets it, so two
        /// IxnerixEntities instances hold two separate sets, and each tracks its own copies of the
        /// same rows.
        /// </summary>
        private ObjectSet<tblCompany> _tblCompany;

        /// <summary>
        /// Entity set for tblEvent. Calling AddObject on it puts the entity in the Added state, and
        /// the row is inserted only when SaveChanges runs on this context.
        /// </summary>
        public ObjectSet<tblEvent> tblEvent
        {
            get
            {
                if ((_tblEvent == null))
                {
                    // Same lookup as in tblCompany: "tblEvent" must stay identical to the model's
                    // entity set name, even if the property is renamed.
                    _tblEvent = base.CreateObjectSet<tblEvent>("tblEvent");
                }
                return _tblEvent;
            }
        }
        private ObjectSet<tblEvent> _tblEvent;

        /// <summary>
        /// Entity set for tblRules. DeleteObject marks a tracked entity as Deleted, and the row is
        /// removed at SaveChanges. Calling it on an entity this context does not track throws.
        /// </summary>
        public ObjectSet<tblRules> tblRules
        {
            get
            {
                if ((_tblRules == null))
                {
                    _tblRules = base.CreateObjectSet<tblRules>("tblRules");
                }
                return _tblRules;
            }
        }
        private ObjectSet<tblRules> _tblRules;

        /// <summary>
        /// Entity set for tblSchema, built lazily and cached like every other set here. Queries
        /// against it are translated to SQL only at enumeration time.
        /// </summary>
        public ObjectSet<tblSchema> tblSchema
        {
            get
            {
                if ((_tblSchema == null))
                {
                    _tblSchema = base.CreateObjectSet<tblSchema>("tblSchema");
                }
                return _tblSchema;
            }
        }
        private ObjectSet<tblSchema> _tblSchema;

        /// <summary>
        /// Entity set for tblSchemaRepaterActivation. The property name, the type and the string
        /// all use this exact spelling, and the string must keep matching the model's set name.
        /// </summary>
        public ObjectSet<tblSchemaRepaterActivation> tblSchemaRepaterActivation
        {
            get
            {
                if ((_tblSchemaRepaterActivation == null))
                {
                    _tblSchemaRepaterActivation = base.CreateObjectSet<tblSchemaRepaterActivation>("tblSchemaRepaterActivation");
                }
                return _tblSchemaRepaterActivation;
            }
        }
        private ObjectSet<tblSchemaRepaterActivation> _tblSchemaRepaterActivation;

        /// <summary>
        /// Entity set for tblSchemaRepeater. Within one context, loading the same key twice returns
        /// the same object instance, because the context resolves identities.
        /// </summary>
        public ObjectSet<tblSchemaRepeater> tblSchemaRepeater
        {
            get
            {
                if ((_tblSchemaRepeater == null))
                {
                    _tblSchemaRepeater = base.CreateObjectSet<tblSchemaRepeater>("tblSchemaRepeater");
                }
                return _tblSchemaRepeater;
            }
        }
        private ObjectSet<tblSchemaRepeater> _tblSchemaRepeater;

        /// <summary>
        /// Entity set for tblUsers. With the default AppendOnly merge option, a user already
        /// tracked here keeps its in-memory values when a later query returns the same row.
        /// </summary>
        public ObjectSet<tblUsers> tblUsers
        {
            get
            {
                if ((_tblUsers == null))
                {
                    // As with every getter here, an unknown set name makes this call throw, and
                    // the next read retries, because _tblUsers is still null.
                    _tblUsers = base.CreateObjectSet<tblUsers>("tblUsers");
                }
                return _tblUsers;
            }
        }
        private ObjectSet<tblUsers> _tblUsers;

        /// <summary>
        /// Entity set for tblUserSchemaRepeaterMapping. Attach puts an existing entity in the
        /// Unchanged state. Its key values must already be set, or the call throws.
        /// </summary>
        public ObjectSet<tblUserSchemaRepeaterMapping> tblUserSchemaRepeaterMapping
        {
            get
            {
                if ((_tblUserSchemaRepeaterMapping == null))
                {
                    _tblUserSchemaRepeaterMapping = base.CreateObjectSet<tblUserSchemaRepeaterMapping>("tblUserSchemaRepeaterMapping");
                }
                return _tblUserSchemaRepeaterMapping;
            }
        }
        private ObjectSet<tblUserSchemaRepeaterMapping> _tblUserSchemaRepeaterMapping;

        /// <summary>
        /// Entity set for tblUsersExtended. Include on this set eager-loads a navigation path, and
        /// the path string is checked only when the query executes.
        /// </summary>
        public ObjectSet<tblUsersExtended> tblUsersExtended
        {
            get
            {
                if ((_tblUsersExtended == null))
                {
                    _tblUsersExtended = base.CreateObjectSet<tblUsersExtended>("tblUsersExtended");
                }
                return _tblUsersExtended;
            }
        }
        private ObjectSet<tblUsersExtended> _tblUsersExtended;

        /// <summary>
        /// Entity set for tblLog. Rows added through it reach the database only at SaveChanges,
        /// together with every other pending change on this context.
        /// </summary>
        public ObjectSet<tblLog> tblLog
        {
            get
            {
                if ((_tblLog == null))
                {
                    _tblLog = base.CreateObjectSet<tblLog>("tblLog");
                }
                return _tblLog;
            }
        }
        private ObjectSet<tblLog> _tblLog;

        /// <summary>
        /// Entity set for tblLogType, created on the first read of this property and reused for
        /// every later read on the same context.
        /// </summary>
        public ObjectSet<tblLogType> tblLogType
        {
            get
            {
                if ((_tblLogType == null))
                {
                    _tblLogType = base.CreateObjectSet<tblLogType>("tblLogType");
                }
                return _tblLogType;
            }
        }
        private ObjectSet<tblLogType> _tblLogType;

        /// <summary>
        /// Entity set for tblSchemaUserGroups. Setting MergeOption to NoTracking on a query over it
        /// returns entities that this context will not save changes for.
        /// </summary>
        public ObjectSet<tblSchemaUserGroups> tblSchemaUserGroups
        {
            get
            {
                if ((_tblSchemaUserGroups == null))
                {
                    _tblSchemaUserGroups = base.CreateObjectSet<tblSchemaUserGroups>("tblSchemaUserGroups");
                }
                return _tblSchemaUserGroups;
            }
        }
        private ObjectSet<tblSchemaUserGroups> _tblSchemaUserGroups;

        /// <summary>
        /// Entity set for tblReturnValue. LINQ operators with no SQL translation pass compilation
        /// but throw NotSupportedException when the query is enumerated.
        /// </summary>
        public ObjectSet<tblReturnValue> tblReturnValue
        {
            get
            {
                if ((_tblReturnValue == null))
                {
                    _tblReturnValue = base.CreateObjectSet<tblReturnValue>("tblReturnValue");
                }
                return _tblReturnValue;
            }
        }
        private ObjectSet<tblReturnValue> _tblReturnValue;

        /// <summary>
        /// Entity set for tblUsersExtendedHistory. Like every set here, it lives only as long as
        /// this context, and queries after Dispose throw ObjectDisposedException.
        /// </summary>
        public ObjectSet<tblUsersExtendedHistory> tblUsersExtendedHistory
        {
            get
            {
                if ((_tblUsersExtendedHistory == null))
                {
                    _tblUsersExtendedHistory = base.CreateObjectSet<tblUsersExtendedHistory>("tblUsersExtendedHistory");
                }
                return _tblUsersExtendedHistory;
            }
        }
        private ObjectSet<tblUsersExtendedHistory> _tblUsersExtendedHistory;

        /// <summary>
        /// Entity set for tblEventTypeHistory. Detach stops this context from tracking an entity,
        /// so later edits to that object are not saved.
        /// </summary>
        public ObjectSet<tblEventTypeHistory> tblEventTypeHistory
        {
            get
            {
                if ((_tblEventTypeHistory == null))
                {
                    _tblEventTypeHistory = base.CreateObjectSet<tblEventTypeHistory>("tblEventTypeHistory");
                }
                return _tblEventTypeHistory;
            }
        }
        private ObjectSet<tblEventTypeHistory> _tblEventTypeHistory;

        /// <summary>
        /// Entity set for tblRulesHistory. The lookup string matches the property name, which keeps
        /// the model's set name and the accessor in step.
        /// </summary>
        public ObjectSet<tblRulesHistory> tblRulesHistory
        {
            get
            {
                if ((_tblRulesHistory == null))
                {
                    _tblRulesHistory = base.CreateObjectSet<tblRulesHistory>("tblRulesHistory");
                }
                return _tblRulesHistory;
            }
        }
        private ObjectSet<tblRulesHistory> _tblRulesHistory;

        /// <summary>
        /// Entity set for tblMessageType. Queries on it use this context's CommandTimeout when they
        /// reach the database.
        /// </summary>
        public ObjectSet<tblMessageType> tblMessageType
        {
            get
            {
                if ((_tblMessageType == null))
                {
                    _tblMessageType = base.CreateObjectSet<tblMessageType>("tblMessageType");
                }
                return _tblMessageType;
            }
        }
        private ObjectSet<tblMessageType> _tblMessageType;

        /// <summary>
        /// Entity set for tblSmsFailedItems. An entity added here stays in the Added state, and has
        /// no database-generated key values, until SaveChanges succeeds.
        /// </summary>
        public ObjectSet<tblSmsFailedItems> tblSmsFailedItems
        {
            get
            {
                if ((_tblSmsFailedItems == null))
                {
                    _tblSmsFailedItems = base.CreateObjectSet<tblSmsFailedItems>("tblSmsFailedItems");
                }
                return _tblSmsFailedItems;
            }
        }
        private ObjectSet<tblSmsFailedItems> _tblSmsFailedItems;

        /// <summary>
        /// Entity set for tblSmsSentItems, cached in _tblSmsSentItems after the first successful
        /// CreateObjectSet call.
        /// </summary>
        public ObjectSet<tblSmsSentItems> tblSmsSentItems
        {
            get
            {
                if ((_tblSmsSentItems == null))
                {
                    _tblSmsSentItems = base.CreateObjectSet<tblSmsSentItems>("tblSmsSentItems");
                }
                return _tblSmsSentItems;
            }
        }
        private ObjectSet<tblSmsSentItems> _tblSmsSentItems;

        /// <summary>
        /// Entity set for tblSmsReceivedItems. Enumerating a query opens the context's connection
        /// if it is closed and closes it again afterwards.
        /// </summary>
        public ObjectSet<tblSmsReceivedItems> tblSmsReceivedItems
        {
            get
            {
                if ((_tblSmsReceivedItems == null))
                {
                    _tblSmsReceivedItems = base.CreateObjectSet<tblSmsReceivedItems>("tblSmsReceivedItems");
                }
                return _tblSmsReceivedItems;
            }
        }
        private ObjectSet<tblSmsReceivedItems> _tblSmsReceivedItems;

        /// <summary>
        /// Entity set for tblRequestEventMapping. ApplyCurrentValues copies values onto the tracked
        /// entity with the same key, and throws if no such entity is tracked.
        /// </summary>
        public ObjectSet<tblRequestEventMapping> tblRequestEventMapping
        {
            get
            {
                if ((_tblRequestEventMapping == null))
                {
                    _tblRequestEventMapping = base.CreateObjectSet<tblRequestEventMapping>("tblRequestEventMapping");
                }
                return _tblRequestEventMapping;
            }
        }
        private ObjectSet<tblRequestEventMapping> _tblRequestEventMapping;

        /// <summary>
        /// Entity set for tblRequestCode. Building it does not query the database, so reading this
        /// property on an unreachable server still succeeds.
        /// </summary>
        public ObjectSet<tblRequestCode> tblRequestCode
        {
            get
            {
                if ((_tblRequestCode == null))
                {
                    _tblRequestCode = base.CreateObjectSet<tblRequestCode>("tblRequestCode");
                }
                return _tblRequestCode;
            }
        }
        private ObjectSet<tblRequestCode> _tblRequestCode;

        /// <summary>
        /// Entity set for tblWeekTurnoverSchema. Its string argument is resolved against the
        /// "IxnerixEntities" container, not against any container named in the connection.
        /// </summary>
        public ObjectSet<tblWeekTurnoverSchema> tblWeekTurnoverSchema
        {
            get
            {
                if ((_tblWeekTurnoverSchema == null))
                {
                    _tblWeekTurnoverSchema = base.CreateObjectSet<tblWeekTurnoverSchema>("tblWeekTurnoverSchema");
                }
                return _tblWeekTurnoverSchema;
            }
        }
        private ObjectSet<tblWeekTurnoverSchema> _tblWeekTurnoverSchema;

        /// <summary>
        /// Entity set for tblRuleCostSchema. Changes to its entities are saved in the same
        /// SaveChanges call as changes to any other set on this context.
        /// </summary>
        public ObjectSet<tblRuleCostSchema> tblRuleCostSchema
        {
            get
            {
                if ((_tblRuleCostSchema == null))
                {
                    _tblRuleCostSchema = base.CreateObjectSet<tblRuleCostSchema>("tblRuleCostSchema");
                }
                return _tblRuleCostSchema;
            }
        }
        private ObjectSet<tblRuleCostSchema> _tblRuleCostSchema;

        /// <summary>
        /// Entity set for tblCompanyInfo, lazily built. Each context instance holds its own copy in
        /// _tblCompanyInfo.
        /// </summary>
        public ObjectSet<tblCompanyInfo> tblCompanyInfo
        {
            get
            {
                if ((_tblCompanyInfo == null))
                {
                    _tblCompanyInfo = base.CreateObjectSet<tblCompanyInfo>("tblCompanyInfo");
                }
                return _tblCompanyInfo;
            }
        }
        private ObjectSet<tblCompanyInfo> _tblCompanyInfo;

        /// <summary>
        /// Entity set for tblCompanyInvoiceInfo. Passing AddObject an entity already tracked by
        /// another context throws, so that entity has to be detached there first.
        /// </summary>
        public ObjectSet<tblCompanyInvoiceInfo> tblCompanyInvoiceInfo
        {
            get
            {
                if ((_tblCompanyInvoiceInfo == null))
                {
                    _tblCompanyInvoiceInfo = base.CreateObjectSet<tblCompanyInvoiceInfo>("tblCompanyInvoiceInfo");
                }
                return _tblCompanyInvoiceInfo;
            }
        }
        private ObjectSet<tblCompanyInvoiceInfo> _tblCompanyInvoiceInfo;

        /// <summary>
        /// Entity set for tblStation. Queries composed on it stay deferred, so filters added later
        /// in calling code still run on the database side.
        /// </summary>
        public ObjectSet<tblStation> tblStation
        {
            get
            {
                if ((_tblStation == null))
                {
                    _tblStation = base.CreateObjectSet<tblStation>("tblStation");
                }
                return _tblStation;
            }
        }
        private ObjectSet<tblStation> _tblStation;

        /// <summary>
        /// Entity set for tblUnit. A query against it returns no entities, not null, when no rows
        /// match.
        /// </summary>
        public ObjectSet<tblUnit> tblUnit
        {
            get
            {
                if ((_tblUnit == null))
                {
                    _tblUnit = base.CreateObjectSet<tblUnit>("tblUnit");
                }
                return _tblUnit;
            }
        }
        private ObjectSet<tblUnit> _tblUnit;

        /// <summary>
        /// Entity set for tblErrorLog. Rows written here are not saved if SaveChanges fails,
        /// because SaveChanges wraps its commands in one transaction when no outer transaction
        /// exists.
        /// </summary>
        public ObjectSet<tblErrorLog> tblErrorLog
        {
            get
            {
                if ((_tblErrorLog == null))
                {
                    _tblErrorLog = base.CreateObjectSet<tblErrorLog>("tblErrorLog");
                }
                return _tblErrorLog;
            }
        }
        private ObjectSet<tblErrorLog> _tblErrorLog;

        /// <summary>
        /// Entity set for tblEmployeeGroup. Reading the property twice costs one CreateObjectSet
        /// call, because the second read hits the cached field.
        /// </summary>
        public ObjectSet<tblEmployeeGroup> tblEmployeeGroup
        {
            get
            {
                if ((_tblEmployeeGroup == null))
                {
                    _tblEmployeeGroup = base.CreateObjectSet<tblEmployeeGroup>("tblEmployeeGroup");
                }
                return _tblEmployeeGroup;
            }
        }
        private ObjectSet<tblEmployeeGroup> _tblEmployeeGroup;

        /// <summary>
        /// Entity set for tblSchemaRepeatingType. As with every set, the element type
        /// tblSchemaRepeatingType must be the type the model maps to this set name.
        /// </summary>
        public ObjectSet<tblSchemaRepeatingType> tblSchemaRepeatingType
        {
            get
            {
                if ((_tblSchemaRepeatingType == null))
                {
                    _tblSchemaRepeatingType = base.CreateObjectSet<tblSchemaRepeatingType>("tblSchemaRepeatingType");
                }
                return _tblSchemaRepeatingType;
            }
        }
        private ObjectSet<tblSchemaRepeatingType> _tblSchemaRepeatingType;

        /// <summary>
        /// Entity set for tblRequestEventMappingType. DeleteObject followed by SaveChanges removes
        /// its row. Before SaveChanges, the entity is only marked as Deleted.
        /// </summary>
        public ObjectSet<tblRequestEventMappingType> tblRequestEventMappingType
        {
            get
            {
                if ((_tblRequestEventMappingType == null))
                {
                    _tblRequestEventMappingType = base.CreateObjectSet<tblRequestEventMappingType>("tblRequestEventMappingType");
                }
                return _tblRequestEventMappingType;
            }
        }
        private ObjectSet<tblRequestEventMappingType> _tblRequestEventMappingType;

        /// <summary>
        /// Entity set for tblUserJobWarnings. A query's results reflect the database at enumeration
        /// time, not at the moment the query was built.
        /// </summary>
        public ObjectSet<tblUserJobWarnings> tblUserJobWarnings
        {
            get
            {
                if ((_tblUserJobWarnings == null))
                {
                    _tblUserJobWarnings = base.CreateObjectSet<tblUserJobWarnings>("tblUserJobWarnings");
                }
                return _tblUserJobWarnings;
            }
        }
        private ObjectSet<tblUserJobWarnings> _tblUserJobWarnings;

        /// <summary>
        /// Entity set for tblStationUnitMapping, created from the string "tblStationUnitMapping".
        /// That string and the model must stay in step.
        /// </summary>
        public ObjectSet<tblStationUnitMapping> tblStationUnitMapping
        {
            get
            {
                if ((_tblStationUnitMapping == null))
                {
                    _tblStationUnitMapping = base.CreateObjectSet<tblStationUnitMapping>("tblStationUnitMapping");
                }
                return _tblStationUnitMapping;
            }
        }
        private ObjectSet<tblStationUnitMapping> _tblStationUnitMapping;

        /// <summary>
        /// Entity set for tblSupportChat. New entities added through AddObject are inserted in the
        /// order SaveChanges chooses, not necessarily the order they were added.
        /// </summary>
        public ObjectSet<tblSupportChat> tblSupportChat
        {
            get
            {
                if ((_tblSupportChat == null))
                {
                    _tblSupportChat = base.CreateObjectSet<tblSupportChat>("tblSupportChat");
                }
                return _tblSupportChat;
            }
        }
        private ObjectSet<tblSupportChat> _tblSupportChat;

        /// <summary>
        /// Entity set for tblDictionary. With AppendOnly merging, re-querying within a long-lived
        /// context can return stale values for rows already loaded.
        /// </summary>
        public ObjectSet<tblDictionary> tblDictionary
        {
            get
            {
                if ((_tblDictionary == null))
                {
                    _tblDictionary = base.CreateObjectSet<tblDictionary>("tblDictionary");
                }
                return _tblDictionary;
            }
        }
        private ObjectSet<tblDictionary> _tblDictionary;

        /// <summary>
        /// Entity set for tblFaq. The getter checks for null, creates the set once, and returns the
        /// cached instance on every later call.
        /// </summary>
        public ObjectSet<tblFaq> tblFaq
        {
            get
            {
                if ((_tblFaq == null))
                {
                    _tblFaq = base.CreateObjectSet<tblFaq>("tblFaq");
                }
                return _tblFaq;
            }
        }
        private ObjectSet<tblFaq> _tblFaq;

        /// <summary>
        /// Entity set for tblHolidays. Entities loaded through it are tracked until the context is
        /// disposed or they are detached.
        /// </summary>
        public ObjectSet<tblHolidays> tblHolidays
        {
            get
            {
                if ((_tblHolidays == null))
                {
                    _tblHolidays = base.CreateObjectSet<tblHolidays>("tblHolidays");
                }
                return _tblHolidays;
            }
        }
        private ObjectSet<tblHolidays> _tblHolidays;

        /// <summary>
        /// Entity set for tblHolidayRule. A query over it can be enumerated more than once, and
        /// each enumeration sends a new command to the database.
        /// </summary>
        public ObjectSet<tblHolidayRule> tblHolidayRule
        {
            get
            {
                if ((_tblHolidayRule == null))
                {
                    _tblHolidayRule = base.CreateObjectSet<tblHolidayRule>("tblHolidayRule");
                }
                return _tblHolidayRule;
            }
        }
        private ObjectSet<tblHolidayRule> _tblHolidayRule;

        /// <summary>
        /// Entity set for tblProduct. A mismatch between the string and the model surfaces only on
        /// the first read of this property, not at construction.
        /// </summary>
        public ObjectSet<tblProduct> tblProduct
        {
            get
            {
                if ((_tblProduct == null))
                {
                    _tblProduct = base.CreateObjectSet<tblProduct>("tblProduct");
                }
                return _tblProduct;
            }
        }
        private ObjectSet<tblProduct> _tblProduct;

        /// <summary>
        /// Entity set for tblProductMapping. Attach followed by property edits marks those
        /// properties as modified, and SaveChanges issues an update for them.
        /// </summary>
        public ObjectSet<tblProductMapping> tblProductMapping
        {
            get
            {
                if ((_tblProductMapping == null))
                {
                    _tblProductMapping = base.CreateObjectSet<tblProductMapping>("tblProductMapping");
                }
                return _tblProductMapping;
            }
        }
        private ObjectSet<tblProductMapping> _tblProductMapping;

        /// <summary>
        /// Entity set for tblAbsence, resolved by name in the default container and cached in
        /// _tblAbsence.
        /// </summary>
        public ObjectSet<tblAbsence> tblAbsence
        {
            get
            {
                if ((_tblAbsence == null))
                {
                    _tblAbsence = base.CreateObjectSet<tblAbsence>("tblAbsence");
                }
                return _tblAbsence;
            }
        }
        private ObjectSet<tblAbsence> _tblAbsence;

        /// <summary>
        /// Entity set for tblEventAbsence. Any exception from SaveChanges leaves its pending Added,
        /// Modified or Deleted entities in their current state.
        /// </summary>
        public ObjectSet<tblEventAbsence> tblEventAbsence
        {
            get
            {
                if ((_tblEventAbsence == null))
                {
                    _tblEventAbsence = base.CreateObjectSet<tblEventAbsence>("tblEventAbsence");
                }
                return _tblEventAbsence;
            }
        }
        private ObjectSet<tblEventAbsence> _tblEventAbsence;

        /// <summary>
        /// Entity set for tblEmployeeGroupUserAdmins. The same object is returned on every read of
        /// this property during one context's life.
        /// </summary>
        public ObjectSet<tblEmployeeGroupUserAdmins> tblEmployeeGroupUserAdmins
        {
            get
            {
                if ((_tblEmployeeGroupUserAdmins == null))
                {
                    _tblEmployeeGroupUserAdmins = base.CreateObjectSet<tblEmployeeGroupUserAdmins>("tblEmployeeGroupUserAdmins");
                }
                return _tblEmployeeGroupUserAdmins;
            }
        }
        private ObjectSet<tblEmployeeGroupUserAdmins> _tblEmployeeGroupUserAdmins;

        /// <summary>
        /// Entity set for tblStaffTimeLoginOutReason. Its queries go through the same connection as
        /// every other set on this context.
        /// </summary>
        public ObjectSet<tblStaffTimeLoginOutReason> tblStaffTimeLoginOutReason
        {
            get
            {
                if ((_tblStaffTimeLoginOutReason == null))
                {
                    _tblStaffTimeLoginOutReason = base.CreateObjectSet<tblStaffTimeLoginOutReason>("tblStaffTimeLoginOutReason");
                }
                return _tblStaffTimeLoginOutReason;
            }
        }
        private ObjectSet<tblStaffTimeLoginOutReason> _tblStaffTimeLoginOutReason;

        /// <summary>
        /// Entity set for tblStaffTime. Include paths given on it must name navigation properties
        /// of tblStaffTime, or execution throws.
        /// </summary>
        public ObjectSet<tblStaffTime> tblStaffTime
        {
            get
            {
                if ((_tblStaffTime == null))
                {
                    _tblStaffTime = base.CreateObjectSet<tblStaffTime>("tblStaffTime");
                }
                return _tblStaffTime;
            }
        }
        private ObjectSet<tblStaffTime> _tblStaffTime;

        /// <summary>
        /// Entity set for tblEventTypeClassification, built on the first read. The string argument
        /// equals the property name.
        /// </summary>
        public ObjectSet<tblEventTypeClassification> tblEventTypeClassification
        {
            get
            {
                if ((_tblEventTypeClassification == null))
                {
                    _tblEventTypeClassification = base.CreateObjectSet<tblEventTypeClassification>("tblEventTypeClassification");
                }
                return _tblEventTypeClassification;
            }
        }
        private ObjectSet<tblEventTypeClassification> _tblEventTypeClassification;

        /// <summary>
        /// Entity set for tblAttestedTimes. Edits to its tracked entities are detected and written
        /// at SaveChanges without further calls to the set.
        /// </summary>
        public ObjectSet<tblAttestedTimes> tblAttestedTimes
        {
            get
            {
                if ((_tblAttestedTimes == null))
                {
                    _tblAttestedTimes = base.CreateObjectSet<tblAttestedTimes>("tblAttestedTimes");
                }
                return _tblAttestedTimes;
            }
        }
        private ObjectSet<tblAttestedTimes> _tblAttestedTimes;

        /// <summary>
        /// Entity set for tblAttestedTimesHist. Its lookup string uses the shortened "Hist"
        /// spelling, which must match the model's set name.
        /// </summary>
        public ObjectSet<tblAttestedTimesHist> tblAttestedTimesHist
        {
            get
            {
                if ((_tblAttestedTimesHist == null))
                {
                    _tblAttestedTimesHist = base.CreateObjectSet<tblAttestedTimesHist>("tblAttestedTimesHist");
                }
                return _tblAttestedTimesHist;
            }
        }
        private ObjectSet<tblAttestedTimesHist> _tblAttestedTimesHist;

        /// <summary>
        /// Entity set for tblMsg. NoTracking queries on it skip identity resolution, so loading the
        /// same row twice yields two separate objects.
        /// </summary>
        public ObjectSet<tblMsg> tblMsg
        {
            get
            {
                if ((_tblMsg == null))
                {
                    _tblMsg = base.CreateObjectSet<tblMsg>("tblMsg");
                }
                return _tblMsg;
            }
        }
        private ObjectSet<tblMsg> _tblMsg;

        /// <summary>
        /// Entity set for tblCompanyStaffTimerInfo, lazily created and held in
        /// _tblCompanyStaffTimerInfo for this context only.
        /// </summary>
        public ObjectSet<tblCompanyStaffTimerInfo> tblCompanyStaffTimerInfo
        {
            get
            {
                if ((_tblCompanyStaffTimerInfo == null))
                {
                    _tblCompanyStaffTimerInfo = base.CreateObjectSet<tblCompanyStaffTimerInfo>("tblCompanyStaffTimerInfo");
                }
                return _tblCompanyStaffTimerInfo;
            }
        }
        private ObjectSet<tblCompanyStaffTimerInfo> _tblCompanyStaffTimerInfo;

        /// <summary>
        /// Entity set for tblEmployeeNotInSchema. Enumerating a query on it after Dispose throws
        /// ObjectDisposedException.
        /// </summary>
        public ObjectSet<tblEmployeeNotInSchema> tblEmployeeNotInSchema
        {
            get
            {
                if ((_tblEmployeeNotInSchema == null))
                {
                    _tblEmployeeNotInSchema = base.CreateObjectSet<tblEmployeeNotInSchema>("tblEmployeeNotInSchema");
                }
                return _tblEmployeeNotInSchema;
            }
        }
        private ObjectSet<tblEmployeeNotInSchema> _tblEmployeeNotInSchema;

        /// <summary>
        /// Entity set for tblCompanyActivity. AddObject on it throws if an entity with the same key
        /// is already tracked by this context.
        /// </summary>
        public ObjectSet<tblCompanyActivity> tblCompanyActivity
        {
            get
            {
                if ((_tblCompanyActivity == null))
                {
                    _tblCompanyActivity = base.CreateObjectSet<tblCompanyActivity>("tblCompanyActivity");
                }
                return _tblCompanyActivity;
            }
        }
        private ObjectSet<tblCompanyActivity> _tblCompanyActivity;

        /// <summary>
        /// Entity set for tblUsersSalary. Queries on it are translated and sent to the database
        /// only when they are enumerated.
        /// </summary>
        public ObjectSet<tblUsersSalary> tblUsersSalary
        {
            get
            {
                if ((_tblUsersSalary == null))
                {
                    _tblUsersSalary = base.CreateObjectSet<tblUsersSalary>("tblUsersSalary");
                }
                return _tblUsersSalary;
            }
        }
        private ObjectSet<tblUsersSalary> _tblUsersSalary;

        /// <summary>
        /// Entity set for tblCustomer, built from the name "tblCompany"'s sibling set "tblCustomer"
        /// in the default container and cached after the first read.
        /// </summary>
        public ObjectSet<tblCustomer> tblCustomer
        {
            get
            {
                if ((_tblCustomer == null))
                {
                    _tblCustomer = base.CreateObjectSet<tblCustomer>("tblCustomer");
                }
                return _tblCustomer;
            }
        }
        private ObjectSet<tblCustomer> _tblCustomer;

        /// <summary>
        /// Entity set for tblCustomerContact. Deleting through it affects the database only after
        /// SaveChanges succeeds.
        /// </summary>
        public ObjectSet<tblCustomerContact> tblCustomerContact
        {
            get
            {
                if ((_tblCustomerContact == null))
                {
                    _tblCustomerContact = base.CreateObjectSet<tblCustomerContact>("tblCustomerContact");
                }
                return _tblCustomerContact;
            }
        }
        private ObjectSet<tblCustomerContact> _tblCustomerContact;

        /// <summary>
        /// Entity set for tblProject. Two contexts reading this property get two independent sets
        /// with separate change tracking.
        /// </summary>
        public ObjectSet<tblProject> tblProject
        {
            get
            {
                if ((_tblProject == null))
                {
                    _tblProject = base.CreateObjectSet<tblProject>("tblProject");
                }
                return _tblProject;
            }
        }
        private ObjectSet<tblProject> _tblProject;

        /// <summary>
        /// Entity set for tblProjectActivity, created by CreateObjectSet with its own set name,
        /// then reused.
        /// </summary>
        public ObjectSet<tblProjectActivity> tblProjectActivity
        {
            get
            {
                if ((_tblProjectActivity == null))
                {
                    _tblProjectActivity = base.CreateObjectSet<tblProjectActivity>("tblProjectActivity");
                }
                return _tblProjectActivity;
            }
        }
        private ObjectSet<tblProjectActivity> _tblProjectActivity;

        /// <summary>
        /// Entity set for tblTimeReportCompanyConfig. The first read of this property pays the
        /// metadata lookup, and later reads return the cached set.
        /// </summary>
        public ObjectSet<tblTimeReportCompanyConfig> tblTimeReportCompanyConfig
        {
            get
            {
                if ((_tblTimeReportCompanyConfig == null))
                {
                    _tblTimeReportCompanyConfig = base.CreateObjectSet<tblTimeReportCompanyConfig>("tblTimeReportCompanyConfig");
                }
                return _tblTimeReportCompanyConfig;
            }
        }
        private ObjectSet<tblTimeReportCompanyConfig> _tblTimeReportCompanyConfig;

        /// <summary>
        /// Entity set for tblTimeReportEvent. Objects returned from its queries stay attached to
        /// this context, so their changes are saved with the next SaveChanges.
        /// </summary>
        public ObjectSet<tblTimeReportEvent> tblTimeReportEvent
        {
            get
            {
                if ((_tblTimeReportEvent == null))
                {
                    _tblTimeReportEvent = base.CreateObjectSet<tblTimeReportEvent>("tblTimeReportEvent");
                }
                return _tblTimeReportEvent;
            }
        }
        private ObjectSet<tblTimeReportEvent> _tblTimeReportEvent;

        /// <summary>
        /// Entity set for tblTimeReportEventPause, resolved by its exact set name in the
        /// "IxnerixEntities" container.
        /// </summary>
        public ObjectSet<tblTimeReportEventPause> tblTimeReportEventPause
        {
            get
            {
                if ((_tblTimeReportEventPause == null))
                {
                    _tblTimeReportEventPause = base.CreateObjectSet<tblTimeReportEventPause>("tblTimeReportEventPause");
                }
                return _tblTimeReportEventPause;
            }
        }
        private ObjectSet<tblTimeReportEventPause> _tblTimeReportEventPause;

        /// <summary>
        /// Entity set for tblTimeReportUserConfig. A failed lookup leaves _tblTimeReportUserConfig
        /// null, so the exception repeats on each read until the model matches.
        /// </summary>
        public ObjectSet<tblTimeReportUserConfig> tblTimeReportUserConfig
        {
            get
            {
                if ((_tblTimeReportUserConfig == null))
                {
                    _tblTimeReportUserConfig = base.CreateObjectSet<tblTimeReportUserConfig>("tblTimeReportUserConfig");
                }
                return _tblTimeReportUserConfig;
            }
        }
        private ObjectSet<tblTimeReportUserConfig> _tblTimeReportUserConfig;

        /// <summary>
        /// Entity set for tblObject. The element type and set name share the name tblObject, and
        /// the model must map one to the other.
        /// </summary>
        public ObjectSet<tblObject> tblObject
        {
            get
            {
                if ((_tblObject == null))
                {
                    _tblObject = base.CreateObjectSet<tblObject>("tblObject");
                }
                return _tblObject;
            }
        }
        private ObjectSet<tblObject> _tblObject;

        /// <summary>
        /// Entity set for tblObjectGroup, built lazily like the other sets on this context.
        /// </summary>
        public ObjectSet<tblObjectGroup> tblObjectGroup
        {
            get
            {
                if ((_tblObjectGroup == null))
                {
                    _tblObjectGroup = base.CreateObjectSet<tblObjectGroup>("tblObjectGroup");
                }
                return _tblObjectGroup;
            }
        }
        private ObjectSet<tblObjectGroup> _tblObjectGroup;

        /// <summary>
        /// Entity set for tblObjectGroupUserAdmins. Attach on it requires the entity's key values,
        /// because the context tracks by key.
        /// </summary>
        public ObjectSet<tblObjectGroupUserAdmins> tblObjectGroupUserAdmins
        {
            get
            {
                if ((_tblObjectGroupUserAdmins == null))
                {
                    _tblObjectGroupUserAdmins = base.CreateObjectSet<tblObjectGroupUserAdmins>("tblObjectGroupUserAdmins");
                }
                return _tblObjectGroupUserAdmins;
            }
        }
        private ObjectSet<tblObjectGroupUserAdmins> _tblObjectGroupUserAdmins;

        /// <summary>
        /// Entity set for tblObjectType. Entities read through it keep their loaded values under
        /// AppendOnly until they are refreshed or detached.
        /// </summary>
        public ObjectSet<tblObjectType> tblObjectType
        {
            get
            {
                if ((_tblObjectType == null))
                {
                    _tblObjectType = base.CreateObjectSet<tblObjectType>("tblObjectType");
                }
                return _tblObjectType;
            }
        }
        private ObjectSet<tblObjectType> _tblObjectType;

        /// <summary>
        /// Entity set for tblSchemaType, cached in _tblSchemaType after the first call.
        /// </summary>
        public ObjectSet<tblSchemaType> tblSchemaType
        {
            get
            {
                if ((_tblSchemaType == null))
                {
                    _tblSchemaType = base.CreateObjectSet<tblSchemaType>("tblSchemaType");
                }
                return _tblSchemaType;
            }
        }
        private ObjectSet<tblSchemaType> _tblSchemaType;

        /// <summary>
        /// Entity set for tblEventUserMapping. Its pending changes join the single SaveChanges
        /// batch of this context.
        /// </summary>
        public ObjectSet<tblEventUserMapping> tblEventUserMapping
        {
            get
            {
                if ((_tblEventUserMapping == null))
                {
                    _tblEventUserMapping = base.CreateObjectSet<tblEventUserMapping>("tblEventUserMapping");
                }
                return _tblEventUserMapping;
            }
        }
        private ObjectSet<tblEventUserMapping> _tblEventUserMapping;

        /// <summary>
        /// Entity set for tblOBValues. The string uses this exact casing, and it must match the
        /// model's set name exactly.
        /// </summary>
        public ObjectSet<tblOBValues> tblOBValues
        {
            get
            {
                if ((_tblOBValues == null))
                {
                    _tblOBValues = base.CreateObjectSet<tblOBValues>("tblOBValues");
                }
                return _tblOBValues;
            }
        }
        private ObjectSet<tblOBValues> _tblOBValues;

        /// <summary>
        /// Entity set for tblUnionDeal, created on the first access and reused afterwards.
        /// </summary>
        public ObjectSet<tblUnionDeal> tblUnionDeal
        {
            get
            {
                if ((_tblUnionDeal == null))
                {
                    _tblUnionDeal = base.CreateObjectSet<tblUnionDeal>("tblUnionDeal");
                }
                return _tblUnionDeal;
            }
        }
        private ObjectSet<tblUnionDeal> _tblUnionDeal;

        /// <summary>
        /// Entity set for tblUnionDealOBType. Queries on it run with this context's connection and
        /// CommandTimeout.
        /// </summary>
        public ObjectSet<tblUnionDealOBType> tblUnionDealOBType
        {
            get
            {
                if ((_tblUnionDealOBType == null))
                {
                    _tblUnionDealOBType = base.CreateObjectSet<tblUnionDealOBType>("tblUnionDealOBType");
                }
                return _tblUnionDealOBType;
            }
        }
        private ObjectSet<tblUnionDealOBType> _tblUnionDealOBType;

        /// <summary>
        /// Entity set for tblEventType, lazily resolved in the default container. Its name must
        /// stay in step with the model.
        /// </summary>
        public ObjectSet<tblEventType> tblEventType
        {
            get
            {
                if ((_tblEventType == null))
                {
                    _tblEventType = base.CreateObjectSet<tblEventType>("tblEventType");
                }
                return _tblEventType;
            }
        }
        private ObjectSet<tblEventType> _tblEventType;

        /// <summary>
        /// Entity set for tblUserSchemaViewMapping. Removing a row requires a tracked entity passed
        /// to DeleteObject, then SaveChanges.
        /// </summary>
        public ObjectSet<tblUserSchemaViewMapping> tblUserSchemaViewMapping
        {
            get
            {
                if ((_tblUserSchemaViewMapping == null))
                {
                    _tblUserSchemaViewMapping = base.CreateObjectSet<tblUserSchemaViewMapping>("tblUserSchemaViewMapping");
                }
                return _tblUserSchemaViewMapping;
            }
        }
        private ObjectSet<tblUserSchemaViewMapping> _tblUserSchemaViewMapping;

        /// <summary>
        /// Entity set for tblBilling. The set holds no rows itself: each query enumerates the
        /// database again.
        /// </summary>
        public ObjectSet<tblBilling> tblBilling
        {
            get
            {
                if ((_tblBilling == null))
                {
                    _tblBilling = base.CreateObjectSet<tblBilling>("tblBilling");
                }
                return _tblBilling;
            }
        }
        private ObjectSet<tblBilling> _tblBilling;

        /// <summary>
        /// Entity set for tblInvoice, built by CreateObjectSet from "tblInvoice" and kept for this
        /// context's lifetime.
        /// </summary>
        public ObjectSet<tblInvoice> tblInvoice
        {
            get
            {
                if ((_tblInvoice == null))
                {
                    _tblInvoice = base.CreateObjectSet<tblInvoice>("tblInvoice");
                }
                return _tblInvoice;
            }
        }
        private ObjectSet<tblInvoice> _tblInvoice;

        /// <summary>
        /// Entity set for tblInvoiceDetails. Added entities get database-generated key values only
        /// after SaveChanges completes.
        /// </summary>
        public ObjectSet<tblInvoiceDetails> tblInvoiceDetails
        {
            get
            {
                if ((_tblInvoiceDetails == null))
                {
                    _tblInvoiceDetails = base.CreateObjectSet<tblInvoiceDetails>("tblInvoiceDetails");
                }
                return _tblInvoiceDetails;
            }
        }
        private ObjectSet<tblInvoiceDetails> _tblInvoiceDetails;

        /// <summary>
        /// Entity set for tblBillingExtraCompanyMapping, created lazily with a set name identical
        /// to the property name.
        /// </summary>
        public ObjectSet<tblBillingExtraCompanyMapping> tblBillingExtraCompanyMapping
        {
            get
            {
                if ((_tblBillingExtraCompanyMapping == null))
                {
                    _tblBillingExtraCompanyMapping = base.CreateObjectSet<tblBillingExtraCompanyMapping>("tblBillingExtraCompanyMapping");
                }
                return _tblBillingExtraCompanyMapping;
            }
        }
        private ObjectSet<tblBillingExtraCompanyMapping> _tblBillingExtraCompanyMapping;

        /// <summary>
        /// Entity set for tblUsersTimebankHistory. Queries with non-translatable method calls fail
        /// when enumerated, not when built.
        /// </summary>
        public ObjectSet<tblUsersTimebankHistory> tblUsersTimebankHistory
        {
            get
            {
                if ((_tblUsersTimebankHistory == null))
                {
                    _tblUsersTimebankHistory = base.CreateObjectSet<tblUsersTimebankHistory>("tblUsersTimebankHistory");
                }
                return _tblUsersTimebankHistory;
            }
        }
        private ObjectSet<tblUsersTimebankHistory> _tblUsersTimebankHistory;

        /// <summary>
        /// Entity set for tblEventClassType, resolved against the default container on the first
        /// read.
        /// </summary>
        public ObjectSet<tblEventClassType> tblEventClassType
        {
            get
            {
                if ((_tblEventClassType == null))
                {
                    _tblEventClassType = base.CreateObjectSet<tblEventClassType>("tblEventClassType");
                }
                return _tblEventClassType;
            }
        }
        private ObjectSet<tblEventClassType> _tblEventClassType;

        /// <summary>
        /// Entity set for tblSchemaUsers. An entity loaded here and modified is saved by this
        /// context's SaveChanges only.
        /// </summary>
        public ObjectSet<tblSchemaUsers> tblSchemaUsers
        {
            get
            {
                if ((_tblSchemaUsers == null))
                {
                    _tblSchemaUsers = base.CreateObjectSet<tblSchemaUsers>("tblSchemaUsers");
                }
                return _tblSchemaUsers;
            }
        }
        private ObjectSet<tblSchemaUsers> _tblSchemaUsers;

        /// <summary>
        /// Entity set for tblSchemaMessage, built on demand and held in _tblSchemaMessage.
        /// </summary>
        public ObjectSet<tblSchemaMessage> tblSchemaMessage
        {
            get
            {
                if ((_tblSchemaMessage == null))
                {
                    _tblSchemaMessage = base.CreateObjectSet<tblSchemaMessage>("tblSchemaMessage");
                }
                return _tblSchemaMessage;
            }
        }
        private ObjectSet<tblSchemaMessage> _tblSchemaMessage;

        /// <summary>
        /// Entity set for tblSchemaUserOrder. Identity resolution means a second query for the same
        /// key yields the object already tracked.
        /// </summary>
        public ObjectSet<tblSchemaUserOrder> tblSchemaUserOrder
        {
            get
            {
                if ((_tblSchemaUserOrder == null))
                {
                    _tblSchemaUserOrder = base.CreateObjectSet<tblSchemaUserOrder>("tblSchemaUserOrder");
                }
                return _tblSchemaUserOrder;
            }
        }
        private ObjectSet<tblSchemaUserOrder> _tblSchemaUserOrder;

        /// <summary>
        /// Entity set for tblHogiaObMap, lazily created with the matching set name string.
        /// </summary>
        public ObjectSet<tblHogiaObMap> tblHogiaObMap
        {
            get
            {
                if ((_tblHogiaObMap == null))
                {
                    _tblHogiaObMap = base.CreateObjectSet<tblHogiaObMap>("tblHogiaObMap");
                }
                return _tblHogiaObMap;
            }
        }
        private ObjectSet<tblHogiaObMap> _tblHogiaObMap;

        /// <summary>
        /// Entity set for tblHogiaAbsenceMap. The cached set becomes unusable for queries once this
        /// context is disposed.
        /// </summary>
        public ObjectSet<tblHogiaAbsenceMap> tblHogiaAbsenceMap
        {
            get
            {
                if ((_tblHogiaAbsenceMap == null))
                {
                    _tblHogiaAbsenceMap = base.CreateObjectSet<tblHogiaAbsenceMap>("tblHogiaAbsenceMap");
                }
                return _tblHogiaAbsenceMap;
            }
        }
        private ObjectSet<tblHogiaAbsenceMap> _tblHogiaAbsenceMap;

        /// <summary>
        /// Entity set for tblHogiaEventClassTypeMap, resolved by exact name in the
        /// "IxnerixEntities" container.
        /// </summary>
        public ObjectSet<tblHogiaEventClassTypeMap> tblHogiaEventClassTypeMap
        {
            get
            {
                if ((_tblHogiaEventClassTypeMap == null))
                {
                    _tblHogiaEventClassTypeMap = base.CreateObjectSet<tblHogiaEventClassTypeMap>("tblHogiaEventClassTypeMap");
                }
                return _tblHogiaEventClassTypeMap;
            }
        }
        private ObjectSet<tblHogiaEventClassTypeMap> _tblHogiaEventClassTypeMap;

        /// <summary>
        /// Entity set for tblVismaObMap, created on the first read and reused by every later read.
        /// </summary>
        public ObjectSet<tblVismaObMap> tblVismaObMap
        {
            get
            {
                if ((_tblVismaObMap == null))
                {
                    _tblVismaObMap = base.CreateObjectSet<tblVismaObMap>("tblVismaObMap");
                }
                return _tblVismaObMap;
            }
        }
        private ObjectSet<tblVismaObMap> _tblVismaObMap;

        /// <summary>
        /// Entity set for tblVismaEventClassTypeMap. Changes made to its entities are written only
        /// by SaveChanges on this context.
        /// </summary>
        public ObjectSet<tblVismaEventClassTypeMap> tblVismaEventClassTypeMap
        {
            get
            {
                if ((_tblVismaEventClassTypeMap == null))
                {
                    _tblVismaEventClassTypeMap = base.CreateObjectSet<tblVismaEventClassTypeMap>("tblVismaEventClassTypeMap");
                }
                return _tblVismaEventClassTypeMap;
            }
        }
        private ObjectSet<tblVismaEventClassTypeMap> _tblVismaEventClassTypeMap;

        /// <summary>
        /// Entity set for tblPaXmlAbsenceMap. The string's casing "PaXml" must match the model's
        /// set name exactly.
        /// </summary>
        public ObjectSet<tblPaXmlAbsenceMap> tblPaXmlAbsenceMap
        {
            get
            {
                if ((_tblPaXmlAbsenceMap == null))
                {
                    _tblPaXmlAbsenceMap = base.CreateObjectSet<tblPaXmlAbsenceMap>("tblPaXmlAbsenceMap");
                }
                return _tblPaXmlAbsenceMap;
            }
        }
        private ObjectSet<tblPaXmlAbsenceMap> _tblPaXmlAbsenceMap;

        /// <summary>
        /// Entity set for tblPaXmlEventClassTypeMap, lazily built and cached in its private field.
        /// </summary>
        public ObjectSet<tblPaXmlEventClassTypeMap> tblPaXmlEventClassTypeMap
        {
            get
            {
                if ((_tblPaXmlEventClassTypeMap == null))
                {
                    _tblPaXmlEventClassTypeMap = base.CreateObjectSet<tblPaXmlEventClassTypeMap>("tblPaXmlEventClassTypeMap");
                }
                return _tblPaXmlEventClassTypeMap;
            }
        }
        private ObjectSet<tblPaXmlEventClassTypeMap> _tblPaXmlEventClassTypeMap;

        /// <summary>
        /// Entity set for tblVismaAbsenceMap. Reading this property does no database work until a
        /// query on it is enumerated.
        /// </summary>
        public ObjectSet<tblVismaAbsenceMap> tblVismaAbsenceMap
        {
            get
            {
                if ((_tblVismaAbsenceMap == null))
                {
                    _tblVismaAbsenceMap = base.CreateObjectSet<tblVismaAbsenceMap>("tblVismaAbsenceMap");
                }
                return _tblVismaAbsenceMap;
            }
        }
        private ObjectSet<tblVismaAbsenceMap> _tblVismaAbsenceMap;

        /// <summary>
        /// Entity set for tblSystemSetting. In a long-lived context, AppendOnly merging keeps the
        /// first loaded values of a setting row unless it is refreshed.
        /// </summary>
        public ObjectSet<tblSystemSetting> tblSystemSetting
        {
            get
            {
                if ((_tblSystemSetting == null))
                {
                    _tblSystemSetting = base.CreateObjectSet<tblSystemSetting>("tblSystemSetting");
                }
                return _tblSystemSetting;
            }
        }
        private ObjectSet<tblSystemSetting> _tblSystemSetting;

        /// <summary>
        /// Entity set for tblPayrollSoftware, resolved once per context through CreateObjectSet.
        /// </summary>
        public ObjectSet<tblPayrollSoftware> tblPayrollSoftware
        {
            get
            {
                if ((_tblPayrollSoftware == null))
                {
                    _tblPayrollSoftware = base.CreateObjectSet<tblPayrollSoftware>("tblPayrollSoftware");
                }
                return _tblPayrollSoftware;
            }
        }
        private ObjectSet<tblPayrollSoftware> _tblPayrollSoftware;

        /// <summary>
        /// Entity set for tblCompanySettings. Entities added here and to tblCompanySettingsMapping
        /// are saved together in one SaveChanges call.
        /// </summary>
        public ObjectSet<tblCompanySettings> tblCompanySettings
        {
            get
            {
                if ((_tblCompanySettings == null))
                {
                    _tblCompanySettings = base.CreateObjectSet<tblCompanySettings>("tblCompanySettings");
                }
                return _tblCompanySettings;
            }
        }
        private ObjectSet<tblCompanySettings> _tblCompanySettings;

        /// <summary>
        /// Entity set for tblCompanySettingsMapping, cached after the first read like every set on
        /// this context.
        /// </summary>
        public ObjectSet<tblCompanySettingsMapping> tblCompanySettingsMapping
        {
            get
            {
                if ((_tblCompanySettingsMapping == null))
                {
                    _tblCompanySettingsMapping = base.CreateObjectSet<tblCompanySettingsMapping>("tblCompanySettingsMapping");
                }
                return _tblCompanySettingsMapping;
            }
        }
        private ObjectSet<tblCompanySettingsMapping> _tblCompanySettingsMapping;

        /// <summary>
        /// Entity set for tblFlexTime. Its queries are composable, so filters applied by callers
        /// still run on the database side.
        /// </summary>
        public ObjectSet<tblFlexTime> tblFlexTime
        {
            get
            {
                if ((_tblFlexTime == null))
                {
                    _tblFlexTime = base.CreateObjectSet<tblFlexTime>("tblFlexTime");
                }
                return _tblFlexTime;
            }
        }
        private ObjectSet<tblFlexTime> _tblFlexTime;

        /// <summary>
        /// Entity set for tblFlexTimeHistory, built lazily with a set name equal to the property
        /// name.
        /// </summary>
        public ObjectSet<tblFlexTimeHistory> tblFlexTimeHistory
        {
            get
            {
                if ((_tblFlexTimeHistory == null))
                {
                    _tblFlexTimeHistory = base.CreateObjectSet<tblFlexTimeHistory>("tblFlexTimeHistory");
                }
                return _tblFlexTimeHistory;
            }
        }
        private ObjectSet<tblFlexTimeHistory> _tblFlexTimeHistory;

        /// <summary>
        /// Entity set for tblFlexTimeTrigger. DeleteObject on an entity that is not tracked throws
        /// instead of issuing a delete.
        /// </summary>
        public ObjectSet<tblFlexTimeTrigger> tblFlexTimeTrigger
        {
            get
            {
                if ((_tblFlexTimeTrigger == null))
                {
                    _tblFlexTimeTrigger = base.CreateObjectSet<tblFlexTimeTrigger>("tblFlexTimeTrigger");
                }
                return _tblFlexTimeTrigger;
            }
        }
        private ObjectSet<tblFlexTimeTrigger> _tblFlexTimeTrigger;

        /// <summary>
        /// Entity set for tblSchemaComponentOrder, created on the first access to this property.
        /// </summary>
        public ObjectSet<tblSchemaComponentOrder> tblSchemaComponentOrder
        {
            get
            {
                if ((_tblSchemaComponentOrder == null))
                {
                    _tblSchemaComponentOrder = base.CreateObjectSet<tblSchemaComponentOrder>("tblSchemaComponentOrder");
                }
                return _tblSchemaComponentOrder;
            }
        }
        private ObjectSet<tblSchemaComponentOrder> _tblSchemaComponentOrder;

        /// <summary>
        /// Entity set for tblSchemaComponents. Each context instance builds and caches its own
        /// copy.
        /// </summary>
        public ObjectSet<tblSchemaComponents> tblSchemaComponents
        {
            get
            {
                if ((_tblSchemaComponents == null))
                {
                    _tblSchemaComponents = base.CreateObjectSet<tblSchemaComponents>("tblSchemaComponents");
                }
                return _tblSchemaComponents;
            }
        }
        private ObjectSet<tblSchemaComponents> _tblSchemaComponents;

        /// <summary>
        /// Entity set for tblEventClass, resolved in the default container by the string
        /// "tblEventClass".
        /// </summary>
        public ObjectSet<tblEventClass> tblEventClass
        {
            get
            {
                if ((_tblEventClass == null))
                {
                    _tblEventClass = base.CreateObjectSet<tblEventClass>("tblEventClass");
                }
                return _tblEventClass;
            }
        }
        private ObjectSet<tblEventClass> _tblEventClass;

        /// <summary>
        /// Entity set for tblBranch. Rows added here are inserted only when SaveChanges runs, and
        /// are rolled back with the rest if it fails.
        /// </summary>
        public ObjectSet<tblBranch> tblBranch
        {
            get
            {
                if ((_tblBranch == null))
                {
                    _tblBranch = base.CreateObjectSet<tblBranch>("tblBranch");
                }
                return _tblBranch;
            }
        }
        private ObjectSet<tblBranch> _tblBranch;

        /// <summary>
        /// Entity set for tblCompanyBranch, lazily created and reused for this context's lifetime.
        /// </summary>
        public ObjectSet<tblCompanyBranch> tblCompanyBranch
        {
            get
            {
                if ((_tblCompanyBranch == null))
                {
                    _tblCompanyBranch = base.CreateObjectSet<tblCompanyBranch>("tblCompanyBranch");
                }
                return _tblCompanyBranch;
            }
        }
        private ObjectSet<tblCompanyBranch> _tblCompanyBranch;

        /// <summary>
        /// Entity set for tblCompanyInfoGA. The "GA" suffix is part of the set name, and the string
        /// must match the model exactly.
        /// </summary>
        public ObjectSet<tblCompanyInfoGA> tblCompanyInfoGA
        {
            get
            {
                if ((_tblCompanyInfoGA == null))
                {
                    _tblCompanyInfoGA = base.CreateObjectSet<tblCompanyInfoGA>("tblCompanyInfoGA");
                }
                return _tblCompanyInfoGA;
            }
        }
        private ObjectSet<tblCompanyInfoGA> _tblCompanyInfoGA;

        /// <summary>
        /// Entity set for tblEmployeeGroupSchemaViewMapping, built on demand through
        /// CreateObjectSet.
        /// </summary>
        public ObjectSet<tblEmployeeGroupSchemaViewMapping> tblEmployeeGroupSchemaViewMapping
        {
            get
            {
                if ((_tblEmployeeGroupSchemaViewMapping == null))
                {
                    _tblEmployeeGroupSchemaViewMapping = base.CreateObjectSet<tblEmployeeGroupSchemaViewMapping>("tblEmployeeGroupSchemaViewMapping");
                }
                return _tblEmployeeGroupSchemaViewMapping;
            }
        }
        private ObjectSet<tblEmployeeGroupSchemaViewMapping> _tblEmployeeGroupSchemaViewMapping;

        /// <summary>
        /// Entity set for tblSchemaOwnerMapping. Attach on it needs key values already set on the
        /// entity.
        /// </summary>
        public ObjectSet<tblSchemaOwnerMapping> tblSchemaOwnerMapping
        {
            get
            {
                if ((_tblSchemaOwnerMapping == null))
                {
                    _tblSchemaOwnerMapping = base.CreateObjectSet<tblSchemaOwnerMapping>("tblSchemaOwnerMapping");
                }
                return _tblSchemaOwnerMapping;
            }
        }
        private ObjectSet<tblSchemaOwnerMapping> _tblSchemaOwnerMapping;

        /// <summary>
        /// Entity set for tblPaXmlObMap, resolved once per context and held in _tblPaXmlObMap.
        /// </summary>
        public ObjectSet<tblPaXmlObMap> tblPaXmlObMap
        {
            get
            {
                if ((_tblPaXmlObMap == null))
                {
                    _tblPaXmlObMap = base.CreateObjectSet<tblPaXmlObMap>("tblPaXmlObMap");
                }
                return _tblPaXmlObMap;
            }
        }
        private ObjectSet<tblPaXmlObMap> _tblPaXmlObMap;

        /// <summary>
        /// Entity set for tblTestEventInfo. Like every other set, it shares this context's
        /// connection and change tracking.
        /// </summary>
        public ObjectSet<tblTestEventInfo> tblTestEventInfo
        {
            get
            {
                if ((_tblTestEventInfo == null))
                {
                    _tblTestEventInfo = base.CreateObjectSet<tblTestEventInfo>("tblTestEventInfo");
                }
                return _tblTestEventInfo;
            }
        }
        private ObjectSet<tblTestEventInfo> _tblTestEventInfo;

        /// <summary>
        /// Entity set for tblPersonecAbsenceMap, lazily built from its exact set name.
        /// </summary>
        public ObjectSet<tblPersonecAbsenceMap> tblPersonecAbsenceMap
        {
            get
            {
                if ((_tblPersonecAbsenceMap == null))
                {
                    _tblPersonecAbsenceMap = base.CreateObjectSet<tblPersonecAbsenceMap>("tblPersonecAbsenceMap");
                }
                return _tblPersonecAbsenceMap;
            }
        }
        private ObjectSet<tblPersonecAbsenceMap> _tblPersonecAbsenceMap;

        /// <summary>
        /// Entity set for tblPersonecEventClassTypeMap. Nothing is read from the database until a
        /// query on it is enumerated.
        /// </summary>
        public ObjectSet<tblPersonecEventClassTypeMap> tblPersonecEventClassTypeMap
        {
            get
            {
                if ((_tblPersonecEventClassTypeMap == null))
                {
                    _tblPersonecEventClassTypeMap = base.CreateObjectSet<tblPersonecEventClassTypeMap>("tblPersonecEventClassTypeMap");
                }
                return _tblPersonecEventClassTypeMap;
            }
        }
        private ObjectSet<tblPersonecEventClassTypeMap> _tblPersonecEventClassTypeMap;

        /// <summary>
        /// Entity set for tblPersonecObMap, created on the first read and cached for later ones.
        /// </summary>
        public ObjectSet<tblPersonecObMap> tblPersonecObMap
        {
            get
            {
                if ((_tblPersonecObMap == null))
                {
                    _tblPersonecObMap = base.CreateObjectSet<tblPersonecObMap>("tblPersonecObMap");
                }
                return _tblPersonecObMap;
            }
        }
        private ObjectSet<tblPersonecObMap> _tblPersonecObMap;

        /// <summary>
        /// Entity set for tblNeedEventQueue. Entities removed through it stay in memory, marked
        /// Deleted, until SaveChanges runs.
        /// </summary>
        public ObjectSet<tblNeedEventQueue> tblNeedEventQueue
        {
            get
            {
                if ((_tblNeedEventQueue == null))
                {
                    _tblNeedEventQueue = base.CreateObjectSet<tblNeedEventQueue>("tblNeedEventQueue");
                }
                return _tblNeedEventQueue;
            }
        }
        private ObjectSet<tblNeedEventQueue> _tblNeedEventQueue;

        /// <summary>
        /// Entity set for tblCompetence, resolved in the "IxnerixEntities" container on the first
        /// access.
        /// </summary>
        public ObjectSet<tblCompetence> tblCompetence
        {
            get
            {
                if ((_tblCompetence == null))
                {
                    _tblCompetence = base.CreateObjectSet<tblCompetence>("tblCompetence");
                }
                return _tblCompetence;
            }
        }
        private ObjectSet<tblCompetence> _tblCompetence;

        /// <summary>
        /// Entity set for tblEventTypeCompetence. Include paths on it are checked against
        /// tblEventTypeCompetence's navigation properties when the query executes.
        /// </summary>
        public ObjectSet<tblEventTypeCompetence> tblEventTypeCompetence
        {
            get
            {
                if ((_tblEventTypeCompetence == null))
                {
                    _tblEventTypeCompetence = base.CreateObjectSet<tblEventTypeCompetence>("tblEventTypeCompetence");
                }
                return _tblEventTypeCompetence;
            }
        }
        private ObjectSet<tblEventTypeCompetence> _tblEventTypeCompetence;

        /// <summary>
        /// Entity set for tblUserCompetence, built lazily and held in its private field.
        /// </summary>
        public ObjectSet<tblUserCompetence> tblUserCompetence
        {
            get
            {
                if ((_tblUserCompetence == null))
                {
                    _tblUserCompetence = base.CreateObjectSet<tblUserCompetence>("tblUserCompetence");
                }
                return _tblUserCompetence;
            }
        }
        private ObjectSet<tblUserCompetence> _tblUserCompetence;

        /// <summary>
        /// Entity set for tblStaffTimeBreaks. Its changes are committed in the same SaveChanges
        /// transaction as tblStaffTime changes made on this context.
        /// </summary>
        public ObjectSet<tblStaffTimeBreaks> tblStaffTimeBreaks
        {
            get
            {
                if ((_tblStaffTimeBreaks == null))
                {
                    _tblStaffTimeBreaks = base.CreateObjectSet<tblStaffTimeBreaks>("tblStaffTimeBreaks");
                }
                return _tblStaffTimeBreaks;
            }
        }
        private ObjectSet<tblStaffTimeBreaks> _tblStaffTimeBreaks;

        /// <summary>
        /// Entity set for tblEventAddonType, created from the matching set name on the first read.
        /// </summary>
        public ObjectSet<tblEventAddonType> tblEventAddonType
        {
            get
            {
                if ((_tblEventAddonType == null))
                {
                    _tblEventAddonType = base.CreateObjectSet<tblEventAddonType>("tblEventAddonType");
                }
                return _tblEventAddonType;
            }
        }
        private ObjectSet<tblEventAddonType> _tblEventAddonType;

        /// <summary>
        /// Entity set for tblEventAddon. Loading one row twice within this context returns one
        /// shared object.
        /// </summary>
        public ObjectSet<tblEventAddon> tblEventAddon
        {
            get
            {
                if ((_tblEventAddon == null))
                {
                    _tblEventAddon = base.CreateObjectSet<tblEventAddon>("tblEventAddon");
                }
                return _tblEventAddon;
            }
        }
        private ObjectSet<tblEventAddon> _tblEventAddon;

        /// <summary>
        /// Entity set for tblCompanyTermsAccepted, resolved by name and cached per context.
        /// </summary>
        public ObjectSet<tblCompanyTermsAccepted> tblCompanyTermsAccepted
        {
            get
            {
                if ((_tblCompanyTermsAccepted == null))
                {
                    _tblCompanyTermsAccepted = base.CreateObjectSet<tblCompanyTermsAccepted>("tblCompanyTermsAccepted");
                }
                return _tblCompanyTermsAccepted;
            }
        }
        private ObjectSet<tblCompanyTermsAccepted> _tblCompanyTermsAccepted;

        /// <summary>
        /// Entity set for tblTermsAndCondition. The singular "Condition" in the string must match
        /// the model's set name exactly.
        /// </summary>
        public ObjectSet<tblTermsAndCondition> tblTermsAndCondition
        {
            get
            {
                if ((_tblTermsAndCondition == null))
                {
                    _tblTermsAndCondition = base.CreateObjectSet<tblTermsAndCondition>("tblTermsAndCondition");
                }
                return _tblTermsAndCondition;
            }
        }
        private ObjectSet<tblTermsAndCondition> _tblTermsAndCondition;

        /// <summary>
        /// Entity set for tblUsersRefreshToken, lazily created. Rows added or deleted through it
        /// persist only after SaveChanges succeeds.
        /// </summary>
        public ObjectSet<tblUsersRefreshToken> tblUsersRefreshToken
        {
            get
            {
                if ((_tblUsersRefreshToken == null))
                {
                    _tblUsersRefreshToken = base.CreateObjectSet<tblUsersRefreshToken>("tblUsersRefreshToken");
                }
                return _tblUsersRefreshToken;
            }
        }
        /// <summary>
        /// Last per-context cache field. Like the others, it is null until its property is first
        /// read, and it is never cleared here.
        /// </summary>
        private ObjectSet<tblUsersRefreshToken> _tblUsersRefreshToken;

    }
}
