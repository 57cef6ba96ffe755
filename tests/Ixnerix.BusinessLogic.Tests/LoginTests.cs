using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    /// <summary>
    /// Sign-in (UserManger.LoginWebUser) of a company made by the sign-up wizard: the trial company's admin gets
    /// in with the password given in the wizard; once the company's licence has run out the login is refused.
    /// </summary>
    [Collection("database")]
    public class LoginTests
    {
        public LoginTests(DatabaseFixture db)
        {
            // A request of an application rooted at this folder: Mono's cache and forms authentication read the
            // application's paths from the AppDomain's data.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", Path.GetDirectoryName(typeof(LoginTests).Assembly.Location) + Path.DirectorySeparatorChar);
            HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
            DatabaseFixture.LoadConfig();
        }

        [Fact]
        public void TrialAdminSignsInUntilTheLicenceRunsOut()
        {
            var name = "Inloggningsföretaget " + Guid.NewGuid().ToString().Substring(0, 8);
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
            // The wizard's six employee rows, as ctrlWizard hands them on.
            var staff = Enumerable.Range(1, 6).Select(i => new tblUsers { FirstName = "Person", LastName = i.ToString(), UserLevel = 100 }).ToList();
            tblUsers createdAdmin;
            Assert.True(CompanyManager.Instance.CreateCompanyForWizard(company, admin, creator, staff, out createdAdmin, "hemligt1"));

            var um = new UserManger();
            string reason;
            Assert.True(um.LoginWebUser(createdAdmin.UserName, "hemligt1", 30, false, out reason), reason);
            Assert.NotNull(HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName]);
            Assert.False(um.LoginWebUser(createdAdmin.UserName, "hemligt2", 30, false, out reason));
            // MELVALIN.Users' login reads the same hashed row
            MELVALIN.Data.DataBase.DBEngine.Instance.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["IxnerixEntities_SqlClient"].ConnectionString;
            Assert.True(new MELVALIN.Users.User().Login(createdAdmin.UserName, "hemligt1"));

            Assert.True(CompanyManager.Instance.DeactivateCompany(createdAdmin.FkCompanyId));
            Assert.False(um.LoginWebUser(createdAdmin.UserName, "hemligt1", 30, false, out reason));
            Assert.StartsWith("Licensen för företaget", reason);
        }
    }
}
