/*
 * Maps one row of the tblOBValues table as an Entity Framework entity whose properties feed the
 * object context's change tracking. Each scalar setter wraps its assignment in
 * ReportPropertyChanging and ReportPropertyChanged, so the context records the property as
 * modified and listeners see the change. The key setter does this only when the value actually
 * differs. The factory fills every non-nullable property in one call. The tblUnionDealOBType
 * navigation pair reads and writes the related row through the relationship manager rather than a
 * stored field.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// IsReference = true makes the data-contract serializer write an entity that is reached twice
    /// in a graph only once and refer back to it, so navigation properties can form cycles without
    /// endless output.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblOBValues")]
    public class tblOBValues : EntityObject
    {
        /// <summary>
        /// Builds a detached entity with every non-nullable column set, leaving description null
        /// because its column is nullable. Each assignment goes through the property setters, so
        /// the change notifications run even on this new object.
        /// </summary>
        public static tblOBValues CreatetblOBValues(global::System.Int32 pkId, global::System.DateTime startDate, global::System.DateTime endDate, global::System.Decimal compValue, global::System.Boolean isPercent, global::System.Boolean isHoliday, global::System.String dayStart)
        {
            tblOBValues tblOBValues = new tblOBValues();
            tblOBValues.pkId = pkId;
            tblOBValues.startDate = startDate;
            tblOBValues.endDate = endDate;
            tblOBValues.compValue = compValue;
            tblOBValues.isPercent = isPercent;
            tblOBValues.isHoliday = isHoliday;
            tblOBValues.dayStart = dayStart;
            return tblOBValues;
        }
        private global::System.Int32 _pkId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // The equality guard skips notification when the same key is assigned again, so
                // reassigning an unchanged key on a tracked entity never reaches the change
                // tracker, which rejects key changes on attached entities.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.DateTime _startDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime startDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                // Unlike the key, this setter reports a change even when the new date equals the
                // old one, so assigning the same value still marks the property as modified.
                ReportPropertyChanging("startDate");
                _startDate = StructuralObject.SetValidValue(value, "startDate");
                ReportPropertyChanged("startDate");
            }
        }
        private global::System.DateTime _endDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime endDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                ReportPropertyChanging("endDate");
                _endDate = StructuralObject.SetValidValue(value, "endDate");
                ReportPropertyChanged("endDate");
            }
        }
        private global::System.Decimal _compValue;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal compValue
        {
            get
            {
                return _compValue;
            }
            set
            {
                ReportPropertyChanging("compValue");
                _compValue = StructuralObject.SetValidValue(value, "compValue");
                ReportPropertyChanged("compValue");
            }
        }
        private global::System.Boolean _isPercent;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean isPercent
        {
            get
            {
                return _isPercent;
            }
            set
            {
                ReportPropertyChanging("isPercent");
                _isPercent = StructuralObject.SetValidValue(value, "isPercent");
                ReportPropertyChanged("isPercent");
            }
        }
        private global::System.Boolean _isHoliday;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean isHoliday
        {
            get
            {
                return _isHoliday;
            }
            set
            {
                ReportPropertyChanging("isHoliday");
                _isHoliday = StructuralObject.SetValidValue(value, "isHoliday");
                ReportPropertyChanged("isHoliday");
            }
        }
        private global::System.String _description;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String description
        {
            get
            {
                return _description;
            }
            set
            {
                ReportPropertyChanging("description");
                // Passing true lets null through, matching IsNullable=true in the mapping above.
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }
        private global::System.String _dayStart;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String dayStart
        {
            get
            {
                return _dayStart;
            }
            set
            {
                ReportPropertyChanging("dayStart");
                // Passing false makes SetValidValue throw a ConstraintException for null, so a
                // missing dayStart fails here rather than at save time.
                _dayStart = StructuralObject.SetValidValue(value, false, "dayStart");
                ReportPropertyChanged("dayStart");
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore stop XML and SOAP serializers from following the relationship,
        /// while DataMember still lets the data-contract serializer carry it.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblOBValues_tblUnionDealOBType", "tblUnionDealOBType")]
        public tblUnionDealOBType tblUnionDealOBType
        {
            get
            {
                // The value comes from the relationship manager, not a field, and is null until
                // the related row is loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblOBValues_tblUnionDealOBType", "tblUnionDealOBType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblOBValues_tblUnionDealOBType", "tblUnionDealOBType").Value = value;
            }
        }

        /// <summary>
        /// Exposes the reference object itself so callers can load it or read and set its EntityKey
        /// without loading the row.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUnionDealOBType> tblUnionDealOBTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblOBValues_tblUnionDealOBType", "tblUnionDealOBType");
            }
            set
            {
                // A null assignment is ignored and the current reference stays. A non-null one,
                // such as the one data-contract deserialization sets, is initialized into this
                // entity's relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblOBValues_tblUnionDealOBType", "tblUnionDealOBType", value);
                }
            }
        }
    }
}
