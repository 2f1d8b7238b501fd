/*
 * Exports mail rows to files through a writer loaded by class and assembly name, either for the
 * rows selected in the current mail table or for every checked folder, and keeps the selection and
 * reader bookkeeping that goes with it. Both export routines store the export settings in static
 * fields, build writer creation parameters and obtain an IWriter. They then walk DataTable rows,
 * turning each row into a Mail with its own CreateParams. EML items are copied straight from the
 * path in the row's Tag column by CheckAndMoveEmlWithConvention, and all other formats go to the
 * writer's AddItem. When hierarchy is kept, getFolderPathToExport and CreateDestinationFolders
 * supply the relative source path and the destination folder, and m_ExpStopFlag and a trial limit
 * can end the loops early. The remaining methods keep per-reader folder selections, drop a closed
 * file's reader data, and forward checkbox actions to the named view control.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Logger;
using GalneVan.Tools.SysMVPCommon;
using TORTEZA.SysMessagingItems;
using System.IO;
using TORTEZA.Writer;
using SysWriterCommon = TORTEZA.Writer.SysWriterCommon;
using TORTEZA.Reader;
using TORTEZA.MailExaminerCommon;
using System.Data;
using System.Collections;
using RalneLio.Tools.OutlookComponent;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// class that controls actions to be done on views.
    /// </summary>
    static partial class ViewManager
    {
        #region Function definitions

        /// <summary>
        /// This function exports all selected items
        /// </summary>
        /// <param name="p_ExpInfoObj">Export information object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportAllSelectedItems(Common.ExportInfo p_ExpInfoObj)
        {
            // Writer creation and every item sit inside this one try, so any exception ends the
            // export at that item, is logged, and the method returns without rethrowing. Items
            // already handed to the writer or already copied stay exported.
            try
            {
                FolderID foldID = null;
                MailboxID MBoxID = null;
                TORTEZA.Writer.SysWriterCommon.CreateWriterParams ObjWriterParams = null;
                TORTEZA.Writer.CreateParams CreateParamsObj = null;
                string srcEMLFilesFolderPath = string.Empty;
                Folder FolderObj;
                string ClassName;
                string AssemblyName;
                string DLLPath;
                TORTEZA.WriterManager.WriterManager writerManagerObj;
                string NamingConvType = p_ExpInfoObj.DestFolderPath;
                string destinationFolderpath = string.Empty;
                string destinationFolderPathEML = string.Empty;
                // The counter and the export settings live in static fields shared across
                // ViewManager, so two exports running at the same time would overwrite each
                // other's values.
                ExpItmCnt = 0;
                m_ExportType = p_ExpInfoObj.ExpAs;
                m_DestFileName = p_ExpInfoObj.DestFileNameWithOutExt;
                m_DestFolderPath = p_ExpInfoObj.DestFolderPath;
                m_NamingConv = p_ExpInfoObj.NameConv;
                // The whole request is kept in m_ExpInfoObj for other ViewManager members to read
                // during the run.
                m_ExpInfoObj = p_ExpInfoObj;
                //Get the Class and AssemblyName from the Writer.dll for the select 
                //Writer.
                GetClassNameFromWriterXMLFile(p_ExpInfoObj.WriterName,
                    out ClassName, out AssemblyName);
                // The writer assembly is found by file name under the dynamic DLL folder, and the
                // class name from the same lookup selects the type inside it.
                DLLPath = UserInput.DynamicDllPath + "\\" + AssemblyName;
                NamingConvType = p_ExpInfoObj.DestFolderPath;
                ObjWriterParams = new SysWriterCommon.CreateWriterParams();
                ObjWriterParams.objMode = TORTEZA.Writer.SysWriterCommon.Mode.IMPORT;
                // Only MSG export asks for the EML/MSG writer subtype. Every other format, PDF and
                // EML included, asks for the PST subtype.
                if (m_ExportType == Common.ExportAs.MSG)
                {
                    ObjWriterParams.objWriterSubTypes = SysWriterCommon.WriterSubTypes.WRITER_EML_MSG;
                }
                else
                {
                    ObjWriterParams.objWriterSubTypes = SysWriterCommon.WriterSubTypes.PST;
                }
                // A PST export targets one file, so it gets DestFilePath. All other formats get
                // DestFolderPath.
                if (m_ExportType == Common.ExportAs.PST)
                {
                    ObjWriterParams.p_strPath = p_ExpInfoObj.DestFilePath;
                }
                else
                {
                    ObjWriterParams.p_strPath = p_ExpInfoObj.DestFolderPath;
                }
                
                //Split PST selected and checked
                if (p_ExpInfoObj != null && p_ExpInfoObj.IsSplitPSTSelected)
                {
                    // The split count is used only when splitting is chosen; otherwise the limit
                    // is the fixed value 19.
                    ObjWriterParams.SizeLimit = p_ExpInfoObj.SplitCount;
                }
                else
                {
                    ObjWriterParams.SizeLimit = 19L;
                }
                // GetWriter receives the parameters wrapped in a one-element object array. Its
                // result is cast to IWriter, so a loaded type that does not implement it throws
                // InvalidCastException, which the outer catch logs before any item is exported.
                object[] parameters = new object[] { ObjWriterParams };
                writerManagerObj = new TORTEZA.WriterManager.WriterManager();
                m_IWriterObj = (TORTEZA.Writer.IWriter)writerManagerObj.GetWriter(DLLPath, ClassName, parameters);
                NamingConvType = p_ExpInfoObj.DestFolderPath;
                // With MaintainHeirarchy, the relative path of the folder being exported is worked
                // out, and that path is passed with the destination root to
                // CreateDestinationFolders, whose result becomes the per-item destination folder.
                // Without MaintainHeirarchy, both paths stay empty strings.
                if (p_ExpInfoObj.MaintainHeirarchy)
                {
                    srcEMLFilesFolderPath = getFolderPathToExport(Common.m_strFolderNameForExport);
                    destinationFolderPathEML = CreateDestinationFolders(m_DestFolderPath, srcEMLFilesFolderPath);
                }
                // Each call builds a fresh mailbox ID with a new GUID as its reader ID, and the
                // Folder handed to the writer carries it.
                MBoxID = new MailboxID();
                MBoxID.m_strReaderID = Guid.NewGuid().ToString();
                foldID = new FolderID();
                foldID.m_objMailboxId = MBoxID;
                FolderObj = new Folder();
                FolderObj.m_objFolderID = foldID;
                // For PST, the writer's Folder gets the relative source path, for example
                // "\root\sub". For every other format, it gets the destination folder on disk.
                if (m_ExportType == Common.ExportAs.PST)
                {
                    FolderObj.m_folderPath = srcEMLFilesFolderPath;
                }
                else
                {
                    FolderObj.m_folderPath = destinationFolderPathEML;
                }
                FolderObj.m_FolderType = TORTEZA.SysMessagingItems.FolderType.MAIL;
                // count tracks only the items exported by this call and drives the trial limit,
                // while ExpItmCnt is the figure sent to the progress display.
                int count = 0;
                m_ItemNameForNamingCon = 0;

                

                #region MailsData

                // With no mail table loaded, nothing is exported and the method returns quietly.
                if (m_MailsDT != null)
                {

                    for (int RowCounter = 0; RowCounter < m_MailsDT.Rows.Count; RowCounter++)
                    {
                        // By operator precedence this reads as (trial build and ten items done) or
                        // stop requested. A trial build therefore stops after ten exported items,
                        // and the stop flag ends any build at the next row. Unselected rows and
                        // failed EML copies do not count toward the ten.
                        if (!(PrinoVex.Gadgets.Util.IsFullVersion()) && count == 10 || m_ExpStopFlag)
                        {
                            break;
                        }
                        // When ExportItem is a string, only the row whose Tag equals it is
                        // exported. Otherwise, every row whose "Select All" column converts to
                        // true is exported.
                        if (p_ExpInfoObj.ExportItem is string ? p_ExpInfoObj.ExportItem.Equals(m_MailsDT.Rows[RowCounter]["Tag"]) : Convert.ToBoolean(m_MailsDT.Rows[RowCounter]["Select All"]))
                        {
                            // The same folder name is sent to the progress display for each
                            // selected row.
                            OutlookStyleUIObj.UpdateFolderNmInExpPrg(Common.m_strFolderNameForExport);
                            // Each item gets fresh CreateParams, so watermark settings, demo
                            // settings and the file name of one item never carry over to the next.
                            CreateParamsObj = new TORTEZA.Writer.CreateParams();
                            // The destination is chosen in this order. Flat puts everything
                            // directly in DestFolderPath. Hierarchy uses the rebuilt folder.
                            // Store-in-source uses the source folder name itself. If none of these
                            // applies, DestinationFolderPath stays unset.
                            if (p_ExpInfoObj.FlatHierachy)
                            {
                                CreateParamsObj.DestinationFolderPath = p_ExpInfoObj.DestFolderPath;
                                CreateParamsObj.ShortFolderPath = p_ExpInfoObj.DestFolderPath;
                            }
                            else if (p_ExpInfoObj.MaintainHeirarchy)
                            {
                                // The rebuilt folder is used only when it exists on disk;
                                // otherwise this item's destination folder stays unset.
                                if (Directory.Exists(destinationFolderPathEML))
                                {
                                    CreateParamsObj.DestinationFolderPath = destinationFolderPathEML;
                                    CreateParamsObj.ShortFolderPath = destinationFolderPathEML;
                                }
                            }
                            else if (p_ExpInfoObj.StoreInSourceFile)
                            {
                                CreateParamsObj.DestinationFolderPath = Common.m_strFolderNameForExport;
                                CreateParamsObj.ShortFolderPath = Common.m_strFolderNameForExport;
                            }
                            Mail _objTmpMail = new Mail();
                            // Trial builds mark the output. PDF gets the watermark image at 0.4
                            // opacity, scaled to fit, and MSG gets the demo HTML text. Other
                            // formats are written without a mark.
                            if (!(PrinoVex.Gadgets.Util.IsFullVersion()))
                            {
                                if (m_ExportType == Common.ExportAs.PDF)
                                {
                                    CreateParamsObj.watermarkDetails = new WatermarkDetails();
                                    CreateParamsObj.watermarkDetails.imageOpacity = 0.4f;
                                    CreateParamsObj.watermarkDetails.ImagePath = UserInput.PDFWaterMarkImage;
                                    CreateParamsObj.watermarkDetails.scaleTofit = true;
                                }
                                else if (m_ExportType == Common.ExportAs.MSG)
                                {
                                    CreateParamsObj.demoLimitationDetails = new TORTEZA.Writer.DemoLimitaionDetails();
                                    CreateParamsObj.demoLimitationDetails.HTMLDEMOTEXT = (UserInput.Demo_Limitaion_Text_HTML);
                                    CreateParamsObj.demoLimitationDetails.IS_DEMO_VERSION = true;
                                }
                            }
                            // Only subject, sender, sent time, received time and To are copied
                            // from the row, and these feed the naming convention below.
                            // Convert.ToDateTime throws on DBNull or an unparsable value, and the
                            // outer catch then ends the whole export.
                            _objTmpMail.Subject = m_MailsDT.Rows[RowCounter]["Subject"].ToString();
                            _objTmpMail.SenderEmailAddress = m_MailsDT.Rows[RowCounter]["From"].ToString();
                            _objTmpMail.SentOn = Convert.ToDateTime(m_MailsDT.Rows[RowCounter]["Sent"]);
                            _objTmpMail.ReceivedDateTime = Convert.ToDateTime(m_MailsDT.Rows[RowCounter]["Received"]);
                            _objTmpMail.To = m_MailsDT.Rows[RowCounter]["To"].ToString();
                            // The file name comes from the chosen naming convention applied to the
                            // mail fields, then has characters not allowed in file names removed.
                            // It carries no extension.
                            CreateParamsObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(p_ExpInfoObj.NameConv, _objTmpMail));
                            ((GenericMessageItem)_objTmpMail).m_objIPMClassType = IPMClassType.Note;
                            // The Tag column holds the path of the source EML file. The EML branch
                            // copies that file, and for other formats the path travels to the
                            // writer inside the mail.
                            _objTmpMail.m_strEMLFilePath = m_MailsDT.Rows[RowCounter]["Tag"].ToString();
                            CreateParamsObj.objGenericMsgItem = _objTmpMail;
                            // EML export bypasses the writer. The source file is copied to
                            // "<folder>\<name>.eml", and only a successful copy is counted and
                            // reported.
                            if (m_ExportType == Common.ExportAs.EML)
                            {
                                // Path.Combine throws ArgumentNullException when no destination
                                // folder was set above, and the outer catch then ends the export.
                                var destinationPath = Path.Combine(CreateParamsObj.DestinationFolderPath, CreateParamsObj.DestinationFileNameWithoutExtension) + ".eml";
                                var isExported = CheckAndMoveEmlWithConvention(_objTmpMail.m_strEMLFilePath, destinationPath);
                                if (isExported)
                                {
                                    ExpItmCnt += 1;
                                    count += 1;
                                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                                }
                            }
                            else
                            {
                                // Each non-EML item is counted as soon as AddItem returns without
                                // throwing.
                                m_IWriterObj.AddItem(FolderObj, CreateParamsObj);
                                ExpItmCnt += 1;
                                count += 1;
                                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The error is logged with the method name and swallowed, so the caller gets no
                // sign that the export ended early.
                LogObj.LogError(CLASS_NAME, "ExportAllSelectedItems", ex);
            }
        }

        /// <summary>
        /// This function checks and moves emlw with convention.
        /// </summary>
        /// <param name="p_strSourceFilePath">The Source file path.</param>
        /// <param name="f_strDetinationFilePath">dest file path.</param>
        /// <returns>Success or failure</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckAndMoveEmlWithConvention(string p_strSourceFilePath, string f_strDetinationFilePath)
        {
            // The result is true only when the source exists and the copy succeeds. The source is
            // copied, not moved, and is left where it was.
            bool isSuccess = true;
            int i = 0;
            string directoryPath = string.Empty;
            string extension = string.Empty;
            string fileName = string.Empty;
            try
            {
                // A missing source file returns false without touching the destination.
                if (File.Exists(p_strSourceFilePath))
                {
                    // Worked example with "D:\out\a.eml" already present. Pass 0 tries
                    // "D:\out\a_0.eml". If that also exists, pass 1 cuts "a_0" back to "a" at its
                    // last underscore and tries "a_1.eml", and so on until a free name is found.
                    while (File.Exists(f_strDetinationFilePath))
                    {
                        directoryPath = null;
                        extension = null;
                        fileName = null;
                        directoryPath = Path.GetDirectoryName(f_strDetinationFilePath);
                        extension = Path.GetExtension(f_strDetinationFilePath);
                        fileName = Path.GetFileNameWithoutExtension(f_strDetinationFilePath);
                        // The cut happens only from the second pass on, so a name that already
                        // holds an underscore keeps it. For example, "my_mail" becomes
                        // "my_mail_0", then "my_mail_1".
                        if (i > 0 && fileName.Contains("_"))
                            fileName = fileName.Substring(0, fileName.LastIndexOf("_"));
                        // The new path is joined with a backslash and keeps the original
                        // extension.
                        directoryPath = (directoryPath + ("\\" + (fileName + ("_" + (i + extension)))));
                        f_strDetinationFilePath = directoryPath;
                        i++;
                    }
                    // File.Copy without overwrite throws if the target appears between the check
                    // and the copy. That error and any other I/O failure are caught and reported
                    // as false.
                    File.Copy(p_strSourceFilePath, f_strDetinationFilePath);
                }
                else
                {
                    isSuccess = false;
                }
            }
            catch (Exception)
            {
                // Exceptions are not logged here; the caller only sees false and leaves the item
                // uncounted.
                isSuccess = false;
            }
            return isSuccess;
        }
        /// <summary>
        /// This function exports all checked folders
        /// </summary>
        /// <param name="p_ExpInfoObj">Export information object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportFolders(Common.ExportInfo p_ExpInfoObj)
        {
            // One try wraps the whole run, so an exception in any folder stops that folder and all
            // later folders, then is logged.
            try
            {
                FolderID foldID=null;
                MailboxID MBoxID=null;
                Folder FoldObj=null;
                string NamingConvType = p_ExpInfoObj.DestFolderPath;
                DataTable objTargetDT = null;
                string ClassName;
                string AssemblyName;
                string DLLPath;
                string destinationFolderpath = string.Empty;
                string destinationFolderPathEML = string.Empty;
                TORTEZA.Writer.SysWriterCommon.CreateWriterParams ObjWriterParams = null;
                TORTEZA.WriterManager.WriterManager writerManagerObj = null;
                TORTEZA.Writer.CreateParams CreateParamsObj = null;
                TORTEZA.SysMessagingItems.Mail _objTmpMail = null;
                // ExpItmCnt totals items across all folders for the progress display, while the
                // trial limit below counts per folder.
                ExpItmCnt = 0;
                m_ExportType = p_ExpInfoObj.ExpAs;
                m_DestFileName = p_ExpInfoObj.DestFileNameWithOutExt;
                m_DestFolderPath = p_ExpInfoObj.DestFolderPath;
                m_NamingConv = p_ExpInfoObj.NameConv;
                m_ExpInfoObj = p_ExpInfoObj;
                string strPath = string.Empty;
                string srcEMLFilesFolderPath = string.Empty;
                //Get the Class and AssemblyName from the Writer.dll for the select 
                //Writer.
                GetClassNameFromWriterXMLFile(p_ExpInfoObj.WriterName,
                    out ClassName, out AssemblyName);
                DLLPath = UserInput.DynamicDllPath + "\\" + AssemblyName;
                string reqWriterName = string.Empty;
                // The export map is replaced at the start of each folder export, so entries added
                // by AddFiles in an earlier run are dropped.
                m_lstExportMap = new ArrayList();
                NamingConvType = p_ExpInfoObj.DestFolderPath;
                // Writer parameters are built exactly as in ExportAllSelectedItems: the MSG
                // subtype only for MSG, the file path only for PST, and the split count or else
                // 19.
                ObjWriterParams = new SysWriterCommon.CreateWriterParams();
                ObjWriterParams.objMode = TORTEZA.Writer.SysWriterCommon.Mode.IMPORT;
                if (m_ExportType == Common.ExportAs.MSG)
                {
                    ObjWriterParams.objWriterSubTypes = SysWriterCommon.WriterSubTypes.WRITER_EML_MSG;
                }
                else
                {
                    ObjWriterParams.objWriterSubTypes = SysWriterCommon.WriterSubTypes.PST;
                }
                if (m_ExportType == Common.ExportAs.PST)
                {
                    ObjWriterParams.p_strPath = p_ExpInfoObj.DestFilePath;
                }
                else
                {
                    ObjWriterParams.p_strPath = p_ExpInfoObj.DestFolderPath;
                }
                //Split PST selected and checked
                if (p_ExpInfoObj != null && p_ExpInfoObj.IsSplitPSTSelected)
                {
                    ObjWriterParams.SizeLimit = p_ExpInfoObj.SplitCount;
                }
                else
                {
                    ObjWriterParams.SizeLimit = 19L;
                }
                object[] parameters = new object[] { ObjWriterParams };
                writerManagerObj = new TORTEZA.WriterManager.WriterManager();
                // One writer instance serves every checked folder in this run.
                m_IWriterObj = (TORTEZA.Writer.IWriter)writerManagerObj.GetWriter(DLLPath, ClassName, parameters);
                // Folders are exported in the order of m_objCheckedFolderListForExport. The stop
                // flag is checked before each folder and again before each row.
                foreach (string strFolderName in m_objCheckedFolderListForExport)
                {
                    if (m_ExpStopFlag)
                    {
                        break;
                    }
                    OutlookStyleUIObj.UpdateFolderNmInExpPrg(strFolderName);
                    #region whenChecked
                    // A folder that was already scanned has its mail table in
                    // m_DicForScannedFolderMaintainer under its name. Other folders are scanned
                    // first, in the branch below.
                    if (m_DicForScannedFolderMaintainer.ContainsKey(strFolderName))
                    {
                        objTargetDT = UserInput.GetDataTable("MailsViewUserControl");
                        // TryGetValue always assigns its out argument, so objTargetDT ends up as
                        // the cached table, or null when the name is absent, and a null table
                        // skips the folder.
                        m_DicForScannedFolderMaintainer.TryGetValue(strFolderName, out objTargetDT);
                        if (objTargetDT != null)
                        {
                            // The hierarchy paths are recomputed for each folder. Without
                            // MaintainHeirarchy they keep their earlier values, which are empty
                            // strings on the first folder.
                            if (p_ExpInfoObj.MaintainHeirarchy)
                            {
                                srcEMLFilesFolderPath = getFolderPathToExport(strFolderName);
                                destinationFolderPathEML = CreateDestinationFolders(m_DestFolderPath, srcEMLFilesFolderPath);
                            }
                            // A new Folder with a fresh GUID reader ID is built for each folder.
                            // Its path is the relative source path for every format, not only for
                            // PST.
                            MBoxID = new MailboxID();
                            MBoxID.m_strReaderID = Guid.NewGuid().ToString();
                            foldID = new FolderID();
                            foldID.m_objMailboxId = MBoxID;
                            FoldObj = new Folder();
                            FoldObj.m_objFolderID = foldID;
                            FoldObj.m_folderPath = srcEMLFilesFolderPath;
                            FoldObj.m_FolderType = TORTEZA.SysMessagingItems.FolderType.MAIL;
                            // ijkCount restarts for each folder, so in a trial build each folder
                            // may export up to ten items. With three checked folders, that is up
                            // to thirty in all.
                            int ijkCount = 0;
                            m_ItemNameForNamingCon = 0;
                            // Unlike ExportAllSelectedItems, every row of the folder's table is
                            // exported, with no check of a selection column or Tag.
                            for (int RowCounter = 0; RowCounter < objTargetDT.Rows.Count; RowCounter++)
                            {
                                if (!(PrinoVex.Gadgets.Util.IsFullVersion()) && ijkCount == 10 || m_ExpStopFlag)
                                {
                                    break;
                                }
                                CreateParamsObj = new TORTEZA.Writer.CreateParams();
                                if (p_ExpInfoObj.FlatHierachy)
                                {
                                    CreateParamsObj.DestinationFolderPath = p_ExpInfoObj.DestFolderPath;
                                    CreateParamsObj.ShortFolderPath = p_ExpInfoObj.DestFolderPath;
                                }
                                else if (p_ExpInfoObj.MaintainHeirarchy)
                                {
                                    if (Directory.Exists(destinationFolderPathEML))
                                    {
                                        CreateParamsObj.DestinationFolderPath = destinationFolderPathEML;
                                        CreateParamsObj.ShortFolderPath = destinationFolderPathEML;
                                    }
                                }
                                else if (p_ExpInfoObj.StoreInSourceFile)
                                {
                                    // Store-in-source uses the checked folder's own name as the
                                    // destination folder.
                                    CreateParamsObj.DestinationFolderPath = strFolderName;
                                    CreateParamsObj.ShortFolderPath = strFolderName;
                                }
                                _objTmpMail = new TORTEZA.SysMessagingItems.Mail();
                                if (!(PrinoVex.Gadgets.Util.IsFullVersion()))
                                {
                                    if (m_ExportType == Common.ExportAs.PDF)
                                    {
                                        CreateParamsObj.watermarkDetails = new WatermarkDetails();
                                        CreateParamsObj.watermarkDetails.imageOpacity = 0.4f;
                                        CreateParamsObj.watermarkDetails.ImagePath = UserInput.PDFWaterMarkImage;
                                        CreateParamsObj.watermarkDetails.scaleTofit = true;
                                    }
                                    else if (m_ExportType == Common.ExportAs.MSG)
                                    {
                                        CreateParamsObj.demoLimitationDetails = new TORTEZA.Writer.DemoLimitaionDetails();
                                        CreateParamsObj.demoLimitationDetails.HTMLDEMOTEXT = (UserInput.Demo_Limitaion_Text_HTML);
                                        CreateParamsObj.demoLimitationDetails.IS_DEMO_VERSION = true;
                                    }
                                }
                                _objTmpMail.Subject = objTargetDT.Rows[RowCounter]["Subject"].ToString();
                                _objTmpMail.SenderEmailAddress = objTargetDT.Rows[RowCounter]["From"].ToString();
                                _objTmpMail.SentOn = Convert.ToDateTime(objTargetDT.Rows[RowCounter]["Sent"]);
                                _objTmpMail.ReceivedDateTime = Convert.ToDateTime(objTargetDT.Rows[RowCounter]["Received"]);
                                _objTmpMail.To = objTargetDT.Rows[RowCounter]["To"].ToString();
                                CreateParamsObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(p_ExpInfoObj.NameConv, _objTmpMail));
                                ((GenericMessageItem)_objTmpMail).m_objIPMClassType = IPMClassType.Note;
                                _objTmpMail.m_strEMLFilePath = objTargetDT.Rows[RowCounter]["Tag"].ToString();
                                CreateParamsObj.objGenericMsgItem = _objTmpMail;
                                // As in ExportAllSelectedItems, EML items are copied directly and
                                // counted only when the copy succeeds.
                                if (m_ExportType == Common.ExportAs.EML)
                                {
                                    var destinationPath = Path.Combine(CreateParamsObj.DestinationFolderPath, CreateParamsObj.DestinationFileNameWithoutExtension) + ".eml";
                                    var isExported = CheckAndMoveEmlWithConvention(_objTmpMail.m_strEMLFilePath, destinationPath);
                                    if (isExported)
                                    {
                                        ExpItmCnt += 1;
                                        ijkCount += 1;
                                        OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                                    }
                                }
                                else
                                {
                                    m_IWriterObj.AddItem(FoldObj, CreateParamsObj);
                                    ExpItmCnt += 1;
                                    ijkCount += 1;
                                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                                }
                            }
                        }
                    }
                    else
                    {
                        #region whennotchecked
                        if (!m_DicForScannedFolderMaintainer.ContainsKey(strFolderName))
                        {
                            m_MailsDT = null;
                            // m_MailsDT is cleared before ScanFolder runs. The folder's table is
                            // then read from m_DicForScannedFolderMaintainer, and the folder is
                            // skipped when no table is found there.
                            ScanFolder(strFolderName);
                        }
                        objTargetDT = UserInput.GetDataTable("MailsViewUserControl");
                        m_DicForScannedFolderMaintainer.TryGetValue(strFolderName, out objTargetDT);
                        if (objTargetDT != null)
                        {
                            MBoxID = new TORTEZA.SysMessagingItems.MailboxID();
                            MBoxID.m_strReaderID = System.Guid.NewGuid().ToString();
                            foldID = new TORTEZA.SysMessagingItems.FolderID();
                            foldID.m_objMailboxId = MBoxID;
                            FoldObj = new TORTEZA.SysMessagingItems.Folder();
                            FoldObj.m_objFolderID = foldID;
                            FoldObj.m_folderPath = srcEMLFilesFolderPath;
                            FoldObj.m_FolderType = TORTEZA.SysMessagingItems.FolderType.MAIL;
                            if (p_ExpInfoObj.MaintainHeirarchy)
                            {
                                srcEMLFilesFolderPath = getFolderPathToExport(strFolderName);
                                destinationFolderPathEML = CreateDestinationFolders(m_DestFolderPath, srcEMLFilesFolderPath);
                            }
                            // This replaces the Folder built above. The new one keeps the same ID
                            // and type and takes the updated path.
                            FoldObj = new Folder();
                            FoldObj.m_objFolderID = foldID;
                            FoldObj.m_folderPath = srcEMLFilesFolderPath;
                            FoldObj.m_FolderType = TORTEZA.SysMessagingItems.FolderType.MAIL;
                            int ijkCount = 0;
                            m_ItemNameForNamingCon = 0;
                            // Row handling, naming, trial marking and the choice between EML copy
                            // and writer work exactly as in the branch above.
                            for (int RowCounter = 0; RowCounter < objTargetDT.Rows.Count; RowCounter++)
                            {
                                if (!(PrinoVex.Gadgets.Util.IsFullVersion()) && ijkCount == 10 || m_ExpStopFlag)
                                {
                                    break;
                                }
                                CreateParamsObj = new TORTEZA.Writer.CreateParams();
                                if (p_ExpInfoObj.FlatHierachy)
                                {
                                    CreateParamsObj.DestinationFolderPath = p_ExpInfoObj.DestFolderPath;
                                    CreateParamsObj.ShortFolderPath = p_ExpInfoObj.DestFolderPath;
                                }
                                else if (p_ExpInfoObj.MaintainHeirarchy)
                                {
                                    if (Directory.Exists(destinationFolderPathEML))
                                    {
                                        CreateParamsObj.DestinationFolderPath = destinationFolderPathEML;
                                        CreateParamsObj.ShortFolderPath = destinationFolderPathEML;
                                    }
                                }
                                else if (p_ExpInfoObj.StoreInSourceFile)
                                {
                                    CreateParamsObj.DestinationFolderPath = strFolderName;
                                    CreateParamsObj.ShortFolderPath = strFolderName;
                                }
                                _objTmpMail = new TORTEZA.SysMessagingItems.Mail();
                                if (!(PrinoVex.Gadgets.Util.IsFullVersion()))
                                {
                                    if (m_ExportType == Common.ExportAs.PDF)
                                    {
                                        CreateParamsObj.watermarkDetails = new WatermarkDetails();
                                        CreateParamsObj.watermarkDetails.imageOpacity = 0.4f;
                                        CreateParamsObj.watermarkDetails.ImagePath = UserInput.PDFWaterMarkImage;
                                        CreateParamsObj.watermarkDetails.scaleTofit = true;
                                    }
                                    else if (m_ExportType == Common.ExportAs.MSG)
                                    {
                                        CreateParamsObj.demoLimitationDetails = new TORTEZA.Writer.DemoLimitaionDetails();
                                        CreateParamsObj.demoLimitationDetails.HTMLDEMOTEXT = (UserInput.Demo_Limitaion_Text_HTML);
                                        CreateParamsObj.demoLimitationDetails.IS_DEMO_VERSION = true;
                                    }
                                }
                                _objTmpMail.Subject = objTargetDT.Rows[RowCounter]["Subject"].ToString();
                                _objTmpMail.SenderEmailAddress = objTargetDT.Rows[RowCounter]["From"].ToString();
                                _objTmpMail.SentOn = Convert.ToDateTime(objTargetDT.Rows[RowCounter]["Sent"]);
                                _objTmpMail.ReceivedDateTime = Convert.ToDateTime(objTargetDT.Rows[RowCounter]["Received"]);
                                _objTmpMail.To = objTargetDT.Rows[RowCounter]["To"].ToString();
                                CreateParamsObj.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(p_ExpInfoObj.NameConv, _objTmpMail));
                                ((GenericMessageItem)_objTmpMail).m_objIPMClassType = IPMClassType.Note;
                                _objTmpMail.m_strEMLFilePath = objTargetDT.Rows[RowCounter]["Tag"].ToString();
                                CreateParamsObj.objGenericMsgItem = _objTmpMail;
                                if (m_ExportType == Common.ExportAs.EML)
                                {

                                    var destinationPath = Path.Combine(CreateParamsObj.DestinationFolderPath, CreateParamsObj.DestinationFileNameWithoutExtension) + ".eml";
                                    var isExported = CheckAndMoveEmlWithConvention(_objTmpMail.m_strEMLFilePath, destinationPath);
                                    if (isExported)
                                    {
                                        ExpItmCnt += 1;
                                        ijkCount += 1;
                                        OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                                    }
                                }
                                else
                                {
                                    m_IWriterObj.AddItem(FoldObj, CreateParamsObj);
                                    ExpItmCnt += 1;
                                    ijkCount += 1;
                                    OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so folders after the failing one are not
                // exported.
                LogObj.LogError(CLASS_NAME, "ExportFolders", ex);
            }
        }

        /// <summary>
        /// This function gets the folder path to export.
        /// </summary>
        /// <param name="p_strFullPath">full path.</param>
        /// <returns>returns folder path</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getFolderPathToExport(string p_strFullPath)
        {
            // Returns the folder's path relative to the shortest checked folder that contains it,
            // beginning with that folder's own name. If no checked folder contains it, the result
            // is just "\" plus the path's last segment.
            string string_to_return = null;
            bool isSuccess = false;
            // This is read before the try, so a null path throws to the caller instead of being
            // logged.
            int indexOfLeastLengthIntrmPth = p_strFullPath.Length;
            try
            {
                foreach (string item in m_objCheckedFolderListForExport)
                {
                    // Contains is a plain substring test, not a prefix test, and each hit lowers
                    // the length bound, so the shortest match wins. Example: for "C:\d\root\sub\x"
                    // with "C:\d\root" and "C:\d\root\sub" checked, "C:\d\root" gives
                    // "\root\sub\x" and sets the bound to 9, so the longer match cannot replace it
                    // whichever order they come in.
                    if (p_strFullPath.Contains(item) && !p_strFullPath.Equals(item) && item.Length < indexOfLeastLengthIntrmPth)
                    {
                        System.IO.DirectoryInfo src = new System.IO.DirectoryInfo(item);
                        // Replace swaps every occurrence of the checked path, and
                        // DirectoryInfo.Name supplies its last segment, such as "root".
                        string_to_return = p_strFullPath.Replace(item, "\\" + src.Name).Replace(Path.DirectorySeparatorChar, '\\');
                        indexOfLeastLengthIntrmPth = item.Length;
                        isSuccess = true;
                    }
                }
                if (!isSuccess)
                {
                    System.IO.DirectoryInfo dest = new System.IO.DirectoryInfo(p_strFullPath);
                    // A path equal to a checked folder, or under none, yields only its last
                    // segment. For example, "C:\d\root" gives "\root".
                    string_to_return = "\\" + dest.Name;
                    
                }
            }
            catch (Exception ex)
            {
                // On an exception, the error is logged and null is returned.
                LogObj.LogError(CLASS_NAME, "getFolderPathToExport", ex);
            }
            return string_to_return;
        }
        /// <summary>
        /// This function add Files to the Stack
        /// </summary>
        /// <param name="p_strKey">File name or path</param>
        /// <param name="p_strVal">File path at the destination location</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddFiles(string p_strKey, string p_strVal)
        {
            string strFileInfo = p_strKey;
            string strDescFilePath = p_strVal;
            try
            {
                // The map is created on first use, and ExportFolders also replaces it at the start
                // of each run.
                if (m_lstExportMap == null)
                {
                    m_lstExportMap = new System.Collections.ArrayList();
                }
                // Each entry is stored as one "key,value" string, and an identical string is never
                // added twice. The same key with a different value becomes a second entry.
                if (!m_lstExportMap.Contains(strFileInfo + "," + strDescFilePath))
                {
                    m_lstExportMap.Add("" + strFileInfo + "," + strDescFilePath + "");
                }
            }
            catch (Exception EX)
            {
                LogObj.LogError(CLASS_NAME, "AddFiles", EX);
            }
        }
        /// <summary>
        /// This function stores the ID and exports
        /// </summary>
        /// <param name="p_ObjId">ID object to be written</param>
        /// <param name="p_FoldObj">Folder Object - where it should be placed</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportItem(Object p_ObjId,
            Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            try
            {
                // The ID's runtime type selects the matching per-type export. An ID of any other
                // type, or null, is ignored without logging.
                if (p_ObjId is MailID)
                {
                    ExportMail((MailID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is AppointmentID)
                {
                    ExportCalender((AppointmentID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is ContactID)
                {
                    ExportContact((ContactID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is DistributionListID)
                {
                    ExportDistList((DistributionListID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is NoteID)
                {
                    ExportNote((NoteID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is TaskID)
                {
                    ExportTask((TaskID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is JournalID)
                {
                    ExportJournal((JournalID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
            }
            catch (Exception EX)
            {
                LogObj.LogError(CLASS_NAME, "ExportItem", EX);
            }
        }
        /// <summary>
        /// This function adds folders to selected list
        /// </summary>
        /// <param name="p_FolderIDObj">Folder id obj</param>
        /// <param name="p_SelectValue">Selected value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFolderIdToSelectedList(FolderID p_FolderIDObj,
          bool p_SelectValue)
        {
            try
            {
                // Selections are grouped by the reader ID of the folder's mailbox. A null folder
                // ID or mailbox throws here and is only logged.
                string ReaderID = p_FolderIDObj.m_objMailboxId.m_strReaderID;
                // Selecting creates the dictionary and the reader's list as needed. It adds the
                // folder unless the list already holds an equal one, as judged by
                // ArrayList.Contains, so repeated selects leave one entry.
                if (p_SelectValue)
                {
                    if (m_SelectedMailFolders == null)
                    {
                        m_SelectedMailFolders = new Dictionary<string, ArrayList>();
                    }
                    if (!m_SelectedMailFolders.ContainsKey(ReaderID))
                    {
                        System.Collections.ArrayList FileSelectedFolders = new System.Collections.ArrayList();
                        FileSelectedFolders.Add(p_FolderIDObj);
                        m_SelectedMailFolders.Add(ReaderID, FileSelectedFolders);
                    }
                    else if (!m_SelectedMailFolders[ReaderID].Contains(p_FolderIDObj))
                    {
                        m_SelectedMailFolders[ReaderID].Add(p_FolderIDObj);
                    }
                }
                else if (m_SelectedMailFolders != null && m_SelectedMailFolders.ContainsKey(ReaderID))
                {
                    if (m_SelectedMailFolders[ReaderID].Contains(p_FolderIDObj))
                    {
                        m_SelectedMailFolders[ReaderID].Remove(p_FolderIDObj);
                    }
                    if (m_SelectedMailFolders[ReaderID].Count == 0)
                    {
                        m_SelectedMailFolders.Remove(ReaderID);
                    }
                }
            }
            catch (Exception EX)
            {
                LogObj.LogError(CLASS_NAME, "AddFilePresenterFolderIdToSelectedList", EX);
            }
        }
       
       /// <summary>
        /// This function removes the specified file info from the data structures
        /// </summary>
        /// <param name="p_FilePath">The file path</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveFileInfoFrmDtStruct(string p_FilePath)
        {
            try
            {
                // A file that no reader scans was read by the DXL scan: its mails are the ones shown
                // if it was the last one scanned.
                if (!m_FilePath_ReaderObj.ContainsKey(p_FilePath))
                {
                    if (m_objCreatParam.ShortFolderPath == p_FilePath)
                    {
                        ClearUserControls();
                    }
                    return;
                }
                // The reader ID is read before the path entry is removed, because it is the key
                // for every other map below.
                string ReaderID = ((IReader)m_FilePath_ReaderObj[p_FilePath]).m_ReaderGuid.ToString();
                m_FilePath_ReaderObj.Remove(p_FilePath);
                if (m_ReaderId_ReaderObj != null && m_ReaderId_ReaderObj.ContainsKey(ReaderID))
                {
                    m_ReaderId_ReaderObj.Remove(ReaderID);
                }
                if (m_ReaderId_FilePath != null && m_ReaderId_FilePath.ContainsKey(ReaderID))
                {
                    m_ReaderId_FilePath.Remove(ReaderID);
                }
                if (m_Readerid_ScanType != null && m_Readerid_ScanType.ContainsKey(ReaderID))
                {
                    m_Readerid_ScanType.Remove(ReaderID);
                }
                // The reader's own dictionary is cleared before its entry is removed, so any other
                // holder of that dictionary also sees it empty.
                if (m_ReaderId_Dict != null && m_ReaderId_Dict.ContainsKey(ReaderID))
                {
                    if (m_ReaderId_Dict[ReaderID] != null)
                    {
                        m_ReaderId_Dict[ReaderID].Clear();
                    }
                    m_ReaderId_Dict.Remove(ReaderID);
                }
                // The folder selections made for that reader are removed as well.
                if (m_SelectedMailFolders != null && m_SelectedMailFolders.ContainsKey(ReaderID))
                {
                    m_SelectedMailFolders.Remove(ReaderID);
                }
                // The views are cleared only when they currently show this reader's data;
                // otherwise the display is left as it is.
                if (!string.IsNullOrEmpty(m_CurrentlyViewedReadrId) && m_CurrentlyViewedReadrId == ReaderID)
                {
                    ClearUserControls();
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "RemoveFileInfoFrmDtStruct", ex);
            }
        }
        /// <summary>
        /// This function store check cboxvalue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StoreCkBoxValue(string p_strView, bool p_checked)
        {
            try
            {
                // The view is looked up in ViewDict by the same name and cast to its control type.
                // A name not listed here does nothing, and a listed name missing from ViewDict
                // throws KeyNotFoundException, which is logged.
                switch (p_strView)
                {
                    case "MailsViewUserControl":
                        MailsViewUserControl objmailview = (MailsViewUserControl)ViewDict[p_strView];
                        objmailview.StoreCkBoxValue(p_checked);
                        break;
                    case "CalendarsViewUserControl":
                        CalendarsViewUserControl objcalenderview = (CalendarsViewUserControl)ViewDict[p_strView];
                        objcalenderview.StoreCkBoxValue(p_checked);
                        break;
                    case "ContactsViewUserControl":
                        ContactsViewUserControl objcontactsview = (ContactsViewUserControl)ViewDict[p_strView];
                        objcontactsview.StoreCkBoxValue(p_checked);
                        break;
                    case "TasksViewUserControl":
                        TasksViewUserControl objtasksview = (TasksViewUserControl)ViewDict[p_strView];
                        objtasksview.StoreCkBoxValue(p_checked);
                        break;
                    case "NotesViewUserControl":
                        NotesViewUserControl objnotesview = (NotesViewUserControl)ViewDict[p_strView];
                        objnotesview.StoreCkBoxValue(p_checked);
                        break;
                    case "JournalsViewUserControl":
                        JournalsViewUserControl objjournalview = (JournalsViewUserControl)ViewDict[p_strView];
                        objjournalview.StoreCkBoxValue(p_checked);
                        break;
                }

            }
            catch (Exception EX)
            {
                LogObj.LogError(CLASS_NAME, "CheckCKBox", EX);
            }
        }
        /// <summary>
        /// This function checks/unchecks single cbox in view
        /// </summary>
        /// <param name="p_strView">View Name</param>
        /// <param name="p_checked">flag to checked or unchecked</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckCKBox(string p_strView, bool p_checked)
        {
            try
            {
                // Uses the same name-to-control dispatch as StoreCkBoxValue, here calling each
                // control's CheckCkBox with the flag.
                switch (p_strView)
                {
                    case "MailsViewUserControl":
                        MailsViewUserControl objmailview = (MailsViewUserControl)ViewDict[p_strView];
                        objmailview.CheckCkBox(p_checked);
                        break;
                    case "CalendarsViewUserControl":
                        CalendarsViewUserControl objcalenderview = (CalendarsViewUserControl)ViewDict[p_strView];
                        objcalenderview.CheckCkBox(p_checked);
                        break;
                    case "ContactsViewUserControl":
                        ContactsViewUserControl objcontactsview = (ContactsViewUserControl)ViewDict[p_strView];
                        objcontactsview.CheckCkBox(p_checked);
                        break;
                    case "TasksViewUserControl":
                        TasksViewUserControl objtasksview = (TasksViewUserControl)ViewDict[p_strView];
                        objtasksview.CheckCkBox(p_checked);
                        break;
                    case "NotesViewUserControl":
                        NotesViewUserControl objnotesview = (NotesViewUserControl)ViewDict[p_strView];
                        objnotesview.CheckCkBox(p_checked);
                        break;
                    case "JournalsViewUserControl":
                        JournalsViewUserControl objjournalview = (JournalsViewUserControl)ViewDict[p_strView];
                        objjournalview.CheckCkBox(p_checked);
                        break;
                }

            }
            catch (Exception EX)
            {
                LogObj.LogError(CLASS_NAME, "CheckCKBox", EX);
            }
        }
        #endregion
    }
}
