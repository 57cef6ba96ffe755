/*
 * Maps one company row of the IxnerixModel conceptual model onto an Entity Framework EntityObject,
 * with its columns as change-tracked scalar properties and its relationships as navigation
 * properties. Each scalar setter runs the same steps in the same order: a partial Changing hook,
 * ReportPropertyChanging, validation through StructuralObject.SetValidValue,
 * ReportPropertyChanged, and then a partial Changed hook. The change tracker therefore sees the
 * old value before the new one. The pkId setter runs these steps only when the value differs.
 * Navigation properties keep no fields of their own; they resolve through the RelationshipManager
 * by relationship and role name strings that must match the model. CreatetblCompany builds an
 * unattached instance with every non-nullable column set, and IfExistsActDateElseCreatedDate
 * derives an unmapped date from the activity rows the entity holds, falling back to createdDate.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompany")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblCompany : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompany object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        /// <param name="status">Initial value of the status property.</param>
        /// <param name="defaultAbsenceOnAllSchemas">Initial value of the defaultAbsenceOnAllSchemas property.</param>
        /// <param name="fkUnionDealId">Initial value of the fkUnionDealId property.</param>
        /// <param name="exportHogiaAbsenceOb">Initial value of the exportHogiaAbsenceOb property.</param>
        /// <param name="exportPaXmlForMonthlyWage">Initial value of the exportPaXmlForMonthlyWage property.</param>
        /// <param name="exportRegularHours">Initial value of the exportRegularHours property.</param>
        /// <param name="exportTimklasser">Initial value of the exportTimklasser property.</param>
        /// <param name="exportObRegularHours">Initial value of the exportObRegularHours property.</param>
        /// <param name="exportObTimklasser">Initial value of the exportObTimklasser property.</param>
        public static tblCompany CreatetblCompany(global::System.String pkId, global::System.String name, global::System.DateTime createdDate, global::System.Int32 status, global::System.Boolean defaultAbsenceOnAllSchemas, global::System.Int32 fkUnionDealId, global::System.Boolean exportHogiaAbsenceOb, global::System.Boolean exportPaXmlForMonthlyWage, global::System.Boolean exportRegularHours, global::System.Boolean exportTimklasser, global::System.Boolean exportObRegularHours, global::System.Boolean exportObTimklasser)
        {
            // Assigns through the public setters rather than the backing fields, so the same
            // validation and notifications apply here as anywhere else. A null name makes the Name
            // setter throw ConstraintException. A null pkId does not throw, because the pkId
            // setter's equality guard treats null as equal to the field's initial null and skips
            // validation.
            tblCompany tblCompany = new tblCompany();
            // The key is set first and only once; any non-null string is accepted, and an empty
            // string passes too, since only null is tested.
            tblCompany.pkId = pkId;
            // Name is validated as non-nullable: null throws, while empty or whitespace text is
            // stored unchanged.
            tblCompany.Name = name;
            // Nothing in this class supplies a creation time; whatever the caller passes is kept,
            // and default(DateTime) would be stored as DateTime.MinValue.
            tblCompany.createdDate = createdDate;
            // status is a plain Int32 to this class: no range or set of allowed values is checked,
            // so any value, including a negative one, is kept.
            tblCompany.status = status;
            tblCompany.defaultAbsenceOnAllSchemas = defaultAbsenceOnAllSchemas;
            // Only the number is stored; this method neither loads nor attaches the tblUnionDeal
            // entity that the FK_tblCompany_tblUnionDeal reference exposes.
            tblCompany.fkUnionDealId = fkUnionDealId;
            // The six Boolean export flags are all non-nullable parameters, so every one of them
            // gets an explicit value instead of resting on the false default of a new instance.
            tblCompany.exportHogiaAbsenceOb = exportHogiaAbsenceOb;
            tblCompany.exportPaXmlForMonthlyWage = exportPaXmlForMonthlyWage;
            tblCompany.exportRegularHours = exportRegularHours;
            tblCompany.exportTimklasser = exportTimklasser;
            tblCompany.exportObRegularHours = exportObRegularHours;
            tblCompany.exportObTimklasser = exportObTimklasser;
            // The instance is returned without being added to any context, so no
            // ObjectStateManager tracks it yet and every navigation collection starts empty until
            // the caller attaches or adds it.
            return tblCompany;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// EntityKeyProperty=true makes pkId the entity key, so a context uses this string to tell
        /// instances apart and to build the EntityKey of the company.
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
                // Only a different value gets through, so reassigning the current key does
                // nothing. This matters because the Entity Framework refuses key changes on an
                // entity that a context already tracks. String inequality is ordinal and
                // case-sensitive, so a change of letter case alone still counts as a change.
                if (_pkId != value)
                {
                    // The hook runs before any notification, so an implementation that throws here
                    // stops the change before the tracker or any PropertyChanging listener has
                    // seen it.
                    OnpkIdChanging(value);
                    // Must come before the store: the change tracker takes the old value at this
                    // point, and moving the call below the assignment would record the new value
                    // as the original.
                    ReportPropertyChanging("pkId");
                    // The false argument marks the property as non-nullable, so null throws
                    // ConstraintException. Given the guard above, null reaches this line only when
                    // the current key is not null.
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    // Completes the pair begun above and raises PropertyChanged, so bound
                    // listeners and the tracker see the value after it has been stored.
                    ReportPropertyChanged("pkId");
                    // The Changed hook runs after the field is updated, so reading pkId inside it
                    // returns the new key.
                    OnpkIdChanged();
                }
            }
        }
        /// <summary>
        /// Starts null on every new instance, which is why a null assignment to pkId on a fresh
        /// object passes the guard silently.
        /// </summary>
        private global::System.String _pkId;
        /// <summary>
        /// A partial method with no body is a no-op and its calls are dropped, so these paired
        /// hooks act only as extension points for other parts of this partial class.
        /// </summary>
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// Non-key and non-nullable; unlike pkId, the setter below has no equality guard.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // With no equality check, assigning the current Name again still runs both hooks
                // and both reports, so listeners get PropertyChanged even when nothing differs.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Null throws ConstraintException here, after OnNameChanging and
                // ReportPropertyChanging have already run; no length limit or trimming is applied.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        /// <summary>
        /// Null until a setter runs, although the mapped column is declared non-nullable.
        /// </summary>
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// IsNullable=false on a DateTime restates that the value type cannot hold null; the
        /// SetValidValue overload used below takes no nullability flag.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                // Like every setter after pkId, this one runs the full sequence even when the new
                // date equals the stored one.
                OncreatedDateChanging(value);
                ReportPropertyChanging("createdDate");
                // The value passes through as given, and IfExistsActDateElseCreatedDate falls back
                // to it whenever no activity date applies.
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
                OncreatedDateChanged();
            }
        }
        /// <summary>
        /// default(DateTime) on an instance made with new instead of the factory, until something
        /// assigns it.
        /// </summary>
        private global::System.DateTime _createdDate;
        partial void OncreatedDateChanging(global::System.DateTime value);
        partial void OncreatedDateChanged();
    
        /// <summary>
        /// Required Int32 column whose meaning is not defined in this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 status
        {
            get
            {
                return _status;
            }
            set
            {
                OnstatusChanging(value);
                ReportPropertyChanging("status");
                // The Int32 overload stores the value as given; no enumeration or range is
                // enforced here.
                _status = StructuralObject.SetValidValue(value, "status");
                ReportPropertyChanged("status");
                OnstatusChanged();
            }
        }
        /// <summary>
        /// Zero on a fresh instance until assigned.
        /// </summary>
        private global::System.Int32 _status;
        partial void OnstatusChanging(global::System.Int32 value);
        partial void OnstatusChanged();
    
        /// <summary>
        /// Nullable date column: null means no value stored, and the setter accepts it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> yearWorkStartDate
        {
            get
            {
                return _yearWorkStartDate;
            }
            set
            {
                OnyearWorkStartDateChanging(value);
                ReportPropertyChanging("yearWorkStartDate");
                // Stored on its own, with no comparison against yearWorkEndDate, so a start later
                // than the end is accepted here; code that needs the order must check both.
                _yearWorkStartDate = StructuralObject.SetValidValue(value, "yearWorkStartDate");
                ReportPropertyChanged("yearWorkStartDate");
                OnyearWorkStartDateChanged();
            }
        }
        /// <summary>
        /// Null on a fresh instance; the factory never sets it.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _yearWorkStartDate;
        partial void OnyearWorkStartDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnyearWorkStartDateChanged();
    
        /// <summary>
        /// Second half of the pair with yearWorkStartDate; either one may be null while the other
        /// has a value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> yearWorkEndDate
        {
            get
            {
                return _yearWorkEndDate;
            }
            set
            {
                OnyearWorkEndDateChanging(value);
                ReportPropertyChanging("yearWorkEndDate");
                // No check that the end falls on or after yearWorkStartDate is made in this
                // setter.
                _yearWorkEndDate = StructuralObject.SetValidValue(value, "yearWorkEndDate");
                ReportPropertyChanged("yearWorkEndDate");
                OnyearWorkEndDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _yearWorkEndDate;
        partial void OnyearWorkEndDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnyearWorkEndDateChanged();
    
        /// <summary>
        /// Nullable Int32 with no unit or range applied by this class; null and zero remain
        /// distinct states to any reader.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> staffTimerTimeOffset
        {
            get
            {
                return _staffTimerTimeOffset;
            }
            set
            {
                OnstaffTimerTimeOffsetChanging(value);
                ReportPropertyChanging("staffTimerTimeOffset");
                // Any value, negative or positive, is stored as given.
                _staffTimerTimeOffset = StructuralObject.SetValidValue(value, "staffTimerTimeOffset");
                ReportPropertyChanged("staffTimerTimeOffset");
                OnstaffTimerTimeOffsetChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _staffTimerTimeOffset;
        partial void OnstaffTimerTimeOffsetChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnstaffTimerTimeOffsetChanged();
    
        /// <summary>
        /// Non-nullable Boolean, false on an instance made with new until set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean defaultAbsenceOnAllSchemas
        {
            get
            {
                return _defaultAbsenceOnAllSchemas;
            }
            set
            {
                OndefaultAbsenceOnAllSchemasChanging(value);
                ReportPropertyChanging("defaultAbsenceOnAllSchemas");
                // The Boolean overload performs no conversion; the value is stored as passed.
                _defaultAbsenceOnAllSchemas = StructuralObject.SetValidValue(value, "defaultAbsenceOnAllSchemas");
                ReportPropertyChanged("defaultAbsenceOnAllSchemas");
                OndefaultAbsenceOnAllSchemasChanged();
            }
        }
        private global::System.Boolean _defaultAbsenceOnAllSchemas;
        partial void OndefaultAbsenceOnAllSchemasChanging(global::System.Boolean value);
        partial void OndefaultAbsenceOnAllSchemasChanged();
    
        /// <summary>
        /// Required number beside the tblUnionDeal navigation reference over
        /// FK_tblCompany_tblUnionDeal; this setter changes only the number and does not touch that
        /// reference.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkUnionDealId
        {
            get
            {
                return _fkUnionDealId;
            }
            set
            {
                OnfkUnionDealIdChanging(value);
                ReportPropertyChanging("fkUnionDealId");
                // Zero is accepted here like any other Int32; whether it names an existing
                // tblUnionDeal row is not checked in this class.
                _fkUnionDealId = StructuralObject.SetValidValue(value, "fkUnionDealId");
                ReportPropertyChanged("fkUnionDealId");
                OnfkUnionDealIdChanged();
            }
        }
        private global::System.Int32 _fkUnionDealId;
        partial void OnfkUnionDealIdChanging(global::System.Int32 value);
        partial void OnfkUnionDealIdChanged();
    
        /// <summary>
        /// Nullable Int32 with no navigation property over it in this class, so it is read only as
        /// a number.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> reseller
        {
            get
            {
                return _reseller;
            }
            set
            {
                OnresellerChanging(value);
                ReportPropertyChanging("reseller");
                // Null clears the value; any other number is stored unchanged.
                _reseller = StructuralObject.SetValidValue(value, "reseller");
                ReportPropertyChanged("reseller");
                OnresellerChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _reseller;
        partial void OnresellerChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnresellerChanged();
    
        /// <summary>
        /// Nullable date; IfExistsActDateElseCreatedDate does not read it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> activeToDate
        {
            get
            {
                return _activeToDate;
            }
            set
            {
                OnactiveToDateChanging(value);
                ReportPropertyChanging("activeToDate");
                // No comparison with createdDate or the current time is made, so a past date is
                // stored as readily as a future one.
                _activeToDate = StructuralObject.SetValidValue(value, "activeToDate");
                ReportPropertyChanged("activeToDate");
                OnactiveToDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _activeToDate;
        partial void OnactiveToDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnactiveToDateChanged();
    
        /// <summary>
        /// Nullable Int32 limit column; nothing here compares it with the loaded tblUsers
        /// collection.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> maxUsers
        {
            get
            {
                return _maxUsers;
            }
            set
            {
                OnmaxUsersChanging(value);
                ReportPropertyChanging("maxUsers");
                // Zero and negative values are accepted; null means no value stored.
                _maxUsers = StructuralObject.SetValidValue(value, "maxUsers");
                ReportPropertyChanged("maxUsers");
                OnmaxUsersChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _maxUsers;
        partial void OnmaxUsersChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnmaxUsersChanged();
    
        /// <summary>
        /// Nullable Decimal column.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> paxmlversion
        {
            get
            {
                return _paxmlversion;
            }
            set
            {
                OnpaxmlversionChanging(value);
                ReportPropertyChanging("paxmlversion");
                // The decimal is kept with whatever scale the caller supplies; null clears it.
                _paxmlversion = StructuralObject.SetValidValue(value, "paxmlversion");
                ReportPropertyChanged("paxmlversion");
                OnpaxmlversionChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _paxmlversion;
        partial void OnpaxmlversionChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnpaxmlversionChanged();
    
        /// <summary>
        /// Nullable Int32; no range is applied, so negative and zero values are stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> futureDaysToShow
        {
            get
            {
                return _futureDaysToShow;
            }
            set
            {
                OnfutureDaysToShowChanging(value);
                ReportPropertyChanging("futureDaysToShow");
                // Changing this value touches only this column, and nothing else in the entity is
                // recalculated from it.
                _futureDaysToShow = StructuralObject.SetValidValue(value, "futureDaysToShow");
                ReportPropertyChanged("futureDaysToShow");
                OnfutureDaysToShowChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _futureDaysToShow;
        partial void OnfutureDaysToShowChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnfutureDaysToShowChanged();
    
        /// <summary>
        /// First of six required Boolean export flags, each set explicitly by CreatetblCompany.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean exportHogiaAbsenceOb
        {
            get
            {
                return _exportHogiaAbsenceOb;
            }
            set
            {
                OnexportHogiaAbsenceObChanging(value);
                ReportPropertyChanging("exportHogiaAbsenceOb");
                // Each flag is stored independently; no setter among the six reads or changes
                // another flag.
                _exportHogiaAbsenceOb = StructuralObject.SetValidValue(value, "exportHogiaAbsenceOb");
                ReportPropertyChanged("exportHogiaAbsenceOb");
                OnexportHogiaAbsenceObChanged();
            }
        }
        private global::System.Boolean _exportHogiaAbsenceOb;
        partial void OnexportHogiaAbsenceObChanging(global::System.Boolean value);
        partial void OnexportHogiaAbsenceObChanged();
    
        /// <summary>
        /// Required Boolean that the factory sets from its exportPaXmlForMonthlyWage parameter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean exportPaXmlForMonthlyWage
        {
            get
            {
                return _exportPaXmlForMonthlyWage;
            }
            set
            {
                OnexportPaXmlForMonthlyWageChanging(value);
                ReportPropertyChanging("exportPaXmlForMonthlyWage");
                // Stored as passed, and it does not affect the paxmlversion value above.
                _exportPaXmlForMonthlyWage = StructuralObject.SetValidValue(value, "exportPaXmlForMonthlyWage");
                ReportPropertyChanged("exportPaXmlForMonthlyWage");
                OnexportPaXmlForMonthlyWageChanged();
            }
        }
        private global::System.Boolean _exportPaXmlForMonthlyWage;
        partial void OnexportPaXmlForMonthlyWageChanging(global::System.Boolean value);
        partial void OnexportPaXmlForMonthlyWageChanged();
    
        /// <summary>
        /// Required Boolean, false on an instance created with new.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean exportRegularHours
        {
            get
            {
                return _exportRegularHours;
            }
            set
            {
                OnexportRegularHoursChanging(value);
                ReportPropertyChanging("exportRegularHours");
                // Assigning the same value again still raises both change reports.
                _exportRegularHours = StructuralObject.SetValidValue(value, "exportRegularHours");
                ReportPropertyChanged("exportRegularHours");
                OnexportRegularHoursChanged();
            }
        }
        private global::System.Boolean _exportRegularHours;
        partial void OnexportRegularHoursChanging(global::System.Boolean value);
        partial void OnexportRegularHoursChanged();
    
        /// <summary>
        /// Required Boolean whose name is kept exactly as the model declares it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean exportTimklasser
        {
            get
            {
                return _exportTimklasser;
            }
            set
            {
                OnexportTimklasserChanging(value);
                ReportPropertyChanging("exportTimklasser");
                // The string passed to SetValidValue and to both reports must match the property
                // name, since the tracker matches changes to members by that name.
                _exportTimklasser = StructuralObject.SetValidValue(value, "exportTimklasser");
                ReportPropertyChanged("exportTimklasser");
                OnexportTimklasserChanged();
            }
        }
        private global::System.Boolean _exportTimklasser;
        partial void OnexportTimklasserChanging(global::System.Boolean value);
        partial void OnexportTimklasserChanged();
    
        /// <summary>
        /// Required Boolean stored alongside exportRegularHours; the two are not tied to each other
        /// in code.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean exportObRegularHours
        {
            get
            {
                return _exportObRegularHours;
            }
            set
            {
                OnexportObRegularHoursChanging(value);
                ReportPropertyChanging("exportObRegularHours");
                // Stored as passed, like the other export flags.
                _exportObRegularHours = StructuralObject.SetValidValue(value, "exportObRegularHours");
                ReportPropertyChanged("exportObRegularHours");
                OnexportObRegularHoursChanged();
            }
        }
        private global::System.Boolean _exportObRegularHours;
        partial void OnexportObRegularHoursChanging(global::System.Boolean value);
        partial void OnexportObRegularHoursChanged();
    
        /// <summary>
        /// Last of the six required export flags and the last parameter of the factory.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean exportObTimklasser
        {
            get
            {
                return _exportObTimklasser;
            }
            set
            {
                OnexportObTimklasserChanging(value);
                ReportPropertyChanging("exportObTimklasser");
                // A change here raises PropertyChanged under the name exportObTimklasser only.
                _exportObTimklasser = StructuralObject.SetValidValue(value, "exportObTimklasser");
                ReportPropertyChanged("exportObTimklasser");
                OnexportObTimklasserChanged();
            }
        }
        private global::System.Boolean _exportObTimklasser;
        partial void OnexportObTimklasserChanging(global::System.Boolean value);
        partial void OnexportObTimklasserChanged();
    
        /// <summary>
        /// Nullable, unlike fkUnionDealId, so a company may hold no value here. It is paired by
        /// name with the FK_tblCompany_tblPayrollSoftware reference below, which this setter does
        /// not update.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> fkPayrollSoftwareId
        {
            get
            {
                return _fkPayrollSoftwareId;
            }
            set
            {
                OnfkPayrollSoftwareIdChanging(value);
                ReportPropertyChanging("fkPayrollSoftwareId");
                // Null clears the number; a non-null value is not checked against any
                // tblPayrollSoftware row here.
                _fkPayrollSoftwareId = StructuralObject.SetValidValue(value, "fkPayrollSoftwareId");
                ReportPropertyChanged("fkPayrollSoftwareId");
                OnfkPayrollSoftwareIdChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _fkPayrollSoftwareId;
        partial void OnfkPayrollSoftwareIdChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnfkPayrollSoftwareIdChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore stop XML and SOAP serializers from following this collection,
        /// while DataMember keeps it in data-contract serialization. The relationship and role
        /// strings in the attribute are the same ones the accessors pass, and both must match the
        /// conceptual model, because a mismatch surfaces only at run time.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblLog_tblCompany", "tblLog")]
        public EntityCollection<tblLog> tblLog
        {
            get
            {
                // No backing field: each read asks the RelationshipManager for the related end.
                // That end holds only rows that have been loaded or added, so its Count can be
                // lower than the number of matching database rows.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblLog>("IxnerixModel.FK_tblLog_tblCompany", "tblLog");
            }
            set
            {
                // Null is ignored rather than clearing the relationship, so assigning null leaves
                // the current collection in place. A non-null collection goes to
                // InitializeRelatedCollection, the path a data-contract serializer takes when it
                // restores this member.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblLog>("IxnerixModel.FK_tblLog_tblCompany", "tblLog", value);
                }
            }
        }
    
        /// <summary>
        /// Rules for this company are reached over FK_tblRules_tblCompany. Add or remove items on
        /// the returned collection, because assigning a collection only initializes the end.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRules_tblCompany", "tblRules")]
        public EntityCollection<tblRules> tblRules
        {
            get
            {
                // The collection reflects whatever rules are currently loaded or added for this
                // entity, not a fresh query.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRules>("IxnerixModel.FK_tblRules_tblCompany", "tblRules");
            }
            set
            {
                // The same null-ignoring initialization as every collection setter in this class.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRules>("IxnerixModel.FK_tblRules_tblCompany", "tblRules", value);
                }
            }
        }
    
        /// <summary>
        /// A single-valued end: the property exposes the related tblCompanyInfo entity itself, not
        /// a collection.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyInfo_tblCompany", "tblCompanyInfo")]
        public tblCompanyInfo tblCompanyInfo
        {
            get
            {
                // Returns the EntityReference's Value, which is null both when no related row
                // exists and when it has not been loaded, so null here does not prove the row is
                // absent.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompanyInfo>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompanyInfo").Value;
            }
            // Assigning Value changes the relationship itself. Assigning null removes the link to
            // the current tblCompanyInfo, unlike the collection setters, which ignore null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompanyInfo>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompanyInfo").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) hides the raw EntityReference from property grids. It exposes IsLoaded
        /// and Load, the way to tell an unloaded reference from a missing one.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompanyInfo> tblCompanyInfoReference
        {
            get
            {
                // Returns the same related end that the tblCompanyInfo property reads and writes
                // through, so both views stay consistent.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompanyInfo>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompanyInfo");
            }
            set
            {
                // Null is ignored; a non-null reference is handed to InitializeRelatedReference,
                // as happens when a serializer restores the member.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompanyInfo>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompanyInfo", value);
                }
            }
        }
    
        /// <summary>
        /// Second single-valued end, over FK_tblCompanyInvoiceInfo_tblCompany, with the same
        /// null-means-unlinked-or-unloaded rule as tblCompanyInfo.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyInvoiceInfo_tblCompany", "tblCompanyInvoiceInfo")]
        public tblCompanyInvoiceInfo tblCompanyInvoiceInfo
        {
            get
            {
                // Null when the invoice info is not loaded or not linked.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompanyInvoiceInfo>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompanyInvoiceInfo").Value;
            }
            // Assigning null here unlinks the current invoice info instead of being skipped.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompanyInvoiceInfo>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompanyInvoiceInfo").Value = value;
            }
        }
        /// <summary>
        /// Raw reference for the invoice info, hidden from designers, for Load and IsLoaded checks.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompanyInvoiceInfo> tblCompanyInvoiceInfoReference
        {
            get
            {
                // Same related end the tblCompanyInvoiceInfo property uses.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompanyInvoiceInfo>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompanyInvoiceInfo");
            }
            set
            {
                // Null is ignored, as in the other reference setters.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompanyInvoiceInfo>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompanyInvoiceInfo", value);
                }
            }
        }
    
        /// <summary>
        /// Stations over FK_tblStation_tblCompany; the collection is never null for an entity
        /// reached through this getter.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStation_tblCompany", "tblStation")]
        public EntityCollection<tblStation> tblStation
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStation>("IxnerixModel.FK_tblStation_tblCompany", "tblStation");
            }
            // Assigning a collection does not replace loaded stations; only initialization
            // happens.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStation>("IxnerixModel.FK_tblStation_tblCompany", "tblStation", value);
                }
            }
        }

        /// <summary>
        /// Units over FK_tblUnit_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUnit_tblCompany", "tblUnit")]
        public EntityCollection<tblUnit> tblUnit
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUnit>("IxnerixModel.FK_tblUnit_tblCompany", "tblUnit");
            }
            // Null is skipped; change membership through Add and Remove on the returned
            // collection.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUnit>("IxnerixModel.FK_tblUnit_tblCompany", "tblUnit", value);
                }
            }
        }
    
        /// <summary>
        /// Users over FK_tblUsers_tblCompany; maxUsers is not checked against its Count anywhere in
        /// this class.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsers_tblCompany", "tblUsers")]
        public EntityCollection<tblUsers> tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsers>("IxnerixModel.FK_tblUsers_tblCompany", "tblUsers");
            }
            // Same initialization-only setter as the other collections.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsers>("IxnerixModel.FK_tblUsers_tblCompany", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// Employee groups over FK_tblEmployeeGroup_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroup_tblCompany", "tblEmployeeGroup")]
        public EntityCollection<tblEmployeeGroup> tblEmployeeGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroup_tblCompany", "tblEmployeeGroup");
            }
            // A null assignment leaves the existing employee groups untouched.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroup_tblCompany", "tblEmployeeGroup", value);
                }
            }
        }
    
        /// <summary>
        /// Holidays over FK_tblHolidays_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHolidays_tblCompany", "tblHolidays")]
        public EntityCollection<tblHolidays> tblHolidays
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHolidays>("IxnerixModel.FK_tblHolidays_tblCompany", "tblHolidays");
            }
            // Only a non-null collection reaches the RelationshipManager.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHolidays>("IxnerixModel.FK_tblHolidays_tblCompany", "tblHolidays", value);
                }
            }
        }
    
        /// <summary>
        /// Product mappings over FK_tblProductMapping_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblProductMapping_tblCompany", "tblProductMapping")]
        public EntityCollection<tblProductMapping> tblProductMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblProductMapping>("IxnerixModel.FK_tblProductMapping_tblCompany", "tblProductMapping");
            }
            // Initialization only; mapping rows are added or removed through the collection
            // itself.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblProductMapping>("IxnerixModel.FK_tblProductMapping_tblCompany", "tblProductMapping", value);
                }
            }
        }
    
        /// <summary>
        /// Staff time rows over FK_tblStaffTime_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblCompany", "tblStaffTime")]
        public EntityCollection<tblStaffTime> tblStaffTime
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblCompany", "tblStaffTime");
            }
            // Null is ignored for this end as for every other collection.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblCompany", "tblStaffTime", value);
                }
            }
        }
    
        /// <summary>
        /// Staff timer info rows over FK_tblCompanyStaffTimerInfo_tblCompany; a collection, so a
        /// company may hold several.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompanyStaffTimerInfo")]
        public EntityCollection<tblCompanyStaffTimerInfo> tblCompanyStaffTimerInfo
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompanyStaffTimerInfo>("IxnerixModel.FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompanyStaffTimerInfo");
            }
            // Same null-skipping initialization.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompanyStaffTimerInfo>("IxnerixModel.FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompanyStaffTimerInfo", value);
                }
            }
        }
    
        /// <summary>
        /// The relationship name starts FK_TblCompanyActivity with a capital T, while the role is
        /// tblCompanyActivity. Both strings must stay exactly as written.
        /// IfExistsActDateElseCreatedDate reads this collection.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_TblCompanyActivity_tblCompany", "tblCompanyActivity")]
        public EntityCollection<tblCompanyActivity> tblCompanyActivity
        {
            get
            {
                // Supplies the activities whose alert dates feed IfExistsActDateElseCreatedDate,
                // limited to the rows loaded or added.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompanyActivity>("IxnerixModel.FK_TblCompanyActivity_tblCompany", "tblCompanyActivity");
            }
            set
            {
                // A null assignment is skipped, so IfExistsActDateElseCreatedDate keeps seeing the
                // existing activities.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompanyActivity>("IxnerixModel.FK_TblCompanyActivity_tblCompany", "tblCompanyActivity", value);
                }
            }
        }
    
        /// <summary>
        /// Customers over FK_tblCustomer_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCustomer_tblCompany", "tblCustomer")]
        public EntityCollection<tblCustomer> tblCustomer
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCustomer>("IxnerixModel.FK_tblCustomer_tblCompany", "tblCustomer");
            }
            // Initialization only, as for the other collections.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCustomer>("IxnerixModel.FK_tblCustomer_tblCompany", "tblCustomer", value);
                }
            }
        }
    
        /// <summary>
        /// Time report configuration rows over FK_tblTimeReportCompanyConfig_tblCompany; a
        /// collection, not a single reference.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblTimeReportCompanyConfig_tblCompany", "tblTimeReportCompanyConfig")]
        public EntityCollection<tblTimeReportCompanyConfig> tblTimeReportCompanyConfig
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportCompanyConfig>("IxnerixModel.FK_tblTimeReportCompanyConfig_tblCompany", "tblTimeReportCompanyConfig");
            }
            // Null is ignored.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportCompanyConfig>("IxnerixModel.FK_tblTimeReportCompanyConfig_tblCompany", "tblTimeReportCompanyConfig", value);
                }
            }
        }
    
        /// <summary>
        /// Time report pause rows over FK_tblTimeReportEventPause_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblTimeReportEventPause_tblCompany", "tblTimeReportEventPause")]
        public EntityCollection<tblTimeReportEventPause> tblTimeReportEventPause
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEventPause>("IxnerixModel.FK_tblTimeReportEventPause_tblCompany", "tblTimeReportEventPause");
            }
            // Same setter rule: no replacement of loaded rows.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEventPause>("IxnerixModel.FK_tblTimeReportEventPause_tblCompany", "tblTimeReportEventPause", value);
                }
            }
        }
    
        /// <summary>
        /// Time report events over FK_tblTimeReportEvent_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblTimeReportEvent_tblCompany", "tblTimeReportEvent")]
        public EntityCollection<tblTimeReportEvent> tblTimeReportEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblCompany", "tblTimeReportEvent");
            }
            // Only non-null collections are initialized.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblCompany", "tblTimeReportEvent", value);
                }
            }
        }
    
        /// <summary>
        /// Objects over FK_tblObject_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObject_tblCompany", "tblObject")]
        public EntityCollection<tblObject> tblObject
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblObject>("IxnerixModel.FK_tblObject_tblCompany", "tblObject");
            }
            // Null is skipped.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblObject>("IxnerixModel.FK_tblObject_tblCompany", "tblObject", value);
                }
            }
        }

        /// <summary>
        /// Object groups over FK_tblObjectGroup_tblCompany, a separate end from tblObject.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObjectGroup_tblCompany", "tblObjectGroup")]
        public EntityCollection<tblObjectGroup> tblObjectGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblObjectGroup>("IxnerixModel.FK_tblObjectGroup_tblCompany", "tblObjectGroup");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblObjectGroup>("IxnerixModel.FK_tblObjectGroup_tblCompany", "tblObjectGroup", value);
                }
            }
        }

        /// <summary>
        /// Event types over FK_tblEventType_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblCompany", "tblEventType")]
        public EntityCollection<tblEventType> tblEventType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblCompany", "tblEventType");
            }
            // Null is ignored.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblCompany", "tblEventType", value);
                }
            }
        }
    
        /// <summary>
        /// The relationship string is FK_tblBilling_tblBilling. The attribute and both accessors
        /// use that exact name, and it must match the model's association or resolving the end
        /// fails at run time.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblBilling_tblBilling", "tblBilling")]
        public EntityCollection<tblBilling> tblBilling
        {
            get
            {
                // Billing rows loaded or added for this company.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblBilling>("IxnerixModel.FK_tblBilling_tblBilling", "tblBilling");
            }
            set
            {
                // Null is skipped, as elsewhere.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblBilling>("IxnerixModel.FK_tblBilling_tblBilling", "tblBilling", value);
                }
            }
        }
    
        /// <summary>
        /// Invoices over FK_tblInvoice_tblCompany; kept apart from the single tblCompanyInvoiceInfo
        /// reference.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblInvoice_tblCompany", "tblInvoice")]
        public EntityCollection<tblInvoice> tblInvoice
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblInvoice>("IxnerixModel.FK_tblInvoice_tblCompany", "tblInvoice");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblInvoice>("IxnerixModel.FK_tblInvoice_tblCompany", "tblInvoice", value);
                }
            }
        }
    
        /// <summary>
        /// Billing extra mappings over FK_tblBillingExtraCompanyMapping_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblBillingExtraCompanyMapping_tblCompany", "tblBillingExtraCompanyMapping")]
        public EntityCollection<tblBillingExtraCompanyMapping> tblBillingExtraCompanyMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblBillingExtraCompanyMapping>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblCompany", "tblBillingExtraCompanyMapping");
            }
            // Null is ignored.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblBillingExtraCompanyMapping>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblCompany", "tblBillingExtraCompanyMapping", value);
                }
            }
        }
    
        /// <summary>
        /// OB mapping rows for the Hogia export, over FK_tblHogiaObMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaObMap_tblCompany", "tblHogiaObMap")]
        public EntityCollection<tblHogiaObMap> tblHogiaObMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHogiaObMap>("IxnerixModel.FK_tblHogiaObMap_tblCompany", "tblHogiaObMap");
            }
            // Same initialization-only setter.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHogiaObMap>("IxnerixModel.FK_tblHogiaObMap_tblCompany", "tblHogiaObMap", value);
                }
            }
        }
    
        /// <summary>
        /// Absence mapping rows for the Hogia export, over FK_tblHogiaAbsenceMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaAbsenceMap_tblCompany", "tblHogiaAbsenceMap")]
        public EntityCollection<tblHogiaAbsenceMap> tblHogiaAbsenceMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHogiaAbsenceMap>("IxnerixModel.FK_tblHogiaAbsenceMap_tblCompany", "tblHogiaAbsenceMap");
            }
            // Null is skipped.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHogiaAbsenceMap>("IxnerixModel.FK_tblHogiaAbsenceMap_tblCompany", "tblHogiaAbsenceMap", value);
                }
            }
        }
    
        /// <summary>
        /// Event class type mapping rows for the Hogia export.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaEventClassTypeMap_tblCompany", "tblHogiaEventClassTypeMap")]
        public EntityCollection<tblHogiaEventClassTypeMap> tblHogiaEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHogiaEventClassTypeMap>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblCompany", "tblHogiaEventClassTypeMap");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHogiaEventClassTypeMap>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblCompany", "tblHogiaEventClassTypeMap", value);
                }
            }
        }
    
        /// <summary>
        /// OB mapping rows over FK_tblVismaObMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaObMap_tblCompany", "tblVismaObMap")]
        public EntityCollection<tblVismaObMap> tblVismaObMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblVismaObMap>("IxnerixModel.FK_tblVismaObMap_tblCompany", "tblVismaObMap");
            }
            // Null is ignored.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblVismaObMap>("IxnerixModel.FK_tblVismaObMap_tblCompany", "tblVismaObMap", value);
                }
            }
        }
    
        /// <summary>
        /// Event class type mapping rows over FK_tblVismaEventClassTypeMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaEventClassTypeMap_tblCompany", "tblVismaEventClassTypeMap")]
        public EntityCollection<tblVismaEventClassTypeMap> tblVismaEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblVismaEventClassTypeMap>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblCompany", "tblVismaEventClassTypeMap");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblVismaEventClassTypeMap>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblCompany", "tblVismaEventClassTypeMap", value);
                }
            }
        }
    
        /// <summary>
        /// Absence mapping rows over FK_tblPaXmlAbsenceMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlAbsenceMap_tblCompany", "tblPaXmlAbsenceMap")]
        public EntityCollection<tblPaXmlAbsenceMap> tblPaXmlAbsenceMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPaXmlAbsenceMap>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblCompany", "tblPaXmlAbsenceMap");
            }
            // Null is skipped.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPaXmlAbsenceMap>("IxnerixModel.FK_tblPaXmlAbsenceMap_tblCompany", "tblPaXmlAbsenceMap", value);
                }
            }
        }
    
        /// <summary>
        /// Event class type mapping rows over FK_tblPaXmlEventClassTypeMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlEventClassTypeMap_tblCompany", "tblPaXmlEventClassTypeMap")]
        public EntityCollection<tblPaXmlEventClassTypeMap> tblPaXmlEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPaXmlEventClassTypeMap>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblCompany", "tblPaXmlEventClassTypeMap");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPaXmlEventClassTypeMap>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblCompany", "tblPaXmlEventClassTypeMap", value);
                }
            }
        }

        /// <summary>
        /// Absence mapping rows over FK_tblVismaAbsenceMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaAbsenceMap_tblCompany", "tblVismaAbsenceMap")]
        public EntityCollection<tblVismaAbsenceMap> tblVismaAbsenceMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblVismaAbsenceMap>("IxnerixModel.FK_tblVismaAbsenceMap_tblCompany", "tblVismaAbsenceMap");
            }
            // Null is ignored.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblVismaAbsenceMap>("IxnerixModel.FK_tblVismaAbsenceMap_tblCompany", "tblVismaAbsenceMap", value);
                }
            }
        }

        /// <summary>
        /// Single-valued end paired by name with the nullable fkPayrollSoftwareId column.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompany_tblPayrollSoftware", "tblPayrollSoftware")]
        public tblPayrollSoftware tblPayrollSoftware
        {
            get
            {
                // Null when no payroll software is linked or when it has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblPayrollSoftware>("IxnerixModel.FK_tblCompany_tblPayrollSoftware", "tblPayrollSoftware").Value;
            }
            // Assigning Value relinks the company; null unlinks it. This setter does not write
            // fkPayrollSoftwareId itself.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblPayrollSoftware>("IxnerixModel.FK_tblCompany_tblPayrollSoftware", "tblPayrollSoftware").Value = value;
            }
        }
        /// <summary>
        /// Raw reference for the payroll software, hidden from designers, for Load and IsLoaded.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblPayrollSoftware> tblPayrollSoftwareReference
        {
            get
            {
                // Same related end that tblPayrollSoftware reads and writes.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblPayrollSoftware>("IxnerixModel.FK_tblCompany_tblPayrollSoftware", "tblPayrollSoftware");
            }
            set
            {
                // Null is ignored.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblPayrollSoftware>("IxnerixModel.FK_tblCompany_tblPayrollSoftware", "tblPayrollSoftware", value);
                }
            }
        }
    
        /// <summary>
        /// Relationship string FK_tblCompanySettingsMapping_tblCompanySettingsMapping, kept
        /// verbatim in the attribute and both accessors.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompanySettingsMapping")]
        public EntityCollection<tblCompanySettingsMapping> tblCompanySettingsMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompanySettingsMapping");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompanySettingsMapping", value);
                }
            }
        }

        /// <summary>
        /// Schema component order rows over FK_tblSchemaComponentOrder_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaComponentOrder_tblCompany", "tblSchemaComponentOrder")]
        public EntityCollection<tblSchemaComponentOrder> tblSchemaComponentOrder
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaComponentOrder>("IxnerixModel.FK_tblSchemaComponentOrder_tblCompany", "tblSchemaComponentOrder");
            }
            // Null is skipped.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaComponentOrder>("IxnerixModel.FK_tblSchemaComponentOrder_tblCompany", "tblSchemaComponentOrder", value);
                }
            }
        }

        /// <summary>
        /// Branches over FK_tblCompanyBranch_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyBranch_tblCompany", "tblCompanyBranch")]
        public EntityCollection<tblCompanyBranch> tblCompanyBranch
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompanyBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompany", "tblCompanyBranch");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompanyBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompany", "tblCompanyBranch", value);
                }
            }
        }

        /// <summary>
        /// Rows over FK_tblCompanyInfoGA_tblCompany; a collection, unlike the single tblCompanyInfo
        /// reference.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyInfoGA_tblCompany", "tblCompanyInfoGA")]
        public EntityCollection<tblCompanyInfoGA> tblCompanyInfoGA
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompanyInfoGA>("IxnerixModel.FK_tblCompanyInfoGA_tblCompany", "tblCompanyInfoGA");
            }
            // Null is ignored.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompanyInfoGA>("IxnerixModel.FK_tblCompanyInfoGA_tblCompany", "tblCompanyInfoGA", value);
                }
            }
        }

        /// <summary>
        /// OB mapping rows over FK_tblPaXmlObMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlObMap_tblCompany", "tblPaXmlObMap")]
        public EntityCollection<tblPaXmlObMap> tblPaXmlObMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPaXmlObMap>("IxnerixModel.FK_tblPaXmlObMap_tblCompany", "tblPaXmlObMap");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPaXmlObMap>("IxnerixModel.FK_tblPaXmlObMap_tblCompany", "tblPaXmlObMap", value);
                }
            }
        }

        /// <summary>
        /// Absence mapping rows over FK_tblPersonecAbsenceMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecAbsenceMap_tblCompany", "tblPersonecAbsenceMap")]
        public EntityCollection<tblPersonecAbsenceMap> tblPersonecAbsenceMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPersonecAbsenceMap>("IxnerixModel.FK_tblPersonecAbsenceMap_tblCompany", "tblPersonecAbsenceMap");
            }
            // Null is skipped.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPersonecAbsenceMap>("IxnerixModel.FK_tblPersonecAbsenceMap_tblCompany", "tblPersonecAbsenceMap", value);
                }
            }
        }

        /// <summary>
        /// Event class type mapping rows over FK_tblPersonecEventClassTypeMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecEventClassTypeMap_tblCompany", "tblPersonecEventClassTypeMap")]
        public EntityCollection<tblPersonecEventClassTypeMap> tblPersonecEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPersonecEventClassTypeMap>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblCompany", "tblPersonecEventClassTypeMap");
            }
            // Initialization only.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPersonecEventClassTypeMap>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblCompany", "tblPersonecEventClassTypeMap", value);
                }
            }
        }

        /// <summary>
        /// Competences over FK_tblCompetence_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompetence_tblCompany", "tblCompetence")]
        public EntityCollection<tblCompetence> tblCompetence
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompetence>("IxnerixModel.FK_tblCompetence_tblCompany", "tblCompetence");
            }
            // Null is ignored.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompetence>("IxnerixModel.FK_tblCompetence_tblCompany", "tblCompetence", value);
                }
            }
        }

        /// <summary>
        /// Single-valued end paired by name with the required fkUnionDealId column.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompany_tblUnionDeal", "tblUnionDeal")]
        public tblUnionDeal tblUnionDeal
        {
            get
            {
                // Null when the union deal is not loaded, even though fkUnionDealId always holds a
                // number.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblCompany_tblUnionDeal", "tblUnionDeal").Value;
            }
            // Assigning Value relinks the company to another union deal; this setter does not
            // write fkUnionDealId.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblCompany_tblUnionDeal", "tblUnionDeal").Value = value;
            }
        }
        /// <summary>
        /// Raw reference for the union deal, hidden from designers, for Load and IsLoaded.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUnionDeal> tblUnionDealReference
        {
            get
            {
                // Same related end that tblUnionDeal uses.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblCompany_tblUnionDeal", "tblUnionDeal");
            }
            set
            {
                // Null is ignored.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblCompany_tblUnionDeal", "tblUnionDeal", value);
                }
            }
        }

        /// <summary>
        /// OB mapping rows over FK_tblPersonecObMap_tblCompany.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecObMap_tblCompany", "tblPersonecObMap")]
        public EntityCollection<tblPersonecObMap> tblPersonecObMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPersonecObMap>("IxnerixModel.FK_tblPersonecObMap_tblCompany", "tblPersonecObMap");
            }
            // Initialization only, like every collection setter in this class.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPersonecObMap>("IxnerixModel.FK_tblPersonecObMap_tblCompany", "tblPersonecObMap", value);
                }
            }
        }

        /// <summary>
        /// Neither mapped nor a DataMember, so it is computed in memory only: it cannot be used
        /// inside a LINQ to Entities query and is left out of data-contract serialization. It
        /// returns the latest non-null AlertDateTime among the activities the collection holds, or
        /// createdDate when there is none.
        /// </summary>
        public DateTime IfExistsActDateElseCreatedDate
        {
            get 
            {
                // Any exception thrown while reading the activities is swallowed and createdDate
                // is returned, so this getter itself never fails.
                try
                {
                    // An empty collection returns createdDate without building the filtered list
                    // below.
                    if (tblCompanyActivity != null && tblCompanyActivity.Count > 0)
                    {
                        // Drops activities whose AlertDateTime is null first, because Max over
                        // AlertDateTime.Value would throw on a null entry.
                        List<tblCompanyActivity> activeactivities = tblCompanyActivity.Where(l => l.AlertDateTime != null).ToList();
                        // If every activity lacks an alert date, the filtered list is empty and
                        // createdDate is returned.
                        if (activeactivities != null && activeactivities.Count > 0)
                        {
                            // Example: with three activities whose alerts are none, createdDate
                            // plus ten days and createdDate plus twenty days, the result is the
                            // twenty-day one. Max never compares against createdDate, so an alert
                            // earlier than createdDate is still returned in its place.
                            return activeactivities.Max(l => l.AlertDateTime.Value);
                        }
                        else
                        {
                            // Activities exist, but none has an alert date.
                            return this.createdDate;
                        }
                    }
                    else
                    {
                        // No activities are held for this company, so the creation date stands in.
                        return this.createdDate;
                    }
                }
                catch (Exception)
                {
                    // Fallback for any failure during the lookup, giving the same result as having
                    // no dated activity.
                    return this.createdDate;
                }
            }
        }

        #endregion

    }
}
