using System.Drawing;
using System.Globalization;
using TORTEZA.MailExaminerCommon;
using RalneLio.Tools.OutlookComponent.Properties;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The application's shared settings, texts, enums and small data holders. Files that write
    /// `using static RalneLio.Tools.OutlookComponent.Common;` read the same store.
    /// </summary>
    internal static class Common
    {
        #region Static Fields

        /// <summary>
        /// Follows the licence check, so every demo limit holds while no full licence is present.
        /// </summary>
        internal static bool IsDemoVersion
        {
            get { return !PrinoVex.Gadgets.Util.IsFullVersion(); }
        }

        internal static ScanType Scantype { get; set; }

        /// <summary>
        /// Name of the navigation pane in view, for example "exNavigationPanel_Mail".
        /// </summary>
        internal static string CurrentContext = "exNavigationPanel_Mail";

        internal static string m_strFolderNameForExport = string.Empty;

        internal static Bitmap BitMapAttachImg = Resources.Attachment;
        internal static Bitmap BitMapUnReadMailImg = Resources.page;
        internal static Bitmap BitMapReadMailImg = Resources.page;
        internal static Bitmap BitMapCalendatImg = new Bitmap(16, 16);
        internal static Bitmap BitMapContactImg = new Bitmap(16, 16);
        internal static Bitmap BitMapDistListImg = new Bitmap(16, 16);
        internal static Bitmap BitMapNoteImg = new Bitmap(16, 16);
        internal static Bitmap BitMapTaskImg = new Bitmap(16, 16);
        internal static Bitmap BitMapJournalImg = new Bitmap(16, 16);

        #endregion

        #region Nested Classes

        internal static class ClassObjects
        {
            internal static SYSLocalLibrary.ClassResourceManager ResourceStrManager { get; set; }
        }

        /// <summary>
        /// Values read from the exe's appSettings by the presenter's ReadAppSettings.
        /// </summary>
        internal static class Strings
        {
            internal static string Company = string.Empty;
            internal static string Product = string.Empty;
            internal static string Version = string.Empty;
            internal static string VersionSequence = string.Empty;
            internal static string ProductWebsite = string.Empty;
            internal static string BuyWebsite = string.Empty;
            internal static string ReleaseBuild = string.Empty;
            internal static string ScanFileExt = string.Empty;
            internal static string ReaderName = string.Empty;
            internal static string AppDirPath = string.Empty;
            internal static CultureInfo AppLanguage = CultureInfo.CurrentUICulture;
        }

        internal static class Message
        {
            internal const string FILE_ALREADY_ADDED = "The file is already added.";
            internal const string DEMO_VERSION = "This is the demo version: it exports only the first items of each selection.";
            internal const string EXPORT_COMPLETE = "Export completed.";
        }

        internal class NodeInfo
        {
            internal string FilePath;
            internal NodeType Nodetype;
            internal object Fldr;
            internal bool FolderComplete;
        }

        internal class CheckFolderInfo
        {
            internal object NodeInfo;
            internal bool NodeChecked;
        }

        internal class ExportInfo
        {
            internal bool MaintainHeirarchy;
            internal bool FlatHierachy;
            internal bool StoreInSourceFile;
            internal bool IsSplitPSTSelected;
            internal long SplitCount;
            internal ExportType ExportType;
            internal string WriterName;
            internal ExportAs ExpAs;
            internal string DestFilePath;
            internal string DestFileNameWithOutExt;
            internal string DestFolderPath;
            internal string ShortFolderPath;
            internal NamingConvention NameConv;
            internal object ExportItem;
        }

        #endregion

        #region Enums

        internal enum ExportType
        {
            ExpFolders,
            ExpCurrentItem,
            ExpAllSelectedItem
        }

        internal enum ExportAs
        {
            PST,
            MSG,
            EML,
            PDF
        }

        internal enum NamingConvention
        {
            Subject,
            Subject_Date_DD_MM_YYYY,
            From_Subject_Date_YYYY_MM_DD,
            Date_DD_MM_YYYY_From_Subject,
            Date_YYYY_MM_DD_From_Subject,
            Date_MM_DD_YYYY_Subject_From,
            Date_YYYY_MM_DD_Subject,
            AutoIncrement,
            With_MD5
        }

        internal enum NodeType
        {
            Mailbox,
            Folder,
            FileNode
        }

        internal enum TreeName
        {
            sysTreeView_FolderList,
            sysTreeView_Mails,
            sysTreeView_Calendar,
            sysTreeView_Contacts,
            sysTreeView_Tasks,
            sysTreeView_Notes,
            sysTreeView_Journal
        }

        #endregion
    }
}
