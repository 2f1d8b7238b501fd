/*
 * Reads mail from folders of .eml files, turns each file into the shared Mail model and raises
 * events as mails and folder counts are found. GetFolderItems(FolderID) queues GetFolderItem on
 * the thread pool, and GetFolderItems(GetParams, FolderID) runs the same work on the caller's
 * thread. Both record a MessageId folder's ID and path in m_ScannedFolders, list its *.eml files
 * and parse each one with Chilkat through getMailObj, which also copies the raw file under
 * MessageClass.TempMailPath. GetMail and GetAttachment later reread a single file by looking up
 * that folder path, so a folder must be scanned before any of its mails can be fetched. A second
 * route, ScanFolderItems with the SetMailProperty overloads, gives mails and attachments GUID IDs
 * and records each attachment's ID in m_attachmentDTObj by mail, kind and position, so a later
 * on-demand parse can reuse those IDs. Many errors are caught and logged, leaving null results or
 * unset fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections;
using TORTEZA.Reader;
using Logger;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using Aspose.Email.Outlook;
using TORTEZA.MessagingHelper;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysReader2Helper;


namespace TORTEZA.MsgEngine
{
    /// <summary>
    /// Several interface members throw NotImplementedException: Scan, Serialize,
    /// GetMailList(MailID[]), GetAttachmentsFromAttachmentIds and the contact, calendar, task,
    /// note, journal and distribution-list getters. Callers work with this reader through the mail,
    /// attachment, folder-item, mailbox, folder, stop and deserialise members.
    /// </summary>
    class EMLReader : IReader2, IReader
    {
        #region Member Variables
        private const string CLASS_NAME = "EMLReader";
        /// <summary>
        /// Name of the single string column that init creates in m_dTblFolders and that
        /// GetFolderObject compares folder IDs against.
        /// </summary>
        private const string FOLDERIDPROPERTY = "Folder ID";
        /// <summary>
        /// StopProcess and SetProcessFlag set this flag and Reset clears it. The GetFolderItem file
        /// loop checks it before each file, and DeSerialize returns false while it is set.
        /// </summary>
        private bool m_bStopProcess;
        /// <summary>
        /// Replaced by DeSerialize with the first object read from the stream.
        /// </summary>
        private Hashtable m_objAllMails;
        private String strSrcFilePath;
        private string strDestFolderPath;
        private Queue m_objQMailObjToWrite;
        //Mailbox related parameters
        private TORTEZA.SysMessagingItems.Mailbox m_objMailbox = null;
        //Folder Related Parameters
        private Folder m_objFolder = null;
        private int m_iPercentage = 0;
        private uint m_uiSuccessMailCnt = 0, m_uiSuccessAttachmentCnt = 0;
        private System.Threading.ManualResetEvent m_objQOptimizationEvent;
        private Mode m_Mode = Mode.ProcessMode;
        private AttachFilterOptions m_oAttachFilter = null;
        /// <summary>
        /// Running count of mails mapped by ScanFolderItems, summed over every folder this reader
        /// scans.
        /// </summary>
        private Int32 m_iEmlFound = 0;
        private string m_DestFolderPath = String.Empty;
        /// <summary>
        /// Attachment ID register shared by the scan and on-demand mappers. Rows are written as [0]
        /// mail ID, [1] attachment ID, [2] EML path, [3] AttachmentType name, [4] outer position,
        /// [5] inner position or -1. They are read back by Select on the MailId, AttachmentType,
        /// Index1 and Index2 columns.
        /// </summary>
        private DataTable m_attachmentDTObj = null;
        /// <summary>
        /// When true, the three-argument SetMailProperty copies each scanned EML file to its
        /// destination path. Every constructor sets it to false.
        /// </summary>
        private bool m_bCreateMsg = false;

        /// <summary>
        /// The member names, turned into strings with ToString, are written to and matched against
        /// the AttachmentType column of m_attachmentDTObj, so a lookup only finds rows recorded
        /// under the same name. NORMAL and INLINE mark a mail's own attachments and related items,
        /// and EMBEBED marks an attached message. The EMBEBED_ pair marks the attachments and
        /// related items inside an attached message.
        /// </summary>
        private enum AttachmentType
        {
            NORMAL = 0,
            INLINE = 1,
            EMBEBED,
            EMBEBED_NORMAL,
            EMBEBED_INLINE
        }
        ExceptionLogger m_objLogger = null;
        private string m_strEMLFolderPathForEML;
        /// <summary>
        /// String form of the reader GUID, placed in the mail IDs built by the mappers. It stays
        /// empty with the default constructor.
        /// </summary>
        private string m_ReaderID = string.Empty;
        private MailboxID m_mailBoxId;
        /// <summary>
        /// One-shot stop request. The GetFolderItems overload taking GetParams consumes it by
        /// clearing it and returning 0. GetFolderItem clears it without stopping.
        /// </summary>
        protected bool m_StopFlag;
        protected ArrayList m_FolderObj;
        /// <summary>
        /// Maps a folder ID to a directory path. The entry is added the first time the folder is
        /// scanned, and ProcessMail and GetAttachment read it to locate a mail's file. Writes
        /// happen under a lock on the dictionary itself, and the first path registered for an ID is
        /// kept.
        /// </summary>
        private Dictionary<string, string> m_ScannedFolders;
        /// <summary>
        /// Per-folder tables of generated mail ID to EML path, built by ScanFolderItems and keyed
        /// by folder ID, so each folder ID can be added once.
        /// </summary>
        private Dictionary<string, DataTable> m_FolderId_DTMailId_MailPath;
        /// <summary>
        /// Rows hold folder IDs and are kept index-parallel to m_FolderObj: GetFolderObject returns
        /// m_FolderObj[i] for the row i whose Folder ID matches.
        /// </summary>
        protected DataTable m_dTblFolders;
        
        #endregion
        #region Event Handlers

        /// <summary>
        /// Reader-specific events. ScanFolderItems raises MailFound and eFolderItemCompletion. The
        /// interface events eGetMail and eFolderItemsCompletion are raised by the getMailObj and
        /// GetFolderItem path instead, so a subscriber has to attach to the set that matches the
        /// path it drives.
        /// </summary>
        public delegate void OnMailboxFound(Mailbox p_objMailbox);
        public event OnMailboxFound MailboxFound = null;
        public delegate void OnFolderFound(Folder p_objFolder);
        public event OnFolderFound FolderFound = null;
        public delegate void OnMailFound(Mail p_objMail);
        public event OnMailFound MailFound = null;
        public delegate void OnAttachmentFound(Attachment p_objAttachment);
        public event OnAttachmentFound AttachmentFound = null;

        public delegate void PercentageUpdate(Int32 p_iPercent);
        public event PercentageUpdate eUpdatePercentage = null;
        public delegate void OnFolderItemCompletion(ClsFolderCompletion p_objClsFldrComp);
        public event OnFolderItemCompletion eFolderItemCompletion = null;

        #endregion
        #region Event Related functions
        #region eventplaceholders
        /// <summary>
        /// Event invoked for each the Calender item is found
        /// </summary>
        public event CalendarFound eventCalendarFound;
        /// <summary>
        /// Event invoked for each the Contact item is found
        /// </summary>
        public event ContactFound eventContactFound;
        /// <summary>
        /// Event invoked for each the Task item is found
        /// </summary>
        public event TaskFound eventTaskFound;
        /// <summary>
        /// Event invoked for each the Note item is found
        /// </summary>
        public event NoteFound eventNoteFound;
        /// <summary>
        /// Event invoked for each the Journal item is found
        /// </summary>
        public event JournalFound eventJournalFound;
        /// <summary>
        /// Event invoked for each the DL item is found
        /// </summary>
        public event DistributionListFound eventDistListFound;
        /// <summary>
        /// Event would be invoked with Percentage, when the item is 
        /// added in queue.
        /// </summary>
        public event UpdatePercentage eGetPercentage;

        /// <summary>
        /// eGetMailbox and eGetFolder are raised by GetAllMailBoxes and GetAllFolders. eGetMail is
        /// raised by getMailObj and GetMailList.
        /// </summary>
        public event TORTEZA.Reader.MailboxFound eGetMailbox;
        public event TORTEZA.Reader.FolderFound eGetFolder;
        public event TORTEZA.Reader.MailFound eGetMail;
        public event TORTEZA.Reader.AttachmentFound eGetAttachment;

        public event FolderItemsCompletion eFolderItemsCompletion;
        #endregion
        #region FWDpropertyDelegates
        /// <summary>
        /// Gets source file path
        /// </summary>
        public string m_strSrcFilePath
        {
            get { return strSrcFilePath; }
            set { strSrcFilePath = value; }
        }

        /// <summary>
        /// Gets destination folder path which user put
        /// </summary>
        public string m_strDestFolderPath
        {
            get { return strDestFolderPath; }
            set { strDestFolderPath = value; }
        }

        /// <summary>
        /// Backed by m_readerId. The parameterised constructors set a fresh GUID, and DeSerialize
        /// replaces it with the stored one. m_ReaderID, the string used in mail IDs, is not updated
        /// by that replacement.
        /// </summary>
        public Guid m_ReaderGuid
        {
            get { return m_readerId; }
            set { m_readerId = value; }
        }

        public MailboxID M_MailBoxId
        {
            get { return m_mailBoxId; }
            set { m_mailBoxId = value; }
        }

        #endregion
        #endregion
        #region CTOR
        /// <summary>
        /// This constructor leaves the paths empty and does not call init. As a result
        /// m_ScannedFolders, m_dTblFolders and m_FolderObj stay null, and no reader GUID or mailbox
        /// ID is created. Folder scans and mail lookups need these, and the exceptions they hit on
        /// null are caught inside those methods.
        /// </summary>
        public EMLReader()
        {
            m_objAllMails = null;
            strSrcFilePath = string.Empty;
            strDestFolderPath = string.Empty;
            m_objQMailObjToWrite = null;
            m_objMailbox = null;
            m_objFolder = null;
            m_uiSuccessMailCnt = 0;
            m_uiSuccessAttachmentCnt = 0;
            m_objQOptimizationEvent = null;
            m_Mode = Mode.ProcessMode; //default
            m_oAttachFilter = null;
            m_iEmlFound = 0;
            m_DestFolderPath = String.Empty;
            m_attachmentDTObj = null;
            m_bCreateMsg = false;
            m_objLogger = null;
            m_strEMLFolderPathForEML = String.Empty;
            m_ReaderID = String.Empty;
            m_FolderId_DTMailId_MailPath = new Dictionary<string, DataTable>();
            
            {
                m_objLogger = new ExceptionLogger(CLASS_NAME);
            }
        }

        /// <summary>
        /// Builds a reader over one EML folder. The folder comes from m_strDeserialiseFilePath and
        /// the destination from m_strDestinationPath of the params.
        /// </summary>
        public EMLReader(DeSerialiseParams p_objDeSerialiseParams, String p_strkey)
        {
            #region constructorOverload1(Multi-IT2)

            this.m_objAllMails = null;
            this.strSrcFilePath = string.Empty;
            this.strDestFolderPath = string.Empty;
            this.m_objQMailObjToWrite = null;
            this.m_objMailbox = null;
            this.m_objFolder = null;
            this.m_uiSuccessMailCnt = 0;
            this.m_uiSuccessAttachmentCnt = 0;
            this.m_objQOptimizationEvent = null;
            this.m_Mode = Mode.ProcessMode; //default
            this.m_oAttachFilter = null;
            this.m_iEmlFound = 0;
            this.m_DestFolderPath = String.Empty;
            this.m_attachmentDTObj = null;
            this.m_bCreateMsg = false;
            this.m_objLogger = null;
            this.m_strEMLFolderPathForEML = String.Empty;
            this.m_ReaderID = String.Empty; 
            this.m_FolderId_DTMailId_MailPath = new Dictionary<string, DataTable>();
            {

                m_objLogger = new ExceptionLogger(CLASS_NAME);

                this.m_strEMLFolderPathForEML = p_objDeSerialiseParams.m_strDeserialiseFilePath;
                // A new GUID for each instance. Its string form is passed as both arguments of the
                // MailboxID.
                this.m_ReaderGuid = System.Guid.NewGuid();
                this.m_ReaderID = m_ReaderGuid.ToString();

                #region mailbboxid
                this.m_mailBoxId = new MailboxID(m_ReaderID, m_ReaderID);
                #endregion

                // TempMailPath is assigned on MessageClass itself rather than on this instance.
                // The last reader constructed therefore decides where getMailObj copies EML files
                // and where setMailProperty saves attachments.
                MessageClass.TempMailPath = p_objDeSerialiseParams.m_strDestinationPath;

                init();
            }
            #endregion
        }

        /// <summary>
        /// Same setup as the previous constructor but from explicit paths. p_strDestFolderPath
        /// serves both as m_DestFolderPath for the SetMailProperty overloads and as the shared temp
        /// path.
        /// </summary>
        public EMLReader(String p_strFolderPathForMSG, String p_strDestFolderPath, String p_strParentReaderGuid)
        {
            this.m_objAllMails = null;
            this.strSrcFilePath = string.Empty;
            this.strDestFolderPath = string.Empty;
            this.m_objQMailObjToWrite = null;
            this.m_objMailbox = null;
            this.m_objFolder = null;
            this.m_uiSuccessMailCnt = 0;
            this.m_uiSuccessAttachmentCnt = 0;
            this.m_objQOptimizationEvent = null;
            this.m_Mode = Mode.ProcessMode; //default
            this.m_oAttachFilter = null;
            this.m_iEmlFound = 0;
            this.m_DestFolderPath = String.Empty;
            this.m_attachmentDTObj = null;
            this.m_bCreateMsg = false;
            this.m_objLogger = null;
            this.m_strEMLFolderPathForEML = String.Empty;
            this.m_ReaderID = String.Empty;
            this.m_FolderId_DTMailId_MailPath = new Dictionary<string, DataTable>();
            {
                m_objLogger = new ExceptionLogger(CLASS_NAME);
                this.m_strEMLFolderPathForEML = p_strFolderPathForMSG;
                this.m_DestFolderPath = p_strDestFolderPath;
                this.m_ReaderGuid = System.Guid.NewGuid();
                this.m_ReaderID = m_ReaderGuid.ToString();
                this.m_mailBoxId = new MailboxID(m_ReaderID, m_ReaderID);
                MessageClass.TempMailPath = p_strDestFolderPath;
                init();
            }
        }


        /// <summary>
        /// Creates the folder table with its one Folder ID column, the empty folder list and the
        /// scanned-folder map. The two parameterised constructors call it last, after IDs and paths
        /// are set.
        /// </summary>
        private void init()
        {
            m_dTblFolders = new DataTable();

            if (!m_dTblFolders.Columns.Contains(FOLDERIDPROPERTY))
                m_dTblFolders.Columns.Add(FOLDERIDPROPERTY, typeof(System.String));

            m_FolderObj = new ArrayList();
            m_ScannedFolders = new Dictionary<string, string>();
        }
        #endregion

        /// <summary>
        /// Clears the stop request so a later folder scan or DeSerialize runs again.
        /// </summary>
        public void Reset()
        {
            m_bStopProcess = false;
        }

        public bool Scan(ScanParams p_objScanParams)
        {
            throw new NotImplementedException("Not implemented Exception.");
        }
        

        private Guid m_readerId;

        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        /// <summary>
        /// Sets the stop flag directly, so it can both request and withdraw a stop. StopProcess and
        /// Reset each move the flag one way only.
        /// </summary>
        public void SetProcessFlag(bool p_bStopProcess)
        {
            m_bStopProcess = p_bStopProcess;
        }

        /// <summary>
        /// To Stop th e process
        /// </summary>
        /// <returns></returns>
        public bool StopProcess()
        {
            try
            {
                // Returns false when a stop was already pending and true when this call requests
                // it, so callers can tell whether theirs was the first request.
                if (m_bStopProcess == true)
                    return false;
                else
                {
                    m_bStopProcess = true;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// To Process the mail from eml folder
        /// </summary>
        /// <param name="p_objMailId"></param>
        /// <param name="p_oGetParam"></param>
        /// <returns></returns>
        private TORTEZA.SysMessagingItems.Mail ProcessMail(TORTEZA.SysMessagingItems.MailID p_objMailId, GetParams p_oGetParam)
        {
            // p_oGetParam is not consulted here; filtering is done afterwards in
            // GetMail(GetParams, MailID).
            TORTEZA.SysMessagingItems.Mail mailObject = null;
            try
            {

                String folderPath = "";
                                
                  // The file path is the folder path registered by an earlier scan joined with the
                  // mail ID, which getMailObj sets to the EML file name. An unscanned folder
                  // throws here, and the empty catch turns that, or any read failure, into a null
                  // result. Passing false keeps a lookup from raising eGetMail.
                  if(m_ScannedFolders.TryGetValue(p_objMailId.m_objFolderID.m_strFolderID,out folderPath))
                  {
                    //Folder found in the dictionary
                    mailObject = getMailObj(Path.Combine(folderPath, p_objMailId.m_strMailID), p_objMailId.m_objFolderID.m_strFolderID, false);
                  }
                  else
                  {
                      throw new Exception("Folder id not found.");
                  }
            }
            catch (Exception)
            {
            }
            return mailObject;
        }

        /// <summary>
        /// Unfiltered lookup with the same scan-first requirement as ProcessMail.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            return ProcessMail(p_objMailId, null);
        }


        public TORTEZA.SysMessagingItems.Attachment GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_objAttachmentId)
        {
            TORTEZA.SysMessagingItems.Mail mailObject = null;
            TORTEZA.SysMessagingItems.Attachment attachmentObject = null;
            try
            {
                {
                    String folderPath = "";
                    // The whole EML file is reread on every call, using the item's generic ID as
                    // the file name inside the folder registered by the scan.
                    if (m_ScannedFolders.TryGetValue(p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, out folderPath))
                    {
                        mailObject = getMailObj(Path.Combine(folderPath, p_objAttachmentId.m_objItemID.m_strGenericID), p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, false);
                    }
                    else
                    {
                        throw new Exception("Folder id not found.");
                    }

                    // The attachment ID is its position in the Attachments list, numbered as
                    // setMailPropertyByChilkatMail numbers it: normal attachments first, then
                    // related items, then attached messages. For a mail with two attachments, one
                    // related item and one attached message, ID "2" picks the related item. An ID
                    // that is not numeric, lies outside Int16 or runs past the list end throws and
                    // is logged, and the method returns null.
                    int i = Int16.Parse(p_objAttachmentId.m_strAttachmentID);
                    attachmentObject = (Attachment)((mailObject.Attachments as System.Collections.ArrayList)[i]);
                }
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "GetAttachment", oEx.Message);
                m_objLogger.LogError(CLASS_NAME, "GetAttachment", oEx.StackTrace);
            }
            finally
            {
                mailObject = null;
            }
            return attachmentObject;
        }


        public uint GetMailList(TORTEZA.SysMessagingItems.MailID[] p_objMailIds)
        {
            throw new NotImplementedException("Method not implemented");
        }


        #region
        private void processFolderParams(GetParams p_oGetParams, FolderID p_objFolderId )
        {
            throw new NotImplementedException("Method not implemented");
        }

        public uint GetFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderId)
        {
            // queue work item callback
            try
            {
                // Runs GetFolderItem on a thread-pool thread and returns 0 at once. Mails and the
                // folder count arrive later through eGetMail and eFolderItemsCompletion, raised on
                // that worker thread. Handlers must be attached before this call and must cope
                // with being called off the caller's thread.
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetFolderItem),p_objFolderId);
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", "Error while starting the tread due to :- " + oEx.Message);
                m_objLogger.LogError("", "", oEx.StackTrace);
            }
            return 0;
        }

        public void GetFolderItem(Object p_objFolderID)
        {
            // This cast sits outside the try block, so a state object that is not a FolderID
            // throws on the worker thread instead of being logged.
            FolderID objFolderID = (FolderID) p_objFolderID;
            Folder objFolder = null;
            TORTEZA.SysMessagingItems.Mail objMail = null;

           
            // A pending one-shot stop in m_StopFlag is cleared here, and the scan still runs.
            if (this.m_StopFlag)
            {
                this.m_StopFlag = false;
            }
            uint uiFoundMails = 0;


            try
            {
                
                // Only MessageId folder IDs carry a directory path. Any other FolderID is passed
                // over without reading files or raising the completion event.
                if(objFolderID is MessageId)
                {
                    MessageId msgId = objFolderID as MessageId;

                    /*Check if we have come to process this folder before*/

                    lock (m_ScannedFolders)
                    {
                        // Registers the folder so later GetMail and GetAttachment calls can find
                        // its files. The lock keeps two worker threads from adding the same ID at
                        // once, which would make Add throw. An ID already present keeps its first
                        // path.
                        if (!m_ScannedFolders.ContainsKey(objFolderID.m_strFolderID))
                        {
                            //Not found
                            m_ScannedFolders.Add(objFolderID.m_strFolderID,msgId.m_strFolderPath);
                        }
                    }

                    string p_folderPath  = msgId.m_strFolderPath;
                     // A missing directory ends the scan with no mails and no completion event.
                     if (Directory.Exists(p_folderPath))
                     {
                        // Only the top level of the folder is listed. On Windows the three-letter
                        // *.eml pattern also matches longer extensions beginning with eml, such as
                        // .emlx.
                        string[] eml_names = Directory.GetFiles(p_folderPath, "*.eml");
                        // The reported count is the number of files listed, not the number parsed.
                        // With ten files and a stop requested after three are read,
                        // eFolderItemsCompletion still reports ten.
                        uiFoundMails = (uint) eml_names.Length;

                        for (int loop = 0; loop < eml_names.Length; loop++)
                        {
                            try
                            {
                                // The flag is checked before each file, so a stop takes effect
                                // between files, not within one.
                                if (m_bStopProcess)
                                    break;
                                // getMailObj raises eGetMail itself; objMail is kept here only for
                                // the finally block.
                                objMail = getMailObj(eml_names[loop], objFolderID.m_strFolderID);
                                //mail found action invoked in getMailObj() function
                            }
                            catch (Exception oEx)
                            {
                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems=> Foreach", oEx.Message);
                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", oEx.StackTrace);
                            }
                        }
                        // Raised after the loop even when it broke early for a stop, so consumers
                        // also see completion for a partial scan.
                        if (null != eFolderItemsCompletion)
                        {
                            ClsFolderCompletion oFldrCompletion = new ClsFolderCompletion();
                            oFldrCompletion.m_objFolderID = (FolderID)objFolderID;
                            oFldrCompletion.m_uiFolderItemsCnt = (uint)uiFoundMails;
                            eFolderItemsCompletion(oFldrCompletion);
                        }
                     }
                }
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", oEx.Message);
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", oEx.StackTrace);
            }
            finally
            {
                if (objFolder != null)
                    objFolder = null;
                if (objMail != null)
                    objMail = null;
            }
        }


        public void getMailObj(object objParam)
        {
            try
            {
                // Expects a string array of {file path, folder ID}, a shape a WaitCallback can
                // carry. A wrong type or a shorter array throws and is logged, and the mail is not
                // returned to anyone.
                string[] parameters = (string[])objParam;
                string p_strMsgFilePath = parameters[0] ;
                string p_folderId = parameters[1];
                
                //This function will also trigger mail found event
                getMailObj(p_strMsgFilePath, p_folderId);
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.Message);
            }
        }


        public TORTEZA.SysMessagingItems.Mail getMailObj(string p_strMsgFilePath, string p_folderId)
        {
            try
            {
                // Always asks for the eGetMail event. The three-argument overload catches its own
                // read and parse errors.
                return getMailObj(p_strMsgFilePath, p_folderId, true); 
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.Message);
            }
            return null;
        }


        public TORTEZA.SysMessagingItems.Mail getMailObj(string p_strMsgFilePath, string p_folderId, bool p_raiseMailFound)
        {
            
            TORTEZA.SysMessagingItems.Mail objMail = null;
            Chilkat.Email chMessage = null;
            
            try
            {
                // The whole file is read into memory and decoded as UTF-8 before Chilkat parses
                // it. Bytes that are not valid UTF-8 become replacement characters in the text
                // passed to SetFromMimeText.
                byte[] emlBytes = File.ReadAllBytes(p_strMsgFilePath);

                if (emlBytes != null)
                {
                    String strMime = System.Text.Encoding.UTF8.GetString(emlBytes);

                    chMessage = new Chilkat.Email();
                    objMail = new TORTEZA.SysMessagingItems.Mail();

                    // m_strFolderPath carries the folder ID here, not a directory.
                    // setMailPropertyByChilkatMail reads it back as the folder part of the new
                    // MailID.
                    objMail.m_strFolderPath = p_folderId;
                    objMail.m_objMailID = new MailID();
                    // The mail ID is the bare file name, which ProcessMail later joins to the
                    // registered folder path to reread the file.
                    objMail.m_objMailID.m_strMailID = Path.GetFileName(p_strMsgFilePath);

                    // If Chilkat cannot parse the text, objMail keeps only these IDs and is still
                    // sized, copied and returned. On success the ref call replaces objMail with a
                    // new Mail, so values set above reach it only through the MailID built from
                    // them.
                    if (chMessage.SetFromMimeText(strMime))
                    {
                        setMailPropertyByChilkatMail(ref objMail, chMessage);
                    }
                }

            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.Message);
                m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.StackTrace);
            }
            finally
            {
                chMessage = null;
            }


            if (objMail != null)
            {
                FileInfo objFInfo = null;
                #region Reading File Size
                try
                {
                    objFInfo = new FileInfo(p_strMsgFilePath);
                    // Size is the on-disk length cast to int without a check, so it holds the true
                    // value only up to int.MaxValue bytes.
                    objMail.Size = (int)objFInfo.Length;
                }
                catch(Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.Message);
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.StackTrace);
                }
                finally
                {
                    objFInfo = null;
                }
