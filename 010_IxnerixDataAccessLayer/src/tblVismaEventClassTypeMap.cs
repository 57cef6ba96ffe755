/*
 * Keyed by pkId, this tracked Entity Framework entity pairs fkCompanyId and fkEventClassTypeId
 * with the string vismaEventClassTypeCode, and reaches the matching tblCompany and
 * tblEventClassType through navigation properties. The layout repeats tblVismaAbsenceMap. Scalar
 * setters wrap a SetValidValue check in changing and changed notifications for the change tracker,
 * and the key setter acts only on a different value. Each navigation has one property for the
 * related entity and one for its EntityReference, and its relationship strings name the
 * FK_tblVismaEventClassTypeMap associations, which must stay in step with the model.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Binds the class to the tblVismaEventClassTypeMap entity type in IxnerixModel. Serializable
    /// and DataContract with IsReference = true let both binary and data contract serializers
    /// handle it, and the data contract serializer keeps shared references as references.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblVismaEventClassTypeMap")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class tblVismaEventClassTypeMap : EntityObject
    {
        /// <summary>
        /// Create a new tblVismaEventClassTypeMap object.
        /// </summary>
        public static tblVismaEventClassTypeMap CreatetblVismaEventClassTypeMap(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkEventClassTypeId, global::System.String vismaEventClassTypeCode)
        {
            // The factory sets the four required scalars through their setters, so a null
            // fkCompanyId or vismaEventClassTypeCode throws a ConstraintException and the partly
            // filled object is never returned.
            tblVismaEventClassTypeMap tblVismaEventClassTypeMap = new tblVismaEventClassTypeMap();
            tblVismaEventClassTypeMap.pkId = pkId;
            tblVismaEventClassTypeMap.fkCompanyId = fkCompanyId;
            tblVismaEventClassTypeMap.fkEventClassTypeId = fkEventClassTypeId;
            tblVismaEventClassTypeMap.vismaEventClassTypeCode = vismaEventClassTypeCode;
            return tblVismaEventClassTypeMap;
        }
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
                // Skipping equal values means that calling CreatetblVismaEventClassTypeMap with
                // pkId 0 raises no notifications for the key, since the field already holds 0.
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
                // Passing false declares the string non-nullable, so null throws before
                // _fkCompanyId is overwritten.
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
                // An int needs no null check; SetValidValue returns it unchanged, so any value, 0
                // and negatives included, is stored.
                _fkEventClassTypeId = StructuralObject.SetValidValue(value, "fkEventClassTypeId");
                ReportPropertyChanged("fkEventClassTypeId");
            }
        }
        private global::System.Int32 _fkEventClassTypeId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String vismaEventClassTypeCode
        {
            get
            {
                return _vismaEventClassTypeCode;
            }
            set
            {
                ReportPropertyChanging("vismaEventClassTypeCode");
                _vismaEventClassTypeCode = StructuralObject.SetValidValue(value, false, "vismaEventClassTypeCode");
                ReportPropertyChanged("vismaEventClassTypeCode");
            }
        }
        private global::System.String _vismaEventClassTypeCode;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The ignore attributes keep the related tblCompany out of XML and SOAP serialization,
        /// while DataMember includes it in data contract serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaEventClassTypeMap_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Resolves the EntityReference for role tblCompany of
                // FK_tblVismaEventClassTypeMap_tblCompany and returns its Value, which is null
                // when the reference holds no entity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblCompany", "tblCompany").Value;
            }
            // Writes go to the same reference: an entity replaces the current one, and null
            // removes the relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblCompany", "tblCompany").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblCompany", "tblCompany");
            }
            set
            {
                // Null is ignored here. Only a non-null EntityReference is passed to
                // InitializeRelatedReference, which adopts a reference built outside the
                // relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblCompany", "tblCompany", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaEventClassTypeMap_tblEventClassType", "tblEventClassType")]
        public tblEventClassType tblEventClassType
        {
            get
            {
                // The same lookup as tblCompany, through the
                // FK_tblVismaEventClassTypeMap_tblEventClassType association with role
                // tblEventClassType.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblEventClassType", "tblEventClassType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblEventClassType", "tblEventClassType").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEventClassType> tblEventClassTypeReference
        {
            get
            {
                // Returning the EntityReference itself lets callers call Load or check IsLoaded
                // without going through Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblEventClassType", "tblEventClassType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventClassType>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblEventClassType", "tblEventClassType", value);
                }
            }
        }

        #endregion
    }
}
