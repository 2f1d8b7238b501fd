using GalneVan.Tools.SysMVPCommon;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// Detail pane of a note.
    /// </summary>
    [NavigationInfo("NoteViewUserControl", "PreviewPanel")]
    public class DetailNoteView : SysDetailView
    {
        public DetailNoteView()
        {
        }
    }
}
