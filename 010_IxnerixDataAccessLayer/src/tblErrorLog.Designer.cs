namespace Ixnerix.DataAccessLayer
{
    using System.Data.Objects.DataClasses;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblErrorLog")]
    [global::System.Serializable()]
    public partial class tblErrorLog : EntityObject
    {
        /// <summary>
        /// Create a new tblErrorLog object.
        /// </summary>
        public static tblErrorLog CreatetblErrorLog(int id)
        {
            tblErrorLog tblErrorLog = new tblErrorLog();
            tblErrorLog.id = id;
            return tblErrorLog;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    OnidChanging(value);
                    ReportPropertyChanging("id");
                    _id = StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                    OnidChanged();
                }
            }
        }
        private int _id;
        partial void OnidChanging(int value);
        partial void OnidChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string userId
        {
            get
            {
                return _userId;
            }
            set
            {
                OnuserIdChanging(value);
                ReportPropertyChanging("userId");
                _userId = StructuralObject.SetValidValue(value, true, "userId");
                ReportPropertyChanged("userId");
                OnuserIdChanged();
            }
        }
        private string _userId;
        partial void OnuserIdChanging(string value);
        partial void OnuserIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string companyId
        {
            get
            {
                return _companyId;
            }
            set
            {
                OncompanyIdChanging(value);
                ReportPropertyChanging("companyId");
                _companyId = StructuralObject.SetValidValue(value, true, "companyId");
                ReportPropertyChanged("companyId");
                OncompanyIdChanged();
            }
        }
        private string _companyId;
        partial void OncompanyIdChanging(string value);
        partial void OncompanyIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string className
        {
            get
            {
                return _className;
            }
            set
            {
                OnclassNameChanging(value);
                ReportPropertyChanging("className");
                _className = StructuralObject.SetValidValue(value, true, "className");
                ReportPropertyChanged("className");
                OnclassNameChanged();
            }
        }
        private string _className;
        partial void OnclassNameChanging(string value);
        partial void OnclassNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string methodName
        {
            get
            {
                return _methodName;
            }
            set
            {
                OnmethodNameChanging(value);
                ReportPropertyChanging("methodName");
                _methodName = StructuralObject.SetValidValue(value, true, "methodName");
                ReportPropertyChanged("methodName");
                OnmethodNameChanged();
            }
        }
        private string _methodName;
        partial void OnmethodNameChanging(string value);
        partial void OnmethodNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string parametersContainer
        {
            get
            {
                return _parametersContainer;
            }
            set
            {
                OnparametersContainerChanging(value);
                ReportPropertyChanging("parametersContainer");
                _parametersContainer = StructuralObject.SetValidValue(value, true, "parametersContainer");
                ReportPropertyChanged("parametersContainer");
                OnparametersContainerChanged();
            }
        }
        private string _parametersContainer;
        partial void OnparametersContainerChanging(string value);
        partial void OnparametersContainerChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string message
        {
            get
            {
                return _message;
            }
            set
            {
                OnmessageChanging(value);
                ReportPropertyChanging("message");
                _message = StructuralObject.SetValidValue(value, true, "message");
                ReportPropertyChanged("message");
                OnmessageChanged();
            }
        }
        private string _message;
        partial void OnmessageChanging(string value);
        partial void OnmessageChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> logDate
        {
            get
            {
                return _logDate;
            }
            set
            {
                OnlogDateChanging(value);
                ReportPropertyChanging("logDate");
                _logDate = StructuralObject.SetValidValue(value, "logDate");
                ReportPropertyChanged("logDate");
                OnlogDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _logDate;
        partial void OnlogDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnlogDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string stacktrace
        {
            get
            {
                return _stacktrace;
            }
            set
            {
                OnstacktraceChanging(value);
                ReportPropertyChanging("stacktrace");
                _stacktrace = StructuralObject.SetValidValue(value, true, "stacktrace");
                ReportPropertyChanged("stacktrace");
                OnstacktraceChanged();
            }
        }
        private string _stacktrace;
        partial void OnstacktraceChanging(string value);
        partial void OnstacktraceChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string exceptionMessage
        {
            get
            {
                return _exceptionMessage;
            }
            set
            {
                OnexceptionMessageChanging(value);
                ReportPropertyChanging("exceptionMessage");
                _exceptionMessage = StructuralObject.SetValidValue(value, true, "exceptionMessage");
                ReportPropertyChanged("exceptionMessage");
                OnexceptionMessageChanged();
            }
        }
        private string _exceptionMessage;
        partial void OnexceptionMessageChanging(string value);
        partial void OnexceptionMessageChanged();
    }
}
