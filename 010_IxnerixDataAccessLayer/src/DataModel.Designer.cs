using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    #region Contexts
    #endregion

    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblRequestCode")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblRequestCode : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblRequestCode object.
        /// </summary>
        /// <param name="currentNumber">Initial value of the currentNumber property.</param>
        /// <param name="currentLetter">Initial value of the currentLetter property.</param>
        /// <param name="createDate">Initial value of the createDate property.</param>
        public static tblRequestCode CreatetblRequestCode(global::System.Int32 currentNumber, global::System.String currentLetter, global::System.DateTime createDate)
        {
            tblRequestCode tblRequestCode = new tblRequestCode();
            tblRequestCode.currentNumber = currentNumber;
            tblRequestCode.currentLetter = currentLetter;
            tblRequestCode.createDate = createDate;
            return tblRequestCode;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 currentNumber
        {
            get
            {
                return _currentNumber;
            }
            set
            {
                if (_currentNumber != value)
                {
                    OncurrentNumberChanging(value);
                    ReportPropertyChanging("currentNumber");
                    _currentNumber = StructuralObject.SetValidValue(value, "currentNumber");
                    ReportPropertyChanged("currentNumber");
                    OncurrentNumberChanged();
                }
            }
        }
        private global::System.Int32 _currentNumber;
        partial void OncurrentNumberChanging(global::System.Int32 value);
        partial void OncurrentNumberChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String currentLetter
        {
            get
            {
                return _currentLetter;
            }
            set
            {
                if (_currentLetter != value)
                {
                    OncurrentLetterChanging(value);
                    ReportPropertyChanging("currentLetter");
                    _currentLetter = StructuralObject.SetValidValue(value, false, "currentLetter");
                    ReportPropertyChanged("currentLetter");
                    OncurrentLetterChanged();
                }
            }
        }
        private global::System.String _currentLetter;
        partial void OncurrentLetterChanging(global::System.String value);
        partial void OncurrentLetterChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createDate
        {
            get
            {
                return _createDate;
            }
            set
            {
                if (_createDate != value)
                {
                    OncreateDateChanging(value);
                    ReportPropertyChanging("createDate");
                    _createDate = StructuralObject.SetValidValue(value, "createDate");
                    ReportPropertyChanged("createDate");
                    OncreateDateChanged();
                }
            }
        }
        private global::System.DateTime _createDate;
        partial void OncreateDateChanging(global::System.DateTime value);
        partial void OncreateDateChanged();

        #endregion

    
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblRequestEventMapping")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblRequestEventMapping : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblRequestEventMapping object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="requestCode">Initial value of the requestCode property.</param>
        /// <param name="booked">Initial value of the booked property.</param>
        public static tblRequestEventMapping CreatetblRequestEventMapping(global::System.String pkId, global::System.String requestCode, global::System.Boolean booked)
        {
            tblRequestEventMapping tblRequestEventMapping = new tblRequestEventMapping();
            tblRequestEventMapping.pkId = pkId;
            tblRequestEventMapping.requestCode = requestCode;
            tblRequestEventMapping.booked = booked;
            return tblRequestEventMapping;
        }
        #endregion
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String requestCode
        {
            get
            {
                return _requestCode;
            }
            set
            {
                OnrequestCodeChanging(value);
                ReportPropertyChanging("requestCode");
                _requestCode = StructuralObject.SetValidValue(value, false, "requestCode");
                ReportPropertyChanged("requestCode");
                OnrequestCodeChanged();
            }
        }
        private global::System.String _requestCode;
        partial void OnrequestCodeChanging(global::System.String value);
        partial void OnrequestCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean booked
        {
            get
            {
                return _booked;
            }
            set
            {
                OnbookedChanging(value);
                ReportPropertyChanging("booked");
                _booked = StructuralObject.SetValidValue(value, "booked");
                ReportPropertyChanged("booked");
                OnbookedChanged();
            }
        }
        private global::System.Boolean _booked;
        partial void OnbookedChanging(global::System.Boolean value);
        partial void OnbookedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> bookedDateTime
        {
            get
            {
                return _bookedDateTime;
            }
            set
            {
                OnbookedDateTimeChanging(value);
                ReportPropertyChanging("bookedDateTime");
                _bookedDateTime = StructuralObject.SetValidValue(value, "bookedDateTime");
                ReportPropertyChanged("bookedDateTime");
                OnbookedDateTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _bookedDateTime;
        partial void OnbookedDateTimeChanging(Nullable<global::System.DateTime> value);
        partial void OnbookedDateTimeChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRequestEventMapping_tblEvent", "tblEvent")]
        public tblEvent tblEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent", "tblEvent").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent", "tblEvent").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEvent> tblEventReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent", "tblEvent", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRequestEventMapping_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblRequestEventMapping_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblRequestEventMapping_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblRequestEventMapping_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblRequestEventMapping_tblUsers", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMappingType")]
        public tblRequestEventMappingType tblRequestEventMappingType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRequestEventMappingType>("IxnerixModel.FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMappingType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRequestEventMappingType>("IxnerixModel.FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMappingType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblRequestEventMappingType> tblRequestEventMappingTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRequestEventMappingType>("IxnerixModel.FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMappingType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblRequestEventMappingType>("IxnerixModel.FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMappingType", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRequestEventMapping_tblEvent1", "tblEvent")]
        public tblEvent tblEventTargetForSwap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent1", "tblEvent").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent1", "tblEvent").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEvent> tblEventTargetForSwapReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent1", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblRequestEventMapping_tblEvent1", "tblEvent", value);
                }
            }
        }

        #endregion

        #region Transient Properties

        public string FkUserId
        {
            get
            {
                if (this.tblUsers != null)
                    return this.tblUsers.pkId;

                if (this.tblUsersReference.EntityKey == null)
                    return null;

                return this.tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        public string FkEventId
        {
            get
            {
                if (this.tblEvent != null)
                    return this.tblEvent.pkId;

                if (this.tblEventReference.EntityKey == null)
                    return null;

                return this.tblEventReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        #endregion

        /// <summary>
        /// Key of the event that is the target of a swap.
        /// </summary>
        public string FkEventIdTargetForSwap
        {
            get
            {
                if (this.tblEventTargetForSwap != null)
                    return this.tblEventTargetForSwap.pkId;

                if (this.tblEventTargetForSwapReference.EntityKey == null)
                    return null;

                return this.tblEventTargetForSwapReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        public string FkRequestEventMappingType
        {
            get
            {
                if (this.tblRequestEventMappingType != null)
                    return this.tblRequestEventMappingType.pkId;

                if (this.tblRequestEventMappingTypeReference.EntityKey == null)
                    return null;

                return this.tblRequestEventMappingTypeReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblRequestEventMappingType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblRequestEventMappingType : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblRequestEventMappingType object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static tblRequestEventMappingType CreatetblRequestEventMappingType(global::System.String pkId, global::System.String name)
        {
            tblRequestEventMappingType tblRequestEventMappingType = new tblRequestEventMappingType();
            tblRequestEventMappingType.pkId = pkId;
            tblRequestEventMappingType.Name = name;
            return tblRequestEventMappingType;
        }
        #endregion
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMapping")]
        public EntityCollection<tblRequestEventMapping> tblRequestEventMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblRequestEventMappingType", "tblRequestEventMapping", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblReturnValue")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblReturnValue : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblReturnValue object.
        /// </summary>
        /// <param name="returnValue">Initial value of the returnValue property.</param>
        public static tblReturnValue CreatetblReturnValue(global::System.Int32 returnValue)
        {
            tblReturnValue tblReturnValue = new tblReturnValue();
            tblReturnValue.returnValue = returnValue;
            return tblReturnValue;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 returnValue
        {
            get
            {
                return _returnValue;
            }
            set
            {
                if (_returnValue != value)
                {
                    OnreturnValueChanging(value);
                    ReportPropertyChanging("returnValue");
                    _returnValue = StructuralObject.SetValidValue(value, "returnValue");
                    ReportPropertyChanged("returnValue");
                    OnreturnValueChanged();
                }
            }
        }
        private global::System.Int32 _returnValue;
        partial void OnreturnValueChanging(global::System.Int32 value);
        partial void OnreturnValueChanged();

        #endregion

    
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblRuleCostSchema")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblRuleCostSchema : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblRuleCostSchema object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="datetime">Initial value of the datetime property.</param>
        public static tblRuleCostSchema CreatetblRuleCostSchema(global::System.Int32 pkId, global::System.DateTime datetime)
        {
            tblRuleCostSchema tblRuleCostSchema = new tblRuleCostSchema();
            tblRuleCostSchema.pkId = pkId;
            tblRuleCostSchema.datetime = datetime;
            return tblRuleCostSchema;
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
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.Int32 _pkId;
        partial void OnpkIdChanging(global::System.Int32 value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime datetime
        {
            get
            {
                return _datetime;
            }
            set
            {
                OndatetimeChanging(value);
                ReportPropertyChanging("datetime");
                _datetime = StructuralObject.SetValidValue(value, "datetime");
                ReportPropertyChanged("datetime");
                OndatetimeChanged();
            }
        }
        private global::System.DateTime _datetime;
        partial void OndatetimeChanging(global::System.DateTime value);
        partial void OndatetimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> cost
        {
            get
            {
                return _cost;
            }
            set
            {
                OncostChanging(value);
                ReportPropertyChanging("cost");
                _cost = StructuralObject.SetValidValue(value, "cost");
                ReportPropertyChanged("cost");
                OncostChanged();
            }
        }
        private Nullable<global::System.Decimal> _cost;
        partial void OncostChanging(Nullable<global::System.Decimal> value);
        partial void OncostChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                OnmodifiedDateChanging(value);
                ReportPropertyChanging("modifiedDate");
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
                OnmodifiedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _modifiedDate;
        partial void OnmodifiedDateChanging(Nullable<global::System.DateTime> value);
        partial void OnmodifiedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String modifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                OnmodifiedByChanging(value);
                ReportPropertyChanging("modifiedBy");
                _modifiedBy = StructuralObject.SetValidValue(value, true, "modifiedBy");
                ReportPropertyChanged("modifiedBy");
                OnmodifiedByChanged();
            }
        }
        private global::System.String _modifiedBy;
        partial void OnmodifiedByChanging(global::System.String value);
        partial void OnmodifiedByChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRuleCostSchema_tblRules", "tblRules")]
        public tblRules tblRules
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblRuleCostSchema_tblRules", "tblRules").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblRuleCostSchema_tblRules", "tblRules").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblRules> tblRulesReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblRules>("IxnerixModel.FK_tblRuleCostSchema_tblRules", "tblRules");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblRules>("IxnerixModel.FK_tblRuleCostSchema_tblRules", "tblRules", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRuleCostSchema_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblRuleCostSchema_tblSchema", "tblSchema").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblRuleCostSchema_tblSchema", "tblSchema").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblRuleCostSchema_tblSchema", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblRuleCostSchema_tblSchema", "tblSchema", value);
                }
            }
        }

        #endregion
    }

    #endregion
    
}
