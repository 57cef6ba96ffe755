using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using ClosedXML.Excel;
using Excel;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace App_Code.Tests
{
    public class ExcelExportTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "ixnerix-web-" + Guid.NewGuid().ToString("N"));

        public ExcelExportTests()
        {
            TestConfig.UseBinEntityFramework();
            Directory.CreateDirectory(Path.Combine(root, "excel"));
            WebRoot.Request(root, "http://localhost/ExcelExport.aspx");
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            Directory.Delete(root, true);
        }

        static ExcelObjectSaleryNew Person(string name)
        {
            return new ExcelObjectSaleryNew
            {
                Fullname = name,
                Event = new List<ExcelObjectEventInfoNew>
                {
                    new ExcelObjectEventInfoNew { EventDate = "2026-01-06", EventName = "Kväll 16-22", Hours = 6, KalkHours = 6,
                        TotalOB = new Dictionary<string, decimal> { { "OB1", 2 }, { "OB2", 0 } }, AbsenceHours = new Dictionary<string, decimal> { { "Sjuk", 1.5m } } },
                    new ExcelObjectEventInfoNew { EventDate = "2026-01-05", EventName = "Dag 08-16", Hours = 8, KalkHours = 8,
                        TotalOB = new Dictionary<string, decimal>(), AbsenceHours = null },
                },
                Hours = 14, TotalHours = 16, KalkHours = 14,
                TotalOB = new Dictionary<string, decimal> { { "OB1", 2 }, { "OB2", 0 } },
                timeBank = 12.5m, timeBankLastUpdate = new DateTime(2026, 1, 31),
                TotalYearHours = 100, TotalScheduledYearHours = 120,
            };
        }

        [Fact]
        public void SalaryReportGivesOneSheetPerPersonAndATotalSheet()
        {
            var agreement = new ExcelObjectSaleryListNew
            {
                Title = "Avtal: Handels",
                UnionDealName = "Handels",
                ObTypes = new List<string> { "OB1", "OB2" },
                AllAbsenceTypes = new List<tblAbsence> { new tblAbsence { absenceName = "Sjuk" }, new tblAbsence { absenceName = "VAB" } },
            };
            agreement.list.Add(Person("Anna Andersson"));
            agreement.list.Add(Person("Anna Andersson"));   // same name: the sheet takes the agreement after ':'

            string path = new ExcelReportsNewSalery().CreateReport(new List<ExcelObjectSaleryListNew> { agreement });

            Assert.Equal(Path.Combine(root, "excel"), Path.GetDirectoryName(path));
            using (var book = new XLWorkbook(new FileStream(path, FileMode.Open, FileAccess.Read)))
            {
                Assert.Equal(new[] { "Anna Andersson", "Anna Andersson (Handels)", "Handels" }, book.Worksheets.Select(w => w.Name).ToArray());

                var person = book.Worksheet("Anna Andersson");
                Assert.Equal(new[] { "Datum", "Pass", "OB1", "OB2", "Ej Ob", "Arb. Tim.", "Kalk Tim", "Sjuk", "VAB", "Total Frånvaro" },
                    Enumerable.Range(1, 10).Select(c => person.Cell(1, c).GetString()).ToArray());
                Assert.True(person.Cell(1, 1).Style.Font.Bold);
                Assert.Equal(XLColor.FromHtml("#838A6D"), person.Cell(1, 1).Style.Fill.BackgroundColor);
                Assert.Equal(XLColor.FromHtml("#ffffff"), person.Cell(1, 1).Style.Font.FontColor);
                // the name row, then the events in date order
                Assert.Equal("Anna Andersson", person.Cell(2, 1).GetString());
                Assert.Equal(new DateTime(2026, 1, 5), person.Cell(3, 1).GetDateTime());
                Assert.Equal("Dag 08-16", person.Cell(3, 2).GetString());
                Assert.Equal("Kväll 16-22", person.Cell(4, 2).GetString());
                Assert.Equal(2.0, person.Cell(4, 3).GetDouble());
                Assert.Equal(1.5, person.Cell(4, 8).GetDouble());
                Assert.Equal("0.00", person.Cell(4, 8).Style.NumberFormat.Format);
                // the totals row: OB and hours, then the summed absences, bold with a top border
                Assert.Equal(14.0, person.Cell(5, 5).GetDouble());
                Assert.Equal(1.5, person.Cell(5, 8).GetDouble());
                Assert.Equal(1.5, person.Cell(5, 10).GetDouble());
                Assert.True(person.Cell(5, 1).Style.Font.Bold);
                Assert.Equal(XLBorderStyleValues.Thin, person.Cell(5, 3).Style.Border.TopBorder);
                Assert.Equal("Timbank " + new DateTime(2026, 1, 31).ToShortDateString(), person.Cell(6, 2).GetString());
                Assert.Equal("Ackumulerad årsarbetstid", person.Cell(7, 2).GetString());

                var total = book.Worksheet("Handels");
                Assert.Equal("Avtal: Handels", total.Cell(1, 1).GetString());
                Assert.Equal(16.0, total.Cell(1, 1).Style.Font.FontSize);
                Assert.Equal("Datum", total.Cell(2, 1).GetString());
            }
        }

        [Fact]
        public void EachEventRowTotalsOnlyItsOwnAbsence()
        {
            var agreement = new ExcelObjectSaleryListNew
            {
                Title = "Avtal: Handels",
                UnionDealName = "Handels",
                ObTypes = new List<string> { "OB1", "OB2" },
                AllAbsenceTypes = new List<tblAbsence> { new tblAbsence { absenceName = "Sjuk" }, new tblAbsence { absenceName = "VAB" } },
            };
            var person = Person("Bo Berg");
            person.Event[0].AbsenceHours = new Dictionary<string, decimal> { { "Sjuk", 2m } };     // the day shift (Event lists by date)
            agreement.list.Add(person);

            string path = new ExcelReportsNewSalery().CreateReport(new List<ExcelObjectSaleryListNew> { agreement });

            using (var book = new XLWorkbook(new FileStream(path, FileMode.Open, FileAccess.Read)))
            {
                var sheet = book.Worksheet("Bo Berg");
                Assert.Equal(2.0, sheet.Cell(3, 10).GetDouble());     // "Total Frånvaro" of the day shift
                Assert.Equal(1.5, sheet.Cell(4, 10).GetDouble());     // of the evening shift: its own hours, not the day's added
            }
        }

        [Fact]
        public void NegativeTimeBankKeepsItsMinutes()
        {
            Assert.Equal(new[] { "-148:08", "-0:30", "8:15", "-2:00" },
                new[] { -8888, -30, 495, -120 }.Select(GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes).ToArray());
        }
    }
}
