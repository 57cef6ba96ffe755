/*
 * Defines the tblWeekTurnoverSchema entity of the IxnerixModel model, keyed by the Int32 pkId and
 * holding a startMondayDate. For each day from Monday to Sunday it holds a nullable integer
 * turnover and a required decimal persCostGoalPrc. Scalar setters report every assignment to the
 * Entity Framework change tracker in the order hook, ReportPropertyChanging, SetValidValue,
 * ReportPropertyChanged, hook; only the key setter skips unchanged values. Navigation properties
 * link the row to one tblSchema and one tblUnit, each through a RelationshipManager reference
 * shared with its Reference accessor. FkSchemaId and FkUnitId read those same references to return
 * the related key as text, taken from the attached entity or from the reference's key.
 */
namespace Ixnerix.DataAccessLayer
{
    #region Contexts
    
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblWeekTurnoverSchema")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblWeekTurnoverSchema : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblWeekTurnoverSchema object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="startMondayDate">Initial value of the startMondayDate property.</param>
        /// <param name="persCostGoalPrcMonday">Initial value of the persCostGoalPrcMonday property.</param>
        /// <param name="persCostGoalPrcTuesday">Initial value of the persCostGoalPrcTuesday property.</param>
        /// <param name="persCostGoalPrcWednesday">Initial value of the persCostGoalPrcWednesday property.</param>
        /// <param name="persCostGoalPrcThursday">Initial value of the persCostGoalPrcThursday property.</param>
        /// <param name="persCostGoalPrcFriday">Initial value of the persCostGoalPrcFriday property.</param>
        /// <param name="persCostGoalPrcSaturday">Initial value of the persCostGoalPrcSaturday property.</param>
        /// <param name="persCostGoalPrcSunday">Initial value of the persCostGoalPrcSunday property.</param>
        public static tblWeekTurnoverSchema CreatetblWeekTurnoverSchema(global::System.Int32 pkId, global::System.DateTime startMondayDate, global::System.Decimal persCostGoalPrcMonday, global::System.Decimal persCostGoalPrcTuesday, global::System.Decimal persCostGoalPrcWednesday, global::System.Decimal persCostGoalPrcThursday, global::System.Decimal persCostGoalPrcFriday, global::System.Decimal persCostGoalPrcSaturday, global::System.Decimal persCostGoalPrcSunday)
        {
            // The seven persCostGoalPrc values are parameters because they are non-nullable, while
            // the seven turnover values are nullable and stay null. Neither tblSchema nor tblUnit
            // is set, so FkSchemaId and FkUnitId return null on a fresh instance until a
            // relationship is assigned.
            tblWeekTurnoverSchema tblWeekTurnoverSchema = new tblWeekTurnoverSchema();
            tblWeekTurnoverSchema.pkId = pkId;
            tblWeekTurnoverSchema.startMondayDate = startMondayDate;
            tblWeekTurnoverSchema.persCostGoalPrcMonday = persCostGoalPrcMonday;
            tblWeekTurnoverSchema.persCostGoalPrcTuesday = persCostGoalPrcTuesday;
            tblWeekTurnoverSchema.persCostGoalPrcWednesday = persCostGoalPrcWednesday;
            tblWeekTurnoverSchema.persCostGoalPrcThursday = persCostGoalPrcThursday;
            tblWeekTurnoverSchema.persCostGoalPrcFriday = persCostGoalPrcFriday;
            tblWeekTurnoverSchema.persCostGoalPrcSaturday = persCostGoalPrcSaturday;
            tblWeekTurnoverSchema.persCostGoalPrcSunday = persCostGoalPrcSunday;
            return tblWeekTurnoverSchema;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // pkId is the entity key. An equal value skips the hooks and change reports, so
                // assigning the same key again leaves the tracker untouched.
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    // Int32 goes through the value-type overload, so there is no null case; the
                    // field is 0 until set.
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.Int32 _pkId;
        /// <summary>
        /// A partial method that is never given a body makes the call in the setter have no effect.
        /// When it has a body, OnpkIdChanging sees the new value while _pkId still holds the old
        /// one.
        /// </summary>
        partial void OnpkIdChanging(global::System.Int32 value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime startMondayDate
        {
            get
            {
                return _startMondayDate;
            }
            set
            {
                OnstartMondayDateChanging(value);
                ReportPropertyChanging("startMondayDate");
                // Stored exactly as given; nothing here checks that the date falls on a Monday or
                // strips its time of day.
                _startMondayDate = StructuralObject.SetValidValue(value, "startMondayDate");
                ReportPropertyChanged("startMondayDate");
                OnstartMondayDateChanged();
            }
        }
        /// <summary>
        /// DateTime.MinValue until assigned through the setter or the factory.
        /// </summary>
        private global::System.DateTime _startMondayDate;
        partial void OnstartMondayDateChanging(global::System.DateTime value);
        partial void OnstartMondayDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> turnoverMonday
        {
            get
            {
                return _turnoverMonday;
            }
            set
            {
                OnturnoverMondayChanging(value);
                ReportPropertyChanging("turnoverMonday");
                // Nullable column: null passes SetValidValue, is the default for new instances and
                // stays distinct from 0. The other six turnover properties follow the same rule
                // and are tied neither to one another nor to the persCostGoalPrc values.
                _turnoverMonday = StructuralObject.SetValidValue(value, "turnoverMonday");
                ReportPropertyChanged("turnoverMonday");
                OnturnoverMondayChanged();
            }
        }
        /// <summary>
        /// Backing field for Monday's turnover; it stays null after the factory runs, because the
        /// factory takes no turnover values.
        /// </summary>
        private Nullable<global::System.Int32> _turnoverMonday;
        partial void OnturnoverMondayChanging(Nullable<global::System.Int32> value);
        partial void OnturnoverMondayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> turnoverTuesday
        {
            get
            {
                return _turnoverTuesday;
            }
            set
            {
                OnturnoverTuesdayChanging(value);
                ReportPropertyChanging("turnoverTuesday");
                _turnoverTuesday = StructuralObject.SetValidValue(value, "turnoverTuesday");
                ReportPropertyChanged("turnoverTuesday");
                OnturnoverTuesdayChanged();
            }
        }
        private Nullable<global::System.Int32> _turnoverTuesday;
        partial void OnturnoverTuesdayChanging(Nullable<global::System.Int32> value);
        partial void OnturnoverTuesdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> turnoverWednesday
        {
            get
            {
                return _turnoverWednesday;
            }
            set
            {
                OnturnoverWednesdayChanging(value);
                ReportPropertyChanging("turnoverWednesday");
                _turnoverWednesday = StructuralObject.SetValidValue(value, "turnoverWednesday");
                ReportPropertyChanged("turnoverWednesday");
                OnturnoverWednesdayChanged();
            }
        }
        private Nullable<global::System.Int32> _turnoverWednesday;
        partial void OnturnoverWednesdayChanging(Nullable<global::System.Int32> value);
        partial void OnturnoverWednesdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> turnoverThursday
        {
            get
            {
                return _turnoverThursday;
            }
            set
            {
                OnturnoverThursdayChanging(value);
                ReportPropertyChanging("turnoverThursday");
                // Handled like the other days: changing one day's turnover reports only that
                // property name to the tracker.
                _turnoverThursday = StructuralObject.SetValidValue(value, "turnoverThursday");
                ReportPropertyChanged("turnoverThursday");
                OnturnoverThursdayChanged();
            }
        }
        private Nullable<global::System.Int32> _turnoverThursday;
        partial void OnturnoverThursdayChanging(Nullable<global::System.Int32> value);
        partial void OnturnoverThursdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> turnoverFriday
        {
            get
            {
                return _turnoverFriday;
            }
            set
            {
                OnturnoverFridayChanging(value);
                ReportPropertyChanging("turnoverFriday");
                _turnoverFriday = StructuralObject.SetValidValue(value, "turnoverFriday");
                ReportPropertyChanged("turnoverFriday");
                OnturnoverFridayChanged();
            }
        }
        private Nullable<global::System.Int32> _turnoverFriday;
        partial void OnturnoverFridayChanging(Nullable<global::System.Int32> value);
        partial void OnturnoverFridayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> turnoverSaturday
        {
            get
            {
                return _turnoverSaturday;
            }
            set
            {
                OnturnoverSaturdayChanging(value);
                ReportPropertyChanging("turnoverSaturday");
                _turnoverSaturday = StructuralObject.SetValidValue(value, "turnoverSaturday");
                ReportPropertyChanged("turnoverSaturday");
                OnturnoverSaturdayChanged();
            }
        }
        private Nullable<global::System.Int32> _turnoverSaturday;
        partial void OnturnoverSaturdayChanging(Nullable<global::System.Int32> value);
        partial void OnturnoverSaturdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> turnoverSunday
        {
            get
            {
                return _turnoverSunday;
            }
            set
            {
                OnturnoverSundayChanging(value);
                ReportPropertyChanging("turnoverSunday");
                // Sunday's figure is kept like the rest; nothing in the class sums the seven
                // turnovers or derives one day from another.
                _turnoverSunday = StructuralObject.SetValidValue(value, "turnoverSunday");
                ReportPropertyChanged("turnoverSunday");
                OnturnoverSundayChanged();
            }
        }
        private Nullable<global::System.Int32> _turnoverSunday;
        partial void OnturnoverSundayChanging(Nullable<global::System.Int32> value);
        partial void OnturnoverSundayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcMonday
        {
            get
            {
                return _persCostGoalPrcMonday;
            }
            set
            {
                OnpersCostGoalPrcMondayChanging(value);
                ReportPropertyChanging("persCostGoalPrcMonday");
                // A required decimal with no range check here, so negative or very large values
                // are stored unchanged. The non-null rule is enforced by the value type itself
                // rather than by SetValidValue.
                _persCostGoalPrcMonday = StructuralObject.SetValidValue(value, "persCostGoalPrcMonday");
                ReportPropertyChanged("persCostGoalPrcMonday");
                OnpersCostGoalPrcMondayChanged();
            }
        }
        /// <summary>
        /// Backing field; the factory requires a value for each day, so on factory-made instances
        /// it never keeps its default of 0 unless 0 is passed.
        /// </summary>
        private global::System.Decimal _persCostGoalPrcMonday;
        partial void OnpersCostGoalPrcMondayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcMondayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcTuesday
        {
            get
            {
                return _persCostGoalPrcTuesday;
            }
            set
            {
                OnpersCostGoalPrcTuesdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcTuesday");
                _persCostGoalPrcTuesday = StructuralObject.SetValidValue(value, "persCostGoalPrcTuesday");
                ReportPropertyChanged("persCostGoalPrcTuesday");
                OnpersCostGoalPrcTuesdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcTuesday;
        partial void OnpersCostGoalPrcTuesdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcTuesdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcWednesday
        {
            get
            {
                return _persCostGoalPrcWednesday;
            }
            set
            {
                OnpersCostGoalPrcWednesdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcWednesday");
                _persCostGoalPrcWednesday = StructuralObject.SetValidValue(value, "persCostGoalPrcWednesday");
                ReportPropertyChanged("persCostGoalPrcWednesday");
                OnpersCostGoalPrcWednesdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcWednesday;
        partial void OnpersCostGoalPrcWednesdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcWednesdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcThursday
        {
            get
            {
                return _persCostGoalPrcThursday;
            }
            set
            {
                OnpersCostGoalPrcThursdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcThursday");
                // Each goal setter reports its own property name, so only that day's value is
                // marked modified in the tracker.
                _persCostGoalPrcThursday = StructuralObject.SetValidValue(value, "persCostGoalPrcThursday");
                ReportPropertyChanged("persCostGoalPrcThursday");
                OnpersCostGoalPrcThursdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcThursday;
        partial void OnpersCostGoalPrcThursdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcThursdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcFriday
        {
            get
            {
                return _persCostGoalPrcFriday;
            }
            set
            {
                OnpersCostGoalPrcFridayChanging(value);
                ReportPropertyChanging("persCostGoalPrcFriday");
                _persCostGoalPrcFriday = StructuralObject.SetValidValue(value, "persCostGoalPrcFriday");
                ReportPropertyChanged("persCostGoalPrcFriday");
                OnpersCostGoalPrcFridayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcFriday;
        partial void OnpersCostGoalPrcFridayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcFridayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcSaturday
        {
            get
            {
                return _persCostGoalPrcSaturday;
            }
            set
            {
                OnpersCostGoalPrcSaturdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcSaturday");
                _persCostGoalPrcSaturday = StructuralObject.SetValidValue(value, "persCostGoalPrcSaturday");
                ReportPropertyChanged("persCostGoalPrcSaturday");
                OnpersCostGoalPrcSaturdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcSaturday;
        partial void OnpersCostGoalPrcSaturdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcSaturdayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcSunday
        {
            get
            {
                return _persCostGoalPrcSunday;
            }
            set
            {
                OnpersCostGoalPrcSundayChanging(value);
                ReportPropertyChanging("persCostGoalPrcSunday");
                // Last of the seven goal values. The class has no indexer or loop over days, so
                // any per-day logic must name each property.
                _persCostGoalPrcSunday = StructuralObject.SetValidValue(value, "persCostGoalPrcSunday");
                ReportPropertyChanged("persCostGoalPrcSunday");
                OnpersCostGoalPrcSundayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcSunday;
        partial void OnpersCostGoalPrcSundayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcSundayChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                // The association name FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema differs from
                // the tblSchema type it reaches; the lookup uses this exact name with the
                // tblSchema role. Value is null when no schema is attached to the reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblSchema").Value;
            }
            // Assigning a schema links it, after which FkSchemaId returns that schema's pkId;
            // assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblSchema").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchema> tblSchemaReference
        {
            get
            {
                // The EntityReference can carry the related key while the schema itself is absent,
                // which is what lets FkSchemaId answer without the entity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblSchema");
            }
            set
            {
                // The DataContract serializer calls this for the DataMember. A null value is
                // ignored, so the reference already in place is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblSchema", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblWeekTurnoverSchema_tblUnit", "tblUnit")]
        public tblUnit tblUnit
        {
            get
            {
                // Reached through FK_tblWeekTurnoverSchema_tblUnit with the tblUnit role. When no
                // unit is attached this is null, and FkUnitId falls back to the reference's key.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnit>("IxnerixModel.FK_tblWeekTurnoverSchema_tblUnit", "tblUnit").Value;
            }
            // Assigning a unit makes FkUnitId return that unit's pkId; assigning null removes the
            // link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnit>("IxnerixModel.FK_tblWeekTurnoverSchema_tblUnit", "tblUnit").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUnit> tblUnitReference
        {
            get
            {
                // Shared with the tblUnit property above and read by FkUnitId for its key
                // fallback.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnit>("IxnerixModel.FK_tblWeekTurnoverSchema_tblUnit", "tblUnit");
            }
            set
            {
                // Null is ignored, as with tblSchemaReference, so deserialization never clears an
                // existing unit link through this setter.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnit>("IxnerixModel.FK_tblWeekTurnoverSchema_tblUnit", "tblUnit", value);
                }
            }
        }

        #endregion

    
        /// <summary>
        /// Get fkSchemaId
        /// </summary>
        public string FkSchemaId
        {
            // Answers in three steps: the attached schema's pkId, else the first value of the
            // reference's EntityKey as text, else null. The property carries no EdmScalarProperty
            // or DataMember attribute, so it is neither mapped to a column nor serialized with the
            // DataContract.
            get
            {
                // An attached entity takes priority, so a schema assigned in memory is reported by
                // its own pkId even before anything is saved.
                if (tblSchema != null)
                    return tblSchema.pkId;

                // Without an attached schema, the reference may still hold the related key. When
                // it holds none, no relationship is known and null is returned, as on a fresh
                // instance from the factory.
                if (tblSchemaReference.EntityKey == null)
                    return null;

                // Only the first key member is read and converted with ToString: a key value of 42
                // yields "42" and a string key "abc" yields "abc". Any further key members would
                // be dropped.
                return tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }

        /// <summary>
        /// Get fkUnitId
        /// </summary>
        public string FkUnitId
        {
            // Applies the same three steps as FkSchemaId to the tblUnit reference. The two
            // properties are independent, so one can be null while the other has a value.
            get
            {
                // An attached unit wins over any key the reference holds.
                if (tblUnit != null)
                    return tblUnit.pkId;

                // With no unit and no key, no relationship is known, so the result is null.
                if (tblUnitReference.EntityKey == null)
                    return null;

                // First key member as text; for example, a unit key of 7 comes back as "7".
                return tblUnitReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }
    }
    
    #endregion
    
}
