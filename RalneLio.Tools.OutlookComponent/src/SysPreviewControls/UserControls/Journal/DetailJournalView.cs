using GalneVan.Tools.SysMVPCommon;

namespace SysPreviewControls.UserControls.Journal
{
    /// <summary>
    /// Detail pane of a journal entry.
    /// </summary>
    [NavigationInfo("JournalViewUserControl", "PreviewPanel")]
    public class DetailJournalView : SysDetailView
    {
        public delegate byte[] GetAttachmentData(object p_AttachmentId);

        /// <summary>
        /// Asks for the bytes of one of the item's attachments.
        /// </summary>
        public event GetAttachmentData EventGetSelectedAttachmentData;

        public DetailJournalView()
        {
        }
    }
}
