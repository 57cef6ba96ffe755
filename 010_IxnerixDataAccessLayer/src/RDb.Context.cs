/*
 * Defines four Entity Framework entity classes of the IxnerixModel conceptual model: a
 * user-to-schema mapping with permission flags, a repeater activation date, a schema repeater and
 * an entity that repeaters point to as their repeating type. Each class derives from EntityObject
 * and keeps its column values in private fields. Those fields are written only through property
 * setters that wrap the assignment in ReportPropertyChanging and ReportPropertyChanged, so the
 * object context's change tracker records each edit. Relationships are never held in fields: every
 * navigation property reads and writes through the RelationshipManager, using a relationship name
 * and a target role string. The read-only Fk properties work out a related key from the loaded
 * related entity or, failing that, from the EntityKey held by the reference.
 */
namespace Ixnerix.DataAccessLayer {
    using System;
    using System.ComponentModel;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Transactions;
    using System.Xml.Serialization;
    using MELVALIN;

    /// <summary>
    /// Entity for one row that links a user to a schema, together with a set of boolean permission
    /// flags. DataContract with IsReference true makes the DataContractSerializer write a shared
    /// object once and refer to it after that, so graphs that reach the same entity twice can be
    /// serialized.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblSchemaOwnerMapping")]
    [DataContract(IsReference = true)]
    public class tblSchemaOwnerMapping : EntityObject {
        /// <summary>
        /// Backing fields for the mapped columns. Nothing here writes them except the matching
        /// property setters, so every change passes through the change-tracking notifications.
        /// </summary>
        private string _pkId;
        private string _fkUserId;
        private string _fkSchemaId;
        private bool _CanSeeEconomy;
        private bool _isOwner;
        private bool _CanUseStaffNeeds;
        private bool _CanEditOwnEvents;
        private bool _CanSeeStaffNeeds;
        private bool _CanReceiveAbsenceMsg;
        private bool _CanNeedEventQueue;
        private bool _CanMoveOwnEventToNeeds;
        private bool _CanSplitOwnEvents;

        /// <summary>
        /// Leaves every field at its default. The Entity Framework needs a parameterless
        /// constructor to materialize rows from queries, while the Create factory below fills every
        /// required value in one call.
        /// </summary>
        public tblSchemaOwnerMapping() {
        }

        /// <summary>
        /// Builds a new, detached entity with every non-nullable column set. Each value goes
        /// through its property setter, so SetValidValue with nulls disallowed checks pkId,
        /// fkUserId and fkSchemaId here rather than at save time. The tblUsers and tblSchema
        /// relationships are not set; fkUserId and fkSchemaId are only the scalar columns.
        /// </summary>
        public static tblSchemaOwnerMapping CreatetblSchemaOwnerMapping(string pkId, string fkUserId, string fkSchemaId, bool canSeeEconomy, bool isOwner, bool canUseStaffNeeds, bool canEditOwnEvents, bool canSeeStaffNeeds, bool canReceiveAbsenceMsg, bool canNeedEventQueue, bool canMoveOwnEventToNeeds, bool canSplitOwnEvents) {
            tblSchemaOwnerMapping tblSchemaOwnerMapping = new tblSchemaOwnerMapping();
            tblSchemaOwnerMapping.pkId = pkId;
            tblSchemaOwnerMapping.fkUserId = fkUserId;
            tblSchemaOwnerMapping.fkSchemaId = fkSchemaId;
            tblSchemaOwnerMapping.CanSeeEconomy = canSeeEconomy;
            tblSchemaOwnerMapping.isOwner = isOwner;
            tblSchemaOwnerMapping.CanUseStaffNeeds = canUseStaffNeeds;
            tblSchemaOwnerMapping.CanEditOwnEvents = canEditOwnEvents;
            tblSchemaOwnerMapping.CanSeeStaffNeeds = canSeeStaffNeeds;
            tblSchemaOwnerMapping.CanReceiveAbsenceMsg = canReceiveAbsenceMsg;
            tblSchemaOwnerMapping.CanNeedEventQueue = canNeedEventQueue;
            tblSchemaOwnerMapping.CanMoveOwnEventToNeeds = canMoveOwnEventToNeeds;
            tblSchemaOwnerMapping.CanSplitOwnEvents = canSplitOwnEvents;
            return tblSchemaOwnerMapping;
        }

