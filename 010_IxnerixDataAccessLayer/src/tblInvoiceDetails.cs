/*
 * Defines the Entity Framework entity for one line of an invoice and computes that line's cost
 * without VAT, the VAT and the cost with VAT. The mapped properties store values through
 * SetValidValue between change notifications so that a tracking context sees every assignment.
 * Each line links back to one tblInvoice, whose totals add up the three computed costs across all
 * of its lines.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// IsReference = true preserves identity on the line-to-invoice back-reference so the cycle
    /// with tblInvoice can be serialized.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblInvoiceDetails")]
    public class tblInvoiceDetails : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblInvoiceDetails object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="rowNumber">Initial value of the rowNumber property.</param>
        /// <param name="unitCount">Initial value of the unitCount property.</param>
        /// <param name="description">Initial value of the description property.</param>
        /// <param name="unitCost">Initial value of the unitCost property.</param>
        /// <param name="moms">Initial value of the moms property.</param>
        public static tblInvoiceDetails CreatetblInvoiceDetails(global::System.String pkId, global::System.Int32 rowNumber, global::System.Int32 unitCount, global::System.String description, global::System.Decimal unitCost, global::System.Decimal moms)
        {
            // Every mapped column here is required, so all six are parameters. A null pkId or
            // description throws during initialization.
            return new tblInvoiceDetails()
            {
                pkId = pkId,
                rowNumber = rowNumber,
                unitCount = unitCount,
                description = description,
                unitCost = unitCost,
                moms = moms
            };
        }

        #endregion

        #region Primitive Properties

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
                // Assigning the same key again raises no notifications; other setters always
                // notify.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        private int _rowNumber;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int rowNumber
        {
            get
            {
                return _rowNumber;
            }
            set
            {
                ReportPropertyChanging("rowNumber");
                _rowNumber = StructuralObject.SetValidValue(value, "rowNumber");
                ReportPropertyChanged("rowNumber");
            }
        }

        private int _unitCount;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int unitCount
        {
            get
            {
                return _unitCount;
            }
            set
            {
                ReportPropertyChanging("unitCount");
                _unitCount = StructuralObject.SetValidValue(value, "unitCount");
                ReportPropertyChanged("unitCount");
            }
        }

        private string _description;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, false, "description");
                ReportPropertyChanged("description");
            }
        }

        private decimal _unitCost;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public decimal unitCost
        {
            get
            {
                return _unitCost;
            }
            set
            {
                ReportPropertyChanging("unitCost");
                _unitCost = StructuralObject.SetValidValue(value, "unitCost");
                ReportPropertyChanged("unitCost");
            }
        }

        /// <summary>
        /// A percentage rate, not a fraction: 25 means 25 %, because RowCostVAT divides it by 100.
        /// </summary>
        private decimal _moms;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public decimal moms
        {
            get
            {
                return _moms;
            }
            set
            {
                ReportPropertyChanging("moms");
                _moms = StructuralObject.SetValidValue(value, "moms");
                ReportPropertyChanged("moms");
            }
        }

        #endregion

        #region Navigation Properties
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblInvoiceDetails_tblInvoice", "tblInvoice")]
        public tblInvoice tblInvoice
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblInvoice>("IxnerixModel.FK_tblInvoiceDetails_tblInvoice", "tblInvoice").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblInvoice>("IxnerixModel.FK_tblInvoiceDetails_tblInvoice", "tblInvoice").Value = value;
            }
        }
        
        /// <summary>
        /// Exposes the underlying reference so its EntityKey is available without loading the
        /// invoice. A null assignment is ignored.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblInvoice> tblInvoiceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblInvoice>("IxnerixModel.FK_tblInvoiceDetails_tblInvoice", "tblInvoice");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblInvoice>("IxnerixModel.FK_tblInvoiceDetails_tblInvoice", "tblInvoice", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Net cost of the line; 80 × 3 gives 240. No sign check is made, so a negative count or
        /// price gives a negative row cost.
        /// </summary>
        public decimal RowCostExclVAT
        {
            get
            {
                // Kostnaden för artikeln, utan moms.
                return unitCost * unitCount;
            }
        }

        /// <summary>
        /// Built from RowCostVAT so that the gross amount and the VAT always agree; 240 + 60 gives
        /// 300.
        /// </summary>
        public decimal RowCostInclVAT
        {
            get
            {
                // Kostnaden för artikeln, inklusive moms
                return (unitCost * unitCount) + RowCostVAT;
            }
        }

        /// <summary>
        /// unitCost × unitCount × moms/100 in decimal arithmetic with no rounding. For 80, 3 and 25
        /// this is 240 × 0.25 = 60, while a rate of 0 gives 0.
        /// </summary>
        public decimal RowCostVAT
        {
            get
            {
                // Momspengarna för artikeln
                return unitCost * unitCount * (moms / 100);
            }
        }
    }
}
