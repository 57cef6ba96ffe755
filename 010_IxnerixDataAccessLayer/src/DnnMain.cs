/*
 * Defines four Entity Framework entity classes over the IxnerixModel conceptual model: two
 * company-scoped mapping rows, a holiday row, and a link row that joins a holiday to a rule. Every
 * class derives from EntityObject, and its scalar setters call ReportPropertyChanging and
 * ReportPropertyChanged so the ObjectContext change tracker records the edit. Each value passes
 * through StructuralObject.SetValidValue, which rejects null for columns marked non-nullable.
 * Navigation properties keep no fields of their own; they read and write through the
 * RelationshipManager by association name and role, so those strings must match the model exactly.
 * The FkCompanyId, FkRuleId and FkHolidayId properties derive a related key from the loaded entity
 * or from the reference's EntityKey.
 */
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    #region Entities

    /// <summary>
    /// Maps the class to the tblHogiaEventClassTypeMap entity type of IxnerixModel. Each row ties a
    /// string company key and an integer event class type to an integer code. DataContract with
    /// IsReference=true makes data-contract serialization keep object identity, so an entity
    /// reached twice in a graph is written once and then referenced.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblHogiaEventClassTypeMap")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblHogiaEventClassTypeMap : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblHogiaEventClassTypeMap object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkEventClassTypeId">Initial value of the fkEventClassTypeId property.</param>
        /// <param name="hogiaEventClassTypeCode">Initial value of the hogiaEventClassTypeCode property.</param>
        public static tblHogiaEventClassTypeMap CreatetblHogiaEventClassTypeMap(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkEventClassTypeId, global::System.Int32 hogiaEventClassTypeCode)
        {
            // Builds a detached entity and sets only the four non-nullable columns through their
            // public setters, so the setters' checks apply here too: a null fkCompanyId throws.
            // The object is not added to any context; the caller must add or attach it.
            tblHogiaEventClassTypeMap tblHogiaEventClassTypeMap = new tblHogiaEventClassTypeMap();
            tblHogiaEventClassTypeMap.pkId = pkId;
            tblHogiaEventClassTypeMap.fkCompanyId = fkCompanyId;
            tblHogiaEventClassTypeMap.fkEventClassTypeId = fkEventClassTypeId;
            tblHogiaEventClassTypeMap.hogiaEventClassTypeCode = hogiaEventClassTypeCode;
            return tblHogiaEventClassTypeMap;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// EntityKeyProperty=true makes pkId the entity key, which the context uses to identify
        /// tracked instances.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // The key setter reports a change only when the value differs. For example,
                // CreatetblHogiaEventClassTypeMap(0, ...) leaves _pkId at its default 0 and raises
                // no change events. The non-key setters below report even when the value is
                // unchanged.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        /// <summary>
        /// Company key held as a string. IsNullable=false here matches the false passed to
        /// SetValidValue in the setter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                ReportPropertyChanging("fkCompanyId");
                // Passing false tells SetValidValue that the column is non-nullable, so a null
                // assignment throws and the field keeps its previous value.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkEventClassTypeId
        {
            get
            {
                return _fkEventClassTypeId;
            }
            set
            {
                ReportPropertyChanging("fkEventClassTypeId");
                // Int32 cannot be null, so this SetValidValue overload simply returns the value it
                // is given.
                _fkEventClassTypeId = StructuralObject.SetValidValue(value, "fkEventClassTypeId");
                ReportPropertyChanged("fkEventClassTypeId");
            }
        }
        private global::System.Int32 _fkEventClassTypeId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 hogiaEventClassTypeCode
        {
            get
            {
                return _hogiaEventClassTypeCode;
            }
            set
            {
                ReportPropertyChanging("hogiaEventClassTypeCode");
                _hogiaEventClassTypeCode = StructuralObject.SetValidValue(value, "hogiaEventClassTypeCode");
                ReportPropertyChanged("hogiaEventClassTypeCode");
            }
        }
        private global::System.Int32 _hogiaEventClassTypeCode;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Navigation to the owning company through the FK_tblHogiaEventClassTypeMap_tblCompany
        /// association and its tblCompany role. XmlIgnore and SoapIgnore leave it out of XML and
        /// SOAP serialization, while DataMember keeps it in data-contract serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaEventClassTypeMap_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Returns Value of the EntityReference, which is null while no company entity is
                // attached or loaded for this row. In that state the key can still be read through
                // tblCompanyReference.EntityKey.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblCompany", "tblCompany").Value;
            }
            // Assigning through Value replaces the related company, and assigning null clears the
            // relationship. By contrast, the tblCompanyReference setter ignores null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, so callers can call Load or read EntityKey without
        /// the entity being present. Browsable(false) hides it from designer property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblCompany", "tblCompany");
            }
            set
            {
                // A null argument is skipped, so the current reference stays in place. A non-null
                // reference is passed to InitializeRelatedReference, which binds it to this
                // entity's relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblCompany", "tblCompany", value);
                }
            }
        }

        /// <summary>
        /// Second navigation, to the event class type through
        /// FK_tblHogiaEventClassTypeMap_tblEventClassType. Its getter and setter follow the same
        /// rules as tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblEventClassType")]
        public tblEventClassType tblEventClassType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblEventClassType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblEventClassType").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEventClassType> tblEventClassTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblEventClassType");
            }
            set
            {
                // Same null-skip rule as tblCompanyReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventClassType>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblEventClassType", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// Entity for tblHogiaObMap: a company-scoped row that pairs a required string obName with an
    /// integer hogiaObCode. Its only navigation is to the company.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblHogiaObMap")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblHogiaObMap : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblHogiaObMap object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="obName">Initial value of the obName property.</param>
        /// <param name="hogiaObCode">Initial value of the hogiaObCode property.</param>
        public static tblHogiaObMap CreatetblHogiaObMap(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.String obName, global::System.Int32 hogiaObCode)
        {
            // fkCompanyId and obName are both non-nullable strings, so this factory throws if
            // either one is null.
            tblHogiaObMap tblHogiaObMap = new tblHogiaObMap();
            tblHogiaObMap.pkId = pkId;
            tblHogiaObMap.fkCompanyId = fkCompanyId;
            tblHogiaObMap.obName = obName;
            tblHogiaObMap.hogiaObCode = hogiaObCode;
            return tblHogiaObMap;
        }

        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Same equal-value guard as the other integer keys: assigning the current value
                // raises no notifications.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                ReportPropertyChanging("fkCompanyId");
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String obName
        {
            get
            {
                return _obName;
            }
            set
            {
                ReportPropertyChanging("obName");
                // obName is non-nullable, so null throws here. An empty string is a non-null value
                // and is stored as given.
                _obName = StructuralObject.SetValidValue(value, false, "obName");
                ReportPropertyChanged("obName");
            }
        }
        private global::System.String _obName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 hogiaObCode
        {
            get
            {
                return _hogiaObCode;
            }
            set
            {
                ReportPropertyChanging("hogiaObCode");
                // hogiaObCode is a plain Int32, so any value is accepted, including 0 and
                // negatives.
                _hogiaObCode = StructuralObject.SetValidValue(value, "hogiaObCode");
                ReportPropertyChanged("hogiaObCode");
            }
        }
        private global::System.Int32 _hogiaObCode;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The association name is specific to this entity (FK_tblHogiaObMap_tblCompany) even
        /// though the role is tblCompany in every class. A getter copied from another class without
        /// changing this string would bind to the other entity's relationship.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaObMap_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaObMap_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaObMap_tblCompany", "tblCompany").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaObMap_tblCompany", "tblCompany");
            }
            set
            {
                // Null is ignored; only a non-null reference is initialized into the relationship
                // manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaObMap_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }    
    
    /// <summary>
    /// Link entity between a rule and a holiday. It has its own string key and two references, to
    /// tblRules and to tblHolidays; the tblHolidays reference is the inverse of
    /// tblHolidays.tblHolidayRule. FkRuleId and FkHolidayId expose the related keys as strings.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblHolidayRule")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblHolidayRule : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblHolidayRule object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static tblHolidayRule CreatetblHolidayRule(global::System.String pkId)
        {
            // Only the key is required, so a new link starts with neither reference set, and both
            // Fk properties return null.
            tblHolidayRule tblHolidayRule = new tblHolidayRule();
            tblHolidayRule.pkId = pkId;
            return tblHolidayRule;
        }

        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // For strings, != compares values, so assigning an equal string raises no change
                // events. A null key throws in SetValidValue.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;
    
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The association is named FK_tblHolidayRule_tblHolidayRule, but its tblRules role points
        /// at the tblRules type, and that is what this property returns.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHolidayRule_tblHolidayRule", "tblRules")]
        public tblRules tblRules
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblHolidayRule_tblHolidayRule", "tblRules").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblHolidayRule_tblHolidayRule", "tblRules").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblRules> tblRulesReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblHolidayRule_tblHolidayRule", "tblRules");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblRules>("IxnerixModel.FK_tblHolidayRule_tblHolidayRule", "tblRules", value);
                }
            }
        }

        /// <summary>
        /// This association is shared with tblHolidays.tblHolidayRule. Relationship fix-up
        /// therefore keeps both sides in step: setting this reference adds the link to that
        /// holiday's collection, and adding to the collection sets this reference.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHolidayRule_tblHolidays", "tblHolidays")]
        public tblHolidays tblHolidays
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblHolidays>("IxnerixModel.FK_tblHolidayRule_tblHolidays", "tblHolidays").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblHolidays>("IxnerixModel.FK_tblHolidayRule_tblHolidays", "tblHolidays").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblHolidays> tblHolidaysReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblHolidays>("IxnerixModel.FK_tblHolidayRule_tblHolidays", "tblHolidays");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblHolidays>("IxnerixModel.FK_tblHolidayRule_tblHolidays", "tblHolidays", value);
                }
            }
        }

        #endregion

        #region User Defined Properties

        /// <summary>
        /// The foreign key for the "FK_tblHolidayRule_tblHolidayRule" relationship.
        /// </summary>
        public string FkRuleId
        {
            // The getter tries three sources in order: the related tblRules entity, then the
            // reference's EntityKey, then null.
            get
            {
                // A related rule entity takes priority, so a rule assigned in memory reports its
                // pkId even before anything is saved.
                if (tblRules != null)
                    return tblRules.pkId;
                // With no entity and no key the link has no rule; this is the state of an object
                // fresh from CreatetblHolidayRule.
                if (tblRulesReference.EntityKey == null)
                return null;
                // Reads only the first key member, so the result reflects a single-column key. The
                // value goes through ToString; for example, a key whose value is "R1" yields "R1".
                return tblRulesReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // The setter stores nothing, so FkRuleId always comes from the relationship. To change
            // the rule, assign tblRules.
            set
            {
            }
        }

        /// <summary>
        /// The foreign key for the "FK_tblHolidayRule_tblHolidays" relationship.
        /// </summary>
        public string FkHolidayId
        {
            get
            {
                // Same three-step lookup as FkRuleId, applied to the tblHolidays reference.
                if (tblHolidays != null)
                    return tblHolidays.pkId;
                if (tblHolidaysReference.EntityKey == null)
                return null;
                // Takes the first member of the holiday's EntityKey and converts it to text, as
                // FkRuleId does.
                return tblHolidaysReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // The setter stores nothing; to change the holiday, assign tblHolidays.
            set
            {
            }
        }
        #endregion
    }        
    
    /// <summary>
    /// Holiday entity with a string key and four required columns (pkId, name, tblRuleDayToUse,
    /// useOnlyHolidayCompForThisDay), plus optional alias, start and end DateTime, compensation and
    /// compensationType. It belongs to one company, and one holiday can have many tblHolidayRule
    /// links.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblHolidays")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblHolidays : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblHolidays object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="tblRuleDayToUse">Initial value of the tblRuleDayToUse property.</param>
        /// <param name="useOnlyHolidayCompForThisDay">Initial value of the useOnlyHolidayCompForThisDay property.</param>
        public static tblHolidays CreatetblHolidays(global::System.String pkId, global::System.String name, global::System.Byte tblRuleDayToUse, global::System.Boolean useOnlyHolidayCompForThisDay)
        {
            // Sets only the four non-nullable columns. alias, startDateTime, endDateTime,
            // compensation and compensationType stay null until assigned.
            tblHolidays tblHolidays = new tblHolidays();
            tblHolidays.pkId = pkId;
            tblHolidays.name = name;
            tblHolidays.tblRuleDayToUse = tblRuleDayToUse;
            tblHolidays.useOnlyHolidayCompForThisDay = useOnlyHolidayCompForThisDay;
            return tblHolidays;
        }

        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Same equal-value guard as tblHolidayRule.pkId: an equal string is a no-op, and
                // null throws.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String name
        {
            get
            {
                return _name;
            }
            set
            {
                ReportPropertyChanging("name");
                // name is required; null throws and the previous name is kept.
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
            }
        }
        private global::System.String _name;
    
        /// <summary>
        /// Nullable column: the setter passes true to SetValidValue, so null is accepted and
        /// stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alias
        {
            get
            {
                return _alias;
            }
            set
            {
                ReportPropertyChanging("alias");
                _alias = StructuralObject.SetValidValue(value, true, "alias");
                ReportPropertyChanged("alias");
            }
        }
        private global::System.String _alias;
    
        /// <summary>
        /// Nullable DateTime; the Nullable overload of SetValidValue accepts null, and
        /// startDateTime and endDateTime are set independently of each other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> startDateTime
        {
            get
            {
                return _startDateTime;
            }
            set
            {
                ReportPropertyChanging("startDateTime");
                _startDateTime = StructuralObject.SetValidValue(value, "startDateTime");
                ReportPropertyChanged("startDateTime");
            }
        }
        private Nullable<global::System.DateTime> _startDateTime;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> endDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                ReportPropertyChanging("endDateTime");
                _endDateTime = StructuralObject.SetValidValue(value, "endDateTime");
                ReportPropertyChanged("endDateTime");
            }
        }
        private Nullable<global::System.DateTime> _endDateTime;
    
        /// <summary>
        /// Stored as a Byte, so only 0–255 fits. A C# int must be cast explicitly before it can be
        /// assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte tblRuleDayToUse
        {
            get
            {
                return _tblRuleDayToUse;
            }
            set
            {
                ReportPropertyChanging("tblRuleDayToUse");
                _tblRuleDayToUse = StructuralObject.SetValidValue(value, "tblRuleDayToUse");
                ReportPropertyChanged("tblRuleDayToUse");
            }
        }
        private global::System.Byte _tblRuleDayToUse;
    
        /// <summary>
        /// compensation and compensationType are separate nullable columns, so either can be null
        /// while the other holds a value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> compensation
        {
            get
            {
                return _compensation;
            }
            set
            {
                ReportPropertyChanging("compensation");
                _compensation = StructuralObject.SetValidValue(value, "compensation");
                ReportPropertyChanged("compensation");
            }
        }
        private Nullable<global::System.Decimal> _compensation;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> compensationType
        {
            get
            {
                return _compensationType;
            }
            set
            {
                ReportPropertyChanging("compensationType");
                _compensationType = StructuralObject.SetValidValue(value, "compensationType");
                ReportPropertyChanged("compensationType");
            }
        }
        private Nullable<global::System.Int32> _compensationType;
    
        /// <summary>
        /// Required bool. An object made with new starts at false, and the factory always assigns
        /// it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean useOnlyHolidayCompForThisDay
        {
            get
            {
                return _useOnlyHolidayCompForThisDay;
            }
            set
            {
                ReportPropertyChanging("useOnlyHolidayCompForThisDay");
                _useOnlyHolidayCompForThisDay = StructuralObject.SetValidValue(value, "useOnlyHolidayCompForThisDay");
                ReportPropertyChanged("useOnlyHolidayCompForThisDay");
            }
        }
        private global::System.Boolean _useOnlyHolidayCompForThisDay;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Company navigation through FK_tblHolidays_tblCompany. This class has no scalar company
        /// column, so FkCompanyId below derives the key from this reference.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHolidays_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHolidays_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHolidays_tblCompany", "tblCompany").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHolidays_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblHolidays_tblCompany", "tblCompany", value);
                }
            }
        }

        /// <summary>
        /// Collection end of FK_tblHolidayRule_tblHolidays: it holds the tblHolidayRule rows whose
        /// tblHolidays reference points at this holiday in the current graph.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHolidayRule_tblHolidays", "tblHolidayRule")]
        public EntityCollection<tblHolidayRule> tblHolidayRule
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHolidayRule>("IxnerixModel.FK_tblHolidayRule_tblHolidays", "tblHolidayRule");
            }
            set
            {
                // As with references, a null collection is ignored and a non-null one is
                // initialized into the relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHolidayRule>("IxnerixModel.FK_tblHolidayRule_tblHolidays", "tblHolidayRule", value);
                }
            }
        }

        #endregion

        #region User Defined Properties
        /// <summary>
        /// The foreign key for the "FK_tblHolidays_tblCompany" relationship.
        /// </summary>
        public string FkCompanyId
        {
            // Same lookup order as tblHolidayRule.FkRuleId: the related company's pkId first, then
            // the reference's EntityKey, otherwise null.
            get
            {
                if (tblCompany != null)
                    return tblCompany.pkId;
                if (tblCompanyReference.EntityKey == null)
                return null;
                // Uses the first key member and converts it to text; for a company key whose value
                // is "C1", the result is "C1".
                return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // The setter stores nothing, so FkCompanyId always reflects the tblCompany
            // relationship; change the company through tblCompany.
            set
            {
            }
        }
        #endregion
    }    
    #endregion

}
