using System.Data;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of mails, over the table that UserInput builds for "MailsViewUserControl".
    /// </summary>
    [NavigationInfo("MailsViewUserControl", "ListPanel")]
    public class MailsViewUserControl : SysItemsViewUserControl
    {
        public delegate void GetMailObject(object p_MailId);

        /// <summary>
        /// A row was selected; carries the row's tag.
        /// </summary>
        public event GetMailObject eGetMailObject;

        public MailsViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        public void UpdateMailsViewUserCtrl()
        {
            UpdateView();
        }

        public void ClearMailsViewUserCtrl()
        {
            ClearView();
        }

        protected override void RaiseGetObject(object p_Tag)
        {
            if (eGetMailObject != null)
                eGetMailObject(p_Tag);
        }
    }
}