#endregion
                
                #region Copy EML file in Temp location
                try
                {
                    if (!Directory.Exists(MessageClass.TempMailPath))
                        Directory.CreateDirectory(MessageClass.TempMailPath);
                    // Each call writes a new GUID-named copy, so repeated lookups of one mail
                    // leave one copy per call under TempMailPath. GetMail in MappingMode deletes
                    // its copy.
                    objMail.m_strEMLFilePath = MessageClass.TempMailPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                    
                    try
                    {
                        File.Copy(p_strMsgFilePath, objMail.m_strEMLFilePath);
                    }
                    catch (Exception)
                    {
                        // If the byte copy fails, MailManipulator writes the EML from the parsed
                        // Mail instead. A failure there is logged by the outer catch, and
                        // m_strEMLFilePath still names the path that was attempted.
                        MailManipulator msgToEml = new MailManipulator();
                        msgToEml.convertEmailItemToEml(ref objMail, objMail.m_strEMLFilePath, MessageClass.TempMailPath);
                    }
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.Message);
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.StackTrace);
                }
                finally
                {
                    objFInfo = null;
                }
                #endregion
            }
           
            // The event fires whenever a handler is attached and the flag is true, including when
            // objMail is null because the file could not be read.
            if (this.eGetMail != null && p_raiseMailFound)
            {
                eGetMail(objMail);
            }

            return objMail;
        }

        #region setMailPropertyByAsp
        /// <summary>
        /// Aspose-based mapper from a MapiMessage to a new Mail that replaces the caller's
        /// reference; the caller's Mail supplies only the folder path and mail ID. Each attachment
        /// is saved under TempMailPath with its own file name and sized from the saved file. One
        /// that fails is logged and skipped without using up an index, so IDs stay equal to list
        /// positions.
        /// </summary>
        private void setMailProperty(ref TORTEZA.SysMessagingItems.Mail p_MailObj, MapiMessage p_asposeMailObj)
        {
            TORTEZA.SysMessagingItems.Mail objtemp = null;
                try
                {
                    if (null == objtemp)
                    {
                        objtemp = new TORTEZA.SysMessagingItems.Mail();
                    }

                    objtemp.m_objMailID = new MailID(m_ReaderID, m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, p_MailObj.m_objMailID.m_strMailID);
                    objtemp.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_Note;

                    objtemp.Subject = p_asposeMailObj.Subject;

                    objtemp.ConversationTopic = p_asposeMailObj.ConversationTopic;

                    // Both times are converted to local time here. The Chilkat mappers instead use
                    // LocalDate for sent, received and creation times alike.
                    objtemp.SentOn = p_asposeMailObj.ClientSubmitTime.ToLocalTime();
                    objtemp.ReceivedDateTime = p_asposeMailObj.DeliveryTime.ToLocalTime();
                    objtemp.HTMLBody = p_asposeMailObj.BodyHtml;
                    objtemp.RTFBody = p_asposeMailObj.BodyRtf;
                    objtemp.Body = p_asposeMailObj.Body;
                    objtemp.BodyFormat = Convert.ToInt32(p_asposeMailObj.BodyType);
                    objtemp.To = p_asposeMailObj.DisplayTo;
                    objtemp.CC = p_asposeMailObj.DisplayCc;
                    objtemp.BCC = p_asposeMailObj.DisplayBcc;
                    objtemp.SenderEmailAddress = p_asposeMailObj.SenderEmailAddress;
                    objtemp.SenderName = p_asposeMailObj.SenderName;
                    objtemp.SenderEmailType = p_asposeMailObj.SenderAddressType;
                    objtemp.AttachmentCount = p_asposeMailObj.Attachments.Count;

                    #region attachment(Aspose.Message.20000614..Method4
                    if (null != p_asposeMailObj.Attachments)
                    {
                        int attachmentIndex = 0;
                        objtemp.Attachments = new ArrayList();
                        foreach (MapiAttachment curAspAttachment in p_asposeMailObj.Attachments)
                        {
                            try
                            {
                                Attachment objAttachmentTemp = new Attachment();
                                objAttachmentTemp.FileName = curAspAttachment.FileName;
                                objAttachmentTemp.DisplayName = curAspAttachment.DisplayName;
                                objAttachmentTemp.AsArray = curAspAttachment.BinaryData;

                                objAttachmentTemp.FileNameLong = curAspAttachment.LongFileName;
                                // Extension falls back from the attachment's own Extension to that
                                // of FileName, then to that of LongFileName. With Extension and
                                // FileName empty and LongFileName "report.pdf", the result is
                                // ".pdf". If all three are empty, Extension is left unset.
                                if (String.IsNullOrEmpty(curAspAttachment.Extension))
                                {
                                    if (String.IsNullOrEmpty(curAspAttachment.FileName))
                                    {
                                        if (!String.IsNullOrEmpty(curAspAttachment.LongFileName))
                                            objAttachmentTemp.Extension = Path.GetExtension(curAspAttachment.LongFileName);
                                    }
                                    else
                                        objAttachmentTemp.Extension = Path.GetExtension(curAspAttachment.FileName);
                                }
                                else
                                    objAttachmentTemp.Extension = curAspAttachment.Extension;

                                objAttachmentTemp.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, objtemp.m_objMail_ID.m_strMailID, attachmentIndex.ToString());
                                // Path.GetFileName keeps only the name part, so the file lands
                                // directly in TempMailPath. An attachment with no FileName makes
                                // Path.Combine throw, and the catch below skips it.
                                objAttachmentTemp.Attachment_Path = Path.Combine(MessageClass.TempMailPath, Path.GetFileName(curAspAttachment.FileName));
                                curAspAttachment.Save(objAttachmentTemp.Attachment_Path);
                                // Inline status depends on the message body type. An unexpected
                                // body type throws inside IsInlineAttachment, and the catch below
                                // drops that attachment.
                                if (IsInlineAttachment(curAspAttachment, p_asposeMailObj.BodyType))
                                {
                                    objAttachmentTemp.Hidden = true;
                                    objAttachmentTemp.ContentID = curAspAttachment.GetPropertyString(923926559L);
                                }
                                
                                FileInfo oFileInfo = new FileInfo(objAttachmentTemp.Attachment_Path);
                                // FileSize is read back from the saved file, so it reflects what
                                // Save wrote.
                                objAttachmentTemp.FileSize = (int)oFileInfo.Length;

                                objtemp.Attachments.Add(objAttachmentTemp);
                                attachmentIndex++;
                            }
                            catch (Exception oEx)
                            {
                                m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.Message);
                                m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.StackTrace);
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.Message);
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", oEx.StackTrace);
                }
                // Assigned outside the try, so after a failure the caller receives the partly
                // filled Mail in place of its original object.
                p_MailObj = objtemp;
        }

        /// <summary>
        /// Decides from MAPI properties whether an attachment belongs inside the body. Plain-text
        /// bodies return false. RTF bodies count only attachments whose attach method property
        /// equals 6. HTML bodies use the flag and string tests below, and any other body type
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private bool IsInlineAttachment(MapiAttachment att, BodyContentType messageBodyType)
        {
            switch (messageBodyType)
            {
                case BodyContentType.PlainText:
                    return false;
                case BodyContentType.Html:
                    // When the flags property is present, a value with bit 4 or bit 1 set also
                    // needs a content ID (either tag variant) or one of two further properties to
                    // count as inline. For example, flags 5 passes the bit test and flags 2 does
                    // not.
                    if (att.Properties.Contains(924057603L))
                    {
                        long? flags = att.GetPropertyLong(924057603L);
                        if (flags.HasValue && ((flags & 4) == 4 || (flags & 1) == 1))
                        {
                            if (att.Properties.Contains(MapiPropertyTag.PR_ATTACH_CONTENT_ID) || att.Properties.Contains(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                            {
                                return true;
                            }
                            if (att.Properties.Contains(923992094L) || att.Properties.Contains(923992095L))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Reached when the flags property exists but neither bit is set. The
                            // attachment is inline only when one of the two string properties
                            // equals "inline" exactly, so "Inline" does not match. The &&
                            // operators bind before ||, so each property's presence is checked
                            // before its value is compared.
                            if (att.Properties.Contains(924188703L) && att.GetPropertyString(924188703L) == "inline" ||
                               (att.Properties.Contains(924188702L) && att.GetPropertyString(924188702L) == "inline"))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // The same exact "inline" string test, used when the flags property is
                        // missing altogether.
                        if (att.Properties.Contains(924188703L) && att.GetPropertyString(924188703L) == "inline" ||
                               (att.Properties.Contains(924188702L) && att.GetPropertyString(924188702L) == "inline"))
                        {
                            return true;
                        }
                    }
                    // A flagged attachment with neither a content ID nor the two further
                    // properties ends here as not inline, without trying the string test.
                    return false;
                case BodyContentType.Rtf:
                    if (att.Properties.Contains(MapiPropertyTag.PR_ATTACH_METHOD))
                    {
                        long? attachMethod = att.GetPropertyLong(MapiPropertyTag.PR_ATTACH_METHOD);
                        return (attachMethod.HasValue && attachMethod == 6);
                    }
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }
       }
        #endregion

        /// <summary>
        /// Maps a parsed Chilkat email onto a new Mail that replaces the caller's reference; the
        /// caller's Mail supplies the folder path and mail ID. Each field group has its own try, so
        /// one bad header leaves the others set. Attachments are numbered 0, 1, 2 and so on across
        /// normal attachments, related items and attached messages, in that order. Attached
        /// messages are mapped by calling this method again on the nested email.
        /// </summary>
        private void setMailPropertyByChilkatMail(ref TORTEZA.SysMessagingItems.Mail p_MailObj, Chilkat.Email p_chilkatMailObj)
        {
            TORTEZA.SysMessagingItems.Mail objtemp = null;

            try
            {

                objtemp = new TORTEZA.SysMessagingItems.Mail();
                objtemp.m_objIPMClassType = IPMClassType.IPM_Note;
                objtemp.m_objMailID = new MailID(m_ReaderID, m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, p_MailObj.m_objMailID.m_strMailID);

                #region Mail Body

          
                try
                {
                    // Only one body is kept: the HTML body when present, otherwise the plain text.
                    // Body therefore stays unset for a message that has HTML. SetMailProperty and
                    // SetEmbededMsgProperty set both.
                    if (p_chilkatMailObj.HasHtmlBody())
                        objtemp.HTMLBody = p_chilkatMailObj.GetHtmlBody();
                    else if (p_chilkatMailObj.HasPlainTextBody())
                        objtemp.Body = p_chilkatMailObj.GetPlainTextBody();
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while raeding or setting Html or plain body due to :-" + oEx.Message);
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", oEx.StackTrace);
                }


                #endregion

                #region Setting Subject and Conversation Topic

                try
                {
                    // A missing subject is stored as an empty string in both Subject and
                    // ConversationTopic.
                    if (null != p_chilkatMailObj.Subject)
                    {

                        objtemp.Subject = p_chilkatMailObj.Subject;
                        objtemp.ConversationTopic = p_chilkatMailObj.Subject;
                    }
                    else
                    {
                        objtemp.Subject = "";
                        objtemp.ConversationTopic = "";
                    }
                }
                catch (Exception oEx)
                {

                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while Subject and Conversion Topic due to :-" + oEx.Message + Environment.NewLine + oEx.StackTrace);
                }

                #endregion

                #region Setting Sender Email and Name
                try
                {
                    objtemp.SenderEmailAddress = p_chilkatMailObj.From;
                    objtemp.SenderName = p_chilkatMailObj.FromName;

                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting form value due to :- " + oEx.Message + Environment.NewLine + oEx.StackTrace);
                }
                #endregion

                #region SettingTo

                try
                {
                    // Recipients are joined with "; " and the tail is removed. Two addresses a@x
                    // and b@y give "a@x; b@y; ", Trim(' ') gives "a@x; b@y;", and TrimEnd(';')
                    // gives "a@x; b@y". With no recipients, To stays unset rather than empty; CC
                    // and BCC below follow the same rules.
                    if (p_chilkatMailObj.NumTo > 0)
                    {
                        string to = "";
                        for (int i = 0; i < p_chilkatMailObj.NumTo; i++)
                            to += p_chilkatMailObj.GetTo(i) + "; ";
                        to = to.Trim(' ').TrimEnd(';');
                        objtemp.To = to;
                    }
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting To property due to :- " + oEx.Message + Environment.NewLine + oEx.StackTrace);
                }

                #endregion

                #region SettingCC

                try
                {
                    if(p_chilkatMailObj.NumCC > 0)
                    {
                        string cc = "";
                        for(int i=0;i<p_chilkatMailObj.NumCC;i++)
                            cc += p_chilkatMailObj.GetCC(i) + "; ";
                        cc = cc.Trim(' ').TrimEnd(';');
                        objtemp.CC = cc;
                    }
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting the cc value due to:- " + oEx.Message);
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", oEx.StackTrace);
                }

                #endregion

                #region SettingBcc

                try
                {
                    if (p_chilkatMailObj.NumBcc > 0)
                    {
                        string bcc = "";
                        for (int i = 0; i < p_chilkatMailObj.NumBcc; i++)
                            bcc += p_chilkatMailObj.GetBcc(i) + "; ";
                        bcc = bcc.Trim(' ').TrimEnd(';');
                        objtemp.BCC = bcc;
                    }
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting bcc due to :- " + oEx.Message);
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", oEx.StackTrace);
                }
                #endregion

                #region setting Headers

                #region Message-ID

                try
                {
                    // The raw Message-ID header value, stored as Chilkat returns it.
                    objtemp.InternetMessageID = p_chilkatMailObj.GetHeaderField("Message-ID");
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while reading messageId due to " + oEx.Message);
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", oEx.StackTrace);
                }

                #endregion

                #region ReplyTo

                try
                {
                    objtemp.ReplyTo = p_chilkatMailObj.ReplyTo;
                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting ReplyTo property due to :- " + oEx.Message);
                }
                #endregion

                #region Date

                try
                {
                    // One LocalDate value is used for creation, sent and received times, so all
                    // three are equal for mail mapped here.
                    objtemp.CreationTime = p_chilkatMailObj.LocalDate;

                    objtemp.SentOn = p_chilkatMailObj.LocalDate;
                    objtemp.ReceivedDateTime = p_chilkatMailObj.LocalDate;


                }
                catch (Exception oEx)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting date due to :- " + oEx.Message);
                }

                #endregion

                #endregion

                #region Setting Attachments

                // The list is created before the counts are read, so a mail without attachments
                // still gets an empty, non-null Attachments list.
                objtemp.Attachments = new ArrayList();
                int attachmentIndex = 0;
                if (p_chilkatMailObj.NumAttachments > 0)
                {
                    Attachment attTemp = null;

                    for (int loop = 0; loop < p_chilkatMailObj.NumAttachments; loop++)
                    {
                        try
                        {
                            string strFilename = p_chilkatMailObj.GetAttachmentFilename(loop);
                            // Bytes are held in memory in AsArray, and FileSize is their length.
                            // Nothing is written to disk on this path.
                            byte[] barrFile = (byte[])p_chilkatMailObj.GetAttachmentData(loop);



                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = p_chilkatMailObj.GetAttachmentContentID(loop);
                            attTemp.Hidden = false;
                            // The index part is attachmentIndex, which advances only after a
                            // successful Add. A failed attachment therefore leaves no gap, and IDs
                            // keep matching the list positions GetAttachment uses.
                            attTemp.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, objtemp.m_objMail_ID.m_strMailID, attachmentIndex.ToString());
                            attTemp.Attachment_ID.m_objItemType = IPMClassType.IPM_Note;
                            objtemp.Attachments.Add(attTemp);
                            attachmentIndex++;
                        }
                        catch (Exception oEx)
                        {
                            m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", " Error while reading normal attachment due to :- " + oEx.Message);
                        }
                    }
                }

               

                if (p_chilkatMailObj.NumRelatedItems > 0)
                {
                    Attachment attTemp = null;

                    for (int loop = 0; loop < p_chilkatMailObj.NumRelatedItems; loop++)
                    {
                        try
                        {
                            string strFilename = p_chilkatMailObj.GetRelatedFilename(loop);
                            byte[] barrFile = (byte[])p_chilkatMailObj.GetRelatedData(loop);

                           
                            
                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = p_chilkatMailObj.GetRelatedContentID(loop);
                            // Related items, the parts of a multipart/related body, are marked
                            // Hidden to set them apart from the visible attachments of the first
                            // loop.
                            attTemp.Hidden = true;
                            attTemp.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, objtemp.m_objMail_ID.m_strMailID, attachmentIndex.ToString());
                            attTemp.Attachment_ID.m_objItemType = IPMClassType.IPM_Note;
                            objtemp.Attachments.Add(attTemp);
                            attachmentIndex++;
                        }
                        catch (Exception oEx)
                        {
                            m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", " Error while reading Inline attachment due to :- " + oEx.Message);
                        }
                    }
                }


                if (p_chilkatMailObj.NumAttachedMessages > 0)
                {
                    Chilkat.Email temp = null;
                    Mail objEmb = null;
                    Attachment attTemp = null;
                    for (int loop = 0; loop < p_chilkatMailObj.NumAttachedMessages; loop++)
                    {
                        try
                        {
                            // Each attached message becomes an embedded Mail mapped by this same
                            // method. Its own attachments therefore get IDs numbered from 0 again
                            // within that embedded Mail.
                            temp = p_chilkatMailObj.GetAttachedMessage(loop);
                            if (null != temp)
                            {
                                objEmb = new Mail();
                                objEmb.m_objIPMClassType = IPMClassType.IPM_Note;
                                objEmb.m_objMailID = new MailID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, objtemp.m_objMail_ID.m_strMailID);
                                this.setMailPropertyByChilkatMail(ref objEmb, temp);
                                attTemp = new Attachment();
                                attTemp.EmbeddedMessage = objEmb;
                                attTemp.IsEmbeded = true;
                                attTemp.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, objtemp.m_objMail_ID.m_strMailID, attachmentIndex.ToString());
                                attTemp.Attachment_ID.m_objItemType = IPMClassType.IPM_Note;
                                objtemp.Attachments.Add(attTemp);
                                attachmentIndex++;
                            }
                        }
                        catch (Exception oEx)
                        {
                            m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", " Error while reading Embeded attachment due to :- " + oEx.Message);
                        }
                    }
                }


                #endregion
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", oEx);
            }

                p_MailObj = objtemp;
        }


        /// <summary>
        /// Looks a folder up by ID in m_dTblFolders and hands back the entry at the same index of
        /// m_FolderObj. It returns false when no row matches, and errors are logged and also give
        /// false.
        /// </summary>
        public bool GetFolderObject(out Folder p_FolderObj, String p_strFolderID)
        {
            p_FolderObj = null;
            try
            {
                if (null != m_dTblFolders && m_dTblFolders.Rows.Count > 0)
                {
                    if (m_dTblFolders.Rows.Contains(p_strFolderID))
                    {
                        for (int iCount = 0; iCount < m_dTblFolders.Rows.Count; iCount++)
                        {
                            // DBNull cells are skipped before the string cast, which would
                            // otherwise throw.
                            if ((m_dTblFolders.Rows[iCount][FOLDERIDPROPERTY] != DBNull.Value) && ((string)(m_dTblFolders.Rows[iCount][FOLDERIDPROPERTY]) == p_strFolderID))
                            {
                                p_FolderObj = (Folder)m_FolderObj[iCount];
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    DataRow dtrFolder = m_dTblFolders.NewRow();
                    m_dTblFolders.Rows.Add(dtrFolder);
                }
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "GetFolderObject", oEx.Message);
                m_objLogger.LogError(CLASS_NAME, "GetFolderObject", oEx.StackTrace);
            }
            return false;
        }
        #region SetMailProperty
        /// <summary>
        /// On-demand counterpart of the three-argument SetMailProperty. It loads one EML file,
        /// fills the Mail passed in while keeping its MailID, and recovers each attachment's ID
        /// from the rows the scan wrote to m_attachmentDTObj. If LoadEml fails, objTempMail stays
        /// null and the caller's reference is set to null.
        /// </summary>
        private void SetMailProperty(ref TORTEZA.SysMessagingItems.Mail p_objMail, String p_strMailPath)
        {
            Mail objTempMail = null;
            String strDestEmlFilePath = "";
            Chilkat.Email chMessage = null;

            try
            {

                chMessage = new Chilkat.Email();

                bool success = chMessage.LoadEml(p_strMailPath);
                if (success)
                {
                    objTempMail = p_objMail;
                    objTempMail.m_objIPMClassType = IPMClassType.IPM_Note;

                    // A fresh destination name is chosen on every call, but no copy is made here,
                    // so m_strEMLFilePath names a file this method does not create.
                    strDestEmlFilePath = m_DestFolderPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                    objTempMail.m_strEMLFilePath = strDestEmlFilePath;

                    objTempMail.Size = chMessage.Size;

                    // Both bodies are kept when present. ConversationTopic and ReplyTo are not set
                    // on this path.
                    if (chMessage.HasHtmlBody())
                        objTempMail.HTMLBody = chMessage.GetHtmlBody();
                    if (chMessage.HasPlainTextBody())
                        objTempMail.Body = chMessage.GetPlainTextBody();

                    if (null != chMessage.Subject)
                        objTempMail.Subject = chMessage.Subject;
                    else
                        objTempMail.Subject = "";

                    objTempMail.SenderEmailAddress = chMessage.From;
                    objTempMail.SenderName = chMessage.FromName;

                    #region SettingTo

                    // Recipients are joined with a bare ";", as in "a@x;b@y", whereas the other
                    // mappers use "; ". The same mail can therefore format To, CC and BCC
                    // differently depending on which path read it.
                    if (chMessage.NumTo > 0)
                    {
                        string to = "";
                        for (int i = 0; i < chMessage.NumTo; i++)
                            to += chMessage.GetTo(i) + ";";
                        to = to.TrimEnd(';');
                        objTempMail.To = to;
                    }
                    if(chMessage.NumCC > 0)
                    {
                        string cc = "";
                        for(int i=0;i<chMessage.NumCC;i++)
                            cc += chMessage.GetCC(i) + ";";
                        cc = cc.TrimEnd(';');
                        objTempMail.CC = cc;
                    }

                    if(chMessage.NumBcc > 0)
                    {
                        string bcc = "";
                        for(int i=0;i<chMessage.NumBcc;i++)
                            bcc += chMessage.GetBcc(i) + ";";
                        bcc = bcc.TrimEnd(';');
                        objTempMail.BCC = bcc;
                    }

                    #endregion

                    #region Setting Headers

                    objTempMail.CreationTime = chMessage.LocalDate;
                    objTempMail.SentOn = chMessage.LocalDate;
                    objTempMail.ReceivedDateTime = chMessage.LocalDate; 
                    #endregion

                    #region Setting attachments

                    objTempMail.Attachments = new ArrayList();
                    
                    if (chMessage.NumAttachments > 0)
                    {
                        Attachment attTemp = null;
                        AttachmentID attachmentID = null;

                        // The two loops below have no try of their own. One failing attachment
                        // ends the whole mapping in the outer catch, and the caller keeps its Mail
                        // object, partly filled in place.
                        for (int loop = 0; loop < chMessage.NumAttachments; loop++)
                        {
                            string strFilename = chMessage.GetAttachmentFilename(loop);
                             
                            byte[] barrFile = (byte[])chMessage.GetAttachmentData(loop);

                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = chMessage.GetAttachmentContentID(loop);
                            attTemp.Hidden = false;
                            attachmentID = new AttachmentID();
                            // Finds the ID issued at scan time by mail ID, kind and position. The
                            // second normal attachment of mail "abc" selects MailId = 'abc' AND
                            // AttachmentType ='NORMAL' AND Index1=1. Without a matching row, the
                            // attachment ID stays unset.
                            DataRow[] drTemp = m_attachmentDTObj.Select("MailId = '" + objTempMail.m_objMailID.m_strMailID + "' AND AttachmentType ='" + AttachmentType.NORMAL.ToString() + "' AND Index1=" + loop);
                            if (drTemp.Length > 0)
                                attachmentID.m_strAttachmentID = (string)drTemp[0][1];
                            attachmentID.m_objItemType = IPMClassType.IPM_Note;
                            attachmentID.m_objItemID = objTempMail.m_objMailID;
                            attTemp.Attachment_ID = attachmentID;
                            objTempMail.Attachments.Add(attTemp);
                        }
                    }

                    if (chMessage.NumRelatedItems > 0)
                    {
                        Attachment attTemp = null;
                        AttachmentID attachmentID = null;

                        for (int loop = 0; loop < chMessage.NumRelatedItems; loop++)
                        {
                            string strFilename = chMessage.GetRelatedFilename(loop);

                            byte[] barrFile = (byte[])chMessage.GetRelatedData(loop);

                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = chMessage.GetRelatedContentID(loop);
                            attTemp.Hidden = true;
                            attachmentID = new AttachmentID();
                            DataRow[] drTemp = m_attachmentDTObj.Select("MailId = '" + objTempMail.m_objMailID.m_strMailID + "' AND AttachmentType ='" + AttachmentType.INLINE.ToString() + "' AND Index1=" + loop);
                            if (drTemp.Length > 0)
                                attachmentID.m_strAttachmentID = (string)drTemp[0][1];
                            attachmentID.m_objItemType = IPMClassType.IPM_Note;
                            attachmentID.m_objItemID = objTempMail.m_objMailID;
                            attTemp.Attachment_ID = attachmentID;
                            objTempMail.Attachments.Add(attTemp);
                        }
                    }

                    #region attachedMsg

                    if (chMessage.NumAttachedMessages > 0)
                    {
                        Chilkat.Email objChilkatMail = null;
                        Mail curEmbeddedMail = null;
                        MailID curEmbeddedMailID = null;
                        Attachment objAttachment = null;
                        AttachmentID attachmentID = null;
                        for (int loopCount = 0; loopCount < chMessage.NumAttachedMessages; loopCount++)
                        {
                            try
                            {
                                objChilkatMail = chMessage.GetAttachedMessage(loopCount);
                                if (null != objChilkatMail)
                                {
                                    curEmbeddedMail = new Mail();
                                    curEmbeddedMailID = new MailID();
                                    // Attached messages get a new GUID mail ID on every call, so
                                    // their mail ID differs from the one the scan gave them. Their
                                    // items are looked up by the parent mail ID and loopCount
                                    // instead, and false means rows are only read, not added.
                                    curEmbeddedMailID.m_objFolderID = p_objMail.m_objMailID.m_objFolderID;
                                    curEmbeddedMailID.m_strMailID = Guid.NewGuid().ToString();
                                    curEmbeddedMailID.m_strGenericID = curEmbeddedMailID.m_strMailID;
                                    curEmbeddedMail.m_objMailID = curEmbeddedMailID;
                                    SetEmbededMsgProperty(ref curEmbeddedMail, objChilkatMail, objTempMail.m_objMailID.m_strMailID, p_strMailPath, loopCount, false);
                                    objAttachment = new Attachment();
                                    objAttachment.EmbeddedMessage = curEmbeddedMail;
                                    objAttachment.IsEmbeded = true;
                                    attachmentID = new AttachmentID();
                                    DataRow[] drTemp = m_attachmentDTObj.Select("MailId = '" + objTempMail.m_objMailID.m_strMailID + "' AND AttachmentType ='" + AttachmentType.EMBEBED.ToString() + "' AND Index1=" + loopCount);
                                    if (drTemp.Length > 0)
                                        attachmentID.m_strAttachmentID = (string)drTemp[0][1];
                                    attachmentID.m_objItemType = IPMClassType.IPM_Note;
                                    attachmentID.m_objItemID = objTempMail.m_objMailID;
                                    objAttachment.Attachment_ID = attachmentID;
                                    objTempMail.Attachments.Add(objAttachment);
                                }
                            }
                            catch (Exception oEx)
                            {
                                m_objLogger.LogError(CLASS_NAME, "SetMailPropertyOnDemand", oEx);
                            }
                        }

                    }

                    #endregion
                    #endregion
                }
                p_objMail = objTempMail;
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "SetMailPropertyOnDemand", oEx);
            }
        }


        #endregion

        /// <summary>
        /// Fills an attached message's Mail from its Chilkat email. Its attachments and related
        /// items take IDs from m_attachmentDTObj rows keyed by the parent mail ID, the
        /// EMBEBED_NORMAL or EMBEBED_INLINE kind, the message's position among the parent's
        /// attached messages (Index1) and the item's position inside it (Index2). When p_isAddToDT
        /// is true, a row with those keys is added for each item. Attached messages nested inside
        /// this one are not read.
        /// </summary>
        private void SetEmbededMsgProperty(ref Mail p_objMail, Chilkat.Email p_objChilkatMail, String p_strParentmailId, String p_strMailPath, int p_iAttachIndex, bool p_isAddToDT)
        {
            try
            {
                p_objMail.Size = p_objChilkatMail.Size;

                if (p_objChilkatMail.HasHtmlBody())
                    p_objMail.HTMLBody = p_objChilkatMail.GetHtmlBody();
                if (p_objChilkatMail.HasPlainTextBody())
                    p_objMail.Body = p_objChilkatMail.GetPlainTextBody();

                if (null != p_objChilkatMail.Subject)
                {
                    p_objMail.Subject = p_objChilkatMail.Subject;
                    p_objMail.ConversationTopic = p_objChilkatMail.Subject;
                }
                else
                {
                    p_objMail.Subject = "";
                    p_objMail.ConversationTopic = "";
                }

                p_objMail.SenderEmailAddress = p_objChilkatMail.From;
                p_objMail.SenderName = p_objChilkatMail.FromName;

                #region SettingTo

                if (p_objChilkatMail.NumTo > 0)
                {
                    string to = "";
                    for (int i = 0; i < p_objChilkatMail.NumTo; i++)
                        to += p_objChilkatMail.GetTo(i) + "; ";
                    to = to.Trim(' ').TrimEnd(';');
                    p_objMail.To = to;
                }
                if (p_objChilkatMail.NumCC > 0)
                {
                    string cc = "";
                    for (int i = 0; i < p_objChilkatMail.NumCC; i++)
                        cc += p_objChilkatMail.GetCC(i) + "; ";
                    cc = cc.Trim(' ').TrimEnd(';');
                    p_objMail.CC = cc;
                }

                if (p_objChilkatMail.NumBcc > 0)
                {
                    string bcc = "";
                    for (int i = 0; i < p_objChilkatMail.NumBcc; i++)
                        bcc += p_objChilkatMail.GetBcc(i) + "; ";
                    bcc = bcc.Trim(' ').TrimEnd(';');
                    p_objMail.BCC = bcc;
                }

                #endregion

                #region Setting Headers

                p_objMail.ReplyTo = p_objChilkatMail.ReplyTo;

                p_objMail.CreationTime = p_objChilkatMail.LocalDate;
                p_objMail.SentOn = p_objChilkatMail.LocalDate;
                p_objMail.ReceivedDateTime = p_objChilkatMail.LocalDate;

                #endregion

                #region Setting attachments

                p_objMail.Attachments = new ArrayList();

                if (p_objChilkatMail.NumAttachments > 0)
                {
                    Attachment attTemp = null;
                    AttachmentID attachmentID = null;

                    // Each item has its own try here, so one bad attachment is logged and the rest
                    // still load.
                    for (int loop = 0; loop < p_objChilkatMail.NumAttachments; loop++)
                    {
                        try
                        {
                            string strFilename = p_objChilkatMail.GetAttachmentFilename(loop);

                            byte[] barrFile = (byte[])p_objChilkatMail.GetAttachmentData(loop);

                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = p_objChilkatMail.GetAttachmentContentID(loop);
                            attTemp.Hidden = false;
                            attachmentID = new AttachmentID();
                            DataRow[] drTemp = m_attachmentDTObj.Select("MailId = '" + p_strParentmailId + "' AND AttachmentType ='" + AttachmentType.EMBEBED_NORMAL + "' AND Index1="
                                + p_iAttachIndex + "AND Index2 =" + loop);
                            if (drTemp.Length > 0)
                                attachmentID.m_strAttachmentID = (string)drTemp[0][1];
                            attachmentID.m_objItemType = IPMClassType.IPM_Note;
                            attachmentID.m_objItemID = p_objMail.m_objMailID;
                            attTemp.Attachment_ID = attachmentID;
                            p_objMail.Attachments.Add(attTemp);

                           if(p_isAddToDT)
                           { 
                                // Same column layout as the scan rows, with the item's position
                                // inside the attached message in place of -1.
                                DataRow drNew = m_attachmentDTObj.NewRow();
                                drNew[0] = p_strParentmailId;
                                drNew[1] = attTemp.Attachment_ID.m_strAttachmentID;
                                drNew[2] = p_strMailPath;
                                drNew[3] = AttachmentType.EMBEBED_NORMAL.ToString();
                                drNew[4] = p_iAttachIndex;
                                drNew[5] = loop;
                                m_attachmentDTObj.Rows.Add(drNew);
                           }
                        }
                        catch (Exception oEx)
                        {
                            m_objLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", oEx);
                        }
                    }
                }

                if (p_objChilkatMail.NumRelatedItems > 0)
                {
                    Attachment attTemp = null;
                    AttachmentID attachmentID = null;

                    for (int loop = 0; loop < p_objChilkatMail.NumRelatedItems; loop++)
                    {
                        try
                        {
                            string strFilename = p_objChilkatMail.GetRelatedFilename(loop);

                            byte[] barrFile = (byte[])p_objChilkatMail.GetRelatedData(loop);

                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = p_objChilkatMail.GetRelatedContentID(loop);
                            attTemp.Hidden = true;
                            attachmentID = new AttachmentID();
                            DataRow[] drTemp = m_attachmentDTObj.Select("MailId = '" + p_strParentmailId + "' AND AttachmentType ='"+AttachmentType.EMBEBED_INLINE+"' AND Index1="
                                + p_iAttachIndex + "AND Index2 =" + loop);
                            if (drTemp.Length > 0)
                                attachmentID.m_strAttachmentID = (string)drTemp[0][1];
                            attachmentID.m_objItemType = IPMClassType.IPM_Note;
                            attachmentID.m_objItemID = p_objMail.m_objMailID;
                            attTemp.Attachment_ID = attachmentID;
                            p_objMail.Attachments.Add(attTemp);

                            if (p_isAddToDT)
                            {
                                DataRow drNew = m_attachmentDTObj.NewRow();
                                drNew[0] = p_strParentmailId;
                                drNew[1] = attTemp.Attachment_ID.m_strAttachmentID;
                                drNew[2] = p_strMailPath;
                                drNew[3] = AttachmentType.EMBEBED_INLINE.ToString();
                                drNew[4] = p_iAttachIndex;
                                drNew[5] = loop;
                                m_attachmentDTObj.Rows.Add(drNew);
                            }
                        }
                        catch (Exception oEx)
                        {
                            m_objLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", oEx);
                        }
                    }
                }
                #endregion
 
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", oEx);
            }
        }
        #endregion
        #region Sheduled

        #region MailBoxRelated

        /// <summary>
        /// Returns 1 when a mailbox object is held and a handler receives it, otherwise 0. The
        /// constructors leave m_objMailbox null.
        /// </summary>
        public uint GetAllMailBoxes()
        {
            if (null != m_objMailbox)
            {
                if (null != eGetMailbox)
                {
                    eGetMailbox(m_objMailbox);
                    return 1;
                }
            }
            return 0;
        }

        #endregion

        #endregion
        #region Sheduled2
        #region FolderRelated
        /// <summary>
        /// This should be called at time when all Mailbox information are found
        /// </summary>
        /// <param name="p_objMailBoxId"></param>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            // Raises eGetFolder for the held folder when the mailbox ID has both a mailbox and a
            // reader part. It returns 0 on every path, so the result does not show whether the
            // event fired.
            if(null != p_objMailBoxId)
            {
                if (string.IsNullOrEmpty(p_objMailBoxId.m_strMailboxID))
                    return 0;
                else if (string.IsNullOrEmpty(p_objMailBoxId.m_strReaderID))
                    return 0;
                else
                {
                    if (null != m_objFolder)
                    {
                        if (null != eGetFolder)
                            eGetFolder(m_objFolder);
                    }
                }
            }
            return 0;
        }


        #endregion
        #region GeneralRelatedMethods
        public string GetReaderSubType()
        {
            return string.Empty;
        }

        #region Serialisation

        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            // Returns false without reading for an empty path, a pending stop or a missing file.
            if (String.IsNullOrEmpty(p_strDeSerialiseFilePath))
                return false;
            else if (m_bStopProcess == true)
                return false;
            else
            {

                System.IO.Stream stream = null;


                try
                {
                    if (File.Exists(p_strDeSerialiseFilePath) == false)
                    {
                        return false;
                    }

                    m_objAllMails = null;

                    // Opening fails if the file is locked or was removed after the Exists check.
                    // That error, or a stream that does not hold the expected objects, is caught
                    // and returned as false.
                    stream = System.IO.File.Open(p_strDeSerialiseFilePath,
                    System.IO.FileMode.Open);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();


                    // Objects must be read in the order they were written: first the mail
                    // Hashtable, then the reader GUID. A failure on the second read leaves
                    // m_objAllMails already replaced while the method returns false.
                    m_objAllMails = (System.Collections.Hashtable)formatter.Deserialize(stream);
                    m_ReaderGuid = (Guid)formatter.Deserialize(stream);

                    return true;
                }
                catch (System.Exception)
                {
                    return false;
                }
                finally
                {
                    // Runs on every path after the try is entered, including the early return when
                    // the file is missing, where the stream is still null.
                    if (stream != null)
                        stream.Close();
                }
            }
        }

        public bool Serialize(string p_strSerialiseFilePath)
        {
            throw new System.NotImplementedException("Method not implemented");
        }

        private bool DeSerialize(DeSerialiseParams p_objDeSerialiseParams)
        {
            throw new System.NotImplementedException("Method not implemented");
        }
        #endregion
        #endregion
        #region ItemRelatedMethods
        #region Desheduled

        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            throw new NotImplementedException();
        }

        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            throw new NotImplementedException();
        }

        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            throw new NotImplementedException();
        }

        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            throw new NotImplementedException();
        }

        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            throw new NotImplementedException();
        }

        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fetches each requested ID through the filtered GetMail and raises eGetMail for each mail
        /// that comes back. IDs in unscanned folders, or rejected by the filter, produce no event.
        /// A null array throws from the foreach.
        /// </summary>
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            uint cnt = 0;
            foreach (MailID mailID in p_objMailId)
            {
                
                Mail mail = GetMail(p_objGetParams, mailID);
                if(null != mail && null != eGetMail)
                {
                    eGetMail(mail);
                }
            }
            return cnt;
        }

        /// <summary>
        /// Synchronous scan on the caller's thread, with the same folder registration and file
        /// listing as GetFolderItem. It returns the number of .eml files listed, does not check
        /// m_bStopProcess between files and raises no completion event. Mails are reported through
        /// eGetMail as each is read.
        /// </summary>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            Folder objFolder = null;
            Mail objMail = null;
            
            // A pending one-shot stop is consumed here: the flag is cleared and this call returns
            // 0 without scanning, and the next call runs normally.
            if (this.m_StopFlag)
            {
                this.m_StopFlag = false;
                return 0;
            }
            uint uiFoundMails = 0;


            try
            {
                  if(p_objFolderIds is MessageId)
                  { 
                    MessageId msgId = p_objFolderIds as MessageId;

                    lock (m_ScannedFolders)
                    {
                        if (!m_ScannedFolders.ContainsKey(p_objFolderIds.m_strFolderID))
                        {
                            m_ScannedFolders.Add(p_objFolderIds.m_strFolderID, msgId.m_strFolderPath);
                        }
                    }
                  
                    string p_folderPath  = msgId.m_strFolderPath;


                     if (Directory.Exists(p_folderPath))
                     {
                        string[] eml_names = Directory.GetFiles(p_folderPath, "*.eml");
                        uiFoundMails = (uint) eml_names.Length;

                        for (int loop = 0; loop < eml_names.Length; loop++)
                        {
                            try
                            {
                                objMail = getMailObj(eml_names[loop], p_objFolderIds.m_strFolderID);
                            }
                            catch (Exception oEx)
                            {
                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems=> Foreach", oEx.Message);
                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", oEx.StackTrace);
                            }
                        }
                      }
                  }
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", oEx.Message);
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", oEx.StackTrace);
            }
            finally
            {
                if (objFolder != null)
                    objFolder = null;
                if (objMail != null)
                    objMail = null;
            }
            return uiFoundMails;
        }

        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            throw new NotImplementedException();
        }

        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            throw new NotImplementedException();
        }

        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            throw new NotImplementedException();
        }

        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            throw new NotImplementedException();
        }

        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            throw new NotImplementedException();
        }

        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {

            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the mail as ProcessMail does, then applies the object filter from the params.
        /// Without params or a filter, the mail is returned as read.
        /// </summary>
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            SysReader2CommanMethods objReader2CommonMethods = null;
            Mail objMail = ProcessMail(p_objMailId, p_objGetParams);

            if (null != objMail && null != p_objGetParams && null != p_objGetParams.ObjectFilter)
            {
                try
                {
                    // In MappingMode the temporary EML copy made by getMailObj is deleted before
                    // filtering, whatever the filter decides, and m_strEMLFilePath still holds the
                    // deleted path.
                    if (p_objGetParams.EnumMode == Mode.MappingMode)
                    {
                        if (File.Exists(objMail.m_strEMLFilePath))
                            File.Delete(objMail.m_strEMLFilePath);
                    }


                    objReader2CommonMethods = new SysReader2CommanMethods();
                    bool applyFilter = true;
                    // applyFilter clears the flag for a mail the filter excludes, and such mails
                    // come back as null. An exception in this block is swallowed, and the mail is
                    // then returned unfiltered.
                    objReader2CommonMethods.applyFilter(ref applyFilter, p_objGetParams, objMail, MailItemType.None);
                    if (!applyFilter)
                        return null;
                }
                catch (Exception)
                {
                }
            }
            return objMail;
        }

        /// <summary>
        /// Scans one folder, maps each .eml file through the three-argument SetMailProperty and
        /// records its generated mail ID against its path. It raises MailFound for each mail and
        /// then eFolderItemCompletion with the number mapped. Files that fail are skipped silently
        /// and not counted.
        /// </summary>
        private void ScanFolderItems(string p_strFolderPath, FolderID p_objFolderId)
        {
            DataTable dtblMailIdMailPath = null;

            ClsFolderCompletion objClsFldrComp = null;
            uint uiItemCnt = 0;
            try
            {
                dtblMailIdMailPath = new DataTable();

                dtblMailIdMailPath.Columns.Add("MailId", typeof(String));
                dtblMailIdMailPath.Columns.Add("MailPath", typeof(String));

                
                #region Process Emails
                
                // Directory.GetFiles throws for a missing folder; the outer catch swallows it, and
                // no completion event is raised.
                string[] fileNames= System.IO.Directory.GetFiles(p_strFolderPath, "*.eml");
                if(fileNames != null && fileNames.Length > 0)
                {
                    foreach(String strEmlfilename in fileNames)
                    {
                        try
                        {
                            Mail objMail = null;

                            this.SetMailProperty(ref objMail, p_objFolderId, strEmlfilename);
                            if (null != objMail)
                            {
                                DataRow dtrNewComFolderInfo = dtblMailIdMailPath.NewRow();
                                dtrNewComFolderInfo[0] = objMail.m_objMailID.m_strMailID;
                                dtrNewComFolderInfo[1] = strEmlfilename;
                                dtblMailIdMailPath.Rows.Add(dtrNewComFolderInfo);

                                if (null != MailFound)
                                    MailFound(objMail);
                                uiItemCnt++;
                                // uiItemCnt counts this folder only, while m_iEmlFound keeps
                                // growing across every folder this reader scans.
                                m_iEmlFound++;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                #endregion

                // The folder ID is the key, so a second scan of the same ID makes Add throw. The
                // outer catch swallows that, and eFolderItemCompletion is not raised for the
                // repeat scan.
                m_FolderId_DTMailId_MailPath.Add(p_objFolderId.m_strFolderID, dtblMailIdMailPath);

                if (null != eFolderItemCompletion)
                {
                    objClsFldrComp = new ClsFolderCompletion();
                    objClsFldrComp.m_objFolderID = p_objFolderId;
                    objClsFldrComp.m_uiFolderItemsCnt = uiItemCnt;
                    eFolderItemCompletion(objClsFldrComp);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Scan-time mapper: loads one EML file into a new Mail with a GUID mail ID and GUID
        /// attachment IDs. It writes one row per attachment, related item and attached message to
        /// m_attachmentDTObj so the on-demand overload can later give them the same IDs. If LoadEml
        /// fails, the caller gets null. An exception in the unguarded attachment loops skips the
        /// assignment, leaving the caller's reference as passed, which is null from
        /// ScanFolderItems.
        /// </summary>
        private void SetMailProperty(ref TORTEZA.SysMessagingItems.Mail p_objMail, FolderID p_objFolderId, String p_strMailPath)
        {
            TORTEZA.SysMessagingItems.Mail objTempMail = null;
            String strDestEmlFilePath = "";
            Chilkat.Email chMessage = null;

            try
            {

                chMessage = new Chilkat.Email();
                
                bool success  = chMessage.LoadEml(p_strMailPath);
                if (success)
                { 
                    objTempMail = new TORTEZA.SysMessagingItems.Mail();
                    objTempMail.m_objIPMClassType = IPMClassType.IPM_Note;
                    MailID strMailID = new MailID();
                    strMailID.m_objFolderID = p_objFolderId;
                    strMailID.m_strMailID = Guid.NewGuid().ToString();
                    strMailID.m_strGenericID = strMailID.m_strMailID;

                    objTempMail.m_objMailID = strMailID;

                    // The destination is a new GUID name under m_DestFolderPath. The file is
                    // copied there only when m_bCreateMsg is set, and the constructors leave that
                    // flag false.
                    strDestEmlFilePath = m_DestFolderPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                    objTempMail.m_strEMLFilePath = strDestEmlFilePath;
                    if (m_bCreateMsg)
                    {
                        File.Copy(p_strMailPath, strDestEmlFilePath);
                    }

                    objTempMail.Size = chMessage.Size;

                    if (chMessage.HasHtmlBody())
                        objTempMail.HTMLBody = chMessage.GetHtmlBody();
                    if(chMessage.HasPlainTextBody())
                        objTempMail.Body = chMessage.GetPlainTextBody();

                    if (null != chMessage.Subject)
                    {
                        objTempMail.Subject = chMessage.Subject;
                        objTempMail.ConversationTopic = chMessage.Subject;
                    }
                    else
                    {
                        objTempMail.Subject = "";
                        objTempMail.ConversationTopic = "";
                    }

                    objTempMail.SenderEmailAddress = chMessage.From;
                    objTempMail.SenderName = chMessage.FromName;

                    #region SettingTo

                    if (chMessage.NumTo > 0)
                    {
                        string to = "";
                        for (int i = 0; i < chMessage.NumTo; i++)
                            to += chMessage.GetTo(i) + "; ";
                        to = to.Trim(' ').TrimEnd(';');
                        objTempMail.To = to;
                    }
                    if (chMessage.NumCC > 0)
                    {
                        string cc = "";
                        for (int i = 0; i < chMessage.NumCC; i++)
                            cc += chMessage.GetCC(i) + "; ";
                        cc = cc.Trim(' ').TrimEnd(';');
                        objTempMail.CC = cc;
                    }

                    if (chMessage.NumBcc > 0)
                    {
                        string bcc = "";
                        for (int i = 0; i < chMessage.NumBcc; i++)
                            bcc += chMessage.GetBcc(i) + "; ";
                        bcc = bcc.Trim(' ').TrimEnd(';');
                        objTempMail.BCC = bcc;
                    }

                    #endregion

                    #region Setting Headers

                    objTempMail.ReplyTo = chMessage.ReplyTo;

                    objTempMail.CreationTime = chMessage.LocalDate;
                    objTempMail.SentOn = chMessage.LocalDate;
                    objTempMail.ReceivedDateTime = chMessage.LocalDate;

                    #endregion

                    #region Setting attachments

                    objTempMail.Attachments = new ArrayList();
                    
                    if (chMessage.NumAttachments > 0)
                    {
                        Attachment attTemp = null;
                        AttachmentID attachmentID = null;

                        for (int loop = 0; loop < chMessage.NumAttachments; loop++)
                        {
                            string strFilename = chMessage.GetAttachmentFilename(loop);
                             
                            byte[] barrFile = (byte[])chMessage.GetAttachmentData(loop);

                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = chMessage.GetAttachmentContentID(loop);
                            attTemp.Hidden = false;
                            attachmentID = new AttachmentID();
                            attachmentID.m_strAttachmentID = Guid.NewGuid().ToString();
                            attachmentID.m_objItemType = IPMClassType.IPM_Note;
                            attachmentID.m_objItemID = objTempMail.m_objMailID;
                            attTemp.Attachment_ID = attachmentID;
                            objTempMail.Attachments.Add(attTemp);

                            DataRow drNew = m_attachmentDTObj.NewRow();
                            drNew[0] = objTempMail.m_objMailID.m_strMailID;
                            drNew[1] = attTemp.Attachment_ID.m_strAttachmentID;
                            drNew[2] = p_strMailPath;
                            drNew[3] = AttachmentType.NORMAL.ToString();
                            drNew[4] = loop;
                            // -1 marks the absence of an inner position. SetEmbededMsgProperty
                            // fills this column with the item's index inside an attached message
                            // instead.
                            drNew[5] = -1;
                            m_attachmentDTObj.Rows.Add(drNew);

                        }
                    }

                    if (chMessage.NumRelatedItems > 0)
                    {
                        Attachment attTemp = null;
                        AttachmentID attachmentID = null;

                        for (int loop = 0; loop < chMessage.NumRelatedItems; loop++)
                        {
                            string strFilename = chMessage.GetRelatedFilename(loop);

                            byte[] barrFile = (byte[])chMessage.GetRelatedData(loop);

                            attTemp = new Attachment();

                            attTemp.FileName = strFilename;
                            attTemp.Extension = Path.GetExtension(strFilename);
                            attTemp.AsArray = barrFile; //Reading from the file not working
                            attTemp.FileSize = barrFile.Length;
                            attTemp.DisplayName = strFilename;
                            attTemp.ContentID = chMessage.GetRelatedContentID(loop);
                            attTemp.Hidden = true;
                            attachmentID = new AttachmentID();
                            attachmentID.m_strAttachmentID = Guid.NewGuid().ToString();
                            attachmentID.m_objItemType = IPMClassType.IPM_Note;
                            attachmentID.m_objItemID = objTempMail.m_objMailID;
                            attTemp.Attachment_ID = attachmentID;
                            objTempMail.Attachments.Add(attTemp);

                            DataRow drNew = m_attachmentDTObj.NewRow();
                            drNew[0] = objTempMail.m_objMailID.m_strMailID;
                            drNew[1] = attTemp.Attachment_ID.m_strAttachmentID;
                            drNew[2] = p_strMailPath;
                            drNew[3] = AttachmentType.INLINE.ToString();
                            drNew[4] = loop;
                            drNew[5] = -1;
                            m_attachmentDTObj.Rows.Add(drNew);

                        }
                    }
                    
                    #region attachedMsg

                    if (chMessage.NumAttachedMessages > 0)
                    {
                        Chilkat.Email objChilkatMail = null;
                        Mail curEmbeddedMail = null;
                        MailID curEmbeddedMailID = null;
                        Attachment objAttachment = null;
                        AttachmentID attachmentID = null;
                        for (int loopCount = 0; loopCount < chMessage.NumAttachedMessages; loopCount++)
                        {
                            try
                            {
                                objChilkatMail = chMessage.GetAttachedMessage(loopCount);
                                if (null != objChilkatMail)
                                {
                                    curEmbeddedMail = new Mail();
                                    curEmbeddedMailID = new MailID();
                                    curEmbeddedMailID.m_objFolderID = p_objFolderId;
                                    curEmbeddedMailID.m_strMailID = Guid.NewGuid().ToString();
                                    curEmbeddedMailID.m_strGenericID = curEmbeddedMailID.m_strMailID;
                                    curEmbeddedMail.m_objMailID = curEmbeddedMailID;
                                    // true makes SetEmbededMsgProperty add rows for the attached
                                    // message's own items, keyed by this parent mail ID and
                                    // loopCount.
                                    SetEmbededMsgProperty(ref curEmbeddedMail, objChilkatMail, objTempMail.m_objMailID.m_strMailID, p_strMailPath, loopCount,true);
                                    objAttachment = new Attachment();
                                    objAttachment.EmbeddedMessage = curEmbeddedMail;
                                    objAttachment.IsEmbeded = true;
                                    attachmentID = new AttachmentID();
                                    attachmentID.m_strAttachmentID = Guid.NewGuid().ToString();
                                    attachmentID.m_objItemType = IPMClassType.IPM_Note;
                                    attachmentID.m_objItemID = objTempMail.m_objMailID;
                                    objAttachment.Attachment_ID = attachmentID;
                                    objTempMail.Attachments.Add(objAttachment);

                                    DataRow drNew = m_attachmentDTObj.NewRow();
                                    drNew[0] = objTempMail.m_objMailID.m_strMailID;
                                    drNew[1] = objAttachment.Attachment_ID.m_strAttachmentID;
                                    drNew[2] = p_strMailPath;
                                    drNew[3] = AttachmentType.EMBEBED.ToString();
                                    drNew[4] = loopCount;
                                    drNew[5] = -1;
                                    m_attachmentDTObj.Rows.Add(drNew);

                                }
                            }
                            catch (Exception oEx)
                            {
                                m_objLogger.LogError(CLASS_NAME, "SetMailProperty", oEx);
                            }
                        }

                    }

                    #endregion

                    #endregion
                }
                p_objMail = objTempMail;
            }
            catch (Exception oEx)
            {
                m_objLogger.LogError(CLASS_NAME, "SetMailProperty", oEx);
            }
        }

        


        #endregion

        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            throw new NotImplementedException("Method not implemented");
        }
        #endregion
        #endregion
    }
}
