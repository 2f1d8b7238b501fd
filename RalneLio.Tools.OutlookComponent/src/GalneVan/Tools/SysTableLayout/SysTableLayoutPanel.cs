/*
 * Subclasses TableLayoutPanel and adds nothing beyond an empty public constructor.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    public class SysTableLayoutPanel : TableLayoutPanel
    {
        public SysTableLayoutPanel()
        {
        }
    }
}
