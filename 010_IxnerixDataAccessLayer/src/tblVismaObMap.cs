/*
 * Keyed by pkId, this tracked Entity Framework entity ties fkCompanyId and an obName string to the
 * integer vismaObCode, with a single navigation to tblCompany. Scalar setters wrap a SetValidValue
 * check in changing and changed notifications, and the key setter does so only when the value
 * differs. The navigation is resolved through the entity's RelationshipManager by the
 * FK_tblVismaObMap_tblCompany association name.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// IsReference = true lets data contract serialization write the entity and its tblCompany
    /// back-reference without duplicating either.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblVismaObMap")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class tblVismaObMap : EntityObject
    {
        /// <summary>
        /// Create a new tblVismaObMap object.
        /// </summary>
        public static tblVismaObMap CreatetblVismaObMap(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.String obName, global::System.Int32 vismaObCode)
        {
            // Because the factory sets through the setters, a null fkCompanyId or obName throws a
            // ConstraintException. vismaObCode is an int, so any value, 0 included, is accepted.
            tblVismaObMap tblVismaObMap = new tblVismaObMap();
            tblVismaObMap.pkId = pkId;
            tblVismaObMap.fkCompanyId = fkCompanyId;
            tblVismaObMap.obName = obName;
            tblVismaObMap.vismaObCode = vismaObCode;
            return tblVismaObMap;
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
                // Equal keys are skipped, so the factory's pkId of 0 on a new instance raises no
                // notifications.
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
                // Passing false makes obName required: null is rejected and the previous name is
                // kept.
                _obName = StructuralObject.SetValidValue(value, false, "obName");
                ReportPropertyChanged("obName");
            }
        }
        private global::System.String _obName;
    
        /// <summary>
        /// Unlike the string codes on tblVismaAbsenceMap and tblVismaEventClassTypeMap, this code
        /// is an int, so it cannot be null and needs no validation beyond its type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 vismaObCode
        {
            get
            {
                return _vismaObCode;
            }
            set
            {
                ReportPropertyChanging("vismaObCode");
                _vismaObCode = StructuralObject.SetValidValue(value, "vismaObCode");
                ReportPropertyChanged("vismaObCode");
            }
        }
        private global::System.Int32 _vismaObCode;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Excluded from XML and SOAP output but included in data contract output. Its Value is
        /// null when the reference holds no tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaObMap_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaObMap_tblCompany", "tblCompany").Value;
            }
            // Assigning an entity replaces the related company, and assigning null removes the
            // relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaObMap_tblCompany", "tblCompany").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaObMap_tblCompany", "tblCompany");
            }
            set
            {
                // A null reference is ignored. A non-null one goes to InitializeRelatedReference,
                // which adopts an EntityReference created outside this entity, such as one rebuilt
                // by deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaObMap_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }
}
