using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Adds nothing to Label; behaviour is the standard control's.
    /// </summary>
    public class SysLabel : Label
    {
        public SysLabel()
        {
        }
    }
}
