/*
 * Checks that invoice, credit-note and reminder PDFs are written from their templates into a
 * temporary directory, under names built from the invoice number, customer and kind, and that the
 * pages hold the expected text. The constructor first switches Entity Framework to the bin's
 * assembly, then points the PDF settings at the templates in the test bin and at the temporary
 * directory, and makes a named test connection string the factory's current one. Dispose puts back
 * the previous connection string and deletes the directory. PageText reads a page back by walking
 * its content operators and mapping glyph ids through each font's ToUnicode table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixnerix.BusinessObject.Invoice;
using Ixnerix.DataAccessLayer;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Ixnerix.BusinessObject.Tests
{
    public class InvoicePdfTests : IDisposable
    {
        /// <summary>
        /// Unique for each test class instance, so files written by one test are never seen by
        /// another.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ixnerix-pdf-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The factory's connection string name from before the test, kept so Dispose can restore
        /// it.
        /// </summary>
        string connectionString;

        public InvoicePdfTests()
        {
            // Must come before Settings, whose code touches IxnerixEntitiesFactory.
            TestConfig.UseBinEntityFramework();
            Settings();
        }

        // Apart from the constructor, so that compiling it loads no EF type before the System.Data.Entity above.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Settings()
        {
            string bin = Path.GetDirectoryName(typeof(InvoicePdfTests).Assembly.Location);
            // The subfolder bears the same name as the Initial Catalog of the connection string
            // set below.
            Directory.CreateDirectory(Path.Combine(dir, "Testbolaget"));
            TestConfig.Set("pdfTemplateFilepath", Path.Combine(bin, "Faktura.pdf"));
            TestConfig.Set("pdfReminderTemplateFilepath", Path.Combine(bin, "Paminnelse.pdf"));
            // The trailing slash matters because paths are built by plain concatenation, as the
            // reminder test does with GetPathToCurrentPDFDir() + fileName.
            TestConfig.Set("pdfSaveDir", dir + "/");
            TestConfig.SetConnectionString("InvoiceTest", "metadata=res://*/;provider=System.Data.SqlClient;provider connection string=\"Data Source=127.0.0.1;Initial Catalog=Testbolaget;User ID=x\"");
            // Read before the next line overwrites it with the test name "InvoiceTest".
            connectionString = IxnerixEntitiesFactory.ConnectionString;
            IxnerixEntitiesFactory.ConnectionString = "InvoiceTest";
        }

        public void Dispose()
        {
            // Restored so later tests in the same process see the original connection string name.
            IxnerixEntitiesFactory.ConnectionString = connectionString;
            // Recursive, so the PDFs written inside the company subfolder go with it.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InvoicePdfHoldsTheTemplatePageWithTheInvoiceFieldsAndRows()
        {
            var save = new InvoicePDFSave();
            var invoice = TestInvoice.New();

            string fileName;
            // The out value is the file name alone; the path comes from the save object.
            Assert.True(save.CreateInvoicePDFFromtblInvoice(invoice, out fileName));
            Assert.StartsWith("Faktura_1001_Akeri_Ost_AB_", fileName);
            // Lets CheckIfPDFExist and GetFileNameAndPathFromInvoice locate the file just written.
            invoice.pdfFileName = fileName;
            Assert.True(save.CheckIfPDFExist(invoice));

            PdfDocument pdf = PdfReader.Open(save.GetFileNameAndPathFromInvoice(invoice), PdfDocumentOpenMode.Import);
            Assert.Equal(1, pdf.PageCount);
            Assert.Equal("Faktura från Exempelbolaget", pdf.Info.Title);
            string text = PageText(pdf.Pages[0]);
            Assert.Contains("FAKTURA", text);            // the template page
            Assert.Contains("Åkeri Öst AB", text);
            Assert.Contains("Licens", text);
            Assert.Contains("Support", text);
            // Worked sum: 3 × 1500 + 1 × 12.5 = 4512.5, formatted with N0 under the current
            // culture, so the text is expected without decimals.
            Assert.Contains((4512.5m).ToString("N0") + " kr", text);    // net sum of 3 x 1500 + 12.5
            // rows are drawn in rowNumber order
            Assert.True(text.IndexOf("Licens", StringComparison.Ordinal) < text.IndexOf("Support", StringComparison.Ordinal));
        }

        [Fact]
        public void ExistingInvoiceFileIsNotOverwrittenAndCreditNoteNamesTheInvoiceItCredits()
        {
            var save = new InvoicePDFSave();
            var invoice = TestInvoice.New();
            string fileName;
            Assert.True(save.CreateInvoicePDFFromtblInvoice(invoice, out fileName));
            // Same invoice again: the file already exists, so the call returns false and writes
            // nothing.
            Assert.False(save.CreateInvoicePDFFromtblInvoice(invoice, out fileName));

            invoice.IsForCredit = true;
            invoice.NrOfInvoiceToCredit = 1000;
            // As a credit note the name changes, so this write is new and succeeds.
            Assert.True(save.CreateInvoicePDFFromtblInvoice(invoice, out fileName));
            Assert.Equal("Kreditfaktura_1001_Akeri_Ost_AB_avser_faktura_1000.pdf", fileName);
        }

        [Fact]
        public void ReminderPdfIsNamedForTheNextReminderOnTheReminderTemplate()
        {
            var save = new InvoicePDFSave();
            var invoice = TestInvoice.New();
            // With remindNumber 1 the file is named for reminder 2, the next one.
            invoice.remindNumber = 1;

            string fileName;
            Assert.True(save.CreateReminderInvoicePDFFromtblInvoice(invoice, out fileName));
            // The reminder name is the invoice's own generated name with a "Paminnelse_<n>_"
            // prefix.
            Assert.Equal("Paminnelse_2_" + save.GenerateFileNameFromInvoice(invoice), fileName);

            PdfDocument pdf = PdfReader.Open(save.GetPathToCurrentPDFDir() + fileName, PdfDocumentOpenMode.Import);
            Assert.Equal("Påminnelsefaktura från Exempelbolaget", pdf.Info.Title);
            string text = PageText(pdf.Pages[0]);
            Assert.Contains("PÅMINNELSE", text);
            Assert.Contains("Licens", text);
        }

        /// <summary>
        /// The page's text in drawing order: the template's WinAnsi strings as they stand, the
        /// drawn (glyph-id) strings mapped back through their font's ToUnicode table.
        /// </summary>
        static string PageText(PdfPage page)
        {
            // One glyph-to-text map per font resource name, such as the name a Tf operator
            // selects.
            var maps = new Dictionary<string, Dictionary<int, string>>();
            var fonts = page.Resources.Elements.GetDictionary("/Font");
            foreach (var name in fonts.Elements.Keys)
            {
                var font = fonts.Elements.GetDictionary(name);
                var toUnicode = font.Elements.GetDictionary("/ToUnicode");
                // Fonts without a ToUnicode table get no map, so their strings are later appended
                // unchanged.
                if (toUnicode != null)
                    maps[name] = CMap(Encoding.ASCII.GetString(toUnicode.Stream.UnfilteredValue));
            }
            var text = new StringBuilder();
            string current = null;
            // The current font is passed by ref so a Tf inside a nested sequence still applies to
            // later strings.
            Walk(ContentReader.ReadContent(page), maps, ref current, text);
            return text.ToString();
        }

        static void Walk(CSequence sequence, Dictionary<string, Dictionary<int, string>> maps, ref string current, StringBuilder text)
        {
            foreach (var item in sequence)
            {
                var op = item as COperator;
                if (op == null)
                {
                    if (item is CSequence)
                        Walk((CSequence)item, maps, ref current, text);
                    continue;
                }
                if (op.OpCode.Name == "Tf")
                    current = ((CName)op.Operands[0]).Name;
                // Only Tj strings are collected; every other operator is passed over.
                if (op.OpCode.Name != "Tj")
                    continue;
                string value = ((CString)op.Operands[0]).Value;
                Dictionary<int, string> map;
                if (current != null && maps.TryGetValue(current, out map))
                    for (int i = 0; i + 1 < value.Length; i += 2)
                    {
                        string s;
                        // An id missing from the map shows as "?", which keeps the text assertions
                        // from matching by accident.
                        text.Append(map.TryGetValue(value[i] << 8 | value[i + 1], out s) ? s : "?");
                    }
                else
                    text.Append(value);
                // One line per drawn string, so the IndexOf comparisons reflect drawing order.
                text.Append('\n');
            }
        }

        static Dictionary<int, string> CMap(string cmap)
        {
            var map = new Dictionary<int, string>();
            // Turns the destination hex into UTF-16 code units, four digits each: "0041" gives
            // "A".
            Func<string, string> uni = hex => string.Concat(Enumerable.Range(0, hex.Length / 4)
                .Select(i => (char)int.Parse(hex.Substring(i * 4, 4), NumberStyles.HexNumber)));
            // Only bfrange entries of the <from> <to> <start> form are matched; array destinations
            // are not.
            foreach (Match block in Regex.Matches(cmap, @"beginbfrange(.*?)endbfrange", RegexOptions.Singleline))
            foreach (Match m in Regex.Matches(block.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>"))
            {
                int from = int.Parse(m.Groups[1].Value, NumberStyles.HexNumber), to = int.Parse(m.Groups[2].Value, NumberStyles.HexNumber);
                int start = int.Parse(m.Groups[3].Value, NumberStyles.HexNumber);
                // For <0003> <0005> <0041>, ids 3, 4 and 5 map to "A", "B" and "C".
                for (int g = from; g <= to; g++)
                    map[g] = ((char)(start + g - from)).ToString();
            }
            // Read after the ranges, so a bfchar entry replaces a range entry for the same id.
            foreach (Match m in Regex.Matches(cmap, @"beginbfchar(.*?)endbfchar", RegexOptions.Singleline))
                foreach (Match p in Regex.Matches(m.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>"))
                    map[int.Parse(p.Groups[1].Value, NumberStyles.HexNumber)] = uni(p.Groups[2].Value);
            return map;
        }
    }

    /// <summary>
    /// An invoice with two rows. Not public, so the runner's discovery does not load the EF types of its signature
    /// before the test's constructor has loaded the bin's System.Data.Entity.
    /// </summary>
    static class TestInvoice
    {
        public static tblInvoice New()
        {
            // Invoice number 1001 and the customer name are what the file-name assertions expect.
            var invoice = tblInvoice.CreatetblInvoice(Guid.NewGuid().ToString(), 1001, "Anna Andersson", "Bo Berg",
                new DateTime(2026, 2, 1), new DateTime(2026, 3, 1), 42, "Åkeri Öst AB", "Åkeri Öst AB", false, false, false,
                new DateTime(2026, 1, 1), new DateTime(2026, 1, 31), DateTime.Now, 0);
            invoice.adressRow1 = "Storgatan 1";
            invoice.zipCode = "111 22";
            invoice.city = "Stockholm";
            // Row 2 is added before row 1, so the drawing-order assertion only passes if the code
            // sorts by rowNumber.
            invoice.tblInvoiceDetails.Add(new tblInvoiceDetails { pkId = "2", rowNumber = 2, unitCount = 1, description = "Support", unitCost = 12.5m, moms = 25 });
            invoice.tblInvoiceDetails.Add(new tblInvoiceDetails { pkId = "1", rowNumber = 1, unitCount = 3, description = "Licens", unitCost = 1500m, moms = 25 });
            return invoice;
        }
    }
}
