/*
 * Builds output file names for mails, starts and stops scans of source files, and fills or clears
 * the list and preview controls kept in ViewDict. Scan checks that the file opens, loads a reader
 * through the reader manager and records it in four dictionaries keyed by file path or reader GUID
 * string. It then adds a file node to the tree and starts the reader's scan. GetFolderItems takes
 * the reader ID from a folder and looks for a cached DataTable in m_ReaderId_Dict; on a hit it
 * binds that table to the matching control, and otherwise it asks the reader for the folder's
 * items. StopScan finds the reader by the same path that Scan used, so Scan must run first, and
 * StoreOutlookStyleUiObj must be called before Scan touches OutlookStyleUIObj.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using SysMailPreviewControl = GalneVan.Widgets.SysMessagingPreviewList.TabControls.SysMailPreviewTabControl;
using SysMVPCommon = GalneVan.Tools.SysMVPCommon;
using SysView = GalneVan.Widgets.SysMessagingPreviewList;



namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// This class stores the reference object of the user controls.
    /// On change of the selection of the Folders in Core, the user controls are updated with the new data.
    /// </summary>
    /// 
    static partial class ViewManager
    {
        #region Define Methods

        #region private Methods

        /// <summary>
        /// This method returns file name for moving with new naming convention
        /// </summary>
        /// <param name="p_NamConv"></param>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetFileNameFromNamingConvention(Common.NamingConvention p_NamConv,
                                      TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            // The name starts empty and stays empty when no case matches the convention or when an
            // exception is thrown before the first assignment, so callers can get an empty string
            // back.
            string strFileName = string.Empty;
            string strTempFileName = string.Empty;
            try
            {
                switch (p_NamConv)
                { 
                    // A missing or empty subject is replaced by the literal "no subject", so the
                    // Subject convention never yields an empty name for a mail that can be read.
                    case Common.NamingConvention.Subject:
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            strFileName = p_objMail.Subject;
                        }
                        else
                        {
                            strFileName = "no subject";
                        }
                        break;
                    // The subject comes first, then the sent day, month and year. Each part is
                    // joined with an underscore and has no zero padding. For example, subject
                    // "Report" sent on day 5 of month 3 gives "Report_5_3_" followed by the
                    // four-digit year.
                    case Common.NamingConvention.Subject_Date_DD_MM_YYYY:
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            strFileName = p_objMail.Subject;
                        }
                        else
                        {
                            strFileName = "no subject";
                        }

                        DateTime m_msgDate = p_objMail.SentOn;

                        // Day.ToString and Month.ToString give the plain integer, so single-digit
                        // values stay one character long, as in "5" rather than "05".
                        strFileName = strFileName + "_" + p_objMail.SentOn.Day.ToString()
                                    + "_" + p_objMail.SentOn.Month.ToString()
                                    + "_" + p_objMail.SentOn.Year.ToString();
                        break;
                    // If the sender address is empty, strFileName is still empty when the subject
                    // is appended. The name then starts with "_Subject", and the Trim at the end
                    // removes that leading underscore.
                    case Common.NamingConvention.From_Subject_Date_YYYY_MM_DD:
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            strFileName = p_objMail.SenderEmailAddress;
                        }

                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            strFileName = strFileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            strFileName = strFileName + "_no subject";
                        }

                        DateTime strDate = p_objMail.SentOn;

                        // This convention puts the date parts in year, month, day order after the
                        // subject, so day 5 of month 3 ends the name with "_3_5" after the year.
                        strFileName = strFileName + "_" + p_objMail.SentOn.Year.ToString()
                                    + "_" + p_objMail.SentOn.Month.ToString()
                                    + "_" + p_objMail.SentOn.Day.ToString();
                        break;
                    // The date comes first here, so the name is never empty. A missing sender
                    // simply drops that part, which gives "5_3_<year>_Subject" instead of
                    // "5_3_<year>_sender_Subject".
                    case Common.NamingConvention.Date_DD_MM_YYYY_From_Subject:
                        DateTime strDate1 = p_objMail.SentOn;

                        strFileName = p_objMail.SentOn.Day.ToString()
                                    + "_" + p_objMail.SentOn.Month.ToString()
                                    + "_" + p_objMail.SentOn.Year.ToString();
                        
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            strFileName = strFileName + "_" + p_objMail.SenderEmailAddress;
                        }

                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            strFileName = strFileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            strFileName = strFileName + "_no subject";
                        }
                        break;
                    // The order is month, day, year, then subject, then sender. Because the sender
                    // is last, an empty sender leaves the name ending with the subject or "no
                    // subject".
                    case Common.NamingConvention.Date_MM_DD_YYYY_Subject_From:
                        DateTime strDate2 = p_objMail.SentOn;

                        strFileName = p_objMail.SentOn.Month.ToString()
                                    + "_" + p_objMail.SentOn.Day.ToString()
                                    + "_" + p_objMail.SentOn.Year.ToString();

                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            strFileName = strFileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            strFileName = strFileName + "_no subject";
                        }

                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            strFileName = strFileName + "_" + p_objMail.SenderEmailAddress;
                        }
                        break;
                    // This case matches From_Subject_Date_YYYY_MM_DD except that the date leads.
                    // The year, month and day form the prefix, and the sender and subject follow
                    // it.
                    case Common.NamingConvention.Date_YYYY_MM_DD_From_Subject:
                        DateTime strDate3 = p_objMail.SentOn;

                        strFileName = p_objMail.SentOn.Year.ToString()
                                    + "_" + p_objMail.SentOn.Month.ToString()
                                    + "_" + p_objMail.SentOn.Day.ToString();

                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                        {
                            strFileName = strFileName + "_" + p_objMail.SenderEmailAddress;
                        }

                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            strFileName = strFileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            strFileName = strFileName + "_no subject";
                        }
                        break;
                    // This convention leaves the sender out and uses only the date prefix plus the
                    // subject or "no subject".
                    case Common.NamingConvention.Date_YYYY_MM_DD_Subject:
                        DateTime strDate4 = p_objMail.SentOn;

                        strFileName = p_objMail.SentOn.Year.ToString()
                                    + "_" + p_objMail.SentOn.Month.ToString()
                                    + "_" + p_objMail.SentOn.Day.ToString();

                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            strFileName = strFileName + "_" + p_objMail.Subject;
                        }
                        else
                        {
                            strFileName = strFileName + "_no subject";
                        }
                        break;
                    // The name is whatever CalculateMD5AsPernamingConvention returns. That is an
                    // empty string if the hash calculator throws.
                    case Common.NamingConvention.With_MD5:
                        strFileName = CalculateMD5AsPernamingConvention(p_objMail);
                        break;
                    case Common.NamingConvention.AutoIncrement:
                        // The pre-increment changes the shared static counter before its value is
                        // read. With the counter at 0, the first name is "1" and the next is "2".
                        // The value carries over between calls and is not reset here.
                        strFileName = (++m_ItemNameForNamingCon).ToString();
                        break;
                }
                p_objMail = null;
            }
            catch (Exception ex)
            {
                // After an exception the method still returns whatever part of the name was built
                // so far, trimmed, rather than throwing to the caller.
                LogObj.LogError(CLASS_NAME, "GetFileNameFromNamingConvention", ex);
            }

            // Trim('_') removes underscores only at both ends. This clears the separator left by
            // an empty sender, and it also strips underscores that a subject itself starts or ends
            // with, so "_draft_" becomes "draft".
            return strFileName.Trim('_');
        }

        /// <summary>
        /// This routine returns MD5 value as its naming convention
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string CalculateMD5AsPernamingConvention(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            TORTEZA.HashCodeCalculator.HashCalculator objHashCalc = null;
            string strKey = string.Empty;

            try
            {
                // A new hash calculator is created for every call, so no calculator state is
                // shared between mails.
                objHashCalc = new TORTEZA.HashCodeCalculator.HashCalculator();
                strKey = objHashCalc.getMailHashCode(p_objMail);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalculateMD5AsPernamingConvention", ex);
            }
            finally
            {
                objHashCalc = null;
            }

            // The key is empty when the calculator throws, because the exception is logged and the
            // initial empty string is returned.
            return strKey;
        }

        /// <summary>
        /// This method returns the folder unique id
        /// </summary>
        /// <param name="p_objFolderID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetUniqueFolderID(TORTEZA.SysMessagingItems.FolderID p_objFolderID)
        {
            string strUniqueFolderId = null;
            try
            {
                // The ID joins reader ID, mailbox ID and folder ID with underscores, for example
                // "R_M_F". C# string concatenation treats a null member as empty, so a null
                // mailbox ID string gives "R__F". Only a null FolderID or MailboxID object throws.
                strUniqueFolderId = p_objFolderID.m_objMailboxId.m_strReaderID +
                    "_" + p_objFolderID.m_objMailboxId.m_strMailboxID +
                    "_" + p_objFolderID.m_strFolderID;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetUniqueFolderID",
                    ex);
            }

            // After an exception this returns null rather than an empty string, and callers that
            // use the result as a dictionary key must allow for that.
            return strUniqueFolderId;
        }

        /// <summary>
        /// This method clears the user controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ClearUserControls()
        {
            try
            {
                // Every key is checked before it is read and every control is null-checked. A view
                // that was never registered is skipped, and clearing carries on with the rest.
                if (ViewDict != null)
                {
                    if (ViewDict.ContainsKey("MailsViewUserControl"))
                    {
                        SysView.MailsViewUserControl ObjControl = (SysView.MailsViewUserControl)ViewDict["MailsViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearMailsViewUserCtrl();
                        }
                    }

                    if (ViewDict.ContainsKey("MailViewUserControl"))
                    {
                        SysMailPreviewControl ObjControl = (SysMailPreviewControl)ViewDict["MailViewUserControl"];
                        if (ObjControl != null)
                        {
                            // The mail preview has no clear method of its own here; passing null
                            // as the object to view empties it.
                            ObjControl.SetObjectToView(null);
                        }
                    }
                    if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                    {
                        SysView.CalendarsViewUserControl ObjControl = (SysView.CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearCalendarViewUserCtrl();
                        }
                    }

                    if (ViewDict.ContainsKey("CalendarViewUserControl"))
                    {
                        SysPreviewControls.UserControls.Task.DetailCalendarView ObjControl = (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearValues();
                        }
                    }

                    if (ViewDict.ContainsKey("ContactsViewUserControl"))
                    {
                        SysView.ContactsViewUserControl ObjControl = (SysView.ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearContactsViewUserCtrl();
                        }
                    }

                    if (ViewDict.ContainsKey("ContactViewUserControl"))
                    {
                        SysPreviewControls.UserControls.Contacts.DetailContactView ObjControl = (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearValues();
                        }
                    }

                    if (ViewDict.ContainsKey("TasksViewUserControl"))
                    {
                        SysView.TasksViewUserControl ObjControl = (SysView.TasksViewUserControl)ViewDict["TasksViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearTasksViewUserCtrl();
                        }
                    }

                    if (ViewDict.ContainsKey("TaskViewUserControl"))
                    {
                        SysPreviewControls.UserControls.Task.DetailTaskView ObjControl = (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearValues();
                        }
                    }

                    if (ViewDict.ContainsKey("NotesViewUserControl"))
                    {
                        SysView.NotesViewUserControl ObjControl = (SysView.NotesViewUserControl)ViewDict["NotesViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearNotesViewUserCtrl();
                        }
                    }

                    if (ViewDict.ContainsKey("NoteViewUserControl"))
                    {
                        SysPreviewControls.UserControls.DetailNoteView ObjControl = (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearValues();
                        }
                    }

                    if (ViewDict.ContainsKey("JournalsViewUserControl"))
                    {
                        SysView.ViewUserControls.JournalsViewUserControl ObjControl = (SysView.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearJournalsViewUserCtrl();
                        }
                    }

                    if (ViewDict.ContainsKey("JournalViewUserControl"))
                    {
                        SysPreviewControls.UserControls.Journal.DetailJournalView ObjControl = (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict["JournalViewUserControl"];
                        if (ObjControl != null)
                        {
                            ObjControl.ClearValues();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ClearUserControl", ex);
            }
        }

        /// <summary>
        /// This method clears the user controls.
        /// All other user controls will be cleared depending on the folder type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ClearUserControl(TORTEZA.SysMessagingItems.Folder p_FolderObj)
        {
            try
            {
                // Only the list control and the detail control for the folder's own type are
                // cleared. FolderType.NA matches no case, so it clears nothing.
                switch (p_FolderObj.m_FolderType)
                {
                    case TORTEZA.SysMessagingItems.FolderType.Mail:
                    case TORTEZA.SysMessagingItems.FolderType.Other:
                        {
                            // The controls are read by direct indexing. A missing key throws
                            // KeyNotFoundException, which is logged, and the rest of that case is
                            // skipped.
                            SysView.MailsViewUserControl ObjControl = (SysView.MailsViewUserControl)ViewDict["MailsViewUserControl"];
                            ObjControl.ClearMailsViewUserCtrl();

                            SysMailPreviewControl ObjControl2 = (SysMailPreviewControl)ViewDict["MailViewUserControl"];
                            ObjControl2.SetObjectToView(null);
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Calendar:
                        {
                            SysView.CalendarsViewUserControl ObjControl = (SysView.CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                            ObjControl.ClearCalendarViewUserCtrl();

                            SysPreviewControls.UserControls.Task.DetailCalendarView ObjControl2 = (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
                            ObjControl2.ClearValues();
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Contact:
                            {
                                SysView.ContactsViewUserControl ObjControl = (SysView.ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                                ObjControl.ClearContactsViewUserCtrl();

                                SysPreviewControls.UserControls.Contacts.DetailContactView ObjControl2 = (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
                                ObjControl2.ClearValues();
                            }
                            break;
                    case TORTEZA.SysMessagingItems.FolderType.Task:
                            {
                                SysView.TasksViewUserControl ObjControl = (SysView.TasksViewUserControl)ViewDict["TasksViewUserControl"];
                                ObjControl.ClearTasksViewUserCtrl();

                                SysPreviewControls.UserControls.Task.DetailTaskView ObjControl2 = (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
                                ObjControl2.ClearValues();
                            }
                            break;
                    case TORTEZA.SysMessagingItems.FolderType.Note:
                            {
                                SysView.NotesViewUserControl ObjControl = (SysView.NotesViewUserControl)ViewDict["NotesViewUserControl"];
                                ObjControl.ClearNotesViewUserCtrl();

                                SysPreviewControls.UserControls.DetailNoteView ObjControl2 = (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];
                                ObjControl2.ClearValues();

                            }
                            break;
                    case TORTEZA.SysMessagingItems.FolderType.Journal:
                            {
                                SysView.ViewUserControls.JournalsViewUserControl ObjControl = (SysView.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                                ObjControl.ClearJournalsViewUserCtrl();

                                SysPreviewControls.UserControls.Journal.DetailJournalView ObjControl2 = (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict["JournalViewUserControl"];
                                ObjControl2.ClearValues();

                            }
                            break;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ClearUserControl", ex);
            }
        }

        /// <summary>
        /// This method stores the reference object of OutlookStyleUIObject
        /// </summary>
        /// <param name="p_OutlookStyleUIObj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StoreOutlookStyleUiObj(OutlookStyleUIView p_OutlookStyleUIObj)
        {
            // The stored view is used later to marshal tree and count updates onto the UI thread,
            // so it must be set before Scan or GetFolderItems runs.
            OutlookStyleUIObj = p_OutlookStyleUIObj;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Starts scanning the source file.
        /// </summary>
        /// <param name="FilePath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Scan(string FilePath)
        {
            try
            {
                string strMainClass = string.Empty;
                string strDllName = string.Empty;
                m_SelectedFilePath = FilePath;

                TORTEZA.ReaderManager.ReaderManager objReaderManager =
                    new TORTEZA.ReaderManager.ReaderManager();

                // The reader's class name and DLL name come from the reader XML file, and the DLL
                // is then loaded from UserInput.DynamicDllPath.
                GetClassNameFromReaderXMLFile(out strMainClass, out strDllName);

                string strDllPath = UserInput.DynamicDllPath + "\\" + strDllName;

                TORTEZA.MailExaminerCommon.CreateParam CreateParameters =
                    new TORTEZA.MailExaminerCommon.CreateParam();

                // The reader is created with two arguments. The first is the create parameters
                // holding the source path and the application directory as destination; the second
                // is the fixed identifier string on the next line.
                object[] Param = new object[2];

                CreateParameters.m_strSourcePath = FilePath;
                CreateParameters.m_strDestinationPath = Common.Strings.AppDirPath;

                Param[0] = CreateParameters;

                Param[1] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

                TORTEZA.MailExaminerCommon.CheckItemType chkItemType =
                   new TORTEZA.MailExaminerCommon.CheckItemType();
                // bChkAll is set so that the scan is not narrowed to particular item types.
                chkItemType.bChkAll = true;

                // First check if the file can be accessed
                // if is cannot be accessed dont bother invoking anything
                FileStream fStream;

                try
                {
                    // FileMode.Open with no FileAccess argument opens for read and write. A file
                    // that is missing, read-only or locked by another process therefore fails this
                    // check.
                    fStream = new FileStream(FilePath, FileMode.Open);
                    fStream.Close();
                    fStream = null;
                }
                catch (Exception)
                {
                    // FileAccessFailed signals the failure to callers, and the early return leaves
                    // all four dictionaries untouched. This method only ever sets the flag to
                    // true.
                    FileAccessFailed = true;
                    return;
                }

                // The reader manager builds the reader from the DLL path, the class name and the
                // parameter array. The result is cast to IReader2, so a reader that does not
                // implement it throws here and the exception is logged.
                TORTEZA.Reader.Reader2.IReader2 oReader = (TORTEZA.Reader.Reader2.IReader2)objReaderManager.GetReader(strDllPath, strMainClass, Param);

                // Dictionary.Add throws on a duplicate key. Scanning the same path a second time
                // fails at this first Add, before the other maps change, and the scan is not
                // started.
                m_FilePath_ReaderObj.Add(m_SelectedFilePath, oReader);

                // The reader GUID string is the key that folders carry as m_strReaderID, and
                // GetFolderItems uses it to find both the reader and its file path.
                m_ReaderId_ReaderObj.Add(oReader.m_ReaderGuid.ToString(), oReader);

                m_ReaderId_FilePath.Add(oReader.m_ReaderGuid.ToString(), FilePath);

                m_Readerid_ScanType.Add(oReader.m_ReaderGuid.ToString(), Common.Scantype);

                // Events are registered before Scan is called on the reader, so nothing the scan
                // raises is missed.
                RegisterReaderEvents(oReader);

                // The file node carries a folder whose ID holds only the reader GUID. This ties
                // the tree node to the reader without naming a mailbox or folder.
                Common.NodeInfo p_NodeInfo = new Common.NodeInfo();
                p_NodeInfo.FilePath = m_SelectedFilePath;
                p_NodeInfo.Nodetype = Common.NodeType.FileNode;

                TORTEZA.SysMessagingItems.Folder objFldr =
                        new TORTEZA.SysMessagingItems.Folder();

                objFldr.m_objFolderID = new TORTEZA.SysMessagingItems.FolderID();
                objFldr.m_objFolderID.m_objMailboxId = new TORTEZA.SysMessagingItems.MailboxID();
                objFldr.m_objFolderID.m_objMailboxId.m_strReaderID = Convert.ToString(oReader.m_ReaderGuid);

                p_NodeInfo.Fldr = objFldr;

                if (OutlookStyleUIObj.InvokeRequired)
                {
                    // Invoke is synchronous, so the file node is in the tree before the reader's
                    // scan below starts raising events for folders beneath it.
                    OutlookStyleUIObj.Invoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), new object[] { p_NodeInfo });
                }
                p_NodeInfo = null;

                // The scan type is the same Common.Scantype recorded for this reader in
                // m_Readerid_ScanType, and Mode.Complete asks for a full scan.
                TORTEZA.MailExaminerCommon.ScanParams ScanParameters =
                    new TORTEZA.MailExaminerCommon.ScanParams(Common.Scantype,
                                                            1,
                                                            TORTEZA.MailExaminerCommon.Mode.Complete,
                                                            chkItemType, null);

                oReader.Scan(ScanParameters);
            }
            catch (Exception ex)
            {
                // Any failure after the access check is logged and swallowed. Entries already
                // added to the dictionaries stay in place.
                LogObj.LogError(CLASS_NAME, "Scan",
                        ex);
            }
        }

        /// <summary>
        /// Start scanning the files to be migrated and stores folders in the local storage
        /// </summary>
        /// <param name="p_FolderPath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ScanFolder(string p_FolderPath)
        {
            try
            {
                // The shared m_objCreatParam is overwritten on each call, so a second ScanFolder
                // replaces the paths of the first. The destination is left empty.
                m_objCreatParam.ShortFolderPath = p_FolderPath;
                m_objCreatParam.TempStorageFolderPath = UserInput.TempEmlPath;
                m_objCreatParam.DestinationFolderPath = "";
                // m_MailsDT is refreshed from UserInput before items are requested, so the mail
                // rows belong to the current folder scan.
                m_MailsDT = UserInput.GetDataTable("MailsViewUserControl");

                // This path goes through the DXL manager rather than a reader and adds nothing to
                // the reader dictionaries. That is why StopScan falls back to m_objDXLManager for
                // paths it cannot find.
                m_objDXLManager.GetFolderItems(m_objCreatParam);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ScanFolder",
                        ex);
            }
        }

        /// <summary>
        /// Retrieves all folders.
        /// If the folder is not empty and user control is updated, returns.
        /// This is done because, if a folder is already read, all messages is being stored
        /// in the Hash table. So, we will check the hash table first.
        /// If hash doesn't contain anything, starts reading the folder.
        /// </summary>
        /// <param name="p_NodeInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetFolderItems(Common.NodeInfo p_NodeInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.Folder Folder = (TORTEZA.SysMessagingItems.Folder)p_NodeInfo.Fldr;

                bool bFolderAlreadyScanned = false;

                // The controls for this folder's type are cleared first, so the previous folder's
                // items are not shown while the new ones load.
                ClearUserControl(Folder);

                // The reader ID of the folder now on display is kept in shared state for later
                // lookups.
                m_CurrentlyViewedReadrId = Folder.m_objFolderID.m_objMailboxId.m_strReaderID;
                string strUniqueFolderID = GetUniqueFolderID(Folder.m_objFolderID);

                DataTable dt = null;

                //conditional statement added to avoid unnecessary get items 
                if (m_ReaderId_Dict.ContainsKey(Folder.m_objFolderID.m_objMailboxId.m_strReaderID))
                {
                    // m_ReaderId_Dict maps a reader GUID string to that reader's cache, which maps
                    // a unique folder ID to the folder's DataTable.
                    Dictionary<string, DataTable> objDict = m_ReaderId_Dict[Folder.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // Modifed to handle folders with the same name
                    // the unique folder id is appended with the current context
                    // when the current context changes, the same folder is rendered with diffrent item types
                    if (Folder.m_FolderType == TORTEZA.SysMessagingItems.FolderType.NA)
                    {
                        // For FolderType.NA the cache key gets a suffix from the navigation
                        // context, so the same folder is cached separately for each item type. For
                        // example, "R_M_F" shown in the calendar context becomes "R_M_F_Calendar".
                        // An unlisted context adds no suffix.
                        switch (Common.CurrentContext)
                        {
                            case "exNavigationPanel_Mail":
                                strUniqueFolderID += "_Mail";
                                break;
                            case "exNavigationPanel_Calendar":
                                strUniqueFolderID += "_Calendar";
                                break;
                            case "exNavigationPanel_Contacts":
                                strUniqueFolderID += "_Contact";
                                break;
                            case "exNavigationPanel_Notes":
                                strUniqueFolderID += "_Note";
                                break;
                            case "exNavigationPanel_Tasks":
                                strUniqueFolderID += "_Task";
                                break;
                            case "exNavigationPanel_Journal":
                                strUniqueFolderID += "_Journal";
                                break;
                        }

                    }

                    if (objDict.ContainsKey(strUniqueFolderID))
                    {
                        dt = objDict[strUniqueFolderID];

                        // A key mapped to null counts as not yet read. This is the placeholder
                        // added below on the first request, so the reader is asked again.
                        if (dt != null)
                        {
                            // The cached table is bound to the list control for the folder's type
                            // and then the control is refreshed. Both steps are needed for the new
                            // rows to show.
                            switch (Folder.m_FolderType)
                            {
                                case TORTEZA.SysMessagingItems.FolderType.Mail:
                                case TORTEZA.SysMessagingItems.FolderType.Other:
                                    {
                                        SysView.MailsViewUserControl ObjControl = (SysView.MailsViewUserControl)ViewDict["MailsViewUserControl"];
                                        ObjControl.AssignDataTable(dt);
                                        ObjControl.UpdateMailsViewUserCtrl();
                                    }
                                    break;
                                case TORTEZA.SysMessagingItems.FolderType.Calendar:
                                    {
                                        SysView.CalendarsViewUserControl ObjControl = (SysView.CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                                        ObjControl.AssignDataTable(dt);
                                        ObjControl.UpdateCalendarsViewUserCtrl();
                                    }
                                    break;
                                case TORTEZA.SysMessagingItems.FolderType.Contact:
                                    {
                                        SysView.ContactsViewUserControl ObjControl = (SysView.ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                                        ObjControl.AssignDataTable(dt);
                                        ObjControl.UpdateContactsViewUserCtrl();
                                    }
                                    break;
                                case TORTEZA.SysMessagingItems.FolderType.Note:
                                    {
                                        SysView.NotesViewUserControl ObjControl = (SysView.NotesViewUserControl)ViewDict["NotesViewUserControl"];
                                        ObjControl.AssignDataTable(dt);
                                        ObjControl.UpdateNotesViewUserCtrl();
                                    }
                                    break;
                                case TORTEZA.SysMessagingItems.FolderType.Task:
                                    {
                                        SysView.TasksViewUserControl ObjControl = (SysView.TasksViewUserControl)ViewDict["TasksViewUserControl"];
                                        ObjControl.AssignDataTable(dt);
                                        ObjControl.UpdateTasksViewUserCtrl();
                                    }
                                    break;
                                case TORTEZA.SysMessagingItems.FolderType.Journal:
                                    {
                                        SysView.ViewUserControls.JournalsViewUserControl ObjControl = (SysView.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                                        ObjControl.AssignDataTable(dt);
                                        ObjControl.UpdateJournalsViewUserCtrl();
                                    }
                                    break;
                                case TORTEZA.SysMessagingItems.FolderType.NA:
                                    {
                                        // For NA folders the same table is bound to every list
                                        // control that is present in ViewDict. Each key is checked
                                        // first, so missing views are skipped.
                                        if (ViewDict != null && ViewDict.ContainsKey("MailsViewUserControl"))
                                        {
                                            SysView.MailsViewUserControl ObjControl = (SysView.MailsViewUserControl)ViewDict["MailsViewUserControl"];
                                            ObjControl.AssignDataTable(dt);
                                            ObjControl.UpdateMailsViewUserCtrl();
                                        }

                                        if (ViewDict != null && ViewDict.ContainsKey("CalendarsViewUserControl"))
                                        {
                                            SysView.CalendarsViewUserControl ObjControl = (SysView.CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                                            ObjControl.AssignDataTable(dt);
                                            ObjControl.UpdateCalendarsViewUserCtrl();
                                        }
                                        if (ViewDict != null && ViewDict.ContainsKey("ContactsViewUserControl"))
                                        {
                                            SysView.ContactsViewUserControl ObjControl = (SysView.ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                                            ObjControl.AssignDataTable(dt);
                                            ObjControl.UpdateContactsViewUserCtrl();
                                        }
                                        if (ViewDict != null && ViewDict.ContainsKey("NotesViewUserControl"))
                                        {
                                            SysView.NotesViewUserControl ObjControl = (SysView.NotesViewUserControl)ViewDict["NotesViewUserControl"];
                                            ObjControl.AssignDataTable(dt);
                                            ObjControl.UpdateNotesViewUserCtrl();
                                        }
                                        if (ViewDict != null && ViewDict.ContainsKey("TasksViewUserControl"))
                                        {
                                            SysView.TasksViewUserControl ObjControl = (SysView.TasksViewUserControl)ViewDict["TasksViewUserControl"];
                                            ObjControl.AssignDataTable(dt);
                                            ObjControl.UpdateTasksViewUserCtrl();
                                        }
                                        if (ViewDict != null && ViewDict.ContainsKey("JournalsViewUserControl"))
                                        {
                                            SysView.ViewUserControls.JournalsViewUserControl ObjControl = (SysView.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                                            ObjControl.AssignDataTable(dt);
                                            ObjControl.UpdateJournalsViewUserCtrl();
                                        }
                                    }
                                    break;
                            }

                            // The flag is set only when a non-null cached table was found, and it
                            // skips the reader request below.
                            bFolderAlreadyScanned = true;
                            // The count shown in the tree is the row count of the cached table,
                            // and the file path is taken from m_ReaderId_FilePath by reader ID.
                            if (true == p_NodeInfo.FolderComplete)
                            {
                                if (OutlookStyleUIObj.InvokeRequired)
                                {
                                    // BeginInvoke queues the count update on the UI thread without
                                    // waiting. When already on the UI thread, the direct call in
                                    // the else branch does the same work at once.
                                    OutlookStyleUIObj.BeginInvoke(new SetFolderItemCount(OutlookStyleUIObj.SetFolderItemCount), new object[] { Folder.m_objFolderID,
                                                                                          m_ReaderId_FilePath[Folder.m_objFolderID.m_objMailboxId.m_strReaderID],
                                                                                        Convert.ToUInt32(dt.Rows.Count)});
                                }
                                else
                                {
                                    OutlookStyleUIObj.SetFolderItemCount(Folder.m_objFolderID,
                                                                          m_ReaderId_FilePath[Folder.m_objFolderID.m_objMailboxId.m_strReaderID],
                                                                        Convert.ToUInt32(dt.Rows.Count));
                                }
                            }
                        }
                    }
                }

                if (false == bFolderAlreadyScanned)
                {
                    // Direct indexing throws KeyNotFoundException if Scan never registered this
                    // reader ID, and the exception is logged.
                    TORTEZA.Reader.Reader2.IReader2 objDXLReader = m_ReaderId_ReaderObj[Folder.m_objFolderID.m_objMailboxId.m_strReaderID];

                    TORTEZA.MailExaminerCommon.GetParams p_eGetParams = new TORTEZA.MailExaminerCommon.GetParams();

                    p_eGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Complete;

                    // Temporary files are cleared before the new request so the new folder's items
                    // start fresh.
                    ClearTempFiles();

                    if (m_ReaderId_Dict != null)
                    {
                        if (!m_ReaderId_Dict.ContainsKey(Folder.m_objFolderID.m_objMailboxId.m_strReaderID))
                        {

                            // On the first request for a reader, a new cache is created with this
                            // folder's key mapped to null. The shared m_FoldId_Dt_Dict field is
                            // pointed at it. A reader that already has a cache gets no new entry
                            // here.
                            m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();

                            m_FoldId_Dt_Dict.Add(strUniqueFolderID, null);
                            m_ReaderId_Dict.Add(Folder.m_objFolderID.m_objMailboxId.m_strReaderID, m_FoldId_Dt_Dict);
                        }
                    }

                    // The reader's return code decides the branch: zero leads to AssignDataTable,
                    // and any other value leads to UpdateUserControl.
                    if (0 == objDXLReader.GetFolderItems(p_eGetParams, Folder.m_objFolderID))
                    {
                        // dt is always null here, because a non-null cached table would have set
                        // bFolderAlreadyScanned and skipped this block.
                        AssignDataTable(Folder.m_FolderType, dt);
                    }
                    else
                    {
                        UpdateUserControl(Folder.m_FolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here leave the controls in the cleared state set at the start of the
                // method.
                LogObj.LogError(CLASS_NAME, "GetFolderItems",
                                            ex);
            }
        }

        /// <summary>
        /// This method stops scanning
        /// </summary>
        /// <param name="p_FilePath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopScan(string p_FilePath)
        {
            try
            {
                // A file that no reader scans is read by the DXL scan (ScanFolder): stop that.
                if (!m_FilePath_ReaderObj.ContainsKey(p_FilePath))
                {
                    m_objDXLManager.StopProcess();
                    return;
                }
                // The key is the exact path string that was passed to Scan.
                TORTEZA.Reader.Reader2.IReader2 oReader = m_FilePath_ReaderObj[p_FilePath];
                // The reader is only told to stop. Its entries stay in all four dictionaries, so a
                // later Scan of the same path fails at the first Add.
                oReader.StopProcess();
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "StopScan",
                               ex);
            }
        }
        #endregion

        #region private Functions
        /// <summary>
        /// This function returns the folder path truncated for the given source
        /// extension and destination writer type
        /// </summary>
        /// <param name="FolderPath"></param>
        /// <param name="SourceExtension"></param>
        /// <param name="DestType"></param>
        /// <returns></returns>    
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getValidFolderPath(string FolderPath, string SourceExtension, System.Type DestType)
        {
            string strValidFolderPath = FolderPath;

            try
            {
                // An empty path or a null destination type returns FolderPath unchanged.
                if ((!string.IsNullOrEmpty(FolderPath)) && (DestType != null))
                {
                    // The extension is matched with Contains and checked in the order ost, pst,
                    // edb, nsf. The first match wins, and an extension matching none leaves the
                    // path unchanged.
                    if (SourceExtension.Contains("ost"))
                    {
                        // Type.ToString returns the full type name, which is compared without
                        // regard to case. Only this writer type changes the path; any other type
                        // keeps it as given.
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            // For ost sources the count passed to getSubstring is 4. For pst and
                            // edb it is 3, and for nsf it is 1.
                            strValidFolderPath = getSubstring(FolderPath, '\\', 4);
                        }
                    }
                    else if (SourceExtension.Contains("pst"))
                    {
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            strValidFolderPath = getSubstring(FolderPath, '\\', 3);
                        }
                    }
                    else if (SourceExtension.Contains("edb"))
                    { 
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            strValidFolderPath = getSubstring(FolderPath, '\\', 3);
                        }
                    }
                    else if (SourceExtension.Contains("nsf"))
                    {
                        if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                        {
                            strValidFolderPath = getSubstring(FolderPath, '\\', 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A null SourceExtension with a non-empty path and a non-null type throws here.
                // The exception is logged and the original path is returned.
                LogObj.LogError(CLASS_NAME, "GetValidFolderPath", ex);
            }
            finally
            {
                FolderPath = null;
                DestType = null;
                SourceExtension = null;
            }

            // The value returned is either the untouched input path or what getSubstring produced.
            return strValidFolderPath;
        }

        #endregion

        #endregion
    }
}
