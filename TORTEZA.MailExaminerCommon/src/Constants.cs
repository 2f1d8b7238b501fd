/*
 * Defines the parameter, filter and table-layout types that the scanning, downloading, reading and
 * exporting code passes to each other, plus two small helpers. The internal *Info classes hold
 * table and column names as constants. Each has a static factory that returns an empty DataTable
 * with those columns in a fixed order, all typed string because Columns.Add(name) defaults to
 * string. ScanParams carries a CheckItemType and a GetParams, and GetParams carries a FilterOption
 * and an AttachFilterOptions. DownloadParams extends ScanParams with throttling and date settings.
 * FileProtection encrypts an XML file in place with Rijndael and reads it back, treating text that
 * starts with an XML declaration as already plain.
 */
using System;
using System.Data;
using System.Collections;
using System.Reflection;

using System.ComponentModel;
namespace TORTEZA.MailExaminerCommon
{
    #region class EvidenceListInfo
    /// <summary>
    /// Names of the EvidenceList table and its columns, kept as constants so the DataTable built
    /// below and other code refer to the same strings.
    /// </summary>
    internal class EvidenceListInfo
    {
        #region Fields
        public const string TableName = "EvidenceList";
        public const string CaseID = "CaseID";
        public const string EvidenceID = "EvidenceID";
        public const string EvidenceArchivePath = "EvidenceArchivePath";
        public const string EvidenceListDeleted = "EvidenceListDeleted";
        #endregion

        #region Funtion getTableWithEvidenceListCols()
        /// <summary>
        /// Builds an empty DataTable with four string columns in the order CaseID, EvidenceID,
        /// EvidenceArchivePath, EvidenceListDeleted. The table's own TableName is left unset,
        /// unlike the SourceFiles factory. Because of the catch, the method returns a table instead
        /// of throwing.
        /// </summary>
        public static DataTable getTableWithEvidenceListCols()
        {
            DataTable m_dtOutput = new DataTable();

            try
            {
                // Create Column headers for EvidenceList table
                m_dtOutput.Columns.Add(EvidenceListInfo.CaseID);
                m_dtOutput.Columns.Add(EvidenceListInfo.EvidenceID);
                m_dtOutput.Columns.Add(EvidenceListInfo.EvidenceArchivePath);
                m_dtOutput.Columns.Add(EvidenceListInfo.EvidenceListDeleted);
            }
            catch
            {
            }

            // Return table back to the calling routine
            return m_dtOutput;
        }
        #endregion

        

    }
    #endregion class EvidenceListInfo

    #region public class ScanParams
    /// <summary>
    /// Scan Parameters - Which scan type,what mode,How many thread in Threadpool
    /// </summary>
    [Serializable]
    public class ScanParams
    {
        #region Member
        /// <summary>
        /// Plain public fields with no validation. ScanType, thread count and item list are only
        /// set by the parameterised constructors.
        /// </summary>
        public ScanType m_objScanType;
        /// <summary>
        /// Thread count for the scan's pool, stored exactly as given, with no lower or upper bound
        /// checked here.
        /// </summary>
        public int m_iNumOfThreadsInPool;
        public Mode m_objMode;
        public CheckItemType m_ObjScanObjectList;
        public GetParams m_objGetParams;
        #endregion Member

        #region Constructor
        /// <summary>
        /// Sets the mode to ObjectAndEmlFile and leaves GetParams null. Scan type, thread count and
        /// item list keep their type defaults until the caller assigns them.
        /// </summary>
        public ScanParams()
        {
            m_objMode = Mode.ObjectAndEmlFile;
            m_objGetParams = null;
        }

        /// <summary>
        /// The defaults are assigned first and then every one of them is overwritten by the
        /// arguments, so after this constructor all five fields come from the caller.
        /// </summary>
        public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_ObjScanObjectList,
                                GetParams p_objGetParams)
        {
            m_objMode = Mode.ObjectAndEmlFile;
            m_objGetParams = null;

            m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
            m_objScanType = p_objScanType;
            m_objMode = p_objMode;
            m_ObjScanObjectList = p_ObjScanObjectList;
            m_objGetParams = p_objGetParams;
        }

