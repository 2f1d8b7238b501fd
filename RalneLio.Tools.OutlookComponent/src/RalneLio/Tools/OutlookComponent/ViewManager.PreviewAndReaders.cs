/*
 * Routes item selections from the journal, note, calendar, task, contact and mail views into one
 * mail preview, which loads an EML file and shows the parsed Mail. It also handles reader events,
 * which either export each found item or collect it into per-folder DataTables for display. Reader
 * and writer factory class and DLL names are looked up in encrypted XML files.
 * RegisterReaderEvents must run on an IReader2 before its item events reach the handlers here, and
 * those handlers share static state: reader-id maps, export flags and counter, and the view
 * dictionary. Each method catches and logs its own exceptions or delegates to one that does, so
 * failures show only in the log.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using static RalneLio.Tools.OutlookComponent.Common;
using Logger;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Tools.SysMVPCommon;
using TORTEZA.Reader;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.MailExaminerCommon;
using System.Xml;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;

namespace RalneLio.Tools.OutlookComponent
{
    static partial class ViewManager
    {
        #region Event Handling

        /// <summary>
        /// Shows the journal preview, when we get the journal object.
        /// </summary>
        /// <param name="p_JournalObj">The journal object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void JournalsViewObj_eGetJournalObject(object p_JournalObj)
        {
            try
            {
                // The journal object is passed on unchanged. ShowItem casts it to string, so the
                // view must raise this event with a string identifier, or with null to clear the
                // preview.
                ShowItem(p_JournalObj);

            }
            catch (Exception ex)
            {
                // The method name passed here tags the log entry, so a failure can be traced to
                // this handler and not to ShowItem.
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_eGetJournalObject", ex);
            }
        }

        /// <summary>
        /// Shows the note preview, when we get the note object.
        /// </summary>
        /// <param name="p_NoteObj">The note object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void NotesViewObj_eGetNoteObject(object p_NoteObj)
        {
            try
            {
                // As with journals, the note object reaches ShowItem unchanged and must be a
                // string or null.
                ShowItem(p_NoteObj);

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_eGetNoteObject", ex);
            }
        }

        /// <summary>
        /// Shows the calendar preview when the calendars view supplies an item object. Like the
        /// other view handlers, it forwards the object to ShowItem, which expects a string
        /// identifier or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalendarsViewObj_eGetCalendarObject(object p_CalendarObj)
        {
            try
            {
                // A non-string object makes the cast in ShowItem fail. ShowItem catches and logs
                // that failure itself, so this catch handles nothing it raises.
                ShowItem(p_CalendarObj);

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_eGetCalendarObject", ex);
            }
        }

        /// <summary>
        /// Shows the task preview, when we get the task object.
        /// </summary>
        /// <param name="p_TaskIdObj">The task object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TasksViewObj_eGetTaskObject(object p_TaskIdObj)
        {
            try
            {
                // The task object follows the same path as the other view handlers: passed
                // through, cast to string, loaded as EML.
                ShowItem(p_TaskIdObj);

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_eGetTaskObject", ex);
            }
        }


        /// <summary>
        /// Shows the contact preview, when we get the contact object.
        /// </summary>
        /// <param name="p_ContactIdObj">The contact object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ContactsViewObj_eGetContactObject(object p_ContactIdObj)
        {
            try
            {
                // The contact object is forwarded untouched to the shared preview path.
                ShowItem(p_ContactIdObj);

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_eGetContactObject", ex);
            }
        }


        /// <summary>
        /// Shows the mail preview, when we get the mail object.
        /// </summary>
        /// <param name="p_MailIdObj">The mail object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MailsViewObj_eGetMailObject(object p_MailIdObj)
        {
            try
            {
                // The mail object is forwarded untouched. Every item type ends up in the same mail
                // preview control.
                ShowItem(p_MailIdObj);

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "MailsViewObj_eGetMailObject", ex);
            }
        }

        /// <summary>
        /// Shows the given item in the mail preview, or clears it when the item is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearMailPreviewTabCtrl(object p_IdObj)
        {
            // Passing null takes the clearing path in ShowItem. Any other value is loaded and
            // shown exactly as a view selection would be.
            ShowItem(p_IdObj);
        }

        /// <summary>
        /// Loads the EML file of the item and shows it in the mail preview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowItem(object p_IdObj)
        {
            try
            {
                // The preview control is fetched from ViewDict under the key "MailViewUserControl"
                // on every call. If that key is missing or holds another control type, the lookup
                // or the cast throws and the catch below logs it.
                SysMailPreviewTabControl pvwTabCtrl = (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];

                // A null identifier clears the preview with SetObjectToView(null) and returns
                // before any EML loading is attempted.
                if (p_IdObj == null)
                {
                    pvwTabCtrl.SetObjectToView(null);
                    return;
                }

                // A new ProcessEml instance is created per call, so no parsing state carries over
                // from the previous preview.
                SelriVel.Migration.SysEmlReader.ProcessEml objEml = new SelriVel.Migration.SysEmlReader.ProcessEml();
                // The identifier is cast to string and passed together with UserInput.TempEmlPath.
                // A non-string identifier throws InvalidCastException here, and the preview keeps
                // showing whatever it showed before.
                objEml.LoadEml((string)p_IdObj, UserInput.TempEmlPath);
                // ReadEmlProperty must follow LoadEml on the same instance, since it reads the
                // properties of the file just loaded.
                Mail objMail = objEml.ReadEmlProperty();

                // The control is updated only after parsing succeeds, so a failed load leaves the
                // previous item on screen instead of a blank preview.
                pvwTabCtrl.SetObjectToView(objMail);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ShowItem", ex);
            }
        }

        /// <summary>
        /// Clear Temp Files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ClearTempFiles()
        {
            try
            {
                //Clear Temp Subfolder Files
                if ((Directory.Exists(UserInput.TempFolderPath)))
                {

                    // Only files directly in the temp folder are listed. Subfolders and their
                    // contents are not touched.
                    string[] strFileArr = Directory.GetFiles(UserInput.TempFolderPath);

                    for (int i = 0; i < strFileArr.Length; ++i)
                    {
                        // Each delete has its own try so that one locked or read-only file does
                        // not stop the rest from being removed. Such failures are dropped without
                        // logging.
                        try
                        {
                            File.Delete(strFileArr[i]);
                        }
                        catch (Exception)
                        { }
                    }
                }

                //Clear Temp MailExaminerExportFiles Folder Files
                if ((Directory.Exists(Strings.AppDirPath)))
                {

                    // The same per-file deletion is repeated for Strings.AppDirPath, again
                    // covering its top-level files only.
                    string[] strFileArr = Directory.GetFiles(Strings.AppDirPath);

                    for (int i = 0; i < strFileArr.Length; ++i)
                    {
                        try
                        {
                            File.Delete(strFileArr[i]);
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            catch (Exception excp)
            {
                // Only failures outside the per-file loops reach this log entry, such as
                // Directory.GetFiles throwing on an inaccessible folder.
                LogObj.LogError(CLASS_NAME, "ClearTempFiles", excp);
            }
        }

        /// <summary>
        /// Gets the name of the class from reader XML file.
        /// </summary>
        /// <param name="p_FactoryClassName">Name of the p_ factory class.</param>
        /// <param name="p_DllName">Name of the p_ dll.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName)
        {
            // Both outputs are set to empty first. A caller therefore gets empty strings when the
            // file is missing, decrypts to nothing, fails to parse, or has no matching entry.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            try
            {
                if (File.Exists(UserInput.ReaderXmlFilePath))
                {
                    //read xml file while decrypting content
                    FileProtection objFileProtection = new FileProtection();
                    // The reader XML is stored encrypted. DecryptXMLFile returns the plain XML
                    // text, and an empty result skips parsing altogether.
                    string xmlString = objFileProtection.DecryptXMLFile(UserInput.ReaderXmlFilePath);
                    if (!string.IsNullOrEmpty(xmlString))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xmlString);
                        // Only elements named UserInput.ReaderXMLTagName are examined. Other
                        // elements in the document are ignored.
                        XmlNodeList rdrList = doc.GetElementsByTagName(UserInput.ReaderXMLTagName);
                        if (rdrList != null && rdrList.Count > 0)
                        {
                            foreach (XmlNode node in rdrList)
                            {
                                if (node != null)
                                {
                                    if (node.Name.ToLower() == UserInput.ReaderXMLTagName.ToLower())
                                    {
                                        // An entry counts only if it has the Name, ClassName and
                                        // Dll attributes. Entries missing any of them are skipped,
                                        // not reported.
                                        if (node.Attributes[UserInput.RdrWriXMlAttributes.Name] != null &&
                                            node.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null &&
                                            node.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null)
                                        {
                                            // When a scan file extension is set, the reader is
                                            // chosen by extension. Otherwise it is chosen by the
                                            // reader name already held in Strings.ReaderName.
                                            if (!string.IsNullOrEmpty(Strings.ScanFileExt))
                                            {
                                                // This is a case-insensitive substring test on the
                                                // Extensions attribute. For example, a ScanFileExt
                                                // of ".PST" matches an Extensions value of
                                                // ".pst;.ost". The first matching entry in document
                                                // order wins, thanks to the break.
                                                if (node.Attributes[UserInput.RdrWriXMlAttributes.Extensions].Value.ToLower().Contains(Strings.ScanFileExt.ToLower()))
                                                {
                                                    p_FactoryClassName = node.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                                    p_DllName = node.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                                    // Besides filling the outputs, this writes the
                                                    // matched entry's Name into the shared
                                                    // Strings.ReaderName, so later code sees which
                                                    // reader was picked by extension.
                                                    Strings.ReaderName = node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // If neither ScanFileExt nor ReaderName is set, no
                                                // entry can match and both outputs stay empty.
                                                if (!string.IsNullOrEmpty(Strings.ReaderName) &&
                                                    node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == Strings.ReaderName.ToLower())
                                                {
                                                    p_FactoryClassName = node.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                                    p_DllName = node.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                                    // The name is reassigned from the XML, which keeps
                                                    // the entry's own spelling in place of the caller's
                                                    // casing.
                                                    Strings.ReaderName = node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                // A parse error in the decrypted XML lands here, and the outputs keep the empty
                // values set at the start.
                LogObj.LogError(CLASS_NAME, "GetClassNameFromReaderXMLFile", exp);
            }
        }

        /// <summary>
        /// Looks up the factory class name and DLL name of the writer called p_WriterName in the
        /// encrypted writer XML file. Both outputs are empty unless an entry with all three
        /// attributes matches that name case-insensitively. A null p_WriterName throws inside the
        /// loop, and the error is logged with the outputs still empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetClassNameFromWriterXMLFile(string p_WriterName, out string p_FactoryClassName, out string p_DllName)
        {
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            try
            {
                if (File.Exists(UserInput.WriterXmlFilePath))
                {
                    //read xml file while decrypting content
                    FileProtection objFileProtection = new FileProtection();
                    // The writer file is decrypted the same way as the reader file before being
                    // parsed.
                    string xmlString = objFileProtection.DecryptXMLFile(UserInput.WriterXmlFilePath);

                    if (!string.IsNullOrEmpty(xmlString))
                    {

                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xmlString);
                        // Unlike the reader lookup, there is no count check here. An empty node
                        // list simply runs the loop zero times.
                        XmlNodeList rdrList = doc.GetElementsByTagName(UserInput.WriterXMLTagName);
                        foreach (XmlNode node in rdrList)
                        {
                            if (node != null)
                            {
                                if (node.Name.ToLower() == UserInput.WriterXMLTagName.ToLower())
                                {
                                    if (node.Attributes[UserInput.RdrWriXMlAttributes.Name] != null && node.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null && node.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null)
                                    {
                                        // Matching is by exact name, ignoring case. For example,
                                        // "PST" matches an entry whose Name is "pst". The first
                                        // such entry ends the search.
                                        if (node.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == p_WriterName.ToLower())
                                        {
                                            p_FactoryClassName = node.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                            p_DllName = node.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                            // No shared state is written here. The writer lookup
                                            // only fills its outputs, unlike the reader lookup,
                                            // which also sets Strings.ReaderName.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "GetClassNameFromWriterXMLFile", exp);
            }
        }
        /// <summary>
        /// Subscribes this class's static handlers to eleven events of the given reader: mailbox,
        /// folder, folder completion, progress, mail, calendar, contact, task, note, journal and
        /// distribution-list events. Calling it twice on the same reader adds every handler a
        /// second time, so each event would then be handled twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterReaderEvents(IReader2 p_IReaderObj)
        {
            try
            {
                // The handlers are attached one by one. If one subscription throws, the ones after
                // it are skipped, while those before it stay attached.
                p_IReaderObj.eGetMailbox += new MailboxFound(p_IReaderObj_eGetMailbox);
                p_IReaderObj.eFolderItemsCompletion += new FolderItemsCompletion(p_IReaderObj_eFolderItemsCompletion);
                p_IReaderObj.eGetFolder += new FolderFound(p_IReaderObj_eGetFolder);
                p_IReaderObj.eGetPercentage += new UpdatePercentage(p_IReaderObj_eGetPercentage);
                p_IReaderObj.eGetMail += new MailFound(p_IReaderObj_eGetMail);
                p_IReaderObj.eventCalendarFound += new TORTEZA.Reader.Reader2.CalendarFound(p_IReaderObj_eventCalendarFound);
                p_IReaderObj.eventContactFound += new ContactFound(p_IReaderObj_eventContactFound);
                p_IReaderObj.eventTaskFound += new TaskFound(p_IReaderObj_eventTaskFound);
                p_IReaderObj.eventNoteFound += new NoteFound(p_IReaderObj_eventNoteFound);
                p_IReaderObj.eventJournalFound += new JournalFound(p_IReaderObj_eventJournalFound);
                p_IReaderObj.eventDistListFound += new DistributionListFound(p_IReaderObj_eventDistListFound);
            }
            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "RegisterReaderEvents", exp);
            }
        }

        /// <summary>
        /// Handles a distribution list found by a reader. In export mode it resolves the item's
        /// folder in the folder tree and exports the item. Otherwise it appends a row to the
        /// DataTable kept for that reader and folder, creating and binding the table when needed,
        /// and refreshes the view every 20 rows during a normal scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventDistListFound(DistListItem p_objDistList)
        {
            try
            {
                // The reader id on the item's mailbox id is the key into all the per-reader maps
                // used below.
                string tempReaderId = p_objDistList.DistList_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag == true)
                {
                    // Once m_ExpStopFlag is set, items that keep arriving are dropped without
                    // being exported.
                    if (m_ExpStopFlag == true) return;
                    // The reader object must already be in m_ReaderId_ReaderObj. An unknown id
                    // throws KeyNotFoundException, which is logged, and the item is not exported.
                    IReader2 objIRdr = m_ReaderId_ReaderObj[p_objDistList.DistList_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // When IsDemoVersion is set and ExpItmCnt has reached 25, the reader is told
                    // to stop, the count is reset to 0, and this item is not exported.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objIRdr.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string FolId = p_objDistList.DistList_ID.m_objFolderID.GetUniqueFolderID();

                    // Everything from the last underscore onward is cut off. For example, "A_12_3"
                    // becomes "A_12". An id without an underscore gives LastIndexOf -1, so Remove
                    // throws and the item is skipped with a log entry.
                    FolId = FolId.Remove(FolId.LastIndexOf('_'));

                    string FolPath = string.Empty;
                    string strWarningMessage = string.Empty;
                    // The folder is looked up by that trimmed id and the reader's source file
                    // path. The warning text returned through the out parameter is not used
                    // further here.
                    Folder tempFold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(FolId, objIRdr.m_strSrcFilePath, out strWarningMessage);
                    // Export uses the shared m_ExpInfoObj, so every exported item goes out with
                    // the same export settings.
                    ExportItem(p_objDistList.DistList_ID, tempFold, m_ExpInfoObj);
                }
                else
                {
                    // The view path builds its folder key with this class's GetUniqueFolderID
                    // helper, not the folder id's own method used in the export branch, and does
                    // not trim it.
                    string tempFolid = GetUniqueFolderID(p_objDistList.DistList_ID.m_objFolderID);
                    // For a mail-type folder the key gets a "_Contact" suffix. For example, "F1"
                    // becomes "F1_Contact", so these rows are kept under a key separate from the
                    // plain folder id.
                    if ((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType == FolderType.MailType)
                        tempFolid = tempFolid + "_Contact";
                    DataTable tempDt = null;
                    // The first item from a reader creates that reader's folder map with one table
                    // holding this item.
                    if (!m_ReaderId_Dict.ContainsKey(tempReaderId))
                    {
                        tempDt = GetAppropriateDataTable((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, tempDt, p_objDistList);
                        // The shared field m_FoldId_Dt_Dict is replaced by the new reader's map,
                        // and the same object is stored in m_ReaderId_Dict.
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(tempFolid, tempDt);
                        m_ReaderId_Dict.Add(tempReaderId, m_FoldId_Dt_Dict);
                        // Tables are bound to the view at once only in a normal scan. Other scan
                        // types keep collecting rows without binding. A reader id missing from
                        // m_Readerid_ScanType throws here.
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            AssignDataTable((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, tempDt);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                        {
                            ContactsViewUserControl conView = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                        }
                        // A table is made when the folder key is absent or its entry is null. A
                        // null entry is overwritten in place, and a new key is added.
                        if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid) == false || m_ReaderId_Dict[tempReaderId][tempFolid] == null)
                        {
                            tempDt = GetAppropriateDataTable((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid))
                            {
                                m_ReaderId_Dict[tempReaderId][tempFolid] = tempDt;
                            }
                            else
                            {
                                m_ReaderId_Dict[tempReaderId].Add(tempFolid, tempDt);
                            }
                            if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                            {
                                AssignDataTable((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, tempDt);
                            }
                        }
                        // The row is added to whichever table the map now holds for this folder,
                        // whether it was just created or already there.
                        AssigRowToDT((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[tempReaderId][tempFolid], p_objDistList);
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            // The view is refreshed only when the row count is a multiple of 20.
                            // For example, rows 20 and 40 trigger UpdateUserControl, while row 21
                            // does not, so the last rows may stay unseen until a later refresh.
                            if (m_ReaderId_Dict[tempReaderId][tempFolid].Rows.Count % 20 == 0)
                                UpdateUserControl((FolderType)p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventDistListFound", exp);
            }
        }

        /// <summary>
        /// Handles a journal item found by a reader in the same way as distribution lists. It
        /// exports the item when exporting, and otherwise collects it into the reader's per-folder
        /// table with the "_Journal" suffix for mail-type folders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventJournalFound(JournalItem p_objJournal)
        {
            try
            {
                string tempReaderId = p_objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag == true)
                {
                    if (m_ExpStopFlag == true) return;
                    // An unknown reader id throws here, and the exception is logged by the catch
                    // below.
                    IReader2 objIRdr = m_ReaderId_ReaderObj[p_objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // The same limit applies as for the other item types: at 25 exported items
                    // with IsDemoVersion set, the reader stops and the counter resets.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objIRdr.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string FolId = p_objJournal.Journal_ID.m_objFolderID.GetUniqueFolderID();

                    // The trimmed id drops the part after the last underscore, as in the other
                    // handlers. An id without an underscore makes Remove throw.
                    FolId = FolId.Remove(FolId.LastIndexOf('_'));

                    string FolPath = string.Empty;
                    string strWarningMessage = string.Empty;
                    Folder tempFold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(FolId, objIRdr.m_strSrcFilePath, out strWarningMessage);
                    ExportItem(p_objJournal.Journal_ID, tempFold, m_ExpInfoObj);
                }
                else
                {
                    string tempFolid = GetUniqueFolderID(p_objJournal.Journal_ID.m_objFolderID);
                    // A mail-type folder key gets "_Journal", so journal rows from "F1" are stored
                    // under "F1_Journal".
                    if ((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType == FolderType.MailType)
                        tempFolid = tempFolid + "_Journal";
                    DataTable tempDt = null;
                    // The first item from this reader creates its folder map and replaces the
                    // shared m_FoldId_Dt_Dict.
                    if (!m_ReaderId_Dict.ContainsKey(tempReaderId))
                    {
                        tempDt = GetAppropriateDataTable((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, tempDt, p_objJournal);
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(tempFolid, tempDt);
                        m_ReaderId_Dict.Add(tempReaderId, m_FoldId_Dt_Dict);
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            AssignDataTable((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, tempDt);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("JournalsViewUserControl"))
                        {
                            JournalsViewUserControl conView = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                        }
                        // The table is created or replaced when missing or null, and it is bound
                        // at once only in a normal scan.
                        if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid) == false || m_ReaderId_Dict[tempReaderId][tempFolid] == null)
                        {
                            tempDt = GetAppropriateDataTable((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid))
                            {
                                m_ReaderId_Dict[tempReaderId][tempFolid] = tempDt;
                            }
                            else
                            {
                                m_ReaderId_Dict[tempReaderId].Add(tempFolid, tempDt);
                            }
                            if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                            {
                                AssignDataTable((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, tempDt);
                            }
                        }
                        AssigRowToDT((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[tempReaderId][tempFolid], p_objJournal);
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            // The journal view is refreshed on every 20th row in a normal scan.
                            if (m_ReaderId_Dict[tempReaderId][tempFolid].Rows.Count % 20 == 0)
                                UpdateUserControl((FolderType)p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventJournalFound", exp);
            }
        }

        /// <summary>
        /// Handles a note found by a reader. It exports the note, or it appends the note to the
        /// reader's per-folder table and refreshes the notes view every 20 rows. Mail-type folder
        /// keys get the "_Note" suffix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventNoteFound(NoteItem p_objNote)
        {
            try
            {
                string tempReaderId = p_objNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag == true)
                {
                    if (m_ExpStopFlag == true) return;
                    // The reader must be registered under this id. Otherwise the lookup throws and
                    // the note is skipped with a log entry.
                    IReader2 objIRdr = m_ReaderId_ReaderObj[p_objNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objIRdr.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string FolId = p_objNote.Note_ID.m_objFolderID.GetUniqueFolderID();

                    // Same trimming as the other handlers: "A_12_3" becomes "A_12" before the tree
                    // lookup.
                    FolId = FolId.Remove(FolId.LastIndexOf('_'));

                    string FolPath = string.Empty;
                    string strWarningMessage = string.Empty;
                    Folder tempFold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(FolId, objIRdr.m_strSrcFilePath, out strWarningMessage);
                    ExportItem(p_objNote.Note_ID, tempFold, m_ExpInfoObj);
                }
                else
                {
                    string tempFolid = GetUniqueFolderID(p_objNote.Note_ID.m_objFolderID);
                    // For a mail-type folder, "F1" becomes "F1_Note".
                    if ((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType == FolderType.MailType)
                        tempFolid = tempFolid + "_Note";
                    DataTable tempDt = null;
                    // For the first item from a reader, the table is filled before being stored,
                    // and the new map replaces the shared m_FoldId_Dt_Dict.
                    if (!m_ReaderId_Dict.ContainsKey(tempReaderId))
                    {
                        tempDt = GetAppropriateDataTable((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, tempDt, p_objNote);
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(tempFolid, tempDt);
                        m_ReaderId_Dict.Add(tempReaderId, m_FoldId_Dt_Dict);
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            AssignDataTable((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, tempDt);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("NotesViewUserControl"))
                        {
                            NotesViewUserControl conView = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                        }
                        // A missing or null table is replaced before the row is added, so
                        // AssigRowToDT never receives a null table from this map.
                        if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid) == false || m_ReaderId_Dict[tempReaderId][tempFolid] == null)
                        {
                            tempDt = GetAppropriateDataTable((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid))
                            {
                                m_ReaderId_Dict[tempReaderId][tempFolid] = tempDt;
                            }
                            else
                            {
                                m_ReaderId_Dict[tempReaderId].Add(tempFolid, tempDt);
                            }
                            if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                            {
                                AssignDataTable((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, tempDt);
                            }
                        }
                        AssigRowToDT((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[tempReaderId][tempFolid], p_objNote);
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            // In a normal scan, the view is refreshed when the note table's row
                            // count reaches 20, 40, 60 and so on.
                            if (m_ReaderId_Dict[tempReaderId][tempFolid].Rows.Count % 20 == 0)
                                UpdateUserControl((FolderType)p_objNote.Note_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventNoteFound", exp);
            }
        }

        /// <summary>
        /// Handles a task found by a reader in the same way as notes and journals. It exports when
        /// exporting, and otherwise collects the task into the reader's per-folder table with the
        /// "_Task" suffix for mail-type folders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventTaskFound(TaskItem p_objTask)
        {
            try
            {
                string tempReaderId = p_objTask.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag == true)
                {
                    if (m_ExpStopFlag == true) return;
                    // The reader lookup needs the id registered in m_ReaderId_ReaderObj. A missing
                    // entry throws and is logged.
                    IReader2 objIRdr = m_ReaderId_ReaderObj[p_objTask.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // With IsDemoVersion set and 25 items counted, the reader is stopped and the
                    // counter reset before this task is exported.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objIRdr.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string FolId = p_objTask.Task_ID.m_objFolderID.GetUniqueFolderID();

                    // The last underscore and what follows it are removed before the folder tree
                    // lookup.
                    FolId = FolId.Remove(FolId.LastIndexOf('_'));

                    string FolPath = string.Empty;
                    string strWarningMessage = string.Empty;
                    Folder tempFold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(FolId, objIRdr.m_strSrcFilePath, out strWarningMessage);
                    ExportItem(p_objTask.Task_ID, tempFold, m_ExpInfoObj);
                }
                else
                {
                    string tempFolid = GetUniqueFolderID(p_objTask.Task_ID.m_objFolderID);
                    // For a mail-type folder, "F1" becomes "F1_Task".
                    if ((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType == FolderType.MailType)
                        tempFolid = tempFolid + "_Task";
                    DataTable tempDt = null;
                    // The first task from a reader starts a new folder map holding a one-row
                    // table.
                    if (!m_ReaderId_Dict.ContainsKey(tempReaderId))
                    {
                        tempDt = GetAppropriateDataTable((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType, tempDt, p_objTask);
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(tempFolid, tempDt);
                        m_ReaderId_Dict.Add(tempReaderId, m_FoldId_Dt_Dict);
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            AssignDataTable((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType, tempDt);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("TasksViewUserControl"))
                        {
                            TasksViewUserControl conView = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                        }
                        // An existing reader gets a fresh table for this folder key when none is
                        // stored or the stored one is null.
                        if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid) == false || m_ReaderId_Dict[tempReaderId][tempFolid] == null)
                        {
                            tempDt = GetAppropriateDataTable((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[tempReaderId].ContainsKey(tempFolid))
                            {
                                m_ReaderId_Dict[tempReaderId][tempFolid] = tempDt;
                            }
                            else
                            {
                                m_ReaderId_Dict[tempReaderId].Add(tempFolid, tempDt);
                            }
                            if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                            {
                                AssignDataTable((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType, tempDt);
                            }
                        }
                        AssigRowToDT((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[tempReaderId][tempFolid], p_objTask);
                        if (m_Readerid_ScanType[tempReaderId] == ScanType.Normal)
                        {
                            // The tasks view is redrawn only on every 20th row of this folder's
                            // table during a normal scan.
                            if (m_ReaderId_Dict[tempReaderId][tempFolid].Rows.Count % 20 == 0)
                                UpdateUserControl((FolderType)p_objTask.Task_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventTaskFound", exp);
            }
        }
        #endregion Event Handling
    }
}
