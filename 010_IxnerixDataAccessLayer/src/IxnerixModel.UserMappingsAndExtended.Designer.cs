namespace Ixnerix.DataAccessLayer
{
    #region Entiter

    /// <summary>
    /// Dessa entiteter ska vara baserade på den KONCEPTUELLA modellen.
    /// </summary>

    /// <summary>
    /// No Metadoc Comment for EntityType tblUserSchemaRepeaterMapping
    /// </summary>
    [global::System.Serializable]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblUserSchemaRepeaterMapping")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class tblUserSchemaRepeaterMapping : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new tblUserSchemaRepeaterMapping object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="userOrder">Initial value of the UserOrder property.</param>
        public static tblUserSchemaRepeaterMapping CreatetblUserSchemaRepeaterMapping(global::System.Int32 pkId, global::System.Int32 userOrder)
        {
            tblUserSchemaRepeaterMapping tblUserSchemaRepeaterMapping = new tblUserSchemaRepeaterMapping();
            tblUserSchemaRepeaterMapping.pkId = pkId;
            tblUserSchemaRepeaterMapping.UserOrder = userOrder;
            return tblUserSchemaRepeaterMapping;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadoc Comment for property pkId
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("pkId");
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        /// <summary>
        /// No Metadoc Comment for property UserOrder
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 UserOrder
        {
            get
            {
                return _UserOrder;
            }
            set
            {
                ReportPropertyChanging("UserOrder");
                _UserOrder = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "UserOrder");
                ReportPropertyChanged("UserOrder");
            }
        }
        private global::System.Int32 _UserOrder;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadoc Comment for property tblSchemaRepeater
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblSchemaRepeater")]
        public tblSchemaRepeater tblSchemaRepeater
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblSchemaRepeater").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblSchemaRepeater").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblSchemaRepeaterReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblSchemaRepeater> tblSchemaRepeaterReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblSchemaRepeater");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblSchemaRepeater", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadoc Comment for property tblUsers
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblUsersReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUsers", value);
                }
            }
        }
        public string FkUserId
        {
            get
            {
                if (tblUsers != null)
                {
                    return tblUsers.pkId;
                }
                if (tblUsersReference.EntityKey == null)
                    return null;
                return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set
            {

            }
        }
        public string FkSchemaRepeaterId
        {
            get
            {
                if (tblSchemaRepeater != null)
                {
                    return tblSchemaRepeater.pkId;
                }
                if (tblSchemaRepeaterReference.EntityKey == null)
                    return null;
                return tblSchemaRepeaterReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set
            {

            }
        }

        #endregion

        public override string ToString()
        {
            if (this != null)
                return string.Format("UserSchemaRepeaterMapping id: {0}", pkId);
            return string.Format("UserSchemaRepeaterMapping id: {0}", "null");
        }

    }

    /// <summary>
    /// No Metadoc Comment for EntityType tblUserSchemaViewMapping
    /// </summary>
    [global::System.Serializable]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblUserSchemaViewMapping")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class tblUserSchemaViewMapping : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new tblUserSchemaViewMapping object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static tblUserSchemaViewMapping CreatetblUserSchemaViewMapping(global::System.String pkId)
        {
            tblUserSchemaViewMapping tblUserSchemaViewMapping = new tblUserSchemaViewMapping();
            tblUserSchemaViewMapping.pkId = pkId;
            return tblUserSchemaViewMapping;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadoc Comment for property pkId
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
                    ReportPropertyChanging("pkId");
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadoc Comment for property tblSchema
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserSchemaViewMapping_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblUserSchemaViewMapping_tblSchema", "tblSchema").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblUserSchemaViewMapping_tblSchema", "tblSchema").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblSchemaReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblSchema> tblSchemaReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblUserSchemaViewMapping_tblSchema", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblUserSchemaViewMapping_tblSchema", "tblSchema", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadoc Comment for property tblUsers
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserSchemaViewMapping_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaViewMapping_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaViewMapping_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblUsersReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaViewMapping_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUserSchemaViewMapping_tblUsers", "tblUsers", value);
                }
            }
        }
        public string FkUserId
        {
            get
            {
                if (tblUsers != null)
                {
                    return tblUsers.pkId;
                }
                if (tblUsersReference.EntityKey == null)
                    return null;
                return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set
            {

            }
        }

        public string FkSchemaId
        {
            get
            {
                if (tblSchema != null)
                {
                    return tblSchema.pkId;
                }
                if (tblSchemaReference.EntityKey == null)
                    return null;
                return tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set
            {

            }
        }

        #endregion
    }

    /// <summary>
    /// No Metadoc Comment for EntityType tblUsersExtended
    /// </summary>
    [global::System.Serializable]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblUsersExtended")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class tblUsersExtended : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new tblUsersExtended object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="hourSalery">Initial value of the hourSalery property.</param>
        /// <param name="timeBank">Initial value of the timeBank property.</param>
        /// <param name="timeBankLastUpdate">Initial value of the timeBankLastUpdate property.</param>
        public static tblUsersExtended CreatetblUsersExtended(global::System.String pkId, global::System.Decimal hourSalery, global::System.Int32 timeBank, global::System.DateTime timeBankLastUpdate)
        {
            tblUsersExtended tblUsersExtended = new tblUsersExtended();
            tblUsersExtended.pkId = pkId;
            tblUsersExtended.hourSalery = hourSalery;
            tblUsersExtended.timeBank = timeBank;
            tblUsersExtended.timeBankLastUpdate = timeBankLastUpdate;
            return tblUsersExtended;
        }
        #endregion
        #region Primitive Properties

        /// <summary>
        /// No Metadoc Comment for property pkId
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
                    ReportPropertyChanging("pkId");
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;
    
        /// <summary>
        /// No Metadoc Comment for property color
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String color
        {
            get
            {
                return _color;
            }
            set
            {
                ReportPropertyChanging("color");
                _color = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "color");
                ReportPropertyChanged("color");
            }
        }
        private global::System.String _color;
    
        /// <summary>
        /// No Metadoc Comment for property cellPhone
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
                ReportPropertyChanging("cellPhone");
                _cellPhone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "cellPhone");
                ReportPropertyChanged("cellPhone");
            }
        }
        private global::System.String _cellPhone;
    
        /// <summary>
        /// No Metadoc Comment for property hourSalery
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Decimal hourSalery
        {
            get
            {
                return _hourSalery;
            }
            set
            {
                ReportPropertyChanging("hourSalery");
                _hourSalery = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "hourSalery");
                ReportPropertyChanged("hourSalery");
            }
        }
        private global::System.Decimal _hourSalery;
    
        /// <summary>
        /// No Metadoc Comment for property timeBank
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 timeBank
        {
            get
            {
                return _timeBank;
            }
            set
            {
                ReportPropertyChanging("timeBank");
                _timeBank = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "timeBank");
                ReportPropertyChanged("timeBank");
            }
        }
        private global::System.Int32 _timeBank;
    
        /// <summary>
        /// No Metadoc Comment for property timeBankLastUpdate
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime timeBankLastUpdate
        {
            get
            {
                return _timeBankLastUpdate;
            }
            set
            {
                ReportPropertyChanging("timeBankLastUpdate");
                _timeBankLastUpdate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "timeBankLastUpdate");
                ReportPropertyChanged("timeBankLastUpdate");
            }
        }
        private global::System.DateTime _timeBankLastUpdate;
    
        /// <summary>
        /// No Metadoc Comment for property clearingNumber
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String clearingNumber
        {
            get
            {
                return _clearingNumber;
            }
            set
            {
                ReportPropertyChanging("clearingNumber");
                _clearingNumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "clearingNumber");
                ReportPropertyChanged("clearingNumber");
            }
        }
        private global::System.String _clearingNumber;
    
        /// <summary>
        /// No Metadoc Comment for property bankAccount
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String bankAccount
        {
            get
            {
                return _bankAccount;
            }
            set
            {
                ReportPropertyChanging("bankAccount");
                _bankAccount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "bankAccount");
                ReportPropertyChanged("bankAccount");
            }
        }
        private global::System.String _bankAccount;
        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadoc Comment for property tblUsers
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsersExtended_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtended_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtended_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblUsersReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtended_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtended_tblUsers", "tblUsers", value);
                }
            }
        }

        /// <summary>
        /// No Metadoc Comment for property tblUsersExtendedHistory
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtendedHistory")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblUsersExtendedHistory> tblUsersExtendedHistory
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsersExtendedHistory>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtendedHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsersExtendedHistory>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtendedHistory", value);
                }
            }
        }
        public string FkUserId
        {
            get
            {
                if (tblUsers != null)
                {
                    return tblUsers.pkId;
                }
                if (tblUsersReference.EntityKey == null)
                    return null;
                return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set
            {

            }
        }

        #endregion

        public override string ToString()
        {
            if (this != null && pkId != null)
                return string.Format("UsersExtended id: {0}", pkId);
            return string.Format("UsersExtended id: {0}", "null");
        }
    }

    /// <summary>
    /// No Metadoc Comment for EntityType tblUsersExtendedHistory
    /// </summary>
    [global::System.Serializable]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblUsersExtendedHistory")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class tblUsersExtendedHistory : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new tblUsersExtendedHistory object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="hourSalary">Initial value of the hourSalary property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        public static tblUsersExtendedHistory CreatetblUsersExtendedHistory(global::System.Int32 id, global::System.String fkUserId, global::System.String fkCompanyId, global::System.Decimal hourSalary, global::System.DateTime modifiedDate)
        {
            tblUsersExtendedHistory tblUsersExtendedHistory = new tblUsersExtendedHistory();
            tblUsersExtendedHistory.id = id;
            tblUsersExtendedHistory.fkUserId = fkUserId;
            tblUsersExtendedHistory.fkCompanyId = fkCompanyId;
            tblUsersExtendedHistory.hourSalary = hourSalary;
            tblUsersExtendedHistory.modifiedDate = modifiedDate;
            return tblUsersExtendedHistory;
        }
        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadoc Comment for property id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    ReportPropertyChanging("id");
                    _id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                }
            }
        }
        private global::System.Int32 _id;
    
        /// <summary>
        /// No Metadoc Comment for property fkUserId
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                ReportPropertyChanging("fkUserId");
                _fkUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
            }
        }
        private global::System.String _fkUserId;
    
        /// <summary>
        /// No Metadoc Comment for property fkCompanyId
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                ReportPropertyChanging("fkCompanyId");
                _fkCompanyId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
    
        /// <summary>
        /// No Metadoc Comment for property color
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String color
        {
            get
            {
                return _color;
            }
            set
            {
                ReportPropertyChanging("color");
                _color = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "color");
                ReportPropertyChanged("color");
            }
        }
        private global::System.String _color;
    
        /// <summary>
        /// No Metadoc Comment for property cellPhone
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
                ReportPropertyChanging("cellPhone");
                _cellPhone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "cellPhone");
                ReportPropertyChanged("cellPhone");
            }
        }
        private global::System.String _cellPhone;
    
        /// <summary>
        /// No Metadoc Comment for property hourSalary
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Decimal hourSalary
        {
            get
            {
                return _hourSalary;
            }
            set
            {
                ReportPropertyChanging("hourSalary");
                _hourSalary = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "hourSalary");
                ReportPropertyChanged("hourSalary");
            }
        }
        private global::System.Decimal _hourSalary;
    
        /// <summary>
        /// No Metadoc Comment for property modifiedDate
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                ReportPropertyChanging("modifiedDate");
                _modifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
            }
        }
        private global::System.DateTime _modifiedDate;
        #endregion
        
        #region Navigation Properties
    
        /// <summary>
        /// No Metadoc Comment for property tblUsers
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsersExtendedHistory_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblUsersReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsers", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadoc Comment for property tblUsersExtended
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtended")]
        public tblUsersExtended tblUsersExtended
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsersExtended>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtended").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsersExtended>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtended").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblUsersExtendedReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsersExtended> tblUsersExtendedReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsersExtended>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtended");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsersExtended>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsersExtended", "tblUsersExtended", value);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// No Metadoc Comment for EntityType tblUsersRefreshToken
    /// </summary>
    [global::System.Serializable]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "IxnerixModel", Name = "tblUsersRefreshToken")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class tblUsersRefreshToken : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new tblUsersRefreshToken object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="token">Initial value of the token property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="validToDate">Initial value of the validToDate property.</param>
        public static tblUsersRefreshToken CreatetblUsersRefreshToken(global::System.Int32 pkId, global::System.String token, global::System.String fkUserId, global::System.DateTime validToDate)
        {
            tblUsersRefreshToken tblUsersRefreshToken = new tblUsersRefreshToken();
            tblUsersRefreshToken.pkId = pkId;
            tblUsersRefreshToken.token = token;
            tblUsersRefreshToken.fkUserId = fkUserId;
            tblUsersRefreshToken.validToDate = validToDate;
            return tblUsersRefreshToken;
        }
        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadoc Comment for property pkId
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("pkId");
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        /// <summary>
        /// No Metadoc Comment for property token
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String token
        {
            get
            {
                return _token;
            }
            set
            {
                ReportPropertyChanging("token");
                _token = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "token");
                ReportPropertyChanged("token");
            }
        }
        private global::System.String _token;
    
        /// <summary>
        /// No Metadoc Comment for property fkUserId
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                ReportPropertyChanging("fkUserId");
                _fkUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
            }
        }
        private global::System.String _fkUserId;
    
        /// <summary>
        /// No Metadoc Comment for property validToDate
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime validToDate
        {
            get
            {
                return _validToDate;
            }
            set
            {
                ReportPropertyChanging("validToDate");
                _validToDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "validToDate");
                ReportPropertyChanged("validToDate");
            }
        }
        private global::System.DateTime _validToDate;
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadoc Comment for property tblUsers
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsersRefreshToken_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersRefreshToken_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersRefreshToken_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadoc Comment for property tblUsersReference
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersRefreshToken_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersRefreshToken_tblUsers", "tblUsers", value);
                }
            }
        }
        #endregion
    }

    #endregion

}
