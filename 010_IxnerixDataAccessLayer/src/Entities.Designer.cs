using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblBilling")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblBilling : EntityObject
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private string _pkId;
        private global::System.DateTime _validFromDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime validFromDate
        {
            get
            {
                return _validFromDate;
            }
            set
            {
                OnvalidFromDateChanging(value);
                ReportPropertyChanging("validFromDate");
                _validFromDate = StructuralObject.SetValidValue(value, "validFromDate");
                ReportPropertyChanged("validFromDate");
                OnvalidFromDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _lastBilledDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> lastBilledDate
        {
            get
            {
                return _lastBilledDate;
            }
            set
            {
                OnlastBilledDateChanging(value);
                ReportPropertyChanging("lastBilledDate");
                _lastBilledDate = StructuralObject.SetValidValue(value, "lastBilledDate");
                ReportPropertyChanged("lastBilledDate");
                OnlastBilledDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _lastBilledSMSDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> lastBilledSMSDate
        {
            get
            {
                return _lastBilledSMSDate;
            }
            set
            {
                OnlastBilledSMSDateChanging(value);
                ReportPropertyChanging("lastBilledSMSDate");
                _lastBilledSMSDate = StructuralObject.SetValidValue(value, "lastBilledSMSDate");
                ReportPropertyChanged("lastBilledSMSDate");
                OnlastBilledSMSDateChanged();
            }
        }
        private int _billingMonthInterval;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int billingMonthInterval
        {
            get
            {
                return _billingMonthInterval;
            }
            set
            {
                OnbillingMonthIntervalChanging(value);
                ReportPropertyChanging("billingMonthInterval");
                _billingMonthInterval = StructuralObject.SetValidValue(value, "billingMonthInterval");
                ReportPropertyChanged("billingMonthInterval");
                OnbillingMonthIntervalChanged();
            }
        }
        private decimal _billingAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal billingAmount
        {
            get
            {
                return _billingAmount;
            }
            set
            {
                OnbillingAmountChanging(value);
                ReportPropertyChanging("billingAmount");
                _billingAmount = StructuralObject.SetValidValue(value, "billingAmount");
                ReportPropertyChanged("billingAmount");
                OnbillingAmountChanged();
            }
        }
        private string _customerRefFirstName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string customerRefFirstName
        {
            get
            {
                return _customerRefFirstName;
            }
            set
            {
                OncustomerRefFirstNameChanging(value);
                ReportPropertyChanging("customerRefFirstName");
                _customerRefFirstName = StructuralObject.SetValidValue(value, false, "customerRefFirstName");
                ReportPropertyChanged("customerRefFirstName");
                OncustomerRefFirstNameChanged();
            }
        }
        private string _customerRefLastName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string customerRefLastName
        {
            get
            {
                return _customerRefLastName;
            }
            set
            {
                OncustomerRefLastNameChanging(value);
                ReportPropertyChanging("customerRefLastName");
                _customerRefLastName = StructuralObject.SetValidValue(value, false, "customerRefLastName");
                ReportPropertyChanged("customerRefLastName");
                OncustomerRefLastNameChanged();
            }
        }
        private string _companyName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string companyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                OncompanyNameChanging(value);
                ReportPropertyChanging("companyName");
                _companyName = StructuralObject.SetValidValue(value, false, "companyName");
                ReportPropertyChanged("companyName");
                OncompanyNameChanged();
            }
        }
        private string _companyLegalName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string companyLegalName
        {
            get
            {
                return _companyLegalName;
            }
            set
            {
                OncompanyLegalNameChanging(value);
                ReportPropertyChanging("companyLegalName");
                _companyLegalName = StructuralObject.SetValidValue(value, false, "companyLegalName");
                ReportPropertyChanged("companyLegalName");
                OncompanyLegalNameChanged();
            }
        }
        private string _orgNumber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string orgNumber
        {
            get
            {
                return _orgNumber;
            }
            set
            {
                OnorgNumberChanging(value);
                ReportPropertyChanging("orgNumber");
                _orgNumber = StructuralObject.SetValidValue(value, false, "orgNumber");
                ReportPropertyChanged("orgNumber");
                OnorgNumberChanged();
            }
        }
        private string _companyAdress1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string companyAdress1
        {
            get
            {
                return _companyAdress1;
            }
            set
            {
                OncompanyAdress1Changing(value);
                ReportPropertyChanging("companyAdress1");
                _companyAdress1 = StructuralObject.SetValidValue(value, false, "companyAdress1");
                ReportPropertyChanged("companyAdress1");
                OncompanyAdress1Changed();
            }
        }
        private string _companyAdress2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string companyAdress2
        {
            get
            {
                return _companyAdress2;
            }
            set
            {
                OncompanyAdress2Changing(value);
                ReportPropertyChanging("companyAdress2");
                _companyAdress2 = StructuralObject.SetValidValue(value, true, "companyAdress2");
                ReportPropertyChanged("companyAdress2");
                OncompanyAdress2Changed();
            }
        }
        private string _companyAdress3;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string companyAdress3
        {
            get
            {
                return _companyAdress3;
            }
            set
            {
                OncompanyAdress3Changing(value);
                ReportPropertyChanging("companyAdress3");
                _companyAdress3 = StructuralObject.SetValidValue(value, true, "companyAdress3");
                ReportPropertyChanged("companyAdress3");
                OncompanyAdress3Changed();
            }
        }
        private string _zipCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string zipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                OnzipCodeChanging(value);
                ReportPropertyChanging("zipCode");
                _zipCode = StructuralObject.SetValidValue(value, true, "zipCode");
                ReportPropertyChanged("zipCode");
                OnzipCodeChanged();
            }
        }
        private string _city;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string city
        {
            get
            {
                return _city;
            }
            set
            {
                OncityChanging(value);
                ReportPropertyChanging("city");
                _city = StructuralObject.SetValidValue(value, true, "city");
                ReportPropertyChanged("city");
                OncityChanged();
            }
        }
        private string _country;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string country
        {
            get
            {
                return _country;
            }
            set
            {
                OncountryChanging(value);
                ReportPropertyChanging("country");
                _country = StructuralObject.SetValidValue(value, true, "country");
                ReportPropertyChanged("country");
                OncountryChanged();
            }
        }
        private string _billingEmail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string billingEmail
        {
            get
            {
                return _billingEmail;
            }
            set
            {
                OnbillingEmailChanging(value);
                ReportPropertyChanging("billingEmail");
                _billingEmail = StructuralObject.SetValidValue(value, true, "billingEmail");
                ReportPropertyChanged("billingEmail");
                OnbillingEmailChanged();
            }
        }
        private bool _sendInvoiceByEmail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public bool sendInvoiceByEmail
        {
            get
            {
                return _sendInvoiceByEmail;
            }
            set
            {
                OnsendInvoiceByEmailChanging(value);
                ReportPropertyChanging("sendInvoiceByEmail");
                _sendInvoiceByEmail = StructuralObject.SetValidValue(value, "sendInvoiceByEmail");
                ReportPropertyChanged("sendInvoiceByEmail");
                OnsendInvoiceByEmailChanged();
            }
        }
        private string _customerIdentity;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string customerIdentity
        {
            get
            {
                return _customerIdentity;
            }
            set
            {
                OncustomerIdentityChanging(value);
                ReportPropertyChanging("customerIdentity");
                _customerIdentity = StructuralObject.SetValidValue(value, false, "customerIdentity");
                ReportPropertyChanged("customerIdentity");
                OncustomerIdentityChanged();
            }
        }
        private decimal _billingSMSAmount;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal billingSMSAmount
        {
            get
            {
                return _billingSMSAmount;
            }
            set
            {
                OnbillingSMSAmountChanging(value);
                ReportPropertyChanging("billingSMSAmount");
                _billingSMSAmount = StructuralObject.SetValidValue(value, "billingSMSAmount");
                ReportPropertyChanged("billingSMSAmount");
                OnbillingSMSAmountChanged();
            }
        }
        private string _customerRefCellPhone;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string customerRefCellPhone
        {
            get
            {
                return _customerRefCellPhone;
            }
            set
            {
                OncustomerRefCellPhoneChanging(value);
                ReportPropertyChanging("customerRefCellPhone");
                _customerRefCellPhone = StructuralObject.SetValidValue(value, true, "customerRefCellPhone");
                ReportPropertyChanged("customerRefCellPhone");
                OncustomerRefCellPhoneChanged();
            }
        }
        private int _companyVAT;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int companyVAT
        {
            get
            {
                return _companyVAT;
            }
            set
            {
                OncompanyVATChanging(value);
                ReportPropertyChanging("companyVAT");
                _companyVAT = StructuralObject.SetValidValue(value, "companyVAT");
                ReportPropertyChanged("companyVAT");
                OncompanyVATChanged();
            }
        }
    
        #endregion
    
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblBilling_tblBilling", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblBilling_tblBilling", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblBilling_tblBilling", "tblCompany").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblBilling_tblBilling", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblBilling_tblBilling", "tblCompany", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblBillingExtraCompanyMapping_tblBilling", "tblBillingExtraCompanyMapping")]
        public EntityCollection<tblBillingExtraCompanyMapping> tblBillingExtraCompanyMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblBillingExtraCompanyMapping>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblBilling", "tblBillingExtraCompanyMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblBillingExtraCompanyMapping>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblBilling", "tblBillingExtraCompanyMapping", value);
                }
            }
        }

        #endregion
        public string FkCompanyId
        {
            get
            {
                if (tblCompany != null)
                {
                    return tblCompany.pkId;
                }
                if (tblCompanyReference.EntityKey == null)
                {
                    return null;
                }
                return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        private List<string> _CompanyIDList = null;
        public List<string> CompanyIDList
        {
            get
            {
                if (_CompanyIDList == null)
                {
                    _CompanyIDList = new List<string>();
                    if (FkCompanyId != null)
                    {
                        _CompanyIDList.Add(FkCompanyId);
                    }
                    if (tblBillingExtraCompanyMapping != null && tblBillingExtraCompanyMapping.Count() > 0)
                    {
                        foreach (var item in tblBillingExtraCompanyMapping)
                        {
                            if (item.FkCompanyId != null)
                            {
                               _CompanyIDList.Add(item.FkCompanyId);
                            }
                        }
                    }
                }
                return _CompanyIDList;
            }
            set
            {
                _CompanyIDList = value;
            }
        }

        #region Factory Method
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public static tblBilling CreatetblBilling(string pkId, global::System.DateTime validFromDate, int billingMonthInterval, decimal billingAmount, string customerRefFirstName, string customerRefLastName, string companyName, string companyLegalName, string orgNumber, string companyAdress1, bool sendInvoiceByEmail, string customerIdentity, decimal billingSMSAmount, int companyVAT)
        {
            tblBilling tblBilling = new tblBilling();
            tblBilling.pkId = pkId;
            tblBilling.validFromDate = validFromDate;
            tblBilling.billingMonthInterval = billingMonthInterval;
            tblBilling.billingAmount = billingAmount;
            tblBilling.customerRefFirstName = customerRefFirstName;
            tblBilling.customerRefLastName = customerRefLastName;
            tblBilling.companyName = companyName;
            tblBilling.companyLegalName = companyLegalName;
            tblBilling.orgNumber = orgNumber;
            tblBilling.companyAdress1 = companyAdress1;
            tblBilling.sendInvoiceByEmail = sendInvoiceByEmail;
            tblBilling.customerIdentity = customerIdentity;
            tblBilling.billingSMSAmount = billingSMSAmount;
            tblBilling.companyVAT = companyVAT;
            return tblBilling;
        }

        #endregion

        #region Partial Methods

        partial void OnpkIdChanging(string value);
        partial void OnpkIdChanged();
        partial void OnvalidFromDateChanging(global::System.DateTime value);
        partial void OnvalidFromDateChanged();
        partial void OnlastBilledDateChanging(Nullable<global::System.DateTime> value);
        partial void OnlastBilledDateChanged();
        partial void OnlastBilledSMSDateChanging(Nullable<global::System.DateTime> value);
        partial void OnlastBilledSMSDateChanged();
        partial void OnbillingMonthIntervalChanging(int value);
        partial void OnbillingMonthIntervalChanged();
        partial void OnbillingAmountChanging(decimal value);
        partial void OnbillingAmountChanged();
        partial void OncustomerRefFirstNameChanging(string value);
        partial void OncustomerRefFirstNameChanged();
        partial void OncustomerRefLastNameChanging(string value);
        partial void OncustomerRefLastNameChanged();
        partial void OncompanyNameChanging(string value);
        partial void OncompanyNameChanged();
        partial void OncompanyLegalNameChanging(string value);
        partial void OncompanyLegalNameChanged();
        partial void OnorgNumberChanging(string value);
        partial void OnorgNumberChanged();
        partial void OncompanyAdress1Changing(string value);
        partial void OncompanyAdress1Changed();
        partial void OncompanyAdress2Changing(string value);
        partial void OncompanyAdress2Changed();
        partial void OncompanyAdress3Changing(string value);
        partial void OncompanyAdress3Changed();
        partial void OnzipCodeChanging(string value);
        partial void OnzipCodeChanged();
        partial void OncityChanging(string value);
        partial void OncityChanged();
        partial void OncountryChanging(string value);
        partial void OncountryChanged();
        partial void OnbillingEmailChanging(string value);
        partial void OnbillingEmailChanged();
        partial void OnsendInvoiceByEmailChanging(bool value);
        partial void OnsendInvoiceByEmailChanged();
        partial void OncustomerIdentityChanging(string value);
        partial void OncustomerIdentityChanged();
        partial void OnbillingSMSAmountChanging(decimal value);
        partial void OnbillingSMSAmountChanged();
        partial void OncustomerRefCellPhoneChanging(string value);
        partial void OncustomerRefCellPhoneChanged();
        partial void OncompanyVATChanging(int value);
        partial void OncompanyVATChanged();

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblBillingExtraCompanyMapping")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblBillingExtraCompanyMapping : EntityObject
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private string _pkId;
        private global::System.DateTime _addedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime addedDate
        {
            get
            {
                return _addedDate;
            }
            set
            {
                OnaddedDateChanging(value);
                ReportPropertyChanging("addedDate");
                _addedDate = StructuralObject.SetValidValue(value, "addedDate");
                ReportPropertyChanged("addedDate");
                OnaddedDateChanged();
            }
        }
        #endregion

        public string FkBillingId
        {
            get
            {
                if (tblBilling != null)
                {
                    return tblBilling.pkId;
                }
                if (tblBillingReference.EntityKey == null)
                {
                    return null;
                }
                return tblBillingReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        public string FkCompanyId
        {
            get
            {
                if (tblCompany != null)
                {
                    return tblCompany.pkId;
                }
                if (tblCompanyReference.EntityKey == null)
                {
                    return null;
                }
                return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblBillingExtraCompanyMapping_tblBilling", "tblBilling")]
        public tblBilling tblBilling
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblBilling>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblBilling", "tblBilling").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblBilling>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblBilling", "tblBilling").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblBilling> tblBillingReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblBilling>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblBilling", "tblBilling");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblBilling>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblBilling", "tblBilling", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblBillingExtraCompanyMapping_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblCompany", "tblCompany").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblBillingExtraCompanyMapping_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion

        #region Factory Method
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public static tblBillingExtraCompanyMapping CreatetblBillingExtraCompanyMapping(string pkId, global::System.DateTime addedDate)
        {
            tblBillingExtraCompanyMapping tblBillingExtraCompanyMapping = new tblBillingExtraCompanyMapping();
            tblBillingExtraCompanyMapping.pkId = pkId;
            tblBillingExtraCompanyMapping.addedDate = addedDate;
            return tblBillingExtraCompanyMapping;
        }

        #endregion

        #region Partial Methods

        partial void OnpkIdChanging(string value);
        partial void OnpkIdChanged();
        partial void OnaddedDateChanging(global::System.DateTime value);
        partial void OnaddedDateChanged();

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblBranch")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblBranch : EntityObject
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private int _pkId;
        private string _name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                OnnameChanging(value);
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
                OnnameChanged();
            }
        }
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyBranch_tblCompanyBranch", "tblCompanyBranch")]
        public EntityCollection<tblCompanyBranch> tblCompanyBranch
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompanyBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompanyBranch", "tblCompanyBranch");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompanyBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompanyBranch", "tblCompanyBranch", value);
                }
            }
        }

        #endregion
        #region Factory Method
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public static tblBranch CreatetblBranch(int pkId, string name)
        {
            tblBranch tblBranch = new tblBranch();
            tblBranch.pkId = pkId;
            tblBranch.name = name;
            return tblBranch;
        }
        #endregion

        #region Partial Methods

        partial void OnpkIdChanging(int value);
        partial void OnpkIdChanged();
        partial void OnnameChanging(string value);
        partial void OnnameChanged();

        #endregion
    }
    #endregion
    
}
