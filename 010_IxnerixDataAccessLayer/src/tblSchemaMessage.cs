/*
 * Represents a message attached to a schema as an Entity Framework entity. It holds a date, the
 * text, a change flag, an optional originalPkId, two user ids, creation and modification
 * timestamps, and the schema id. Three associations hang off it, all held by the relationship
 * manager: one to tblSchema, and two separate ones to tblUsers, each with its own property pair,
 * so the two user links are set and loaded independently. Each scalar setter reports the change to
 * the tracker before and after writing its field. The factory requires every non-nullable scalar
 * but not the optional originalPkId.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchemaMessage")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSchemaMessage : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblSchemaMessage object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="date">Initial value of the date property.</param>
        /// <param name="message">Initial value of the message property.</param>
        /// <param name="isChange">Initial value of the isChange property.</param>
        /// <param name="fkUserIdCreated">Initial value of the fkUserIdCreated property.</param>
        /// <param name="fkUserIdChanged">Initial value of the fkUserIdChanged property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        /// <param name="fkSchemaId">Initial value of the fkSchemaId property.</param>
        public static tblSchemaMessage CreatetblSchemaMessage(global::System.Int32 pkId, global::System.DateTime date, global::System.String message, global::System.Boolean isChange, global::System.String fkUserIdCreated, global::System.String fkUserIdChanged, global::System.DateTime createdDate, global::System.DateTime modifiedDate, global::System.String fkSchemaId)
        {
            // The object is built detached, so every property below can be set freely, including
            // the key.
            tblSchemaMessage tblSchemaMessage = new tblSchemaMessage();
            tblSchemaMessage.pkId = pkId;
            // DateTime is a value type, so the date setter has nothing to reject as null. A
            // message created without the factory would keep default(DateTime) here.
            tblSchemaMessage.date = date;
            // Four of the arguments are strings: message, the two user ids and fkSchemaId. Each
            // setter rejects null, so any null among them makes the factory throw partway through.
            tblSchemaMessage.message = message;
            tblSchemaMessage.isChange = isChange;
            // Both user ids are required as separate values, and nothing here checks whether they
            // are equal or different.
            tblSchemaMessage.fkUserIdCreated = fkUserIdCreated;
            tblSchemaMessage.fkUserIdChanged = fkUserIdChanged;
            tblSchemaMessage.createdDate = createdDate;
            tblSchemaMessage.modifiedDate = modifiedDate;
            // originalPkId is not among the factory arguments, so a message built here starts with
            // originalPkId null.
            tblSchemaMessage.fkSchemaId = fkSchemaId;
            return tblSchemaMessage;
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
                // Assigning the current key again does nothing, and a different key on a tracked
                // entity is refused by the change tracker.
                if (_pkId != value)
                {
                    // Changing is reported before the write so the tracker can keep the old value,
                    // and Changed after it.
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime date
        {
            get
            {
                return _date;
            }
            set
            {
                ReportPropertyChanging("date");
                // There is no equality guard, so setting the same date still raises both
                // notifications.
                _date = StructuralObject.SetValidValue(value, "date");
                ReportPropertyChanged("date");
            }
        }
        private global::System.DateTime _date;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String message
        {
            get
            {
                return _message;
            }
            set
            {
                ReportPropertyChanging("message");
                // isNullable false makes a null message throw a ConstraintException; an empty
                // string is accepted.
                _message = StructuralObject.SetValidValue(value, false, "message");
                ReportPropertyChanged("message");
            }
        }
        private global::System.String _message;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean isChange
        {
            get
            {
                return _isChange;
            }
            set
            {
                ReportPropertyChanging("isChange");
                // A bool can only be true or false, so this setter never throws on its value.
                _isChange = StructuralObject.SetValidValue(value, "isChange");
                ReportPropertyChanged("isChange");
            }
        }
        private global::System.Boolean _isChange;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> originalPkId
        {
            get
            {
                // The value stays null until explicitly assigned, including on every object
                // produced by the factory.
                return _originalPkId;
            }
            set
            {
                ReportPropertyChanging("originalPkId");
                // The Nullable overload of SetValidValue accepts null, so clearing the value is
                // allowed here, unlike the string properties.
                _originalPkId = StructuralObject.SetValidValue(value, "originalPkId");
                ReportPropertyChanged("originalPkId");
            }
        }
        private Nullable<global::System.Int32> _originalPkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkUserIdCreated
        {
            get
            {
                return _fkUserIdCreated;
            }
            set
            {
                ReportPropertyChanging("fkUserIdCreated");
                // A null creator id throws here, so the field always holds a string once set.
                _fkUserIdCreated = StructuralObject.SetValidValue(value, false, "fkUserIdCreated");
                ReportPropertyChanged("fkUserIdCreated");
            }
        }
        private global::System.String _fkUserIdCreated;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkUserIdChanged
        {
            get
            {
                return _fkUserIdChanged;
            }
            set
            {
                ReportPropertyChanging("fkUserIdChanged");
                // This follows the same non-null rule as the creator id and is checked
                // independently of it.
                _fkUserIdChanged = StructuralObject.SetValidValue(value, false, "fkUserIdChanged");
                ReportPropertyChanged("fkUserIdChanged");
            }
        }
        private global::System.String _fkUserIdChanged;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                ReportPropertyChanging("createdDate");
                // Both timestamps are plain DateTime values with no check that modifiedDate is not
                // earlier than createdDate.
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
            }
        }
        private global::System.DateTime _createdDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                ReportPropertyChanging("modifiedDate");
                // Setting modifiedDate does not touch createdDate or date; each of the three date
                // fields is assigned only through its own setter.
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
            }
        }
        private global::System.DateTime _modifiedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkSchemaId
        {
            get
            {
                return _fkSchemaId;
            }
            set
            {
                ReportPropertyChanging("fkSchemaId");
                // fkSchemaId is a string, and a null value throws a ConstraintException, just as
                // the factory's null check does for it.
                _fkSchemaId = StructuralObject.SetValidValue(value, false, "fkSchemaId");
                ReportPropertyChanged("fkSchemaId");
            }
        }
        private global::System.String _fkSchemaId;
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaMessage_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                // Returns the schema only if it is loaded or already set. Otherwise the result is
                // null unless the context loads lazily.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaMessage_tblSchema", "tblSchema").Value;
            }
            // Assigning a schema relinks the message through the relationship manager, and null
            // removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaMessage_tblSchema", "tblSchema").Value = value;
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
                // Gives Load, IsLoaded and EntityKey for the schema link without fetching the
                // schema row.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaMessage_tblSchema", "tblSchema");
            }
            set
            {
                // A null value is ignored so the current reference survives. Non-null values are
                // attached as this end, for example after deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaMessage_tblSchema", "tblSchema", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaMessage_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                // This uses the FK_tblSchemaMessage_tblUsers association, which is distinct from
                // the one behind tblUsers1, so the two properties can point at different users.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers", "tblUsers").Value;
            }
            // Changing this user leaves tblUsers1 untouched, because each property reads and
            // writes its own association.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers", "tblUsers").Value = value;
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
                // Returns the reference for the first user association, which lets callers Load
                // that user alone.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers", "tblUsers");
            }
            set
            {
                // A null value is ignored, so this property cannot be used to clear the
                // association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaMessage_tblUsers1", "tblUsers")]
        public tblUsers tblUsers1
        {
            get
            {
                // This reads the second association to tblUsers. Its role name is also tblUsers,
                // so the association name is the only thing that tells the two links apart.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers1", "tblUsers").Value;
            }
            // Writes go only to the FK_tblSchemaMessage_tblUsers1 association; the tblUsers
            // property is unaffected.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers1", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsers1Reference
        {
            get
            {
                // Loading through this reference fetches only the user on the second association.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers1", "tblUsers");
            }
            set
            {
                // As with the other reference setters, null is ignored and a non-null reference is
                // attached as the second user link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaMessage_tblUsers1", "tblUsers", value);
                }
            }
        }

        #endregion

    }
}
