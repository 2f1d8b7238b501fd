using GalneVan.Tools.SysMVPCommon;

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>
    /// Detail pane of a task.
    /// </summary>
    [NavigationInfo("TaskViewUserControl", "PreviewPanel")]
    public class DetailTaskView : SysDetailView
    {
        public delegate byte[] GetSelectedAttachmentData(object p_AttachmentId);

        /// <summary>
        /// Asks for the bytes of one of the item's attachments.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        public DetailTaskView()
        {
        }
    }
}
