using GalneVan.Tools.SysMVPCommon;

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>
    /// Detail pane of a calendar item.
    /// </summary>
    [NavigationInfo("CalendarViewUserControl", "PreviewPanel")]
    public class DetailCalendarView : SysDetailView
    {
        public delegate byte[] GetSelectedAttachmentData(object p_AttachmentId);

        /// <summary>
        /// Asks for the bytes of one of the item's attachments.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        public DetailCalendarView()
        {
        }
    }
}
