/*
 * Checks the payroll workbook export end to end: each test prepares attested time through helpers
 * of other test classes, downloads the workbook over HTTP and looks inside its bytes. Cells
 * unpacks the xlsx as a zip, resolves shared strings and flattens the cell values of every
 * worksheet into one array, so a test can find a cell by its position next to a known text. The
 * first test exports with sid=-1, the second narrows the export to a cost centre chosen on the
 * page, and the third only checks that a period without shifts still returns a zip file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Salary export: the attested times of a trial company's employee leave as the payroll workbook of "Lönerapport"
    /// (~/Ajax/export/ExcelNewExport.aspx, 013 Excel.NewExcel on ClosedXML; the trial holds the HoursToPayroll module,
    /// not the Visma/PAXml ones). The file comes back and holds the employee with his hours.
    /// </summary>
    public class SalaryExportTests
    {
        /// <summary>The texts and numbers of a workbook's sheets, in the order they stand.</summary>
        static string[] Cells(byte[] xlsx)
        {
            // An xlsx is a zip package, read here straight from memory; GetEntry returns null for
            // a missing part, so a workbook without a shared string table fails with an exception
            // on Open.
            using (var zip = new ZipArchive(new MemoryStream(xlsx)))
            {
                string Read(string name) { using (var r = new StreamReader(zip.GetEntry(name).Open())) return r.ReadToEnd(); }
                // Text cells store an index into sharedStrings.xml rather than the text, so this
                // table is read first, with entities such as &amp; decoded. The patterns expect
                // the x: prefix on element names, so tags written without it give no matches.
                var strings = Regex.Matches(Read("xl/sharedStrings.xml"), "<x:t[^>]*>([^<]*)</x:t>").Cast<Match>().Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
                // Only cells that hold an x:v value are taken. A cell marked t="s" becomes the
                // shared string at that index, so t="s" with value 3 gives the fourth string;
                // other cells keep their raw value. Sheets follow zip entry order and cells follow
                // document order, so neighbouring value cells stay side by side in the array.
                return zip.Entries.Where(e => e.FullName.StartsWith("xl/worksheets/")).SelectMany(e =>
                    Regex.Matches(Read(e.FullName), "<x:c r=\"[A-Z]+\\d+\"([^>]*)><x:v>([^<]*)</x:v>").Cast<Match>()
                        .Select(m => m.Groups[1].Value.Contains("t=\"s\"") ? strings[int.Parse(m.Groups[2].Value)] : m.Groups[2].Value)).ToArray();
            }
        }

        [Fact]
        public void AttestedTimesLeaveAsThePayrollWorkbookWithTheirHours()
        {
            var (admin, _, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            // The period below runs from the day before this day to the day after, so the shift
            // lies inside it.
            DateTime day = DateTime.Today.AddDays(-3);
            AttestTests.Shift(admin, schemaId, employeeId, day, "08:00", "16:00");
            // The attested end is an hour later than the scheduled 16:00, so the sheet shows the
            // two apart, and 08:00 to 17:00 gives the 9 worked hours checked below.
            AttestTests.Attest(admin, employeeId, day, "08:00", "17:00", "08:00", "16:00");
            string from = day.AddDays(-1).ToString("yyyy-MM-dd"), to = day.AddDays(1).ToString("yyyy-MM-dd");

            admin.Get("lonerapport.aspx");
            Assert.Contains("Lönerapport", admin.Text);
            // orderByName carries a percent-encoded UTF-8 name, and onlyAttested=1 limits the
            // sheet to attested times.
            byte[] file = admin.Download("Ajax/export/ExcelNewExport.aspx?dateStart=" + from + "&dateEnd=" + to + "&uid=0&uname=Standard&orderByIndex=0&orderByName=Anst%C3%A4lld&onlyAttested=1&sid=-1");

            // A zip archive starts with the bytes "PK", so the first byte tells a workbook from a
            // text answer.
            Assert.Equal((byte)'P', file[0]);
            var cells = Cells(file);
            Assert.Contains("Bertil Berg", cells);
            Assert.Contains("850101-1234", cells);
            Assert.Contains("4711", cells);
            // The attested time anchors the row. The cell before it is the shift, and the cell two
            // after it is 17:00 minus 08:00, which is 9.
            int row = Array.IndexOf(cells, "08:00 - 17:00");          // the event row: shift, attested times, total time, worked hours ("Arb. Tim")
            // Index 0 would leave no shift cell before it, so the check needs more than zero. On
            // failure every cell is printed.
            Assert.True(row > 0, string.Join(" | ", cells));
            Assert.Equal("08:00 - 16:00", cells[row - 1]);
            Assert.Equal("9", cells[row + 2]);
        }

        [Fact]
        public void TheExcelButtonWithACostCentreChosenGivesTheWorkbookOfThatCostCentre()
        {
            var admin = Company.LogIn();
            // A random last name makes the new employee's row unique among the rows of earlier
            // runs in the same company.
            string lastName = "Kst" + Guid.NewGuid().ToString("N").Substring(0, 6), userId = UsersTests.NewEmployee(admin, "Bertil", "0707654321", ("tbLastname", lastName)).userId;
            DateTime day = DateTime.Today.AddDays(-4);
            AttestTests.Shift(admin, ReportScreenTests.Testschema, userId, day, "08:00", "16:00");
            AttestTests.Attest(admin, userId, day, "08:00", "17:00", "08:00", "16:00");
            string date = day.ToString("yyyy-MM-dd");

            admin.Get("lonerapport.aspx");                                                  // "Visa" with the day as the period
            // The postback target is read from the page's own __doPostBack call for setDate:1
            // rather than written out here. Posting it sets the period to the one day.
            admin.Post(("tbDateStart", date), ("tbDateEnd", date), ("__EVENTTARGET", Regex.Match(admin.Html, "__doPostBack\\('([^']*)','setDate:1'\\)").Groups[1].Value), ("__EVENTARGUMENT", "setDate:1"));
            // The value of the option named Teststation is the cost centre id sent as sid below.
            string station = Regex.Match(admin.Html, "<option value=\"([^\"]+)\">Teststation</option>").Groups[1].Value;     // Kostnadsställe
            Assert.Matches("function ExportSalaryExcel[^}]*'&statname=' \\+ encodeURIComponent\\(\\$\\('#' \\+ stationSelect \\+ ' option:selected'\\)\\.text\\(\\)\\)",
                admin.Get("static/js/export/export.js").Html);                              // the button's script sends the chosen one's id and name
            // The download repeats the script's query with sid and statname, so the sheet covers
            // that cost centre only and must still hold the new employee's attested row.
            byte[] file = admin.Download("Ajax/export/ExcelNewExport.aspx?dateStart=" + date + "&dateEnd=" + date + "&uid=0&uname=Standard&orderByIndex=0&orderByName=Anst%C3%A4lld&sid=" + station + "&statname=Teststation&onlyAttested=1");

            var cells = Cells(file);
            Assert.Contains("Bertil " + lastName, cells);
            Assert.Contains("08:00 - 17:00", cells);
        }

        [Fact]
        public void TheUnionDealWorkbookOfAPeriodWithoutShiftsComesBack()
        {
            var admin = Company.LogIn();
            // A period in 2001 gives an export without shifts, and the 'P' check shows it still
            // comes back as a zip file.
            byte[] file = admin.Download("Ajax/export/ExcelExport.aspx?dateStart=2001-01-01&dateEnd=2001-01-31&uid=0&uname=Standard&orderByIndex=0&orderByName=Anst%C3%A4lld");
            Assert.Equal((byte)'P', file[0]);
        }
    }
}
