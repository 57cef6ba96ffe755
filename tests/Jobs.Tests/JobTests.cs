/*
 * These tests drive the web program through a Browser the way a visitor would, and check both the
 * page that comes back and the rows that Db reads from the database. SignUp and LogIn are internal
 * helpers, and ModuleTests and the other test classes call them too. Each test signs up a company
 * of its own, with a fresh e-mail address, so no two tests share an admin or a company. The cookie
 * .IXNERIX is what the tests treat as a live session: it is present after a sign-up or login and
 * absent before one, after logout and after a refused login.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The entry jobs from the start page, as a visitor runs them: sign-up wizard (a trial company with its admin),
    /// login of that admin to the admin start page and its menus, a user made by the admin who then logs in,
    /// logout, and the refused logins (wrong password, company whose activeToDate has passed).
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Every admin made by SignUp gets this password, so other classes can log in with
        /// JobTests.Password.
        /// </summary>
        internal const string Password = "Hemligt.1";

        /// <summary>Signs a new company up through ~/wizard.aspx; returns its id (the wizard's redirect names it) and the admin's user name.</summary>
        internal static (Browser browser, string companyId, string admin) SignUp()
        {
            // Ten hex characters of a new Guid keep the address unique between runs. The address
            // is both the admin's user name and, as a later check shows, the company's Name.
            string email = "admin." + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.se";
            var b = new Browser().Get("wizard.aspx");
            b.Post(("adminEmail", email), ("adminCellphone", "0701234567"), ("adminPwd", Password), ("adminPwdRepeat", Password));
            // The company id is read from the query of the URL the wizard lands on: "cid="
            // followed by 36 hex digits and dashes, a Guid in its hyphenated form. If nothing
            // matches, Groups[1].Value is "" and the next line fails, showing the URL and the page
            // text.
            string companyId = Regex.Match(b.Url.Query, "cid=([0-9a-f-]{36})").Groups[1].Value;
            Assert.True(companyId != "", "the wizard did not reach its start page: " + b.Url + " " + b.Text);
            return (b, companyId, email);
        }

        internal static Browser LogIn(string user, string password)
        {
            // Get("") loads the start page, and the Post fills its login form and names btnLogin
            // as the button pressed.
            var b = new Browser().Get("");
            return b.Post(("tbUsername", user), ("tbPassword", password), ("btnLogin", "Logga in"));
        }

        [Fact]
        public void StartPageShowsTheLogin()
        {
            var b = new Browser().Get("");

            // Field names are matched only by their ending "$tbUsername" plus the closing quote,
            // so any naming-container prefix passes.
            Assert.Contains("$tbUsername\"", b.Html);
            Assert.Matches("<input type=\"password\" name=\"[^\"]*\\$tbPassword\"", b.Html);
            Assert.Contains("Logga in", b.Html);
            Assert.Contains("href=\"wizard.aspx\"", b.Html);
            Assert.False(b.HasCookie(".IXNERIX"));
        }

        [Fact]
        public void WizardCreatesATrialCompanyWithItsAdminWhoIsSignedIn()
        {
            var (b, companyId, admin) = SignUp();

            var company = Db.Row("SELECT Name, activeToDate, status, maxUsers FROM tblCompany WHERE pkId = @id", ("@id", companyId));
            Assert.Equal(admin, company[0]);
            Assert.Equal(DateTime.Today.AddDays(15), (DateTime)company[1]);   // the trial the wizard gives
            Assert.Equal(2, company[2]);                                      // CompanyStatus.Testar
            var user = Db.Row("SELECT UserLevel, fkCompanyId FROM tblUsers WHERE UserName = @u", ("@u", admin));
            // 500 is the level the wizard gives its admin. The user made in
            // AdminCreatesAUserWhoLogsIn posts ddlLevel 100.
            Assert.Equal(500, user[0]);
            Assert.Equal(companyId, user[1]);
            Assert.True(b.HasCookie(".IXNERIX"));
            Assert.Contains("Logga ut", b.Text);
        }

        [Fact]
        public void AdminLogsInToTheAdminStartPageWithTheMenusOfHisLevel()
        {
            var (_, _, admin) = SignUp();

            var b = LogIn(admin, Password);

            Assert.EndsWith("/adminStart.aspx", b.Url.AbsolutePath);
            Assert.True(b.HasCookie(".IXNERIX"));
            Assert.Contains("Startsida", b.Text);
            foreach (string menu in new[] { "Schema", "Tid", "Attest och rapporter", "Personal", "Inställningar", "Logga ut" })
                Assert.Contains(menu, b.Text);
        }

        [Fact]
        public void AdminCreatesAUserWhoLogsIn()
        {
            var (_, companyId, admin) = SignUp();
            string userName = "bertil." + Guid.NewGuid().ToString("N").Substring(0, 8);
            var b = LogIn(admin, Password).Get("personal.aspx");

            // Adding a user takes two posts: btnAdd first, then the filled form submitted with
            // btnUpdate.
            b.Post(("btnAdd", "btnAdd"));
            b.Post(("tbFirstname", "Bertil"), ("tbLastname", "Berg"), ("tbUsername", userName), ("tbPassword", "Bertil.77"),
                ("tbEmail", "bertil@example.se"), ("tbCellPhone", "0707654321"), ("tbPersonalNumber", "850101"), ("tbPersonalNumber2", "1234"),
                ("ddlLevel", "100"), ("rbUserActive", "rbUserActive"), ("hfId", ""), ("btnUpdate", "btnUpdate"));

            var user = Db.Row("SELECT FirstName, LastName, UserLevel, fkCompanyId FROM tblUsers WHERE UserName = @u", ("@u", userName));
            Assert.NotNull(user);
            // Assert.Equal compares the row element by element, so UserLevel must come back as the
            // int 100 and fkCompanyId must equal the id string.
            Assert.Equal(new object[] { "Bertil", "Berg", 100, companyId }, user);
            Assert.Contains("Bertil Berg", b.Text);

            var u = LogIn(userName, "Bertil.77");
            // A level-100 user also lands on adminStart.aspx; what sets him apart is the missing
            // meny70 link checked below.
            Assert.EndsWith("/adminStart.aspx", u.Url.AbsolutePath);
            Assert.Contains("Schema", u.Text);
            Assert.DoesNotContain("href=\"meny70.aspx\"", u.Html);           // an administrator's menu (Inställningar)
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            var (_, _, admin) = SignUp();
            var b = LogIn(admin, Password);

            b.Post(("lBtnLogut", "lBtnLogut"));

            Assert.False(b.HasCookie(".IXNERIX"));
            Assert.Contains("$tbUsername\"", b.Html);
            // Asking for adminStart.aspx directly after logout must give the login form again, not
            // the start page.
            b.Get("adminStart.aspx");
            Assert.Contains("$tbUsername\"", b.Html);
            Assert.DoesNotContain("Logga ut", b.Text);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var (_, _, admin) = SignUp();

            var b = LogIn(admin, "Fel.lösen1");

            Assert.False(b.HasCookie(".IXNERIX"));
            Assert.Contains("Fel login uppgifter.", b.Text);
            Assert.Contains("$tbUsername\"", b.Html);
        }

        [Fact]
        public void LoginIsRefusedWhenTheCompanysActiveToDateHasPassed()
        {
            var (_, companyId, admin) = SignUp();
            // Setting activeToDate to yesterday in the database is what makes the company's
            // licence lapse before the login below.
            Db.Execute("UPDATE tblCompany SET activeToDate = @d WHERE pkId = @id", ("@d", DateTime.Today.AddDays(-1)), ("@id", companyId));
            new Browser().Get("CompanyCache.aspx?companyId=" + companyId);    // the program's own reset of a changed company's cache

            var b = LogIn(admin, Password);

            Assert.False(b.HasCookie(".IXNERIX"));
            Assert.Contains("Licensen för företaget dit din användare är kopplad är inte aktiv.", b.Text);
        }
    }
}
