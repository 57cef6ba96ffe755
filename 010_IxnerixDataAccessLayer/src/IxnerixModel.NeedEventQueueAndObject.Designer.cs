using System.Data.Objects.DataClasses;

namespace Ixnerix.DataAccessLayer
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblNeedEventQueue")]
    public partial class tblNeedEventQueue : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblNeedEventQueue object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkEventId">Initial value of the fkEventId property.</param>
        /// <param name="fkEventTypeId">Initial value of the fkEventTypeId property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="createdDateTime">Initial value of the createdDateTime property.</param>
        /// <param name="booked">Initial value of the booked property.</param>
        /// <param name="needDateStart">Initial value of the needDateStart property.</param>
        public static tblNeedEventQueue CreatetblNeedEventQueue(int pkId, string fkEventId, string fkEventTypeId, string fkUserId, global::System.DateTime createdDateTime, bool booked, global::System.DateTime needDateStart)
        {
            tblNeedEventQueue tblNeedEventQueue = new tblNeedEventQueue();
            tblNeedEventQueue.pkId = pkId;
            tblNeedEventQueue.fkEventId = fkEventId;
            tblNeedEventQueue.fkEventTypeId = fkEventTypeId;
            tblNeedEventQueue.fkUserId = fkUserId;
            tblNeedEventQueue.createdDateTime = createdDateTime;
            tblNeedEventQueue.booked = booked;
            tblNeedEventQueue.needDateStart = needDateStart;
            return tblNeedEventQueue;
        }

        #endregion
        #region Scalar Properties
        #region pkId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    this.ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;

        #endregion
    
        #region fkEventId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkEventId
        {
            get
            {
                return _fkEventId;
            }
            set
            {
                this.ReportPropertyChanging("fkEventId");
                _fkEventId = StructuralObject.SetValidValue(value, false, "fkEventId");
                this.ReportPropertyChanged("fkEventId");
            }
        }
        private string _fkEventId;

        #endregion
    
        #region fkEventTypeId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkEventTypeId
        {
            get
            {
                return _fkEventTypeId;
            }
            set
            {
                this.ReportPropertyChanging("fkEventTypeId");
                _fkEventTypeId = StructuralObject.SetValidValue(value, false, "fkEventTypeId");
                this.ReportPropertyChanged("fkEventTypeId");
            }
        }
        private string _fkEventTypeId;

        #endregion
    
        #region fkUserId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                this.ReportPropertyChanging("fkUserId");
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                this.ReportPropertyChanged("fkUserId");
            }
        }
        private string _fkUserId;

        #endregion
    
        #region createdDateTime

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime createdDateTime
        {
            get
            {
                return _createdDateTime;
            }
            set
            {
                this.ReportPropertyChanging("createdDateTime");
                _createdDateTime = StructuralObject.SetValidValue(value, "createdDateTime");
                this.ReportPropertyChanged("createdDateTime");
            }
        }
        private global::System.DateTime _createdDateTime;

        #endregion
    
        #region booked

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool booked
        {
            get
            {
                return _booked;
            }
            set
            {
                this.ReportPropertyChanging("booked");
                _booked = StructuralObject.SetValidValue(value, "booked");
                this.ReportPropertyChanged("booked");
            }
        }
        private bool _booked;

        #endregion
    
        #region fkBookerId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkBookerId
        {
            get
            {
                return _fkBookerId;
            }
            set
            {
                this.ReportPropertyChanging("fkBookerId");
                _fkBookerId = StructuralObject.SetValidValue(value, true, "fkBookerId");
                this.ReportPropertyChanged("fkBookerId");
            }
        }
        private string _fkBookerId;

        #endregion
    
        #region bookedDateTime

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> bookedDateTime
        {
            get
            {
                return _bookedDateTime;
            }
            set
            {
                this.ReportPropertyChanging("bookedDateTime");
                _bookedDateTime = StructuralObject.SetValidValue(value, "bookedDateTime");
                this.ReportPropertyChanged("bookedDateTime");
            }
        }
        private global::System.Nullable<global::System.DateTime> _bookedDateTime;

        #endregion
    
        #region fkBookedEventId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkBookedEventId
        {
            get
            {
                return _fkBookedEventId;
            }
            set
            {
                this.ReportPropertyChanging("fkBookedEventId");
                _fkBookedEventId = StructuralObject.SetValidValue(value, true, "fkBookedEventId");
                this.ReportPropertyChanged("fkBookedEventId");
            }
        }
        private string _fkBookedEventId;

        #endregion
    
        #region needDateStart

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime needDateStart
        {
            get
            {
                return _needDateStart;
            }
            set
            {
                this.ReportPropertyChanging("needDateStart");
                _needDateStart = StructuralObject.SetValidValue(value, "needDateStart");
                this.ReportPropertyChanged("needDateStart");
            }
        }
        private global::System.DateTime _needDateStart;

        #endregion
    
        #region fkSchemaId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkSchemaId
        {
            get
            {
                return _fkSchemaId;
            }
            set
            {
                this.ReportPropertyChanging("fkSchemaId");
                _fkSchemaId = StructuralObject.SetValidValue(value, true, "fkSchemaId");
                this.ReportPropertyChanged("fkSchemaId");
            }
        }
        private string _fkSchemaId;

        #endregion

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblEvent", "tblEvent")]
        public tblEvent tblEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent", "tblEvent").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent", "tblEvent").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblEvent> tblEventReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent", "tblEvent", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblEventType", "tblEventType")]
        public tblEventType tblEventType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblNeedEventQueue_tblEventType", "tblEventType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblNeedEventQueue_tblEventType", "tblEventType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblEventType> tblEventTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblNeedEventQueue_tblEventType", "tblEventType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventType>("IxnerixModel.FK_tblNeedEventQueue_tblEventType", "tblEventType", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblUsers1", "tblUsers")]
        public tblUsers tblUsers1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers1", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers1", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsers1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers1", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblNeedEventQueue_tblUsers1", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblEvent1", "tblEvent")]
        public tblEvent tblEvent1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent1", "tblEvent").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent1", "tblEvent").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblEvent> tblEvent1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent1", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblNeedEventQueue_tblEvent1", "tblEvent", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblObject")]
    public partial class tblObject : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblObject object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="objectName">Initial value of the objectName property.</param>
        /// <param name="description">Initial value of the description property.</param>
        /// <param name="active">Initial value of the active property.</param>
        public static tblObject CreatetblObject(global::System.String pkId, global::System.String objectName, global::System.String description, global::System.Boolean active)
        {
            tblObject tblObject = new tblObject();
            tblObject.pkId = pkId;
            tblObject.objectName = objectName;
            tblObject.description = description;
            tblObject.active = active;
            return tblObject;
        }

        #endregion
        #region Scalar Properties
        #region pkId

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;

        #endregion
    
        #region objectName

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String objectName
        {
            get
            {
                return _objectName;
            }
            set
            {
                this.ReportPropertyChanging("objectName");
                _objectName = StructuralObject.SetValidValue(value, false, "objectName");
                this.ReportPropertyChanged("objectName");
            }
        }
        private global::System.String _objectName;

        #endregion
    
        #region identificationValue

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String identificationValue
        {
            get
            {
                return _identificationValue;
            }
            set
            {
                this.ReportPropertyChanging("identificationValue");
                _identificationValue = StructuralObject.SetValidValue(value, true, "identificationValue");
                this.ReportPropertyChanged("identificationValue");
            }
        }
        private global::System.String _identificationValue;

        #endregion
    
        #region description

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String description
        {
            get
            {
                return _description;
            }
            set
            {
                this.ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, false, "description");
                this.ReportPropertyChanged("description");
            }
        }
        private global::System.String _description;

        #endregion
    
        #region comment

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String comment
        {
            get
            {
                return _comment;
            }
            set
            {
                this.ReportPropertyChanging("comment");
                _comment = StructuralObject.SetValidValue(value, true, "comment");
                this.ReportPropertyChanged("comment");
            }
        }
        private global::System.String _comment;

        #endregion
    
        #region extraInformation

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String extraInformation
        {
            get
            {
                return _extraInformation;
            }
            set
            {
                this.ReportPropertyChanging("extraInformation");
                _extraInformation = StructuralObject.SetValidValue(value, true, "extraInformation");
                this.ReportPropertyChanged("extraInformation");
            }
        }
        private global::System.String _extraInformation;

        #endregion
    
        #region active

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean active
        {
            get
            {
                return _active;
            }
            set
            {
                this.ReportPropertyChanging("active");
                _active = StructuralObject.SetValidValue(value, "active");
                this.ReportPropertyChanged("active");
            }
        }
        private global::System.Boolean _active;

        #endregion
    
        #region cellPhone

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String cellPhone
        {
            get
            {
                return _cellPhone;
            }
            set
            {
                this.ReportPropertyChanging("cellPhone");
                _cellPhone = StructuralObject.SetValidValue(value, true, "cellPhone");
                this.ReportPropertyChanged("cellPhone");
            }
        }
        private global::System.String _cellPhone;

        #endregion
    
        #region identificationNumber

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String identificationNumber
        {
            get
            {
                return _identificationNumber;
            }
            set
            {
                this.ReportPropertyChanging("identificationNumber");
                _identificationNumber = StructuralObject.SetValidValue(value, true, "identificationNumber");
                this.ReportPropertyChanged("identificationNumber");
            }
        }
        private global::System.String _identificationNumber;

        #endregion

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObject_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblObject_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblObject_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblObject_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblObject_tblCompany", "tblCompany", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObject_tblObjectGroup", "tblObjectGroup")]
        public tblObjectGroup tblObjectGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObject_tblObjectGroup", "tblObjectGroup").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObject_tblObjectGroup", "tblObjectGroup").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblObjectGroup> tblObjectGroupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObject_tblObjectGroup", "tblObjectGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObject_tblObjectGroup", "tblObjectGroup", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObject_tblObjectType", "tblObjectType")]
        public tblObjectType tblObjectType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectType>("IxnerixModel.FK_tblObject_tblObjectType", "tblObjectType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectType>("IxnerixModel.FK_tblObject_tblObjectType", "tblObjectType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblObjectType> tblObjectTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectType>("IxnerixModel.FK_tblObject_tblObjectType", "tblObjectType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblObjectType>("IxnerixModel.FK_tblObject_tblObjectType", "tblObjectType", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblObject", "tblEvent")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblEvent> tblEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblObject", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblObject", "tblEvent", value);
                }
            }
        }

        #endregion
        #region ForeignKey Properties
    
        /// <summary>
        /// Gets or Sets FkCompanyId Value
        /// </summary>
        public string FkCompanyId
        {
            get { return (tblCompany == null) ? ((tblCompanyReference.EntityKey == null) ? null : tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString()) : tblCompany.pkId; }
            set { }
        }
    
        /// <summary>
        /// Gets or Sets FkObjectGroup Value
        /// </summary>
        public string FkObjectGroup
        {
            get { return (tblObjectGroup == null) ? ((tblObjectGroupReference.EntityKey == null) ? null : tblObjectGroupReference.EntityKey.EntityKeyValues[0].Value.ToString()) : tblObjectGroup.pkId; }
            set { }
        }

        #endregion
    }

    #endregion
}
