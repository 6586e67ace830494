/*
 * Tree view that takes part in macro recording and replay. While recording is on, clicks, drags
 * and drops on a node are written with the node's caption and an action name. The Call methods
 * replay those actions: they find the node by caption, then select it or raise the protected drag
 * and drop handlers through reflection. Replay therefore runs the same handlers as real user
 * input.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.AppGlobals;

namespace Inventory
{
    public class MacroTreeView : TreeView
    {
        private System.ComponentModel.IContainer components;

        public MacroTreeView()
        {
            InitializeComponent();
            // These handlers record only; the tree's own drag and drop behavior comes from other
            // subscribers.
            this.ItemDrag += new ItemDragEventHandler(MacroTreeView_ItemDrag);
            this.DragDrop += new DragEventHandler(MacroTreeView_DragDrop);
            this.Click += new EventHandler(MacroTreeView_Click);
        }

        void MacroTreeView_Click(object sender, EventArgs e)
        {
            if (AppGlobals.WriteingMacro)
            {
                // Click on a TreeView is raised with mouse arguments, so the cast gives the
                // client-area position used to pick the node.
                MouseEventArgs m = (MouseEventArgs)e;
                TreeNode nd = GetNodeAt(m.Location.X, m.Location.Y);
                if (nd != null) StaticLoader.MainLibrary.WriteMacroTreeView(this, NodeCaption(nd.Text), "ClickNode");
            }
        }

        void MacroTreeView_DragDrop(object sender, DragEventArgs e)
        {
            if (AppGlobals.WriteingMacro)
            {
                // DragEventArgs carries screen coordinates, so they are converted to client
                // coordinates before the hit test.
                TreeNode NodeFrom = GetNodeAt(this.PointToClient(new Point(e.X, e.Y)));
                if (NodeFrom != null) StaticLoader.MainLibrary.WriteMacroTreeView(this, NodeCaption(NodeFrom.Text), "DropToNode");
            }
        }

        void MacroTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (AppGlobals.WriteingMacro)
            {
                TreeNode nd = (TreeNode)e.Item;
                if (nd != null) StaticLoader.MainLibrary.WriteMacroTreeView(this, NodeCaption(nd.Text), "DragNode");
            }
        }


        /// <summary>
        /// Captions are compared in the form returned by TextExtensions.Substr on the node text
        /// with ") ", trimmed, both when recording and when searching.
        /// </summary>
        public string NodeCaption(string txt)
        {
            return TextExtensions.Substr(txt, ") ").Trim();
        }

        /// <summary>
        /// Depth-first, pre-order search: the node itself is checked before its children, and the
        /// first match ends the walk.
        /// </summary>
        TreeNode FindNodeIn(TreeNode nd, string caption)
        {
            TreeNode GetNode = null;
            if (NodeCaption(nd.Text) == caption) GetNode = nd;
            else
            {
                foreach (TreeNode cnd in nd.Nodes)
                {
                    GetNode = FindNodeIn(cnd, caption);
                    if (GetNode != null) break;
                }
            }
            return GetNode;
        }


        /// <summary>
        /// Searches depth-first from the root nodes and returns the first caption match.
        /// When nothing matches, it exits through the error handler with the caption in the
        /// message.
        /// </summary>
        public TreeNode FindNode(string node)
        {
            TreeNode GetNode = null;
            foreach (TreeNode nd in Nodes)
            {
                GetNode = FindNodeIn(nd, node);
                if (GetNode != null) break;
            }
            if (GetNode == null)
            {
                Err.Exit(MessageTranslator.TransMsg(42417) + "\r\n" + MessageTranslator.TransMsg(42418) + node);
            }
            return GetNode;
        }


        //クリック
        public void CallClickNode(string node)
        {
            // Replaying a click only selects the node, which raises the tree's normal selection
            // events.
            TreeNode nd = FindNode(node.Trim());

            if (nd == null) return;
            
            SelectedNode = nd;
        }

        //Drag
        public void CallDragNode(string node)
        {
            TreeNode nd = FindNode(node.Trim());

            if (nd == null) return;

            // OnItemDrag is protected, so it is reached through reflection. Calling it raises
            // ItemDrag with a left-button drag of the found node, as a real drag would.
            typeof(MacroTreeView)
                .GetMethod("OnItemDrag",
                      System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(this, new object[] { new ItemDragEventArgs(MouseButtons.Left, nd) });
        }

        //Drop
        public void CallDropTo(string node)
        {
            TreeNode nd = FindNode(node.Trim());

            if (nd == null) return;

            // Drops at the centre of the target node. For example, bounds with Left 10, Width 100,
            // Top 40 and Height 16 give the point (60, 48).
            typeof(MacroTreeView)
               .GetMethod("OnDragDrop",
                     System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
               .Invoke(this, new object[] { new DragEventArgs(null, 0, nd.Bounds.Left + (nd.Bounds.Width / 2), nd.Bounds.Top + (nd.Bounds.Height / 2), DragDropEffects.All, DragDropEffects.All) });

        }


        /// <summary>
        /// During an automatic task, x and y are used as client coordinates; otherwise they are
        /// taken as screen coordinates and converted.
        /// </summary>
        public TreeNode FindNodeAt(int x, int y)
        {
            if (AppGlobals.AutoTask.On) return GetNodeAt(new Point(x, y));
            return GetNodeAt(this.PointToClient(new Point(x, y)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
