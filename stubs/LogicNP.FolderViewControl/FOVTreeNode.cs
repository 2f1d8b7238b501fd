// Stand-in for the commercial shell folder control's tree node: one folder of this machine.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LogicNP.FolderViewControl
{
    /// <summary>
    /// A folder in the FolderView. Its subfolders are read from disk the first time the node is
    /// expanded; until then it holds one plain placeholder node so that it shows an expand button.
    /// </summary>
    public class FOVTreeNode : TreeNode
    {
        private bool m_blnLoaded = false;

        public FOVTreeNode(string p_strPath, string p_strDisplayName)
            : base(p_strDisplayName)
        {
            Path = p_strPath;
            Nodes.Add(new TreeNode("..."));
        }

        /// <summary>
        /// Full path of the folder.
        /// </summary>
        public string Path { get; private set; }

        public string DisplayName
        {
            get { return Text; }
        }

        /// <summary>
        /// The next folder under the same parent, or null.
        /// </summary>
        public FOVTreeNode NextSibling
        {
            get { return NextNode as FOVTreeNode; }
        }

        /// <summary>
        /// The first subfolder node, or null. With p_blnLoadedOnly false the subfolders are read
        /// from disk first if the node has not been expanded yet.
        /// </summary>
        public FOVTreeNode GetChild(bool p_blnLoadedOnly)
        {
            return GetChildList(p_blnLoadedOnly).FirstOrDefault();
        }

        public IEnumerable GetChildNodes(bool p_blnLoadedOnly)
        {
            return GetChildList(p_blnLoadedOnly);
        }

        public int GetChildren(bool p_blnLoadedOnly)
        {
            return GetChildList(p_blnLoadedOnly).Count;
        }

        private List<FOVTreeNode> GetChildList(bool p_blnLoadedOnly)
        {
            if (!p_blnLoadedOnly)
                LoadChildren();
            return Nodes.OfType<FOVTreeNode>().ToList();
        }

        /// <summary>
        /// Replaces the placeholder with one node per subfolder; a folder that cannot be read gets
        /// none. New nodes take this node's check state.
        /// </summary>
        internal void LoadChildren()
        {
            if (m_blnLoaded)
                return;
            m_blnLoaded = true;
            Nodes.Clear();
            string[] l_arrDirs;
            try
            {
                l_arrDirs = Directory.GetDirectories(Path);
            }
            catch (IOException)
            {
                return;
            }
            catch (System.UnauthorizedAccessException)
            {
                return;
            }
            System.Array.Sort(l_arrDirs, System.StringComparer.OrdinalIgnoreCase);
            foreach (string l_strDir in l_arrDirs)
            {
                FOVTreeNode l_Node = new FOVTreeNode(l_strDir, System.IO.Path.GetFileName(l_strDir));
                l_Node.Checked = Checked;
                Nodes.Add(l_Node);
            }
        }
    }
}
