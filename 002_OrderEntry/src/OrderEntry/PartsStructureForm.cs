/*
 * A Windows Forms data-entry form for a parts-structure table whose rows link a parent CODE to a
 * child KCODE, with BUMO, OPT, branch KEDA and usage amounts. The main grid is edited through the
 * inherited DataHouseControl hooks. A left-side tree view shows the structure in forward or
 * reverse expansion, and supports drag-and-drop moves or additions from the item form. A
 * comparison panel builds two structure trees and marks where they differ. Edits that touch
 * existing slips queue AllocationLine entries in MentHikiList, shown on a second tab for rework.
 * Shared fields carry state between hooks: originalRecord and recordChanged from the check-update
 * and check-delete hooks to the commit hooks, lastChangeDate to the closing check, and the drag
 * fields from ItemDrag to DragDrop.
 */
namespace OrderEntry {
    public partial class PartsStructureForm : DataEntryForm {
        // ===== このフォームに定義する型 =====
        public static PartsStructureForm Current;                  // このフォームのインスタンス
        /// <summary>
        /// Type handle for this form class, kept static so it can be passed around without an
        /// instance, the same way SItemForm.FormType is handed to ClickInvoker.FormShow further
        /// down.
        /// </summary>
        public static System.Type FormType = typeof(PartsStructureForm);
        /// <summary>
        /// Created in the constructor and also assigned to the inherited Lib, so both names refer
        /// to the same DefaultSectionForm object.
        /// </summary>
        public DefaultSectionForm FrmLib;
        /// <summary>
        /// Passed unchanged to every MainTableView.MakeTreeVw call: reverse expansion, and
        /// rebuilding after a drop from the item form. Nothing in this class assigns it.
        /// </summary>
        public bool Level1;
        /// <summary>
        /// Holds the user's choice to allow tree edits. Each_Load starts it as the negation of
        /// SystemSettings.BomMisOperationGuard, and MenuCanChangeTree_Click copies the menu check
        /// into it. UpdateTreeEditMode honours it only during forward expansion.
        /// </summary>
        public bool CanModifyTreeView;
        // ===== このフォーム内で使うフィールド Static型でないので、フォームを閉じると消える
        private AlneNix.PartsSearcher partsSearcher;                 // 部品表計算Core
        /// <summary>
        /// Stamped from LedgerDb.TodayInputDate on key changes, bulk deletes, row deletes and drops
        /// from the item form. Form_FormClosing compares it with OyakSetTime to decide whether
        /// parent-child maintenance must be offered before closing.
        /// </summary>
        private decimal lastChangeDate;                            // 部品表を最後に変更した日時
        /// <summary>
        /// Built in Each_Load rather than by InitializeComponent, and added to MenuDataKanri there.
        /// It is shown only while TabMain is selected.
        /// </summary>
        private MacroMenuItem menuMentHiki;
        /// <summary>
        /// Snapshot of the row before editing, taken in EachCheckUpdateRecord or
        /// EachCheckDeleteRecord. EachCheckBeforeCommit reads it through MakeModiLine, and
        /// EachCheckAfterBefCmtDelete through MakeDelLine. BtnNoColor_Click writes Code and KCode
        /// into it directly before deleting, and clears it before its insert.
        /// </summary>
        private AlneNix.PartsRecord originalRecord;
        /// <summary>
        /// Reset at the start of EachCheckUpdateRecord and set when any of the compared fields
        /// differs from originalRecord. EachCheckBeforeCommit builds a rework line only while it is
        /// true.
        /// </summary>
        private bool recordChanged;                                // 部品表の項目が変わったフラグ
        /// <summary>
        /// Reset to 0 by BarTreeBtnV_Click and incremented on every FindTopCode recursion. Once it
        /// passes AppGlobals.MaxLevel, the climb ends with the loop message, so a cyclic structure
        /// cannot recurse forever.
        /// </summary>
        private int loopCount;                                     // 親をたどった回数（無限循環エラー避け用）
        /// <summary>
        /// Parent bumo of the dragged node, filled together with the other drag fields by
        /// GetOyaCodeKoCodeEdaFromNode in TrVw_ItemDrag.
        /// </summary>
        private string dragBumo;
        /// <summary>
        /// For a drag inside the tree, this is the moved child's code. For a drop from the item
        /// form, TrVw_DragDrop overwrites it with dragSourceData.Code.
        /// </summary>
        private string dragKCode;                                  // ドラッグ移動元KCODE
        /// <summary>
        /// Kept as text. TrVw_DragDrop converts it with ConvI to restrict the update to that one
        /// branch row.
        /// </summary>
        private string dragKEda;                                   // ドラッグ移動元部品表のKEDA
        /// <summary>
        /// The node captured at drag start. After a successful in-tree drop it is detached and
        /// re-added under the target node.
        /// </summary>
        private System.Windows.Forms.TreeNode dragNode;            // ドラッグ移動するノード
        /// <summary>
        /// Created once by BtnMaster_Click and handed to SItemForm.SetCanDrag. Rows in its table
        /// mark a drag coming from the item form. The drop and mouse-up handlers clear those rows.
        /// </summary>
        private AlneNix.DataRowEditor dragSourceData;                // 品目マスタからのドラッグ用
        /// <summary>
        /// Owns the menu items and buttons created with this.components, which the Dispose override
        /// releases.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MacroMenuItem menuOyak;
        /// <summary>
        /// Context menu of TrVw. UpdateTreeEditMode empties it entirely when the form is read-only,
        /// and TrVw_MouseDown disables it when no node is selected.
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip MenuTree;
        private MacroMenuItem menuTrVwAdd;
        private MacroMenuItem menuTrVwDel;
        private MacroMenuItem menuToggleTree;
        private MacroMenuItem menuOpenTree;
        private MacroMenuItem menuOpenTree1;
        private MacroMenuItem menuOpenTreeAll;
        private MacroMenuItem menuCloseTree;
        private MacroMenuItem menuCloseTree1;
        private MacroMenuItem menuCloseTreeAll;
        private MacroMenuItem menuCanChangeTree;
        private System.Windows.Forms.ToolStrip barSonota;
        private MacroButton btnHikaku;
        private MacroButton btnMentHiki;
        private MacroButton btnListClear;
        /// <summary>
        /// Main structure tree. Forward or reverse expansion is built into it by BtnTenkai_Click,
        /// and drag-and-drop edits operate on it.
        /// </summary>
        public MacroTreeView TrVw;
        public StatefulToolStrip BarTreeHeader;
        /// <summary>
        /// Read-only mirror of EditTree00 shown in the tree header. Its TextChanged handler looks
        /// up the name into editTreeNameMPrts.
        /// </summary>
        private TToolStripTextBox editTreeMPrts;
        public MacroButton BtnTreeUe;
        public MacroButton BtnTreeOpen;
        /// <summary>
        /// Comparison panel, hidden by default and toggled by BtnHikaku_Click. Its Do button runs
        /// DPnlHikakuDo_Click, and its check-on-click Cancel button opens or closes both compare
        /// trees.
        /// </summary>
        private TransactionPanel dPnlHikaku;
        private System.Windows.Forms.SplitContainer sPnlHikaku;
        private System.Windows.Forms.Panel hdOld;
        private TTextBox edtOldOpt;
        private TTextBox edtOldBumo;
        private MacroButton2 btnOld;
        private EditDbControl edtOldBe;
        private TTextBox edtOld;
        private System.Windows.Forms.Label lblOld;
        /// <summary>
        /// Old-side compare tree, built from edtOld. Entering it switches btnNoColor to the insert
        /// mode.
        /// </summary>
        private MacroTreeView trVwPrts;
        private System.Windows.Forms.Panel hdNew;
        private TTextBox edtNewOpt;
        private TTextBox edtNewBumo;
        private MacroButton2 btnNew;
        private EditDbControl edtNewBe;
        private TTextBox edtNew;
        private System.Windows.Forms.Label lblNew;
        /// <summary>
        /// New-side compare tree, built from edtNew. Entering it switches btnNoColor to the delete
        /// mode.
        /// </summary>
        private System.Windows.Forms.TreeView trVwHiki;
        private MacroMenuItem menuPrintTree;
        private MacroButton btnMaster;
        public System.Windows.Forms.Panel PnlPrtsTreeHeader;
        private TToolStripTextBox editTreeNameMPrts;
        /// <summary>
        /// Hidden panel listing several parent candidates. BtnTreeUe_Click fills and shows it when
        /// the top node has more than one parent.
        /// </summary>
        private TransactionPanel pnlTreeOyaKouho;
        private EnhancedGrid gridTreeOyaKouho;

        /// <summary>
        /// Set by BtnTenkai_Click from which expansion button was pressed. It decides whether tree
        /// editing, drops from the item form, AddStruct and DelStruct are allowed, and how
        /// TrVw_AfterSelect moves the grid.
        /// </summary>
        public bool SeiTenkai = true;                                // 正展開ならTrue
        // ===== 参照型のインスタンスを保持する
        public System.Windows.Forms.BindingSource bSrc = new System.Windows.Forms.BindingSource();
        // ===== このフォームのためのコントロール
        private MacroButton btnNoColor = new MacroButton();
        /// <summary>
        /// Together with lblMaxCount and editMaxCount, added at runtime to the compare panel header
        /// in Each_Load.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator separatorHikaku = new System.Windows.Forms.ToolStripSeparator();
        private System.Windows.Forms.ToolStripLabel lblMaxCount = new System.Windows.Forms.ToolStripLabel();
        /// <summary>
        /// Parsed with ConvD in MakeCompareTree as the top-level quantity of both compare trees.
        /// Each_Load seeds it with "100".
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox editMaxCount = new System.Windows.Forms.ToolStripTextBox();
        // ----- コントロールに無関係なFields
        public EditDbControl EditCode = new EditDbControl();
        /// <summary>
        /// Only a placeholder until Each_Load. There it is disposed and replaced by the detail
        /// editor bound to MOTOCODE, which BtnFukushaNavi_Click reads as the copy source.
        /// </summary>
        public EditDbControl EditMoto = new EditDbControl();
        /// <summary>
        /// Replaced in Each_Load by MainDh's CODE editor. Its KeyDown keeps EditCode in step while
        /// a new row is being entered.
        /// </summary>
        public EditDbControl MeisCode = new EditDbControl();       // 明細モード時 ID 簡単検索用
        /// <summary>
        /// Rework grid on TabSub, bound through bSrc to AllocationLine.MentHikiList. Handlers that
        /// change the list call bSrc.ResetBindings to refresh it.
        /// </summary>
        private EnhancedGrid gridMentHiki = new EnhancedGrid();      // 引当再作成用
        /// <summary>
        /// Passed by ref to MainTableView.MakeTreeVw, which may write a message into it. It is not
        /// read anywhere in this class.
        /// </summary>
        private string treeMessage = "";
        /// <summary>
        /// These are indices into the tree image lists. CompareNodes and BtnNoColor_Click identify
        /// what a node represents purely by its ImageIndex, so the numbers double as node-state
        /// markers and must stay distinct.
        /// </summary>
        private int imgKomono = 8;                                   // ツリービュー小物
        private int imgMago = 9;                                     // ツリービュー孫部品
        private int imgHikakuMago = 6;                               // ツリービュー比較列用孫部品
        private int imgHikakuMagoNew = 7;                            // ツリービュー比較列用孫部品（新側）
        private int imgDiffer = 4;                                   // 使用量が違う
        private int imgNoKanri = 12;                                 // 在庫管理しない部品

        /// <summary>
        /// Parent codes touched by the current copy. On_BtnCopy_Click seeds it with the active
        /// code, and CopySelectedRows appends each further CODE once.
        /// </summary>
        public System.Collections.Generic.List<string> WhereCodeList = new System.Collections.Generic.List<string>();
        /// <summary>
        /// OR-chain built alongside WhereCodeList and used as the reload WHERE clause. Copying rows
        /// of A then B gives " p.CODE='A' or p.CODE='B'" (quoting as done by QuoteValue).
        /// </summary>
        public string WhereCodeStr = "";
        /// <summary>
        /// Non-empty while an in-tree drag is in progress. DragOver and DragDrop compare the drag
        /// text with it to tell own drags from drops out of the item form. AfterSelect uses it to
        /// force grid syncing.
        /// </summary>
        private string dragCode = "";                                // ドラッグ移動元部品表のCODE

        // ******************** コンストラクタ ********************
        public PartsStructureForm() {
            FrmCnt.UseMainMei = true;                   // 明細を表示
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;                    // TabCtrl使用

            FrmCnt.UseLeftPanel = true;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseNaviPanel = true;
            FrmCnt.UseBtnSelectRecord = true;
            FrmCnt.UseBarMaster = true;
            FrmCnt.UseBarDesName = false;
            FrmCnt.UseTreeYuukTermJyoken = true;

            // コントロール初期化
            InitializeComponent();
            // The same instance becomes the inherited Lib, so base-class code using Lib sees this
            // form's DefaultSectionForm.
            FrmLib = new DefaultSectionForm();
            Lib = FrmLib;
        }

