// The maker's billing run: the part of the maker's back office (not shipped) that calls this program's billing code.
// For the billing rows in force on a date (BillingManager) whose company is not yet invoiced through that date, it makes
// the invoice with its rows and PDF (InvoiceManager.CreateInvoiceFromBilling -> InvoicePDFSave) and mails the PDF to the
// company's billing address (EmailManager.SendInvoiceMailWithAttachment, to the SMTP stand-in on this machine).
//
// It runs in an ASP.NET application domain of the web root, so the site's web.config and bin/ are its settings and
// assemblies; built into bin/ and started from the web root (README.md):  mono bin/BillingRun.exe [yyyy-MM-dd]
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Email;
using Ixnerix.BusinessObject.Invoice;
using Ixnerix.DataAccessLayer;

public class BillingRun : MarshalByRefObject
{
    static int Main(string[] args)
    {
        var site = (BillingRun)System.Web.Hosting.ApplicationHost.CreateApplicationHost(typeof(BillingRun), "/", Directory.GetCurrentDirectory());
        return site.Run(args.Length > 0 ? DateTime.Parse(args[0]) : DateTime.Today);
    }

    public int Run(DateTime date)
    {
        // bin's System.Data.Entity (the build's copy that carries EF's resources) before anything needs EF; the site's
        // culture; the connection strings that the setting DatabaseConfig names, as the site's Application_Start does.
        Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin", "System.Data.Entity.dll"));
        var globalization = (System.Web.Configuration.GlobalizationSection)ConfigurationManager.GetSection("system.web/globalization");
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(globalization.Culture);    // the site's dates and amounts
        return Bill(date, ConfigurationManager.AppSettings["DatabaseConfig"]);
    }

    static int Bill(DateTime date, string database)
    {
        IxnerixEntitiesFactory.ConnectionString = database;
        IxnerixEntitiesFactory.ConnectionStringSqlClient = database + "_SqlClient";

        int failed = 0;
        foreach (tblBilling due in BillingManager.Instance.GetAllValidBillingFromDateForActiveCustomers(date))
        {
            tblBilling billing = BillingManager.Instance.GetBillingById(due.pkId);    // on its own, not tied to the list's company
            tblInvoice last = InvoiceManager.Instance.GetInvoiceWithLatestValidToDateByCompanyId(billing.FkCompanyId);
            if (last != null && last.validTo >= date)
                continue;    // invoiced through the date already

            string invoiceId = "";
            string result = InvoiceManager.Instance.CreateInvoiceFromBilling(billing, ref invoiceId, true);
            tblInvoice invoice = InvoiceManager.Instance.GetInvoiceById(invoiceId);
            Console.WriteLine(billing.companyName + ": " + result);
            if (result != "ok" || invoice == null)
            {
                failed++;
                continue;
            }

            // The code joins the PDF's folder with a Windows separator; the file as this machine names it.
            string pdf = new InvoicePDFSave().GetFileNameAndPathFromInvoice(invoice).Replace('\\', Path.DirectorySeparatorChar);
            string subject = "Faktura " + invoice.invoiceNumber + " från Exempelbolaget";
            string body = "Hej,\n\nhär kommer faktura " + invoice.invoiceNumber + " för perioden " + invoice.validFrom.ToShortDateString() + " -- " +
                invoice.validTo.ToShortDateString() + ". Betalas senast " + invoice.payDate.ToShortDateString() + ".\n";
            if (invoice.emailAdress != null && EmailManager.SendInvoiceMailWithAttachment(body, invoice.emailAdress, subject, new List<string> { pdf }))
            {
                InvoiceManager.Instance.MarkInvoiceAsSent(invoiceId);
                Console.WriteLine("  " + Path.GetFileName(pdf) + " skickad till " + invoice.emailAdress);
            }
            else
                Console.WriteLine("  " + Path.GetFileName(pdf) + " skickas per post");
        }
        return failed;
    }
}
