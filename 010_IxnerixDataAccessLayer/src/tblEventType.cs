/*
 * Maps one event type row for the Entity Framework object context. Each scalar property pairs a
 * private field with a setter that runs a partial Changing hook, reports the change to the change
 * tracker, stores the value through StructuralObject.SetValidValue and then runs a partial Changed
 * hook. Relationship properties reach the company, customer, classification, project, project
 * activity and schema rows, and the event, history, class, queue, competence and addon
 * collections, through the RelationshipManager this object exposes, so they keep no fields of
 * their own. The properties at the end build display text and foreign-key ids from those
 * relationships, reading a reference's EntityKey when the related row is not loaded. Several of
 * the text properties catch and log errors and return a placeholder.
 */
#pragma warning disable 1591

namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Ixnerix.Common;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEventType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblEventType : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new tblEventType object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="timeUnit">Initial value of the TimeUnit property.</param>
        /// <param name="isCustom">Initial value of the IsCustom property.</param>
        /// <param name="isActive">Initial value of the isActive property.</param>
        /// <param name="createDate">Initial value of the CreateDate property.</param>
        /// <param name="modifyDate">Initial value of the ModifyDate property.</param>
        public static tblEventType CreatetblEventType(global::System.String pkId, Int32 timeUnit, Boolean isCustom, Boolean isActive, global::System.DateTime createDate, global::System.DateTime modifyDate)
        {
            // The factory sets exactly the six properties mapped with IsNullable=false. Nullable
            // columns such as Alias, Name, Color and the time spans stay null, and every
            // relationship stays empty until the caller assigns it.
            tblEventType tblEventType = new tblEventType();
            // This goes through the pkId setter. On a new object the field is already null, so
            // passing a null id fails the inequality test there, skips SetValidValue and leaves
            // pkId null without an exception.
            tblEventType.pkId = pkId;
            tblEventType.TimeUnit = timeUnit;
            tblEventType.IsCustom = isCustom;
            // The name differs from IsCustom only in the case of its first letter. It must match
            // the property exactly, because the model name in the mapping attribute and in the
            // change reports is "isActive".
            tblEventType.isActive = isActive;
            tblEventType.CreateDate = createDate;
            tblEventType.ModifyDate = modifyDate;
            return tblEventType;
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
                // pkId is the only scalar here whose setter compares before doing anything.
                // Assigning the id it already holds raises no hooks and no change notifications.
                // Every other setter reports even when the value is unchanged.
                if (_pkId != value)
                {
                    // The Changing hook runs before the field is written, so an implementation can
                    // still read the old _pkId next to the incoming value.
                    OnpkIdChanging(value);
                    // ReportPropertyChanging must come before the write and ReportPropertyChanged
                    // after it. The object context uses this pair to record the property as
                    // modified, and a write outside the pair is not seen as a change when saving.
                    ReportPropertyChanging("pkId");
                    // The false argument marks the key as non-nullable, so replacing an existing
                    // id with null makes SetValidValue throw a ConstraintException, and the field
                    // keeps its old value.
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.String _pkId;
        /// <summary>
        /// These partial method declarations have no body here. If no other part of the partial
        /// class implements them, C# removes the calls, so the setter costs nothing extra.
        /// </summary>
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Alias
        {
            get
            {
                return _Alias;
            }
            set
            {
                // There is no equality check, so assigning the same alias still runs both hooks
                // and both change notifications.
                OnAliasChanging(value);
                ReportPropertyChanging("Alias");
                // true allows null, matching IsNullable=true on the mapping. A null or empty alias
                // is stored as given.
                _Alias = StructuralObject.SetValidValue(value, true, "Alias");
                ReportPropertyChanged("Alias");
                OnAliasChanged();
            }
        }
        private global::System.String _Alias;
        partial void OnAliasChanging(global::System.String value);
        partial void OnAliasChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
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
                // Name is nullable. The display properties below test it with
                // string.IsNullOrEmpty, so an empty name and a null name lead to the same output.
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TimeUnit
        {
            get
            {
                return _TimeUnit;
            }
            set
            {
                OnTimeUnitChanging(value);
                ReportPropertyChanging("TimeUnit");
                // TimeUnit is an Int32, so this overload of SetValidValue has no null case to
                // check. Any integer, including zero or a negative number, is stored unchanged.
                _TimeUnit = StructuralObject.SetValidValue(value, "TimeUnit");
                ReportPropertyChanged("TimeUnit");
                OnTimeUnitChanged();
            }
        }
        private global::System.Int32 _TimeUnit;
        partial void OnTimeUnitChanging(global::System.Int32 value);
        partial void OnTimeUnitChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> TimeStart
        {
            get
            {
                return _TimeStart;
            }
            set
            {
                OnTimeStartChanging(value);
                ReportPropertyChanging("TimeStart");
                // A null TimeStart is stored as null. It is passed as it stands to
                // Util.GetEventTime by DisplayStartTime and by every combined time label below.
                _TimeStart = StructuralObject.SetValidValue(value, "TimeStart");
                ReportPropertyChanged("TimeStart");
                OnTimeStartChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _TimeStart;
        partial void OnTimeStartChanging(Nullable<global::System.TimeSpan> value);
        partial void OnTimeStartChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> TimeEnd
        {
            get
            {
                return _TimeEnd;
            }
            set
            {
                OnTimeEndChanging(value);
                ReportPropertyChanging("TimeEnd");
                // TimeEnd is set on its own, with no check against TimeStart. An end earlier than
                // the start is accepted here.
                _TimeEnd = StructuralObject.SetValidValue(value, "TimeEnd");
                ReportPropertyChanged("TimeEnd");
                OnTimeEndChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _TimeEnd;
        partial void OnTimeEndChanging(Nullable<global::System.TimeSpan> value);
        partial void OnTimeEndChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> BreakStartTime
        {
            get
            {
                return _BreakStartTime;
            }
            set
            {
                OnBreakStartTimeChanging(value);
                ReportPropertyChanging("BreakStartTime");
                // BreakStartTime is a separate column. It is not read by any of the display
                // properties in this class.
                _BreakStartTime = StructuralObject.SetValidValue(value, "BreakStartTime");
                ReportPropertyChanged("BreakStartTime");
                OnBreakStartTimeChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _BreakStartTime;
        partial void OnBreakStartTimeChanging(Nullable<global::System.TimeSpan> value);
        partial void OnBreakStartTimeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> BreakInMinutes
        {
            get
            {
                return _BreakInMinutes;
            }
            set
            {
                OnBreakInMinutesChanging(value);
                ReportPropertyChanging("BreakInMinutes");
                // Minutes are stored as a nullable integer with no range check. Null means no
                // value was given, which is distinct from zero.
                _BreakInMinutes = StructuralObject.SetValidValue(value, "BreakInMinutes");
                ReportPropertyChanged("BreakInMinutes");
                OnBreakInMinutesChanged();
            }
        }
        private Nullable<global::System.Int32> _BreakInMinutes;
        partial void OnBreakInMinutesChanging(Nullable<global::System.Int32> value);
        partial void OnBreakInMinutesChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Color
        {
            get
            {
                return _Color;
            }
            set
            {
                OnColorChanging(value);
                ReportPropertyChanging("Color");
                // Color is a free string column. Nothing here parses it or keeps it in step with
                // originalColor.
                _Color = StructuralObject.SetValidValue(value, true, "Color");
                ReportPropertyChanged("Color");
                OnColorChanged();
            }
        }
        private global::System.String _Color;
        partial void OnColorChanging(global::System.String value);
        partial void OnColorChanged();

        /// <summary>
        /// The type's description, shown in the taxi context menu's list of event types.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // Description is the only scalar property here without partial Changing or Changed
                // hooks. Its setter reports to the change tracker and nothing else.
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String BgImage
        {
            get
            {
                return _BgImage;
            }
            set
            {
                OnBgImageChanging(value);
                ReportPropertyChanging("BgImage");
                // BgImage is a nullable string stored as given. No path or format is checked here.
                _BgImage = StructuralObject.SetValidValue(value, true, "BgImage");
                ReportPropertyChanged("BgImage");
                OnBgImageChanged();
            }
        }
        private global::System.String _BgImage;
        partial void OnBgImageChanging(global::System.String value);
        partial void OnBgImageChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsCustom
        {
            get
            {
                return _IsCustom;
            }
            set
            {
                OnIsCustomChanging(value);
                ReportPropertyChanging("IsCustom");
                // IsCustom is required by the mapping but, as a Boolean, always has a value. A new
                // object built without the factory starts as false.
                _IsCustom = StructuralObject.SetValidValue(value, "IsCustom");
                ReportPropertyChanged("IsCustom");
                OnIsCustomChanged();
            }
        }
        private global::System.Boolean _IsCustom;
        partial void OnIsCustomChanging(global::System.Boolean value);
        partial void OnIsCustomChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean isActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                OnisActiveChanging(value);
                ReportPropertyChanging("isActive");
                // isActive is stored like the other required Booleans. Nothing in this class reads
                // it.
                _isActive = StructuralObject.SetValidValue(value, "isActive");
                ReportPropertyChanged("isActive");
                OnisActiveChanged();
            }
        }
        private global::System.Boolean _isActive;
        partial void OnisActiveChanging(global::System.Boolean value);
        partial void OnisActiveChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
                OnCreateDateChanging(value);
                ReportPropertyChanging("CreateDate");
                // CreateDate is required and non-nullable. An object built with new rather than
                // the factory holds DateTime.MinValue until a date is assigned.
                _CreateDate = StructuralObject.SetValidValue(value, "CreateDate");
                ReportPropertyChanged("CreateDate");
                OnCreateDateChanged();
            }
        }
        private global::System.DateTime _CreateDate;
        partial void OnCreateDateChanging(global::System.DateTime value);
        partial void OnCreateDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime ModifyDate
        {
            get
            {
                return _ModifyDate;
            }
            set
            {
                OnModifyDateChanging(value);
                ReportPropertyChanging("ModifyDate");
                // ModifyDate is not updated automatically by any setter in this class. It changes
                // only when assigned.
                _ModifyDate = StructuralObject.SetValidValue(value, "ModifyDate");
                ReportPropertyChanged("ModifyDate");
                OnModifyDateChanged();
            }
        }
        private global::System.DateTime _ModifyDate;
        partial void OnModifyDateChanging(global::System.DateTime value);
        partial void OnModifyDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> userCount
        {
            get
            {
                return _userCount;
            }
            set
            {
                OnuserCountChanging(value);
                ReportPropertyChanging("userCount");
                // userCount is a plain nullable column. It is not computed from any of the
                // relationship collections.
                _userCount = StructuralObject.SetValidValue(value, "userCount");
                ReportPropertyChanged("userCount");
                OnuserCountChanged();
            }
        }
        private Nullable<global::System.Int32> _userCount;
        partial void OnuserCountChanging(Nullable<global::System.Int32> value);
        partial void OnuserCountChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String originalColor
        {
            get
            {
                return _originalColor;
            }
            set
            {
                OnoriginalColorChanging(value);
                ReportPropertyChanging("originalColor");
                // originalColor is independent of Color. Changing either one leaves the other
                // untouched.
                _originalColor = StructuralObject.SetValidValue(value, true, "originalColor");
                ReportPropertyChanged("originalColor");
                OnoriginalColorChanged();
            }
        }
        private global::System.String _originalColor;
        partial void OnoriginalColorChanging(global::System.String value);
        partial void OnoriginalColorChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> originalFkEventTypeClassificationId
        {
            get
            {
                return _originalFkEventTypeClassificationId;
            }
            set
            {
                OnoriginalFkEventTypeClassificationIdChanging(value);
                ReportPropertyChanging("originalFkEventTypeClassificationId");
                // This column is separate from the classification relationship. Setting it does
                // not move tblEventTypeClassification, and FkEventTypeClassificationId does not
                // read it.
                _originalFkEventTypeClassificationId = StructuralObject.SetValidValue(value, "originalFkEventTypeClassificationId");
                ReportPropertyChanged("originalFkEventTypeClassificationId");
                OnoriginalFkEventTypeClassificationIdChanged();
            }
        }
        private Nullable<global::System.Int32> _originalFkEventTypeClassificationId;
        partial void OnoriginalFkEventTypeClassificationIdChanging(Nullable<global::System.Int32> value);
        partial void OnoriginalFkEventTypeClassificationIdChanged();

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Value is null both when no company is linked and when the link exists but the
                // related row has not been loaded. The id properties at the end therefore fall
                // back to the reference's EntityKey.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblEventType_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblEventType_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                // This returns the EntityReference object itself rather than the related row. Its
                // EntityKey is known even when Value is not loaded, and it is what FkCompanyId
                // reads.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblEventType_tblCompany", "tblCompany");
            }
            set
            {
                // A null assignment is ignored, so this setter can never clear the reference. To
                // remove the link, set tblCompany to null instead.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblEventType_tblCompany", "tblCompany", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblCustomer", "tblCustomer")]
        public tblCustomer tblCustomer
        {
            get
            {
                // Reading tblCustomer does not load the row by itself. CustomerCommentsForEveryOne
                // depends on it being loaded already.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblEventType_tblCustomer", "tblCustomer").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblEventType_tblCustomer", "tblCustomer").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCustomer> tblCustomerReference
        {
            get
            {
                // AccountableId and CustomerId read this reference's EntityKey, which identifies
                // the customer without fetching the row.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblEventType_tblCustomer", "tblCustomer");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCustomer>("IxnerixModel.FK_tblEventType_tblCustomer", "tblCustomer", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblEventType", "tblEvent")]
        public EntityCollection<tblEvent> tblEvent
        {
            get
            {
                // The returned EntityCollection is the live set tracked by the relationship
                // manager. It is empty until related events are loaded or added, and adding to it
                // links the event to this type.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblEventType", "tblEvent");
            }
            set
            {
                // As with the references, assigning null keeps the existing collection. A non-null
                // collection is attached through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblEventType", "tblEvent", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblEventTypeClassification", "tblEventTypeClassification")]
        public tblEventTypeClassification tblEventTypeClassification
        {
            get
            {
                // The classification row, when loaded, provides the integer pkId that
                // FkEventTypeClassificationId and FkEventTypeClassification return first.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventTypeClassification>("IxnerixModel.FK_tblEventType_tblEventTypeClassification", "tblEventTypeClassification").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventTypeClassification>("IxnerixModel.FK_tblEventType_tblEventTypeClassification", "tblEventTypeClassification").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEventTypeClassification> tblEventTypeClassificationReference
        {
            get
            {
                // The EntityKey of this reference is parsed as an int when the classification row
                // is not loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventTypeClassification>("IxnerixModel.FK_tblEventType_tblEventTypeClassification", "tblEventTypeClassification");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventTypeClassification>("IxnerixModel.FK_tblEventType_tblEventTypeClassification", "tblEventTypeClassification", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblProject", "tblProject")]
        public tblProject tblProject
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblEventType_tblProject", "tblProject").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblEventType_tblProject", "tblProject").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblProject> tblProjectReference
        {
            get
            {
                // AccountableId and ProjectId use this reference's key, and AccountableId uses it
                // only when a customer key is also present.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblEventType_tblProject", "tblProject");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblProject>("IxnerixModel.FK_tblEventType_tblProject", "tblProject", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblProjectActivity", "tblProjectActivity")]
        public tblProjectActivity tblProjectActivity
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblEventType_tblProjectActivity", "tblProjectActivity").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblEventType_tblProjectActivity", "tblProjectActivity").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblProjectActivity> tblProjectActivityReference
        {
            get
            {
                // The activity key only matters to AccountableId when both a customer key and a
                // project key are set.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblEventType_tblProjectActivity", "tblProjectActivity");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblEventType_tblProjectActivity", "tblProjectActivity", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEventType_tblSchema", "tblSchema").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEventType_tblSchema", "tblSchema").Value = value;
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
                // FkSchemaId falls back to this key when tblSchema has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEventType_tblSchema", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblEventType_tblSchema", "tblSchema", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventTypeHistory_tblEventType", "tblEventTypeHistory")]
        public EntityCollection<tblEventTypeHistory> tblEventTypeHistory
        {
            get
            {
                // Like the other collections, this one is empty until loaded and cannot be
                // replaced with null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventTypeHistory>("IxnerixModel.FK_tblEventTypeHistory_tblEventType", "tblEventTypeHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventTypeHistory>("IxnerixModel.FK_tblEventTypeHistory_tblEventType", "tblEventTypeHistory", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventClass_tblEventType", "tblEventClass")]
        public EntityCollection<tblEventClass> tblEventClass
        {
            get
            {
                // The getter resolves the collection by relationship name on each call and keeps
                // no field here.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventClass>("IxnerixModel.FK_tblEventClass_tblEventType", "tblEventClass");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventClass>("IxnerixModel.FK_tblEventClass_tblEventType", "tblEventClass", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblEventType", "tblNeedEventQueue")]
        public EntityCollection<tblNeedEventQueue> tblNeedEventQueue
        {
            get
            {
                // The relationship name passed here must match the association declared in the
                // model, or the relationship manager cannot resolve it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblEventType", "tblNeedEventQueue");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblEventType", "tblNeedEventQueue", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventTypeCompetence_tblEventType", "tblEventTypeCompetence")]
        public EntityCollection<tblEventTypeCompetence> tblEventTypeCompetence
        {
            get
            {
                // Same pattern as the other collection properties, under a different relationship
                // name.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventTypeCompetence>("IxnerixModel.FK_tblEventTypeCompetence_tblEventType", "tblEventTypeCompetence");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventTypeCompetence>("IxnerixModel.FK_tblEventTypeCompetence_tblEventType", "tblEventTypeCompetence", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventAddon_tblEventType", "tblEventAddon")]
        public EntityCollection<tblEventAddon> tblEventAddon
        {
            get
            {
                // This is the last relationship collection. Like the others, null assignments
                // leave the existing collection unchanged.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventAddon>("IxnerixModel.FK_tblEventAddon_tblEventType", "tblEventAddon");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventAddon>("IxnerixModel.FK_tblEventAddon_tblEventType", "tblEventAddon", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds a prefixed id for the most specific linked level that has a key, without loading
        /// any related row. Example: customer key 12, project key 7 and activity key 3 give "A_3".
        /// Customer 12 and project 7 with no activity give "P_7". Customer 12 alone gives "C_12".
        /// </summary>
        public string AccountableId
        {
            get
            {
                // The customer key gates everything. With no customer key the result is "", even
                // if a project or activity key is set.
                if (tblCustomerReference.EntityKey != null)
                {
                    string key = "C_";

                    // EntityKeyValues[0] takes the first key member, which is the whole key for a
                    // single-column primary key. The value is turned into text with ToString.
                    string id = tblCustomerReference.EntityKey.EntityKeyValues[0].Value.ToString();

                    // The project is examined only inside the customer branch. Its prefix and id
                    // replace the customer's.
                    if (tblProjectReference.EntityKey != null)
                    {
                        key = "P_";
                        id = tblProjectReference.EntityKey.EntityKeyValues[0].Value.ToString();

                        // The activity check is nested inside the project check, so an activity
                        // key without a project key is ignored.
                        if (tblProjectActivityReference.EntityKey != null)
                        {
                            id = tblProjectActivityReference.EntityKey.EntityKeyValues[0].Value.ToString();
                            key = "A_";
                        }
                    }

                    return key + id;
                }

                // Reached only when no customer key is set. An empty string rather than null is
                // returned.
                return "";
            }
        }

        public string CustomerCommentsForEveryOne
        {
            get
            {
                // This reads the loaded customer through tblCustomer. If the customer row is not
                // loaded, the result is null even when a customer key exists.
                return this.tblCustomer != null ? this.tblCustomer.commentsForEveryone : null;
            }
        }

        public string CustomerId
        {
            get
            {
                // Unlike AccountableId, this returns the bare key without a prefix, and checks the
                // customer reference alone.
                if (tblCustomerReference.EntityKey != null)
                {
                    string id = tblCustomerReference.EntityKey.EntityKeyValues[0].Value.ToString();

                    return id;
                }

                // When no customer key is set, the fixed text "Övrigt" is returned instead of null
                // or "". ProjectId and ProjectActivityId use the same fallback.
                return "Övrigt";
            }
        }

        public string ProjectId
        {
            get
            {
                // This checks only the project reference. A project key is returned even when no
                // customer key is set.
                if (tblProjectReference.EntityKey != null)
                {
                    string id = tblProjectReference.EntityKey.EntityKeyValues[0].Value.ToString();

                    return id;
                }

                return "Övrigt";
            }
        }

        public string ProjectActivityId
        {
            get
            {
                // This checks only the activity reference, independent of the project and customer
                // links.
                if (tblProjectActivityReference.EntityKey != null)
                {
                    string id = tblProjectActivityReference.EntityKey.EntityKeyValues[0].Value.ToString();

                    return id;
                }

                return "Övrigt";
            }
        }

        public string DisplayStartTime
        {
            get
            {
                // The nullable TimeStart is passed as it stands, so any null handling is left to
                // Util.GetEventTime. No exception is caught here.
                return Ixnerix.Common.Util.GetEventTime(this.TimeStart);
            }
        }

        public string DisplayEndTime
        {
            get
            {
                // Same as DisplayStartTime, for TimeEnd. An exception from the formatter
                // propagates to the caller.
                return Ixnerix.Common.Util.GetEventTime(this.TimeEnd);
            }
        }

        /// <summary>
        /// A non-empty Name takes precedence. Otherwise the result is the formatted span from
        /// TimeStart to TimeEnd.
        /// </summary>
        public string DisplayDate
        {
            get
            {
                try
                {
                    // IsNullOrEmpty treats "" like null, so an empty name falls through to the
                    // time span.
                    if (!string.IsNullOrEmpty(this.Name))
                    {
                        return this.Name;
                    }
                    else
                    {
                        // Both nullable times go to the two-argument formatter. Any exception it
                        // throws is caught below.
                        return Ixnerix.Common.Util.GetEventTime(TimeStart, TimeEnd);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged with the current web user and the fixed source label
                    // "Ixnerix.DataAccessLayer.tblEvent". The label is the same in every display
                    // property of this type.
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Ixnerix.DataAccessLayer.tblEvent", ex);
                }

                // Reached only after a caught exception, since both branches of the try return.
                // The caller gets the placeholder "??-??" instead of an error.
                return "??-??";
            }
            // The setter is empty, so assigning this property compiles but changes nothing. The
            // same holds for the other display properties and for the Fk properties that have a
            // setter.
            set
            {
            }
        }

        public string DisplayDateLable
        {
            get
            {
                try
                {
                    // This always shows the time span and ignores Name. On failure it logs the
                    // error and returns "??-??".
                    return Ixnerix.Common.Util.GetEventTime(TimeStart, TimeEnd);
                }
                catch (Exception ex)
                {
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Ixnerix.DataAccessLayer.tblEvent", ex);
                }

                return "??-??";
            }
            set
            {
            }
        }

        public string DisplayDateLableAndNameNewLine
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(this.Name))
                    {
                        // Only the name is HTML-encoded. The time text goes out as returned by
                        // GetEventTime, and "<br/>" is raw markup, so the result is meant to be
                        // written into HTML as it stands.
                        return Ixnerix.Common.Util.GetEventTime(TimeStart, TimeEnd) + "<br/>" + System.Net.WebUtility.HtmlEncode(this.Name);
                    }
                    else
                    {
                        // Without a name, the output is the time span alone, with no trailing line
                        // break.
                        return Ixnerix.Common.Util.GetEventTime(TimeStart, TimeEnd);
                    }
                }
                catch (Exception ex)
                {
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Ixnerix.DataAccessLayer.tblEvent", ex);
                }

                return "??-??";
            }
            set
            {
            }
        }

        public string DisplayDateLableAndName
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(this.Name))
                    {
                        // Unlike the new-line variant, this joins with ", " and does not
                        // HTML-encode the name. Example: a span text of "08:00-16:00" and the name
                        // "Day" give "08:00-16:00, Day".
                        return Ixnerix.Common.Util.GetEventTime(TimeStart, TimeEnd) + ", " + this.Name;
                    }
                    else
                    {
                        return Ixnerix.Common.Util.GetEventTime(TimeStart, TimeEnd);
                    }
                }
                catch (Exception ex)
                {
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Ixnerix.DataAccessLayer.tblEvent", ex);
                }

                return "??-??";
            }
            set
            {
            }
        }

        public int FkEventTypeClassificationId
        {
            get
            {
                // The loaded classification row is used first. Its pkId is already an int, so no
                // parsing is needed.
                if (this.tblEventTypeClassification != null)
                {
                    return this.tblEventTypeClassification.pkId;
                }
                else
                {
                    if (tblEventTypeClassificationReference.EntityKey != null)
                    {
                        // The key value is turned into text and back through int.Parse. This is
                        // outside any try, so a key that is not an integer string throws a
                        // FormatException to the caller.
                        return int.Parse(tblEventTypeClassificationReference.EntityKey.EntityKeyValues[0].Value.ToString());
                    }
                }

                // -1 means neither a loaded classification nor a classification key is present.
                return -1;
            }
        }

        public string FkCompanyId
        {
            get
            {
                if (this.tblCompany != null)
                {
                    // FkCompanyId prefers the loaded company's pkId and otherwise reads the key,
                    // so it returns an id whether or not the company row has been loaded.
                    return this.tblCompany.pkId;
                }
                else
                {
                    if (tblCompanyReference.EntityKey != null)
                    {
                        // The company key value is returned as text, without parsing.
                        return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
                    }
                }

                // Null, not "", signals that no company is linked. This differs from the "Övrigt"
                // fallback of CustomerId.
                return null;
            }
            set
            {
            }
        }

        public string FkSchemaId
        {
            get
            {
                if (this.tblSchema != null)
                {
                    // FkSchemaId follows the same order as FkCompanyId: the loaded schema first,
                    // then the reference key, then null.
                    return this.tblSchema.pkId;
                }
                else
                {
                    if (tblSchemaReference.EntityKey != null)
                    {
                        return tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
                    }
                }

                return null;
            }
            set
            {
            }
        }


        /// <summary>
        /// Like FkEventTypeClassificationId, this returns -1 when there is no classification
        /// link.
        /// </summary>
        public int FkEventTypeClassification
        {
            // The branch order matches FkEventTypeClassificationId, including the int.Parse step
            // that can throw on a key that is not an integer.
            get
            {
                if (this.tblEventTypeClassification != null)
                {
                    return this.tblEventTypeClassification.pkId;
                }
                else if (tblEventTypeClassificationReference.EntityKey != null)
                {
                    return int.Parse(tblEventTypeClassificationReference.EntityKey.EntityKeyValues[0].Value.ToString());
                }

                return -1;
            }
            // The empty setter discards any assignment. The classification can only be changed
            // through tblEventTypeClassification or its reference.
            set
            {
            }
        }

        /// <summary>
        /// Example: pkId "abc" gives "EventType id: abc". When pkId is null, the literal text
        /// "null" is used, so the result is "EventType id: null" and the call does not throw.
        /// </summary>
        public override string ToString()
        {
            if (this != null && this.pkId != null)
                return string.Format("EventType id: {0}", pkId);
            else
                return string.Format("EventType id: {0}", "null");
        }


    }
}
