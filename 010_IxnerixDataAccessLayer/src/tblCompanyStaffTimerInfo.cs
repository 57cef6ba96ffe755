/*
 * Represents a tblCompanyStaffTimerInfo entity that holds a company name, organization number and
 * four workplace text fields, together with five boolean flags and one optional integer offset. It
 * is keyed by a string pkId and tied to a tblCompany through
 * FK_tblCompanyStaffTimerInfo_tblCompany. Every scalar setter reports the change to the
 * ObjectContext through paired ReportPropertyChanging and ReportPropertyChanged calls wrapped in
 * partial hooks, and SetValidValue guards the non-nullable strings. Unlike the integer-keyed
 * entities beside it, this entity has a string key, so the equality guard on pkId compares text.
 * The tblCompany and tblCompanyReference pair reach the company through the relationship manager.
 */
using System;

namespace Ixnerix.DataAccessLayer
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanyStaffTimerInfo")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class tblCompanyStaffTimerInfo : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanyStaffTimerInfo object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="organizationNumber">Initial value of the organizationNumber property.</param>
        /// <param name="workplaceName">Initial value of the workplaceName property.</param>
        /// <param name="workplaceAddress">Initial value of the workplaceAddress property.</param>
        /// <param name="workplaceZipCode">Initial value of the workplaceZipCode property.</param>
        /// <param name="workplaceCity">Initial value of the workplaceCity property.</param>
        /// <param name="allowQuickLogin">Initial value of the allowQuickLogin property.</param>
        /// <param name="allowStaffTimerCreateEvents">Initial value of the allowStaffTimerCreateEvents property.</param>
        /// <param name="forceComments">Initial value of the forceComments property.</param>
        /// <param name="allowCreateNewUser">Initial value of the allowCreateNewUser property.</param>
        /// <param name="allowStaffTimerBreaks">Initial value of the allowStaffTimerBreaks property.</param>
        public static tblCompanyStaffTimerInfo CreatetblCompanyStaffTimerInfo(global::System.String pkId, global::System.String name, global::System.String organizationNumber, global::System.String workplaceName, global::System.String workplaceAddress, global::System.String workplaceZipCode, global::System.String workplaceCity, global::System.Boolean allowQuickLogin, global::System.Boolean allowStaffTimerCreateEvents, global::System.Boolean forceComments, global::System.Boolean allowCreateNewUser, global::System.Boolean allowStaffTimerBreaks)
        {
            // Creates a detached entity with every non-nullable property set. staffTimerTimeOffset
            // is the only property left out, so it starts as null. Because _pkId starts null,
            // passing null for pkId makes the key setter's guard false and skips SetValidValue, so
            // no exception is raised for it. A null name or workplace field, by contrast, throws a
            // ConstraintException.
            tblCompanyStaffTimerInfo tblCompanyStaffTimerInfo = new tblCompanyStaffTimerInfo();
            tblCompanyStaffTimerInfo.pkId = pkId;
            tblCompanyStaffTimerInfo.name = name;
            tblCompanyStaffTimerInfo.organizationNumber = organizationNumber;
            tblCompanyStaffTimerInfo.workplaceName = workplaceName;
            tblCompanyStaffTimerInfo.workplaceAddress = workplaceAddress;
            tblCompanyStaffTimerInfo.workplaceZipCode = workplaceZipCode;
            tblCompanyStaffTimerInfo.workplaceCity = workplaceCity;
            tblCompanyStaffTimerInfo.allowQuickLogin = allowQuickLogin;
            tblCompanyStaffTimerInfo.allowStaffTimerCreateEvents = allowStaffTimerCreateEvents;
            tblCompanyStaffTimerInfo.forceComments = forceComments;
            tblCompanyStaffTimerInfo.allowCreateNewUser = allowCreateNewUser;
            tblCompanyStaffTimerInfo.allowStaffTimerBreaks = allowStaffTimerBreaks;
            return tblCompanyStaffTimerInfo;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // The string != operator compares content, so assigning an equal string from
                // another instance counts as unchanged. This keeps a re-assignment of the current
                // key on a tracked entity from reaching ReportPropertyChanging, which refuses key
                // edits on tracked entities.
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    // Once the guard passes, the key must be non-null: false as the nullability
                    // flag turns a null into a ConstraintException.
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.String _pkId;
        /// <summary>
        /// Hooks for another part of this partial class. Because they sit inside the guard, the key
        /// hooks run only when the key actually differs, unlike the hooks of every other property.
        /// </summary>
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String name
        {
            get
            {
                return _name;
            }
            set
            {
                OnnameChanging(value);
                ReportPropertyChanging("name");
                // name, organizationNumber and the four workplace fields all reject null through
                // SetValidValue with false; none of them is trimmed, format-checked or
                // length-checked here.
                _name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
                OnnameChanged();
            }
        }
        private global::System.String _name;
        partial void OnnameChanging(global::System.String value);
        partial void OnnameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String organizationNumber
        {
            get
            {
                return _organizationNumber;
            }
            set
            {
                OnorganizationNumberChanging(value);
                ReportPropertyChanging("organizationNumber");
                // organizationNumber is held as a string, so leading zeros or separators in the
                // value are kept exactly as given.
                _organizationNumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "organizationNumber");
                ReportPropertyChanged("organizationNumber");
                OnorganizationNumberChanged();
            }
        }
        private global::System.String _organizationNumber;
        partial void OnorganizationNumberChanging(global::System.String value);
        partial void OnorganizationNumberChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String workplaceName
        {
            get
            {
                return _workplaceName;
            }
            set
            {
                OnworkplaceNameChanging(value);
                ReportPropertyChanging("workplaceName");
                // Non-key setters run the full sequence even for an unchanged value, so assigning
                // workplaceName to itself still goes through both hooks and both reports.
                _workplaceName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "workplaceName");
                ReportPropertyChanged("workplaceName");
                OnworkplaceNameChanged();
            }
        }
        private global::System.String _workplaceName;
        partial void OnworkplaceNameChanging(global::System.String value);
        partial void OnworkplaceNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String workplaceAddress
        {
            get
            {
                return _workplaceAddress;
            }
            set
            {
                OnworkplaceAddressChanging(value);
                ReportPropertyChanging("workplaceAddress");
                _workplaceAddress = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "workplaceAddress");
                ReportPropertyChanged("workplaceAddress");
                OnworkplaceAddressChanged();
            }
        }
        private global::System.String _workplaceAddress;
        partial void OnworkplaceAddressChanging(global::System.String value);
        partial void OnworkplaceAddressChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String workplaceZipCode
        {
            get
            {
                return _workplaceZipCode;
            }
            set
            {
                OnworkplaceZipCodeChanging(value);
                ReportPropertyChanging("workplaceZipCode");
                // workplaceZipCode is also plain text; no numeric parsing is applied, so leading
                // zeros are kept.
                _workplaceZipCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "workplaceZipCode");
                ReportPropertyChanged("workplaceZipCode");
                OnworkplaceZipCodeChanged();
            }
        }
        private global::System.String _workplaceZipCode;
        partial void OnworkplaceZipCodeChanging(global::System.String value);
        partial void OnworkplaceZipCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String workplaceCity
        {
            get
            {
                return _workplaceCity;
            }
            set
            {
                OnworkplaceCityChanging(value);
                ReportPropertyChanging("workplaceCity");
                _workplaceCity = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "workplaceCity");
                ReportPropertyChanged("workplaceCity");
                OnworkplaceCityChanged();
            }
        }
        private global::System.String _workplaceCity;
        partial void OnworkplaceCityChanging(global::System.String value);
        partial void OnworkplaceCityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> staffTimerTimeOffset
        {
            // staffTimerTimeOffset is nullable and is not a factory parameter, so new entities
            // hold null until it is assigned. Readers must handle null, for example with
            // GetValueOrDefault(), which yields 0.
            get
            {
                return _staffTimerTimeOffset;
            }
            set
            {
                OnstaffTimerTimeOffsetChanging(value);
                ReportPropertyChanging("staffTimerTimeOffset");
                _staffTimerTimeOffset = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "staffTimerTimeOffset");
                ReportPropertyChanged("staffTimerTimeOffset");
                OnstaffTimerTimeOffsetChanged();
            }
        }
        private Nullable<global::System.Int32> _staffTimerTimeOffset;
        partial void OnstaffTimerTimeOffsetChanging(Nullable<global::System.Int32> value);
        partial void OnstaffTimerTimeOffsetChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean allowQuickLogin
        {
            get
            {
                return _allowQuickLogin;
            }
            set
            {
                OnallowQuickLoginChanging(value);
                ReportPropertyChanging("allowQuickLogin");
                // The five boolean flags are non-nullable, so each holds true or false. An entity
                // created with new instead of the factory starts with all of them false.
                _allowQuickLogin = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "allowQuickLogin");
                ReportPropertyChanged("allowQuickLogin");
                OnallowQuickLoginChanged();
            }
        }
        private global::System.Boolean _allowQuickLogin;
        partial void OnallowQuickLoginChanging(global::System.Boolean value);
        partial void OnallowQuickLoginChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean allowStaffTimerCreateEvents
        {
            get
            {
                return _allowStaffTimerCreateEvents;
            }
            set
            {
                OnallowStaffTimerCreateEventsChanging(value);
                ReportPropertyChanging("allowStaffTimerCreateEvents");
                _allowStaffTimerCreateEvents = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "allowStaffTimerCreateEvents");
                ReportPropertyChanged("allowStaffTimerCreateEvents");
                OnallowStaffTimerCreateEventsChanged();
            }
        }
        private global::System.Boolean _allowStaffTimerCreateEvents;
        partial void OnallowStaffTimerCreateEventsChanging(global::System.Boolean value);
        partial void OnallowStaffTimerCreateEventsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean forceComments
        {
            get
            {
                return _forceComments;
            }
            set
            {
                OnforceCommentsChanging(value);
                ReportPropertyChanging("forceComments");
                // SetValidValue returns a Boolean unchanged, since a value type cannot be null.
                _forceComments = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "forceComments");
                ReportPropertyChanged("forceComments");
                OnforceCommentsChanged();
            }
        }
        private global::System.Boolean _forceComments;
        partial void OnforceCommentsChanging(global::System.Boolean value);
        partial void OnforceCommentsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean allowCreateNewUser
        {
            get
            {
                return _allowCreateNewUser;
            }
            set
            {
                OnallowCreateNewUserChanging(value);
                ReportPropertyChanging("allowCreateNewUser");
                // As with the other flags, setting allowCreateNewUser to its current value still
                // raises the change notifications, because there is no equality check.
                _allowCreateNewUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "allowCreateNewUser");
                ReportPropertyChanged("allowCreateNewUser");
                OnallowCreateNewUserChanged();
            }
        }
        private global::System.Boolean _allowCreateNewUser;
        partial void OnallowCreateNewUserChanging(global::System.Boolean value);
        partial void OnallowCreateNewUserChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean allowStaffTimerBreaks
        {
            get
            {
                return _allowStaffTimerBreaks;
            }
            set
            {
                OnallowStaffTimerBreaksChanging(value);
                ReportPropertyChanging("allowStaffTimerBreaks");
                _allowStaffTimerBreaks = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "allowStaffTimerBreaks");
                ReportPropertyChanged("allowStaffTimerBreaks");
                OnallowStaffTimerBreaksChanged();
            }
        }
        private global::System.Boolean _allowStaffTimerBreaks;
        partial void OnallowStaffTimerBreaksChanging(global::System.Boolean value);
        partial void OnallowStaffTimerBreaksChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompany")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompany tblCompany
        {
            get
            {
                // Reads the company through FK_tblCompanyStaffTimerInfo_tblCompany with role
                // tblCompany. Both names must match the model metadata, or GetRelatedReference
                // throws. Value is null when no related company has been loaded or attached for
                // this entity.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompany").Value;
            }
            // Assigning a company relates this entity to it, and null removes the relationship;
            // while the entity is attached, the context records the change.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompany> tblCompanyReference
        {
            get
            {
                // Returns the EntityReference itself, which provides Load and IsLoaded.
                // Browsable(false) keeps it out of design-time property grids, while DataMember
                // still includes it in data contract serialization.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompany");
            }
            set
            {
                // Null is ignored, so the existing reference survives. A non-null value goes to
                // InitializeRelatedReference, the route by which a deserialized reference joins
                // this entity's relationships.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanyStaffTimerInfo_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }
}
