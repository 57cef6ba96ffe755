using System;
using System.IO;
using PdfSharp.Fonts;

namespace Ixnerix.BusinessObject.Invoice
{
    /// <summary>
    /// Typsnitt för fakturan. PDFsharp:s core-bygge hittar inga systemtypsnitt själv, så "Arial"
    /// (det enda typsnitt fakturan använder) hämtas ur typsnittsfilerna på maskinen: Liberation Sans
    /// (samma mått som Arial, Debian fonts-liberation), annars DejaVu Sans (fonts-dejavu-core),
    /// annars Arial under Windows.
    /// </summary>
    public class InvoiceFontResolver : IFontResolver
    {
        private static readonly string[][] Faces =
        {
            new[] { "/usr/share/fonts/truetype/liberation/LiberationSans-{0}.ttf", "Regular", "Bold", "Italic", "BoldItalic" },
            new[] { "/usr/share/fonts/truetype/dejavu/DejaVuSans{0}.ttf", "", "-Bold", "-Oblique", "-BoldOblique" },
            new[] { Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial{0}.ttf"), "", "bd", "i", "bi" },
        };

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            int style = (bold ? 1 : 0) + (italic ? 2 : 0);
            foreach (var face in Faces)
            {
                var file = string.Format(face[0], face[1 + style]);
                if (File.Exists(file))
                    return new FontResolverInfo(file);
            }
            return null;
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }
    }
}
