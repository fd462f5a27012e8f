// Stands in for Infragistics.Win.UltraWinTree (tree control of the Infragistics WinForms suite). The project
// only imports the namespace; the tree is a WinForms TreeView whose nodes carry a key.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTree : TreeView
    {
        /// <summary>The selected node.</summary>
        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode as UltraTreeNode; }
            set { SelectedNode = value; }
        }
    }

    public class UltraTreeNode : TreeNode
    {
        public UltraTreeNode(string key, string text) : base(text) { Name = key; }

        public string Key { get { return Name; } }
    }
}
