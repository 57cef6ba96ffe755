/*
 * Defines a data holder mapped to an IxnerixModel complex type describing one event. It has an id
 * and start date, time-of-day spans for the event, its break, an absence and an EvClass entry, and
 * descriptive strings such as Name, Desc, Station, Schema and Color. It also holds a set of
 * nullable permission flags (CanQueue, CanBook, CanSickLeave, canMoveToNeeds, CanGive, CanSplit).
 * The factory takes only the six model-required values. Every setter reports the change, validates
 * through SetValidValue and reports again.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// The Name in this attribute must match the conceptual model complex type. IsReference=true
    /// preserves shared instances in data contract serialization.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pGetSpecificEventWithRightsForUser_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class pGetSpecificEventWithRightsForUser_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pGetSpecificEventWithRightsForUser_Result Object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="dateStart">Initial value of the dateStart property.</param>
        /// <param name="station">Initial value of the Station property.</param>
        /// <param name="schema">Initial value of the Schema property.</param>
        /// <param name="schemaId">Initial value of the SchemaId property.</param>
        /// <param name="category">Initial value of the Category property.</param>
        public static pGetSpecificEventWithRightsForUser_Result CreatepGetSpecificEventWithRightsForUser_Result(global::System.String pkId, global::System.DateTime dateStart, global::System.String station, global::System.String schema, global::System.String schemaId, global::System.String category)
        {
            // The factory covers pkId, dateStart, Station, Schema, SchemaId and Category, the only
            // non-nullable properties. All times, flags and optional strings stay null until
            // assigned.
            pGetSpecificEventWithRightsForUser_Result pGetSpecificEventWithRightsForUser_Result = new pGetSpecificEventWithRightsForUser_Result();
            pGetSpecificEventWithRightsForUser_Result.pkId = pkId;
            pGetSpecificEventWithRightsForUser_Result.dateStart = dateStart;
            // The parameters are lower-case, but they go to the capitalised properties. A null
            // station, schema, schemaId or category throws ConstraintException at its assignment.
            pGetSpecificEventWithRightsForUser_Result.Station = station;
            pGetSpecificEventWithRightsForUser_Result.Schema = schema;
            pGetSpecificEventWithRightsForUser_Result.SchemaId = schemaId;
            pGetSpecificEventWithRightsForUser_Result.Category = category;
            return pGetSpecificEventWithRightsForUser_Result;
        }
        #endregion
        #region Complex Type Properties
        /// <summary>
        /// pkId here is a required string, unlike the Int32 pkId in the competence type.
        /// </summary>
        private global::System.String _pkId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                ReportPropertyChanging("pkId");
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
            }
        }
        
        /// <summary>
        /// dateStart is a full DateTime, while the event, break, absence and EvClass times are
        /// TimeSpan values. This class never combines them into a single timestamp.
        /// </summary>
        private global::System.DateTime _dateStart;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateStart
        {
            get
            {
                return _dateStart;
            }
            set
            {
                ReportPropertyChanging("dateStart");
                _dateStart = StructuralObject.SetValidValue(value, "dateStart");
                ReportPropertyChanged("dateStart");
            }
        }
        
        /// <summary>
        /// TimeStart is a nullable TimeSpan. Nothing here checks that it falls within one day or
        /// comes before TimeEnd.
        /// </summary>
        private Nullable<global::System.TimeSpan> _TimeStart;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> TimeStart
        {
            get
            {
                return _TimeStart;
            }
            set
            {
                ReportPropertyChanging("TimeStart");
                _TimeStart = StructuralObject.SetValidValue(value, "TimeStart");
                ReportPropertyChanged("TimeStart");
            }
        }
        
        private Nullable<global::System.TimeSpan> _TimeEnd;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> TimeEnd
        {
            get
            {
                return _TimeEnd;
            }
            set
            {
                ReportPropertyChanging("TimeEnd");
                _TimeEnd = StructuralObject.SetValidValue(value, "TimeEnd");
                ReportPropertyChanged("TimeEnd");
            }
        }
        
        /// <summary>
        /// BreakStartTime pairs with BreakInMinutes below. The break is stored as a start span plus
        /// a length in minutes, not as an end span.
        /// </summary>
        private Nullable<global::System.TimeSpan> _BreakStartTime;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> BreakStartTime
        {
            get
            {
                return _BreakStartTime;
            }
            set
            {
                ReportPropertyChanging("BreakStartTime");
                _BreakStartTime = StructuralObject.SetValidValue(value, "BreakStartTime");
                ReportPropertyChanged("BreakStartTime");
            }
        }
        
        /// <summary>
        /// BreakInMinutes is a nullable Int32. This class does not check it against TimeStart or
        /// TimeEnd, so a negative value or one longer than the event is stored as given.
        /// </summary>
        private Nullable<global::System.Int32> _BreakInMinutes;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> BreakInMinutes
        {
            get
            {
                return _BreakInMinutes;
            }
            set
            {
                ReportPropertyChanging("BreakInMinutes");
                _BreakInMinutes = StructuralObject.SetValidValue(value, "BreakInMinutes");
                ReportPropertyChanged("BreakInMinutes");
            }
        }
        
        /// <summary>
        /// Name passes true to SetValidValue, so null is accepted and stored.
        /// </summary>
        private global::System.String _Name;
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
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
            }
        }
        
        private global::System.String _Desc;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Desc
        {
            get
            {
                return _Desc;
            }
            set
            {
                ReportPropertyChanging("Desc");
                _Desc = StructuralObject.SetValidValue(value, true, "Desc");
                ReportPropertyChanged("Desc");
            }
        }
        
        /// <summary>
        /// Station is one of the required strings. Assigning null throws, and the previous Station
        /// value is kept.
        /// </summary>
        private global::System.String _Station;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Station
        {
            get
            {
                return _Station;
            }
            set
            {
                ReportPropertyChanging("Station");
                _Station = StructuralObject.SetValidValue(value, false, "Station");
                ReportPropertyChanged("Station");
            }
        }
        
        private global::System.String _Schema;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Schema
        {
            get
            {
                return _Schema;
            }
            set
            {
                ReportPropertyChanging("Schema");
                _Schema = StructuralObject.SetValidValue(value, false, "Schema");
                ReportPropertyChanged("Schema");
            }
        }
        
        /// <summary>
        /// SchemaId is a string, not a number, and it is required. An empty string still passes
        /// validation.
        /// </summary>
        private global::System.String _SchemaId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SchemaId
        {
            get
            {
                return _SchemaId;
            }
            set
            {
                ReportPropertyChanging("SchemaId");
                _SchemaId = StructuralObject.SetValidValue(value, false, "SchemaId");
                ReportPropertyChanged("SchemaId");
            }
        }
        
        /// <summary>
        /// Color is an optional string that is stored as given, with no format check here.
        /// </summary>
        private global::System.String _Color;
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
                ReportPropertyChanging("Color");
                _Color = StructuralObject.SetValidValue(value, true, "Color");
                ReportPropertyChanged("Color");
            }
        }
        
        /// <summary>
        /// Category is the last of the six required strings set by the factory.
        /// </summary>
        private global::System.String _Category;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Category
        {
            get
            {
                return _Category;
            }
            set
            {
                ReportPropertyChanging("Category");
                _Category = StructuralObject.SetValidValue(value, false, "Category");
                ReportPropertyChanged("Category");
            }
        }
        
        /// <summary>
        /// Each permission flag is a Nullable&lt;bool&gt;, so it has three states. Callers that
        /// treat null as false must do so themselves, because this class keeps null distinct.
        /// </summary>
        private Nullable<global::System.Boolean> _CanQueue;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> CanQueue
        {
            get
            {
                return _CanQueue;
            }
            set
            {
                ReportPropertyChanging("CanQueue");
                _CanQueue = StructuralObject.SetValidValue(value, "CanQueue");
                ReportPropertyChanged("CanQueue");
            }
        }
        
        private Nullable<global::System.Boolean> _CanBook;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> CanBook
        {
            get
            {
                return _CanBook;
            }
            set
            {
                ReportPropertyChanging("CanBook");
                _CanBook = StructuralObject.SetValidValue(value, "CanBook");
                ReportPropertyChanged("CanBook");
            }
        }
        
        private Nullable<global::System.Boolean> _CanSickLeave;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> CanSickLeave
        {
            get
            {
                return _CanSickLeave;
            }
            set
            {
                ReportPropertyChanging("CanSickLeave");
                _CanSickLeave = StructuralObject.SetValidValue(value, "CanSickLeave");
                ReportPropertyChanged("CanSickLeave");
            }
        }
        
        /// <summary>
        /// This property name starts with a lower-case letter, unlike the other flags. The string
        /// passed to the reports must stay exactly "canMoveToNeeds" to match the model.
        /// </summary>
        private Nullable<global::System.Boolean> _canMoveToNeeds;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> canMoveToNeeds
        {
            get
            {
                return _canMoveToNeeds;
            }
            set
            {
                ReportPropertyChanging("canMoveToNeeds");
                _canMoveToNeeds = StructuralObject.SetValidValue(value, "canMoveToNeeds");
                ReportPropertyChanged("canMoveToNeeds");
            }
        }
        
        private Nullable<global::System.Boolean> _CanGive;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> CanGive
        {
            get
            {
                return _CanGive;
            }
            set
            {
                ReportPropertyChanging("CanGive");
                _CanGive = StructuralObject.SetValidValue(value, "CanGive");
                ReportPropertyChanged("CanGive");
            }
        }
        
        /// <summary>
        /// CanSplit is the last permission flag. Like the others, it is unset until assigned,
        /// because the factory does not touch it.
        /// </summary>
        private Nullable<global::System.Boolean> _CanSplit;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> CanSplit
        {
            get
            {
                return _CanSplit;
            }
            set
            {
                ReportPropertyChanging("CanSplit");
                _CanSplit = StructuralObject.SetValidValue(value, "CanSplit");
                ReportPropertyChanged("CanSplit");
            }
        }
        
        /// <summary>
        /// Absence is an optional string. Its time span is held separately in AbsenceStart and
        /// AbsenceEnd, which can each be null whether or not Absence is set.
        /// </summary>
        private global::System.String _Absence;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Absence
        {
            get
            {
                return _Absence;
            }
            set
            {
                ReportPropertyChanging("Absence");
                _Absence = StructuralObject.SetValidValue(value, true, "Absence");
                ReportPropertyChanged("Absence");
            }
        }
        
        /// <summary>
        /// AbsenceStart and AbsenceEnd are not checked against TimeStart and TimeEnd. An absence
        /// outside the event's hours is stored as given.
        /// </summary>
        private Nullable<global::System.TimeSpan> _AbsenceStart;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> AbsenceStart
        {
            get
            {
                return _AbsenceStart;
            }
            set
            {
                ReportPropertyChanging("AbsenceStart");
                _AbsenceStart = StructuralObject.SetValidValue(value, "AbsenceStart");
                ReportPropertyChanged("AbsenceStart");
            }
        }
        
        private Nullable<global::System.TimeSpan> _AbsenceEnd;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> AbsenceEnd
        {
            get
            {
                return _AbsenceEnd;
            }
            set
            {
                ReportPropertyChanging("AbsenceEnd");
                _AbsenceEnd = StructuralObject.SetValidValue(value, "AbsenceEnd");
                ReportPropertyChanged("AbsenceEnd");
            }
        }
        
        /// <summary>
        /// EvClass follows the same pattern as Absence: an optional string with its own nullable
        /// start and end spans below.
        /// </summary>
        private global::System.String _EvClass;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String EvClass
        {
            get
            {
                return _EvClass;
            }
            set
            {
                ReportPropertyChanging("EvClass");
                _EvClass = StructuralObject.SetValidValue(value, true, "EvClass");
                ReportPropertyChanged("EvClass");
            }
        }
        
        private Nullable<global::System.TimeSpan> _EvClassStart;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> EvClassStart
        {
            get
            {
                return _EvClassStart;
            }
            set
            {
                ReportPropertyChanging("EvClassStart");
                _EvClassStart = StructuralObject.SetValidValue(value, "EvClassStart");
                ReportPropertyChanged("EvClassStart");
            }
        }
        
        /// <summary>
        /// EvClassEnd is not compared with EvClassStart, so an end earlier than the start is
        /// accepted.
        /// </summary>
        private Nullable<global::System.TimeSpan> _EvClassEnd;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> EvClassEnd
        {
            get
            {
                return _EvClassEnd;
            }
            set
            {
                ReportPropertyChanging("EvClassEnd");
                // Nullable TimeSpan values pass through SetValidValue unchanged, so only the
                // change reports around this line have any effect.
                _EvClassEnd = StructuralObject.SetValidValue(value, "EvClassEnd");
                ReportPropertyChanged("EvClassEnd");
            }
        }
        #endregion
    }
}
