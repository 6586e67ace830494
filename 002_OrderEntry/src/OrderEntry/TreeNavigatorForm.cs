/*
 * Shows a tree of codes built from the code and department typed in the tool bar, in forward or
 * reverse direction depending on which button was pressed. Selecting a node writes its code back
 * into the code box, and the context menu can rebuild the tree from the selected node or open and
 * close branches. KaiheiButton decides whether a freshly built tree is left fully expanded. The
 * builder's SeiTenkai flag records the last direction, and BtnAlivePrtsOnly_Click reads it to
 * decide whether to rebuild.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;
using System.Security.Cryptography;

namespace OrderEntry
{
    public class TreeNavigatorForm : BaseDockForm2
    {
        public static TreeNavigatorForm Instance;
        public StatefulToolStrip BarHeader;
        public TreeView NodeTree;
        public TToolStripTextBox EditTenkaiCode;
        public TToolStripTextBox EditTenkaiBumo;
        public MacroButton BtnTenkai;
        public MacroButton GyakuButton;
        public MacroButton KaiheiButton;
        bool seiTenkai;
        bool PrtsAnken = false;
        /// <summary>
        /// The builder keeps the SeiTenkai direction flag between calls, so later handlers can tell
        /// which kind of tree is shown.
        /// </summary>
        private TreeViewBuilder IsTenkaiAllCopy = new TreeViewBuilder();
        /// <summary>
        /// S_OyaCode through S_TenkaiBumon are out targets of GetOyaCodeKoCodeEdaFromNode and are
        /// overwritten on every node selection or menu rebuild.
        /// </summary>
        string S_OyaCode = "";
        string S_KoCode = "";
        string S_TenkaiCode = "";
        string S_TenkaiBumon = "";
        string TenkaiCode = "";
        string ItemNo = "";
        /// <summary>
        /// OyaNum is passed by ref to the reverse build, so any value the builder writes is kept
        /// and passed into the next reverse build.
        /// </summary>
        string OyaNum = "";
        string TenkaiBumon = "";

        private System.Windows.Forms.ContextMenuStrip MenuTree;
        private System.ComponentModel.IContainer components;
        private MacroMenuItem MenuSeiTree;
        private MacroMenuItem MenuGyakuTree;
        private MacroMenuItem MenuTogleTree;
        private MacroMenuItem MenuOpenTree;
        private MacroMenuItem MenuOpenTree1;
        private MacroMenuItem MenuOpenTreeAll;
        private MacroMenuItem MenuCloseTree;
        private MacroMenuItem MenuCloseTree1;
        private MacroMenuItem MenuCloseTreeAll;

        public TreeNavigatorForm()
        {
            InitializeComponent();

            // The image list comes from MainForm6.Instance, so that instance must exist before
            // this form is constructed.
            NodeTree.ImageList = MainForm6.Instance.ImageForTreeView;
        }

        public MacroButton BtnAlivePrtsOnly;
        /// <summary>
        /// Shared MouseDown handler for BtnTenkai and GyakuButton; BtnAlivePrtsOnly_Click also
        /// calls it with BtnTenkai and null event data to force a forward rebuild.
        /// </summary>
        public void BtnTenkai_MouseDown(object sender, MouseEventArgs e)
        {
            ///<summary>
            /// →ボタンが押されたときに実行する処理
            ///</summary>
            try
            {
                // Trimming makes a code of only spaces count as empty, which leads to the message
                // branch.
                TenkaiCode = EditTenkaiCode.Text.Trim();
                TenkaiBumon = EditTenkaiBumo.Text.Trim();

                // The tree is cleared before the code is checked, so an empty code leaves an empty
                // tree.
                if (NodeTree.Nodes.Count > 0) { NodeTree.Nodes.Clear(); }
                
                // The direction comes from sender identity: BtnTenkai gives a forward build and
                // GyakuButton a reverse one.
                seiTenkai = sender == BtnTenkai;
                if (TenkaiCode != "")
                {
                    IsTenkaiAllCopy.SeiTenkai = seiTenkai;
                    // Only the forward build uses the department and the alive-parts switch; the
                    // reverse build ignores both.
                    if (seiTenkai)
                        IsTenkaiAllCopy.MakeTreeVw_New(TenkaiCode, "", NodeTree, BtnKout.Checked, false, null, null, null, TenkaiBumon, "", "", BtnAlivePrtsOnly.Checked);
                    else IsTenkaiAllCopy.MakeTreeVw(TenkaiCode, ItemNo, NodeTree, null, ref OyaNum, PrtsAnken, null, BtnKout.Checked);
#region 開閉ボタンの状態によって、表示を制御
                    //表示の省略をしない
                    if (!KaiheiButton.Checked)
                    {
                        // An unchecked KaiheiButton means every node is shown expanded.
                        NodeTree.ExpandAll();
                    }
#endregion
                }
                else
                {
                    ((MacroButton)sender).Checked = false;
                    // With no code, the pressed button is unchecked again and a message is shown
                    // instead of building.
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30650), null);
                }

                //ツリーの先頭行を選択
                if (NodeTree.SelectedNode != null)
                    NodeTree.Nodes[0].Expand(); //先頭行を展開

            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30651), ex, 0);
            }
        }

        private MacroButton BtnKout;
        private MacroButton BtnTitle;

        #region Menu???Subroutine
        private void MenuCloseForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// KaiheiButton uses CheckOnClick, so Checked already holds the new state when Click fires:
        /// checked closes the tree and unchecked opens it, matching the rule applied after each
        /// build.
        /// </summary>
        private void MenuOpenCloseTraver_Click(object sender, EventArgs e)
        {
            if (NodeTree.Nodes != null)
                if (NodeTree.Nodes.Count > 0)
                {
                    if (KaiheiButton.Checked)
                    {
                        SharedState.Vocabulary.CloseTreeView(NodeTree);
                    }
                    else
                    {
                        SharedState.Vocabulary.OpenTreeView(NodeTree);
                    }
                }
        }

        /// <summary>
        /// ツリーのノードを選択したときの動作
        /// 展開コード欄にコードを
        /// 表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node's expansion code wins; when it is empty the parent code goes into the box
            // instead, for example a node with no expansion code whose parent code is "A100" puts
            // "A100" in the box.
            IsTenkaiAllCopy.GetOyaCodeKoCodeEdaFromNode(NodeTree.SelectedNode, out S_OyaCode, out S_KoCode, out S_TenkaiCode, out S_TenkaiBumon);
            if (TextExtensions.isNotNull(S_TenkaiCode))
            {
                EditTenkaiCode.Text = S_TenkaiCode;
            }
            else
            {
                EditTenkaiCode.Text = S_OyaCode;
            }
        }

        /// <summary>
        /// Rebuilds a forward tree from the selected node, taking the department from the node's
        /// child code.
        /// </summary>
        private void MenuSeiTree_Click(object sender, EventArgs e)
        {

            if (NodeTree.SelectedNode == null || NodeTree.SelectedNode.Text.isNull())
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29312));
                return;
            }

            IsTenkaiAllCopy.SeiTenkai = true;

            IsTenkaiAllCopy.GetOyaCodeKoCodeEdaFromNode(NodeTree.SelectedNode, out S_OyaCode, out S_KoCode, out S_TenkaiCode, out S_TenkaiBumon);
            if (S_TenkaiCode.isNotNull())
            {
                TenkaiCode = S_TenkaiCode;
            }
            else
            {
                TenkaiCode = S_OyaCode;
            }
            TenkaiBumon = S_KoCode;
            // A department that isDefaultAllBumo(false) accepts is cleared, so it acts like an
            // empty department box.
            if (TenkaiBumon.isDefaultAllBumo(false)) TenkaiBumon = "";
            // The node values are read before clearing because clearing removes the selected node
            // itself.
            NodeTree.Nodes.Clear();
            IsTenkaiAllCopy.MakeTreeVw_New(TenkaiCode, "", NodeTree, BtnKout.Checked, false, null, null, null, TenkaiBumon, "", "", BtnAlivePrtsOnly.Checked);
            if (!KaiheiButton.Checked) { NodeTree.ExpandAll(); }

        }

        /// <summary>
        /// Rebuilds a reverse tree from the selected node; TenkaiBumon keeps its previous value
        /// because the reverse build does not use it.
        /// </summary>
        private void MenuGyakuTree_Click(object sender, EventArgs e)
        {
            if (NodeTree.SelectedNode == null || NodeTree.SelectedNode.Text.isNull())
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29312));
                return;
            }
            IsTenkaiAllCopy.SeiTenkai = false;

            IsTenkaiAllCopy.GetOyaCodeKoCodeEdaFromNode(NodeTree.SelectedNode, out S_OyaCode, out S_KoCode, out S_TenkaiCode, out S_TenkaiBumon);
            if (S_TenkaiCode.isNotNull())
            {
                TenkaiCode = S_TenkaiCode;
            }
            else
            {
                TenkaiCode = S_OyaCode;
            }

            NodeTree.Nodes.Clear();

            IsTenkaiAllCopy.MakeTreeVw(TenkaiCode, ItemNo, NodeTree, null, ref OyaNum, PrtsAnken, null, BtnKout.Checked);
            if (!KaiheiButton.Checked) { NodeTree.ExpandAll(); }

        }

        private void MenuTogleTree_Click(object sender, EventArgs e)
        {
            if (NodeTree.SelectedNode != null) NodeTree.SelectedNode.Toggle();
        }

        private void MenuOpenTree1_Click(object sender, EventArgs e)
        {
            if (NodeTree.SelectedNode != null) NodeTree.SelectedNode.Expand();
        }
        private void MenuOpenTreeAll_Click(object sender, EventArgs e)
        {
            SharedState.Vocabulary.OpenTreeView(NodeTree);
        }
        private void MenuCloseTree1_Click(object sender, EventArgs e)
        {
            // Collapsing the top node closes the whole tree instead of one branch.
            if (NodeTree.SelectedNode != null)
                if (NodeTree.SelectedNode != NodeTree.TopNode) NodeTree.SelectedNode.Collapse(true);
                else //フォームの展開の場合は、全閉じにする
                    SharedState.Vocabulary.CloseTreeView(NodeTree);
        }

        private void MenuCloseTreeAll_Click(object sender, EventArgs e)
        {
            SharedState.Vocabulary.CloseTreeView(NodeTree);
        }

        /// <summary>
        /// Handles clicks on both BtnAlivePrtsOnly and BtnKout, and rebuilds only when the last
        /// build was forward. The rebuild uses the current text of the code box, which node
        /// selection may have changed.
        /// </summary>
        private void BtnAlivePrtsOnly_Click(object sender, EventArgs e)
        { //注意　オンオフするとき常に展開してしまう。
            MouseEventArgs e2 = null;
            if (IsTenkaiAllCopy.SeiTenkai)
            {
                BtnTenkai_MouseDown(BtnTenkai, e2);
            }
        }
        #endregion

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeNavigatorForm));
            this.BarHeader = new OrderEntry.StatefulToolStrip();
            this.BtnTitle = new OrderEntry.MacroButton(this.components);
            this.EditTenkaiCode = new OrderEntry.TToolStripTextBox();
            this.EditTenkaiBumo = new OrderEntry.TToolStripTextBox();
            this.BtnAlivePrtsOnly = new OrderEntry.MacroButton(this.components);
            this.BtnTenkai = new OrderEntry.MacroButton(this.components);
            this.GyakuButton = new OrderEntry.MacroButton(this.components);
            this.KaiheiButton = new OrderEntry.MacroButton(this.components);
            this.BtnKout = new OrderEntry.MacroButton(this.components);
            this.NodeTree = new System.Windows.Forms.TreeView();
            this.MenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuSeiTree = new OrderEntry.MacroMenuItem(this.components);
            this.MenuGyakuTree = new OrderEntry.MacroMenuItem(this.components);
            this.MenuTogleTree = new OrderEntry.MacroMenuItem(this.components);
            this.MenuOpenTree = new OrderEntry.MacroMenuItem(this.components);
            this.MenuOpenTree1 = new OrderEntry.MacroMenuItem(this.components);
            this.MenuOpenTreeAll = new OrderEntry.MacroMenuItem(this.components);
            this.MenuCloseTree = new OrderEntry.MacroMenuItem(this.components);
            this.MenuCloseTree1 = new OrderEntry.MacroMenuItem(this.components);
            this.MenuCloseTreeAll = new OrderEntry.MacroMenuItem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.BarHeader.SuspendLayout();
            this.MenuTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // BarHeader
            // 
            this.BarHeader._AllUpOnClosing = true;
            this.BarHeader.ClickThrough = false;
            this.BarHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTitle,
            this.EditTenkaiCode,
            this.EditTenkaiBumo,
            this.BtnTenkai,
            this.GyakuButton,
            this.KaiheiButton,
            this.BtnAlivePrtsOnly,
            this.BtnKout});
            this.BarHeader.Location = new System.Drawing.Point(0, 0);
            this.BarHeader.Name = "BarHeader";
            this.BarHeader.Size = new System.Drawing.Size(800, 25);
            this.BarHeader.TabIndex = 97;
            // 
            // BtnTitle
            // 
            this.BtnTitle._WriteSelectedRows = true;
            this.BtnTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.BtnTitle.ForeColor = System.Drawing.Color.Teal;
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(91, 22);
            this.BtnTitle.Text = MessageTranslator.TransMsg(31023);
            this.BtnTitle.ToolTipText = MessageTranslator.TransMsg(26220);
            this.BtnTitle.Click += new System.EventHandler(this.MenuCloseForm_Click);
            // 
            // EditTenkaiCode
            // 
            this.EditTenkaiCode.Name = "EditTenkaiCode";
            this.EditTenkaiCode.Size = new System.Drawing.Size(200, 25);
            // 
            // EditTenkaiBumo
            // 
            this.EditTenkaiBumo.Name = "EditTenkaiBumo";
            this.EditTenkaiBumo.Size = new System.Drawing.Size(150, 25);
            // 
            // BtnAlivePrtsOnly
            // 
            this.BtnAlivePrtsOnly._WriteSelectedRows = false;
            this.BtnAlivePrtsOnly.AccessibleName = "";
            this.BtnAlivePrtsOnly.CheckOnClick = true;
            this.BtnAlivePrtsOnly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnAlivePrtsOnly.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAlivePrtsOnly.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAlivePrtsOnly.Name = "BtnAlivePrtsOnly";
            this.BtnAlivePrtsOnly.Size = new System.Drawing.Size(108, 22);
            this.BtnAlivePrtsOnly.Text = MessageTranslator.TransMsg(45895);
            this.BtnAlivePrtsOnly.ToolTipText = MessageTranslator.TransMsg(45896);
            this.BtnAlivePrtsOnly.Click += new System.EventHandler(this.BtnAlivePrtsOnly_Click);
            // 
            // BtnTenkai
            // 
            this.BtnTenkai._WriteSelectedRows = true;
            this.BtnTenkai.AccessibleName = "";
            this.BtnTenkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTenkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnTenkai.Image")));
            this.BtnTenkai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTenkai.Name = "BtnTenkai";
            this.BtnTenkai.Size = new System.Drawing.Size(48, 22);
            this.BtnTenkai.Text = MessageTranslator.TransMsg(28300);
            this.BtnTenkai.ToolTipText = MessageTranslator.TransMsg(33498);
            this.BtnTenkai.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnTenkai_MouseDown);
            // 
            // BtnGyaku
            // 
            this.GyakuButton._WriteSelectedRows = true;
            this.GyakuButton.AccessibleName = "";
            this.GyakuButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GyakuButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnGyaku.Image")));
            this.GyakuButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GyakuButton.Name = "BtnGyaku";
            this.GyakuButton.Size = new System.Drawing.Size(48, 22);
            this.GyakuButton.Text = MessageTranslator.TransMsg(28302);
            this.GyakuButton.ToolTipText = MessageTranslator.TransMsg(31025);
            this.GyakuButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnTenkai_MouseDown);
            // 
            // BtnKaihei
            // 
            this.KaiheiButton._WriteSelectedRows = true;
            this.KaiheiButton.AccessibleName = "kh";
            this.KaiheiButton.CheckOnClick = true;
            this.KaiheiButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.KaiheiButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.KaiheiButton.Name = "BtnKaihei";
            this.KaiheiButton.Size = new System.Drawing.Size(36, 22);
            this.KaiheiButton.Text = MessageTranslator.TransMsg(30634);
            this.KaiheiButton.ToolTipText = MessageTranslator.TransMsg(37953);
            this.KaiheiButton.Click += new System.EventHandler(this.MenuOpenCloseTraver_Click);
            // 
            // BtnKout
            // 
            this.BtnKout._WriteSelectedRows = true;
            this.BtnKout.CheckOnClick = true;
            this.BtnKout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKout.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKout.Image = ((System.Drawing.Image)(resources.GetObject("BtnKout.Image")));
            this.BtnKout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKout.Name = "BtnKout";
            this.BtnKout.Size = new System.Drawing.Size(84, 22);
            this.BtnKout.Text = MessageTranslator.TransMsg(37954);
            this.BtnKout.Click += new System.EventHandler(this.BtnAlivePrtsOnly_Click);
            // 
            // TrVw
            // 
            this.NodeTree.BackColor = System.Drawing.SystemColors.Window;
            this.NodeTree.ContextMenuStrip = this.MenuTree;
            this.NodeTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NodeTree.Location = new System.Drawing.Point(0, 25);
            this.NodeTree.Name = "TrVw";
            this.NodeTree.Size = new System.Drawing.Size(466, 252);
            this.NodeTree.TabIndex = 98;
            this.NodeTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterSelect);
            // 
            // MenuTree
            // 
            this.MenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSeiTree,
            this.MenuGyakuTree,
            this.MenuTogleTree,
            this.MenuOpenTree,
            this.MenuCloseTree});
            this.MenuTree.Name = "MenuTree";
            this.MenuTree.Size = new System.Drawing.Size(149, 114);
            // 
            // MenuSeiTree
            // 
            this.MenuSeiTree.Name = "MenuSeiTree";
            this.MenuSeiTree.Size = new System.Drawing.Size(148, 22);
            this.MenuSeiTree.Text = MessageTranslator.TransMsg(28300);
            this.MenuSeiTree.Click += new System.EventHandler(this.MenuSeiTree_Click);
            // 
            // MenuGyakuTree
            // 
            this.MenuGyakuTree.Name = "MenuGyakuTree";
            this.MenuGyakuTree.Size = new System.Drawing.Size(148, 22);
            this.MenuGyakuTree.Text = MessageTranslator.TransMsg(28302);
            this.MenuGyakuTree.Click += new System.EventHandler(this.MenuGyakuTree_Click);
            // 
            // MenuTogleTree
            // 
            this.MenuTogleTree.Name = "MenuTogleTree";
            this.MenuTogleTree.Size = new System.Drawing.Size(148, 22);
            this.MenuTogleTree.Text = MessageTranslator.TransMsg(29315);
            this.MenuTogleTree.Click += new System.EventHandler(this.MenuTogleTree_Click);
            // 
            // MenuOpenTree
            // 
            this.MenuOpenTree.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOpenTree1,
            this.MenuOpenTreeAll});
            this.MenuOpenTree.Name = "MenuOpenTree";
            this.MenuOpenTree.Size = new System.Drawing.Size(148, 22);
            this.MenuOpenTree.Text = MessageTranslator.TransMsg(5865);
            // 
            // MenuOpenTree1
            // 
            this.MenuOpenTree1.Name = "MenuOpenTree1";
            this.MenuOpenTree1.Size = new System.Drawing.Size(136, 22);
            this.MenuOpenTree1.Text = MessageTranslator.TransMsg(5865);
            this.MenuOpenTree1.Click += new System.EventHandler(this.MenuOpenTree1_Click);
            // 
            // MenuOpenTreeAll
            // 
            this.MenuOpenTreeAll.Name = "MenuOpenTreeAll";
            this.MenuOpenTreeAll.Size = new System.Drawing.Size(136, 22);
            this.MenuOpenTreeAll.Text = MessageTranslator.TransMsg(29316);
            this.MenuOpenTreeAll.Click += new System.EventHandler(this.MenuOpenTreeAll_Click);
            // 
            // MenuCloseTree
            // 
            this.MenuCloseTree.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuCloseTree1,
            this.MenuCloseTreeAll});
            this.MenuCloseTree.Name = "MenuCloseTree";
            this.MenuCloseTree.Size = new System.Drawing.Size(148, 22);
            this.MenuCloseTree.Text = MessageTranslator.TransMsg(3859);
            // 
            // MenuCloseTree1
            // 
            this.MenuCloseTree1.Name = "MenuCloseTree1";
            this.MenuCloseTree1.Size = new System.Drawing.Size(148, 22);
            this.MenuCloseTree1.Text = MessageTranslator.TransMsg(3859);
            this.MenuCloseTree1.Click += new System.EventHandler(this.MenuCloseTree1_Click);
            // 
            // MenuCloseTreeAll
            // 
            this.MenuCloseTreeAll.Name = "MenuCloseTreeAll";
            this.MenuCloseTreeAll.Size = new System.Drawing.Size(148, 22);
            this.MenuCloseTreeAll.Text = MessageTranslator.TransMsg(29317);
            this.MenuCloseTreeAll.Click += new System.EventHandler(this.MenuCloseTreeAll_Click);
            // 
            // STree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(823, 302);
            this.Controls.Add(this.NodeTree);
            this.Controls.Add(this.BarHeader);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "STree";
            this.Text = "STree";
            this.Controls.SetChildIndex(this.BarHeader, 0);
            this.Controls.SetChildIndex(this.NodeTree, 0);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.BarHeader.ResumeLayout(false);
            this.BarHeader.PerformLayout();
            this.MenuTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Hides the base FormType so this class reports TreeNavigatorForm.
        /// </summary>
        public static new System.Type FormType = typeof(TreeNavigatorForm);
    }
}
