using System.Windows.Forms;

namespace GalneVan.Tools.SysCheckBox
{
    /// <summary>
    /// Adds nothing to CheckBox; behaviour is the standard control's.
    /// </summary>
    public class SysCheckBox : CheckBox
    {
        public SysCheckBox()
        {
        }
    }
}
