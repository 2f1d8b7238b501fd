using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Adds nothing to GroupBox; behaviour is the standard control's.
    /// </summary>
    public class SysGroupBox : GroupBox
    {
        public SysGroupBox()
        {
        }
    }
}
