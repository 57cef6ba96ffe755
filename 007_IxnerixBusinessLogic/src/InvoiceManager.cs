/*
 * Creates invoices from billing records, works out their periods and detail rows, and also lists
 * and deletes stored invoices. A single shared manager ties together InvoiceDB for storage,
 * BillingManager for the billing dates and InvoicePDFSave for the PDF files. Creating an invoice
 * runs these steps in order: build the header, insert it to get its id, build and insert the
 * detail rows, reload it, render the PDF, save the file path, then move the billing's last-billed
 * dates forward. Results come back as status strings, and "ok" means every step succeeded.
 * Deletion is only allowed for the newest unsent invoice, and it moves the billing dates back.
 */
using Ixnerix.BusinessObject;
using Ixnerix.BusinessObject.Invoice;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// Invoice workflows over the data layer, reached through Instance; it keeps no state apart
    /// from the singleton itself.
    /// </summary>
    public class InvoiceManager
    {
        /// <summary>
        /// The instance is created eagerly when the type is initialised, and the private
        /// constructor below stops any other instance from being made.
        /// </summary>
        private static InvoiceManager _instance = new InvoiceManager();
        private InvoiceManager() { }

        public static InvoiceManager Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Same as the three-argument overload with SMS rows left out, so the SMS last-billed date
        /// is not touched.
        /// </summary>
        public string CreateInvoiceFromBilling(tblBilling billing, ref string pkId)
        {
            return this.CreateInvoiceFromBilling(billing, ref pkId, false);
        }

        /// <summary>
        /// Each check stops at the first failure and returns a message naming the step that failed.
        /// Steps that already succeeded are not undone here, so a failure after the header insert
        /// leaves a header-only invoice whose id is in pkId. A failed PDF still counts as billed,
        /// because the last billing date is updated on that branch too.
        /// </summary>
        public string CreateInvoiceFromBilling(tblBilling billing, ref string pkId, bool includeSMS)
        {
            tblInvoice invoice = null;



            if (billing != null)
            {
                invoice = this.BuildInvoiceFromBilling(billing);

                if (invoice != null)
                {
                    var BillingMng = BillingManager.Instance;

                    // Checked before anything is written, so a name clash ends the call with no
                    // database changes made by this method.
                    if (new InvoicePDFSave().CheckIfPDFExist(invoice))
                        return "PDF finns redan med samma namn.";

                    // On success, pkId holds the new invoice's id, which the detail insert and the
                    // reload below both need.
                    if (this.CreateInvoiceWithoutDetails(invoice, ref pkId, billing.FkCompanyId))
                    {
                        // Rows are built from the in-memory header because they need its validFrom
                        // and validTo, not its database id.
                        var invoiceDetailList = this.BuildInvoiceDetailListFromInvoice(billing, invoice, includeSMS);
                        if (this.CreateInvoiceDetailsFromList(invoiceDetailList, pkId))
                        {
                            var pdfSaver = new InvoicePDFSave();
                            // Reloads the stored record so the PDF is rendered from the invoice as
                            // saved, with its id, rather than from the built object.
                            var invFromDB = this.GetInvoiceById(pkId);

                            if (invFromDB != null)
                            {
                                string fileName;
                                if (pdfSaver.CreateInvoicePDFFromtblInvoice(invFromDB, out fileName))
                                {
                                    if (this.UpdateInvoicePDFFilePath(invFromDB, fileName))
                                    {
                                        if (BillingMng.UpdateLastBillingDateByBillingId(billing.pkId))
                                        {
                                            if (includeSMS)
                                            {
                                                // SMS is marked as billed up to the day before the
                                                // new period starts. For example, a validFrom of 1
                                                // March stores the last day of February, so the next
                                                // SMS row starts from there.
                                                if (BillingMng.UpdateLastBilledSMSDateByBillingIdAndDate(billing.pkId, invFromDB.validFrom.AddDays(-1)))
                                                    return "ok";
                                                else
                                                    return "Fakturan klar, men senast fakturerat datum för SMS kunde inte sättas";
                                            }
                                            return "ok";
                                        }
                                        else
                                            return "Senast fakturerade datum för företaget kunde inte sparas.";
                                    }
                                    else
                                        return "PDF för fakturan sparades men sökvägen kunde inte läggas till";
                                }
                                else
                                {
                                    // Even though the PDF could not be made, the invoice row
                                    // exists, so the billing period is still advanced to avoid
                                    // billing it again.
                                    if (BillingMng.UpdateLastBillingDateByBillingId(billing.pkId))
                                    {
                                        if (includeSMS)
                                        {
                                            if (BillingMng.UpdateLastBilledSMSDateByBillingIdAndDate(billing.pkId, invFromDB.validFrom.AddDays(-1)))
                                                return "Faktura inlagd i databas men PDF kunde inte genereras och senaste fakturerat datum kunde inte heller sättas";
                                            else                                            
                                                return "Fakturan klar, men senast fakturerat datum för SMS kunde inte sättas";
                                        }
                                        return "Faktura inlagd i databas men PDF kunde inte genereras";
                                    }
                                    else
                                        return "Faktura inlagd i databas. Ingen PDF kunde genereras och senast fakturerade datum kunde inte sättas";
                                }

                            }
                            else
                            {
                                return "Faktura inlagd i databas, men kunde inte hämtas igen.";
                            }
                        }
                        else
                        {
                            return "Faktura med nummer " + pkId + "skapades men inga rader kunde skapas";
                        }
                    }
                    else
                    {
                        return "Faktura kunde inte skapas";
                    }
                }
                else
                {
                    return "Grunden till ny faktura kunde inte genereras";
                }

            }

            return "Försökte skapa faktura men ingen faktureringsinformation hittades";
        }

        public bool CreateInvoiceWithoutDetails(tblInvoice invoice, ref string invoiceId, string companyId)
        {
            return InvoiceDB.Instance.CreateInvoiceWithoutDetails(invoice, ref invoiceId, companyId);
        }

        /// <summary>
        /// Every row is attempted even after one fails, and the result is false if any insert
        /// failed. An empty list returns true.
        /// </summary>
        public bool CreateInvoiceDetailsFromList(List<tblInvoiceDetails> list, string invoiceId)
        {
            bool value = true;
            foreach (var item in list)
            {
                if (!InvoiceDB.Instance.CreateInvoiceDetails(item, invoiceId))
                    value = false;
            }
            return value;

        }

        /// <summary>
        /// Builds the license row text as the fixed prefix, a space and a month range. The range
        /// uses the current culture's month abbreviation in upper case plus the year, for example
        /// "prefix MON YYYY" for monthly billing.
        /// </summary>
        public string GetInvoiceDetailDescriptionFromBillingAndDate(tblBilling billing, DateTime fromDate, DateTime toDate)
        {
            // here we check how it should look in the invoice
            string description = "Licensavgift";

            var monthInterval = billing.billingMonthInterval;

            description += (" " + this.GetRangeDescriptionFromDates(fromDate, toDate, monthInterval));

            return description;
        }

        /// <summary>
        /// With a one-month interval only the start month is shown. Any other interval value,
        /// including 0, shows "START YYYY - END YYYY" using both dates.
        /// </summary>
        private string GetRangeDescriptionFromDates(DateTime fromdate, DateTime todate, int months)
        {
            if (months == 1)
            {
                return (fromdate.ToString("MMM").ToUpper() + " " + fromdate.ToString("yyyy"));
            }
            else
            {
                return (fromdate.ToString("MMM").ToUpper() + " " + fromdate.ToString("yyyy") + " - " + todate.ToString("MMM").ToUpper() + " " + todate.ToString("yyyy"));
            }
        }

        public List<tblInvoice> GetInvoiceListWithLatestValidToDate()
        {
            return InvoiceDB.Instance.GetInvoiceListWithLatestValidToDate();
        }

        public tblInvoice GetInvoiceWithLatestValidToDateByCompanyId(string companyId)
        {
            return InvoiceDB.Instance.GetInvoiceWithLatestValidToDateByCompanyId(companyId);
        }

        public int GetLastInvoiceNumberFromDB()
        {
            return InvoiceDB.Instance.GetLastInvoiceNumberFromDB();
        }

        public List<tblInvoice> GetInvoicesFromDate(DateTime fromDate)
        {

            return InvoiceDB.Instance.GetInvoicesFromDate(fromDate);
        }

        public List<tblInvoice> GetUnpaidInvoices()
        {
            return InvoiceDB.Instance.GetUnpaidInvoices();
        }

        public tblInvoice GetInvoiceById(string invoiceId)
        {
            return InvoiceDB.Instance.GetInvoiceById(invoiceId);
        }

        public List<tblInvoice> GetInvoicesFromDateAndCompanyId(DateTime fromDate, string companyId)
        {
            return InvoiceDB.Instance.GetInvoicesFromDateAndCompanyId(fromDate, companyId);
        }

        /// <summary>
        /// Counts the SMS sent between the two dates across every company id in the list together,
        /// giving one total.
        /// </summary>
        public int GetSMSBetweenDatesAndCompanyList(DateTime fromDate, DateTime toDate, List<string> companyIdList)
        {
            return InvoiceDB.Instance.GetSMSBetweenDatesAndCompanyIdList(fromDate, toDate, companyIdList);
        }

        public int GetSMSFromDateAndCompanyIdList(DateTime fromDate, List<string> companyIdList)
        {
            return InvoiceDB.Instance.GetSMSFromDateAndCompanyIdList(fromDate, companyIdList);
        }

        public bool MarkInvoiceAsSent(string invoiceId)
        {
            return InvoiceDB.Instance.MarkInvoiceAsSent(invoiceId);
        }

        /// <summary>
        /// Reuses the DB "mark as sent" call with false, so sent and unsent share a single storage
        /// path.
        /// </summary>
        public bool MarkInvoiceAsUnsent(string invoiceId)
        {
            return InvoiceDB.Instance.MarkInvoiceAsSent(invoiceId, false);
        }

        public bool MarkInvoiceAsPaid(string invoiceId)
        {
            return InvoiceDB.Instance.MarkInvoiceAsPaid(invoiceId);
        }

        /// <summary>
        /// Same pattern as unsent: the paid flag is cleared through the MarkInvoiceAsPaid call with
        /// false.
        /// </summary>
        public bool MarkInvoiceAsUnpaid(string invoiceId)
        {
            return InvoiceDB.Instance.MarkInvoiceAsPaid(invoiceId, false);
        }

        public bool UpdateInvoicePDFFilePath(string invoiceId, string filename)
        {
            return InvoiceDB.Instance.UpdateInvoicePDFFilePath(invoiceId, filename);
        }

        /// <summary>
        /// Overload that passes the invoice object instead of its id. The create flow uses this one
        /// with the reloaded invoice.
        /// </summary>
        public bool UpdateInvoicePDFFilePath(tblInvoice invoice, string filename)
        {
            return InvoiceDB.Instance.UpdateInvoicePDFFilePath(invoice, filename);
        }

        /// <summary>
        /// Defaults to assigning a new invoice number, as the create flow needs one before
        /// inserting.
        /// </summary>
        public tblInvoice BuildInvoiceFromBilling(tblBilling billing)
        {
            return this.BuildInvoiceFromBilling(billing, true);
        }
        /// <summary>
        /// A company's first invoice starts on the 1st of the next month when today is the 7th or
        /// later, and on the 1st of this month otherwise. For example, on 10 December the start is
        /// 1 January, and the year comes from nextMonth so it rolls over. Later invoices continue
        /// from the latest stored invoice.
        /// </summary>
        public tblInvoice BuildInvoiceFromBilling(tblBilling billing, bool getNewInvoiceNumber)
        {
            tblInvoice invoice = null;

            var lastInvoice = this.GetInvoiceWithLatestValidToDateByCompanyId(billing.FkCompanyId);

            if (lastInvoice != null)
            {
                invoice = this.BuildInvoiceFromBillingAndPreviousInvoice(billing, lastInvoice);
            }
            else
            {
                DateTime validFrom;

                if (DateTime.Now.Day >= 7)
                {
                    var nextMonth = DateTime.Now.AddMonths(1);
                    validFrom = new DateTime(nextMonth.Year, nextMonth.Month, 1);
                }
                else
                {
                    validFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                }

                invoice = this.BuildInvoiceFromBillingAndDate(billing, validFrom, getNewInvoiceNumber);

            }
            return invoice;


        }

        /// <summary>
        /// Previews invoices for many billings using a single query for every company's latest
        /// invoice instead of one query per billing. The result can be shorter than billingList,
        /// because billings that are not yet due are skipped. It can also hold null entries where
        /// BuildInvoiceFromBillingAndDate returned null.
        /// </summary>
        public List<tblInvoice> BuildInvoiceListFromBillingList(List<tblBilling> billingList, bool getNewInvoiceNumber)
        {
            var lastInvoiceList = this.GetInvoiceListWithLatestValidToDate();
            var newInvoiceList = new List<tblInvoice>();

            foreach (var billing in billingList)
            {

                // Only the first stored invoice with the same company id is used.
                var invIndex = lastInvoiceList.FindIndex(x => x.FkCompanyId == billing.FkCompanyId);

                if (invIndex != -1)
                {
                    newInvoiceList.Add(this.BuildInvoiceFromBillingAndPreviousInvoice(billing, lastInvoiceList[invIndex], getNewInvoiceNumber));
                }
                else
                {
                    DateTime validFrom;

                    if (DateTime.Now.Day >= 7)
                    {
                        var nextMonth = DateTime.Now.AddMonths(1);
                        validFrom = new DateTime(nextMonth.Year, nextMonth.Month, 1);
                    }
                    else
                    {
                        validFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    }


                    // With no stored invoice but a last billed date, the billing is due once the
                    // period minus one month has passed. For example, a last billed date of 15
                    // January with a 3-month interval becomes due on 15 March, and its new period
                    // starts on 16 April, that is 15 April plus one day.
                    if (billing.lastBilledDate.HasValue)
                    {
                        var date = billing.lastBilledDate.Value;
                        if (date.AddMonths(billing.billingMonthInterval - 1) <= DateTime.Now)
                        {
                            var inv = this.BuildInvoiceFromBillingAndDate(billing, date.AddMonths(billing.billingMonthInterval).AddDays(1), getNewInvoiceNumber);
                            newInvoiceList.Add(inv);

                        }
                    }
                    else
                    {
                        // A billing that has never been invoiced starts on the day-7 rule date
                        // computed above.
                        var inv = this.BuildInvoiceFromBillingAndDate(billing, validFrom, getNewInvoiceNumber);
                        newInvoiceList.Add(inv);
                    }



                }
            }
            return newInvoiceList;
        }

        public tblInvoice BuildInvoiceFromBillingAndPreviousInvoice(tblBilling billing, tblInvoice invoice)
        {
            return this.BuildInvoiceFromBillingAndPreviousInvoice(billing, invoice, true);
        }

        public tblInvoice BuildInvoiceFromBillingAndPreviousInvoice(tblBilling billing, tblInvoice invoice, bool getNewInvoiceNumber)
        {

            // The next period starts the day after the previous validTo, so consecutive invoices
            // leave no gap and do not overlap.
            return this.BuildInvoiceFromBillingAndDate(billing, invoice.validTo.AddDays(1), getNewInvoiceNumber);

        }

        public tblInvoice BuildInvoiceFromBillingAndDate(tblBilling billing, DateTime validFrom)
        {
            return this.BuildInvoiceFromBillingAndDate(billing, validFrom, true);
        }


        /// <summary>
        /// Returns null when customerIdentity, after trimming, does not parse as an Int32, or when
        /// building the object throws, for example if the invoice number lookup fails. validTo is
        /// the day before the same day interval months later: validFrom 1 March with an interval of
        /// 3 gives 1 June minus one day, which is 31 May.
        /// </summary>
        public tblInvoice BuildInvoiceFromBillingAndDate(tblBilling billing, DateTime validFrom, bool getInvoiceNumber)
        {
            int resultNum;


            if (Int32.TryParse(billing.customerIdentity.Trim(), out resultNum))
            {
                try
                {
                    tblInvoice inv = new tblInvoice()
                                         {
                                             adressRow1 = billing.companyAdress1,
                                             adressRow2 = billing.companyAdress2,
                                             adressRow3 = billing.companyAdress3,
                                             city = billing.city,
                                             companyName = billing.companyName,
                                             customerNumber = resultNum,
                                             customerRef = billing.customerRefFirstName + " " + billing.customerRefLastName,                                             
                                             emailAdress = billing.sendInvoiceByEmail ? billing.billingEmail : null,
                                             invoiceDate = DateTime.Now,
                                             legalName = billing.companyLegalName,
                                             payDate = DateTime.Now.AddDays(20),
                                             ixnerixRef = "faktura@billing.example",
                                             zipCode = billing.zipCode,
                                             validFrom = validFrom,
                                             validTo = validFrom.AddMonths(billing.billingMonthInterval).AddDays(-1),
                                             BillingId = billing.pkId
                                             
                                         };
                    // The number is one more than GetLastInvoiceNumberFromDB returns at this
                    // moment. Previews built without a number leave it at the default.
                    if (getInvoiceNumber)
                        inv.invoiceNumber = this.GetLastInvoiceNumberFromDB() + 1;

                    // The company object is attached only when the billing has one loaded, so
                    // later code may find tblCompany null.
                    if (billing.tblCompany != null)
                        inv.tblCompany = billing.tblCompany;

                    return inv;
                }
                catch (Exception)
                {
                }
            }
            return null;

        }

        /// <summary>
        /// Splits the period at each 31 August fiscal year end and prices each part by a daily rate
        /// rounded to hundreds. The last part gets whatever amount is left, so the rows add up to
        /// billingAmount exactly. For example, 1 June to 31 May of the next year gives two rows: 1
        /// June to 31 August priced at 91 days, and 1 September to 31 May holding the rest. If
        /// validTo is before the first 31 August, the loop never runs and the list is empty.
        /// </summary>
        private List<tblInvoiceDetails> BuildInvoiceRowsSplitInPeriods(DateTime validFrom, DateTime validTo, tblBilling billing)
        {
            List<tblInvoiceDetails> invoiceDetailList = new List<tblInvoiceDetails>();
            var splitDate = this.FindNextFiscalYearEnd(validFrom);
            var toDate = splitDate;
            var fromDate = validFrom;
            int rowNum = 1;
            decimal amountLeft = billing.billingAmount;

            // The day count is validTo minus validFrom, so the last day is not counted: 1 June to
            // 31 May is 364 days in a non-leap year.
            decimal dailyBillAmount = amountLeft / (decimal)(validTo - validFrom).TotalDays;

            while (toDate <= validTo)
            {

                // Reaching validTo exactly ends the split. The remaining amount goes into this
                // row, which absorbs the rounding of the earlier rows.
                if (toDate == validTo)
                {
                    var periodCost = amountLeft;
                    invoiceDetailList.Add(new tblInvoiceDetails() { moms = (decimal)billing.companyVAT, rowNumber = rowNum++, unitCost = periodCost, unitCount = 1, description = this.GetInvoiceDetailDescriptionFromBillingAndDate(billing, fromDate, toDate) });
                    break;
                }
                var periodCostByDailyFee = this.GetPeriodCostByDailyFee(fromDate, toDate, dailyBillAmount);
                invoiceDetailList.Add(new tblInvoiceDetails() { moms = (decimal)billing.companyVAT, rowNumber = rowNum++, unitCost = periodCostByDailyFee, unitCount = 1, description = this.GetInvoiceDetailDescriptionFromBillingAndDate(billing, fromDate, toDate) });

                amountLeft -= periodCostByDailyFee;

                fromDate = toDate.AddDays(1);

                splitDate = splitDate.AddYears(1);

                // A fromDate that has moved past the old fiscal year end goes to the next 31
                // August, capped at validTo so the last segment ends exactly on the period end.
                if (toDate < splitDate)
                {
                    toDate = splitDate;
                }
                if (toDate > validTo)
                    toDate = validTo;

            }
            return invoiceDetailList;
        }

        /// <summary>
        /// Walks the same fiscal-year segments as the fee split but emits one SMS row per segment
        /// that had usage. Row numbers run on from row, and a segment with no SMS uses no number.
        /// </summary>
        private List<tblInvoiceDetails> BuildInvoiceSMSRowsSplitInPeriods(DateTime validFrom, DateTime validTo, tblBilling billing, int row)
        {
            List<tblInvoiceDetails> invoiceDetailList = new List<tblInvoiceDetails>();
            var splitDate = this.FindNextFiscalYearEnd(validFrom);
            var toDate = splitDate;
            var fromDate = validFrom;


            while (toDate <= validTo)
            {
                // The flag lets the segment ending at validTo be processed first. The loop stops
                // after the date update, because toDate would stay equal to validTo from then on.
                bool forceExit = false;
                if (toDate == validTo)
                {
                    forceExit = true;
                }

                var SMSRow = this.BuildSMSRowFromDateToDate(billing, fromDate, toDate, billing.FkCompanyId, row);
                if (SMSRow != null)
                {
                    row++;
                    invoiceDetailList.Add(SMSRow);
                }

                fromDate = toDate.AddDays(1);

                splitDate = splitDate.AddYears(1);

                if (toDate < splitDate)
                {
                    toDate = splitDate;
                }
                if (toDate > validTo)
                    toDate = validTo;

                if (forceExit)
                {
                    break;
                }

            }
            return invoiceDetailList;
        }


        /// <summary>
        /// A single row numbered 1 that bills the full billingAmount for the whole invoice period.
        /// </summary>
        private List<tblInvoiceDetails> BuildInvoiceDetailRowsForLicenseFee(tblBilling billing, tblInvoice invoice)
        {
            var list = new List<tblInvoiceDetails>(){
                                                   new tblInvoiceDetails(){ 
                                                           moms = (decimal)billing.companyVAT, 
                                                           rowNumber = 1, 
                                                           unitCost = billing.billingAmount, 
                                                           unitCount = 1, 
                                                           description = this.GetInvoiceDetailDescriptionFromBillingAndDate(billing, invoice.validFrom, invoice.validTo)
                                                    }
                                                };
            return list;
        }

        /// <summary>
        /// currentList must not be empty, since Max throws on an empty sequence; it always holds
        /// the license row here, so SMS becomes row 2.
        /// </summary>
        private List<tblInvoiceDetails> BuildInvoiceSMSDetails(tblBilling billing, tblInvoice invoice, List<tblInvoiceDetails> currentList)
        {
            var list = new List<tblInvoiceDetails>();

            int row = currentList.Max(x => x.rowNumber) + 1;

            // SMS is counted from the last billed SMS date. If there is none, it is counted from
            // the company's created date, and if the company is not loaded, from a fixed early
            // date.
            var fromDate = billing.lastBilledSMSDate.HasValue ? billing.lastBilledSMSDate.Value : (billing.tblCompany != null ? billing.tblCompany.createdDate : new DateTime(2000, 1, 1));

            // Usage is counted up to the new period's start, so SMS is billed in arrears.
            var SMSRow = BuildSMSRowFromDateToDate(billing, fromDate, invoice.validFrom, billing.FkCompanyId, row);
            if (SMSRow != null)
                list.Add(SMSRow);           

            return list;
        }

        /// <summary>
        /// Assembles the rows in a fixed layout: license fee as row 1, an optional SMS row, a paper
        /// invoice fee of 50 as row 8 when the invoice is not sent by email, and rows 9 and 10 as
        /// zero-cost text rows. Row 9 gives the agreement period and row 10 the cancellation
        /// deadline.
        /// </summary>
        public List<tblInvoiceDetails> BuildInvoiceDetailListFromInvoice(tblBilling billing, tblInvoice invoice, bool includeSMS)
        {
            List<tblInvoiceDetails> list = new List<tblInvoiceDetails>();

            // #1 LicenseFee
            list.AddRange(BuildInvoiceDetailRowsForLicenseFee(billing, invoice));

            if (includeSMS)
                list.AddRange(this.BuildInvoiceSMSDetails(billing, invoice, list));



            // The company is loaded from the database because the max users limit only shows in
            // the text when it is set and above zero.
            var currentCompany = CompanyDB.Instance.GetCompanyById(billing.FkCompanyId);
            string maxUsers = "";

            if (currentCompany.maxUsers.HasValue)
            {
                if (currentCompany.maxUsers.Value > 0)
                    maxUsers = "Max antal anv: " + currentCompany.maxUsers.Value;
            }
            if (!billing.sendInvoiceByEmail)
                list.Add(new tblInvoiceDetails() { moms = (decimal)billing.companyVAT, rowNumber = 8, unitCost = 50, unitCount = 1, description = "Faktureringsavgift." });

            // Multi-month agreements must be cancelled 30 days before validTo, while monthly ones
            // (interval of exactly 1) need only 10 days.
            if (billing.billingMonthInterval != 1)
            {
                list.Add(new tblInvoiceDetails()
                {
                    moms = (decimal)billing.companyVAT,
                    rowNumber = 9,
                    unitCost = 0,
                    unitCount = 0,
                    description = String.Format("Avtalsperiod: {0} -- {1}. {2} ", invoice.validFrom.ToShortDateString(), invoice.validTo.ToShortDateString(), maxUsers)
                });

                list.Add(new tblInvoiceDetails()
                {
                    moms = (decimal)billing.companyVAT,
                    rowNumber = 10,
                    unitCost = 0,
                    unitCount = 0,
                    description = "Avtalet förlängs automatiskt om tjänsten inte sägs upp senast: " + invoice.validTo.AddDays(-30).ToShortDateString()
                });
            }
            else
            {
                list.Add(new tblInvoiceDetails()
                {
                    moms = (decimal)billing.companyVAT,
                    rowNumber = 9,
                    unitCost = 0,
                    unitCount = 0,
                    description = String.Format("Avtalsperiod: {0} -- {1}. {2} ", invoice.validFrom.ToShortDateString(), invoice.validTo.ToShortDateString(), maxUsers)
                });

                list.Add(new tblInvoiceDetails()
                {
                    moms = (decimal)billing.companyVAT,
                    rowNumber = 10,
                    unitCost = 0,
                    unitCount = 0,
                    description = "Avtalet förlängs automatiskt om tjänsten inte sägs upp senast: " + invoice.validTo.AddDays(-10).ToShortDateString()
                });
            }

            return list;
        }

        /// <summary>
        /// Counts SMS over every id in billing.CompanyIDList. ToDate is capped at the current time
        /// after counting, so the cap only changes the end date printed in the description. A count
        /// of zero returns null so that callers add no row.
        /// </summary>
        public tblInvoiceDetails BuildSMSRowFromDateToDate(tblBilling billing, DateTime FromDate, DateTime ToDate, string companyId, int rowNumber)
        {
            List<string> tmpCompanyIdList = billing.CompanyIDList;
            int count = 0;

            count = this.GetSMSBetweenDatesAndCompanyList(FromDate, ToDate, tmpCompanyIdList);

            if (ToDate > DateTime.Now)
            {
                ToDate = DateTime.Now;
            }

            if (count > 0)
            {
                return new tblInvoiceDetails()
                 {
                     moms = (decimal)billing.companyVAT,
                     rowNumber = rowNumber,
                     unitCost = billing.billingSMSAmount,
                     unitCount = count,
                     description = ("SMS för period " + FromDate.ToShortDateString() + " t.o.m. " + ToDate.ToShortDateString())
                 };
            }
            else
                return null;
        }

        /// <summary>
        /// A null or empty input gives an empty list, never null, with one entry per invoice in
        /// input order.
        /// </summary>
        public List<InvoiceListEntry> GenerateInvoiceListFromList(List<tblInvoice> invoiceList)
        {
            List<InvoiceListEntry> retList = new List<InvoiceListEntry>();
            if (invoiceList != null)
            {
                if (invoiceList.Count > 0)
                {
                    foreach (var inv in invoiceList)
                    {
                        retList.Add(this.ConvertTblInvoiceEntryToInvoiceListEntry(inv));
                    }
                }
            }


            return retList;
        }

        /// <summary>
        /// Empty strings are used in place of null or empty id, email and billing id, and an
        /// invoice number of 0 shows as blank. sendAsEmail is true exactly when an email address is
        /// present.
        /// </summary>
        private InvoiceListEntry ConvertTblInvoiceEntryToInvoiceListEntry(tblInvoice inv)
        {
            InvoiceListEntry iL = new InvoiceListEntry()
            {
                invoiceId = !String.IsNullOrEmpty(inv.pkId) ? inv.pkId : "",
                invoiceNumber = inv.invoiceNumber != 0 ? inv.invoiceNumber.ToString() : "",
                email = !String.IsNullOrEmpty(inv.emailAdress) ? inv.emailAdress : "",
                sendAsEmail = !String.IsNullOrEmpty(inv.emailAdress),
                amount = inv.TotalAmountExclVAT,
                amountWithVAT = inv.TotalAmountInclVAT,
                companyId = inv.FkCompanyId,
                companyName = inv.companyName,
                createdDate = inv.createdDate,
                validFromDate = inv.validFrom,
                validToDate = inv.validTo,
                paymentDate = inv.payDate,
                isPaid = inv.isPaid,
                isSent = inv.isSent,
                billingId = !String.IsNullOrEmpty(inv.BillingId) ? inv.BillingId : "",
                remindDate = (inv.remindDate),
                remindNumber = inv.remindNumber,
                remindPDFFileName = this.GetRemindPDFFilename(inv),
                Company = this.GetCompanyFromInvoice(inv)
                

            };
            return iL;
        }

        private tblCompany GetCompanyFromInvoice(tblInvoice inv)
        {
            if(inv.tblCompany!= null)
            {
                return inv.tblCompany;
            }
            return null;
            
        }
        /// <summary>
        /// The reminder PDF name is only looked up when a remind date is set. Otherwise it is an
        /// empty string.
        /// </summary>
        private string GetRemindPDFFilename(tblInvoice inv)
        {
            string retVal = "";
            if (inv.remindDate.HasValue == true)
            {
                retVal = new InvoicePDFSave().GetFileNameForReminderPDFFromInvoice(inv);
            }
            
            return retVal;
        }

        /// <summary>
        /// True when end falls after the first 31 August on or after start.
        /// </summary>
        private Boolean DateRangeOverlapEndOfFiscalYear(DateTime start, DateTime end)
        {
            if (end > FindNextFiscalYearEnd(start))
                return true;

            return false;
        }

        /// <summary>
        /// The fiscal year ends on 31 August. For example, 15 September maps to 31 August of the
        /// following year, and 31 August at midnight maps to that same day. A later time on 31
        /// August counts as past it.
        /// </summary>
        private DateTime FindNextFiscalYearEnd(DateTime validFrom)
        {
            if (validFrom > new DateTime(validFrom.Year, 08, 31))
            {
                return new DateTime(validFrom.AddYears(1).Year, 8, 31);
            }
            else
            {
                return new DateTime(validFrom.Year, 8, 31);
            }
        }

        private decimal GetPeriodCostByDailyFee(DateTime startDate, DateTime endDate, decimal dailyFee)
        {
            // Rounds to whole hundreds using decimal.Round's default round-half-to-even. For
            // example, 91 days at 27.47 a day is 2499.77, which becomes 24.9977 and then 2500. A
            // value of 2450 becomes 24.5, which rounds to 24 and gives 2400.
            return decimal.Round((decimal)(endDate - startDate).TotalDays * dailyFee / 100m, 0) * 100m;
        }

        private decimal GetMonthlyPeriodCost(DateTime startDate, DateTime endDate, decimal monthlyFee)
        {
            // Treats a month as 30 days and rounds to a whole unit. For example, 60 days at a
            // monthly fee of 300 gives 600.
            return decimal.Round((decimal)(endDate - startDate).TotalDays / 30m * monthlyFee, 0);
        }

        public bool UpdateInvoice(tblInvoice invoice)
        {

            // Sent invoices are treated as final: the call returns false without touching the
            // database.
            if (invoice.isSent)
                return false;


            return InvoiceDB.Instance.UpdateInvoice(invoice);
        }

        public bool UpdateInvoiceReminderNumber(string invoiceId)
        {
            return InvoiceDB.Instance.UpdateInvoiceReminderNumber(invoiceId);
        }

        public bool DeleteInvoiceDetailsByFkInvoiceId(string fkInvoiceId)
        {
            return InvoiceDB.Instance.DeleteInvoiceDetailsByFkInvoiceId(fkInvoiceId);
        }

        /// <summary>
        /// Only the invoice whose number equals the current last number, and which is unsent, may
        /// be deleted. After deleting the file and the row, both billing dates are moved back by
        /// the invoice length in days. For example, validFrom 1 April and validTo 30 June is 90
        /// days, so both dates are set to 1 January. "ok" is returned only when both updates
        /// succeed.
        /// </summary>
        public string DeleteInvoiceByIdIfAllowed(string invoiceId)
        {
            var invoice = this.GetInvoiceById(invoiceId);
            if (invoice != null)
            {
                if (this.GetLastInvoiceNumberFromDB() == invoice.invoiceNumber)
                {
                    if (!invoice.isSent)
                    {
                        if (this.DeleteInvoiceAndFileByInvoice(invoice))
                        {
                            var BillingMng = BillingManager.Instance;
                            var billing = BillingMng.GetCurrentActiveBillingFromCompanyId(invoice.FkCompanyId);
                            if (billing != null)
                            {
                                if (BillingMng.UpdateLastBillingDateByBillingIdAndDate(billing.pkId, (invoice.validFrom.AddDays(-(invoice.validTo - invoice.validFrom).TotalDays))))
                                {
                                    if (BillingMng.UpdateLastBilledSMSDateByBillingIdAndDate(billing.pkId, (invoice.validFrom.AddDays(-(invoice.validTo - invoice.validFrom).TotalDays))))
                                    {
                                        return "ok";
                                    }

                                }
                                return "Fakturan borttagen, men ingen faktureringsinfo kan hittas, so senaste fakturerat datum ej återställt";
                            }
                            else
                            {
                                return "Fakturan borttagen, men senaste fakturerat datum inte återställt";
                            }
                        }
                        else
                            return "Fakturan filen kunde inte tas bort eller kunde inte tas bort från databasen";
                    }
                    else
                        return "Fakturan har redan skickats ut och kan därför inte tas bort";
                }
                else
                    return "Fakturan är inte den senaste och kan därför inte tas bort";
            }
            return "Ingen faktura kunde hittas med angivet fakturanummer";
        }

        /// <summary>
        /// When the PDF exists, it is deleted first and the database row is removed only if that
        /// succeeded, because &amp;&amp; short-circuits. A missing file does not block removal of
        /// the row.
        /// </summary>
        private bool DeleteInvoiceAndFileByInvoice(tblInvoice invoice)
        {
            var invoicePdfManager = new InvoicePDFSave();

            var filename = invoicePdfManager.GetFileNameAndPathFromInvoice(invoice);

            if (File.Exists(filename))
            {
                return (invoicePdfManager.DeleteFileFromDiskByFilePath(filename) && this.DeleteInvoiceById(invoice.pkId));
            }
            else
                return this.DeleteInvoiceById(invoice.pkId);
        }

        private bool DeleteInvoiceById(string invoiceId)
        {
            return InvoiceDB.Instance.DeleteInvoiceById(invoiceId);
        }
    }
}
