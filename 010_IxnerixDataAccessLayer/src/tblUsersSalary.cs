/*
 * Defines the tblUsersSalary entity of the IxnerixModel conceptual model as an Entity Framework
 * EntityObject with ten scalar properties that map to model columns; id is the only entity key.
 * Instances come from queries through an object context or from CreatetblUsersSalary, which fills
 * every non-nullable property and leaves the nullable salary at null. Every setter runs the same
 * sequence: the Changing partial hook, ReportPropertyChanging, the write through
 * StructuralObject.SetValidValue, ReportPropertyChanged, then the Changed hook. Because of this,
 * the change tracker and any PropertyChanging or PropertyChanged listeners see each assignment.
 * Extra behaviour can be attached through those hooks without touching the setters.
 */
namespace Ixnerix.DataAccessLayer
{
    #region Contexts
    
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUsersSalary")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblUsersSalary : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblUsersSalary object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="hourSalary">Initial value of the hourSalary property.</param>
        /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        /// <param name="isDeleted">Initial value of the isDeleted property.</param>
        /// <param name="isMonthly">Initial value of the isMonthly property.</param>
        public static tblUsersSalary CreatetblUsersSalary(global::System.Int32 id, global::System.String pkId, global::System.String fkUserId, global::System.String fkCompanyId, global::System.Decimal hourSalary, global::System.String modifiedBy, global::System.DateTime modifiedDate, global::System.Boolean isDeleted, global::System.Boolean isMonthly)
        {
            // Values are assigned through the public setters rather than the fields, so each one
            // passes SetValidValue and the partial hooks. A null pkId, fkUserId, fkCompanyId or
            // modifiedBy therefore throws here, before any object is returned. salary has no
            // parameter and stays null.
            tblUsersSalary tblUsersSalary = new tblUsersSalary();
            tblUsersSalary.id = id;
            tblUsersSalary.pkId = pkId;
            tblUsersSalary.fkUserId = fkUserId;
            tblUsersSalary.fkCompanyId = fkCompanyId;
            tblUsersSalary.hourSalary = hourSalary;
            tblUsersSalary.modifiedBy = modifiedBy;
            tblUsersSalary.modifiedDate = modifiedDate;
            tblUsersSalary.isDeleted = isDeleted;
            tblUsersSalary.isMonthly = isMonthly;
            return tblUsersSalary;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return _id;
            }
            set
            {
                // id is the entity key, and only this setter compares before acting. Assigning the
                // value it already holds skips the hooks and both change reports. The other
                // setters in this class report a change even when the value is the same.
                if (_id != value)
                {
                    OnidChanging(value);
                    // The Changing report comes before the field is written and the Changed report
                    // comes after it, so the tracker and listeners are told about the change on
                    // both sides of the write. Every setter in this class keeps this order.
                    ReportPropertyChanging("id");
                    _id = StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                    OnidChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for id. Only the setter above writes it, so no write bypasses change
        /// reporting; it holds 0 until a value is assigned.
        /// </summary>
        private global::System.Int32 _id;
        /// <summary>
        /// A partial method that is never given a body makes this call have no effect. When it has
        /// a body, OnidChanging receives the incoming value while _id still holds the old one.
        /// </summary>
        partial void OnidChanging(global::System.Int32 value);
        partial void OnidChanged();
    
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
                OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                // The false argument declares the property non-nullable. SetValidValue throws a
                // ConstraintException for null and the field keeps its previous value, but an
                // empty string is accepted. Here pkId is an ordinary required column, not the key.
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
        public global::System.String fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                OnfkUserIdChanging(value);
                ReportPropertyChanging("fkUserId");
                // Held only as a required string, like fkCompanyId below. The class has no
                // navigation property for either column, so changing one updates no related
                // object.
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
                OnfkUserIdChanged();
            }
        }
        private global::System.String _fkUserId;
        partial void OnfkUserIdChanging(global::System.String value);
        partial void OnfkUserIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                OnfkCompanyIdChanging(value);
                ReportPropertyChanging("fkCompanyId");
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
                OnfkCompanyIdChanged();
            }
        }
        private global::System.String _fkCompanyId;
        partial void OnfkCompanyIdChanging(global::System.String value);
        partial void OnfkCompanyIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal hourSalary
        {
            get
            {
                return _hourSalary;
            }
            set
            {
                OnhourSalaryChanging(value);
                ReportPropertyChanging("hourSalary");
                // Decimal is a value type, so there is no null case to check and the value is
                // stored as given. hourSalary is required, unlike salary.
                _hourSalary = StructuralObject.SetValidValue(value, "hourSalary");
                ReportPropertyChanged("hourSalary");
                OnhourSalaryChanged();
            }
        }
        private global::System.Decimal _hourSalary;
        partial void OnhourSalaryChanging(global::System.Decimal value);
        partial void OnhourSalaryChanged();
    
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
                OnmodifiedByChanging(value);
                ReportPropertyChanging("modifiedBy");
                _modifiedBy = StructuralObject.SetValidValue(value, false, "modifiedBy");
                ReportPropertyChanged("modifiedBy");
                OnmodifiedByChanged();
            }
        }
        private global::System.String _modifiedBy;
        partial void OnmodifiedByChanging(global::System.String value);
        partial void OnmodifiedByChanged();
    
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
                OnmodifiedDateChanging(value);
                ReportPropertyChanging("modifiedDate");
                // Never stamped automatically: the caller supplies the time. An instance created
                // with new and never assigned keeps DateTime.MinValue.
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
                OnmodifiedDateChanged();
            }
        }
        private global::System.DateTime _modifiedDate;
        partial void OnmodifiedDateChanging(global::System.DateTime value);
        partial void OnmodifiedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean isDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                OnisDeletedChanging(value);
                ReportPropertyChanging("isDeleted");
                // Only a stored flag; nothing in this class filters, hides or removes the row when
                // it is true.
                _isDeleted = StructuralObject.SetValidValue(value, "isDeleted");
                ReportPropertyChanged("isDeleted");
                OnisDeletedChanged();
            }
        }
        private global::System.Boolean _isDeleted;
        partial void OnisDeletedChanging(global::System.Boolean value);
        partial void OnisDeletedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> salary
        {
            get
            {
                return _salary;
            }
            set
            {
                OnsalaryChanging(value);
                ReportPropertyChanging("salary");
                // Nullable decimal (IsNullable=true), so null passes SetValidValue and is a stored
                // state distinct from 0. It is the only property the factory leaves unset.
                _salary = StructuralObject.SetValidValue(value, "salary");
                ReportPropertyChanged("salary");
                OnsalaryChanged();
            }
        }
        private Nullable<global::System.Decimal> _salary;
        partial void OnsalaryChanging(Nullable<global::System.Decimal> value);
        partial void OnsalaryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean isMonthly
        {
            get
            {
                return _isMonthly;
            }
            set
            {
                OnisMonthlyChanging(value);
                ReportPropertyChanging("isMonthly");
                // Stored independently of hourSalary and salary; the class neither derives nor
                // checks one value from another.
                _isMonthly = StructuralObject.SetValidValue(value, "isMonthly");
                ReportPropertyChanged("isMonthly");
                OnisMonthlyChanged();
            }
        }
        private global::System.Boolean _isMonthly;
        partial void OnisMonthlyChanging(global::System.Boolean value);
        partial void OnisMonthlyChanged();

        #endregion

    
    }
    
    #endregion
    
}