        /// <summary>
        /// Same as the five-argument form without a GetParams. m_objGetParams therefore stays null
        /// from the default assignment, and readers of it get null after this constructor.
        /// </summary>
        public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_ObjScanObjectList)
        {
            m_objMode = Mode.ObjectAndEmlFile;
            m_objGetParams = null;

            m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
            m_objScanType = p_objScanType;
            m_objMode = p_objMode;
            m_ObjScanObjectList = p_ObjScanObjectList;
        }

        #endregion
    }
    #endregion

    #region class DownloadParams
    /// <summary>
    /// Used for downloading of Mails(emails)
    /// </summary>
    [Serializable]
    public class DownloadParams : ScanParams
    {
        #region Public Member

        /// <summary>
        /// Throttle values copied from the constructor arguments without any unit conversion. Both
        /// are zero when the parameterless constructor is used.
        /// </summary>
        public long Throttlingkbps;
        public float ThrottlingPercentage;
        public bool DownloadOnlyHeaders;
        /// <summary>
        /// Date filters are kept as strings and default to empty. Nothing in this class parses or
        /// checks them, so any format the caller passes is stored as is.
        /// </summary>
        public String FromFilterDate;
        public String ToFilterDate;
        /// <summary>
        /// Time-slot throttling starts off, and its list starts null. No constructor here sets
        /// either, so callers assign both fields directly after construction.
        /// </summary>
        public Boolean IsUseTimeSloatThrottleList;
        public ThrottleOptions[] ThrottleValueList;
        #endregion Public Member

        #region Constructors
        /// <summary>
        /// The base ScanParams() runs first because no base call is written. The result therefore
        /// also has mode ObjectAndEmlFile and a null GetParams, while the scan type and thread
        /// count are left unset.
        /// </summary>
        public DownloadParams()
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;
            
        }

        /// <summary>
        /// Sets only the throttle values and the headers-only flag. Scan settings inherited from
        /// ScanParams are left for the caller to assign, since no DownloadParams constructor
        /// forwards them to a base constructor.
        /// </summary>
        public DownloadParams(long p_ThrottlingBPS, float p_ThrottlingPercentage, Boolean p_DownloadOnlyHeaders)
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;

            Throttlingkbps = p_ThrottlingBPS;
            ThrottlingPercentage = p_ThrottlingPercentage;
            DownloadOnlyHeaders = p_DownloadOnlyHeaders;
        }

        /// <summary>
        /// Also stores the date range. Passing null for either date replaces the empty-string
        /// default with null, so readers cannot assume a non-null value.
        /// </summary>
        public DownloadParams(long p_ThrottlingBPS, float p_ThrottlingPercentage, Boolean p_DownloadOnlyHeaders, String p_FromFilterDate, String p_ToFilterDate)
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;

            Throttlingkbps = p_ThrottlingBPS;
            ThrottlingPercentage = p_ThrottlingPercentage;
            DownloadOnlyHeaders = p_DownloadOnlyHeaders;
            FromFilterDate = p_FromFilterDate;
            ToFilterDate = p_ToFilterDate;
        }
        #endregion Constructors
    }
    #endregion class DownloadParams

    #region class ThrottleOptions
    /// <summary>
    /// One time window with its own throttle values. The class does not check that StartTime comes
    /// before EndTime.
    /// </summary>
    [Serializable]
    public class ThrottleOptions
    {
        public DateTime StartTime;
        public DateTime EndTime;
        public long Throttlingkbps;
        public float ThrottlingPercentage;
        
    }
    #endregion class ThrottleOptions

    #region public class CreateParam (Parameters for PST/EDB/MBOX/NSF)
    /// <summary>
    /// Create Parameter(Used for PST/EDB/NSF/MBOX)
    /// </summary>
    public class CreateParam
    {
        #region Member
        /// <summary>
        /// Paths and type name for opening a mail store. Unlike the scan and download parameter
        /// classes, this class is not marked Serializable.
        /// </summary>
        public string m_strSourcePath;
        public string m_strDestinationPath;
        public string m_strFileType;
        public string m_strDeSerialiseFilePath;
        /// <summary>
        /// Held as object, so the session can be of any type. It is set only by the constructor
        /// whose fifth parameter is object.
        /// </summary>
        public object m_objSession;
        public string UserName;
        /// <summary>
        /// Extra file paths, set only by the six-argument constructor and null otherwise.
        /// </summary>
        public ArrayList m_ExtraFilesPath;
        #endregion Member

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CreateParam() { }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_strSourcePath"></param>
        /// <param name="p_strDestinationPath"></param>
        /// <param name="p_strFileType"></param>
        /// <param name="p_strDeSerialiseFilePath"></param>
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath)
        {
            // The four-argument form leaves the session, the user name and the extra paths null.
            m_strSourcePath = p_strSourcePath;
            m_strDestinationPath = p_strDestinationPath;
            m_strFileType = p_strFileType;
            m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_strSourcePath"></param>
        /// <param name="p_strDestinationPath"></param>
        /// <param name="p_strFileType"></param>
        /// <param name="p_strDeSerialiseFilePath"></param>
        /// <param name="p_objSession"></param>
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType,
            string p_strDeSerialiseFilePath, object p_objSession)
        {
            m_strSourcePath = p_strSourcePath;
            m_strDestinationPath = p_strDestinationPath;
            m_strFileType = p_strFileType;
            m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
            m_objSession = p_objSession;
        }

        /// <summary>
        /// When the fifth argument is a string, C# overload resolution picks this constructor over
        /// the object one because string is the closer match. A string therefore lands in UserName,
        /// not in m_objSession.
        /// </summary>
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType,
           string p_strDeSerialiseFilePath, string p_sUserName)
        {
            m_strSourcePath = p_strSourcePath;
            m_strDestinationPath = p_strDestinationPath;
            m_strFileType = p_strFileType;
            m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
            UserName = p_sUserName;
        }

        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType,
           string p_strDeSerialiseFilePath, string p_sUserName, ArrayList p_ExtraFilePath)
        {
            m_strSourcePath = p_strSourcePath;
            m_strDestinationPath = p_strDestinationPath;
            m_strFileType = p_strFileType;
            m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
            UserName = p_sUserName;
            m_ExtraFilesPath = p_ExtraFilePath;
        }

        #endregion Constructor
    }
    #endregion class CreateParam

    #region public class CreateCloudParam (Parameters for PST/EDB/MBOX/NSF) for DAtabase case
    /// <summary>
    /// Create Parameter(Used for PST/EDB/NSF/MBOX)
    /// </summary>
    public class CreateCloudParams : CreateParam
    {
        #region Member
        /// <summary>
        /// Connection details on top of CreateParam. The base CreateParam() runs first, so none of
        /// the inherited path fields are set by these constructors.
        /// </summary>
        public string Password;
        public string HostName;
        /// <summary>
        /// PortNumber has no explicit default and is zero unless the three-argument constructor
        /// sets it.
        /// </summary>
        public int PortNumber;
        #endregion Member

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CreateCloudParams()
        {
            Password = string.Empty;
            HostName = string.Empty;
        }

        /// <summary>
        /// Empty strings are assigned first and then replaced by the arguments, so a null argument
        /// leaves the field null, not empty.
        /// </summary>
        public CreateCloudParams(string p_Password, string p_HostName,int p_PortNumber)
        {
            Password = string.Empty;
            HostName = string.Empty;

            Password = p_Password;
            HostName = p_HostName;
            PortNumber = p_PortNumber;
        }

        #endregion Constructor
    }
    #endregion class CreateCloudParam

    #region Case and Case df Table's class
    /// <summary>
    /// Names of the CaseTab table and its columns. Several constant names differ from the column
    /// text they hold (Investigator holds "CaseInvestigator", CreationDate holds
    /// "CaseCreationDate", ModifiedDate holds "LastModifiedDate"), so code should use the constant
    /// rather than the member name.
    /// </summary>
    internal class CaseTabInfo
    {
        
        public const string DB_PASSWORD = "<DB_PASSWORD>";
        public const string TableName = "CaseTab";
        public const string CaseID = "CaseID";
        public const string CaseName = "CaseName";
        public const string Investigator = "CaseInvestigator";
        public const string Agency = "Agency";
        public const string Phone = "Phone";
        public const string Fax = "Fax";
        public const string Email = "Email";
        public const string CreationDate = "CaseCreationDate";
        public const string ModifiedDate = "LastModifiedDate";
        public const string Description = "CaseDescription";
        public const string CaseStatus = "CaseStatus";
        public const string CaseDbPath = "CaseDatabasePath";



        #region Funtions

        #region getTableWithCaseCols
        /// <summary>
        /// This function will return table  with case column header
        /// as CaseInfo.CaseID, CaseInfo.CaseName, CaseInfo.Investigator
        /// CaseInfo.Agency,CaseInfo.Phone,CaseInfo.Fax
        /// CaseInfo.Email,CaseInfo.CreationDate,CaseInfo.ModifiedDate.
        /// </summary>
        /// <returns></returns>
        public static DataTable getTableWithCaseCols()
        {
            // Builds twelve string columns in this order: CaseID, CaseName, Description,
            // Investigator, Agency, Phone, Fax, Email, CreationDate, ModifiedDate, CaseStatus,
            // CaseDbPath. Code that reads the columns by index depends on this order, which places
            // Description third.
            DataTable m_dtOutput = new DataTable();

            try
            {
                // Create Column headers for CaseTab table
                m_dtOutput.Columns.Add(CaseTabInfo.CaseID);
                m_dtOutput.Columns.Add(CaseTabInfo.CaseName);
                m_dtOutput.Columns.Add(CaseTabInfo.Description);
                m_dtOutput.Columns.Add(CaseTabInfo.Investigator);
                m_dtOutput.Columns.Add(CaseTabInfo.Agency);
                m_dtOutput.Columns.Add(CaseTabInfo.Phone);
                m_dtOutput.Columns.Add(CaseTabInfo.Fax);
                m_dtOutput.Columns.Add(CaseTabInfo.Email);
                m_dtOutput.Columns.Add(CaseTabInfo.CreationDate);
                m_dtOutput.Columns.Add(CaseTabInfo.ModifiedDate);
                m_dtOutput.Columns.Add(CaseTabInfo.CaseStatus);
                m_dtOutput.Columns.Add(CaseTabInfo.CaseDbPath);
            }
            catch
            {
            }

            // Return table back to the calling routine
            return m_dtOutput;
        }
        #endregion getTableWithCaseCols

        #endregion Funtions
    }
    #endregion

    #region Keyword table's class
    /// <summary>
    /// Names of the Keyword table and its columns.
    /// </summary>
    internal class KeywordTableInfo
    {
        #region Member
        public const string TableName = "Keyword";
        public const string CaseID = "CaseID";
        public const string keywordId = "KeywordId";
        public const string keyword = "Keyword";
        public const string serializePath = "SerializePath";
        public const string HitCount = "HitCount";

        #endregion

        #region Funtions

        #region Table with Keyword cols
        /// <summary>
        /// This function will return table with keyword col header
        /// with KeywordId, Keyword, SerializePath and HitCount
        /// </summary>
        /// <returns></returns>
        public static DataTable getTableWithKeywordCols()
        {
            // Only four columns are added: KeywordId, Keyword, SerializePath and HitCount. The
            // CaseID constant is declared but not added, so a row filled from this table has no
            // case column. HitCount is a string column like the others.
            DataTable m_dtOutput = new DataTable();

            try
            {
                // create all columns for Keyword table
                m_dtOutput.Columns.Add(KeywordTableInfo.keywordId);
                m_dtOutput.Columns.Add(KeywordTableInfo.keyword);
                m_dtOutput.Columns.Add(KeywordTableInfo.serializePath);
                m_dtOutput.Columns.Add(KeywordTableInfo.HitCount);

            }
            catch (Exception)
            {
            }

            // Return table back to the calling routine
            return m_dtOutput;
        }
        #endregion

        #endregion Funtions
    }
    #endregion Keyword table's class

    /// <summary>
    /// Writer Export information
    /// </summary>
    public class WriterExportInfo
    {
        #region Members

        /// <summary>
        /// Export counters typed uint, so they cannot hold negative values. Nothing in this class
        /// keeps TotalExportCnt equal to the sum of the success and failure counts.
        /// </summary>
        public uint TotalExportCnt;
        public uint FailedExpCnt;
        public uint SuccessExpCnt;
        public String Status;
        public String Subject;
        public String ReaderID;
        public String SourceFileName;
        public String EmlPath;
        public String ExportType;
        public String DestinationFolderPath;
        /// <summary>
        /// Separate from the Status text. The class has no constructor logic, so this flag is false
        /// and every string is null until the caller sets them.
        /// </summary>
        public Boolean ExportStatus;
        public String FolderPath;
        public ObjectItemType ObjItemType;
        #endregion

        #region Constructor
        public WriterExportInfo()
        {
        }
        #endregion
    }

    /// <summary>
    /// This class is used to hold the Reader Scan parameter
    /// </summary>
    public class ReaderScanParam
    {
        #region Member Variables
        /// <summary>
        /// Backing fields behind the upper-case properties below, which get and set them directly
        /// with no checks.
        /// </summary>
        String m_strFilePath;
        String m_strDeSerializeFilePath;
        ArrayList m_ExtraPath;
        #endregion


        #region Property

        public ArrayList EXTRA_FILE_PATH
        {
            get
            {
                return m_ExtraPath;
            }
            set
            {
                m_ExtraPath = value;
            }
        }
        /// <summary>
        /// Read/Write FilePath
        /// </summary>
        public String FILE_PATH
        {
            set
            {
                m_strFilePath = value;
            }
            get
            {
                return m_strFilePath;
            }

        }
        /// <summary>
        /// Read/Write File path of DeserializedFile
        /// </summary>
        public String DESERIALIZE_FILE_PATH
        {
            set
            {
                m_strDeSerializeFilePath = value;
            }
            get
            {
                return m_strDeSerializeFilePath;
            }

        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ReaderScanParam()
        {
            // Both paths start null. m_ExtraPath is not assigned here and is null as well until
            // EXTRA_FILE_PATH is set.
            m_strFilePath = null;
            m_strDeSerializeFilePath = null;
        }
        #endregion
    }

    #region Class GetParams
    /// <summary>
    /// Used for Filter Options and Attachment Filter Options
    /// </summary>
    [Serializable]
    public class GetParams
    {
        #region Member Variables
        /// <summary>
        /// Filter settings for one scan request. This Mode is separate from ScanParams.m_objMode,
        /// so the two can be set to different values.
        /// </summary>
        FilterOption m_objFilter;
        AttachFilterOptions m_objAttachFilter;
        Boolean m_bIsCalculateMD5;
        Mode m_enumMode;
        /// <summary>
        /// The only public field. The other settings go through the pass-through properties below.
        /// </summary>
        public int m_caseID;
        #endregion

        #region Property
        public AttachFilterOptions AttachFilter
        {
            set
            {
                m_objAttachFilter = value;
            }
            get
            {
                return m_objAttachFilter;
            }
        }

        public FilterOption ObjectFilter
        {
            set
            {
                m_objFilter = value;
            }
            get
            {
                return m_objFilter;
            }
        }

        public Mode EnumMode
        {
            set
            {
                m_enumMode = value;
            }
            get
            {
                return m_enumMode;
            }
        }

        public Boolean IsCalculateMD5
        {
            set
            {
                m_bIsCalculateMD5 = value;
            }
            get
            {
                return m_bIsCalculateMD5;
            }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Constructor
        ///</summary>
        public GetParams()
        {
            // Both filter objects start null, so ObjectFilter and AttachFilter return null until
            // assigned. The MD5 flag starts false, the mode matches the ScanParams default, and
            // the case id starts at 0.
            m_objFilter = null;
            m_objAttachFilter = null;
            m_bIsCalculateMD5 = false;
            m_enumMode = Mode.ObjectAndEmlFile;
            m_caseID = 0;
        }
        #endregion Constructor
    }
    #endregion

    #region Class FilterOption
    /// <summary>
    /// Used for Filter Options
    /// </summary>
    [Serializable]
    public class FilterOption
    {
        #region Public Members
        /// <summary>
        /// Null by default. The item-type selection is a separate CheckItemType object that the
        /// caller has to create and assign.
        /// </summary>
        public CheckItemType ObjChkItemType;
        /// <summary>
        /// All six date bounds default to DateTime.MinValue, which is the unset value these fields
        /// start with.
        /// </summary>
        public DateTime ObjDateMailTo;
        public DateTime ObjDateMailFrom;
        public DateTime ObjDateCalTo;
        public DateTime ObjDateCalFrom;
        public DateTime ObjDateTaskTo;
        public DateTime ObjDateTaskFrom;
        /// <summary>
        /// All flags start false in the constructor below.
        /// </summary>
        public Boolean bAllDocument;
        public Boolean bExcludeDelItem;
        public Boolean bExcludeSentItem;
        public Boolean bIsHTML;
        public Boolean bInternetHeader;
        public Boolean bIsEncryption;
        public Boolean bIsCalFilter;
        public Boolean bIsEmailFilter;
        public Boolean bIsTaskFilter;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor 
        /// </summary>
        public FilterOption()
        {
            ObjChkItemType = null;
            ObjDateMailTo = DateTime.MinValue;
            ObjDateMailFrom = DateTime.MinValue;
            ObjDateCalTo = DateTime.MinValue;
            ObjDateCalFrom = DateTime.MinValue;
            ObjDateTaskTo = DateTime.MinValue;
            ObjDateTaskFrom = DateTime.MinValue;
            bAllDocument = false;
            bExcludeDelItem = false;
            bExcludeSentItem = false;
            bIsHTML = false;
            bInternetHeader = false;
            bIsEncryption = false;
            bIsCalFilter = false;
            bIsEmailFilter = false;
            bIsTaskFilter = false;
        }
        #endregion
    }
    #endregion

    #region Class CheckItemType
    /// <summary>
    /// Used to represent the selected check items for scanning
    /// </summary>
    [Serializable]
    public class CheckItemType
    {
        #region Public Member
        /// <summary>
        /// Each item kind is its own flag. bChkAll is stored independently and is not derived from,
        /// and does not set, the individual flags.
        /// </summary>
        public bool bCkhMail;
        public bool bCkhCalendar;
        public bool bCkhContact;
        public bool bCkhTask;
        public bool bCkhJournal;
        public bool bCkhNote;
        public bool bCkhDistList;
        public bool bChkAll;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CheckItemType()
        {
            bCkhMail = false;
            bCkhCalendar = false;
            bCkhContact = false;
            bCkhTask = false;
            bCkhJournal = false;
            bCkhNote = false;
            bCkhDistList = false;
            bChkAll = false;
        }
        #endregion
    }
    #endregion

    #region Class AttachFilterOptions
    /// <summary>
    /// Used for Attachment Filter Options
    /// </summary>
    [Serializable]
    public class AttachFilterOptions
    {
        #region Member Variables

        /// <summary>
        /// Exclusion settings behind pass-through properties. ExcludeAll and ExcludeSpecific are
        /// independent flags, and the class does not stop both from being true.
        /// </summary>
        Boolean m_bExcludeAll;
        Boolean m_bExcludeSpecific;
        String m_strExtToExclude;

        #endregion

        #region Property
        public Boolean ExcludeAll
        {
            set
            {
                m_bExcludeAll = value;
            }
            get
            {
                return m_bExcludeAll;
            }
        }
        public Boolean ExcludeSpecific
        {
            set
            {
                m_bExcludeSpecific = value;
            }
            get
            {
                return m_bExcludeSpecific;
            }
        }

        public String ExtToExclude
        {
            set
            {
                m_strExtToExclude = value;
            }
            get
            {
                return m_strExtToExclude;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        ///</summary>
        public AttachFilterOptions()
        {
            // m_strExtToExclude is first set to null and then to an empty string. The final value
            // is empty, so ExtToExclude does not return null unless a caller assigns null.
            m_strExtToExclude = null;
            m_bExcludeAll = false;
            m_bExcludeSpecific = false;
            m_strExtToExclude = string.Empty;
        }
        #endregion Constructor
    }
    #endregion

    #region Class ExportArguments
    /// <summary>
    /// This class is used to hold the export arguments
    /// </summary>
    public class ExportArguments
    {
        #region Public Members
        /// <summary>
        /// Plain field bag with no constructor. Every string starts null and every bool starts
        /// false until the caller fills them in.
        /// </summary>
        public String ExportType;
        public String ExportOption;
        public String Destination;
        public String Extension;
        public String ExportItem;
        public String NamingConvention;
        public String Subject;
        public String ReaderID;
        public String SourceFileName;
        public Boolean IsDemoVersion;
        public bool MergeExportedFiles;
        public bool CreatePrinoVexFolder;
        public bool MaintainFolderHierarchy;
        public bool ExcludeDuplicates;
        /// <summary>
        /// The item type as an exportType value, alongside the ExportItem string above. Both are
        /// stored, and neither is derived from the other.
        /// </summary>
        public exportType exportItemType;
        /// <summary>
        /// Page settings from the Writer library, used when exporting to PDF. They are null unless
        /// assigned.
        /// </summary>
        public TORTEZA.Writer.SysWriterCommon.PDFSettings PdfPageDetails;
        public String TempStoragePath;
        #endregion
    }
    #endregion

    #region Search Table's class
    /// <summary>
    /// Names of the SearchTable table and its columns.
    /// </summary>
    internal class SearchTableInfo
    {
        public const string TableName = "SearchTable";
        public const string CaseID = "CaseID";
        public const string SearchResultsFileID = "SearchResultsFileID";
        public const string SearchResultsFilePath = "SearchResultsFilePath";
        public const string SearchResultsFileDeleted = "SearchResultsFileDeleted";

        #region Funtions

        #region getTableWithSearchTableCols
        /// <summary>
        /// This function will return table with search table column header
        /// as CaseID, SearchResultsFileID, SearchResultsFilePath
        /// and SearchResultsFileDeleted.
        /// </summary>
        /// <returns></returns>
        public static DataTable getTableWithSearchTableCols()
        {
            // Builds an unnamed table with four string columns: CaseID, SearchResultsFileID,
            // SearchResultsFilePath, SearchResultsFileDeleted.
            DataTable m_dtOutput = new DataTable();

            try
            {
                // Create Column headers for SearchTable table
                m_dtOutput.Columns.Add(SearchTableInfo.CaseID);
                m_dtOutput.Columns.Add(SearchTableInfo.SearchResultsFileID);
                m_dtOutput.Columns.Add(SearchTableInfo.SearchResultsFilePath);
                m_dtOutput.Columns.Add(SearchTableInfo.SearchResultsFileDeleted);
            }
            catch
            {
            }

            // Return table back to the calling routine
            return m_dtOutput;
        }
        #endregion getTableWithSearchTableCols

        #endregion Funtions
    }
    #endregion

    #region UIBusinessStore Table's class
    /// <summary>
    /// Names of the UIBusinessStore table and its columns.
    /// </summary>
    internal class UIBusinessStoreInfo
    {
        public const string TableName = "UIBusinessStore";
        public const string CaseID = "CaseID";
        public const string UIBusinessStoreID = "UIBusinessStoreID";
        public const string UIBusinessStoreArchivePath = "UIBusinessStoreArchivePath";
        public const string UIBusinessStoreArchiveDeleted = "UIBusinessStoreArchiveDeleted";

        #region Funtions

        #region getTableWithUIBusinessStoreCols
        /// <summary>
        /// This function will return table with UIBusinessStore column header
        /// as CaseID, UIBusinessStoreID, UIBusinessStoreArchivePath
        /// and UIBusinessStoreArchiveDeleted.
        /// </summary>
        /// <returns></returns>
        public static DataTable getTableWithUIBusinessStoreCols()
        {
            // Builds an unnamed table with four string columns in the declared order. A failure
            // while adding columns is caught, and the table built so far is returned.
            DataTable m_dtOutput = new DataTable();

            try
            {
                // Create Column headers for UIBusinessStore table
                m_dtOutput.Columns.Add(UIBusinessStoreInfo.CaseID);
                m_dtOutput.Columns.Add(UIBusinessStoreInfo.UIBusinessStoreID);
                m_dtOutput.Columns.Add(UIBusinessStoreInfo.UIBusinessStoreArchivePath);
                m_dtOutput.Columns.Add(UIBusinessStoreInfo.UIBusinessStoreArchiveDeleted);
            }
            catch (Exception)
            {
            }

            // Return table back to the calling routine
            return m_dtOutput;
        }
        #endregion getTableWithUIBusinessStoreCols

        #endregion Funtions
    }
    #endregion

    #region Class FileProtection
    /// <summary>
    /// Used For FileProtection, it encrypts and decrypts XML files
    /// </summary>
    public class FileProtection
    {
        #region Private Variables
        /// <summary>
        /// Each array is 16 bytes, a 128-bit key for RijndaelManaged. The same key array is passed
        /// as both key and IV to the encryptor and to the decryptor, so the two stay in step and
        /// files round-trip.
        /// </summary>
        byte[] key = new byte[16];
        byte[] Generalkey = new byte[16];
        #endregion Private Variables

        #region public Functions
        /// <summary>
        /// Funtion to encrypt the XML file
        /// </summary>
        /// <param name="p_FilePath"></param>
        /// <returns></returns>
        public bool EncryptXMLFile(string p_FilePath)
        {
            // Writes the ciphertext to a sibling file and then swaps it in for the original. On
            // any exception the method returns false, and streams opened before the failure are
            // not closed here.
            try
            {
                int bytesIn = 0;

                String InputFileName = System.IO.Path.GetFileNameWithoutExtension(p_FilePath);

                // The temp name is built from the original. For example, dir\case.xml gives
                // dir\case_Temp.xml, with a backslash as the separator.
                String OutputFile = System.IO.Path.GetDirectoryName(p_FilePath) + "\\" + InputFileName +
                    "_Temp" + System.IO.Path.GetExtension(p_FilePath);
                System.IO.FileStream fsOut = new System.IO.FileStream(OutputFile, System.IO.FileMode.Create);
                System.Security.Cryptography.RijndaelManaged RMCrypto = new System.Security.Cryptography.RijndaelManaged();
                // Bytes are copied one at a time through the CryptoStream. The final padded block
                // is written only when csEncrypt is closed, so that close must come before the
                // file is renamed.
                System.Security.Cryptography.CryptoStream csEncrypt = new System.Security.Cryptography.CryptoStream(fsOut, RMCrypto.CreateEncryptor(key, key), System.Security.Cryptography.CryptoStreamMode.Write);

                System.IO.FileStream fsIn = new System.IO.FileStream(p_FilePath, System.IO.FileMode.Open);
                while ((bytesIn = fsIn.ReadByte()) != -1)
                    csEncrypt.WriteByte((byte)bytesIn);
                fsIn.Close();
                csEncrypt.Close();
                fsOut.Close();

                // The original is deleted before the move. If Move then throws, the catch returns
                // false and only the _Temp file holds the content.
                System.IO.File.Delete(p_FilePath);
                System.IO.File.Move(OutputFile, p_FilePath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the given file is encrypted xml or non encrypted xml
        /// </summary>
        /// <param name="p_filePath"></param>
        /// <param name="xmlString">Out parameter holds content of xml</param>
        /// <returns>true if encrypted file otherwise false</returns>
        internal bool IsXmlEncrypted(string p_filePath, out string xmlString)
        {
            // Starts as true, so a null, empty or missing path is reported as encrypted with
            // xmlString null. Otherwise the whole file is read as text, and only text beginning
            // exactly with "<?xml" counts as plain. Leading whitespace, or XML without a
            // declaration, counts as encrypted.
            bool isEncrypted = true;
            xmlString = null;
            if (!string.IsNullOrEmpty(p_filePath) && System.IO.File.Exists(p_filePath))
            {
                xmlString = System.IO.File.ReadAllText(p_filePath);
                if (xmlString.StartsWith("<?xml"))
                    isEncrypted = false;
            }
            return isEncrypted;
        }

        /// <summary>
        /// Decrypt 
        /// </summary>
        /// <param name="p_FilePath"></param>
        /// <returns></returns>
        public string DecryptXMLFile(string p_FilePath)
        {
            // For a plain file, the out parameter already holds the full text, which is returned
            // unchanged. For a null, empty or missing path, the out value is null and opening the
            // stream then throws into the catch, so the caller receives null.
            string strReturn = string.Empty;
            try
            {
                if (IsXmlEncrypted(p_FilePath, out strReturn) == true)
                {
                    // FileShare.ReadWrite lets the file be opened here even while another handle
                    // has it open for writing.
                    System.IO.FileStream fsIn = new System.IO.FileStream(p_FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    System.Security.Cryptography.RijndaelManaged RMCrypto = new System.Security.Cryptography.RijndaelManaged();
                    System.Security.Cryptography.CryptoStream csDcrypt = new System.Security.Cryptography.CryptoStream(fsIn, RMCrypto.CreateDecryptor(key, key), System.Security.Cryptography.CryptoStreamMode.Read);

                    // The StreamReader decodes the decrypted bytes with its default encoding
                    // detection and reads everything in one call.
                    System.IO.StreamReader streamReader = new System.IO.StreamReader(csDcrypt);
                    strReturn = streamReader.ReadToEnd();
                    csDcrypt.Close();
                    fsIn.Close();
                }
            }
            catch (Exception)
            {
            }

            return strReturn;
        }

        /// <summary>
        /// Whether the file is a valid licence for the mail library. No licence file is valid
        /// here, so the answer is always false.
        /// </summary>
        public bool IsValidAsposeLicense(string p_strLicenseFilePath)
        {
            return false;
        }

        #endregion



    }
    #endregion Class

    #region Source Files Info Class
    /// <summary>
    /// Names of the SourceFiles table and its columns. SrcFileInUse holds the text "SrcIsInUse", so
    /// the constant name and the column text differ.
    /// </summary>
    internal class SourceFilesInfo
    {
        #region Members
        public const string TableName = "SourceFiles";
        public const string CaseID = "CaseID";
        public const string SrcFileID = "SrcFileID";
        public const string SrcFileName = "SrcFileName";
        public const string ReaderName = "ReaderName";
        public const string SrcFileInUse = "SrcIsInUse";
        public const string ScanType = "ScanType";
        public const string ScanStatus = "ScanStatus";
        public const string PercentCompleted = "PercentCompleted";

        /// <summary>
        /// Each Description matches the member name. GetEnumDescription therefore returns the same
        /// text whether it reads the attribute or falls back to ToString; for example, Failed gives
        /// "Failed".
        /// </summary>
        public enum FileScanStatus
        {
            [Description("Completed")]
            Completed,
            [Description("Scanning")]
            Scanning,
            [Description("Pending")]
            Pending,
            [Description("Deleted")]
            Deleted,
            [Description("Failed")]
            Failed,
        }
        #endregion

        #region Source File Table Cols
        /// <summary>
        /// This function will return the SourceFiles table with its
        /// source file column headers
        /// </summary>
        /// <returns></returns>
        public static DataTable getTableWithSourceFilesCols()
        {
            // The only factory here that names its DataTable, passing TableName. The eight columns
            // follow the order of the constants above.
            DataTable m_dtOutput = new DataTable(TableName);

            try
            {
                // create all columns for source table
                m_dtOutput.Columns.Add(SourceFilesInfo.CaseID);
                m_dtOutput.Columns.Add(SourceFilesInfo.SrcFileID);
                m_dtOutput.Columns.Add(SourceFilesInfo.SrcFileName);
                m_dtOutput.Columns.Add(SourceFilesInfo.ReaderName);
                m_dtOutput.Columns.Add(SourceFilesInfo.SrcFileInUse);
                m_dtOutput.Columns.Add(SourceFilesInfo.ScanType);
                m_dtOutput.Columns.Add(SourceFilesInfo.ScanStatus);
                m_dtOutput.Columns.Add(SourceFilesInfo.PercentCompleted);
            }
            catch
            {
            }

            // Return table back to the calling routine
            return m_dtOutput;
        }
        #endregion
    }
    #endregion Source Files Table

    public class Common_Message
    {
        #region Member Variable
        #endregion
        #region Funtions
        #region GetEnumDescription
        /// <summary>
        /// Used to Get the Description of the enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum value)
        {
            // Finds the enum's field by its ToString name and returns the first
            // DescriptionAttribute text, or the name when there is none. For example,
            // FileScanStatus.Scanning returns "Scanning". A value with no single defined name has
            // no matching field, GetField returns null, and the next call then throws.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
        #endregion
        #endregion
    }
}
