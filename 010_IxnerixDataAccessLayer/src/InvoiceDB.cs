using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

//custom dependencies
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// this class is used to perform all the operations on Invoice table
    /// like create , read , delete and update
    /// </summary>
    public class InvoiceDB
    {
        /// <summary>
        /// make this class singleton
        /// </summary>
        private InvoiceDB() { }
        /// <summary>
        /// The single instance is created once, when the type is first used, and holds no state, so
        /// callers on any thread share it while each method opens its own context.
        /// </summary>
        private static InvoiceDB _instance = new InvoiceDB();
        public static InvoiceDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// if object is not null then create a new invoice in database
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public Boolean CreateInvoiceWithoutDetails(tblInvoice invoice,ref string invoiceId,string companyId)
        {
            // The key is made in code before the save, so the caller gets it back without a read
            // after the insert.
            string tmpId = Guid.NewGuid().ToString();
            try
            {
                using (IxnerixEntities ctx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    //Using the model object, track and save changes without Foreign key column.
                    invoice.pkId = tmpId;
                    // Linking by key sets the company foreign key without loading the company row.
                    // A reference the caller already set is kept, and companyId is then ignored.
                    if (invoice.tblCompanyReference.EntityKey == null)
                    {
                        invoice.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    }

                    //created date
                    if (invoice.createdDate == DateTime.MinValue)
                    {
                        invoice.createdDate = DateTime.Now;
                    }

                    ctx.AddTotblInvoice(invoice);
                    ctx.SaveChanges();
                }

                // invoiceId is assigned only after SaveChanges succeeds. On failure it keeps the
                // value the caller passed in and the method returns false.
                invoiceId = tmpId;
                return true;
            }
            catch (Exception)
            {
            }
            // Any exception during the insert ends up here, and it is not logged.
            return false;
        }

        /// <summary>
        /// if object is not null then create new invoice details in database
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public Boolean CreateInvoiceDetails(tblInvoiceDetails invoice, string invoiceId)
        {
            // As with invoices, the detail key is made in code before the insert.
            string tmpId = Guid.NewGuid().ToString();
            try
            {
                using (IxnerixEntities ctx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    //Using the model object, track and save changes without Foreign key column.
                    invoice.pkId = tmpId;
                    // This links the detail to its invoice by key alone, so invoiceId must name an
                    // invoice that already exists in the database for the insert to succeed.
                    if (invoice.tblInvoiceReference.EntityKey == null)
                    {
                        invoice.tblInvoiceReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblInvoice", "pkId", invoiceId);
                    }
                    ctx.AddTotblInvoiceDetails(invoice);
                    ctx.SaveChanges();
                }
                return true;
            }
            catch (Exception e)
            {
                //insert the error in database
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, invoice);
            }
            return false;
        }

        /// <summary>
        /// get list of all invoices
        /// </summary>
        /// <returns></returns>
        public List<tblInvoice> GetInvoiceListWithLatestValidToDate()
        {
            // The result stays null when the query throws, which tells failure apart from an empty
            // list when there are no invoices.
            List<tblInvoice> invoiceList = null;

            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // This gives one invoice per company. Sorting on "number equals the group
                    // maximum" descending puts the highest-numbered invoice first. For example,
                    // numbers 7, 12 and 9 become false, true, false, so 12 is chosen. If two
                    // invoices share the maximum, either may be returned.
                    invoiceList = (from i in dbCtx.tblInvoice.Include("tblCompany")
                                   group i by i.tblCompany.pkId into g
                                   select
                                       (from t in g
                                        orderby t.invoiceNumber == g.Max(y => y.invoiceNumber) descending
                                        select t).FirstOrDefault()
                                   ).ToList<tblInvoice>();
                    foreach (tblInvoice inv in invoiceList)
                    {
                        if (inv != null && !inv.tblCompanyReference.IsLoaded)
                        {
                            inv.tblCompanyReference.Load();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return invoiceList;
        }

        /// <summary>
        /// get the invoice with the highest invoice number for the given company
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public tblInvoice GetInvoiceWithLatestValidToDateByCompanyId(string companyId)
        {
            tblInvoice invoice = null;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // This is not run here. The filter and the sort below go to the database as
                    // one query.
                    IEnumerable<tblInvoice> rs = from r in dbCtx.tblInvoice 
                             where r.tblCompany.pkId==companyId 
                             select r;

                    if (rs != null)
                    {
                        // The highest invoiceNumber for the company is returned, or null if the
                        // company has no invoices.
                        invoice = rs.OrderByDescending(e => e.invoiceNumber).FirstOrDefault<tblInvoice>();
                    }
                }
            }
            catch (Exception e)
            {
                // The caller gets null both when nothing is found and on error. Only an error is
                // logged.
                invoice = null;
                //insert the error in database
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e);
            }
            return invoice;
        }

        /// <summary>
        /// retrieve last invoice number
        /// </summary>
        /// <returns></returns>
        public int GetLastInvoiceNumberFromDB()
        {
            int? lastInvoiceNumber = 0;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The maximum is taken over every invoice of every company, so numbering is
                    // global, not per company.
                    lastInvoiceNumber = (from i in dbCtx.tblInvoice
                                         select (int?)i.invoiceNumber).Max(e=>e);
                }
            }
            catch (Exception e)
            {  
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e);
                throw;
            }

            return lastInvoiceNumber.GetValueOrDefault();
        }

        /// <summary>
        /// this method is used to mark an invoice as sent
        /// and is used after sending an invoice
        /// </summary>
        /// <param name="invoiceId"></param>
        public bool MarkInvoiceAsSent(string invoiceId)
        {
            // This overload always sets the flag. Pass false to the other overload to clear it.
            return MarkInvoiceAsSent(invoiceId, true);
        }

        /// <summary>
        /// if isSent is true, then mark it to sent else remove the sent flag
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <param name="isSent"></param>
        /// <returns></returns>
        public bool MarkInvoiceAsSent(string invoiceId, bool isSent)
        {
            tblInvoice invoice = null;
            bool result = true;
            try
            {
                using (IxnerixEntities d = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The row is loaded and tracked by this context, so changing the property is
                    // enough for SaveChanges to write it.
                    invoice = (from m in d.tblInvoice
                               where m.pkId == invoiceId
                               select m).FirstOrDefault();
                    // An unknown id changes nothing and still returns true.
                    if (invoice != null)
                    {
                        invoice.isSent = isSent;
                        d.ApplyCurrentValues(invoice.EntityKey.EntitySetName, invoice);
                        d.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, invoiceId);
            }
            return result;
        }

        /// <summary>
        /// this method is used to mark an invoice as paid
        /// </summary>
        /// <param name="invoiceId"></param>
        public bool MarkInvoiceAsPaid(string invoiceId)
        {
            return MarkInvoiceAsPaid(invoiceId, true);
        }

        /// <summary>
        /// if isPaid is true, then mark it to paid else remove the paid flag
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <param name="isPaid"></param>
        /// <returns></returns>
        public bool MarkInvoiceAsPaid(string invoiceId, bool isPaid)
        {
            tblInvoice invoice = null;
            bool result = true;
            try
            {
                using (IxnerixEntities d = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    invoice = (from m in d.tblInvoice
                               where m.pkId == invoiceId
                               select m).FirstOrDefault();
                    // An unknown id changes nothing and still returns true.
                    if (invoice != null)
                    {
                        invoice.isPaid = isPaid;
                        d.ApplyCurrentValues(invoice.EntityKey.EntitySetName, invoice);
                        d.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, invoiceId);
            }
            return result;
        }

        /// <summary>
        /// if filename is null , then clear the file path entry
        /// </summary>
        /// <param name="invoice"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public Boolean UpdateInvoicePDFFilePath(tblInvoice invoice ,string filename)
        {
            tblInvoice dbInvoice = null;
            bool result = true;
            try
            {
                // A null invoice skips the update and returns true.
                if (invoice != null)
                {
                    using (IxnerixEntities d = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        dbInvoice = (from m in d.tblInvoice
                                   where m.pkId == invoice.pkId
                                   select m).FirstOrDefault();
                        // Passing null as filename writes null, which clears the stored file name.
                        if (dbInvoice != null)
                        {
                            dbInvoice.pdfFileName = filename;
                            d.ApplyCurrentValues(dbInvoice.EntityKey.EntitySetName, dbInvoice);
                            d.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, dbInvoice);
            }
            return result;
        }

        /// <summary>
        /// if filename is null , then clear the file path entry
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public Boolean UpdateInvoicePDFFilePath(string invoiceId, string filename)
        {
            tblInvoice dbInvoice = null;
            bool result = true;
            try
            {
                using (IxnerixEntities d = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    dbInvoice = (from m in d.tblInvoice
                                 where m.pkId == invoiceId
                                 select m).FirstOrDefault();
                    // An unknown id changes nothing and still returns true. A null filename clears
                    // the stored name.
                    if (dbInvoice != null)
                    {
                        dbInvoice.pdfFileName = filename;
                        d.ApplyCurrentValues(dbInvoice.EntityKey.EntitySetName, dbInvoice);
                        d.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, invoiceId);
            }
            return result;
        }

        /// <summary>
        /// get the invoice for the invoice id
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <returns></returns>
        public tblInvoice GetInvoiceById(string invoiceId)
        {
            tblInvoice invoice = null;
            try
            {
                using (IxnerixEntities d = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    invoice = (from m in d.tblInvoice.Include("tblInvoiceDetails").Include("tblCompany")
                               where m.pkId == invoiceId
                               select m).FirstOrDefault();
                }
            }
            catch (Exception)
            {
            }
            return invoice;
        }

        /// <summary>
        /// retrieve the unpaid invoices for all the companies
        /// </summary>
        /// <returns></returns>
        public List<tblInvoice> GetUnpaidInvoices()
        {
            List<tblInvoice> invoiceList = null;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Only invoices that were sent and are not yet paid are included, highest
                    // invoice number first, with lines and company loaded.
                    invoiceList = (from l in dbCtx.tblInvoice.Include("tblInvoiceDetails").Include("tblCompany")
                                   where l.isPaid == false && l.isSent == true
                                   orderby l.invoiceNumber descending
                                   select l).ToList<tblInvoice>();
                }
            }
            catch (Exception)
            {
                invoiceList = null;
            }
            return invoiceList;
        }

        /// <summary>
        /// get all the invoices starting from the given date
        /// </summary>
        /// <param name="fromDate"></param>
        /// <returns></returns>
        public List<tblInvoice> GetInvoicesFromDate(DateTime fromDate)
        {
            List<tblInvoice> invoiceList = null;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The lower bound is inclusive and there is no upper bound. No order is
                    // applied, so row order is whatever the database returns.
                    invoiceList = (from l in dbCtx.tblInvoice.Include("tblInvoiceDetails").Include("tblCompany")
                                   where l.invoiceDate >= fromDate
                                   select l).ToList<tblInvoice>();
                }
            }
            catch (Exception)
            {
                invoiceList = null;
            }
            return invoiceList;
        }

        /// <summary>
        /// retrieve the invoices starting from given date and for ths given companyId
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public List<tblInvoice> GetInvoicesFromDateAndCompanyId(DateTime fromDate, string companyId)
        {
            List<tblInvoice> invoiceList = null;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The results are in ascending invoice number order, so the oldest numbered
                    // invoice comes first.
                    invoiceList = (from l in dbCtx.tblInvoice.Include("tblInvoiceDetails").Include("tblCompany")
                                   where l.invoiceDate >= fromDate && l.tblCompany.pkId==companyId
                                   orderby l.invoiceNumber ascending
                                   select l).ToList<tblInvoice>();
                }
            }
            catch (Exception e)
            {
                invoiceList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, fromDate);
            }
            return invoiceList;
        }

        /// <summary>
        /// retrieve the number of SMS between the given dates for the list of companies
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="companyIdList"></param>
        /// <returns></returns>
        public int GetSMSBetweenDatesAndCompanyIdList(DateTime fromDate, DateTime toDate, List<string> companyIdList)
        {
            int smsCount = 0;

            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    smsCount = (from c in dbCtx.tblSmsSentItems
                                where c.dateSent >= fromDate && c.dateSent <= toDate && companyIdList.Contains(c.fkCompanyId)
                                select c).Count();
                }
            }
            catch (Exception)
            {
            }

            // The result is 0 both when nothing matches and when the query fails.
            return smsCount;
        }

        /// <summary>
        /// retrieve the number of SMS for a given date for the list of companies
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="companyIdList"></param>
        /// <returns></returns>
        public int GetSMSFromDateAndCompanyIdList(DateTime fromDate, List<string> companyIdList)
        {
            int smsCount = 0;

            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    smsCount = (from c in dbCtx.tblSmsSentItems
                                where c.dateSent >= fromDate && companyIdList.Contains(c.fkCompanyId)
                                select c).Count();
                }
            }
            catch (Exception)
            {
            }

            return smsCount;
        }

        /// <summary>
        /// this method is used to update invoice
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public Boolean UpdateInvoice(tblInvoice invoice)
        {
            bool result = true;
            try
            {

                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A detached invoice without a key gets one built from its pkId, so pkId must
                    // be set.
                    if (invoice.EntityKey == null)
                    {
                        invoice.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblInvoice", "pkId", invoice.pkId);
                    }
                    // A stub with only the key is attached. ApplyCurrentValues then copies every
                    // scalar value of the passed invoice onto it, and every scalar value except
                    // the key is written. Relationships are not copied.
                    dbCtx.Attach(new tblInvoice() { pkId = invoice.pkId, EntityKey = invoice.EntityKey });
                    var attached = dbCtx.ApplyCurrentValues(invoice.EntityKey.EntitySetName, invoice);
                    dbCtx.ObjectStateManager.ChangeObjectState(attached, EntityState.Modified);
                    dbCtx.SaveChanges();
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// if reminder is sent then update the reminder date and no
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <returns></returns>
        public Boolean UpdateInvoiceReminderNumber(string invoiceId)
        {
            bool result = false;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblInvoice dbInvoice = (from i in dbCtx.tblInvoice
                                            where i.pkId == invoiceId
                                            select i).FirstOrDefault();

                    if (dbInvoice != null)
                    {
                        // The reminder count goes up by one on each call, so 2 becomes 3, and the
                        // reminder date is set to the server's local time.
                        dbInvoice.remindNumber = dbInvoice.remindNumber + 1;
                        dbInvoice.remindDate = DateTime.Now;

                        //save the changes
                        dbCtx.ApplyCurrentValues(dbInvoice.EntityKey.EntitySetName, dbInvoice);
                        dbCtx.SaveChanges();
                        result = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            // The result is false both for an unknown id and on error, unlike the Mark methods,
            // which return true for an unknown id.
            return result;
        }

        /// <summary>
        /// delete all the details associated with the fkInvoiceId
        /// </summary>
        /// <param name="fkInvoiceId"></param>
        /// <returns></returns>
        public Boolean DeleteInvoiceDetailsByFkInvoiceId(string fkInvoiceId)
        {
            bool result = true;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var rs = from r in dbCtx.tblInvoiceDetails
                             where r.tblInvoice.pkId == fkInvoiceId
                             select r;

                    // All matching details are loaded first, because DeleteObject needs tracked
                    // entities.
                    List<tblInvoiceDetails> deleteList = rs.ToList<tblInvoiceDetails>();

                    if (deleteList != null && deleteList.Count > 0)
                    {
                        //delete them
                        foreach (tblInvoiceDetails inv in deleteList)
                        {
                            dbCtx.DeleteObject(inv);
                        }
                    }
                    // SaveChanges is called even when nothing matched. It then has no work, and
                    // the method returns true.
                    dbCtx.SaveChanges();
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// delete invoice from Invoice table
        /// if details exists delete them from InvoiceDetails table
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <returns></returns>
        public Boolean DeleteInvoiceById(string invoiceId)
        {
            bool result = true;
            try
            {
                using (IxnerixEntities dbCtx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // An unknown id deletes nothing and returns true.
                    tblInvoice invoice = (from r in dbCtx.tblInvoice
                                          where r.pkId == invoiceId
                                          select r).FirstOrDefault<tblInvoice>();
                    if (invoice != null)
                    {
                        //delete the detail first
                        var rs = from r in dbCtx.tblInvoiceDetails
                                 where r.tblInvoice.pkId == invoiceId
                                 select r;

                        List<tblInvoiceDetails> deleteList = rs.ToList<tblInvoiceDetails>();

                        if (deleteList != null && deleteList.Count > 0)
                        {
                            //delete them
                            foreach (tblInvoiceDetails inv in deleteList)
                            {
                                dbCtx.DeleteObject(inv);
                            }
                        }

                        //delete the invoice from table
                        dbCtx.DeleteObject(invoice);
                        // One SaveChanges sends the detail and invoice deletes together in a
                        // single transaction, so either all of them are removed or none are.
                        dbCtx.SaveChanges();
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

    }
}
