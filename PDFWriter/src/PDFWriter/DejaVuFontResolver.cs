using System.IO;
using PdfSharp.Fonts;

namespace PDFWriter
{
    /// <summary>
    /// Gives PDFsharp the DejaVu Sans faces of Debian's fonts-dejavu-core for every family it asks
    /// for (PDFsharp finds no fonts on Linux by itself).
    /// </summary>
    public class DejaVuFontResolver : IFontResolver
    {
        public static string FontFolderPath = "/usr/share/fonts/truetype/dejavu/";

        public FontResolverInfo ResolveTypeface(string p_strFamilyName, bool p_blIsBold, bool p_blIsItalic)
        {
            string l_strFace = "DejaVuSans" + (p_blIsBold ? "-Bold" : "") + (p_blIsItalic ? (p_blIsBold ? "Oblique" : "-Oblique") : "");
            return new FontResolverInfo(l_strFace);
        }

        public byte[] GetFont(string p_strFaceName)
        {
            return File.ReadAllBytes(Path.Combine(FontFolderPath, p_strFaceName + ".ttf"));
        }
    }
}
