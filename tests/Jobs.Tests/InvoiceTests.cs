using System;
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
