/*
 * Presents the Outlook-style main window. It turns menu, tree and button actions into calls on the
 * shared ViewManager, and runs long scans and exports on background workers. Adding a file or
 * clicking a folder starts the one reused scan worker: its progress reaches the scan dialog as a
 * percent, and its completion expands the trees and re-enables the folder view. Export first
 * collects choices in a modal options dialog, packs them into an ExportInfo and hands it to a
 * second worker, while the export progress dialog takes folder names and item counts marshalled
 * onto its own thread. Folder check marks are mirrored into ViewManager's list of folders to
 * export, which decides which folders get scanned. The constructor must run first, since it
 * creates the logger and the file list that other methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Logger;
using System.ComponentModel;
using System.Windows.Forms;
using TORTEZA.MailExaminerCommon;
using System.IO;
using System.Threading;
using System.Xml;
using TORTEZA.SysMessagingItems;
using LogicNP.FolderViewControl;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Holds no controls of its own. Each method either forwards to the static ViewManager or
    /// drives a dialog, and most catch and log their own exceptions instead of passing them back to
    /// the view.
    /// </summary>
    class OutlookStyleUIPresenter
    {
        #region Declarations
        /// <summary>
        /// Logger name, and the class label passed with every LogError call.
        /// </summary>
        const string CLASS_NAME = "OutlookStyleUIPresenter";
        private OutlookStyleUIView OutlookStyleUIObj = null; 
        /// <summary>
        /// Static, so all instances share one logger; each constructor replaces it.
        /// </summary>
        private static ExceptionLogger LogObj = null;
        /// <summary>
        /// Static count of added files: Init sets it to 0, each accepted add raises it by one and
        /// each removal lowers it by one.
        /// </summary>
        private static int AddedFileCnt = 0;
        /// <summary>
        /// Paths of the files added so far, used to refuse adding the same path twice; created by
        /// Init.
        /// </summary>
        internal List<string> m_FilePaths = null;
        /// <summary>
        /// Single scan worker, created by whichever of addFileToolStripMenuItem_Click or
        /// folderItems_Click runs first and then reused by both, with the same three handlers.
        /// </summary>
        internal BackgroundWorker ScanBakGrndWorkr;
        /// <summary>
        /// Progress dialog of the most recently added file; replaced on each add and read by the
        /// scan progress and completion handlers.
        /// </summary>
        private ScanProgressView m_ScanProgressObj;
        /// <summary>
        /// Progress dialog of the running export; set before the export worker starts and cleared
        /// when it completes, so UpdateFolderNmInExpPrg does nothing while it is null.
        /// </summary>
        private ExportProgressView m_ExpProgressObj;
        /// <summary>
        /// Export worker, created on the first export and reused; progress reaches the dialog
        /// through the Update methods, not through the worker.
        /// </summary>
        private BackgroundWorker ExportBakGrndWorkr;
        #endregion

        #region Public Functions
        /// <summary>
        /// Constructor
        /// </summary>
        public OutlookStyleUIPresenter(OutlookStyleUIView p_OutlookStyleUIObj)
        {
            // The logger is created before Init, so Init's catch has something to log with.
            LogObj = new ExceptionLogger(CLASS_NAME);
            OutlookStyleUIObj = p_OutlookStyleUIObj;
            // Registers the view with ViewManager so code there can reach the window.
            ViewManager.StoreOutlookStyleUiObj(OutlookStyleUIObj);
            Init();
        }
        #endregion

        #region Init
        private void Init()
        {
            try
            {
                // Resets the static counter, so a new presenter starts from zero even if an
                // earlier one had added files.
                AddedFileCnt = 0;
                m_FilePaths = new List<string>();
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "Init", exe);
            }
        }
        #endregion

        #region ScanBakGrndWorkr_DoWork
        /// <summary>
        /// Runs on a thread-pool thread; the argument is the file or folder path given to
        /// RunWorkerAsync. Exceptions are logged here, so the completion handler sees no error and
        /// takes its normal path.
        /// </summary>
        internal void ScanBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ViewManager.ScanFolder(e.Argument.ToString());
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_DoWork", exe);
            }
        }
        #endregion

        #region ScanBakGrndWorkr_ProgressChanged
        internal void ScanBakGrndWorkr_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                  // Raised on the thread that started the worker, so the label is set directly; a
                  // report of 42 shows as "42%".
                  m_ScanProgressObj.LabelProgressPercent = Convert.ToString(e.ProgressPercentage) + "%";
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_ProgressChanged", exe);
            }
        }
        #endregion

        #region ScanBakGrndWorkr_RunWorkerCompleted
        internal void ScanBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Ends every scan, whether of a file or a folder: the trees are expanded and the
                // folder view, which folderItems_Click disables, is enabled again.
                OutlookStyleUIObj.ExpandAllTrees();
                OutlookStyleUIObj.folderView.Enabled = true;
                // The scan of an added file ends: its dialog closes.
                if (m_ScanProgressObj != null)
                {
                    m_ScanProgressObj.Close();
                }
            }
            catch (Exception exe)
            {
                // Re-enabled on failure too, so a failed completion doesn't leave the folder view
                // locked.
                OutlookStyleUIObj.folderView.Enabled = true;
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_RunWorkerCompleted", exe);
            }
        }
        #endregion

        #region GetFldrItems
        /// <summary>
        /// Get Folder Items
        /// </summary>
        /// <param name="p_NodeInfo">Node Info Object</param>
        private void GetFldrItems(object p_NodeInfo)
        {
            try
            {
                // The thread pool passes its state as object; any other type throws
                // InvalidCastException, which is logged.
                Common.NodeInfo l_objNodeInfo = (Common.NodeInfo)p_NodeInfo;
                ViewManager.GetFolderItems(l_objNodeInfo);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "GetFldrItems", exe);
            }
        }
        #endregion

        #region GetNamingConvFrmXML
        /// <summary>
        /// Get Naming Convention From Config XML
        /// </summary>
        /// <returns></returns>
        private List<string> GetNamingConvFrmXML()
        {
            List<string> l_lstNamingConv = new List<string>();
            try
            {
               
                // With no file there are no conventions, and the empty list is returned.
                if (File.Exists(UserInput.NamingConvXMLFilePath) == true)
                {
                    //get the naming conv
                    FileProtection l_objFileProtect = new FileProtection();
                    // The decrypted result is parsed below as XML text by LoadXml, not opened as a
                    // path.
                    string l_strDecrXMLFilePath = l_objFileProtect.DecryptXMLFile(UserInput.NamingConvXMLFilePath);

                    XmlDocument l_objConfigXml = new XmlDocument();
                    // A null resolver keeps external entities and DTDs from being fetched while
                    // loading.
                    l_objConfigXml.XmlResolver = null;
                    l_objConfigXml.LoadXml(l_strDecrXMLFilePath);

                    // Collects the Name attribute of every Convention element at any depth;
                    // elements named "A" and "B" plus one without Name give ["A", "B"].
                    XmlNodeList l_ConfigNodes = l_objConfigXml.GetElementsByTagName("Convention");
                    foreach (XmlNode l_ConfigNode in l_ConfigNodes)
                    {
                        if ((l_ConfigNode != null) && (l_ConfigNode.Attributes["Name"] != null))
                        {
                            l_lstNamingConv.Add(Convert.ToString(l_ConfigNode.Attributes["Name"].Value));
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "GetNamingConvFrmXML", exe);
            }
            // After a failure midway, the names read so far are still returned.
            return l_lstNamingConv;
        }
        #endregion

        #region InitializeControlLabelsFromResourceFile
        /// <summary>
        /// Initialize Control Labels From Resource File
        /// </summary>
        internal void InitializeControlLabelsFromResourceFile()
        {
            try
            {
                // The base name is this namespace plus ".OutlookComponent", looked up in the
                // view's assembly; the manager is stored in Common so other code reads strings
                // from the same one.
                SYSLocalLibrary.ClassResourceManager l_objResourceStrManager = new SYSLocalLibrary.ClassResourceManager(GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);
                Common.ClassObjects.ResourceStrManager = l_objResourceStrManager;
                // Panel captions are loaded only for panels the view shows; hidden panels keep
                // their existing text.
                if (OutlookStyleUIObj.ShowExNavigationMailPanel == true)
                {
                    OutlookStyleUIObj.NavigationMailPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_MAIL", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationCalendarPanel == true)
                {
                    OutlookStyleUIObj.NavigationCalendarPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_CALENDAR", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationContactsPanel == true)
                {
                    OutlookStyleUIObj.NavigationContactsPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_CONTACTS", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationTasksPanel == true)
                {
                    OutlookStyleUIObj.NavigationTasksPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_TASKS", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationNotesPanel == true)
                {
                    OutlookStyleUIObj.NavigationNotesPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_NOTES", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationJournalPanel == true)
                {
                    OutlookStyleUIObj.NavigationJournalPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_JOURNAL", Common.Strings.AppLanguage);
                }
                if (OutlookStyleUIObj.ShowExNavigationFolderListPanel == true)
                {
                    OutlookStyleUIObj.NavigationFolderListPanelText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST", Common.Strings.AppLanguage);
                }
                // Menu and toolbar texts are always set; several share a key, e.g. the add-file
                // menu item and the add-file button both use OUTLOOKSTYLEUIFORM_ADD_FILE.
                OutlookStyleUIObj.FileToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_FileToolStripMenuItemText", Common.Strings.AppLanguage);
                OutlookStyleUIObj.HelpToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_HelpToolStripMenuItemText", Common.Strings.AppLanguage);
                OutlookStyleUIObj.AddFileToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_ADD_FILE", Common.Strings.AppLanguage);
                OutlookStyleUIObj.ExportToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_EXPORT", Common.Strings.AppLanguage);
                OutlookStyleUIObj.AboutUsToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_ABOUT_US", Common.Strings.AppLanguage);
                OutlookStyleUIObj.HelpContentsToolStripMenuItem = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_HELP", Common.Strings.AppLanguage);
                OutlookStyleUIObj.exitToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_EXIT", Common.Strings.AppLanguage);
                OutlookStyleUIObj.activateToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_ACTIVATE", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStrpMnuItem_BuyText = Common.ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_BUY", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStripBtn_AddFileText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_ADD_FILE", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStripBtn_ExportText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_EXPORT", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStripBtn_ActivateText = Common.ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_ACTIVATE", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStrpBtn_CloseText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_CLOSE", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStripBtn_ExitText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_EXIT", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStrpMnuItem_CloseText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_CLOSE", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStripDropDownButtonText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW", Common.Strings.AppLanguage);
                OutlookStyleUIObj.toolStrpBtn_BuyText = Common.ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_BUY", Common.Strings.AppLanguage);
                OutlookStyleUIObj.horizontalToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW_HORIZONTAL", Common.Strings.AppLanguage);
                OutlookStyleUIObj.verticalToolStripMenuItemText = Common.ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW_VERTICAL", Common.Strings.AppLanguage);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "InitializeControlLabelsFromResourceFile", exe);
            }
        }
        #endregion

        #region CheckTheFolderContainsDXLFiles
        /// <summary>
        /// Check The Folder Contains DXL Files
        /// </summary>
        /// <param name="f_objFOVTreeView">Current Node</param>
        private void CheckTheFolderContainsDXLFiles(FOVTreeNode f_objFOVTreeView)
        {
            string[] l_arrAllDXLFiles = null;
            try
            {
                // A checked folder joins the export list only if it directly holds .dxl files,
                // since subfolders aren't searched; an unchecked folder is removed whatever it
                // holds. The Contains test keeps the list free of duplicates.
                if (f_objFOVTreeView.Checked == true)
                {
                    try
                    {
                        // With a three-letter extension pattern, GetFiles also matches longer
                        // extensions that begin with it, such as .dxlx.
                        l_arrAllDXLFiles = Directory.GetFiles(f_objFOVTreeView.Path, "*.dxl");
                    }
                    catch (Exception)
                    {
                        Console.WriteLine(f_objFOVTreeView.Path);
                    }
                    if (l_arrAllDXLFiles.Length > 0)
                    {
                        if (ViewManager.m_objCheckedFolderListForExport.Contains(f_objFOVTreeView.Path) == false)
                        {
                            ViewManager.m_objCheckedFolderListForExport.Add(f_objFOVTreeView.Path);
                        }
                    }
                }
                else
                {
                    // Unchecking removes the path even if another method, such as
                    // CheckAllTheChildNodes, added it, since both work on the same shared list.
                    if (ViewManager.m_objCheckedFolderListForExport.Contains(f_objFOVTreeView.Path) == true)
                    {
                        ViewManager.m_objCheckedFolderListForExport.Remove(f_objFOVTreeView.Path);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region CheckAllTheChildNodes
        /// <summary>
        /// Check All The Child Nodes
        /// </summary>
        /// <param name="folderView">Current Node</param>
        private void CheckAllTheChildNodes(ref FOVTreeNode folderView)
        {
            // Mirrors the check states of a node and all its descendants into ViewManager's export
            // list: the node itself first, then each child in order, recursing into children that
            // have children of their own.
            try
            {
                //Get the checked status
                if (folderView.Checked == true)
                {
                    //Check whether the node is not present already
                    if (ViewManager.m_objCheckedFolderListForExport.Contains(folderView.Path) == false)
                    {
                        ViewManager.m_objCheckedFolderListForExport.Add(folderView.Path);
                    }   
                }
                else
                {
                    // Unchecked nodes are taken out, so after each sync the list matches the
                    // current check marks.
                    if (ViewManager.m_objCheckedFolderListForExport.Contains(folderView.Path) == true)
                    {
                        ViewManager.m_objCheckedFolderListForExport.Remove(folderView.Path);
                    }
                }

                //Check whether the current node has children
                IEnumerable temp = folderView.GetChildNodes(true);
                // Each item is cast to FOVTreeNode; an item of another type throws, which is
                // logged and ends the walk at that point.
                IEnumerator iterator = temp.GetEnumerator();

                while (iterator.MoveNext()) 
                {
                    FOVTreeNode t1 = ((FOVTreeNode)iterator.Current);
                    // A child with children goes to the recursion, which also records the child
                    // itself; a leaf child is recorded here with the same add and remove rule.
                    if (t1.GetChildren(true) > 0)
                    {
                        // ref only matches the signature; the method never reassigns the node.
                        CheckAllTheChildNodes(ref t1);
                    }
                    else
                    {
                        if (t1.Checked == true)
                        {
                            if (ViewManager.m_objCheckedFolderListForExport.Contains(t1.Path) == false)
                            {
                                ViewManager.m_objCheckedFolderListForExport.Add(t1.Path);
                            }
                        }
                        else
                        {
                            if (ViewManager.m_objCheckedFolderListForExport.Contains(t1.Path) == true)
                            {
                                ViewManager.m_objCheckedFolderListForExport.Remove(t1.Path);
                            }
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "CheckAllTheChildNodes", exe);
            }
        }
        #endregion

        #region AfterExplorerTreeViewCheck
        /// <summary>
        /// After ExplorerTreeView Check
        /// </summary>
        /// <param name="p_strFolderNode">Checked Node</param>
        internal void AfterExplorerTreeViewCheck(FOVTreeNode p_strFolderNode)
        {
            string l_strFunctionName = "AfterExplorerTreeViewCheck";
            try
            {
                // Called by the view after a node's check box changes; the whole subtree is
                // synced, not just that node.
                CheckAllTheChildNodes(ref p_strFolderNode);
            }
            catch (Exception l_exec)
            {
                LogObj.LogError(CLASS_NAME, l_strFunctionName, l_exec);
            }
        }
        #endregion

        #region ListChecked
        /// <summary>
        /// Display names of checked nodes. The list is created on first use and kept across calls,
        /// so each call appends to earlier results.
        /// </summary>
        private List<string> lbCheckedNodes;
        /// <summary>
        /// List Checked
        /// </summary>
        internal void ListChecked(FOVTreeNode node)
        {
            if (lbCheckedNodes == null)
            {
                lbCheckedNodes = new List<string>();
            }
            if (node.Checked == true)
            {
                lbCheckedNodes.Add(node.DisplayName);
            }

            // Depth-first, parent before children: GetChild(true) gives the first child, and
            // NextSibling walks the rest until it returns null.
            for (FOVTreeNode currentNode = node.GetChild(true); currentNode != null; currentNode = currentNode.NextSibling)
            {

                this.ListChecked(currentNode);

            }

        }
        #endregion

        #region AddFolderToExportRecursively
        /// <summary>
        /// Walk the sub folders recursively and look for DXL files
        /// </summary>
        /// <param name="f_strFolderPath">Folder Path</param>
        /// <param name="f_IsToAdd">Checked Status</param>
        internal void AddFolderToExportRecursively(string f_strFolderPath, bool f_IsToAdd)
        {
            string l_strFunctionName = "AddFolderToExportRecursively";
            string[] l_arrSubDir = null;
            try
            {
                // A missing folder ends the walk quietly, without logging.
                if (Directory.Exists(f_strFolderPath) == true)
                {
                    // Every level has its own try. An error inside a deeper call is caught there,
                    // so the loop here goes on with the next subfolder; an error at this level
                    // ends this level.
                    l_arrSubDir = Directory.GetDirectories(f_strFolderPath);
                    foreach (string l_strDirPath in l_arrSubDir)
                    {
                        if (f_IsToAdd == true)
                        {
                            string[] l_arrAllDXLFiles = Directory.GetFiles(l_strDirPath, "*.dxl");
                        }
                        //Recursive logic to get the folders
                        AddFolderToExportRecursively(l_strDirPath, f_IsToAdd);
                    }
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, l_strFunctionName, exe);
            }
        }
        #endregion

        #region ProcessTheCheckedFolderInExplorerView
        /// <summary>
        /// ProcessTheCheckedFolderInExplorerView
        /// </summary>
        internal bool ProcessTheCheckedFolderInExplorerView()
        {
            string l_strFunctionName = "ProcessTheCheckedFolderInExplorerView";
            bool l_Return = false;
            try
            {
                //process each checked node
                if (ViewManager.m_objCheckedFolderListForExport.Count > 0)
                {
                    // Scans the checked folders one after another on the calling thread. Folders
                    // already in m_DicForScannedFolderMaintainer are skipped, so calling again
                    // with the same list scans only new ones.
                    foreach (string l_strFolderPath in ViewManager.m_objCheckedFolderListForExport)
                    {
                        //check whether the folder is not already processed
                        if (ViewManager.m_DicForScannedFolderMaintainer.ContainsKey(l_strFolderPath) == false)
                        {
                            ViewManager.ScanFolder(l_strFolderPath);
                        }
                    }
                    // True whenever the list was non-empty, even if every folder was skipped;
                    // false for an empty list or an exception.
                    l_Return = true;
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, l_strFunctionName, exe);
            }
            return l_Return;
        }

        #endregion

        #region addFileToolStripMenuItem_Click
        /// <summary>
        /// addFileToolStripMenuItem_Click
        /// </summary>
        internal void addFileToolStripMenuItem_Click()
        {
            try
            {
                AddFileView l_objAddFileView = new AddFileView();
                // Modal: the rest runs only after the user closes the add-file dialog.
                l_objAddFileView.ShowDialog();
                if (l_objAddFileView.AddFileCanceled == false)
                {
                    //Enable Close Button
                    OutlookStyleUIObj.toolStrpBtn_CloseEnable = true;
                    // The close controls are enabled before the duplicate check, so they turn on
                    // even when the path is refused.
                    OutlookStyleUIObj.toolStrpMnuItem_CloseEnable = true;

                    //Check if selectedfile path already exists in the list if it does then skip it 
                    if (m_FilePaths.Contains(l_objAddFileView.SelectedFilePath) == true)
                    {
                        OutlookStyleUIObj.ShowMessage(Common.Message.FILE_ALREADY_ADDED, PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.MessageBoxIcon_Information);
                        return;
                    }

                    m_FilePaths.Add(l_objAddFileView.SelectedFilePath);

                    //Store the scan type selected (manual or auto)
                    Common.Scantype = l_objAddFileView.SelectedScanMode;

                    // Counted only after the duplicate check, so refused paths don't raise the
                    // count.
                    AddedFileCnt = AddedFileCnt + 1;

                    // Automatic scans reset all views before the new file is scanned.
                    if (Common.Scantype == ScanType.Automatic)
                    {
                        OutlookStyleUIObj.InitializeAllViews();
                    }

                    FileInfo l_objFileInfo = new FileInfo(l_objAddFileView.SelectedFilePath);
                    // The creation time becomes text in the current culture's format.
                    string l_strCreatedDateTime = Convert.ToString(l_objFileInfo.CreationTime);
                    // Integer division truncates: 1536 bytes shows as "1", and a file under 1024
                    // bytes as "0".
                    string l_SizeInKB = Convert.ToString(l_objFileInfo.Length / 1024);

                    // A scan progress dialog for each file: it shows and stops the file it is built with.
                    {
                        m_ScanProgressObj = new ScanProgressView(l_objAddFileView.SelectedFilePath); //To Make the Scan Form.

                    }

                    // Each new dialog gets its own handler; the stop event hands back the path the
                    // dialog was built with.
                    m_ScanProgressObj.eStopScanBtnClicked += new ScanProgressView.StopScanBtnClicked(m_ScanProgressObj_eStopScanBtnClicked);
                    m_ScanProgressObj.LabelFileCreated = l_strCreatedDateTime;
                    m_ScanProgressObj.LabelSize = l_SizeInKB;

                    // The worker outlives the dialogs, and its handlers are wired only when it is
                    // created, so they are never added twice.
                    if (ScanBakGrndWorkr == null)
                    {
                        ScanBakGrndWorkr = new BackgroundWorker();
                        ScanBakGrndWorkr.WorkerReportsProgress = true;
                        ScanBakGrndWorkr.DoWork += new DoWorkEventHandler(ScanBakGrndWorkr_DoWork);
                        ScanBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScanBakGrndWorkr_RunWorkerCompleted);
                        ScanBakGrndWorkr.ProgressChanged += new ProgressChangedEventHandler(ScanBakGrndWorkr_ProgressChanged);
                    }
                    // The scan starts before the modal progress dialog is shown, so progress
                    // reports can reach the dialog while ShowDialog blocks the UI thread. The file is
                    // the argument that DoWork scans.
                    ScanBakGrndWorkr.RunWorkerAsync(l_objAddFileView.SelectedFilePath);

                    // Blocks until the scan completion handler closes the dialog.
                    m_ScanProgressObj.ShowDialog();
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "addFileToolStripMenuItem_Click", exe);
            }
        }
        #endregion

        #region m_ScanProgressObj_eStopScanBtnClicked
        /// <summary>
        /// m_ScanProgressObj_eStopScanBtnClicked
        /// </summary>
        /// <param name="p_FilePath"></param>
        void m_ScanProgressObj_eStopScanBtnClicked(string p_FilePath)
        {
            try
            {
                // Stops only the scan of the given file path.
                ViewManager.StopScan(p_FilePath);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "m_ScanProgressObj_eStopScanBtnClicked", exe);
            }

        }
        #endregion

        #region ReadAppSettings
        /// <summary>
        /// ReadAppSettings
        /// </summary>
        internal void ReadAppSettings()
        {
            try
            {
                //Open App.exe.Config
                System.Configuration.Configuration l_objConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                // A missing key gives a null entry, and .Value throws: reading stops there,
                // settings read before it keep their new values and later ones stay as they were.
                Common.Strings.Company = l_objConfig.AppSettings.Settings["Company"].Value;
                Common.Strings.Product = l_objConfig.AppSettings.Settings["Product"].Value;
                Common.Strings.Version = l_objConfig.AppSettings.Settings["Version"].Value;
                Common.Strings.VersionSequence = l_objConfig.AppSettings.Settings["VersionSequence"].Value;
                Common.Strings.ProductWebsite = l_objConfig.AppSettings.Settings["ProductWebsite"].Value;
                Common.Strings.BuyWebsite = l_objConfig.AppSettings.Settings["BuyWebsite"].Value;
                Common.Strings.ReleaseBuild = l_objConfig.AppSettings.Settings["ReleaseBuild"].Value;
                Common.Strings.ScanFileExt = l_objConfig.AppSettings.Settings["ScanFileExt"].Value;
                Common.Strings.ReaderName = l_objConfig.AppSettings.Settings["ReaderName"].Value;
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "ReadAppSettings", exe);
            }
        }
        #endregion

        #region CreateAppDir
        /// <summary>
        /// CreateAppDir
        /// </summary>
        internal bool CreateAppDir()
        {
            bool l_Return = false;
            //Create App Dir
            try
            {
                // The folder lies under the user's roaming application data folder, joined with
                // AppDirname.
                string l_strAppPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), UserInput.AppDirname);
                if (!Directory.Exists(l_strAppPath))
                {
                    try
                    {
                        Directory.CreateDirectory(l_strAppPath);
                        // The temp folder is created along with the app folder; the check below
                        // also covers an app folder that exists without it.
                        Directory.CreateDirectory(UserInput.TempFolderPath);
                    }
                    catch(Exception exe)
                    {
                        LogObj.LogError(CLASS_NAME, "ReadAppSettings", exe);
                    }
                }
                // Set even when creating the folder failed, so later code sees the intended path.
                Common.Strings.AppDirPath = l_strAppPath;
                if (Directory.Exists(UserInput.TempFolderPath) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(UserInput.TempFolderPath);
                    }
                    catch (Exception exe)
                    {
                        LogObj.LogError(CLASS_NAME, "ReadAppSettings", exe);
                    }
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "ReadAppSettings", exe);
            }
            return l_Return;
        }
        #endregion

        #region SetScanProgress
        /// <summary>
        /// SetScanProgress
        /// </summary>
        /// <param name="p_Percent"></param>
        internal void SetScanProgress(int p_Percent)
        {
            try
            {
                // Forwards a percent to the scan worker, and ProgressChanged then shows it on the
                // scan dialog; before the first scan there is no worker and the value is dropped.
                if (ScanBakGrndWorkr != null)
                {
                    ScanBakGrndWorkr.ReportProgress(p_Percent);
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "SetScanProgress", exe);
            }
        }
        #endregion

        #region GetFolderItems
        /// <summary>
        /// GetFolderItems
        /// </summary>
        /// <param name="p_FolderObj"></param>
        internal void GetFolderItems(object p_FolderObj)
        {
            try
            {
                // Returns at once while the item load runs on a pool thread, so anything
                // ViewManager.GetFolderItems does to controls has to be marshalled to their
                // thread.
                ThreadPool.QueueUserWorkItem(GetFldrItems, p_FolderObj);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "GetFolderItems", exe);
            }
        }
        #endregion

        #region SelectMailFolder
        /// <summary>
        /// SelectMailFolder
        /// </summary>
        /// <param name="p_ChkedNodeInfo"></param>
        internal void SelectMailFolder(object p_ChkedNodeInfo)
        {
            try
            {
                // The argument pairs a tree node's info with its new check state.
                Common.CheckFolderInfo l_objCheckFldrInfo = (Common.CheckFolderInfo)p_ChkedNodeInfo;

                Common.NodeInfo l_objNodeInfo = (Common.NodeInfo)l_objCheckFldrInfo.NodeInfo;
                // A node without info is logged and ignored.
                if (l_objNodeInfo == null)
                {
                    LogObj.LogError(CLASS_NAME, "SelectFolder", "NodeTag is null");
                    return;
                }
                // Only the folder ID and the check state are passed on; Fldr must be a Folder, or
                // the cast throws and is logged.
                ViewManager.AddFolderIdToSelectedList(((Folder)l_objNodeInfo.Fldr).m_objFolderID, l_objCheckFldrInfo.NodeChecked);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "SelectFolder", exe);
            }
        }

        #endregion

        #region exportToolStripMenuItem_Click
        /// <summary>
        /// Load Export Options Screen
        /// </summary>
        /// <param name="p_ExpType">Export Type</param>
        /// <param name="p_Item">Item to export</param>
        internal void exportToolStripMenuItem_Click(Common.ExportType p_ExpType, object p_Item)
        {

            try
            {
                #region Check For Demo

                if (Common.IsDemoVersion)
                {
                    // Demo builds see a notice, and the options dialog follows either way.
                    OutlookStyleUIObj.ShowMessage(Common.Message.DEMO_VERSION, PrinoVex.Gadgets.Choice.OK,
                        PrinoVex.Gadgets.IconType.MessageBoxIcon_Information);
                }
                #endregion
                
                #region Export Option View Screen


                // Conventions are read before the dialog opens so it can offer them in its combo
                // box.
                List<string> l_lstNamingConv = GetNamingConvFrmXML();

                //Launch export option screen
                ExportOptionView l_objExpOptView = new ExportOptionView();
                l_objExpOptView.ExpType = p_ExpType;

                // A folder export starts from an empty mail-folder selection.
                if (p_ExpType == Common.ExportType.ExpFolders)
                {
                    if (ViewManager.m_SelectedMailFolders != null)
                    {
                        ViewManager.m_SelectedMailFolders.Clear();
                    }
                }

                l_objExpOptView.AddNamingConvToComboBox(l_lstNamingConv);
                // Modal; ExportCanceled and the chosen options are read after it closes.
                l_objExpOptView.ShowDialog();
                #endregion
                if (l_objExpOptView.ExportCanceled == true)
                {
                    // Disposed here only on cancel; the accepted dialog's values are read below.
                    l_objExpOptView.Dispose();
                    l_objExpOptView = null;
                    return;
                }
                #region Initialize Export Infomation

                // Every choice goes into one ExportInfo, which is the only argument the export
                // worker receives.
                Common.ExportInfo objExportInfo = new Common.ExportInfo();
                // The three radio buttons each set exactly one of the three flags to true; if none
                // is checked, all three keep their defaults.
                if (l_objExpOptView.rdbHierarchy.Checked == true) //hierarchy
                {
                    objExportInfo.MaintainHeirarchy = true;
                    objExportInfo.FlatHierachy = false;
                    objExportInfo.StoreInSourceFile = false;

                }
                else if (l_objExpOptView.rdbNoHierarchy.Checked == true) //flat
                {
                    objExportInfo.FlatHierachy = true;
                    objExportInfo.MaintainHeirarchy = false;
                    objExportInfo.StoreInSourceFile = false;


                }
                else if (l_objExpOptView.rdbSameSource.Checked == true) //source file
                {
                    objExportInfo.FlatHierachy = false;
                    objExportInfo.MaintainHeirarchy = false;
                    objExportInfo.StoreInSourceFile = true;
                }
                objExportInfo.ExportType = p_ExpType;
                // PST writes a single file, so DestPath is a file: "D:\out\mail.pst" gives the
                // name "mail" and the folder "D:\out". The split settings apply only here.
                if (l_objExpOptView.ExpAs == Common.ExportAs.PST)
                {
                    objExportInfo.WriterName = "PST";
                    objExportInfo.ExpAs = Common.ExportAs.PST;
                    objExportInfo.DestFilePath = l_objExpOptView.DestPath;
                    objExportInfo.DestFileNameWithOutExt = Path.GetFileNameWithoutExtension(l_objExpOptView.DestPath);
                    objExportInfo.DestFolderPath = Path.GetDirectoryName(l_objExpOptView.DestPath);
                    //Path for generating Log.
                    objExportInfo.ShortFolderPath = objExportInfo.DestFolderPath;
                    objExportInfo.IsSplitPSTSelected = l_objExpOptView.IsSplitPSTSelected;
                    objExportInfo.SplitCount = l_objExpOptView.SplitCount;
                }
                else if (l_objExpOptView.ExpAs == Common.ExportAs.MSG)
                {
                    objExportInfo.WriterName = "MSG";
                    objExportInfo.ExpAs = Common.ExportAs.MSG;
                    objExportInfo.DestFilePath = "";
                    objExportInfo.DestFileNameWithOutExt = "";
                    objExportInfo.DestFolderPath = l_objExpOptView.DestPath;
                    //Path for generating Log.
                    objExportInfo.ShortFolderPath = objExportInfo.DestFolderPath;
                    objExportInfo.NameConv = l_objExpOptView.NameConv;
                }
                else if (l_objExpOptView.ExpAs == Common.ExportAs.EML)
                {
                    objExportInfo.WriterName = "EML";
                    objExportInfo.ExpAs = Common.ExportAs.EML;
                    objExportInfo.DestFilePath = "";
                    objExportInfo.DestFileNameWithOutExt = "";
                    objExportInfo.DestFolderPath = l_objExpOptView.DestPath;
                    //Path for generating Log.
                    objExportInfo.ShortFolderPath = objExportInfo.DestFolderPath;
                    objExportInfo.NameConv = l_objExpOptView.NameConv;
                }
                else if (l_objExpOptView.ExpAs == Common.ExportAs.PDF)
                {
                    objExportInfo.WriterName = "PDF";
                    objExportInfo.ExpAs = Common.ExportAs.PDF;
                    objExportInfo.DestFilePath = "";
                    objExportInfo.DestFileNameWithOutExt = "";
                    objExportInfo.DestFolderPath = l_objExpOptView.DestPath;
                    //Path for generating Log.
                    objExportInfo.ShortFolderPath = objExportInfo.DestFolderPath;
                    objExportInfo.NameConv = l_objExpOptView.NameConv;
                }

                // A null item leaves ExportItem at its default.
                if (p_Item != null)
                {
                    objExportInfo.ExportItem = p_Item;
                }
                #endregion

                #region Export Process
                // A fresh progress dialog for each export, with its stop button wired before the
                // worker can report to it.
                m_ExpProgressObj = new ExportProgressView(); //To Make the export progress form.
                m_ExpProgressObj.eExportStopBtnClicked += new ExportProgressView.ExportStopBtnClicked(m_ExpProgressObj_eExportStopBtnClicked);
                // Handlers are wired only when the worker is created, so repeated exports don't
                // run them twice.
                if (ExportBakGrndWorkr == null)
                {
                    ExportBakGrndWorkr = new BackgroundWorker();
                    ExportBakGrndWorkr.DoWork += new DoWorkEventHandler(ExportBakGrndWorkr_DoWork);
                    ExportBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ExportBakGrndWorkr_RunWorkerCompleted);
                }
                // Started before the modal dialog, as with the scan, so updates can reach the
                // dialog while ShowDialog blocks.
                ExportBakGrndWorkr.RunWorkerAsync(objExportInfo);
                m_ExpProgressObj.ShowDialog();
                #endregion

            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "exportToolStripMenuItem_Click", exe);
            }
        }
        #endregion

        #region GetCheckedNodes
        private List<string> checkedNodes;

        /// <summary>
        /// Get Checked Nodes
        /// </summary>
        private void GetCheckedNodes(FOVTreeNode folderView)
        {
            try
            {
                // checkedNodes must exist before the first call; the walk appends checked paths,
                // parent before children.
                if (folderView.Checked == true)
                {
                    checkedNodes.Add(folderView.Path);
                }

                for (FOVTreeNode currentNode = folderView.GetChild(true); currentNode != null; currentNode = currentNode.NextSibling)
                {
                    this.GetCheckedNodes(currentNode);
                }
            }
            catch (Exception ex)
            {
                // The message and the stack trace are logged as two separate entries.
                LogObj.LogError(CLASS_NAME, "GetCheckedNodes", ex.Message);
                LogObj.LogError(CLASS_NAME, "GetCheckedNodes", ex.StackTrace);
            }
        }
        #endregion

        #region folderItems_Click
        /// <summary>
        /// Folder Items Click event
        /// </summary>
        /// <param name="p_FolderPath">Folder Path</param>
        internal void folderItems_Click(string p_FolderPath)
        {
            string l_strFunctionName = "folderItems_Click";
            try
            {
                // Same lazily created worker and handlers as the add-file path.
                if (ScanBakGrndWorkr == null)
                {
                    ScanBakGrndWorkr = new BackgroundWorker();
                    ScanBakGrndWorkr.WorkerReportsProgress = true;
                    ScanBakGrndWorkr.DoWork += new DoWorkEventHandler(ScanBakGrndWorkr_DoWork);
                    ScanBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScanBakGrndWorkr_RunWorkerCompleted);
                    ScanBakGrndWorkr.ProgressChanged += new ProgressChangedEventHandler(ScanBakGrndWorkr_ProgressChanged);
                }
                // Disabled before the scan starts, and the completion handler re-enables it. If
                // the worker is still busy, RunWorkerAsync throws InvalidOperationException, which
                // is logged, and the view stays disabled until the running scan completes.
                OutlookStyleUIObj.folderView.Enabled = false;
                ScanBakGrndWorkr.RunWorkerAsync(p_FolderPath);
            }
            catch (Exception l_exec)
            {
                LogObj.LogError(CLASS_NAME, l_strFunctionName, l_exec);
            }
        }

        #endregion

        #region f_ExpOptView_evt_IsFoldSelectedForExp
        /// <summary>
        /// f_ExpOptView_evt_IsFoldSelectedForExp
        /// </summary>
        /// <returns></returns>
        private bool f_ExpOptView_evt_IsFoldSelectedForExp()
        {
            try
            {
                // False on an exception as well as when no node in the folder-list tree is
                // checked.
                return OutlookStyleUIObj.IsAnyNodeChked(Common.TreeName.sysTreeView_FolderList);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "f_ExpOptView_evt_IsFoldSelectedForExp", exe);
            }
            return false;
        }
        #endregion

        #region f_ExpOptView_evt_TreeViewAfterChk
        /// <summary>
        /// Matches ProcessAfterCheck so that method can be handed to Invoke.
        /// </summary>
        delegate void Del_ProcessAfterCheck(TreeNode p_TreeNode);
        /// <summary>
        /// f_ExpOptView_evt_TreeViewAfterChk
        /// </summary>
        /// <param name="e">Checked Tree Node</param>
        private void f_ExpOptView_evt_TreeViewAfterChk(TreeNode e)
        {
            try
            {

                // From another thread, the check is run on the view's thread, and this call waits
                // for it to finish.
                if (OutlookStyleUIObj.InvokeRequired)
                {
                    OutlookStyleUIObj.Invoke(new Del_ProcessAfterCheck(OutlookStyleUIObj.ProcessAfterCheck), new object[] { e });
                    return;
                }
                OutlookStyleUIObj.ProcessAfterCheck(e);

            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "f_ExpOptView_evt_TreeViewAfterChk", exe);
            }


        }
        #endregion

        #region f_ExpOptView_m_evtChkIfMailSelExp
        /// <summary>
        /// f_ExpOptView_m_evtChkIfMailSelExp
        /// </summary>
        /// <returns></returns>
        private bool f_ExpOptView_m_evtChkIfMailSelExp()
        {
            // Answers from ViewManager's flag; nothing is computed here.
            return ViewManager.m_MailFolderSelected;
        }
        #endregion

        #region UpdateFolderNmInExpPrg
        /// <summary>
        /// Update Folder Name In ExportProgress
        /// </summary>
        /// <param name="p_StrFolderNm">FolderName</param>
        delegate void UpdateExpPrg(string p_Value);
        internal void UpdateFolderNmInExpPrg(string p_StrFolderNm)
        {
            try
            {
                // Does nothing when no export dialog exists, e.g. after the completion handler has
                // cleared it.
                if (m_ExpProgressObj != null)
                {
                    if (m_ExpProgressObj.InvokeRequired)
                    {
                        // Re-enters this method on the dialog's thread, where InvokeRequired is
                        // false. Invoke waits, so the exporting thread pauses until the label is
                        // set.
                        m_ExpProgressObj.Invoke(new UpdateExpPrg(UpdateFolderNmInExpPrg), new object[] { p_StrFolderNm });
                        return;
                    }
                    m_ExpProgressObj.sysLabel_FolderNameText = p_StrFolderNm;
                }
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "UpdateFolderNmInExpPrg", exe);
            }
        }
        #endregion

        #region UpdateItemCntInExpPrg
        /// <summary>
        /// Update Item Count In ExportProgress
        /// </summary>
        /// <param name="p_ItemCnt">ItemCount</param>
        internal void UpdateItemCntInExpPrg(string p_ItemCnt)
        {
            try
            {
                // Same marshalling as the folder-name update, here for the item-count label.
                if (m_ExpProgressObj.InvokeRequired)
                {
                    m_ExpProgressObj.Invoke(new UpdateExpPrg(UpdateItemCntInExpPrg), new object[] { p_ItemCnt });
                    return;
                }
                m_ExpProgressObj.sysLabel_ItemCountText = p_ItemCnt;
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "UpdateItemCntInExpPrg", exe);
            }
        }
        #endregion

        #region m_ExpProgressObj_eExportStopBtnClicked
        /// <summary>
        /// Export Progress Stop Btn Event
        /// </summary>
        void m_ExpProgressObj_eExportStopBtnClicked()
        {
            try
            {
                // The flag is set before StopExport and reset by the completion handler, so the
                // next export starts clear.
                ViewManager.m_ExpStopFlag = true;
                ViewManager.StopExport();
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "m_ExpProgressObj_eExportStopBtnClicked", exe);
            }
        }
        #endregion

        #region ExportBakGrndWorkr_RunWorkerCompleted
        /// <summary>
        /// ExportBakGrndWorkr_RunWorkerCompleted
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArg</param>
        private void ExportBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Read before Close so a user stop is known; only an export that wasn't stopped
                // ends with the completion message.
                bool l_IsExpStop = m_ExpProgressObj.m_ExportStopped;
                // Cleared here, as the counterpart of the flag that DoWork sets.
                ViewManager.ExportFlag = false;

                ViewManager.m_ExpStopFlag = false;
                m_ExpProgressObj.Close();
                if (l_IsExpStop == false)
                {
                    OutlookStyleUIObj.ShowMessage(Common.Message.EXPORT_COMPLETE, PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.MessageBoxIcon_Information);
                }
                // Disposed after the message: under Mono, a dialog disposed inside its own modal
                // loop makes the message box return unseen and its ShowDialog never return.
                m_ExpProgressObj.Dispose();
                // Cleared so that later folder-name updates do nothing.
                m_ExpProgressObj = null;
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "ExportBakGrndWorkr_RunWorkerCompleted", exe);
            }
        }
        #endregion

        #region ExportBakGrndWorkr_DoWork
        /// <summary>
        /// ExportBakGrndWorkr_DoWork
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArg</param>
        private void ExportBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {

                // The argument is the ExportInfo built by exportToolStripMenuItem_Click.
                Common.ExportInfo p_ExptInfo = (Common.ExportInfo)e.Argument;
                // Set just before Export and cleared by the completion handler, so it marks a
                // running export.
                ViewManager.ExportFlag = true;
                ViewManager.Export(p_ExptInfo);
            }
            catch (Exception exe)
            {
                // Logged here, so the completion handler still closes the dialog and, unless the
                // export was stopped, reports completion.
                LogObj.LogError(CLASS_NAME, "ExportBakGrndWorkr_DoWork", exe);
            }
        }
        #endregion

        #region IsItemsSelected
        /// <summary>
        /// IsItemsSelected
        /// </summary>
        /// <returns></returns>
        internal bool IsItemsSelected()
        {
            bool l_Return = false;
            try
            {
                // Also false when the check throws.
                l_Return = ViewManager.IsItemsSelected();
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "IsItemsSelected", exe);
            }
            return l_Return;
        }
        #endregion

        #region RemoveFileInfoFrmDtStruct
        /// <summary>
        /// RemoveFileInfoFrmDtStruct
        /// </summary>
        /// <param name="p_FilePath">FilePath</param>
        internal void RemoveFileInfoFrmDtStruct(string p_FilePath)
        {
            try
            {
                // Removes the path from the local list if it is there, then lowers the count and
                // has ViewManager drop its data for the file.
                if ((m_FilePaths != null) && (m_FilePaths.Contains(p_FilePath) == true))
                {
                    m_FilePaths.Remove(p_FilePath);
                }
                AddedFileCnt = AddedFileCnt - 1;
                ViewManager.RemoveFileInfoFrmDtStruct(p_FilePath);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "RemoveFileInfoFrmDtStruct", exe);
            }
        }
        #endregion

        #region CheckCkBox
        /// <summary>
        /// CheckCkBox
        /// </summary>
        /// <param name="p_strView">TreeName</param>
        /// <param name="p_checked">checked</param>
        internal void CheckCkBox(string p_strView, bool p_checked)
        {
            try
            {
                // Forwards the tree name and state to ViewManager; this class keeps no check-box
                // state of its own.
                ViewManager.CheckCKBox(p_strView, p_checked);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "CheckCkBox", exe);
            }
        }    
        #endregion

        #region StoreCkBoxValue
        /// <summary>
        /// StoreCkBoxValue
        /// </summary>
        /// <param name="p_strView">TreeName</param>
        /// <param name="p_Checked">checked</param>
        internal void StoreCkBoxValue(string p_strView, bool p_Checked)
        {
            try
            {
                // Has ViewManager store the check state for the named tree.
                ViewManager.StoreCkBoxValue(p_strView, p_Checked);
            }
            catch (Exception exe)
            {
                LogObj.LogError(CLASS_NAME, "CheckCkBoxAfterAssignDT", exe);
            }
        }
        #endregion
    }
}
