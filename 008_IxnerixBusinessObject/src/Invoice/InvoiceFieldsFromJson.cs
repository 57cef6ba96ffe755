/*
 * Holds two shapes of invoice content. InvoiceFieldsFromJson and InvRow carry strings already
 * formatted for drawing, and InvoicePDFBuilder fills and draws them. InvoiceDetails and InvoiceRow
 * carry typed values, and their VAT, totals and row sums are computed each time they are read.
 */
using System;
using System.Collections.Generic;

namespace Ixnerix.BusinessObject.Invoice
{
    /// <summary>
    /// Representerar den "kompleta" informationen som skrivs i fakturan.
    /// </summary>
    public class InvoiceFieldsFromJson
    {
        public string CustomerName;
        public string CustomerAdressRow1;
        public string CustomerAdressRow2;
        public string CustomerAdressRow3;
        public string CustomerAdressRow4;

        public string InvoiceNumber;
        public string CustomerNumber;
        public string CustomerRef;
        public string ResursbokningRef;

        /// <summary>
        /// The builder places rows by each row's rowNumber, not by list position.
        /// </summary>
        public List<InvRow> InvoiceRow;

        public string DateCreated;
        public string DateExpirationDate;
        public string ValidFromDate;
        public string ValidToDate;

        public string SumExclVAT;
        public string VAT;
        public string SumInclVAT;
    }

    public class InvRow
    {
        /// <summary>
        /// The builder compares this with the exact string "0" to decide whether a row from number
        /// 9 on is description only.
        /// </summary>
        public string amount;
        public string descr;
        public string unitcost;
        public string totalcost;
        /// <summary>
        /// Picks the vertical slot on the page through the InvoiceCoordinates row formula.
        /// </summary>
        public int rowNumber;
    }

    /// <summary>
    /// Representerar hela fakturan
    /// </summary>
    public class InvoiceDetails
    {
        public string CustomerName;
        public string CustomerAdressRow1;
        public string CustomerAdressRow2;
        public string CustomerAdressRow3;
        public string CustomerAdressRow4;

        public string InvoiceIdentification;
        public string CustomerIdentification;
        public string CustomerRef;
        public string ResursbokningRef;

        public List<InvoiceRow> InvoiceRows;

        public DateTime DateCreated;
        public DateTime DateExpirationDate;

        public decimal SumExclVAT;

        public decimal VATPercent;

        private decimal _VAT;
        /// <summary>
        /// Recomputed on every read from SumExclVAT and VATPercent, where VATPercent is given as a
        /// percentage: 1000 at 25 gives 250. The backing field only keeps the last result.
        /// </summary>
        public decimal VAT
        {
            get
            {
                _VAT = (SumExclVAT * (VATPercent / 100));
                return _VAT; ;
            }
        }

        private decimal _SumInclVAT;
        /// <summary>
        /// Also recomputed on each read, so 1000 excluding VAT with 250 VAT gives 1250.
        /// </summary>
        public decimal SumInclVAT
        {
            get
            {
                _SumInclVAT = (SumExclVAT + VAT);
                return _SumInclVAT;
            }
        }

    }

    public class InvoiceRow
    {
        public int amount;
        public string description;
        public decimal unitCost;

        /// <summary>
        /// Derived on read: amount 3 at unitCost 99.50 gives 298.50. The int is promoted to
        /// decimal.
        /// </summary>
        public decimal rowSum
        {
            get { return amount * unitCost; }
        }
    }
}
