// Stand-in for Office Web Components 11 (Microsoft.Office.Interop.Owc11, the Office 2003 spreadsheet COM
// component, not served). It holds only the members 013_Excel (ExcelCreator, ExcelReportsNewSalery) calls and
// hands the work to ClosedXML: the sheet is a ClosedXML workbook and Export writes it as an Excel (OpenXML) file.
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Owc11
{
    public enum SheetExportActionEnum { ssExportActionNone }

    public enum SheetExportFormat { ssExportAsAppropriate }

    public enum XlHAlign { xlHAlignCenter }

    public enum XlBordersIndex { xlEdgeTop }

    public enum XlLineStyle { xlContinuous }

    /// <summary>A workbook; get_Range and ActiveSheet work on the active sheet, which Worksheets.Add changes.</summary>
    public class SpreadsheetClass
    {
        internal readonly XLWorkbook Workbook = new XLWorkbook();
        private IXLWorksheet active;

        public Worksheets Worksheets { get { return new Worksheets(this); } }

        public Worksheet ActiveSheet { get { return new Worksheet(Active); } }

        internal IXLWorksheet Active
        {
            get { return active ?? (active = AddSheet()); }
        }

        internal IXLWorksheet AddSheet()
        {
            int n = Workbook.Worksheets.Count + 1;
            while (Workbook.Worksheets.Any(w => w.Name == "Blad" + n)) n++;
            return active = Workbook.Worksheets.Add("Blad" + n);
        }

        public Range get_Range(string cell1, string cell2)
        {
            return new Range(Active.Range(cell1 + ":" + cell2));
        }

        /// <summary>Writes the workbook to fileName whatever its extension (the callers name it .xls).</summary>
        public void Export(string fileName, SheetExportActionEnum action, SheetExportFormat format)
        {
            if (Workbook.Worksheets.Count == 0)
                AddSheet();     // a workbook is written with at least one sheet
            using (var file = File.Create(fileName))
                Workbook.SaveAs(file);
        }
    }

    public class Worksheets
    {
        private readonly SpreadsheetClass owner;

        internal Worksheets(SpreadsheetClass owner) { this.owner = owner; }

        /// <summary>Adds a sheet at the end and makes it the active one.</summary>
        public Worksheet Add(object before, object after, object count, object type)
        {
            return new Worksheet(owner.AddSheet());
        }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet) { this.sheet = sheet; }

        /// <summary>Throws, as a spreadsheet does, when the name is taken or not a valid sheet name.</summary>
        public string Name
        {
            get { return sheet.Name; }
            set { sheet.Name = value; }
        }
    }

    public class Range
    {
        private readonly IXLRange range;

        internal Range(IXLRange range) { this.range = range; }

        public object Value2
        {
            get { return range.FirstCell().Value; }
            // As the spreadsheet takes typed text: a number in the page's culture ("1,5" in sv-SE) is a number, not a date.
            set
            {
                double number;
                if (value is string && double.TryParse((string)value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out number))
                    range.Value = number;
                else
                    range.Value = value;
            }
        }

        public double ColumnWidth
        {
            get { return range.Worksheet.Column(range.RangeAddress.FirstAddress.ColumnNumber).Width; }
            set
            {
                foreach (var column in range.Columns())
                    range.Worksheet.Column(column.RangeAddress.FirstAddress.ColumnNumber).Width = value;
            }
        }

        public Range Columns { get { return this; } }

        public XlHAlign HorizontalAlignment
        {
            set { range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; }
        }

        public string NumberFormat
        {
            get { return range.Style.NumberFormat.Format; }
            set { range.Style.NumberFormat.Format = value; }
        }

        public Font Font { get { return new Font(range.Style.Font); } }

        public Interior Interior { get { return new Interior(range.Style.Fill); } }

        public Borders Borders { get { return new Borders(range.Style.Border); } }
    }

    public class Font
    {
        private readonly IXLFont font;

        internal Font(IXLFont font) { this.font = font; }

        public bool Bold
        {
            get { return font.Bold; }
            set { font.Bold = value; }
        }

        public double Size
        {
            get { return font.FontSize; }
            set { font.FontSize = value; }
        }

        /// <summary>An HTML colour, "#rrggbb".</summary>
        public string Color
        {
            set { font.FontColor = XLColor.FromHtml(value); }
        }
    }

    public class Interior
    {
        private readonly IXLFill fill;

        internal Interior(IXLFill fill) { this.fill = fill; }

        /// <summary>An HTML colour, "#rrggbb".</summary>
        public string Color
        {
            set { fill.BackgroundColor = XLColor.FromHtml(value); }
        }
    }

    public class Borders
    {
        private readonly IXLBorder border;

        internal Borders(IXLBorder border) { this.border = border; }

        public Border this[XlBordersIndex index] { get { return new Border(border); } }
    }

    public class Border
    {
        private readonly IXLBorder border;

        internal Border(IXLBorder border) { this.border = border; }

        /// <summary>The top edge (the one index there is) as a thin continuous line.</summary>
        public XlLineStyle LineStyle
        {
            set { border.TopBorder = XLBorderStyleValues.Thin; }
        }
    }
}
