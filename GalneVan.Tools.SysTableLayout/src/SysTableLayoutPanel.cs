/*
 * Subclasses the WinForms TableLayoutPanel, adding no behavior, so it acts exactly like the base
 * panel.
 */
using System.Windows.Forms;
using GalneVan.Tools.SysBaseControl;
using GalneVan.Tools.SysLabel;

namespace GalneVan.Tools.SysTableLayout
{
    public class SysTableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {
        /// <summary>
        /// Implicitly runs the parameterless base constructor and nothing more.
        /// </summary>
        public SysTableLayoutPanel()
        {
        }
    }
}
