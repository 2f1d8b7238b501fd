using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// Base of the preview panes: a tab control with the settings shared by every preview and the
    /// delegates of its events.
    /// </summary>
    public class SysPreviewTabControl : TabControl, IView
    {
        public delegate object RequestItem(object p_ItemID);
        public delegate void ShowProcessing(string p_ItemType);
        public delegate void HideProcessing(string p_ItemType);

        public static string Image_HomePageFilePath;
        public static bool IsFirstImage;
        public static string AppDestinationPath;
        public static string PreviewFolderPath;
        public static string Image_NoPreviewAvailableFilePath;
        public static string DSOFramerDllPath;

        public SysPreviewTabControl()
        {
        }
    }
}
