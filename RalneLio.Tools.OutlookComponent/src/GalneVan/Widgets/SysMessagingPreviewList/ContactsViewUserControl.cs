using System.Data;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of contacts and distribution lists, over the table that UserInput builds for "ContactsViewUserControl".
    /// </summary>
    [NavigationInfo("ContactsViewUserControl", "ListPanel")]
    public class ContactsViewUserControl : SysItemsViewUserControl
    {
        public delegate void GetContactObject(object p_ContactId);

        /// <summary>
        /// A row was selected; carries the row's tag.
        /// </summary>
        public event GetContactObject eGetContactObject;

        public ContactsViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        public void UpdateContactsViewUserCtrl()
        {
            UpdateView();
        }

        public void ClearContactsViewUserCtrl()
        {
            ClearView();
        }

        protected override void RaiseGetObject(object p_Tag)
        {
            if (eGetContactObject != null)
                eGetContactObject(p_Tag);
        }
    }
}
