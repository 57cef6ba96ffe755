/*
 * Defines five Entity Framework complex types, each mirroring the row shape of one query in the
 * IxnerixModel conceptual model. Each class derives from ComplexObject and keeps every mapped
 * column in a private backing field. Each write goes through a setter that runs a partial Changing
 * hook, reports the pending change, validates the value with StructuralObject.SetValidValue,
 * stores it, reports completion and runs a partial Changed hook. A static Create method per class
 * assigns exactly the properties marked IsNullable=false, through those same setters. Two classes
 * add computed display strings built from their stored values, and instances share no state.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Ixnerix.DataAccessLayer
{
    #region ComplexTypes
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListAllAvailableEventsForUser")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class ListAllAvailableEventsForUser : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ListAllAvailableEventsForUser object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="dateStart">Initial value of the dateStart property.</param>
        /// <param name="station">Initial value of the Station property.</param>
        /// <param name="schema">Initial value of the Schema property.</param>
        /// <param name="category">Initial value of the Category property.</param>
        /// <param name="schemaId">Initial value of the SchemaId property.</param>
        public static ListAllAvailableEventsForUser CreateListAllAvailableEventsForUser(global::System.String pkId, global::System.DateTime dateStart, global::System.String station, global::System.String schema, global::System.String category, global::System.String schemaId)
        {
            // The instance is built with the parameterless constructor and then filled through the
            // public setters, not the fields, so each required value is validated and reported. If
            // pkId, station, schema, category or schemaId is null, SetValidValue throws
            // ConstraintException and the partly filled object is never returned. The nullable
            // properties, such as TimeStart, CanBook or EvClass, are left at null for the caller
            // to set afterwards.
            ListAllAvailableEventsForUser listAllAvailableEventsForUser = new ListAllAvailableEventsForUser();
            listAllAvailableEventsForUser.pkId = pkId;
            listAllAvailableEventsForUser.dateStart = dateStart;
            listAllAvailableEventsForUser.Station = station;
            listAllAvailableEventsForUser.Schema = schema;
            listAllAvailableEventsForUser.Category = category;
            listAllAvailableEventsForUser.SchemaId = schemaId;
            return listAllAvailableEventsForUser;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            // Reads return the backing field directly, with no validation or notification. A value
            // written straight into _pkId from inside the class would therefore skip the null
            // check that the setter applies.
            get
            {
                return _pkId;
            }
            set
            {
                // The order of steps matters. The Changing hook sees the incoming value while the
                // old one is still stored. ReportPropertyChanging lets Entity Framework capture
                // the original before it is overwritten. The Changed report and hook run only once
                // the new value is in the field.
                OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                // Passing false as the nullability flag makes SetValidValue throw
                // ConstraintException on null. In that case the field keeps its previous value and
                // neither ReportPropertyChanged nor OnpkIdChanged runs, although
                // ReportPropertyChanging has already been issued.
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
                OnpkIdChanged();
            }
        }
        /// <summary>
        /// Holds null on a freshly constructed instance, because the non-null rule is enforced only
        /// when the setter runs. Binary serialization, enabled by the Serializable attribute,
        /// writes this field rather than the property.
        /// </summary>
        private global::System.String _pkId;
        /// <summary>
        /// These partial hooks let another part of this partial class react to the change. When no
        /// implementing declaration exists, C# omits the calls together with the evaluation of
        /// their arguments, so they cost nothing by default.
        /// </summary>
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateStart
        {
            // DateTime is a value type, so this property can never be null and defaults to
            // DateTime.MinValue until the setter or the factory assigns a real value.
            get
            {
                return _dateStart;
            }
            set
            {
                OndateStartChanging(value);
                ReportPropertyChanging("dateStart");
                // The DateTime overload of SetValidValue takes no nullability flag, because a
                // non-nullable DateTime has no null state to reject. It returns the value that is
                // then stored.
                _dateStart = StructuralObject.SetValidValue(value, "dateStart");
                ReportPropertyChanged("dateStart");
                OndateStartChanged();
            }
        }
        private global::System.DateTime _dateStart;
        partial void OndateStartChanging(global::System.DateTime value);
        partial void OndateStartChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> TimeStart
        {
            // Null means the row carried no start time. Reading .Value on a null Nullable throws
            // InvalidOperationException, so consumers should test HasValue or use
            // GetValueOrDefault first.
            get
            {
                return _TimeStart;
            }
            set
            {
                OnTimeStartChanging(value);
                ReportPropertyChanging("TimeStart");
                // The nullable overload stores null as given, matching IsNullable=true on the
                // attribute. A non-null value is an ordinary TimeSpan; for example, 8 hours 30
                // minutes has TotalMinutes equal to 510.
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
            // TimeEnd is independent of TimeStart. Neither setter compares the two, so an end
            // earlier than the start, or a start paired with a null end, is accepted as is.
            get
            {
                return _TimeEnd;
            }
            set
            {
                OnTimeEndChanging(value);
                ReportPropertyChanging("TimeEnd");
                // The validation here is the same as for TimeStart: null passes because this is
                // the nullable overload. No ordering rule between the two time fields is applied
                // at this level.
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
            // BreakStartTime and BreakInMinutes are stored separately, and neither is derived from
            // the other. A break start with no length, or a length with no start, can therefore
            // both be represented.
            get
            {
                return _BreakStartTime;
            }
            set
            {
                OnBreakStartTimeChanging(value);
                ReportPropertyChanging("BreakStartTime");
                // Null is accepted here. The value is not checked against TimeStart or TimeEnd, so
                // a break outside the event's time span is stored without complaint.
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
            // This is a nullable Int32 with no range check. Null, 0 and negative numbers are all
            // stored, and null and 0 stay distinct states that callers have to tell apart.
            get
            {
                return _BreakInMinutes;
            }
            set
            {
                OnBreakInMinutesChanging(value);
                ReportPropertyChanging("BreakInMinutes");
                // The Int32? overload of SetValidValue accepts null because the model marks this
                // column nullable. Whatever integer arrives is stored unchanged by this setter.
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
        public global::System.String Name
        {
            // Name is optional in this type, in contrast to the same-named property in
            // ListCompaniesWithNoMaxUsers_Result, where it is required.
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Passing true as the nullability flag lets null through, so the factory can leave
                // Name unset without any exception being raised.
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Desc
        {
            // Desc is an optional string with no length or content check in the setter. Any text,
            // or null, is stored as given.
            get
            {
                return _Desc;
            }
            set
            {
                OnDescChanging(value);
                ReportPropertyChanging("Desc");
                // Passing true permits null, matching IsNullable=true on the attribute. Changing
                // this flag to false would make every existing null Desc fail on assignment.
                _Desc = StructuralObject.SetValidValue(value, true, "Desc");
                ReportPropertyChanged("Desc");
                OnDescChanged();
            }
        }
        private global::System.String _Desc;
        partial void OnDescChanging(global::System.String value);
        partial void OnDescChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Station
        {
            // Station is one of the six required values that the factory demands. Its getter
            // returns null only before the setter has ever run on this instance.
            get
            {
                return _Station;
            }
            set
            {
                OnStationChanging(value);
                ReportPropertyChanging("Station");
                // Passing false rejects null with ConstraintException. Because the factory routes
                // its station argument through this setter, the factory cannot produce an instance
                // without a station.
                _Station = StructuralObject.SetValidValue(value, false, "Station");
                ReportPropertyChanged("Station");
                OnStationChanged();
            }
        }
        private global::System.String _Station;
        partial void OnStationChanging(global::System.String value);
        partial void OnStationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Schema
        {
            // Schema is required and is kept independently of SchemaId. Nothing in the class
            // checks that the two strings agree with each other.
            get
            {
                return _Schema;
            }
            set
            {
                OnSchemaChanging(value);
                ReportPropertyChanging("Schema");
                // The null rule here matches Station's: passing false makes a null assignment
                // throw before the field changes.
                _Schema = StructuralObject.SetValidValue(value, false, "Schema");
                ReportPropertyChanged("Schema");
                OnSchemaChanged();
            }
        }
        private global::System.String _Schema;
        partial void OnSchemaChanging(global::System.String value);
        partial void OnSchemaChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Color
        {
            // Color is stored as a plain string with no format check, so whatever text the source
            // supplies, or null, reaches the caller unchanged.
            get
            {
                return _Color;
            }
            set
            {
                OnColorChanging(value);
                ReportPropertyChanging("Color");
                // Null is permitted here because true is passed as the nullability flag, in line
                // with IsNullable=true on the attribute.
                _Color = StructuralObject.SetValidValue(value, true, "Color");
                ReportPropertyChanged("Color");
                OnColorChanged();
            }
        }
        private global::System.String _Color;
        partial void OnColorChanging(global::System.String value);
        partial void OnColorChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Category
        {
            // Category is required, and the factory supplies it. On a bare new instance it stays
            // null until it is assigned.
            get
            {
                return _Category;
            }
            set
            {
                OnCategoryChanging(value);
                ReportPropertyChanging("Category");
                // A null Category throws ConstraintException here. Any earlier property
                // assignments made by the factory are then lost along with the discarded object.
                _Category = StructuralObject.SetValidValue(value, false, "Category");
                ReportPropertyChanged("Category");
                OnCategoryChanged();
            }
        }
        private global::System.String _Category;
        partial void OnCategoryChanging(global::System.String value);
        partial void OnCategoryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> CanQueue
        {
            // CanQueue is a three-state flag in which null differs from false. Code that treats
            // "not set" as "no" must use GetValueOrDefault() or compare with == true.
            get
            {
                return _CanQueue;
            }
            set
            {
                OnCanQueueChanging(value);
                ReportPropertyChanging("CanQueue");
                // The Boolean? overload stores whichever of null, true or false it receives. No
                // defaulting to false happens in this class.
                _CanQueue = StructuralObject.SetValidValue(value, "CanQueue");
                ReportPropertyChanged("CanQueue");
                OnCanQueueChanged();
            }
        }
        private Nullable<global::System.Boolean> _CanQueue;
        partial void OnCanQueueChanging(Nullable<global::System.Boolean> value);
        partial void OnCanQueueChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> CanBook
        {
            // CanBook has the same three states as CanQueue. The two flags are stored
            // independently, so any combination of them is representable.
            get
            {
                return _CanBook;
            }
            set
            {
                OnCanBookChanging(value);
                ReportPropertyChanging("CanBook");
                // Null passes through unchanged. The factory never sets this property, so a
                // factory-built instance starts with CanBook equal to null.
                _CanBook = StructuralObject.SetValidValue(value, "CanBook");
                ReportPropertyChanged("CanBook");
                OnCanBookChanged();
            }
        }
        private Nullable<global::System.Boolean> _CanBook;
        partial void OnCanBookChanging(Nullable<global::System.Boolean> value);
        partial void OnCanBookChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> CanSickLeave
        {
            // CanSickLeave is a tri-state flag like the other Can properties. A consumer should
            // decide explicitly how it treats null rather than relying on the Nullable default.
            get
            {
                return _CanSickLeave;
            }
            set
            {
                OnCanSickLeaveChanging(value);
                ReportPropertyChanging("CanSickLeave");
                // Nullable Boolean validation accepts all three states, so the only work done here
                // is the change reporting and the hooks around the assignment.
                _CanSickLeave = StructuralObject.SetValidValue(value, "CanSickLeave");
                ReportPropertyChanged("CanSickLeave");
                OnCanSickLeaveChanged();
            }
        }
        private Nullable<global::System.Boolean> _CanSickLeave;
        partial void OnCanSickLeaveChanging(Nullable<global::System.Boolean> value);
        partial void OnCanSickLeaveChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> canMoveToNeeds
        {
            // This member's name begins with a lowercase c. It must be kept exactly as is, because
            // the string literals in the setter and the model mapping both refer to it by that
            // spelling.
            get
            {
                return _canMoveToNeeds;
            }
            set
            {
                OncanMoveToNeedsChanging(value);
                ReportPropertyChanging("canMoveToNeeds");
                // The literal "canMoveToNeeds" must equal the property name character for
                // character. Entity Framework locates the member by this string, so renaming the
                // property without updating the literals breaks change reporting.
                _canMoveToNeeds = StructuralObject.SetValidValue(value, "canMoveToNeeds");
                ReportPropertyChanged("canMoveToNeeds");
                OncanMoveToNeedsChanged();
            }
        }
        private Nullable<global::System.Boolean> _canMoveToNeeds;
        partial void OncanMoveToNeedsChanging(Nullable<global::System.Boolean> value);
        partial void OncanMoveToNeedsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> CanGive
        {
            // CanGive is another tri-state flag. Its null state is kept distinct from false all
            // the way to the caller.
            get
            {
                return _CanGive;
            }
            set
            {
                OnCanGiveChanging(value);
                ReportPropertyChanging("CanGive");
                // Accepts null, true or false. The value is not cross-checked against the other
                // permission flags.
                _CanGive = StructuralObject.SetValidValue(value, "CanGive");
                ReportPropertyChanged("CanGive");
                OnCanGiveChanged();
            }
        }
        private Nullable<global::System.Boolean> _CanGive;
        partial void OnCanGiveChanging(Nullable<global::System.Boolean> value);
        partial void OnCanGiveChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> AbsenceStart
        {
            // AbsenceStart is a nullable TimeSpan, independent of TimeStart and TimeEnd. Null
            // means the row supplied no value.
            get
            {
                return _AbsenceStart;
            }
            set
            {
                OnAbsenceStartChanging(value);
                ReportPropertyChanging("AbsenceStart");
                // Null is stored as is. A non-null value is kept exactly; for example, 13 hours 15
                // minutes remains a TimeSpan with TotalMinutes 795.
                _AbsenceStart = StructuralObject.SetValidValue(value, "AbsenceStart");
                ReportPropertyChanged("AbsenceStart");
                OnAbsenceStartChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _AbsenceStart;
        partial void OnAbsenceStartChanging(Nullable<global::System.TimeSpan> value);
        partial void OnAbsenceStartChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> AbsenceEnd
        {
            // AbsenceEnd is kept separately from AbsenceStart, with no ordering rule between them,
            // so either one can be null while the other is set.
            get
            {
                return _AbsenceEnd;
            }
            set
            {
                OnAbsenceEndChanging(value);
                ReportPropertyChanging("AbsenceEnd");
                // Same validation as AbsenceStart: null passes, and any TimeSpan value is
                // accepted, including negative durations.
                _AbsenceEnd = StructuralObject.SetValidValue(value, "AbsenceEnd");
                ReportPropertyChanged("AbsenceEnd");
                OnAbsenceEndChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _AbsenceEnd;
        partial void OnAbsenceEndChanging(Nullable<global::System.TimeSpan> value);
        partial void OnAbsenceEndChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Absence
        {
            // Absence is an optional string, stored separately from AbsenceStart and AbsenceEnd. A
            // text value can therefore exist without times, and times can exist without text.
            get
            {
                return _Absence;
            }
            set
            {
                OnAbsenceChanging(value);
                ReportPropertyChanging("Absence");
                // Passing true permits null, so the factory can omit it and a later assignment of
                // null does not throw.
                _Absence = StructuralObject.SetValidValue(value, true, "Absence");
                ReportPropertyChanged("Absence");
                OnAbsenceChanged();
            }
        }
        private global::System.String _Absence;
        partial void OnAbsenceChanging(global::System.String value);
        partial void OnAbsenceChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String EvClass
        {
            // EvClass is an optional string. Like Color, it is not parsed or checked here.
            get
            {
                return _EvClass;
            }
            set
            {
                OnEvClassChanging(value);
                ReportPropertyChanging("EvClass");
                // Null passes because true is the nullability flag. Any non-null string is stored
                // without trimming or other change.
                _EvClass = StructuralObject.SetValidValue(value, true, "EvClass");
                ReportPropertyChanged("EvClass");
                OnEvClassChanged();
            }
        }
        private global::System.String _EvClass;
        partial void OnEvClassChanging(global::System.String value);
        partial void OnEvClassChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> EvClassStart
        {
            // EvClassStart is a nullable TimeSpan kept independently of TimeStart. Neither
            // property is derived from the other.
            get
            {
                return _EvClassStart;
            }
            set
            {
                OnEvClassStartChanging(value);
                ReportPropertyChanging("EvClassStart");
                // The nullable overload accepts null. A non-null TimeSpan is stored without any
                // range check against EvClassEnd.
                _EvClassStart = StructuralObject.SetValidValue(value, "EvClassStart");
                ReportPropertyChanged("EvClassStart");
                OnEvClassStartChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _EvClassStart;
        partial void OnEvClassStartChanging(Nullable<global::System.TimeSpan> value);
        partial void OnEvClassStartChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> EvClassEnd
        {
            // EvClassEnd may be set while EvClassStart is null, and the reverse, because each has
            // its own setter and neither checks the other.
            get
            {
                return _EvClassEnd;
            }
            set
            {
                OnEvClassEndChanging(value);
                ReportPropertyChanging("EvClassEnd");
                // No comparison with EvClassStart happens here, so an end earlier than the start
                // is accepted as given.
                _EvClassEnd = StructuralObject.SetValidValue(value, "EvClassEnd");
                ReportPropertyChanged("EvClassEnd");
                OnEvClassEndChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _EvClassEnd;
        partial void OnEvClassEndChanging(Nullable<global::System.TimeSpan> value);
        partial void OnEvClassEndChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SchemaId
        {
            // SchemaId is required and is the last parameter of the factory. As a string it can be
            // null only on an instance that did not come from the factory.
            get
            {
                return _SchemaId;
            }
            set
            {
                OnSchemaIdChanging(value);
                ReportPropertyChanging("SchemaId");
                // Passing false makes null throw ConstraintException, leaving the previous
                // SchemaId in place.
                _SchemaId = StructuralObject.SetValidValue(value, false, "SchemaId");
                ReportPropertyChanged("SchemaId");
                OnSchemaIdChanged();
            }
        }
        private global::System.String _SchemaId;
        partial void OnSchemaIdChanging(global::System.String value);
        partial void OnSchemaIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> CanSplit
        {
            // CanSplit is the final tri-state flag in this type. Null, false and true are all
            // preserved.
            get
            {
                return _CanSplit;
            }
            set
            {
                OnCanSplitChanging(value);
                ReportPropertyChanging("CanSplit");
                // The Boolean? overload stores the value unchanged. The factory leaves CanSplit
                // null.
                _CanSplit = StructuralObject.SetValidValue(value, "CanSplit");
                ReportPropertyChanged("CanSplit");
                OnCanSplitChanged();
            }
        }
        private Nullable<global::System.Boolean> _CanSplit;
        partial void OnCanSplitChanging(Nullable<global::System.Boolean> value);
        partial void OnCanSplitChanged();

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListCompaniesWithNoMaxUsers_Result")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class ListCompaniesWithNoMaxUsers_Result : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ListCompaniesWithNoMaxUsers_Result object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static ListCompaniesWithNoMaxUsers_Result CreateListCompaniesWithNoMaxUsers_Result(global::System.String name, global::System.String pkId)
        {
            // This factory requires exactly the two non-nullable properties, Name and pkId, and
            // assigns them through the validating setters. A null for either one throws
            // ConstraintException before the object is returned.
            ListCompaniesWithNoMaxUsers_Result listCompaniesWithNoMaxUsers_Result = new ListCompaniesWithNoMaxUsers_Result();
            listCompaniesWithNoMaxUsers_Result.Name = name;
            listCompaniesWithNoMaxUsers_Result.pkId = pkId;
            return listCompaniesWithNoMaxUsers_Result;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            // Unlike Name in ListAllAvailableEventsForUser, Name here is marked IsNullable=false,
            // so null is rejected when it is assigned.
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Passing false rejects null with ConstraintException, leaving the field at its
                // previous value, which is null on a new instance.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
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
        public global::System.String pkId
        {
            // pkId is required here as well. The getter returns null only if the setter has never
            // run on this instance.
            get
            {
                return _pkId;
            }
            set
            {
                OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                // A null pkId throws ConstraintException here, so the factory cannot return an
                // instance without one.
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
                OnpkIdChanged();
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListCompanysThatOverDrawUsers_Result")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class ListCompanysThatOverDrawUsers_Result : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ListCompanysThatOverDrawUsers_Result object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="fakturasumma">Initial value of the Fakturasumma property.</param>
        /// <param name="intervall">Initial value of the Intervall property.</param>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static ListCompanysThatOverDrawUsers_Result CreateListCompanysThatOverDrawUsers_Result(global::System.String name, global::System.Decimal fakturasumma, global::System.Int32 intervall, global::System.String pkId)
        {
            // The four values marked IsNullable=false (name, fakturasumma, intervall, pkId) are
            // passed to this factory. Only the two strings can fail validation; the decimal and
            // int arguments cannot be null.
            ListCompanysThatOverDrawUsers_Result listCompanysThatOverDrawUsers_Result = new ListCompanysThatOverDrawUsers_Result();
            listCompanysThatOverDrawUsers_Result.Name = name;
            listCompanysThatOverDrawUsers_Result.Fakturasumma = fakturasumma;
            listCompanysThatOverDrawUsers_Result.Intervall = intervall;
            listCompanysThatOverDrawUsers_Result.pkId = pkId;
            return listCompanysThatOverDrawUsers_Result;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            // Name is required in this type. A new instance holds null here until the setter or
            // the factory assigns it.
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Null throws ConstraintException via the false flag, and in that case the change
                // notifications after this line are skipped.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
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
        public global::System.Decimal Fakturasumma
        {
            // Fakturasumma is a non-nullable decimal that defaults to 0 until assigned, so 0
            // cannot be told apart from "never set" on an instance not built by the factory.
            get
            {
                return _Fakturasumma;
            }
            set
            {
                OnFakturasummaChanging(value);
                ReportPropertyChanging("Fakturasumma");
                // Decimal keeps scale: 1234.50m and 1234.5m compare equal but print with two and
                // one decimal places respectively. This setter does not normalise between them.
                _Fakturasumma = StructuralObject.SetValidValue(value, "Fakturasumma");
                ReportPropertyChanged("Fakturasumma");
                OnFakturasummaChanged();
            }
        }
        private global::System.Decimal _Fakturasumma;
        partial void OnFakturasummaChanging(global::System.Decimal value);
        partial void OnFakturasummaChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Intervall
        {
            // Intervall is a non-nullable Int32 that defaults to 0 until assigned. No range check
            // applies, so negative numbers are stored as given.
            get
            {
                return _Intervall;
            }
            set
            {
                OnIntervallChanging(value);
                ReportPropertyChanging("Intervall");
                // The Int32 overload takes no nullability flag, because a plain int has no null
                // state to reject.
                _Intervall = StructuralObject.SetValidValue(value, "Intervall");
                ReportPropertyChanged("Intervall");
                OnIntervallChanged();
            }
        }
        private global::System.Int32 _Intervall;
        partial void OnIntervallChanging(global::System.Int32 value);
        partial void OnIntervallChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> antal_anv
        {
            // antal_anv is a nullable Int32. Null stays distinct from 0, so a consumer has to
            // decide how each state is shown.
            get
            {
                return _antal_anv;
            }
            set
            {
                Onantal_anvChanging(value);
                ReportPropertyChanging("antal_anv");
                // The literal "antal_anv" must match the property name exactly, including the
                // underscore and lowercase letters, for the change report to find the member.
                _antal_anv = StructuralObject.SetValidValue(value, "antal_anv");
                ReportPropertyChanged("antal_anv");
                Onantal_anvChanged();
            }
        }
        private Nullable<global::System.Int32> _antal_anv;
        partial void Onantal_anvChanging(Nullable<global::System.Int32> value);
        partial void Onantal_anvChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Antal_berättigade_användare
        {
            // The identifier contains non-ASCII letters, which C# permits. The name, its backing
            // field and its hooks all use the same spelling.
            get
            {
                return _Antal_berättigade_användare;
            }
            set
            {
                OnAntal_berättigade_användareChanging(value);
                ReportPropertyChanging("Antal_berättigade_användare");
                // The string literal must equal the property name character for character,
                // including å and ä, or Entity Framework will not match it to the member when
                // reporting the change.
                _Antal_berättigade_användare = StructuralObject.SetValidValue(value, "Antal_berättigade_användare");
                ReportPropertyChanged("Antal_berättigade_användare");
                OnAntal_berättigade_användareChanged();
            }
        }
        private Nullable<global::System.Int32> _Antal_berättigade_användare;
        partial void OnAntal_berättigade_användareChanging(Nullable<global::System.Int32> value);
        partial void OnAntal_berättigade_användareChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Övertrassering
        {
            // Övertrassering is a nullable Int32 stored independently of maxusers and the other
            // counts. No value in this class is computed from any other.
            get
            {
                return _Övertrassering;
            }
            set
            {
                OnÖvertrasseringChanging(value);
                ReportPropertyChanging("Övertrassering");
                // Null and any integer, including negatives, are stored unchanged. The literal
                // again includes a non-ASCII first letter that must match the property name.
                _Övertrassering = StructuralObject.SetValidValue(value, "Övertrassering");
                ReportPropertyChanged("Övertrassering");
                OnÖvertrasseringChanged();
            }
        }
        private Nullable<global::System.Int32> _Övertrassering;
        partial void OnÖvertrasseringChanging(Nullable<global::System.Int32> value);
        partial void OnÖvertrasseringChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            // pkId is required in this type too, and it is the last argument of the factory.
            get
            {
                return _pkId;
            }
            set
            {
                OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                // Null throws ConstraintException, so a factory call with a null pkId fails after
                // Name, Fakturasumma and Intervall have already been set on the discarded object.
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
                OnpkIdChanged();
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> maxusers
        {
            // maxusers is a nullable Int32 with no range check. Null and 0 remain distinct states.
            get
            {
                return _maxusers;
            }
            set
            {
                OnmaxusersChanging(value);
                ReportPropertyChanging("maxusers");
                // The nullable overload stores null as given. No comparison against antal_anv or
                // Antal_berättigade_användare happens here.
                _maxusers = StructuralObject.SetValidValue(value, "maxusers");
                ReportPropertyChanged("maxusers");
                OnmaxusersChanged();
            }
        }
        private Nullable<global::System.Int32> _maxusers;
        partial void OnmaxusersChanging(Nullable<global::System.Int32> value);
        partial void OnmaxusersChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Övertrassering2
        {
            // Övertrassering2 is stored separately from Övertrassering. The two are never
            // reconciled by this class, so they can hold different values at the same time.
            get
            {
                return _Övertrassering2;
            }
            set
            {
                OnÖvertrassering2Changing(value);
                ReportPropertyChanging("Övertrassering2");
                // Validation accepts null and any Int32. The literal ends with the digit 2 and
                // must match the property name exactly.
                _Övertrassering2 = StructuralObject.SetValidValue(value, "Övertrassering2");
                ReportPropertyChanged("Övertrassering2");
                OnÖvertrassering2Changed();
            }
        }
        private Nullable<global::System.Int32> _Övertrassering2;
        partial void OnÖvertrassering2Changing(Nullable<global::System.Int32> value);
        partial void OnÖvertrassering2Changed();

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListCustomerSoonToBeInActive_Result")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class ListCustomerSoonToBeInActive_Result : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ListCustomerSoonToBeInActive_Result object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static ListCustomerSoonToBeInActive_Result CreateListCustomerSoonToBeInActive_Result(global::System.String name, global::System.String pkId)
        {
            // Only Name and pkId are required by this factory. activeToDate stays null, so
            // DisplayDate throws on a factory-built instance until activeToDate is assigned.
            ListCustomerSoonToBeInActive_Result listCustomerSoonToBeInActive_Result = new ListCustomerSoonToBeInActive_Result();
            listCustomerSoonToBeInActive_Result.Name = name;
            listCustomerSoonToBeInActive_Result.pkId = pkId;
            return listCustomerSoonToBeInActive_Result;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            // Name is required here. A fresh instance holds null until it is assigned.
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Passing false makes null throw ConstraintException, leaving the previous Name
                // unchanged.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> activeToDate
        {
            // activeToDate is nullable, so callers that need the value must check HasValue first.
            // DisplayDate reads .Value without such a check.
            get
            {
                return _activeToDate;
            }
            set
            {
                OnactiveToDateChanging(value);
                ReportPropertyChanging("activeToDate");
                // Null is stored as is. A non-null DateTime is returned by the nullable overload
                // and kept with all of its components.
                _activeToDate = StructuralObject.SetValidValue(value, "activeToDate");
                ReportPropertyChanged("activeToDate");
                OnactiveToDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _activeToDate;
        partial void OnactiveToDateChanging(Nullable<global::System.DateTime> value);
        partial void OnactiveToDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            // pkId is required in this type, and a new instance holds null until the setter runs.
            get
            {
                return _pkId;
            }
            set
            {
                OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                // A null pkId throws ConstraintException here, so the factory cannot return an
                // instance without one.
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
                OnpkIdChanged();
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();

        #endregion
    
        /// <summary>
        /// DisplayDate is computed on every read, so it always reflects the current activeToDate.
        /// It has no backing field and carries no EdmScalarProperty or DataMember attribute.
        /// </summary>
        public string DisplayDate 
        {
            // Requires activeToDate to have a value; on null, .Value throws
            // InvalidOperationException. The result uses the current thread culture's short date
            // pattern, so the same date prints differently under different cultures.
            get { return activeToDate.Value.ToShortDateString(); }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListEventsForCalendarByUserIdAndDate")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class ListEventsForCalendarByUserIdAndDate : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ListEventsForCalendarByUserIdAndDate object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="dateStart">Initial value of the dateStart property.</param>
        /// <param name="stationName">Initial value of the StationName property.</param>
        /// <param name="schemaName">Initial value of the SchemaName property.</param>
        public static ListEventsForCalendarByUserIdAndDate CreateListEventsForCalendarByUserIdAndDate(global::System.String pkId, global::System.DateTime dateStart, global::System.String stationName, global::System.String schemaName)
        {
            // The four values marked IsNullable=false (pkId, dateStart, stationName, schemaName)
            // are assigned through the setters. A null string among them throws
            // ConstraintException before the object is returned.
            ListEventsForCalendarByUserIdAndDate listEventsForCalendarByUserIdAndDate = new ListEventsForCalendarByUserIdAndDate();
            listEventsForCalendarByUserIdAndDate.pkId = pkId;
            listEventsForCalendarByUserIdAndDate.dateStart = dateStart;
            listEventsForCalendarByUserIdAndDate.StationName = stationName;
            listEventsForCalendarByUserIdAndDate.SchemaName = schemaName;
            return listEventsForCalendarByUserIdAndDate;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            // pkId is required, and it is the first argument of the factory.
            get
            {
                return _pkId;
            }
            set
            {
                OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                // Passing false rejects null, and the field keeps its prior value when that
                // happens.
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
                OnpkIdChanged();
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
        public global::System.DateTime dateStart
        {
            // dateStart is a non-nullable DateTime that defaults to DateTime.MinValue until
            // assigned, and it is separate from the TimeStart and TimeEnd spans.
            get
            {
                return _dateStart;
            }
            set
            {
                OndateStartChanging(value);
                ReportPropertyChanging("dateStart");
                // The DateTime overload has no nullability flag, because the value can never be
                // null.
                _dateStart = StructuralObject.SetValidValue(value, "dateStart");
                ReportPropertyChanged("dateStart");
                OndateStartChanged();
            }
        }
        private global::System.DateTime _dateStart;
        partial void OndateStartChanging(global::System.DateTime value);
        partial void OndateStartChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.TimeSpan> TimeStart
        {
            // TimeStart is nullable. DisplayTime passes it along as is, without unwrapping it.
            get
            {
                return _TimeStart;
            }
            set
            {
                OnTimeStartChanging(value);
                ReportPropertyChanging("TimeStart");
                // Null is stored unchanged. A non-null value is kept exactly; for example, 9 hours
                // has TotalMinutes 540.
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
            // TimeEnd is nullable and independent of TimeStart. DisplayTime receives both of them
            // as they are stored.
            get
            {
                return _TimeEnd;
            }
            set
            {
                OnTimeEndChanging(value);
                ReportPropertyChanging("TimeEnd");
                // No ordering check against TimeStart is made, so an end earlier than the start is
                // accepted as given.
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
            // BreakStartTime is nullable and stored separately from BreakInMinutes. Neither value
            // is derived from the other.
            get
            {
                return _BreakStartTime;
            }
            set
            {
                OnBreakStartTimeChanging(value);
                ReportPropertyChanging("BreakStartTime");
                // Null is accepted. The value is not checked against TimeStart or TimeEnd.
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
            // BreakInMinutes is a nullable Int32 with no range check, so null, 0 and negative
            // values are all stored.
            get
            {
                return _BreakInMinutes;
            }
            set
            {
                OnBreakInMinutesChanging(value);
                ReportPropertyChanging("BreakInMinutes");
                // The nullable overload returns the value unchanged for storage.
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
        public global::System.String EventName
        {
            // EventName is optional. The factory leaves it null, so a consumer that shows it has
            // to handle the null case.
            get
            {
                return _EventName;
            }
            set
            {
                OnEventNameChanging(value);
                ReportPropertyChanging("EventName");
                // Passing true lets null through, matching IsNullable=true on the attribute.
                _EventName = StructuralObject.SetValidValue(value, true, "EventName");
                ReportPropertyChanged("EventName");
                OnEventNameChanged();
            }
        }
        private global::System.String _EventName;
        partial void OnEventNameChanging(global::System.String value);
        partial void OnEventNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Alias
        {
            // Alias is an optional string stored independently of EventName. Either one can be
            // null while the other is set.
            get
            {
                return _Alias;
            }
            set
            {
                OnAliasChanging(value);
                ReportPropertyChanging("Alias");
                // Null passes because of the true flag, and no content check is applied.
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String StationName
        {
            // StationName is required in this type, in contrast to the required Station property
            // of ListAllAvailableEventsForUser, which has a different name.
            get
            {
                return _StationName;
            }
            set
            {
                OnStationNameChanging(value);
                ReportPropertyChanging("StationName");
                // Passing false makes null throw ConstraintException, so the factory's stationName
                // argument must be non-null.
                _StationName = StructuralObject.SetValidValue(value, false, "StationName");
                ReportPropertyChanged("StationName");
                OnStationNameChanged();
            }
        }
        private global::System.String _StationName;
        partial void OnStationNameChanging(global::System.String value);
        partial void OnStationNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SchemaName
        {
            // SchemaName is required and is the last argument of the factory.
            get
            {
                return _SchemaName;
            }
            set
            {
                OnSchemaNameChanging(value);
                ReportPropertyChanging("SchemaName");
                // A null SchemaName throws here, after pkId, dateStart and StationName have
                // already been set on the object being built.
                _SchemaName = StructuralObject.SetValidValue(value, false, "SchemaName");
                ReportPropertyChanged("SchemaName");
                OnSchemaNameChanged();
            }
        }
        private global::System.String _SchemaName;
        partial void OnSchemaNameChanging(global::System.String value);
        partial void OnSchemaNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Color
        {
            // Color is optional and has no format validation. Whatever text is supplied, or null,
            // is stored as given.
            get
            {
                return _Color;
            }
            set
            {
                OnColorChanging(value);
                ReportPropertyChanging("Color");
                // Null passes because true is the nullability flag.
                _Color = StructuralObject.SetValidValue(value, true, "Color");
                ReportPropertyChanged("Color");
                OnColorChanged();
            }
        }
        private global::System.String _Color;
        partial void OnColorChanging(global::System.String value);
        partial void OnColorChanged();

        #endregion
    
        /// <summary>
        /// DisplayTime is computed from the current TimeStart and TimeEnd on each read. It has no
        /// backing field and no EdmScalarProperty or DataMember attribute.
        /// </summary>
        public string DisplayTime
        {
            // Both nullable spans are handed to Ixnerix.Common.Util.GetEventTime as they are, so
            // that method receives any null start or end without it being unwrapped here.
            get { return Ixnerix.Common.Util.GetEventTime(this.TimeStart, this.TimeEnd); }
            // The setter discards the assigned value, so reads keep reflecting TimeStart and
            // TimeEnd no matter what is written.
            set { }
        }
    }

    #endregion
    
}
