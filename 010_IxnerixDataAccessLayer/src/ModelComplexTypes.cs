/*
 * Defines three result-row shapes that Entity Framework fills from query results. Each class
 * derives from ComplexObject, so every property write is reported to change tracking. Each class
 * has a static Create method that builds an instance and pushes the required values through the
 * public setters, so creation gets the same null checks as later writes. Every setter runs
 * ReportPropertyChanging, then StructuralObject.SetValidValue, then ReportPropertyChanged. Only
 * ListLowActivityCompanies_Result adds a computed member, DisplayDate, which formats the nullable
 * LastLogin and takes no part in mapping or data-contract serialization.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListEventsForCustomerByDate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ListEventsForCustomerByDate : ComplexObject
    {
        /// <summary>
        /// Create a new ListEventsForCustomerByDate object.
        /// </summary>
        /// <param name="eventId">Initial value of the eventId property.</param>
        /// <param name="eventTypeId">Initial value of the eventTypeId property.</param>
        /// <param name="customerId">Initial value of the customerId property.</param>
        /// <param name="projectId">Initial value of the projectId property.</param>
        /// <param name="activityId">Initial value of the activityId property.</param>
        /// <param name="customerName">Initial value of the customerName property.</param>
        /// <param name="projectName">Initial value of the projectName property.</param>
        /// <param name="projectRate">Initial value of the projectRate property.</param>
        /// <param name="activityRate">Initial value of the activityRate property.</param>
        /// <param name="activityName">Initial value of the activityName property.</param>
        /// <param name="dateStart">Initial value of the dateStart property.</param>
        /// <param name="dateEnd">Initial value of the dateEnd property.</param>
        /// <param name="timeUnit">Initial value of the TimeUnit property.</param>
        public static ListEventsForCustomerByDate CreateListEventsForCustomerByDate(global::System.String eventId, global::System.String eventTypeId, global::System.String customerId, global::System.String projectId, global::System.String activityId, global::System.String customerName, global::System.String projectName, global::System.Decimal projectRate, global::System.Decimal activityRate, global::System.String activityName, global::System.DateTime dateStart, global::System.DateTime dateEnd, global::System.Int32 timeUnit)
        {
            // Starts from a default instance, so every field holds null, zero or DateTime.MinValue
            // until set. The assignments below go through the property setters rather than the
            // backing fields, so each value is checked and reported as it is stored.
            ListEventsForCustomerByDate listEventsForCustomerByDate = new ListEventsForCustomerByDate();
            // A null for eventId, or for any of the other non-nullable string parameters, makes
            // SetValidValue throw at that assignment. The partly filled object is then never
            // returned, and values already assigned above are lost with it.
            listEventsForCustomerByDate.eventId = eventId;
            listEventsForCustomerByDate.eventTypeId = eventTypeId;
            listEventsForCustomerByDate.customerId = customerId;
            listEventsForCustomerByDate.projectId = projectId;
            listEventsForCustomerByDate.activityId = activityId;
            listEventsForCustomerByDate.customerName = customerName;
            listEventsForCustomerByDate.projectName = projectName;
            // Decimal and DateTime parameters cannot be null, so these assignments never throw for
            // nullness. A caller passing defaults gets 0 for the rates and DateTime.MinValue for
            // the dates without any error.
            listEventsForCustomerByDate.projectRate = projectRate;
            listEventsForCustomerByDate.activityRate = activityRate;
            listEventsForCustomerByDate.activityName = activityName;
            listEventsForCustomerByDate.dateStart = dateStart;
            listEventsForCustomerByDate.dateEnd = dateEnd;
            // TimeUnit is the last required member. TimeStart, TimeEnd, Name, Alias, FirstName and
            // LastName are nullable and are not parameters, so a freshly created object reports
            // null for all six until something else sets them.
            listEventsForCustomerByDate.TimeUnit = timeUnit;
            // The returned object has no owning entity yet, so the notifications raised by the
            // setters above reach only whatever listeners the object itself has.
            return listEventsForCustomerByDate;
        }
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String eventId
        {
            // Getters in this class return the backing field directly, with no check and no
            // notification; only writes are tracked.
            get
            {
                return _eventId;
            }
            // Each setter below keeps the same three-step order, and a maintainer adding a
            // property should copy it rather than assign the field alone.
            set
            {
                // ReportPropertyChanging is called before the field changes and
                // ReportPropertyChanged after it. Listeners therefore see the old value at the
                // first notice and the new value at the second.
                this.ReportPropertyChanging("eventId");
                // The false argument marks eventId as non-nullable, matching IsNullable=false in
                // the attribute. A null value throws here before the field is touched, so the old
                // value stays, but the changing notice above has already gone out with no matching
                // changed notice.
                _eventId = StructuralObject.SetValidValue(value, false, "eventId");
                // The literal passed here and to ReportPropertyChanging must equal the property
                // name, since listeners use it to tell which member changed. Renaming the property
                // without these strings would report a name that no longer exists on the type.
                this.ReportPropertyChanged("eventId");
            }
        }
        /// <summary>
        /// Backing field for eventId; writing it directly would skip both the null check and the
        /// change notifications.
        /// </summary>
        private global::System.String _eventId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String eventTypeId
        {
            get
            {
                return _eventTypeId;
            }
            set
            {
                this.ReportPropertyChanging("eventTypeId");
                // Same non-null rule as eventId; eventTypeId is not checked against any other
                // member.
                _eventTypeId = StructuralObject.SetValidValue(value, false, "eventTypeId");
                this.ReportPropertyChanged("eventTypeId");
            }
        }
        private global::System.String _eventTypeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String customerId
        {
            get
            {
                return _customerId;
            }
            set
            {
                this.ReportPropertyChanging("customerId");
                // customerId must be non-null; an empty string is still accepted, since
                // SetValidValue only tests for null.
                _customerId = StructuralObject.SetValidValue(value, false, "customerId");
                this.ReportPropertyChanged("customerId");
            }
        }
        private global::System.String _customerId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String projectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                this.ReportPropertyChanging("projectId");
                // projectId follows the same non-null rule, with no link to customerId checked
                // here.
                _projectId = StructuralObject.SetValidValue(value, false, "projectId");
                this.ReportPropertyChanged("projectId");
            }
        }
        private global::System.String _projectId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String activityId
        {
            get
            {
                return _activityId;
            }
            set
            {
                this.ReportPropertyChanging("activityId");
                // activityId is required in the same way, and a null leaves the previous value in
                // place.
                _activityId = StructuralObject.SetValidValue(value, false, "activityId");
                this.ReportPropertyChanged("activityId");
            }
        }
        private global::System.String _activityId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String customerName
        {
            get
            {
                return _customerName;
            }
            set
            {
                this.ReportPropertyChanging("customerName");
                // customerName is non-nullable, unlike Name, FirstName and LastName further down,
                // which pass true and accept null.
                _customerName = StructuralObject.SetValidValue(value, false, "customerName");
                this.ReportPropertyChanged("customerName");
            }
        }
        private global::System.String _customerName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String projectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                this.ReportPropertyChanging("projectName");
                // projectName is required; as with the other strings, only null is refused.
                _projectName = StructuralObject.SetValidValue(value, false, "projectName");
                this.ReportPropertyChanged("projectName");
            }
        }
        private global::System.String _projectName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal projectRate
        {
            get
            {
                return _projectRate;
            }
            set
            {
                this.ReportPropertyChanging("projectRate");
                // The decimal overload of SetValidValue takes no nullability flag because a
                // non-nullable decimal cannot hold null. Any value, including zero and negatives,
                // is stored as given.
                _projectRate = StructuralObject.SetValidValue(value, "projectRate");
                this.ReportPropertyChanged("projectRate");
            }
        }
        private global::System.Decimal _projectRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal activityRate
        {
            get
            {
                return _activityRate;
            }
            set
            {
                this.ReportPropertyChanging("activityRate");
                // activityRate is stored independently of projectRate; nothing here compares or
                // combines the two.
                _activityRate = StructuralObject.SetValidValue(value, "activityRate");
                this.ReportPropertyChanged("activityRate");
            }
        }
        private global::System.Decimal _activityRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String activityName
        {
            get
            {
                return _activityName;
            }
            set
            {
                this.ReportPropertyChanging("activityName");
                // activityName is required, matching the non-nullable flag passed to
                // SetValidValue.
                _activityName = StructuralObject.SetValidValue(value, false, "activityName");
                this.ReportPropertyChanged("activityName");
            }
        }
        private global::System.String _activityName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                this.ReportPropertyChanging("dateStart");
                // No rule ties dateStart to dateEnd. For example, a dateEnd a day earlier than
                // dateStart is stored without complaint.
                _dateStart = StructuralObject.SetValidValue(value, "dateStart");
                this.ReportPropertyChanged("dateStart");
            }
        }
        private global::System.DateTime _dateStart;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateEnd
        {
            get
            {
                return _dateEnd;
            }
            set
            {
                this.ReportPropertyChanging("dateEnd");
                // dateEnd is a plain DateTime, so it always holds a value, DateTime.MinValue if
                // never set.
                _dateEnd = StructuralObject.SetValidValue(value, "dateEnd");
                this.ReportPropertyChanged("dateEnd");
            }
        }
        private global::System.DateTime _dateEnd;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> TimeStart
        {
            get
            {
                // Returns null when no start time was loaded or set, so callers must check
                // HasValue before reading Value.
                return _TimeStart;
            }
            set
            {
                this.ReportPropertyChanging("TimeStart");
                // The nullable TimeSpan overload accepts null, so clearing TimeStart is allowed;
                // the factory never sets it.
                _TimeStart = StructuralObject.SetValidValue(value, "TimeStart");
                this.ReportPropertyChanged("TimeStart");
            }
        }
        private Nullable<global::System.TimeSpan> _TimeStart;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                this.ReportPropertyChanging("TimeEnd");
                // As with the dates, no check ties TimeEnd to TimeStart, and either may be null
                // while the other has a value.
                _TimeEnd = StructuralObject.SetValidValue(value, "TimeEnd");
                this.ReportPropertyChanged("TimeEnd");
            }
        }
        private Nullable<global::System.TimeSpan> _TimeEnd;
    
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
                this.ReportPropertyChanging("TimeUnit");
                // TimeUnit is an Int32 stored with no range check, so zero and negative values
                // pass through unchanged.
                _TimeUnit = StructuralObject.SetValidValue(value, "TimeUnit");
                this.ReportPropertyChanged("TimeUnit");
            }
        }
        private global::System.Int32 _TimeUnit;
    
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
                this.ReportPropertyChanging("Name");
                // The true flag lets Name be null, matching IsNullable=true. The Name of
                // ListLowActivityCompanies_Result passes false, so the two Name members keep
                // different rules despite sharing a name.
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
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
                this.ReportPropertyChanging("Alias");
                // Alias accepts null, and the factory leaves it null.
                _Alias = StructuralObject.SetValidValue(value, true, "Alias");
                this.ReportPropertyChanged("Alias");
            }
        }
        private global::System.String _Alias;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                this.ReportPropertyChanging("FirstName");
                // FirstName accepts null, like Alias and LastName.
                _FirstName = StructuralObject.SetValidValue(value, true, "FirstName");
                this.ReportPropertyChanged("FirstName");
            }
        }
        private global::System.String _FirstName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                this.ReportPropertyChanging("LastName");
                // LastName accepts null and is set only by the materializer or a caller, never by
                // the factory.
                _LastName = StructuralObject.SetValidValue(value, true, "LastName");
                this.ReportPropertyChanged("LastName");
            }
        }
        /// <summary>
        /// Backing field for LastName; it holds null on any object built through
        /// CreateListEventsForCustomerByDate.
        /// </summary>
        private global::System.String _LastName;

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListLowActivityCompanies_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ListLowActivityCompanies_Result : ComplexObject
    {
        /// <summary>
        /// Create a new ListLowActivityCompanies_Result object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static ListLowActivityCompanies_Result CreateListLowActivityCompanies_Result(global::System.String name, global::System.String pkId)
        {
            // Only Name and pkId are required. LastLogin stays null, so DisplayDate on a freshly
            // created object returns an empty string.
            ListLowActivityCompanies_Result listLowActivityCompanies_Result = new ListLowActivityCompanies_Result();
            // Name is assigned first, so a null name throws before pkId is looked at.
            listLowActivityCompanies_Result.Name = name;
            listLowActivityCompanies_Result.pkId = pkId;
            return listLowActivityCompanies_Result;
        }
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                // Returns the stored string, which the setter guarantees is never null once
                // assigned.
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // Here Name is non-nullable, so passing false makes a null throw and leaves the
                // old value.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> LastLogin
        {
            get
            {
                // Null here means no login value was loaded or set; DisplayDate depends on this
                // distinction.
                return _LastLogin;
            }
            set
            {
                this.ReportPropertyChanging("LastLogin");
                // The nullable DateTime overload accepts null, so LastLogin can be cleared after
                // it was set.
                _LastLogin = StructuralObject.SetValidValue(value, "LastLogin");
                this.ReportPropertyChanged("LastLogin");
            }
        }
        private Nullable<global::System.DateTime> _LastLogin;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                this.ReportPropertyChanging("pkId");
                // pkId is a required string in this class. In ListOvertimeByCompanyId_Result, pkId
                // is an Int32, so code moving between the two cannot treat the keys alike.
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                this.ReportPropertyChanged("pkId");
            }
        }
        private global::System.String _pkId;

        #endregion


        #region Non-Primitive Properties

        /// <summary>
        /// Computed and read-only, and carrying neither EdmScalarPropertyAttribute nor
        /// DataMemberAttribute. The model therefore does not map it, and data-contract
        /// serialization leaves it out. It raises no change notice of its own, so a listener learns
        /// of a change only through the LastLogin notice.
        /// </summary>
        public string DisplayDate
        {
            get
            {
                // With a value, ToShortDateString formats it using the current thread culture, so
                // the same row can yield different text under different cultures. Without a value
                // the result is string.Empty rather than null, so callers can bind or join it
                // without a null check.
                return LastLogin.HasValue ? LastLogin.Value.ToShortDateString() : string.Empty;
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListOvertimeByCompanyId_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ListOvertimeByCompanyId_Result : ComplexObject
    {
        /// <summary>
        /// Create a new ListOvertimeByCompanyId_Result object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="saldo">Initial value of the saldo property.</param>
        /// <param name="latestUpdate">Initial value of the latestUpdate property.</param>
        /// <param name="overtimeHistoryPkId">Initial value of the overtimeHistoryPkId property.</param>
        /// <param name="fkOvertimeId">Initial value of the fkOvertimeId property.</param>
        /// <param name="overtimeHistoryUserId">Initial value of the overtimeHistoryUserId property.</param>
        /// <param name="fkEventId">Initial value of the fkEventId property.</param>
        /// <param name="overtimeHistorySaldo">Initial value of the overtimeHistorySaldo property.</param>
        /// <param name="createdBy">Initial value of the createdBy property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
        /// <param name="fkTriggerId">Initial value of the fkTriggerId property.</param>
        /// <param name="overtimeTriggerName">Initial value of the overtimeTriggerName property.</param>
        public static ListOvertimeByCompanyId_Result CreateListOvertimeByCompanyId_Result(global::System.Int32 pkId, global::System.String fkUserId, global::System.Int32 saldo, global::System.DateTime latestUpdate, global::System.Int32 overtimeHistoryPkId, global::System.Int32 fkOvertimeId, global::System.String overtimeHistoryUserId, global::System.String fkEventId, global::System.Int32 overtimeHistorySaldo, global::System.String createdBy, global::System.DateTime modifiedDate, global::System.String modifiedBy, global::System.Int32 fkTriggerId, global::System.String overtimeTriggerName)
        {
            // Builds the row from fourteen required values. createdDate and overtimeTypeIsWithDate
            // are not parameters, so they stay null and false until set elsewhere.
            ListOvertimeByCompanyId_Result listOvertimeByCompanyId_Result = new ListOvertimeByCompanyId_Result();
            listOvertimeByCompanyId_Result.pkId = pkId;
            // Six of the parameters are strings (fkUserId, overtimeHistoryUserId, fkEventId,
            // createdBy, modifiedBy, overtimeTriggerName). A null in any of them throws at its own
            // assignment, and the object is discarded.
            listOvertimeByCompanyId_Result.fkUserId = fkUserId;
            // saldo is stored as given; a negative or zero Int32 is accepted.
            listOvertimeByCompanyId_Result.saldo = saldo;
            listOvertimeByCompanyId_Result.latestUpdate = latestUpdate;
            listOvertimeByCompanyId_Result.overtimeHistoryPkId = overtimeHistoryPkId;
            listOvertimeByCompanyId_Result.fkOvertimeId = fkOvertimeId;
            listOvertimeByCompanyId_Result.overtimeHistoryUserId = overtimeHistoryUserId;
            listOvertimeByCompanyId_Result.fkEventId = fkEventId;
            // overtimeHistorySaldo is assigned independently of saldo, so the factory never checks
            // that the two agree.
            listOvertimeByCompanyId_Result.overtimeHistorySaldo = overtimeHistorySaldo;
            listOvertimeByCompanyId_Result.createdBy = createdBy;
            listOvertimeByCompanyId_Result.modifiedDate = modifiedDate;
            listOvertimeByCompanyId_Result.modifiedBy = modifiedBy;
            listOvertimeByCompanyId_Result.fkTriggerId = fkTriggerId;
            listOvertimeByCompanyId_Result.overtimeTriggerName = overtimeTriggerName;
            // The returned row has passed every non-null check for its required strings, since
            // each went through its setter.
            return listOvertimeByCompanyId_Result;
        }
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            // Returns the Int32 key as stored; zero means it was never set.
            get
            {
                return _pkId;
            }
            set
            {
                this.ReportPropertyChanging("pkId");
                // The Int32 overload takes no nullability flag and stores any value.
                _pkId = StructuralObject.SetValidValue(value, "pkId");
                this.ReportPropertyChanged("pkId");
            }
        }
        private global::System.Int32 _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                this.ReportPropertyChanging("fkUserId");
                // fkUserId must be non-null; an empty string is still accepted.
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                this.ReportPropertyChanged("fkUserId");
            }
        }
        private global::System.String _fkUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 saldo
        {
            get
            {
                return _saldo;
            }
            set
            {
                this.ReportPropertyChanging("saldo");
                // Any Int32 is stored, negative or zero included. No link to overtimeHistorySaldo
                // is kept, so the two can differ.
                _saldo = StructuralObject.SetValidValue(value, "saldo");
                this.ReportPropertyChanged("saldo");
            }
        }
        private global::System.Int32 _saldo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime latestUpdate
        {
            get
            {
                return _latestUpdate;
            }
            set
            {
                this.ReportPropertyChanging("latestUpdate");
                // latestUpdate is a required DateTime and reads DateTime.MinValue if never set.
                _latestUpdate = StructuralObject.SetValidValue(value, "latestUpdate");
                this.ReportPropertyChanged("latestUpdate");
            }
        }
        private global::System.DateTime _latestUpdate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 overtimeHistoryPkId
        {
            get
            {
                return _overtimeHistoryPkId;
            }
            set
            {
                this.ReportPropertyChanging("overtimeHistoryPkId");
                // overtimeHistoryPkId is a separate Int32 from pkId; nothing here relates the two.
                _overtimeHistoryPkId = StructuralObject.SetValidValue(value, "overtimeHistoryPkId");
                this.ReportPropertyChanged("overtimeHistoryPkId");
            }
        }
        private global::System.Int32 _overtimeHistoryPkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkOvertimeId
        {
            get
            {
                return _fkOvertimeId;
            }
            set
            {
                this.ReportPropertyChanging("fkOvertimeId");
                // fkOvertimeId is stored as given, with no check against pkId.
                _fkOvertimeId = StructuralObject.SetValidValue(value, "fkOvertimeId");
                this.ReportPropertyChanged("fkOvertimeId");
            }
        }
        private global::System.Int32 _fkOvertimeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String overtimeHistoryUserId
        {
            get
            {
                return _overtimeHistoryUserId;
            }
            set
            {
                this.ReportPropertyChanging("overtimeHistoryUserId");
                // Separate from fkUserId and not compared with it; each is only required to be
                // non-null.
                _overtimeHistoryUserId = StructuralObject.SetValidValue(value, false, "overtimeHistoryUserId");
                this.ReportPropertyChanged("overtimeHistoryUserId");
            }
        }
        private global::System.String _overtimeHistoryUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkEventId
        {
            get
            {
                return _fkEventId;
            }
            set
            {
                this.ReportPropertyChanging("fkEventId");
                // fkEventId is a required string, refusing null only.
                _fkEventId = StructuralObject.SetValidValue(value, false, "fkEventId");
                this.ReportPropertyChanged("fkEventId");
            }
        }
        private global::System.String _fkEventId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 overtimeHistorySaldo
        {
            get
            {
                return _overtimeHistorySaldo;
            }
            set
            {
                this.ReportPropertyChanging("overtimeHistorySaldo");
                // Stored as given, like saldo, with no range check.
                _overtimeHistorySaldo = StructuralObject.SetValidValue(value, "overtimeHistorySaldo");
                this.ReportPropertyChanged("overtimeHistorySaldo");
            }
        }
        private global::System.Int32 _overtimeHistorySaldo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> createdDate
        {
            get
            {
                // Returns null when no creation date was loaded or set.
                return _createdDate;
            }
            set
            {
                this.ReportPropertyChanging("createdDate");
                // createdDate is nullable, unlike modifiedDate, which is a required DateTime.
                // createdBy is still required, so a row can carry a creator with no creation date.
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                this.ReportPropertyChanged("createdDate");
            }
        }
        private Nullable<global::System.DateTime> _createdDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String createdBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                this.ReportPropertyChanging("createdBy");
                // createdBy refuses null, matching IsNullable=false in its attribute.
                _createdBy = StructuralObject.SetValidValue(value, false, "createdBy");
                this.ReportPropertyChanged("createdBy");
            }
        }
        private global::System.String _createdBy;
    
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
                this.ReportPropertyChanging("modifiedDate");
                // modifiedDate always holds a value and is not compared with createdDate or
                // latestUpdate.
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                this.ReportPropertyChanged("modifiedDate");
            }
        }
        private global::System.DateTime _modifiedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String modifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                this.ReportPropertyChanging("modifiedBy");
                // modifiedBy refuses null, like createdBy.
                _modifiedBy = StructuralObject.SetValidValue(value, false, "modifiedBy");
                this.ReportPropertyChanged("modifiedBy");
            }
        }
        private global::System.String _modifiedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkTriggerId
        {
            get
            {
                return _fkTriggerId;
            }
            set
            {
                this.ReportPropertyChanging("fkTriggerId");
                // fkTriggerId is an Int32 stored with no range check.
                _fkTriggerId = StructuralObject.SetValidValue(value, "fkTriggerId");
                this.ReportPropertyChanged("fkTriggerId");
            }
        }
        private global::System.Int32 _fkTriggerId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String overtimeTriggerName
        {
            get
            {
                return _overtimeTriggerName;
            }
            set
            {
                this.ReportPropertyChanging("overtimeTriggerName");
                // overtimeTriggerName is required; only null is refused.
                _overtimeTriggerName = StructuralObject.SetValidValue(value, false, "overtimeTriggerName");
                this.ReportPropertyChanged("overtimeTriggerName");
            }
        }
        private global::System.String _overtimeTriggerName;

        /// <summary>
        /// True when the overtime type of the row is one taken out on a date.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean overtimeTypeIsWithDate
        {
            get
            {
                // Returns false for any row where nothing set this member, since bool fields start
                // false.
                return _overtimeTypeIsWithDate;
            }
            set
            {
                this.ReportPropertyChanging("overtimeTypeIsWithDate");
                // The Boolean overload stores the value as given. The factory does not take this
                // value, so it reads false unless the materializer or a caller sets it.
                _overtimeTypeIsWithDate = StructuralObject.SetValidValue(value, "overtimeTypeIsWithDate");
                this.ReportPropertyChanged("overtimeTypeIsWithDate");
            }
        }
        /// <summary>
        /// Backing field for overtimeTypeIsWithDate; it is written only through the setter above,
        /// which also raises both notifications.
        /// </summary>
        private global::System.Boolean _overtimeTypeIsWithDate;

        #endregion

    }
}
