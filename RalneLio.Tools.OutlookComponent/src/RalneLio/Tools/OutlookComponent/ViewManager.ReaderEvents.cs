/*
 * Turns the items that a reader reports while it scans a source (contacts, appointments and mails)
 * into either exported items or rows in on-screen list views. Each of the three handlers reads the
 * item's reader id and then splits on ExportFlag. In export mode it finds the target Folder in the
 * folder tree and hands the item to ExportItem. In display mode it appends a row to a DataTable
 * cached in m_ReaderId_Dict, keyed first by reader id and then by a folder key, and for complete
 * scans it binds that table to its view and refreshes the view every 20 rows. AssigRowToDT,
 * AssignDataTable and UpdateUserControl each dispatch on FolderType, and errors are logged through
 * LogObj rather than rethrown.
 */
namespace RalneLio.Tools.OutlookComponent
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Windows.Forms;

    using Logger;

    using GalneVan.Tools.SysMVPCommon;
    using GalneVan.Widgets;
    using GalneVan.Widgets.SysMessagingPreviewList;

    using TORTEZA.SysMessagingItems;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.MessagingHelper;
    using TORTEZA.Reader;
    using TORTEZA.Reader.Reader2;
    using TORTEZA.WriterManager;

    /// <summary>
    /// All the View Operations are carried out in this class
    /// </summary>
    internal static partial class ViewManager
    {
        #region ReaderEventCall

        /// <summary>
        /// Contact handler. The contact's reader id selects both the reader object used for export
        /// and the per-reader bucket of cached tables used for display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventContactFound(ContactItem p_objContact)
        {
            try
            {
                // This key must match the keys of m_ReaderId_ReaderObj, m_ReaderId_Dict and
                // m_Readerid_ScanType. A reader id missing from any dictionary it is looked up in
                // makes the indexer throw KeyNotFoundException, and the catch at the end logs it.
                string strReader = p_objContact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag)
                {
                    // Once an export stop has been requested, every later item from any reader
                    // returns here without being exported.
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    IReader2 objReader = m_ReaderId_ReaderObj[p_objContact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    // In demo mode, once ExpItmCnt has reached 25, the reader is told to stop and
                    // the counter is reset to 0. The current contact returns without export, so
                    // the count that triggers the stop is the limit and not limit plus one.
                    if (Common.IsDemoVersion == true && ExpItmCnt >= 25)
                    {
                        ((IReader)(objReader)).StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }
                    // The unique folder id carries a trailing "_" segment that the folder tree
                    // does not use. Removing from the last '_' onward turns "A_B_7" into "A_B". An
                    // id with no '_' gives LastIndexOf -1, and Remove(-1) throws, which the catch
                    // logs, so that contact is not exported.
                    string strFoldId = p_objContact.Contact_ID.m_objFolderID.GetUniqueFolderID();
                    strFoldId = strFoldId.Remove(strFoldId.LastIndexOf('_'));


                    string strFoldLoc = string.Empty;
                    string strfid = string.Empty;
                    // The tree lookup needs both the trimmed folder id and the reader's source
                    // file path, since the same id can appear under more than one loaded source.
                    // The result is cast to Folder before ExportItem writes the contact using the
                    // shared export settings in m_ExpInfoObj.
                    Folder objFold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFoldId, objReader.m_strSrcFilePath, out strfid);
                    ExportItem(p_objContact.Contact_ID, objFold, m_ExpInfoObj);
                }
                else
                {
                    // Display key for the folder. Folders of type FOLDER_UNKNOWN get "_Contact"
                    // appended, so an unknown folder "F1" caches its contacts under "F1_Contact".
                    // That keeps them apart from appointments ("F1_Calendar") or mails ("F1_Mail")
                    // reported for the same folder.
                    string strUniqFoldIdAppendedString = GetUniqueFolderID(p_objContact.Contact_ID.m_objFolderID);
                    if (p_objContact.Contact_ID.m_objFolderID.m_FolderType == FolderType.FOLDER_UNKNOWN)
                    {
                        strUniqFoldIdAppendedString = strUniqFoldIdAppendedString + "_Contact";
                    }
                    DataTable objDT = null;
                    // First item ever seen from this reader: build the table, add the row, then
                    // register it. The static m_FoldId_Dt_Dict is replaced with a fresh map each
                    // time, and that map becomes this reader's bucket, so earlier readers keep
                    // their own maps.
                    if (!m_ReaderId_Dict.ContainsKey(strReader))
                    {

                        // The table returned depends only on the folder type. The row is added
                        // before the table is stored or bound, so the first row is already there
                        // when a view first shows it.
                        objDT = GetAppropriateDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objContact.Contact_ID.m_objFolderID.m_FolderType, objDT, p_objContact);

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strUniqFoldIdAppendedString, objDT);
                        m_ReaderId_Dict.Add(strReader, m_FoldId_Dt_Dict);

                        // Only complete scans bind the new table to a view right away. For other
                        // scan types the table just accumulates rows in the cache, and no view is
                        // touched here.
                        if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                        {
                            AssignDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType, objDT);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                        {
                            ContactsViewUserControl objUserControl = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                        }
                        // A table is created when this folder key is absent or was stored as null.
                        // A null entry is overwritten in place, because calling Add on an existing
                        // key would throw ArgumentException.
                        if (!m_ReaderId_Dict[strReader].ContainsKey(strUniqFoldIdAppendedString) || m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString]==null)
                        {
                            objDT = GetAppropriateDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType);

                            if (m_ReaderId_Dict[strReader].ContainsKey(strUniqFoldIdAppendedString))
                            {
                                m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString] = objDT;
                            }
                            else
                            {
                                m_ReaderId_Dict[strReader].Add(strUniqFoldIdAppendedString, objDT);
                            }



                            // Binding right after the table is created, before it has rows, lets
                            // the view show the table as later contacts arrive. The row is added
                            // by the common call below rather than before binding.
                            if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                            {
                                AssignDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType, objDT);
                            }
                        }
                        // Every contact reaching this branch is appended to the cached table for
                        // its reader and folder key, whether that table is new or has existed for
                        // a while.
                        AssigRowToDT(p_objContact.Contact_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString], p_objContact);

                        if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                        {
                            // During complete scans the view is redrawn only when the row count is
                            // a multiple of 20. Counts 20, 40 and 60 refresh it and 21 to 39 do
                            // not, which limits redraws while rows stream in. The first row added
                            // in the new-reader branch above never triggers this.
                            if (m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString].Rows.Count % 20 == 0)
                            {
                                UpdateUserControl(p_objContact.Contact_ID.m_objFolderID.m_FolderType);
                            }
                        }
                    }
                }
            }
            catch (Exception objExp)
            {
                // The failure is only logged, so the event returns normally and the reader goes on
                // to its next item.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventContactFound", objExp);
            }
        }

        /// <summary>
        /// Appointment handler. It follows the same export/display split and per-reader, per-folder
        /// caching as the contact handler. It differs in the item's id, the "_Calendar" suffix for
        /// unknown folders, and the calendar view it touches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eventCalendarFound(AppointmentItem p_objAppointment)
        {
            try
            {
                string strReader = p_objAppointment.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    IReader2 objReader = m_ReaderId_ReaderObj[p_objAppointment.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    // The same demo cap of 25 applies here through the shared ExpItmCnt, so
                    // contacts, appointments and mails together count toward it.
                    if (Common.IsDemoVersion == true && ExpItmCnt >= 25)
                    {
                        ((IReader)(objReader)).StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }
                    // For example, an appointment folder id "P_Cal_2" becomes "P_Cal", which is
                    // the form the folder tree is searched with.
                    string strFoldId = p_objAppointment.Appointment_ID.m_objFolderID.GetUniqueFolderID();
                    strFoldId = strFoldId.Remove(strFoldId.LastIndexOf('_'));


                    string strFoldLoc = string.Empty;
                    string strfid = string.Empty;
                    Folder objFold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFoldId, objReader.m_strSrcFilePath, out strfid);
                    ExportItem(p_objAppointment.Appointment_ID, objFold, m_ExpInfoObj);
                }
                else
                {

                    // An unknown-type folder "U9" gets the key "U9_Calendar". A folder with a
                    // known type keeps its plain unique id, since its type already fixes which
                    // table schema and view it maps to.
                    string strUniqFoldIdAppendedString = GetUniqueFolderID(p_objAppointment.Appointment_ID.m_objFolderID);
                    if (p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType == FolderType.FOLDER_UNKNOWN)
                    {
                        strUniqFoldIdAppendedString = strUniqFoldIdAppendedString + "_Calendar";
                    }
                    DataTable objDT = null;
                    // A reader's first appointment creates its bucket here. If a contact from the
                    // same reader came first, the bucket already exists and control goes to the
                    // else branch.
                    if (!m_ReaderId_Dict.ContainsKey(strReader))
                    {

                        objDT = GetAppropriateDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, objDT, p_objAppointment);

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strUniqFoldIdAppendedString, objDT);
                        m_ReaderId_Dict.Add(strReader, m_FoldId_Dt_Dict);

                        if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                        {
                            AssignDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, objDT);
                        }
                    }
                    else
                    {
                        if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                        {
                            CalendarsViewUserControl objUserControl = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                        }
                        // Either the folder key is new for this reader, or its table was left
                        // null. In both cases a fresh empty table is made for the appointment
                        // folder type.
                        if (!m_ReaderId_Dict[strReader].ContainsKey(strUniqFoldIdAppendedString) || m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString]==null)
                        {
                            objDT = GetAppropriateDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[strReader].ContainsKey(strUniqFoldIdAppendedString))
                            {
                                m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString] = objDT;
                            }
                            else
                            {
                                m_ReaderId_Dict[strReader].Add(strUniqFoldIdAppendedString, objDT);
                            }



                            // Binding here clears whatever the calendar view showed before, so the
                            // view switches to this folder's table as soon as it is created.
                            if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                            {
                                AssignDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, objDT);
                            }
                        }
                        // The appointment is added as a row through the calendar row builder
                        // chosen by folder type.
                        AssigRowToDT(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString], p_objAppointment);

                        if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                        {
                            // With 39 rows cached nothing is redrawn. The 40th appointment makes
                            // the count 40, and 40 % 20 == 0 triggers the calendar view refresh.
                            if (m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString].Rows.Count % 20 == 0)
                            {
                                UpdateUserControl(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);
                            }
                        }
                    }
                }
            }
            catch (Exception objExp)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventCalendarFound", objExp);
            }
        }

        /// <summary>
        /// Mail handler. The payload arrives as object and is cast to Mail, and a payload of any
        /// other type throws InvalidCastException, which is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void p_IReaderObj_eGetMail(object p_obj)
        {
            try
            {
                Mail m = (Mail)p_obj;

                // If the mail's EML file is not on disk yet, it is written to that path using the
                // temp folder. The mail is passed by ref, so the converter can replace the local
                // reference used by the rest of the method. This runs before the export/display
                // split, so it happens in both modes.
                if (!File.Exists(m.m_strEMLFilePath))
                {
                    MailManipulator objMailManip = new MailManipulator();
                    objMailManip.convertEmailItemToEml(ref m, m.m_strEMLFilePath, UserInput.TempFolderPath);
                }

                string strReader = m.m_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID;
                // From here the mail follows the same export or display path as contacts and
                // appointments.
                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    IReader2 objReader = m_ReaderId_ReaderObj[m.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    // When the demo cap stops the reader here, the EML file above may already have
                    // been written even though the mail is not exported.
                    if (Common.IsDemoVersion == true && ExpItmCnt >= 25)
                    {
                        ((IReader)(objReader)).StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }
                    // For example, a mail folder id "S_Inbox_0" becomes "S_Inbox" before the
                    // folder tree lookup.
                    string strFoldId = m.m_objMail_ID.m_objFolderID.GetUniqueFolderID();
                    strFoldId = strFoldId.Remove(strFoldId.LastIndexOf('_'));


                    string strFoldLoc = string.Empty;
                    string strfid = string.Empty;
                    Folder objFold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFoldId, objReader.m_strSrcFilePath, out strfid);
                    ExportItem(m.m_objMailID, objFold, m_ExpInfoObj);
                }
                else
                {
                    // An unknown-type folder "Q" gets the key "Q_Mail", so its mails do not share
                    // a cached table with contacts or appointments reported for "Q".
                    string strUniqFoldIdAppendedString = GetUniqueFolderID(m.m_objMailID.m_objFolderID);
                    if (m.m_objMailID.m_objFolderID.m_FolderType == FolderType.FOLDER_UNKNOWN)
                    {
                        strUniqFoldIdAppendedString = strUniqFoldIdAppendedString + "_Mail";
                    }
                    DataTable objDT = null;
                    // First mail from a reader: the table is built and the mail's row added before
                    // the bucket is registered in m_ReaderId_Dict.
                    if (!m_ReaderId_Dict.ContainsKey(strReader))
                    {
                        objDT = GetAppropriateDataTable(m.m_objMail_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(m.m_objMail_ID.m_objFolderID.m_FolderType, objDT, m);

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strUniqFoldIdAppendedString, objDT);
                        m_ReaderId_Dict.Add(strReader, m_FoldId_Dt_Dict);

                        if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                        {
                            AssignDataTable(m.m_objMailID.m_objFolderID.m_FolderType, objDT);
                        }
                    }
                    else
                    {
                        // This branch handles a new folder key or a stored null table for a reader
                        // that already has a bucket.
                        if (!m_ReaderId_Dict[strReader].ContainsKey(strUniqFoldIdAppendedString)|| m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString]==null)
                        {
                            objDT = GetAppropriateDataTable(m.m_objMail_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[strReader].ContainsKey(strUniqFoldIdAppendedString))
                            {
                                m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString] = objDT;
                            }
                            else
                            {
                                m_ReaderId_Dict[strReader].Add(strUniqFoldIdAppendedString, objDT);
                            }



                            if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                            {
                                AssignDataTable(m.m_objMailID.m_objFolderID.m_FolderType, objDT);
                            }
                        }
                        // The mail's row goes into the cached table for its reader and folder key.
                        // Mail and sent-items folders both use the mail row builder.
                        AssigRowToDT(m.m_objMail_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString], m);

                        if (m_Readerid_ScanType[strReader] == ScanType.COMPLETE_SCAN)
                        {
                            // Refreshes the mails view at 20, 40, 60 and so on cached rows during
                            // a complete scan.
                            if (m_ReaderId_Dict[strReader][strUniqFoldIdAppendedString].Rows.Count % 20 == 0)
                            {
                                UpdateUserControl(m.m_objMail_ID.m_objFolderID.m_FolderType);
                            }
                        }
                    }
                }
            }
            catch (Exception objExp)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMail", objExp);
            }
        }

        /// <summary>
        /// Only redraws a view that is already registered in ViewDict. It never creates or binds
        /// one. Folder types without a case, such as FOLDER_UNKNOWN, do nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateUserControl(FolderType p_FoldType)
        {
            try
            {
                switch (p_FoldType)
                {
                    // Mail and sent-items folders share the mails view, so a refresh from either
                    // redraws the same control.
                    case FolderType.FOLDER_MAIL:
                    case FolderType.FOLDER_SENT_ITEMS:
                        {
                            MailsViewUserControl objMailUserControl = null;
                            // The lookup and the null check mean a view that has not been created
                            // yet is skipped without error. An entry registered under this key but
                            // of another type would throw on the cast, and the catch would log it.
                            if (ViewDict.ContainsKey("MailsViewUserControl"))
                            {
                                objMailUserControl = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                            }
                            if (objMailUserControl != null)
                            {
                                objMailUserControl.UpdateMailsViewUserCtrl();
                            }

                        }
                        break;
                    // Calendar folders refresh the calendar view only if it already exists in
                    // ViewDict.
                    case FolderType.FOLDER_CALENDAR:
                        {
                            CalendarsViewUserControl objCalView = null;
                            if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                            {
                                objCalView = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                            }
                            if (objCalView != null)
                            {
                                objCalView.UpdateCalendarsViewUserCtrl();
                            }
                        }
                        break;

                    // Contact folders refresh the contacts view only if it already exists in
                    // ViewDict.
                    case FolderType.FOLDER_CONTACTS:
                        {
                            ContactsViewUserControl objContUserCtrl = null;
                            if (ViewDict.ContainsKey("ContactsViewUserControl"))
                            {
                                objContUserCtrl = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                            }
                            if (objContUserCtrl != null)
                            {
                                objContUserCtrl.UpdateContactsViewUserCtrl();
                            }
                        }
                        break;
                    // Notes, tasks and journals follow the same lookup-then-refresh pattern with
                    // their own view keys.
                    case FolderType.FOLDER_NOTES:
                        {
                            NotesViewUserControl objNotesViewUserCtrl = null;
                            if (ViewDict.ContainsKey("NotesViewUserControl"))
                            {
                                objNotesViewUserCtrl = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                            }
                            if (objNotesViewUserCtrl != null)
                            {
                                objNotesViewUserCtrl.UpdateNotesViewUserCtrl();
                            }
                        }
                        break;
                    case FolderType.FOLDER_TASKS:
                        {
                            TasksViewUserControl objTasksViewUserCtrl = null;
                            if (ViewDict.ContainsKey("TasksViewUserControl"))
                            {
                                objTasksViewUserCtrl = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                            }
                            if (objTasksViewUserCtrl != null)
                            {
                                objTasksViewUserCtrl.UpdateTasksViewUserCtrl();
                            }
                        }
                        break;
                    // The journal view type is written out in full with its namespace.
                    case FolderType.FOLDER_JOURNAL:
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl objJourViewUserCtrl = null;
                            if (ViewDict.ContainsKey("JournalsViewUserControl"))
                            {
                                objJourViewUserCtrl = (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                            }
                            if (objJourViewUserCtrl != null)
                            {
                                objJourViewUserCtrl.UpdateJournalsViewUserCtrl();
                            }
                        }
                        break;
                }

            }
            catch (Exception objExp)
            {
                // Refresh failures are logged and swallowed, so a failed redraw does not stop the
                // handler that asked for it.
                LogObj.LogError(CLASS_NAME, "UpdateUserControl", objExp);
            }
        }

        /// <summary>
        /// Binds a table to the view for a folder type. If the view is already registered, it is
        /// cleared, given the table and redrawn. Otherwise DisplayView creates and shows it first,
        /// so after this call the view for a handled type shows the given table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignDataTable(FolderType p_FoldType, DataTable f_DataTable)
        {
            try
            {
                switch (p_FoldType)
                {
                    // Mail and sent-items tables both bind to the mails list view.
                    case FolderType.FOLDER_MAIL:
                    case FolderType.FOLDER_SENT_ITEMS:
                        {
                            MailsViewUserControl objMailUserControl = null;
                            if (ViewDict.ContainsKey("MailsViewUserControl"))
                            {
                                objMailUserControl = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                                // Clearing comes before AssignDataTable so rows from the
                                // previously shown folder do not stay visible alongside the new
                                // table.
                                objMailUserControl.ClearMailsViewUserCtrl();
                                objMailUserControl.AssignDataTable(f_DataTable);
                                objMailUserControl.UpdateMailsViewUserCtrl();
                            }
                            else
                            {
                                IView[] views;
                                // The view is not registered yet, so it is created through
                                // DisplayView together with its single-item companion view.
                                // views[0] is taken as the list control because it was requested
                                // first, and no clear is needed on a newly created view.
                                views = DisplayView(new string[2] { "MailsViewUserControl", "MailViewUserControl" }, true);
                                objMailUserControl = (MailsViewUserControl)views[0];
                                objMailUserControl.AssignDataTable(f_DataTable);
                                objMailUserControl.UpdateMailsViewUserCtrl();
                            }

                        }
                        break;
                    // Calendar binding follows the same clear-assign-update sequence, or the same
                    // creation through DisplayView.
                    case FolderType.FOLDER_CALENDAR:
                        {
                            CalendarsViewUserControl objCalView = null;
                            if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                            {
                                objCalView = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                                objCalView.ClearCalendarViewUserCtrl();
                                objCalView.AssignDataTable(f_DataTable);
                                objCalView.UpdateCalendarsViewUserCtrl();
                            }
                            else
                            {
                                IView[] views;
                                // The list view name comes first so that views[0] is the calendar
                                // list, which receives the table.
                                views = DisplayView(new string[2] { "CalendarsViewUserControl", "CalendarViewUserControl" }, true);
                                objCalView = (CalendarsViewUserControl)views[0];
                                objCalView.AssignDataTable(f_DataTable);
                                objCalView.UpdateCalendarsViewUserCtrl();
                            }
                        }
                        break;

                    // Contacts bind the same way, with the contacts list first in the DisplayView
                    // request.
                    case FolderType.FOLDER_CONTACTS:
                        {
                            ContactsViewUserControl objContUserCtrl = null;
                            if (ViewDict.ContainsKey("ContactsViewUserControl"))
                            {
                                objContUserCtrl = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                                objContUserCtrl.ClearContactsViewUserCtrl();
                                objContUserCtrl.AssignDataTable(f_DataTable);
                                objContUserCtrl.UpdateContactsViewUserCtrl();
                            }
                            else
                            {
                                IView[] views;
                                views = DisplayView(new string[2] { "ContactsViewUserControl", "ContactViewUserControl" }, true);
                                objContUserCtrl = (ContactsViewUserControl)views[0];
                                objContUserCtrl.AssignDataTable(f_DataTable);
                                objContUserCtrl.UpdateContactsViewUserCtrl();
                            }
                        }
                        break;
                    // Notes bind the same way, with the notes list first in the DisplayView
                    // request.
                    case FolderType.FOLDER_NOTES:
                        {
                            NotesViewUserControl objNotesViewUserCtrl = null;
                            if (ViewDict.ContainsKey("NotesViewUserControl"))
                            {
                                objNotesViewUserCtrl = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                                objNotesViewUserCtrl.ClearNotesViewUserCtrl();
                                objNotesViewUserCtrl.AssignDataTable(f_DataTable);
                                objNotesViewUserCtrl.UpdateNotesViewUserCtrl();
                            }
                            else
                            {
                                IView[] views;
                                views = DisplayView(new string[2] { "NotesViewUserControl", "NoteViewUserControl" }, true);
                                objNotesViewUserCtrl = (NotesViewUserControl)views[0];
                                objNotesViewUserCtrl.AssignDataTable(f_DataTable);
                                objNotesViewUserCtrl.UpdateNotesViewUserCtrl();
                            }
                        }
                        break;
                    // Tasks bind the same way, with the tasks list first in the DisplayView
                    // request.
                    case FolderType.FOLDER_TASKS:
                        {
                            TasksViewUserControl objTasksViewUserCtrl = null;
                            if (ViewDict.ContainsKey("TasksViewUserControl"))
                            {
                                objTasksViewUserCtrl = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                                objTasksViewUserCtrl.ClearTasksViewUserCtrl();
                                objTasksViewUserCtrl.AssignDataTable(f_DataTable);
                                objTasksViewUserCtrl.UpdateTasksViewUserCtrl();
                            }
                            else
                            {
                                IView[] views;
                                views = DisplayView(new string[2] { "TasksViewUserControl", "TaskViewUserControl" }, true);
                                objTasksViewUserCtrl = (TasksViewUserControl)views[0];
                                objTasksViewUserCtrl.AssignDataTable(f_DataTable);
                                objTasksViewUserCtrl.UpdateTasksViewUserCtrl();
                            }
                        }
                        break;
                    // Journals bind the same way, using the fully qualified journal view type.
                    case FolderType.FOLDER_JOURNAL:
                        {
                            GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl objJourViewUserCtrl = null;
                            if (ViewDict.ContainsKey("JournalsViewUserControl"))
                            {
                                objJourViewUserCtrl = (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                                objJourViewUserCtrl.ClearJournalsViewUserCtrl();
                                objJourViewUserCtrl.AssignDataTable(f_DataTable);
                                objJourViewUserCtrl.UpdateJournalsViewUserCtrl();
                            }
                            else
                            {
                                IView[] views;
                                views = DisplayView(new string[2] { "JournalsViewUserControl", "JournalViewUserControl" }, true);
                                objJourViewUserCtrl = (GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl)views[0];
                                objJourViewUserCtrl.AssignDataTable(f_DataTable);
                                objJourViewUserCtrl.UpdateJournalsViewUserCtrl();
                            }
                        }
                        break;
                }

            }
            catch (Exception objExp)
            {
                // Errors from binding or from creating a view are logged, and the caller carries
                // on.
                LogObj.LogError(CLASS_NAME, "AssigRowToDT", objExp);
            }
        }

        /// <summary>
        /// Method is used to assigne data table to grid
        /// </summary>
        /// <param name="p_FoldType">type of folder</param>
        /// <param name="p_DataTable">Datatable to be assigned</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AssignDataTableToGridForFolderAfterSelect(FolderType p_FoldType, DataTable p_DataTable)
        {
            // Public entry used on folder selection. It reuses the same clear-bind-refresh
            // sequence as the reader handlers, so a table shown after selecting a folder is
            // presented exactly as one bound during a complete scan.
            AssignDataTable(p_FoldType, p_DataTable);
        }

        /// <summary>
        /// Method is used to Assign data row to data table
        /// </summary>
        /// <param name="p_DataTable">Datatable which will be assigned</param>
        /// <param name="p_GenItem">Generic object which will be binded to the data table</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssigRowToDT(FolderType p_FoldType, DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // Picks the row builder from the folder type. Every handled item reaches it as a
            // GenericMessageItem, and each builder is given the table chosen by the handler.
            try
            {
                switch (p_FoldType)
                {
                    // Mail and sent-items folders share one row builder, matching the shared mails
                    // view used for binding and refresh.
                    case FolderType.FOLDER_MAIL:
                    case FolderType.FOLDER_SENT_ITEMS:
                        AssignRowToMailDT(p_DataTable, p_GenItem);
                        break;
                    case FolderType.FOLDER_CALENDAR:
                        AssignRowToCalendarDT(p_DataTable, p_GenItem);
                        break;

                    case FolderType.FOLDER_CONTACTS:
                        AssignRowToContactDT(p_DataTable, p_GenItem);
                        break;
                    // Notes, tasks and journals each have their own row builder, which keeps the
                    // cases here in step with the views handled by AssignDataTable and
                    // UpdateUserControl.
                    case FolderType.FOLDER_NOTES:
                        AssignRowToNoteDT(p_DataTable, p_GenItem);
                        break;
                    case FolderType.FOLDER_TASKS:
                        AssignRowToTaskDT(p_DataTable, p_GenItem);
                        break;
                    // A folder type with no case here, such as FOLDER_UNKNOWN, adds no row, so its
                    // cached table does not grow.
                    case FolderType.FOLDER_JOURNAL:
                        AssignRowToJournalDT(p_DataTable, p_GenItem);
                        break;
                }
            }
            catch (Exception objExp)
            {
                // A row that fails to build is logged and skipped, and the handler that called
                // this still reaches its refresh check.
                LogObj.LogError(CLASS_NAME, "AssigRowToDT", objExp);
            }
        }
        #endregion ReaderEventCall

    }

}
