using System.Data;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of notes, over the table that UserInput builds for "NotesViewUserControl".
    /// </summary>
    [NavigationInfo("NotesViewUserControl", "ListPanel")]
    public class NotesViewUserControl : SysItemsViewUserControl
    {
        public delegate void GetNoteObject(object p_NoteId);

        /// <summary>
        /// A row was selected; carries the row's tag.
        /// </summary>
        public event GetNoteObject eGetNoteObject;

        public NotesViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        public void UpdateNotesViewUserCtrl()
        {
            UpdateView();
        }

        public void ClearNotesViewUserCtrl()
        {
            ClearView();
        }

        protected override void RaiseGetObject(object p_Tag)
        {
            if (eGetNoteObject != null)
                eGetNoteObject(p_Tag);
        }
    }
}
