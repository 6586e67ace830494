/*
 * Supplies tool strip buttons, menu items and a tree view that write user actions into a macro
 * through SharedState.Vocabulary, plus a double-buffered grid. The button and the menu item pass
 * each click to WriteMacro. While AppGlobals.WriteingMacro is set, the button first writes the
 * selected rows of its DataEntryForm. The tree view writes clicks, drags and drops as node
 * captions. Its Call methods replay them by finding the node again by caption and raising the same
 * protected events through reflection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class MacroButton : ToolStripButton
    {
        /// <summary>
        /// Public face of the private flag below, which starts true. Setting it false still writes
        /// the click but leaves out the row selection that would precede it.
        /// </summary>
        public
        bool _WriteSelectedRows
        {
            get { return WriteSelectedRows; }
            set { WriteSelectedRows = value; }
        }
        private bool WriteSelectedRows = true;

        public 
        MacroButton()
        {
            InitializeComponent();

            // Removing before adding keeps the handler from being attached twice.
            this.Click -= new EventHandler(MacroButton_Click);
            this.Click += new EventHandler(MacroButton_Click);
        }

        /// <summary>
        /// The button is added to the container before InitializeComponent, so disposing the
        /// container also disposes the button. A null container throws here.
        /// </summary>
        public MacroButton(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();

            this.Click -= new EventHandler(MacroButton_Click);
            this.Click += new EventHandler(MacroButton_Click);
        }

        /// <summary>
        /// Order matters: the row selection is written before the click itself, so it sits earlier
        /// in the macro than the button action.
        /// </summary>
        void MacroButton_Click(object sender, EventArgs e)
        {
            // This button is excluded from macro recording by name.
            if (this.Name == "BtnSelectTorikomi") return;

            // The selected rows are recorded before the click, so a replayed macro reselects them
            // first.
            if (AppGlobals.WriteingMacro
            && _WriteSelectedRows)
            {
                // Rows are written only when the button sits on a DataEntryForm. On any other
                // form, or with no form, only the click goes into the macro.
                Form frm = this.FindForm();
                if (frm != null && frm is DataEntryForm)
                    SharedState.Vocabulary.WriteMacroSelectRows((DataEntryForm)frm,  this);
            }
            // Runs even when macro writing is off. Whether anything is stored then is left to
            // WriteMacro.
            SharedState.Vocabulary.WriteMacro( this, true);
        }
    }


    #region ----------------------- MacroMenuItem

    public class MacroMenuItem : ToolStripMenuItem
    {
        private System.ComponentModel.IContainer components = null;

        public 
        MacroMenuItem()
        {
            InitializeComponent();

            // Removing before adding keeps the handler from being attached twice.
            this.Click -= new EventHandler(MacroMenuItem_Click);
            this.Click += new EventHandler(MacroMenuItem_Click);
        }

        /// <summary>
        /// Text is set after InitializeComponent, so the caption passed in is the one that stays.
        /// </summary>
        public 
        MacroMenuItem(string Text)
        {
            InitializeComponent();

            this.Text = Text;

            this.Click -= new EventHandler(MacroMenuItem_Click);
            this.Click += new EventHandler(MacroMenuItem_Click);
        }
        
        public MacroMenuItem(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            this.Click -= new EventHandler(MacroMenuItem_Click);
            this.Click += new EventHandler(MacroMenuItem_Click);
        }

        /// <summary>
        /// Unlike MacroButton, there is no name exclusion and no row selection here. Every click
        /// goes straight to WriteMacro.
        /// </summary>
        void MacroMenuItem_Click(object sender, EventArgs e)
        {
            SharedState.Vocabulary.WriteMacro( this, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that the Dispose override releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
    #endregion

    #region ----------------------- TreeView
    /// <summary>
    /// Tree view that records clicks, drags and drops on nodes into the macro and can replay them
    /// by node caption.
    /// </summary>
    public class MacroTreeView : TreeView
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The handlers are attached without removing them first. That is enough because the
        /// constructor runs once per instance.
        /// </summary>
        public MacroTreeView()
        {
            InitializeComponent();

            this.ItemDrag += new ItemDragEventHandler(TreeViewWS_ItemDrag);
            this.DragDrop += new DragEventHandler(TreeViewWS_DragDrop);
            this.Click += new EventHandler(TreeViewWS_Click);
        }

        void TreeViewWS_Click(object sender, EventArgs e)
        {
            if (AppGlobals.WriteingMacro)
            {
                // Cast assumes Click always comes from the mouse; keyboard-raised clicks would
                // throw.
                MouseEventArgs me = (MouseEventArgs)e;
                // A click on empty space finds no node, and nothing is written.
                TreeNode tn = this.GetNodeAt(me.Location.X, me.Location.Y);
                if (tn != null)
                    SharedState.Vocabulary.WriteMacroTreeView(this, this.NodeCaption(tn.Text), "ClickNode", true);
            }
        }
        void TreeViewWS_DragDrop(object sender, DragEventArgs e)
        {
            if (AppGlobals.WriteingMacro)
            {
                // The drop point arrives in screen coordinates and is converted to client
                // coordinates before the node lookup.
                TreeNode tn = this.GetNodeAt(this.PointToClient(new Point(e.X, e.Y)));
                if (tn != null)
                    SharedState.Vocabulary.WriteMacroTreeView(this, this.NodeCaption(tn.Text), "DropToNode", true);
            }
        }

        void TreeViewWS_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (AppGlobals.WriteingMacro)
            {
                // The dragged item is taken to be a TreeNode. Any other item type throws on this
                // cast.
                TreeNode tn = (TreeNode)e.Item;
                if (tn != null)
                    SharedState.Vocabulary.WriteMacroTreeView(this, this.NodeCaption(tn.Text), "DragNode", true);
            }
        }

        /// <summary>
        /// Nodes are matched by the text after ") ". For example, "(3) Sales" gives "Sales".
        /// </summary>
        public string NodeCaption(string txt)
        {
            return TextExtensions.Substr(txt, ") ", 0).Trim();
        }

        /// <summary>
        /// Searches depth-first, checking the node itself before its children, and returns the
        /// first match. For example, if a parent and its child are both captioned "Sales", the
        /// parent wins. Returns null when nothing in the subtree matches.
        /// </summary>
        private TreeNode FindNode(TreeNode tn, string node)
        {
            TreeNode tn1 = null;
            if (NodeCaption(tn.Text) == node)
                tn1 = tn;
            else
            {
                foreach (TreeNode ctn in tn.Nodes)
                {
                    tn1 = this.FindNode(ctn, node);
                    if (tn1 != null) break;
                }
            }
            return tn1;
        }

        public TreeNode FindNode(string node)
        {
            TreeNode tn1 = null;
            // Searches from the root nodes.
            foreach (TreeNode tn in this.Nodes)
            {
                // The first root whose subtree holds a match ends the search, so later roots are
                // never checked.
                tn1 = this.FindNode(tn, node);
                if (tn1 != null)
                {
                    break;
                }
            }
            // A missing node ends the run through Err.Exit with an error message.
            if (tn1 == null)
                AppStartup.Err.Exit(MessageTranslator.TransMsg(42417) + "\r\n" + MessageTranslator.TransMsg(42418) + node);
            return tn1;
        }

        /// <summary>
        /// Setting SelectedNode raises the tree's selection events, not Click. Replaying a click
        /// therefore does not pass through TreeViewWS_Click and does not write a new macro line.
        /// </summary>
        public void CallClickNode(string node)
        {
            TreeNode tn = FindNode(node.Trim());
            if (tn == null)
                return;

            SelectedNode = tn;
        }

        /// <summary>
        /// OnItemDrag raises ItemDrag, which reaches TreeViewWS_ItemDrag. If macro writing is on
        /// during replay, the drag is written again.
        /// </summary>
        public void CallDragNode(string node)
        {
            TreeNode tn = FindNode(node.Trim());
            if (tn == null)
                return;

            // Reflection calls the protected OnItemDrag so replay raises the same events as a real
            // drag.
            typeof(MacroTreeView).GetMethod("OnItemDrag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(this, new object[] { new ItemDragEventArgs(MouseButtons.Left, tn) });
        }

        public void CallDropTo(string node)
        {
            TreeNode tn = FindNode(node.Trim());
            if (tn == null)
                return;

            // The drop point is the centre of the node's bounds in client coordinates, and no drag
            // data is attached. For example, Left 20, Width 60, Top 40 and Height 16 give the
            // point (50, 48).
            typeof(MacroTreeView).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(this, new object[] { new DragEventArgs(null, 0, tn.Bounds.Left + tn.Bounds.Width / 2, tn.Bounds.Top + tn.Bounds.Height / 2, DragDropEffects.All, DragDropEffects.All) });
        }

        /// <summary>
        /// Returns null when no node lies under the point.
        /// </summary>
        public TreeNode FindNodeAt(int x, int y)
        {
            // During automated tasks the coordinates are already client-relative, so no conversion
            // is applied.
            if (AppGlobals.AutoTask.On)
                return this.GetNodeAt(new Point(x, y));
            else
                return this.GetNodeAt(this.PointToClient(new Point(x, y)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
    #endregion

    #region ----------------------- TS
    public class DoubleBufferedControl : EnhancedGrid
    {
        private System.ComponentModel.IContainer components = null;

        public DoubleBufferedControl()
        {
            InitializeComponent();

            // Only the parameterless constructor turns on double buffering.
            this.DoubleBuffered = true;

        }

        public DoubleBufferedControl(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
    #endregion ----------------------- TS
}
