using System.Data;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;

namespace GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls
{
    /// <summary>
    /// The list of journal entries, over the table that UserInput builds for "JournalsViewUserControl".
    /// </summary>
    [NavigationInfo("JournalsViewUserControl", "ListPanel")]
    public class JournalsViewUserControl : SysItemsViewUserControl
    {
        public delegate void GetJournalObject(object p_JournalId);

        /// <summary>
        /// A row was selected; carries the row's tag.
        /// </summary>
        public event GetJournalObject eGetJournalObject;

        public JournalsViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        public void UpdateJournalsViewUserCtrl()
        {
            UpdateView();
        }

        public void ClearJournalsViewUserCtrl()
        {
            ClearView();
        }

        protected override void RaiseGetObject(object p_Tag)
        {
            if (eGetJournalObject != null)
                eGetJournalObject(p_Tag);
        }
    }
}
