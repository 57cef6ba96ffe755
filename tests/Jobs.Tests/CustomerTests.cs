/*
 * Drives the admin's customer, project and activity pages through WebForms postbacks and checks
 * each saved row in the database. Each step needs the key the previous one stored: the customer's
 * pkId goes into the project form's hfCustomer, and the project's pkId into the activity form's
 * hfProject.
 */
using System;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Customers and projects (~/kunder.aspx, ~/projekt.aspx, ~/aktiviteter.aspx: ctrl/customer/*): a customer, a project
    /// of it and an activity of the project. The menu leaves the pages out for a company without those modules.
    /// </summary>
    public class CustomerTests
    {
        [Fact]
        public void AdminMakesACustomerWithAProjectAndAnActivity()
        {
            var (b, companyId, _) = ScheduleTests.Admin();
            Assert.DoesNotContain("Kunder och projekt", b.Text);     // the trial has neither CustomerRegister nor ProjectTimeReporting

            // Posting btnAdd returns the page whose form the next Post sends, along with the
            // hidden fields of that answer.
            b.Get("kunder.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbCustomerName", "Bageriet AB"), ("tbCustomerNr", "K-17"), ("tbCity", "Umeå"), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            // The row is looked up by name and company, so a customer of the same name in another
            // company is not matched.
            var customer = Db.Row("SELECT pkId, customerNr, city, active FROM tblCustomer WHERE customerName = 'Bageriet AB' AND fkCompanyId = @c", ("@c", companyId));
            Assert.Equal(new object[] { "K-17", "Umeå", true }, new[] { customer[1], customer[2], customer[3] });

            b.Get("projekt.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbProjectName", "Ombyggnad"), ("tbProjectNr", "P-1"), ("tbRate", "450"), ("hfCustomer", (string)customer[0]), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            var project = Db.Row("SELECT pkId, projectCode FROM tblProject WHERE projectName = 'Ombyggnad' AND fkCustomerId = @c", ("@c", customer[0]));
            Assert.Equal("P-1", project[1]);
            Assert.Contains("Bageriet AB - Ombyggnad", b.Text);

            b.Get("aktiviteter.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbActivityName", "Rivning"), ("tbActivityCode", "A1"), ("tbRate", "500"), ("hfProject", (string)project[0]), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            var activity = Db.Row("SELECT activityCode FROM tblProjectActivity WHERE activityName = 'Rivning' AND fkProjectId = @p", ("@p", project[0]));
            // The null-conditional lets a missing activity row fail the assertion as a null.
            Assert.Equal("A1", activity?[0]);
            // A fresh Get lists the activity under its customer and project names, joined with " -
            // ".
            Assert.Contains("Bageriet AB - Ombyggnad - Rivning", b.Get("aktiviteter.aspx").Text);
        }
    }
}
