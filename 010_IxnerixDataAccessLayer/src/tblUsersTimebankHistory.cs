/*
 * Defines the tblUsersTimebankHistory entity of the IxnerixModel model: keyed by the string pkId,
 * it holds an old date and value, a new date and value, and a creation date. Scalar setters report
 * each assignment to the Entity Framework change tracker in the order hook,
 * ReportPropertyChanging, SetValidValue, ReportPropertyChanged, hook. Two navigation properties
 * reach tblUsers through separate associations, FK_tblUsersTimebankHistory_tblUsers and
 * FK_tblUsersTimebankHistory_tblUsersCreatedBy. For each association, the entity accessor and its
 * Reference accessor read the same RelationshipManager reference. CreatetblUsersTimebankHistory
 * sets only scalar values, so both related users must be assigned or loaded afterwards.
 */
namespace Ixnerix.DataAccessLayer
{
    #region Contexts
    
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUsersTimebankHistory")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblUsersTimebankHistory : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblUsersTimebankHistory object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="oldDate">Initial value of the oldDate property.</param>
        /// <param name="oldValue">Initial value of the oldValue property.</param>
        /// <param name="newDate">Initial value of the newDate property.</param>
        /// <param name="newValue">Initial value of the newValue property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        public static tblUsersTimebankHistory CreatetblUsersTimebankHistory(global::System.String pkId, global::System.DateTime oldDate, global::System.Int32 oldValue, global::System.DateTime newDate, global::System.Int32 newValue, global::System.DateTime createdDate)
        {
            // Values are assigned through the setters, so a null pkId throws from the non-nullable
            // check before anything is returned. Neither related user is set, so both navigation
            // properties read null until one is assigned.
            tblUsersTimebankHistory tblUsersTimebankHistory = new tblUsersTimebankHistory();
            tblUsersTimebankHistory.pkId = pkId;
            tblUsersTimebankHistory.oldDate = oldDate;
            tblUsersTimebankHistory.oldValue = oldValue;
            tblUsersTimebankHistory.newDate = newDate;
            tblUsersTimebankHistory.newValue = newValue;
            tblUsersTimebankHistory.createdDate = createdDate;
            return tblUsersTimebankHistory;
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
                // pkId is the entity key of this type, and the guard makes re-assigning the
                // current key a no-op. String inequality compares by value, so an equal string
                // built elsewhere also counts as unchanged and raises no notification.
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    // With false as the nullability flag, a null key raises a ConstraintException
                    // and _pkId keeps its old value.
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
        public global::System.DateTime oldDate
        {
            get
            {
                return _oldDate;
            }
            set
            {
                OnoldDateChanging(value);
                ReportPropertyChanging("oldDate");
                // Each old and new pair is stored exactly as given. Nothing here checks that
                // newDate follows oldDate or that newValue differs from oldValue.
                _oldDate = StructuralObject.SetValidValue(value, "oldDate");
                ReportPropertyChanged("oldDate");
                OnoldDateChanged();
            }
        }
        private global::System.DateTime _oldDate;
        partial void OnoldDateChanging(global::System.DateTime value);
        partial void OnoldDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 oldValue
        {
            get
            {
                return _oldValue;
            }
            set
            {
                OnoldValueChanging(value);
                ReportPropertyChanging("oldValue");
                // Int32 is a value type, so no null check applies; negative numbers are stored
                // unchanged, as with newValue.
                _oldValue = StructuralObject.SetValidValue(value, "oldValue");
                ReportPropertyChanged("oldValue");
                OnoldValueChanged();
            }
        }
        private global::System.Int32 _oldValue;
        partial void OnoldValueChanging(global::System.Int32 value);
        partial void OnoldValueChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime newDate
        {
            get
            {
                return _newDate;
            }
            set
            {
                OnnewDateChanging(value);
                ReportPropertyChanging("newDate");
                _newDate = StructuralObject.SetValidValue(value, "newDate");
                ReportPropertyChanged("newDate");
                OnnewDateChanged();
            }
        }
        private global::System.DateTime _newDate;
        partial void OnnewDateChanging(global::System.DateTime value);
        partial void OnnewDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 newValue
        {
            get
            {
                return _newValue;
            }
            set
            {
                OnnewValueChanging(value);
                ReportPropertyChanging("newValue");
                _newValue = StructuralObject.SetValidValue(value, "newValue");
                ReportPropertyChanged("newValue");
                OnnewValueChanged();
            }
        }
        private global::System.Int32 _newValue;
        partial void OnnewValueChanging(global::System.Int32 value);
        partial void OnnewValueChanged();
    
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
                OncreatedDateChanging(value);
                ReportPropertyChanging("createdDate");
                // Supplied by the caller through the factory or this setter; no code here stamps
                // the current time.
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
                OncreatedDateChanged();
            }
        }
        private global::System.DateTime _createdDate;
        partial void OncreatedDateChanging(global::System.DateTime value);
        partial void OncreatedDateChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsersTimebankHistory_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                // The lookup uses the association name and the target role, and both strings must
                // match the IxnerixModel metadata exactly. Value is null when no user is attached
                // to this reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsers", "tblUsers").Value;
            }
            // Assigning a user links it through the same reference, and assigning null removes the
            // link. The change is tracked together with the entity's other changes.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsers", "tblUsers").Value = value;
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
                // Exposes the EntityReference itself, which offers the related EntityKey and Load
                // even while Value is null. The tblUsers property above reads through this same
                // reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsers", "tblUsers");
            }
            // The DataContract serializer calls this setter for the DataMember when deserializing.
            // A null value is ignored and the current reference stays; a non-null one is installed
            // with InitializeRelatedReference.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsers", "tblUsers", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsers")]
        public tblUsers tblUsersCreatedBy
        {
            get
            {
                // A separate association from tblUsers above, so the two users are tracked
                // independently and may be different rows. Value is null when none is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsers").Value;
            }
            // Follows the same rules as the tblUsers setter, but the link it sets or removes
            // belongs only to the CreatedBy association.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersCreatedByReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsers");
            }
            set
            {
                // Null is ignored here as well, so deserializing a missing CreatedBy reference
                // leaves the current one in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsers", value);
                }
            }
        }

        #endregion

    
    }
    
    #endregion
    
}
