/*
 * Each instance is keyed by pkId, holds fkCompanyId, fkAbsenceId and vismaAbsenceCode, and reaches
 * the related tblAbsence and tblCompany through navigation properties resolved by the entity's
 * RelationshipManager. Scalar setters report the change, validate it with
 * StructuralObject.SetValidValue and report it again, so an attached ObjectContext records each
 * edit; the key setter does this only when the value differs. Each navigation comes in two forms:
 * one reads or writes the related entity through EntityReference.Value, and the other exposes the
 * EntityReference itself, for example to call Load. The association and role strings must match
 * the IxnerixModel definitions exactly, or the lookups fail at run time.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Maps one company's absence type to the code the payroll system uses for it. The attributes
    /// tie the class to the "tblVismaAbsenceMap" entity in the IxnerixModel conceptual model, so
    /// renaming the class or its properties breaks the mapping unless the model changes too.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblVismaAbsenceMap")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class tblVismaAbsenceMap : EntityObject
    {
        /// <summary>
        /// Create a new tblVismaAbsenceMap object.
        /// </summary>
        public static tblVismaAbsenceMap CreatetblVismaAbsenceMap(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkAbsenceId, global::System.String vismaAbsenceCode)
        {
            // Only scalar values are set, through the setters, so null strings are rejected with a
            // ConstraintException. The tblAbsence and tblCompany navigations stay empty until they
            // are assigned or loaded.
            tblVismaAbsenceMap tblVismaAbsenceMap = new tblVismaAbsenceMap();
            // With pkId 0 nothing is reported, since the field already defaults to 0 and the
            // setter skips equal values.
            tblVismaAbsenceMap.pkId = pkId;
            tblVismaAbsenceMap.fkCompanyId = fkCompanyId;
            tblVismaAbsenceMap.fkAbsenceId = fkAbsenceId;
            tblVismaAbsenceMap.vismaAbsenceCode = vismaAbsenceCode;
            return tblVismaAbsenceMap;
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
                // Because of the equality check, writing back the same key raises no notifications
                // and leaves tracking untouched; only a different value reaches
                // ReportPropertyChanging.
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
                // Passing false makes this a required string: null throws a ConstraintException
                // and the old value is kept.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkAbsenceId
        {
            get
            {
                return _fkAbsenceId;
            }
            set
            {
                ReportPropertyChanging("fkAbsenceId");
                // Value types pass through SetValidValue unchanged; an instance created with new
                // holds 0 here until assigned.
                _fkAbsenceId = StructuralObject.SetValidValue(value, "fkAbsenceId");
                ReportPropertyChanged("fkAbsenceId");
            }
        }
        private global::System.Int32 _fkAbsenceId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String vismaAbsenceCode
        {
            get
            {
                return _vismaAbsenceCode;
            }
            set
            {
                ReportPropertyChanging("vismaAbsenceCode");
                // Required like fkCompanyId: null is rejected, and any other string is stored as
                // given.
                _vismaAbsenceCode = StructuralObject.SetValidValue(value, false, "vismaAbsenceCode");
                ReportPropertyChanged("vismaAbsenceCode");
            }
        }
        private global::System.String _vismaAbsenceCode;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related tblAbsence out of XML and SOAP output.
        /// DataMember keeps it in data contract serialization, where IsReference on the class lets
        /// back-references be written without looping.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblAbsence")]
        public tblAbsence tblAbsence
        {
            get
            {
                // The association name FK_tblVismaAbsenceMap_tblVismaAbsenceMap and the role
                // tblAbsence must match the attribute above and the model. Value is null when the
                // reference holds no entity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblAbsence").Value;
            }
            // Setting Value replaces the related entity, and setting null removes the
            // relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblAbsence").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblAbsence> tblAbsenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblAbsence");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null one is handed to InitializeRelatedReference, which adopts a reference
                // created outside the manager, as when a serialized entity is rebuilt.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblAbsence>("IxnerixModel.FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblAbsence", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaAbsenceMap_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // This follows the same pattern as tblAbsence, through the
                // FK_tblVismaAbsenceMap_tblCompany association with role tblCompany.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaAbsenceMap_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaAbsenceMap_tblCompany", "tblCompany").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaAbsenceMap_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblVismaAbsenceMap_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }
}
