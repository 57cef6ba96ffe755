namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects;
    using System.Data.EntityClient;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchemaType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSchemaType : EntityObject
    {
        public static tblSchemaType CreatetblSchemaType(int pkId, string name)
        {
            tblSchemaType tblSchemaType = new tblSchemaType();
            tblSchemaType.pkId = pkId;
            tblSchemaType.name = name;
            return tblSchemaType;
        }

        private int _pkId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private string _name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
            }
        }
        private string _description;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchema_tblSchemaType", "tblSchema")]
        public EntityCollection<tblSchema> tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchema>("IxnerixModel.FK_tblSchema_tblSchemaType", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchema>("IxnerixModel.FK_tblSchema_tblSchemaType", "tblSchema", value);
                }
            }
        }
    }
    
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchemaUserGroups")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSchemaUserGroups : EntityObject
    {
        public static tblSchemaUserGroups CreatetblSchemaUserGroups(string pkId, string name)
        {
            tblSchemaUserGroups tblSchemaUserGroups = new tblSchemaUserGroups();
            tblSchemaUserGroups.pkId = pkId;
            tblSchemaUserGroups.Name = name;
            return tblSchemaUserGroups;
        }

        private string _pkId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId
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
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUserGroups_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUserGroups_tblSchema", "tblSchema").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUserGroups_tblSchema", "tblSchema").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchema> tblSchemaReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUserGroups_tblSchema", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUserGroups_tblSchema", "tblSchema", value);
                }
            }
        }

        public string FkSchemaId
        {
            get
            {
                if (this.tblSchema != null)
                    return this.tblSchema.pkId;

                if (tblSchemaReference.EntityKey == null)
                    return null;

                return tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set
            {

            }
        }

        public override string ToString()
        {
            if (this != null && pkId != null)
                return string.Format("SchemaUserGroups id: {0}", this.pkId);
            else
                return string.Format("SchemaUserGroups id: {0}", "null");
        }
    }
    
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchemaUserOrder")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSchemaUserOrder : EntityObject
    {
        public static tblSchemaUserOrder CreatetblSchemaUserOrder(int pkId, string fkUserId, int fkSchemaUserId, int sortOrder)
        {
            tblSchemaUserOrder tblSchemaUserOrder = new tblSchemaUserOrder();
            tblSchemaUserOrder.pkId = pkId;
            tblSchemaUserOrder.fkUserId = fkUserId;
            tblSchemaUserOrder.fkSchemaUserId = fkSchemaUserId;
            tblSchemaUserOrder.SortOrder = sortOrder;
            return tblSchemaUserOrder;
        }

        private int _pkId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private string _fkUserId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                ReportPropertyChanging("fkUserId");
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
            }
        }
        private int _fkSchemaUserId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int fkSchemaUserId
        {
            get
            {
                return _fkSchemaUserId;
            }
            set
            {
                ReportPropertyChanging("fkSchemaUserId");
                _fkSchemaUserId = StructuralObject.SetValidValue(value, "fkSchemaUserId");
                ReportPropertyChanged("fkSchemaUserId");
            }
        }
        private int _SortOrder;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                ReportPropertyChanging("SortOrder");
                _SortOrder = StructuralObject.SetValidValue(value, "SortOrder");
                ReportPropertyChanged("SortOrder");
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUsers")]
        public tblSchemaUsers tblSchemaUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchemaUsers> tblSchemaUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUsers", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUserOrder_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblUsers", "tblUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUserOrder_tblUsers", "tblUsers", value);
                }
            }
        }
    }
    
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchemaUsers")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSchemaUsers : EntityObject
    {
        public static tblSchemaUsers CreatetblSchemaUsers(int schemaUsersId, bool visible)
        {
            tblSchemaUsers tblSchemaUsers = new tblSchemaUsers();
            tblSchemaUsers.schemaUsersId = schemaUsersId;
            tblSchemaUsers.visible = visible;
            return tblSchemaUsers;
        }

        private int _schemaUsersId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int schemaUsersId
        {
            get
            {
                return _schemaUsersId;
            }
            set
            {
                if (_schemaUsersId != value)
                {
                    ReportPropertyChanging("schemaUsersId");
                    _schemaUsersId = StructuralObject.SetValidValue(value, "schemaUsersId");
                    ReportPropertyChanged("schemaUsersId");
                }
            }
        }
        private bool _visible;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool visible
        {
            get
            {
                return _visible;
            }
            set
            {
                ReportPropertyChanging("visible");
                _visible = StructuralObject.SetValidValue(value, "visible");
                ReportPropertyChanged("visible");
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUsers_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUsers_tblSchema", "tblSchema").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUsers_tblSchema", "tblSchema").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchema> tblSchemaReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUsers_tblSchema", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaUsers_tblSchema", "tblSchema", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUsers_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUsers_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUsers_tblUsers", "tblUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUsers_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaUsers_tblUsers", "tblUsers", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUserOrder")]
        public EntityCollection<tblSchemaUserOrder> tblSchemaUserOrder
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaUserOrder>("IxnerixModel.FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUserOrder");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaUserOrder>("IxnerixModel.FK_tblSchemaUserOrder_tblSchemaUsers", "tblSchemaUserOrder", value);
                }
            }
        }
    }
    
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSmsFailedItems")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSmsFailedItems : EntityObject
    {
        public static tblSmsFailedItems CreatetblSmsFailedItems(int pkId, string text, global::System.DateTime dateSent, string telenumber)
        {
            tblSmsFailedItems tblSmsFailedItems = new tblSmsFailedItems();
            tblSmsFailedItems.pkId = pkId;
            tblSmsFailedItems.text = text;
            tblSmsFailedItems.dateSent = dateSent;
            tblSmsFailedItems.telenumber = telenumber;
            return tblSmsFailedItems;
        }

        private int _pkId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private string _text;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string text
        {
            get
            {
                return _text;
            }
            set
            {
                ReportPropertyChanging("text");
                _text = StructuralObject.SetValidValue(value, false, "text");
                ReportPropertyChanged("text");
            }
        }
        private string _subject;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string subject
        {
            get
            {
                return _subject;
            }
            set
            {
                ReportPropertyChanging("subject");
                _subject = StructuralObject.SetValidValue(value, true, "subject");
                ReportPropertyChanged("subject");
            }
        }
        private global::System.DateTime _dateSent;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateSent
        {
            get
            {
                return _dateSent;
            }
            set
            {
                ReportPropertyChanging("dateSent");
                _dateSent = StructuralObject.SetValidValue(value, "dateSent");
                ReportPropertyChanged("dateSent");
            }
        }
        private string _telenumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string telenumber
        {
            get
            {
                return _telenumber;
            }
            set
            {
                ReportPropertyChanging("telenumber");
                _telenumber = StructuralObject.SetValidValue(value, false, "telenumber");
                ReportPropertyChanged("telenumber");
            }
        }
        private string _errorDescription;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string errorDescription
        {
            get
            {
                return _errorDescription;
            }
            set
            {
                ReportPropertyChanging("errorDescription");
                _errorDescription = StructuralObject.SetValidValue(value, true, "errorDescription");
                ReportPropertyChanged("errorDescription");
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSmsFailedItems_tblMessageType", "tblMessageType")]
        public tblMessageType tblMessageType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsFailedItems_tblMessageType", "tblMessageType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsFailedItems_tblMessageType", "tblMessageType").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblMessageType> tblMessageTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsFailedItems_tblMessageType", "tblMessageType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsFailedItems_tblMessageType", "tblMessageType", value);
                }
            }
        }
    }
    
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSmsReceivedItems")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSmsReceivedItems : EntityObject
    {
        public static tblSmsReceivedItems CreatetblSmsReceivedItems(int pkId, string text, string telenumber, global::System.DateTime dateRecieved)
        {
            tblSmsReceivedItems tblSmsReceivedItems = new tblSmsReceivedItems();
            tblSmsReceivedItems.pkId = pkId;
            tblSmsReceivedItems.text = text;
            tblSmsReceivedItems.telenumber = telenumber;
            tblSmsReceivedItems.dateRecieved = dateRecieved;
            return tblSmsReceivedItems;
        }

        private int _pkId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private string _text;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string text
        {
            get
            {
                return _text;
            }
            set
            {
                ReportPropertyChanging("text");
                _text = StructuralObject.SetValidValue(value, false, "text");
                ReportPropertyChanged("text");
            }
        }
        private string _telenumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string telenumber
        {
            get
            {
                return _telenumber;
            }
            set
            {
                ReportPropertyChanging("telenumber");
                _telenumber = StructuralObject.SetValidValue(value, false, "telenumber");
                ReportPropertyChanged("telenumber");
            }
        }
        private global::System.DateTime _dateRecieved;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateRecieved
        {
            get
            {
                return _dateRecieved;
            }
            set
            {
                ReportPropertyChanging("dateRecieved");
                _dateRecieved = StructuralObject.SetValidValue(value, "dateRecieved");
                ReportPropertyChanged("dateRecieved");
            }
        }
        private string _fkCompanyId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                ReportPropertyChanging("fkCompanyId");
                _fkCompanyId = StructuralObject.SetValidValue(value, true, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSmsRecievedItems_tblMessageType1", "tblMessageType")]
        public tblMessageType tblMessageType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsRecievedItems_tblMessageType1", "tblMessageType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsRecievedItems_tblMessageType1", "tblMessageType").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblMessageType> tblMessageTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsRecievedItems_tblMessageType1", "tblMessageType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsRecievedItems_tblMessageType1", "tblMessageType", value);
                }
            }
        }

        public string FkMessageTypeId
        {
            get
            {
                if (this.tblMessageType != null)
                    return this.tblMessageType.pkId.ToString();
                
                if (tblMessageTypeReference.EntityKey == null)
                    return null;

                return tblMessageTypeReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }
    }
}
