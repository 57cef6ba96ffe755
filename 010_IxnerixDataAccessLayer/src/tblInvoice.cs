/*
 * Defines the Entity Framework entity for an invoice row and adds computed totals and extra fields
 * on top of the mapped columns. Each mapped property stores its value through
 * StructuralObject.SetValidValue between ReportPropertyChanging and ReportPropertyChanged, so a
 * tracking context sees every assignment. The invoice is linked to one tblCompany and to many
 * tblInvoiceDetails lines through the relationship manager. The total properties read the detail
 * lines and add up each line's own cost figures, so they only reflect the lines currently loaded
 * in the collection.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so the invoice,
    /// its detail lines and their back-references to this invoice can be serialized without looping
    /// forever on the cycle.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblInvoice")]
    public class tblInvoice : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblInvoice object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="invoiceNumber">Initial value of the invoiceNumber property.</param>
        /// <param name="customerRef">Initial value of the customerRef property.</param>
        /// <param name="ixnerixRef">Initial value of the ixnerixRef property.</param>
        /// <param name="invoiceDate">Initial value of the invoiceDate property.</param>
        /// <param name="payDate">Initial value of the payDate property.</param>
        /// <param name="customerNumber">Initial value of the customerNumber property.</param>
        /// <param name="companyName">Initial value of the companyName property.</param>
        /// <param name="legalName">Initial value of the legalName property.</param>
        /// <param name="isPaid">Initial value of the isPaid property.</param>
        /// <param name="isRegisteredForBookkeeping">Initial value of the isRegisteredForBookkeeping property.</param>
        /// <param name="isSent">Initial value of the isSent property.</param>
        /// <param name="validFrom">Initial value of the validFrom property.</param>
        /// <param name="validTo">Initial value of the validTo property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        /// <param name="remindNumber">Initial value of the remindNumber property.</param>
        public static tblInvoice CreatetblInvoice(global::System.String pkId, global::System.Int32 invoiceNumber, global::System.String customerRef, global::System.String ixnerixRef, global::System.DateTime invoiceDate, global::System.DateTime payDate, global::System.Int32 customerNumber, global::System.String companyName, global::System.String legalName, global::System.Boolean isPaid, global::System.Boolean isRegisteredForBookkeeping, global::System.Boolean isSent, global::System.DateTime validFrom, global::System.DateTime validTo, global::System.DateTime createdDate, global::System.Int32 remindNumber)
        {
            // Only the columns mapped as non-nullable are parameters; the address rows, city,
            // zipCode, emailAdress, pdfFileName and remindDate stay null. Each initializer goes
            // through the property setter, so a null passed for pkId, customerRef, ixnerixRef,
            // companyName or legalName throws right here rather than at save time.
            return new tblInvoice
            {
                pkId = pkId,
                invoiceNumber = invoiceNumber,
                customerRef = customerRef,
                ixnerixRef = ixnerixRef,
                invoiceDate = invoiceDate,
                payDate = payDate,
                customerNumber = customerNumber,
                companyName = companyName,
                legalName = legalName,
                isPaid = isPaid,
                isRegisteredForBookkeeping = isRegisteredForBookkeeping,
                isSent = isSent,
                validFrom = validFrom,
                validTo = validTo,
                createdDate = createdDate,
                remindNumber = remindNumber
            };
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// Holds the entity key value; the store key for this entity is this single string.
        /// </summary>
        private string _pkId;
        
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Unlike the other setters, the key setter skips the change notifications when the
                // same value is assigned again, so re-setting an identical key on a tracked entity
                // does not report a key change.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    // The false argument marks the value as non-nullable, so SetValidValue throws
                    // for null instead of storing it.
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        private int _invoiceNumber;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int invoiceNumber
        {
            get
            {
                return _invoiceNumber;
            }
            set
            {
                // There is no equality check here: assigning the current value still raises both
                // notifications, so a tracked invoice can be reported as modified without any real
                // change.
                ReportPropertyChanging("invoiceNumber");
                _invoiceNumber = StructuralObject.SetValidValue(value, "invoiceNumber");
                ReportPropertyChanged("invoiceNumber");
            }
        }

        private string _customerRef;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string customerRef
        {
            get
            {
                return _customerRef;
            }
            set
            {
                ReportPropertyChanging("customerRef");
                // The required string columns all pass false, so an empty string is accepted but
                // null is not.
                _customerRef = StructuralObject.SetValidValue(value, false, "customerRef");
                ReportPropertyChanged("customerRef");
            }
        }

        private string _ixnerixRef;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string ixnerixRef
        {
            get
            {
                return _ixnerixRef;
            }
            set
            {
                ReportPropertyChanging("ixnerixRef");
                _ixnerixRef = StructuralObject.SetValidValue(value, false, "ixnerixRef");
                ReportPropertyChanged("ixnerixRef");
            }
        }

        /// <summary>
        /// The value-type dates cannot be null, so an invoice built without setting them keeps
        /// DateTime's default value, which a database date column may not accept.
        /// </summary>
        private global::System.DateTime _invoiceDate;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime invoiceDate
        {
            get
            {
                return _invoiceDate;
            }
            set
            {
                ReportPropertyChanging("invoiceDate");
                _invoiceDate = StructuralObject.SetValidValue(value, "invoiceDate");
                ReportPropertyChanged("invoiceDate");
            }
        }

        private global::System.DateTime _payDate;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime payDate
        {
            get
            {
                return _payDate;
            }
            set
            {
                ReportPropertyChanging("payDate");
                _payDate = StructuralObject.SetValidValue(value, "payDate");
                ReportPropertyChanged("payDate");
            }
        }

        private int _customerNumber;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int customerNumber
        {
            get
            {
                return _customerNumber;
            }
            set
            {
                ReportPropertyChanging("customerNumber");
                _customerNumber = StructuralObject.SetValidValue(value, "customerNumber");
                ReportPropertyChanged("customerNumber");
            }
        }

        private string _companyName;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string companyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                ReportPropertyChanging("companyName");
                _companyName = StructuralObject.SetValidValue(value, false, "companyName");
                ReportPropertyChanged("companyName");
            }
        }

        /// <summary>
        /// The address rows, city, zipCode and emailAdress pass true to SetValidValue, so null is
        /// stored as a missing value and the factory never has to supply them.
        /// </summary>
        private string _adressRow1;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string adressRow1
        {
            get
            {
                return _adressRow1;
            }
            set
            {
                ReportPropertyChanging("adressRow1");
                _adressRow1 = StructuralObject.SetValidValue(value, true, "adressRow1");
                ReportPropertyChanged("adressRow1");
            }
        }

        private string _adressRow2;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string adressRow2
        {
            get
            {
                return _adressRow2;
            }
            set
            {
                ReportPropertyChanging("adressRow2");
                _adressRow2 = StructuralObject.SetValidValue(value, true, "adressRow2");
                ReportPropertyChanged("adressRow2");
            }
        }

        private string _adressRow3;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string adressRow3
        {
            get
            {
                return _adressRow3;
            }
            set
            {
                ReportPropertyChanging("adressRow3");
                _adressRow3 = StructuralObject.SetValidValue(value, true, "adressRow3");
                ReportPropertyChanged("adressRow3");
            }
        }

        private string _legalName;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string legalName
        {
            get
            {
                return _legalName;
            }
            set
            {
                ReportPropertyChanging("legalName");
                _legalName = StructuralObject.SetValidValue(value, false, "legalName");
                ReportPropertyChanged("legalName");
            }
        }

        private string _city;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string city
        {
            get
            {
                return _city;
            }
            set
            {
                ReportPropertyChanging("city");
                _city = StructuralObject.SetValidValue(value, true, "city");
                ReportPropertyChanged("city");
            }
        }

        private string _zipCode;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string zipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                ReportPropertyChanging("zipCode");
                _zipCode = StructuralObject.SetValidValue(value, true, "zipCode");
                ReportPropertyChanged("zipCode");
            }
        }

        private string _emailAdress;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string emailAdress
        {
            get
            {
                return _emailAdress;
            }
            set
            {
                ReportPropertyChanging("emailAdress");
                _emailAdress = StructuralObject.SetValidValue(value, true, "emailAdress");
                ReportPropertyChanged("emailAdress");
            }
        }

        /// <summary>
        /// The three status flags are independent booleans; nothing in this class changes one when
        /// another is set.
        /// </summary>
        private bool _isPaid;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool isPaid
        {
            get
            {
                return _isPaid;
            }
            set
            {
                ReportPropertyChanging("isPaid");
                _isPaid = StructuralObject.SetValidValue(value, "isPaid");
                ReportPropertyChanged("isPaid");
            }
        }

        private bool _isRegisteredForBookkeeping;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool isRegisteredForBookkeeping
        {
            get
            {
                return _isRegisteredForBookkeeping;
            }
            set
            {
                ReportPropertyChanging("isRegisteredForBookkeeping");
                _isRegisteredForBookkeeping = StructuralObject.SetValidValue(value, "isRegisteredForBookkeeping");
                ReportPropertyChanged("isRegisteredForBookkeeping");
            }
        }

        private bool _isSent;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool isSent
        {
            get
            {
                return _isSent;
            }
            set
            {
                ReportPropertyChanging("isSent");
                _isSent = StructuralObject.SetValidValue(value, "isSent");
                ReportPropertyChanged("isSent");
            }
        }

        private global::System.DateTime _validFrom;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime validFrom
        {
            get
            {
                return _validFrom;
            }
            set
            {
                ReportPropertyChanging("validFrom");
                _validFrom = StructuralObject.SetValidValue(value, "validFrom");
                ReportPropertyChanged("validFrom");
            }
        }

        private global::System.DateTime _validTo;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime validTo
        {
            get
            {
                return _validTo;
            }
            set
            {
                ReportPropertyChanging("validTo");
                _validTo = StructuralObject.SetValidValue(value, "validTo");
                ReportPropertyChanged("validTo");
            }
        }

        private global::System.DateTime _createdDate;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                ReportPropertyChanging("createdDate");
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
            }
        }

        /// <summary>
        /// Holds only a file name string; nothing here checks or opens the file.
        /// </summary>
        private string _pdfFileName;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string pdfFileName
        {
            get
            {
                return _pdfFileName;
            }
            set
            {
                ReportPropertyChanging("pdfFileName");
                _pdfFileName = StructuralObject.SetValidValue(value, true, "pdfFileName");
                ReportPropertyChanged("pdfFileName");
            }
        }

        /// <summary>
        /// Uses the Nullable overload of SetValidValue, so null means no reminder date. It is set
        /// separately from remindNumber, which is required and always has a value.
        /// </summary>
        private Nullable<global::System.DateTime> _remindDate;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> remindDate
        {
            get
            {
                return _remindDate;
            }
            set
            {
                ReportPropertyChanging("remindDate");
                _remindDate = StructuralObject.SetValidValue(value, "remindDate");
                ReportPropertyChanged("remindDate");
            }
        }

        private int _remindNumber;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int remindNumber
        {
            get
            {
                return _remindNumber;
            }
            set
            {
                ReportPropertyChanging("remindNumber");
                _remindNumber = StructuralObject.SetValidValue(value, "remindNumber");
                ReportPropertyChanged("remindNumber");
            }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Reads and writes the company through the relationship manager. The getter returns null
        /// when no company is attached or loaded, and assigning null removes the link. XmlIgnore
        /// and SoapIgnore keep the object graph out of XML and SOAP serialization, while DataMember
        /// still includes it in data contract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblInvoice_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblInvoice_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblInvoice_tblCompany", "tblCompany").Value = value;
            }
        }
        
        /// <summary>
        /// Exposes the underlying reference, whose EntityKey can be read even when the company
        /// object itself has not been loaded. The setter ignores null and otherwise hands the
        /// reference to InitializeRelatedReference, as a deserializer does when rebuilding the
        /// graph.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblInvoice_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblInvoice_tblCompany", "tblCompany", value);
                }
            }
        }
        
        /// <summary>
        /// Returns the live collection of detail lines for this invoice. For a tracked invoice the
        /// lines are present only if they were loaded or added, so the totals below can be zero
        /// even when lines exist in the store.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblInvoiceDetails_tblInvoice", "tblInvoiceDetails")]
        public EntityCollection<tblInvoiceDetails> tblInvoiceDetails
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblInvoiceDetails>("IxnerixModel.FK_tblInvoiceDetails_tblInvoice", "tblInvoiceDetails");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblInvoiceDetails>("IxnerixModel.FK_tblInvoiceDetails_tblInvoice", "tblInvoiceDetails", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Adds RowCostExclVAT over every line. For lines of 2 × 100 and 1 × 50 the result is 250.
        /// No rounding is applied, so the result keeps full decimal precision.
        /// </summary>
        public decimal TotalAmountExclVAT
        {
            get
            {
                // Räkna ut summan för artiklarna, summan ska svara för _innan_ moms.
                if (tblInvoiceDetails != null)
                    return tblInvoiceDetails.Sum(e => e.RowCostExclVAT);

                // Reached only when the collection is null. An empty collection already gives zero
                // through Sum, because summing an empty decimal sequence returns 0.
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Adds each line's RowCostInclVAT rather than adding VAT to the net total, so every line
        /// keeps its own VAT rate. For a 200 line at 25 and a 100 line at 12, the result is 250 +
        /// 112 = 362.
        /// </summary>
        public decimal TotalAmountInclVAT
        {
            get
            {
                // Räkna ut summan för artiklarna, summan ska svara för _inklusive_ moms.
                if (tblInvoiceDetails != null)
                    return tblInvoiceDetails.Sum(e => e.RowCostInclVAT);

                return decimal.Zero;
            }
        }

        /// <summary>
        /// The per-line VAT summed. With the lines above it is 50 + 12 = 62, which equals
        /// TotalAmountInclVAT minus TotalAmountExclVAT.
        /// </summary>
        public decimal TotalAmountVAT
        {
            get
            {
                // De totala momspengarna för fakturan.
                if (tblInvoiceDetails != null)
                    return tblInvoiceDetails.Sum(e => e.RowCostVAT);

                return decimal.Zero;
            }
        }

        /// <summary>
        /// Gives the company's key whether or not the company object is loaded. This property, the
        /// three totals and the fields below carry no mapping or DataMember attribute, so they are
        /// neither stored nor sent through data contract serialization.
        /// </summary>
        public string FkCompanyId
        {
            get
            {
                // When the company object is present, its pkId is used directly.
                if (tblCompany != null)
                    return tblCompany.pkId;

                // Otherwise the key is read from the reference's EntityKey, and the first key
                // value is the company's single key member. The result is null when no company is
                // linked at all.
                return (tblCompanyReference.EntityKey == null) ? null : tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // Assignments are discarded; the value always comes from the relationship.
            set { /* Ignore */ }
        }

        /// <summary>
        /// Plain field-backed value that is not mapped to a column and does not raise change
        /// notifications.
        /// </summary>
        private string _BillingId;
        public string BillingId
        {
            get { return _BillingId; }
            set { _BillingId = value; }
        }

        /// <summary>
        /// Plain unmapped flag with no change tracking; it defaults to false.
        /// </summary>
        private bool _isForCredit;
        public bool IsForCredit
        {
            get { return _isForCredit; }
            set { _isForCredit = value; }
        }

        /// <summary>
        /// Nullable so that "no invoice number given" can be told apart from zero. It is not mapped
        /// and is set independently of IsForCredit.
        /// </summary>
        private int? _nrOfInvoiceToCredit;
        public int? NrOfInvoiceToCredit
        {
            get { return _nrOfInvoiceToCredit; }
            set { _nrOfInvoiceToCredit = value; }
        }
    }
}
