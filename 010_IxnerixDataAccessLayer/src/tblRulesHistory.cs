/*
 * Holds one rule history record as an Entity Framework entity. It carries a key, a company
 * identifier string, a name and an alias, and seven numbered slots that each have an enable flag
 * and start and stop time spans. It also carries a compensation amount and type, an ordering
 * number, a modification time, a required flag, and links to one tblRules and one tblUsers entity.
 * Callers can build a record with CreatetblRulesHistory, which fills the four non-nullable
 * columns, and then set the optional ones. Every scalar setter passes its value through
 * StructuralObject.SetValidValue between ReportPropertyChanging and ReportPropertyChanged, which
 * is how the object context's change tracker learns which columns to write on save. The two links
 * store nothing in this class; they are read and written through the RelationshipManager inherited
 * from EntityObject.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Entity Framework maps this class to the "tblRulesHistory" entity type in the "IxnerixModel"
    /// namespace, so the names in these attributes must match the conceptual model exactly.
    /// IsReference=true lets DataContract serialization keep object identity, so a record and its
    /// linked rule or user can refer to each other without being written out endlessly.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblRulesHistory")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblRulesHistory : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new tblRulesHistory object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        /// <param name="canBeIndividual">Initial value of the CanBeIndividual property.</param>
        public static tblRulesHistory CreatetblRulesHistory(global::System.Int32 id, global::System.String fkCompanyId, global::System.DateTime modifiedDate, global::System.Boolean canBeIndividual)
        {
            // Only the four passed arguments are assigned below, so nullable columns such as Name,
            // Day1Enabled or Compensation stay null on a record made here until the caller sets
            // them.
            tblRulesHistory tblRulesHistory = new tblRulesHistory();
            // Assigning id goes through the key setter. On a fresh object _id is 0, so any nonzero
            // id differs and is reported, while passing 0 skips the reporting entirely.
            tblRulesHistory.id = id;
            // fkCompanyId is declared non-nullable, so passing null makes SetValidValue throw a
            // ConstraintException and the factory returns nothing. An empty string is accepted
            // because only null is checked.
            tblRulesHistory.fkCompanyId = fkCompanyId;
            // The modification time is stored exactly as given; this class never fills it in
            // itself, so the caller decides which clock and which DateTime kind it holds.
            tblRulesHistory.modifiedDate = modifiedDate;
            tblRulesHistory.CanBeIndividual = canBeIndividual;
            return tblRulesHistory;
        }
        #endregion
        #region Primitive Properties

        /// <summary>
        /// id is the entity key (EntityKeyProperty=true). The object context identifies the record
        /// by this value, so two records with the same id cannot both be tracked by one context.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return _id;
            }
            set
            {
                // Unlike the other setters, this one reports only when the value actually changes.
                // Re-assigning the current key, for example 5 to an id that is already 5, raises
                // no events and leaves the change tracker untouched; changing the key of an entity
                // already tracked by a context is refused by Entity Framework.
                if (_id != value)
                {
                    // ReportPropertyChanging must run before the field is written so the tracker
                    // can see the state before the change. ReportPropertyChanged runs afterwards,
                    // marks the property modified and raises PropertyChanged; every setter in this
                    // class keeps that order.
                    ReportPropertyChanging("id");
                    // For an Int32 there is no null case to reject, so SetValidValue hands the
                    // value back unchanged.
                    _id = StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                }
            }
        }
        private global::System.Int32 _id;

        /// <summary>
        /// IsNullable=false in this attribute and the false argument to SetValidValue below both
        /// express that this column cannot hold null.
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
                // This setter has no equality check, so assigning the same string again still
                // reports a change and leaves the property marked modified for the next save.
                ReportPropertyChanging("fkCompanyId");
                // Passing null throws a ConstraintException that names fkCompanyId. The assignment
                // then never happens, so _fkCompanyId keeps its previous value.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // The true argument lets null through, so Name can be cleared. Null and an empty
                // string remain distinct stored values.
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Alias
        {
            get
            {
                return _Alias;
            }
            set
            {
                ReportPropertyChanging("Alias");
                // Alias follows the same rule as Name: null is accepted and stored as null, and
                // any string, including an empty one, is kept as given.
                _Alias = StructuralObject.SetValidValue(value, true, "Alias");
                ReportPropertyChanged("Alias");
            }
        }
        private global::System.String _Alias;

        /// <summary>
        /// DefaultRule has three states: true, false, or null when no value is stored. A test such
        /// as DefaultRule == true yields false for null, so code must decide how null is treated.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> DefaultRule
        {
            get
            {
                return _DefaultRule;
            }
            set
            {
                ReportPropertyChanging("DefaultRule");
                // For nullable value types SetValidValue accepts null as well as any value, so no
                // input is rejected by this setter.
                _DefaultRule = StructuralObject.SetValidValue(value, "DefaultRule");
                ReportPropertyChanged("DefaultRule");
            }
        }
        private Nullable<global::System.Boolean> _DefaultRule;

        /// <summary>
        /// Day1Enabled through Day7Enabled form seven parallel slots, each paired with the
        /// DayNDateStart and DayNDateStop of the same number. The three values of a slot are
        /// independent columns, and nothing here requires an enabled slot to have times or a
        /// disabled slot to have none.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Day1Enabled
        {
            get
            {
                return _Day1Enabled;
            }
            set
            {
                ReportPropertyChanging("Day1Enabled");
                // All seven DayNEnabled setters behave alike: each reports a change even when the
                // new value equals the old one, so re-saving identical flags still marks them
                // modified.
                _Day1Enabled = StructuralObject.SetValidValue(value, "Day1Enabled");
                ReportPropertyChanged("Day1Enabled");
            }
        }
        private Nullable<global::System.Boolean> _Day1Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Day2Enabled
        {
            get
            {
                return _Day2Enabled;
            }
            set
            {
                ReportPropertyChanging("Day2Enabled");
                _Day2Enabled = StructuralObject.SetValidValue(value, "Day2Enabled");
                ReportPropertyChanged("Day2Enabled");
            }
        }
        private Nullable<global::System.Boolean> _Day2Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Day3Enabled
        {
            get
            {
                return _Day3Enabled;
            }
            set
            {
                ReportPropertyChanging("Day3Enabled");
                _Day3Enabled = StructuralObject.SetValidValue(value, "Day3Enabled");
                ReportPropertyChanged("Day3Enabled");
            }
        }
        private Nullable<global::System.Boolean> _Day3Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Day4Enabled
        {
            get
            {
                return _Day4Enabled;
            }
            set
            {
                ReportPropertyChanging("Day4Enabled");
                _Day4Enabled = StructuralObject.SetValidValue(value, "Day4Enabled");
                ReportPropertyChanged("Day4Enabled");
            }
        }
        private Nullable<global::System.Boolean> _Day4Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Day5Enabled
        {
            get
            {
                return _Day5Enabled;
            }
            set
            {
                ReportPropertyChanging("Day5Enabled");
                _Day5Enabled = StructuralObject.SetValidValue(value, "Day5Enabled");
                ReportPropertyChanged("Day5Enabled");
            }
        }
        private Nullable<global::System.Boolean> _Day5Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Day6Enabled
        {
            get
            {
                return _Day6Enabled;
            }
            set
            {
                ReportPropertyChanging("Day6Enabled");
                _Day6Enabled = StructuralObject.SetValidValue(value, "Day6Enabled");
                ReportPropertyChanged("Day6Enabled");
            }
        }
        private Nullable<global::System.Boolean> _Day6Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Day7Enabled
        {
            get
            {
                return _Day7Enabled;
            }
            set
            {
                ReportPropertyChanging("Day7Enabled");
                _Day7Enabled = StructuralObject.SetValidValue(value, "Day7Enabled");
                ReportPropertyChanged("Day7Enabled");
            }
        }
        private Nullable<global::System.Boolean> _Day7Enabled;

        /// <summary>
        /// Start and stop values are TimeSpan, not DateTime, so each holds a duration such as
        /// 08:30:00 rather than a calendar date. This class does not check that they stay within
        /// one day or are non-negative.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day1DateStart
        {
            get
            {
                return _Day1DateStart;
            }
            set
            {
                ReportPropertyChanging("Day1DateStart");
                _Day1DateStart = StructuralObject.SetValidValue(value, "Day1DateStart");
                ReportPropertyChanged("Day1DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day1DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day2DateStart
        {
            get
            {
                return _Day2DateStart;
            }
            set
            {
                ReportPropertyChanging("Day2DateStart");
                _Day2DateStart = StructuralObject.SetValidValue(value, "Day2DateStart");
                ReportPropertyChanged("Day2DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day2DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day3DateStart
        {
            get
            {
                return _Day3DateStart;
            }
            set
            {
                ReportPropertyChanging("Day3DateStart");
                _Day3DateStart = StructuralObject.SetValidValue(value, "Day3DateStart");
                ReportPropertyChanged("Day3DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day3DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day4DateStart
        {
            get
            {
                return _Day4DateStart;
            }
            set
            {
                ReportPropertyChanging("Day4DateStart");
                _Day4DateStart = StructuralObject.SetValidValue(value, "Day4DateStart");
                ReportPropertyChanged("Day4DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day4DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day5DateStart
        {
            get
            {
                return _Day5DateStart;
            }
            set
            {
                ReportPropertyChanging("Day5DateStart");
                _Day5DateStart = StructuralObject.SetValidValue(value, "Day5DateStart");
                ReportPropertyChanged("Day5DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day5DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day6DateStart
        {
            get
            {
                return _Day6DateStart;
            }
            set
            {
                ReportPropertyChanging("Day6DateStart");
                _Day6DateStart = StructuralObject.SetValidValue(value, "Day6DateStart");
                ReportPropertyChanged("Day6DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day6DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day7DateStart
        {
            get
            {
                return _Day7DateStart;
            }
            set
            {
                ReportPropertyChanging("Day7DateStart");
                _Day7DateStart = StructuralObject.SetValidValue(value, "Day7DateStart");
                ReportPropertyChanged("Day7DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day7DateStart;

        /// <summary>
        /// Stop times are never compared with the matching start times here, so a slot with start
        /// 18:00 and stop 06:00 is stored as given, as is a slot with only one of the two set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day1DateStop
        {
            get
            {
                return _Day1DateStop;
            }
            set
            {
                ReportPropertyChanging("Day1DateStop");
                _Day1DateStop = StructuralObject.SetValidValue(value, "Day1DateStop");
                ReportPropertyChanged("Day1DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day1DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day2DateStop
        {
            get
            {
                return _Day2DateStop;
            }
            set
            {
                ReportPropertyChanging("Day2DateStop");
                _Day2DateStop = StructuralObject.SetValidValue(value, "Day2DateStop");
                ReportPropertyChanged("Day2DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day2DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day3DateStop
        {
            get
            {
                return _Day3DateStop;
            }
            set
            {
                ReportPropertyChanging("Day3DateStop");
                _Day3DateStop = StructuralObject.SetValidValue(value, "Day3DateStop");
                ReportPropertyChanged("Day3DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day3DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day4DateStop
        {
            get
            {
                return _Day4DateStop;
            }
            set
            {
                ReportPropertyChanging("Day4DateStop");
                _Day4DateStop = StructuralObject.SetValidValue(value, "Day4DateStop");
                ReportPropertyChanged("Day4DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day4DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day5DateStop
        {
            get
            {
                return _Day5DateStop;
            }
            set
            {
                ReportPropertyChanging("Day5DateStop");
                _Day5DateStop = StructuralObject.SetValidValue(value, "Day5DateStop");
                ReportPropertyChanged("Day5DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day5DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day6DateStop
        {
            get
            {
                return _Day6DateStop;
            }
            set
            {
                ReportPropertyChanging("Day6DateStop");
                _Day6DateStop = StructuralObject.SetValidValue(value, "Day6DateStop");
                ReportPropertyChanged("Day6DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day6DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day7DateStop
        {
            get
            {
                return _Day7DateStop;
            }
            set
            {
                ReportPropertyChanging("Day7DateStop");
                _Day7DateStop = StructuralObject.SetValidValue(value, "Day7DateStop");
                ReportPropertyChanged("Day7DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day7DateStop;

        /// <summary>
        /// Compensation is a nullable decimal, so amounts keep exact decimal digits, for example
        /// 12.50 stays 12.50. Null means no value was stored, which is not the same as zero.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> Compensation
        {
            get
            {
                return _Compensation;
            }
            set
            {
                ReportPropertyChanging("Compensation");
                _Compensation = StructuralObject.SetValidValue(value, "Compensation");
                ReportPropertyChanged("Compensation");
            }
        }
        private Nullable<global::System.Decimal> _Compensation;

        /// <summary>
        /// CompensationType is a plain nullable integer with no range check in this class: any
        /// value, including negatives, or null is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CompensationType
        {
            get
            {
                return _CompensationType;
            }
            set
            {
                ReportPropertyChanging("CompensationType");
                _CompensationType = StructuralObject.SetValidValue(value, "CompensationType");
                ReportPropertyChanged("CompensationType");
            }
        }
        private Nullable<global::System.Int32> _CompensationType;

        /// <summary>
        /// modifiedDate is the one required date column. A record built with new rather than the
        /// factory keeps DateTime.MinValue here until it is set, and that is the value that would
        /// be saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                ReportPropertyChanging("modifiedDate");
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
            }
        }
        private global::System.DateTime _modifiedDate;

        /// <summary>
        /// CalculateOrder is nullable and unchecked, so duplicates, gaps and null are all possible
        /// across records. Code that sorts by it must decide where null records go.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CalculateOrder
        {
            get
            {
                return _CalculateOrder;
            }
            set
            {
                ReportPropertyChanging("CalculateOrder");
                _CalculateOrder = StructuralObject.SetValidValue(value, "CalculateOrder");
                ReportPropertyChanged("CalculateOrder");
            }
        }
        private Nullable<global::System.Int32> _CalculateOrder;

        /// <summary>
        /// CanBeIndividual is a required two-state flag, unlike DefaultRule and the DayNEnabled
        /// flags, which also allow null. A record created with new starts at false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean CanBeIndividual
        {
            get
            {
                return _CanBeIndividual;
            }
            set
            {
                ReportPropertyChanging("CanBeIndividual");
                _CanBeIndividual = StructuralObject.SetValidValue(value, "CanBeIndividual");
                ReportPropertyChanged("CanBeIndividual");
            }
        }
        private global::System.Boolean _CanBeIndividual;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the linked rule out of XML and SOAP serialization.
        /// DataMember still includes it in DataContract serialization, where IsReference=true on
        /// the class keeps a rule that points back to this record from being written endlessly.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRulesHistory_tblRules", "tblRules")]
        public tblRules tblRules
        {
            get
            {
                // Reads .Value of the EntityReference for the relationship
                // "IxnerixModel.FK_tblRulesHistory_tblRules", target role "tblRules". The result
                // is null when no related rule is present in memory, for instance when the rule
                // was not loaded together with the record.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblRulesHistory_tblRules", "tblRules").Value;
            }
            // Setting the property replaces the link through the same reference, and assigning
            // null removes the link. This differs from tblRulesReference, whose setter ignores
            // null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblRulesHistory_tblRules", "tblRules").Value = value;
            }
        }
        /// <summary>
        /// BrowsableAttribute(false) hides the reference object from design-time property grids. It
        /// is exposed for code that needs the EntityReference itself, for example to call Load or
        /// check IsLoaded.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblRules> tblRulesReference
        {
            get
            {
                // Each call asks the RelationshipManager with the same relationship and role names
                // used by the tblRules property, so both members read and change the same link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblRulesHistory_tblRules", "tblRules");
            }
            set
            {
                // A null reference is ignored, so this setter can never clear the link. Only a
                // non-null reference reaches InitializeRelatedReference, which attaches it as the
                // reference for this relationship, as happens when a record arrives through
                // serialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblRules>("IxnerixModel.FK_tblRulesHistory_tblRules", "tblRules", value);
                }
            }
        }
    
        /// <summary>
        /// The link to the user follows the same pattern as the rule link. The relationship name
        /// "IxnerixModel.FK_tblRulesHistory_tblUsers" and the role "tblUsers" must match the
        /// model, or the lookup fails at run time.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRulesHistory_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                // This is the same read as the rule link, made against
                // FK_tblRulesHistory_tblUsers. It returns null when no user is present in memory
                // for this record.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblRulesHistory_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblRulesHistory_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// Exposes the raw reference for the user link, hidden from designers in the same way as
        /// tblRulesReference, so callers can load or inspect the link directly.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblRulesHistory_tblUsers", "tblUsers");
            }
            set
            {
                // As with the rule reference, a null value is dropped without clearing anything,
                // and only a non-null reference is attached to the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblRulesHistory_tblUsers", "tblUsers", value);
                }
            }
        }

        #endregion
    }
}
