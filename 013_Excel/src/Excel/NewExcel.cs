/*
 * Builds a ClosedXML workbook of pay-basis data for a period: an overview sheet with one table per
 * group, and one sheet per person that lists each event with its hours. CreateExcelFile makes the
 * base workbook and writes the overview header. It then walks SalaryData.GroupList: for each user
 * it finds or creates a detail sheet, fills its event table and links it from the user's overview
 * row. Row positions pass between helpers as ref int counters, so each helper must leave the
 * counter where the next one writes. Every header, data and footer helper reads the ShowFlex
 * company setting separately to decide whether a Flex column is inserted.
 */
using ClosedXML.Excel;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Excel
{
    public class NewExcel
    {
        /// <summary>
        /// Returns an empty workbook with event tracking off, a row height of 25, a default cell
        /// style of indent 2 with vertical centering, and no grid lines. Its document properties
        /// are filled from the current company and user. Sheets added later start from these
        /// defaults unless a helper overrides them, as the group tables do with indent 0.
        /// </summary>
        public ClosedXML.Excel.XLWorkbook CreateBaseWorkBook()
        {
            string companyName = IxbeDex.CurrentCompany.GetCompany().Name;

            var workBook = new XLWorkbook(XLEventTracking.Disabled)
            {
                Properties =
                {
                    Author = IxbeDex.CurrentUser.User.FullName,
                    Title = "Löneunderlag för " + companyName,
                    Subject = "Lön",
                    Category = "Löneunderlag",
                    Comments = "Filen skapad via Resursbokning",
                    Company = companyName
                },
                EventTracking = XLEventTracking.Disabled,
                RowHeight = 25,
                Style = { Alignment = { Indent = 2, Vertical = XLAlignmentVerticalValues.Center } },
                ShowGridLines = false
            };
            return workBook;
        }
        /// <summary>
        /// Decrypts the stored email, account number and clearing number before they are written on
        /// a person's sheet.
        /// </summary>
        private readonly SimpleAes twoWay = new SimpleAes();

        private ThemeColors _CurrentTheme;
        /// <summary>
        /// The instance is created on first read, so every helper shares one ThemeColors instance
        /// for the life of this NewExcel object.
        /// </summary>
        private ThemeColors CurrentTheme
        {
            get
            {
                if (_CurrentTheme == null)
                    _CurrentTheme = new ThemeColors();

                return _CurrentTheme;
            }
            set { _CurrentTheme = value; }
        }

        /// <summary>
        /// Palette for the whole workbook. The four-argument FromArgb calls take alpha first, so
        /// HeaderBackgroundLight and FooterBackgroundLight are the HeaderBackground and
        /// FooterBackground colours at alpha 150. The Dark row colours mark the OB block inside
        /// shaded data rows. SchemaTime versus AttestedSchemaTime shows whether an event's
        /// scheduled time was kept.
        /// </summary>
        private class ThemeColors
        {
            public XLColor HeaderBackground = XLColor.FromArgb(149, 174, 177);
            public XLColor HeaderBackgroundLight = XLColor.FromArgb(150, 149, 174, 177);
            public XLColor HeaderBackgroundDark = XLColor.FromArgb(99, 131, 135);
            public XLColor OddRowBackground = XLColor.FromArgb(233, 238, 239);
            public XLColor OddRowBackgroundDark = XLColor.FromArgb(203, 214, 219);
            public XLColor EvenRowBackground = XLColor.White;
            public XLColor EvenRowBackgroundDark = XLColor.FromArgb(254, 255, 235);
            public XLColor FooterBackground = XLColor.FromArgb(190, 205, 207);
            public XLColor FooterBackgroundLight = XLColor.FromArgb(150, 190, 205, 207);
            public XLColor TextColor = XLColor.FromArgb(57, 90, 94);
            public XLColor UnderlineColor = XLColor.FromArgb(57, 90, 94);
            public XLColor BorderColor = XLColor.FromArgb(150, 150, 150);
            public XLColor SchemaTime = XLColor.FromArgb(234, 234, 223);
            public XLColor AttestedSchemaTime = XLColor.FromArgb(214, 255, 214);
        }

        /// <summary>
        /// Returns the workbook in memory; saving or streaming it is up to the caller.
        /// </summary>
        public XLWorkbook CreateExcelFile(ExcelSalaryList SalaryData, DateTime dateStart, DateTime dateEnd, int UnionDealId, string UnionDealName, string groupingName)
        {
            XLWorkbook wb = CreateBaseWorkBook();
            GenerateMainPage(SalaryData, dateStart, dateEnd, UnionDealId, UnionDealName, groupingName, wb);
            return wb;
        }
        /// <summary>
        /// Widths for the overview sheet. Column 2 starts each table, and columns 2–3 hold the
        /// merged name. Columns beyond 6 keep the workbook default.
        /// </summary>
        private void SetDefaultColumnWidths(IXLWorksheet ws)
        {
            ws.Column(2).Width = 15;
            ws.Column(3).Width = 25;
            ws.Column(4).Width = 12;
            ws.Column(5).Width = 12;
            ws.Column(6).Width = 12;
        }
        /// <summary>
        /// Same layout as the overview but with wider columns 4–6, which on a person's sheet hold
        /// the schedule name and the scheduled and attested time spans.
        /// </summary>
        private void SetUserSheetColumnWidths(IXLWorksheet ws)
        {
            ws.Column(2).Width = 15;
            ws.Column(3).Width = 25;
            ws.Column(4).Width = 25;
            ws.Column(5).Width = 16;
            ws.Column(6).Width = 16;
        }
        /// <summary>
        /// Writes the overview header and then hands off to GenerateGroups. Trace of wRow: the
        /// company title goes on row 1, and the post-increment leaves 2. The pre-increments put
        /// creation time and period on row 3, the creator on row 4 and the union deal on row 5.
        /// Adding 2 starts the first group at row 7, leaving row 6 blank.
        /// </summary>
        private void GenerateMainPage(ExcelSalaryList SalaryData, DateTime dateStart, DateTime dateEnd, int UnionDealId, string UnionDealName, string groupingName, XLWorkbook wb)
        {
            int wRow = 1; //Row index
            // This name must stay equal to the sheet name in the back-link built in
            // CreateSheetForUser, or every link back from a person's sheet breaks.
            IXLWorksheet ws = wb.Worksheets.Add("Översikt");

            SetDefaultColumnWidths(ws);

            ws.Cell(wRow, 3).Value = IxbeDex.CurrentCompany.GetCompany().Name;
            ws.Range(wRow, 3, wRow, 6).Row(1).Merge();
            ws.Cell(wRow, 3).Style.Font.FontSize = 26;
            ws.Cell(wRow++, 3).Style.Font.FontColor = CurrentTheme.TextColor;

            ws.Cell(++wRow, 2).Value = "Filen skapad:";
            ws.Cell(wRow, 2).Style.Font.SetBold();
            ws.Cell(wRow, 3).Value = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString();
            ws.Range(wRow, 3, wRow, 4).Row(1).Merge();
            ws.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            ws.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            ws.Cell(wRow, 5).Value = "Period:";
            ws.Cell(wRow, 5).Style.Font.SetBold();
            ws.Cell(wRow, 6).Value = dateStart.ToShortDateString() + " t.o.m. " + dateEnd.ToShortDateString();
            IXLRange period = ws.Range(wRow, 6, wRow, 8).Row(1).Merge();
            period.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            period.Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            ws.Cell(++wRow, 2).Value = "Skapad av:";
            ws.Cell(wRow, 2).Style.Font.SetBold();
            ws.Cell(wRow, 3).Value = IxbeDex.CurrentUser.User.FullName;
            ws.Range(wRow, 3, wRow, 4).Row(1).Merge();
            ws.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            ws.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            ws.Cell(++wRow, 2).Value = "Kollektivavtal:";
            ws.Cell(wRow, 2).Style.Font.SetBold();
            ws.Cell(wRow, 3).Value = UnionDealName;
            ws.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            ws.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            // Rows 3 to 6 are bottom-aligned so labels sit on the thin underlines of their value
            // cells instead of in the vertical centre set by the base style.
            ws.Range(3, 1, 6, 10).Style.Alignment.SetVertical(XLAlignmentVerticalValues.Bottom);

            wRow += 2;
            GenerateGroups(SalaryData, groupingName, ws, ref wb, wRow, dateStart, dateEnd, UnionDealName);
        }
        /// <summary>
        /// Writes one overview row for a user and advances row by one. The name, merged over
        /// columns 2–3, links to cell A1 of the person's sheet; the sheet name is quoted so names
        /// with spaces still resolve. A check mark goes in column 1 when every event is attested.
        /// LINQ's All also returns true for a user with no events, so such a user gets the mark
        /// too.
        /// </summary>
        private void GenerateUserRow(IXLWorksheet ws, ExcelUserAndEventList usr, ExcelSalaryListGroup grp, ref int row, IXLWorksheet wsUser)
        {
            if (usr.Events.All(f => f.Event.IsAttested))
            {
                IXLCell cell = ws.Cell(row, 1);
                cell.Value = "√";
                cell.Style.Font.FontColor = XLColor.Green;
                cell.Style.Font.SetBold();
                cell.Style.Font.FontSize = 16;
            }

            int col = 2;
            IXLCell cNewRow = ws.Cell(row, col);
            cNewRow.Value = usr.User.FullName;
            cNewRow.Hyperlink = new XLHyperlink("'" + wsUser.Name + "'!A1");
            cNewRow.Style.Font.Underline = XLFontUnderlineValues.None;
            cNewRow.Style.Font.FontColor = XLColor.Black;
            // ++col makes the merge span columns 2–3, and the col++ after it skips the merged pair
            // so totals start at column 4.
            ws.Range(row, col, row, ++col).Row(1).Merge();
            col++; //Merging
            // With ShowFlex on, totals fill columns 4–9 (time, hours, Kalk, Flex, absence, EjOB)
            // and OB starts at column 10; with it off, OB starts at column 9.
            // GenerateHeaderRowForUserList must take the same branch for the columns to match.
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalTime, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalHours, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.KalkHours, 2, MidpointRounding.AwayFromZero);
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.ShowFlex))
                ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalFlex, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalAbsence, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.EjOB, 2, MidpointRounding.AwayFromZero);

            int colOBForRow = col;
            // OB values are placed by position, so they line up under the group's OBTypeAcronyms
            // headers only when the user's OBList holds the same keys in the same order.
            foreach (var OB in usr.Total.OBList)
            {
                ws.Cell(row, col++).Value = decimal.Round(OB.Value, 2, MidpointRounding.AwayFromZero);
            }
            int colOBForRowLast = col - 1;
            // Event classes are looked up by the group's acronyms, so a class the user lacks is
            // written as 0 and the column count matches the header.
            foreach (string EvClassType in grp.EventClassTypeAcronyms)
            {
                decimal res = 0;
                string check = EvClassType;
                if (usr.Total.EventClassList.ContainsKey(check))
                {
                    res = usr.Total.EventClassList[check];
                }
                ws.Cell(row, col++).Value = decimal.Round(res, 2, MidpointRounding.AwayFromZero);
            }
            IXLRange obCells = ws.Range(row, colOBForRow, row, colOBForRowLast);
            // Shading alternates on the absolute sheet row number, not the position within the
            // group, so a group that starts on an odd row begins with the odd colour. The OB block
            // gets the darker variant of the row colour.
            if (row % 2 == 0)
            {
                ws.Range(row, 2, row, ws.Row(row).LastCellUsed().Address.ColumnNumber).Style.Fill.BackgroundColor = CurrentTheme.EvenRowBackground;
                obCells.Style.Fill.BackgroundColor = CurrentTheme.EvenRowBackgroundDark;
            }
            else
            {
                ws.Range(row, 2, row, ws.Row(row).LastCellUsed().Address.ColumnNumber).Style.Fill.BackgroundColor = CurrentTheme.OddRowBackground;
                obCells.Style.Fill.BackgroundColor = CurrentTheme.OddRowBackgroundDark;
            }
            row++;
        }
        /// <summary>
        /// Writes a two-row header. row is advanced first so the row above the column titles can
        /// carry the merged 'Ob' and 'Timklass' captions. When called from GenerateGroups, that
        /// caption row is the hint row: the hint merge covers columns 2–7, and the OB captions
        /// start at column 9 or 10. On return, row points to the first user row.
        /// </summary>
        private void GenerateHeaderRowForUserList(IXLWorksheet ws, ExcelSalaryListGroup grp, ref int row)
        {
            int col = 2;
            row++;
            ws.Cell(row, col).Value = "Namn";
            ws.Range(row, col, row, ++col).Row(1).Merge();
            col++; //Merging
            ws.Cell(row, col++).Value = "Tot. Tid";
            ws.Cell(row, col++).Value = "Arb. Tim";
            ws.Cell(row, col++).Value = "Kalk. Tim";
            // Must branch on ShowFlex exactly like GenerateUserRow, or every later column shifts
            // by one.
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.ShowFlex))
                ws.Cell(row, col++).Value = "Flex";
            ws.Cell(row, col++).Value = "Frånvaro";
            ws.Cell(row, col++).Value = "EjOB";

            int colOB = col;
            foreach (string acro in grp.OBTypeAcronyms)
            {
                ws.Cell(row, col++).Value = acro;
            }
            int colOBLast = col - 1;
            int colEvClass = col;
            // With no acronyms, colOBLast is colOB minus one. The guard keeps the caption and its
            // merge from landing on unrelated cells in that case.
            if (grp.OBTypeAcronyms.Count > 0)
            {
                ws.Cell(row - 1, colOB).Value = "Ob";

                IXLRange obRange = ws.Range(row - 1, colOB, row - 1, colOBLast);
                obRange.Merge();
                obRange.Style.Fill.BackgroundColor = CurrentTheme.FooterBackground;
                obRange.Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
                IXLRange obTop = ws.Range(row, colOB, row, colOBLast);
                obTop.Style.Fill.BackgroundColor = CurrentTheme.HeaderBackgroundDark;
            }
            foreach (string EvClass in grp.EventClassTypeAcronyms)
            {
                ws.Cell(row, col++).Value = EvClass;
            }
            int colEvClassLast = col - 1;
            if (grp.EventClassTypeAcronyms.Count > 0)
            {
                ws.Cell(row - 1, colEvClass).Value = "Timklass";
                IXLRange EVlass = ws.Range(row - 1, colEvClass, row - 1, colEvClassLast);
                EVlass.Merge();
                EVlass.Style.Fill.BackgroundColor = CurrentTheme.HeaderBackgroundLight;
                EVlass.Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            }
            // Styles the row from its first to its last used cell, so the span follows however
            // many OB and event-class columns were added.
            IXLRange header = ws.Range(ws.Row(row).FirstCellUsed(), ws.Row(row).LastCellUsed());
            header.Style.Fill.BackgroundColor = CurrentTheme.HeaderBackground;
            header.Style.Font.SetBold();
            header.Style.Font.FontColor = XLColor.White;

            row++;
        }
        /// <summary>
        /// Creates and names a person's sheet and fills the info block in rows 1 to 8; the event
        /// table is written later from row 11. The sheet's Author is set to the user's pkId.
        /// CreateSheetForUser compares it to tell a sheet of this user from a same-named sheet of
        /// another person.
        /// </summary>
        private IXLWorksheet GenerateNewSheetForUser(IXLWorksheet wsUser, XLWorkbook wb, string sheetName, ExcelUserAndEventList usr, DateTime dateStart, DateTime dateEnd, string UnionDealName)
        {
            wsUser = wb.Worksheets.Add(sheetName);
            wsUser.Author = usr.User.pkId;

            int wRow = 3;
            wsUser.Cell(1, 4).Value = usr.User.FullName;
            wsUser.Range(1, 4, wRow, 6).Row(1).Merge();
            wsUser.Cell(1, 4).Style.Font.FontSize = 26;
            wsUser.Cell(1, 4).Style.Font.FontColor = CurrentTheme.TextColor;

            wsUser.Cell(1, 6).Value = dateStart.ToShortDateString() + " - " + dateEnd.ToShortDateString();
           
            wsUser.Cell(wRow, 2).Value = "Kollektivavtal:";
            wsUser.Cell(wRow, 2).Style.Font.SetBold();
            wsUser.Cell(wRow, 3).Value = UnionDealName;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wsUser.Cell(wRow, 5).Value = "Anst.nr:";
            wsUser.Cell(wRow, 5).Style.Font.SetBold();
            wsUser.Cell(wRow, 6).Value = usr.User.ExternalEmployeeNumber;
            IXLRange emplNumber = wsUser.Range(wRow, 6, wRow, 7).Row(1).Merge();
            emplNumber.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            emplNumber.Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wsUser.Cell(wRow, 9).Value = "Adress:";
            wsUser.Cell(wRow, 9).Style.Font.SetBold();
            wsUser.Cell(wRow, 10).Value = usr.User.Adress;
            IXLRange adress = wsUser.Range(wRow, 10, wRow, 14).Row(1).Merge();
            adress.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            adress.Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wRow++; //++ (3)
            wsUser.Cell(wRow, 2).Value = "Anst. grad:";
            wsUser.Cell(wRow, 2).Style.Font.SetBold();
            // Weekly hours assume a five-day week: 480 minutes per day gives 480 × 5 / 60 = 40.
            // The period figure multiplies the same daily minutes by DateHelper.GetBusinessDays
            // for the report dates, so 21 business days give 21 × 480 / 60 = 168.
            wsUser.Cell(wRow, 3).Value = decimal.Round((usr.User.workMinutesPerDay * 5) / 60, 2, MidpointRounding.AwayFromZero) + " / v. (" + decimal.Round(DateHelper.GetBusinessDays(dateStart, dateEnd) * usr.User.workMinutesPerDay / 60, 2, MidpointRounding.AwayFromZero) + " period)";
            wsUser.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wsUser.Cell(wRow, 5).Value = "Pers.nr:";
            wsUser.Cell(wRow, 5).Style.Font.SetBold();
            wsUser.Cell(wRow, 6).Value = usr.User.PersonalNumber;
            IXLRange persNumber = wsUser.Range(wRow, 6, wRow, 7).Row(1).Merge();
            persNumber.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            persNumber.Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wsUser.Cell(wRow, 10).Value = usr.User.PostalCode + " " + usr.User.City;
            IXLRange postCode = wsUser.Range(wRow, 10, wRow, 14).Row(1).Merge();
            postCode.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            postCode.Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wRow++; //++ (4)
            wsUser.Cell(wRow, 2).Value = "Ack. årstid:";
            wsUser.Cell(wRow, 2).Style.Font.SetBold();
            wsUser.Cell(wRow, 3).Value = usr.TotalYearWorkHours;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wsUser.Cell(wRow, 5).Value = "E-post:";
            wsUser.Cell(wRow, 5).Style.Font.SetBold();
            // The stored value passes through twoWay.TryToDecryptString before being shown, as do
            // the account and clearing numbers below.
            wsUser.Cell(wRow, 6).Value = twoWay.TryToDecryptString(usr.User.Email);
            IXLRange email = wsUser.Range(wRow, 6, wRow, 8).Row(1).Merge();
            email.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            email.Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wRow++; //++ (5)
            wsUser.Cell(wRow, 2).Value = "Ack. schema:";
            wsUser.Cell(wRow, 2).Style.Font.SetBold();
            wsUser.Cell(wRow, 3).Value = usr.TotalSchedueledHours;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wRow++; //++ (6)
            wsUser.Cell(wRow, 2).Value = "Kontonummer:";
            wsUser.Cell(wRow, 2).Style.Font.SetBold();
            wsUser.Cell(wRow, 3).Value = twoWay.TryToDecryptString(usr.AccountNumber);
            wsUser.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;
            
            wsUser.Cell(wRow, 5).Value = "Lön:";
            wsUser.Cell(wRow, 5).Style.Font.SetBold();
            wsUser.Cell(wRow, 6).Value = usr.Salary;
            wsUser.Cell(wRow, 6).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 6).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;

            wRow++; //++ (7)
            wsUser.Cell(wRow, 2).Value = "Clearingnummer:";
            wsUser.Cell(wRow, 2).Style.Font.SetBold();
            wsUser.Cell(wRow, 3).Value = twoWay.TryToDecryptString(usr.ClearingNumber);
            wsUser.Cell(wRow, 3).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 3).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;
            
            wsUser.Cell(wRow, 5).Value = "Lönetyp:";
            wsUser.Cell(wRow, 5).Style.Font.SetBold();
            wsUser.Cell(wRow, 6).Value = usr.SalaryType;
            wsUser.Cell(wRow, 6).Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            wsUser.Cell(wRow, 6).Style.Border.BottomBorderColor = CurrentTheme.UnderlineColor;
            // Rows 3–8 are bottom-aligned so labels sit on the underlines of their values, as on
            // the overview.
            wsUser.Range(3, 1, 8, 12).Style.Alignment.SetVertical(XLAlignmentVerticalValues.Bottom);

            return wsUser;
        }

        /// <summary>
        /// Finds or creates the sheet for a user and sets its back-link. rowForUser is changed only
        /// when an existing sheet of this same user is reused.
        /// </summary>
        private IXLWorksheet CreateSheetForUser(
        ExcelUserAndEventList usr, 
        ExcelSalaryListGroup grp, 
        string name, 
        ref int rowForUser, 
        ref XLWorkbook wb, 
        IXLCell LinkedFromCell, 
        int wbRow, 
        DateTime dateStart, 
        DateTime dateEnd, 
        string UnionDealName)
        {
            IXLWorksheet wsUser;
            string safeUserSheetName = Ixnerix.Common.Util.StripSwedishCharsAndMakeAlphaNumeric(usr.User.FullName);
            // Names of 29 or more characters are cut to 28. The longest suffix the loop below adds
            // is '_19', so the longest sheet name is 28 + 3 = 31 characters, Excel's sheet-name
            // limit. For example, a 35-character name keeps its first 28 characters and, on
            // clashes, becomes '..._1' up to '..._19'.
            if (safeUserSheetName.Length >= 29)
            {
                safeUserSheetName = safeUserSheetName.Substring(0, 28);
            }

            if (!wb.TryGetWorksheet(safeUserSheetName, out wsUser))
            {
                wsUser = GenerateNewSheetForUser(wsUser, wb, safeUserSheetName, usr, dateStart, dateEnd, UnionDealName);
            }
            else
            {
                //Sheet name does exist, lets check if the sheet name exists for this user or if its another user with same name
                int cNo = 0; //Try to find a sheet nonUsed for this user
                bool foundSheet = false;
                string appendName = safeUserSheetName;
                // Tries the base name, then base_1 up to base_19. A sheet whose Author is this
                // user's pkId is reused, and the next table starts two rows below its last used
                // row, leaving one blank row. Otherwise the first free name gets a new sheet. So
                // two people with the same name get 'Name' and 'Name_1', while one person listed
                // in two groups gets both tables on one sheet.
                while (!foundSheet && cNo < 20)
                {
                    if (cNo > 0)
                        appendName = safeUserSheetName + "_" + cNo;
                    if (wb.TryGetWorksheet(appendName, out wsUser))
                    {
                        if (wsUser.Author == usr.User.pkId)
                        {
                            rowForUser = wsUser.LastRowUsed().RowNumber() + 2;
                            foundSheet = true;
                        }
                        else
                        {
                            cNo++;
                        }
                    }
                    else
                    {
                        if (!wb.TryGetWorksheet(appendName, out wsUser))
                        {
                            wsUser = GenerateNewSheetForUser(wsUser, wb, appendName, usr, dateStart, dateEnd, UnionDealName);
                            foundSheet = true;
                        }
                        cNo++;
                    }
                }
            }
            // The back-link is rewritten on each call, so on a reused sheet it points to the
            // overview row of the latest group that listed this user. LinkedFromCell is in column
            // A, so when wbRow is 12 the target is 'Översikt'!A12.
            IXLCell cellBackLink = wsUser.Cell(1, 1);
            cellBackLink.Value = "« Klicka för att återgå till översikt";
            wsUser.Range(1, 1, 1, 3).Row(1).Merge();
            cellBackLink.Hyperlink = new XLHyperlink("'Översikt'!" + LinkedFromCell.Address.ColumnLetter + wbRow.ToString());
            cellBackLink.Style.Font.Underline = XLFontUnderlineValues.None;
            cellBackLink.Style.Font.FontColor = CurrentTheme.TextColor;

            SetUserSheetColumnWidths(wsUser);
            return wsUser;
        }
        /// <summary>
        /// Lays out one table per group on the overview, starting at row. For each group, the title
        /// goes on row R, a hint on R+1, and the header on R+2 with its captions on R+1, followed
        /// by one row per user. Each user's sheet is prepared and filled before their overview row
        /// is written. GenerateUserRow needs the sheet's final name for its link and then advances
        /// row. After the table come borders, centering and one blank row.
        /// </summary>
        private void GenerateGroups(ExcelSalaryList SalaryData, string groupingName, IXLWorksheet ws, ref XLWorkbook wb, int row, DateTime dateStart, DateTime dateEnd, string UnionDealName)
        {
            foreach (ExcelSalaryListGroup grp in SalaryData.GroupList)
            {
                // Kept to find the group's first row after row has moved on.
                IXLCell cLinkRow = ws.Cell(row, 2);
                ws.Cell(row, 2).Value = groupingName + ": " + grp.GroupName;
                ws.Cell(row, 2).Style.Font.FontSize = 20;
                ws.Cell(row, 2).Style.Font.FontColor = CurrentTheme.TextColor;
                ws.Range(row, 2, row, 5).Row(1).Merge();
                // Indent 0 overrides the workbook default of 2 so the title lines up with the
                // table's left edge.
                ws.Cell(row, 2).Style.Alignment.Indent = 0;

                ws.Cell(row + 1, 2).Value = "Klicka på person för detaljerad information";
                IXLRange describeLinking = ws.Range(row + 1, 2, row + 1, 7);
                describeLinking.Row(1).Merge();
                describeLinking.Style.Font.FontColor = CurrentTheme.BorderColor;

                row++;
                GenerateHeaderRowForUserList(ws, grp, ref row);
                int rowForUser;
                foreach (ExcelUserAndEventList usr in grp.Users)
                {
                    string WSname = usr.User.FullName + " (" + grp.GroupName + ")";
                    // A new person's sheet has its info block in rows 1–8, so the table starts at
                    // row 11. CreateSheetForUser overwrites this value when it reuses a sheet.
                    rowForUser = 11;
                    // Captured before GenerateUserRow moves row, so the back-link targets this
                    // user's own overview row.
                    IXLCell LinkedFromCell = ws.Cell(row, 1);
                    IXLWorksheet wsUser = CreateSheetForUser(usr, grp, WSname, ref rowForUser, ref wb, LinkedFromCell, row, dateStart, dateEnd, UnionDealName);

                    GenerateUserTable(wsUser, WSname, usr, ref rowForUser);
                    GenerateUserRow(ws, usr, grp, ref row, wsUser);
                }
                // row now points one past the last user row, so row - 1 is the last user row, or
                // the header row when the group has no users. Its last used cell gives the table's
                // width.
                IXLCell lastCellForSheet = ws.Row(row - 1).LastCellUsed();
                // The bordered table starts at the hint row, one below the title, and ends at the
                // last user row.
                IXLRange wholeTbl = ws.Range(cLinkRow.Address.RowNumber + 1, cLinkRow.Address.ColumnNumber, lastCellForSheet.Address.RowNumber, lastCellForSheet.Address.ColumnNumber);
                wholeTbl.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                wholeTbl.Style.Border.OutsideBorderColor = CurrentTheme.BorderColor;

                wholeTbl.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                wholeTbl.Style.Border.InsideBorderColor = CurrentTheme.BorderColor;

                // The title row is merged across the full table width now that the width is known.
                ws.Range(cLinkRow.Address.RowNumber, cLinkRow.Address.ColumnNumber, cLinkRow.Address.RowNumber, lastCellForSheet.Address.ColumnNumber).Merge();

                // From the header row down, columns 3 onward are centered with indent 0; column 2
                // is outside the range and keeps the default indent.
                IXLRange tblGroup = ws.Range(cLinkRow.Address.RowNumber + 2, 3, row, lastCellForSheet.Address.ColumnNumber);
                tblGroup.Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
                tblGroup.Style.Alignment.SetIndent(0);

                // Leaves one blank row before the next group's title.
                row++;
            }
        }
        /// <summary>
        /// Writes the totals row under the event table. Columns 2–6, under date, description,
        /// schedule and the two time spans, are merged so the totals start at column 7 under 'Tot.
        /// Tid'. OB, event-class and absence totals follow the dictionaries' own order, the same
        /// order GenerateHeaderRowForUserTable uses for their titles. row is left on the footer
        /// row.
        /// </summary>
        private void GenerateFooterRowForUserTable(IXLWorksheet ws, ExcelUserAndEventList usr, ref int row)
        {
            int col = 2;
            ws.Range(row, col, row, col + 4).Merge(); col += 5; //Merging

            ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalTime, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalHours, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.KalkHours, 2, MidpointRounding.AwayFromZero);
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.ShowFlex))
                ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalFlex, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.TotalAbsence, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(usr.Total.EjOB, 2, MidpointRounding.AwayFromZero);
            //OB
            foreach (var OB in usr.Total.OBList)
                ws.Cell(row, col++).Value = decimal.Round(OB.Value, 2, MidpointRounding.AwayFromZero);

            foreach (var EvClass in usr.Total.EventClassList)
                ws.Cell(row, col++).Value = decimal.Round(EvClass.Value, 2, MidpointRounding.AwayFromZero);

            foreach (var absClass in usr.Total.AbsenceList)
                ws.Cell(row, col++).Value = decimal.Round(absClass.Value, 2, MidpointRounding.AwayFromZero);

            IXLCell fc = ws.Row(row).FirstCellUsed();
            IXLCell lc = ws.Row(row).LastCellUsed();
            IXLRange footer = ws.Range(fc, lc);
            footer.Style.Fill.BackgroundColor = CurrentTheme.FooterBackground;
            footer.Style.Font.SetBold();
        }
        /// <summary>
        /// Writes the column titles of a person's event table. Columns 2–6 describe the event and
        /// totals start at column 7. The OB, event-class and absence titles are the keys of
        /// usr.Total, so the header has one column per total the footer writes.
        /// </summary>
        private void GenerateHeaderRowForUserTable(IXLWorksheet ws, ExcelUserAndEventList usr, int row)
        {
            int col = 2;
            ws.Cell(row, col++).Value = "Datum";
            ws.Cell(row, col++).Value = "Beskrivning";
            ws.Cell(row, col++).Value = "Schema";
            ws.Cell(row, col++).Value = "Schematid";
            ws.Cell(row, col++).Value = "Attesterad tid";

            ws.Cell(row, col++).Value = "Tot. Tid";
            ws.Cell(row, col++).Value = "Arb. Tim";
            ws.Cell(row, col++).Value = "Kalk. Tim";
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.ShowFlex))
                ws.Cell(row, col++).Value = "Flex";
            ws.Cell(row, col++).Value = "Frånvaro";
            ws.Cell(row, col++).Value = "EjOB";
            int colOB = col;
            foreach (var OB in usr.Total.OBList)
                ws.Cell(row, col++).Value = OB.Key;
            int colOBLast = col - 1;
            foreach (var EvClass in usr.Total.EventClassList)
                ws.Cell(row, col++).Value = EvClass.Key;
            foreach (var absClass in usr.Total.AbsenceList)
                ws.Cell(row, col++).Value = absClass.Key;
            IXLRange footer = ws.Range(ws.Row(row).FirstCellUsed(), ws.Row(row).LastCellUsed());
            footer.Style.Fill.BackgroundColor = CurrentTheme.HeaderBackground;
            footer.Style.Font.SetBold();
            footer.Style.Font.FontColor = XLColor.White;
            // Gives the OB titles the darker header colour, matching the dark OB block in each
            // event row.
            IXLRange obCells = ws.Range(row, colOB, row, colOBLast);
            obCells.Style.Fill.BackgroundColor = CurrentTheme.HeaderBackgroundDark;
            obCells.Style.Border.LeftBorderColor = XLColor.Black;
            obCells.Style.Border.RightBorderColor = XLColor.Black;
        }
        /// <summary>
        /// Writes a titled table for one user: the title at row, the header at row + 1, one row per
        /// event, then the totals footer. Borders cover everything from the title to the footer,
        /// and the title row is merged across the table width. On return, row is one past the
        /// footer.
        /// </summary>
        private void GenerateUserTable(IXLWorksheet wsUser, string name, ExcelUserAndEventList usr, ref int row)
        {
            IXLCell firstCellUsed = wsUser.Cell(row, 2);
            wsUser.Cell(row, 2).Value = name;
            wsUser.Cell(row, 2).Style.Font.SetBold();
            row++;
            GenerateHeaderRowForUserTable(wsUser, usr, row);
            row++;
            foreach (ExcelEvent evt in usr.Events)
            {
                GenerateEventRow(wsUser, evt, row, usr.Total);
                row++;
            }
            GenerateFooterRowForUserTable(wsUser, usr, ref row);

            IXLCell lastCellUsed = wsUser.Row(row).LastCellUsed();
            IXLRange wholeTbl = wsUser.Range(firstCellUsed, lastCellUsed);
            wholeTbl.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            wholeTbl.Style.Border.OutsideBorderColor = CurrentTheme.BorderColor;

            wholeTbl.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
            wholeTbl.Style.Border.InsideBorderColor = CurrentTheme.BorderColor;
            wholeTbl.Row(1).Merge();

            // Centers cells from the header row down, starting at column 4, so date and
            // description keep the default alignment.
            IXLRange tblRowsForAlign = wsUser.Range(firstCellUsed.Address.RowNumber + 1, 4, row, lastCellUsed.Address.ColumnNumber);
            tblRowsForAlign.Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            tblRowsForAlign.Style.Alignment.SetIndent(0);
            row++;
        }
        /// <summary>
        /// Writes one event row at the given row without advancing it; GenerateUserTable does that.
        /// </summary>
        private void GenerateEventRow(IXLWorksheet ws, ExcelEvent evt, int row, SalaryReportHelper.HoursFromEventForExcel TotalEvents)
        {
            int col = 2;

            if (evt.Event.IsAttested)
            {
                IXLCell cell = ws.Cell(row, 1);
                cell.Value = "√";
                cell.Style.Font.FontColor = XLColor.Green;
                cell.Style.Font.SetBold();
                cell.Style.Font.FontSize = 16;
            }

            ws.Cell(row, col++).Value = evt.Event.dateStart.ToShortDateString();
#pragma warning disable 0618
            ws.Cell(row, col++).Value = HttpUtility.HtmlDecode(evt.Event.tblEventType.Name);
#pragma warning restore 0618
            ws.Cell(row, col++).Value = evt.Event.tblSchema.name;
            ws.Cell(row, col++).Value = evt.Event.OriginalWorkStartDateTime.ToShortTimeString() + " - " + evt.Event.OriginalWorkEndDateTime.ToShortTimeString();
            ws.Cell(row, col++).Value = evt.Event.AttestedWorkStartDateTime.ToShortTimeString() + " - " + evt.Event.AttestedWorkEndDateTime.ToShortTimeString();

            // Value columns follow the header's order from column 7, so this ShowFlex branch must
            // match GenerateHeaderRowForUserTable and the footer.
            ws.Cell(row, col++).Value = decimal.Round(evt.ExcelEventHours.TotalTime, 2, MidpointRounding.AwayFromZero);
            IXLCell totHours = ws.Cell(row, col++);
            totHours.Value = decimal.Round(evt.ExcelEventHours.TotalHours, 2, MidpointRounding.AwayFromZero);
            totHours.Style.Fill.BackgroundColor = CurrentTheme.AttestedSchemaTime;
            ws.Cell(row, col++).Value = decimal.Round(evt.ExcelEventHours.KalkHours, 2, MidpointRounding.AwayFromZero);
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.ShowFlex))
                ws.Cell(row, col++).Value = decimal.Round(evt.ExcelEventHours.TotalFlex, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(evt.ExcelEventHours.TotalAbsence, 2, MidpointRounding.AwayFromZero);
            ws.Cell(row, col++).Value = decimal.Round(evt.ExcelEventHours.EjOB, 2, MidpointRounding.AwayFromZero);
            int colOBStart = col;
            // OB values come by position from the event's own OBList, so they match the header
            // only when that list has the same keys in the same order as usr.Total.OBList.
            foreach (KeyValuePair<string, decimal> OB in evt.ExcelEventHours.OBList)
                ws.Cell(row, col++).Value = decimal.Round(OB.Value, 2, MidpointRounding.AwayFromZero);
            int colOBLast = col - 1;
            // Event classes and absences are iterated over the user's totals, not the event's own
            // lists, so each row writes one cell per header column. A kind of hours this event
            // lacks is written as 0. For example, with totals for keys A and B and an event
            // holding only B = 1.5, the cells read 0 and 1.5.
            foreach (KeyValuePair<string, decimal> evClass in TotalEvents.EventClassList)
            {
                decimal res = 0;
                if (evt.ExcelEventHours.EventClassList.ContainsKey(evClass.Key))
                {
                    res = evt.ExcelEventHours.EventClassList[evClass.Key];
                }
                ws.Cell(row, col++).Value = decimal.Round(res, 2, MidpointRounding.AwayFromZero);
            }
            foreach (KeyValuePair<string, decimal> absence in TotalEvents.AbsenceList)
            {
                decimal res = 0;
                if (evt.ExcelEventHours.AbsenceList.ContainsKey(absence.Key))
                {
                    res = evt.ExcelEventHours.AbsenceList[absence.Key];
                }
                ws.Cell(row, col++).Value = decimal.Round(res, 2, MidpointRounding.AwayFromZero);
            }
            IXLRange evResults = ws.Range(row, colOBStart, row, colOBLast);
            // As for the caption range: without OB values (no union deal) the range is empty and ClosedXML has no outside border for it.
            if (colOBLast >= colOBStart)
                evResults.Style.Border.OutsideBorderColor = XLColor.Black;
            // Parity uses the absolute sheet row, as on the overview.
            if (row % 2 == 0)
            {
                ws.Range(row, 2, row, ws.Row(row).LastCellUsed().Address.ColumnNumber).Style.Fill.BackgroundColor = CurrentTheme.EvenRowBackground;
                evResults.Style.Fill.BackgroundColor = CurrentTheme.EvenRowBackgroundDark;
            }
            else
            {
                ws.Range(row, 2, row, ws.Row(row).LastCellUsed().Address.ColumnNumber).Style.Fill.BackgroundColor = CurrentTheme.OddRowBackground;
                evResults.Style.Fill.BackgroundColor = CurrentTheme.OddRowBackgroundDark;
            }
            // Column 5 holds the scheduled span. It gets the attested colour when both start and
            // end were attested unchanged, and the schedule colour otherwise, so changed times
            // stand out. Column 6, the attested span, always gets the attested colour.
            if (evt.Event.OriginalWorkStartDateTime == evt.Event.AttestedWorkStartDateTime && evt.Event.OriginalWorkEndDateTime == evt.Event.AttestedWorkEndDateTime)
            {
                ws.Cell(row, 5).Style.Fill.BackgroundColor = CurrentTheme.AttestedSchemaTime;
            }
            else
            {
                ws.Cell(row, 5).Style.Fill.BackgroundColor = CurrentTheme.SchemaTime;
            }
            ws.Cell(row, 6).Style.Fill.BackgroundColor = CurrentTheme.AttestedSchemaTime;
            // The first attested comment, if any, goes in the cell just after the last value
            // column, outside the bordered table. Empty comments and the literal text 'undefined'
            // are skipped.
            if (evt.Event.tblAttestedTimes != null && evt.Event.tblAttestedTimes.Count > 0)
            {
                if (!string.IsNullOrEmpty(evt.Event.tblAttestedTimes.FirstOrDefault().attestedComment) && evt.Event.tblAttestedTimes.FirstOrDefault().attestedComment != "undefined")
                    ws.Cell(row, col++).Value = evt.Event.tblAttestedTimes.FirstOrDefault().attestedComment;
            }

        }
    }
}
