using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
        /// <summary>A customer (customer number K-nr) made on "Kunder" and its project (P-nr) at the rate on "Projekt".</summary>
        static (string name, string customerId, string projectId) CustomerWithProject(Browser b, string nr, string projectName, string rate)
        {
            string name = "Bageriet " + Guid.NewGuid().ToString("N").Substring(0, 6);
            b.Get("kunder.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbCustomerName", name), ("tbCustomerNr", "K-" + nr), ("tbCity", "Umeå"), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string customerId = (string)Db.Row("SELECT pkId FROM tblCustomer WHERE customerName = @n", ("@n", name))[0];
            b.Get("projekt.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbProjectName", projectName), ("tbProjectNr", "P-" + nr), ("tbRate", rate), ("hfCustomer", customerId), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            return (name, customerId, (string)Db.Row("SELECT pkId FROM tblProject WHERE fkCustomerId = @c", ("@c", customerId))[0]);
        }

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
            var (name, customerId, projectId) = CustomerWithProject(b, "71", "Ombyggnad kök", "450");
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

        /// <summary>A row reported on the project alone, after a row on one of its activities, counts in the total at the project's rate.</summary>
        [Fact]
        public void InvoiceBasisTotalCountsAProjectRowAfterAnActivityRow()
        {
            Company.EnableModule("7");
            var b = Company.LogIn();
            var (_, customerId, projectId) = CustomerWithProject(b, "73", "Fönsterbyte", "400");
            b.Get("aktiviteter.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbActivityName", "Kittning"), ("tbActivityCode", "A3"), ("tbRate", "500"), ("hfProject", projectId), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string kittning = "A_" + Db.Row("SELECT pkId FROM tblProjectActivity WHERE fkProjectId = @p", ("@p", projectId))[0];

            foreach (var (date, cpa) in new[] { ("2030-04-01", kittning), ("2030-04-02", "P_" + projectId) })
            {
                var saved = (Dictionary<string, object>)b.PageMethod("ajax/UpdateDB.aspx/AddWeekReportEvent", new { eventId = "", date, startTime = "", endTime = "", totalTime = "2.00", CPA = cpa });
                Assert.Equal("ok", saved["status"]);
                b.PageMethod("ajax/UpdateDB.aspx/AttestTimes", new { CPA = cpa, eventId = saved["itemId"], userId = Company.AdminId, startTime = "", endTime = "", eventDate = date, totalHours = "120" });
            }

            string basis = b.Get("Ajax/tidrapport/invoiceTimeReport.aspx?c=" + customerId + "&sd=2030-04-01&ed=2030-04-30").Text.Replace('\u00a0', ' ');
            Assert.Contains("Summa exkl. moms 1 800,00", basis);
        }

        /// <summary>
        /// With the module on, "Fakturering schema" (customerInfo with b=schema loads ~/Ajax/invoiceInfo/projectSummary.aspx):
        /// the period's shifts on the customer's project, a shift without activity at the project's rate, the sum, VAT and total.
        /// </summary>
        [Fact]
        public void InvoiceBasisFromTheScheduleTakesTheProjectRateForAShiftWithoutActivity()
        {
            Company.EnableModule("8");
            var b = Company.LogIn();
            var (name, customerId, projectId) = CustomerWithProject(b, "72", "Service", "600");
            ScheduleTests.NewSchema(b, Company.Id, name, Company.AdminId);
            Assert.True((bool)b.PageMethod(ScheduleTests.Proxy + "SetUsersOnSchema", new { newUsers = new[] { Company.AdminId } }));
            var shift = ScheduleTests.Shift(Company.AdminId, ScheduleTests.Monday, "08:00", "16:00", "Service");
            shift["hfAccountable"] = "P_" + projectId;      // the shift editor's "Kund/projekt"
            Assert.StartsWith("ok_", (string)b.PageMethod(ScheduleTests.Proxy + "CreateOrUpdateEvent", new { eventInfo = shift }));

            Assert.Contains("OpenCustomerInfo('" + customerId + "', 'schema')", b.Get("fakturaunderlag.aspx").Html);
            string basis = b.Get("Ajax/invoiceInfo/projectSummary.aspx?c=" + customerId + "&sd=" + ScheduleTests.Monday + "&ed=" + ScheduleTests.Monday).Text.Replace('\u00a0', ' ');
            Assert.Contains("Service 8.00 8.00 600 4 800,00", basis);
            Assert.Contains("Summa 4 800,00 Moms 25 % 1 200,00 Att betala 6 000,00", basis);
        }

        /// <summary>In the schedule's basis a shift without activity, after a shift on one of the project's activities, counts in the sum at the project's rate.</summary>
        [Fact]
        public void InvoiceBasisFromTheScheduleCountsAShiftWithoutActivityAfterAnActivityShift()
        {
            Company.EnableModule("8");
            var b = Company.LogIn();
            var (name, customerId, projectId) = CustomerWithProject(b, "74", "Städning", "600");
            b.Get("aktiviteter.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbActivityName", "Fönster"), ("tbActivityCode", "A4"), ("tbRate", "500"), ("hfProject", projectId), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string activityId = (string)Db.Row("SELECT pkId FROM tblProjectActivity WHERE fkProjectId = @p", ("@p", projectId))[0];
            ScheduleTests.NewSchema(b, Company.Id, name, Company.AdminId);
            Assert.True((bool)b.PageMethod(ScheduleTests.Proxy + "SetUsersOnSchema", new { newUsers = new[] { Company.AdminId } }));
            string monday = DateTime.Parse(ScheduleTests.Monday).AddDays(14).ToString("yyyy-MM-dd"), tuesday = DateTime.Parse(monday).AddDays(1).ToString("yyyy-MM-dd");   // a week of its own: the admin's other shifts stay apart
            foreach (var (date, shiftName, accountable) in new[] { (monday, "Fönster", "A_" + activityId), (tuesday, "Städning", "P_" + projectId) })
            {
                var shift = ScheduleTests.Shift(Company.AdminId, date, "08:00", "16:00", shiftName);
                shift["hfAccountable"] = accountable;
                Assert.StartsWith("ok_", (string)b.PageMethod(ScheduleTests.Proxy + "CreateOrUpdateEvent", new { eventInfo = shift }));
            }

            string basis = b.Get("Ajax/invoiceInfo/projectSummary.aspx?c=" + customerId + "&sd=" + monday + "&ed=" + tuesday).Text.Replace('\u00a0', ' ');
            Assert.Contains("Summa 8 800,00", basis);      // 8 h at 500 and 8 h at 600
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

        /// <summary>
        /// The maker's billing run (examples/BillingRun.cs, built and run by its README command): a billing row in force for
        /// an active customer company gets an invoice with its rows and PDF, mailed with the PDF to the billing address
        /// through the SMTP stand-in, and marked sent. The billing rows are the maker's back-office data: no screen makes them.
        /// </summary>
        [Fact]
        public void BillingRunMakesTheInvoicePdfAndMailsIt()
        {
            string companyId = Guid.NewGuid().ToString(), email = "ekonomi." + companyId.Substring(0, 8) + "@example.se";
            Db.Execute("INSERT INTO tblCompany (pkId, Name, createdDate, status, defaultAbsenceOnAllSchemas, fkUnionDealId, maxUsers, exportHogiaAbsenceOb, " +
                "exportPaXmlForMonthlyWage, exportRegularHours, exportTimklasser, exportObRegularHours, exportObTimklasser) " +
                "SELECT @c, 'Åkeri Öst AB', '2026-01-01', 100, false, MIN(pkId), 25, false, false, false, false, false, false FROM tblUnionDeal", ("@c", companyId));
            Db.Execute("INSERT INTO tblBilling (pkId, validFromDate, billingMonthInterval, billingAmount, customerRefFirstName, customerRefLastName, companyName, " +
                "companyLegalName, orgNumber, companyAdress1, zipCode, city, billingEmail, sendInvoiceByEmail, customerIdentity, billingSMSAmount, companyVAT, fkCompanyId) " +
                "VALUES (@b, '2026-01-01', 12, 36000, 'Eva', 'Ek', 'Åkeri Öst', 'Åkeri Öst AB', '556677-8899', 'Box 12', '90326', 'Umeå', @e, true, '1001', 0.45, 25, @c)",
                ("@b", Guid.NewGuid().ToString()), ("@e", email), ("@c", companyId));
            string root = Path.GetDirectoryName(typeof(InvoiceTests).Assembly.Location);
            while (!File.Exists(Path.Combine(root, "start.sh")))
                root = Path.GetDirectoryName(root);

            // README: the billing run of a date
            var run = Process.Start(new ProcessStartInfo("bash", "-c \"cd 012_ASP/src/_ && mcs -out:bin/BillingRun.exe -lib:bin " +
                "-r:System.Web,System.Configuration,System.Data.Entity,Ixnerix.BusinessLogic,Ixnerix.DataAccessLayer,Ixnerix.BusinessObject ../../../examples/BillingRun.cs " +
                "&& MONO_IOMAP=all mono bin/BillingRun.exe " + DateTime.Today.ToString("yyyy-MM-dd") + "\"") { WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true });
            string output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.True(run.ExitCode == 0, output);

            var invoice = Db.Row("SELECT pdfFileName, isSent, emailAdress FROM tblInvoice WHERE fkCompanyId = @c", ("@c", companyId));
            Assert.True(invoice != null, output);
            string pdf = (string)invoice[0];
            Assert.Equal(new object[] { true, email }, new[] { invoice[1], invoice[2] });
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(root, "012_ASP/src/_/App_Data/pdf/Ixnerix", pdf)));
            Assert.Equal("Licensavgift", ((string)Db.Row("SELECT d.description FROM tblInvoiceDetails d JOIN tblInvoice i ON i.pkId = d.fkInvoiceId WHERE i.fkCompanyId = @c AND d.rowNumber = 1", ("@c", companyId))[0]).Split(' ')[0]);
            string outside = Path.Combine(Environment.GetEnvironmentVariable("IXNERIX_RUN") ?? "/tmp/ixnerix", "outside", "mail");
            Assert.Contains(Directory.GetFiles(outside, "*.eml").Select(File.ReadAllText), m => m.Contains("To: " + email) && m.Contains("filename=" + pdf));
        }
    }
}
