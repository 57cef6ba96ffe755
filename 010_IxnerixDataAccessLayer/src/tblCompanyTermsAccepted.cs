/*
 * Represents a tblCompanyTermsAccepted entity holding an acceptance entry: an integer id key, an
 * integer fkTermsConditionId, a string fkCompanyId, the acceptance time, and the user name, first
 * name and last name stored with it. The class has no navigation properties, so the linked company
 * and terms are reachable only through those raw key values and separate queries. Every property
 * is non-nullable. Setters run the same hook and ReportPropertyChanging/ReportPropertyChanged
 * sequence as the other entities, and only the id setter compares before writing.
 */
namespace Ixnerix.DataAccessLayer
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanyTermsAccepted")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class tblCompanyTermsAccepted : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanyTermsAccepted object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="fkTermsConditionId">Initial value of the fkTermsConditionId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="dateAccepted">Initial value of the dateAccepted property.</param>
        /// <param name="userNameAccepted">Initial value of the userNameAccepted property.</param>
        /// <param name="firstNameAccepted">Initial value of the firstNameAccepted property.</param>
        /// <param name="lastNameAccepted">Initial value of the lastNameAccepted property.</param>
        public static tblCompanyTermsAccepted CreatetblCompanyTermsAccepted(global::System.Int32 id, global::System.Int32 fkTermsConditionId, global::System.String fkCompanyId, global::System.DateTime dateAccepted, global::System.String userNameAccepted, global::System.String firstNameAccepted, global::System.String lastNameAccepted)
        {
            // Sets all seven properties, since every one is non-nullable. If any of the four
            // strings is null, SetValidValue throws and no entity is returned. An id of 0 equals
            // the field's default, so the id setter's guard skips its body and reports nothing.
            tblCompanyTermsAccepted tblCompanyTermsAccepted = new tblCompanyTermsAccepted();
            tblCompanyTermsAccepted.id = id;
            tblCompanyTermsAccepted.fkTermsConditionId = fkTermsConditionId;
            tblCompanyTermsAccepted.fkCompanyId = fkCompanyId;
            tblCompanyTermsAccepted.dateAccepted = dateAccepted;
            tblCompanyTermsAccepted.userNameAccepted = userNameAccepted;
            tblCompanyTermsAccepted.firstNameAccepted = firstNameAccepted;
            tblCompanyTermsAccepted.lastNameAccepted = lastNameAccepted;
            return tblCompanyTermsAccepted;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return _id;
            }
            set
            {
                // Unlike the other entities here, this key is named id rather than pkId. The guard
                // still makes re-assigning the current value a no-op, which avoids the tracker's
                // refusal to change the key of an attached entity.
                if (_id != value)
                {
                    OnidChanging(value);
                    ReportPropertyChanging("id");
                    // Int32 cannot be null, so SetValidValue returns the value unchanged.
                    _id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                    OnidChanged();
                }
            }
        }
        private global::System.Int32 _id;
        /// <summary>
        /// Partial hooks that run only when the id actually changes, because they sit inside the
        /// guard.
        /// </summary>
        partial void OnidChanging(global::System.Int32 value);
        partial void OnidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 fkTermsConditionId
        {
            get
            {
                return _fkTermsConditionId;
            }
            set
            {
                OnfkTermsConditionIdChanging(value);
                ReportPropertyChanging("fkTermsConditionId");
                // fkTermsConditionId is an integer while fkCompanyId is a string. With no
                // navigation property, nothing here checks that either value refers to an existing
                // entity.
                _fkTermsConditionId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "fkTermsConditionId");
                ReportPropertyChanged("fkTermsConditionId");
                OnfkTermsConditionIdChanged();
            }
        }
        private global::System.Int32 _fkTermsConditionId;
        partial void OnfkTermsConditionIdChanging(global::System.Int32 value);
        partial void OnfkTermsConditionIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                // A null company id throws a ConstraintException, because false is passed as the
                // nullability flag.
                _fkCompanyId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkCompanyId");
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime dateAccepted
        {
            get
            {
                return _dateAccepted;
            }
            set
            {
                OndateAcceptedChanging(value);
                ReportPropertyChanging("dateAccepted");
                // dateAccepted is stored as given, and nothing here fills it with the current
                // time. The caller must supply it, and an instance made with new holds
                // DateTime.MinValue until it is set.
                _dateAccepted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "dateAccepted");
                ReportPropertyChanged("dateAccepted");
                OndateAcceptedChanged();
            }
        }
        private global::System.DateTime _dateAccepted;
        partial void OndateAcceptedChanging(global::System.DateTime value);
        partial void OndateAcceptedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String userNameAccepted
        {
            get
            {
                return _userNameAccepted;
            }
            set
            {
                OnuserNameAcceptedChanging(value);
                ReportPropertyChanging("userNameAccepted");
                // userNameAccepted, firstNameAccepted and lastNameAccepted are held as plain text
                // rather than as a link to another entity, so they keep whatever values were
                // assigned here.
                _userNameAccepted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "userNameAccepted");
                ReportPropertyChanged("userNameAccepted");
                OnuserNameAcceptedChanged();
            }
        }
        private global::System.String _userNameAccepted;
        partial void OnuserNameAcceptedChanging(global::System.String value);
        partial void OnuserNameAcceptedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String firstNameAccepted
        {
            get
            {
                return _firstNameAccepted;
            }
            set
            {
                OnfirstNameAcceptedChanging(value);
                ReportPropertyChanging("firstNameAccepted");
                // Like userNameAccepted, a null firstNameAccepted throws before the field changes.
                _firstNameAccepted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "firstNameAccepted");
                ReportPropertyChanged("firstNameAccepted");
                OnfirstNameAcceptedChanged();
            }
        }
        private global::System.String _firstNameAccepted;
        partial void OnfirstNameAcceptedChanging(global::System.String value);
        partial void OnfirstNameAcceptedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String lastNameAccepted
        {
            get
            {
                return _lastNameAccepted;
            }
            set
            {
                OnlastNameAcceptedChanging(value);
                ReportPropertyChanging("lastNameAccepted");
                // lastNameAccepted also rejects null. Assigning it runs both hooks and both
                // reports even when the value is unchanged.
                _lastNameAccepted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "lastNameAccepted");
                ReportPropertyChanged("lastNameAccepted");
                OnlastNameAcceptedChanged();
            }
        }
        private global::System.String _lastNameAccepted;
        partial void OnlastNameAcceptedChanging(global::System.String value);
        partial void OnlastNameAcceptedChanged();

        #endregion
    }
}
