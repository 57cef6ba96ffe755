/*
 * Maps tblPaXmlAbsenceMap, which pairs a company and an absence with a paXmlAbsenceCode string, as
 * a change-tracked Entity Framework entity. Besides the navigation pairs to tblAbsence and
 * tblCompany, it stores fkCompanyId and fkAbsenceId as ordinary scalar columns, so the foreign key
 * values can be read without a relationship lookup. Every column is non-nullable, so the factory
 * takes all four values, and the string columns reject null through SetValidValue.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// IsReference=true lets a company or absence shared by many map rows be serialized only once
    /// in a data-contract graph.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblPaXmlAbsenceMap")]
    public class tblPaXmlAbsenceMap : EntityObject
    {
        /// <summary>
        /// Each assignment runs through its setter, so a null fkCompanyId or paXmlAbsenceCode
        /// throws before the object is returned.
        /// </summary>
        public static tblPaXmlAbsenceMap CreatetblPaXmlAbsenceMap(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkAbsenceId, global::System.String paXmlAbsenceCode)
        {
            tblPaXmlAbsenceMap tblPaXmlAbsenceMap = new tblPaXmlAbsenceMap();
            tblPaXmlAbsenceMap.pkId = pkId;
            tblPaXmlAbsenceMap.fkCompanyId = fkCompanyId;
            tblPaXmlAbsenceMap.fkAbsenceId = fkAbsenceId;
            tblPaXmlAbsenceMap.paXmlAbsenceCode = paXmlAbsenceCode;
            return tblPaXmlAbsenceMap;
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
                // Equal keys skip notification. A different key goes through the tracker, which
                // allows the change only while the entity is not attached.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        /// <summary>
        /// Set independently of tblCompanyReference, since nothing in this class copies one into
        /// the other.
        /// </summary>
        private global::System.String _fkCompanyId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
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
        /// <summary>
        /// Scalar absence id, likewise set separately from tblAbsenceReference.
        /// </summary>
        private global::System.Int32 _fkAbsenceId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 fkAbsenceId
        {
            get
            {
                return _fkAbsenceId;
            }
            set
            {
                ReportPropertyChanging("fkAbsenceId");
                _fkAbsenceId = StructuralObject.SetValidValue(value, "fkAbsenceId");
                ReportPropertyChanged("fkAbsenceId");
            }
        }
        private global::System.String _paXmlAbsenceCode;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String paXmlAbsenceCode
        {
            get
            {
                return _paXmlAbsenceCode;
            }
            set
            {
                ReportPropertyChanging("paXmlAbsenceCode");
                // Required text, so null throws here rather than at save time.
                _paXmlAbsenceCode = StructuralObject.SetValidValue(value, false, "paXmlAbsenceCode");
                ReportPropertyChanged("paXmlAbsenceCode");
            }
        }

        /// <summary>
        /// The related tblAbsence, reached through the relationship named
        /// FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap with tblAbsence as the target role. It is null
        /// until that row is loaded or attached.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblAbsence")]
        public tblAbsence tblAbsence
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblAbsence").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblAbsence").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblAbsence> tblAbsenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblAbsence");
            }
            set
            {
                // Null assignments are dropped and the existing reference stays. Non-null ones are
                // initialized into the manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblAbsence>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblAbsence", value);
                }
            }
        }


        /// <summary>
        /// The related tblCompany via FK_tblPaXmlAbsenceMap_tblCompany. XmlIgnore and SoapIgnore
        /// limit XML and SOAP output to the scalar columns.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlAbsenceMap_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblCompany", "tblCompany").Value = value;
            }
        }

        /// <summary>
        /// Exposes the company reference so callers can call Load or read its EntityKey.
        /// Browsable(false) hides it from designers.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblCompany", "tblCompany");
            }
            set
            {
                // As with tblAbsenceReference, null leaves the current reference untouched.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblCompany", "tblCompany", value);
                }
            }
        }
    }
}
