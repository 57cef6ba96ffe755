/*
 * Links a user to an event. It records when the link was added and, optionally, when it was
 * removed, along with the users held under the added-by and removed-by relationships. Scalar
 * setters validate their values and report them to the Entity Framework state manager. The four
 * relationships each pair an object property with an EntityReference property. Three of them
 * target tblUsers with the same role name and are told apart only by the relationship name passed
 * to RelationshipManager.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblEventUserMapping")]
    [DataContract(IsReference=true)]
    public class tblEventUserMapping : EntityObject
    {
        /// <summary>
        /// Sets the string key and the added time. dateTimeRemoved stays without a value and no
        /// event or user is linked.
        /// </summary>
        public static tblEventUserMapping CreatetblEventUserMapping(string pkId, global::System.DateTime dateTimeAdded)
        {
            tblEventUserMapping tblEventUserMapping = new tblEventUserMapping();
            tblEventUserMapping.pkId = pkId;
            tblEventUserMapping.dateTimeAdded = dateTimeAdded;
            return tblEventUserMapping;
        }

        private string _pkId;

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // On strings, != compares contents, so an equal string is skipped. On a new object
                // _pkId starts null, so CreatetblEventUserMapping(null, t) skips this block and
                // SetValidValue never runs; the key stays null without an exception.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    // Reached only for a changed value. A null arriving here throws because the
                    // flag is false.
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        private global::System.DateTime _dateTimeAdded;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime dateTimeAdded
        {
            get
            {
                return _dateTimeAdded;
            }
            set
            {
                ReportPropertyChanging("dateTimeAdded");
                // Required and stored as given. The caller supplies the time.
                _dateTimeAdded = StructuralObject.SetValidValue(value, "dateTimeAdded");
                ReportPropertyChanged("dateTimeAdded");
            }
        }

        private Nullable<global::System.DateTime> _dateTimeRemoved;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> dateTimeRemoved
        {
            get
            {
                return _dateTimeRemoved;
            }
            set
            {
                ReportPropertyChanging("dateTimeRemoved");
                // Null means that no removal time is stored. Assigning null again clears a stored
                // time.
                _dateTimeRemoved = StructuralObject.SetValidValue(value, "dateTimeRemoved");
                ReportPropertyChanged("dateTimeRemoved");
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventUserMapping_tblEvent", "tblEvent")]
        public tblEvent tblEvent
        {
            get
            {
                // Returns the Value of the event reference end, which is null while no event is
                // attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblEventUserMapping_tblEvent", "tblEvent").Value;
            }
            // Assigning sets the event end and its inverse. Null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblEventUserMapping_tblEvent", "tblEvent").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblEvent> tblEventReference
        {
            get
            {
                // Hidden from designers. It returns the EntityReference used to load the event or
                // read its key.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblEventUserMapping_tblEvent", "tblEvent");
            }
            set
            {
                // A null value is ignored. Otherwise the given EntityReference becomes this end.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblEventUserMapping_tblEvent", "tblEvent", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventUserMapping_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                // Reads the FK_tblEventUserMapping_tblUsers end. It is separate from the added-by
                // and removed-by ends even though all three hold tblUsers.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsers", "tblUsers").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsers", "tblUsers");
            }
            set
            {
                // A null value is ignored and the existing user reference is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsers", "tblUsers", value);
                }
            }
        }

        /// <summary>
        /// The target type and role name are the same as for tblUsers, but the relationship string
        /// differs. Assigning here therefore changes only the added-by link and leaves tblUsers and
        /// tblUsersRemovedBy as they were.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventUserMapping_tblUsersAddedBy", "tblUsers")]
        public tblUsers tblUsersAddedBy
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersAddedBy", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersAddedBy", "tblUsers").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersAddedByReference
        {
            get
            {
                // Returns the added-by EntityReference. Loading it fills tblUsersAddedBy only.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersAddedBy", "tblUsers");
            }
            set
            {
                // A null value is ignored, as for the other reference setters.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersAddedBy", "tblUsers", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventUserMapping_tblUsersRemovedBy", "tblUsers")]
        public tblUsers tblUsersRemovedBy
        {
            // Reads the removed-by end, which is null while no user is attached. It is set
            // independently of dateTimeRemoved, and neither value updates the other.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersRemovedBy", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersRemovedBy", "tblUsers").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersRemovedByReference
        {
            get
            {
                // Returns the removed-by EntityReference, which is used to load that user or read
                // its EntityKey.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersRemovedBy", "tblUsers");
            }
            set
            {
                // A null value leaves the current removed-by reference in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEventUserMapping_tblUsersRemovedBy", "tblUsers", value);
                }
            }
        }
    }
}
