using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// The detail pane shared by the calendar, contact, task, note and journal views: a read-only
    /// text area.
    /// </summary>
    public abstract class SysDetailView : UserControl, IView
    {
        protected readonly TextBox m_txtDetails;

        protected SysDetailView()
        {
            m_txtDetails = new TextBox();
            m_txtDetails.Multiline = true;
            m_txtDetails.ReadOnly = true;
            m_txtDetails.ScrollBars = ScrollBars.Both;
            m_txtDetails.Dock = DockStyle.Fill;
            Controls.Add(m_txtDetails);
        }

        /// <summary>
        /// Empties the pane.
        /// </summary>
        public void ClearValues()
        {
            m_txtDetails.Clear();
        }
    }
}
