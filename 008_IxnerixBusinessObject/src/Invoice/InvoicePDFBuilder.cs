/*
 * Draws invoice data onto an XGraphics page, such as a page copied from a PDF template. Invoice
 * records are first turned into formatted strings in an InvoiceFieldsFromJson, with detail rows
 * sorted by row number. Five private steps then draw the address, references, detail rows, dates
 * and sums at positions taken from InvoiceCoordinates. Each step draws on the same XGraphics and
 * returns it. The static constructor installs InvoiceFontResolver before any XFont is created,
 * unless a resolver is already set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.BusinessObject.Invoice
{
    public class InvoicePDFBuilder
    {
        /// <summary>
        /// The type initializer runs before the first XFont of this class is created. The null
        /// check leaves an already configured global resolver in place.
        /// </summary>
        static InvoicePDFBuilder()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new InvoiceFontResolver();
        }

        /// <summary>
        /// Skapar alla fält som ska med på azuRillaget.
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public XGraphics CreateFieldsForInvoiceOnPageFromTblInvoice(XGraphics gfx, tblInvoice invoice)
        {

            // Address mapping: a missing second address row becomes empty, zip code and city are
            // joined with a space into row 3, and row 4 stays blank.
            InvoiceFieldsFromJson fieldsData = new InvoiceFieldsFromJson();

            fieldsData.CustomerName = invoice.companyName;
            fieldsData.CustomerAdressRow1 = invoice.adressRow1;
            fieldsData.CustomerAdressRow2 = (!string.IsNullOrEmpty(invoice.adressRow2)) ? invoice.adressRow2 : string.Empty;
            fieldsData.CustomerAdressRow3 = invoice.zipCode + @" " + invoice.city;
            fieldsData.CustomerAdressRow4 = "";

            fieldsData.CustomerRef = invoice.customerRef;
            fieldsData.CustomerNumber = invoice.customerNumber.ToString();
            fieldsData.ResursbokningRef = invoice.ixnerixRef;

            // The short date format follows the current thread culture, so the printed dates
            // depend on it.
            fieldsData.DateCreated = invoice.invoiceDate.ToShortDateString(); ;
            fieldsData.DateExpirationDate = invoice.payDate.ToShortDateString();

            fieldsData.ValidFromDate = invoice.validFrom.ToShortDateString();
            fieldsData.ValidToDate = invoice.validTo.ToShortDateString();

            fieldsData.InvoiceNumber = invoice.invoiceNumber.ToString();

            fieldsData.InvoiceRow = CreateInvoiceDetailRowsForPDF(invoice);

            // Totals are rounded to whole units with N0 and get a " kr" suffix, so 1250.40 becomes
            // "1,250 kr" under an English culture.
            fieldsData.SumExclVAT = invoice.TotalAmountExclVAT.ToString("N0") + " kr";
            fieldsData.SumInclVAT = invoice.TotalAmountInclVAT.ToString("N0") + " kr";
            fieldsData.VAT = invoice.TotalAmountVAT.ToString("N0") + " kr";

            return CreateFieldsForInvoiceOnPage(gfx, fieldsData);
        }

        /// <summary>
        /// Returns an empty list when the invoice has no detail rows, and the drawing loop then
        /// draws nothing. Otherwise the rows are ordered by rowNumber before conversion.
        /// </summary>
        private List<InvRow> CreateInvoiceDetailRowsForPDF(tblInvoice invoice)
        {
            List<InvRow> invoiceRows = new List<InvRow>();

            if (invoice.tblInvoiceDetails != null && invoice.tblInvoiceDetails.Count > 0)
            {
                var sortedInvoiceRows = invoice.tblInvoiceDetails.ToList();
                if (sortedInvoiceRows != null && sortedInvoiceRows.Count() > 0)
                {
                    sortedInvoiceRows = sortedInvoiceRows.OrderBy(x => x.rowNumber).ToList();

                    foreach (var details in sortedInvoiceRows)
                    {
                        InvRow currentRow = new InvRow();
                        currentRow.amount = details.unitCount.ToString();
                        currentRow.descr = details.description;
                        currentRow.rowNumber = details.rowNumber;
                        // The custom pattern places a literal space before the last three integer
                        // digits and drops trailing decimal zeros. For example, 1234.50 gives "1
                        // 234.5", with the decimal separator taken from the culture.
                        currentRow.unitcost = string.Format("{0:### ##0.##}", details.unitCost);
                        // Uses the same pattern as the unit cost, so both price columns read
                        // alike.
                        currentRow.totalcost = details.RowCostExclVAT.ToString("### ##0.##");
                        invoiceRows.Add(currentRow);
                    }
                }
            }
            return invoiceRows;
        }

        /// <summary>
        /// Skapar alla fält som ska med på azuRillaget utifrån datan.
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="invoiceDetails"></param>
        /// <returns></returns>
        public XGraphics CreateFieldsForInvoiceOnPage(XGraphics gfx, InvoiceFieldsFromJson invoiceDetails)
        {
            // One 10-point Arial font and one coordinate set are shared by every drawing step
            // below.
            XFont font = new XFont("Arial", 10);
            InvoiceCoordinates Coords = new InvoiceCoordinates();

            // Each step draws onto the same graphics object and hands it back, so the reassignment
            // only carries the same instance along.
            gfx = CreateAdressfields(gfx, font, Coords, invoiceDetails);
            gfx = CreateRefAndInvoiceIndent(gfx, font, Coords, invoiceDetails);
            gfx = CreateInvoiceDetails(gfx, font, Coords, invoiceDetails);
            gfx = CreateDates(gfx, font, Coords, invoiceDetails);
            gfx = CreateInvoiceSums(gfx, font, Coords, invoiceDetails);

            return gfx;
        }

        private XGraphics CreateRefAndInvoiceIndent(XGraphics gfx, XFont font, InvoiceCoordinates Coords, InvoiceFieldsFromJson invoiceDetails)
        {
            gfx.DrawString(invoiceDetails.CustomerNumber, font, XBrushes.Black, Coords.CustomerNumber, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.InvoiceNumber, font, XBrushes.Black, Coords.InvoiceNumber, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.CustomerRef, font, XBrushes.Black, Coords.CustomerRef, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.ResursbokningRef, font, XBrushes.Black, Coords.ResursbokningRef, XStringFormats.TopLeft);

            return gfx;
        }

        private XGraphics CreateInvoiceSums(XGraphics gfx, XFont font, InvoiceCoordinates Coords, InvoiceFieldsFromJson invoiceDetails)
        {
            // Only the total including VAT is bold. Its alignment is measured with the bold font,
            // so the wider glyphs still end at the box edge.
            XFont fontBold = new XFont("Arial", 10, XFontStyleEx.Bold);

            // Each sum is right-aligned by shifting its box with the measured width before drawing
            // from the top left.
            gfx.DrawString(invoiceDetails.SumExclVAT, font, XBrushes.Black, Coords.AlignTextToRight(Coords.SumExclVAT, invoiceDetails.SumExclVAT, font, gfx), XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.VAT, font, XBrushes.Black, Coords.AlignTextToRight(Coords.VAT, invoiceDetails.VAT, font, gfx), XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.SumInclVAT, fontBold, XBrushes.Black, Coords.AlignTextToRight(Coords.SumInclVAT, invoiceDetails.SumInclVAT, fontBold, gfx), XStringFormats.TopLeft);

            return gfx;
        }

        private XGraphics CreateInvoiceDetails(XGraphics gfx, XFont font, InvoiceCoordinates Coords, InvoiceFieldsFromJson invoiceDetails)
        {
            // This counter advances per row, but row positions come from each row's own rowNumber.
            int rowNumber = 1;

            // The formatter right-aligns count, price and sum inside their narrow boxes, while
            // descriptions go through gfx from the box's left edge. XTextFormatter only accepts
            // XStringFormats.TopLeft, which is why each call passes it.
            XTextFormatter tf = new XTextFormatter(gfx);
            tf.Alignment = XParagraphAlignment.Right;

            XRect adressRect = new XRect(95, 265, 250, 220);



            foreach (var row in invoiceDetails.InvoiceRow)
            {
                // From row 9 on, a row whose count is exactly "0" draws only its description, so
                // it reads as a text line. Rows 1 to 8 always draw all four columns, even with a
                // zero count.
                if (row.rowNumber > 8 && row.amount == "0")
                {
                    gfx.DrawString(row.descr, font, XBrushes.Black, Coords.InvoiceDetailRowDescription(row.rowNumber), XStringFormats.TopLeft);
                }
                else
                {
                    tf.DrawString(row.amount, font, XBrushes.Black, Coords.InvoiceDetailRowCount(row.rowNumber), XStringFormats.TopLeft);
                    gfx.DrawString(row.descr, font, XBrushes.Black, Coords.InvoiceDetailRowDescription(row.rowNumber), XStringFormats.TopLeft);
                    tf.DrawString(row.unitcost, font, XBrushes.Black, Coords.InvoiceDetailRowPrice(row.rowNumber), XStringFormats.TopLeft);
                    tf.DrawString(row.totalcost, font, XBrushes.Black, Coords.InvoiceDetailRowSum(row.rowNumber), XStringFormats.TopLeft);
                }
                rowNumber++;
            }

            return gfx;
        }

        
        private XGraphics CreateAdressfields(XGraphics gfx, XFont font, InvoiceCoordinates Coords, InvoiceFieldsFromJson invoiceDetails)
        {
            // Empty address rows are drawn as empty strings, leaving their slot blank.
            gfx.DrawString(invoiceDetails.CustomerName, font, XBrushes.Black, Coords.CustomerName, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.CustomerAdressRow1, font, XBrushes.Black, Coords.CustomerAdressRow1, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.CustomerAdressRow2, font, XBrushes.Black, Coords.CustomerAdressRow2, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.CustomerAdressRow3, font, XBrushes.Black, Coords.CustomerAdressRow3, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.CustomerAdressRow4, font, XBrushes.Black, Coords.CustomerAdressRow4, XStringFormats.TopLeft);

            return gfx;
        }

        private XGraphics CreateDates(XGraphics gfx, XFont font, InvoiceCoordinates Coords, InvoiceFieldsFromJson invoiceDetails)
        {
            // Only the creation date and the due date are drawn.
            gfx.DrawString(invoiceDetails.DateCreated, font, XBrushes.Black, Coords.DateCreated, XStringFormats.TopLeft);
            gfx.DrawString(invoiceDetails.DateExpirationDate, font, XBrushes.Black, Coords.DateExpirationDate, XStringFormats.TopLeft);
            return gfx;
        }
    }
}
