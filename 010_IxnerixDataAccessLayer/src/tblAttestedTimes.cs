/*
 * Holds one attested time record as an Entity Framework entity. The record carries attested start
 * and end times with an optional comment, the original schedule start, end and break, and who
 * created and last modified it and when. Scalar setters report each change to the change tracker
 * and pass values through StructuralObject.SetValidValue, which rejects null for the required
 * strings pkId, createdBy and modifiedBy. The link to a tblEvent has no scalar foreign key here
 * and lives only in the RelationshipManager. It is reached through tblEvent, which reads or writes
 * the target, or through tblEventReference, which exposes the EntityReference itself.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblAttestedTimes")]
    public class tblAttestedTimes : EntityObject
    {
        /// <summary>
        /// Create a new tblAttestedTimes object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="attestedStartTime">Initial value of the attestedStartTime property.</param>
        /// <param name="attestedEndTime">Initial value of the attestedEndTime property.</param>
        /// <param name="originalSchemaStartTime">Initial value of the originalSchemaStartTime property.</param>
        /// <param name="originalSchehmaEndTime">Initial value of the originalSchehmaEndTime property.</param>
        /// <param name="createdBy">Initial value of the createdBy property.</param>
        /// <param name="createdDateTime">Initial value of the createdDateTime property.</param>
        /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
        /// <param name="modifiedDateTime">Initial value of the modifiedDateTime property.</param>
        /// <param name="originalBreakInMinutes">Initial value of the originalBreakInMinutes property.</param>
        public static tblAttestedTimes CreatetblAttestedTimes(global::System.String pkId, global::System.TimeSpan attestedStartTime, global::System.TimeSpan attestedEndTime, global::System.TimeSpan originalSchemaStartTime, global::System.TimeSpan originalSchehmaEndTime, global::System.String createdBy, global::System.DateTime createdDateTime, global::System.String modifiedBy, global::System.DateTime modifiedDateTime, global::System.Int32 originalBreakInMinutes)
        {
            // Sets pkId first and then the required columns, while attestedComment,
            // originalBreakStartTime and the tblEvent link stay unset. Nothing here relates start
            // to end times, so for example a start of 17:00 with an end of 08:00 is accepted as
            // given.
            tblAttestedTimes tblAttestedTimes = new tblAttestedTimes();
            tblAttestedTimes.pkId = pkId;
            tblAttestedTimes.attestedStartTime = attestedStartTime;
            tblAttestedTimes.attestedEndTime = attestedEndTime;
            tblAttestedTimes.originalSchemaStartTime = originalSchemaStartTime;
            tblAttestedTimes.originalSchehmaEndTime = originalSchehmaEndTime;
            tblAttestedTimes.createdBy = createdBy;
            tblAttestedTimes.createdDateTime = createdDateTime;
            tblAttestedTimes.modifiedBy = modifiedBy;
            tblAttestedTimes.modifiedDateTime = modifiedDateTime;
            tblAttestedTimes.originalBreakInMinutes = originalBreakInMinutes;
            return tblAttestedTimes;
        }
        #region Primitive Properties
        /// <summary>
        /// The key is a string that the caller supplies. A null key throws ConstraintException from
        /// SetValidValue(value, false, ...).
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // String != compares by value, so assigning an equal key held in a different
                // string instance is also skipped and no key change is reported.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;
        
        #endregion

        #region Primitive Properties
        /// <summary>
        /// A TimeSpan is stored as given, and negative values or values of 24 hours or more are not
        /// rejected by this setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.TimeSpan attestedStartTime
        {
            get
            {
                return _attestedStartTime;
            }
            set
            {
                ReportPropertyChanging("attestedStartTime");
                _attestedStartTime = StructuralObject.SetValidValue(value, "attestedStartTime");
                ReportPropertyChanged("attestedStartTime");
            }
        }
        private global::System.TimeSpan _attestedStartTime;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.TimeSpan attestedEndTime
        {
            get
            {
                return _attestedEndTime;
            }
            set
            {
                ReportPropertyChanging("attestedEndTime");
                _attestedEndTime = StructuralObject.SetValidValue(value, "attestedEndTime");
                ReportPropertyChanged("attestedEndTime");
            }
        }
        private global::System.TimeSpan _attestedEndTime;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String attestedComment
        {
            get
            {
                return _attestedComment;
            }
            set
            {
                ReportPropertyChanging("attestedComment");
                // Passing true allows null, so the comment can be cleared by assigning null.
                _attestedComment = StructuralObject.SetValidValue(value, true, "attestedComment");
                ReportPropertyChanged("attestedComment");
            }
        }
        private global::System.String _attestedComment;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.TimeSpan originalSchemaStartTime
        {
            get
            {
                return _originalSchemaStartTime;
            }
            set
            {
                ReportPropertyChanging("originalSchemaStartTime");
                _originalSchemaStartTime = StructuralObject.SetValidValue(value, "originalSchemaStartTime");
                ReportPropertyChanged("originalSchemaStartTime");
            }
        }
        private global::System.TimeSpan _originalSchemaStartTime;

        /// <summary>
        /// The property name is spelled originalSchehmaEndTime, and the factory parameter, the EDM
        /// property and the change-notification string all use that exact spelling, so they must
        /// stay in step.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.TimeSpan originalSchehmaEndTime
        {
            get
            {
                return _originalSchehmaEndTime;
            }
            set
            {
                ReportPropertyChanging("originalSchehmaEndTime");
                _originalSchehmaEndTime = StructuralObject.SetValidValue(value, "originalSchehmaEndTime");
                ReportPropertyChanged("originalSchehmaEndTime");
            }
        }
        private global::System.TimeSpan _originalSchehmaEndTime;

        /// <summary>
        /// createdBy and modifiedBy are required strings, and nothing here fills them,
        /// createdDateTime or modifiedDateTime automatically. The caller must supply all four.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String createdBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                ReportPropertyChanging("createdBy");
                _createdBy = StructuralObject.SetValidValue(value, false, "createdBy");
                ReportPropertyChanged("createdBy");
            }
        }
        private global::System.String _createdBy;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime createdDateTime
        {
            get
            {
                return _createdDateTime;
            }
            set
            {
                ReportPropertyChanging("createdDateTime");
                _createdDateTime = StructuralObject.SetValidValue(value, "createdDateTime");
                ReportPropertyChanged("createdDateTime");
            }
        }
        private global::System.DateTime _createdDateTime;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String modifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                ReportPropertyChanging("modifiedBy");
                _modifiedBy = StructuralObject.SetValidValue(value, false, "modifiedBy");
                ReportPropertyChanged("modifiedBy");
            }
        }
        private global::System.String _modifiedBy;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime modifiedDateTime
        {
            get
            {
                return _modifiedDateTime;
            }
            set
            {
                ReportPropertyChanging("modifiedDateTime");
                _modifiedDateTime = StructuralObject.SetValidValue(value, "modifiedDateTime");
                ReportPropertyChanged("modifiedDateTime");
            }
        }
        private global::System.DateTime _modifiedDateTime;

        /// <summary>
        /// This is the only nullable TimeSpan here, and null means no break start is stored.
        /// originalBreakInMinutes is required, so for example a 30-minute break can be recorded
        /// without a start time.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.TimeSpan> originalBreakStartTime
        {
            get
            {
                return _originalBreakStartTime;
            }
            set
            {
                ReportPropertyChanging("originalBreakStartTime");
                _originalBreakStartTime = StructuralObject.SetValidValue(value, "originalBreakStartTime");
                ReportPropertyChanged("originalBreakStartTime");
            }
        }
        private Nullable<global::System.TimeSpan> _originalBreakStartTime;

        /// <summary>
        /// The break is held in whole minutes, for example 45 for a 45-minute break. The setter
        /// checks neither the sign nor whether the break fits inside the schedule span.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 originalBreakInMinutes
        {
            get
            {
                return _originalBreakInMinutes;
            }
            set
            {
                ReportPropertyChanging("originalBreakInMinutes");
                _originalBreakInMinutes = StructuralObject.SetValidValue(value, "originalBreakInMinutes");
                ReportPropertyChanged("originalBreakInMinutes");
            }
        }
        private global::System.Int32 _originalBreakInMinutes;

        #endregion

        #region Navigation Properties
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblAttestedTimes_tblEvent", "tblEvent")]
        public tblEvent tblEvent
        {
            get
            {
                // Returns the target of the FK_tblAttestedTimes_tblEvent reference, which is null
                // when the reference has no target.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblAttestedTimes_tblEvent", "tblEvent").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblAttestedTimes_tblEvent", "tblEvent").Value = value;
            }
        }
        
        /// <summary>
        /// Browsable(false) hides the reference from property grids. It is exposed so callers can
        /// Load the event or read its EntityKey without going through Value.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<tblEvent> tblEventReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblAttestedTimes_tblEvent", "tblEvent");
            }
            set
            {
                // A null value is ignored. Because this is a DataMember, WCF deserialization can
                // arrive here with a received reference, which InitializeRelatedReference then
                // sets as this entity's reference for the role.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblAttestedTimes_tblEvent", "tblEvent", value);
                }
            }
        }

        #endregion
    }
}
