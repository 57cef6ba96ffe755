/*
 * Extends the mapped event entity with a factory, change-tracked scalar columns, relationship
 * accessors and computed scheduling values. Scalar setters run a partial Changing hook, report the
 * change to the Entity Framework state tracker, validate and store the value, then report the
 * change and run the Changed hook. Navigation properties read and write through the entity's
 * RelationshipManager, and the Fk… id properties return a related entity's key whether or not that
 * entity is loaded. The computed region turns the event type's time-of-day settings, attested rows
 * and absences into concrete start, end, break and minute values. It also splits an event around
 * its break and lazily caches hour, addon, OB and absence results obtained from helper singletons.
 */
using Ixnerix.DataAccessLayer.Salary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Ixnerix.DataAccessLayer
{
    [Serializable()]
    [System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEvent")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class tblEvent : System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblEvent object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="dateStart">Initial value of the dateStart property.</param>
        /// <param name="dateEnd">Initial value of the dateEnd property.</param>
        /// <param name="row">Initial value of the row property.</param>
        /// <param name="createDate">Initial value of the CreateDate property.</param>
        /// <param name="modifyDate">Initial value of the ModifyDate property.</param>
        /// <param name="count">Initial value of the Count property.</param>
        /// <param name="isDeletedMappedToRepeater">Initial value of the isDeletedMappedToRepeater property.</param>
        public static tblEvent CreatetblEvent(string pkId, global::System.DateTime dateStart, global::System.DateTime dateEnd, global::System.Int32 row, global::System.DateTime createDate, global::System.DateTime modifyDate, global::System.Int32 count, global::System.Boolean isDeletedMappedToRepeater)
        {
            // Sets only the non-nullable columns, each through its property setter, so change
            // notifications and validation run just as for any later assignment; a null pkId is
            // rejected by the key setter. Subject, Body, the foreign-key strings and
            // originalDateStart stay null, and orderBy keeps its field default of 0.
            return new tblEvent
            {
                pkId = pkId,
                dateStart = dateStart,
                dateEnd = dateEnd,
                row = row,
                CreateDate = createDate,
                ModifyDate = modifyDate,
                Count = count,
                isDeletedMappedToRepeater = isDeletedMappedToRepeater
            };
        }
        #endregion
        #region Primitive Properties
        /// <summary>
        /// Initialized to 0 rather than null, so a new instance reports orderBy 0 until a value is
        /// assigned or materialized. Its declaration sits here instead of beside the orderBy
        /// property further down.
        /// </summary>
        private System.Nullable<global::System.Int32> _orderBy = 0;
        
        /// <summary>
        /// There are no comments for pkId in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Only the key setter skips work when the value is unchanged; every other scalar
                // setter in this class reports a change on each assignment, even when the new
                // value equals the old one.
                if (_pkId != value)
                {
                    // The partial hooks run outside the change notifications; if no part of the
                    // class implements them, the compiler removes these calls entirely.
                    OnpkIdChanging(value);
                    // ReportPropertyChanging must come before the store and ReportPropertyChanged
                    // after it, so the state tracker sees the old value first and then marks the
                    // property modified; reordering them would hand the tracker the new value as
                    // the old one.
                    ReportPropertyChanging("pkId");
                    // Passing false marks the value non-nullable, so
                    // StructuralObject.SetValidValue throws a ConstraintException on null instead
                    // of storing it.
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.String _pkId;
        /// <summary>
        /// Declarations only; an implementation in another part of the class can inspect the
        /// incoming key before assignment or react after it.
        /// </summary>
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// There are no comments for Subject in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                // Unlike the key, Subject notifies on every assignment, including a repeat of the
                // current value, so the entity can be marked modified without any real change.
                OnSubjectChanging(value);
                ReportPropertyChanging("Subject");
                // Passing true permits null, matching IsNullable=true on the attribute; the string
                // is stored as given.
                _Subject = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Subject");
                ReportPropertyChanged("Subject");
                OnSubjectChanged();
            }
        }
        private global::System.String _Subject;
        partial void OnSubjectChanging(global::System.String value);
        partial void OnSubjectChanged();
    
        /// <summary>
        /// There are no comments for Body in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Body
        {
            get
            {
                return _Body;
            }
            set
            {
                OnBodyChanging(value);
                ReportPropertyChanging("Body");
                // Body follows the same nullable-string pattern as Subject; with false here,
                // clearing the body would throw a ConstraintException.
                _Body = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Body");
                ReportPropertyChanged("Body");
                OnBodyChanged();
            }
        }
        private global::System.String _Body;
        partial void OnBodyChanging(global::System.String value);
        partial void OnBodyChanged();
    
        /// <summary>
        /// There are no comments for dateStart in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime dateStart
        {
            get
            {
                // The computed times further down use only the date part of this value; its time
                // of day never enters WorkStartDateTime, BreakStartDateTime or the end-time
                // properties.
                return _dateStart;
            }
            set
            {
                OndateStartChanging(value);
                ReportPropertyChanging("dateStart");
                // The DateTime overload of SetValidValue takes no nullability flag because a
                // DateTime cannot be null.
                _dateStart = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "dateStart");
                ReportPropertyChanged("dateStart");
                OndateStartChanged();
            }
        }
        private global::System.DateTime _dateStart;
        partial void OndateStartChanging(global::System.DateTime value);
        partial void OndateStartChanged();
    
        /// <summary>
        /// There are no comments for dateEnd in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime dateEnd
        {
            get
            {
                return _dateEnd;
            }
            set
            {
                OndateEndChanging(value);
                ReportPropertyChanging("dateEnd");
                // The computed end times never read dateEnd; they combine dateStart's date with
                // the event type's TimeEnd and add a day when the shift crosses midnight.
                _dateEnd = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "dateEnd");
                ReportPropertyChanged("dateEnd");
                OndateEndChanged();
            }
        }
        private global::System.DateTime _dateEnd;
        partial void OndateEndChanging(global::System.DateTime value);
        partial void OndateEndChanged();
    
        /// <summary>
        /// There are no comments for orderBy in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> orderBy
        {
            get
            {
                return _orderBy;
            }
            set
            {
                OnorderByChanging(value);
                ReportPropertyChanging("orderBy");
                // As a nullable int, null is accepted here and replaces the initial 0.
                _orderBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "orderBy");
                ReportPropertyChanged("orderBy");
                OnorderByChanged();
            }
        }
        partial void OnorderByChanging(Nullable<global::System.Int32> value);
        partial void OnorderByChanged();
    
        /// <summary>
        /// There are no comments for fkSchemaRepeaterItemId in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String fkSchemaRepeaterItemId
        {
            get
            {
                return _fkSchemaRepeaterItemId;
            }
            set
            {
                OnfkSchemaRepeaterItemIdChanging(value);
                ReportPropertyChanging("fkSchemaRepeaterItemId");
                // A plain nullable string column; nothing in this class ties it to the
                // tblSchemaRepeaterTemplate navigation or to the Repeater property.
                _fkSchemaRepeaterItemId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "fkSchemaRepeaterItemId");
                ReportPropertyChanged("fkSchemaRepeaterItemId");
                OnfkSchemaRepeaterItemIdChanged();
            }
        }
        private global::System.String _fkSchemaRepeaterItemId;
        partial void OnfkSchemaRepeaterItemIdChanging(global::System.String value);
        partial void OnfkSchemaRepeaterItemIdChanged();
    
        /// <summary>
        /// There are no comments for row in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 row
        {
            get
            {
                return _row;
            }
            set
            {
                OnrowChanging(value);
                ReportPropertyChanging("row");
                // Non-nullable int supplied by the factory and copied unchanged into each part
                // made by SplitEventForOneDay.
                _row = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "row");
                ReportPropertyChanged("row");
                OnrowChanged();
            }
        }
        private global::System.Int32 _row;
        partial void OnrowChanging(global::System.Int32 value);
        partial void OnrowChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                // Copied as-is into every split part; nothing in this class stamps or updates it.
                _CreateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "CreateDate");
                ReportPropertyChanged("CreateDate");
                OnCreateDateChanged();
            }
        }
        private global::System.DateTime _CreateDate;
        partial void OnCreateDateChanging(global::System.DateTime value);
        partial void OnCreateDateChanged();
    
        /// <summary>
        /// There are no comments for ModifyDate in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                // The setter does not set the current time itself; callers choose the value, and
                // split parts inherit it from the source event.
                _ModifyDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ModifyDate");
                ReportPropertyChanged("ModifyDate");
                OnModifyDateChanged();
            }
        }
        private global::System.DateTime _ModifyDate;
        partial void OnModifyDateChanging(global::System.DateTime value);
        partial void OnModifyDateChanged();
    
        /// <summary>
        /// There are no comments for Count in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Count
        {
            get
            {
                return _Count;
            }
            set
            {
                OnCountChanging(value);
                ReportPropertyChanging("Count");
                // Non-nullable int set by the factory; this class only passes it along into split
                // parts.
                _Count = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Count");
                ReportPropertyChanged("Count");
                OnCountChanged();
            }
        }
        private global::System.Int32 _Count;
        partial void OnCountChanging(global::System.Int32 value);
        partial void OnCountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String fkRepeaterEventId
        {
            get
            {
                return _fkRepeaterEventId;
            }
            set
            {
                OnfkRepeaterEventIdChanging(value);
                ReportPropertyChanging("fkRepeaterEventId");
                // Nullable string column; split parts do not carry it over, because the factory
                // they are built with has no parameter for it.
                _fkRepeaterEventId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "fkRepeaterEventId");
                ReportPropertyChanged("fkRepeaterEventId");
                OnfkRepeaterEventIdChanged();
            }
        }
        private global::System.String _fkRepeaterEventId;
        partial void OnfkRepeaterEventIdChanging(global::System.String value);
        partial void OnfkRepeaterEventIdChanged();
    
        /// <summary>
        /// There are no comments for isDeletedMappedToRepeater in the schema.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean isDeletedMappedToRepeater
        {
            get
            {
                return _isDeletedMappedToRepeater;
            }
            set
            {
                OnisDeletedMappedToRepeaterChanging(value);
                ReportPropertyChanging("isDeletedMappedToRepeater");
                // Non-nullable bool required by the factory and therefore copied into each split
                // part.
                _isDeletedMappedToRepeater = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "isDeletedMappedToRepeater");
                ReportPropertyChanged("isDeletedMappedToRepeater");
                OnisDeletedMappedToRepeaterChanged();
            }
        }
        private global::System.Boolean _isDeletedMappedToRepeater;
        partial void OnisDeletedMappedToRepeaterChanging(global::System.Boolean value);
        partial void OnisDeletedMappedToRepeaterChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> originalDateStart
        {
            get
            {
                return _originalDateStart;
            }
            set
            {
                OnoriginalDateStartChanging(value);
                ReportPropertyChanging("originalDateStart");
                // Nullable DateTime, so null is a stored state of its own; the Original… time
                // properties below do not read it and take original times from the first attested
                // row instead.
                _originalDateStart = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "originalDateStart");
                ReportPropertyChanged("originalDateStart");
                OnoriginalDateStartChanged();
            }
        }
        private Nullable<global::System.DateTime> _originalDateStart;
        partial void OnoriginalDateStartChanging(Nullable<global::System.DateTime> value);
        partial void OnoriginalDateStartChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String fkOriginalNeedEventId
        {
            get
            {
                return _fkOriginalNeedEventId;
            }
            set
            {
                OnfkOriginalNeedEventIdChanging(value);
                ReportPropertyChanging("fkOriginalNeedEventId");
                // Nullable string with the same setter pattern as the other foreign-key strings;
                // split parts leave it null.
                _fkOriginalNeedEventId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "fkOriginalNeedEventId");
                ReportPropertyChanged("fkOriginalNeedEventId");
                OnfkOriginalNeedEventIdChanged();
            }
        }
        private global::System.String _fkOriginalNeedEventId;
        partial void OnfkOriginalNeedEventIdChanging(global::System.String value);
        partial void OnfkOriginalNeedEventIdChanged();

        #endregion
    	#region Navigation Properties
    
        /// <summary>
        /// There are no comments for tblSchema in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                // Value is null when no related tblSchema is attached or loaded, which is why
                // FkSchemaId falls back to the reference's EntityKey.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEvent_tblSchema", "tblSchema").Value;
            }
            // Assigning null through Value removes the relationship, unlike the tblSchemaReference
            // setter below, which ignores null.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEvent_tblSchema", "tblSchema").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblSchema in the schema.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblSchema> tblSchemaReference
        {
            get
            {
                // Returns the EntityReference object itself, which exposes Load, IsLoaded and
                // EntityKey without needing the related entity in memory.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEvent_tblSchema", "tblSchema");
            }
            set
            {
                // A null reference is ignored; a non-null one is adopted with
                // InitializeRelatedReference instead of being assigned through Value.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblEvent_tblSchema", "tblSchema", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for tblUsers in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                // Uses association FK_tblEvent_tblUsers; a second association,
                // FK_tblEvent_tblUsers_createdBy, reaches the same entity type through
                // tblUsersCreateBy, so the association name decides which user is read or set.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblUsers in the schema.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers", "tblUsers");
            }
            set
            {
                // Null is ignored here as in the other Reference setters; to clear the user,
                // assign null to tblUsers instead.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for tblSchemaRepeater in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblSchemaRepeater", "tblSchemaRepeater")]
        public tblSchemaRepeater tblSchemaRepeaterTemplate
        {
            get
            {
                // The C# property name ends in Template, while the association role it resolves
                // stays tblSchemaRepeater; both strings must match the model, not the property
                // name.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblEvent_tblSchemaRepeater", "tblSchemaRepeater").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblEvent_tblSchemaRepeater", "tblSchemaRepeater").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblSchemaRepeater in the schema.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblSchemaRepeater> tblSchemaRepeaterTemplateReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblEvent_tblSchemaRepeater", "tblSchemaRepeater");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchemaRepeater>("IxnerixModel.FK_tblEvent_tblSchemaRepeater", "tblSchemaRepeater", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblUsers_createdBy", "tblUsers")]
        public tblUsers tblUsersCreateBy
        {
            get
            {
                // Same target type as tblUsers but resolved through the createdBy association, so
                // setting one never changes the other.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers_createdBy", "tblUsers").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers_createdBy", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblUsers> tblUsersCreateByReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers_createdBy", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEvent_tblUsers_createdBy", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRequestEventMapping_tblEvent", "tblRequestEventMapping")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblRequestEventMapping> tblRequestEventMapping
        {
            get
            {
                // Returns the live EntityCollection, so adding to it relates a mapping row to this
                // event. Two associations link tblRequestEventMapping to events; this is
                // FK_tblRequestEventMapping_tblEvent, and tblRequestEventMapping1 is the
                // …_tblEvent1 one.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblEvent", "tblRequestEventMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblEvent", "tblRequestEventMapping", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventAbsence_tblEvent", "tblEventAbsence")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblEventAbsence> tblEventAbsence
        {
            get
            {
                // The end-time properties and SplitEventForOneDay look only at the first element
                // of this collection; further absence rows are ignored by them.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventAbsence>("IxnerixModel.FK_tblEventAbsence_tblEvent", "tblEventAbsence");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventAbsence>("IxnerixModel.FK_tblEventAbsence_tblEvent", "tblEventAbsence", value);
                }
            }
        }
    		
        /// <summary>
        /// There are no comments for tblStaffTime in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblEvent", "tblStaffTime")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblStaffTime> tblStaffTime
        {
            get
            {
                // HasStaffTime reports true as soon as this collection holds any row.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblEvent", "tblStaffTime");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblEvent", "tblStaffTime", value);
                }
            }
        }
        /// <summary>
        /// There are no comments for tblAttestedTimes in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblAttestedTimes_tblEvent", "tblAttestedTimes")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblAttestedTimes> tblAttestedTimes
        {
            get
            {
                // Any row here makes IsAttested true, and the attested time properties read only
                // the first row.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblAttestedTimes>("IxnerixModel.FK_tblAttestedTimes_tblEvent", "tblAttestedTimes");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblAttestedTimes>("IxnerixModel.FK_tblAttestedTimes_tblEvent", "tblAttestedTimes", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRequestEventMapping_tblEvent1", "tblRequestEventMapping")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblRequestEventMapping> tblRequestEventMapping1
        {
            get
            {
                // Second association to tblRequestEventMapping; its rows are separate from those
                // under tblRequestEventMapping.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblEvent1", "tblRequestEventMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblEvent1", "tblRequestEventMapping", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for tblObject in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblObject", "tblObject")]
        public tblObject tblObject
        {
            get
            {
                // FkObjectId reads the pkId of this entity when it is present and otherwise the
                // key stored in tblObjectReference.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObject>("IxnerixModel.FK_tblEvent_tblObject", "tblObject").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObject>("IxnerixModel.FK_tblEvent_tblObject", "tblObject").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblObject in the schema.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblObject> tblObjectReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObject>("IxnerixModel.FK_tblEvent_tblObject", "tblObject");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblObject>("IxnerixModel.FK_tblEvent_tblObject", "tblObject", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventUserMapping_tblEvent", "tblEventUserMapping")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblEventUserMapping> tblEventUserMapping
        {
            get
            {
                // Collection end of FK_tblEventUserMapping_tblEvent; the getter returns the live
                // collection rather than a copy.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblEvent", "tblEventUserMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblEvent", "tblEventUserMapping", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for tblEventType in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblEventType", "tblEventType")]
        public tblEventType tblEventType
        {
            get
            {
                // Almost every computed time below dereferences this entity and its TimeStart or
                // TimeEnd without a null check, so it must be loaded or attached before those
                // properties are read.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEvent_tblEventType", "tblEventType").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEvent_tblEventType", "tblEventType").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblEventType in the schema.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblEventType> tblEventTypeReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEvent_tblEventType", "tblEventType");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventType>("IxnerixModel.FK_tblEvent_tblEventType", "tblEventType", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblEvent", "tblEvent1")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblEvent> tblEvent1
        {
            get
            {
                // Self-association FK_tblEvent_tblEvent: tblEvent1 is its many end, holding other
                // tblEvent instances, while tblEvent2 below is its single end.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblEvent", "tblEvent1");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblEvent", "tblEvent1", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblEvent", "tblEvent")]
        public tblEvent tblEvent2
        {
            get
            {
                // Single end of the same self-association; setting it also makes this event appear
                // in the other event's tblEvent1 collection.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblEvent_tblEvent", "tblEvent").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblEvent_tblEvent", "tblEvent").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblEvent> tblEvent2Reference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblEvent_tblEvent", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblEvent_tblEvent", "tblEvent", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblEvent", "tblNeedEventQueue")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblNeedEventQueue> tblNeedEventQueue
        {
            get
            {
                // Two associations link tblNeedEventQueue to events; this is
                // FK_tblNeedEventQueue_tblEvent and tblNeedEventQueue1 is the …_tblEvent1 one.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblEvent", "tblNeedEventQueue");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblEvent", "tblNeedEventQueue", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblNeedEventQueue_tblEvent1", "tblNeedEventQueue")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblNeedEventQueue> tblNeedEventQueue1
        {
            get
            {
                // Second tblNeedEventQueue association, with rows separate from tblNeedEventQueue.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblEvent1", "tblNeedEventQueue");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblEvent1", "tblNeedEventQueue", value);
                }
            }
        }
        #endregion
        #region DataTransferInfo        
        ///<summary>
        /// There are no comments for FkEventTypeId in the schema.
        /// </summary>
        public System.String FkEventTypeId
        {
            get
            {
                // Prefers the loaded entity's pkId; otherwise uses the key the reference holds
                // when the relationship is known but the entity is not in memory, and returns null
                // only when neither exists.
                if (this.tblEventType != null)
                {
                    return this.tblEventType.pkId;
                }
                else if (this.tblEventTypeReference.EntityKey == null)
                {
                    // No related entity and no key means no event type is related at all.
                    return null;
                }
                else
                {
                    // Reads only the first member of the EntityKey and converts it with ToString,
                    // so a key member holding 42 would come back as "42".
                    return this.tblEventTypeReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                if (this.tblEventType != null)
                {
                    // Writes to the loaded related entity's own pkId; it does not point this event
                    // at a different event type.
                    this.tblEventType.pkId = value;
                }
                else
                {
                    var reference = this.tblEventTypeReference.IsLoaded;
                }
            }
        }
        
        ///<summary>
        /// There are no comments for FkUserId in the schema.
        /// </summary>
        public System.String FkUserId
        {
            get
            {
                // Same three-step lookup as FkEventTypeId, over the FK_tblEvent_tblUsers
                // association; SplitEventForOneDay reads this to build each part's user.
                if (this.tblUsers != null)
                {
                    return this.tblUsers.pkId;
                }
                else if (this.tblUsersReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    // Key-only path used when the user is related but was not materialized with
                    // the event.
                    return this.tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                if (this.tblUsers != null)
                {
                    // Changes the pkId of the loaded user object itself rather than choosing
                    // another user.
                    this.tblUsers.pkId = value;
                }
                else
                {
                    var reference = this.tblUsersReference.IsLoaded;
                }
            }
        }
        /// <summary>
        /// Same lookup as FkUserId but over the createdBy association; its setter has only the
        /// loaded-entity branch and does nothing when no creator is loaded.
        /// </summary>
        public System.String FkUserCreatedById
        {
            get
            {
                if (this.tblUsersCreateBy != null)
                {
                    return this.tblUsersCreateBy.pkId;
                }
                else if (this.tblUsersCreateByReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    return this.tblUsersCreateByReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                if (this.tblUsersCreateBy != null)
                {
                    this.tblUsersCreateBy.pkId = value;
                }
            }
        }
        ///<summary>
        /// There are no comments for FkSchemaId in the schema.
        /// </summary>
        public System.String FkSchemaId
        {
            // Same lookup for the schema; SplitEventForOneDay reads tblSchema directly rather than
            // this property.
            get
            {
                if (this.tblSchema != null)
                {
                    return this.tblSchema.pkId;
                }
                else if (this.tblSchemaReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    // Key-only path, taking the first EntityKey member as a string as in the other
                    // Fk properties.
                    return this.tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                if (this.tblSchema != null)
                {
                    this.tblSchema.pkId = value;
                }
                else
                {
                    var reference = this.tblSchemaReference.IsLoaded;
                }
            }
        }

        /// <summary>
        /// Splits a scheduled event whose type has a break into up to three new detached events:
        /// the work before the break, the break itself and the work after it, each with its own
        /// type object carrying adjusted TimeStart and TimeEnd. Events without a break, or whose
        /// type has TimeUnit 0 or less, come back as a one-element list. Any exception is logged
        /// with this event's pkId and rethrown.
        /// </summary>
        public List<tblEvent> SplitEventForOneDay()
        {
            try
            {
                List<tblEvent> splittedEvents = new List<tblEvent>();
                // The source is read under this alias by all three copy blocks and is never
                // modified by them.
                tblEvent anEvent = this;

                // BreakStartDateTime is non-null only when tblEventType exists, BreakStartTime is
                // set and BreakInMinutes is positive, so the TimeUnit check cannot meet a null
                // type. Example: type 08:00–17:00 with a 30-minute break at 12:00 and TimeUnit 1
                // enters this branch.
                if (anEvent.BreakStartDateTime != null && anEvent.tblEventType.TimeUnit > 0) //Need to split event since break exist.
                {
                    #region Existing Event event, resetting the Event_Type. setting the  TimeStart and EndTime to the BreakStart & BreakEnd
                    // Each part is a new object built through the factory with the source's pkId,
                    // so all parts share one key and none is attached to a context; columns the
                    // factory does not take, such as Subject, Body and orderBy, keep their
                    // defaults.
                    tblEvent existingEvent = CreatetblEvent(anEvent.pkId, anEvent.dateStart, anEvent.dateEnd, anEvent.row, anEvent.CreateDate
                            , anEvent.ModifyDate, anEvent.Count, anEvent.isDeletedMappedToRepeater);
                    
                    // Only the user id is carried over, as a fresh tblUsers holding FkUserId; the
                    // copy's other user fields stay empty.
                    existingEvent.tblUsers = new tblUsers() { pkId = anEvent.FkUserId };
                    // The type is rebuilt rather than shared because each part needs its own
                    // TimeStart and TimeEnd; editing the source's type would change the source
                    // event and every part together.
                    existingEvent.tblEventType = tblEventType.CreatetblEventType(anEvent.tblEventType.pkId, anEvent.tblEventType.TimeUnit
                        , anEvent.tblEventType.IsCustom, anEvent.tblEventType.isActive, anEvent.tblEventType.CreateDate, anEvent.tblEventType.ModifyDate);
                    // Classification, schema and station are dereferenced without null checks, so
                    // an event lacking any of them lands in the catch block, is logged and
                    // rethrown.
                    existingEvent.tblEventType.tblEventTypeClassification = new tblEventTypeClassification()
                    {
                        pkId = anEvent.tblEventType.tblEventTypeClassification.pkId,
                        classification = anEvent.tblEventType.tblEventTypeClassification.classification
                    };
                    // Only pkId and name of schema and station are copied; the station's company
                    // is not, so FKCompanyId on a part falls back to the current web user.
                    existingEvent.tblSchema = new tblSchema() { pkId = anEvent.tblSchema.pkId, name = anEvent.tblSchema.name };
                    existingEvent.tblSchema.tblStation = new tblStation() { pkId = anEvent.tblSchema.tblStation.pkId, name = anEvent.tblSchema.tblStation.name };
                    
                    // Display fields are copied so the first part looks like the source event.
                    existingEvent.tblEventType.Alias = anEvent.tblEventType.Alias;
                    existingEvent.tblEventType.BgImage = anEvent.tblEventType.BgImage;
                    existingEvent.tblEventType.Color = anEvent.tblEventType.Color;
                    existingEvent.tblEventType.Name = anEvent.tblEventType.Name;
                    existingEvent.tblEventType.TimeStart = anEvent.tblEventType.TimeStart;
                    // The first part ends where the break starts. Example: 08:00–17:00 with a
                    // break at 12:00 gives 08:00–12:00.
                    existingEvent.tblEventType.TimeEnd = anEvent.tblEventType.BreakStartTime;
                    // Break fields are cleared on every part, so a part's BreakStartDateTime is
                    // null and splitting that part again returns it unchanged.
                    existingEvent.tblEventType.BreakInMinutes = 0;
                    existingEvent.tblEventType.BreakStartTime = null;
                    #endregion

                    #region New Break Event
                    // Second part, built the same way as the first and sharing the same pkId.
                    tblEvent breakEvent = CreatetblEvent(anEvent.pkId, anEvent.dateStart, anEvent.dateEnd, anEvent.row, anEvent.CreateDate
                            , anEvent.ModifyDate, anEvent.Count, anEvent.isDeletedMappedToRepeater);
                    breakEvent.tblUsers = new tblUsers() { pkId = anEvent.FkUserId };
                    breakEvent.tblEventType = tblEventType.CreatetblEventType(anEvent.tblEventType.pkId, anEvent.tblEventType.TimeUnit
                        , anEvent.tblEventType.IsCustom, anEvent.tblEventType.isActive, anEvent.tblEventType.CreateDate, anEvent.tblEventType.ModifyDate);
                    breakEvent.tblEventType.tblEventTypeClassification = new tblEventTypeClassification()
                    {
                        pkId = anEvent.tblEventType.tblEventTypeClassification.pkId,
                        classification = anEvent.tblEventType.tblEventTypeClassification.classification
                    };
                    breakEvent.tblSchema = new tblSchema() { pkId = anEvent.tblSchema.pkId, name = anEvent.tblSchema.name };
                    breakEvent.tblSchema.tblStation = new tblStation() { pkId = anEvent.tblSchema.tblStation.pkId, name = anEvent.tblSchema.tblStation.name };

                    // Alias and background image come from the source, while Color and Name are
                    // replaced just below.
                    breakEvent.tblEventType.Alias = anEvent.tblEventType.Alias;
                    breakEvent.tblEventType.BgImage = anEvent.tblEventType.BgImage;

                    // The break part starts at the break time, for example 12:00.
                    breakEvent.tblEventType.TimeStart = anEvent.tblEventType.BreakStartTime;
                    // Break end is break start plus BreakInMinutes: 12:00 plus 30 gives 12:30. The
                    // sum is a TimeSpan that may reach 24 hours or more, which the overnight block
                    // below handles.
                    breakEvent.tblEventType.TimeEnd = (anEvent.tblEventType.BreakStartTime).Value.Add(new TimeSpan(0, (anEvent.tblEventType.BreakInMinutes).Value, 0));
                    // The break part takes fixed literal Color and Name values instead of the
                    // source type's.
                    breakEvent.tblEventType.Color = "708090";
                    breakEvent.tblEventType.Name = "Rast";
                    // Cleared so the break part carries no break of its own.
                    breakEvent.tblEventType.BreakInMinutes = 0;
                    breakEvent.tblEventType.BreakStartTime = null;
                    #endregion

                    #region Create Rest event after break incase PMO's
                    // Third part for the work after the break, built the same way and sharing the
                    // same pkId.
                    tblEvent afterBreak = CreatetblEvent(anEvent.pkId, anEvent.dateStart, anEvent.dateEnd, anEvent.row, anEvent.CreateDate
                            , anEvent.ModifyDate, anEvent.Count, anEvent.isDeletedMappedToRepeater);
                    afterBreak.tblUsers = new tblUsers() { pkId = anEvent.FkUserId };
                    afterBreak.tblEventType = tblEventType.CreatetblEventType(anEvent.tblEventType.pkId, anEvent.tblEventType.TimeUnit
                        , anEvent.tblEventType.IsCustom, anEvent.tblEventType.isActive, anEvent.tblEventType.CreateDate, anEvent.tblEventType.ModifyDate);
                    afterBreak.tblEventType.tblEventTypeClassification = new tblEventTypeClassification()
                    {
                        pkId = anEvent.tblEventType.tblEventTypeClassification.pkId,
                        classification = anEvent.tblEventType.tblEventTypeClassification.classification
                    };
                    afterBreak.tblSchema = new tblSchema() { pkId = anEvent.tblSchema.pkId, name = anEvent.tblSchema.name };
                    afterBreak.tblSchema.tblStation = new tblStation() { pkId = anEvent.tblSchema.tblStation.pkId, name = anEvent.tblSchema.tblStation.name };

                    afterBreak.tblEventType.Alias = anEvent.tblEventType.Alias;
                    afterBreak.tblEventType.BgImage = anEvent.tblEventType.BgImage;

                    // Colour and name revert to the source's, so only the middle part is styled
                    // differently.
                    afterBreak.tblEventType.Color = anEvent.tblEventType.Color;
                    afterBreak.tblEventType.Name = anEvent.tblEventType.Name;
                    // Copies the break's end at this point, before any wrap below;
                    // Nullable<TimeSpan> is a value type, so the later subtraction on the break's
                    // end does not reach this copy, which is why it is wrapped separately.
                    afterBreak.tblEventType.TimeStart = breakEvent.tblEventType.TimeEnd;
                    // Runs to the source type's end. Example: 12:30–17:00.
                    afterBreak.tblEventType.TimeEnd = anEvent.tblEventType.TimeEnd;
                    afterBreak.tblEventType.BreakInMinutes = 0;
                    afterBreak.tblEventType.BreakStartTime = null;
                    #endregion

                    #region set Absence,     
                    // Only the first absence row is copied, identically into all three parts and
                    // with its original start and stop times; when the source has no absence rows,
                    // the parts get no absence collection.
                    if (anEvent.tblEventAbsence != null && anEvent.tblEventAbsence.Any())
                    {
                        // Assigning goes through the navigation setter, which adopts the new empty
                        // collection with InitializeRelatedCollection before the copy is added.
                        existingEvent.tblEventAbsence = new System.Data.Objects.DataClasses.EntityCollection<tblEventAbsence>();
                        // FirstOrDefault is evaluated again for each field; the collection does
                        // not change between calls, so each returns the same row, whose tblAbsence
                        // must be set or this throws.
                        existingEvent.tblEventAbsence.Add(new tblEventAbsence()
                        {
                            pkId = anEvent.tblEventAbsence.FirstOrDefault().pkId,
                            startTime = anEvent.tblEventAbsence.FirstOrDefault().startTime,
                            stopTime = anEvent.tblEventAbsence.FirstOrDefault().stopTime,
                            tblAbsence = new tblAbsence()
                            {
                                pkId = anEvent.tblEventAbsence.FirstOrDefault().tblAbsence.pkId,
                                absenceName = anEvent.tblEventAbsence.FirstOrDefault().tblAbsence.absenceName
                            }
                        });
                        breakEvent.tblEventAbsence = new System.Data.Objects.DataClasses.EntityCollection<tblEventAbsence>();
                        breakEvent.tblEventAbsence.Add(new tblEventAbsence()
                        {
                            pkId = anEvent.tblEventAbsence.FirstOrDefault().pkId,
                            startTime = anEvent.tblEventAbsence.FirstOrDefault().startTime,
                            stopTime = anEvent.tblEventAbsence.FirstOrDefault().stopTime,
                            tblAbsence = new tblAbsence()
                            {
                                pkId = anEvent.tblEventAbsence.FirstOrDefault().tblAbsence.pkId,
                                absenceName = anEvent.tblEventAbsence.FirstOrDefault().tblAbsence.absenceName
                            }
                        });
                        afterBreak.tblEventAbsence = new System.Data.Objects.DataClasses.EntityCollection<tblEventAbsence>();
                        afterBreak.tblEventAbsence.Add(new tblEventAbsence()
                        {
                            pkId = anEvent.tblEventAbsence.FirstOrDefault().pkId,
                            startTime = anEvent.tblEventAbsence.FirstOrDefault().startTime,
                            stopTime = anEvent.tblEventAbsence.FirstOrDefault().stopTime,
                            tblAbsence = new tblAbsence()
                            {
                                pkId = anEvent.tblEventAbsence.FirstOrDefault().tblAbsence.pkId,
                                absenceName = anEvent.tblEventAbsence.FirstOrDefault().tblAbsence.absenceName
                            }
                        });
                    }
                    #endregion

                    #region if event continues over night
                    // A break ending at or past midnight, such as 23:45 plus 30 minutes giving
                    // 24:15 with TotalHours 24.25, is brought back into one day as 00:15 on both
                    // the break's end and the following part's start, and the following part is
                    // flagged as lying on the next day.
                    if (breakEvent.tblEventType.TimeEnd.Value.TotalHours >= 24)
                    {
                        breakEvent.tblEventType.TimeEnd = breakEvent.tblEventType.TimeEnd.Value.Subtract(new TimeSpan(24, 0, 0));
                        afterBreak.tblEventType.TimeStart = afterBreak.tblEventType.TimeStart.Value.Subtract(new TimeSpan(24, 0, 0));
                        afterBreak.IsEventSplitAndLastPartOnNextDay = true;
                    }
                    else if (anEvent.BreakStartDateTime.Value.Date > anEvent.OriginalWorkStartDateTime.Date)
                    {
                        // Reached when the break end stays under 24 hours but the break starts on
                        // a later date than the shift start, as with a 22:00–06:00 shift and a
                        // break at 02:00; both the break and the following part are then flagged.
                        afterBreak.IsEventSplitAndLastPartOnNextDay = true;
                        breakEvent.IsEventSplitAndLastPartOnNextDay = true;
                    }
                    #endregion

                    // The first part is left out when the break starts right at the shift start,
                    // since it would have no length. Example: an 08:00 shift with a break at 08:00
                    // yields only the break and the following part.
                    if (anEvent.tblEventType.TimeStart != breakEvent.tblEventType.TimeStart)
                    {
                        splittedEvents.Add(existingEvent);
                    }

                    splittedEvents.Add(breakEvent);

                    // The following part is left out when the break ends exactly at the source's
                    // TimeEnd; after an overnight wrap the compared break end is the wrapped
                    // value, such as 00:15.
                    if (anEvent.tblEventType.TimeEnd != breakEvent.tblEventType.TimeEnd)
                    {
                        splittedEvents.Add(afterBreak);    
                    }
                }
                else
                {
                    // No copy is made here; the caller receives this very instance.
                    splittedEvents.Add(anEvent);
                }

                return splittedEvents;
            }
            catch (Exception ex)
            {
                // Logs the current web user, the type's full name, the method name and this
                // event's pkId; the bare throw rethrows the same exception with its stack trace
                // intact.
                Ixnerix.DataAccessLayer.DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "SplitEventForOneDay", ex, this.pkId);
                throw;
            }
        }

        /// <summary>
        /// In-memory flag with no EDM attribute, so the model does not map it; only
        /// SplitEventForOneDay sets it, on parts it creates, and it stays false elsewhere unless a
        /// caller assigns it.
        /// </summary>
        private bool isEventSplitAndLastPartOnNextDay = false;
        public bool IsEventSplitAndLastPartOnNextDay
        {
            get
            {
                return isEventSplitAndLastPartOnNextDay;
            }

            set
            {
                isEventSplitAndLastPartOnNextDay = value;
            }
        }

        ///<summary>
        /// There are no comments for FkObjectId in the schema.
        /// </summary>
        public System.String FkObjectId
        {
            get
            {
                if (this.tblObject != null)
                {
                    return this.tblObject.pkId;
                }
                else if (this.tblObjectReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    return this.tblObjectReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                if (this.tblObject != null)
                {
                    this.tblObject.pkId = value;
                }
                else
                {
                    var reference = this.tblObjectReference.IsLoaded;
                }
            }
        }
        
        
        
        ///<summary>
        /// There are no comments for FkSchemaRepeaterTemplateId in the schema.
        /// </summary>
        public System.String FkSchemaRepeaterTemplateId
        {
            get
            {
                if (this.tblSchemaRepeaterTemplate != null)
                {
                    return this.tblSchemaRepeaterTemplate.pkId;
                }
                else if (this.tblSchemaRepeaterTemplateReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    return this.tblSchemaRepeaterTemplateReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                if (this.tblSchemaRepeaterTemplate != null)
                {
                    this.tblSchemaRepeaterTemplate.pkId = value;
                }
                else
                {
                    var reference = this.tblSchemaRepeaterTemplateReference.IsLoaded;
                }
            }
        }


        #endregion
        
        #region Event Extra
        /// <summary>
        /// Unmapped holder for a tblSchemaRepeater, separate from the tblSchemaRepeaterTemplate
        /// navigation; nothing in this class reads or fills it.
        /// </summary>
        private tblSchemaRepeater _Repeater;
        public tblSchemaRepeater Repeater
        {
            get { return _Repeater; }
            set { _Repeater = value; }
        }

        #region PMO

        public System.DateTime WorkStartDateTime
        {
            get
            {
                // Combines dateStart's date with TimeStart's hours and minutes, dropping seconds
                // and dateStart's own time. Example: dateStart day D at 15:10 with TimeStart 08:30
                // gives D 08:30. Only the Hours component is used, so a TimeStart of 24:15 would
                // give D 00:15.
                return _dateStart.Date.AddHours(this.tblEventType.TimeStart.Value.Hours).AddMinutes(this.tblEventType.TimeStart.Value.Minutes);
            }
        }

        public System.DateTime WorkEndDateTime
        {
            get
            {
                // Built from dateStart's date, the same as the start, before the midnight check
                // below.
                System.DateTime dtEnd = _dateStart.Date.AddHours(this.tblEventType.TimeEnd.Value.Hours).AddMinutes(this.tblEventType.TimeEnd.Value.Minutes);

                // An end equal to or earlier than the start means the shift crosses midnight.
                // Example: 22:00–06:00 on day D ends D+1 06:00, and 08:00–08:00 becomes a full 24
                // hours.
                if (this.tblEventType.TimeStart >= this.tblEventType.TimeEnd)
                {
                    dtEnd = dtEnd.AddDays(1);
                }
                return dtEnd;
            }
        }

        public System.DateTime OriginalWorkStartDateTime
        {
            get
            {
                // IsAttested can be true through its setter with no rows, so the row count is
                // checked as well; the first attested row's originalSchemaStartTime then replaces
                // the type's TimeStart.
                if (IsAttested && this.tblAttestedTimes.Count() > 0)
                {
                    return _dateStart.Date.AddHours(this.tblAttestedTimes.FirstOrDefault().originalSchemaStartTime.Hours).AddMinutes(this.tblAttestedTimes.FirstOrDefault().originalSchemaStartTime.Minutes);
                }
                else
                {
                    return WorkStartDateTime;
                }
            }
        }

        public System.DateTime OriginalWorkEndDateTime
        {
            get
            {
                if (IsAttested && this.tblAttestedTimes.Count() > 0)
                {
                    System.DateTime dtEndFinal = _dateStart.Date.AddHours(this.tblAttestedTimes.FirstOrDefault().originalSchehmaEndTime.Hours).AddMinutes(this.tblAttestedTimes.FirstOrDefault().originalSchehmaEndTime.Minutes);

                    // Same midnight rule as WorkEndDateTime, applied to the first attested row's
                    // original start and end: start 22:00 and end 06:00 add one day.
                    if (this.tblAttestedTimes.FirstOrDefault().originalSchemaStartTime >= this.tblAttestedTimes.FirstOrDefault().originalSchehmaEndTime)
                    {
                        dtEndFinal = dtEndFinal.AddDays(1);
                    }

                    return dtEndFinal;
                }
                else
                {
                    return WorkEndDateTime;
                }
            }
        }
        
        public System.DateTime AttestedWorkStartDateTime
        {
            get
            {
                // Only IsAttested is checked here, so whenever the flag is true the first attested
                // row must exist for this to return a value.
                if (IsAttested)
                {
                    return _dateStart.Date.AddHours(this.tblAttestedTimes.FirstOrDefault().attestedStartTime.Hours).AddMinutes(this.tblAttestedTimes.FirstOrDefault().attestedStartTime.Minutes);
                }
                else
                {
                    return WorkStartDateTime;
                }
            }
        }

        public System.DateTime AttestedWorkEndDateTime
        {
            get
            {
                if (IsAttested)
                {
                    System.DateTime dtEndFinal = _dateStart.Date.AddHours(this.tblAttestedTimes.FirstOrDefault().attestedEndTime.Hours).AddMinutes(this.tblAttestedTimes.FirstOrDefault().attestedEndTime.Minutes);

                    // Same midnight rule on the attested pair: attested 21:00–05:00 on day D ends
                    // D+1 05:00.
                    if (this.tblAttestedTimes.FirstOrDefault().attestedStartTime >= this.tblAttestedTimes.FirstOrDefault().attestedEndTime)
                    {
                        dtEndFinal = dtEndFinal.AddDays(1);
                    }

                    return dtEndFinal;
                }
                else
                {
                    // Unattested events fall back to WorkEndDateTimeExclAbsence rather than
                    // WorkEndDateTime, so an absence that begins after the shift start moves this
                    // end to the absence start.
                    return WorkEndDateTimeExclAbsence;
                }
            }
        }

        /// <summary>
        /// Whole minutes truncated by the int cast. Attested events measure from attested start to
        /// the end excluding absence and break; unattested ones from scheduled start to
        /// WorkEndDateTimeExclAbsence, where no break is subtracted. Example: 08:00–17:00 with a
        /// 30-minute break and no absence gives 510 when attested and 540 when not.
        /// </summary>
        public int AttestedWorkMinutes
        {
            get
            {
                if (IsAttested)
                {
                    return (int)(this.AttestedWorkEndDateTimeExclAbsenceAndBreak - AttestedWorkStartDateTime).TotalMinutes;
                }
                else
                {
                    return (int)(this.WorkEndDateTimeExclAbsence - WorkStartDateTime).TotalMinutes;
                }
                
            }
        }

        /// <summary>
        /// End of attested work after the first absence and the break are taken into account. With
        /// an absence starting exactly at the attested start the end is that absence's stop time;
        /// with one starting later it is the absence's start; with none it is the attested end less
        /// BreakInMinutes. Unattested events use the scheduled variant below.
        /// </summary>
        public System.DateTime AttestedWorkEndDateTimeExclAbsenceAndBreak
        {
            get
            {
                if (IsAttested)
                {
                    System.DateTime dtEndFinal = _dateStart.Date;

                    System.TimeSpan start;
                    System.TimeSpan end;
                    if (this.tblEventAbsence.Count > 0)
                    {
                        // Compares exact TimeSpans, so an absence one minute after the attested
                        // start takes the else branch; both startTime and stopTime must have
                        // values.
                        if (this.tblEventAbsence.FirstOrDefault().startTime.Value == this.tblAttestedTimes.FirstOrDefault().attestedStartTime)
                        {
                            start = this.tblEventAbsence.FirstOrDefault().startTime.Value;
                            end = this.tblEventAbsence.FirstOrDefault().stopTime.Value;
                        }
                        else
                        {
                            start = this.tblAttestedTimes.FirstOrDefault().attestedStartTime;
                            end = this.tblEventAbsence.FirstOrDefault().startTime.Value;
                        }
                    }
                    else
                    {
                        start = this.tblAttestedTimes.FirstOrDefault().attestedStartTime;
                        end = this.tblAttestedTimes.FirstOrDefault().attestedEndTime;
                    }

                    // Only hours and minutes of the chosen end are added to dateStart's date.
                    dtEndFinal = dtEndFinal.AddHours(end.Hours).AddMinutes(end.Minutes);

                    // An end at or before the start means the window crosses midnight. Example:
                    // start 22:00 and end 06:00 give D+1 06:00.
                    if (end <= start)
                    {
                        dtEndFinal = dtEndFinal.AddDays(1);
                    }

                    // The break is removed only when there are no absence rows, and BreakInMinutes
                    // 0 leaves the end unchanged. Example: end 17:00 with 30 minutes gives 16:30.
                    if (this.tblEventType.BreakInMinutes != null && this.tblEventAbsence.Count == 0)
                    {
                        dtEndFinal = dtEndFinal.AddMinutes(-this.tblEventType.BreakInMinutes.Value);
                    }

                    return dtEndFinal;
                }
                else
                {
                    return WorkEndDateTimeExclAbsenceAndBreak;
                }
            }
        }

        /// <summary>
        /// Scheduled counterpart of the attested version above, using the type's TimeStart and
        /// TimeEnd. Example: 08:00–17:00 with a 45-minute break and no absence gives D 16:15; an
        /// absence 14:00–17:00 gives D 14:00 with no break removed.
        /// </summary>
        public System.DateTime WorkEndDateTimeExclAbsenceAndBreak
        {
            get
            {
                System.DateTime dtEndFinal = _dateStart.Date;

                System.TimeSpan start;
                System.TimeSpan end;
                if (this.tblEventAbsence.Count > 0)
                {
                    // When the absence starts at the shift start the end is the absence's stop
                    // time: absence 08:00–10:00 on an 08:00 shift gives D 10:00.
                    if (this.tblEventAbsence.FirstOrDefault().startTime.Value == this.tblEventType.TimeStart.Value)
                    {
                        start = this.tblEventAbsence.FirstOrDefault().startTime.Value;
                        end = this.tblEventAbsence.FirstOrDefault().stopTime.Value;
                    }
                    else
                    {
                        start = this.tblEventType.TimeStart.Value;
                        end = this.tblEventAbsence.FirstOrDefault().startTime.Value;
                    }
                }
                else
                {
                    start = this.tblEventType.TimeStart.Value;
                    end = this.tblEventType.TimeEnd.Value;
                }

                dtEndFinal = dtEndFinal.AddHours(end.Hours).AddMinutes(end.Minutes);

                if (end <= start)
                {
                    dtEndFinal = dtEndFinal.AddDays(1);
                }

                if (this.tblEventType.BreakInMinutes != null && this.tblEventAbsence.Count == 0)
                {
                    dtEndFinal = dtEndFinal.AddMinutes(-this.tblEventType.BreakInMinutes.Value);
                }

                return dtEndFinal;
            }
        }

        /// <summary>
        /// Scheduled end with the first absence cut off but no break taken out. An absence at the
        /// shift start leaves the end at TimeEnd; one starting later moves the end to the absence
        /// start. Example: 08:00–17:00 with absence 08:00–10:00 gives D 17:00, and with absence
        /// 14:00–17:00 gives D 14:00.
        /// </summary>
        public System.DateTime WorkEndDateTimeExclAbsence
        {
            get
            {
                System.DateTime dtEndFinal = _dateStart.Date;

                System.TimeSpan start;
                System.TimeSpan end;
                if (this.tblEventAbsence.Count > 0)
                {
                    if (this.tblEventAbsence.FirstOrDefault().startTime.Value == this.tblEventType.TimeStart.Value)
                    {
                        // Start becomes the absence's stop, so the midnight test compares the
                        // shift end with when the absence ends. Example: absence 22:00–23:00 on a
                        // 22:00–06:00 shift: 06:00 is at or before 23:00, so a day is added.
                        start = this.tblEventAbsence.FirstOrDefault().stopTime.Value;
                        end = this.tblEventType.TimeEnd.Value;
                    }
                    else
                    {
                        start = this.tblEventType.TimeStart.Value;
                        end = this.tblEventAbsence.FirstOrDefault().startTime.Value;
                    }
                }
                else
                {
                    start = this.tblEventType.TimeStart.Value;
                    end = this.tblEventType.TimeEnd.Value;
                }

                dtEndFinal = dtEndFinal.AddHours(end.Hours).AddMinutes(end.Minutes);

                // Same midnight rule; with no absence, 08:00–17:00 stays on D and 22:00–06:00 ends
                // on D+1.
                if (end <= start)
                {
                    dtEndFinal = dtEndFinal.AddDays(1);
                }
                return dtEndFinal;
            }
        }

        public string FKCompanyId
        {
            get
            {
                // Prefers the company reached through schema and station, which requires all three
                // links to be present.
                if (this.tblSchema != null && this.tblSchema.tblStation != null && this.tblSchema.tblStation.tblCompany != null)
                {
                    return this.tblSchema.tblStation.tblCompany.pkId;
                }
                else if (Util.RetriveCurrentWebUser() != null)
                {
                    // Falls back to the current web user's CompanyId, fetching the user twice;
                    // when there is no current user, an empty string is returned.
                    return Util.RetriveCurrentWebUser().CompanyId;
                }
                else
                {
                    return "";
                }
            }
        }

        public int FkUnionDealId
        {
            get
            {
                // Not cached: every read calls OBHelper again, and both OB and AbsenceOB read it
                // twice per computation.
                return Ixnerix.DataAccessLayer.Salary.OBHelper.Instance.GetFkUnionDealId(this);
            }
        }

        /// <summary>
        /// Break start as a full DateTime on dateStart's date, or null when there is no type, no
        /// BreakStartTime, or BreakInMinutes is null or not positive.
        /// </summary>
        public DateTime? BreakStartDateTime
        {
            get
            {
                if (this.tblEventType != null)
                {
                    if (this.tblEventType.BreakStartTime != null)
                    {
                        if (this.tblEventType.BreakInMinutes != null)
                        {
                            if (this.tblEventType.BreakInMinutes.Value > 0)
                            {
                                var dtBreakStartDateTime = _dateStart.Date;

                                // A break time earlier than the shift start belongs to the next
                                // day. Example: a shift from 22:00 with a break at 02:00 on day D
                                // gives D+1 02:00, while a 12:00 break on an 08:00 shift stays on
                                // D.
                                if (this.tblEventType.BreakStartTime.Value < this.tblEventType.TimeStart.Value)
                                    dtBreakStartDateTime = dtBreakStartDateTime.AddDays(1);

                                dtBreakStartDateTime = dtBreakStartDateTime.AddHours(this.tblEventType.BreakStartTime.Value.Hours).AddMinutes(this.tblEventType.BreakStartTime.Value.Minutes);

                                return dtBreakStartDateTime;
                            }
                        }
                    }
                }
                return null;
            }
        }

        public DateTime? BreakEndDateTime
        {
            get
            {
                if (this.tblEventType != null)
                {
                    if (this.tblEventType.BreakInMinutes != null)
                    {
                        if (this.tblEventType.BreakInMinutes.Value > 0)
                        {
                            // Repeats the checks of BreakStartDateTime, which is recomputed here;
                            // the end is start plus BreakInMinutes, so D 12:00 with 30 gives D
                            // 12:30.
                            if (BreakStartDateTime != null)
                            {
                                var dtBreakEndDateTime = BreakStartDateTime.Value;
                                return dtBreakEndDateTime.AddMinutes(this.tblEventType.BreakInMinutes.Value);
                            }
                        }
                    }
                }
                return null;
            }
        }

        private bool _IsAttested;
        public bool IsAttested
        {
            get
            {
                // Any attested row sets the backing flag to true, and it stays true; assigning
                // false has no lasting effect while rows exist, and assigning true makes the event
                // count as attested even with no rows.
                if (this.tblAttestedTimes != null && this.tblAttestedTimes.Any())
                {
                    _IsAttested = true;
                }
                return _IsAttested;
            }
            set { _IsAttested = value; }
        }
        
        private bool _HasStaffTime;
        public bool HasStaffTime
        {
            get
            {
                // Returns true whenever staff-time rows exist, without storing it; otherwise
                // returns the last assigned value, false by default.
                if (this.tblStaffTime != null && this.tblStaffTime.Count() > 0)
                {
                    return true;
                }
                
                return _HasStaffTime;
            }
            set { _HasStaffTime = value; }
        }
        #endregion
        #region OB
        private List<EventHours> _EventClassHours;

        public List<EventHours> EventClassHours
        {
            get
            {
                // Computed once on first read and reused afterwards, so later changes to the event
                // or its type are not reflected. With no tblEventType an empty list is cached, and
                // attaching the type later does not trigger computation.
                if (_EventClassHours == null)
                {
                    if (this.tblEventType != null)
                    {
                        _EventClassHours = EventTimeHelper.Instance.GenerateEventHoursFromEvent(this);
                    }
                    else
                    {
                        _EventClassHours = new List<EventHours>();
                    }
                }
                return _EventClassHours;
            }
        }

        private List<EventAddon> _eventAddonValue;
        public List<EventAddon> EventAddonValue
        {
            get
            {
                // Same once-only caching as EventClassHours, filled by EventTimeHelper's addon
                // generator.
                if (_eventAddonValue == null)
                {
                    if (this.tblEventType != null)
                    {
                        _eventAddonValue = EventTimeHelper.Instance.GenerateEventAddonsFromEvent(this);
                    }
                    else
                    {
                        _eventAddonValue = new List<EventAddon>();
                    }
                }
                return _eventAddonValue;
            }
        }

        private List<EventOB> _OB;
        public List<EventOB> OB
        {
            get
            {
                if (_OB == null)
                {
                    // A union deal id of zero or less caches an empty list. Otherwise the helper
                    // gets the attested start and end, the break window, the union deal id and the
                    // company id; the last argument is false here and true in AbsenceOB.
                    if (FkUnionDealId > 0)
                    {
                        _OB = OBHelper.Instance.GetObListFromDateTimeAndUnionIdWithBreakCheckAndCacheCheck(this, this.AttestedWorkStartDateTime, AttestedWorkEndDateTime, this.BreakStartDateTime, BreakEndDateTime, FkUnionDealId, FKCompanyId, false);
                    }
                    else
                    {
                        _OB = new List<EventOB>();
                    }
                }
                return _OB;
            }
        }

        private List<EventOB> _AbsenceOB;
        public List<EventOB> AbsenceOB
        {
            get
            {
                if (_AbsenceOB == null)
                {
                    // Requires a positive union deal id and an absence with a start time whose
                    // fkAbsenceType equals AbsenceType.SEM or SEMS; anything else caches an empty
                    // list.
                    if (FkUnionDealId > 0 && Absence != null && Absence.TimeStart != null && (Absence.fkAbsenceType == (int)AbsenceType.SEM || Absence.fkAbsenceType == (int)AbsenceType.SEMS))
                    {
                        // The start takes the attested start's date with the absence's time of
                        // day, and seconds are set to zero; on a shift that crosses midnight a time of
                        // day earlier than the shift start falls on the next day. The end is the attested end.
                        DateTime dtTest = new DateTime(AttestedWorkStartDateTime.Year, AttestedWorkStartDateTime.Month, AttestedWorkStartDateTime.Day, Absence.TimeStart.Value.Hours, Absence.TimeStart.Value.Minutes, 0);
                        // Example: on a 22:00–06:00 shift with attested start D 22:00, an absence
                        // from 01:00 gives D+1 01:00; on an 08:00–17:00 shift, an absence at 07:00
                        // stays on D because the shift does not cross midnight.
                        if (Absence.TimeStart.Value < this.tblEventType.TimeStart.Value && this.tblEventType.TimeStart > this.tblEventType.TimeEnd)
                            dtTest = dtTest.AddDays(1);
                        // Only the start differs from OB; the end, break window, union deal and
                        // company are the same values, with true as the last argument.
                        _AbsenceOB = OBHelper.Instance.GetObListFromDateTimeAndUnionIdWithBreakCheckAndCacheCheck(this, dtTest, AttestedWorkEndDateTime, this.BreakStartDateTime, BreakEndDateTime, FkUnionDealId, FKCompanyId, true);
                    }
                    else
                    {
                        _AbsenceOB = new List<EventOB>();
                    }
                }
                return _AbsenceOB;
            }
        }

        private EventAbsence _Absence;
        public EventAbsence Absence
        {
            get
            {
                if (_Absence == null)
                {
                    // Fetched from AbsenceHelper on first read; a null result is not cached, so
                    // the helper is asked again on the next read.
                    _Absence = AbsenceHelper.Instance.GetAbsenceFromEvent(this);
                }
                return _Absence;
            }
        }

        private double? _SchemaTime;
        public double SchemaTime
        {
            get
            {
                if (_SchemaTime == null)
                {
                    // Hours from attested start to attested end minus the break length, computed
                    // once and cached. Example: 08:00–17:00 with a 30-minute break gives 9 − 0.5 =
                    // 8.5. Unattested events take WorkEndDateTimeExclAbsence as the end, so an
                    // absence starting after the shift start shortens this too.
                    TimeSpan ts = this.AttestedWorkEndDateTime - this.AttestedWorkStartDateTime;
                    double dBreak = 0;
                    // The break is subtracted whenever both break times exist, whether or not
                    // there are absence rows.
                    if (BreakStartDateTime != null && BreakEndDateTime != null)
                    {
                        dBreak = (BreakEndDateTime.Value - BreakStartDateTime.Value).TotalHours;
                    }
                    _SchemaTime = ts.TotalHours - dBreak;
                }
                return _SchemaTime.Value;
            }
        }
        #endregion
        
        #endregion
        
    	#region ToString
    	public override string ToString()
    	{
            if (this != null && this.pkId != null)
    	    {
    	        // Produces "Event id: " followed by the key, or followed by the word null when
    	        // pkId is null.
    	        return string.Format("Event id: {0}", this.pkId);
    	    }
    	    return string.Format("Event id: {0}", "null");
    	}
    	#endregion
    }
}
