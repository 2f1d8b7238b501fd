using System.Windows.Forms;

namespace GalneVan.Tools.PrinoVextrip
{
    /// <summary>
    /// Tool strip subclass with no added behaviour yet; it is a base for shared toolbar styling.
    /// </summary>
    public class PrinoVextrip : ToolStrip
    {
        public PrinoVextrip()
        {
        }
    }
}
