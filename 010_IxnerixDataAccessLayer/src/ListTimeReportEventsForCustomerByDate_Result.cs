/*
 * Defines a data holder mapped to a complex type of the IxnerixModel conceptual model. Each row
 * carries an event's times, its customer, project and activity ids and names, a person's first and
 * last name, a second set of attest times and hours, and two decimal rates. Every property setter
 * follows the same order: report the coming change, validate the value through
 * StructuralObject.SetValidValue, store it, then report that it changed. The factory method sets
 * exactly the properties the model marks as non-nullable and leaves every other one at its
 * default.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// EdmComplexTypeAttribute ties this class to the IxnerixModel complex type of the same name,
    /// so renaming the class or its namespace breaks that mapping. DataContract with
    /// IsReference=true makes the data contract serializer keep object identity, so one instance
    /// referenced twice is written once. Serializable allows binary serialization of the private
    /// fields.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListTimeReportEventsForCustomerByDate_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ListTimeReportEventsForCustomerByDate_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new ListTimeReportEventsForCustomerByDate_Result Object.
        /// </summary>
        /// <param name="eventId">Initial value of the eventId property.</param>
        /// <param name="customerId">Initial value of the customerId property.</param>
        /// <param name="customerName">Initial value of the customerName property.</param>
        /// <param name="projectName">Initial value of the projectName property.</param>
        /// <param name="activityName">Initial value of the activityName property.</param>
        /// <param name="projectRate">Initial value of the projectRate property.</param>
        /// <param name="activityRate">Initial value of the activityRate property.</param>
        public static ListTimeReportEventsForCustomerByDate_Result CreateListTimeReportEventsForCustomerByDate_Result(global::System.String eventId, global::System.String customerId, global::System.String customerName, global::System.String projectName, global::System.String activityName, global::System.Decimal projectRate, global::System.Decimal activityRate)
        {
            // The factory builds the instance with the parameterless constructor and then assigns
            // through the public setters, not the fields, so each value passes the same validation
            // and change reports as a later assignment would.
            ListTimeReportEventsForCustomerByDate_Result listTimeReportEventsForCustomerByDate_Result = new ListTimeReportEventsForCustomerByDate_Result();
            // A null string for any of the four required string parameters makes SetValidValue
            // throw ConstraintException at that assignment. For example, a null customerId throws
            // on the next line and no object is returned.
            listTimeReportEventsForCustomerByDate_Result.eventId = eventId;
            listTimeReportEventsForCustomerByDate_Result.customerId = customerId;
            listTimeReportEventsForCustomerByDate_Result.customerName = customerName;
            listTimeReportEventsForCustomerByDate_Result.projectName = projectName;
            listTimeReportEventsForCustomerByDate_Result.activityName = activityName;
            // The two rates are non-nullable decimals, so they can't be null. SetValidValue passes
            // them through unchanged.
            listTimeReportEventsForCustomerByDate_Result.projectRate = projectRate;
            listTimeReportEventsForCustomerByDate_Result.activityRate = activityRate;
            return listTimeReportEventsForCustomerByDate_Result;
        }
        #endregion
        #region Complex Type Properties
        /// <summary>
        /// Every backing field is written only by its setter. The factory leaves nullable fields
        /// such as _startTime at null.
        /// </summary>
        private global::System.String _eventId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String eventId
        {
            get
            {
                return _eventId;
            }
            set
            {
                // ReportPropertyChanging must run before the field is overwritten, and
                // ReportPropertyChanged after it, so listeners and the change tracker see the old
                // value first and then the new one. The name string must match the model property
                // name, because that string is what they receive.
                ReportPropertyChanging("eventId");
                // The false argument marks the value as required. If it is null, SetValidValue
                // throws ConstraintException. The changing report has already been raised by then,
                // the changed report is not, and _eventId keeps its old value.
                _eventId = StructuralObject.SetValidValue(value, false, "eventId");
                ReportPropertyChanged("eventId");
            }
        }
        
        private Nullable<global::System.DateTime> _startTime;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> startTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                ReportPropertyChanging("startTime");
                // For a Nullable<DateTime>, this SetValidValue overload takes no nullability flag,
                // so null is stored as is.
                _startTime = StructuralObject.SetValidValue(value, "startTime");
                ReportPropertyChanged("startTime");
            }
        }
        
        private Nullable<global::System.DateTime> _endTime;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> endTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                ReportPropertyChanging("endTime");
                _endTime = StructuralObject.SetValidValue(value, "endTime");
                ReportPropertyChanged("endTime");
            }
        }
        
        /// <summary>
        /// totalHours is a nullable Int32 kept apart from startTime and endTime. Nothing in this
        /// class computes it from them or checks that they agree.
        /// </summary>
        private Nullable<global::System.Int32> _totalHours;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> totalHours
        {
            get
            {
                return _totalHours;
            }
            set
            {
                ReportPropertyChanging("totalHours");
                _totalHours = StructuralObject.SetValidValue(value, "totalHours");
                ReportPropertyChanged("totalHours");
            }
        }
        
        private Nullable<global::System.DateTime> _date;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> date
        {
            get
            {
                return _date;
            }
            set
            {
                ReportPropertyChanging("date");
                _date = StructuralObject.SetValidValue(value, "date");
                ReportPropertyChanged("date");
            }
        }
        
        /// <summary>
        /// customerId is required like eventId. Its setter passes false, so assigning null throws
        /// instead of clearing the value.
        /// </summary>
        private global::System.String _customerId;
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
                ReportPropertyChanging("customerId");
                _customerId = StructuralObject.SetValidValue(value, false, "customerId");
                ReportPropertyChanged("customerId");
            }
        }
        
        private global::System.String _projectId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String projectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                ReportPropertyChanging("projectId");
                // Here the flag is true, matching IsNullable=true, so null is accepted and
                // projectId can be cleared. The factory does not set it.
                _projectId = StructuralObject.SetValidValue(value, true, "projectId");
                ReportPropertyChanged("projectId");
            }
        }
        
        private global::System.String _activityId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String activityId
        {
            get
            {
                return _activityId;
            }
            set
            {
                ReportPropertyChanging("activityId");
                _activityId = StructuralObject.SetValidValue(value, true, "activityId");
                ReportPropertyChanged("activityId");
            }
        }
        
        private global::System.String _customerName;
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
                ReportPropertyChanging("customerName");
                _customerName = StructuralObject.SetValidValue(value, false, "customerName");
                ReportPropertyChanged("customerName");
            }
        }
        
        private global::System.String _projectName;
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
                ReportPropertyChanging("projectName");
                _projectName = StructuralObject.SetValidValue(value, false, "projectName");
                ReportPropertyChanged("projectName");
            }
        }
        
        private global::System.String _activityName;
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
                ReportPropertyChanging("activityName");
                _activityName = StructuralObject.SetValidValue(value, false, "activityName");
                ReportPropertyChanged("activityName");
            }
        }
        
        /// <summary>
        /// FirstName and LastName are optional strings with no factory parameter. They stay null
        /// unless assigned afterwards.
        /// </summary>
        private global::System.String _FirstName;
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
                ReportPropertyChanging("FirstName");
                _FirstName = StructuralObject.SetValidValue(value, true, "FirstName");
                ReportPropertyChanged("FirstName");
            }
        }
        
        private global::System.String _LastName;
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
                ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, true, "LastName");
                ReportPropertyChanged("LastName");
            }
        }
        
        /// <summary>
        /// The three attest values, attestStartTime, attestEndTime and attestTotalHours, are
        /// independent nullable copies of the time fields. This class never relates them to
        /// startTime, endTime or totalHours.
        /// </summary>
        private Nullable<global::System.DateTime> _attestStartTime;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> attestStartTime
        {
            get
            {
                return _attestStartTime;
            }
            set
            {
                ReportPropertyChanging("attestStartTime");
                _attestStartTime = StructuralObject.SetValidValue(value, "attestStartTime");
                ReportPropertyChanged("attestStartTime");
            }
        }
        
        private Nullable<global::System.DateTime> _attestEndTime;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> attestEndTime
        {
            get
            {
                return _attestEndTime;
            }
            set
            {
                ReportPropertyChanging("attestEndTime");
                _attestEndTime = StructuralObject.SetValidValue(value, "attestEndTime");
                ReportPropertyChanged("attestEndTime");
            }
        }
        
        private Nullable<global::System.Int32> _attestTotalHours;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> attestTotalHours
        {
            get
            {
                return _attestTotalHours;
            }
            set
            {
                ReportPropertyChanging("attestTotalHours");
                _attestTotalHours = StructuralObject.SetValidValue(value, "attestTotalHours");
                ReportPropertyChanged("attestTotalHours");
            }
        }
        
        /// <summary>
        /// When an instance is made with new instead of the factory, this non-nullable decimal
        /// starts at 0 rather than being unset.
        /// </summary>
        private global::System.Decimal _projectRate;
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
                ReportPropertyChanging("projectRate");
                _projectRate = StructuralObject.SetValidValue(value, "projectRate");
                ReportPropertyChanged("projectRate");
            }
        }
        
        /// <summary>
        /// activityRate is stored separately from projectRate. This class neither combines nor
        /// compares the two rates.
        /// </summary>
        private global::System.Decimal _activityRate;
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
                ReportPropertyChanging("activityRate");
                // Decimal values are never rejected by SetValidValue, so this setter cannot throw
                // for any input. Only the change reports around it run.
                _activityRate = StructuralObject.SetValidValue(value, "activityRate");
                ReportPropertyChanged("activityRate");
            }
        }
        #endregion
    }
}
