/*
 * Maps a company's contact-detail row onto an Entity Framework EntityObject. The row has an
 * integer key, required name, address, zip code, city, country and email, and two optional text
 * fields. Each setter wraps the write in change reports so the tracker records it. The string
 * setters pass a nullability flag, so a null value throws for required columns and is accepted for
 * optional ones. The owning company is reached through one relationship-managed reference rather
 * than a stored field.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    #region Entitets

    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanyInfo")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblCompanyInfo : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanyInfo object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="longname">Initial value of the longname property.</param>
        /// <param name="streetAddress">Initial value of the streetAddress property.</param>
        /// <param name="zipCode">Initial value of the zipCode property.</param>
        /// <param name="city">Initial value of the city property.</param>
        /// <param name="country">Initial value of the country property.</param>
        /// <param name="email">Initial value of the email property.</param>
        public static tblCompanyInfo CreatetblCompanyInfo(global::System.Int32 pkId, global::System.String longname, global::System.String streetAddress, global::System.Int32 zipCode, global::System.String city, global::System.String country, global::System.String email)
        {
            // The factory covers exactly the required members, so teleNumber and orgNumber are
            // left null.
            tblCompanyInfo tblcompanyinfo = new tblCompanyInfo();
            tblcompanyinfo.pkId = pkId;
            // The properties are assigned in order, so a null for any of the five required strings
            // throws at its own assignment and stops creation part-way.
            tblcompanyinfo.longname = longname;
            tblcompanyinfo.streetAddress = streetAddress;
            tblcompanyinfo.zipCode = zipCode;
            tblcompanyinfo.city = city;
            tblcompanyinfo.country = country;
            tblcompanyinfo.email = email;
            return tblcompanyinfo;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Key setter: it skips both reports when the value is unchanged.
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
        public global::System.String longname
        {
            get
            {
                return _longname;
            }
            set
            {
                ReportPropertyChanging("longname");
                // Passing false makes a null longname throw, while an empty string is stored as
                // given.
                _longname = StructuralObject.SetValidValue(value, false, "longname");
                ReportPropertyChanged("longname");
            }
        }
        private global::System.String _longname;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String streetAddress
        {
            get
            {
                return _streetAddress;
            }
            set
            {
                ReportPropertyChanging("streetAddress");
                _streetAddress = StructuralObject.SetValidValue(value, false, "streetAddress");
                ReportPropertyChanged("streetAddress");
            }
        }
        private global::System.String _streetAddress;
    
        /// <summary>
        /// zipCode is an Int32, so leading zeros are not kept: 01234 is stored as 1234, and letters
        /// cannot be held.
        /// </summary>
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
                // There is no range check, so zero or a negative number is stored unchanged.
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String teleNumber
        {
            get
            {
                return _teleNumber;
            }
            set
            {
                ReportPropertyChanging("teleNumber");
                // Passing true lets teleNumber be null, so null and an empty string are both
                // accepted and stay distinct.
                _teleNumber = StructuralObject.SetValidValue(value, true, "teleNumber");
                ReportPropertyChanged("teleNumber");
            }
        }
        private global::System.String _teleNumber;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String email
        {
            get
            {
                return _email;
            }
            set
            {
                ReportPropertyChanging("email");
                // Like the other required strings, email only rejects null; its content is not
                // checked here.
                _email = StructuralObject.SetValidValue(value, false, "email");
                ReportPropertyChanged("email");
            }
        }
        private global::System.String _email;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String orgNumber
        {
            get
            {
                return _orgNumber;
            }
            set
            {
                ReportPropertyChanging("orgNumber");
                // Like teleNumber, orgNumber accepts null and is not set by the factory.
                _orgNumber = StructuralObject.SetValidValue(value, true, "orgNumber");
                ReportPropertyChanged("orgNumber");
            }
        }
        private global::System.String _orgNumber;
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Left out of XML and SOAP serialization but kept for data-contract serialization through
        /// DataMember.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyInfo_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Reads through the EntityReference, so this property and tblCompanyReference
                // always return the same company.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompany").Value;
            }
            // Assigning a company changes the relationship, and assigning null removes it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompany").Value = value;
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
                // Returns the reference object, giving callers its Load, IsLoaded and EntityKey
                // members.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompany");
            }
            set
            {
                // A null value is ignored and the existing reference stays.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfo_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }
    #endregion
}
