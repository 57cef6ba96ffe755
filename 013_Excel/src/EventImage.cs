/*
 * Renders a PNG label image straight into the HTTP response. The image is filled with a solid
 * color, a background bitmap is drawn over it, and then text is drawn on top. A centered label
 * goes at the top, with an optional subtext line below it and a count near the right edge when the
 * count is above one. Each piece of text is drawn twice, a dark copy offset one pixel and a white
 * copy over it, which gives a shadow. GetFont picks the label size by shrinking the font until the
 * text fits the width.
 */
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

public class EventImage
{
    public EventImage() {    }
    
    /// <summary>
    /// Measures the label at fontSize and recurses one pixel smaller while the measured width is at
    /// least width. It stops at 8px even if the text is still too wide. Example: width 100, label
    /// 110px wide at 14 and 95px at 13, which returns a 13px font.
    /// </summary>
    private Font GetFont(Graphics graphic,string label,int width,int fontSize)
    {
        Font font = new Font("Arial", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
        SizeF labelSize = new SizeF();
        labelSize = graphic.MeasureString(label, font);
        if (fontSize <= 8) return font;
        if (labelSize.Width >= width)
        {
            font = GetFont(graphic, label, width, (fontSize - 1));
        }
        return font;
    }

    /// <summary>Held while an event image is drawn: Mono's libgdiplus crashes the host when several requests draw text at once.</summary>
    public static readonly object Drawing = new object();

    public void GenaretBitMap(string color, string bgPath, string savePath, string label, string subText,int labelCount, HttpContext context, int width,int height)
    {
        Bitmap imagePath = new Bitmap(bgPath, true);

        Bitmap target= new Bitmap(width, height,PixelFormat.Format24bppRgb);
        using (Graphics graphics = Graphics.FromImage(target))
        {
                     
            StringFormat format = new StringFormat(StringFormat.GenericTypographic)
            {
                Trimming = StringTrimming.Word,
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center,
            };

            StringFormat format2 = new StringFormat(StringFormat.GenericTypographic)
            {
                Trimming = StringTrimming.Word,
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Near,
                FormatFlags= StringFormatFlags.DirectionRightToLeft
            };
            Font labelFont = GetFont(graphics, label, width, 14);
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.TextContrast = 12;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // The negative x shifts the background left, so its first 40 pixels fall outside the
            // image.
            PointF drawPoint = new PointF(-40, 0);
            // The color string is parsed as an HTML color such as "#336699" and fills the whole
            // bitmap before the background is drawn.
            graphics.Clear(ColorTranslator.FromHtml(color));
            graphics.DrawImage(imagePath, drawPoint);

            Brush shadowBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, System.Drawing.ColorTranslator.FromHtml("#353828")));
            // A count of one or less draws nothing.
            if (labelCount > 1)
            {
                // Shadow pass, one pixel right and down from the white pass that follows. Both use
                // the right-to-left format near the right edge.
                graphics.DrawString(labelCount.ToString(), new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Pixel), shadowBrush, width - 1, 1, format2);
                graphics.DrawString(labelCount.ToString(), new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Pixel), Brushes.White, width - 2, 0, format2);
            }
            // With center alignment and a point origin, the label is centered horizontally on x =
            // 40, vertically on y = 12.
            graphics.DrawString(label, labelFont, shadowBrush, 40 + 1, 12 + 1, format);
            graphics.DrawString(label, labelFont, Brushes.White, 40, 12, format);
            if (!string.IsNullOrEmpty(subText))
            {
                // The second line's font starts at 11px, and its fit check measures label, not
                // subText.
                labelFont = GetFont(graphics, label, width, 11);
                graphics.DrawString(subText, labelFont, shadowBrush, 40 + 1, 24 + 1, format);
                graphics.DrawString(subText, labelFont, Brushes.White, 40, 24, format);
            }
            graphics.Flush();
            
            shadowBrush.Dispose();
            labelFont.Dispose();
            format.Dispose();
            
        }

            // The PNG is encoded into a MemoryStream first, because GDI+ PNG encoding needs a
            // seekable stream and the response stream is not seekable.
            MemoryStream output = new MemoryStream();
            target.Save(output, ImageFormat.Png);
            output.WriteTo(context.Response.OutputStream);
            output.Dispose();
            
            target.Dispose();
            imagePath.Dispose();
            
    }

}