        // ******************** イベントハンドラー ********************
        // ■■ デバッグ用のボタンクリックイベント
        public override void On_DebBtn_Click(object sender, System.EventArgs e) {
            // AutoTask.On stays true across the scripted drag and drop, so TrVw_QueryContinueDrag
            // does not cancel a drag that has no mouse button pressed.
            try {
                AlneNix.AppGlobals.AutoTask.On = true;
                TrVw.CallDragNode(AlneNix.MessageTranslator.TransMsg(42453));  // ツリービュードラッグ
                TrVw.CallDropTo(AlneNix.MessageTranslator.TransMsg(42454));    // ドロップ先
                AlneNix.AppGlobals.AutoTask.On = false;
            }
            catch (System.Exception ex) {
                // Errors are only shown, so a failed scripted run leaves AutoTask.On as it was
                // when the exception happened.
                Err.Show("On_DebBtn", ex, 0);
            }
        }
        // ■ 引当再作成用タブページ
        private void SetupHikakuTab() {
            // TabSub is added to the tab control here. Each grid column's data property below
            // matches an AllocationLine member, pairing current values with their Org*
            // counterparts, the fields the MakeModiLine, MakeNewLine and MakeDelLine builders
            // fill.
            TabCntMain.TabPages.Add(TabSub);
            TabSub.Text = AlneNix.MessageTranslator.TransMsg(38257);
            ClickInvoker.SetFill(gridMentHiki, TabSub);
            // Teki is the only checkbox column. BtnMentHiki_Click commits pending grid edits so a
            // toggled box reaches the list before processing.
            ClickInvoker.AddCheckBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(3852), "Teki", 20, "");
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(4768), "Code", 120, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(15174), "Revision", 40, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(4769), "KCode", 120, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(2278), "KeyBranch", 30, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(1916), "Bumo", 80, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(3234), "Opt", 40, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(1809), "UsageAmount", 60, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(3177), "UsageAmountWhole", 60, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(21737), "UsageAmountFraction", 60, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(3178), "SDate", 50, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(3179), "EDate", 50, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(9522), "NoKanri", 30, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(38258), "OrgCode", 120, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(30636), "OrgRev", 40, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(30635), "OrgKCode", 120, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(30637), "OrgBumo", 80, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(30638), "OrgOpt", 40, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(18265), "OrgSDate", 50, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(18266), "OrgEDate", 50, "", true);
            ClickInvoker.AddTextBox(gridMentHiki, AlneNix.MessageTranslator.TransMsg(30639), "OrgNoKanri", 30, "", true);
            // The grid binds to bSrc rather than to the list directly, so one ResetBindings call
            // refreshes it after any handler changes MentHikiList.
            gridMentHiki.DataSource = bSrc;
            bSrc.DataSource = AlneNix.AllocationLine.MentHikiList;
        }
        // ■■ Load
        public override void Each_Load(object sender, System.EventArgs e) {
            // Runtime-only setup. In the designer there is no MainDh or list data to wire.
            if (DesignMode) {
                return;
            }
            // The tree header panel is moved into the left panel at runtime, and its height is
            // fitted to the toolbar plus one pixel.
            BasePnlLeft.Controls.Add(PnlPrtsTreeHeader); // ツリービュー部ヘッダを表示
            PnlPrtsTreeHeader.Height = BarTreeHeader.Height + 1;

            // TrVwのイベントハンドラ
            TrVw.ItemDrag += TrVw_ItemDrag;
            // The drag-and-drop handlers are attached here. TrVw.AllowDrop, set by
            // UpdateTreeEditMode or BtnMaster_Click, decides whether DragOver and DragDrop fire at
            // all.
            TrVw.DragOver += TrVw_DragOver;
            TrVw.DragDrop += TrVw_DragDrop;
            // The tree-panel V button climbs to the top parent before switching view; see
            // BarTreeBtnV_Click.
            BarTree.BtnV.Click += BarTreeBtnV_Click;
            // The base BtnSeitenkai_Click handler is detached from both buttons, and this form's
            // BtnTenkai_Click is attached. Forward and reverse expansion then share one method
            // that picks the direction by comparing the sender with BtnSeitenkai00.
            BtnSeitenkai00.Click -= this.BtnSeitenkai_Click;
            BtnGyakutenkai00.Click -= this.BtnSeitenkai_Click;
            BtnSeitenkai00.Click += this.BtnTenkai_Click;
            BtnGyakutenkai00.Click += this.BtnTenkai_Click;

            // TrVw uses the main image list, while the compare trees use ImageForHikaku below. The
            // img* index fields must be read against the right list.
            TrVw.ImageList = MainForm6.Instance.ImageForTreeView;
            // Keeps the read-only header box equal to the expansion code, which also refreshes the
            // displayed name.
            EditTree00.TextChanged += EditTree00_TextChanged;

            // Places the edit-permission item at the top of the context menu.
            MenuTree.Items.Insert(0, menuCanChangeTree);

            menuCanChangeTree.Click += this.MenuCanChangeTree_Click;
            // With the misoperation guard on, tree editing starts disabled until the user ticks
            // the menu item.
            CanModifyTreeView = !SystemSettings.BomMisOperationGuard;

            // Runs before any expansion, while SeiTenkai is still its initial true value, so the
            // menu check simply mirrors CanModifyTreeView. A read-only form loses all context-menu
            // items here.
            this.UpdateTreeEditMode();

            this.SetupHikakuTab();

            // The rework buttons start hidden because TabMain is selected first.
            // On_TabCntMain_SelectedIndexChanged shows them only on TabSub.
            btnMentHiki.Visible = false;
            btnListClear.Visible = false;

            // The data-management menu is rebuilt with exactly three entries: parent-child
            // maintenance, rework for filtered rows, and the inherited MenuHenkan.
            MenuDataKanri.DropDownItems.Clear();
            menuMentHiki = new MacroMenuItem(AlneNix.MessageTranslator.TransMsg(11691));
            MenuDataKanri.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{this.menuOyak, this.menuMentHiki, this.MenuHenkan});
            menuMentHiki.Click += MenuMentHiki_Click;
            menuMentHiki.ToolTipText = AlneNix.MessageTranslator.TransMsg(43750);
            menuMentHiki.Name = "MenuMentHiki";
            // The tree print item goes in at index 3 of MenuPrint, so MenuPrint needs at least
            // three items already.
            MenuPrint.DropDownItems.Insert(3, this.menuPrintTree);
            menuPrintTree.Click += this.MenuPrintTree_Click;
            LblUeTitle.Text = AlneNix.MessageTranslator.TransMsg(30640);

            // 明細パネル用のDh
            DataHouseControl Dh = new DataHouseControl(this, true, PnlNaviMeisai, null, null, false, 2, null, null);
            Dh.Database.AddRow(true);
            Dh.AddSearchFieldList(false);
            Dh.MakeEditDbAll(PnlNaviMeisai, Hint00, Dh.GrdFieldStr, "",
                Dh.GrdCaptnStr, Dh.ZokuseiStr);

            // Each generated editor re-queries on Enter, validates that the entered header code
            // exists, and shows its label above. The CODE and MOTOCODE editors replace the
            // EditCode and EditMoto placeholders, whose initial instances are disposed.
            foreach (
                System.Windows.Forms.Control Ctrl in PnlNaviMeisai.Controls) {
                if (Ctrl is EditDbControl) {
                    EditDbControl EdT = (EditDbControl)Ctrl;
                    EdT.EditDbEdt0.KeyDown += EditDb_KeyDown;   // Enter押下で表示
                    EdT.Validating += EditDb_Validating;
                    EdT._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;
                    if (EdT._DataField == "CODE") {
                        EditCode.Dispose();
                        EditCode = EdT;
                    }
                    else if (EdT._DataField == "MOTOCODE") {
                        EditMoto.Dispose();
                        EditMoto = EdT;
                    }
                }
            }
            // The child-navigation and copy buttons live in the navigation panel and act on
            // EditCode and EditMoto.
            BtnKoNavi.Click += this.BtnKoNavi_Click;
            BtnFukushaNavi.Click += this.BtnFukushaNavi_Click;
            MainDh.On_MeisaiFocus += MainDh_MeisaiFocus;
            // MeisCode is MainDh's own CODE editor, distinct from EditCode, which belongs to the
            // separate detail panel.
            MeisCode = MainDh.FindEditDb("CODE", true);
            MeisCode.KeyDown += MeisCode_KeyDown;
            // Registering the detail Dh in DhList lets base-class code treat it like the form's
            // other data houses.
            DhList.Add(Dh);

            // 比較パネルのヘッダー
            btnNoColor.Text = AlneNix.MessageTranslator.TransMsg(3988);
            btnNoColor.Name = "NoColor";
            btnNoColor.ForeColor = System.Drawing.Color.Maroon;
            // btnNoColor's caption is swapped by the compare trees' Enter handlers, and
            // BtnNoColor_Click reads that caption to choose between delete and insert.
            dPnlHikaku.Header.Items.Add(btnNoColor);
            lblMaxCount.Text = AlneNix.MessageTranslator.TransMsg(38097);
            dPnlHikaku.Header.Items.Add(separatorHikaku);
            dPnlHikaku.Header.Items.Add(lblMaxCount);
            // Default top-level quantity for the compare trees. Each child's quantity is derived
            // from it through SiyouVolMemory.
            editMaxCount.Text = "100";
            editMaxCount.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            dPnlHikaku.Header.Items.Add(editMaxCount);
            // Cancel is a check-on-click toggle. DPnlHikakuCancel_Click expands or collapses both
            // trees depending on its new state.
            dPnlHikaku.BtnDo.Click += DPnlHikakuDo_Click;             // 表示ボタン
            dPnlHikaku.BtnCancel.Click += this.DPnlHikakuCancel_Click;
            dPnlHikaku.BtnCancel.CheckOnClick = true;

            btnNoColor.Click += BtnNoColor_Click;

            // --- 比較対象（旧）日付フィールド
            edtOldBe._UseSearchBtn = true;
            // Both date fields get a calendar search button. SetBx re-lays out the box after these
            // properties change.
            edtOldBe._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
            edtOldBe._BxLeft = 20;
            edtOldBe.SetBx();

            // --- 比較対象（新）日付フィールド
            edtNewBe._UseSearchBtn = true;
            edtNewBe._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
            edtNewBe._BxLeft = 20;
            edtNewBe.SetBx();
            // Both compare trees share ImageForHikaku, where imgHikakuMago, imgHikakuMagoNew,
            // imgKomono and imgDiffer resolve.
            trVwHiki.ImageList = MainForm6.Instance.ImageForHikaku;
            trVwPrts.ImageList = MainForm6.Instance.ImageForHikaku;
            SetHintAll(edtNewBe, AlneNix.MessageTranslator.TransMsg(38098));
            SetHintAll(edtOldBe, AlneNix.MessageTranslator.TransMsg(38098));
            SetHint(edtOldBumo, AlneNix.MessageTranslator.TransMsg(38099));
            SetHint(edtNewBumo, AlneNix.MessageTranslator.TransMsg(38099));
            SetHint(edtOldOpt, AlneNix.MessageTranslator.TransMsg(38100));
            SetHint(edtNewOpt, AlneNix.MessageTranslator.TransMsg(38100));
            SetHint(dPnlHikaku.Header, AlneNix.MessageTranslator.TransMsg(38101));
            btnMaster.Image = BRABERIO.Properties.Resources.MasterI;

            // The header box is read-only and shares EditTree00's width. It only displays the
            // expansion code.
            editTreeMPrts.Width = EditTree00.Width;
            editTreeMPrts.ReadOnly = true;
            editTreeNameMPrts.ReadOnly = true;
            editTreeMPrts.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
            editTreeNameMPrts.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;

            // 親候補グリッドの列
            string cName, cStr;
            // The parent-candidate grid gets read-only copies of MainDh's CODE and OYANAME
            // columns. Their data property names equal the column names, so binding the
            // BtnTreeUe_Click query, which selects p.CODE and OYANAME, fills them.
            for (int 部品表columnIndex = 0; 部品表columnIndex < MainDh.Grid.Columns.Count; 部品表columnIndex++) {
                if (AlneNix.TextExtensions.In(MainDh.Grid.Columns[部品表columnIndex].Name, new string[]{"CODE", "OYANAME"})) {
                    System.Windows.Forms.DataGridViewTextBoxColumn 明細ColumnCls = new System.Windows.Forms.DataGridViewTextBoxColumn();
                    System.Windows.Forms.DataGridViewCellStyle CellStyleAaa = new System.Windows.Forms.DataGridViewCellStyle();
                    cStr = MainDh.Grid.Columns[部品表columnIndex].Name;
                    cName = MainDh.Grid.Columns[部品表columnIndex].HeaderText;
                    明細ColumnCls.CellTemplate = MainDh.Grid.Columns[部品表columnIndex].CellTemplate;
                    明細ColumnCls.DefaultCellStyle = CellStyleAaa;
                    明細ColumnCls.Name = cStr;
                    明細ColumnCls.DataPropertyName = cStr;
                    cStr = cStr.ToUpper();
                    明細ColumnCls.ReadOnly = true;
                    明細ColumnCls.DefaultCellStyle.BackColor = AlneNix.AppGlobals.ReadOnlyForeColor;
                    明細ColumnCls.HeaderText = cName;
                    gridTreeOyaKouho.Columns.Add(明細ColumnCls);
                }
            }
            gridTreeOyaKouho.MultiSelect = false;

            // OK expands from the chosen parent. Cancel forwards to the panel's close button.
            pnlTreeOyaKouho.BtnDo.Click += this.PnlTreeOyaKouho_Do;
            pnlTreeOyaKouho.BtnCancel.Click += this.PnlTreeOyaKouho_Cancel;
            pnlTreeOyaKouho.BtnDo.ToolTipText = AlneNix.MessageTranslator.TransMsg(45870) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45871);
            gridTreeOyaKouho.DoubleClick += this.GridTreeOyaKouho_DoubleClick;   // ダブルクリック = [OK]クリック
        }
        /// <summary>
        /// Reads CODE from the grid's current row, which must exist. It clears bumo and option so
        /// the expansion is unfiltered, then simulates the forward-expansion click, which lands in
        /// BtnTenkai_Click, before closing the panel.
        /// </summary>
        private void PnlTreeOyaKouho_Do(object sender, System.EventArgs e) {           // 親候補を選択してツリーを作成
            string SelectedCode = gridTreeOyaKouho.CurrentRow.Cells["CODE"].Value.ToString();
            EditTree00.Text = SelectedCode;
            EditTreeBumo00.Text = "";
            EditTreeOpt00.Text = "";
            ClickInvoker.Click(BtnSeitenkai00, true);
            pnlTreeOyaKouho.Switch(false);
        }
        /// <summary>
        /// Double-click goes through the OK button, so both paths share the same handler.
        /// </summary>
        private void GridTreeOyaKouho_DoubleClick(object sender, System.EventArgs e) {
            ClickInvoker.Click(pnlTreeOyaKouho.BtnDo, true);                             // =[OK]クリック
        }
        /// <summary>
        /// Cancel reuses the panel's own close button, closing it without changing the tree.
        /// </summary>
        private void PnlTreeOyaKouho_Cancel(object sender, System.EventArgs e) {
            ClickInvoker.Click(pnlTreeOyaKouho.BtnClose, true);
        }
        /// <summary>
        /// After the base formatting, only MainDh.Grid is styled. SDATE cells holding the literal
        /// "000000011" and EDATE cells holding "999999991" get the Gray2 fore colour.
        /// EachValidatingChk undoes this when a different value is entered.
        /// </summary>
        public override void Call_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e) {
            base.Call_CellFormatting(sender, e);

            // Other EnhancedGrids on the form, such as gridMentHiki or the candidate grid, keep
            // only base formatting.
            if (!(sender is EnhancedGrid)
                || (EnhancedGrid)sender != MainDh.Grid) {
                return;
            }
            int 部品表columnIndex = e.ColumnIndex;
            int RowNumber = e.RowIndex;
            EnhancedGrid lrhCls = (EnhancedGrid)sender;
            // 開始日が最小値
            if (AlneNix.TextExtensions.In(lrhCls.Columns[部品表columnIndex].DataPropertyName, new string[]{"SDATE"})
                && lrhCls["SDATE", RowNumber].Value.ToString() == "000000011") {
                lrhCls["SDATE", RowNumber].Style.ForeColor = AlneNix.AppGlobals.Gray2;
            }

            // 終了日が最大値
            if (AlneNix.TextExtensions.In(lrhCls.Columns[部品表columnIndex].DataPropertyName, new string[]{"EDATE"})) {
                if (lrhCls["EDATE", RowNumber].Value.ToString() == "999999991") {
                    lrhCls["EDATE", RowNumber].Style.ForeColor = AlneNix.AppGlobals.Gray2;
                }
            }
        }
        //■■ 部品表ツリー印刷
        private void MenuPrintTree_Click(object sender, System.EventArgs e) {
            // With an empty tree there is nothing to print, so a message is shown and printing
            // stops.
            if (TrVw.TopNode == null) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(39931) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42178));
                return;
            }
            AlneNix.TreePrinter cPrtTree = new AlneNix.TreePrinter(-1);

            TreeViewBuilder MTV2 = new TreeViewBuilder();
            // The root is derived from TrVw.TopNode through GetTopNode. The print title is the
            // root code, two spaces, its name, then a translated suffix.
            System.Windows.Forms.TreeNode 部品表root = MTV2.GetTopNode(TrVw.TopNode);
            string 大組部品Name = MTV2.GetCodeFromNode(部品表root) + "  " + MTV2.GetNameFromNode(部品表root) + AlneNix.MessageTranslator.TransMsg(39911);
            cPrtTree.StartTreePrint(TrVw, 部品表root, AlneNix.TreePrinter.TTreeMode.Parts, 大組部品Name);
        }
        //■■ ツリー変更可メニュー
        private void MenuCanChangeTree_Click(object sender, System.EventArgs e) {
            // The menu item toggles its own check, and UpdateTreeEditMode may still force it off
            // during reverse expansion. Drop permission follows the resulting check.
            CanModifyTreeView = menuCanChangeTree.Checked;

            this.UpdateTreeEditMode();
        }
        //■■ 比較パネルのツリーを全部閉じる／開く
        private void DPnlHikakuCancel_Click(object sender, System.EventArgs e) {
            // Cancel uses CheckOnClick, so this reads the state after the click. Unchecked
            // collapses both trees and checked expands them. DPnlHikakuDo_Click resets it to
            // unchecked after building collapsed trees.
            if (!dPnlHikaku.BtnCancel.Checked) {
                ClickInvoker.CloseTreeView(trVwPrts);
                ClickInvoker.CloseTreeView(trVwHiki);
            }
            else {
                ClickInvoker.OpenTreeView(trVwPrts);
                ClickInvoker.OpenTreeView(trVwHiki);
            }
        }
        //■■ 比較ツリーでの削除・置換
        private void BtnNoColor_Click(object sender, System.EventArgs e) {
            // Mae is true when the caption is the one TrVwHiki_Enter sets, meaning the new-side
            // tree was entered last. The handler then works on trVwHiki, and otherwise on
            // trVwPrts.
            bool Mae = (btnNoColor.Text == AlneNix.MessageTranslator.TransMsg(3772));    // 削除か置換か
            System.Windows.Forms.TreeView 組部品ノード;
            if (Mae) {
                組部品ノード = trVwHiki;
            }
            else {
                組部品ノード = trVwPrts;
            }

            // A selection in the chosen tree is required before either action.
            if (組部品ノード.SelectedNode == null) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38021));
                return;
            }
            System.Windows.Forms.TreeNode tapNode = 組部品ノード.SelectedNode;
            // The parent comes from the node's tag via MainTableView. Only the insert path
            // requires it, because the new node is added under it.
            System.Windows.Forms.TreeNode parentNode = MainTableView.GetOyaNodeFromNode(tapNode);
            if (parentNode == null
                && !(Mae)
            ) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38102));
                return;
            }

            bool Seikoh = false;
            // Delete path: only nodes marked imgKomono, which CompareNodes gives to children
            // present on the new side only, can be removed.
            if (btnNoColor.Text == AlneNix.MessageTranslator.TransMsg(3772)) {
                if (tapNode.ImageIndex != imgKomono) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38023));
                    return;
                }

                // The database delete runs in its own transaction. The row must be located in the
                // grid by parent, bumo, child and KEDA, or the transaction rolls back with a
                // message.
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(38103))) {
                    try {
                        SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(38025), false);
                        string oyaCODE, bumo, koCODE, kEDA;
                        MainTableView.GetOyaCodeKoCodeEdaFromNode(tapNode, out oyaCODE, out bumo, out koCODE, out kEDA);
                        if (LocateRecord(oyaCODE, bumo, koCODE, UiMessages.ConvI(kEDA))) {
                            // EachCheckAfterBefCmtDelete builds its rework line from
                            // originalRecord, so Code and KCode are set here before the delete
                            // commits.
                            originalRecord.Code = oyaCODE;
                            originalRecord.KCode = koCODE;
                            EachCheckAfterBefCmtDelete(MainData, ref Seikoh);
                            MainData.Delete(true, false, true);
                        }
                        else {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38104));
                            ((AlneNix.SqlBuilder)SqlHelper).RBTrans(AlneNix.MessageTranslator.TransMsg(38025));
                            return;
                        }
                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(38025));
                    } catch (System.Exception ex) {
                        SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(38025), ex);
                    }
                    // The node leaves the tree and the new-side selection is cleared, so a second
                    // click needs a fresh selection.
                    parentNode.Nodes.Remove(tapNode);
                    trVwHiki.SelectedNode = null;
                    return;
                }
            }
            else {
                // Insert path: only nodes marked imgHikakuMago or imgHikakuMagoNew can be copied.
                // These are old-side-only children and their descendants. The target parent is the
                // new-side node CompareNodes stored in the tag.
                if (AlneNix.TextExtensions.NotIn(tapNode.ImageIndex, new int[]{imgHikakuMago, imgHikakuMagoNew})) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38028));
                    return;
                }
                // The parent node gives the parent code and the selected node gives the child
                // code. Three guards follow: they must differ, the pair must not already exist,
                // and linking them must not create a cycle.
                string 前組CODE = MainTableView.GetCodeFromNode(parentNode);
                string 後組CODE = MainTableView.GetCodeFromNode(tapNode);
                if (前組CODE == 後組CODE) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38105));
                    return;
                }

                // Any existing row with this parent and child blocks the insert, whatever its bumo
                // or KEDA.
                if (SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(前組CODE) + " and KCODE=" + SqlHelper.QuoteValue(後組CODE)) > 0) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38106));
                    return;
                }

                try {
                    // Same argument order as in EachCheckUpdateRecord: child code first, parent
                    // second. The exception message is shown and nothing is written.
                    SqlHelper.CheckKouseiLoop(AlneNix.AppStartup.PrtsTbl, 後組CODE, 前組CODE, null, null, null);
                } catch (System.Exception ex) {
                    Err.Show("", ex, 0);
                    return;
                }
                if (!UiMessages.MsgDlg(
                    AlneNix.MessageTranslator.TransMsg(38107) + "\r\n" +
                    AlneNix.MessageTranslator.TransMsg(38108) + 前組CODE + "\r\n" +
                    AlneNix.MessageTranslator.TransMsg(38032) + 後組CODE
                )) {
                    return;
                }

                try {
                    // The new row takes its three usage values from the dragged node's tag and is
                    // inserted through PrtsTable.Insert in a separate transaction.
                    SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(38109), true);
                    AlneNix.PartsRecord 編集前データ;
                    編集前データ = default(AlneNix.PartsRecord);
                    編集前データ.Clear();
                    編集前データ.Code = 前組CODE;
                    編集前データ.KCode = 後組CODE;
                    MainTableView.GetSiyouFromNode(tapNode, out 編集前データ.Siyou, out 編集前データ.SiyouW, out 編集前データ.SiyouF);
                    ((AlneNix.PrtsTable)MainData).Insert(編集前データ, AlneNix.TDMode.err, true, false);

                    Redisplay(0);

                    string Name;

                    // The new node's text uses quantity 1 and no dates, so it does not match the
                    // node-text format of the rebuilt compare trees.
                    Name = MakeNodeText(後組CODE, SqlHelper.GetName(後組CODE), 1, "", "", "");
                    System.Windows.Forms.TreeNode 置換先ノード = parentNode.Nodes.Add(Name);
                    MainTableView.ExpandParents(置換先ノード);
                    trVwPrts.SelectedNode.ImageIndex = MainTableView.GetImageIndexFromNode(tapNode);
                    trVwPrts.SelectedNode.SelectedImageIndex = MainTableView.GetImageIndexFromNode(tapNode);
                    // A throwaway DataHouseControl row carries Code and KCode so that
                    // EachCheckBeforeCommit can build a rework line. Clearing originalRecord and
                    // forcing recordChanged to true makes it take the new-record path.
                    DataHouseControl 編集後Dummy = null;
                    SetAllDh(
                        ref 編集後Dummy,
                        null,
                        2,
                        null,
                        false,
                        null,
                        null,
                        null, true, true, null);
                    編集後Dummy.Database.AddRow(true);
                    編集後Dummy.Database.Code = 前組CODE;
                    編集後Dummy.Database.KCode = 後組CODE;
                    originalRecord.Clear();
                    recordChanged = true;
                    EachCheckBeforeCommit(編集後Dummy, true, ref Seikoh);
                    SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(38109));
                } catch (System.Exception ex) {
                    SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(38109), ex);
                }
            }
        }
        /// <summary>
        /// The caption assigned here is what BtnNoColor_Click compares to select delete mode on the
        /// new-side tree.
        /// </summary>
        private void TrVwHiki_Enter(object sender, System.EventArgs e) {
            btnNoColor.Text = AlneNix.MessageTranslator.TransMsg(3772);
        }
        /// <summary>
        /// Entering the old-side tree switches btnNoColor to insert mode.
        /// </summary>
        private void TrVwPrts_Enter(object sender, System.EventArgs e) {
            btnNoColor.Text = AlneNix.MessageTranslator.TransMsg(4784);
        }
        //■■ 部品表比較（再帰）
        private void CompareNodes(System.Windows.Forms.TreeNode kyon, System.Windows.Forms.TreeNode fuen, TInfoRc info) {
            if (kyon == null || fuen == null) {
                return;
            }

            bool GoodMatch2;

            // 新側の子ノードを旧側と比較
            foreach (
                System.Windows.Forms.TreeNode kyonKomono in fuen.Nodes) {
                // Nodes already marked as new-only, or as their descendants, are skipped so a
                // marked subtree is not compared again.
                if (AlneNix.TextExtensions.In(kyonKomono.ImageIndex, new int[]{imgKomono, imgMago})) {
                    continue;
                }

                GoodMatch2 = false;
                foreach (
                    System.Windows.Forms.TreeNode fuenKomono in kyon.Nodes) {
                    // Matching is by code alone. Bumo and branch do not count, and the first
                    // old-side match ends the inner loop.
                    if (MainTableView.GetCodeFromNode(kyonKomono) == MainTableView.GetCodeFromNode(fuenKomono)) {
                        decimal 候補_siyou, 候補_siyouW, 候補_siyouF;
                        MainTableView.GetSiyouFromNode(fuenKomono, out 候補_siyou, out 候補_siyouW, out 候補_siyouF);
                        decimal selected_siyou, selected_siyouW, selected_siyouF;
                        MainTableView.GetSiyouFromNode(kyonKomono, out selected_siyou, out selected_siyouW, out selected_siyouF);

                        // Any of the three usage values differing marks the node and expands its
                        // parents so the difference is visible in the collapsed tree.
                        if (候補_siyou != selected_siyou
                            || 候補_siyouW != selected_siyouW
                            || 候補_siyouF != selected_siyouF) {        // 使用量が違う
                            kyonKomono.ImageIndex = imgDiffer;
                            kyonKomono.SelectedImageIndex = imgDiffer;
                            MainTableView.ExpandParents(kyonKomono);
                        }

                        // The recursion keeps old side first by passing the matched old node as
                        // kyon. The tag must be a TNodeInfoRc, as AddChildNodes and
                        // MakeCompareTree set it.
                        CompareNodes(fuenKomono, kyonKomono, ((TNodeInfoRc)kyonKomono.Tag).Inf);
                        GoodMatch2 = true;
                        break;
                    }
                }

                // 旧側に無い部品
                if (!GoodMatch2) {
                    // Unmanaged parts keep their imgNoKanri icon even when new-only. SetMagoNode
                    // then marks the descendants.
                    if (kyonKomono.ImageIndex != imgNoKanri) {
                        kyonKomono.ImageIndex = imgKomono;
                        kyonKomono.SelectedImageIndex = imgKomono;
                    }
                    MainTableView.ExpandParents(kyonKomono);
                    MainTableView.SetMagoNode(kyonKomono, imgMago, imgNoKanri);
                }
            }

            // 旧側の子ノードを新側と比較
            foreach (
                System.Windows.Forms.TreeNode kyonKomono_Matome in kyon.Nodes) {
                // Old-side nodes already marked as old-only, or as their descendants, are not
                // matched again.
                if (AlneNix.TextExtensions.In(kyonKomono_Matome.ImageIndex, new int[]{imgHikakuMago, imgHikakuMagoNew})) {
                    continue;
                }

                GoodMatch2 = false;

                foreach (
                    System.Windows.Forms.TreeNode fuenKomono in fuen.Nodes) {
                    if (MainTableView.GetCodeFromNode(kyonKomono_Matome) == MainTableView.GetCodeFromNode(fuenKomono)) {
                        GoodMatch2 = true;
                        break;
                    }
                }

                // 新側に無い部品
                if (!GoodMatch2) {
                    if (kyonKomono_Matome.ImageIndex != imgNoKanri) {
                        kyonKomono_Matome.ImageIndex = imgHikakuMago;
                        kyonKomono_Matome.SelectedImageIndex = imgHikakuMago;
                    }
                    // TNodeInfoRc is a struct (default followed by field writes works), so the
                    // unboxed copy must be stored back into Tag. The stored parent becomes the
                    // new-side node, which is where BtnNoColor_Click inserts the copied child.
                    TNodeInfoRc v;
                    v = (TNodeInfoRc)kyonKomono_Matome.Tag;
                    v.Inf.OyaNode = fuen;
                    kyonKomono_Matome.Tag = v;
                    MainTableView.ExpandParents(kyonKomono_Matome);
                    MainTableView.SetMagoNode(kyonKomono_Matome, imgHikakuMagoNew, imgNoKanri);
                }
            }
        }
        ////--- ツリービューのノード表示文字列
        private string MakeNodeText(string 識別CODE, string 識別Name, decimal PSiyou, string 識別BD, string SDate4, string EDate4) {
            // Builds "CODE (Name)  qty   date", adding "   start ～ end" when a start date is
            // given. MakeNodeText("A1","Bolt",2,d,"","") yields "A1 (Bolt)  2   " followed by d as
            // formatted by ShowDateFormatSuraY2MDS.
            string Name;
            Name = 識別CODE + " (" + 識別Name + ")  " + PSiyou.ToString() + "   " + UiMessages.ShowDateFormatSuraY2MDS(識別BD);
            if (AlneNix.TextExtensions.isNotNull(SDate4)) {
                Name = Name + "   " + UiMessages.ShowDateFormatSuraY2MDS(SDate4) + " ～ " + UiMessages.ShowDateFormatSuraY2MDS(EDate4);
            }
            return Name;
        }
        // 子部品ノードを追加（再帰）
        private void AddChildNodes(System.Windows.Forms.TreeNode how, AlneNix.TPrtsMemoryRc 明細, string 表示作成日, decimal PSiyou, string H, string OPT) {
            // Adds one child node under how, then recurses into that child's own children.
            // Quantities multiply down through SiyouVolMemory, and dates shift by lead time and
            // expiry at each level.
            AlneNix.TItemMemoryRc kihonH;
            kihonH = default(AlneNix.TItemMemoryRc);
            SqlHelper.GetItemRc(明細.KCode, H, ref kihonH, "", true);
            AlneNix.TPrtsMemoryRc myRecPtr;
            // tw_keisan is the incoming date moved by OiageDate over Lead plus Lead2 on the
            // calendar of the item's bumo. It is shown in the node text and used as the validity
            // date for the grandchildren.
            string tw_keisan = UiMessages.OiageDate(表示作成日, kihonH.Lead + kihonH.Lead2, SqlHelper.GetCaleNo(kihonH.Bumo));
            decimal PKouki2 = UiMessages.CalcKouki(kihonH.ExpiryPeriod, kihonH.ExpiryPeriod2, kihonH.TaniKouki, PSiyou);
            // ymd moves tw_keisan further by the expiry term from CalcKouki for this quantity. It
            // is the date handed to the next recursion level.
            string ymd = UiMessages.OiageDate(tw_keisan, PKouki2, SqlHelper.GetCaleNo(kihonH.Bumo));

            string name = MakeNodeText(明細.KCode, kihonH.Name, PSiyou, tw_keisan, 明細.SDate, 明細.EDate);
            System.Windows.Forms.TreeNode kpart = how.Nodes.Add(name);

            // A NoKanri value of 9 on either the structure row or the item marks the node as
            // unmanaged. Otherwise it gets image 0.
            if (明細.NoKanri == 9 || kihonH.NoKanri == 9) {
                kpart.ImageIndex = imgNoKanri;
                kpart.SelectedImageIndex = imgNoKanri;
            }
            else {
                kpart.ImageIndex = 0;
                kpart.SelectedImageIndex = 0;
            }

            // The tag holds code, the three usage values, bracketed bumo, branch and parent node.
            // CompareNodes and BtnNoColor_Click read these instead of parsing the node text.
            TNodeInfoRc S00;
            S00 = default(TNodeInfoRc);
            S00.Code = 明細.KCode;
            S00.Siyou = 明細.Usage;
            S00.SiyouW = 明細.UsageWeight;
            S00.SiyouF = 明細.UsageFixed;
            S00.Bumo = "[" + 明細.Bumo + " ]";
            S00.KEda = 明細.KeySubNumber;
            TInfoRc I;
            I = default(TInfoRc);
            I.OyaNode = how;
            S00.Inf = I;
            kpart.Tag = S00;

            string opt;
            opt = "";
            // With a bumo, rows are restricted by MojiBumoAll on the p alias. Without one, no bumo
            // filter is added.
            if (AlneNix.TextExtensions.isNotNull(H)) {
                opt = SqlHelper.MojiBumoAll("p.", H);
            }
            // A specific option matches rows with null OPT plus rows matching it, either through
            // MakeOptStr or plain equality. AllOptPrts adds no option filter. An empty option
            // keeps only rows whose OPT is null.
            if (AlneNix.TextExtensions.isNotNull(OPT)) {
                if (OPT != AlneNix.AppGlobals.AllOptPrts) {
                    if (AlneNix.AppGlobals.GetOptByChar) {
                        opt = SqlHelper.PlusAnd(opt) + "(" + SqlHelper.IsNull("p.OPT", false) + partsSearcher.MakeOptStr(OPT, "") + ")";
                    }
                    else {
                        opt = SqlHelper.PlusAnd(opt) + "(" + SqlHelper.IsNull("p.OPT", false) + " or p.OPT=" + SqlHelper.QuoteValue(OPT) + ")";
                    }
                }
            } else {
                opt = SqlHelper.PlusAnd(opt) + "(" + SqlHelper.IsNull("OPT", false) + ")";
            }

            // AndPlus finishes the accumulated filter before it is appended to the query text that
            // follows.
            opt = SqlHelper.AndPlus(opt);

            decimal _siyou;
            string s00;
            s00 = H;

            AlneNix.PrtsTable Dt = new AlneNix.PrtsTable();
            // Children of this child, with their item names from a left join, ordered by KEDA then
            // KCODE. This fixes the sibling order in the tree.
            if (Dt.GetSQL(
                "select " + AlneNix.PrtsTable.SelectStr + ",h.NAME from " + AlneNix.AppStartup.PrtsTbl + " p left join " + AlneNix.AppStartup.HeadTbl + " h on h.CODE=p.KCODE where p.CODE=" + SqlHelper.QuoteValue(明細.KCode) + opt + "order by p.KEDA,p.KCODE", false, null)) {
                do {
                    myRecPtr = Dt.AllMemory();
                    // The child's quantity is derived from this level's PSiyou and the row's usage
                    // values.
                    _siyou = SqlHelper.SiyouVolMemory(PSiyou, myRecPtr, 0, 0);

                    // With a bumo filter, each grandchild's bumo is derived from this row and the
                    // parent bumo. Without one, s00 stays the incoming empty value.
                    if (AlneNix.TextExtensions.isNotNull(H)) {
                        AlneNix.TItemMemoryRc tempKihonHRec;
                        s00 = SqlHelper.GetBumoItemRcFromOyaBumo(myRecPtr.KCode, H, out tempKihonHRec);
                    }

                    // Only rows valid on tw_keisan are expanded, so expired or future links are
                    // left out of the tree.
                    if (SqlHelper.OyakYuukMemory(tw_keisan, myRecPtr)) {
                        AddChildNodes(kpart, myRecPtr, ymd, _siyou, s00, OPT);
                    }
                } while (Dt.Next());
            }
        }
        // 比較用ツリーを作成
        private void MakeCompareTree(System.Windows.Forms.TreeView fuen, string OyaC, string OyaName, string KijyunDate, string H, string OPT) {
            // Rebuilds one compare tree from scratch: a root node for OyaC, then its valid
            // children through AddChildNodes. The tree is collapsed at the end, and CompareNodes
            // later expands only the differences.
            fuen.Nodes.Clear();

            string opt;
            opt = "";
            if (AlneNix.TextExtensions.isNotNull(H)) {
                opt = SqlHelper.MojiBumoAll("p.", H);
            }
            if (AlneNix.TextExtensions.isNotNull(OPT)) {
                if (OPT != AlneNix.AppGlobals.AllOptPrts) {
                    if (AlneNix.AppGlobals.GetOptByChar) {
                        opt = SqlHelper.PlusAnd(opt) + "(" + SqlHelper.IsNull("p.OPT", false) + partsSearcher.MakeOptStr(OPT, "") + ")";
                    }
                    else {
                        opt = SqlHelper.PlusAnd(opt) + "(" + SqlHelper.IsNull("p.OPT", false) + " or p.OPT=" + SqlHelper.QuoteValue(OPT) + ")";
                    }
                }
            }
            else {
                opt = SqlHelper.PlusAnd(opt) + "(" + SqlHelper.IsNull("OPT", false) + ")";
            }
            opt = SqlHelper.AndPlus(opt);

            // Root quantity comes from the header text box. Child quantities scale from it in
            // AddChildNodes.
            decimal PSiyou = UiMessages.ConvD(editMaxCount.Text);
            decimal _siyou;

            string name = MakeNodeText(OyaC, OyaName, PSiyou, KijyunDate, "", "");
            System.Windows.Forms.TreeNode kpart = fuen.Nodes.Add(name);
            kpart.ImageIndex = 0;
            kpart.SelectedImageIndex = 0;

            // The root tag has usage 1, 1, 0 and records itself as its own parent, since there is
            // no node above it.
            TNodeInfoRc S00;
            S00 = default(TNodeInfoRc);
            S00.Code = OyaC;
            S00.Siyou = 1;
            S00.SiyouW = 1;
            S00.SiyouF = 0;
            TInfoRc I;
            I = default(TInfoRc);
            I.OyaNode = kpart;
            S00.Inf = I;
            kpart.Tag = S00;

            AlneNix.TItemMemoryRc slotItemRec;
            slotItemRec = default(AlneNix.TItemMemoryRc);
            SqlHelper.GetItemRc(OyaC, H, ref slotItemRec, "", true);

            // ymd is the reference date moved by the root item's expiry term. It is the date
            // passed to the children, while the root's own text shows KijyunDate unchanged.
            decimal kaddKo = UiMessages.CalcKouki(slotItemRec.ExpiryPeriod, slotItemRec.ExpiryPeriod2, slotItemRec.TaniKouki, PSiyou);
            string ymd = UiMessages.OiageDate(KijyunDate, kaddKo, SqlHelper.GetCaleNo(slotItemRec.Bumo));
            AlneNix.TPrtsMemoryRc myRecPtr;
            AlneNix.PrtsTable Dt = new AlneNix.PrtsTable();
            if (Dt.GetSQL(
                "select " + AlneNix.PrtsTable.SelectStr + ",h.NAME from " + AlneNix.AppStartup.PrtsTbl + " p left join " + AlneNix.AppStartup.HeadTbl + " h on h.CODE=p.KCODE where p.CODE=" + SqlHelper.QuoteValue(OyaC) + opt + "order by p.KEDA,p.KCODE", false,
                null)) {
                do {
                    myRecPtr = Dt.AllMemory();
                    _siyou = SqlHelper.SiyouVolMemory(PSiyou, myRecPtr, 0, 0);

                    // Child validity is checked against the reference date converted by SetYMD19S.
                    // Deeper levels use the shifted dates instead.
                    if (SqlHelper.OyakYuukMemory(UiMessages.SetYMD19S(KijyunDate), myRecPtr)) {
                        AddChildNodes(kpart, myRecPtr, ymd, _siyou, H, OPT);
                    }
                } while (Dt.Next());
            }
            ClickInvoker.CloseTreeView(fuen);
        }
        // 比較表示
        private void DPnlHikakuDo_Click(object sender, System.EventArgs e) {
            // Both codes and both reference dates are required before any tree is built.
            if (AlneNix.TextExtensions.isNull(edtOld.Text) || AlneNix.TextExtensions.isNull(edtNew.Text)) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38110));
                return;
            }

            if (AlneNix.TextExtensions.isNull(edtOldBe._StrVal) || AlneNix.TextExtensions.isNull(edtNewBe._StrVal)) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38111));
                return;
            }

            // Lazily created here because MakeCompareTree may need MakeOptStr for option filters.
            if (partsSearcher == null) {
                partsSearcher = new AlneNix.PartsSearcher(true);
            }

            // MakeCompareTree, CompareNodes and BtnNoColor_Click all use MainTableView, which may
            // not exist yet if no expansion has run.
            if (MainTableView == null) {
                MainTableView = new TreeViewBuilder();
            }

            string C;
            C = edtOld.Text;
            // The old side goes into trVwPrts and the new side into trVwHiki. CompareNodes then
            // takes the old root first.
            MakeCompareTree(trVwPrts, C, SqlHelper.GetName(C), edtOldBe._StrVal, edtOldBumo.Text, edtOldOpt.Text);

            C = edtNew.Text;
            MakeCompareTree(trVwHiki, C, SqlHelper.GetName(C), edtNewBe._StrVal, edtNewBumo.Text, edtNewOpt.Text);

            TInfoRc partNodeTag;
            partNodeTag = default(TInfoRc);
            partNodeTag.OyaNode = trVwHiki.TopNode;
            CompareNodes(trVwPrts.TopNode, trVwHiki.TopNode, partNodeTag);

            // Keeps the open/close toggle in step with the collapsed trees, so the next toggle
            // click expands them.
            dPnlHikaku.BtnCancel.Checked = false;
        }
        // 比較対象に現在のCODEを入れる
        private void BtnOldNew_Click(object sender, System.EventArgs e) {
            // Shared by both "take current code" buttons. The sender decides which side receives
            // MainData.Code, and the code is refused with a message when the other side already
            // holds it.
            string cMeisaiHC;
            cMeisaiHC = AlneNix.MessageTranslator.TransMsg(38112);
            if (sender == btnOld) {
                if (edtNew.Text != MainData.Code) {
                    edtOld.Text = MainData.Code;
                }
                else {
                    UiMessages.MsgS(cMeisaiHC);
                }
            }
            else {
                if (edtOld.Text != MainData.Code) {
                    edtNew.Text = MainData.Code;
                }
                else {
                    UiMessages.MsgS(cMeisaiHC);
                }
            }
        }
        /// <summary>
        /// While the compare panel is visible and MainDh moves, the new side is filled first, then
        /// the old side with a different code. Scrolling to A then B gives new=A and old=B. Later
        /// scrolls change nothing until a side is cleared.
        /// </summary>
        public override void On_AfterScroll(DataHouseControl Dh, System.Windows.Forms.DataGridViewCellEventArgs e) {
            base.On_AfterScroll(Dh, e);

            // 比較パネルが開いているときは比較対象CODEを入れる
            if (dPnlHikaku.Visible && Dh == MainDh) {
                if (AlneNix.TextExtensions.isNull(edtNew.Text)) {
                    edtNew.Text = Dh.Database.Code;
                }
                else if (AlneNix.TextExtensions.isNull(edtOld.Text) && edtNew.Text != Dh.Database.Code) {
                    edtOld.Text = Dh.Database.Code;
                }
            }
        }
        // ■■ 比較パネルを開く
        private void BtnHikaku_Click(object sender, System.EventArgs e) {
            // Toggles the panel, clears both codes, sets both dates to today, and calls
            // On_AfterScroll to prefill the new side from the current row. That prefill only works
            // if the panel became visible and ActiveDh is MainDh.
            dPnlHikaku.Switch();
            edtNew.Text = "";
            edtNewBe._StrVal = UiMessages.ShowDateFormat(AlneNix.AppGlobals.Today19S);
            edtOld.Text = "";
            edtOldBe._StrVal = UiMessages.ShowDateFormat(AlneNix.AppGlobals.Today19S);
            On_AfterScroll(ActiveDh, null);
            trVwPrts.Nodes.Clear();
            trVwHiki.Nodes.Clear();
        }
        private void EditTree00_TextChanged(object sender, System.EventArgs e) {
            // EditTree00 is the editable expansion code. Copying it here drives the name lookup in
            // EditTreeMPrts_TextChanged.
            editTreeMPrts.Text = EditTree00.Text;
        }
        public override void Each_Shown(object sender, System.EventArgs e) {
        }
        // 品目フォームを開いて子部品ボタンと連動
        private void BtnKoNavi_Click(object sender, System.EventArgs e) {
            // Opens the item form and links BtnKoNavi to it so the two forms act together.
            ClickInvoker.FormShow(SItemForm.FormType, null, "", AlneNix.AppStartup.FileLib.fcSItem, null);
            SItemForm.Instance.BringToFront();
            SItemForm.Instance.SetLinkedBtn(BtnKoNavi, this, true);
        }
        /// <summary>
        /// Runs inside ErrF Begin/End, and the finally block runs EndF even on the early returns.
        /// First, if structure changes are newer than the last parent-child set, it offers
        /// OyakSetAll, or only logs during forced shutdown. Then pending rework lines are confirmed
        /// and processed. e.Cancel is never set, so closing always proceeds.
        /// </summary>
        private void Form_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            try {
                SharedState.ErrF.BeginF();
                if (SharedState.Vocabulary.FormClosingChk) {
                    if (AlneNix.AppGlobals.OyakSetTime < lastChangeDate) {
                        if (AlneNix.AppGlobals.NowForceShutDown) {
                            AlneNix.AppStartup.Log.Write(-1, "MPrts", "MsgBeforeOyakSetOnClosing", AlneNix.MessageTranslator.TransMsg(42938) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45947) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45950), true);
                        } else if (UiMessages.MsgCheck3("MPrts", "MsgBeforeOyakSetOnClosing", AlneNix.MessageTranslator.TransMsg(42938) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(42939) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42940) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45951) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45950), null, true) && UAll.OyakSetAll()) {
                            UiMessages.MsgEnd(AlneNix.MessageTranslator.TransMsg(1807), null, null);
                        }
                    }
                    if (AlneNix.AllocationLine.ExistsMentData()) {
                        if (AlneNix.AppGlobals.NowForceShutDown) {
                            // During forced shutdown, pending rework is only logged. The return
                            // also skips closing SItemForm.
                            AlneNix.AppStartup.Log.Write(1, AlneNix.AppGlobals.cPrtsChangedMsg + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45947) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45948), true);
                            return;
                        }
                        // Declining returns without processing and without closing SItemForm. The
                        // queued lines stay in MentHikiList.
                        if (!UiMessages.MsgDlg(AlneNix.AppGlobals.cPrtsChangedMsg + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(30641) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30642) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30643) + "\r\n\r\n" + UiMessages.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(38531), SystemSettings.PP.CanRemakeHikiOnSeiban24, true, true) + UiMessages.MakeSetteiMsg("", SystemSettings.PP.DoRemakeHikiKoSeiban1, true, true))) {
                            return;
                        }
                        AlneNix.SlipProcessor slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
                        slipProcessor.MentHikiByPrtsCls(AlneNix.AllocationLine.MentHikiList);
                    }
                }
                // The item form opened by BtnMaster_Click or BtnKoNavi_Click is closed together
                // with this form.
                if (SItemForm.Instance != null) {
                    SItemForm.Instance.Close();
                }
            } catch (System.Exception ex) {
                AlneNix.AppStartup.Err.InCatch(ex, false, false);
            } finally {
                SharedState.ErrF.EndF();
            }
        }
        private void EditDb_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // A detail editor whose value fails CheckHead keeps focus, because e.Cancel stops the
            // focus change.
            if (sender is EditDbControl && !SqlHelper.CheckHead(((EditDbControl)sender)._StrVal)) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30552));
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Enter in a detail text box reloads MainDh for that parent code, keeping MainDh's
        /// WhereOrgStr filter. With WhereOrgStr "BUMO='X'" the clause is "where p.CODE='A' and
        /// BUMO='X'". Other handlers call it with a synthetic Return to refresh.
        /// </summary>
        public void EditDb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == System.Windows.Forms.Keys.Return && sender is System.Windows.Forms.TextBox) {
                System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
                string whereOrg = "";
                if (AlneNix.TextExtensions.isNotNull(MainDh.WhereOrgStr.Trim())) {
                    whereOrg = " and " + MainDh.WhereOrgStr;
                }
                string sql = MainDh.SelectActStr + MainDh.FromActStr + " where p.CODE=" + SqlHelper.QuoteValue(textBox.Text) + whereOrg + " " + MainDh.OrderByActStr;
                MainDh.GetData(sql, true, null);
            }
        }
        /// <summary>
        /// Counts up from ud until no row has CODE equal to EditCode and KCODE equal to UDCode plus
        /// the number. With UD1 and UD2 taken and ud=1, it returns 3.
        /// </summary>
        public override int GetNewUDCode(int ud) {
            while (0 < SqlHelper.GetInt("select count(*) from " + ActiveData.tName + " where CODE=" + SqlHelper.QuoteValue(EditCode._StrVal) + " and KCODE=" + SqlHelper.QuoteValue(SystemSettings.UDCode + ud.ToString()))) {
                ud++;
            }
            return ud;
        }
        /// <summary>
        /// Adds the requested number of child rows with generated KCODEs under the active parent,
        /// skipping numbers already in use, then reloads that parent's rows.
        /// </summary>
        public override void On_BtnTuika00_Click(object sender, System.EventArgs e) {
            int transState = 0;
            try {
                // RecordCount_Old at zero or below means there is no row to take the parent code
                // from.
                if (ActiveData.RecordCount_Old <= 0) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32816));
                    return;
                }
                // InTrans returning 1 aborts. Returning 0 means this handler opens its own
                // transaction, but only when DoCommitIkkatu is on.
                transState = SqlHelper.InTrans(AlneNix.AppGlobals.cSousa + Name);
                if (transState == 1) {
                    return;
                }
                EditCode._StrVal = ActiveData.Code;
                if (AlneNix.TextExtensions.isNull(EditCode._StrVal)) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32826));
                    return;
                }
                int addCount;
                int udNo = 1;
                int added = 0;
                // The count comes from CheckFukushaKaisuu, and 0 cancels.
                addCount = CheckFukushaKaisuu(AlneNix.MessageTranslator.TransMsg(30553));
                if (addCount == 0) {
                    return;
                }
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(7054) + EditCode._StrVal + AlneNix.MessageTranslator.TransMsg(248) + SystemSettings.UDCode + AlneNix.MessageTranslator.TransMsg(30554) + addCount.ToString())) {
                    return;
                }
                if (transState == 0 && SystemSettings.DoCommitIkkatu) {
                    SqlHelper.BeginTrans(AlneNix.AppGlobals.cSousa + Name, true);
                }
                AlneNix.PrtsTable prtsTable = new AlneNix.PrtsTable();
                do {
                    // GetSQL returning false means no row has this KCODE. Only then is a row
                    // posted and counted. With addCount 2 and UD1 taken, UD2 and UD3 are created.
                    if (!prtsTable.GetSQL("select * from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(EditCode._StrVal) + " and KCODE=" + SqlHelper.QuoteValue(SystemSettings.UDCode + udNo.ToString()), false, null)) {
                        prtsTable.AddRow(true);
                        added++;
                        prtsTable.Code = EditCode._StrVal;
                        prtsTable.KCode = SystemSettings.UDCode + udNo.ToString();
                        prtsTable.Post(true, false, true);
                    }
                    udNo++;
                } while (added < addCount);
                // MentBtnsChecked resets the grid's edit buttons, and the synthetic Enter then
                // requeries MainDh for the parent code.
                MentBtnsChecked(ActiveDh.BtnAll, false, false, null);
                EditDb_KeyDown(EditCode.EditDbEdt0, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Return));
                if (SystemSettings.DoCommitIkkatu) {
                    DPnlTrans.ShowTrans(AlneNix.AppGlobals.cSousa + Name, null);
                }
            } catch (System.Exception ex) {
                // Rollback runs only in bulk-commit mode. Otherwise the error is swallowed here.
                if (SystemSettings.DoCommitIkkatu) {
                    SqlHelper.RBTransErr(AlneNix.AppGlobals.cSousa + Name, ex);
                }
            }
        }
        // 部品表の複写
        private void BtnFukushaNavi_Click(object sender, System.EventArgs e) {
            // Copies every structure row of EditMoto to EditCode. If EditCode already has rows, a
            // three-way dialog follows: Abort cancels, No deletes the existing rows first, and any
            // other answer keeps them and adds only missing keys.
            int transState = 0;
            try {
                transState = SqlHelper.InTrans(AlneNix.AppGlobals.cSousa + Name);
                if (transState == 1) {
                    return;
                }
                // Both the target and the source code must be filled in the detail panel.
                if (AlneNix.TextExtensions.isNull(EditCode._StrVal) || AlneNix.TextExtensions.isNull(EditMoto._StrVal)) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30555));
                    return;
                }
                AlneNix.PrtsTable prtsTable = new AlneNix.PrtsTable();
                AlneNix.DialogButton answer;
                if (prtsTable.GetSQL("select * from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(EditCode._StrVal), false, null)) {
                    answer = UiMessages.MsgDlg3(AlneNix.MessageTranslator.TransMsg(30644) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30645) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30558) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30559) + "\r\n" + AlneNix.MessageTranslator.TransMsg(19261), null, false);
                    if (answer == AlneNix.DialogButton.Abort) {
                        return;
                    }
                } else {
                    if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30646) + EditMoto._StrVal + " → " + EditCode._StrVal)) {
                        return;
                    }
                    answer = AlneNix.DialogButton.Yes;
                }
                // Unlike On_BtnTuika00_Click, this opens its own transaction whenever none is
                // active, regardless of DoCommitIkkatu.
                if (transState == 0) {
                    SqlHelper.BeginTrans(AlneNix.AppGlobals.cSousa + Name, true);
                }
                // Before the bulk delete, a delete line is queued for each removed row that is not
                // already queued, provided the setting is on and HikiTbl has a row with that child
                // and parent.
                if (answer == AlneNix.DialogButton.No) {
                    // 複写先の既存部品表を削除
                    if (prtsTable.GetSQL("select * from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(EditCode._StrVal), false, null)) {
                        do {
                            AlneNix.PartsRecord record = prtsTable.All;
                            record.Code = EditCode._StrVal;
                            AlneNix.AllocationLine line = MakeDelLine(record);
                            if (!line.Contains() && SystemSettings.ShowRemakeHikiMsg && SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.HikiTbl + " where CODE=" + SqlHelper.QuoteValue(line.OrgKCode) + " and OYACODE=" + SqlHelper.QuoteValue(line.OrgCode)) > 0) {
                                AlneNix.AllocationLine.MentHikiList.Add(line);
                            }
                        } while (prtsTable.Next());
                    }
                    SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(EditCode._StrVal));
                }
                // Each source row is cloned into its own PrtsTable with Code replaced. It is
                // posted only when CODE, KCODE and KEDA are not already present at the target.
                if (prtsTable.GetSQL("select * from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(EditMoto._StrVal), false, null)) {
                    do {
                        AlneNix.PrtsTable copyTable = new AlneNix.PrtsTable();
                        SqlHelper.CopyDt2Dt(prtsTable, copyTable, null, false, null, true, true);
                        copyTable.Code = EditCode._StrVal;
                        if (AlneNix.TextExtensions.isNull(SqlHelper.GetStr("select CODE from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(copyTable.Code) + " and KCODE=" + SqlHelper.QuoteValue(copyTable.KCode) + " and KEDA=" + copyTable.KBranchNumber.ToString()))) {
                            copyTable.Post(true, false, true);
                        }
                        AlneNix.PartsRecord record = copyTable.All;
                        // A new line is built even when the row was skipped as already present.
                        // When slips exist for either code, an already queued line is updated
                        // through MentPrtsCls; otherwise the line is appended.
                        AlneNix.AllocationLine line = MakeNewLine(record);
                        if (SystemSettings.ShowRemakeHikiMsg && SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.SlipTbl + " where CODE=" + SqlHelper.QuoteValue(line.Code) + " or CODE=" + SqlHelper.QuoteValue(line.OrgCode)) > 0) {
                            if (line.Contains()) {
                                line.MentPrtsCls();
                            } else {
                                AlneNix.AllocationLine.MentHikiList.Add(line);
                            }
                        }
                    } while (prtsTable.Next());
                }
                MentBtnsChecked(ActiveDh.BtnAll, false, false, null);
                EditDb_KeyDown(EditCode.EditDbEdt0, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Return));
                DPnlTrans.ShowTrans(AlneNix.AppGlobals.cSousa + Name, null);
            } catch (System.Exception ex) {
                SqlHelper.RBTransErr(AlneNix.AppGlobals.cSousa + Name, ex);
            }
        }
        // 選択行を新しいKCODEで複写
        private void CopySelectedRows(System.Collections.Generic.List<int> rows) {
            // The query with "1=2" returns no rows and yields an empty table with ActiveData's
            // schema, ready for new rows. Only columns that also exist in ActiveData are copied
            // from the selected rows.
            AlneNix.DataRowEditor editor = new AlneNix.DataRowEditor();
            string sql = "select * from " + ActiveData.tName + " where 1=2";
            editor.GetSQL(sql, false, null);
            int udNo = 1;
            foreach (int rowIndex in rows) {
                System.Data.DataRow newRow = editor.Table.NewRow();
                for (int col = 0; col < editor.Table.Columns.Count; col++) {
                    if (ActiveData.FieldExist(editor.Table.Columns[col].ColumnName)) {
                        newRow[col] = ActiveData.Table.Rows[rowIndex][editor.Table.Columns[col].ColumnName];
                    }
                }
                // A change of CODE between selected rows switches EditCode to it, adds it once to
                // the reload filter, and restarts numbering at 1.
                if (EditCode._StrVal != UiMessages.ConvS(newRow["CODE"], false)) {
                    if (!WhereCodeList.Contains(UiMessages.ConvS(newRow["CODE"], false))) {
                        WhereCodeList.Add(UiMessages.ConvS(newRow["CODE"], false));
                        WhereCodeStr = WhereCodeStr + " or p.CODE=" + SqlHelper.QuoteValue(UiMessages.ConvS(newRow["CODE"], false));
                    }
                    EditCode._StrVal = UiMessages.ConvS(newRow["CODE"], false);
                    udNo = 1;
                }
                // udNo is not advanced after a post. GetNewUDCode skips the number because the
                // just-posted row is found by its count query. Rows A, A, B with nothing taken get
                // A/UD1, A/UD2, B/UD1.
                udNo = GetNewUDCode(udNo);
                newRow["KCODE"] = SystemSettings.UDCode + udNo.ToString();
                SqlHelper.SetTodayInputDate(newRow, false, false);
                editor.Table.Rows.Add(newRow);
                editor.Post(true, false, true);
            }
        }
        /// <summary>
        /// With one or no row selected, the base copy runs. With several, each selected row is
        /// duplicated under its own parent with a new generated KCODE. Afterwards MainDh is
        /// reloaded for every parent code touched.
        /// </summary>
        public override void On_BtnCopy_Click(object sender, System.EventArgs e) {
            int transState = 0;
            // The filter starts with the active code, so a base copy with no further codes still
            // reloads the current parent.
            WhereCodeList.Clear();
            WhereCodeList.Add(ActiveData.Code);
            WhereCodeStr = " p.CODE=" + SqlHelper.QuoteValue(ActiveData.Code);
            try {
                if (ActiveData.RecordCount_Old <= 0) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(698));
                    return;
                }
                transState = SqlHelper.InTrans(AlneNix.AppGlobals.cSousa + Name);
                if (transState == 1) {
                    return;
                }
                EditCode._StrVal = ActiveData.Code;
                if (AlneNix.TextExtensions.isNull(EditCode._StrVal)) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32826));
                    return;
                }
                System.Collections.Generic.List<int> selected = ActiveDh.SelectedList(0, true, "");
                if (selected.Count <= 1) {
                    base.On_BtnCopy_Click(sender, e);
                    // CopyCanceled is set by the base copy when the user backed out, and then no
                    // reload happens.
                    if (CopyCanceled) {
                        return;
                    }
                } else {
                    if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(28240) + selected.Count.ToString())) {
                        return;
                    }
                    if (transState == 0 && SystemSettings.DoCommitIkkatu) {
                        SqlHelper.BeginTrans(AlneNix.AppGlobals.cSousa + Name, true);
                    }
                    CopySelectedRows(selected);
                }
                MentBtnsChecked(ActiveDh.BtnAll, false, false, null);
                string sql = MainDh.SelectActStr + MainDh.FromActStr + " where " + WhereCodeStr + " " + MainDh.OrderByActStr;
                MainDh.GetData(sql, true, null);
                if (SystemSettings.DoCommitIkkatu) {
                    DPnlTrans.ShowTrans(AlneNix.AppGlobals.cSousa + Name, null);
                }
            } catch (System.Exception ex) {
                if (SystemSettings.DoCommitIkkatu) {
                    SqlHelper.RBTransErr(AlneNix.AppGlobals.cSousa + Name, ex);
                }
            }
        }
        /// <summary>
        /// With rows selected, the base delete runs. Without a selection, every row with the active
        /// CODE is deleted in SQL after confirmation, with delete lines queued for rework. In both
        /// cases the data is reloaded afterwards.
        /// </summary>
        public override void On_BtnDel_Click(object sender, System.EventArgs e) {
            int transState = 0;
            try {
                if (ActiveData.RecordCount_Old <= 0) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(698));
                    return;
                }
                transState = SqlHelper.InTrans(AlneNix.AppGlobals.cSousa + Name);
                if (transState == 1) {
                    return;
                }
                if (ActiveDh.SelectedList(0, false, "").Count >= 1) {
                    base.On_BtnDel_Click(sender, e);
                    // A non-zero result from the base delete means it did not complete, so no
                    // reload or transaction panel is shown.
                    if (ActiveDh.result != 0) {
                        return;
                    }
                } else {
                    // 同じCODEの行を全部削除
                    EditCode._StrVal = ActiveData.Code;
                    // Matching rows are selected only to show the user what will go. Declining
                    // deselects every grid row.
                    for (int row = 0; row < ActiveDh.Grid.Rows.Count; row++) {
                        if (UiMessages.ConvS(ActiveDh.Grid["CODE", row].Value, false) == EditCode._StrVal) {
                            ActiveDh.Grid.Rows[row].Selected = true;
                        }
                    }
                    if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(32817) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1739) + " = " + EditCode._StrVal)) {
                        for (int row = 0; row < ActiveDh.Grid.Rows.Count; row++) {
                            ActiveDh.Grid.Rows[row].Selected = false;
                        }
                        return;
                    }
                    if (transState == 0) {
                        SqlHelper.BeginTrans(AlneNix.AppGlobals.cSousa + Name, true);
                    }
                    AlneNix.PrtsTable prtsTable = new AlneNix.PrtsTable();
                    if (prtsTable.GetSQL("select * from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(EditCode._StrVal), false, null)) {
                        do {
                            AlneNix.PartsRecord record = prtsTable.All;
                            record.Code = EditCode._StrVal;
                            AlneNix.AllocationLine line = MakeDelLine(record);
                            if (!line.Contains() && SystemSettings.ShowRemakeHikiMsg && SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.HikiTbl + " where CODE=" + SqlHelper.QuoteValue(line.OrgKCode) + " and OYACODE=" + SqlHelper.QuoteValue(line.OrgCode)) > 0) {
                                AlneNix.AllocationLine.MentHikiList.Add(line);
                            }
                        } while (prtsTable.Next());
                    }
                    SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(EditCode._StrVal));
                    // Only this bulk path stamps lastChangeDate here. The single-row delete path
                    // stamps it in EachCheckAfterBefCmtDelete.
                    lastChangeDate = AlneNix.AppStartup.LedgerDb.TodayInputDate(false, false);
                }
                ActiveDh.GetAllData();
                DPnlTrans.ShowTrans(AlneNix.AppGlobals.cSousa + Name, null);
            } catch (System.Exception ex) {
                SqlHelper.RBTransErr(AlneNix.AppGlobals.cSousa + Name, ex);
            }
        }
        /// <summary>
        /// While MainData is on a newly added row, typing in MeisCode updates EditCode to its
        /// value.
        /// </summary>
        private void MeisCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (MainData.DbState == System.Data.DataRowState.Added) {
                EditCode._StrVal = MeisCode._StrVal;
            }
        }
        /// <summary>
        /// Widens a collapsed split to 70 when below 50. Fills Code from EditCode and OyaName from
        /// the name lookup, then runs EachValidatingChk on CODE, which only affects SDATE/EDATE
        /// colouring.
        /// </summary>
        public override void EachCheckAfterAddRecord(DataHouseControl Dh) {
            if (BasePnlCenter.SplitterDistance < 50) {
                BasePnlCenter.SplitterDistance = 70;
            }
            MainData.Code = EditCode._StrVal;
            MainData.OyaName = SqlHelper.GetName(MainData.Code);
            string errStr = "";
            EachValidatingChk(MainData, "CODE", MainData.Code, ref errStr);
        }
        /// <summary>
        /// With the parent code already filled, focus goes straight to KCODE; otherwise to CODE.
        /// </summary>
        private void MainDh_MeisaiFocus(DataHouseControl Dh) {
            if (AlneNix.TextExtensions.isNotNull(MeisCode._StrVal)) {
                MainDh.MeisaiFocus("KCODE");
                return;
            }
            MainDh.MeisaiFocus("CODE");
        }
        /// <summary>
        /// Always returns null. Outside TextReadWrite mode, an SDATE other than "000000011" or an
        /// EDATE other than "999999991" resets the current grid cell to ControlText. The &amp;&amp;
        /// binds before ||, so each field is checked against its own literal.
        /// </summary>
        public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {
            bool? result = null;
            if (!AlneNix.AppGlobals.TextReadWrite) {
                if (FName == "SDATE" && !"000000011".Equals(FVal) || FName == "EDATE" && !"999999991".Equals(FVal)) {
                    MainDh.Grid[FName, MainDh.Grid.CurrentRow.Index].Style.ForeColor = System.Drawing.SystemColors.ControlText;
                }
            }
            return result;
        }
        // 引当再作成用の行（変更）
        private AlneNix.AllocationLine MakeModiLine(AlneNix.PartsRecord before, AlneNix.PartsRecord after) {
            // The after-values become the current fields and the before-values the Org* fields, so
            // the rework grid shows both side by side.
            return new AlneNix.AllocationLine() {
                Mode = AlneNix.THenkouMode.Modi, Code = after.Code, Revision = after.Rev, KCode = after.KCode, KeyBranch = after.KEda,
                Bumo = after.Bumo, Opt = after.Opt, UsageAmount = after.Siyou, UsageAmountWhole = after.SiyouW, UsageAmountFraction = after.SiyouF,
                SDate = after.SDate, EDate = after.EDate, NoKanri = after.NoKanri,
                OrgCode = before.Code, OrgKCode = before.KCode, OrgRev = before.Rev, OrgBumo = before.Bumo, OrgOpt = before.Opt,
                OrgSDate = before.SDate, OrgEDate = before.EDate, OrgNoKanri = before.NoKanri, Teki = true
            };
        }
        // 引当再作成用の行（追加）
        private AlneNix.AllocationLine MakeNewLine(AlneNix.PartsRecord record) {
            // A new row has no previous keys. OrgCode and OrgKCode are filled with translated
            // message 4784 instead.
            return new AlneNix.AllocationLine() {
                Mode = AlneNix.THenkouMode.New, Code = record.Code, Revision = record.Rev, KCode = record.KCode, KeyBranch = record.KEda,
                Bumo = record.Bumo, Opt = record.Opt, UsageAmount = record.Siyou, UsageAmountWhole = record.SiyouW, UsageAmountFraction = record.SiyouF,
                SDate = record.SDate, EDate = record.EDate, NoKanri = record.NoKanri,
                OrgCode = AlneNix.MessageTranslator.TransMsg(4784), OrgKCode = AlneNix.MessageTranslator.TransMsg(4784), Teki = true
            };
        }
        // 引当再作成用の行（削除）
        private AlneNix.AllocationLine MakeDelLine(AlneNix.PartsRecord record) {
            // Code and KCode carry translated message 3772, and the deleted row's keys go into
            // OrgCode and OrgKCode. This is why the delete checks query HikiTbl using OrgKCode as
            // CODE and OrgCode as OYACODE.
            return new AlneNix.AllocationLine() {
                Mode = AlneNix.THenkouMode.Del, Code = AlneNix.MessageTranslator.TransMsg(3772), Revision = record.Rev, KCode = AlneNix.MessageTranslator.TransMsg(3772), KeyBranch = record.KEda,
                Bumo = record.Bumo, Opt = record.Opt, UsageAmount = record.Siyou, UsageAmountWhole = record.SiyouW, UsageAmountFraction = record.SiyouF,
                SDate = record.SDate, EDate = record.EDate, NoKanri = record.NoKanri,
                OrgCode = record.Code, OrgKCode = record.KCode, Teki = true
            };
        }
        /// <summary>
        /// Before saving, this can renumber KEDA on key collision, checks for cycles, locks the
        /// child code, decides recordChanged, and records key-change or value-change time.
        /// lastChangeDate is stamped when the row is new or CODE or KCODE changed.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode) {
            // In TextReadWrite mode, the only check is that a row does not list itself as its own
            // child.
            if (AlneNix.AppGlobals.TextReadWrite) {
                if (Dh.Database.KCode == Dh.Database.Code) {
                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(38145) + "\r\nCODE=" + Dh.Database.Code);
                }
                return;
            }
            recordChanged = false;
            if (Dh.Database.HaveOrgRow) {
                originalRecord = ((AlneNix.PrtsTable)Dh.Database).AllOrg;
            } else {
                originalRecord = default(AlneNix.PartsRecord);
            }
            AlneNix.PartsRecord record = ((AlneNix.PrtsTable)Dh.Database).All;
            int newKEda = 0;
            // キーが重複するならKEDAを振り直す
            if (NewRecord || Dh.Database.GetOrgVal("CODE", -1).ToString() != Dh.Database.Code || Dh.Database.GetOrgVal("BUMO", -1).ToString() != Dh.Database.Bumo || Dh.Database.GetOrgVal("KCODE", -1).ToString() != Dh.Database.KCode || UiMessages.ConvI(Dh.Database.GetOrgVal("KEDA", -1)) != Dh.Database.KBranchNumber) {
                if (SqlHelper.ExistsSQL("Select CODE from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(record.Code) + " and KCODE=" + SqlHelper.QuoteValue(record.KCode) + " and BUMO=" + SqlHelper.QuoteValue(record.Bumo) + " and KEDA=" + record.KEda.ToString())) {
                    if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(9559) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43322))) {
                        newKEda = SqlHelper.GetInt("select max(KEDA) from " + AlneNix.AppStartup.PrtsTbl + " where  CODE=" + SqlHelper.QuoteValue(record.Code) + " and KCODE=" + SqlHelper.QuoteValue(record.KCode)) + 1;
                    } else {
                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43323));
                    }
                }
            }
            // Rejects a link that would make the child an ancestor of its parent. Then it locks
            // the child code.
            SqlHelper.CheckKouseiLoop(AlneNix.AppStartup.PrtsTbl, record.KCode, record.Code, null, null, null);
            SqlHelper.LockWithCode(Dh.Database.KCode, true);
            if (newKEda != 0) {
                Dh.Database.KBranchNumber = newKEda;
            }
            // Eleven fields are compared against the snapshot. Any difference makes
            // EachCheckBeforeCommit queue a rework line.
            if (originalRecord.Code != record.Code || originalRecord.KCode != record.KCode || originalRecord.Bumo != record.Bumo || originalRecord.NoKanri != record.NoKanri || originalRecord.SDate != record.SDate || originalRecord.EDate != record.EDate || originalRecord.Opt != record.Opt || originalRecord.Siyou != record.Siyou || originalRecord.SiyouF != record.SiyouF || originalRecord.SiyouW != record.SiyouW || originalRecord.Rev != record.Rev) {
                recordChanged = true;
            }
            SharedState.ErrF.Return(null);
            // An existing row whose key fields changed is logged as a key change of XPRTS.
            // Anything else, including new rows, is logged as a value change.
            if (!NewRecord && (Dh.Database.GetOrgVal("CODE", -1).ToString() != Dh.Database.Code || Dh.Database.GetOrgVal("BUMO", -1).ToString() != Dh.Database.Bumo || Dh.Database.GetOrgVal("KCODE", -1).ToString() != Dh.Database.KCode || UiMessages.ConvI(Dh.Database.GetOrgVal("KEDA", -1)) != Dh.Database.KBranchNumber)) {
                CommonLib.WriteKeyChangedTime("XPRTS", null);
            } else {
                CommonLib.WriteValChangededTime("XPRTS", null);
            }
            if (NewRecord || Dh.Database.GetOrgVal("CODE", -1).ToString() != Dh.Database.Code || Dh.Database.GetOrgVal("KCODE", -1).ToString() != Dh.Database.KCode) {
                lastChangeDate = AlneNix.AppStartup.LedgerDb.TodayInputDate(false, false);
            }
        }
        /// <summary>
        /// Locks the child code and snapshots the row for EachCheckAfterBefCmtDelete. It is skipped
        /// in TextReadWrite mode.
        /// </summary>
        public override void EachCheckDeleteRecord(DataHouseControl Dh) {
            if (AlneNix.AppGlobals.TextReadWrite) {
                return;
            }
            SqlHelper.LockWithCode(Dh.Database.KCode, true);
            if (Dh.Database.HaveOrgRow) {
                originalRecord = ((AlneNix.PrtsTable)Dh.Database).AllOrg;
                return;
            }
            originalRecord = default(AlneNix.PartsRecord);
        }
        /// <summary>
        /// Only when recordChanged is set, a new or modify line is built. If the setting is on and
        /// SlipTbl has slips for its Code or OrgCode, an already queued line is updated through
        /// MentPrtsCls; otherwise the line is appended.
        /// </summary>
        public override void EachCheckBeforeCommit(DataHouseControl Dh, bool NewRecord, ref bool Cancel) {
            AlneNix.PartsRecord record = ((AlneNix.PrtsTable)Dh.Database).All;
            if (recordChanged) {
                AlneNix.AllocationLine line;
                if (NewRecord) {
                    line = MakeNewLine(record);
                } else {
                    line = MakeModiLine(originalRecord, record);
                }
                if (SystemSettings.ShowRemakeHikiMsg && SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.SlipTbl + " where CODE=" + SqlHelper.QuoteValue(line.Code) + " or CODE=" + SqlHelper.QuoteValue(line.OrgCode)) > 0) {
                    if (line.Contains()) {
                        line.MentPrtsCls();
                        return;
                    }
                    AlneNix.AllocationLine.MentHikiList.Add(line);
                }
            }
        }
        /// <summary>
        /// With the parts memory loaded, all cached rows of this parent are dropped and reloaded
        /// from the table, so the cache reflects the committed row.
        /// </summary>
        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord) {
            if (AlneNix.AppGlobals.GottenMemoryPrts) {
                AlneNix.AppStartup.MonitorLib.PrtsMemory.DeletePrtsMemory(Dh.Database.Code);
                AlneNix.PrtsTable prtsTable = new AlneNix.PrtsTable();
                if (prtsTable.GetSQL("select " + AlneNix.PrtsTable.SelectStr + " from " + AlneNix.AppStartup.PrtsTbl + " p where p.CODE=" + SqlHelper.QuoteValue(Dh.Database.Code), false, null)) {
                    do {
                        AlneNix.TPrtsMemoryRc memoryRc = prtsTable.AllMemory();
                        AlneNix.AppStartup.MonitorLib.PrtsMemory.AddPrtsMemory(memoryRc);
                    } while (prtsTable.Next());
                }
            }
        }
        /// <summary>
        /// Queues a delete line built from originalRecord when the line is not already queued, the
        /// setting is on, and HikiTbl references the pair. Then it stamps the key-change time and
        /// lastChangeDate and refreshes the cached rows of the parent.
        /// </summary>
        public override void EachCheckAfterBefCmtDelete(AlneNix.DataRowEditor DelDb, ref bool Cancel) {
            AlneNix.AllocationLine line = MakeDelLine(originalRecord);
            if (!line.Contains() && SystemSettings.ShowRemakeHikiMsg && SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.HikiTbl + " where CODE=" + SqlHelper.QuoteValue(line.OrgKCode) + " and OYACODE=" + SqlHelper.QuoteValue(line.OrgCode)) > 0) {
                AlneNix.AllocationLine.MentHikiList.Add(line);
            }
            CommonLib.WriteKeyChangedTime("XPRTS", null);
            lastChangeDate = AlneNix.AppStartup.LedgerDb.TodayInputDate(false, false);
            if (AlneNix.AppGlobals.GottenMemoryPrts) {
                AlneNix.AppStartup.MonitorLib.PrtsMemory.DeletePrtsMemory(DelDb.Code);
                AlneNix.PrtsTable prtsTable = new AlneNix.PrtsTable();
                if (prtsTable.GetSQL("select " + AlneNix.PrtsTable.SelectStr + " from " + AlneNix.AppStartup.PrtsTbl + " p where p.CODE=" + SqlHelper.QuoteValue(DelDb.Code), false, null)) {
                    do {
                        AlneNix.TPrtsMemoryRc memoryRc = prtsTable.AllMemory();
                        AlneNix.AppStartup.MonitorLib.PrtsMemory.AddPrtsMemory(memoryRc);
                    } while (prtsTable.Next());
                }
            }
        }
        /// <summary>
        /// The inherited conversion is refused while any rework line is still pending.
        /// </summary>
        public override void On_MenuHenkan_Click(object sender, System.EventArgs e) {
            if (AlneNix.AllocationLine.MentHikiList.Count > 0) {
                UiMessages.MsgBox(AlneNix.MessageTranslator.TransMsg(38113) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38114) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46963), null);
                return;
            }
            base.On_MenuHenkan_Click(sender, e);
        }
        /// <summary>
        /// Refreshes the rework grid. It then shows the compare button off TabSub, the rework
        /// buttons only on TabSub, and the navigator and filtered-rework menu only on TabMain, and
        /// re-sorts the header toolbar.
        /// </summary>
        public override void On_TabCntMain_SelectedIndexChanged(object sender, System.EventArgs e) {
            bSrc.ResetBindings(false);
            btnHikaku.Visible = TabCntMain.SelectedTab != TabSub;
            btnMentHiki.Visible = TabCntMain.SelectedTab == TabSub;
            btnListClear.Visible = TabCntMain.SelectedTab == TabSub;
            ActiveDh.Navigator.Visible = TabCntMain.SelectedTab == TabMain;
            ClickInvoker.SortToolBar(this, PnlHeader);
            menuMentHiki.Visible = TabCntMain.SelectedTab == TabMain;
        }
        // 親子整備
        private void MenuOyak_Click(object sender, System.EventArgs e) {
            // Runs the full parent-child maintenance after confirmation, and shows the end message
            // only when OyakSetAll succeeds.
            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(1806))) {
                return;
            }
            if (UAll.OyakSetAll()) {
                UiMessages.MsgEnd(AlneNix.MessageTranslator.TransMsg(1807), null, null);
            }
        }
        // 引当再作成リストのクリア
        private void BtnListClear_Click(object sender, System.EventArgs e) {
            // Drops every queued rework line without processing it, after confirmation.
            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30648))) {
                return;
            }
            AlneNix.AllocationLine.MentHikiList.Clear();
            bSrc.ResetBindings(false);
        }
        // 引当再作成
        private void BtnMentHiki_Click(object sender, System.EventArgs e) {
            // The grid edit is committed first so a just-toggled Teki checkbox reaches the list.
            // SlipProcessor then handles the whole MentHikiList inside the ErrF bracket.
            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(46964))) {
                return;
            }
            try {
                SharedState.ErrF.BeginF();
                AlneNix.SlipProcessor slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
                gridMentHiki.CommitEdit(System.Windows.Forms.DataGridViewDataErrorContexts.Commit);
                slipProcessor.MentHikiByPrtsCls(AlneNix.AllocationLine.MentHikiList);
                bSrc.ResetBindings(false);
            } finally {
                SharedState.ErrF.EndF();
            }
        }
        // 抽出した部品表の引当再作成
        private void MenuMentHiki_Click(object sender, System.EventArgs e) {
            // Builds new lines for the rows returned by DbFilterForLogic on MainDh. Only rows
            // whose CODE appears in SlipTbl go into the separate MentHikiListForMenu. The do/while
            // reads the first row before testing Next, so at least one row is expected.
            AlneNix.DataRowEditor filtered = ClickInvoker.DbFilterForLogic(MainDh, 1, false, "", false);
            do {
                AlneNix.PartsRecord record = ((AlneNix.PrtsTable)filtered).All;
                AlneNix.AllocationLine line = MakeNewLine(record);
                if (SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.SlipTbl + " where CODE=" + SqlHelper.QuoteValue(line.Code)) > 0) {
                    AlneNix.AllocationLine.MentHikiListForMenu.Add(line);
                }
            } while (filtered.Next());
            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(46965))) {
                return;
            }
            try {
                SharedState.ErrF.BeginF();
                AlneNix.SlipProcessor slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
                slipProcessor.MentHikiByPrtsCls(AlneNix.AllocationLine.MentHikiListForMenu);
            } finally {
                SharedState.ErrF.EndF();
            }
        }
        // 最上位の親CODEを探す
        private string FindTopCode(string code) {
            // Climbs one parent per call using the first CODE the query returns for the child.
            // Only one branch is followed when a part has several parents. For A→B→C,
            // FindTopCode("C") returns "A" with loopCount at 3.
            loopCount++;
            if (loopCount > AlneNix.AppGlobals.MaxLevel) {
                if (MainTableView == null) {
                    MainTableView = new TreeViewBuilder();
                }
                AlneNix.AppStartup.Err.Exit(MainTableView.MakeLoopMsg(code));
            }
            string parentCode = SqlHelper.GetStr("select CODE from " + AlneNix.AppStartup.PrtsTbl + " where KCODE=" + SqlHelper.QuoteValue(code));
            if (AlneNix.TextExtensions.isNotNull(parentCode)) {
                parentCode = FindTopCode(parentCode);
                return parentCode;
            }
            return code;
        }
        /// <summary>
        /// When a row is current, the tree code becomes its topmost parent. The left/right button
        /// click that follows switches the view.
        /// </summary>
        private void BarTreeBtnV_Click(object sender, System.EventArgs e) {
            try {
                if (MainData.ExistRecord) {
                    loopCount = 0;
                    EditTree00.Text = FindTopCode(MainData.Code);
                    editTreeMPrts.Text = EditTree00.Text;
                }
                ClickInvoker.Click(BtnLeftRightLeft, true);
            } catch (System.Exception ex) {
                Err.Show("", ex, 0);
            }
        }
        /// <summary>
        /// Returns the active row's Code for 0, KCode for 1, OyaCode for 2, and an empty string for
        /// any other value.
        /// </summary>
        public virtual string GetMainDataCodeKCode(int s) {
            string code = "";
            switch (s) {
            case 0:
                code = ActiveDh.Database.Code;
                break;
            case 1:
                code = ActiveDh.Database.KCode;
                break;
            case 2:
                code = ActiveDh.Database.OyaCode;
                break;
            }
            return code;
        }
        // 正展開・逆展開
        public void BtnTenkai_Click(object sender, System.EventArgs e) {
            // Builds forward or reverse expansion into TrVw for EditTree00. The direction comes
            // from which button sent the click.
            try {
                string code = "";
                string opt = "";
                string bumo = "";
                // When the left/right button shows YoseMigiHe, the panel layout is switched first
                // so the tree is visible.
                if (BtnLeftRightLeft.Text == AlneNix.AppGlobals.YoseMigiHe) {
                    On_BtnLRLeft_Click(sender, e);
                }
                if (TrVw.Nodes.Count > 0) {
                    TrVw.Nodes.Clear();
                }
                // Reverse expansion is any sender other than BtnSeitenkai00, which includes
                // BtnGyakutenkai00.
                SeiTenkai = sender == BtnSeitenkai00;
                // With no code in the header mirror, the current row's parent code is used. Its
                // bumo is copied only when it is not the default all-bumo value.
                if (AlneNix.TextExtensions.isNull(editTreeMPrts.Text) && MainData.ExistRecord) {
                    EditTree00.Text = MainData.Code;
                    if (AlneNix.TextExtensions.isNotDefaultAllBumo(MainData.Bumo)) {
                        EditTreeBumo00.Text = MainData.Bumo;
                    }
                }
                code = EditTree00.Text.Trim();
                bumo = EditTreeBumo00.Text.Trim();
                // Called after SeiTenkai is known, so reverse expansion forces tree editing off
                // and drops are disabled.
                UpdateTreeEditMode();
                if (AlneNix.TextExtensions.isNotNull(code)) {
                    MainTableView.SeiTenkai = SeiTenkai;
                    if (SeiTenkai) {
                        // Forward expansion also applies option, bumo, validity date range and the
                        // alive-only toggle. Reverse expansion passes an empty option and no date
                        // filters.
                        MainTableView.MakeTreeVw_New(code, EditTreeOpt00.Text, TrVw, false, false, null, null, null, bumo, EditPrtsYuukDateS00.Text, EditPrtsYuukDateE00.Text, BtnAlivePrtsOnly00.Checked);
                    } else {
                        MainTableView.MakeTreeVw(code, opt, TrVw, null, ref treeMessage, Level1, this, false, null, null, null);
                    }
                    // The tree is built fully expanded, so the open/close button shows its close
                    // caption.
                    TrVw.ExpandAll();
                    BtnTreeOpen.Text = AlneNix.AppGlobals.cClose;
                    SetTreeMenuEnabled(SeiTenkai);
                    // With BtnKousei00 checked, forward expansion also re-runs the grid query.
                    if (BtnKousei00.Checked && SeiTenkai) {
                        DoSQL(ActiveDh, sender);
                    }
                } else {
                    ((MacroButton)sender).Checked = false;
                    // An empty code unchecks the pressed button and shows a message instead of
                    // building.
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30650));
                }
            } catch (System.Exception ex) {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30651), ex, 0);
            }
        }
        /// <summary>
        /// Root nodes cannot be dragged. The parent code, bumo, child code and KEDA are captured,
        /// and dragCode is sent as the drag text so DragOver and DragDrop recognise their own drag.
        /// </summary>
        private void TrVw_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {
            if (AlneNix.TextExtensions.isNull(e) || AlneNix.TextExtensions.isNull(e.Item)) {
                return;
            }
            try {
                dragNode = (System.Windows.Forms.TreeNode)e.Item;
                if (AlneNix.TextExtensions.isNull(dragNode.Parent)) {
                    return;
                }
                MainTableView.GetOyaCodeKoCodeEdaFromNode(dragNode, out dragCode, out dragBumo, out dragKCode, out dragKEda);
                TrVw.DoDragDrop(dragCode, System.Windows.Forms.DragDropEffects.All);
            } catch (System.Exception ex) {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30656), ex, 0);
            }
        }
        /// <summary>
        /// Read-only forms accept nothing. Over empty space above the tree, the view scrolls one
        /// node up. Over a node, an own drag gets All, and an item-form drag gets Copy in forward
        /// mode unless the node has the same code. The hovered node is selected when accepted.
        /// </summary>
        private void TrVw_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
            if (ThisReadOnly) {
                return;
            }
            System.Windows.Forms.TreeNode node = TrVw.FindNodeAt(e.X, e.Y);
            if (node == null) {
                // 上端より上ならスクロール
                if (TrVw.PointToClient(new System.Drawing.Point(e.X, e.Y)).Y < 0) {
                    if (AlneNix.TextExtensions.isNotNull(TrVw.TopNode.PrevNode)) {
                        TrVw.TopNode = TrVw.TopNode.PrevNode;
                        TrVw.SelectedNode = TrVw.TopNode.PrevNode;
                        return;
                    }
                    if (AlneNix.TextExtensions.isNotNull(TrVw.TopNode.Parent)) {
                        TrVw.TopNode = TrVw.TopNode.Parent;
                        TrVw.SelectedNode = TrVw.TopNode.Parent;
                    }
                }
                return;
            }
            // Null data is treated like an own drag, as is text equal to dragCode.
            if (dragCode != "" && (e.Data == null || (string)e.Data.GetData(System.Windows.Forms.DataFormats.Text) == dragCode)) {
                e.Effect = System.Windows.Forms.DragDropEffects.All;
            }
            else if (dragSourceData != null && dragSourceData.Table.Rows.Count > 0) {
                // Drops from the item form are refused during reverse expansion with a message.
                if (!SeiTenkai) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(40248));
                    return;
                }
                if (MainTableView.GetCodeFromNode(node) == dragSourceData.Code) {
                    return;
                }
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
            } else {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
            if (e.Effect != System.Windows.Forms.DragDropEffects.None) {
                TrVw.SelectedNode = node;
            }
        }
        /// <summary>
        /// Within one "Drop" transaction, either moves the dragged link under the target parent or
        /// inserts a new link for the item-form code with a quantity the user enters. Self-drops,
        /// cycles and duplicate keys are checked first.
        /// </summary>
        private void TrVw_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
            if (ThisReadOnly) {
                return;
            }
            try {
                System.Windows.Forms.TreeNode target = TrVw.FindNodeAt(e.X, e.Y);
                if (target != null) {
                    SqlHelper.BeginTrans("Drop", false);
                    string targetCode = MainTableView.GetCodeFromNode(target);
                    string whereKEda = "";
                    // An own drag is narrowed to the dragged branch row. A drop from the item form
                    // takes its child code from dragSourceData.
                    if (e.Data == null || (string)e.Data.GetData(System.Windows.Forms.DataFormats.Text) == dragCode) {
                        whereKEda = " and KEDA=" + UiMessages.ConvI(dragKEda).ToString();
                    } else {
                        dragKCode = dragSourceData.Code;
                    }
                    if (targetCode == dragKCode) {
                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34072));
                    }
                    SqlHelper.CheckKouseiLoop(AlneNix.AppStartup.PrtsTbl, dragKCode, targetCode, null, null, null);
                    int newKEda = 0;
                    // An existing link between target and child triggers the KEDA renumber
                    // question. Declining ends the drop via Err.Exit.
                    if (SqlHelper.ExistsSQL("Select CODE from " + AlneNix.AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(targetCode) + " and KCODE=" + SqlHelper.QuoteValue(dragKCode) + whereKEda)) {
                        if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(9559) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43322))) {
                            newKEda = SqlHelper.GetInt("select max(KEDA) from " + AlneNix.AppStartup.PrtsTbl + " where  CODE=" + SqlHelper.QuoteValue(targetCode) + " and KCODE=" + SqlHelper.QuoteValue(dragKCode)) + 1;
                        } else {
                            AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43324));
                        }
                    }
                    if (e.Data == null || (string)e.Data.GetData(System.Windows.Forms.DataFormats.Text) == dragCode) {
                        // ツリー内での移動
                        if (AlneNix.TextExtensions.isNotNull(dragCode) && AlneNix.TextExtensions.isNotNull(dragKCode)) {
                            // When the row is loaded in MainData, Code is changed through
                            // DataKoushin, with TempModifyKeyField lifted only around that save.
                            // Otherwise a direct SQL update runs, and zero affected rows ends with
                            // an error.
                            if (MainData.LFindCodeKCodeKEda(dragCode, dragKCode, dragKEda)) {
                                AlneNix.AppGlobals.TempModifyKeyField = true;
                                MainData.Code = targetCode;
                                if (newKEda != 0) {
                                    MainData.KBranchNumber = newKEda;
                                }
                                MainDh.DataKoushin();
                                AlneNix.AppGlobals.TempModifyKeyField = false;
                            } else {
                                string setKEda = "";
                                if (newKEda != 0) {
                                    setKEda = ",KEDA=" + newKEda.ToString() + " ";
                                }
                                if (SqlHelper.ExeSQL("update " + AlneNix.AppStartup.PrtsTbl + " set CODE=" + SqlHelper.QuoteValue(targetCode) + setKEda + SqlHelper.SetInputDate(false) + " where CODE=" + SqlHelper.QuoteValue(dragCode) + " and KCODE=" + SqlHelper.QuoteValue(dragKCode) + whereKEda) == 0) {
                                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34074));
                                }
                            }
                            // After the database change, the node is moved in the tree without
                            // rebuilding it.
                            dragNode.Remove();
                            target.Nodes.Add(dragNode);
                            target.Expand();
                        }
                    } else if (dragSourceData != null && dragSourceData.Table.Rows.Count > 0) {
                        // 品目マスタからの追加
                        AlneNix.PartsRecord record;
                        record = default(AlneNix.PartsRecord);
                        record.Clear();
                        record.Code = targetCode;
                        record.KCode = dragKCode;
                        record.KEda = newKEda;
                        string oyaName = SqlHelper.GetName(record.Code);
                        string koName = SqlHelper.GetName(record.KCode);
                        AlneNix.TResultRc[] results;
                        // The third query result is the quantity, with a default of "1".
                        // Cancelling rolls back "Drop" and leaves the tree untouched.
                        if (AlneNix.AppStartup.Ui.InputQuery(AlneNix.MessageTranslator.TransMsg(40179), "", new AlneNix.DialogButton[]{AlneNix.DialogButton.OK, AlneNix.DialogButton.Cancel}, AlneNix.MessageTranslator.TransMsg(40180), record.Code + "  " + oyaName, "", AlneNix.TIQType.Lbl, AlneNix.MessageTranslator.TransMsg(40181), record.KCode + "  " + koName, "", AlneNix.TIQType.Lbl, "", AlneNix.MessageTranslator.TransMsg(40182), "1", AlneNix.TIQType.Txt, out results, null) != AlneNix.DialogButton.OK) {
                            ((AlneNix.SqlBuilder)SqlHelper).RBTrans("Drop");
                            return;
                        }
                        record.Siyou = UiMessages.ConvD(results[2].ResultStr);
                        AlneNix.PrtsTable prtsTable = new AlneNix.PrtsTable();
                        prtsTable.Insert(record, AlneNix.TDMode.err, true, false);
                        lastChangeDate = AlneNix.AppStartup.LedgerDb.TodayInputDate(false, false);
                        AlneNix.AllocationLine line;
                        // A non-root target is removed and rebuilt under its parent so it shows
                        // the new child. A root target rebuilds the whole tree.
                        if (target.Parent != null) {
                            System.Windows.Forms.TreeNode parent = target.Parent;
                            target.Nodes.Clear();
                            parent.Nodes.Remove(target);
                            MainTableView.MakeTreeVw(record.Code, "", null, parent, ref treeMessage, Level1, this, false, null, null, null);
                            parent.ExpandAll();
                        } else {
                            MainTableView.MakeTreeVw(record.Code, "", TrVw, null, ref treeMessage, Level1, this, false, null, null, null);
                            TrVw.ExpandAll();
                        }
                        line = MakeNewLine(record);
                        if (SystemSettings.ShowRemakeHikiMsg && SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.SlipTbl + " where CODE=" + SqlHelper.QuoteValue(line.Code) + " or CODE=" + SqlHelper.QuoteValue(line.OrgCode)) > 0) {
                            if (line.Contains()) {
                                line.MentPrtsCls();
                            } else {
                                AlneNix.AllocationLine.MentHikiList.Add(line);
                            }
                        }
                    }
                    SqlHelper.EndTrans("Drop");
                } else {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(12519) + "\r\n" + AlneNix.MessageTranslator.TransMsg(12520));
                }
                // The drag state is cleared after any drop, including one on empty space.
                dragCode = "";
                if (dragSourceData != null) {
                    dragSourceData.Table.Rows.Clear();
                }
            } catch (System.Exception ex) {
                SqlHelper.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30655), ex, "Drop");
            }
        }
        /// <summary>
        /// Takes the parent code from the node, or dKCode when no node is given, and opens the
        /// navigation panel. Only in forward expansion does the code go into EditCode for new rows.
        /// </summary>
        public void AddStruct(System.Windows.Forms.TreeNode Saki, string dKCode, string dName) {
            string code = "";
            if (Saki == null) {
                code = dKCode;
            } else {
                code = MainTableView.GetCodeFromNode(Saki);
            }
            if (!BarNaviPnl.BtnV.Checked) {
                ClickInvoker.Click(BarNaviPnl.BtnV, true);
            }
            if (SeiTenkai) {
                EditCode._StrVal = code;
                return;
            }
            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34097));
        }
        private void MenuTrVwAdd_Click(object sender, System.EventArgs e) {
            if (TrVw.SelectedNode != null) {
                AddStruct(TrVw.SelectedNode, "", "");
            }
        }
        /// <summary>
        /// Forward mode only. A node without a child code, such as the root, cannot be deleted.
        /// After confirmation the exact grid row must be located, and then the record and the node
        /// are removed.
        /// </summary>
        public void DelStruct() {
            if (TrVw.SelectedNode != null) {
                if (SeiTenkai) {
                    string code, bumo, kCode, kEda;
                    MainTableView.GetOyaCodeKoCodeEdaFromNode(TrVw.SelectedNode, out code, out bumo, out kCode, out kEda);
                    if (kCode == "") {
                        Msg(AlneNix.MessageTranslator.TransMsg(30660));
                        return;
                    }
                    if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30661) + "\r\n" + AlneNix.MessageTranslator.TransMsg(7054) + code + " \r\n" + AlneNix.MessageTranslator.TransMsg(9548) + kCode)) {
                        if (!LocateRecord(code, bumo, kCode, UiMessages.ConvI(kEda))) {
                            Msg(AlneNix.MessageTranslator.TransMsg(40155) + "\r\n" + AlneNix.MessageTranslator.TransMsg(7054) + code + " \r\n" + AlneNix.MessageTranslator.TransMsg(9548) + kCode);
                            return;
                        }
                        MainDh.DeleteRecord();
                        TrVw.SelectedNode.Remove();
                        return;
                    }
                } else {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30662));
                }
            }
        }
        private void MenuTrVwDel_Click(object sender, System.EventArgs e) {
            try {
                // DelStruct runs inside this "del" transaction, which is committed even when the
                // user declines the confirmation.
                SqlHelper.BeginTrans("del", true);
                if (TrVw.SelectedNode != null) {
                    DelStruct();
                } else {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(9549));
                }
                SqlHelper.EndTrans("del");
            } catch (System.Exception ex) {
                SqlHelper.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30663), ex, "del");
            }
        }
        /// <summary>
        /// Releasing the mouse clears both drag sources, so a stale dragCode cannot affect later
        /// selections.
        /// </summary>
        private void TrVw_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            dragCode = "";
            if (dragSourceData != null) {
                dragSourceData.Table.Rows.Clear();
            }
        }
        /// <summary>
        /// KeyState bits 1 and 2 are the left and right mouse buttons. With neither pressed,
        /// nothing selected and no scripted run, the drag is cancelled and dragCode cleared.
        /// </summary>
        private void TrVw_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e) {
            try {
                if ((e.KeyState & 1) != 1 && (e.KeyState & 2) != 2 && TrVw.SelectedNode == null && !AlneNix.AppGlobals.AutoTask.On) {
                    e.Action = System.Windows.Forms.DragAction.Cancel;
                    dragCode = "";
                }
            } catch (System.Exception ex) {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30664), ex, 0);
            }
        }
        // 一覧で該当レコードに移動
        private bool LocateRecord(string code, string bumo, string kCode, int kEda) {
            // Sorts MainDh by CODE when needed, finds the first row of the code, then scans
            // forward while CODE stays the same to match BUMO, KCODE and KEDA. It returns true
            // only for an exact match. An empty kCode skips the scan, so the result is false.
            bool found = true;
            bool matched = false;
            if (MainDh.Grid.SortedColumn == null || MainDh.Grid.SortedColumn.Name.ToUpper() != "CODE") {
                MainDh.Grid.Sort(MainDh.Grid.Columns["Code"], System.ComponentModel.ListSortDirection.Ascending);
            }
            int position = MainDh.bSrc.Find("Code", code);
            if (position >= 0 && kCode != "") {
                for (int row = position; row < MainDh.Grid.Rows.Count; row++) {
                    if (MainDh.Grid.Rows[row] == null || MainDh.Grid.GetGridStr("CODE", row, true) != code) {
                        break;
                    }
                    if (MainDh.Grid.GetGridStr("BUMO", row, true) == bumo && MainDh.Grid.GetGridStr("KCODE", row, true) == kCode && MainDh.Grid.GetGridInt("KEDA", row) == kEda) {
                        position = row;
                        matched = true;
                        break;
                    }
                }
            }
            // With no row of that code, the position falls back to 0 and the result is false.
            if (position < 0) {
                position = 0;
                found = false;
            }
            // If the binding is already at the target, it first moves to the other end. The final
            // Position assignment then really changes the row and its change handlers run again.
            // This needs more than one row.
            if (MainDh.bSrc.Position == position && MainDh.bSrc.List.Count > 1) {
                if (MainDh.bSrc.Position == 0) {
                    MainDh.bSrc.MoveLast();
                } else {
                    MainDh.bSrc.MoveFirst();
                }
            }
            MainDh.bSrc.Position = position;
            if (!matched) {
                return false;
            }
            return found;
        }
        /// <summary>
        /// Positions the grid on the node's row. EditTree00 gets the child code, or the parent code
        /// for the root, and the bumo unless it is the default all-bumo value.
        /// </summary>
        private void SelectRecordFromTreeNode() {
            try {
                if (TrVw.SelectedNode.Text != "") {
                    string code, bumo, kCode, kEda;
                    MainTableView.GetOyaCodeKoCodeEdaFromNode(TrVw.SelectedNode, out code, out bumo, out kCode, out kEda);
                    LocateRecord(code, bumo, kCode, UiMessages.ConvI(kEda));
                    if (AlneNix.TextExtensions.isNull(kCode)) {
                        kCode = code;
                    }
                    EditTree00.Text = kCode;
                    if (AlneNix.TextExtensions.isDefaultAllBumo(bumo, false)) {
                        bumo = "";
                    }
                    EditTreeBumo00.Text = bumo;
                }
            } catch (System.Exception ex) {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(34098), ex, 0);
            }
        }
        /// <summary>
        /// During a drag or in forward mode, the exact row is located. In reverse mode, only the
        /// node's code is found in the grid.
        /// </summary>
        private void TrVw_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
            if (AlneNix.TextExtensions.isNotNull(dragCode) || SeiTenkai) {
                SelectRecordFromTreeNode();
                return;
            }
            if (TrVw.SelectedNode != null) {
                string code = MainTableView.GetCodeFromNode(TrVw.SelectedNode);
                MainDh.Grid.LocateC(code);
            }
        }
        private void TrVw_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Runs before selection changes, so the menu reflects the node selected before this
            // click.
            MenuTree.Enabled = TrVw.SelectedNode != null;
        }
        /// <summary>
        /// Add, delete and edit permission are meaningful only for forward expansion.
        /// </summary>
        private void SetTreeMenuEnabled(bool enabled) {
            menuTrVwAdd.Enabled = enabled;
            menuTrVwDel.Enabled = enabled;
            menuCanChangeTree.Enabled = enabled;
        }
        private void MenuToggleTree_Click(object sender, System.EventArgs e) {
            if (TrVw.SelectedNode != null) {
                TrVw.SelectedNode.Toggle();
            }
        }
        /// <summary>
        /// An empty value or the cnstCode value clears the name. Anything else is looked up.
        /// </summary>
        private void EditTreeMPrts_TextChanged(object sender, System.EventArgs e) {
            string code = editTreeMPrts.Text;
            if (AlneNix.TextExtensions.In(code, new string[]{"", AlneNix.AppGlobals.cnstCode})) {
                editTreeNameMPrts.Text = "";
                return;
            }
            editTreeNameMPrts.Text = SqlHelper.GetName(code);
        }
        private void MenuOpenTree1_Click(object sender, System.EventArgs e) {
            if (TrVw.SelectedNode != null) {
                TrVw.SelectedNode.Expand();
            }
        }
        private void MenuOpenTreeAll_Click(object sender, System.EventArgs e) {
            ClickInvoker.OpenTreeView(TrVw);
        }
        /// <summary>
        /// A non-top node collapses with its subtree. Choosing the top node collapses the whole
        /// tree.
        /// </summary>
        private void MenuCloseTree1_Click(object sender, System.EventArgs e) {
            if (TrVw.SelectedNode != null) {
                if (TrVw.SelectedNode != TrVw.TopNode) {
                    TrVw.SelectedNode.Collapse(true);
                    return;
                }
                ClickInvoker.CloseTreeView(TrVw);
            }
        }
        private void MenuCloseTreeAll_Click(object sender, System.EventArgs e) {
            ClickInvoker.CloseTreeView(TrVw);
        }
        /// <summary>
        /// When leaving a node whose text is empty, MainDh's pending edit is cancelled through its
        /// cancel button handler and that node is removed.
        /// </summary>
        private void TrVw_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
            if (TrVw.SelectedNode != null && AlneNix.TextExtensions.isNull(TrVw.SelectedNode.Text)) {
                Dh_Cancel_Click(MainDh.nvCancel, e);
                TrVw.Nodes.Remove(TrVw.SelectedNode);
            }
        }
        /// <summary>
        /// The current row's parent code becomes the target for new rows.
        /// </summary>
        public override void On_BtnSelectRecord_Click(object sender, System.EventArgs e) {
            if (!ActiveData.ExistRecord) {
                return;
            }
            EditCode._StrVal = ActiveData.Code;
        }
        /// <summary>
        /// The button caption holds the current state: cOpen expands all, anything else collapses
        /// all, and the caption flips each time.
        /// </summary>
        private void BtnTreeOpen_Click(object sender, System.EventArgs e) {
            if (BtnTreeOpen.Text == AlneNix.AppGlobals.cOpen) {
                ClickInvoker.OpenTreeView(TrVw);
                BtnTreeOpen.Text = AlneNix.AppGlobals.cClose;
                return;
            }
            ClickInvoker.CloseTreeView(TrVw);
            BtnTreeOpen.Text = AlneNix.AppGlobals.cOpen;
        }
        // 一つ上の親で展開
        private void BtnTreeUe_Click(object sender, System.EventArgs e) {
            // Finds the distinct parents of the top node's code. One parent is expanded forward
            // right away. Several are listed in the candidate panel. None leaves the tree as is.
            if (AlneNix.TextExtensions.isNotNull(TrVw.TopNode)) {
                string code, bumo, kCode, kEda;
                MainTableView.GetOyaCodeKoCodeEdaFromNode(TrVw.TopNode, out code, out bumo, out kCode, out kEda);
                AlneNix.PrtsTable parents = new AlneNix.PrtsTable();
                if (parents.GetSQL("Select distinct p.CODE,h.NAME as OYANAME from " + AlneNix.AppStartup.PrtsTbl + " p," + AlneNix.AppStartup.HeadTbl + " h where p.KCODE=" + SqlHelper.QuoteValue(code) + " and p.CODE=h.CODE order by p.CODE", false, null)) {
                    if (parents.RecordCount == 1) {
                        code = parents.Code;
                        EditTree00.Text = code;
                        EditTreeBumo00.Text = "";
                        ClickInvoker.Click(BtnSeitenkai00, true);
                        return;
                    }
                    gridTreeOyaKouho.DataSource = parents.Table;
                    pnlTreeOyaKouho.Switch(true);
                }
            }
        }
        /// <summary>
        /// A read-only form loses all context-menu items. Reverse expansion forces the edit check
        /// off. Otherwise the check follows CanModifyTreeView, and drop permission always follows
        /// the check.
        /// </summary>
        private void UpdateTreeEditMode() {
            if (ThisReadOnly) {
                MenuTree.Items.Clear();
                menuCanChangeTree.Checked = false;
                return;
            }
            if (!SeiTenkai) {
                menuCanChangeTree.Checked = false;
            } else {
                menuCanChangeTree.Checked = CanModifyTreeView;
            }
            TrVw.AllowDrop = menuCanChangeTree.Checked;
        }
        // 品目マスタを開いてドラッグ可能にする
        private void BtnMaster_Click(object sender, System.EventArgs e) {
            // Creates the drag buffer once and enables drops even if tree editing is off. It opens
            // the item form with its apply button and multi-select disabled so one item is dragged
            // at a time.
            if (dragSourceData == null) {
                dragSourceData = new AlneNix.DataRowEditor();
            }
            TrVw.AllowDrop = true;
            ClickInvoker.FormShow(SItemForm.FormType, null, "", AlneNix.AppStartup.FileLib.fcSItem, null);
            SItemForm.Instance.SetCanDrag(dragSourceData);
            SItemForm.Instance.BtnTekiyou01.Enabled = false;
            SItemForm.Instance.BarMultiSelect.Enabled = false;
            SItemForm.Instance.BringToFront();
        }
    }
}
