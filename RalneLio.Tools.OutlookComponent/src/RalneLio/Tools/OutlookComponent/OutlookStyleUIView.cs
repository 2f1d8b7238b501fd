/*
 * Main window of the mail viewer: the constructor builds the designer controls, creates the
 * presenter with this form and removes the navigation tabs whose flags are off, and Load then has
 * the presenter read settings, create the application folder and load captions before ViewManager
 * places the item list and the preview. Menu and toolbar handlers hand their work to the
 * presenter. The internal members let other classes set captions, place views, fill the folder
 * trees and forward progress. Every tree node carries a Common.NodeInfo in its Tag, and the tree
 * helpers find nodes either by full path or by testing that tag. m_objContextItem links the
 * right-clicked list item to the context menu's Export.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using LogicNP.FolderViewControl;
using Logger;
using PrinoVex.Gadgets;
using TORTEZA.SysMessagingItems;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The main window: navigation panes with the folder explorer and the folder trees, the item
    /// list and the preview. Its presenter and ViewManager do the work.
    /// </summary>
    public partial class OutlookStyleUIView : Form
    {
        #region Declarations
        /// <summary>
        /// Serves as the logger's name and as the first argument of every LogError call in this
        /// class.
        /// </summary>
        private const string CLASS_NAME = "OutlookStyleUIView";
        private ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        /// <summary>
        /// Created in the constructor only after InitializeComponent, so the form's controls
        /// already exist when the presenter receives the form.
        /// </summary>
        internal OutlookStyleUIPresenter m_objPresenter;
        /// <summary>
        /// Set by ShowContextMenu just before the context menu opens, and read by the menu's
        /// Export; it keeps the last right-clicked item until the next right-click.
        /// </summary>
        private object m_objContextItem;
        /// <summary>
        /// Every flag starts true, and a false flag makes ShowNavigationPanels take that pane's tab
        /// out of tabControl_Navigation.
        /// </summary>
        private bool m_ShowExNavigationMailPanel = true;
        private bool m_ShowExNavigationCalendarPanel = true;
        private bool m_ShowExNavigationContactsPanel = true;
        private bool m_ShowExNavigationTasksPanel = true;
        private bool m_ShowExNavigationNotesPanel = true;
        private bool m_ShowExNavigationJournalPanel = true;
        private bool m_ShowExNavigationFolderListPanel = true;
        #endregion

        #region Constructor
        public OutlookStyleUIView()
        {
            // Must run first: ShowNavigationPanels removes tab pages that the designer code
            // creates.
            InitializeComponent();
            m_objPresenter = new OutlookStyleUIPresenter(this);
            // Runs in the constructor, before Load, so a hidden pane is gone before the form is
            // first shown.
            ShowNavigationPanels();
        }
        #endregion

        #region Navigation panes
        internal bool ShowExNavigationMailPanel { get { return m_ShowExNavigationMailPanel; } }
        internal bool ShowExNavigationCalendarPanel { get { return m_ShowExNavigationCalendarPanel; } }
        internal bool ShowExNavigationContactsPanel { get { return m_ShowExNavigationContactsPanel; } }
        internal bool ShowExNavigationTasksPanel { get { return m_ShowExNavigationTasksPanel; } }
        internal bool ShowExNavigationNotesPanel { get { return m_ShowExNavigationNotesPanel; } }
        internal bool ShowExNavigationJournalPanel { get { return m_ShowExNavigationJournalPanel; } }
        internal bool ShowExNavigationFolderListPanel { get { return m_ShowExNavigationFolderListPanel; } }

        /// <summary>
        /// Write-only setters: the caption lives only on the tab page, and the form keeps no copy
        /// of it.
        /// </summary>
        internal string NavigationMailPanelText { set { exNavigationPanel_Mail.Text = value; } }
        internal string NavigationCalendarPanelText { set { exNavigationPanel_Calendar.Text = value; } }
        internal string NavigationContactsPanelText { set { exNavigationPanel_Contacts.Text = value; } }
        internal string NavigationTasksPanelText { set { exNavigationPanel_Tasks.Text = value; } }
        internal string NavigationNotesPanelText { set { exNavigationPanel_Notes.Text = value; } }
        internal string NavigationJournalPanelText { set { exNavigationPanel_Journal.Text = value; } }
        internal string NavigationFolderListPanelText { set { exNavigationPanel_FolderList.Text = value; } }

        /// <summary>
        /// Keeps only the panes whose ShowExNavigation flag is set.
        /// </summary>
        private void ShowNavigationPanels()
        {
            if (!ShowExNavigationMailPanel) tabControl_Navigation.TabPages.Remove(exNavigationPanel_Mail);
            if (!ShowExNavigationCalendarPanel) tabControl_Navigation.TabPages.Remove(exNavigationPanel_Calendar);
            if (!ShowExNavigationContactsPanel) tabControl_Navigation.TabPages.Remove(exNavigationPanel_Contacts);
            if (!ShowExNavigationTasksPanel) tabControl_Navigation.TabPages.Remove(exNavigationPanel_Tasks);
            if (!ShowExNavigationNotesPanel) tabControl_Navigation.TabPages.Remove(exNavigationPanel_Notes);
            if (!ShowExNavigationJournalPanel) tabControl_Navigation.TabPages.Remove(exNavigationPanel_Journal);
            if (!ShowExNavigationFolderListPanel) tabControl_Navigation.TabPages.Remove(exNavigationPanel_FolderList);
        }

        /// <summary>
        /// The selected tab's Name, which is the control name and not its shown Text, becomes the
        /// shared Common.CurrentContext. SelectedTab is null when no page is selected, and the
        /// context then keeps its last value.
        /// </summary>
        private void tabControl_Navigation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl_Navigation.SelectedTab != null)
            {
                Common.CurrentContext = tabControl_Navigation.SelectedTab.Name;
            }
        }
        #endregion

        #region Captions and enable flags
        internal string FileToolStripMenuItemText { set { fileToolStripMenuItem.Text = value; } }
        internal string HelpToolStripMenuItemText { set { helpToolStripMenuItem.Text = value; } }
        internal string AddFileToolStripMenuItemText { set { addFileToolStripMenuItem.Text = value; } }
        internal string ExportToolStripMenuItemText { set { exportToolStripMenuItem.Text = value; } }
        internal string AboutUsToolStripMenuItemText { set { aboutUsToolStripMenuItem.Text = value; } }
        internal string HelpContentsToolStripMenuItem { set { helpContentsToolStripMenuItem.Text = value; } }
        internal string exitToolStripMenuItemText { set { exitToolStripMenuItem.Text = value; } }
        internal string activateToolStripMenuItemText { set { activateToolStripMenuItem.Text = value; } }
        internal string toolStrpMnuItem_BuyText { set { toolStrpMnuItem_Buy.Text = value; } }
        internal string toolStrpMnuItem_CloseText { set { toolStrpMnuItem_Close.Text = value; } }
        internal string toolStripBtn_AddFileText { set { toolStripBtn_AddFile.Text = value; } }
        internal string toolStripBtn_ExportText { set { toolStripBtn_Export.Text = value; } }
        internal string toolStripBtn_ActivateText { set { toolStripBtn_Activate.Text = value; } }
        internal string toolStrpBtn_CloseText { set { toolStrpBtn_Close.Text = value; } }
        internal string toolStripBtn_ExitText { set { toolStripBtn_Exit.Text = value; } }
        internal string toolStrpBtn_BuyText { set { toolStrpBtn_Buy.Text = value; } }
        internal string toolStripDropDownButtonText { set { toolStripDropDownButton.Text = value; } }
        internal string horizontalToolStripMenuItemText { set { horizontalToolStripMenuItem.Text = value; } }
        internal string verticalToolStripMenuItemText { set { verticalToolStripMenuItem.Text = value; } }
        internal bool toolStrpBtn_CloseEnable { set { toolStrpBtn_Close.Enabled = value; } }
        internal bool toolStrpMnuItem_CloseEnable { set { toolStrpMnuItem_Close.Enabled = value; } }
        #endregion

        #region Form events
        /// <summary>
        /// The steps run in this order: settings, application folder, captions, title, then views.
        /// An exception skips every later step and is only logged, so the form still opens; if
        /// CreateAppDir throws, for example, there are no captions and no item views.
        /// </summary>
        private void OutlookStyleUIView_Load(object sender, EventArgs e)
        {
            try
            {
                m_objPresenter.ReadAppSettings();
                m_objPresenter.CreateAppDir();
                m_objPresenter.InitializeControlLabelsFromResourceFile();
                Text = Common.Strings.Product;
                InitializeAllViews();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OutlookStyleUIView_Load", ex);
            }
        }

        /// <summary>
        /// Only the clicked node's Path string reaches the presenter.
        /// </summary>
        private void folderView_FolderClick(object sender, FOVTreeNodeEventArgs e)
        {
            m_objPresenter.folderItems_Click(e.Node.Path);
        }

        /// <summary>
        /// Unlike the click handler, this passes the node object itself, so the presenter can read
        /// its checked state.
        /// </summary>
        private void folderView_FolderCheck(object sender, FOVTreeNodeEventArgs e)
        {
            m_objPresenter.AfterExplorerTreeViewCheck(e.Node);
        }
        #endregion

        #region Menu and toolbar
        private void addFile_Click(object sender, EventArgs e)
        {
            m_objPresenter.addFileToolStripMenuItem_Click();
        }

        /// <summary>
        /// Closes the last added file; Close stays enabled while files remain.
        /// </summary>
        private void closeFile_Click(object sender, EventArgs e)
        {
            // Needs m_FilePaths to hold at least one path. The last entry is taken as the most
            // recently added file and is handed to the presenter for removal.
            m_objPresenter.RemoveFileInfoFrmDtStruct(m_objPresenter.m_FilePaths[m_objPresenter.m_FilePaths.Count - 1]);
            // Both Close controls are set together from the count of remaining files. With two
            // files, one close leaves a count of 1 and they stay enabled; closing the last file
            // leaves 0 and disables both.
            toolStrpBtn_CloseEnable = toolStrpMnuItem_CloseEnable = m_objPresenter.m_FilePaths.Count > 0;
        }

        private void exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Horizontal puts the split container's two panels one above the other.
        /// </summary>
        private void horizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            splitContainer_View.Orientation = Orientation.Horizontal;
        }

        /// <summary>
        /// Vertical puts the two panels side by side.
        /// </summary>
        private void verticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            splitContainer_View.Orientation = Orientation.Vertical;
        }

        private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Three lines: company, product and "Version " followed by the version string.
            // ShowMessage uses the form's caption as the title.
            ShowMessage(Common.Strings.Company + Environment.NewLine + Common.Strings.Product + Environment.NewLine + "Version " + Common.Strings.Version, Choice.OK, IconType.MessageBoxIcon_Information);
        }

        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the product website through the shell; any failure, such as no handler for
                // the address, is logged and nothing is shown to the user.
                System.Diagnostics.Process.Start(Common.Strings.ProductWebsite);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "helpContentsToolStripMenuItem_Click", ex);
            }
        }

        private void buy_Click(object sender, EventArgs e)
        {
            // Shown modeless and owned by this form, so it stays above the main window without
            // blocking it.
            new View.ViewerProView().Show(this);
        }

        /// <summary>
        /// No licence can be made or accepted here: the licence text is shown and the demo stays.
        /// </summary>
        private void activate_Click(object sender, EventArgs e)
        {
            Util.ShowAlert(MailExaminer.Classes.MessageClassLic.HeaderCaption, MailExaminer.Classes.MessageClassLic.FailingMessage, Choice.OK);
        }
        #endregion

        #region Export
        /// <summary>
        /// Export (menu and toolbar): the mails checked in the list or, when none is checked, the
        /// folders checked in the folder explorer, scanned first if they were never clicked.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Checked list items take precedence; the folders checked in the explorer are used
            // only when no list item is checked.
            if (m_objPresenter.IsItemsSelected())
            {
                m_objPresenter.exportToolStripMenuItem_Click(Common.ExportType.ExpAllSelectedItem, null);
                return;
            }
            m_objPresenter.ProcessTheCheckedFolderInExplorerView();
            m_objPresenter.exportToolStripMenuItem_Click(Common.ExportType.ExpFolders, null);
        }

        /// <summary>
        /// Export in the list's context menu: the item that was right-clicked.
        /// </summary>
        private void exportItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item comes from ShowContextMenu, which stores it before opening this menu.
            m_objPresenter.exportToolStripMenuItem_Click(Common.ExportType.ExpCurrentItem, m_objContextItem);
        }
        #endregion

        #region Members for the presenter and ViewManager
        /// <summary>
        /// Returns whatever Util.ShowAlert returns, so the caller can test which button was chosen.
        /// </summary>
        internal DialogResult ShowMessage(string p_strMessage, Choice p_Choice, IconType p_IconType)
        {
            return Util.ShowAlert(Text, p_strMessage, p_Choice);
        }

        /// <summary>
        /// Creates and places the mail list and the mail preview, empty.
        /// </summary>
        internal void InitializeAllViews()
        {
            ViewManager.DisplayView(new string[2] { "MailsViewUserControl", "MailViewUserControl" }, true);
        }

        /// <summary>
        /// Puts a view in the container that its NavigationInfoAttribute names, in front of the
        /// views already there.
        /// </summary>
        internal void LoadView(ViewAttributes p_ViewAttr, IView p_IView)
        {
            // p_IView must be a Control; any other implementation throws InvalidCastException
            // here.
            Control l_objView = (Control)p_IView;
            // Searches nested controls too; when several controls share the name, the first one
            // found is used.
            Control[] l_arrContainers = Controls.Find(p_ViewAttr.ParentContainer, true);
            // When the container is missing, the view is logged and dropped rather than added
            // anywhere.
            if (l_arrContainers.Length == 0)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadView", "No container " + p_ViewAttr.ParentContainer + " for " + p_ViewAttr.Name);
                return;
            }
            // Fill docking together with BringToFront leaves earlier views in the container
            // underneath, and the newest view covers them.
            l_objView.Dock = DockStyle.Fill;
            l_arrContainers[0].Controls.Add(l_objView);
            l_objView.BringToFront();
        }

        /// <summary>
        /// Covers all seven trees listed by GetTrees.
        /// </summary>
        internal void ExpandAllTrees()
        {
            foreach (TreeView l_objTree in GetTrees())
            {
                l_objTree.ExpandAll();
            }
        }

        internal bool IsAnyNodeChked(Common.TreeName p_TreeName)
        {
            return IsAnyNodeChked(GetTree(p_TreeName).Nodes);
        }

        /// <summary>
        /// Depth-first search that stops at the first checked node at any depth; an empty
        /// collection returns false.
        /// </summary>
        private bool IsAnyNodeChked(TreeNodeCollection p_Nodes)
        {
            foreach (TreeNode l_objNode in p_Nodes)
            {
                if (l_objNode.Checked || IsAnyNodeChked(l_objNode.Nodes))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows a check made in the export options' folder tree in the Folder List tree.
        /// </summary>
        internal void ProcessAfterCheck(TreeNode p_TreeNode)
        {
            // Matched by FullPath, the node texts joined by the tree's PathSeparator, so both
            // trees must have the same texts along the path. With no match, nothing changes.
            TreeNode l_objNode = FindNode(sysTreeView_FolderList.Nodes, p_TreeNode.FullPath);
            if (l_objNode != null)
            {
                l_objNode.Checked = p_TreeNode.Checked;
            }
        }

        /// <summary>
        /// With no selected node in that tree, nothing changes.
        /// </summary>
        internal void CheckSelectedTreeViewNode(Common.TreeName p_TreeName, bool p_Checked)
        {
            TreeView l_objTree = GetTree(p_TreeName);
            if (l_objTree.SelectedNode != null)
            {
                l_objTree.SelectedNode.Checked = p_Checked;
            }
        }

        /// <summary>
        /// Adds a scanned file, or one of its folders, to the Folder List tree and, for mail
        /// folders, to the Mail tree. Folders go under their parent folder, else under their file.
        /// </summary>
        internal void AddFolderToTreeView(Common.NodeInfo p_NodeInfo)
        {
            // A file gets one new node in each of the two trees, named by the file name without
            // its directory; both nodes share the same NodeInfo tag.
            if (p_NodeInfo.Nodetype == Common.NodeType.FileNode)
            {
                foreach (TreeView l_objTree in new TreeView[] { sysTreeView_FolderList, sysTreeView_Mails })
                {
                    TreeNode l_objFileNode = new TreeNode(Path.GetFileName(p_NodeInfo.FilePath));
                    l_objFileNode.Tag = p_NodeInfo;
                    l_objTree.Nodes.Add(l_objFileNode);
                }
                return;
            }
            // A folder entry whose Fldr is not a Folder is dropped silently.
            Folder l_objFolder = p_NodeInfo.Fldr as Folder;
            if (l_objFolder == null)
            {
                return;
            }
            foreach (TreeView l_objTree in new TreeView[] { sysTreeView_FolderList, sysTreeView_Mails })
            {
                // The Mail tree takes only mail and sent-items folders; every folder goes into the
                // Folder List tree.
                if (l_objTree == sysTreeView_Mails && !IsMailFolder(l_objFolder))
                {
                    continue;
                }
                // The parent is looked up within the same tree by reader id and parent folder id.
                // If it is absent, for example because the parent is a non-mail folder left out of
                // the Mail tree, the folder goes under the file node of that reader instead.
                TreeNode l_objParent = FindFolderNode(l_objTree.Nodes, l_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID, l_objFolder.m_parentFolderID);
                if (l_objParent == null)
                {
                    // A null folder id selects the file node, which matches only if that file
                    // node's NodeInfo also holds a Folder with this reader id.
                    l_objParent = FindFolderNode(l_objTree.Nodes, l_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID, null);
                }
                TreeNode l_objNode = new TreeNode(l_objFolder.m_strFolderName);
                l_objNode.Tag = p_NodeInfo;
                if (l_objParent != null)
                {
                    l_objParent.Nodes.Add(l_objNode);
                }
                else
                {
                    // With neither a parent nor a file node found, the folder becomes a root node.
                    l_objTree.Nodes.Add(l_objNode);
                }
            }
        }

        /// <summary>
        /// Finds the folder in the Folder List tree by its id (the unique folder id without its
        /// last part) and source file; p_strFolderPath gets its path in the tree.
        /// </summary>
        internal object GetFolderFromFolderListTreeView(string p_strFolderId, string p_strSrcPath, out string p_strFolderPath)
        {
            // Stays empty, and the method returns null, when no node matches.
            p_strFolderPath = string.Empty;
            TreeNode l_objNode = FindNode(sysTreeView_FolderList.Nodes, delegate (Common.NodeInfo l_objInfo)
            {
                Folder l_objFolder = l_objInfo.Fldr as Folder;
                if (l_objFolder == null || l_objInfo.FilePath != p_strSrcPath)
                {
                    return false;
                }
                string l_strId = l_objFolder.m_objFolderID.GetUniqueFolderID();
                // The source path must match exactly. The id matches either whole or with its last
                // '_' part cut off: "A_B_3" gives "A_B" and so matches "A_B". A '_' at index 0 is
                // not cut, so "_3" matches only "_3".
                return l_strId == p_strFolderId || (l_strId.LastIndexOf('_') > 0 && l_strId.Remove(l_strId.LastIndexOf('_')) == p_strFolderId);
            });
            if (l_objNode == null)
            {
                return null;
            }
            p_strFolderPath = l_objNode.FullPath;
            // Returns the tag's Fldr as a plain object; the caller casts it.
            return ((Common.NodeInfo)l_objNode.Tag).Fldr;
        }

        /// <summary>
        /// Shows the folder's item count after its name in every tree that holds it.
        /// </summary>
        internal void SetFolderItemCount(FolderID p_FolderID, string p_strFilePath, uint p_ItemCount)
        {
            // Checks each of the seven trees and updates only the first matching node in each one.
            foreach (TreeView l_objTree in GetTrees())
            {
                TreeNode l_objNode = FindFolderNode(l_objTree.Nodes, p_FolderID.m_objMailboxId.m_strReaderID, p_FolderID.m_strFolderID);
                if (l_objNode != null)
                {
                    // The text is rebuilt from the stored folder name each time, so counts never
                    // pile up: "Inbox" with 12 shows "Inbox (12)", and a later 15 shows "Inbox
                    // (15)".
                    l_objNode.Text = ((Folder)((Common.NodeInfo)l_objNode.Tag).Fldr).m_strFolderName + " (" + p_ItemCount + ")";
                }
            }
        }

        internal void ShowContextMenu(object p_Item)
        {
            m_objContextItem = p_Item;
            // Opens at the pointer's screen position.
            contextMenuStrip_Item.Show(Cursor.Position);
        }

        internal void SetScanProgress(int p_Percent)
        {
            // These three methods pass their argument straight on to the presenter.
            m_objPresenter.SetScanProgress(p_Percent);
        }

        internal void UpdateFolderNmInExpPrg(string p_strFolderName)
        {
            m_objPresenter.UpdateFolderNmInExpPrg(p_strFolderName);
        }

        internal void UpdateItmCntInExpPrg(string p_strItemCount)
        {
            m_objPresenter.UpdateItemCntInExpPrg(p_strItemCount);
        }
        #endregion

        #region Tree helpers
        private TreeView[] GetTrees()
        {
            // A fixed set of seven trees, with Folder List first; callers that update every tree
            // go through this list.
            return new TreeView[] { sysTreeView_FolderList, sysTreeView_Mails, sysTreeView_Calendar, sysTreeView_Contacts, sysTreeView_Tasks, sysTreeView_Notes, sysTreeView_Journal };
        }

        private TreeView GetTree(Common.TreeName p_TreeName)
        {
            // The enum value's name must equal a control's Name; Find searches nested controls,
            // and [0] throws IndexOutOfRangeException when no control has that name.
            return (TreeView)Controls.Find(p_TreeName.ToString(), true)[0];
        }

        private static bool IsMailFolder(Folder p_Folder)
        {
            // Both plain mail folders and sent-items folders count as mail.
            return p_Folder.m_FolderType == FolderType.Mail || p_Folder.m_FolderType == FolderType.FOLDER_SENT_ITEMS;
        }

        /// <summary>
        /// Pre-order, depth-first search: a parent is tested before its children, and the first
        /// match is returned.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection p_Nodes, string p_strFullPath)
        {
            foreach (TreeNode l_objNode in p_Nodes)
            {
                if (l_objNode.FullPath == p_strFullPath)
                {
                    return l_objNode;
                }
                TreeNode l_objFound = FindNode(l_objNode.Nodes, p_strFullPath);
                if (l_objFound != null)
                {
                    return l_objFound;
                }
            }
            return null;
        }

        /// <summary>
        /// Nodes without a NodeInfo tag are never matched, but their children are still searched.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection p_Nodes, Predicate<Common.NodeInfo> p_Match)
        {
            foreach (TreeNode l_objNode in p_Nodes)
            {
                Common.NodeInfo l_objInfo = l_objNode.Tag as Common.NodeInfo;
                if (l_objInfo != null && p_Match(l_objInfo))
                {
                    return l_objNode;
                }
                TreeNode l_objFound = FindNode(l_objNode.Nodes, p_Match);
                if (l_objFound != null)
                {
                    return l_objFound;
                }
            }
            return null;
        }

        /// <summary>
        /// The node of the folder with this id read by this reader; with a null id, the file node
        /// of that reader.
        /// </summary>
        private static TreeNode FindFolderNode(TreeNodeCollection p_Nodes, string p_strReaderID, string p_strFolderID)
        {
            // The reader id is compared first. A null folder id then accepts only a FileNode, and
            // any other id accepts only a Folder node with an equal folder id.
            return FindNode(p_Nodes, delegate (Common.NodeInfo l_objInfo)
            {
                Folder l_objFolder = l_objInfo.Fldr as Folder;
                if (l_objFolder == null || l_objFolder.m_objFolderID == null || l_objFolder.m_objFolderID.m_objMailboxId == null
                    || l_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID != p_strReaderID)
                {
                    return false;
                }
                return p_strFolderID == null ? l_objInfo.Nodetype == Common.NodeType.FileNode
                                             : l_objInfo.Nodetype == Common.NodeType.Folder && l_objFolder.m_objFolderID.m_strFolderID == p_strFolderID;
            });
        }
        #endregion
    }
}
