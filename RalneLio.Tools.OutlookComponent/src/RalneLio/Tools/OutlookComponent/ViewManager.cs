/*
 * Builds the view controls of the mail, calendar, contact, task, note and journal panes and wires
 * their events to handlers that forward to the shared UI object (context menu, tree-node checking)
 * or return attachment bytes. The static constructor creates the logger and then runs Init, which
 * creates the shared dictionaries and the DXLManager and subscribes to its item, folder and
 * percentage events. During a DXL scan, each found item is read from its EML file and added as a
 * row to the shared m_MailsDT table. When a folder finishes, a copy of that table is stored under
 * the folder path, and the live table is shown unless ExportFlag is set. The attachment handlers
 * find the reader through the reader id carried inside the attachment id, so m_ReaderId_ReaderObj
 * must hold that reader before a view asks for an attachment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;
using TORTEZA.MessagingHelper;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Writer;
using System.Collections;
using System.Windows.Forms;
using SysPreviewControls.UserControls.Contacts;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Journal;
using SysPreviewControls.UserControls.Task;
using System.Data;
using System.IO;
using Chilkat;
using TORTEZA.DXLReaderEngine;
using CreateParams = TORTEZA.Writer.CreateParams;
using System.Drawing;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Static class to manage all the operations related to Views.
    /// </summary>
    internal static partial class ViewManager
    {
        #region Private Variables...

        /// <summary>
        /// Passed to every LogError call as the class label of the logged exception.
        /// </summary>
        private const string CLASS_NAME = "ViewManager";
        /// <summary>
        /// Created in the static constructor before Init runs, so an exception thrown inside Init
        /// can still be logged.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        /// <summary>
        /// Every right-click and header-checkbox handler calls into this object; if it is still
        /// null when one of them runs, the call throws and the handler's catch logs the exception.
        /// </summary>
        private static OutlookStyleUIView OutlookStyleUIObj;
        private static AttributeManager AttrManagerObj;
        private static string m_SelectedFilePath = null;
        private static TORTEZA.Writer.IWriter m_IWriterObj;
        private static string m_DestFileName;
        private static string m_DestFolderPath;
        private static Common.ExportAs m_ExportType;
        private static Common.NamingConvention m_NamingConv;
        private static Common.ExportInfo m_ExpInfoObj;
        private static int ExpItmCnt = 0;
        private static string m_CurrentlyViewedReadrId = null;
        /// <summary>
        /// Created once in Init, where its item, folder and percentage events are subscribed; its
        /// events are the only source of rows for m_MailsDT in this part of the class.
        /// </summary>
        public static DXLManager m_objDXLManager = null;
        /// <summary>
        /// Created in Init after the DXLManager, so it stays null if an earlier step of Init
        /// throws.
        /// </summary>
        public static CreateParams m_objCreatParam = null;

      
        /// <summary>
        /// Set once in Init from Random.Next, which gives a non-negative value below
        /// Int32.MaxValue.
        /// </summary>
        private static int m_RandomNo;
        
        /// <summary>
        /// Shared mail table: eItemFound appends one row per found item, and eFolderComplition
        /// copies it per folder and shows it.
        /// </summary>
        internal static DataTable m_MailsDT = null;
        private static int m_ItemNameForNamingCon = 0;
        #endregion
        #region Private Dictionaries...
        /// <summary>
        /// Maps a view name to its control; the processing handlers read the "MailsViewUserControl"
        /// entry and cast it, so a missing key or a different type throws and is logged.
        /// </summary>
        private static Dictionary<string, IView> ViewDict;
        /// <summary>
        /// Keyed by reader id; the attachment handlers take the reader id out of the attachment
        /// id's item, folder and mailbox chain and look the reader up here.
        /// </summary>
        private static Dictionary<string, IReader2> m_ReaderId_ReaderObj;
        /// <summary>
        /// These dictionaries are all created empty in Init and are not read or written by the code
        /// shown here.
        /// </summary>
        private static Dictionary<string, string> m_ReaderId_FilePath;
        private static Dictionary<string, IReader2> m_FilePath_ReaderObj;
        private static Dictionary<string, ScanType> m_Readerid_ScanType;
        private static Dictionary<string, DataTable> m_FoldId_Dt_Dict;
        private static Dictionary<string, Dictionary<string, DataTable>> m_ReaderId_Dict;
        #endregion
        #region Internal Variables...
        /// <summary>
        /// Created in Init, like the private dictionaries, so it is null if Init throws before this
        /// line.
        /// </summary>
        internal static Dictionary<string, ArrayList> m_SelectedMailFolders;
        /// <summary>
        /// Keyed by the scanned folder path; each value is a copy of m_MailsDT taken when that
        /// folder completed, and a later completion for the same path replaces it.
        /// </summary>
        internal static Dictionary<string, DataTable> m_DicForScannedFolderMaintainer;
        // Check if folder is selected or not..
        internal static List<string> m_CheckedFolders;
        /// <summary>
        /// Initialized at declaration, so it exists even if Init fails, unlike the fields that Init
        /// creates.
        /// </summary>
        internal static ArrayList m_objCheckedFolderListForExport = new ArrayList();
        /// <summary>
        /// Read by eFolderComplition: while it is true, the folder's table is still stored but not
        /// shown.
        /// </summary>
        internal static bool ExportFlag = false;
        internal static bool m_ExpStopFlag = false;
        internal static bool m_MailFolderSelected = false;
        internal static bool ScanningFailed = false;
        internal static bool FileAccessFailed = false;
        internal static bool CorruptedHeader = false;
        internal static ArrayList m_lstExportMap = null;
        #endregion

        #region Static Constructor.
        /// <summary>
        /// //Static constructor
        /// </summary>
        static ViewManager()
        {
            // A static constructor runs once, before any static member is first used, so Init's
            // work happens exactly once per application domain.
            LogObj = new Logger.ExceptionLogger("NavigationManager");
            Init();
        }
        #endregion

        #region App registry initialization.
        /// <summary>
        /// Init:Initializes ViewManager else puts exception in log file.
        /// </summary>
        private static void Init()
        {
            // Every exception in Init is logged and swallowed; any field assigned after the
            // failing line stays null for the life of the process, because Init is not called
            // again here.
            try
            {
                AttrManagerObj = new AttributeManager();
                ViewDict = new Dictionary<string, IView>();
                m_ReaderId_ReaderObj = new Dictionary<string, IReader2>();
                m_ReaderId_FilePath = new Dictionary<string, string>();
                m_FilePath_ReaderObj = new Dictionary<string, IReader2>();
                m_Readerid_ScanType = new Dictionary<string, ScanType>();
                m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                m_ReaderId_Dict = new Dictionary<string, Dictionary<string, DataTable>>();
                m_SelectedMailFolders = new Dictionary<string, ArrayList>();
                m_DicForScannedFolderMaintainer = new Dictionary<string, DataTable>();
                // A parameterless Random is seeded from the clock, so the number differs between
                // runs.
                Random rnd = new Random();
                m_RandomNo = rnd.Next();
                m_objDXLManager = new DXLManager();
                // The DXLManager events are wired exactly once, here, so each item and folder
                // event reaches one handler.
                m_objDXLManager.eItemFound += new DXLManager.Item_Found(m_objDXLManager_eItemFound);
                m_objDXLManager.eFolderComplition += new DXLManager.Folder_Completion(m_objDXLManager_eFolderComplition);
                // The DXL scan's percentage goes to the scan dialog as a reader's does.
                m_objDXLManager.eGetPercentage += new UpdatePercentage(p_IReaderObj_eGetPercentage);
                // Last step of Init; it runs only if every line above succeeded.
                m_objCreatParam = new CreateParams();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "Init", ex);
            }
        }
        /// <summary>
        /// Stores the mail table of the scanned folder and shows it when not exporting.
        /// </summary>
        /// <param name="p_strFolderScannedPath"></param>
        /// <param name="p_itemCount"></param>
        private static void m_objDXLManager_eFolderComplition(string p_strFolderScannedPath, int p_itemCount)
        {
            try
            {
                // Recreated if null so that the indexer assignment below does not throw.
                if (m_DicForScannedFolderMaintainer == null)
                {
                    m_DicForScannedFolderMaintainer = new Dictionary<string, DataTable>();
                }
                // A copy is stored, so rows added to m_MailsDT after this point do not change the
                // snapshot kept for this folder path.
                m_DicForScannedFolderMaintainer[p_strFolderScannedPath] = m_MailsDT.Copy();

                if (!ExportFlag)
                {
                    // The live table, not the stored copy, is handed over as the mail folder's
                    // data.
                    AssignDataTable(FolderType.Mail, m_MailsDT);
                    // The folder whose mails the list shows: an export of checked mails reads it.
                    Common.m_strFolderNameForExport = p_strFolderScannedPath;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_objDXLManager_eFolderComplition", ex);
            }
        }
        /// <summary>
        /// m_objDXLManager_eItemFound
        /// </summary>
        /// <param name="p_Object"></param>
        private static void m_objDXLManager_eItemFound(object p_Object)
        {
            string strTotalMailSize = string.Empty;
            Chilkat.Email objMailChilkat = null;

            try
            {
                // A payload that is not a Mail throws here; the catch logs it and no row is added.
                Mail objEmailMsgItem = (Mail)p_Object;
                // When the item names an EML path that does not exist yet, convertEmailItemToEml
                // is called with that path and the temp folder; the item is passed by ref, so the
                // call may replace it.
                if (!string.IsNullOrEmpty(objEmailMsgItem.m_strEMLFilePath))
                {
                    if (!File.Exists(objEmailMsgItem.m_strEMLFilePath))
                    {
                        MailManipulator objMailManipulator = new MailManipulator();
                        objMailManipulator.convertEmailItemToEml(ref objEmailMsgItem, objEmailMsgItem.m_strEMLFilePath,
                                   UserInput.TempFolderPath);
                    }
                }

                // The table is made by ScanFolder for each folder, or here on the first item, and reused
                // for every later item of the folder.
                if (m_MailsDT == null)
                {
                    m_MailsDT = UserInput.GetDataTable("MailsViewUserControl");
                }

                // File.Exists is false for a null or empty path, so an item without an EML file
                // keeps its own sender, recipient, date and subject values.
                if (File.Exists(objEmailMsgItem.m_strEMLFilePath))
                {
                    objMailChilkat = new Chilkat.Email();
                    // Fields parsed from the EML file overwrite the item's own sender, recipient,
                    // reply-to, date and subject values.
                    objMailChilkat.LoadEml(objEmailMsgItem.m_strEMLFilePath);
                    objEmailMsgItem.SenderEmailAddress = objMailChilkat.FromAddress;
                    objEmailMsgItem.SenderName = objMailChilkat.FromName;
                    if (objMailChilkat.NumTo > 0)
                    {
                        string strSendTo = "";
                        // Recipients are joined with "; " and then trimmed: with the two
                        // recipients A and B, the loop gives "A; B; ", Trim(' ') gives "A; B;",
                        // and TrimEnd(';') gives "A; B".
                        for (int i = 0; i < objMailChilkat.NumTo; i++)
                        {
                            strSendTo += objMailChilkat.GetTo(i) + "; ";
                        }
                        strSendTo = strSendTo.Trim(' ');
                        strSendTo = strSendTo.TrimEnd(';');
                        objEmailMsgItem.To = strSendTo;
                    }
                    // Same join and trim as the To list, applied to the CC recipients.
                    if (objMailChilkat.NumCC > 0)
                    {
                        string strCC = "";
                        for (int i = 0; i < objMailChilkat.NumCC; i++)
                        {
                            strCC += objMailChilkat.GetCC(i) + "; ";
                        }
                        strCC = strCC.Trim(' ');
                        strCC = strCC.TrimEnd(';');
                        objEmailMsgItem.CC = strCC;
                    }
                    // Same join and trim again, for the BCC recipients.
                    if (objMailChilkat.NumBcc > 0)
                    {
                        string strBCC = "";
                        for (int i = 0; i < objMailChilkat.NumBcc; i++)
                        {
                            strBCC += objMailChilkat.GetBcc(i) + "; ";
                        }
                        strBCC = strBCC.Trim(' ');
                        strBCC = strBCC.TrimEnd(';');
                        objEmailMsgItem.BCC = strBCC;
                    }
                    objEmailMsgItem.ReplyTo = objMailChilkat.ReplyTo;
                    // Creation, sent and received times all take the single LocalDate value parsed
                    // from the EML file.
                    objEmailMsgItem.CreationTime = objMailChilkat.LocalDate;
                    objEmailMsgItem.SentOn = objMailChilkat.LocalDate;
                    objEmailMsgItem.ReceivedDateTime = objMailChilkat.LocalDate;
                    objEmailMsgItem.Subject = objMailChilkat.Subject;
                }
                // The row follows the schema of the table from UserInput.GetDataTable; each column
                // named below must exist there, or the indexer throws and the item is logged
                // instead of added.
                DataRow dr = m_MailsDT.NewRow();

                // The attachment image is set only when the item has at least one attachment; a
                // null or empty collection leaves the cell null.
                if (objEmailMsgItem.Attachments != null && objEmailMsgItem.Attachments.Count > 0)
                {
                    dr["Image"] = Common.BitMapAttachImg;
                }
                else
                {
                    dr["Image"] = null;
                }

                // Unread items get the unread-mail icon, and all other items get the read-mail
                // icon.
                if (objEmailMsgItem.UnRead)
                {
                    dr["Icon"] = Common.BitMapUnReadMailImg;
                }
                else
                {
                    dr["Icon"] = Common.BitMapReadMailImg;
                }
                // Each new row starts with its selection checkbox cleared.
                dr["Select All"] = false;
                // The From column shows the sender address, or the sender name when the address is
                // null or empty.
                if (!string.IsNullOrEmpty(objEmailMsgItem.SenderEmailAddress))
                {
                    dr["From"] = objEmailMsgItem.SenderEmailAddress;
                }
                else
                {
                    dr["From"] = objEmailMsgItem.SenderName;
                }
                
                dr["Subject"] = objEmailMsgItem.Subject;
                dr["To"] = objEmailMsgItem.To;
                // Dates are stored as text through Convert.ToString, so their format follows the
                // current culture.
                dr["Sent"] = Convert.ToString(objEmailMsgItem.SentOn);
                dr["Received"] = Convert.ToString(objEmailMsgItem.ReceivedDateTime);
                #region "To get fixed size as it is from Mails U/C screen"
                try
                {
                    // Integer division truncates to whole kilobytes: a Size of 1536 gives 1, and
                    // 500 gives 0, which the branch below shows as "1", so no mail under 1 KB
                    // shows a size of zero.
                    int MailSizeInDouble = objEmailMsgItem.Size / 1024;

                    if (MailSizeInDouble > 0)
                        strTotalMailSize = Convert.ToString(MailSizeInDouble);
                    else if(MailSizeInDouble == 0)
                    		strTotalMailSize="1";
                }
                catch (Exception)
                {
                    strTotalMailSize = Convert.ToString(objEmailMsgItem.Size / 1024);
                }
                #endregion
                dr["Size(KB)"] = Convert.ToString(strTotalMailSize);
                // The Tag column holds the EML path, which points each grid row at the file its
                // fields came from.
                dr["Tag"] = objEmailMsgItem.m_strEMLFilePath;
                dr["Type"] = "Mail";
                // The row is appended to the shared table, which the next folder completion copies
                // and shows.
                m_MailsDT.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "m_objDXLManager_eItemFound", ex);
            }
        }
        #endregion

        #region Register...
        /// <summary>
        /// Creates the view object for the given view name and registers its events.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static IView GetViewObject(string ViewName)
        {
            try
            {
                // View names are matched exactly, case included; an unknown name reaches default
                // and the method returns null, as it also does when an exception is logged.
                switch (ViewName)
                {
                    // List views are built around an empty table from UserInput.GetDataTable and
                    // subscribe to item-request, right-click and header-checkbox events; each call
                    // creates a new control with new subscriptions.
                    case "MailsViewUserControl":
                        DataTable MailView_DT = UserInput.GetDataTable("MailsViewUserControl");
                        MailsViewUserControl MailsViewObj = new MailsViewUserControl(MailView_DT);
                        MailsViewObj.eGetMailObject += new MailsViewUserControl.GetMailObject(MailsViewObj_eGetMailObject);
                        MailsViewObj.evt_RightClick += new MailsViewUserControl.del_RightClick(MailsViewObj_evt_RightClick);
                        MailsViewObj.evt_TopCkBoxChecked += new MailsViewUserControl.del_TopCkBoxChecked(MailsViewObj_evt_TopCkBoxChecked);
                        return MailsViewObj;
                    case "MailViewUserControl":
                        SysMailPreviewTabControl MailViewObj = new GalneVan.Widgets.SysMessagingPreviewList.TabControls.SysMailPreviewTabControl();
                        // These are static properties of SysPreviewTabControl, so the values set
                        // here apply to every preview control, not just this one.
                        GalneVan.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.Image_HomePageFilePath = UserInput.HomeImage;

                        GalneVan.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.IsFirstImage = true;


                        MailViewObj.OnRequestItem += new SysPreviewTabControl.RequestItem(MailViewObj_OnRequestItem);
                        
                        MailViewObj.OnShowProcessing += new SysPreviewTabControl.ShowProcessing(MailViewObj_OnShowProcessing);
                        MailViewObj.OnHideProcessing += new SysPreviewTabControl.HideProcessing(MailViewObj_OnHideProcessing);
                        // Sets the static paths the preview controls use before the control is
                        // returned.
                        SetMailPreviewTabCtrlProperties(MailViewObj);
                        return MailViewObj;
                    case "CalendarsViewUserControl":
                        DataTable CalendarView_DT = UserInput.GetDataTable("CalendarsViewUserControl");
                        CalendarsViewUserControl CalendarsViewObj = new CalendarsViewUserControl(CalendarView_DT);
                        CalendarsViewObj.eGetCalendarObject += new CalendarsViewUserControl.GetCalendarObject(CalendarsViewObj_eGetCalendarObject);
                        CalendarsViewObj.evt_RightClick += new CalendarsViewUserControl.del_RightClick(CalendarsViewObj_evt_RightClick);
                        CalendarsViewObj.evt_TopCkBoxChecked += new CalendarsViewUserControl.del_TopCkBoxChecked(CalendarsViewObj_evt_TopCkBoxChecked);
                        return CalendarsViewObj;
                    case "CalendarViewUserControl":
                        // The calendar, task and journal detail views subscribe only to
                        // attachment-data requests, which the reader lookup below answers.
                        DetailCalendarView CalendarViewObj = new DetailCalendarView();
                        CalendarViewObj.EventGetSelectedAttachmentData += new DetailCalendarView.GetSelectedAttachmentData(CalendarViewObj_EventGetSelectedAttachmentData);
                        return CalendarViewObj;
                    case "ContactsViewUserControl":
                        DataTable ContactView_DT = UserInput.GetDataTable("ContactsViewUserControl");
                        ContactsViewUserControl ContactsViewObj = new ContactsViewUserControl(ContactView_DT);
                        ContactsViewObj.eGetContactObject += new ContactsViewUserControl.GetContactObject(ContactsViewObj_eGetContactObject);
                        ContactsViewObj.evt_RightClick += new ContactsViewUserControl.del_RightClick(ContactsViewObj_evt_RightClick);
                        ContactsViewObj.evt_TopCkBoxChecked += new ContactsViewUserControl.del_TopCkBoxChecked(ContactsViewObj_evt_TopCkBoxChecked);
                        return ContactsViewObj;
                    case "ContactViewUserControl":
                        // The contact and note detail views are returned without any event
                        // subscriptions.
                        DetailContactView ContactViewObj = new DetailContactView();
                        return ContactViewObj;
                    case "TasksViewUserControl":
                        DataTable TasksView_DT = UserInput.GetDataTable("TasksViewUserControl");
                        TasksViewUserControl TasksViewObj = new TasksViewUserControl(TasksView_DT);
                        TasksViewObj.eGetTaskObject += new TasksViewUserControl.GetTaskObject(TasksViewObj_eGetTaskObject);
                        TasksViewObj.evt_RightClick += new TasksViewUserControl.del_RightClick(TasksViewObj_evt_RightClick);
                        TasksViewObj.evt_TopCkBoxChecked += new TasksViewUserControl.del_TopCkBoxChecked(TasksViewObj_evt_TopCkBoxChecked);

                        return TasksViewObj;
                    case "TaskViewUserControl":
                        DetailTaskView TaskViewObj = new DetailTaskView();
                        TaskViewObj.EventGetSelectedAttachmentData += new DetailTaskView.GetSelectedAttachmentData(TaskViewObj_EventGetSelectedAttachmentData);

                        return TaskViewObj;
                    case "NotesViewUserControl":
                        DataTable NotesView_DT = UserInput.GetDataTable("NotesViewUserControl");
                        NotesViewUserControl NotesViewObj = new NotesViewUserControl(NotesView_DT);
                        NotesViewObj.eGetNoteObject += new NotesViewUserControl.GetNoteObject(NotesViewObj_eGetNoteObject);
                        NotesViewObj.evt_RightClick += new NotesViewUserControl.del_RightClick(NotesViewObj_evt_RightClick);
                        NotesViewObj.evt_TopCkBoxChecked += new NotesViewUserControl.del_TopCkBoxChecked(NotesViewObj_evt_TopCkBoxChecked);
                        return NotesViewObj;
                    case "NoteViewUserControl":
                        DetailNoteView NoteViewObj = new DetailNoteView();
                        return NoteViewObj;
                    case "JournalsViewUserControl":
                        DataTable JournalsView_DT = UserInput.GetDataTable("JournalsViewUserControl");
                        JournalsViewUserControl JournalsViewObj = new JournalsViewUserControl(JournalsView_DT);
                        JournalsViewObj.eGetJournalObject += new JournalsViewUserControl.GetJournalObject(JournalsViewObj_eGetJournalObject);
                        JournalsViewObj.evt_RightClick += new JournalsViewUserControl.del_RightClick(JournalsViewObj_evt_RightClick);
                        JournalsViewObj.evt_TopCkBoxChecked += new JournalsViewUserControl.del_TopCkBoxChecked(JournalsViewObj_evt_TopCkBoxChecked);
                        return JournalsViewObj;
                    case "JournalViewUserControl":
                        DetailJournalView JournalViewObj = new DetailJournalView();
                        JournalViewObj.EventGetSelectedAttachmentData += new DetailJournalView.GetAttachmentData(JournalViewObj_EventGetSelectedAttachmentData);

                        return JournalViewObj;


                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetViewObject", ex);
            }
            return null;
        }
        #endregion
        #region Register Events For Each View Object Events methods...
        /// <summary>
        /// The preview control raises this when it stops processing; the mail list is re-enabled,
        /// undoing the disable done in MailViewObj_OnShowProcessing.
        /// </summary>
        private static void MailViewObj_OnHideProcessing(string p_itemType)
        {
            try
            {
                MailsViewUserControl obj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                obj.Enabled = true;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnShowProcessing", ex);
            }
        }

        /// <summary>
        /// Disables the mail list while the preview control is processing, so the selection cannot
        /// change until the hide event re-enables it.
        /// </summary>
        private static void MailViewObj_OnShowProcessing(string p_itemType)
        {
            try
            {
                MailsViewUserControl obj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                obj.Enabled = false;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnShowProcessing", ex);
            }
        }
        #region Context menu events...
        /// <summary>
        /// Shows the context menu for the right-clicked item.
        /// </summary>
        private static void JournalsViewObj_evt_RightClick(Object p_JournalId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // Only the item id is passed on; the row and column indexes are not used here or
                // in the other right-click handlers.
                OutlookStyleUIObj.ShowContextMenu(p_JournalId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", ex);
            }
        }
        /// <summary>
        /// Shows the context menu for the right-clicked item.
        /// </summary>
        private static void NotesViewObj_evt_RightClick(Object p_NoteId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_NoteId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", ex);
            }
        }
        /// <summary>
        /// Shows the context menu for the right-clicked item.
        /// </summary>
        private static void TasksViewObj_evt_RightClick(Object p_TaskId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_TaskId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", ex);
            }
        }
        /// <summary>
        /// Shows the context menu for the right-clicked item.
        /// </summary>
        private static void ContactsViewObj_evt_RightClick(Object p_ContactId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_ContactId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", ex);
            }
        }
        /// <summary>
        /// Shows the context menu for the right-clicked item.
        /// </summary>
        private static void CalendarsViewObj_evt_RightClick(Object p_CalendarId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_CalendarId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", ex);
            }
        }
        /// <summary>
        /// Shows the context menu for the right-clicked item.
        /// </summary>
        private static void MailsViewObj_evt_RightClick(Object p_MailId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // The mail id given by the list control goes straight to the UI's context menu.
                OutlookStyleUIObj.ShowContextMenu(p_MailId);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_RightClick", ex);
            }
        }
        #endregion
        #region Check-Uncheck events for view items...
        /// <summary>
        /// The list's header checkbox state is copied to the selected node of the matching tree;
        /// each of the six handlers differs only in the tree name passed.
        /// </summary>
        private static void JournalsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Journal, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        private static void NotesViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Notes, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        private static void TasksViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Tasks, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        private static void ContactsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Contacts, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        private static void CalendarsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Calendar, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        private static void MailsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                // Mails map to the mail tree, so checking the header box here checks the selected
                // node in that tree.
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Mails, p_Checked);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_evt_TopCkBoxChecked", ex);
            }
        }
        #endregion
        #region Attachment specific events...
        private static byte[] TaskViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                // The payload must be an AttachmentID; any other type throws, and the handler logs
                // it and returns null.
                AttachmentID objSelectedAttachmentID = (AttachmentID)SelectedAttachmentID;
                // The reader id comes from the attachment id's item, folder and mailbox chain; a
                // reader id that is not registered throws KeyNotFoundException and the view
                // receives null.
                IReader2 objReaderObj = m_ReaderId_ReaderObj[objSelectedAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                // GetAttachment is called through IReader, so the stored IReader2 object must also
                // implement IReader or the cast throws.
                Attachment objAttachment = ((IReader)objReaderObj).GetAttachment(objSelectedAttachmentID);
                return objAttachment.AsArray;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "TaskViewObj_EventGetSelectedAttachmentData", ex);
            }
            return null;
        }
        private static byte[] JournalViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                AttachmentID objSelectedAttachmentID = (AttachmentID)SelectedAttachmentID;
                // Same lookup as for tasks: the reader is found from the reader id inside the
                // attachment id, and a failure returns null.
                IReader2 objReaderObj = m_ReaderId_ReaderObj[objSelectedAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                Attachment objAttachment = ((IReader)objReaderObj).GetAttachment(objSelectedAttachmentID);
                return objAttachment.AsArray;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "JournalViewObj_EventGetSelectedAttachmentData", ex);
            }
            return null;
        }
        private static byte[] CalendarViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                AttachmentID objSelectedAttachmentID = (AttachmentID)SelectedAttachmentID;
                // Same reader lookup and attachment fetch as the task and journal handlers,
                // returning the attachment's bytes or null.
                IReader2 objReaderObj = m_ReaderId_ReaderObj[objSelectedAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                Attachment objAttachment = ((IReader)objReaderObj).GetAttachment(objSelectedAttachmentID);

                return objAttachment.AsArray;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarViewObj_EventGetSelectedAttachmentData", ex);
            }
            return null;
        }
        #endregion
        #endregion
        #region Static Methods for Ordinary(MailView) MailItem...
        /// <summary>
        /// Set all the properties of mail preview tab control.
        /// </summary>
        /// <param name="MailViewObj"></param>
        private static void SetMailPreviewTabCtrlProperties(SysMailPreviewTabControl MailViewObj)
        {
            try
            {
                // All of these properties are static, so each call overwrites the paths for every
                // preview control, and the last call sets them.
                SysPreviewTabControl.AppDestinationPath = Common.Strings.AppDirPath;
                SysPreviewTabControl.PreviewFolderPath = UserInput.TempFolderPath;
                SysPreviewTabControl.Image_NoPreviewAvailableFilePath = UserInput.NoPreviewAvailableFilePath;
                SysPreviewTabControl.DSOFramerDllPath = UserInput.DSOFramerDllPath;
                SysMailPreviewTabControl.AttachmentIconPathXML = UserInput.AttachmentIconXMLFIlePath;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnRequestItem", ex);
            }
        }
        /// <summary>
        /// Mail View Event Handler..
        /// </summary>
        /// <param name="p_itemID"></param>
        /// <returns></returns>
        private static object MailViewObj_OnRequestItem(object p_itemID)
        {
            // Created before the try so it can be filled in once the file has been read.
            Attachment objAttachment = new Attachment();
            // This cast is outside the try, so a payload that is not an AttachmentID throws to the
            // preview control instead of being logged.
            AttachmentID objAttachmentId = (AttachmentID)p_itemID;
            try
            {
                // The attachment id string is used as a file path and the whole file is read into
                // memory; a missing or unreadable file is logged and null is returned.
                byte[] data = System.IO.File.ReadAllBytes(objAttachmentId.m_strAttachmentID);

                objAttachment.AsArray = data;
                // The returned attachment carries the bytes, the file path and the requesting id
                // together.
                objAttachment.Attachment_Path = objAttachmentId.m_strAttachmentID;
                objAttachment.Attachment_ID = objAttachmentId;

                return objAttachment;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailViewObj_OnRequestItem", ex);
            }
            return null;
        }
        #endregion
    }
}
