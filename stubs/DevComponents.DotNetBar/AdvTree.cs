// Stand-in for DotNetBar's AdvTree: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public delegate void AdvTreeCellEventHandler(object sender, AdvTreeCellEventArgs e);

    public class AdvTreeCellEventArgs : EventArgs
    {
        public AdvTreeCellEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; }
    }

    public class Cell
    {
        internal Cell(Node parent) { Parent = parent; }
        public Node Parent { get; }
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    // A tree node; its state lives in a TreeNode so the hosting TreeView shows it.
    public class Node
    {
        internal readonly TreeNode TreeNode = new TreeNode();

        public Node()
        {
            TreeNode.Tag = this;
            Nodes = new NodeCollection(this, TreeNode.Nodes);
        }

        public string Text { get { return TreeNode.Text; } set { TreeNode.Text = value; } }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public bool CheckBoxVisible { get; set; }
        public bool Checked { get { return TreeNode.Checked; } set { TreeNode.Checked = value; } }
        public NodeCollection Nodes { get; }
        public Node Parent { get; internal set; }

        public void Expand() => TreeNode.Expand();
    }

    public class NodeCollection : Collection<Node>
    {
        private readonly Node owner;
        private readonly TreeNodeCollection view;

        internal NodeCollection(Node owner, TreeNodeCollection view)
        {
            this.owner = owner;
            this.view = view;
        }

        protected override void InsertItem(int index, Node item)
        {
            base.InsertItem(index, item);
            view.Insert(index, item.TreeNode);
            item.Parent = owner;
            TreeView tree = item.TreeNode.TreeView;
            if (item.CheckBoxVisible && tree != null) tree.CheckBoxes = true;
        }

        protected override void ClearItems()
        {
            foreach (Node node in this)
                node.Parent = null;
            view.Clear();
            base.ClearItems();
        }
    }

    // A tree control hosting a TreeView; checking a node, by the user or in code, raises AfterCheck.
    public class AdvTree : Control, ISupportInitialize
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private NodeConnector connector;

        public AdvTree()
        {
            Nodes = new NodeCollection(null, tree.Nodes);
            tree.AfterCheck += (s, e) => AfterCheck?.Invoke(this, new AdvTreeCellEventArgs(new Cell((Node)e.Node.Tag)));
            Controls.Add(tree);
        }

        public NodeCollection Nodes { get; }
        public bool AllowUserToResizeColumns { get; set; }
        public bool ColumnsVisible { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle NodeStyle { get; set; }
        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();
        public string PathSeparator { get { return tree.PathSeparator; } set { tree.PathSeparator = value; } }

        public NodeConnector NodesConnector
        {
            get { return connector; }
            set
            {
                connector = value;
                if (value != null) tree.LineColor = value.LineColor;
            }
        }

        public event AdvTreeCellEventHandler AfterCheck;
        public event EventHandler ColumnResizing;

        public void BeginInit() => tree.BeginUpdate();
        public void EndInit() => tree.EndUpdate();

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            tree.BackColor = BackColor;
        }
    }
}
