namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Data.EntityClient;
    using System.Runtime.Serialization;
    
    [Serializable()]
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pGetUserRefreshToken_Result")]
    [DataContractAttribute(IsReference=true)]
    public partial class pGetUserRefreshToken_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pGetUserRefreshToken_Result object.
        /// </summary>
        /// <param name="token">Initial value of the token property.</param>
        /// <param name="validToDate">Initial value of the validToDate property.</param>
        public static pGetUserRefreshToken_Result CreatepGetUserRefreshToken_Result(global::System.String token, global::System.DateTime validToDate)
        {
            pGetUserRefreshToken_Result pGetUserRefreshToken_Result = new pGetUserRefreshToken_Result();
            pGetUserRefreshToken_Result.token = token;
            pGetUserRefreshToken_Result.validToDate = validToDate;
            return pGetUserRefreshToken_Result;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String token
        {
            get
            {
                return _token;
            }
            set
            {
                this.OntokenChanging(value);
                ReportPropertyChanging("token");
                _token = StructuralObject.SetValidValue(value, false, "token");
                ReportPropertyChanged("token");
                this.OntokenChanged();
            }
        }
        private global::System.String _token;
        partial void OntokenChanging(global::System.String value);
        partial void OntokenChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime validToDate
        {
            get
            {
                return _validToDate;
            }
            set
            {
                this.OnvalidToDateChanging(value);
                ReportPropertyChanging("validToDate");
                _validToDate = StructuralObject.SetValidValue(value, "validToDate");
                ReportPropertyChanged("validToDate");
                this.OnvalidToDateChanged();
            }
        }
        private global::System.DateTime _validToDate;
        partial void OnvalidToDateChanging(global::System.DateTime value);
        partial void OnvalidToDateChanged();

        #endregion

    }

    
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pLatestTermsAndConditionVSCompany")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class pLatestTermsAndConditionVSCompany : ComplexObject
    {

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> LatestVersion
        {
            get
            {
                return _LatestVersion;
            }
            set
            {
                this.OnLatestVersionChanging(value);
                ReportPropertyChanging("LatestVersion");
                _LatestVersion = StructuralObject.SetValidValue(value, "LatestVersion");
                ReportPropertyChanged("LatestVersion");
                this.OnLatestVersionChanged();
            }
        }
        private Nullable<global::System.Int32> _LatestVersion;
        partial void OnLatestVersionChanging(Nullable<global::System.Int32> value);
        partial void OnLatestVersionChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CompanyVersion
        {
            get
            {
                return _CompanyVersion;
            }
            set
            {
                this.OnCompanyVersionChanging(value);
                ReportPropertyChanging("CompanyVersion");
                _CompanyVersion = StructuralObject.SetValidValue(value, "CompanyVersion");
                ReportPropertyChanged("CompanyVersion");
                this.OnCompanyVersionChanged();
            }
        }
        private Nullable<global::System.Int32> _CompanyVersion;
        partial void OnCompanyVersionChanging(Nullable<global::System.Int32> value);
        partial void OnCompanyVersionChanged();

        #endregion

    }

    
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pLatestTermsAndConditionVSCompany_Result")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class pLatestTermsAndConditionVSCompany_Result : ComplexObject
    {

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> LatestVersion
        {
            get
            {
                return _LatestVersion;
            }
            set
            {
                this.OnLatestVersionChanging(value);
                ReportPropertyChanging("LatestVersion");
                _LatestVersion = StructuralObject.SetValidValue(value, "LatestVersion");
                ReportPropertyChanged("LatestVersion");
                this.OnLatestVersionChanged();
            }
        }
        private Nullable<global::System.Int32> _LatestVersion;
        partial void OnLatestVersionChanging(Nullable<global::System.Int32> value);
        partial void OnLatestVersionChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CompanyVersion
        {
            get
            {
                return _CompanyVersion;
            }
            set
            {
                this.OnCompanyVersionChanging(value);
                ReportPropertyChanging("CompanyVersion");
                _CompanyVersion = StructuralObject.SetValidValue(value, "CompanyVersion");
                ReportPropertyChanged("CompanyVersion");
                this.OnCompanyVersionChanged();
            }
        }
        private Nullable<global::System.Int32> _CompanyVersion;
        partial void OnCompanyVersionChanging(Nullable<global::System.Int32> value);
        partial void OnCompanyVersionChanged();

        #endregion

    }

    
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListAllAvailableEventsForUser_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class pListAllAvailableEventsForUser_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pListAllAvailableEventsForUser_Result object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="dateStart">Initial value of the dateStart property.</param>
        /// <param name="station">Initial value of the Station property.</param>
        /// <param name="schema">Initial value of the Schema property.</param>
        /// <param name="category">Initial value of the Category property.</param>
        /// <param name="canGive">Initial value of the CanGive property.</param>
        public static pListAllAvailableEventsForUser_Result CreatepListAllAvailableEventsForUser_Result(global::System.String pkId, global::System.DateTime dateStart, global::System.String station, global::System.String schema, global::System.String category, global::System.Boolean canGive)
        {
            pListAllAvailableEventsForUser_Result pListAllAvailableEventsForUser_Result = new pListAllAvailableEventsForUser_Result();
            pListAllAvailableEventsForUser_Result.pkId = pkId;
            pListAllAvailableEventsForUser_Result.dateStart = dateStart;
            pListAllAvailableEventsForUser_Result.Station = station;
            pListAllAvailableEventsForUser_Result.Schema = schema;
            pListAllAvailableEventsForUser_Result.Category = category;
            pListAllAvailableEventsForUser_Result.CanGive = canGive;
            return pListAllAvailableEventsForUser_Result;
        }

        #endregion

        #region Primitive Properties
    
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
                this.OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
                this.OnpkIdChanged();
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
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
                this.OndateStartChanging(value);
                ReportPropertyChanging("dateStart");
                _dateStart = StructuralObject.SetValidValue(value, "dateStart");
                ReportPropertyChanged("dateStart");
                this.OndateStartChanged();
            }
        }
        private global::System.DateTime _dateStart;
        partial void OndateStartChanging(global::System.DateTime value);
        partial void OndateStartChanged();
    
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
                this.OnTimeStartChanging(value);
                ReportPropertyChanging("TimeStart");
                _TimeStart = StructuralObject.SetValidValue(value, "TimeStart");
                ReportPropertyChanged("TimeStart");
                this.OnTimeStartChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _TimeStart;
        partial void OnTimeStartChanging(Nullable<global::System.TimeSpan> value);
        partial void OnTimeStartChanged();
    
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
                this.OnTimeEndChanging(value);
                ReportPropertyChanging("TimeEnd");
                _TimeEnd = StructuralObject.SetValidValue(value, "TimeEnd");
                ReportPropertyChanged("TimeEnd");
                this.OnTimeEndChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _TimeEnd;
        partial void OnTimeEndChanging(Nullable<global::System.TimeSpan> value);
        partial void OnTimeEndChanged();
    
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
                this.OnBreakStartTimeChanging(value);
                ReportPropertyChanging("BreakStartTime");
                _BreakStartTime = StructuralObject.SetValidValue(value, "BreakStartTime");
                ReportPropertyChanged("BreakStartTime");
                this.OnBreakStartTimeChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _BreakStartTime;
        partial void OnBreakStartTimeChanging(Nullable<global::System.TimeSpan> value);
        partial void OnBreakStartTimeChanged();
    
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
                this.OnBreakInMinutesChanging(value);
                ReportPropertyChanging("BreakInMinutes");
                _BreakInMinutes = StructuralObject.SetValidValue(value, "BreakInMinutes");
                ReportPropertyChanged("BreakInMinutes");
                this.OnBreakInMinutesChanged();
            }
        }
        private Nullable<global::System.Int32> _BreakInMinutes;
        partial void OnBreakInMinutesChanging(Nullable<global::System.Int32> value);
        partial void OnBreakInMinutesChanged();
    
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
                this.OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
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
                this.OnDescChanging(value);
                ReportPropertyChanging("Desc");
                _Desc = StructuralObject.SetValidValue(value, true, "Desc");
                ReportPropertyChanged("Desc");
                this.OnDescChanged();
            }
        }
        private global::System.String _Desc;
        partial void OnDescChanging(global::System.String value);
        partial void OnDescChanged();
    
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
                this.OnStationChanging(value);
                ReportPropertyChanging("Station");
                _Station = StructuralObject.SetValidValue(value, false, "Station");
                ReportPropertyChanged("Station");
                this.OnStationChanged();
            }
        }
        private global::System.String _Station;
        partial void OnStationChanging(global::System.String value);
        partial void OnStationChanged();
    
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
                this.OnSchemaChanging(value);
                ReportPropertyChanging("Schema");
                _Schema = StructuralObject.SetValidValue(value, false, "Schema");
                ReportPropertyChanged("Schema");
                this.OnSchemaChanged();
            }
        }
        private global::System.String _Schema;
        partial void OnSchemaChanging(global::System.String value);
        partial void OnSchemaChanged();
    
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
                this.OnColorChanging(value);
                ReportPropertyChanging("Color");
                _Color = StructuralObject.SetValidValue(value, true, "Color");
                ReportPropertyChanged("Color");
                this.OnColorChanged();
            }
        }
        private global::System.String _Color;
        partial void OnColorChanging(global::System.String value);
        partial void OnColorChanged();
    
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
                this.OnCategoryChanging(value);
                ReportPropertyChanging("Category");
                _Category = StructuralObject.SetValidValue(value, false, "Category");
                ReportPropertyChanged("Category");
                this.OnCategoryChanged();
            }
        }
        private global::System.String _Category;
        partial void OnCategoryChanging(global::System.String value);
        partial void OnCategoryChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CanQueue
        {
            get
            {
                return _CanQueue;
            }
            set
            {
                this.OnCanQueueChanging(value);
                ReportPropertyChanging("CanQueue");
                _CanQueue = StructuralObject.SetValidValue(value, "CanQueue");
                ReportPropertyChanged("CanQueue");
                this.OnCanQueueChanged();
            }
        }
        private Nullable<global::System.Int32> _CanQueue;
        partial void OnCanQueueChanging(Nullable<global::System.Int32> value);
        partial void OnCanQueueChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CanBook
        {
            get
            {
                return _CanBook;
            }
            set
            {
                this.OnCanBookChanging(value);
                ReportPropertyChanging("CanBook");
                _CanBook = StructuralObject.SetValidValue(value, "CanBook");
                ReportPropertyChanged("CanBook");
                this.OnCanBookChanged();
            }
        }
        private Nullable<global::System.Int32> _CanBook;
        partial void OnCanBookChanging(Nullable<global::System.Int32> value);
        partial void OnCanBookChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CanSickLeave
        {
            get
            {
                return _CanSickLeave;
            }
            set
            {
                this.OnCanSickLeaveChanging(value);
                ReportPropertyChanging("CanSickLeave");
                _CanSickLeave = StructuralObject.SetValidValue(value, "CanSickLeave");
                ReportPropertyChanged("CanSickLeave");
                this.OnCanSickLeaveChanged();
            }
        }
        private Nullable<global::System.Int32> _CanSickLeave;
        partial void OnCanSickLeaveChanging(Nullable<global::System.Int32> value);
        partial void OnCanSickLeaveChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> canMoveToNeeds
        {
            get
            {
                return _canMoveToNeeds;
            }
            set
            {
                this.OncanMoveToNeedsChanging(value);
                ReportPropertyChanging("canMoveToNeeds");
                _canMoveToNeeds = StructuralObject.SetValidValue(value, "canMoveToNeeds");
                ReportPropertyChanged("canMoveToNeeds");
                this.OncanMoveToNeedsChanged();
            }
        }
        private Nullable<global::System.Int32> _canMoveToNeeds;
        partial void OncanMoveToNeedsChanging(Nullable<global::System.Int32> value);
        partial void OncanMoveToNeedsChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean CanGive
        {
            get
            {
                return _CanGive;
            }
            set
            {
                this.OnCanGiveChanging(value);
                ReportPropertyChanging("CanGive");
                _CanGive = StructuralObject.SetValidValue(value, "CanGive");
                ReportPropertyChanged("CanGive");
                this.OnCanGiveChanged();
            }
        }
        private global::System.Boolean _CanGive;
        partial void OnCanGiveChanging(global::System.Boolean value);
        partial void OnCanGiveChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AbsenceName
        {
            get
            {
                return _AbsenceName;
            }
            set
            {
                this.OnAbsenceNameChanging(value);
                ReportPropertyChanging("AbsenceName");
                _AbsenceName = StructuralObject.SetValidValue(value, true, "AbsenceName");
                ReportPropertyChanged("AbsenceName");
                this.OnAbsenceNameChanged();
            }
        }
        private global::System.String _AbsenceName;
        partial void OnAbsenceNameChanging(global::System.String value);
        partial void OnAbsenceNameChanged();
    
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
                this.OnAbsenceStartChanging(value);
                ReportPropertyChanging("AbsenceStart");
                _AbsenceStart = StructuralObject.SetValidValue(value, "AbsenceStart");
                ReportPropertyChanged("AbsenceStart");
                this.OnAbsenceStartChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _AbsenceStart;
        partial void OnAbsenceStartChanging(Nullable<global::System.TimeSpan> value);
        partial void OnAbsenceStartChanged();
    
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
                this.OnAbsenceEndChanging(value);
                ReportPropertyChanging("AbsenceEnd");
                _AbsenceEnd = StructuralObject.SetValidValue(value, "AbsenceEnd");
                ReportPropertyChanged("AbsenceEnd");
                this.OnAbsenceEndChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _AbsenceEnd;
        partial void OnAbsenceEndChanging(Nullable<global::System.TimeSpan> value);
        partial void OnAbsenceEndChanged();

        #endregion

    }

    
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListAvailableUsersForMessage_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class pListAvailableUsersForMessage_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pListAvailableUsersForMessage_Result object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static pListAvailableUsersForMessage_Result CreatepListAvailableUsersForMessage_Result(global::System.String pkId)
        {
            pListAvailableUsersForMessage_Result pListAvailableUsersForMessage_Result = new pListAvailableUsersForMessage_Result();
            pListAvailableUsersForMessage_Result.pkId = pkId;
            return pListAvailableUsersForMessage_Result;
        }

        #endregion

        #region Primitive Properties
    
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
                this.OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                ReportPropertyChanged("pkId");
                this.OnpkIdChanged();
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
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
                this.OnFirstNameChanging(value);
                ReportPropertyChanging("FirstName");
                _FirstName = StructuralObject.SetValidValue(value, true, "FirstName");
                ReportPropertyChanged("FirstName");
                this.OnFirstNameChanged();
            }
        }
        private global::System.String _FirstName;
        partial void OnFirstNameChanging(global::System.String value);
        partial void OnFirstNameChanged();
    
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
                this.OnLastNameChanging(value);
                ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, true, "LastName");
                ReportPropertyChanged("LastName");
                this.OnLastNameChanged();
            }
        }
        private global::System.String _LastName;
        partial void OnLastNameChanging(global::System.String value);
        partial void OnLastNameChanged();

        #endregion

    }

    
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListCompanyUsersAndSchemaView_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class pListCompanyUsersAndSchemaView_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pListCompanyUsersAndSchemaView_Result object.
        /// </summary>
        /// <param name="userId">Initial value of the UserId property.</param>
        public static pListCompanyUsersAndSchemaView_Result CreatepListCompanyUsersAndSchemaView_Result(global::System.String userId)
        {
            pListCompanyUsersAndSchemaView_Result pListCompanyUsersAndSchemaView_Result = new pListCompanyUsersAndSchemaView_Result();
            pListCompanyUsersAndSchemaView_Result.UserId = userId;
            return pListCompanyUsersAndSchemaView_Result;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                this.OnUserIdChanging(value);
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value, false, "UserId");
                ReportPropertyChanged("UserId");
                this.OnUserIdChanged();
            }
        }
        private global::System.String _UserId;
        partial void OnUserIdChanging(global::System.String value);
        partial void OnUserIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SchemaId
        {
            get
            {
                return _SchemaId;
            }
            set
            {
                this.OnSchemaIdChanging(value);
                ReportPropertyChanging("SchemaId");
                _SchemaId = StructuralObject.SetValidValue(value, true, "SchemaId");
                ReportPropertyChanged("SchemaId");
                this.OnSchemaIdChanged();
            }
        }
        private global::System.String _SchemaId;
        partial void OnSchemaIdChanging(global::System.String value);
        partial void OnSchemaIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SchemaName
        {
            get
            {
                return _SchemaName;
            }
            set
            {
                this.OnSchemaNameChanging(value);
                ReportPropertyChanging("SchemaName");
                _SchemaName = StructuralObject.SetValidValue(value, true, "SchemaName");
                ReportPropertyChanged("SchemaName");
                this.OnSchemaNameChanged();
            }
        }
        private global::System.String _SchemaName;
        partial void OnSchemaNameChanging(global::System.String value);
        partial void OnSchemaNameChanged();
    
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
                this.OnFirstNameChanging(value);
                ReportPropertyChanging("FirstName");
                _FirstName = StructuralObject.SetValidValue(value, true, "FirstName");
                ReportPropertyChanged("FirstName");
                this.OnFirstNameChanged();
            }
        }
        private global::System.String _FirstName;
        partial void OnFirstNameChanging(global::System.String value);
        partial void OnFirstNameChanged();
    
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
                this.OnLastNameChanging(value);
                ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, true, "LastName");
                ReportPropertyChanged("LastName");
                this.OnLastNameChanged();
            }
        }
        private global::System.String _LastName;
        partial void OnLastNameChanging(global::System.String value);
        partial void OnLastNameChanged();

        #endregion

    }

    
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListEventTypeAddons_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class pListEventTypeAddons_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pListEventTypeAddons_Result object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkEventTypeId">Initial value of the fkEventTypeId property.</param>
        /// <param name="fkEventAddonTypeId">Initial value of the fkEventAddonTypeId property.</param>
        /// <param name="val_float">Initial value of the val_float property.</param>
        /// <param name="createDate">Initial value of the createDate property.</param>
        /// <param name="createdById">Initial value of the createdById property.</param>
        public static pListEventTypeAddons_Result CreatepListEventTypeAddons_Result(global::System.Int32 pkId, global::System.String fkEventTypeId, global::System.Int32 fkEventAddonTypeId, global::System.Double val_float, global::System.DateTime createDate, global::System.String createdById)
        {
            pListEventTypeAddons_Result pListEventTypeAddons_Result = new pListEventTypeAddons_Result();
            pListEventTypeAddons_Result.pkId = pkId;
            pListEventTypeAddons_Result.fkEventTypeId = fkEventTypeId;
            pListEventTypeAddons_Result.fkEventAddonTypeId = fkEventAddonTypeId;
            pListEventTypeAddons_Result.val_float = val_float;
            pListEventTypeAddons_Result.createDate = createDate;
            pListEventTypeAddons_Result.createdById = createdById;
            return pListEventTypeAddons_Result;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                this.OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                _pkId = StructuralObject.SetValidValue(value, "pkId");
                ReportPropertyChanged("pkId");
                this.OnpkIdChanged();
            }
        }
        private global::System.Int32 _pkId;
        partial void OnpkIdChanging(global::System.Int32 value);
        partial void OnpkIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkEventTypeId
        {
            get
            {
                return _fkEventTypeId;
            }
            set
            {
                this.OnfkEventTypeIdChanging(value);
                ReportPropertyChanging("fkEventTypeId");
                _fkEventTypeId = StructuralObject.SetValidValue(value, false, "fkEventTypeId");
                ReportPropertyChanged("fkEventTypeId");
                this.OnfkEventTypeIdChanged();
            }
        }
        private global::System.String _fkEventTypeId;
        partial void OnfkEventTypeIdChanging(global::System.String value);
        partial void OnfkEventTypeIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkEventAddonTypeId
        {
            get
            {
                return _fkEventAddonTypeId;
            }
            set
            {
                this.OnfkEventAddonTypeIdChanging(value);
                ReportPropertyChanging("fkEventAddonTypeId");
                _fkEventAddonTypeId = StructuralObject.SetValidValue(value, "fkEventAddonTypeId");
                ReportPropertyChanged("fkEventAddonTypeId");
                this.OnfkEventAddonTypeIdChanged();
            }
        }
        private global::System.Int32 _fkEventAddonTypeId;
        partial void OnfkEventAddonTypeIdChanging(global::System.Int32 value);
        partial void OnfkEventAddonTypeIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double val_float
        {
            get
            {
                return _val_float;
            }
            set
            {
                this.Onval_floatChanging(value);
                ReportPropertyChanging("val_float");
                _val_float = StructuralObject.SetValidValue(value, "val_float");
                ReportPropertyChanged("val_float");
                this.Onval_floatChanged();
            }
        }
        private global::System.Double _val_float;
        partial void Onval_floatChanging(global::System.Double value);
        partial void Onval_floatChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createDate
        {
            get
            {
                return _createDate;
            }
            set
            {
                this.OncreateDateChanging(value);
                ReportPropertyChanging("createDate");
                _createDate = StructuralObject.SetValidValue(value, "createDate");
                ReportPropertyChanged("createDate");
                this.OncreateDateChanged();
            }
        }
        private global::System.DateTime _createDate;
        partial void OncreateDateChanging(global::System.DateTime value);
        partial void OncreateDateChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String createdById
        {
            get
            {
                return _createdById;
            }
            set
            {
                this.OncreatedByIdChanging(value);
                ReportPropertyChanging("createdById");
                _createdById = StructuralObject.SetValidValue(value, false, "createdById");
                ReportPropertyChanged("createdById");
                this.OncreatedByIdChanged();
            }
        }
        private global::System.String _createdById;
        partial void OncreatedByIdChanging(global::System.String value);
        partial void OncreatedByIdChanged();

        #endregion

    }

    
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListEventTypeCompetences_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class pListEventTypeCompetences_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pListEventTypeCompetences_Result object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompetenceId">Initial value of the fkCompetenceId property.</param>
        /// <param name="fkEventTypeId">Initial value of the fkEventTypeId property.</param>
        /// <param name="requiresCompetence">Initial value of the requiresCompetence property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        /// <param name="createdBy">Initial value of the createdBy property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
        public static pListEventTypeCompetences_Result CreatepListEventTypeCompetences_Result(global::System.Int32 pkId, global::System.Int32 fkCompetenceId, global::System.String fkEventTypeId, global::System.Boolean requiresCompetence, global::System.DateTime createdDate, global::System.String createdBy, global::System.DateTime modifiedDate, global::System.String modifiedBy)
        {
            pListEventTypeCompetences_Result pListEventTypeCompetences_Result = new pListEventTypeCompetences_Result();
            pListEventTypeCompetences_Result.pkId = pkId;
            pListEventTypeCompetences_Result.fkCompetenceId = fkCompetenceId;
            pListEventTypeCompetences_Result.fkEventTypeId = fkEventTypeId;
            pListEventTypeCompetences_Result.requiresCompetence = requiresCompetence;
            pListEventTypeCompetences_Result.createdDate = createdDate;
            pListEventTypeCompetences_Result.createdBy = createdBy;
            pListEventTypeCompetences_Result.modifiedDate = modifiedDate;
            pListEventTypeCompetences_Result.modifiedBy = modifiedBy;
            return pListEventTypeCompetences_Result;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                this.OnpkIdChanging(value);
                ReportPropertyChanging("pkId");
                _pkId = StructuralObject.SetValidValue(value, "pkId");
                ReportPropertyChanged("pkId");
                this.OnpkIdChanged();
            }
        }
        private global::System.Int32 _pkId;
        partial void OnpkIdChanging(global::System.Int32 value);
        partial void OnpkIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkCompetenceId
        {
            get
            {
                return _fkCompetenceId;
            }
            set
            {
                this.OnfkCompetenceIdChanging(value);
                ReportPropertyChanging("fkCompetenceId");
                _fkCompetenceId = StructuralObject.SetValidValue(value, "fkCompetenceId");
                ReportPropertyChanged("fkCompetenceId");
                this.OnfkCompetenceIdChanged();
            }
        }
        private global::System.Int32 _fkCompetenceId;
        partial void OnfkCompetenceIdChanging(global::System.Int32 value);
        partial void OnfkCompetenceIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkEventTypeId
        {
            get
            {
                return _fkEventTypeId;
            }
            set
            {
                this.OnfkEventTypeIdChanging(value);
                ReportPropertyChanging("fkEventTypeId");
                _fkEventTypeId = StructuralObject.SetValidValue(value, false, "fkEventTypeId");
                ReportPropertyChanged("fkEventTypeId");
                this.OnfkEventTypeIdChanged();
            }
        }
        private global::System.String _fkEventTypeId;
        partial void OnfkEventTypeIdChanging(global::System.String value);
        partial void OnfkEventTypeIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean requiresCompetence
        {
            get
            {
                return _requiresCompetence;
            }
            set
            {
                this.OnrequiresCompetenceChanging(value);
                ReportPropertyChanging("requiresCompetence");
                _requiresCompetence = StructuralObject.SetValidValue(value, "requiresCompetence");
                ReportPropertyChanged("requiresCompetence");
                this.OnrequiresCompetenceChanged();
            }
        }
        private global::System.Boolean _requiresCompetence;
        partial void OnrequiresCompetenceChanging(global::System.Boolean value);
        partial void OnrequiresCompetenceChanged();
    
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
                this.OncreatedDateChanging(value);
                ReportPropertyChanging("createdDate");
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
                this.OncreatedDateChanged();
            }
        }
        private global::System.DateTime _createdDate;
        partial void OncreatedDateChanging(global::System.DateTime value);
        partial void OncreatedDateChanged();
    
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
                this.OncreatedByChanging(value);
                ReportPropertyChanging("createdBy");
                _createdBy = StructuralObject.SetValidValue(value, false, "createdBy");
                ReportPropertyChanged("createdBy");
                this.OncreatedByChanged();
            }
        }
        private global::System.String _createdBy;
        partial void OncreatedByChanging(global::System.String value);
        partial void OncreatedByChanged();
    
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
                this.OnmodifiedDateChanging(value);
                ReportPropertyChanging("modifiedDate");
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
                this.OnmodifiedDateChanged();
            }
        }
        private global::System.DateTime _modifiedDate;
        partial void OnmodifiedDateChanging(global::System.DateTime value);
        partial void OnmodifiedDateChanged();
    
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
                this.OnmodifiedByChanging(value);
                ReportPropertyChanging("modifiedBy");
                _modifiedBy = StructuralObject.SetValidValue(value, false, "modifiedBy");
                ReportPropertyChanged("modifiedBy");
                this.OnmodifiedByChanged();
            }
        }
        private global::System.String _modifiedBy;
        partial void OnmodifiedByChanging(global::System.String value);
        partial void OnmodifiedByChanged();

        #endregion

    }
}
