/*
 * Writes exported messaging items into PST files through an Aspose.Email PersonalStorage held in
 * m_ObjPersonalStorage, with one storage open at a time. The constructor either creates or opens
 * the PST through CreatePST or, for a multipart export, only prepares a dictionary of
 * source-to-mapped file names, which Release writes out as a CSV report. AddItem and
 * AddFolderItems recreate the PST if its file has gone, roll over to a new numbered file when the
 * size limit is near, then pass each item to Add. Add routes the item to a type-specific save
 * method, and the caller raises one success or failure event for it. Release deletes the Attach
 * folder beside the current PST, disposes the storage and clears the path fields, so item calls
 * are expected to come before it.
 */
using TORTEZA.PSTWriter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using SWCommon = TORTEZA.Writer.SysWriterCommon;
using SysMsg = TORTEZA.SysMessagingItems;
using Writer = TORTEZA.Writer;
using Aspose.Email.MessageConverters.DotMsgNamespace;
using Aspose.Email.Storage.Pst;



namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        private String[] m_strReplyTo;
        /// <summary>
        /// Static and reassigned by every constructor, so all instances log through the logger of
        /// the most recently constructed writer.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile;
        /// <summary>
        /// Size limit in bytes used by SplitPSTIfMaxSizeExceeded; a value of zero or less turns
        /// splitting off.
        /// </summary>
        double m_PSTMaxFileSize;
        /// <summary>
        /// The storage all items are written to; CreatePST replaces it when a file is split, and
        /// Release disposes it.
        /// </summary>
        Aspose.Email.Storage.Pst.PersonalStorage m_ObjPersonalStorage;
        /// <summary>
        /// Path of the PST currently receiving items; CreatePST sets it, and
        /// SplitPSTIfMaxSizeExceeded moves it to the next numbered file.
        /// </summary>
        public string m_pstFileName;
        /// <summary>
        /// Path of the last file CreatePST created in Create mode; reported to listeners as
        /// SavedFilePath for mail and appointment items.
        /// </summary>
        public string m_createdPstFileName;
        public string m_pstCurrentFolderType;
        /// <summary>
        /// Taken from the CreateParams of the latest AddItem call.
        /// </summary>
        internal string m_tempStoragePath;
        /// <summary>
        /// The path passed to the constructor, before any numbering; Release sets it to null.
        /// </summary>
        public string m_originalPSTFileName;
        /// <summary>
        /// Set by the constructor of this instance.
        /// </summary>
        internal bool m_isMultipartExport;
        internal string m_ExportJobTitle;
        /// <summary>
        /// Folder for the multipart CSV report; trailing backslashes are trimmed when the report
        /// path is built.
        /// </summary>
        internal string m_DestinationMutliPartExportCSV; 
        /// <summary>
        /// Created only in multipart mode; Release writes its pairs to the CSV report and then
        /// clears it.
        /// </summary>
        internal Dictionary<string , string > m_mappingPoolForMultiExprt;
        internal string m_CaseTitle;
        /// <summary>
        /// Identity returned by GetWriterID, new for each instance and fixed for its lifetime.
        /// </summary>
        Guid m_guid;

        string IPM_CLASS_NOTE = "REPORT.IPM.Note";

        /// <summary>
        /// In multipart mode no PST is created here, so result stays false, the "not created"
        /// message is logged, and m_pstFileName is set to p_filePath.
        /// </summary>
        public ASPOSEWriter(SWCommon.Mode p_PSTFileMode, String p_filePath, long p_PSTMaxFileSize, bool p_isExportMultipart = false)
        {
            // The default limit is set before the try, so it still holds if construction fails
            // before the passed limit is stored.
            m_PSTMaxFileSize = CommonMessageLiterals.PSTMaxFileSizeLimit;
            m_ExportJobTitle = string.Empty;
            m_DestinationMutliPartExportCSV = string.Empty;
            m_CaseTitle = string.Empty;
            
            string strMethodName = "ASPOSEWriter";

            try
            {
                m_isMultipartExport = p_isExportMultipart;
                bool result = false;
                m_objLogFile = new Logger.ExceptionLogger("ASPOSEManager");

                if (!m_isMultipartExport)
                {
                    result = CreatePST(p_filePath, p_PSTFileMode);
                }
                else
                {
                    m_mappingPoolForMultiExprt = new Dictionary<string, string>();
                }

                if (result)
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName, "PST file " + p_filePath + " created sucessfully. ");
                else
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName, "PST file not created sucessfully. ");

                // m_originalPSTFileName holds the requested path; m_pstFileName keeps any numbered name CreatePST used.
                m_pstFileName = result ? m_pstFileName : p_filePath;
                m_originalPSTFileName = p_filePath;
                // The caller's limit replaces the default even when it is zero, and zero disables
                // splitting.
                m_PSTMaxFileSize = p_PSTMaxFileSize;

                m_guid = Guid.NewGuid();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error in Constructor due to :- " + exp.Message, exp);
            }
        }

        /// <summary>
        /// Returns true once a storage is created (Create mode) or opened (any other mode), and
        /// false for an empty path or any exception. Create mode never overwrites an existing file
        /// and picks a free numbered name instead.
        /// </summary>
        bool CreatePST(string p_filePath, SWCommon.Mode p_PSTFileMode)
        {
            string strMethodName = "createPST";
            bool result = false;
            try
            {
                if (string.IsNullOrEmpty(p_filePath))
                {
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName, " PST file path is empty while creating a file.");
                    return false;
                    
                }
                if (p_PSTFileMode == SWCommon.Mode.Create)
                {
                    // Each candidate is built from the original path, so numbers do not stack: if
                    // C:\out\mail.pst and C:\out\mail (1).pst exist, the loop stops at C:\out\mail
                    // (2).pst. A path with no dot makes Substring throw, which the general catch
                    // turns into false.
                    string tempFilePath = p_filePath;
                    int tempCount = 1;
                    while (System.IO.File.Exists(tempFilePath))
                    {
                        tempFilePath = p_filePath.Substring(0, p_filePath.LastIndexOf('.')) + " (" + tempCount++ + ").pst";
                    }

                    // The previous storage is disposed before it is replaced, so a split releases
                    // the handle on the full file.
                    if (m_ObjPersonalStorage != null)
                        m_ObjPersonalStorage.Dispose();
                    // Creates the file in the Unicode PST format.
                    m_ObjPersonalStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(tempFilePath, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                    result = true;
                    m_pstFileName = tempFilePath;
                    // m_createdPstFileName keeps the path actually created, and m_pstFileName points to
                    // the same path.
                    m_createdPstFileName = tempFilePath;
                    // Each standard folder is created in its own try, so one failure is logged and
                    // the remaining folders are still attempted.
                    try
                    {
                        if (m_ObjPersonalStorage != null)
                        {
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts); 
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Calender", StandardIpmFolder.Appointments); 
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks); 
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Notes", StandardIpmFolder.Notes); 
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal);  
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);  
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox); 
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox); 
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);    
                            }
                            catch (Exception exp)
                            { 
                                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message); 
                            }

                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                    }
                    result = true;
                    m_pstFileName = tempFilePath;
                    // The display name comes from the requested path, not the numbered one, so
                    // C:\out\mail (2).pst still shows as "mail".
                    m_ObjPersonalStorage.Store.ChangeDisplayName(System.IO.Path.GetFileNameWithoutExtension(p_filePath));
                    
                }
                else
                {
                    // Opening an existing file adds no standard folders and leaves
                    // m_createdPstFileName unchanged.
                    m_ObjPersonalStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(p_filePath);
                    result = true;
                    m_pstFileName = p_filePath;
                }
            }
            catch (System.IO.IOException ex)
            {
                // A full disk is recognised only by this text in the exception message; it raises
                // the drive-full event instead of logging. The method returns false either way.
                if (ex.Message.Contains("There is not enough space on the disk"))
                {
                    RaiseOnExportDriveFull();
                }
                else
                {
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating file " + p_filePath + " due to :- " + ex.Message);
                    result = false;
                }
                result = false;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Error while creating file " + p_filePath + " due to :- " + exp.Message);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns false in multipart mode or for a null folder. Otherwise it returns true only
        /// when CreateFolderIfNotPresent returns a folder for the folder's path and type name.
        /// </summary>
        public override bool AddFolder(SysMsg.Folder p_objFolder)
        {

            string strMethodName = "AddFolder";
            bool result = false;
            try
            {
                if (m_isMultipartExport)
                    return false;

                if (p_objFolder == null)
                {
                    return result;
                }

                try
                {
                    if (CreateFolderIfNotPresent(p_objFolder.m_folderPath, p_objFolder.m_FolderType.ToString()) != null)
                    {
                        result = true;
                    }
                }
                catch (Exception e)
                {
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName, " Exception :" + e?.ToString());
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName, objExp);
            }
            finally
            {
                p_objFolder = null;
            }

            return result;
        }

        /// <summary>
        /// The PST is recreated if its file is missing, and the size check runs once before the
        /// loop, so every item of one batch goes to the same file. Each item raises its own success
        /// or failure event, and the return value reflects only the last item.
        /// </summary>
        public override bool AddFolderItems(SysMsg.Folder p_objFolder, SysMsg.GenericMessageItem[] p_objItems)
        {
            string strMethodName = "AddFolderItems";
            bool result = false;
            string readerId = string.Empty;

            try
            {
                if (!System.IO.File.Exists(m_pstFileName))
                {
                    CreatePST(m_pstFileName, SWCommon.Mode.Create);
                }

                SplitPSTIfMaxSizeExceeded();
                // The string is passed by ref to Add, which may rewrite special mail folder
                // tokens. The rewritten path is then kept for later items in the batch.
                var folderPath = p_objFolder.m_folderPath.ToString();
                
                foreach (var item in p_objItems)
                {
                    var itemInfo = new Writer.ItemInfo();
                    readerId = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                    itemInfo.FolderPath = folderPath;
                    itemInfo.ReaderID = readerId;
                    try
                    {
                        // Reset for each item so an earlier success cannot mark a null or failed
                        // item as exported; a null item raises a failure event.
                        result = false;
                        if (item != null)
                        {
                            Add(ref result, ref folderPath, item, ref itemInfo);
                            
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", strMethodName + " Outer", " Exception :" + ex?.ToString());
                    }
                    finally
                    {
                        if (result)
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
                m_objLogFile.LogError("ASPOSEWriter", strMethodName + " Inner", " Exception :" + ex?.ToString());
            }

            finally
            {
                p_objFolder = null;
            }

            return result;
        }

        /// <summary>
        /// In multipart mode the PST file check and split check are skipped. The finally raises
        /// exactly one success or failure event for every call that reaches the try, including when
        /// Add or folder access throws.
        /// </summary>
        public override bool AddItem(SysMsg.Folder p_objFolder, Writer.CreateParams p_objParams)
        {

            m_tempStoragePath = p_objParams.TempStorageFolderPath;
            bool result = false;
            string readerId = string.Empty;
            Writer.ItemInfo itemInfo = new Writer.ItemInfo();

            try
            {
                if (!m_isMultipartExport)
                {
                    if (!System.IO.File.Exists(m_pstFileName))
                    {
                        CreatePST(m_pstFileName, SWCommon.Mode.Create);
                    }
                    SplitPSTIfMaxSizeExceeded();
                }
                var folderPath = p_objFolder.m_folderPath.ToString();
                readerId = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                itemInfo.FolderPath = folderPath;
                itemInfo.ReaderID = readerId;
                 
                    // A null message item leaves result false, which the finally reports as a
                    // failure.
                    if (p_objParams !=null && p_objParams.objGenericMsgItem != null)
                    {
                        Add(ref result, ref folderPath, p_objParams.objGenericMsgItem,ref itemInfo,p_objParams);
                    }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "AddItem", ex);
            }

            finally
            {
                if (result)
                {
                    RaiseOnExportSuccess(itemInfo);
                }
                else
                {
                    itemInfo.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(itemInfo);
                }
            }

            return result;
        }

        public override Guid GetWriterID()
        {
            return m_guid;
        }

        /// <summary>
        /// Order matters. The Attach folder path is derived from m_pstFileName before that field is
        /// cleared, and the CSV report is written before the mapping dictionary is cleared.
        /// Otherwise the report would hold only its header.
        /// </summary>
        public override void Release()
        {
            string strMethodName = "Release";
            string path = string.Empty;

            try
            {
                path = System.IO.Path.GetDirectoryName(m_pstFileName);
                // The folder sits beside the current PST: C:\out\mail (2).pst gives C:\out\Attach,
                // and the folder is deleted recursively.
                path = path + System.IO.Path.DirectorySeparatorChar + "Attach";
                if (System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.Delete(path, true);
                }
                
                if(m_ObjPersonalStorage!=null)
                m_ObjPersonalStorage.Dispose();
                m_ObjPersonalStorage = null;
                m_originalPSTFileName = null;
                m_pstFileName = null;
                if(m_isMultipartExport)
                    CreateCSVReportofMultiPartExportMapping();
                if (m_mappingPoolForMultiExprt != null)
                    m_mappingPoolForMultiExprt.Clear();

            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName, objExp);
            }
           
        }

        /// <summary>
        /// Builds the whole report in memory: a header line, then one "key,value" line for each
        /// mapping pair. WriteAllText replaces any earlier content of the file.
        /// </summary>
        void CreateCSVReportofMultiPartExportMapping()
        {
            string reportFile = string.Empty;
            try
            {
                reportFile = "Source Filename, Mapped Filename";
                reportFile += Environment.NewLine;
                // With destination D:\exports\, case "CaseA" and job "Job1", the report is
                // D:\exports\CaseA_Job1.csv.
                string filePath = m_DestinationMutliPartExportCSV.TrimEnd('\\') + "\\" + m_CaseTitle +"_"+ m_ExportJobTitle + ".csv";
                if (!System.IO.File.Exists(filePath))
                {
                    System.IO.File.Create(filePath).Dispose();
                }
                
                if (this.m_mappingPoolForMultiExprt != null)
                {
                    foreach (KeyValuePair<string, string> pair in this.m_mappingPoolForMultiExprt)
                    {
                        reportFile += pair.Key + "," + pair.Value;
                        reportFile += Environment.NewLine;

                    }
                }

                System.IO.File.WriteAllText(filePath,reportFile);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "CreateCSVReportofMultiPartExportMapping", ex);
            }
        }

        /// <summary>
        /// Compares the current PST size with a threshold and, when the threshold is reached, moves
        /// m_pstFileName to a new numbered file created through splitNewPST. Later items then go to
        /// that file.
        /// </summary>
        void SplitPSTIfMaxSizeExceeded()
        {
            long currentFileSize = 0;
            System.IO.FileInfo pstFile = new System.IO.FileInfo(m_pstFileName);
            // Refresh makes Length report the file's current size rather than a cached value.
            pstFile.Refresh();

            try
            {
                // For limits of 1 GiB or more, 100 MiB is kept in reserve. A 2 GiB limit
                // (2147483648) splits at 2147483648 - 104857600 = 2042626048 bytes, while a 500
                // MiB limit splits at 524288000 bytes.
                long extraBuffer = 1024 * 1024 * 100;
                if (m_PSTMaxFileSize >= 1024 * 1024 * 1024)
                    currentFileSize = (long)m_PSTMaxFileSize - extraBuffer;
                else
                    currentFileSize = (long)m_PSTMaxFileSize;

                if (System.IO.File.Exists(m_pstFileName))
                {
                    if (m_PSTMaxFileSize > 0 && pstFile.Length >= currentFileSize)
                    {
                        try
                        {
                            // If the split fails, splitNewPST returns an empty string, and that
                            // becomes the current path.
                            m_pstFileName = this.splitNewPST(m_pstFileName);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "SplitPSTIfMaxSizeExceeded" + "::: Else Splitting pst ->", " Exception :" + ex?.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "SplitPSTIfMaxSizeExceeded", ex);
            }
            finally
            {
                pstFile = null;
            }
        }

        /// <summary>
        /// Picks the next free name in the same folder. It strips any "(n)" suffix and counts from
        /// 1, so if C:\out\mail (1).pst and mail (2).pst exist, the result is C:\out\mail (3).pst.
        /// It returns the new path, or an empty string when creation fails.
        /// </summary>
        public string splitNewPST(String p_pstFileName)
        {
            string strMethodName = "splitNewPST";
            String newPSTFile = "";
            try
            {
                try
                {
                    newPSTFile = p_pstFileName;

                    int i = 0;
                    // The loop runs only while the candidate exists; a path that does not exist
                    // yet is used as it is.
                    while (System.IO.File.Exists(newPSTFile))
                    {
                        i = i + 1;
                        string currentPSTName = System.IO.Path.GetFileNameWithoutExtension(p_pstFileName);
                        if (currentPSTName.Contains("("))
                        {
                            currentPSTName = currentPSTName.Substring(0, currentPSTName.LastIndexOf("("));
                        }
                        // The folder part is cut at the last backslash, so the path is expected to
                        // use backslash separators.
                        newPSTFile = p_pstFileName.Substring(0, p_pstFileName.LastIndexOf("\\")) + "\\" + currentPSTName.Trim() + " (" + i+ ").pst"; 
                    }
                    // CreatePST points m_pstFileName and m_createdPstFileName at the new file and adds
                    // the standard folders to it.
                    if (!CreatePST(newPSTFile,SWCommon.Mode.Create))
                    {
                        newPSTFile = "";
                    }
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName +  "::: Error while  Splitting pst due to :- ", exp.Message);
                } 
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName + "::: Else Splitting pst ->", " Exception :" + ex?.ToString());
            }

            return newPSTFile;

        }

        /// <summary>
        /// Routes the item by its IPM class to the matching save method and sets f_itemCreated from
        /// that method's result. An unlisted class leaves the flag as the caller set it and sets no
        /// item type. Only mail and appointments fill subject, source path, saved file, entry ID
        /// and hashes.
        /// </summary>
        private void Add(ref bool f_itemCreated,ref string FolderPath, SysMsg.GenericMessageItem f_messageItem, ref Writer.ItemInfo f_InfoObj,Writer.CreateParams p_objParams = null)
        {
            SysMsg.Mail mailItem = null;
            switch (f_messageItem.m_objIPMClassType)
            {
                case SysMsg.IPMClassType.Mail:
                    mailItem = (SysMsg.Mail)f_messageItem;
                    string eMLFilePath = mailItem.m_strEMLFilePath;
                    string outputFolderPath = null;

                    // Special mailbox tokens are mapped to the standard PST folder names, e.g.
                    // "Mailbox/($Sent)/Archive" becomes "Mailbox/Sent Items/Archive". The rewrite
                    // reaches the caller because FolderPath is passed by ref.
                    if (!string.IsNullOrEmpty(FolderPath))
                    {
                        if (FolderPath.Contains("($Inbox)"))
                        {
                            FolderPath = FolderPath.Replace("($Inbox)", "Inbox");
                        }
                        if (FolderPath.Contains("($Sent)"))
                        {
                            FolderPath = FolderPath.Replace("($Sent)", "Sent Items");
                        }
                        if (FolderPath.Contains("($Drafts)"))
                        {
                            FolderPath = FolderPath.Replace("($Drafts)", "Drafts");
                        }
                    }
                    
                    f_itemCreated = saveSysEmailToPST(mailItem, eMLFilePath, FolderPath, m_pstFileName, out outputFolderPath,SysMsg.FolderType.Mail,p_objParams);
                    var objmailInfo = (SysMsg.Mail)f_messageItem;
                    f_InfoObj.Subject = mailItem.Subject;
                    f_InfoObj.Type = Writer.ItemType.Mail;
                    f_InfoObj.EmlPath = mailItem.m_strEMLFilePath;
                    // This is the last file CreatePST created, which matches m_pstFileName after a
                    // Create-mode creation or split.
                    f_InfoObj.SavedFilePath = m_createdPstFileName;
                    // The entry ID is set only when the mail carries an ID object.
                    if (objmailInfo.m_objMailID != null)
                    {
                        f_InfoObj.ExportedEntryID = objmailInfo.m_objMailID.GetUniqueID();
                    }
                    f_InfoObj.MD5 = objmailInfo.MD5;
                    f_InfoObj.SHA1 = objmailInfo.SHA1;
                    f_InfoObj.Subject = objmailInfo.Subject;
                    objmailInfo = null;
                    break;
                case SysMsg.IPMClassType.Contact:
                    f_itemCreated = saveContactItemToPST((SysMsg.ContactItem)f_messageItem, FolderPath, SysMsg.FolderType.Contact);
                    f_InfoObj.Type = Writer.ItemType.Contact;
                    break;
                case SysMsg.IPMClassType.DistList:
                    f_itemCreated = saveDistLstItemToPST((SysMsg.DistListItem)f_messageItem, FolderPath, SysMsg.FolderType.Contact);
                    f_InfoObj.Type = Writer.ItemType.DistList;
                    break;
                case SysMsg.IPMClassType.Appoinment:
                    f_itemCreated = saveAppoinmentToPST((SysMsg.AppointmentItem)f_messageItem, FolderPath, SysMsg.FolderType.Appoinment,p_objParams);
                    var objAppoInfo = (SysMsg.AppointmentItem)f_messageItem;
                    f_InfoObj.Subject = ((SysMsg.AppointmentItem)f_messageItem).Subject;
                    f_InfoObj.Type = Writer.ItemType.Appoinment;
                    // For appointments the calendar source file path is reported as EmlPath.
                    f_InfoObj.EmlPath = ((SysMsg.AppointmentItem)f_messageItem).ICSPath;
                    f_InfoObj.SavedFilePath = m_createdPstFileName;
                    f_InfoObj.ExportedEntryID = objAppoInfo.Appointment_ID.GetUniqueID();
                    f_InfoObj.MD5 = objAppoInfo.MD5;
                    f_InfoObj.SHA1 = objAppoInfo.SHA1;
                    f_InfoObj.Subject = objAppoInfo.Subject;
                    objAppoInfo = null;
                    break;
                case SysMsg.IPMClassType.Task:
                    f_itemCreated = saveTaskItemToPST((SysMsg.TaskItem)f_messageItem, FolderPath, SysMsg.FolderType.Task);
                    f_InfoObj.Type = Writer.ItemType.Task;
                    break;
                case SysMsg.IPMClassType.Note:
                    f_itemCreated = saveNoteItemToPST((SysMsg.NoteItem)f_messageItem, FolderPath, SysMsg.FolderType.Note);
                    f_InfoObj.Type = Writer.ItemType.Note;
                    break;
                case SysMsg.IPMClassType.Journal:
                    f_itemCreated = saveJournalItemToPST((SysMsg.JournalItem)f_messageItem, FolderPath, SysMsg.FolderType.Journal);
                    f_InfoObj.Type = Writer.ItemType.Journal;
                    break;
            }
            f_messageItem = null;
        }

        /// <summary>
        /// Builds a distribution list from the entries that have an email address and adds it to
        /// the folder from createAsposeFolder. It returns true only when the add completes; a
        /// missing folder or an empty list name gives false.
        /// </summary>
        bool saveDistLstItemToPST(SysMsg.DistListItem p_objDistListItem, string p_strFolderPath, SysMsg.FolderType p_FolderType)
        {
            bool isDLCreated = false;
            Aspose.Email.Mapi.MapiDistributionList objDistList = null;
            Aspose.Email.Storage.Pst.FolderInfo objFolder = null;
            SysMsg.DistListEntry objDLElement;
            Aspose.Email.Mapi.MapiDistributionListMember memberToAdd;
            string containerClassPre=null;

            try
            {
                objFolder = createAsposeFolder(p_strFolderPath, p_FolderType);
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", "Error while reading contact folder from PST file due to :- " + exc.Message, exc);
            }

            try
            {
                var tempObjMem = new Aspose.Email.Mapi.MapiDistributionListMemberCollection();
                // Without a folder no members are collected, and the later AddMapiMessageItem call
                // throws, which the outer catch turns into false.
                if (objFolder != null)
                {
                    containerClassPre = objFolder.ContainerClass;
                    if (p_objDistListItem.Members != null)
                    {
                        foreach (var distlstmember in p_objDistListItem.Members)
                        {
                            try
                            {
                                // A failing entry is logged and skipped, so the list is still
                                // saved with the remaining members.
                                objDLElement = (SysMsg.DistListEntry)distlstmember;
                                
                                if (!String.IsNullOrEmpty(objDLElement.EmailID))
                                    
                                {
                                    memberToAdd = new Aspose.Email.Mapi.MapiDistributionListMember(objDLElement.Name, objDLElement.EmailID);
                                    memberToAdd.AddressType = objDLElement.Type;
                                    if (objDLElement.EntryID != null)
                                    {
                                        // The entry ID string is stored as its UTF-8 bytes.
                                        memberToAdd.EntryId = System.Text.UTF8Encoding.UTF8.GetBytes(objDLElement.EntryID);
                                    }

                                   tempObjMem.Add(memberToAdd);

                                }                                
                            }
                            catch (System.Exception ex) // Process further
                            {
                                m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", ex);
                            }
                        }
                    }
                }
                objDLElement = null;

                // A list needs a name. Without one, nothing is written and false is returned, even
                // when members were collected.
                if (!String.IsNullOrEmpty(p_objDistListItem.DLName))
                {
                    objDistList = new Aspose.Email.Mapi.MapiDistributionList(p_objDistListItem.DLName, tempObjMem);
                }
                else
                {
                    m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", "Distribution List members found empty, can't save item");
                    return isDLCreated; ;
                }

                try
                {
                    // The folder is marked IPF.Contact only while the list is added, then its
                    // earlier class is put back. Errors from either change are ignored so they
                    // cannot block the add.
                    objFolder.ChangeContainerClass("IPF.Contact");
                }
                catch
                {

                }
                objFolder.AddMapiMessageItem(objDistList);
                
                try
                {
                    objFolder.ChangeContainerClass(containerClassPre);
                }
                catch
                {

                }
                isDLCreated = true;

            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", ex);
            }
            return isDLCreated;
        }

        /// <summary>
        /// Creates a Unicode storage at the exact path given, with no numbering and no standard
        /// folders. It updates m_pstFileName but not m_createdPstFileName, and errors are logged
        /// under the name "createPST".
        /// </summary>
        bool CreatePSTSplit(string p_filePath)
        {
            string strMethodName = "createPST";
            try
            {
                new Aspose.Email.License();
                m_ObjPersonalStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(p_filePath, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                m_pstFileName = p_filePath;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName, "Error while creating new pst due to :- " + exp.Message);
                return false;
            }
            return true;
        }

    }
}
