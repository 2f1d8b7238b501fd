using GalneVan.Tools.SysMVPCommon;

namespace SysPreviewControls.UserControls.Contacts
{
    /// <summary>
    /// Detail pane of a contact.
    /// </summary>
    [NavigationInfo("ContactViewUserControl", "PreviewPanel")]
    public class DetailContactView : SysDetailView
    {
        public DetailContactView()
        {
        }
    }
}
