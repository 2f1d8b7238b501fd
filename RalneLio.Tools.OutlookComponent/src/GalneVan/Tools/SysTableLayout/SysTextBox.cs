/*
 * Subclasses TextBox and adds nothing beyond an empty public constructor.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    public class SysTextBox : TextBox
    {
        public SysTextBox()
        {
        }
    }
}
