/*
 * View model for one row of an invoice list. It keeps raw values next to string versions formatted
 * for display, a status flag derived from the due date and payment state, and the linked company
 * record. The date strings use the current culture's short date format.
 */
using System;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.BusinessObject.Invoice
{
    public class InvoiceListEntry
    {
        private DateTime _createdDate;
        public string invoiceId { get; set; }
        public string invoiceNumber { get; set; }
        public string billingId { get; set; }
        public string companyId { get; set; }
        public string companyName { get; set; }
        public string email { get; set; }
        public bool sendAsEmail { get; set; }
        public DateTime createdDate
        {
            get
            {
                // An unset date (MinValue) reads as the current time, which is then stored. The
                // first read fixes the value, and later reads return that same moment.
                if (_createdDate == DateTime.MinValue)
                {
                    _createdDate = DateTime.Now;
                }
                return _createdDate;
            }
            set
            {
                _createdDate = value;
            }
        }

        public string createdDateString
        {
            get { return createdDate.ToShortDateString(); }
        }

        public DateTime validFromDate { get; set; }

        public string validFromDateString
        {
            get { return validFromDate.ToShortDateString(); }
        }

        public DateTime validToDate { get; set; }

        public string validToDateString
        {
            get { return validToDate.ToShortDateString(); }
        }

        public DateTime paymentDate { get; set; }

        public string paymentDateString
        {
            get { return paymentDate.ToShortDateString(); }
        }

        /// <summary>
        /// Overdue wins over new. An unpaid invoice whose date is on or before now gives "warning"
        /// even when firstInvoice is set. Otherwise a first invoice gives "new", and anything else
        /// gives an empty string. An unset paymentDate is MinValue, so an unpaid entry without a
        /// date also reads as warning.
        /// </summary>
        public string paymentStatus
        {
            get
            {
                if (paymentDate <= DateTime.Now && !isPaid)
                {
                    return "warning";
                }
                if (firstInvoice)
                {
                    return "new";
                }
                return "";
            }
        }

        public decimal amount { get; set; }
        public string amountString
        {
            // N0 rounds to whole units with the culture's group separator. For example, 1234.6
            // shows as 1,235 under an English culture.
            get { return string.Format("{0:N0}", amount); }
        }

        public decimal amountWithVAT { get; set; }
        public string amountWithVATString
        {
            get { return string.Format("{0:N0}", amountWithVAT); }
        }

        public DateTime? remindDate { get; set; }
        public string remindDateString
        {
            get
            {
                // A missing reminder date gives an empty string rather than a date.
                if (remindDate != null)
                {
                    return remindDate.Value.ToShortDateString();
                }
                return "";
            }
        }

        public int remindNumber { get; set; }
        public string remindNumberString
        {
            get
            {
                // With no reminders the column shows a dash instead of 0.
                if (remindNumber == 0)
                {
                    return "-";
                }
                return remindNumber.ToString();
            }
        }

        public string remindPDFFileName { get; set; }

        public bool isPaid { get; set; }
        public bool isSent { get; set; }

        public bool firstInvoice { get; set; }

        public tblCompany Company { get; set; }

    }

}
