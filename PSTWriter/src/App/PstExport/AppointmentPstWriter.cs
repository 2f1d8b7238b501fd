/*
 * Writes messaging items into Outlook PST files through Aspose.Email's PersonalStorage, acting as
 * a PSTWriter back end. A constructor creates or opens the store. AddFolder, AddFolderItems and
 * AddItem then route each GenericMessageItem through ExportItem to a save routine for its type and
 * raise a success or failure event per item. Before exporting, the current file's size is checked
 * against the configured maximum; once that is reached, splitNewPST creates a numbered sibling
 * file, which becomes PstFilePath. In multi-part mode the constructor opens no store and keeps a
 * source-to-mapped filename table instead, which Release writes to a CSV report.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Logger;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA.SysMessagingItems;
using PSTWriter;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using ItemInfo = TORTEZA.Writer.ItemInfo;

namespace App.PstExport
{
    internal partial class AppointmentPstWriter : PSTWriter.PSTWriter
    {
        private string[] folderNames;
        /// <summary>
        /// Static, so it is shared by every instance and replaced by each constructor call; all
        /// writers log through the most recently constructed one.
        /// </summary>
        public static ExceptionLogger ErrorLog;
        /// <summary>
        /// Size limit in bytes, compared against the PST file's length; zero or a negative value
        /// turns splitting off in SplitPSTIfMaxSizeExceeded.
        /// </summary>
        private double maxPstSize;
        /// <summary>
        /// The open store that every save routine writes to; CreatePst replaces it and Release
        /// disposes it.
        /// </summary>
        private PersonalStorage personalStorage;
        /// <summary>
        /// Path of the PST currently being written; it moves to a numbered file after each split.
        /// </summary>
        public string PstFilePath;
        /// <summary>
        /// Set to each file that CreatePst creates in CREATE mode, and copied into
        /// ItemInfo.SavedFilePath for notes and appointments.
        /// </summary>
        public string LastSavedPath;
        public string TempFilePath;
        internal string OutputFolder;
        /// <summary>
        /// The path first requested in the constructor; reported as the original name when a split
        /// raises a file name change.
        /// </summary>
        public string OriginalFilePath;
        /// <summary>
        /// Static, so setting it in one constructor changes the mode for every instance in the
        /// process.
        /// </summary>
        internal static bool IsMultiPartExport;
        public bool CreateSeparateAttachmentFolder;
        internal string FilePrefix;
        internal string OutputDirectory;
        /// <summary>
        /// Created only in multi-part mode; Release writes its pairs to the CSV report and then
        /// clears it.
        /// </summary>
        internal Dictionary<string, string> FileNameMapping;
        internal string ReportName;
        /// <summary>
        /// Stays Guid.Empty if the constructor's try block throws before its last step.
        /// </summary>
        private Guid writerId;
        private string defaultIpmClass;
        private bool isActive;

        /// <summary>
        /// In single-file mode the PST is created at once. Exceptions are logged, not thrown, so
        /// the caller always gets an instance, possibly without an open store.
        /// </summary>
        public AppointmentPstWriter(Mode mode, string pstFilePath, long maxSize, bool isMultiPartExport = false)
        {
            // Default limit, replaced by maxSize further down unless the try block throws first.
            maxPstSize = MailStorage.Messages.ArchiveMessages.DefaultSize;
            personalStorage = null;
            PstFilePath = null;
            LastSavedPath =   null;
            TempFilePath = null;
            OutputFolder = null;
            OriginalFilePath = null;
            CreateSeparateAttachmentFolder = false;
            FilePrefix = string.Empty;
            OutputDirectory = string.Empty;
            FileNameMapping = null;
            ReportName =   string.Empty;
            defaultIpmClass = "REPORT.IPM.Note";
            isActive = true;
            string className = "ASPOSEWriter";
            try
            {
                IsMultiPartExport = isMultiPartExport;
                bool created = false;
                ErrorLog = new ExceptionLogger("ASPOSEManager");
                if (!IsMultiPartExport)
                    created = CreatePst(pstFilePath, mode);
                else
                {
                    FileNameMapping = new Dictionary<string, string>();
                }
                if (created)
                    ErrorLog.LogError(className, className, "PST file " + pstFilePath + " created sucessfully. ");
                else
                    ErrorLog.LogError(className, className, "PST file not created sucessfully. ");
                // On success CreatePst has already set PstFilePath, possibly to a numbered name,
                // so it is overwritten here only after a failure or in multi-part mode. AddItem
                // and AddFolderItems then call CreatePst again when that file is missing.
                if (!created) PstFilePath = pstFilePath;
                OriginalFilePath = pstFilePath;
                maxPstSize = maxSize;
                writerId = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                ErrorLog.LogError(className, className, " Error in Constructor due to :- " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Behaves like the other constructor, then applies the password to the store. This only
        /// happens when a store was actually opened, so in multi-part mode or after a failed create
        /// no password is set.
        /// </summary>
        public AppointmentPstWriter(Mode mode, string pstFilePath, long maxSize, string password, bool isMultiPartExport = false)
        {
            maxPstSize = MailStorage.Messages.ArchiveMessages.DefaultSize;
            personalStorage = null;
            PstFilePath = null;
            LastSavedPath =   null;
            TempFilePath = null;
            OutputFolder = null;
            OriginalFilePath = null;
            CreateSeparateAttachmentFolder = false;
            FilePrefix = string.Empty;
            OutputDirectory = string.Empty;
            FileNameMapping = null;
            ReportName =   string.Empty;
            defaultIpmClass = "REPORT.IPM.Note";
            isActive = true;
            string className = "ASPOSEWriter";
            try
            {
                IsMultiPartExport = isMultiPartExport;
                bool created = false;
                ErrorLog = new ExceptionLogger("ASPOSEManager");
                if (!IsMultiPartExport)
                    created = CreatePst(pstFilePath, mode);
                else
                {
                    FileNameMapping = new Dictionary<string, string>();
                }
                if (created)
                    ErrorLog.LogError(className, className, "PST file " + pstFilePath + " created sucessfully. ");
                else
                    ErrorLog.LogError(className, className, "PST file not created sucessfully. ");
                if (!created) PstFilePath = pstFilePath;
                OriginalFilePath = pstFilePath;
                maxPstSize = maxSize;
                if (personalStorage != null)
                {
                    personalStorage.Store.ChangePassword(password);
                }
                writerId = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                ErrorLog.LogError(className, className, " Error in Constructor due to :- " + ex.Message, ex);
            }
        }

        /// <summary>
        /// In CREATE mode it never overwrites a file: it picks the first free name, disposes any
        /// store already open, creates a Unicode PST and adds the standard folders. In other modes
        /// it opens the existing file. It returns false on any failure.
        /// </summary>
        private bool CreatePst(string pstFilePath, Mode mode)
        {
            string methodName = "createPST";
            bool created = false;
            try
            {
                if (string.IsNullOrEmpty(pstFilePath))
                {
                    ErrorLog.LogError("ASPOSEWriter", methodName, " PST file path is empty while creating a file.");
                    return false;
                }
                if (mode == Mode.CREATE)
                {
                    string newFilePath = pstFilePath;
                    int counter = 1;
                    // Example: if C:\out\box.pst exists, the next candidate is C:\out\box (1).pst
                    // and then box (2).pst. Each is built from the original path until one does
                    // not exist.
                    while (File.Exists(newFilePath))
                    {
                        newFilePath = pstFilePath.Substring(0, pstFilePath.LastIndexOf('.')) + " (" + (counter++).ToString() + ").pst";
                    }
                    // Disposing first releases the previous file before switching stores, which
                    // matters when a split replaces the current file.
                    personalStorage?.Dispose();
                    personalStorage = PersonalStorage.Create(newFilePath, FileFormatVersion.Unicode);
                    created = true;
                    PstFilePath = newFilePath;
                    LastSavedPath = newFilePath;
                    try
                    {
                        // Each folder is attempted in its own try, so one failure does not stop
                        // the rest.
                        if (personalStorage != null)
                        {
                            TryCreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts, pstFilePath);
                            TryCreatePredefinedFolder("Calender", StandardIpmFolder.Appointments, pstFilePath);
                            TryCreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks, pstFilePath);
                            TryCreatePredefinedFolder("Notes", StandardIpmFolder.Notes, pstFilePath);
                            TryCreatePredefinedFolder("Journal", StandardIpmFolder.Journal, pstFilePath);
                            TryCreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts, pstFilePath);
                            TryCreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox, pstFilePath);
                            TryCreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox, pstFilePath);
                            TryCreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems, pstFilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", methodName, " Error while creating PredefinedFolder in " + pstFilePath + " due to :- " + ex.Message);
                    }
                    created = true;
                    // From here the store's display name comes from the requested path, not from
                    // newFilePath.
                    PstFilePath = newFilePath;
                    // Example: when the constructor asks for box.pst and box (1).pst is created
                    // instead, the store is still named box. A split file created through
                    // splitNewPST is named after its own numbered path, such as box (2).
                    personalStorage.Store.ChangeDisplayName(Path.GetFileNameWithoutExtension(pstFilePath));
                }
                else
                {
                    // Opens the existing file as it is; a missing or unreadable file ends up in
                    // one of the catch blocks below, and the method returns false.
                    personalStorage = PersonalStorage.FromFile(pstFilePath);
                    created = true;
                    PstFilePath = pstFilePath;
                }
            }
            catch (IOException ex)
            {
               
                // A full disk is reported through the drive-full event rather than the log; either
                // way the method returns false.
                if (ex.Message.Contains("There is not enough space on the disk"))
                {
                    RaiseOnExportDriveFull();
                }
                else
                {
                    ErrorLog.LogError("ASPOSEWriter", methodName, " Error while creating file " + pstFilePath + " due to :- " + ex.Message);
                    created = false;
                }
                created = false;
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", methodName, " Error while creating file " + pstFilePath + " due to :- " + ex.Message);
                created = false;
            }
            return created;
        }

        /// <summary>
        /// CreatePst calls this once per standard folder; a failure is logged under the createPST
        /// name and swallowed.
        /// </summary>
        private void TryCreatePredefinedFolder(string folderName, StandardIpmFolder folderType, string pstFilePath)
        {
            try
            {
                personalStorage.CreatePredefinedFolder(folderName, folderType);
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", "createPST", " Error while creating PredefinedFolder in " + pstFilePath + " due to :- " + ex.Message);
            }
        }

        /// <summary>
        /// Creates the folder path in the open store unless it already exists, passing the folder
        /// type as text. It returns false in multi-part mode, for a null folder, or when no folder
        /// info comes back; errors are logged, never thrown.
        /// </summary>
        public override bool AddFolder(Folder p_objFolder)
        {
            string methodName = "AddFolder";
            bool added = false;
            FolderInfo folderInfo = null;
            try
            {
                // Folders are not created in multi-part mode, where the constructor opens no
                // store.
                if (IsMultiPartExport) return false;
                if (p_objFolder == null)
                {
                    return added;
                }
                try
                {
                    folderInfo = CreateFolderIfNotPresent(p_objFolder.m_folderPath, p_objFolder.m_FolderType.ToString());
                    if (folderInfo != null)
                    {
                        added = true;
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.LogError("ASPOSEWriter", methodName, " Exception :" + ex);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
            }
            finally
            {
                folderInfo = null;
                p_objFolder = null;
            }
            return added;
        }

        /// <summary>
        /// Exports a batch into one folder. The missing-file check and the size split run once
        /// before the loop, so a large batch goes into one file even if it crosses the limit. Each
        /// item gets its own ItemInfo and one success or failure event, and a null item counts as a
        /// failure. The return value reflects only the last item.
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            string methodName = "AddFolderItems";
            bool exported = false;
            string unusedPath = string.Empty;
            string readerId = string.Empty;
            try
            {
                if (!File.Exists(PstFilePath))
                {
                    // Recreates the PST when the file is not on disk, for example after the
                    // constructor failed to create it.
                    CreatePst(PstFilePath, Mode.CREATE);
                }
                SplitPSTIfMaxSizeExceeded();
                string folderPath = p_objFolder.m_folderPath.ToString();
                // folderPath is passed by reference, so a special-folder rename done for one mail
                // item also shows up in the FolderPath of every later item.
                foreach (GenericMessageItem item in p_objItems)
                {
                    // Reset for each item so that one success does not mark later items as
                    // exported.
                    exported = false;
                    ItemInfo itemInfo = new ItemInfo();
                    readerId = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                    itemInfo.FolderPath = folderPath;
                    itemInfo.ReaderID = readerId;
                    try
                    {
                        if (item != null)
                        {
                            ExportItem(ref exported, ref folderPath, item, ref itemInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", methodName + " Outer", " Exception :" + ex);
                    }
                    finally
                    {
                        if (exported)
                        {
                            RaiseOnExportSuccess(itemInfo);
                        }
                        else
                        {
                            itemInfo.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(itemInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", methodName + " Inner", " Exception :" + ex);
            }
            finally
            {
                p_objFolder = null;
            }
            return exported;
        }

        /// <summary>
        /// Exports a single item. In multi-part mode it skips the PST existence check and the
        /// split. The success or failure event is raised in finally, so an exception inside the
        /// try, or a null item, still produces a failure event.
        /// </summary>
        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            OutputFolder = p_objParams.TempStorageFolderPath;
            bool exported = false;
            string unusedPath = string.Empty;
            string readerId = string.Empty;
            ItemInfo itemInfo = new ItemInfo();
            try
            {
                if (!IsMultiPartExport)
                {
                    if (!File.Exists(PstFilePath))
                    {
                        CreatePst(PstFilePath, Mode.CREATE);
                    }
                    SplitPSTIfMaxSizeExceeded();
                }
                string folderPath = p_objFolder.m_folderPath.ToString();
                readerId = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                itemInfo.FolderPath = folderPath;
                itemInfo.ReaderID = readerId;
                if (p_objParams != null)
                {
                    if (p_objParams.objGenericMsgItem != null)
                    {
                        ExportItem(ref exported, ref folderPath, p_objParams.objGenericMsgItem, ref itemInfo, p_objParams);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", "AddItem", ex);
            }
            finally
            {
                if (exported)
                {
                    RaiseOnExportSuccess(itemInfo);
                }
                else
                {
                    itemInfo.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(itemInfo);
                }
            }
            return exported;
        }

        public override Guid GetWriterID()
        {
            return writerId;
        }

        /// <summary>
        /// Deletes the Attach directory beside the current PST, disposes the store and clears the
        /// paths. In multi-part mode the CSV report is written before the mapping is cleared,
        /// because the report reads that mapping.
        /// </summary>
        public override void Release()
        {
            string methodName = "Release";
            string attachFolder = string.Empty;
            try
            {
                // For D:\out\box.pst this gives D:\out\Attach, which is removed along with
                // everything in it.
                attachFolder = Path.GetDirectoryName(PstFilePath);
                attachFolder = attachFolder + Path.DirectorySeparatorChar + "Attach";
                if (Directory.Exists(attachFolder))
                {
                    Directory.Delete(attachFolder, true);
                }
                if (personalStorage != null)
                {
                    personalStorage.Dispose();
                }
                personalStorage = null;
                OriginalFilePath = null;
                PstFilePath = null;
                if (IsMultiPartExport)
                {
                    CreateCSVReportofMultiPartExportMapping();
                }
                if (FileNameMapping != null) FileNameMapping.Clear();
            }
            catch (Exception ex)
            {
                ErrorLog?.LogError("ASPOSEWriter", methodName, ex);
            }
        }

        /// <summary>
        /// Writes the multi-part mapping as a two-column CSV. Example: OutputDirectory D:\exp\,
        /// ReportName Report and FilePrefix P1 give D:\exp\Report_P1.csv, holding a header line and
        /// then one Key,Value line per entry.
        /// </summary>
        private void CreateCSVReportofMultiPartExportMapping()
        {
            string content = string.Empty;
            try
            {
                content = "Source Filename, Mapped Filename";
                content += Environment.NewLine;
                string reportPath = OutputDirectory.TrimEnd(new char[] { '\\' }) + "\\" + ReportName + "_" + FilePrefix + ".csv";
                if (!File.Exists(reportPath))
                {
                    FileStream stream = File.Create(reportPath);
                    stream.Dispose();
                    stream = null;
                }
                if (FileNameMapping != null)
                {
                    foreach (KeyValuePair<string, string> mapping in FileNameMapping)
                    {
                        content = content + mapping.Key + "," + mapping.Value;
                        content += Environment.NewLine;
                    }
                }
                // WriteAllText replaces the whole file, so an earlier report with the same name is
                // overwritten.
                File.WriteAllText(reportPath, content);
            }
            catch (Exception ex)
            {
                ErrorLog?.LogError("ASPOSEWriter", "CreateCSVReportofMultiPartExportMapping", ex);
            }
        }
        /// <summary>
        /// Checks the current file's size; when it is at or past the threshold, PstFilePath is
        /// moved to a new numbered file.
        /// </summary>
        private void SplitPSTIfMaxSizeExceeded()
        {
            long splitSize = 0L;
            FileInfo fileInfo = new FileInfo(PstFilePath);
            fileInfo.Refresh();
            try
            {
                // Limits of 1 GiB or more split 100 MiB early. A 2 GiB limit (2147483648) splits
                // at 2042626048 bytes, while a 500 MiB limit splits exactly at 524288000.
                long margin = 100L * 1024 * 1024; 
                if (maxPstSize >= (1024 * 1024 *1024))
                    splitSize = (long)maxPstSize - margin;
                else
                    splitSize = (long)maxPstSize;
                // FileInfo.Length throws for a missing file, so the size test is reached only when
                // the file exists.
                if (!File.Exists(PstFilePath))
                    return;
                if (maxPstSize > 0 && (fileInfo.Length >= splitSize))
                {
                    try
                    {
                        // splitNewPST returns an empty string when the new file cannot be created,
                        // and that string becomes PstFilePath.
                        PstFilePath = splitNewPST(PstFilePath);
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "SplitPSTIfMaxSizeExceeded::: Else Splitting pst ->", " Exception :" + ex);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", "SplitPSTIfMaxSizeExceeded", ex);
            }
            finally
            {
                fileInfo = null;
            }
        }

        /// <summary>
        /// Finds the next free numbered name beside the given file, creates it through CreatePst
        /// and raises a file name change. Returns the new path, or an empty string when creation
        /// fails.
        /// </summary>
        public string splitNewPST(string p_pstFileName)
        {
            string methodName = "splitNewPST";
            string newFileName = "";
            try
            {
                newFileName = p_pstFileName;
                int counter = 0;
                bool created = false;
                // Any existing "(" suffix is stripped before numbering, and counting restarts at 1
                // on each call. Example: from C:\out\box (1).pst the base becomes box; box (1).pst
                // exists, so the result is C:\out\box (2).pst.
                while (File.Exists(newFileName))
                {
                    counter++;
                    string mergedfilename = Path.GetFileNameWithoutExtension(p_pstFileName);
                    if (mergedfilename.Contains("("))
                    {
                        mergedfilename = mergedfilename.Substring(0, mergedfilename.LastIndexOf("("));
                    }
                    // The directory part is everything before the last backslash of the given
                    // path.
                    newFileName = p_pstFileName.Substring(0, p_pstFileName.LastIndexOf("\\")) + "\\" + mergedfilename.Trim() + " (" + counter.ToString() + ").pst";
                }
                created = CreatePst(newFileName, Mode.CREATE);
                if (!created)
                {
                    newFileName = "";
                }
                // The event is raised whether or not creation succeeded. ChangedFileName is read
                // from PstFilePath, which a successful CreatePst has just set to the new file.
                ExportFileInfo exportFileInfo = new ExportFileInfo();
                exportFileInfo.OriginalFileName = OriginalFilePath;
                exportFileInfo.ChangedFileName = PstFilePath;
                RaiseOnFileNameChanged(exportFileInfo);
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", methodName + "::: Error while  Splitting pst due to :- ", ex.Message);
            }
            return newFileName;
        }
        /// <summary>
        /// Dispatches on the item's IPM class to the matching save routine and fills itemInfo. Only
        /// notes and appointments record subject, hashes, source path, saved file and entry ID; the
        /// other types record just their item type. A class not listed here leaves exported
        /// unchanged.
        /// </summary>
        private void ExportItem(ref bool exported, ref string folderPath, GenericMessageItem item, ref ItemInfo itemInfo, CreateParams createParams = null)
        {
            switch (item.m_objIPMClassType)
            {
                case IPMClassType.IPM_NOTE:
                    Mail mail = (Mail)item;
                    string emlPath = mail.m_strEMLFilePath;
                    string savedPath = null;
                    if (!string.IsNullOrEmpty(folderPath))
                    {
                        // Special folder tokens are mapped to the folder names that CreatePst
                        // predefines, so ($Inbox) becomes Inbox. The changed path goes back to the
                        // caller through ref.
                        if (folderPath.Contains("($Inbox)")) folderPath = folderPath.Replace("($Inbox)", "Inbox");
                        if (folderPath.Contains("($Sent)")) folderPath = folderPath.Replace("($Sent)", "Sent Items");
                        if (folderPath.Contains("($Drafts)")) folderPath = folderPath.Replace("($Drafts)", "Drafts");
                    }
                    // createParams is read only when present. AddFolderItems passes no params.
                    if (createParams != null) CreateSeparateAttachmentFolder = createParams.CreateSeperateFolderForAttachment;
                    exported = saveSysEmailToPST(mail, emlPath, folderPath, PstFilePath, out savedPath, FolderType.IPM_NOTE, createParams);
                    Mail mailItem = (Mail)item;
                    itemInfo.Subject = mail.Subject;
                    itemInfo.Type = ItemType.IPM_NOTE;
                    itemInfo.EmlPath = mail.m_strEMLFilePath;
                    // LastSavedPath is set only when CreatePst creates a file, so it names the
                    // last created PST rather than one opened in another mode.
                    itemInfo.SavedFilePath = LastSavedPath;
                    if (mailItem.m_objMailID != null) itemInfo.ExportedEntryID = mailItem.m_objMailID.GetUniqueID();
                    itemInfo.MD5 = mailItem.MD5;
                    itemInfo.SHA1 = mailItem.SHA1;
                    itemInfo.Subject = mailItem.Subject;
                    mailItem = null;
                    break;
                case IPMClassType.IPM_CONTACT:
                    exported = saveContactItemToPST((ContactItem)item, folderPath, FolderType.IPM_CONTACT);
                    itemInfo.Type = ItemType.IPM_CONTACT;
                    break;
                case IPMClassType.IPM_DISTLIST:
                    exported = saveDistLstItemToPST((DistListItem)item, folderPath, FolderType.IPM_CONTACT);
                    itemInfo.Type = ItemType.IPM_DISTLIST;
                    break;
                case IPMClassType.IPM_APPOINTMENT:
                    // Appointments take their saved file, hashes and entry ID the same way notes
                    // do, with the ICS path used as the source path.
                    exported = saveAppoinmentToPST((AppointmentItem)item, folderPath, FolderType.IPM_APPOINTMENT, createParams);
                    AppointmentItem appointment = (AppointmentItem)item;
                    itemInfo.Subject = ((AppointmentItem)item).Subject;
                    itemInfo.Type = ItemType.IPM_APPOINTMENT;
                    itemInfo.EmlPath = ((AppointmentItem)item).ICSPath;
                    itemInfo.SavedFilePath = LastSavedPath;
                    itemInfo.ExportedEntryID = appointment.Appointment_ID.GetUniqueID();
                    itemInfo.MD5 = appointment.MD5;
                    itemInfo.SHA1 = appointment.SHA1;
                    itemInfo.Subject = appointment.Subject;
                    appointment = null;
                    break;
                case IPMClassType.IPM_TASK:
                    exported = AddTaskItem((TaskItem)item, folderPath, FolderType.IPM_TASK);
                    itemInfo.Type = ItemType.IPM_TASK;
                    break;
                case IPMClassType.IPM_STICKYNOTE:
                    exported = saveNoteItemToPST((NoteItem)item, folderPath, FolderType.IPM_STICKYNOTE);
                    itemInfo.Type = ItemType.IPM_STICKYNOTE;
                    break;
                case IPMClassType.IPM_ACTIVITY:
                    exported = AddJournalItem((JournalItem)item, folderPath, FolderType.IPM_ACTIVITY);
                    itemInfo.Type = ItemType.IPM_ACTIVITY;
                    break;
            }
            item = null;
        }

        /// <summary>
        /// Builds a MapiDistributionList from the members that have an email address and adds it to
        /// the folder for the path. The list is named from DLName, else ConversationTopic; with
        /// neither, the item is not saved. Returns true only after the add succeeds.
        /// </summary>
        private bool saveDistLstItemToPST(DistListItem p_objDistListItem, string p_strFolderPath, FolderType p_FolderType)
        {
            bool saved = false;
            MapiDistributionList distList = null;
            FolderInfo folder = null;
            DistListEntry entry = null;
            MapiDistributionListMember member = null;
            string containerClass = null;
            try
            {
                folder = createAsposeFolder(p_strFolderPath, p_FolderType);
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", "saveDistLstItemToPST", "Error while reading contact folder from PST file due to :- " + ex.Message, ex);
            }
            try
            {
                MapiDistributionListMemberCollection members = new MapiDistributionListMemberCollection();
                if (folder != null)
                {
                    containerClass = folder.ContainerClass;
                    if (p_objDistListItem.Members != null)
                    {
                        foreach (object memberObject in p_objDistListItem.Members)
                        {
                            try
                            {
                                // Each member is handled in its own try, so a bad entry is logged
                                // and skipped without losing the rest of the list.
                                entry = (DistListEntry)memberObject;
                                if (!string.IsNullOrEmpty(entry.EmailID))
                                {

                                    member = new MapiDistributionListMember(entry.Name, entry.EmailID);
                                    member.AddressType = entry.Type;
                                    // The EntryID text is stored as its UTF-8 bytes.
                                    if (entry.EntryID != null) member.EntryId = Encoding.UTF8.GetBytes(entry.EntryID);
                                    members.Add(member);
                                }
                            }
                            catch (Exception memberEx)
                            {
                                ErrorLog.LogError("ASPOSEWriter", "saveDistLstItemToPST", memberEx);
                            }
                        } 
                    }
                }
                entry = null;
                if (!string.IsNullOrEmpty(p_objDistListItem.DLName))
                    distList = new MapiDistributionList(p_objDistListItem.DLName, members);
                else if (!string.IsNullOrEmpty(p_objDistListItem.ConversationTopic))
                    distList = new MapiDistributionList(p_objDistListItem.ConversationTopic, members);
                else
                {
                    ErrorLog.LogError("ASPOSEWriter", "saveDistLstItemToPST", "Distribution List members found empty, can't save item");
                    return saved;
                }
                // The folder is switched to the contact class only for the add, then restored to
                // its previous class; errors from either switch are ignored. If the folder lookup
                // failed, folder is null and the add throws, which the outer catch turns into
                // false.
                try { folder.ChangeContainerClass("IPF.Contact"); }catch{ }
                folder.AddMapiMessageItem(distList);
                try { folder.ChangeContainerClass(containerClass); }catch{}
                saved = true;
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", "saveDistLstItemToPST", ex);
            }
            return saved;
        }

        /// <summary>
        /// Creates a Unicode PST at exactly the given path, without numbering, standard folders or
        /// a display name, and makes it the current store and PstFilePath. Logs the error and
        /// returns false on failure.
        /// </summary>
        private bool CreateEmptyPst(string pstFilePath)
        {
            string methodName = "createPST";
            try
            {
                Aspose.Email.License license = new Aspose.Email.License();
                personalStorage = PersonalStorage.Create(pstFilePath, FileFormatVersion.Unicode);
                PstFilePath = pstFilePath;
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", methodName, "Error while creating new pst due to :- " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
