/*
 * Renders one event tile as a PNG and writes it straight to the HTTP response. First it reshapes
 * the label, subText and time to suit the tile size. Then the recursive GetFont picks a font size
 * that fits. Drawing goes in layers: a colour fill, a background image, an optional icon, count
 * badges and finally the text. The badges and the text are each drawn twice, one pixel apart, to
 * make a shadow. The shortest overload forwards with no icon, and the queueCount overload also
 * paints a queue number in the top-left corner.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Web;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

/// <summary>
/// Has no fields, so every call is independent and the same instance can be reused.
/// </summary>
public class EventImage2
{

	#region Contructor
	public EventImage2()
	{
	}
	#endregion

	#region Methods

    /// <summary>
    /// Starts with bold Arial at fontSize pixels and measures all three strings. If the widest one
    /// reaches the tile width, or their heights together reach the tile height, it recurses one
    /// pixel smaller. Example: on a 40 px wide tile, a label that measures 52 px at size 16 tries
    /// 15, then 14, and so on until it fits or size 8 is reached.
    /// </summary>
    private Font GetFont(Graphics graphic, string label, string subText, string time, int width, int height, int fontSize)
    {
        Font f = new Font("Arial", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
        SizeF lableRect = new SizeF();
        SizeF subTextRect = new SizeF();
        SizeF timeRect = new SizeF();

        int lableWidth = 0, subTextWidth = 0, timeWidth = 0, maxDataWidth = 0;

        lableRect = graphic.MeasureString(label, f);
        timeRect = graphic.MeasureString(time, f);
        subTextRect = graphic.MeasureString(subText, f);


        lableWidth = (int)lableRect.Width;
        timeWidth = (int)timeRect.Width;
        subTextWidth = (int)subTextRect.Width;
        int[] arr = {
                        lableWidth,
                        timeWidth,
                        subTextWidth
                   };

        maxDataWidth = arr.Max();
        // This floor is checked before the fit test, so a size of 8 or less is returned even if
        // the text still overflows; this also ends the recursion.
        if (fontSize <= 8)
        {
            return f;
        }

        // The height test sums all three lines because the caller stacks them vertically.
        if (maxDataWidth >= width || lableRect.Height + subTextRect.Height + timeRect.Height >= height)
        {
            f = GetFont(graphic, label, subText, time, width, height, fontSize - 1);
        }

        return f;
    }

	/// <summary>
	/// Passes an empty iconType, which the main overload treats as no icon.
	/// </summary>
	public void GenaretBitMap(string color, string bgPath, string savePath, string label, string subText, string time, int labelCount, HttpContext context, int width, int height)
	{
		GenaretBitMap(color, bgPath, savePath, label, subText, time, labelCount, context, width , height, "");

	}

    public void GenaretBitMap(string color, string bgPath, string savePath, string label, string subText, string time, int labelCount, HttpContext context, int width, int height, string iconType)
	{
        bool hasIcon=false;
        string iconPath = "";
		Bitmap background = new Bitmap(bgPath, true);
		var canvas = new Bitmap(width, height, PixelFormat.Format24bppRgb);
        int fontSize = 16;

        // Any non-empty iconType other than "lock" or "abs" gets the time icon. The paths are
        // resolved against the application root with MapPath.
        if (!string.IsNullOrEmpty(iconType))
        {
            hasIcon = true;
            if (iconType == "lock")
            {
                iconPath = context.Server.MapPath("~/static/gfx/ico/lock2.png");
            }
            else if (iconType == "abs")
            {
                iconPath = context.Server.MapPath("~/static/gfx/ico/bullet_error3.png");
            }
            else
            {
                iconPath = context.Server.MapPath("~/static/gfx/ico/time2.png");
            }
            
        }
        // Drops the time when it is identical to the label, so the same text is not drawn twice.
        if (label == time)
        {
            time = "";
        }

        // Wide, low tiles put everything on one line. For example, label "Work", subText "A" and
        // time "8-16" become "Work (A) 8-16". Clearing subText and time afterwards stops them
        // being drawn again.
        if (width > 100 && height < 30)
        {
            if (!string.IsNullOrEmpty(subText))
            {
                label = label + " (" + subText + ") " + time;
            }
            else
            {
                label = label + " " + time;
            }
            
            time = "";
            subText = "";
        }

        // On tiles narrower than 44 px the time, if there is one, replaces the label. Otherwise
        // each hyphen in the label becomes a line break, so "08-12" draws as two lines.
        if (width < 44)
        {
            if (!string.IsNullOrEmpty(time))
            {
                label = "";
            }
            else
            {
                label = label.Replace("-", "\r\n");
            }
            
        }

        // Below 23 px only the subText can remain.
        if (width < 23)
        {
            time = "";
            label = "";
        }

        // Tiles 20 px tall or less start the font search at 15 instead of 16.
        if (height <= 20 && fontSize == 16)  
        {
            fontSize = fontSize - 1;
        }

		using (Graphics gp = Graphics.FromImage(canvas))
		{
			// Prepare to center the text.
			StringFormat drawFormat = new StringFormat(StringFormat.GenericTypographic);

			drawFormat.Trimming = StringTrimming.Word;  
			drawFormat.Alignment = StringAlignment.Center;
			drawFormat.LineAlignment = StringAlignment.Center;

            StringFormat countFormat = new StringFormat(StringFormat.GenericTypographic);

            countFormat.Trimming = StringTrimming.Word;
            countFormat.Alignment = StringAlignment.Near;
            countFormat.LineAlignment = StringAlignment.Near;
            // Right-to-left direction with Near alignment anchors the count at its right edge. A
            // number drawn at width - 1 therefore ends at the tile's right border, whatever its
            // digit count.
            countFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;

            // The font is chosen only after the text reshaping above, so it is measured against
            // the strings that will actually be drawn.
            Font font = GetFont(gp, label, subText, time, width, height, fontSize);

            gp.CompositingQuality = CompositingQuality.HighQuality;
            gp.SmoothingMode = SmoothingMode.AntiAlias;
            gp.TextContrast = 1;
            gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // The icon sits 11 px in from the right and bottom edges. The same X value also drives
            // the stretch test below.
            int clockPosX = canvas.Width - 11;
            int clockPosY = canvas.Height - 11;

			// Create coordinates to draw text.
			
            PointF bgPosition = new PointF(-60, 0);

            // The tile colour is the base layer. ColorTranslator.FromHtml takes an HTML colour
            // such as "#ffffff", and the background image and text are painted over it.
            gp.Clear(ColorTranslator.FromHtml(color));

            // Check if stretch is necessary
            if (clockPosX < background.Width-70)
            {
                gp.DrawImage(background, bgPosition);
            }
            else
            {
                gp.DrawImage(background, -40, 0, width+40, height);
            }

            if (hasIcon)
            {
                PointF clockPositionRed = new PointF(clockPosX, clockPosY);
                gp.DrawImage(new Bitmap(iconPath, true), clockPositionRed);
            }

            // By default the text is white with a #353828 shadow. On a tile whose colour is
            // exactly "#ffffff" or "#FFFFFF" the two brushes swap, so the text is dark with a
            // white shadow.
            Brush labelColor = new SolidBrush(Color.FromArgb(255,ColorTranslator.FromHtml("#353828")));
            Brush textContent = new SolidBrush(Color.White);

            if (color == "#ffffff" || color == "#FFFFFF")
            {
                labelColor = new SolidBrush(Color.White);
                textContent = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#353828")));
            }

            // A count is shown only when it is above 1. The shadow is drawn first, one pixel right
            // and down, and the main digits are drawn over it.
            if (labelCount > 1)
            {
                gp.DrawString(labelCount.ToString(), new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel), labelColor, width - 1, 1, countFormat);
                gp.DrawString(labelCount.ToString(), new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel), textContent, width - 2, 0, countFormat);
            }

            // Non-empty parts are stacked as lines joined by \n. Empty ones are skipped, so no
            // blank lines appear.
            var finalLabel = new StringBuilder();

            if (!string.IsNullOrEmpty(label))
            {
                finalLabel.Append(label);
                finalLabel.Append("\n");
            }

            if (!string.IsNullOrEmpty(subText))
            {
                finalLabel.Append(subText);
                finalLabel.Append("\n");
            }

            if (!string.IsNullOrEmpty(time))
            {
                finalLabel.Append(time);
            }

            string finalText = finalLabel.ToString();

            // The shadow goes at (0,0) and the text at (-1,-1), so the shadow shows one pixel down
            // and right of the text.
            gp.DrawString(finalText, font, labelColor, new RectangleF(0, 0, width, height), drawFormat);
            gp.DrawString(finalText, font, textContent, new RectangleF(-1, -1, width, height), drawFormat);

			gp.Flush();
            labelColor.Dispose();
            font.Dispose();
            drawFormat.Dispose();
		}

        // The PNG is encoded into a MemoryStream first and then copied to the response; GDI+ needs
        // a seekable stream for PNG output.
        var memStream = new MemoryStream();
        canvas.Save(memStream, ImageFormat.Png);
        memStream.WriteTo(context.Response.OutputStream);
        memStream.Dispose();

        // Disposing the bitmaps releases their GDI+ handles; the background bitmap also holds its
        // source file open until then.
        canvas.Dispose();
        background.Dispose();
	}


    /// <summary>
    /// Follows the same pipeline as the overload above, and also takes queueCount.
    /// </summary>
    public void GenaretBitMap(string color, string bgPath, string savePath, string label, string subText, string time, int labelCount, int queueCount, HttpContext context, int width, int height, string iconType)
    {
        bool hasIcon = false;
        string iconPath = "";
        Bitmap background = new Bitmap(bgPath, true);
        var canvas = new Bitmap(width, height, PixelFormat.Format24bppRgb);
        int fontSize = 16;

        if (!string.IsNullOrEmpty(iconType))
        {
            hasIcon = true;
            if (iconType == "lock")
            {
                iconPath = context.Server.MapPath("~/static/gfx/ico/lock2.png");
            }
            else if (iconType == "abs")
            {
                iconPath = context.Server.MapPath("~/static/gfx/ico/bullet_error3.png");
            }
            else
            {
                iconPath = context.Server.MapPath("~/static/gfx/ico/time2.png");
            }

        }
        if (label == time)
        {
            time = "";
        }

        if (width > 100 && height < 30)
        {
            if (!string.IsNullOrEmpty(subText))
            {
                label = label + " (" + subText + ") " + time;
            }
            else
            {
                label = label + " " + time;
            }

            time = "";
            subText = "";
        }

        if (width < 44)
        {
            if (!string.IsNullOrEmpty(time))
            {
                label = "";
            }
            else
            {
                label = label.Replace("-", "\r\n");
            }

        }

        if (width < 23)
        {
            time = "";
            label = "";
        }

        if (height <= 20 && fontSize == 16)
        {
            fontSize = fontSize - 1;
        }

        using (Graphics gp = Graphics.FromImage(canvas))
        {
            // Prepare to center the text.
            StringFormat drawFormat = new StringFormat(StringFormat.GenericTypographic);

            drawFormat.Trimming = StringTrimming.Word;
            drawFormat.Alignment = StringAlignment.Center;
            drawFormat.LineAlignment = StringAlignment.Center;

            StringFormat countFormat = new StringFormat(StringFormat.GenericTypographic);

            countFormat.Trimming = StringTrimming.Word;
            countFormat.Alignment = StringAlignment.Near;
            countFormat.LineAlignment = StringAlignment.Near;
            countFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;

            Font font = GetFont(gp, label, subText, time, width, height, fontSize);

            gp.CompositingQuality = CompositingQuality.HighQuality;
            gp.SmoothingMode = SmoothingMode.AntiAlias;
            gp.TextContrast = 1;
            gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            int clockPosX = canvas.Width - 11;
            int clockPosY = canvas.Height - 11;

            // Create coordinates to draw text.

            PointF bgPosition = new PointF(-60, 0);

            gp.Clear(ColorTranslator.FromHtml(color));

            // Check if stretch is necessary
            if (clockPosX < background.Width - 70)
            {
                gp.DrawImage(background, bgPosition);
            }
            else
            {
                gp.DrawImage(background, -40, 0, width + 40, height);
            }

            if (hasIcon)
            {
                PointF clockPositionRed = new PointF(clockPosX, clockPosY);
                gp.DrawImage(new Bitmap(iconPath, true), clockPositionRed);
            }

            Brush labelColor = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#353828")));
            Brush textContent = new SolidBrush(Color.White);

            if (color == "#ffffff" || color == "#FFFFFF")
            {
                labelColor = new SolidBrush(Color.White);
                textContent = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#353828")));
            }

            if (labelCount > 1)
            {
                gp.DrawString(labelCount.ToString(), new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel), labelColor, width - 1, 1, countFormat);
                gp.DrawString(labelCount.ToString(), new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel), textContent, width - 2, 0, countFormat);
            }

            // The queue number uses the same right-to-left format, so it ends at x = 10 in the
            // top-left corner. It is drawn once with the text brush, without a shadow.
            if (queueCount > 0)
            {
                gp.DrawString(queueCount.ToString(), new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel), textContent, 10, 2, countFormat);
            }

            var finalLabel = new StringBuilder();

            if (!string.IsNullOrEmpty(label))
            {
                finalLabel.Append(label);
                finalLabel.Append("\n");
            }

            if (!string.IsNullOrEmpty(subText))
            {
                finalLabel.Append(subText);
                finalLabel.Append("\n");
            }

            if (!string.IsNullOrEmpty(time))
            {
                finalLabel.Append(time);
            }

            string finalText = finalLabel.ToString();

            gp.DrawString(finalText, font, labelColor, new RectangleF(0, 0, width, height), drawFormat);
            gp.DrawString(finalText, font, textContent, new RectangleF(-1, -1, width, height), drawFormat);

            gp.Flush();
            labelColor.Dispose();
            font.Dispose();
            drawFormat.Dispose();
        }

        // Writes the PNG to the response in the same way as the other overload.
        var memStream = new MemoryStream();
        canvas.Save(memStream, ImageFormat.Png);
        memStream.WriteTo(context.Response.OutputStream);
        memStream.Dispose();

        canvas.Dispose();
        background.Dispose();
    }
	#endregion

}
