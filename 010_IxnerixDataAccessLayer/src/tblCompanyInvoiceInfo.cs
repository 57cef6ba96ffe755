/*
 * Maps a company's invoicing row onto an Entity Framework EntityObject. The row has an integer
 * key, a required address, zip code, city, country and customer number, and an optional customer
 * reference. Each setter brackets its write with change reports to the tracker, and the string
 * setters throw when a required column receives null. The owning company is held by a
 * relationship-managed reference, which exposes both the entity and its EntityReference.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    #region Entitets
    
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanyInvoiceInfo")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblCompanyInvoiceInfo : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanyInvoiceInfo object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="address">Initial value of the address property.</param>
        /// <param name="zipCode">Initial value of the zipCode property.</param>
        /// <param name="city">Initial value of the city property.</param>
        /// <param name="country">Initial value of the country property.</param>
        /// <param name="customerNumber">Initial value of the customerNumber property.</param>
        public static tblCompanyInvoiceInfo CreatetblCompanyInvoiceInfo(global::System.Int32 pkId, global::System.String address, global::System.Int32 zipCode, global::System.String city, global::System.String country, global::System.Int32 customerNumber)
        {
            // The factory sets the six required members, so custReference stays null.
            tblCompanyInvoiceInfo tblcompanyinvoiceinfo = new tblCompanyInvoiceInfo();
            tblcompanyinvoiceinfo.pkId = pkId;
            // A null address, city or country throws at its own assignment, so creation stops at
            // the first null.
            tblcompanyinvoiceinfo.address = address;
            tblcompanyinvoiceinfo.zipCode = zipCode;
            tblcompanyinvoiceinfo.city = city;
            tblcompanyinvoiceinfo.country = country;
            tblcompanyinvoiceinfo.customerNumber = customerNumber;
            return tblcompanyinvoiceinfo;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Key setter: it compares first, so re-assigning the same id raises no change events.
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
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String address
        {
            get
            {
                return _address;
            }
            set
            {
                ReportPropertyChanging("address");
                // Passing false rejects null, while an empty string is accepted.
                _address = StructuralObject.SetValidValue(value, false, "address");
                ReportPropertyChanged("address");
            }
        }
        private global::System.String _address;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 zipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                // zipCode is an Int32, so leading zeros are not kept: 01234 becomes 1234.
                ReportPropertyChanging("zipCode");
                _zipCode = StructuralObject.SetValidValue(value, "zipCode");
                ReportPropertyChanged("zipCode");
            }
        }
        private global::System.Int32 _zipCode;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String city
        {
            get
            {
                return _city;
            }
            set
            {
                ReportPropertyChanging("city");
                _city = StructuralObject.SetValidValue(value, false, "city");
                ReportPropertyChanged("city");
            }
        }
        private global::System.String _city;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String country
        {
            get
            {
                return _country;
            }
            set
            {
                ReportPropertyChanging("country");
                _country = StructuralObject.SetValidValue(value, false, "country");
                ReportPropertyChanged("country");
            }
        }
        private global::System.String _country;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 customerNumber
        {
            get
            {
                return _customerNumber;
            }
            set
            {
                // customerNumber has no range or uniqueness check here, so zero and negative
                // values are stored unchanged.
                ReportPropertyChanging("customerNumber");
                _customerNumber = StructuralObject.SetValidValue(value, "customerNumber");
                ReportPropertyChanged("customerNumber");
            }
        }
        private global::System.Int32 _customerNumber;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String custReference
        {
            get
            {
                return _custReference;
            }
            set
            {
                ReportPropertyChanging("custReference");
                // Passing true lets custReference be null, which is also its value after the
                // factory.
                _custReference = StructuralObject.SetValidValue(value, true, "custReference");
                ReportPropertyChanged("custReference");
            }
        }
        private global::System.String _custReference;
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Excluded from XML and SOAP serialization but carried by data-contract serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyInvoiceInfo_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Reads through the EntityReference, so it always matches tblCompanyReference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompany").Value;
            }
            // Assigning a company changes the relationship, and assigning null removes it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No XmlDoc available for member 'tblCompanyReference'.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                // Returns the reference itself for Load, IsLoaded and EntityKey.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompany");
            }
            set
            {
                // A null value is ignored and the existing reference stays.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInvoiceInfo_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }

    #endregion
}
