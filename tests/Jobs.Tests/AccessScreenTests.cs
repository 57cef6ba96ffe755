/*
 * Drives the running site through Browser sessions, as the company admin from Company.LogIn or as
 * a newly made employee. Each test posts forms or page methods and then checks the returned text,
 * rows read through Db, or, for a lost password, the mail files written under the run directory.
 * Shared helpers from UsersTests, ScheduleTests and JobTests make employees, schemas and shifts.
 * Random phone numbers, Guid suffixes and random user names keep each test's rows apart in the
 * shared company.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The access and user screens of the shared company, through their own fields: own settings (~/installningar.aspx),
    /// the login's lost-password page, the start page, the staff register and contact card, the user form
    /// (~/personal.aspx: salary rows, bank number, delete, competences) and the terms dialog.
    /// </summary>
    public class AccessScreenTests
    {
        /// <summary>
        /// The run directory comes from IXNERIX_RUN, with a fixed fallback; mails are read from the
        /// "mail" folder below it.
        /// </summary>
        static readonly string outside = Path.Combine(Environment.GetEnvironmentVariable("IXNERIX_RUN") ?? "/tmp/ixnerix", "outside");

        /// <summary>
        /// Next's upper bound is exclusive, so the suffix runs from 100000 to 999998 and the number
        /// always has ten digits.
        /// </summary>
        static string Phone() => "0706" + new Random().Next(100000, 999999);

        [Fact]
        public void OwnSettingsRefuseAWrongOldPasswordAndStoreTheNewOnes()
        {
            var (userName, userId) = UsersTests.NewEmployee(Company.LogIn(), "Sigrid", Phone());
            var b = JobTests.LogIn(userName, "Bertil.77").Get("installningar.aspx");
            // The pattern accepts both attribute orders. It matches a name ending in $tbPassOld
            // because the control's name carries a container prefix.
            Assert.Matches("<input name=\"[^\"]*\\$tbPassOld\" type=\"password\"|<input type=\"password\" name=\"[^\"]*\\$tbPassOld\"", b.Html);

            // A wrong old password stops the whole update, and the page says so.
            b.Post(("tbPass", "Nytt.Lösen7"), ("tbPass1", "Nytt.Lösen7"), ("tbPassOld", "fel"), ("btnUpdate", "Spara"));
            Assert.Contains("Ditt gamla lösenord stämmer inte.", b.Text);

            string mail = userName + ".ny@example.se";
            b.Post(("tbPass", "Nytt.Lösen7"), ("tbPass1", "Nytt.Lösen7"), ("tbPassOld", "Bertil.77"), ("tbMail", mail), ("tbMob", "0709998877"), ("btnUpdate", "Spara"));
            Assert.Contains("Inställningarna är nu ändrade.", b.Text);
            // The mobile number is read back from tblUsersExtended.
            Assert.Equal("0709998877", Db.Row("SELECT cellPhone FROM tblUsersExtended WHERE fkUserId = @u", ("@u", userId))[0]);
            Assert.Contains(mail, b.Get("Ajax/UserInfo.aspx?uid=" + userId).Text);    // stored encrypted, shown in clear, not the old one cached
            // The old password now fails and the new one lands on the admin start page.
            Assert.Contains("Fel login uppgifter.", JobTests.LogIn(userName, "Bertil.77").Text);
            Assert.EndsWith("/adminStart.aspx", JobTests.LogIn(userName, "Nytt.Lösen7").Url.AbsolutePath);
        }

        [Fact]
        public void LostPasswordPageMailsTheLoginToTheUsersDecryptedAddress()
        {
            var (userName, _) = UsersTests.NewEmployee(Company.LogIn(), "Tore", Phone());
            // A fresh Browser that is not logged in opens the lost-password view.
            var b = new Browser().Get("Default.aspx?LostPass=1");
            // The postback target is taken from the page's __doPostBack link, so posting it
            // replays a click on that link.
            string target = Regex.Match(b.Html, "__doPostBack\\('([^']+)','getLostPass:1'\\)").Groups[1].Value;

            b.Post(("__EVENTTARGET", target), ("__EVENTARGUMENT", "getLostPass:1"), ("tbUsernameOrTele", userName));

            Assert.Contains("lp=1", b.Url.Query);
            // Single fails if no mail, or more than one, is addressed to this user's envelope
            // address.
            string mail = Directory.GetFiles(Path.Combine(outside, "mail"), "*.eml").Select(File.ReadAllText).Single(m => m.Contains("X-Envelope-To: " + userName + "@example.se"));
            // The body is the block after the first blank line, and it is base64-encoded UTF-8.
            string body = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Split(mail, "\r?\n\r?\n")[1].Trim()));
            // The password is read from between the quotes after the "lösenord:" label.
            string password = Regex.Match(body, "lösenord: '([^']*)'").Groups[1].Value;
            Assert.EndsWith("/adminStart.aspx", JobTests.LogIn(userName, password).Url.AbsolutePath);     // the mailed password signs in
        }

        [Fact]
        public void StartPageListsTheUsersComingShifts()
        {
            var admin = Company.LogIn();
            var (userName, userId) = UsersTests.NewEmployee(admin, "Ulla", Phone());
            string schemaId = ScheduleTests.NewSchema(admin, Company.Id, "Kassa " + Guid.NewGuid().ToString("N").Substring(0, 6), Company.AdminId);
            // SetUsersOnSchema puts the employee on the schema; CreateOrUpdateEvent answers with
            // text starting "ok_" on success.
            Assert.True((bool)admin.PageMethod(ScheduleTests.Proxy + "SetUsersOnSchema", new { newUsers = new[] { userId } }));
            string tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            Assert.StartsWith("ok_", (string)admin.PageMethod(ScheduleTests.Proxy + "CreateOrUpdateEvent", new { eventInfo = ScheduleTests.Shift(userId, tomorrow, "09:00", "15:00", "Kassapass") }));

            var start = JobTests.LogIn(userName, "Bertil.77");

            Assert.Contains("Dina kommande pass", start.Text);
            // The start page shows the date, the time span and then the schema's name on one line.
            Assert.Matches(tomorrow + " 09:00-15:00.*Kassa", start.Text);
        }

        [Fact]
        public void StaffRegisterListsTheUserAndTheContactCardShowsHim()
        {
            var admin = Company.LogIn();
            // A fixed number is used here because the register shows it grouped, as in 070 - 123
            // 45 67.
            var (userName, userId) = UsersTests.NewEmployee(admin, "Vilgot", "0701234567");

            string register = admin.Get("personalregister.aspx").Text;
            Assert.Contains("Vilgot Berg", register);
            Assert.Contains("070 - 123 45 67", register);
            string card = admin.Get("Ajax/UserInfo.aspx?uid=" + userId).Text;
            Assert.Contains("Vilgot Berg", card);
            Assert.Contains(userName + "@example.se", card);
            Assert.Contains("Användare", card);
        }

        /// <summary>A user made on ~/personal.aspx with a bank number and one salary row (the row the form's script puts in tbSalaryData).</summary>
        static (Browser admin, string userId) UserWithSalary()
        {
            var admin = Company.LogIn();
            // A Guid suffix keeps the user name unique, and the id is later looked up by that
            // name.
            string userName = "lon." + Guid.NewGuid().ToString("N").Substring(0, 8);
            // btnAdd first opens an empty form; the next post fills and saves it.
            admin.Get("personal.aspx").Post(("btnAdd", "btnAdd"));
            admin.Post(("tbFirstname", "Lisa"), ("tbLastname", "Lön"), ("tbUsername", userName), ("tbPassword", "Bertil.77"), ("tbEmail", userName + "@example.se"),
                ("tbPersonalNumber", "850101"), ("tbPersonalNumber2", "1234"), ("ddlLevel", "100"), ("rbUserActive", "rbUserActive"),
                ("tbClearingnummer", "8327"), ("tbKontonummer", "1234567890"),
                ("tbSalaryData", "[{\"pkId\":\"\",\"DateStart\":\"2026-01-01\",\"DateEnd\":\"Tillsvidare\",\"IsMonthly\":\"Timme\",\"Salary\":\"152.50\",\"HourSalary\":\"152.50\"}]"),
                ("hfId", ""), ("btnUpdate", "btnUpdate"));
            // The new user's id is found by user name, since the form's post does not return it.
            return (admin, ScheduleTests.Id("SELECT pkId FROM tblUsers WHERE UserName = @u", ("@u", userName)));
        }

        [Fact]
        public void UserFormShowsTheSalaryRowsAndTheBankNumberInClearAndKeepsIt()
        {
            var (b, userId) = UserWithSalary();
            string stored = (string)Db.Row("SELECT bankAccount FROM tblUsersExtended WHERE fkUserId = @u", ("@u", userId))[0];
            // The stored bank number differs from what was typed, so the column does not hold it
            // in clear.
            Assert.NotEqual("1234567890", stored);

            UsersTests.Pick(b.Get("personal.aspx"), userId);
            var form = UsersTests.Form(b.Html).ToDictionary(f => f.Item1, f => f.Item2);
            // b.Field turns the short control name into the full posted name that Form returns.
            Assert.Equal("1234567890", form[b.Field("tbKontonummer")]);
            Assert.Equal("8327", form[b.Field("tbClearingnummer")]);
            // The saved row now has a pkId, the amounts may come back as 152.5 or 152.50, and
            // IsMonthly begins with "Tim".
            Assert.Matches("var rows = \\[\\{\"pkId\":\"[^\"]+\",\"HourSalary\":152\\.50?,\"IsMonthly\":\"Tim[^\"]*\",\"Salary\":152\\.50?,\"DateStart\":\"2026-01-01\"", b.Html);

            // Posting every field back as it was shown must leave the stored bank value byte for
            // byte the same.
            b.Post(form.Select(f => (f.Key, f.Value)).Concat(new[] { ("btnUpdate", "btnUpdate") }).ToArray());     // saved unchanged
            Assert.Equal(stored, Db.Row("SELECT bankAccount FROM tblUsersExtended WHERE fkUserId = @u", ("@u", userId))[0]);
        }

        [Fact]
        public void AdminDeletesAUserWithoutShifts()
        {
            var (b, userId) = UserWithSalary();

            UsersTests.Pick(b.Get("personal.aspx"), userId);
            b.Post(("btnDelete", "btnDelete"));

            Assert.Null(Db.Row("SELECT pkId FROM tblUsers WHERE pkId = @u", ("@u", userId)));
            // After the delete, the page no longer links to the user with ?sk=.
            Assert.DoesNotContain("?sk=" + userId, b.Html);
        }

        [Fact]
        public void CompetenceGivenOnTheUserFormAndItsShiftsListedWhenTakenAway()
        {
            var admin = Company.LogIn();
            var (_, userId) = UsersTests.NewEmployee(admin, "Kalle", Phone());
            string name = "Truck " + Guid.NewGuid().ToString("N").Substring(0, 6);
            admin.Get("kompetenser.aspx").Post(("btnAdd", "btnAdd"));
            admin.Post(("tbName", name), ("tbAlias", "Får köra truck"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string competenceId = Db.Row("SELECT pkId FROM tblCompetence WHERE competenceName = @n", ("@n", name))[0].ToString();

            UsersTests.Pick(admin.Get("personal.aspx"), userId);
            // The user form renders one checkbox per competence, with the id as its value.
            Assert.Contains("class=\"cbCompetence\" value=\"" + competenceId + "\"", admin.Html);
            var form = UsersTests.Form(admin.Html).ToDictionary(f => f.Item1, f => f.Item2);
            // The chosen competence ids travel in the hidden field, not in the checkbox itself.
            admin.Post(form.Select(f => (f.Key, f.Value)).Concat(new[] { ("hfctrlCompetenceListSelectCompIds", competenceId), ("btnUpdate", "btnUpdate") }).ToArray());
            // The ?[0] turns a missing row into null, so the check fails on equality instead of
            // throwing.
            Assert.Equal(true, Db.Row("SELECT hasCompetence FROM tblUserCompetence WHERE fkUserId = @u AND fkCompetenceId = @c", ("@u", userId), ("@c", int.Parse(competenceId)))?[0]);

            // a coming shift that needs the competence: taking it away lists the shift
            ScheduleTests.NewSchema(admin, Company.Id, "Lager " + Guid.NewGuid().ToString("N").Substring(0, 6), Company.AdminId);
            Assert.True((bool)admin.PageMethod(ScheduleTests.Proxy + "SetUsersOnSchema", new { newUsers = new[] { userId } }));
            var shift = ScheduleTests.Shift(userId, DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"), "07:00", "12:00", "Truckpass");
            // CompetenceIds makes the shift require the new competence.
            shift["CompetenceIds"] = competenceId;
            Assert.StartsWith("ok_", (string)admin.PageMethod(ScheduleTests.Proxy + "CreateOrUpdateEvent", new { eventInfo = shift }));
            const string page = "ctrl/competence/CompetenceUnauthorizedUserEvents.aspx";

            var taken = (Dictionary<string, object>)admin.PageMethod(page + "/CheckFutureEventsForUser", new { userId, competenceId });
            // The same call with "0" is the control case: it counts no shift, while the real
            // competence gives ID 1.
            var other = (Dictionary<string, object>)admin.PageMethod(page + "/CheckFutureEventsForUser", new { userId, competenceId = "0" });

            Assert.Equal(1, taken["ID"]);
            Assert.Equal(0, other["ID"]);
            Assert.Contains("Truckpass", admin.Get(page + "?u=" + userId + "&c=" + competenceId).Text);
        }

        [Fact]
        public void StartPageOpensNewTermsAndTheAdminAcceptsThem()
        {
            // The new row takes id max + 1 and mustAcceptDirect set to true.
            Db.Execute("INSERT INTO tblTermsAndCondition (id, name, createdDate, mustAcceptDirect) SELECT max(id) + 1, @n, @d, @m FROM tblTermsAndCondition",
                ("@n", "Allmänna villkor " + Guid.NewGuid().ToString("N").Substring(0, 4)), ("@d", DateTime.Now), ("@m", true));     // a new version, as the maker adds it
            // The newest terms are taken as the row with the highest id.
            string name = (string)Db.Row("SELECT name FROM tblTermsAndCondition ORDER BY id DESC")[0];
            var b = Company.LogIn();
            // The start page's script opens the dialog only while the rendered condition is true.
            Assert.Contains("if (true) $(function () { OpenDialog('/Ajax/V2/TermsAndConditionDialog.aspx'", b.Html);
            Assert.Contains(name, b.Get("Ajax/V2/TermsAndConditionDialog.aspx").Text);

            // The accept page method takes no arguments and answers with MessageCode 0.
            var answer = (Dictionary<string, object>)b.PageMethod("Ajax/V2/TermsAndConditionDialog.aspx/AcceptTermsAndCondition", new { });

            Assert.Equal(0, answer["MessageCode"]);
            // Once the terms are accepted the condition renders as false, so the dialog no longer
            // opens.
            Assert.Contains("if (false)", b.Get("adminStart.aspx").Html);
        }
    }
}
