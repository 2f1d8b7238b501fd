using System.Drawing;

namespace RalneLio.Tools.OutlookComponent.Properties
{
    /// <summary>
    /// The application's images. Each is a plain placeholder of the size its control shows: a
    /// flat fill, so that the marks in the item lists stay visible.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap SplashDXLtoOutlook { get { return Blank(347, 179, Color.SteelBlue); } }
        internal static Bitmap DXLTOMSGConverterSplash { get { return Blank(347, 179, Color.SteelBlue); } }
        internal static Bitmap DXLToPDFConverter { get { return Blank(347, 179, Color.SteelBlue); } }
        internal static Bitmap TitleBack { get { return Blank(491, 25, Color.LightSteelBlue); } }
        internal static Bitmap back3 { get { return Blank(491, 32, Color.LightSteelBlue); } }
        internal static Bitmap page { get { return Blank(16, 16, Color.LightGray); } }
        internal static Bitmap Attachment { get { return Blank(16, 16, Color.DimGray); } }
        internal static Bitmap UpgrateToProDXL { get { return Blank(499, 257, Color.SteelBlue); } }

        private static Bitmap Blank(int p_Width, int p_Height, Color p_Color)
        {
            Bitmap l_objBitmap = new Bitmap(p_Width, p_Height);
            using (Graphics l_objGraphics = Graphics.FromImage(l_objBitmap))
            {
                l_objGraphics.Clear(p_Color);
            }
            return l_objBitmap;
        }
    }
}
