/*
 * Stores a row in the IxnerixModel tblAttestedTimesHist entity, repeating the attested, schedule,
 * break and audit columns of tblAttestedTimes and adding fkEventId and fkAttestedTimesId. Its
 * break start is named orignalBreakStartTime. Unlike tblAttestedTimes, it has no navigation
 * properties, so the event and attested-times row it refers to exist here only as plain string ids
 * that this code neither checks nor loads. Setters report changes to the change tracker and
 * validate through StructuralObject.SetValidValue, which throws for a null required string.
 * CreatetblAttestedTimesHist fills every required column.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblAttestedTimesHist")]
    public class tblAttestedTimesHist : EntityObject
    {
        /// <summary>
        /// Create a new tblAttestedTimesHist object.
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
        /// <param name="fkEventId">Initial value of the fkEventId property.</param>
        /// <param name="fkAttestedTimesId">Initial value of the fkAttestedTimesId property.</param>
        /// <param name="originalBreakInMinutes">Initial value of the originalBreakInMinutes property.</param>
        public static tblAttestedTimesHist CreatetblAttestedTimesHist(global::System.String pkId, global::System.TimeSpan attestedStartTime, global::System.TimeSpan attestedEndTime, global::System.TimeSpan originalSchemaStartTime, global::System.TimeSpan originalSchehmaEndTime, global::System.String createdBy, global::System.DateTime createdDateTime, global::System.String modifiedBy, global::System.DateTime modifiedDateTime, global::System.String fkEventId, global::System.String fkAttestedTimesId, global::System.Int32 originalBreakInMinutes)
        {
            // A null among the five string arguments (pkId, createdBy, modifiedBy, fkEventId,
            // fkAttestedTimesId) throws ConstraintException at its assignment. For example, a null
            // fkEventId fails after pkId through modifiedDateTime are already set on the object,
            // which is never returned.
            tblAttestedTimesHist tblAttestedTimesHist = new tblAttestedTimesHist();
            tblAttestedTimesHist.pkId = pkId;
            tblAttestedTimesHist.attestedStartTime = attestedStartTime;
            tblAttestedTimesHist.attestedEndTime = attestedEndTime;
            tblAttestedTimesHist.originalSchemaStartTime = originalSchemaStartTime;
            tblAttestedTimesHist.originalSchehmaEndTime = originalSchehmaEndTime;
            tblAttestedTimesHist.createdBy = createdBy;
            tblAttestedTimesHist.createdDateTime = createdDateTime;
            tblAttestedTimesHist.modifiedBy = modifiedBy;
            tblAttestedTimesHist.modifiedDateTime = modifiedDateTime;
            tblAttestedTimesHist.fkEventId = fkEventId;
            tblAttestedTimesHist.fkAttestedTimesId = fkAttestedTimesId;
            tblAttestedTimesHist.originalBreakInMinutes = originalBreakInMinutes;
            return tblAttestedTimesHist;
        }
        #region Primitive Properties
        /// <summary>
        /// The key is a string separate from fkAttestedTimesId, and nothing in this class stops
        /// several rows with different pkIds from carrying the same fkAttestedTimesId.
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
                // Equal keys are skipped, so re-assigning the current pkId on an attached entity
                // does not trigger EF's refusal to change a key.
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
        /// Like the other TimeSpan columns, this one is stored as given with no range check.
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
                // Passing true lets the comment be null, and it is the only nullable string here.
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
                // A null createdBy throws ConstraintException, because the call passes false for
                // nullability.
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

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String fkEventId
        {
            get
            {
                return _fkEventId;
            }
            set
            {
                ReportPropertyChanging("fkEventId");
                // This is a required plain string, not an EntityReference, so changing it touches
                // no relationship in the context and an id that names no event is accepted here.
                _fkEventId = StructuralObject.SetValidValue(value, false, "fkEventId");
                ReportPropertyChanged("fkEventId");
            }
        }
        private global::System.String _fkEventId;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String fkAttestedTimesId
        {
            get
            {
                return _fkAttestedTimesId;
            }
            set
            {
                ReportPropertyChanging("fkAttestedTimesId");
                // Like fkEventId, this is only a string column. Assigning it creates no link to a
                // tblAttestedTimes object, and nothing here compares it with pkId.
                _fkAttestedTimesId = StructuralObject.SetValidValue(value, false, "fkAttestedTimesId");
                ReportPropertyChanged("fkAttestedTimesId");
            }
        }
        private global::System.String _fkAttestedTimesId;

        /// <summary>
        /// The property name differs from tblAttestedTimes.originalBreakStartTime, so code that
        /// copies values between the two types by property name would skip this one unless it is
        /// mapped by hand.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.TimeSpan> orignalBreakStartTime
        {
            get
            {
                return _orignalBreakStartTime;
            }
            set
            {
                ReportPropertyChanging("orignalBreakStartTime");
                _orignalBreakStartTime = StructuralObject.SetValidValue(value, "orignalBreakStartTime");
                ReportPropertyChanged("orignalBreakStartTime");
            }
        }
        private Nullable<global::System.TimeSpan> _orignalBreakStartTime;

        /// <summary>
        /// Stored in whole minutes as a required int, and an object built with new instead of the
        /// factory holds 0 until this is set.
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

    }
}
