using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Adds nothing to Button; behaviour is the standard control's.
    /// </summary>
    public class SysButton : Button
    {
        public SysButton()
        {
        }
    }
}
