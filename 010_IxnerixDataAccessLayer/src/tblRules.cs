/*
 * Maps one rule row of the IxnerixModel entity model onto an Entity Framework EntityObject, so
 * that an object context can materialize, track and save it, and data-contract serializers can
 * copy it. Every scalar setter passes through ReportPropertyChanging,
 * StructuralObject.SetValidValue and ReportPropertyChanged, which is how the change tracker learns
 * which columns changed. Navigation properties have no backing fields. They read and write through
 * the entity's RelationshipManager, keyed by relationship and role name strings that must match
 * the model. FkCompanyId and ToString are read-only conveniences built on the key and the company
 * reference.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity. The cycles formed
    /// by the navigation properties, from a rule to its company and child rows and back, can then
    /// be written once and referenced rather than recursing.
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblRules")]
    public class tblRules : EntityObject
    {
        /// <summary>
        /// Builds a detached rule with each non-nullable scalar set. All nullable columns, such as
        /// Name, the day schedule and Compensation, stay null until assigned. Assignments go
        /// through the setters, so notifications fire, but with no context attached nothing records
        /// them yet. No check relates the arguments: dateValidFrom may be later than dateValidTo,
        /// and priority may be any int.
        /// </summary>
        public static tblRules CreatetblRules(string pkId, bool canBeIndividual, bool isFixed, DateTime dateValidTo, DateTime dateValidFrom, int priority)
        {
            tblRules tblRules = new tblRules();
            // On a freshly created object _pkId is null. Passing a null pkId therefore fails the
            // inequality test in the setter, and null is kept silently instead of reaching
            // SetValidValue's non-nullable check.
            tblRules.pkId = pkId;
            tblRules.CanBeIndividual = canBeIndividual;
            tblRules.IsFixed = isFixed;
            tblRules.DateValidTo = dateValidTo;
            tblRules.DateValidFrom = dateValidFrom;
            tblRules.Priority = priority;
            return tblRules;
        }

        /// <summary>
        /// Entity key of the rule; EntityKeyProperty=true makes it the identity the object context
        /// uses to match this instance against stored rows and other tracked objects.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId
        {
            get
            {
                return this._pkId;
            }
            set
            {
                // Only a differing value proceeds, so assigning the current key again raises no
                // change notifications; none of the other setters in this class makes this check.
                if (this._pkId != value)
                {
                    this.ReportPropertyChanging("pkId");
                    // With isNullable false, SetValidValue rejects null by throwing, so a non-null
                    // key can never be replaced by null. The comparison above is ordinal string
                    // inequality, so "a" and "A" count as different keys.
                    this._pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        /// <summary>
        /// Backing field for pkId; writing it directly bypasses both the null check and change
        /// reporting.
        /// </summary>
        private string _pkId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // Unlike pkId, notifications are raised on every assignment, even when the new
                // value equals the old one.
                this.ReportPropertyChanging("Name");
                // isNullable true lets null through, matching the IsNullable=true mapping on this
                // property.
                this._Name = StructuralObject.SetValidValue(value, true, "Name");
                this.ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Alias
        {
            get
            {
                return this._Alias;
            }
            set
            {
                this.ReportPropertyChanging("Alias");
                // Same pattern as Name: null is accepted, and a change is reported on every write.
                this._Alias = StructuralObject.SetValidValue(value, true, "Alias");
                this.ReportPropertyChanged("Alias");
            }
        }
        private string _Alias;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> DefaultRule
        {
            get
            {
                return this._DefaultRule;
            }
            set
            {
                this.ReportPropertyChanging("DefaultRule");
                // The Nullable<bool> overload of SetValidValue takes no nullability flag, so null,
                // true and false are all stored; readers must handle three states, not two.
                this._DefaultRule = StructuralObject.SetValidValue(value, "DefaultRule");
                this.ReportPropertyChanged("DefaultRule");
            }
        }
        private Nullable<bool> _DefaultRule;

        /// <summary>
        /// Day1Enabled to Day7Enabled pair by number with DayNDateStart and DayNDateStop below.
        /// This class never reads them together, so agreement between a day's flag and its times is
        /// not enforced here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Day1Enabled
        {
            get
            {
                return this._Day1Enabled;
            }
            set
            {
                this.ReportPropertyChanging("Day1Enabled");
                this._Day1Enabled = StructuralObject.SetValidValue(value, "Day1Enabled");
                this.ReportPropertyChanged("Day1Enabled");
            }
        }
        private Nullable<bool> _Day1Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Day2Enabled
        {
            get
            {
                return this._Day2Enabled;
            }
            set
            {
                this.ReportPropertyChanging("Day2Enabled");
                this._Day2Enabled = StructuralObject.SetValidValue(value, "Day2Enabled");
                this.ReportPropertyChanged("Day2Enabled");
            }
        }
        private Nullable<bool> _Day2Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Day3Enabled
        {
            get
            {
                return this._Day3Enabled;
            }
            set
            {
                this.ReportPropertyChanging("Day3Enabled");
                this._Day3Enabled = StructuralObject.SetValidValue(value, "Day3Enabled");
                this.ReportPropertyChanged("Day3Enabled");
            }
        }
        private Nullable<bool> _Day3Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Day4Enabled
        {
            get
            {
                return this._Day4Enabled;
            }
            set
            {
                this.ReportPropertyChanging("Day4Enabled");
                this._Day4Enabled = StructuralObject.SetValidValue(value, "Day4Enabled");
                this.ReportPropertyChanged("Day4Enabled");
            }
        }
        private Nullable<bool> _Day4Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Day5Enabled
        {
            get
            {
                return this._Day5Enabled;
            }
            set
            {
                this.ReportPropertyChanging("Day5Enabled");
                this._Day5Enabled = StructuralObject.SetValidValue(value, "Day5Enabled");
                this.ReportPropertyChanged("Day5Enabled");
            }
        }
        private Nullable<bool> _Day5Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Day6Enabled
        {
            get
            {
                return this._Day6Enabled;
            }
            set
            {
                this.ReportPropertyChanging("Day6Enabled");
                this._Day6Enabled = StructuralObject.SetValidValue(value, "Day6Enabled");
                this.ReportPropertyChanged("Day6Enabled");
            }
        }
        private Nullable<bool> _Day6Enabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Day7Enabled
        {
            get
            {
                return this._Day7Enabled;
            }
            set
            {
                this.ReportPropertyChanging("Day7Enabled");
                this._Day7Enabled = StructuralObject.SetValidValue(value, "Day7Enabled");
                this.ReportPropertyChanged("Day7Enabled");
            }
        }
        private Nullable<bool> _Day7Enabled;

        /// <summary>
        /// DayNDateStart and DayNDateStop hold TimeSpan values, so each stores a time offset rather
        /// than a calendar date; for example, 08:30 is a TimeSpan of 8 hours 30 minutes. Nothing
        /// here requires start to precede stop, or either to stay under 24 hours.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day1DateStart
        {
            get
            {
                return this._Day1DateStart;
            }
            set
            {
                this.ReportPropertyChanging("Day1DateStart");
                this._Day1DateStart = StructuralObject.SetValidValue(value, "Day1DateStart");
                this.ReportPropertyChanged("Day1DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day1DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day2DateStart
        {
            get
            {
                return this._Day2DateStart;
            }
            set
            {
                this.ReportPropertyChanging("Day2DateStart");
                this._Day2DateStart = StructuralObject.SetValidValue(value, "Day2DateStart");
                this.ReportPropertyChanged("Day2DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day2DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day3DateStart
        {
            get
            {
                return this._Day3DateStart;
            }
            set
            {
                this.ReportPropertyChanging("Day3DateStart");
                this._Day3DateStart = StructuralObject.SetValidValue(value, "Day3DateStart");
                this.ReportPropertyChanged("Day3DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day3DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day4DateStart
        {
            get
            {
                return this._Day4DateStart;
            }
            set
            {
                this.ReportPropertyChanging("Day4DateStart");
                this._Day4DateStart = StructuralObject.SetValidValue(value, "Day4DateStart");
                this.ReportPropertyChanged("Day4DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day4DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day5DateStart
        {
            get
            {
                return this._Day5DateStart;
            }
            set
            {
                this.ReportPropertyChanging("Day5DateStart");
                this._Day5DateStart = StructuralObject.SetValidValue(value, "Day5DateStart");
                this.ReportPropertyChanged("Day5DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day5DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day6DateStart
        {
            get
            {
                return this._Day6DateStart;
            }
            set
            {
                this.ReportPropertyChanging("Day6DateStart");
                this._Day6DateStart = StructuralObject.SetValidValue(value, "Day6DateStart");
                this.ReportPropertyChanged("Day6DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day6DateStart;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day7DateStart
        {
            get
            {
                return this._Day7DateStart;
            }
            set
            {
                this.ReportPropertyChanging("Day7DateStart");
                this._Day7DateStart = StructuralObject.SetValidValue(value, "Day7DateStart");
                this.ReportPropertyChanged("Day7DateStart");
            }
        }
        private Nullable<global::System.TimeSpan> _Day7DateStart;

        /// <summary>
        /// Stop times mirror the start times by day number. A null stop with a non-null start, or
        /// the reverse, is accepted without complaint.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day1DateStop
        {
            get
            {
                return this._Day1DateStop;
            }
            set
            {
                this.ReportPropertyChanging("Day1DateStop");
                this._Day1DateStop = StructuralObject.SetValidValue(value, "Day1DateStop");
                this.ReportPropertyChanged("Day1DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day1DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day2DateStop
        {
            get
            {
                return this._Day2DateStop;
            }
            set
            {
                this.ReportPropertyChanging("Day2DateStop");
                this._Day2DateStop = StructuralObject.SetValidValue(value, "Day2DateStop");
                this.ReportPropertyChanged("Day2DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day2DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day3DateStop
        {
            get
            {
                return this._Day3DateStop;
            }
            set
            {
                this.ReportPropertyChanging("Day3DateStop");
                this._Day3DateStop = StructuralObject.SetValidValue(value, "Day3DateStop");
                this.ReportPropertyChanged("Day3DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day3DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day4DateStop
        {
            get
            {
                return this._Day4DateStop;
            }
            set
            {
                this.ReportPropertyChanging("Day4DateStop");
                this._Day4DateStop = StructuralObject.SetValidValue(value, "Day4DateStop");
                this.ReportPropertyChanged("Day4DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day4DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day5DateStop
        {
            get
            {
                return this._Day5DateStop;
            }
            set
            {
                this.ReportPropertyChanging("Day5DateStop");
                this._Day5DateStop = StructuralObject.SetValidValue(value, "Day5DateStop");
                this.ReportPropertyChanged("Day5DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day5DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day6DateStop
        {
            get
            {
                return this._Day6DateStop;
            }
            set
            {
                this.ReportPropertyChanging("Day6DateStop");
                this._Day6DateStop = StructuralObject.SetValidValue(value, "Day6DateStop");
                this.ReportPropertyChanged("Day6DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day6DateStop;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> Day7DateStop
        {
            get
            {
                return this._Day7DateStop;
            }
            set
            {
                this.ReportPropertyChanging("Day7DateStop");
                this._Day7DateStop = StructuralObject.SetValidValue(value, "Day7DateStop");
                this.ReportPropertyChanged("Day7DateStop");
            }
        }
        private Nullable<global::System.TimeSpan> _Day7DateStop;

        /// <summary>
        /// Decimal keeps the stored amount exact; the setter performs no range check, so negative
        /// values pass.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> Compensation
        {
            get
            {
                return this._Compensation;
            }
            set
            {
                this.ReportPropertyChanging("Compensation");
                this._Compensation = StructuralObject.SetValidValue(value, "Compensation");
                this.ReportPropertyChanged("Compensation");
            }
        }
        private Nullable<decimal> _Compensation;

        /// <summary>
        /// An int code with no enum or validation; this class does not interpret how it relates to
        /// Compensation.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> CompensationType
        {
            get
            {
                return this._CompensationType;
            }
            set
            {
                this.ReportPropertyChanging("CompensationType");
                this._CompensationType = StructuralObject.SetValidValue(value, "CompensationType");
                this.ReportPropertyChanged("CompensationType");
            }
        }
        private Nullable<int> _CompensationType;

        /// <summary>
        /// Nullable int with no uniqueness or range rule in this class. Two rules may carry the
        /// same value, and null is allowed here while Priority is always present.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> CalculateOrder
        {
            get
            {
                return this._CalculateOrder;
            }
            set
            {
                this.ReportPropertyChanging("CalculateOrder");
                this._CalculateOrder = StructuralObject.SetValidValue(value, "CalculateOrder");
                this.ReportPropertyChanged("CalculateOrder");
            }
        }
        private Nullable<int> _CalculateOrder;

        /// <summary>
        /// Non-nullable columns such as this one get their values from CreatetblRules; a rule built
        /// with the parameterless constructor starts with false here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool CanBeIndividual
        {
            get
            {
                return this._CanBeIndividual;
            }
            set
            {
                this.ReportPropertyChanging("CanBeIndividual");
                this._CanBeIndividual = StructuralObject.SetValidValue(value, "CanBeIndividual");
                this.ReportPropertyChanged("CanBeIndividual");
            }
        }
        private bool _CanBeIndividual;

        /// <summary>
        /// IsFixed and FixedDate are independent columns: neither setter touches or checks the
        /// other, so IsFixed can be true with a null FixedDate.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsFixed
        {
            get
            {
                return this._IsFixed;
            }
            set
            {
                this.ReportPropertyChanging("IsFixed");
                this._IsFixed = StructuralObject.SetValidValue(value, "IsFixed");
                this.ReportPropertyChanged("IsFixed");
            }
        }
        private bool _IsFixed;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> FixedDate
        {
            get
            {
                return this._FixedDate;
            }
            set
            {
                this.ReportPropertyChanging("FixedDate");
                this._FixedDate = StructuralObject.SetValidValue(value, "FixedDate");
                this.ReportPropertyChanged("FixedDate");
            }
        }
        private Nullable<global::System.DateTime> _FixedDate;

        /// <summary>
        /// Required DateTime; a rule made without the factory holds DateTime.MinValue here until
        /// set. Nothing compares DateValidTo with DateValidFrom.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateValidTo
        {
            get
            {
                return this._DateValidTo;
            }
            set
            {
                this.ReportPropertyChanging("DateValidTo");
                this._DateValidTo = StructuralObject.SetValidValue(value, "DateValidTo");
                this.ReportPropertyChanged("DateValidTo");
            }
        }
        private global::System.DateTime _DateValidTo;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateValidFrom
        {
            get
            {
                return this._DateValidFrom;
            }
            set
            {
                this.ReportPropertyChanging("DateValidFrom");
                this._DateValidFrom = StructuralObject.SetValidValue(value, "DateValidFrom");
                this.ReportPropertyChanged("DateValidFrom");
            }
        }
        private global::System.DateTime _DateValidFrom;

        /// <summary>
        /// Required int, 0 when not set through the factory; the class puts no bounds on it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Priority
        {
            get
            {
                return this._Priority;
            }
            set
            {
                this.ReportPropertyChanging("Priority");
                this._Priority = StructuralObject.SetValidValue(value, "Priority");
                this.ReportPropertyChanged("Priority");
            }
        }
        private int _Priority;


        /// <summary>
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers from following this link,
        /// while DataMember still includes it in data-contract output. The getter returns the Value
        /// of the relationship's EntityReference, which is null when no company is attached or
        /// loaded.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRules_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblRules_tblCompany", "tblCompany").Value;
            }
            // Assigning through Value replaces the related company on this end of the
            // relationship; assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblRules_tblCompany", "tblCompany").Value = value;
            }
        }

        /// <summary>
        /// Exposes the reference object itself, which carries the related company's EntityKey even
        /// when the company entity is not in memory; FkCompanyId relies on that. Browsable(false)
        /// hides it from property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblRules_tblCompany", "tblCompany");
            }
            set
            {
                // A null assignment is ignored rather than clearing the relationship. A non-null
                // reference is handed to InitializeRelatedReference, which adopts an existing
                // reference, such as one rebuilt by deserialization, instead of creating a new
                // one.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblRules_tblCompany", "tblCompany", value);
                }
            }
        }

        /// <summary>
        /// Child rows related through FK_tblRulesHistory_tblRules. The getter returns the live
        /// EntityCollection, so adding or removing items changes the relationship the context will
        /// save.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRulesHistory_tblRules", "tblRulesHistory")]
        public EntityCollection<tblRulesHistory> tblRulesHistory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRulesHistory>("IxnerixModel.FK_tblRulesHistory_tblRules", "tblRulesHistory");
            }
            set
            {
                // Same null rule as the reference setter: null leaves the existing collection in
                // place, and a non-null collection is adopted through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRulesHistory>("IxnerixModel.FK_tblRulesHistory_tblRules", "tblRulesHistory", value);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as tblRulesHistory, using relationship
        /// FK_tblRuleCostSchema_tblRules with role tblRuleCostSchema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRuleCostSchema_tblRules", "tblRuleCostSchema")]
        public EntityCollection<tblRuleCostSchema> tblRuleCostSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRuleCostSchema>("IxnerixModel.FK_tblRuleCostSchema_tblRules", "tblRuleCostSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRuleCostSchema>("IxnerixModel.FK_tblRuleCostSchema_tblRules", "tblRuleCostSchema", value);
                }
            }
        }

        /// <summary>
        /// The relationship name FK_tblHolidayRule_tblHolidayRule must match the model exactly;
        /// this string and the role name, not the property name, are what the RelationshipManager
        /// looks up.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHolidayRule_tblHolidayRule", "tblHolidayRule")]
        public EntityCollection<tblHolidayRule> tblHolidayRule
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHolidayRule>("IxnerixModel.FK_tblHolidayRule_tblHolidayRule", "tblHolidayRule");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHolidayRule>("IxnerixModel.FK_tblHolidayRule_tblHolidayRule", "tblHolidayRule", value);
                }
            }
        }

        /// <summary>
        /// Derives the company key from the relationship instead of from a mapped column. It has no
        /// EdmScalarProperty or DataMember attribute, so neither the model nor the data contract
        /// serializer sees it, and the empty setter discards any assignment.
        /// </summary>
        public string FkCompanyId
        {
            get
            {
                // First choice is the company entity, so an in-memory change to that company's
                // pkId shows up here.
                if (this.tblCompany != null)
                    return this.tblCompany.pkId;
                // With no company object, the getter falls back to the reference's EntityKey; a
                // rule never linked to a company has no key and yields null.
                if (tblCompanyReference.EntityKey == null)
                    return null;
                // Only the first key member is read and converted with ToString; for a
                // single-member key whose value is the string C42, this returns "C42".
                return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        /// <summary>
        /// Produces "Rule id: X", where X is the key, or the literal text null when pkId is null,
        /// so logging a rule that has no key yet does not throw.
        /// </summary>
        public override string ToString()
        {
            if (this != null && pkId != null)
                return string.Format("Rule id: {0}", pkId );
            else
                return string.Format("Rule id: {0}", "null");
        }
    }
}
