/*
 * Writes exported mailbox items into PST files through Aspose.Email's PersonalStorage. It opens or
 * creates the store, rolls over to a new numbered file when the current one nears a size limit,
 * and reports each item's outcome through export success or failure events. A constructor either
 * creates or opens the PST at once or, in multipart mode, only prepares a source-to-mapped
 * filename pool that Release later writes to a CSV. AddItem and AddFolderItems make sure the file
 * exists, check its size, and pass each item to Add, which picks a type-specific save method from
 * the item's IPM class. These calls share the open store, m_pstFileName (the file now written) and
 * m_createdPstFileName (the file named in item reports), and Release, which disposes the store,
 * must come last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.SysMessagingItems;
using System.Text;
using Logger;

namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        private string[] m_strReplyTo = null;
        /// <summary>
        /// Static, so every instance logs through the logger made by the most recently run
        /// constructor; each constructor replaces it.
        /// </summary>
        public static ExceptionLogger m_objLogFile = null;
        /// <summary>
        /// Compared in bytes against the PST file length by SplitPSTIfMaxSizeExceeded; a value of
        /// zero or less turns splitting off, and both constructors overwrite this default with
        /// their argument.
        /// </summary>
        private double m_PSTMaxFileSize = TORTEZA.PSTWriter.CommonMessageLiterals.PSTMaxFileSizeLimit;
        /// <summary>
        /// The one open store that every save writes into; CreatePST disposes the old instance
        /// before replacing it, and Release disposes it at the end.
        /// </summary>
        private PersonalStorage m_ObjPersonalStorage = null;
        /// <summary>
        /// The file being written now; CreatePST sets it to the name it actually created, and a
        /// split moves it to the new numbered file.
        /// </summary>
        public string m_pstFileName = null;
        /// <summary>
        /// Set only when CreatePST makes a new file, so it stays null if the writer only opened an
        /// existing PST; mail and appointment reports record it as SavedFilePath.
        /// </summary>
        public string m_createdPstFileName = null;
        public string m_pstCurrentFolderType = null;
        /// <summary>
        /// Taken from CreateParams on every AddItem call.
        /// </summary>
        internal string m_tempStoragePath = null;
        public string m_originalPSTFileName = null;
        /// <summary>
        /// When true, the constructors create no PST, AddFolder does nothing and Release writes the
        /// mapping CSV.
        /// </summary>
        internal bool m_isMultipartExport = false;
        internal string m_ExportJobTitle = string.Empty;
        /// <summary>
        /// Folder that receives the mapping CSV; trailing backslashes are trimmed before the file
        /// name is added.
        /// </summary>
        internal string m_DestinationMutliPartExportCSV = string.Empty;
        /// <summary>
        /// Created only in multipart mode; each key and value becomes one CSV row in Release.
        /// </summary>
        internal Dictionary<string, string> m_mappingPoolForMultiExprt = null;
        internal string m_CaseTitle = string.Empty;
        /// <summary>
        /// Applied to the store each time CreatePST succeeds, whether it created a file or opened
        /// one.
        /// </summary>
        internal string m_PSTPassword = null;
        /// <summary>
        /// A fresh identifier per constructed writer, returned by GetWriterID.
        /// </summary>
        private Guid m_guid;
        private string IPM_CLASS_NOTE = "REPORT.IPM.Note";

        /// <summary>
        /// Creates or opens the PST at once unless this is a multipart export; any exception is
        /// logged, not thrown, so the caller always gets an instance.
        /// </summary>
        public ASPOSEWriter(Mode p_PSTFileMode, string p_filePath, long p_PSTMaxFileSize, bool p_isExportMultipart=false)
        {
            string l_methodName = "ASPOSEWriter";
            try
            {
                m_isMultipartExport = p_isExportMultipart;
                bool l_isCreated = false;
                m_objLogFile = new Logger.ExceptionLogger("ASPOSEManager");

                // In multipart mode no file is touched, so l_isCreated stays false, the
                // not-created message is logged, and m_pstFileName takes the requested path.
                if (!m_isMultipartExport)
                    l_isCreated = CreatePST(p_filePath, p_PSTFileMode);
                else
                {
                    m_mappingPoolForMultiExprt = new Dictionary<string, string>();
                }

                if (l_isCreated)
                {
                    // Success is also written through LogError, so both outcomes end up in the
                    // same error log.
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName, "PST file " + p_filePath + " created sucessfully. ");
                }
                else
                {
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName, "PST file not created sucessfully. ");
                }

                // On success CreatePST has already stored the possibly numbered file name, so the
                // requested path is kept only when nothing was created, and later add calls try
                // creation again with it.
                if (!l_isCreated)
                    m_pstFileName = p_filePath;
                m_originalPSTFileName = p_filePath;
                // Replaces the literal default with the caller's limit, converting long to double.
                m_PSTMaxFileSize = p_PSTMaxFileSize;
                m_guid = Guid.NewGuid();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error in Constructor due to :- " + exp.Message, exp);
            }
        }


        /// <summary>
        /// Same flow as the other constructor, plus a password for the store.
        /// </summary>
        public ASPOSEWriter(Mode p_PSTFileMode, string p_filePath, long p_PSTMaxFileSize,string password, bool p_isExportMultipart=false)
        {
            string l_methodName = "ASPOSEWriter";
            try
            {
                m_isMultipartExport = p_isExportMultipart;
                bool l_isCreated = false;
                m_objLogFile = new Logger.ExceptionLogger("ASPOSEManager");
                // Stored before CreatePST so that CreatePST applies the password itself when it
                // succeeds; the block at the end then sets it again on the same store.
                m_PSTPassword = password;

                if(!m_isMultipartExport)
                    l_isCreated = CreatePST(p_filePath, p_PSTFileMode);
                else
                {
                    m_mappingPoolForMultiExprt = new Dictionary<string, string>();
                }

                if (l_isCreated)
                {
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName, "PST file " + p_filePath + " created sucessfully. ");
                }
                else
                {
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName, "PST file not created sucessfully. ");
                }

                if (!l_isCreated)
                    m_pstFileName = p_filePath;
                m_originalPSTFileName = p_filePath;
                m_PSTMaxFileSize = p_PSTMaxFileSize;
                m_guid = Guid.NewGuid();
                // Runs only when a store exists, so in multipart mode, where none is created, the
                // password only stays in m_PSTPassword.
                if(null!= m_ObjPersonalStorage && !string.IsNullOrEmpty(password))
                {
                    m_ObjPersonalStorage.Store.ChangePassword(password);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error in Constructor due to :- " + exp.Message, exp);
            }
        }

        /// <summary>
        /// Returns true when a store was created or opened and is now m_ObjPersonalStorage;
        /// failures are logged and give false, apart from a full disk, which raises the drive-full
        /// event.
        /// </summary>
        private bool CreatePST(string p_filePath, Mode p_PSTFileMode)
        {
            string l_methodName = "createPST";
            bool l_Created = false;
            try
            {
                // An empty path is rejected before any file work; a failed split can lead to this
                // case, because it leaves m_pstFileName empty.
                if (string.IsNullOrEmpty(p_filePath))
                {
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName, " PST file path is empty while creating a file.");
                    return false;
                }
                // Create mode never overwrites: an existing target is replaced by the first free
                // numbered name.
                if (p_PSTFileMode == Mode.Create)
                {
                    // Example: if C:\out\box.pst exists, the loop tries C:\out\box (1).pst, then
                    // C:\out\box (2).pst, and stops at the first one that does not exist.
                    String l_fileName = p_filePath;
                    int i = 1;
                    while (File.Exists(l_fileName))
                    {
                        // Everything before the last dot is kept and ".pst" is always added,
                        // whatever the original extension; a path without a dot makes Substring
                        // throw, which the general catch logs and turns into false.
                        string fileNameWithoutExt = p_filePath.Substring(0, p_filePath.LastIndexOf('.'));
                        l_fileName = fileNameWithoutExt + " (" + i++ + ").pst";
                    }
                    // Closes the previous store before the new one replaces it; this is how a
                    // split releases the full file.
                    if (m_ObjPersonalStorage != null)
                        m_ObjPersonalStorage.Dispose();
                    // Unicode format is used for every file this writer creates.
                    m_ObjPersonalStorage = PersonalStorage.Create(l_fileName, FileFormatVersion.Unicode);
                    l_Created = true;
                    m_pstFileName = l_fileName;
                    m_createdPstFileName = l_fileName;
                    try
                    {
                        if (m_ObjPersonalStorage != null)
                        {
                            // Each standard folder is created in its own try, so one failure is
                            // logged and the remaining folders are still created.
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Notes", StandardIpmFolder.Notes);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                            try
                            {
                                m_ObjPersonalStorage.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating PredefinedFolder in " + p_filePath + " due to :- " + exp.Message);
                    }
                    l_Created = true;
                    // From here on m_pstFileName holds the numbered name actually created;
                    // m_createdPstFileName also keeps the created name and is what item
                    // reports record as the saved file.
                    m_pstFileName = l_fileName;
                    // The display name comes from the requested path, not the numbered one: asking
                    // for box.pst when it exists creates box (1).pst that displays as "box".
                    m_ObjPersonalStorage.Store.ChangeDisplayName(Path.GetFileNameWithoutExtension(p_filePath));
                }
                else
                {
                    // Any other mode opens the existing file as it is, without predefined folders
                    // and without changing m_createdPstFileName.
                    m_ObjPersonalStorage = PersonalStorage.FromFile(p_filePath);
                    l_Created = true;
                    m_pstFileName = p_filePath;
                }
            }
            catch (IOException IoEX)
            {
                // A full disk is recognised only by the text of the exception message and raises
                // the drive-full event instead of a log entry.
                if (IoEX.Message.Contains("There is not enough space on the disk"))
                {
                    RaiseOnExportDriveFull();
                }
                else
                {
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating file " + p_filePath + " due to :- " + IoEX.Message);
                    l_Created = false;
                }
                l_Created = false;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Error while creating file " + p_filePath + " due to :- " + exp.Message);
                l_Created = false;
            }

            // Runs after both branches, so a newly created store and an opened existing store get
            // the same password.
            if (m_ObjPersonalStorage != null && !string.IsNullOrEmpty(m_PSTPassword) && l_Created)
            {
                m_ObjPersonalStorage.Store.ChangePassword(m_PSTPassword);
            }

            return l_Created;
        }

        /// <summary>
        /// Makes sure the folder path exists in the current store, giving its folder type as a
        /// string; returns true only when CreateFolderIfNotPresent returns folder info.
        /// </summary>
        public override bool AddFolder(Folder p_objFolder)
        {
            string l_methodName = "AddFolder";
            bool l_status = false;
            FolderInfo objTopFolder = null;
            try
            {
                // In multipart mode no store exists, so folder creation is skipped and false is
                // returned.
                if (m_isMultipartExport)
                    return false;

                if (p_objFolder == null)
                {
                    return l_status;
                }
                try
                {
                    objTopFolder = CreateFolderIfNotPresent(
                                        p_objFolder.m_folderPath,
                                        p_objFolder.m_FolderType.ToString());
                    if (objTopFolder != null)
                    {
                        l_status = true;
                    }
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName, " Exception :" + exp);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", l_methodName, exp);
            }
            finally
            {
                objTopFolder = null;
                p_objFolder = null;
            }
            return l_status;
        }

        /// <summary>
        /// Writes a batch of items into one folder and raises one success or failure event per
        /// item; the return value shows only the last item's outcome.
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            string l_methodName = "AddFolderItems";
            bool l_itemCreated = false;
            string l_FolderPath = string.Empty;
            string l_Reader = string.Empty;
            try
            {
                // Recreates the current PST if its file has gone; this does not check multipart
                // mode as AddItem does.
                if (File.Exists(m_pstFileName) == false)
                {
                    CreatePST(m_pstFileName, Mode.Create);
                }
                // The size check runs once per batch, before any item, so a large batch can push
                // the file past the limit until the next call.
                SplitPSTIfMaxSizeExceeded();
                // Computed once and passed by reference to Add, which can rewrite mail folder
                // tokens such as ($Inbox); the rewritten path then carries over to later items and
                // their reports.
                string l_folderpath = p_objFolder.m_folderPath.ToString();
                // l_itemCreated is reset for each item, so a null item or an unhandled item type
                // reports failure.
                foreach (GenericMessageItem objItem in p_objItems)
                {
                    ItemInfo l_InfoObj = new ItemInfo();
                    l_itemCreated = false;

                    // Every item in the batch reports the reader ID of the folder's mailbox.
                    l_Reader = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                    l_InfoObj.FolderPath = l_folderpath;
                    l_InfoObj.ReaderID = l_Reader;

                    try
                    {
                        if (objItem != null)
                        {
                            Add(ref l_itemCreated, ref l_folderpath, objItem, ref l_InfoObj);
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", (l_methodName + " Outer"), " Exception :" + exp);
                    }
                    finally
                    {
                        // Runs even when saving throws, so each item, null or not, produces
                        // exactly one event.
                        if (l_itemCreated)
                        {
                            RaiseOnExportSuccess(l_InfoObj);
                        }
                        else
                        {
                            l_InfoObj.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(l_InfoObj);
                        }
                    }
                } //end for
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", (l_methodName + " Inner"), " Exception :" + exp);
            }
            finally
            {
                p_objFolder = null;
            }
            return l_itemCreated;
        }


        /// <summary>
        /// Saves the single item inside CreateParams and raises exactly one success or failure
        /// event for it.
        /// </summary>
        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            m_tempStoragePath = p_objParams.TempStorageFolderPath;
            bool l_itemCreated = false;
            string l_FolderPath = string.Empty;
            string l_Reader = string.Empty;
            ItemInfo l_InfoObj = new ItemInfo();
            try
            {
                // A multipart export skips creating and splitting the file and goes straight to
                // saving.
                if (!m_isMultipartExport)
                {
                    if (File.Exists(m_pstFileName) == false)
                    {
                        CreatePST(m_pstFileName, Mode.Create);
                    }
                    SplitPSTIfMaxSizeExceeded();
                }

                string l_folderpath = p_objFolder.m_folderPath.ToString();
                l_Reader = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                l_InfoObj.FolderPath = l_folderpath;
                l_InfoObj.ReaderID = l_Reader;

                // A missing parameter object or a null message item leaves l_itemCreated false,
                // which leads to the failure event.
                if (p_objParams != null)
                {
                    if (p_objParams.objGenericMsgItem != null)
                    {
                        Add(ref l_itemCreated, ref l_folderpath, p_objParams.objGenericMsgItem, ref l_InfoObj, p_objParams);
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", "AddItem", exp);
            }
            finally
            {
                // Raised in finally, so exceptions during saving still report the item as failed.
                if (l_itemCreated)
                {
                    RaiseOnExportSuccess(l_InfoObj);
                }
                else
                {
                    l_InfoObj.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(l_InfoObj);
                }
            }
            return l_itemCreated;
        }

        /// <summary>
        /// Returns the GUID made in the constructor, the same for the writer's whole lifetime.
        /// </summary>
        public override Guid GetWriterID()
        {
            return m_guid;
        }

        /// <summary>
        /// Deletes the Attach folder beside the current PST, disposes the store and clears the file
        /// names; in multipart mode it then writes the mapping CSV and empties the pool.
        /// </summary>
        public override void Release()
        {
            string l_methodName = "Release";
            string tempFolderPath = String.Empty;
            try
            {
                // The path must be read before m_pstFileName is cleared below.
                tempFolderPath = Path.GetDirectoryName(m_pstFileName);
                tempFolderPath = tempFolderPath + Path.DirectorySeparatorChar + "Attach";
                if (Directory.Exists(tempFolderPath))
                {
                    Directory.Delete(tempFolderPath, true);
                }
                if (m_ObjPersonalStorage != null)
                {
                    m_ObjPersonalStorage.Dispose();
                }

                m_ObjPersonalStorage = null;
                m_originalPSTFileName = null;
                m_pstFileName = null;

                // The CSV is written after the store is disposed, and the pool is cleared only
                // after the report has been built from it.
                if (m_isMultipartExport)
                {
                    CreateCSVReportofMultiPartExportMapping();
                }
                if (m_mappingPoolForMultiExprt != null)
                    m_mappingPoolForMultiExprt.Clear();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", l_methodName, exp);
            }
        }

        /// <summary>
        /// Writes one CSV named from the case and job titles with a header row and one row per
        /// mapping; an existing file is overwritten.
        /// </summary>
        private void CreateCSVReportofMultiPartExportMapping()
        {
            String l_strReport = String.Empty;
            try
            {
                l_strReport = "Source Filename, Mapped Filename";
                l_strReport += Environment.NewLine;

                // Example: destination D:\exports\ with case CaseA and job Job1 gives
                // D:\exports\CaseA_Job1.csv, since the trim leaves exactly one separator.
                string l_path = m_DestinationMutliPartExportCSV.TrimEnd('\\') + "\\" + m_CaseTitle + "_" + m_ExportJobTitle + ".csv";
                if(!System.IO.File.Exists(l_path))
                {
                   FileStream l_fs = File.Create(l_path);
                   l_fs.Dispose();
                   l_fs = null;
                }
                if (m_mappingPoolForMultiExprt != null)
                {
                    foreach (KeyValuePair<string, string> item in m_mappingPoolForMultiExprt)
                    {
                        // Key and value are joined by a bare comma without quoting.
                        l_strReport = l_strReport + item.Key + "," + item.Value;
                        l_strReport += Environment.NewLine;
                    }
                }
                System.IO.File.WriteAllText(l_path, l_strReport);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", "CreateCSVReportofMultiPartExportMapping", exp);
            }
        }

        /// <summary>
        /// Checks the current file against the size limit and, once the limit is reached, moves
        /// m_pstFileName to a new numbered PST that splitNewPST creates.
        /// </summary>
        private void SplitPSTIfMaxSizeExceeded()
        {
            long l_PSTMaxFileSize = 0;
            // Built before the try block, so a null or invalid m_pstFileName throws out to the
            // caller's handler.
            FileInfo l_objFileInfo = new FileInfo(m_pstFileName);
            l_objFileInfo.Refresh();
            try
            {
                long OFFSET = 104857600;

                // For limits of 1073741824 bytes or more, 104857600 bytes are taken off the
                // threshold. Example: a limit of 2147483648 splits at 2042626048 bytes, while a
                // limit of 500000000 splits at exactly that length.
                if (m_PSTMaxFileSize >= 1073741824.0)
                    l_PSTMaxFileSize = (long)m_PSTMaxFileSize - OFFSET;
                else
                    l_PSTMaxFileSize = (long)m_PSTMaxFileSize;

                // A missing file means there is nothing to measure, so no split happens.
                if (!System.IO.File.Exists(m_pstFileName))
                    return;


                // A limit of zero or less turns splitting off, whatever the file size.
                if (m_PSTMaxFileSize > 0 && l_objFileInfo.Length >= l_PSTMaxFileSize)
                {
                    try
                    {
                        // A failed creation returns an empty string, which becomes m_pstFileName;
                        // the next add then finds no file and CreatePST rejects the empty path.
                        m_pstFileName = splitNewPST(m_pstFileName);
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "SplitPSTIfMaxSizeExceeded::: Else Splitting pst ->", " Exception :" + exp);
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", "SplitPSTIfMaxSizeExceeded", exp);
            }
            finally
            {
                l_objFileInfo = null;
            }
        }

        /// <summary>
        /// Finds a free numbered name beside the given PST and creates it through CreatePST, which
        /// disposes the current store; returns the new path, an empty string if creation failed, or
        /// the given path if building the name threw.
        /// </summary>
        public string splitNewPST(string p_pstFileName)
        {
            string l_methodName = "splitNewPST";
            string GetFileName = "";
            try
            {
                try
                {
                    try
                    {
                        GetFileName = p_pstFileName;
                        int i = 0;
                        while (File.Exists(GetFileName))
                        {
                            // The counter starts at 1 on each loop pass and the base name is
                            // rebuilt from the input each time, so numbering restarts rather than
                            // continuing from the input's number.
                            i = i + 1;
                            string filename = Path.GetFileNameWithoutExtension(p_pstFileName);
                            // Strips an existing " (n)" suffix first. Example: for C:\out\box
                            // (1).pst the base is "box"; if box (1).pst exists the loop moves on
                            // to C:\out\box (2).pst.
                            if (filename.Contains("("))
                            {
                                filename = filename.Substring(0, filename.LastIndexOf("("));
                            }
                            // Needs a backslash in the path; without one Substring throws, which
                            // is logged, and the unchanged input path is returned.
                            GetFileName = p_pstFileName.Substring(0, p_pstFileName.LastIndexOf("\\")) + "\\" + filename.Trim() + " (" + i + ").pst";
                        }
                        // The name passed in is already free, so CreatePST's own numbering adds
                        // nothing, and the new store's display name includes the number, such as
                        // "box (2)".
                        Boolean Split = CreatePST(GetFileName, Mode.Create);
                        if (Split == false)
                        {
                            GetFileName = "";
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", l_methodName + "::: Error while  Splitting pst due to :- ", exp.Message);
                    }
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError("ASPOSEWriter", l_methodName + "::: Else Splitting pst ->", " Exception :" + exp);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", l_methodName + "Splitting pst ->", " Exception :" + exp);
            }
            return GetFileName;
        }

        /// <summary>
        /// Chooses the save routine from the item's IPM class and fills the report object; unknown
        /// classes leave f_itemCreated unchanged, which the callers have already set to false.
        /// </summary>
        private void Add(ref bool f_itemCreated,
                         ref string FolderPath,
                         GenericMessageItem f_messageItem,
                         ref ItemInfo f_InfoObj,
                         CreateParams p_objParams = null
                        )
        {
            Mail objSysMailItem = null;
            switch (f_messageItem.m_objIPMClassType)
            {
                case IPMClassType.Mail:
                    {
                        objSysMailItem = (Mail)f_messageItem;
                        string l_strEMLFilePath = objSysMailItem.m_strEMLFilePath;
                        string _errorMessage = null;
                        // Source system folder tokens are mapped to standard PST folder names, for
                        // example Mailbox\($Inbox)\Sub becomes Mailbox\Inbox\Sub. FolderPath is
                        // passed by reference, so the caller sees the rewritten path.
                        if (!string.IsNullOrEmpty(FolderPath))
                        {
                            if (FolderPath.Contains("($Inbox)"))
                                FolderPath = FolderPath.Replace("($Inbox)", "Inbox");
                            if (FolderPath.Contains("($Sent)"))
                                FolderPath = FolderPath.Replace("($Sent)", "Sent Items");
                            if (FolderPath.Contains("($Drafts)"))
                                FolderPath = FolderPath.Replace("($Drafts)", "Drafts");
                        }
                        // Mail is saved from its EML file into the current file, m_pstFileName,
                        // and any error text it returns is not used here.
                        f_itemCreated = saveSysEmailToPST(objSysMailItem, l_strEMLFilePath, FolderPath, m_pstFileName, out _errorMessage, FolderType.EMAIL, p_objParams);
                        Mail l_mailItem = (Mail)f_messageItem;
                        f_InfoObj.Subject = objSysMailItem.Subject;
                        f_InfoObj.Type = ItemType.EMAIL;
                        f_InfoObj.EmlPath = objSysMailItem.m_strEMLFilePath;
                        // The report names the file recorded at creation, not m_pstFileName, so an
                        // item written to a file that was only opened reports null here.
                        f_InfoObj.SavedFilePath = m_createdPstFileName;
                        // The entry ID is recorded only when the mail has an ID object; the hashes
                        // and subject are always copied.
                        if (l_mailItem.m_objMailID != null)
                            f_InfoObj.ExportedEntryID = l_mailItem.m_objMailID.GetUniqueID();
                        f_InfoObj.MD5 = l_mailItem.MD5;
                        f_InfoObj.SHA1 = l_mailItem.SHA1;
                        f_InfoObj.Subject = l_mailItem.Subject;
                        l_mailItem = null;
                        break;
                    }
                case IPMClassType.Contact:
                    {
                        // Contact, distribution list, task, note and journal items only set the
                        // report type; subject, paths and hashes are left empty.
                        f_itemCreated = saveContactItemToPST((ContactItem)f_messageItem, FolderPath, FolderType.CONTACT);
                        f_InfoObj.Type = ItemType.CONTACT;
                        break;
                    }
                case IPMClassType.DistList:
                    {
                        f_itemCreated = saveDistLstItemToPST((DistListItem)f_messageItem, FolderPath, FolderType.CONTACT);
                        f_InfoObj.Type = ItemType.DISTLIST;
                        break;
                    }

                case IPMClassType.Appointment:
                    {
                        // Appointments report their ICS path in the EML field, together with the
                        // same file name, ID and hash fields as mail.
                        f_itemCreated = saveAppoinmentToPST((AppointmentItem)f_messageItem, FolderPath, FolderType.CALENDAR, p_objParams);
                        AppointmentItem l_apptItem = (AppointmentItem)f_messageItem;
                        f_InfoObj.Subject = ((AppointmentItem)f_messageItem).Subject;
                        f_InfoObj.Type = ItemType.APPOINTMENT;
                        f_InfoObj.EmlPath = ((AppointmentItem)f_messageItem).ICSPath;
                        f_InfoObj.SavedFilePath = m_createdPstFileName;
                        f_InfoObj.ExportedEntryID = l_apptItem.Appointment_ID.GetUniqueID();
                        f_InfoObj.MD5 = l_apptItem.MD5;
                        f_InfoObj.SHA1 = l_apptItem.SHA1;
                        f_InfoObj.Subject = l_apptItem.Subject;
                        l_apptItem = null;
                        break;
                    }
                case IPMClassType.Task:
                    {
                        f_itemCreated = saveTaskItemToPST((TaskItem)f_messageItem, FolderPath, FolderType.TASKS);
                        f_InfoObj.Type = ItemType.TASK;
                        break;
                    }
                case IPMClassType.IPM_Sticky_Note:
                    {
                        f_itemCreated = saveNoteItemToPST((NoteItem)f_messageItem, FolderPath, FolderType.NOTE);
                        f_InfoObj.Type = ItemType.NOTES;
                        break;
                    }
                case IPMClassType.Journal:
                    {
                        f_itemCreated = saveJournalItemToPST((JournalItem)f_messageItem, FolderPath, FolderType.JOURNAL);
                        f_InfoObj.Type = ItemType.JOURNAL;
                        break;
                    }
            }
            f_messageItem = null;
        }

        /// <summary>
        /// Builds a MAPI distribution list from the members that have an email address and adds it
        /// to the resolved folder; returns false when the list has no name or any step throws.
        /// </summary>
        private bool saveDistLstItemToPST(DistListItem p_objDistListItem, string p_strFolderPath, FolderType p_FolderType)
        {
            bool IsItemSaved = false;
            MapiDistributionList l_MapiDL = null;
            FolderInfo l_asposeFolder = null;
            DistListEntry entry = null;
            MapiDistributionListMember member=null;
            string l_strAssignedFolderType = null;
            try
            {
                // A failed folder lookup is only logged; with a null folder the member loop is
                // skipped, and the later add throws into the outer catch, which returns false.
                l_asposeFolder = createAsposeFolder(p_strFolderPath, p_FolderType);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", "Error while reading contact folder from PST file due to :- " + exp.Message, exp);
            }
            try
            {
                MapiDistributionListMemberCollection mapiResultDL = new MapiDistributionListMemberCollection();
                if (l_asposeFolder != null)
                {
                    // The folder's current container class is kept so it can be restored after the
                    // list is added.
                    l_strAssignedFolderType = l_asposeFolder.ContainerClass;
                    if (p_objDistListItem.Members != null)
                    {
                        foreach (object Cola in p_objDistListItem.Members)
                        {
                            try
                            {
                                entry = (DistListEntry)Cola;
                                // Members without an email address are skipped; one member that
                                // throws is logged without stopping the others.
                                if (string.IsNullOrEmpty(entry.EmailID) == false)
                                {
                                    member = new MapiDistributionListMember(entry.Name, entry.EmailID);
                                    member.AddressType = entry.Type;
                                    if (entry.EntryID != null)
                                        member.EntryId = System.Text.Encoding.UTF8.GetBytes(entry.EntryID);
                                    mapiResultDL.Add(member);
                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", exp);
                            }
                        }
                    }
                }
                entry = null;
                // A missing list name stops the save before anything is written, even when members
                // were collected.
                if (string.IsNullOrEmpty(p_objDistListItem.DLName) == false)
                    l_MapiDL = new MapiDistributionList(p_objDistListItem.DLName, mapiResultDL);
                else
                {
                    m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", "Distribution List members found empty, can't save item");
                    return IsItemSaved;
                }
                // The folder is switched to the contact class only while the list is being added
                // and is then restored; failures of either switch are ignored, so the add still
                // goes ahead.
                try
                {
                    l_asposeFolder.ChangeContainerClass("IPF.Contact");
                }
                catch
                {
                }
                l_asposeFolder.AddMapiMessageItem(l_MapiDL);
                try
                {
                    l_asposeFolder.ChangeContainerClass(l_strAssignedFolderType);
                }
                catch
                {
                }
                IsItemSaved = true;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", "saveDistLstItemToPST", exp);
            }
            return IsItemSaved;
        }


        private bool CreatePSTSplit(string p_filePath)
        {
            string l_methodName = "createPST";
            try
            {
                Aspose.Email.License license = new Aspose.Email.License();
                m_ObjPersonalStorage = PersonalStorage.Create(p_filePath, FileFormatVersion.Unicode);
                m_pstFileName = p_filePath;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", l_methodName, "Error while creating new pst due to :- " + exp.Message);
                return false;
            }
            finally
            {
            }
            return true;
        }
    }
}
