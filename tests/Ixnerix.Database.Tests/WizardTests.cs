/*
 * Runs the sign-up wizard's company creation against the database and checks what it stored. The
 * constructor gives the business layer an HttpContext before loading configuration. The test
 * builds a trial company with info and invoice rows, an admin, and six staff users. It loads the
 * "__Global Admin" user as creator and calls CreateCompanyForWizard. It then rereads everything in
 * a fresh context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.Database.Tests
{
    /// <summary>The sign-up wizard's company creation (007 CompanyManager.CreateCompanyForWizard) on the schema and its lookup rows.</summary>
    [Collection("database")]
    public class WizardTests
    {
        public WizardTests(DatabaseFixture db)
        {
            // The business layer caches through HttpContext.Current.Cache, as in a request.
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/", ""), new System.Web.HttpResponse(new System.IO.StringWriter()));
            DatabaseFixture.LoadConfig();
        }

        [Fact]
        public void SignUpCreatesATrialCompanyWithItsDefaults()
        {
            // A GUID prefix makes the name unique, so the Single lookup below finds just this
            // run's company on a shared database.
            var name = "Wizardföretaget " + Guid.NewGuid().ToString().Substring(0, 8);
            var company = new tblCompany
            {
                Name = name, status = 2, activeToDate = DateTime.Today.AddDays(15),
                tblCompanyInfo = new tblCompanyInfo { longname = name, streetAddress = "Gatan 1", zipCode = 11122, city = "Stockholm", country = "Sweden", email = "a@b.se", teleNumber = "0701234567" },
                tblCompanyInvoiceInfo = new tblCompanyInvoiceInfo { address = "Gatan 1", zipCode = 11122, city = "Stockholm", country = "Sweden", custReference = "Anna A" }
            };
            var admin = new tblUsers { FirstName = "Anna", LastName = "Andersson", Email = "a@b.se", UserLevel = 500, Password = "hemligt1" };
            tblUsers creator;
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                creator = db.tblUsers.First(u => u.UserName == "__Global Admin");

            // Six staff users with last names "1" to "6" and level 100; they are given no user
            // names here.
            var staff = Enumerable.Range(1, 6).Select(i => new tblUsers { FirstName = "Person", LastName = i.ToString(), UserLevel = 100 }).ToList();
            CompanyManager.Instance.CreateCompanyForWizard(company, admin, creator, staff, out var createdAdmin, "hemligt1");

            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                // Include loads tblCompanyInfo with the company so longname can be read from it.
                var created = db.tblCompany.Include("tblCompanyInfo").Single(c => c.Name == name);
                Assert.Equal(DateTime.Today.AddDays(15), created.activeToDate);
                Assert.Equal(name, created.tblCompanyInfo.longname);
                var users = db.tblUsers.Where(u => u.tblCompany.pkId == created.pkId).ToList();
                Assert.Contains(users, u => u.UserLevel == 500 && u.FirstName == "Anna");
                // Besides the given users, the wizard must have added a "__RequestJobbUser" user
                // to the company.
                Assert.Contains(users, u => u.UserName == "__RequestJobbUser");
                Assert.Equal(6, users.Count(u => u.FirstName == "Person"));
                Assert.Equal(5, db.tblProductMapping.Count(p => p.tblCompany.pkId == created.pkId && p.Enabled));
                // Assert.All passes on an empty list, so a company with no events satisfies this
                // line too.
                Assert.All(db.tblEvent.Where(e => e.tblUsers.tblCompany.pkId == created.pkId).ToList(), e => Assert.Equal(TimeSpan.Zero, e.dateStart.TimeOfDay));   // the demo shifts lie on their dates
            }
        }
    }
}
