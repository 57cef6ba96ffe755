namespace Ixnerix.DataAccessLayer
{
    using System.Data.Common;
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    public partial class IxnerixEntities : ObjectContext
    {
        /// <summary>
        /// Each property creates its ObjectSet on first read and caches it in the backing field, so
        /// every later read returns the same instance, bound to this context. The string passed to
        /// CreateObjectSet must match the entity set name in the conceptual model exactly. A
        /// mismatch compiles but throws when the property is first read, not when the context is
        /// built.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblObjectGroupUserAdmins> tblObjectGroupUserAdmins
        {
            get
            {
                // The null check and the assignment are not locked. Two threads reading at once
                // could each create a set, and one would be discarded. This is harmless only
                // because an ObjectContext should be used from one thread at a time. Do not share
                // one context instance across threads.
                if ((_tblObjectGroupUserAdmins == null))
                {
                    // The string argument names the entity set, not the CLR type. Keep it
                    // identical to the property name so the set and the matching AddTo method
                    // target the same set.
                    _tblObjectGroupUserAdmins = base.CreateObjectSet<tblObjectGroupUserAdmins>("tblObjectGroupUserAdmins");
                }
                return _tblObjectGroupUserAdmins;
            }
        }
        public System.Data.Objects.ObjectSet<tblObjectType> tblObjectType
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
        public System.Data.Objects.ObjectSet<tblSchemaType> tblSchemaType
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
        public System.Data.Objects.ObjectSet<tblEventUserMapping> tblEventUserMapping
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
        public System.Data.Objects.ObjectSet<tblOBValues> tblOBValues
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
        public System.Data.Objects.ObjectSet<tblUnionDeal> tblUnionDeal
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
        public System.Data.Objects.ObjectSet<tblUnionDealOBType> tblUnionDealOBType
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
        public System.Data.Objects.ObjectSet<tblEventType> tblEventType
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
        public System.Data.Objects.ObjectSet<tblUserSchemaViewMapping> tblUserSchemaViewMapping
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
        /// <summary>
        /// Billing, invoice and invoice detail sets are separate, so an invoice and its detail rows
        /// become visible together only if they are added to one context and saved in a single
        /// SaveChanges call. That call runs in one transaction.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblBilling> tblBilling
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
        public System.Data.Objects.ObjectSet<tblInvoice> tblInvoice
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
        public System.Data.Objects.ObjectSet<tblInvoiceDetails> tblInvoiceDetails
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
        public System.Data.Objects.ObjectSet<tblBillingExtraCompanyMapping> tblBillingExtraCompanyMapping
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
        /// <summary>
        /// Timebank history rows are read through this cached set. Queries built on it run against
        /// the database each time they are enumerated; only the ObjectSet wrapper itself is cached.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblUsersTimebankHistory> tblUsersTimebankHistory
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
        public System.Data.Objects.ObjectSet<tblEventClassType> tblEventClassType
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
        public System.Data.Objects.ObjectSet<tblSchemaUsers> tblSchemaUsers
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
        public System.Data.Objects.ObjectSet<tblSchemaMessage> tblSchemaMessage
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
        public System.Data.Objects.ObjectSet<tblSchemaUserOrder> tblSchemaUserOrder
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
        /// <summary>
        /// The Hogia, Visma, PaXml and Personec mapping sets are one set per payroll format. Each
        /// export reads only its own sets, so a mapping added to one format's set has no effect on
        /// the others.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblHogiaObMap> tblHogiaObMap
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
        /// <summary>
        /// This set holds absence mappings for the Hogia format. It is kept separate from the OB
        /// and event class type maps of the same format.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblHogiaAbsenceMap> tblHogiaAbsenceMap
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
        public System.Data.Objects.ObjectSet<tblHogiaEventClassTypeMap> tblHogiaEventClassTypeMap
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
        /// <summary>
        /// These are the Visma mapping sets. They follow the same pattern as the Hogia sets above,
        /// with separate sets for OB, event class type and absence mappings.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblVismaObMap> tblVismaObMap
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
        public System.Data.Objects.ObjectSet<tblVismaEventClassTypeMap> tblVismaEventClassTypeMap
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
        /// <summary>
        /// These are the PaXml mapping sets. The PaXml OB map is declared further down, but it
        /// belongs to the same group.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblPaXmlAbsenceMap> tblPaXmlAbsenceMap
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
        public System.Data.Objects.ObjectSet<tblPaXmlEventClassTypeMap> tblPaXmlEventClassTypeMap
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
        public System.Data.Objects.ObjectSet<tblVismaAbsenceMap> tblVismaAbsenceMap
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
        /// <summary>
        /// The system and company settings sets are plain entity sets. Reading a value through them
        /// always goes to the database when the query is enumerated. Nothing here caches setting
        /// values.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblSystemSetting> tblSystemSetting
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
        public System.Data.Objects.ObjectSet<tblPayrollSoftware> tblPayrollSoftware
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
        /// <summary>
        /// Company settings and their mapping rows live in separate sets. A new setting usually
        /// needs a row in each, saved together.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblCompanySettings> tblCompanySettings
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
        public System.Data.Objects.ObjectSet<tblCompanySettingsMapping> tblCompanySettingsMapping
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
        /// <summary>
        /// The flex time, flex time history and flex time trigger sets are independent entity sets.
        /// Anything that keeps them consistent with each other has to do so by saving them in one
        /// SaveChanges call.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblFlexTime> tblFlexTime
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
        public System.Data.Objects.ObjectSet<tblFlexTimeHistory> tblFlexTimeHistory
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
        public System.Data.Objects.ObjectSet<tblFlexTimeTrigger> tblFlexTimeTrigger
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
        public System.Data.Objects.ObjectSet<tblSchemaComponentOrder> tblSchemaComponentOrder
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
        public System.Data.Objects.ObjectSet<tblSchemaComponents> tblSchemaComponents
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
        public System.Data.Objects.ObjectSet<tblEventClass> tblEventClass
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
        public System.Data.Objects.ObjectSet<tblBranch> tblBranch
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
        public System.Data.Objects.ObjectSet<tblCompanyBranch> tblCompanyBranch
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
        public System.Data.Objects.ObjectSet<tblCompanyInfoGA> tblCompanyInfoGA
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
        public System.Data.Objects.ObjectSet<tblEmployeeGroupSchemaViewMapping> tblEmployeeGroupSchemaViewMapping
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
        public System.Data.Objects.ObjectSet<tblSchemaOwnerMapping> tblSchemaOwnerMapping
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
        public System.Data.Objects.ObjectSet<tblPaXmlObMap> tblPaXmlObMap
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
        public System.Data.Objects.ObjectSet<tblTestEventInfo> tblTestEventInfo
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
        /// <summary>
        /// These are the Personec mapping sets, split into absence, event class type and OB
        /// mappings like the other payroll formats.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblPersonecAbsenceMap> tblPersonecAbsenceMap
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
        public System.Data.Objects.ObjectSet<tblPersonecEventClassTypeMap> tblPersonecEventClassTypeMap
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
        public System.Data.Objects.ObjectSet<tblPersonecObMap> tblPersonecObMap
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
        /// <summary>
        /// This is a queue table exposed as an ordinary entity set. Reading through it does not
        /// remove rows; a row is removed only if it is deleted through the context and SaveChanges
        /// runs.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblNeedEventQueue> tblNeedEventQueue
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
        /// <summary>
        /// The competence tables form three sets: the competences themselves, and the mappings that
        /// link them to event types and to users. Mapping rows must reference existing competence
        /// keys.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblCompetence> tblCompetence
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
        /// <summary>
        /// Event type competence rows link an event type to a competence. Add them after, or in the
        /// same save as, the rows they reference.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblEventTypeCompetence> tblEventTypeCompetence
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
        /// <summary>
        /// User competence rows link a user to a competence. The same ordering rule as for event
        /// type competence applies.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblUserCompetence> tblUserCompetence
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
        public System.Data.Objects.ObjectSet<tblStaffTimeBreaks> tblStaffTimeBreaks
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
        /// <summary>
        /// The addon type set must contain a row before any tblEventAddon row can reference it.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblEventAddonType> tblEventAddonType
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
        /// <summary>
        /// Event addon rows reference an addon type and are saved through this set.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblEventAddon> tblEventAddon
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
        /// <summary>
        /// Acceptance rows reference a terms row in tblTermsAndCondition. That row must exist or be
        /// saved in the same call.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblCompanyTermsAccepted> tblCompanyTermsAccepted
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
        public System.Data.Objects.ObjectSet<tblTermsAndCondition> tblTermsAndCondition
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
        /// <summary>
        /// Refresh token rows are tracked like any other entity. A token that is read and then
        /// changed is written back on the next SaveChanges of this same context.
        /// </summary>
        public System.Data.Objects.ObjectSet<tblUsersRefreshToken> tblUsersRefreshToken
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
    	/// The AddTo methods only register the entity with the state manager as Added, under the
    	/// named entity set. No row is written until SaveChanges runs on this context, and the
    	/// database assigns keys or rejects constraint violations only at that point. The set name
    	/// string must match the model, or AddObject throws at call time.
    	/// </summary>
    	public void AddTotblCompany(tblCompany tblCompany)
        {
            // AddObject attaches the whole graph reachable from this entity, so related objects
            // that are not yet tracked are also marked Added. Set navigation properties to
            // already-tracked or attached entities when you mean to reference existing rows, or
            // SaveChanges will try to insert duplicates.
            base.AddObject("tblCompany", tblCompany);
        }
    
    	/// <summary>
    	/// tblEvent rows are added here. Related user mappings are added through
    	/// AddTotblEventUserMapping or through navigation properties, and both kinds of change are
    	/// written in the same SaveChanges.
    	/// </summary>
    	public void AddTotblEvent(tblEvent tblEvent)
        {
            base.AddObject("tblEvent", tblEvent);
        }
    
    	public void AddTotblRules(tblRules tblRules)
        {
            base.AddObject("tblRules", tblRules);
        }
    
    	public void AddTotblSchema(tblSchema tblSchema)
        {
            base.AddObject("tblSchema", tblSchema);
        }
    
    	public void AddTotblSchemaRepaterActivation(tblSchemaRepaterActivation tblSchemaRepaterActivation)
        {
            base.AddObject("tblSchemaRepaterActivation", tblSchemaRepaterActivation);
        }
    
    	public void AddTotblSchemaRepeater(tblSchemaRepeater tblSchemaRepeater)
        {
            base.AddObject("tblSchemaRepeater", tblSchemaRepeater);
        }
    
    	/// <summary>
    	/// A user added here gets its database-generated key only after SaveChanges. Until then,
    	/// the key property of the in-memory object holds its default value.
    	/// </summary>
    	public void AddTotblUsers(tblUsers tblUsers)
        {
            base.AddObject("tblUsers", tblUsers);
        }
    
    	public void AddTotblUserSchemaRepeaterMapping(tblUserSchemaRepeaterMapping tblUserSchemaRepeaterMapping)
        {
            base.AddObject("tblUserSchemaRepeaterMapping", tblUserSchemaRepeaterMapping);
        }
    
    	/// <summary>
    	/// Extended user data is a separate entity. It needs the user's key, so either save it
    	/// together with its user or save the user first.
    	/// </summary>
    	public void AddTotblUsersExtended(tblUsersExtended tblUsersExtended)
        {
            base.AddObject("tblUsersExtended", tblUsersExtended);
        }
    
    	public void AddTotblLog(tblLog tblLog)
        {
            base.AddObject("tblLog", tblLog);
        }
    
    	public void AddTotblLogType(tblLogType tblLogType)
        {
            base.AddObject("tblLogType", tblLogType);
        }
    
    	public void AddTotblSchemaUserGroups(tblSchemaUserGroups tblSchemaUserGroups)
        {
            base.AddObject("tblSchemaUserGroups", tblSchemaUserGroups);
        }
    
    	public void AddTotblReturnValue(tblReturnValue tblReturnValue)
        {
            base.AddObject("tblReturnValue", tblReturnValue);
        }
    
    	public void AddTotblUsersExtendedHistory(tblUsersExtendedHistory tblUsersExtendedHistory)
        {
            base.AddObject("tblUsersExtendedHistory", tblUsersExtendedHistory);
        }
    
    	public void AddTotblEventTypeHistory(tblEventTypeHistory tblEventTypeHistory)
        {
            base.AddObject("tblEventTypeHistory", tblEventTypeHistory);
        }
    
    	public void AddTotblRulesHistory(tblRulesHistory tblRulesHistory)
        {
            base.AddObject("tblRulesHistory", tblRulesHistory);
        }
    
    	public void AddTotblMessageType(tblMessageType tblMessageType)
        {
            base.AddObject("tblMessageType", tblMessageType);
        }
    
    	public void AddTotblSmsFailedItems(tblSmsFailedItems tblSmsFailedItems)
        {
            base.AddObject("tblSmsFailedItems", tblSmsFailedItems);
        }
    
    	public void AddTotblSmsSentItems(tblSmsSentItems tblSmsSentItems)
        {
            base.AddObject("tblSmsSentItems", tblSmsSentItems);
        }
    
    	public void AddTotblSmsReceivedItems(tblSmsReceivedItems tblSmsReceivedItems)
        {
            base.AddObject("tblSmsReceivedItems", tblSmsReceivedItems);
        }
    
    	public void AddTotblRequestEventMapping(tblRequestEventMapping tblRequestEventMapping)
        {
            base.AddObject("tblRequestEventMapping", tblRequestEventMapping);
        }
    
    	public void AddTotblRequestCode(tblRequestCode tblRequestCode)
        {
            base.AddObject("tblRequestCode", tblRequestCode);
        }
    
    	public void AddTotblWeekTurnoverSchema(tblWeekTurnoverSchema tblWeekTurnoverSchema)
        {
            base.AddObject("tblWeekTurnoverSchema", tblWeekTurnoverSchema);
        }
    
    	public void AddTotblRuleCostSchema(tblRuleCostSchema tblRuleCostSchema)
        {
            base.AddObject("tblRuleCostSchema", tblRuleCostSchema);
        }
    
    	public void AddTotblCompanyInfo(tblCompanyInfo tblCompanyInfo)
        {
            base.AddObject("tblCompanyInfo", tblCompanyInfo);
        }
    
    	public void AddTotblCompanyInvoiceInfo(tblCompanyInvoiceInfo tblCompanyInvoiceInfo)
        {
            base.AddObject("tblCompanyInvoiceInfo", tblCompanyInvoiceInfo);
        }
    
    	public void AddTotblStation(tblStation tblStation)
        {
            base.AddObject("tblStation", tblStation);
        }
    
    	public void AddTotblUnit(tblUnit tblUnit)
        {
            base.AddObject("tblUnit", tblUnit);
        }
    
    	public void AddTotblErrorLog(tblErrorLog tblErrorLog)
        {
            base.AddObject("tblErrorLog", tblErrorLog);
        }
    
    	public void AddTotblEmployeeGroup(tblEmployeeGroup tblEmployeeGroup)
        {
            base.AddObject("tblEmployeeGroup", tblEmployeeGroup);
        }
    
    	public void AddTotblSchemaRepeatingType(tblSchemaRepeatingType tblSchemaRepeatingType)
        {
            base.AddObject("tblSchemaRepeatingType", tblSchemaRepeatingType);
        }
    
    	public void AddTotblRequestEventMappingType(tblRequestEventMappingType tblRequestEventMappingType)
        {
            base.AddObject("tblRequestEventMappingType", tblRequestEventMappingType);
        }
    
    	public void AddTotblUserJobWarnings(tblUserJobWarnings tblUserJobWarnings)
        {
            base.AddObject("tblUserJobWarnings", tblUserJobWarnings);
        }
    
    	public void AddTotblStationUnitMapping(tblStationUnitMapping tblStationUnitMapping)
        {
            base.AddObject("tblStationUnitMapping", tblStationUnitMapping);
        }
    
    	public void AddTotblSupportChat(tblSupportChat tblSupportChat)
        {
            base.AddObject("tblSupportChat", tblSupportChat);
        }
    
    	public void AddTotblDictionary(tblDictionary tblDictionary)
        {
            base.AddObject("tblDictionary", tblDictionary);
        }
    
    	public void AddTotblFaq(tblFaq tblFaq)
        {
            base.AddObject("tblFaq", tblFaq);
        }
    
    	public void AddTotblHolidays(tblHolidays tblHolidays)
        {
            base.AddObject("tblHolidays", tblHolidays);
        }
    
    	public void AddTotblHolidayRule(tblHolidayRule tblHolidayRule)
        {
            base.AddObject("tblHolidayRule", tblHolidayRule);
        }
    
    	public void AddTotblProduct(tblProduct tblProduct)
        {
            base.AddObject("tblProduct", tblProduct);
        }
    
    	public void AddTotblProductMapping(tblProductMapping tblProductMapping)
        {
            base.AddObject("tblProductMapping", tblProductMapping);
        }
    
    	public void AddTotblAbsence(tblAbsence tblAbsence)
        {
            base.AddObject("tblAbsence", tblAbsence);
        }
    
    	public void AddTotblEventAbsence(tblEventAbsence tblEventAbsence)
        {
            base.AddObject("tblEventAbsence", tblEventAbsence);
        }
    
    	public void AddTotblEmployeeGroupUserAdmins(tblEmployeeGroupUserAdmins tblEmployeeGroupUserAdmins)
        {
            base.AddObject("tblEmployeeGroupUserAdmins", tblEmployeeGroupUserAdmins);
        }
    
    	public void AddTotblStaffTimeLoginOutReason(tblStaffTimeLoginOutReason tblStaffTimeLoginOutReason)
        {
            base.AddObject("tblStaffTimeLoginOutReason", tblStaffTimeLoginOutReason);
        }
    
    	/// <summary>
    	/// Staff time rows are only queued for insert here. Breaks are in tblStaffTimeBreaks and
    	/// are saved separately unless they are linked by a navigation property.
    	/// </summary>
    	public void AddTotblStaffTime(tblStaffTime tblStaffTime)
        {
            base.AddObject("tblStaffTime", tblStaffTime);
        }
    
    	public void AddTotblEventTypeClassification(tblEventTypeClassification tblEventTypeClassification)
        {
            base.AddObject("tblEventTypeClassification", tblEventTypeClassification);
        }
    
    	public void AddTotblAttestedTimes(tblAttestedTimes tblAttestedTimes)
        {
            base.AddObject("tblAttestedTimes", tblAttestedTimes);
        }
    
    	public void AddTotblAttestedTimesHist(tblAttestedTimesHist tblAttestedTimesHist)
        {
            base.AddObject("tblAttestedTimesHist", tblAttestedTimesHist);
        }
    
    	public void AddTotblMsg(tblMsg tblMsg)
        {
            base.AddObject("tblMsg", tblMsg);
        }
    
   	 	/// <summary>
   	 	/// Same pattern as the other AddTo methods: the entity is added to the set named by the
   	 	/// string literal.
   	 	/// </summary>
   	 	public void AddTotblCompanyStaffTimerInfo(tblCompanyStaffTimerInfo tblCompanyStaffTimerInfo)
        {
            base.AddObject("tblCompanyStaffTimerInfo", tblCompanyStaffTimerInfo);
        }
    
    	public void AddTotblEmployeeNotInSchema(tblEmployeeNotInSchema tblEmployeeNotInSchema)
        {
            base.AddObject("tblEmployeeNotInSchema", tblEmployeeNotInSchema);
        }
    
    	public void AddTotblCompanyActivity(tblCompanyActivity tblCompanyActivity)
        {
            base.AddObject("tblCompanyActivity", tblCompanyActivity);
        }
    
    	public void AddTotblUsersSalary(tblUsersSalary tblUsersSalary)
        {
            base.AddObject("tblUsersSalary", tblUsersSalary);
        }
    
    	public void AddTotblCustomer(tblCustomer tblCustomer)
        {
            base.AddObject("tblCustomer", tblCustomer);
        }
    
    	public void AddTotblCustomerContact(tblCustomerContact tblCustomerContact)
        {
            base.AddObject("tblCustomerContact", tblCustomerContact);
        }
    
    	public void AddTotblProject(tblProject tblProject)
        {
            base.AddObject("tblProject", tblProject);
        }
    
    	public void AddTotblProjectActivity(tblProjectActivity tblProjectActivity)
        {
            base.AddObject("tblProjectActivity", tblProjectActivity);
        }
    
    	public void AddTotblTimeReportCompanyConfig(tblTimeReportCompanyConfig tblTimeReportCompanyConfig)
        {
            base.AddObject("tblTimeReportCompanyConfig", tblTimeReportCompanyConfig);
        }
    
    	public void AddTotblTimeReportEvent(tblTimeReportEvent tblTimeReportEvent)
        {
            base.AddObject("tblTimeReportEvent", tblTimeReportEvent);
        }
    
    	public void AddTotblTimeReportEventPause(tblTimeReportEventPause tblTimeReportEventPause)
        {
            base.AddObject("tblTimeReportEventPause", tblTimeReportEventPause);
        }
    
    	public void AddTotblTimeReportUserConfig(tblTimeReportUserConfig tblTimeReportUserConfig)
        {
            base.AddObject("tblTimeReportUserConfig", tblTimeReportUserConfig);
        }
    
    	public void AddTotblObject(tblObject tblObject)
        {
            base.AddObject("tblObject", tblObject);
        }
    
    	public void AddTotblObjectGroup(tblObjectGroup tblObjectGroup)
        {
            base.AddObject("tblObjectGroup", tblObjectGroup);
        }
    
    	public void AddTotblObjectGroupUserAdmins(tblObjectGroupUserAdmins tblObjectGroupUserAdmins)
        {
            base.AddObject("tblObjectGroupUserAdmins", tblObjectGroupUserAdmins);
        }
    
    	public void AddTotblObjectType(tblObjectType tblObjectType)
        {
            base.AddObject("tblObjectType", tblObjectType);
        }
    
    	public void AddTotblSchemaType(tblSchemaType tblSchemaType)
        {
            base.AddObject("tblSchemaType", tblSchemaType);
        }
    
    	public void AddTotblEventUserMapping(tblEventUserMapping tblEventUserMapping)
        {
            base.AddObject("tblEventUserMapping", tblEventUserMapping);
        }
    
    	public void AddTotblOBValues(tblOBValues tblOBValues)
        {
            base.AddObject("tblOBValues", tblOBValues);
        }
    
    	public void AddTotblUnionDeal(tblUnionDeal tblUnionDeal)
        {
            base.AddObject("tblUnionDeal", tblUnionDeal);
        }
    
    	public void AddTotblUnionDealOBType(tblUnionDealOBType tblUnionDealOBType)
        {
            base.AddObject("tblUnionDealOBType", tblUnionDealOBType);
        }
    
    	public void AddTotblEventType(tblEventType tblEventType)
        {
            base.AddObject("tblEventType", tblEventType);
        }
    
    	public void AddTotblUserSchemaViewMapping(tblUserSchemaViewMapping tblUserSchemaViewMapping)
        {
            base.AddObject("tblUserSchemaViewMapping", tblUserSchemaViewMapping);
        }
    
    	/// <summary>
    	/// Adding a billing row here does not create or link any invoice. Link related invoice
    	/// entities through navigation properties before SaveChanges if they must be saved
    	/// together.
    	/// </summary>
    	public void AddTotblBilling(tblBilling tblBilling)
        {
            base.AddObject("tblBilling", tblBilling);
        }
    
    	/// <summary>
    	/// Invoices added in the same context as their tblInvoiceDetails rows are inserted in
    	/// dependency order by SaveChanges. If they are saved through separate contexts, the detail
    	/// rows need the invoice key to exist already.
    	/// </summary>
    	public void AddTotblInvoice(tblInvoice tblInvoice)
        {
            base.AddObject("tblInvoice", tblInvoice);
        }
    
    	/// <summary>
    	/// Detail rows depend on an invoice. If the referenced invoice key does not exist when
    	/// SaveChanges runs, the insert fails and the whole save is rolled back.
    	/// </summary>
    	public void AddTotblInvoiceDetails(tblInvoiceDetails tblInvoiceDetails)
        {
            base.AddObject("tblInvoiceDetails", tblInvoiceDetails);
        }
    
    	public void AddTotblBillingExtraCompanyMapping(tblBillingExtraCompanyMapping tblBillingExtraCompanyMapping)
        {
            base.AddObject("tblBillingExtraCompanyMapping", tblBillingExtraCompanyMapping);
        }
    
    	/// <summary>
    	/// History rows are inserted as new entities. Adding the same instance twice to one context
    	/// does not create two rows, because the state manager tracks it by reference.
    	/// </summary>
    	public void AddTotblUsersTimebankHistory(tblUsersTimebankHistory tblUsersTimebankHistory)
        {
            base.AddObject("tblUsersTimebankHistory", tblUsersTimebankHistory);
        }
    
    	public void AddTotblEventClassType(tblEventClassType tblEventClassType)
        {
            base.AddObject("tblEventClassType", tblEventClassType);
        }
    
    	/// <summary>
    	/// This is the last AddTo method. The sets that are exposed as properties but have no AddTo
    	/// method shown can still be added to through the property's AddObject.
    	/// </summary>
    	public void AddTotblSchemaUsers(tblSchemaUsers tblSchemaUsers)
        {
            base.AddObject("tblSchemaUsers", tblSchemaUsers);
        }
    }
}
