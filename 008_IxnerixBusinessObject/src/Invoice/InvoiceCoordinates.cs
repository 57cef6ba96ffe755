/*
 * Fixed positions for each field the invoice builder draws onto a template page. Units are PDF
 * points, with the origin at the page's top left. Helper methods compute the detail-row boxes and
 * right-align text inside a box.
 */
using PdfSharp.Drawing;

namespace Ixnerix.BusinessObject.Invoice
{
    public class InvoiceCoordinates
    {

        /// <summary>
        /// Each box is (x, y, width, height) and is one 12-point text line tall. The five address
        /// rows sit 11 points apart, from y 94 to 138.
        /// </summary>
        public XRect CustomerName = new XRect(343, 94, 200, 12);
        public XRect CustomerAdressRow1 = new XRect(343, 105, 200, 12);
        public XRect CustomerAdressRow2 = new XRect(343, 116, 200, 12);
        public XRect CustomerAdressRow3 = new XRect(343, 127, 200, 12);
        public XRect CustomerAdressRow4 = new XRect(343, 138, 200, 12);

        public XRect InvoiceNumber = new XRect(407, 186, 40, 12);
        public XRect CustomerNumber = new XRect(407, 202, 40, 12);
        public XRect CustomerRef = new XRect(100, 186, 200, 12);
        public XRect ResursbokningRef = new XRect(100, 202, 200, 12);

        /// <summary>
        /// Detail rows start at y 265 and step 15 points, so row 1 sits at 280 and row 8 at 385.
        /// All four column helpers repeat this formula, so a change to the start or the step must
        /// be made in each of them.
        /// </summary>
        public XRect InvoiceDetailRowCount(int rowNumber)
        {
            int Y = 265 + (15 * rowNumber);
            return new XRect(50, Y, 33, 12);
        }

        public XRect InvoiceDetailRowDescription(int rowNumber)
        {
            int Y = 265 + (15 * rowNumber);
            return new XRect(95, Y, 20, 12);
        }

        public XRect InvoiceDetailRowPrice(int rowNumber)
        {
            int Y = 265 + (15 * rowNumber);
            return new XRect(452, Y, 35, 12);
        }

        public XRect InvoiceDetailRowSum(int rowNumber)
        {
            int Y = 265 + (15 * rowNumber);
            return new XRect(500, Y, 45, 12);
        }

        public XRect DateCreated = new XRect(171, 541, 200, 12);
        public XRect DateExpirationDate = new XRect(171, 565, 200, 12);
        public XRect SumExclVAT = new XRect(492, 515, 50, 12);
        public XRect VAT = new XRect(492, 541, 50, 12);
        public XRect SumInclVAT = new XRect(492, 566, 50, 12);


        /// <summary>
        /// Moves the box so the measured text ends at the box's right edge. A 50-wide box at x 492
        /// holding 30-wide text gets x 512. Text wider than the box starts left of the original x.
        /// Width and height are kept.
        /// </summary>
        public XRect AlignTextToRight(XRect originalBox, string text, XFont font, XGraphics gfx)
        {
            var textLenght = gfx.MeasureString(text, font);
            var newRect = originalBox;
            newRect.X = originalBox.Left + (originalBox.Width - textLenght.Width);
            return newRect;
        }
    }
}
