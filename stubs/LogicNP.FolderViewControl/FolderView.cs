// Stand-in for the commercial shell folder control: a TreeView of this machine's folders with check boxes.
using System;
using System.Windows.Forms;

namespace LogicNP.FolderViewControl
{
    public delegate void FOVTreeNodeEventHandler(object sender, FOVTreeNodeEventArgs e);

    public class FOVTreeNodeEventArgs : EventArgs
    {
        public FOVTreeNodeEventArgs(FOVTreeNode p_Node)
        {
            Node = p_Node;
        }

        public FOVTreeNode Node { get; private set; }
    }

    /// <summary>
    /// Shows the machine's drives and their folders, read lazily as nodes are expanded. Checking a
    /// folder checks or unchecks the folders under it.
    /// </summary>
    public class FolderView : TreeView
    {
        /// <summary>
        /// The user selected a folder.
        /// </summary>
        public event FOVTreeNodeEventHandler FolderClick;

        /// <summary>
        /// The user checked or unchecked a folder; its subfolders already follow it.
        /// </summary>
        public event FOVTreeNodeEventHandler FolderCheck;

        public FolderView()
        {
            CheckBoxes = true;
            HideSelection = false;
            foreach (string l_strDrive in Environment.GetLogicalDrives())
            {
                Nodes.Add(new FOVTreeNode(l_strDrive, l_strDrive));
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            FOVTreeNode l_Node = e.Node as FOVTreeNode;
            if (l_Node != null)
                l_Node.LoadChildren();
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            // Checks set below arrive here with the Unknown action and are not passed on.
            if (e.Action == TreeViewAction.Unknown)
                return;
            FOVTreeNode l_Node = e.Node as FOVTreeNode;
            if (l_Node == null)
                return;
            SetChildrenChecked(l_Node, l_Node.Checked);
            if (FolderCheck != null)
                FolderCheck(this, new FOVTreeNodeEventArgs(l_Node));
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            FOVTreeNode l_Node = e.Node as FOVTreeNode;
            if (e.Action != TreeViewAction.Unknown && l_Node != null && FolderClick != null)
                FolderClick(this, new FOVTreeNodeEventArgs(l_Node));
        }

        private static void SetChildrenChecked(FOVTreeNode p_Node, bool p_blnChecked)
        {
            foreach (FOVTreeNode l_Child in p_Node.GetChildNodes(true))
            {
                l_Child.Checked = p_blnChecked;
                SetChildrenChecked(l_Child, p_blnChecked);
            }
        }
    }
}
