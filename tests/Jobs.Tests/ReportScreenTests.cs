/*
 * These tests exercise the report screens of the shared company, reached through Company.LogIn.
 * Each test makes its own employee, with a random last name or number, so its rows can be told
 * apart from those of other runs. Shifts come from AttestTests.Shift and attested times from
 * AttestTests.Attest. The test then posts the page's period postback through PostBack and checks
 * the page text. Modules 17 and 11 are switched on with Company.EnableModule before logging in.
 * The downloaded XML exports are validated against schema files, found by walking up from the test
 * assembly to the folder that holds start.sh.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The report screens of "Attest och rapporter" in the shared company, from the shifts and attested times each test
    /// makes for an employee of its own: "Lönerapport" (~/lonerapport.aspx, ctrlNewSalary) with its PAXml and Hogia files
    /// (~/Export/XMLexport2.aspx, validated against 012_ASP/src/ExportXmlSchemas), "Flexsaldo" (ctrlFlexSaldoReport),
    /// "Tidbank" (ctrlTimeBank, module 17, its page method ~/Ajax/timebank/TimeBank.aspx/UpdateUserTimebank) and "Ekonomi"
    /// (ctrlDynamicEconomyReport, module 11, with the turnover dialog ~/Ajax/EditTurnoverDialog.aspx).
    /// Each screen's period is posted as its "Visa" button does (__doPostBack of the control with "setDate:1").
    /// </summary>
    public class ReportScreenTests
    {
        /// <summary>An employee (level 100) with an employee number, made on ~/personal.aspx; returns his id.</summary>
        static string Employee(Browser admin, string lastName, string number) =>
            UsersTests.NewEmployee(admin, "Bertil", "0707654321", ("tbLastname", lastName), ("tbExternalEmployeeNumber", number)).userId;

        /// <summary>
        /// The id of the schema named Testschema at any station of the shared company. Being an
        /// expression-bodied property, it runs the query on every read.
        /// </summary>
        internal static string Testschema => ScheduleTests.Id("SELECT s.pkId FROM tblSchema s JOIN tblStation t ON t.pkId = s.fkStationId WHERE t.fkCompanyId = @c AND s.name = 'Testschema'", ("@c", Company.Id));

        /// <summary>Posts the current page as its script's __doPostBack(control, argument) does, with the given fields.</summary>
        static Browser PostBack(Browser b, string argument, params (string, string)[] fields)
        {
            // Takes the control name from the first __doPostBack('control','argument') call on the
            // page whose argument equals the one given. The argument is regex-escaped, so a value
            // like "setDate:1" is matched literally.
            string target = Regex.Match(b.Html, "__doPostBack\\('([^']*)','" + Regex.Escape(argument) + "'\\)").Groups[1].Value;
            Assert.True(target != "", "no postback " + argument + " on the page: " + b.Text);
            // The posted fields are followed by __EVENTTARGET and __EVENTARGUMENT, the pair a
            // postback script sends.
            return b.Post(fields.Concat(new[] { ("__EVENTTARGET", target), ("__EVENTARGUMENT", argument) }).ToArray());
        }

        /// <summary>
        /// Date boxes are posted as yyyy-MM-dd.
        /// </summary>
        static (string, string) Day(string box, DateTime day) => (box, day.ToString("yyyy-MM-dd"));

        [Fact]
        public void SalaryReportListsTheAttestedShiftsWithTheirHours()
        {
            var admin = Company.LogIn();
            string lastName = "Lön" + Guid.NewGuid().ToString("N").Substring(0, 6), userId = Employee(admin, lastName, "4711");
            DateTime day = DateTime.Today.AddDays(-20);
            AttestTests.Shift(admin, Testschema, userId, day, "08:00", "16:00");
            AttestTests.Shift(admin, Testschema, userId, day.AddDays(1), "08:00", "16:00");
            // The report lines below show 08:00-17:00 and 09:00-16:00 as the attested times of
            // these two days.
            AttestTests.Attest(admin, userId, day, "08:00", "17:00", "08:00", "16:00");
            AttestTests.Attest(admin, userId, day.AddDays(1), "09:00", "16:00", "08:00", "16:00");

            admin.Get("lonerapport.aspx");
            PostBack(admin, "setDate:1", Day("tbDateStart", day), Day("tbDateEnd", day.AddDays(1)), ("hfLoadUser", userId));

            string text = admin.Text;
            Assert.Contains("Bertil " + lastName, text);
            Assert.Contains(day.ToString("yyyy-MM-dd") + " Dag Teststation / Testschema 08:00-16:00 08:00-17:00", text);
            Assert.Contains(day.AddDays(1).ToString("yyyy-MM-dd") + " Dag Teststation / Testschema 08:00-16:00 09:00-16:00", text);
            // 9 h plus 7 h makes 16. The flex part may be missing or hold any signed number with a
            // comma.
            Assert.Matches("Ej Ob: 16 (Flex: [-0-9,]+ )?Total: 16 ", text);                      // 9 h and 7 h attested
        }

        [Fact]
        public void FlexReportShowsTheSaldoTheAttestGaveAndMarksItBeyondTheLimit()
        {
            var admin = Company.LogIn();
            string lastName = "Flex" + Guid.NewGuid().ToString("N").Substring(0, 6), userId = Employee(admin, lastName, "4712");
            admin.Get("meny70.aspx");                                          // flex on for him, the company's limits at ±30 minutes
            // Drops the four flex fields, matched by their name ending, from the page's form
            // fields and then adds them again with new values, so each is posted only once.
            var fields = AttestTests.FormFields(admin).Where(f => !Regex.IsMatch(f.Item1, "\\$(useFlexTime|attestFlexSaldo|maxFlexSaldo|minFlexSaldo)$")).ToList();
            fields.AddRange(new[] { ("useFlexTime", "on"), ("attestFlexSaldo", "on"), ("maxFlexSaldo", "30"), ("minFlexSaldo", "-30"), ("hfUserIds", userId), ("btnSaveInfo", "Spara") });
            admin.Post(fields.ToArray());
            DateTime day = DateTime.Today.AddDays(-5);
            AttestTests.Shift(admin, Testschema, userId, day, "08:00", "16:00");
            AttestTests.Attest(admin, userId, day, "08:00", "17:00", "08:00", "16:00");

            admin.Get("flexsaldo.aspx");
            PostBack(admin, "setDate:1", ("hfLoadUser", userId));

            // Captures the row's class and its number. An attest of 08:00-17:00 against an
            // 08:00-16:00 shift gives 60 minutes, beyond the +30 limit posted above, hence the
            // class trFlexSaldoBeyondEdge.
            var row = Regex.Match(admin.Html, "<tr class=\"([^\"]*)\"><td>Bertil " + lastName + "</td><td>(\\d+)</td>");
            Assert.True(row.Success, admin.Text);
            Assert.Equal("60", row.Groups[2].Value);                            // the hour over the shift
            Assert.Equal("trFlexSaldoBeyondEdge", row.Groups[1].Value);
        }

        [Fact]
        public void TimeBankComparesAttestedWithScheduledTimeAndSavesANewBank()
        {
            // The module is switched on before LogIn, so the new session sees the time bank menu.
            Company.EnableModule("17");
            var admin = Company.LogIn();
            string lastName = "Bank" + Guid.NewGuid().ToString("N").Substring(0, 6), userId = Employee(admin, lastName, "4713");
            DateTime day = DateTime.Today.AddDays(-30);
            AttestTests.Shift(admin, Testschema, userId, day, "08:00", "16:00");
            AttestTests.Attest(admin, userId, day, "08:00", "17:30", "08:00", "16:00");

            admin.Get("tidbank.aspx");
            PostBack(admin, "setDate:1", Day("tbDateStart", day), Day("tbDateEnd", day));
            // 5/7 of 480 is 342.86 minutes, shown as 5:42. Attested 08:00-17:30 is 9:30 against an
            // 8:00 shift.
            string row = "Bertil " + lastName + " Anställd 5:42 8:00 9:30 1:30 3:48";   // a day is 5/7 of 480 min; attested 9:30 is 1:30 over the shift
            // Before any update the bank column is 0:00.
            Assert.Contains(row + " 0:00 (", admin.Text);

            // timeToBank is in minutes: 90 is the 1:30, and the page method answers "ok".
            Assert.Equal("ok", admin.PageMethod("Ajax/timebank/TimeBank.aspx/UpdateUserTimebank", new { userId, date = day.ToString("yyyy-MM-dd"), timeToBank = "90" }));
            PostBack(admin, "setDate:1", Day("tbDateStart", day), Day("tbDateEnd", day));
            Assert.Contains(row + " 1:30 (" + day.ToString("yyyy-MM-dd") + ") 3:00", admin.Text);   // suggested: the bank plus the 1:30
            Assert.Equal(90, Db.Row("SELECT timeBank FROM tblUsersExtended WHERE fkUserId = @u", ("@u", userId))[0]);
        }

        [Fact]
        public void EconomyReportShowsTheWeeksTurnoverAndHoursOfTheTickedSchema()
        {
            Company.EnableModule("11");
            var admin = Company.LogIn();
            // A new schema, so the economy figures hold only this test's shifts.
            string schemaId = ScheduleTests.NewSchema(admin, Company.Id, "Ekonomi" + Guid.NewGuid().ToString("N").Substring(0, 6), Company.AdminId);
            var station = Db.Row("SELECT t.pkId, t.name FROM tblStation t JOIN tblSchema s ON s.fkStationId = t.pkId WHERE s.pkId = @s", ("@s", schemaId));
            string unitId = ScheduleTests.Id("SELECT pkId FROM tblUnit WHERE fkCompanyId = @c", ("@c", Company.Id));
            admin.Get("Stationer.aspx?sk=" + station[0]);                     // the station in the economic group (unit)
            // Posts the station back with its own name, its unit's checkbox cb_{unitId} ticked and
            // a 00:00-23:59 day.
            admin.Post(("tbName", (string)station[1]), ("cb_" + unitId, "on"), ("tpStart_hf", "00:00"), ("tpEnd_hf", "23:59"), ("btnUpdate", "btnUpdate"));
            string userId = Employee(admin, "Eko" + Guid.NewGuid().ToString("N").Substring(0, 6), "4714");
            // (DayOfWeek + 6) % 7 is the number of days since Monday, with Sunday giving 6. On a
            // Wednesday it is (3+6)%7 = 2, so the date is today minus 9 days, the Monday of last
            // week.
            DateTime monday = DateTime.Today.AddDays(-7 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
            AttestTests.Shift(admin, schemaId, userId, monday, "08:00", "16:00");
            // 10:00-14:30 is 4.5 hours, the "4,5" of the Wednesday line.
            AttestTests.Shift(admin, schemaId, userId, monday.AddDays(2), "10:00", "14:30");

            admin.Get("Ajax/EditTurnoverDialog.aspx?d=" + monday.ToString("yyyy-MM-dd"));   // the report's turnover dialog
            string field = "_" + schemaId + "|" + unitId;
            // The boxes _1 and _3 carry the turnover that the report shows on the Monday (1 200)
            // and the Wednesday (900).
            admin.Post(("tbTurnover_1" + field, "1200"), ("tbTurnover_3" + field, "900"), ("tbSaveTurnoverYesterday", "Spara"));
            admin.Get("ekonomi.aspx");
            Assert.Contains("name=\"cbSchema\" value=\"" + schemaId + "_" + unitId + "\"", admin.Html);
            PostBack(admin, "setDate:1", Day("tbDateStart", monday), Day("tbDateEnd", monday.AddDays(6)), ("cbUnit", unitId), ("cbSchema", schemaId + "_" + unitId));

            string text = admin.Text;
            // 1200/8 = 150 and 900/4.5 = 200. Together that is 2 100 over 12,5 hours, printed with
            // space thousands and comma decimals.
            Assert.Contains(monday.ToString("yyyy-MM-dd") + " 0 1 200 8 150 0% ", text);          // Totalt: cost, turnover, hours, turnover per hour, share
            Assert.Contains(monday.AddDays(2).ToString("yyyy-MM-dd") + " 0 900 4,5 200 0% ", text);
            Assert.Contains("Totalt 0 2 100 12,5 ", text);
            Assert.Contains(monday.ToString("yyyy-MM-dd") + " 0 / 1 200 / 8 ", text);             // the schema's own cell
        }

        [Fact]
        public void PaXmlAndHogiaFilesOfTheAttestedShiftsValidateAgainstTheirSchemas()
        {
            var admin = Company.LogIn();
            // A random five-digit employee number finds this employee's entries in the export
            // files.
            string number = new Random().Next(10000, 99999).ToString(), userId = Employee(admin, "Xml" + Guid.NewGuid().ToString("N").Substring(0, 6), number);
            DateTime day = DateTime.Today.AddDays(-12);
            AttestTests.Shift(admin, Testschema, userId, day, "08:00", "16:00");
            AttestTests.Attest(admin, userId, day, "08:00", "17:00", "08:00", "16:00");
            admin.Get("lonerapport.aspx");
            PostBack(admin, "setDate:1", Day("tbDateStart", day), Day("tbDateEnd", day));
            // The union deal is the value of the first option of the selectExcelUnionExport list.
            string unionDeal = Regex.Match(admin.Html, "name=\"[^\"]*selectExcelUnionExport\"[^>]*>\\s*<option[^>]* value=\"([^\"]*)\"").Groups[1].Value;
            string export = "Export/XMLexport2.aspx?from=" + day.ToString("yyyy-MM-dd") + "&to=" + day.ToString("yyyy-MM-dd") + "&uid=" + unionDeal + "&un=Standard&sid=-1&sys=";

            // The PAXml schema is added with no target namespace. The employee's entry must show
            // the 9.00 hours attested from 08:00 to 17:00.
            string paxml = Valid(admin.Download(export + "paxml"), null, "paxml2.xsd");
            Assert.Matches("<tidtrans anstid=\"" + number + "\">\\s*<tidkod>ARB</tidkod>\\s*<datum>" + day.ToString("yyyy-MM-dd") + "</datum>\\s*<timmar>9.00</timmar>", paxml);
            string hogia = Valid(admin.Download(export + "hogiaexceptions"), "http://www.hogia.se/XMLSchemas/pa", "Hogia_PayRoll.xsd");
            Assert.Matches("<PayTypeInstruction>\\s*<employmentId>" + number + "</employmentId>", hogia);
        }

        /// <summary>The file's text, after checking that it validates (warnings included) against the shipped schema.</summary>
        static string Valid(byte[] file, string ns, string xsd)
        {
            string dir = Path.GetDirectoryName(typeof(ReportScreenTests).Assembly.Location);
            // Climbs one folder at a time until start.sh is found. At the root, GetDirectoryName
            // returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir);
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            // With this flag, warnings also reach the handler and fail the check, not only errors.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.Schemas.Add(ns, Path.Combine(dir, "012_ASP", "src", "ExportXmlSchemas", xsd));
            var errors = new StringBuilder();
            // Messages are collected, not thrown, so a single failure can list every problem
            // together with the file.
            settings.ValidationEventHandler += (s, e) => errors.AppendLine(e.Message);
            // Reading to the end is what drives the validation over the whole document.
            using (var reader = XmlReader.Create(new MemoryStream(file), settings))
                while (reader.Read()) { }
            // The bytes are read a second time for the text returned and shown on failure.
            string text = new StreamReader(new MemoryStream(file)).ReadToEnd();
            Assert.True(errors.Length == 0, errors + text);
            return text;
        }
    }
}
