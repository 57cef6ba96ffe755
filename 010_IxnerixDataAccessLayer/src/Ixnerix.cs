/*
 * Defines Entity Framework object-layer entity classes for the IxnerixModel: a
 * company-to-union-deal mapping, products, per-company product mappings, projects and project
 * activities. Each class derives from EntityObject and keeps its scalar values in private backing
 * fields. Every property write is bracketed by change reports to the change tracker, and related
 * entities are reached through the RelationshipManager by named associations. A static Create
 * method per class sets only the non-nullable properties and leaves the nullable ones at null.
 * tblProject and tblProjectActivity add hand-written properties that build display strings and
 * expose a related entity's key as text. When the related object is not in memory, these fall back
 * to the reference's EntityKey.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblPersonecObMap")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblPersonecObMap : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblPersonecObMap object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkUnionDealOBTypeId">Initial value of the fkUnionDealOBTypeId property.</param>
        /// <param name="personecCode">Initial value of the personecCode property.</param>
        public static tblPersonecObMap CreatetblPersonecObMap(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkUnionDealOBTypeId, global::System.String personecCode)
        {
            // The factory assigns the four non-nullable scalars through their property setters
            // rather than the backing fields, so each value goes through SetValidValue and raises
            // change notifications. A null fkCompanyId or personecCode is rejected there with an
            // exception instead of producing an entity with a missing required value.
            tblPersonecObMap tblPersonecObMap = new tblPersonecObMap();
            tblPersonecObMap.pkId = pkId;
            tblPersonecObMap.fkCompanyId = fkCompanyId;
            tblPersonecObMap.fkUnionDealOBTypeId = fkUnionDealOBTypeId;
            tblPersonecObMap.personecCode = personecCode;
            return tblPersonecObMap;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // The key setter does nothing when the value is unchanged. For example,
                // CreatetblPersonecObMap(0, ...) skips this block entirely, because a new object's
                // _pkId already holds the default 0, so no change is reported.
                if (_pkId != value)
                {
                    // The changing and changed reports bracket the field write, so the state
                    // manager is told before the old value is replaced and again after the new one
                    // is in place.
                    ReportPropertyChanging("pkId");
                    // For a non-nullable Int32 there is nothing to reject, so SetValidValue
                    // returns the value unchanged. The property name is passed only so an error
                    // can name the property.
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        /// <summary>
        /// This is the backing field for the key. Reads return it directly, while writes go through
        /// the property so the change tracker sees them.
        /// </summary>
        private global::System.Int32 _pkId;
        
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
                // Unlike the key, non-key setters have no equality check. They report changing and
                // changed on every assignment, even when the new value equals the old one.
                ReportPropertyChanging("fkCompanyId");
                // The false argument marks the string as non-nullable, matching IsNullable=false
                // in the attribute above. A null value throws inside SetValidValue, and the
                // backing field keeps its previous value.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkUnionDealOBTypeId
        {
            get
            {
                return _fkUnionDealOBTypeId;
            }
            set
            {
                ReportPropertyChanging("fkUnionDealOBTypeId");
                // This integer is an ordinary scalar that is set separately from the
                // tblUnionDealOBType navigation reference below. The shown setters do not copy a
                // value between the two.
                _fkUnionDealOBTypeId = StructuralObject.SetValidValue(value, "fkUnionDealOBTypeId");
                ReportPropertyChanged("fkUnionDealOBTypeId");
            }
        }
        private global::System.Int32 _fkUnionDealOBTypeId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String personecCode
        {
            get
            {
                return _personecCode;
            }
            set
            {
                ReportPropertyChanging("personecCode");
                // Like fkCompanyId, this is a required string: null is rejected, while an empty
                // string passes the nullability check.
                _personecCode = StructuralObject.SetValidValue(value, false, "personecCode");
                ReportPropertyChanged("personecCode");
            }
        }
        private global::System.String _personecCode;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecObMap_tblUnionDealOBType", "tblUnionDealOBType")]
        public tblUnionDealOBType tblUnionDealOBType
        {
            get
            {
                // The getter looks up the reference for the association
                // FK_tblPersonecObMap_tblUnionDealOBType and returns its Value. The result is null
                // when no related entity is attached to this object in memory.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblPersonecObMap_tblUnionDealOBType", "tblUnionDealOBType").Value;
            }
            // Writing Value on the reference links this mapping to the given entity. Assigning
            // null clears the link at this end.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblPersonecObMap_tblUnionDealOBType", "tblUnionDealOBType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUnionDealOBType> tblUnionDealOBTypeReference
        {
            get
            {
                // Returns the EntityReference object itself rather than the related entity. The
                // reference carries the related row's EntityKey, which is available even when the
                // entity has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblPersonecObMap_tblUnionDealOBType", "tblUnionDealOBType");
            }
            set
            {
                // A null assignment is silently ignored, so this setter can only install a
                // reference object and can never remove one. To clear the link, set the
                // tblUnionDealOBType property to null instead.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnionDealOBType>("IxnerixModel.FK_tblPersonecObMap_tblUnionDealOBType", "tblUnionDealOBType", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecObMap_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // This is the second association of the same shape, named
                // FK_tblPersonecObMap_tblCompany. It returns null when no company is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblPersonecObMap_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblPersonecObMap_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblPersonecObMap_tblCompany", "tblCompany");
            }
            set
            {
                // As with the other reference setter, a null value is ignored and a non-null one
                // is handed to InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblPersonecObMap_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblProduct")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblProduct : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblProduct object.
        /// </summary>
        /// <param name="pkId">Initial value of the PkId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="globalEnabled">Initial value of the GlobalEnabled property.</param>
        public static tblProduct CreatetblProduct(global::System.String pkId, global::System.String name, global::System.Boolean globalEnabled)
        {
            // The factory sets only the three non-nullable properties. Description stays null
            // because its attribute and its SetValidValue call both allow null.
            tblProduct tblProduct = new tblProduct();
            tblProduct.PkId = pkId;
            tblProduct.Name = name;
            tblProduct.GlobalEnabled = globalEnabled;
            return tblProduct;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PkId
        {
            get
            {
                return _PkId;
            }
            set
            {
                // The key is a string, and C# string != compares contents. Assigning an equal
                // string held in a different instance therefore skips the notifications.
                if (_PkId != value)
                {
                    ReportPropertyChanging("PkId");
                    // The false argument makes a null key throw, consistent with
                    // EntityKeyProperty=true and IsNullable=false.
                    _PkId = StructuralObject.SetValidValue(value, false, "PkId");
                    ReportPropertyChanged("PkId");
                }
            }
        }
        private global::System.String _PkId;
        
        /// <summary>
        /// No Metadata Documentation available.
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
                ReportPropertyChanging("Name");
                // Name is required: a null value throws, but an empty string is stored.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean GlobalEnabled
        {
            get
            {
                return _GlobalEnabled;
            }
            set
            {
                ReportPropertyChanging("GlobalEnabled");
                // A Boolean cannot be null, so SetValidValue stores it as given. This flag is
                // product-wide and is not combined here with any mapping's Enabled value.
                _GlobalEnabled = StructuralObject.SetValidValue(value, "GlobalEnabled");
                ReportPropertyChanged("GlobalEnabled");
            }
        }
        private global::System.Boolean _GlobalEnabled;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                // The true argument permits null, matching IsNullable=true, so clearing the
                // description stores null.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblProductMapping_tblProduct", "tblProductMapping")]
        public EntityCollection<tblProductMapping> tblProductMapping
        {
            get
            {
                // Returns the live EntityCollection of mappings for this product under
                // FK_tblProductMapping_tblProduct. It contains only the mappings loaded or added
                // in memory, not necessarily every row in the database.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblProductMapping>("IxnerixModel.FK_tblProductMapping_tblProduct", "tblProductMapping");
            }
            set
            {
                // A null collection is ignored. A non-null collection is passed to
                // InitializeRelatedCollection to become this end of the association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblProductMapping>("IxnerixModel.FK_tblProductMapping_tblProduct", "tblProductMapping", value);
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblProductMapping")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblProductMapping : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblProductMapping object.
        /// </summary>
        /// <param name="pkId">Initial value of the PkId property.</param>
        /// <param name="enabled">Initial value of the Enabled property.</param>
        public static tblProductMapping CreatetblProductMapping(global::System.Int32 pkId, global::System.Boolean enabled)
        {
            // The factory sets the integer key and the required Enabled flag. Company and product
            // links must be set afterwards through the navigation properties.
            tblProductMapping tblProductMapping = new tblProductMapping();
            tblProductMapping.PkId = pkId;
            tblProductMapping.Enabled = enabled;
            return tblProductMapping;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PkId
        {
            get
            {
                return _PkId;
            }
            set
            {
                // The same same-value guard as the other keys applies: assigning the current PkId
                // raises no change events.
                if (_PkId != value)
                {
                    ReportPropertyChanging("PkId");
                    _PkId = StructuralObject.SetValidValue(value, "PkId");
                    ReportPropertyChanged("PkId");
                }
            }
        }
        private global::System.Int32 _PkId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                ReportPropertyChanging("Enabled");
                // Enabled belongs to this one company-to-product mapping and is stored
                // independently of tblProduct.GlobalEnabled.
                _Enabled = StructuralObject.SetValidValue(value, "Enabled");
                ReportPropertyChanged("Enabled");
            }
        }
        private global::System.Boolean _Enabled;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblProductMapping_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Returns the company at the other end of FK_tblProductMapping_tblCompany, or null
                // if none is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblProductMapping_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblProductMapping_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                // This reference exposes the company's EntityKey, so the linked company can be
                // identified without loading it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblProductMapping_tblCompany", "tblCompany");
            }
            set
            {
                // Null is ignored here, the same as in every other reference setter in these
                // classes.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblProductMapping_tblCompany", "tblCompany", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblProductMapping_tblProduct", "tblProduct")]
        public tblProduct tblProduct
        {
            get
            {
                // This is the product end of FK_tblProductMapping_tblProduct, the same association
                // the product's tblProductMapping collection uses. Because both sides go through
                // the same association, setting one side also updates the other.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProduct>("IxnerixModel.FK_tblProductMapping_tblProduct", "tblProduct").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProduct>("IxnerixModel.FK_tblProductMapping_tblProduct", "tblProduct").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblProduct> tblProductReference
        {
            get
            {
                // Returns the EntityReference for the product association, which carries the
                // product's EntityKey when only the key is known.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProduct>("IxnerixModel.FK_tblProductMapping_tblProduct", "tblProduct");
            }
            set
            {
                // A null value leaves the existing product reference in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblProduct>("IxnerixModel.FK_tblProductMapping_tblProduct", "tblProduct", value);
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblProject")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblProject : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblProject object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="projectName">Initial value of the projectName property.</param>
        /// <param name="active">Initial value of the active property.</param>
        public static tblProject CreatetblProject(global::System.String pkId, global::System.String projectName, global::System.Boolean active)
        {
            // The factory fills the key, the name and the active flag. rate, description and
            // projectCode remain null until they are set.
            tblProject tblProject = new tblProject();
            tblProject.pkId = pkId;
            tblProject.projectName = projectName;
            tblProject.active = active;
            return tblProject;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // The string key is compared by content, so reassigning an equal pkId does not
                // report a change.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;
        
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
                ReportPropertyChanging("projectName");
                // projectName is required and feeds every display helper below. The fallback
                // branches of those helpers return it alone.
                _projectName = StructuralObject.SetValidValue(value, false, "projectName");
                ReportPropertyChanged("projectName");
            }
        }
        private global::System.String _projectName;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> rate
        {
            get
            {
                return _rate;
            }
            set
            {
                ReportPropertyChanging("rate");
                // A Nullable<decimal> is stored as given, including null. No range check is made
                // here.
                _rate = StructuralObject.SetValidValue(value, "rate");
                ReportPropertyChanged("rate");
            }
        }
        private Nullable<global::System.Decimal> _rate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String description
        {
            get
            {
                return _description;
            }
            set
            {
                ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }
        private global::System.String _description;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean active
        {
            get
            {
                return _active;
            }
            set
            {
                ReportPropertyChanging("active");
                // Being a non-nullable Boolean, active always holds true or false, starting from
                // the value passed to the factory.
                _active = StructuralObject.SetValidValue(value, "active");
                ReportPropertyChanged("active");
            }
        }
        private global::System.Boolean _active;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String projectCode
        {
            get
            {
                return _projectCode;
            }
            set
            {
                ReportPropertyChanging("projectCode");
                // projectCode may be null. In ProjectAndCustomerNameExtended a null code
                // concatenates as empty text rather than failing.
                _projectCode = StructuralObject.SetValidValue(value, true, "projectCode");
                ReportPropertyChanged("projectCode");
            }
        }
        private global::System.String _projectCode;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblProject_tblCustomer", "tblCustomer")]
        public tblCustomer tblCustomer
        {
            get
            {
                // Returns the customer linked through FK_tblProject_tblCustomer, or null when no
                // customer is attached in memory. The helper properties below depend on this
                // getter.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblProject_tblCustomer", "tblCustomer").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblProject_tblCustomer", "tblCustomer").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCustomer> tblCustomerReference
        {
            get
            {
                // FkCustomerId reads this reference's EntityKey when the customer object itself is
                // absent.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblProject_tblCustomer", "tblCustomer");
            }
            set
            {
                // A null reference value is ignored, so this setter cannot detach the customer.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCustomer>("IxnerixModel.FK_tblProject_tblCustomer", "tblCustomer", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblProjectActivity_tblProject", "tblProjectActivity")]
        public EntityCollection<tblProjectActivity> tblProjectActivity
        {
            get
            {
                // Returns the activities linked to this project through
                // FK_tblProjectActivity_tblProject. This is the same association that
                // tblProjectActivity.tblProject reads from the other end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblProjectActivity>("IxnerixModel.FK_tblProjectActivity_tblProject", "tblProjectActivity");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblProjectActivity>("IxnerixModel.FK_tblProjectActivity_tblProject", "tblProjectActivity", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblTimeReportEvent_tblProject", "tblTimeReportEvent")]
        public EntityCollection<tblTimeReportEvent> tblTimeReportEvent
        {
            get
            {
                // Returns the time report events linked directly to this project. These are
                // separate from the events reachable through each activity's own collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblProject", "tblTimeReportEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblProject", "tblTimeReportEvent", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblProject", "tblEventType")]
        public EntityCollection<tblEventType> tblEventType
        {
            get
            {
                // Returns the event types tied to this project through FK_tblEventType_tblProject.
                // As with the other collections, only the items in memory are included.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblProject", "tblEventType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblProject", "tblEventType", value);
                }
            }
        }

        #endregion
          /// <summary>
          /// Returns the linked customer's name. When tblCustomer is null, the resulting
          /// NullReferenceException is caught and an empty string is returned. The bare catch also
          /// turns any other exception raised while reading the reference into an empty string.
          /// </summary>
          public string CustomerName
        {
            get
            {
                try
                {
                    // If a customer is attached but its name is null, null is returned rather than
                    // an empty string, because no exception occurs.
                    return this.tblCustomer.customerName;
                }
                catch
                {
                    return "";
                }
            }
            
        }
        /// <summary>
        /// This works like CustomerName but yields the customer number, with the same empty-string
        /// fallback when no customer is reachable.
        /// </summary>
        public string CustomerNr
        {
            get
            {
                try
                {
                    // As with the name, a customer with a null number gives null here, not an
                    // empty string.
                    return this.tblCustomer.customerNr;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Builds the customer name followed by the project name, and falls back to the project
        /// name alone when the customer cannot be read.
        /// </summary>
        public string ProjectAndCustomerName
        {
            get
            {
                try
                {
                    // For example, customerName "Alpha" and projectName "Portal" give "Alpha
                    // Portal". A customer with a null name gives " Portal" with a leading space,
                    // because concatenation treats null as empty.
                    return this.tblCustomer.customerName + " " + projectName;
                }
                catch
                {
                    // When there is no customer, the result is just "Portal", with no separator.
                    return projectName;
                }
            }
        }

        public string ProjectAndCustomerNameExtended
        {
            get
            {
                try
                {
                    // For example, customerNr "100", customerName "Alpha", projectCode "P7" and
                    // projectName "Portal" give "100 Alpha - P7 Portal". With a null projectCode
                    // the result is "100 Alpha -  Portal", with two spaces before the name.
                    return this.tblCustomer.customerNr + " " + this.tblCustomer.customerName + " - " + projectCode + " " + projectName;
                }
                catch
                {
                    // The fallback drops the project code as well, so a project without a customer
                    // shows only its name, even if it has a code.
                    return projectName;
                }
            }
        }

        /// <summary>
        /// Exposes the customer's key as a string by reading the loaded customer first and the
        /// reference's key second. The setter only supplies a key when none exists yet.
        /// </summary>
        public string FkCustomerId
        {
            get
            {
                // A customer that is in memory wins. Its pkId is returned directly, whatever key
                // the reference might otherwise hold.
                if (this.tblCustomer != null)
                {
                    return this.tblCustomer.pkId;
                }
  
                // With no customer object and no EntityKey, there is no link at all, and the
                // property reports null.
                if (tblCustomerReference.EntityKey == null)
                {
                    return null;
                }

                // EntityKeyValues[0] reads the first key member, which for tblCustomer is the
                // single pkId column. ToString turns the boxed key value into text.
                return tblCustomerReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }

            set 
            {
                // The key is written only while the reference has none. Once a key exists, whether
                // set earlier or present from loading, further assignments are ignored without an
                // error.
                if (tblCustomerReference.EntityKey == null)
                {
                    // The entity set name "IxnerixEntities.tblCustomer" and key member "pkId" must
                    // match the container and key names for the key to resolve to a customer row.
                    tblCustomerReference.EntityKey = new EntityKey("IxnerixEntities.tblCustomer", "pkId", value);
                }
            }
        }
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblProjectActivity")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblProjectActivity : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblProjectActivity object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="activityName">Initial value of the activityName property.</param>
        /// <param name="active">Initial value of the active property.</param>
        public static tblProjectActivity CreatetblProjectActivity(global::System.String pkId, global::System.String activityName, global::System.Boolean active)
        {
            // The factory sets the key, the activity name and the active flag. activityCode,
            // description and rate start as null.
            tblProjectActivity tblProjectActivity = new tblProjectActivity();
            tblProjectActivity.pkId = pkId;
            tblProjectActivity.activityName = activityName;
            tblProjectActivity.active = active;
            return tblProjectActivity;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // The same content-based equality guard as the other string keys applies, so
                // reassigning the current key reports nothing.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;
        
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
                ReportPropertyChanging("activityName");
                // activityName is required, so a null value throws in SetValidValue and the
                // previous name stays.
                _activityName = StructuralObject.SetValidValue(value, false, "activityName");
                ReportPropertyChanged("activityName");
            }
        }
        private global::System.String _activityName;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String activityCode
        {
            get
            {
                return _activityCode;
            }
            set
            {
                ReportPropertyChanging("activityCode");
                // activityCode accepts null because of the true argument, matching
                // IsNullable=true.
                _activityCode = StructuralObject.SetValidValue(value, true, "activityCode");
                ReportPropertyChanged("activityCode");
            }
        }
        private global::System.String _activityCode;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String description
        {
            get
            {
                return _description;
            }
            set
            {
                ReportPropertyChanging("description");
                // The description is optional text: null is stored as given.
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }
        private global::System.String _description;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean active
        {
            get
            {
                return _active;
            }
            set
            {
                ReportPropertyChanging("active");
                // The active flag is non-nullable and is stored unchanged. Nothing here ties it to
                // the parent project's active flag.
                _active = StructuralObject.SetValidValue(value, "active");
                ReportPropertyChanged("active");
            }
        }
        private global::System.Boolean _active;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> rate
        {
            get
            {
                return _rate;
            }
            set
            {
                ReportPropertyChanging("rate");
                // This nullable rate is held per activity, independent of tblProject.rate. No code
                // in these classes derives one from the other.
                _rate = StructuralObject.SetValidValue(value, "rate");
                ReportPropertyChanged("rate");
            }
        }
        private Nullable<global::System.Decimal> _rate;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblProjectActivity_tblProject", "tblProject")]
        public tblProject tblProject
        {
            get
            {
                // Returns the parent project through FK_tblProjectActivity_tblProject, or null if
                // none is attached. FkProjectId reads this first.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblProjectActivity_tblProject", "tblProject").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblProjectActivity_tblProject", "tblProject").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblProject> tblProjectReference
        {
            get
            {
                // The reference's EntityKey is the fallback source for FkProjectId when the
                // project object is absent.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblProjectActivity_tblProject", "tblProject");
            }
            set
            {
                // Assigning null does nothing, so the project link cannot be removed through this
                // setter.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblProject>("IxnerixModel.FK_tblProjectActivity_tblProject", "tblProject", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblTimeReportEvent_tblProjectActivity", "tblTimeReportEvent")]
        public EntityCollection<tblTimeReportEvent> tblTimeReportEvent
        {
            get
            {
                // Returns the time report events linked to this activity through
                // FK_tblTimeReportEvent_tblProjectActivity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblProjectActivity", "tblTimeReportEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEvent_tblProjectActivity", "tblTimeReportEvent", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblProjectActivity", "tblEventType")]
        public EntityCollection<tblEventType> tblEventType
        {
            get
            {
                // Returns the event types linked to this activity through
                // FK_tblEventType_tblProjectActivity, limited to those in memory.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblProjectActivity", "tblEventType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblProjectActivity", "tblEventType", value);
                }
            }
        }

        #endregion
        /// <summary>
        /// Exposes the parent project's key as a string, using the same lookup order as
        /// tblProject.FkCustomerId.
        /// </summary>
        public string FkProjectId
        {
            get
            {
                // An attached project object takes priority, and its pkId is returned directly.
                if (this.tblProject != null)
                {
                    return this.tblProject.pkId;
                }

                // Null means the activity has neither a project object nor a project key.
                if (tblProjectReference.EntityKey == null)
                {
                    return null;
                }

                // Reads the first and only key member of the project key and converts it to text.
                return tblProjectReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }

            // Links the activity to the project by key, the link the getter reads.
            set 
            {
                // Unlike tblProject.FkCustomerId, this setter does not check for an existing key.
                // Each assignment replaces the reference's EntityKey with one built from the new
                // value, under the entity set "IxnerixEntities.tblProject" and key member "pkId".
                tblProjectReference.EntityKey = new EntityKey("IxnerixEntities.tblProject", "pkId", value);
            }
        }
    }
    #endregion

}
