/*
 * Maps one user row to an Entity Framework EntityObject. Scalar properties cover the columns,
 * navigation properties cover the associations between a user and other entities, and hand-written
 * computed properties serve display and lookups. Each scalar setter passes the value through
 * StructuralObject.SetValidValue between ReportPropertyChanging and ReportPropertyChanged, so the
 * tracking context sees the write and can save it. Navigation properties keep no fields of their
 * own: every read and write goes through the RelationshipManager, keyed by an association name and
 * a target role. The computed properties at the end derive icon names, an active flag, a display
 * name and foreign key values from those members. They carry no DataMember attribute, so
 * DataContract serialization leaves them out.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using System.Xml.Serialization;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Entity for one staff member, mapped to "tblUsers" in IxnerixModel. Change tracking goes
    /// through ReportPropertyChanging/ReportPropertyChanged, so every mapped setter must keep that
    /// pair around the field write or the context will not see the change.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUsers")]
    public class tblUsers: EntityObject
    {
        /// <summary>
        /// Builds a detached instance and sets every scalar property whose mapping is
        /// IsNullable=false. It goes through the public setters, so the SetValidValue checks apply.
        /// A null userName or password throws ConstraintException. A null pkId does not throw,
        /// because the pkId setter skips assignments equal to the current value and the field
        /// already starts as null. The caller must still add the object to a context for it to be
        /// inserted.
        /// </summary>
        public static tblUsers CreatetblUsers(global::System.String pkId, global::System.String userName, global::System.String password, global::System.DateTime lastLogin, global::System.Int32 loginCount, global::System.Decimal workMinutesPerDay, global::System.Boolean hasFlex)
        {
            // The local variable has the same name as the class, so inside this method
            // tblUsers.pkId and the like refer to the new instance, not to static members.
            tblUsers tblUsers = new tblUsers();
            tblUsers.pkId = pkId;
            tblUsers.UserName = userName;
            tblUsers.Password = password;
            tblUsers.LastLogin = lastLogin;
            tblUsers.LoginCount = loginCount;
            tblUsers.workMinutesPerDay = workMinutesPerDay;
            tblUsers.HasFlex = hasFlex;
            // The returned object belongs to no context yet. All of its navigation collections are
            // empty and its references are null until related entities are set or the object is
            // attached.
            return tblUsers;
        }
        
        /// <summary>
        /// EntityKeyProperty=true makes pkId the entity key, so the object state manager identifies
        /// the tracked object by this string. IsNullable=false matches the false passed to
        /// SetValidValue in the setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Only a real change is reported; assigning the string already held skips both
                // notifications and the validation. Entity Framework rejects changes to a key
                // property once the entity is tracked by a context, so assigning a different key
                // to an attached user raises an exception from the change report instead of
                // updating the row.
                if (_pkId != value)
                {
                    // Must run before the field is written so the state manager can capture the
                    // original value, which it compares against when building the update.
                    this.ReportPropertyChanging("pkId");
                    // With isNullable false, SetValidValue throws ConstraintException for a null
                    // string instead of returning it. A non-null value comes back unchanged.
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    // Marks the property as modified on a tracked entity and raises
                    // PropertyChanged for any bound control.
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        /// <summary>
        /// Stays null on an object created with new until pkId is assigned; ToString shows that
        /// state as the word null.
        /// </summary>
        private string _pkId;
        
        /// <summary>
        /// Read by the switch statements in Ico, Sprite and IcoLevel. A null level falls through to
        /// their default branches.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> UserLevel
        {
            get
            {
                return _UserLevel;
            }
            set
            {
                // Unlike pkId, this setter has no equality check, so it reports a change on every
                // assignment, including one that repeats the current value.
                this.ReportPropertyChanging("UserLevel");
                // The value-type overload of SetValidValue performs no null check. A null level is
                // stored as it is, which the IsNullable=true mapping allows.
                _UserLevel = StructuralObject.SetValidValue(value, "UserLevel");
                this.ReportPropertyChanged("UserLevel");
            }
        }
        private Nullable<int> _UserLevel;
        
        /// <summary>
        /// Required column. The factory sets it, and a later null assignment is rejected by
        /// SetValidValue.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                this.ReportPropertyChanging("UserName");
                // If value is null, ReportPropertyChanging has already run when SetValidValue
                // throws, but the field keeps its old content and ReportPropertyChanged is never
                // reached.
                _UserName = StructuralObject.SetValidValue(value, false, "UserName");
                this.ReportPropertyChanged("UserName");
            }
        }
        private string _UserName;
        
        /// <summary>
        /// Same non-null rule as UserName: a null assignment throws ConstraintException and leaves
        /// the stored string unchanged.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                this.ReportPropertyChanging("Password");
                _Password = StructuralObject.SetValidValue(value, false, "Password");
                this.ReportPropertyChanged("Password");
            }
        }
        private string _Password;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                this.ReportPropertyChanging("FirstName");
                // isNullable true lets FirstName be cleared to null. FullName then contributes an
                // empty string for it.
                _FirstName = StructuralObject.SetValidValue(value, true, "FirstName");
                this.ReportPropertyChanged("FirstName");
            }
        }
        private string _FirstName;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                this.ReportPropertyChanging("LastName");
                // Nullable like FirstName. A null here leaves FullName ending with the separating
                // space.
                _LastName = StructuralObject.SetValidValue(value, true, "LastName");
                this.ReportPropertyChanged("LastName");
            }
        }
        private string _LastName;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Email
        {
            get
            {
                return _Email;
            }
            set
            {
                this.ReportPropertyChanging("Email");
                _Email = StructuralObject.SetValidValue(value, true, "Email");
                this.ReportPropertyChanged("Email");
            }
        }
        private string _Email;
        
        /// <summary>
        /// IsActive compares this date with today's date. A null value makes IsActive false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> ActiveToDate
        {
            get
            {
                return _ActiveToDate;
            }
            set
            {
                this.ReportPropertyChanging("ActiveToDate");
                // IsActive stores its result in _IsActive on first read. A new date assigned here
                // is reflected in IsActive only after _IsActive is set back to null.
                _ActiveToDate = StructuralObject.SetValidValue(value, "ActiveToDate");
                this.ReportPropertyChanged("ActiveToDate");
            }
        }
        private Nullable<global::System.DateTime> _ActiveToDate;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Comments
        {
            get
            {
                return _Comments;
            }
            set
            {
                this.ReportPropertyChanging("Comments");
                _Comments = StructuralObject.SetValidValue(value, true, "Comments");
                this.ReportPropertyChanged("Comments");
            }
        }
        private string _Comments;
        
        /// <summary>
        /// Non-nullable DateTime. On an instance made with new and never given a value, it holds
        /// DateTime.MinValue. CreatetblUsers always assigns it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime LastLogin
        {
            get
            {
                return _LastLogin;
            }
            set
            {
                this.ReportPropertyChanging("LastLogin");
                _LastLogin = StructuralObject.SetValidValue(value, "LastLogin");
                this.ReportPropertyChanged("LastLogin");
            }
        }
        private global::System.DateTime _LastLogin;
        
        /// <summary>
        /// No range check is made: any int, including zero or a negative number, is stored as
        /// given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 LoginCount
        {
            get
            {
                return _LoginCount;
            }
            set
            {
                this.ReportPropertyChanging("LoginCount");
                _LoginCount = StructuralObject.SetValidValue(value, "LoginCount");
                this.ReportPropertyChanged("LoginCount");
            }
        }
        private global::System.Int32 _LoginCount;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Decimal> AlternativeEmployersTax
        {
            get
            {
                return _AlternativeEmployersTax;
            }
            set
            {
                this.ReportPropertyChanging("AlternativeEmployersTax");
                _AlternativeEmployersTax = StructuralObject.SetValidValue(value, "AlternativeEmployersTax");
                this.ReportPropertyChanged("AlternativeEmployersTax");
            }
        }
        private Nullable<global::System.Decimal> _AlternativeEmployersTax;
        
        /// <summary>
        /// Free-form nullable string. The setter applies no format check, only the null permission.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string PersonalNumber
        {
            get
            {
                return _PersonalNumber;
            }
            set
            {
                this.ReportPropertyChanging("PersonalNumber");
                _PersonalNumber = StructuralObject.SetValidValue(value, true, "PersonalNumber");
                this.ReportPropertyChanged("PersonalNumber");
            }
        }
        private string _PersonalNumber;
        
        /// <summary>
        /// Required decimal set by the factory. The setter accepts any value, including zero or a
        /// negative amount, without checking it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal workMinutesPerDay
        {
            get
            {
                return _workMinutesPerDay;
            }
            set
            {
                this.ReportPropertyChanging("workMinutesPerDay");
                // SetValidValue for a non-nullable decimal returns the value unchanged; the call
                // only keeps this setter in the same pattern as the others.
                _workMinutesPerDay = StructuralObject.SetValidValue(value, "workMinutesPerDay");
                this.ReportPropertyChanged("workMinutesPerDay");
            }
        }
        private global::System.Decimal _workMinutesPerDay;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ExternalEmployeeNumber
        {
            get
            {
                return _ExternalEmployeeNumber;
            }
            set
            {
                this.ReportPropertyChanging("ExternalEmployeeNumber");
                _ExternalEmployeeNumber = StructuralObject.SetValidValue(value, true, "ExternalEmployeeNumber");
                this.ReportPropertyChanged("ExternalEmployeeNumber");
            }
        }
        private string _ExternalEmployeeNumber;
        
        /// <summary>
        /// Stored as Int16, so a caller with an int value must cast it explicitly, and values
        /// outside -32768 to 32767 cannot be represented.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int16> SallaryType
        {
            get
            {
                return _SallaryType;
            }
            set
            {
                this.ReportPropertyChanging("SallaryType");
                _SallaryType = StructuralObject.SetValidValue(value, "SallaryType");
                this.ReportPropertyChanged("SallaryType");
            }
        }
        private Nullable<global::System.Int16> _SallaryType;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                this.ReportPropertyChanging("PostalCode");
                _PostalCode = StructuralObject.SetValidValue(value, true, "PostalCode");
                this.ReportPropertyChanged("PostalCode");
            }
        }
        private string _PostalCode;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Adress
        {
            get
            {
                return _Adress;
            }
            set
            {
                this.ReportPropertyChanging("Adress");
                _Adress = StructuralObject.SetValidValue(value, true, "Adress");
                this.ReportPropertyChanged("Adress");
            }
        }
        private string _Adress;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                this.ReportPropertyChanging("City");
                _City = StructuralObject.SetValidValue(value, true, "City");
                this.ReportPropertyChanged("City");
            }
        }
        private string _City;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Area
        {
            get
            {
                return _Area;
            }
            set
            {
                this.ReportPropertyChanging("Area");
                _Area = StructuralObject.SetValidValue(value, true, "Area");
                this.ReportPropertyChanged("Area");
            }
        }
        private string _Area;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string TaxiNumber
        {
            get
            {
                return _TaxiNumber;
            }
            set
            {
                this.ReportPropertyChanging("TaxiNumber");
                _TaxiNumber = StructuralObject.SetValidValue(value, true, "TaxiNumber");
                this.ReportPropertyChanged("TaxiNumber");
            }
        }
        private string _TaxiNumber;
        
        /// <summary>
        /// Three states: null, true and false. A caller testing this flag must decide how to treat
        /// null, which is distinct from false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Boolean> canViewAllSchema
        {
            get
            {
                return _canViewAllSchema;
            }
            set
            {
                this.ReportPropertyChanging("canViewAllSchema");
                _canViewAllSchema = StructuralObject.SetValidValue(value, "canViewAllSchema");
                this.ReportPropertyChanged("canViewAllSchema");
            }
        }
        private Nullable<global::System.Boolean> _canViewAllSchema;
        
        /// <summary>
        /// Required flag set by the factory. It defaults to false on an instance made with new.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean HasFlex
        {
            get
            {
                return _HasFlex;
            }
            set
            {
                this.ReportPropertyChanging("HasFlex");
                _HasFlex = StructuralObject.SetValidValue(value, "HasFlex");
                this.ReportPropertyChanged("HasFlex");
            }
        }
        private global::System.Boolean _HasFlex;
        
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the collection out of XmlSerializer and SOAP output.
        /// DataMember keeps it in DataContract serialization, where IsReference=true on the class
        /// lets a cycle from an event back to this user be written as a reference.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEvent_tblUsers", "tblEvent")]
        public EntityCollection<tblEvent> tblEvent
        {
            get
            {
                // Returns the collection that the RelationshipManager holds for this association
                // and role, creating an empty one on first request. Its content is whatever the
                // context has loaded or the caller has added.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblUsers", "tblEvent");
            }
            set
            {
                // Assigning null is ignored rather than clearing the relationship. A non-null
                // collection is handed to the RelationshipManager through
                // InitializeRelatedCollection, which deserialization uses when it rebuilds the
                // object graph.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblUsers", "tblEvent", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUserSchemaRepeaterMapping")]
        public EntityCollection<tblUserSchemaRepeaterMapping> tblUserSchemaRepeaterMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUserSchemaRepeaterMapping>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUserSchemaRepeaterMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUserSchemaRepeaterMapping>("IxnerixModel.FK_tblUserSchemaRepeaterMapping_tblUsers", "tblUserSchemaRepeaterMapping", value);
                }
            }
        }
        
        /// <summary>
        /// CellPhone reads the first row of this collection. The order of rows here decides which
        /// phone number is shown.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsersExtended_tblUsers", "tblUsersExtended")]
        public EntityCollection<tblUsersExtended> tblUsersExtended
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsersExtended>("IxnerixModel.FK_tblUsersExtended_tblUsers", "tblUsersExtended");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsersExtended>("IxnerixModel.FK_tblUsersExtended_tblUsers", "tblUsersExtended", value);
                }
            }
        }
        
        /// <summary>
        /// Same target type and role name as tblEvent, but a different association,
        /// FK_tblEvent_tblUsers_createdBy. The association string, not the property name, decides
        /// which foreign key links an event, so the two collections can hold different events.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEvent_tblUsers_createdBy", "tblEvent")]
        public EntityCollection<tblEvent> tblEvent1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblUsers_createdBy", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblUsers_createdBy", "tblEvent", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsersExtendedHistory_tblUsers", "tblUsersExtendedHistory")]
        public EntityCollection<tblUsersExtendedHistory> tblUsersExtendedHistory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsersExtendedHistory>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsers", "tblUsersExtendedHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsersExtendedHistory>("IxnerixModel.FK_tblUsersExtendedHistory_tblUsers", "tblUsersExtendedHistory", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventTypeHistory_tblUsers", "tblEventTypeHistory")]
        public EntityCollection<tblEventTypeHistory> tblEventTypeHistory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventTypeHistory>("IxnerixModel.FK_tblEventTypeHistory_tblUsers", "tblEventTypeHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventTypeHistory>("IxnerixModel.FK_tblEventTypeHistory_tblUsers", "tblEventTypeHistory", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblRulesHistory_tblUsers", "tblRulesHistory")]
        public EntityCollection<tblRulesHistory> tblRulesHistory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRulesHistory>("IxnerixModel.FK_tblRulesHistory_tblUsers", "tblRulesHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRulesHistory>("IxnerixModel.FK_tblRulesHistory_tblUsers", "tblRulesHistory", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblRequestEventMapping_tblUsers", "tblRequestEventMapping")]
        public EntityCollection<tblRequestEventMapping> tblRequestEventMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblUsers", "tblRequestEventMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRequestEventMapping>("IxnerixModel.FK_tblRequestEventMapping_tblUsers", "tblRequestEventMapping", value);
                }
            }
        }
        
        /// <summary>
        /// The association name ends in 1. Renaming the property does not change which foreign key
        /// it follows; only this string does.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchema_tblUsers1", "tblSchema")]
        public EntityCollection<tblSchema> tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchema>("IxnerixModel.FK_tblSchema_tblUsers1", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchema>("IxnerixModel.FK_tblSchema_tblUsers1", "tblSchema", value);
                }
            }
        }
        
        /// <summary>
        /// Single-valued end. The getter returns the reference's Value, which is null when no
        /// company is linked or when the company has not been loaded.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsers_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblUsers_tblCompany", "tblCompany").Value;
            }
            // Assigning an entity links the user to that company, and the context saves the link
            // as the new foreign key. Assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblUsers_tblCompany", "tblCompany").Value = value;
            }
        }
        
        /// <summary>
        /// Exposes the EntityReference itself, whose EntityKey can name the company without loading
        /// it; FkCompanyId relies on this. Browsable(false) hides the property from designer
        /// property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblUsers_tblCompany", "tblCompany");
            }
            set
            {
                // A null assignment is ignored. A non-null reference is installed through
                // InitializeRelatedReference, as when a deserialized graph is rebuilt.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblUsers_tblCompany", "tblCompany", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsers_tblEmployeeGroup", "tblEmployeeGroup")]
        public tblEmployeeGroup tblEmployeeGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblUsers_tblEmployeeGroup", "tblEmployeeGroup").Value;
            }
            // Same behaviour as the tblCompany setter: null unlinks the group and an entity links
            // it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblUsers_tblEmployeeGroup", "tblEmployeeGroup").Value = value;
            }
        }
        
        /// <summary>
        /// FkEmployeeGroup reads the EntityKey of this reference when the group itself is not
        /// loaded.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblEmployeeGroup> tblEmployeeGroupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblUsers_tblEmployeeGroup", "tblEmployeeGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblUsers_tblEmployeeGroup", "tblEmployeeGroup", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUserJobWarnings_tblUsers", "tblUserJobWarnings")]
        public EntityCollection<tblUserJobWarnings> tblUserJobWarnings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUserJobWarnings>("IxnerixModel.FK_tblUserJobWarnings_tblUsers", "tblUserJobWarnings");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUserJobWarnings>("IxnerixModel.FK_tblUserJobWarnings_tblUsers", "tblUserJobWarnings", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEmployeeGroupUserAdmins_tblUsers", "tblEmployeeGroupUserAdmins")]
        public EntityCollection<tblEmployeeGroupUserAdmins> tblEmployeeGroupUserAdmins
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeGroupUserAdmins>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblUsers", "tblEmployeeGroupUserAdmins");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeGroupUserAdmins>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblUsers", "tblEmployeeGroupUserAdmins", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblStaffTime_tblUsers", "tblStaffTime")]
        public EntityCollection<tblStaffTime> tblStaffTime
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblUsers", "tblStaffTime");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblUsers", "tblStaffTime", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblUsers", "tblTimeReportEvent")]
        public EntityCollection<tblTimeReportEvent> tblTimeReportEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblUsers", "tblTimeReportEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblUsers", "tblTimeReportEvent", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEventPause_tblUsers", "tblTimeReportEventPause")]
        public EntityCollection<tblTimeReportEventPause> tblTimeReportEventPause
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEventPause>("IxnerixModel.FK_tblTimeReportEventPause_tblUsers", "tblTimeReportEventPause");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEventPause>("IxnerixModel.FK_tblTimeReportEventPause_tblUsers", "tblTimeReportEventPause", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportUserConfig_tblUsers", "tblTimeReportUserConfig")]
        public EntityCollection<tblTimeReportUserConfig> tblTimeReportUserConfig
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportUserConfig>("IxnerixModel.FK_tblTimeReportUserConfig_tblUsers", "tblTimeReportUserConfig");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportUserConfig>("IxnerixModel.FK_tblTimeReportUserConfig_tblUsers", "tblTimeReportUserConfig", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblObjectGroupUserAdmins_tblUsers", "tblObjectGroupUserAdmins")]
        public EntityCollection<tblObjectGroupUserAdmins> tblObjectGroupUserAdmins
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblObjectGroupUserAdmins>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblUsers", "tblObjectGroupUserAdmins");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblObjectGroupUserAdmins>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblUsers", "tblObjectGroupUserAdmins", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventUserMapping_tblUsers", "tblEventUserMapping")]
        public EntityCollection<tblEventUserMapping> tblEventUserMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblUsers", "tblEventUserMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblUsers", "tblEventUserMapping", value);
                }
            }
        }
        
        /// <summary>
        /// Third link from users to tblEventUserMapping, through
        /// FK_tblEventUserMapping_tblUsersAddedBy. It is separate from tblEventUserMapping and
        /// tblEventUserMapping2 because each follows its own foreign key.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventUserMapping_tblUsersAddedBy", "tblEventUserMapping")]
        public EntityCollection<tblEventUserMapping> tblEventUserMapping1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblUsersAddedBy", "tblEventUserMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblUsersAddedBy", "tblEventUserMapping", value);
                }
            }
        }
        
        /// <summary>
        /// Follows FK_tblEventUserMapping_tblUsersRemovedBy. A mapping row can appear here and in
        /// tblEventUserMapping for the same user when both foreign keys point at that user.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventUserMapping_tblUsersRemovedBy", "tblEventUserMapping")]
        public EntityCollection<tblEventUserMapping> tblEventUserMapping2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblUsersRemovedBy", "tblEventUserMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventUserMapping>("IxnerixModel.FK_tblEventUserMapping_tblUsersRemovedBy", "tblEventUserMapping", value);
                }
            }
        }
        
        /// <summary>
        /// Single reference to a union deal. FkUnionDealId reads its key from this property or from
        /// tblUnionDealReference.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsers_tblUnionDeal", "tblUnionDeal")]
        public tblUnionDeal tblUnionDeal
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUsers_tblUnionDeal", "tblUnionDeal").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUsers_tblUnionDeal", "tblUnionDeal").Value = value;
            }
        }
        
        /// <summary>
        /// The EntityKey of this reference lets FkUnionDealId return the deal id without loading
        /// the deal.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUnionDeal> tblUnionDealReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUsers_tblUnionDeal", "tblUnionDeal");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUsers_tblUnionDeal", "tblUnionDeal", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUserSchemaViewMapping_tblUsers", "tblUserSchemaViewMapping")]
        public EntityCollection<tblUserSchemaViewMapping> tblUserSchemaViewMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUserSchemaViewMapping>("IxnerixModel.FK_tblUserSchemaViewMapping_tblUsers", "tblUserSchemaViewMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUserSchemaViewMapping>("IxnerixModel.FK_tblUserSchemaViewMapping_tblUsers", "tblUserSchemaViewMapping", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsersTimebankHistory_tblUsers", "tblUsersTimebankHistory")]
        public EntityCollection<tblUsersTimebankHistory> tblUsersTimebankHistory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsersTimebankHistory>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsers", "tblUsersTimebankHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsersTimebankHistory>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsers", "tblUsersTimebankHistory", value);
                }
            }
        }
        
        /// <summary>
        /// Second collection of tblUsersTimebankHistory, tied through
        /// FK_tblUsersTimebankHistory_tblUsersCreatedBy instead of
        /// FK_tblUsersTimebankHistory_tblUsers.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsersTimebankHistory")]
        public EntityCollection<tblUsersTimebankHistory> tblUsersTimebankHistory1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsersTimebankHistory>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsersTimebankHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsersTimebankHistory>("IxnerixModel.FK_tblUsersTimebankHistory_tblUsersCreatedBy", "tblUsersTimebankHistory", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaUsers_tblUsers", "tblSchemaUsers")]
        public EntityCollection<tblSchemaUsers> tblSchemaUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUsers_tblUsers", "tblSchemaUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUsers_tblUsers", "tblSchemaUsers", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaMessage_tblUsers", "tblSchemaMessage")]
        public EntityCollection<tblSchemaMessage> tblSchemaMessage
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaMessage>("IxnerixModel.FK_tblSchemaMessage_tblUsers", "tblSchemaMessage");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaMessage>("IxnerixModel.FK_tblSchemaMessage_tblUsers", "tblSchemaMessage", value);
                }
            }
        }
        
        /// <summary>
        /// Second collection of tblSchemaMessage, linked through FK_tblSchemaMessage_tblUsers1. Its
        /// rows are independent of those in tblSchemaMessage.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaMessage_tblUsers1", "tblSchemaMessage")]
        public EntityCollection<tblSchemaMessage> tblSchemaMessage1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaMessage>("IxnerixModel.FK_tblSchemaMessage_tblUsers1", "tblSchemaMessage");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaMessage>("IxnerixModel.FK_tblSchemaMessage_tblUsers1", "tblSchemaMessage", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaUserOrder_tblUsers", "tblSchemaUserOrder")]
        public EntityCollection<tblSchemaUserOrder> tblSchemaUserOrder
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaUserOrder>("IxnerixModel.FK_tblSchemaUserOrder_tblUsers", "tblSchemaUserOrder");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaUserOrder>("IxnerixModel.FK_tblSchemaUserOrder_tblUsers", "tblSchemaUserOrder", value);
                }
            }
        }
        
        /// <summary>
        /// Both ends of the self-association FK_tblUsers_tblUsers are single references. This
        /// property follows the role named tblUsers1 and tblUsers2 follows the role named tblUsers,
        /// so the two read opposite directions of the same foreign key.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsers_tblUsers", "tblUsers1")]
        public tblUsers tblUsers1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers1").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers1").Value = value;
            }
        }
        
        /// <summary>
        /// Reference for the tblUsers1 role. Its EntityKey identifies the related user without
        /// loading that user.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsers1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers1", value);
                }
            }
        }
        
        /// <summary>
        /// Uses role tblUsers of the same association. Swapping the role strings between tblUsers1
        /// and tblUsers2 would reverse the direction each one reads.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsers_tblUsers", "tblUsers")]
        public tblUsers tblUsers2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsers2Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUsers_tblUsers", "tblUsers", value);
                }
            }
        }
        
        /// <summary>
        /// FlexSaldoId takes the pkId of the first row in this collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblFlexTime_tblUsers", "tblFlexTime")]
        public EntityCollection<tblFlexTime> tblFlexTime
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblFlexTime>("IxnerixModel.FK_tblFlexTime_tblUsers", "tblFlexTime");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblFlexTime>("IxnerixModel.FK_tblFlexTime_tblUsers", "tblFlexTime", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblFlexTimeHistory_tblUsers", "tblFlexTimeHistory")]
        public EntityCollection<tblFlexTimeHistory> tblFlexTimeHistory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblFlexTimeHistory>("IxnerixModel.FK_tblFlexTimeHistory_tblUsers", "tblFlexTimeHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblFlexTimeHistory>("IxnerixModel.FK_tblFlexTimeHistory_tblUsers", "tblFlexTimeHistory", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventClass_tblUsers", "tblEventClass")]
        public EntityCollection<tblEventClass> tblEventClass
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventClass>("IxnerixModel.FK_tblEventClass_tblUsers", "tblEventClass");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventClass>("IxnerixModel.FK_tblEventClass_tblUsers", "tblEventClass", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblEmployeeGroupSchemaViewMapping")]
        public EntityCollection<tblEmployeeGroupSchemaViewMapping> tblEmployeeGroupSchemaViewMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeGroupSchemaViewMapping>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblEmployeeGroupSchemaViewMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeGroupSchemaViewMapping>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblEmployeeGroupSchemaViewMapping", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblSchemaOwnerMapping_tblUsers", "tblSchemaOwnerMapping")]
        public EntityCollection<tblSchemaOwnerMapping> tblSchemaOwnerMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaOwnerMapping>("IxnerixModel.FK_tblSchemaOwnerMapping_tblUsers", "tblSchemaOwnerMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaOwnerMapping>("IxnerixModel.FK_tblSchemaOwnerMapping_tblUsers", "tblSchemaOwnerMapping", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblNeedEventQueue_tblUsers", "tblNeedEventQueue")]
        public EntityCollection<tblNeedEventQueue> tblNeedEventQueue
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblUsers", "tblNeedEventQueue");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblUsers", "tblNeedEventQueue", value);
                }
            }
        }
        
        /// <summary>
        /// Second tblNeedEventQueue collection, through FK_tblNeedEventQueue_tblUsers1. It is kept
        /// apart from tblNeedEventQueue by the association name.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblNeedEventQueue_tblUsers1", "tblNeedEventQueue")]
        public EntityCollection<tblNeedEventQueue> tblNeedEventQueue1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblUsers1", "tblNeedEventQueue");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblNeedEventQueue>("IxnerixModel.FK_tblNeedEventQueue_tblUsers1", "tblNeedEventQueue", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUserCompetence_tblUsers", "tblUserCompetence")]
        public EntityCollection<tblUserCompetence> tblUserCompetence
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUserCompetence>("IxnerixModel.FK_tblUserCompetence_tblUsers", "tblUserCompetence");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUserCompetence>("IxnerixModel.FK_tblUserCompetence_tblUsers", "tblUserCompetence", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAddon_tblUsers", "tblEventAddon")]
        public EntityCollection<tblEventAddon> tblEventAddon
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventAddon>("IxnerixModel.FK_tblEventAddon_tblUsers", "tblEventAddon");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventAddon>("IxnerixModel.FK_tblEventAddon_tblUsers", "tblEventAddon", value);
                }
            }
        }
        
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblUsersRefreshToken_tblUsers", "tblUsersRefreshToken")]
        public EntityCollection<tblUsersRefreshToken> tblUsersRefreshToken
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsersRefreshToken>("IxnerixModel.FK_tblUsersRefreshToken_tblUsers", "tblUsersRefreshToken");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsersRefreshToken>("IxnerixModel.FK_tblUsersRefreshToken_tblUsers", "tblUsersRefreshToken", value);
                }
            }
        }
        
        // used in winform for employee admin icon
        public string Ico
        {
            // The switch on a Nullable<int> matches a case only when UserLevel has exactly that
            // value. Null and every other level use the default branch.
            get
            {
                switch (UserLevel)
                {
                    case 100:
                        // IsActive is a bool, so concatenation uses bool.ToString and gives a
                        // capitalized word. An active level-100 user yields "user_True.png" and an
                        // inactive one yields "user_False.png".
                        return "user_" + this.IsActive + ".png";
                    case 400:
                        // Level 400 selects the boss_ prefix. For example, it gives
                        // "boss_False.png" when ActiveToDate is null or earlier than today.
                        return "boss_" + this.IsActive + ".png";
                    case 500:
                        return "admin_" + this.IsActive + ".png";
                    // Any level other than 100, 400 or 500, and a null level, produces the same
                    // name as level 100.
                    default:
                        return "user_" + this.IsActive + ".png";
                }
            }

        }

        /// <summary>
        /// Uses the same level-to-prefix choice as Ico but drops the extension. For example, level
        /// 500 with ActiveToDate of today or later gives "admin_True".
        /// </summary>
        public string Sprite
        {
            get
            {

                // Reads IsActive on every branch, which fills the _IsActive store on first use if
                // it is still null.
                switch (UserLevel)
                {
                    case 100:
                        return "user_" + this.IsActive;
                    case 400:
                        return "boss_" + this.IsActive;
                    case 500:
                        return "admin_" + this.IsActive;
                    default:
                        return "user_" + this.IsActive;
                }
            }
        }

        /// <summary>
        /// Ignores IsActive and ends every branch in lowercase "true.png", so the result depends
        /// only on UserLevel. For example, level 500 gives "admin_true.png" whatever ActiveToDate
        /// holds.
        /// </summary>
        public string IcoLevel
        {
            get
            {
                switch (UserLevel)
                {
                    case 100:
                        return "user_true.png";
                    case 400:
                        return "boss_true.png";
                    case 500:
                        return "admin_true.png";
                    default:
                        return "user_true.png";
                }
            }
        }
        
        /// <summary>
        /// Public store for IsActive, where null means not yet computed. It has no DataMember, so
        /// it is not serialized, and a deserialized copy computes the flag again on first read.
        /// </summary>
        public bool? _IsActive;
        /// <summary>
        /// Read-only: there is no setter, so the only way to change the result is to assign
        /// _IsActive directly.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // The flag is computed only on the first read. Later reads return the stored value
                // until something sets _IsActive back to null.
                if (_IsActive == null)
                {
                    // This is a lifted comparison of DateTime? with DateTime, so a null
                    // ActiveToDate gives false. DateTime.Today has no time part, so an
                    // ActiveToDate of today at 00:00 counts as active, while yesterday at 23:59
                    // does not.
                    _IsActive = (this.ActiveToDate >= DateTime.Today);
                }
                // Safe to unwrap because the branch above always assigns a bool before this line
                // when the store was null.
                return _IsActive.Value;
            }
            
        }

        // FN = Name
        public string FullName
        {
            get
            {
                // String concatenation treats null as empty. FirstName "A" and LastName "B" give
                // "A B", FirstName "A" with LastName null gives "A ", and both null give a single
                // space.
                return this.FirstName + " " + this.LastName;
            }
            // The empty setter accepts and discards any assignment. Writing FullName changes
            // neither FirstName nor LastName.
            set
            {
            }

        }

        /// <summary>
        /// Formats "Users id: " followed by the key. For example, pkId "42" gives "Users id: 42",
        /// and an unset pkId gives "Users id: null".
        /// </summary>
        public override string ToString()
        {
            if (this != null && this.pkId != null)
                return string.Format("Users id: {0}", this.pkId);
            else
                return string.Format("Users id: {0}", "null");
        }

        /// <summary>
        /// Returns the company key in two steps so the company need not be loaded. A loaded
        /// tblCompany supplies its pkId directly; otherwise the EntityKey held by
        /// tblCompanyReference supplies the value.
        /// </summary>
        public string FkCompanyId {
            get {
                if (this.tblCompany != null)
                    return this.tblCompany.pkId;
                // With no loaded company and no key on the reference, there is nothing to report,
                // and the property returns null.
                if (this.tblCompanyReference.EntityKey == null)
                    return null;
                // Takes the first member of the key and converts the boxed value with ToString,
                // matching the string type of the result.
                return this.tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // The empty setter discards assignments. The company link can be changed only through
            // tblCompany or tblCompanyReference.
            set { }
        }
        public string FkEmployeeGroup {
            get
            {
                // Same two-step lookup as FkCompanyId: a loaded group first, then the reference
                // key, otherwise null.
                if (this.tblEmployeeGroup != null)
                    return this.tblEmployeeGroup.pkId;
                if (this.tblEmployeeGroupReference.EntityKey == null)
                    return null;
                return this.tblEmployeeGroupReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // Assignments are discarded. Use tblEmployeeGroup to change the link.
            set { }
        }

        /// <summary>
        /// Same two-step lookup as FkCompanyId but typed int?, and with no setter, so assigning it
        /// does not compile.
        /// </summary>
        public int? FkUnionDealId {
            get
            {
                // Uses the loaded deal's pkId when the deal is present, skipping the key lookup.
                if (this.tblUnionDeal != null) 
                    return this.tblUnionDeal.pkId;
                if (this.tblUnionDealReference.EntityKey == null)
                    return null;
                // This is an unboxing cast, so the key value must be a boxed int; any other boxed
                // type throws InvalidCastException here.
                return (int)this.tblUnionDealReference.EntityKey.EntityKeyValues[0].Value;
            }
        }

        /// <summary>
        /// Reads only the first tblUsersExtended row. With no rows it returns an empty string
        /// rather than null, but a first row whose cellPhone is null still yields null.
        /// </summary>
        public string CellPhone
        {
            get
            {
                // Enumerates whatever the collection holds at the time of the call. An unpopulated
                // collection gives the empty-string result.
                var ex = tblUsersExtended.FirstOrDefault();
                return ex == null ? "" : ex.cellPhone;
            }
        }

        /// <summary>
        /// Returns the pkId of the first tblFlexTime row, or 0 when there is none: the ?. gives
        /// null for an empty collection, and ?? turns that null into 0.
        /// </summary>
        public int FlexSaldoId
        {
            get
            {

                // Any exception while reading the collection is caught. The property then returns
                // 0, the same value an empty collection gives.
                try
                {
                    return tblFlexTime.FirstOrDefault()?.pkId ?? 0;
                }
                catch (Exception ex)
                {
                    // Passes the result of Util.RetriveCurrentWebUser, this type's full name and
                    // the exception to DBErrorLog.Log before returning the fallback.
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                    return 0;
                }
            }
            
        }
      
    }
}
