/*
 * Subclasses the Windows Forms RadioButton, adding no behavior of its own.
 */
namespace GalneVan.Tools.SysRadioButton
{
    using System.Windows.Forms;

    public class SysRadioButton : RadioButton
    {
        public SysRadioButton()
        {
        }
    }
}