        /// <summary>
        /// Entity key of the mapping. Unlike the other setters, this one compares first and does
        /// nothing when the value is unchanged, so assigning the same key again raises no
        /// notifications. A different value is reported as changing, passed through SetValidValue
        /// with nulls disallowed, then reported as changed.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string pkId {
            get { return _pkId; }
            set {
                if (_pkId != value) {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        /// <summary>
        /// Scalar user id column. The setter reports a change even when the new value equals the
        /// old one. This value is kept apart from the FkUserId property below, which reads the key
        /// from the tblUsers relationship instead.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string fkUserId {
            get { return _fkUserId; }
            set {
                ReportPropertyChanging("fkUserId");
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
            }
        }

        /// <summary>
        /// Scalar schema id column, stored apart from the tblSchema relationship that FkSchemaId
        /// reads. Null is disallowed, as it is for fkUserId.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string fkSchemaId {
            get { return _fkSchemaId; }
            set {
                ReportPropertyChanging("fkSchemaId");
                _fkSchemaId = StructuralObject.SetValidValue(value, false, "fkSchemaId");
                ReportPropertyChanged("fkSchemaId");
            }
        }

        /// <summary>
        /// The permission flags use the bool overload of SetValidValue, which takes no nullability
        /// argument because a bool can't be null. These setters therefore only wrap the assignment
        /// in change notifications, and they report a change even when the flag already holds that
        /// value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanSeeEconomy {
            get { return _CanSeeEconomy; }
            set {
                ReportPropertyChanging("CanSeeEconomy");
                _CanSeeEconomy = StructuralObject.SetValidValue(value, "CanSeeEconomy");
                ReportPropertyChanged("CanSeeEconomy");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool isOwner {
            get { return _isOwner; }
            set {
                ReportPropertyChanging("isOwner");
                _isOwner = StructuralObject.SetValidValue(value, "isOwner");
                ReportPropertyChanged("isOwner");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanUseStaffNeeds {
            get { return _CanUseStaffNeeds; }
            set {
                ReportPropertyChanging("CanUseStaffNeeds");
                _CanUseStaffNeeds = StructuralObject.SetValidValue(value, "CanUseStaffNeeds");
                ReportPropertyChanged("CanUseStaffNeeds");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanEditOwnEvents {
            get { return _CanEditOwnEvents; }
            set {
                ReportPropertyChanging("CanEditOwnEvents");
                _CanEditOwnEvents = StructuralObject.SetValidValue(value, "CanEditOwnEvents");
                ReportPropertyChanged("CanEditOwnEvents");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanSeeStaffNeeds {
            get { return _CanSeeStaffNeeds; }
            set {
                ReportPropertyChanging("CanSeeStaffNeeds");
                _CanSeeStaffNeeds = StructuralObject.SetValidValue(value, "CanSeeStaffNeeds");
                ReportPropertyChanged("CanSeeStaffNeeds");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanReceiveAbsenceMsg {
            get { return _CanReceiveAbsenceMsg; }
            set {
                ReportPropertyChanging("CanReceiveAbsenceMsg");
                _CanReceiveAbsenceMsg = StructuralObject.SetValidValue(value, "CanReceiveAbsenceMsg");
                ReportPropertyChanged("CanReceiveAbsenceMsg");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanNeedEventQueue {
            get { return _CanNeedEventQueue; }
            set {
                ReportPropertyChanging("CanNeedEventQueue");
                _CanNeedEventQueue = StructuralObject.SetValidValue(value, "CanNeedEventQueue");
                ReportPropertyChanged("CanNeedEventQueue");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanMoveOwnEventToNeeds {
            get { return _CanMoveOwnEventToNeeds; }
            set {
                ReportPropertyChanging("CanMoveOwnEventToNeeds");
                _CanMoveOwnEventToNeeds = StructuralObject.SetValidValue(value, "CanMoveOwnEventToNeeds");
                ReportPropertyChanged("CanMoveOwnEventToNeeds");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CanSplitOwnEvents {
            get { return _CanSplitOwnEvents; }
            set {
                ReportPropertyChanging("CanSplitOwnEvents");
                _CanSplitOwnEvents = StructuralObject.SetValidValue(value, "CanSplitOwnEvents");
                ReportPropertyChanged("CanSplitOwnEvents");
            }
        }

        /// <summary>
        /// Navigation to the related schema. On each call, both the getter and the setter fetch the
        /// same EntityReference from the RelationshipManager by relationship name and target role.
        /// Value is null when no schema entity is present in the reference, which is why FkSchemaId
        /// falls back to the reference's EntityKey. Assigning Value changes the relationship that
        /// the context will save.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaOwnerMapping_tblSchema", "tblSchema")]
        public tblSchema tblSchema {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaOwnerMapping_tblSchema", "tblSchema").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaOwnerMapping_tblSchema", "tblSchema").Value = value; }
        }

        /// <summary>
        /// Exposes the reference object itself, so callers can read its EntityKey or load it
        /// without going through the schema. Browsable false hides it from designer property grids.
        /// The setter ignores null and otherwise calls InitializeRelatedReference to attach the
        /// given reference to this entity; a deserializer uses this path because the property
        /// carries DataMember.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<tblSchema> tblSchemaReference {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaOwnerMapping_tblSchema", "tblSchema"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaOwnerMapping_tblSchema", "tblSchema", value);
                }
            }
        }

        /// <summary>
        /// Navigation to the related user, built the same way as tblSchema. XmlIgnore and
        /// SoapIgnore stop the XML and SOAP serializers from walking into the user, while
        /// DataMember still includes it for the DataContractSerializer.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaOwnerMapping_tblUsers", "tblUsers")]
        public tblUsers tblUsers {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaOwnerMapping_tblUsers", "tblUsers").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaOwnerMapping_tblUsers", "tblUsers").Value = value; }
        }

        /// <summary>
        /// Reference object for the user relationship. A null assignment is skipped, so it can't
        /// clear the link; assigning null to tblUsers does that.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<tblUsers> tblUsersReference {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaOwnerMapping_tblUsers", "tblUsers"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblSchemaOwnerMapping_tblUsers", "tblUsers", value);
                }
            }
        }

        /// <summary>
        /// Works out the user key from the relationship rather than from the fkUserId column. It
        /// returns the pkId of the user when one is present, otherwise the first key value held by
        /// the reference, and null when there is neither. For example, a mapping whose reference
        /// key holds "u7" but whose user is absent returns "u7". Only EntityKeyValues[0] is read,
        /// so this relies on the user key having a single member. The setter discards any value.
        /// </summary>
        public String FkUserId {
            get {
                if (this.tblUsers != null) return tblUsers.pkId;
                if (tblUsersReference.EntityKey == null) {
                    return null;
                }
                return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        /// <summary>
        /// Follows the same three steps as FkUserId, for the schema. The key value is turned into
        /// text with ToString, so a key of another type comes back in its text form.
        /// </summary>
        public String FkSchemaId {
            get {
                if (this.tblSchema != null) return tblSchema.pkId;
                if (tblSchemaReference.EntityKey == null) {
                    return null;
                }
                return tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }
    }

    /// <summary>
    /// Entity for one activation date of a schema repeater, keyed by an int and tied to its
    /// repeater through FK_tblSchemaRepaterActivation_tblSchemaRepeater. The repeater end of that
    /// link is the tblSchemaRepaterActivation collection on tblSchemaRepeater.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblSchemaRepaterActivation")]
    [DataContract(IsReference = true)]
    public class tblSchemaRepaterActivation : EntityObject {
        /// <summary>
        /// Activedate is a non-nullable DateTime, so a new entity carries DateTime.MinValue until a
        /// date is assigned.
        /// </summary>
        private int _pkId;
        private global::System.DateTime _Activedate;

        public tblSchemaRepaterActivation() {
        }

        /// <summary>
        /// Creates a detached activation with its key and date set through the setters. The
        /// repeater link is not set here.
        /// </summary>
        public static tblSchemaRepaterActivation CreatetblSchemaRepaterActivation(int pkId, global::System.DateTime activedate) {
            tblSchemaRepaterActivation tblSchemaRepaterActivation = new tblSchemaRepaterActivation();
            tblSchemaRepaterActivation.pkId = pkId;
            tblSchemaRepaterActivation.Activedate = activedate;
            return tblSchemaRepaterActivation;
        }

        /// <summary>
        /// Int key with the same compare-first setter as the string keys. The int overload of
        /// SetValidValue takes no nullability flag.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int pkId {
            get { return _pkId; }
            set {
                if (_pkId != value) {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::System.DateTime Activedate {
            get { return _Activedate; }
            set {
                ReportPropertyChanging("Activedate");
                _Activedate = StructuralObject.SetValidValue(value, "Activedate");
                ReportPropertyChanged("Activedate");
            }
        }

        /// <summary>
        /// Navigation to the repeater that this activation belongs to. When no repeater entity is
        /// present, FkSchemaRepeaterId reads the key from the reference below instead.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepeater")]
        public tblSchemaRepeater tblSchemaRepeater {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepeater").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepeater").Value = value; }
        }

        /// <summary>
        /// Reference object for the repeater link. As elsewhere, the setter skips null and
        /// initializes the relationship with any other value.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<tblSchemaRepeater> tblSchemaRepeaterReference {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepeater"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepeater", value);
                }
            }
        }

        /// <summary>
        /// Returns the repeater key as a string: the pkId of the repeater when one is present, else
        /// the first EntityKey value of the reference, else null. Because tblSchemaRepeater.pkId is
        /// itself a string, both branches give the same text for the same repeater. Assignments are
        /// discarded.
        /// </summary>
        public String FkSchemaRepeaterId {
            get {
                if (this.tblSchemaRepeater != null) return tblSchemaRepeater.pkId;
                if (tblSchemaRepeaterReference.EntityKey == null) {
                    return null;
                }
                return tblSchemaRepeaterReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        /// <summary>
        /// Formats the key for logs and debugging; for example, pkId 12 gives
        /// "SchemaRepaterActivation id: 12". Since the key is an int, an entity not yet given a key
        /// shows id 0.
        /// </summary>
        public override string ToString() {
            if (this == null) {
                return string.Format("SchemaRepaterActivation id: {0}", "null");
            }
            return string.Format("SchemaRepaterActivation id: {0}", pkId);
        }
    }

    /// <summary>
    /// Entity for a schema repeater, keyed by a string, with a required name, an optional alias and
    /// optional start and end dates. It belongs to one schema and one repeating type, and it holds
    /// the activations, user mappings and events that point at it.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblSchemaRepeater")]
    [DataContract(IsReference = true)]
    public class tblSchemaRepeater : EntityObject {
        /// <summary>
        /// StartDate and EndDate are Nullable&lt;DateTime&gt;, so a missing date is stored as null
        /// rather than as DateTime.MinValue, unlike Activedate on the activation.
        /// </summary>
        private string _pkId;
        private string _Name;
        private string _Alias;
        private Nullable<global::System.DateTime> _StartDate;
        private Nullable<global::System.DateTime> _EndDate;

        public tblSchemaRepeater() {
        }

        /// <summary>
        /// Sets only the two non-nullable values, the key and the name. Alias, both dates and every
        /// relationship stay empty. A null name is checked by the Name setter, which disallows
        /// null.
        /// </summary>
        public static tblSchemaRepeater CreatetblSchemaRepeater(String pkId, string name) {
            tblSchemaRepeater tblSchemaRepeater = new tblSchemaRepeater();
            tblSchemaRepeater.pkId = pkId;
            tblSchemaRepeater.Name = name;
            return tblSchemaRepeater;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string pkId {
            get { return _pkId; }
            set {
                if (_pkId != value) {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Name {
            get { return _Name; }
            set {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Nullable column: passing true to SetValidValue lets null through, unlike Name.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Alias {
            get { return _Alias; }
            set {
                ReportPropertyChanging("Alias");
                _Alias = StructuralObject.SetValidValue(value, true, "Alias");
                ReportPropertyChanged("Alias");
            }
        }

        /// <summary>
        /// The dates use the Nullable&lt;DateTime&gt; overload of SetValidValue, so null is
        /// accepted and clears the date.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<global::System.DateTime> StartDate {
            get { return _StartDate; }
            set {
                ReportPropertyChanging("StartDate");
                _StartDate = StructuralObject.SetValidValue(value, "StartDate");
                ReportPropertyChanged("StartDate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<global::System.DateTime> EndDate {
            get { return _EndDate; }
            set {
                ReportPropertyChanging("EndDate");
                _EndDate = StructuralObject.SetValidValue(value, "EndDate");
                ReportPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Activations of this repeater. The getter returns the live EntityCollection from the
        /// RelationshipManager, so adding to it or removing from it changes the relationship. The
        /// setter ignores null and otherwise calls InitializeRelatedCollection, the path a
        /// deserializer takes.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepaterActivation")]
        public EntityCollection<tblSchemaRepaterActivation> tblSchemaRepaterActivation {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaRepaterActivation>("IxnerixModel.FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepaterActivation"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaRepaterActivation>("IxnerixModel.FK_tblSchemaRepaterActivation_tblSchemaRepeater", "tblSchemaRepaterActivation", value);
                }
            }
        }

        /// <summary>
        /// User mappings of this repeater, through
        /// FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater. They are handled the same way as the
        /// activation collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblUserSchemaRepeaterMapping")]
        public EntityCollection<tblUserSchemaRepeaterMapping> tblUserSchemaRepeaterMapping {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUserSchemaRepeaterMapping>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblUserSchemaRepeaterMapping"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUserSchemaRepeaterMapping>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblSchemaRepeater", "tblUserSchemaRepeaterMapping", value);
                }
            }
        }

        /// <summary>
        /// Events linked to this repeater. The property name carries Template, but the relationship
        /// name and target role strings it passes are FK_tblEvent_tblSchemaRepeater and tblEvent.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEvent_tblSchemaRepeater", "tblEvent")]
        public EntityCollection<tblEvent> tblEventTemplate {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblSchemaRepeater", "tblEvent"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblSchemaRepeater", "tblEvent", value);
                }
            }
        }

        /// <summary>
        /// The schema of this repeater, through FK_tblSchemaRepeater_tblSchema, a different
        /// relationship from the one tblSchemaOwnerMapping uses.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaRepeater_tblSchema", "tblSchema")]
        public tblSchema tblSchema {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaRepeater_tblSchema", "tblSchema").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaRepeater_tblSchema", "tblSchema").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<tblSchema> tblSchemaReference {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaRepeater_tblSchema", "tblSchema"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblSchemaRepeater_tblSchema", "tblSchema", value);
                }
            }
        }

        /// <summary>
        /// Repeating type of this repeater. The other end is the tblSchemaRepeater collection on
        /// tblSchemaRepeatingType, which passes the same relationship name.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeatingType")]
        public tblSchemaRepeatingType tblSchemaRepeatingType {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeatingType>("IxnerixModel.FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeatingType").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeatingType>("IxnerixModel.FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeatingType").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<tblSchemaRepeatingType> tblSchemaRepeatingTypeReference {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeatingType>("IxnerixModel.FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeatingType"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchemaRepeatingType>("IxnerixModel.FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeatingType", value);
                }
            }
        }

        /// <summary>
        /// Follows the same three steps as tblSchemaOwnerMapping.FkSchemaId: the pkId of the schema
        /// when one is present, then the first EntityKey value of the reference, then null.
        /// </summary>
        public String FkSchemaId {
            get {
                if (tblSchema != null)
                    return tblSchema.pkId;
                if (tblSchemaReference.EntityKey == null) {
                    return null;
                }
                return tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        /// <summary>
        /// Int form of the repeating type key. It returns the pkId of the type when one is present,
        /// else the first EntityKey value of the reference, turned into text and parsed, else -1
        /// when the reference holds no key. For example, a key value of 3 becomes "3" and parses
        /// back to 3. Int32.Parse throws a FormatException if that text is not an integer.
        /// </summary>
        public int FkSchemaRepeaterTypeId {
            get {
                if (tblSchemaRepeatingType != null)
                    return tblSchemaRepeatingType.pkId;
                if (tblSchemaRepeatingTypeReference.EntityKey == null) {
                    return -1;
                }
                return Int32.Parse(tblSchemaRepeatingTypeReference.EntityKey.EntityKeyValues[0].Value.ToString());
            }
            set { }
        }

        /// <summary>
        /// Formats the key for logs. It gives "SchemaRepeater id: null" while no key is set; for
        /// example, pkId "r1" gives "SchemaRepeater id: r1".
        /// </summary>
        public override string ToString() {
            if (this == null || pkId == null) {
                return string.Format("SchemaRepeater id: {0}", "null");
            }
            return string.Format("SchemaRepeater id: {0}", pkId);
        }
    }

    /// <summary>
    /// Entity that repeaters point to through FK_tblSchemaRepeater_tblSchemaRepeatingType. It is
    /// keyed by an int, with a required name and an optional description, and it holds only the
    /// collection end of that relationship.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblSchemaRepeatingType")]
    [DataContract(IsReference = true)]
    public class tblSchemaRepeatingType : EntityObject {
        private int _pkId;
        private string _name;
        private string _description;

        public tblSchemaRepeatingType() {
        }

        /// <summary>
        /// Sets the key and the required name; the description stays null.
        /// </summary>
        public static tblSchemaRepeatingType CreatetblSchemaRepeatingType(int pkId, string name) {
            tblSchemaRepeatingType tblSchemaRepeatingType = new tblSchemaRepeatingType();
            tblSchemaRepeatingType.pkId = pkId;
            tblSchemaRepeatingType.name = name;
            return tblSchemaRepeatingType;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int pkId {
            get { return _pkId; }
            set {
                if (_pkId != value) {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string name {
            get { return _name; }
            set {
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string description {
            get { return _description; }
            set {
                ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }

        /// <summary>
        /// All repeaters that point at this type. Both ends share one relationship, so adding a
        /// repeater here also sets that repeater's tblSchemaRepeatingType.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeater")]
        public EntityCollection<tblSchemaRepeater> tblSchemaRepeater {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeater"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepeater_tblSchemaRepeatingType", "tblSchemaRepeater", value);
                }
            }
        }
    }
}
