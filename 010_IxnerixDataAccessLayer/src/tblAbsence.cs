/*
 * Maps one row of the IxnerixModel tblAbsence entity onto an Entity Framework EntityObject, so
 * that an ObjectContext can track, load and save it and WCF can send it. Each scalar setter wraps
 * the field store in ReportPropertyChanging and ReportPropertyChanged, which lets the change
 * tracker capture the old and new value. Each setter also passes the value through
 * StructuralObject.SetValidValue, which rejects null for strings marked non-nullable. The six
 * collection properties keep no fields of their own; they read and fill collections held by the
 * entity's RelationshipManager under a named association and role. CreatetblAbsence fills the
 * non-nullable columns, and the nullable ones stay null until they are set.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Entity for one absence type, kept in the IxnerixModel conceptual model. IsReference=true on
    /// the data contract keeps object identity during WCF serialization, so the back references
    /// from related collections do not loop forever.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblAbsence")]
    public class tblAbsence : EntityObject
    {
        /// <summary>
        /// Create a new tblAbsence object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="absenceName">Initial value of the absenceName property.</param>
        /// <param name="isYearWorkHourAccountable">Initial value of the isYearWorkHourAccountable property.</param>
        /// <param name="hourCostFactor">Initial value of the hourCostFactor property.</param>
        /// <param name="userCanReport">Initial value of the userCanReport property.</param>
        /// <param name="hogiaCode">Initial value of the hogiaCode property.</param>
        /// <param name="personecCode">Initial value of the personecCode property.</param>
        public static tblAbsence CreatetblAbsence(int pkId, global::System.String absenceName, global::System.Boolean isYearWorkHourAccountable, global::System.Decimal hourCostFactor, global::System.Boolean userCanReport, global::System.Int32 hogiaCode, global::System.String personecCode)
        {
            // Sets the key first and then each non-nullable column. A null absenceName or
            // personecCode makes SetValidValue throw a ConstraintException before the object is
            // returned. description, paXMLCode and vismaCode are left null. The new object is not
            // attached to any context, so adding it to one is up to the caller.
            tblAbsence tblAbsence = new tblAbsence();
            tblAbsence.pkId = pkId;
            tblAbsence.absenceName = absenceName;
            tblAbsence.isYearWorkHourAccountable = isYearWorkHourAccountable;
            tblAbsence.hourCostFactor = hourCostFactor;
            tblAbsence.userCanReport = userCanReport;
            tblAbsence.hogiaCode = hogiaCode;
            tblAbsence.personecCode = personecCode;
            return tblAbsence;
        }
        #region Primitive Properties
        /// <summary>
        /// EntityKeyProperty=true makes pkId the identity the context uses to tell tracked entities
        /// apart, so two objects with the same pkId cannot both be attached to one context.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Only a real change is reported. EF rejects changes to a key property of an
                // attached entity, so skipping equal values lets the same key be assigned again
                // without an exception.
                if (_pkId != value)
                {
                    // ReportPropertyChanging has to run before the field changes so the tracker
                    // can record the old value; ReportPropertyChanged afterwards marks the
                    // property as modified.
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
        
        #endregion

        #region Primitive Properties
        /// <summary>
        /// absenceName is a required string. The factory must be given it, and an object built with
        /// new keeps a null name until this setter runs.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String absenceName
        {
            get
            {
                return _absenceName;
            }
            set
            {
                // Unlike pkId, this setter has no equality check, so assigning the current name
                // again still raises both notifications.
                ReportPropertyChanging("absenceName");
                // Passing false forbids null, so assigning null throws ConstraintException here
                // after ReportPropertyChanging has already fired.
                _absenceName = StructuralObject.SetValidValue(value, false, "absenceName");
                ReportPropertyChanged("absenceName");
            }
        }
        private global::System.String _absenceName;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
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
                // Passing true allows null, matching IsNullable=true on the attribute, so the
                // description can be cleared.
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }
        private global::System.String _description;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean isYearWorkHourAccountable
        {
            get
            {
                return _isYearWorkHourAccountable;
            }
            set
            {
                ReportPropertyChanging("isYearWorkHourAccountable");
                _isYearWorkHourAccountable = StructuralObject.SetValidValue(value, "isYearWorkHourAccountable");
                ReportPropertyChanged("isYearWorkHourAccountable");
            }
        }
        private global::System.Boolean _isYearWorkHourAccountable;

        /// <summary>
        /// SetValidValue does no range check on a decimal, so a zero or negative factor passes
        /// through unchanged.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal hourCostFactor
        {
            get
            {
                return _hourCostFactor;
            }
            set
            {
                ReportPropertyChanging("hourCostFactor");
                _hourCostFactor = StructuralObject.SetValidValue(value, "hourCostFactor");
                ReportPropertyChanged("hourCostFactor");
            }
        }
        private global::System.Decimal _hourCostFactor;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean userCanReport
        {
            get
            {
                return _userCanReport;
            }
            set
            {
                ReportPropertyChanging("userCanReport");
                _userCanReport = StructuralObject.SetValidValue(value, "userCanReport");
                ReportPropertyChanged("userCanReport");
            }
        }
        private global::System.Boolean _userCanReport;

        /// <summary>
        /// paXMLCode and vismaCode are nullable strings, so an absence can lack either code.
        /// hogiaCode is a required int and personecCode a required string, and both are factory
        /// arguments.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String paXMLCode
        {
            get
            {
                return _paXMLCode;
            }
            set
            {
                ReportPropertyChanging("paXMLCode");
                _paXMLCode = StructuralObject.SetValidValue(value, true, "paXMLCode");
                ReportPropertyChanged("paXMLCode");
            }
        }
        private global::System.String _paXMLCode;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String vismaCode
        {
            get
            {
                return _vismaCode;
            }
            set
            {
                ReportPropertyChanging("vismaCode");
                _vismaCode = StructuralObject.SetValidValue(value, true, "vismaCode");
                ReportPropertyChanged("vismaCode");
            }
        }
        private global::System.String _vismaCode;

        /// <summary>
        /// Because this is a non-nullable int, an object built with new rather than through the
        /// factory has hogiaCode 0 until it is set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 hogiaCode
        {
            get
            {
                return _hogiaCode;
            }
            set
            {
                ReportPropertyChanging("hogiaCode");
                _hogiaCode = StructuralObject.SetValidValue(value, "hogiaCode");
                ReportPropertyChanged("hogiaCode");
            }
        }
        private global::System.Int32 _hogiaCode;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String personecCode
        {
            get
            {
                return _personecCode;
            }
            set
            {
                ReportPropertyChanging("personecCode");
                // Passing false makes a null personecCode throw ConstraintException, the same rule
                // as absenceName.
                _personecCode = StructuralObject.SetValidValue(value, false, "personecCode");
                ReportPropertyChanged("personecCode");
            }
        }
        private global::System.String _personecCode;

        #endregion

        #region Navigation Properties
        /// <summary>
        /// XmlIgnore and SoapIgnore keep XmlSerializer and SOAP formatting from walking into
        /// related rows, while DataMember still sends the collection in WCF data contracts.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAbsence_tblAbsence", "tblEventAbsence")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblEventAbsence> tblEventAbsence
        {
            get
            {
                // GetRelatedCollection returns the collection the RelationshipManager holds for
                // this association and role, so repeated reads on one entity see the same
                // collection. The association name and role here must match the setter and the
                // model.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventAbsence>("IxnerixModel.FK_tblEventAbsence_tblAbsence", "tblEventAbsence");
            }
            set
            {
                // A null value is ignored, so a deserializer that writes null leaves the current
                // collection in place. A non-null value is handed to InitializeRelatedCollection,
                // which makes it this entity's collection for the role.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventAbsence>("IxnerixModel.FK_tblEventAbsence_tblAbsence", "tblEventAbsence", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblAbsence", "tblTimeReportEvent")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblTimeReportEvent> tblTimeReportEvent
        {
            get
            {
                // This uses the same pattern as tblEventAbsence, keyed by the
                // FK_tblTimeReportEvent_tblAbsence association and the tblTimeReportEvent role.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblAbsence", "tblTimeReportEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblAbsence", "tblTimeReportEvent", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblHogiaAbsenceMap")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblHogiaAbsenceMap> tblHogiaAbsenceMap
        {
            get
            {
                // If the relationship string is changed in one accessor but not the other, the
                // getter and setter would address different ends, so edit both together.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHogiaAbsenceMap>("IxnerixModel.FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblHogiaAbsenceMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHogiaAbsenceMap>("IxnerixModel.FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblHogiaAbsenceMap", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblPaXmlAbsenceMap")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblPaXmlAbsenceMap> tblPaXmlAbsenceMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPaXmlAbsenceMap>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblPaXmlAbsenceMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPaXmlAbsenceMap>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblPaXmlAbsenceMap", "tblPaXmlAbsenceMap", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblVismaAbsenceMap")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblVismaAbsenceMap> tblVismaAbsenceMap
        {
            get
            {
                // This collection follows the same get and initialize pattern under the
                // FK_tblVismaAbsenceMap_tblVismaAbsenceMap association.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblVismaAbsenceMap>("IxnerixModel.FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblVismaAbsenceMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblVismaAbsenceMap>("IxnerixModel.FK_tblVismaAbsenceMap_tblVismaAbsenceMap", "tblVismaAbsenceMap", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblPersonecAbsenceMap_tblAbsence", "tblPersonecAbsenceMap")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblPersonecAbsenceMap> tblPersonecAbsenceMap
        {
            get
            {
                // Adding a tblPersonecAbsenceMap here also relates that map back to this absence,
                // because both ends share one relationship in the RelationshipManager.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPersonecAbsenceMap>("IxnerixModel.FK_tblPersonecAbsenceMap_tblAbsence", "tblPersonecAbsenceMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPersonecAbsenceMap>("IxnerixModel.FK_tblPersonecAbsenceMap_tblAbsence", "tblPersonecAbsenceMap", value);
                }
            }
        }

        #endregion

    }
}
