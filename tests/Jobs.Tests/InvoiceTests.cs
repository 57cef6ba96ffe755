using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Invoices: invoicing is a module (InvoiceTimeReport / InvoiceSchema / InvoiceBasic) that the sign-up wizard's trial
    /// does not hold, and the program has no admin path that switches a module on, so a trial admin on
    /// "Fakturaunderlag" (~/fakturaunderlag.aspx, ctrlInvoiceInfo) gets neither invoicing tab nor its customers.
    /// </summary>
    public class InvoiceTests
    {
        /// <summary>
        /// With the module on, "Fakturering tidrapport" lists the customer (OpenCustomerInfo opens
        /// ~/Ajax/invoiceInfo/customerInfo.aspx with the period, which loads ~/Ajax/tidrapport/invoiceTimeReport.aspx): the
        /// attested rows of the period per project and activity, with the activity's rate or else the project's, the sums,
        /// VAT and total. A row reported with from/to times counts its minutes.
        /// </summary>
        [Fact]
        public void InvoiceBasisFromReportedTimeShowsHoursRatesSumsAndVat()
        {
            Company.EnableModule("7");
            var b = Company.LogIn();
            string name = "Bageriet " + Guid.NewGuid().ToString("N").Substring(0, 6);
            b.Get("kunder.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbCustomerName", name), ("tbCustomerNr", "K-71"), ("tbCity", "Umeå"), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string customerId = (string)Db.Row("SELECT pkId FROM tblCustomer WHERE customerName = @n", ("@n", name))[0];
            b.Get("projekt.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbProjectName", "Ombyggnad kök"), ("tbProjectNr", "P-71"), ("tbRate", "450"), ("hfCustomer", customerId), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string projectId = (string)Db.Row("SELECT pkId FROM tblProject WHERE fkCustomerId = @c", ("@c", customerId))[0];
            b.Get("aktiviteter.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbActivityName", "Rivning"), ("tbActivityCode", "A1"), ("tbRate", "500"), ("hfProject", projectId), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            b.Get("aktiviteter.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbActivityName", "Målning"), ("tbActivityCode", "A2"), ("tbRate", ""), ("hfProject", projectId), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string rivning = "A_" + Db.Row("SELECT pkId FROM tblProjectActivity WHERE fkProjectId = @p AND activityName = 'Rivning'", ("@p", projectId))[0];
            string malning = "A_" + Db.Row("SELECT pkId FROM tblProjectActivity WHERE fkProjectId = @p AND activityName = 'Målning'", ("@p", projectId))[0];

            // The week report's and the attest screen's page methods: 08:00-16:30 on Rivning, 2 h 05 min on Målning.
            foreach (var (date, from, to, hours, cpa) in new[] { ("2030-03-04", "08:00", "16:30", "", rivning), ("2030-03-05", "", "", "2.05", malning) })
            {
                var saved = (Dictionary<string, object>)b.PageMethod("ajax/UpdateDB.aspx/AddWeekReportEvent", new { eventId = "", date, startTime = from, endTime = to, totalTime = hours, CPA = cpa });
                Assert.Equal("ok", saved["status"]);
                b.PageMethod("ajax/UpdateDB.aspx/AttestTimes", new { CPA = cpa, eventId = saved["itemId"], userId = Company.AdminId, startTime = from, endTime = to, eventDate = date, totalHours = hours == "" ? "" : "125" });
            }

            Assert.Contains("OpenCustomerInfo('" + customerId + "', 'tidrapport')", b.Get("fakturaunderlag.aspx").Html);
            Assert.Contains(name + " Kundnr K-71", b.Get("Ajax/invoiceInfo/customerInfo.aspx?c=" + customerId + "&sd=2030-03-01&ed=2030-03-31&b=tidrapport").Text);
            string basis = b.Get("Ajax/tidrapport/invoiceTimeReport.aspx?c=" + customerId + "&sd=2030-03-01&ed=2030-03-31").Text.Replace('\u00a0', ' ');
            Assert.Contains("Ombyggnad kök (10.35 tim)", basis);
            Assert.Contains("Rivning 8.30 500,00 4 250,00", basis);
            Assert.Contains("Målning 2.05 450,00 937,50", basis);
            Assert.Contains("Summa exkl. moms 5 187,50 Moms 25 % 1 296,88 Att fakturera inkl. moms 6 484,38", basis);
        }

        [Fact]
        public void TrialCompanyIsRefusedTheInvoicingModule()
        {
            var (_, companyId, admin) = JobTests.SignUp();
            Assert.Null(Db.Row("SELECT m.PkId FROM tblProductMapping m JOIN tblProduct p ON p.PkId = m.fkProductId WHERE m.fkCompanyId = @c AND m.Enabled = true AND p.Description LIKE 'Invoice%'",
                ("@c", companyId)));
            var b = JobTests.LogIn(admin, JobTests.Password);

            b.Get("fakturaunderlag.aspx");

            Assert.EndsWith("/fakturaunderlag.aspx", b.Url.AbsolutePath);
            Assert.Contains("Fakturaunderlag", b.Text);
            Assert.DoesNotContain("Fakturering schema", b.Text);
            Assert.DoesNotContain("Fakturering tidrapport", b.Text);
            Assert.DoesNotContain("class=\"customers\"", b.Html);
        }
    }
}
