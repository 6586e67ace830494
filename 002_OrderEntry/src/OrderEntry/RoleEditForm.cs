/*
 * Edits role permissions per function. The tree on the left chooses which branch is shown, and the
 * grid on the right has one row per function in that branch and one column per role, each cell
 * holding R, W, N or nothing, followed by a final KounyuuOpt column. Grid edits, role adds,
 * deletes and renames only set flags and queue entries in AllBAList and RoleNameBAList. Kakutei
 * later replays them onto AppStartup.FileLib inside a transaction and redraws with SetGrid. It
 * runs before anything replaces the grid rows (node selection, tree switch, drop, save, close)
 * because it reads the letters back from the rows on screen, and Stp keeps AfterSelect idle while
 * the tree is changed in code.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using AlneNix;
using System.ComponentModel;

namespace OrderEntry {
    /// <summary>
    /// 機能権限
    /// </summary>
    public partial class RoleEditForm : BaseDockForm2 {

        #region 宣言部

        public static RoleEditForm Instance;

        #region SPL用
        
        /// <summary>ツリービュー画像用カウント</summary>
        private int icocnt = 0;
        /// <summary>編集中の列</summary>
        private int cc = 0;
        /// <summary>入力開始時の列</summary>
        private int currentColumn;
        /// <summary>入力開始時の行</summary>
        private int currentRow;
        /// <summary>入力開始時のセル値</summary>
        private string enteredValue = "";
        /// <summary>再選択時表示コントロールチェック</summary>
        private bool Stp = false;
        /// <summary>グリッド編集チェック</summary>
        private bool Chk_FuncEdit = false;
        /// <summary>権限追加・削除・変更チェック</summary>
        private bool ClickedRedioButton = false;
        /// <summary>機能の並び変更チェック</summary>
        private bool Chk_OrderChanged = false;
        /// <summary>終了処理中チェック</summary>
        private bool FormClosing_File = false;
        /// <summary>インデックス変更チェック</summary>
        private bool Chk_Index = false;
        /// <summary>
        /// Set by ChangeRoleName to the column's header text, with newlines removed, before the
        /// rename; AfterRoleName receives the trimmed new name.
        /// </summary>
        public string BeforeRoleName;
        public string AfterRoleName;

        #endregion

        #region 編集

        /// <summary>編集コントロール</summary>
        private DataGridViewTextBoxEditingControl EdtiControl;
        
        /// <summary>
        /// Letter the cell held before the latest keystroke; EdtiControl_TextChanged strips it when
        /// a second character arrives. It is reset to null whenever editing starts or ends, so each
        /// edit session falls back to enteredValue first.
        /// </summary>
        private string hokanStr = "";

        #endregion

        /// <summary>
        /// Tooltip text that T2_Load reuses for the search box, its inner editor and its caption
        /// label.
        /// </summary>
        private string searchHint = MessageTranslator.TransMsg(29289);
        /// <summary>
        /// Pending renames of roles that already exist in AllRoleList: the key is the name the role
        /// had when loaded, the value its latest new name. ChangeRoleName folds chained renames
        /// onto the first key, btnJyogai2_Click drops an entry whose target is deleted, and
        /// MakeBAChangeRoleList applies the entries to users' stored role lists during Kakutei.
        /// </summary>
        public SortedList<string, string> RoleNameBAList = new SortedList<string, string>();
        /// <summary>
        /// Every role add, delete and rename in the order made, keyed 0, 1, 2 … by the count at
        /// insertion so the SortedList keeps that order. Each value is {before, after}: an empty
        /// before means add, an empty after means delete. Adding X then deleting Sales gives {0:
        /// ["", X], 1: [Sales, ""]}, which MakeRoleList replays in that order.
        /// </summary>
        public SortedList<int, string[]> AllBAList = new SortedList<int, string[]>();
        /// <summary>
        /// Words from the search box, filled by SetKensakuList and tested by Found.
        /// </summary>
        private List<string> searchWords = new List<string>();

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RoleEditForm() {

            // A static property, so it is set before InitializeComponent creates Grid and holds
            // for every EnhancedGrid.
            EnhancedGrid.OnlyWrapMode = true;

            InitializeComponent();
            // Drops the designer's alternating row colour, so row shading comes only from the
            // per-cell colours that SetColumn assigns.
            this.Grid.AlternatingRowsDefaultCellStyle.BackColor = Color.Empty;
        }

        #region イベント

        #region Form
        /// <summary>
        /// フォームロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void T2_Load(object sender, EventArgs e) {
            // Builds the grid columns, then the tree, then the rows for the first root; DispFunc
            // and SetGrid index columns that DataSet creates, so that order must hold.
            try {
                this.SuspendLayout();

                this.Grid.SuspendLayout();
                TVFuncs.BeginUpdate();
                // Keeps TreeViewService_AfterSelect from committing and redrawing while the tree
                // is built and selected in code; T2_Shown clears it, and so does the catch if
                // loading fails.
                Stp = true;

                SharedState.Vocabulary.SetFill(pnlFunc, this, BarBase.Bottom, Footer.Height);

                #region クリックイベントの登録など

                // Clicking the search box and pressing Enter in it run the same search.
                EdtSearch.Click += SearchFunc;                                  // 検索欄Click
                EdtSearch.KeyDown += EdType_KeyDown;                            // 検索欄KeyDown

                BtnDo.Click += SaveMethod;                                      // 編集結果の確定ボタンClick
                btnHyouji.Click += btnHyouji_Click;                             // 表示ボタンClick

                // Checked is set true now and false again after the first root is expanded below;
                // setting Checked in code does not raise Click, so OnTreeSwitch does not run
                // during load.
                BtnTreeSwitch.Click += OnTreeSwitch;
                BtnTreeSwitch.CheckOnClick = true;
                BtnTreeSwitch.Checked = true;

                #endregion

                // Restores the saved tree panel width, or 210 when none is stored; T2_FormClosing
                // writes it back.
                splitContainer1.SplitterDistance = SettingStore.GetInt(this.Name, "TrVwWidth", 210, AppGlobals.AttribType.prv);

                // Sizes the grid to every function and every role plus two columns; DispFunc
                // replaces these rows below.
                DataSet();                                       // 表グリッドの設定

                // Node images come from the main form's menu image list; MakeTV chooses an index
                // per function.
                TVFuncs.ImageList = MainForm6.Instance.ImageForMenu;
                MakeTVStart();
                TVFuncs.Nodes[0].EnsureVisible();
                Grid.FirstDisplayedScrollingRowIndex = 0;
                Grid.SetDispColumn(1);
                // Grid[0, 0] needs at least one row, which DataSet supplies when AllFuncList is
                // not empty.
                Grid.CurrentCell = Grid[0, 0];

                #region Dragイベントの登録など

                // Only the tree takes part in drag and drop: ItemDrag starts it, DragOver decides
                // whether the node under the pointer can take the drop, and DragDrop moves it.
                TVFuncs.AllowDrop = true;

                TVFuncs.ItemDrag += TreeViewDirectory_ItemDrag;
                TVFuncs.DragOver += TreeViewDirectory_DragOver;
                TVFuncs.DragDrop += TreeViewDirectory_DragDrop;

                #endregion

                // The first root is opened and the switch left unchecked, so the next click on
                // BtnTreeSwitch expands the whole tree.
                TVFuncs.Nodes[0].Expand();
                BtnTreeSwitch.Checked = false;

                TVFuncs.Focus();

                // Stp is still true, so the grid is filled directly for the first root instead of
                // through AfterSelect.
                DispFunc(TVFuncs.Nodes[0]);

                Grid.ResumeLayout();

                TVFuncs.EndUpdate();

                this.ResumeLayout();

                //後で必ずチェックできるように固定キーとしたいもの
                AppStartup.Network.SetHint(BtnDo, AppStartup.Network.KeyMainBtn);
                // BtnDo and BtnTreeSwitch get hints for the keys that TM00_KeyDown maps to them.
                AppStartup.Network.SetHint(BtnTreeSwitch, AppStartup.Network.KeySubBtn);

                SetHint(EdtSearch, this.searchHint);
                SetHint(EdtSearch.EdtiEdCb0, this.searchHint);
                SetHint(EdtSearch.CaptionLabel, this.searchHint);
                SetHint(EdtSearch.TEditBtnBtn0, MessageTranslator.TransMsg(29300));
                AppStartup.Network.SetHint(Hint, (Button)EdtSearch.TEditBtnBtn0, "Enter");

                // In English the role headers are stacked one letter per line so the 22-pixel
                // columns can show them; "Admin" becomes A, d, m, i, n on five lines. The plain
                // text stays in ToolTipText, and code that compares names strips
                // Environment.NewLine from HeaderText first.
                if (AppStartup.Network.MyLanguage == "English") {
                    StringBuilder sb = new StringBuilder();
                    foreach (DataGridViewColumn dgvc in Grid.Columns) {
                        dgvc.ToolTipText = dgvc.HeaderText;
                        sb.Clear();
                        for (int I = 0; I < dgvc.HeaderText.Length; I++) {
                            sb.AppendLine(dgvc.HeaderText[I].ToString());
                        }
                        dgvc.HeaderText = sb.ToString();
                    }
                    Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                    // Header auto-sizing is replaced by a fixed 150-pixel height to fit the
                    // stacked text.
                    Grid.ColumnHeadersHeight = 150;
                    
                }

                // Adds a menu entry that exports every role's settings to CSV through OutputCSV.
                MacroMenuItem mi = new MacroMenuItem();
                mi.Name = "MenuXls";
                mi.Size = new System.Drawing.Size(152, 22);
                mi.Text = MessageTranslator.TransMsg(43658);
                mi.Click += (sendr, evt) => OutputCSV();
                MenuMain.Items.Add(mi);


            } catch (Exception ex) {
                // Stp is cleared so tree selection works again even though loading stopped part
                // way.
                AppStartup.Err.Show(MessageTranslator.TransMsg(29259), ex, 0);
                Stp = false;
            }
        }

        /// <summary>
        /// OutPutCSV
        /// </summary>
        private void OutputCSV() {
            //一応確認メッセージを出しておく
            if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(43659), null)) {
                // Nothing is written unless the user confirms first.
                return;
            }
            //出力フォルダを決める
            string dir = AppStartup.Network.OutputFileDirectory;
            // A missing output folder is reported. In an automatic run that ends the export;
            // otherwise the folder dialog below lets the user pick another folder.
            if (!Directory.Exists(dir)) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(43660) + "\r\n"+"\""+ dir +"\"", null);
                if (AppGlobals.AutoTask.On) {
                    return;
                }
            }
            // Interactive runs always show the folder dialog, starting at the configured folder;
            // cancelling ends the export without writing.
            if (!AppGlobals.AutoTask.On) {
                FolderBrowserDialog fd = new FolderBrowserDialog();
                fd.Description = MessageTranslator.TransMsg(43661) + "\r\n"+MessageTranslator.TransMsg(43662)+ dir;
                fd.RootFolder = Environment.SpecialFolder.MyComputer;
                fd.SelectedPath = dir;
                //ダイアログを表示する                
                if (fd.ShowDialog() == DialogResult.OK) {
                    //指定されたディレクトリを表示する                    
                    dir = fd.SelectedPath;
                } else {
                    return;
                }

            }
            // The header line starts with translated titles and adds one quoted column per role in
            // AllRoleList order, using the RoleNC display name when the role has one.
            string outCsv = MessageTranslator.TransMsg(43663);
            foreach (Role MLS in AppStartup.FileLib.AllRoleList) {
                string roleName = MLS.Name;
                if (AppGlobals.RoleNC.ContainsKey(MLS.Name)) {
                    roleName = AppGlobals.RoleNC[MLS.Name];
                }
                outCsv += "," + AppStartup.Ui.AddQuotation(roleName, true);
            }
            outCsv += "\r\n";
            // Rows follow for the main function tree and then the option tree, each written
            // depth-first by AddOutStr.
            outCsv += AddOutStr(AppStartup.FileLib.fcRoot);
            outCsv += AddOutStr(AppStartup.FileLib.fcOptRoot);
            // Writes AllRoles.csv in the chosen folder, overwriting any existing file, in the
            // encoding named by PrintCSVFileEncode; the whole text is built in memory first.
            using (StreamWriter outFile = new StreamWriter(dir+ "\\AllRoles.csv", false, AppStartup.Ui.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode))) {
                outFile.Write(outCsv);
            }
            AppStartup.Ui.MsgEnd();
        }
        /// <summary>
        /// CSVに追加する文字列を作る
        /// </summary>
        /// <param name="Df"></param>
        /// <returns></returns>
        private string AddOutStr(FuncItem Df) {
            // Each row starts with the quoted function name and text; the two roots use the
            // catalog labels instead, matching the root nodes that MakeTVStart creates.
            string outCsv = AppStartup.Ui.AddQuotation(Df.Name, true) + "," + AppStartup.Ui.AddQuotation(Df.Text, true);
            if (Df == AppStartup.FileLib.fcRoot) {
                outCsv = AppStartup.Ui.AddQuotation(Df.Name, true) + "," + AppStartup.Ui.AddQuotation(FunctionCatalog.cAllFunc, true);
            }
            if (Df == AppStartup.FileLib.fcOptRoot) { 
                outCsv = AppStartup.Ui.AddQuotation(Df.Name, true) + "," + AppStartup.Ui.AddQuotation(FunctionCatalog.cAllOpt, true);
            }
            // One cell per role, in header order. A bare letter means the role lists this function
            // itself. A letter in parentheses is inherited from the nearest ancestor with a
            // setting, and "()" means no ancestor has one. A function with no entry under a parent
            // marked R gives "(R)".
            foreach (Role MLS in AppStartup.FileLib.AllRoleList) {
                string Str = "";
                // N is tested before R and W, so a function in several lists of one role is
                // exported as N, the same letter SetGrid ends up showing.
                if (MLS.NOFuncList.Contains(Df)) {
                    Str = "N";
                } else if (MLS.ROFuncList.Contains(Df)) {
                    Str = "R";
                } else if (MLS.RWFuncList.Contains(Df)) {
                    Str = "W";
                } else {
                    Str = "(" + this.MyRoleFlag(Df, MLS) + ")";
                }
                outCsv += "," + Str;
            }
            outCsv += "\r\n";
            // Children follow their parent, so each tree is listed in pre-order; fcNoSet is left
            // out just as MakeTV leaves it out of the tree.
            foreach (FuncItem Df1 in Df.ChildFuncs) {
                if (Df1 == AppStartup.FileLib.fcNoSet) {
                    continue;
                }
                outCsv += AddOutStr(Df1);
            }
            return outCsv;
        }

        /// <summary>
        /// 親機能から引き継ぐ権限を取得
        /// </summary>
        /// <param name="Df"></param>
        /// <param name="MLS"></param>
        /// <returns></returns>
        private string MyRoleFlag(FuncItem Df, Role MLS) {
            // Walks up ParentFunc until a function appears in one of the role's lists, and returns
            // an empty string once it passes the root. With Order under Sales under the root and
            // only Sales in ROFuncList, MyRoleFlag(Order) recurses once and returns R.
            if (TextExtensions.isNull(Df)) {
                return "";
            }
            string Str = "";
            if (MLS.NOFuncList.Contains(Df)) {
                Str = "N";
            } else if (MLS.ROFuncList.Contains(Df)) {
                Str = "R";
            } else if (MLS.RWFuncList.Contains(Df)) {
                Str = "W";
            } else {
                Str = this.MyRoleFlag(Df.ParentFunc, MLS);
            }
            return Str;
        }

        /// <summary>
        /// キー入力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TM00_KeyDown(object sender, KeyEventArgs e) {

            // The configured main-button key acts as a click on BtnDo, which commits, and the
            // sub-button key as a click on BtnTreeSwitch; the base handler still runs afterwards.
            if (e.KeyCode.In(AppStartup.Network.KeyMainBtn)) {
                SharedState.Vocabulary.ClickV(BtnDo, ref e);
            } else if (e.KeyCode.In(AppStartup.Network.KeySubBtn)) {
                SharedState.Vocabulary.ClickV(BtnTreeSwitch, ref e);
            }

            base.TM00_KeyDown(sender, e);
        }

        #endregion

        #region 表示系

        /// <summary>
        /// グリッド クリックNode表示
        /// </summary>
        /// <param name="TC"></param>
        private void DispFunc(TreeNode TC) {
            // Builds the rows for a node: its ancestors down to the node itself, then all its
            // descendants, indented four spaces per level. For FullPath "All\Sales\Order" dep is
            // 3, so the root gets no indent, Sales four spaces, Order eight, and Order's children
            // twelve.
            int dep = TC.FullPath.Split('\\').Length;
            int i = dep;

            List<GridRow> GrList = DispFunc(TC,ref i);
            // dep is lowered to the node's own level because the collection overload adds one
            // before indenting the children.
            dep--;

            GrList.AddRange(DispFunc(TC.Nodes, dep));
            this.MakeGrid(GrList,TC);
        }

        /// <summary>
        /// グリッド クリックNode生成--再帰呼出
        /// </summary>
        /// <param name="TC"></param>
        /// <param name="i"></param>
        private List<GridRow> DispFunc(TreeNode TC,ref int i ) {

            // Works upward: each call puts its own row at the front and prepends its parent's
            // rows, so the list ends up root-first. i drops by one per level and sets the indent
            // to (i - 1) × 4 spaces.
            List<GridRow> GrdList = new List<GridRow>();
            string b = "";

            for (int m = 0; m < i - 1; m++) {
                b += "    ";
            }

            GridRow ou = new GridRow(b + TC.Text, (FuncItem)TC.Tag);
            GrdList.Insert(0, ou);

            i--;

            if (TC.Parent != null) {
                GrdList.InsertRange(0, DispFunc(TC.Parent, ref i));
            }
            return GrdList;
        }

        /// <summary>
        /// グリッド クリック時のNode表示
        /// </summary>
        /// <param name="TC"></param>
        /// <param name="dep"></param>
        private List<GridRow> DispFunc(TreeNodeCollection TC, int dep) {
            // Lists every descendant in pre-order, expanded or not, each level indented four
            // spaces more than its parent.
            List<GridRow> GridList = new List<GridRow>();
            dep++;

            foreach (TreeNode TN in TC) {

                string ss = "";
                for (int m = 0; m < dep; m++) {
                    ss += "    ";
                }
                ss += TN.Text;
                GridRow ou = new GridRow(ss, (FuncItem)TN.Tag);
                GridList.Add(ou);

                if (TN.GetNodeCount(false) > 0) {
                    GridList.AddRange(DispFunc(TN.Nodes, dep));
                }
            }

            return GridList;
        }

        /// <summary>
        /// グリッド クリック時の表
        /// </summary>
        /// <param name="gridDispList"></param>
        /// <param name="ActiveNode"></param>
        public void MakeGrid(List<GridRow> gridDispList,TreeNode ActiveNode) {

            // Rows are rebuilt to match the list exactly; row i gets entry i's indented text and
            // FuncItem.
            Grid.Rows.Clear();
            Grid.RowCount = gridDispList.Count;

            int i = 0;
            foreach (GridRow itm in gridDispList) {
                Grid.SetGridFunc(i,itm.HeadStr,itm.Func);
                i++;
            }

            // 固定値グリッド設定
            SetColumn(ActiveNode);

            //グリッドの設定を行う
            SetGrid();

            //ストレッチにされるのを防ぐ
            int FirstColumnW = Grid.Columns[0].Width;
            // Column 0 was auto-sized by DataSet. Its current width is kept, auto-sizing is turned
            // off and the width put back, so later layout does not stretch it while the user can
            // still resize it.
            Grid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Grid.Columns[0].Resizable = DataGridViewTriState.True;
            Grid.Columns[0].Width = FirstColumnW;
        }

        /// <summary>
        /// ロードの終了処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void T2_Shown(object sender, EventArgs e) {
            // From now on, tree selections made by the user commit and redraw the grid.
            Stp = false;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void T2_FormClosing(object sender, FormClosingEventArgs e) {

            try {
                // Tells Kakutei to roll back and rethrow on failure instead of reporting it, so
                // the catch below can ask whether to close anyway.
                FormClosing_File = true;

                // Only unsaved edits, role changes or tree moves prompt. Yes commits them. No
                // reloads the function list and rebuilds the session permissions from ReportDb,
                // discarding the in-memory changes.
                if (ClickedRedioButton || Chk_FuncEdit || Chk_OrderChanged) {
                    if (AppStartup.Ui.MsgDlgNL(MessageTranslator.TransMsg(29260), null)) {
                        Kakutei();
                    } else {
                        AppStartup.FileLib.MakeFunctionList(AppStartup.ReportDb, true);
                        AppStartup.Sessions = new FuncPermissionManager(AppStartup.ReportDb, true);
                    }

                }

                AppStartup.Opt.Reset();

                // The splitter position is saved per user for the next T2_Load.
                SettingStore.SetInt(AppGlobals.MyUserID, this.Name, "TrVwWidth", splitContainer1.SplitterDistance, AppGlobals.AttribType.prv);
                
            } catch (Exception emsg) {

                // When closing fails, the function list is reloaded and the user decides whether
                // the form closes anyway or stays open.
                AppStartup.Err.Show(MessageTranslator.TransMsg(29261), emsg, 0);
                AppStartup.FileLib.MakeFunctionList(AppStartup.ReportDb, true);
                if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(28251)+"\r\n"+MessageTranslator.TransMsg(29262), System.Drawing.SystemIcons.Exclamation)) {
                    e.Cancel = false;
                } else {
                    e.Cancel = true;
                }

            }
            finally {
                // Reset even when closing is cancelled, so later commits report their errors
                // normally.
                FormClosing_File = false;
            }
        }
        #endregion

        

        /// <summary>
        /// グリッド 基礎設定
        /// </summary>
        public void DataSet() {

            // Runs on load and again after SearchFieldClear removes every column.
            Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            
            Grid.AllowUserToResizeRows = false;
            Grid.AllowUserToResizeColumns = false;
            Grid.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;

            //列・行数の設定を行う
            Grid.RowCount = AppStartup.FileLib.AllFuncList.Count;
            // Layout: column 0 holds function names, columns 1 to AllRoleList.Count hold the roles
            // in AllRoleList order, and the last column is KounyuuOpt. With three roles
            // ColumnCount is 5, with roles at 1, 2 and 3 and KounyuuOpt at 4. SetGrid and Kakutei
            // read role ii from column ii.
            Grid.ColumnCount = AppStartup.FileLib.AllRoleList.Count + 2;

            //先頭カラム設定
            Grid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            Grid.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

            for (int i = 1; i < Grid.ColumnCount; i++) {

                if (i < Grid.ColumnCount - 1) {

                    Grid.Columns[i].HeaderText = AppGlobals.GetRoleCaption(AppStartup.FileLib.AllRoleList[i - 1].Name);

                    Grid.Columns[i].Name = AppStartup.FileLib.AllRoleList[i - 1].Name;
                } else {
                    Grid.Columns[i].HeaderText = AppGlobals.GetRoleCaption("KounyuuOpt");
                    Grid.Columns[i].Name = "KounyuuOpt";
                }

                Grid.Columns[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Role columns are 22 pixels wide, enough for one letter.
                Grid.Columns[i].Width = 22;
                Grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // ColumnHeaderSelect lets a header click select a role column. DataGridView refuses
            // this mode while any column can sort automatically, so every column is made
            // NotSortable above first.
            Grid.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
        }

        /// <summary>
        /// 初期TreeViewの作成
        /// </summary>
        public void MakeTVStart() {

            // 第一階層を記憶
            icocnt = 0;
            
            // ツリービューをクリア
            TVFuncs.Nodes.Clear();

            //第一階層をツリーの最上位に格納する
            TreeNode TN = TVFuncs.Nodes.Add(FunctionCatalog.cAllFunc);
            // MakeTVStart leaves exactly two roots: index 0 for all functions and index 1 for
            // options. Load, search, switch and AfterSelect address them as Nodes[0] and Nodes[1].
            TN.Tag = AppStartup.FileLib.fcRoot;
            TN.ImageIndex = 21;
            MakeTV(TN, AppStartup.FileLib.fcRoot);

            TN = TVFuncs.Nodes.Add(FunctionCatalog.cAllOpt);
            TN.ImageIndex = 21;
            TN.Tag = AppStartup.FileLib.fcOptRoot;
            MakeTV(TN, AppStartup.FileLib.fcOptRoot);
            
        }

        /// <summary>
        /// 初期TreeViewの作成２
        /// </summary>
        public void MakeTV(TreeNode TN,FuncItem pf) {

            // Adds one node per child function, depth-first, tagged with its FuncItem; fcNoSet and
            // its subtree are skipped. A child with empty text is reported but still added.
            foreach (FuncItem pg in pf.ChildFuncs) {
                if (pg == AppStartup.FileLib.fcNoSet) {
                    continue;
                }
                if (TextExtensions.isNull(pg.Text)) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29263) + pg.Name);
                }
                TreeNode TNDIC = TN.Nodes.Add(pg.Text);
                TNDIC.ImageIndex = SharedState.Vocabulary.GetImegeIndex(pg);
                TNDIC.Tag = pg;
                MakeTV(TNDIC, pg);
            }

        }



        /// <summary>
        /// グリッドの固定値列設定
        /// </summary>
        /// <param name="ActiveNode"></param>
        private void SetColumn(TreeNode ActiveNode) {
            // gyomuIndex is the option root's row, present only when the grid shows the option
            // tree.
            int? gyomuIndex = GetOpt();
            int index = 0;
            // index is the row of the active node; it stays 0 when ActiveNode is null or not in
            // the grid.
            for (int i = 0; i < Grid.Rows.Count; i++) {
                if (ActiveNode != null && (FuncItem)Grid.Rows[i].Tag == (FuncItem)ActiveNode.Tag) {
                    index = i;
                    break;
                }
            }
            // Option view: the option-root row is read-only in every column, and the rows under it
            // are read-only in every column except ColumnCount - 2, the last role column, which is
            // the only editable one there.
            if (gyomuIndex != null) {
                for (int r = 0; r < Grid.ColumnCount; r++) {

                    Grid[r, gyomuIndex.Value].ReadOnly = true;
                    Grid[r, gyomuIndex.Value].Style.BackColor = AppGlobals.BGray2;

                    if (r != (Grid.ColumnCount - 2)) {
                        for (int j = gyomuIndex.Value + 1; j < Grid.RowCount; j++) {
                            Grid[r, j].ReadOnly = true;
                            Grid[r, j].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
                        }
                    }
                }
                Grid.Columns[0].ReadOnly = true;
                Grid.Columns[0].Frozen = true;
            } else {
                // Main view: ancestor rows above the active node get BGray2, descendant rows below
                // it BGray1, and the active row keeps the default. The last role column and
                // KounyuuOpt are read-only on every row. With the node at row 2, rows 0–1 are
                // BGray2 and rows from 3 on are BGray1.
                for (int i = 0; i < Grid.Rows.Count; i++) {
                    for (int j = 0; j < Grid.ColumnCount; j++) {
                        if (i < index) {
                            Grid[j, i].Style.BackColor = AppGlobals.BGray2;
                        }
                        if (i > index) {
                            Grid[j, i].Style.BackColor = AppGlobals.BGray1;
                        }
                        if (j >= Grid.ColumnCount - 2) {

                            Grid[j, i].ReadOnly = true;
                            Grid[j, i].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
                        }
                    }
                }
                    // Column 0 holds the names, so it is read-only and stays frozen while the role
                    // columns scroll.
                    Grid.Columns[0].ReadOnly = true;
                    Grid.Columns[0].Frozen = true;
            }
        }
        /// <summary>
        /// 業務アプリ追加項目取得
        /// </summary>
        /// <returns></returns>
        private int? GetOpt() {
            // Returns the row whose FuncItem is fcOptRoot, or null when the displayed branch does
            // not include it.
            for (int i = 0; i < Grid.RowCount; i++) {
                if ((FuncItem)Grid.Rows[i].Tag == AppStartup.FileLib.fcOptRoot) {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// 表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHyouji_Click(object sender, EventArgs e) {
            try {
                // Reloads everything inside a transaction: the grid and tree are rebuilt, session
                // permissions are read again from ReportDb, and queued role changes and renames
                // are dropped.
                Records.BeginTrans(MessageTranslator.TransMsg(3802), false);
                
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SearchFieldClear();    // 検索欄の初期化
                AppStartup.Sessions = new FuncPermissionManager(AppStartup.ReportDb, true);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                RoleNameBAList.Clear();
                AllBAList.Clear();
                Records.EndTrans(MessageTranslator.TransMsg(3802));
            } catch (Exception ex) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                Records.RBTransErr(MessageTranslator.TransMsg(3802), ex);
                Stp = false;
            }
        }

        /// <summary>
        /// 検索欄を初期化
        /// </summary>
        public void SearchFieldClear() {
            // Stp stays true while the tree is rebuilt and its first root selected, so none of
            // this commits through AfterSelect.
            Stp = true;
            Grid.SuspendLayout();
            TVFuncs.BeginUpdate();


            Grid.EndEdit();
            AppStartup.Ui.MsgFClear(Footer);
            
            // Pending grid edits and role changes are dropped here, not committed.
            Chk_FuncEdit = false;
            ClickedRedioButton = false;
            Grid.Rows.Clear();
            Grid.Columns.Clear();
            // Column-header selection must be off before DataSet adds new columns, which start out
            // sortable; DataSet turns it back on once every column is NotSortable.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            DataSet();
            MakeTVStart();
            Stp = true;
            TVFuncs.Nodes[0].Expand();
            TVFuncs.SelectedNode = TVFuncs.Nodes[0];
            TVFuncs.Nodes[0].EnsureVisible();
            Stp = false;
            DispFunc(TVFuncs.SelectedNode);
            TVFuncs.Focus();
            Grid.ResumeLayout();
            TVFuncs.EndUpdate();
            Stp = false;
        }

        /// <summary>
        /// グリッドに権限を書く
        /// </summary>
        public void SetGrid() {
            // Clears every cell right of column 0, then writes each role's letters. Lists are
            // applied R, then W, then N, so a function in several lists of one role shows the last
            // written: one in both ROFuncList and NOFuncList shows N.
            Action<List<FuncItem>, int, string> ds = this.MyRoleColumnChanged;
            for (int ii = 1; ii < Grid.ColumnCount; ii++) {
                for (int jj = 0; jj < Grid.RowCount; jj++) {
                    Grid.SetGrid(ii, jj, null);
                }
            }
            // Role ii comes from column ii, so this relies on the DataSet column order; KounyuuOpt
            // is excluded.
            for (int ii = 1; ii < Grid.ColumnCount-1; ii++) {
            
                Role mlc = AppStartup.FileLib.AllRoleList[ii-1];
                ds(mlc.ROFuncList, ii, "R");
                ds(mlc.RWFuncList, ii, "W");
                ds(mlc.NOFuncList, ii, "N");
            }
            // In the option view, KounyuuOpt shows ○ for each option function whose IsOptLicenseOK
            // is true.
            int? gyomuIndex = GetOpt();
            if (gyomuIndex != null) {
                int col = Grid.ColumnCount - 1;
                for (int rr = ((int)gyomuIndex.Value +1); rr < Grid.RowCount; rr++) {
                    if (((FuncItem)Grid.Rows[rr].Tag).IsOptLicenseOK) {
                        Grid[col, rr].Value = "○";
                    }
                }
            }
            Grid.Refresh();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveMethod(object sender, EventArgs e) {
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Kakutei handles its own errors unless the form is closing; this catch also
                // reloads the function list.
                Kakutei();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                RoleNameBAList.Clear();
                AllBAList.Clear();
            } catch (Exception) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                AppStartup.FileLib.MakeFunctionList(AppStartup.ReportDb, true);
            }
        }

        #region 確定
        /// <summary>
        /// 確定
        /// </summary>
        private void Kakutei() {

            // ReadFuncList makes each role's R, W and N lists match the letters now in that role's
            // column. It uses the grid column index, so the grid columns must be in the same order
            // as AppStartup.FileLib.AllRoleList.
            Action<List<FuncItem>, int, string> ds =  this.ReadFuncList;

            // A transaction is opened only when something changed, and EndTrans below runs under
            // the same test, so an unchanged form writes nothing.
            try {
                if (Chk_FuncEdit || ClickedRedioButton || Chk_OrderChanged) {
                    Records.BeginTrans(MessageTranslator.TransMsg(29264), false);
                }
                if (Chk_FuncEdit || ClickedRedioButton) {
                    // EndEdit pushes the cell being edited into the grid before the letters are
                    // read back.
                    Grid.EndEdit();
                    AppStartup.Ui.MsgFClear(Footer);
                    // Adds, deletes and renames are applied to AllRoleList first, so its entries
                    // line up with the grid columns when column cc is read into role cc - 1.
                    this.MakeRoleList();
                    Role fgt;
                    // This cc is a local loop variable that hides the field of the same name.
                    for (int cc = 1; cc < Grid.ColumnCount - 1; cc++) {
                        fgt = AppStartup.FileLib.AllRoleList[cc-1];
                        ds(fgt.ROFuncList, cc, "R");
                        ds(fgt.RWFuncList, cc, "W");
                        ds(fgt.NOFuncList, cc, "N");
                    }
                    // Then users' stored role names are renamed, roles written, and parent links
                    // rebuilt from the tree.
                    MakeBAChangeRoleList();
                    AppStartup.FileLib.WriteAllModifyRoles();
                    UpdateOption();
                }
                // A tree move only needs the function list written again.
                if (Chk_OrderChanged) {
                    AppStartup.FileLib.WriteAllFuncs();

                }
                if (Chk_FuncEdit || ClickedRedioButton || Chk_OrderChanged) {
                    AppStartup.Ui.MsgF(Footer, MessageTranslator.TransMsg(29265));
                    // SetGrid redraws from the updated lists, so the letters shown are normalised.
                    SetGrid();
                    Records.EndTrans(MessageTranslator.TransMsg(29264));

                }
                // Flags and queues are cleared after a commit, and also when nothing was pending.
                Chk_FuncEdit = false;
                ClickedRedioButton = false;
                Chk_OrderChanged = false;
                RoleNameBAList.Clear();
                AllBAList.Clear();
            } catch (Exception emsg) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // While closing, the work is rolled back and the error rethrown so T2_FormClosing
                // decides whether to close. Otherwise the error is reported, the function list
                // reloaded from ReportDb and every pending change discarded.
                if (FormClosing_File) {
                    Records.RBTrans(MessageTranslator.TransMsg(29264), emsg);
                    throw;
                }
                Records.RBTransErr(MessageTranslator.TransMsg(29264), emsg);
                AppStartup.FileLib.MakeFunctionList(AppStartup.ReportDb, true);
                Chk_FuncEdit = false;
                ClickedRedioButton = false;
                Chk_OrderChanged = false;
                RoleNameBAList.Clear();
                AllBAList.Clear();
                
            }
        }

        /// <summary>
        /// 権限テーブルを更新
        /// </summary>
        private void MakeRoleList() {
            // Replays AllBAList in the order the user acted: an empty before adds a role with
            // SetRole, an empty after removes the first role with that name, and both set rename
            // the first role named before. Renames and deletes only find roles present in
            // AllRoleList at that step, so the order matters.
            for (int i = 0; i < AllBAList.Count; i++) {
                string BeforeValue = AllBAList.Values[i][0];
                string AfterValue = AllBAList.Values[i][1];
                if (BeforeValue == "") {
                    Role rw = new Role();

                    rw.SetRole(AfterValue, AppStartup.FileLib.AllRoleList.Count - 1);
                } else if (AfterValue == "") {
                    for (int j = 0; j < AppStartup.FileLib.AllRoleList.Count; j++) {
                        if (AppStartup.FileLib.AllRoleList[j].Name == BeforeValue) {
                            AppStartup.FileLib.AllRoleList.Remove(AppStartup.FileLib.AllRoleList[j]);
                            break;
                        }
                    }
                } else {
                    for (int j = 0; j < AppStartup.FileLib.AllRoleList.Count; j++) {
                        if (AppStartup.FileLib.AllRoleList[j].Name == BeforeValue) {
                            AppStartup.FileLib.AllRoleList[j].Name = AfterValue;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 機能テーブルを更新
        /// </summary>
        private void UpdateOption() {
            // GetTreeSourceData returns every root but descends only into expanded nodes, so
            // functions inside collapsed branches keep their links. SetAllChildren runs once every
            // collected parent has been reset.
            List<TreeNode> tnc = new List<TreeNode>();
            tnc = GetTreeSourceData(TVFuncs.Nodes);
            UpDateSub(tnc);

            AppStartup.FileLib.SetAllChildren();
        }

        /// <summary>
        /// For each collected node, the matching function in AllFuncList has its children, family
        /// and parent cleared, and its parent set again from the node's parent unless it is a root.
        /// For a user form, the parent's upper-cased name is also written as CONTAINER in that
        /// form's EFrmTbl row.
        /// </summary>
        private void UpDateSub(List<TreeNode> tns) {

            foreach (TreeNode TN in tns) {

                foreach (FuncItem Df in AppStartup.FileLib.AllFuncList) {
                    if (Df == (FuncItem)TN.Tag) {
        
                        Df.ChildFuncs.Clear();
                        Df.ParentFunc = null;
                        Df.FamilyFuncs.Clear();

                        if ((FuncItem)TN.Tag != AppStartup.FileLib.fcRoot && (FuncItem)TN.Tag != AppStartup.FileLib.fcOptRoot) {
                            FuncItem Dp = (FuncItem)TN.Parent.Tag;
                            if (Dp != null) {
                                Df.ParentFunc = Dp;       
                                if (Df.IsUserForm == true) {
                                    Database.ExeSQL("update " + AppStartup.EFrmTbl + " set CONTAINER=" + Database.MojiIns(Dp.Name.ToUpper()) + " where FORMNAME=" + Database.MojiIns(Df.Name));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 展開されているTreeNodeを取得
        /// </summary>
        /// <returns></returns>
        private List<TreeNode> GetTreeSourceData(TreeNodeCollection treenode) {
            // Returns nodes in pre-order: each node of the collection is added, its children only
            // when it is expanded.
            List<TreeNode> tnc = new List<TreeNode>();

            foreach (TreeNode TN in treenode) {
                tnc.Add(TN);
                if (TN.GetNodeCount(false) > 0) {
                    if (TN.IsExpanded == true) {
                        tnc.AddRange(GetTreeSourceData(TN.Nodes));
                    }
                }
            }
            return tnc;
        }

        /// <summary>
        /// 権限名を更新
        /// </summary>
        private void MakeBAChangeRoleList() {
            // For each rename old → new, reads every ROLES/MYROLENAME row whose TEXTVAL contains
            // old anywhere and rebuilds the comma list, replacing items equal to old.
            // "Admin,Sales" with Sales → Clerk becomes ",Admin,Clerk"; a row matched only inside a
            // longer name such as "PreSales" is rewritten with its items unchanged.
            foreach (KeyValuePair<string, string> De in RoleNameBAList) {
                string SQLStr = @"select * from " + AppStartup.MngeTbl +
                                                        " where SECTION = " + Records.MojiIns("ROLES") +
                                                        " and TEXTVAL like " + Records.MojiIns("%" + De.Key.ToString() + "%") + " and ENTRY = 'MYROLENAME'";
                MngeData2 DS = new MngeData2(AppStartup.ReportDb);
                DS.GetSQL(SQLStr, false);
                do {
                    string getRole = DS.TextVal;
                    string doRole = "";
                    while (getRole != null && getRole != "") {
                        string getRole2 = AppStartup.Ui.CutStr(",", ref getRole, false);
                        if (getRole2 == De.Key) {
                            doRole += "," + De.Value;
                        } else if (getRole2 != null && getRole2 != "") {
                            doRole += "," + getRole2;
                        }
                    }
                    // The row is updated by its USERID with CKEY NONE, and the update date is set
                    // with it.
                    Records.ExeSQL("update " + AppStartup.MngeTbl + " set TEXTVAL = " + Records.MojiIns(doRole) + Records.SetInputDate(false) +
                                            " where USERID = " + Records.MojiIns(DS.UserID) +
                                            " and SECTION = " + Records.MojiIns("ROLES") +
                                            " and ENTRY = " + Records.MojiIns("MYROLENAME") +
                                            " and CKEY = " + Records.MojiIns("NONE"));
                } while (DS.Next());
            }
        }

        #endregion

        #region ツリー移動
        /// <summary>
        /// ツリービュー・ノード移動時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewService_AfterSelect(object sender, TreeViewEventArgs e) {

            try {
                // The last-operation time is stamped even when Stp makes the handler return early.
                AppGlobals.LastOpeTime = System.DateTime.Now;
                if (Stp) {
                    return;
                }


                if (e.Node != null) {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    AppStartup.Ui.MsgFClear(Footer);
                    FuncItem Df = (FuncItem)e.Node.Tag;
                    TreeNode GyoumuNode = e.Node;
                    // Any option function redirects to the option root, so the option view lists
                    // the whole option tree.
                    if (Df.IsOptItem > 0) {
                        GyoumuNode = TVFuncs.Nodes[1];
                    }
                    // Pending edits are committed before DispFunc replaces the rows, because
                    // Kakutei reads the letters from the rows now shown.
                    this.Kakutei();
                    DispFunc(GyoumuNode);

                    // The row of the displayed node becomes current; in the option view that is
                    // the option root, not the clicked node.
                    for (int i = 0; i < Grid.RowCount; i++) {
                        if ((FuncItem)GyoumuNode.Tag == (FuncItem)Grid.Rows[i].Tag) {

                            Grid.CurrentCell = Grid.Rows[i].Cells[0];
                            Grid.Rows[i].Selected = true;
                        }
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            } catch (Exception ex) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                AppStartup.Err.Show(MessageTranslator.TransMsg(29266), ex, 0);
            }


        }

        /// <summary>
        ///  権限追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJyogai_Click(object sender, EventArgs e) {
            try {
                AppStartup.Ui.MsgFClear(Footer);
                string NewRole = "";
                // Asks until the name is new or the user cancels. A name that is blank after
                // trimming, or equal to any header with newlines stripped, is refused and asked
                // again. ClickedRedioButton is set after the first OK, even if the add is later
                // cancelled.
                while (true) {
                    if (!AppStartup.Ui.InputQuery(MessageTranslator.TransMsg(29267), MessageTranslator.TransMsg(29268), ref NewRole)) {
                        return;
                    }
                    ClickedRedioButton = true;
                    NewRole = NewRole.Trim();
                    if (TextExtensions.isNull(NewRole)) {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29269), System.Drawing.SystemIcons.Asterisk);
                        continue;
                    }
                    bool chk = false;
                    for (int i = 1; i < Grid.Columns.Count; i++) {
                        if (Grid.Columns[i].HeaderText.Replace(Environment.NewLine, "") == NewRole) {
                            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29270), System.Drawing.SystemIcons.Exclamation);
                            chk = true;
                            break;
                        }
                    }
                    if (!chk) {
                        break;
                    }
                }
                DataGridViewTextBoxColumn Gvtc = new DataGridViewTextBoxColumn();
                Gvtc.Name = NewRole;
                Gvtc.HeaderText = NewRole;
                // The column must be NotSortable before it is inserted, because the grid is in
                // ColumnHeaderSelect mode.
                Gvtc.SortMode = DataGridViewColumnSortMode.NotSortable;
                int ColumnCount = Grid.ColumnCount;

                // The new column goes at ColumnCount - 2, in front of the last role column. With
                // three roles ColumnCount is 5, so it is inserted at 3; the old third role moves
                // to 4 and KounyuuOpt to 5.
                Grid.Columns.Insert(ColumnCount - 2, Gvtc);
                Grid.Columns[ColumnCount - 2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Grid.Columns[ColumnCount - 2].Width = 22;
                Grid.Columns[ColumnCount - 2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // SetColumn is applied again so the shifted last role column and the new one get
                // the right read-only state and colours.
                SetColumn(TVFuncs.SelectedNode);
                Grid.Focus();
                Grid.CurrentCell = Grid[ColumnCount-2, 0];
                Grid.Columns[ColumnCount- 2].Selected = true;
                Grid.SetDispColumn(ColumnCount - 2);
                int BAChangeCount = AllBAList.Count;
                // The add is queued as {"", name}; AllRoleList changes only when Kakutei runs
                // MakeRoleList.
                AllBAList.Add(BAChangeCount, new string[] { "", NewRole });

                Chk_FuncEdit = true;
            } catch (Exception emsg) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29271), emsg, 0);
            }
        }

        /// <summary>
        /// 権限削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJyogai2_Click(object sender, EventArgs e) {
            try {
                AppStartup.Ui.MsgFClear(Footer);
                // Column 0 (names), column 1 (first role), the last role column and KounyuuOpt
                // cannot be deleted; each refusal shows its own message.
                int ColumnIndex = Grid.CurrentCell.ColumnIndex;
                if (ColumnIndex == 0) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29272), System.Drawing.SystemIcons.Exclamation);
                    return;
                }
                if (ColumnIndex == 1) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29273), System.Drawing.SystemIcons.Exclamation);
                    return;
                }
                if (ColumnIndex == Grid.ColumnCount - 2) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46369), System.Drawing.SystemIcons.Exclamation);
                    return;
                }
                if (ColumnIndex == Grid.ColumnCount - 1) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46370), System.Drawing.SystemIcons.Exclamation);
                    return;
                }
                Grid.Columns[ColumnIndex].Selected = true;
                if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(29275) + Grid.Columns[ColumnIndex].HeaderText + MessageTranslator.TransMsg(29276), null)) {
                    return;
                }
                // The column Name, which follows renames, is what the delete entry records.
                string RemoveName = Grid.Columns[ColumnIndex].Name;
                ClickedRedioButton = true;
                Grid.Columns.RemoveAt(ColumnIndex);
                Grid.Focus();
                // The column to the left becomes current; it exists because column 1 cannot be
                // deleted.
                Grid.CurrentCell = Grid[ColumnIndex-1, 0];
                Grid.SetDispColumn(ColumnIndex-1);
                // If the deleted role was the target of a pending rename, that rename is dropped
                // so MakeBAChangeRoleList does not write the deleted name into users' role lists.
                if (RoleNameBAList.ContainsValue(RemoveName)) {
                    int nameIndex = RoleNameBAList.IndexOfValue(RemoveName);
                    string nameKey = RoleNameBAList.Keys[nameIndex];
                    RoleNameBAList.Remove(nameKey);
                }
                int BAChangeCount = AllBAList.Count;
                AllBAList.Add(BAChangeCount, new string[] { RemoveName, "" });
                Chk_FuncEdit = true;
            } catch (Exception emsg) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29277), emsg, 0);
            }
        }
        /// <summary>
        /// 権限変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJyogai3_Click(object sender, EventArgs e) {

            //権限名変更処理
            string headerText = "";
            int ColumnIndex = Grid.CurrentCell.ColumnIndex;

            // Only role columns can be renamed; column 0 is refused, and so is any role whose
            // header equals a fixed display name in RoleNC.
            if (ColumnIndex == 0) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(43976), System.Drawing.SystemIcons.Exclamation);
                return;
            }
            headerText = Grid.Columns[ColumnIndex].HeaderText.Replace(Environment.NewLine, "");
            if (AppGlobals.RoleNC.ContainsValue(headerText)) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(43977), System.Drawing.SystemIcons.Exclamation);
                return;
            }
            ChangeRoleName(headerText);
        }

        private void ChangeRoleName(string RoleName) {
            // Same prompt loop as adding a role: blank or duplicate names are asked again, and
            // cancel returns with nothing changed.
            string NewRole = "";
            while (true) {
                if (!AppStartup.Ui.InputQuery(MessageTranslator.TransMsg(43978), MessageTranslator.TransMsg(29275) + RoleName + MessageTranslator.TransMsg(43979), ref NewRole)) {
                    return;
                }
                ClickedRedioButton = true;
                NewRole = NewRole.Trim();
                if (TextExtensions.isNull(NewRole)) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29269), System.Drawing.SystemIcons.Asterisk);
                    continue;
                }
                bool chk = false;
                for (int i = 1; i < Grid.Columns.Count; i++) {
                    if (Grid.Columns[i].HeaderText.Replace(Environment.NewLine, "") == NewRole) {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29270), System.Drawing.SystemIcons.Exclamation);
                        chk = true;
                        break;
                    }
                }
                if (!chk) {
                    break;
                }
            }
            // The old name is read from the current column's header with newlines stripped, so
            // stacked English headers compare as plain text.
            int ColumnIndex = Grid.CurrentCell.ColumnIndex;
            BeforeRoleName = Grid.Columns[ColumnIndex].HeaderText.Replace(Environment.NewLine, "");
            AfterRoleName = NewRole;
            // Chained renames collapse onto the loaded name: Sales → Clerk stores {Sales: Clerk},
            // Clerk → Staff replaces it with {Sales: Staff}, and renaming back to Sales removes
            // the entry. A name not yet listed gets an entry only if AllRoleList has a role by
            // that name, so a role added in this session gets none.
            if (RoleNameBAList.ContainsValue(BeforeRoleName)) {
                int a = RoleNameBAList.IndexOfValue(BeforeRoleName);
                string b = RoleNameBAList.Keys[a];
                RoleNameBAList.RemoveAt(a);
                if (AfterRoleName != b) {
                    RoleNameBAList.Add(b, AfterRoleName);
                }
            } else if (!RoleNameBAList.ContainsKey(BeforeRoleName)) {
                bool chk = false;
                for (int i = 0; i < AppStartup.FileLib.AllRoleList.Count; i++) {
                    if (AppStartup.FileLib.AllRoleList[i].Name == BeforeRoleName) {
                        chk = true;
                        break;
                    }
                }
                if (chk) {
                    RoleNameBAList.Add(BeforeRoleName, AfterRoleName);
                }
            }

            // Every rename is also queued in AllBAList, whichever branch above ran, so
            // MakeRoleList renames the role itself.
            int BAChangeCount = AllBAList.Count;
            AllBAList.Add(BAChangeCount, new string[] { BeforeRoleName, AfterRoleName });

            // Name and header are set to the plain new name; a stacked English header is not
            // rebuilt.
            Grid.Columns[ColumnIndex].Name = NewRole;
            Grid.Columns[ColumnIndex].HeaderText = NewRole;
        }
        /// <summary>
        /// Wired to the grid's CellDoubleClick: double-clicking a role cell in row 0 renames that
        /// role; other cells, and roles with a fixed RoleNC name, do nothing.
        /// </summary>
        private void btnJyogai4_Click(object sender, EventArgs e) {
            string headerText="";

            int ColumnIndex = Grid.CurrentCell.ColumnIndex;

            if (Grid.CurrentCell.RowIndex == 0 && ColumnIndex != 0) {
                headerText = Grid.Columns[ColumnIndex].HeaderText.Replace(Environment.NewLine, "");
                if (AppGlobals.RoleNC.ContainsValue(headerText)) {
                    return;
                }
            } else {
                return;
            }

            ChangeRoleName(headerText);
        }

        /// <summary>
        /// 操作用 DragDropイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewDirectory_ItemDrag(object sender, ItemDragEventArgs e) {
            try {
                TreeView tvDir = (TreeView)sender;
                tvDir.SelectedNode = (TreeNode)e.Item;
                // The two roots and the direct children of the option root cannot be dragged.
                if ((tvDir.SelectedNode != null &&
                    (FuncItem)tvDir.SelectedNode.Tag == AppStartup.FileLib.fcRoot) ||
                    (tvDir.SelectedNode != null &&     
                    (FuncItem)tvDir.SelectedNode.Tag == AppStartup.FileLib.fcOptRoot) ||
                    (tvDir.SelectedNode.Parent != null &&
                    (FuncItem)tvDir.SelectedNode.Parent.Tag == AppStartup.FileLib.fcOptRoot)) {
                    
                    return;
                }
                tvDir.Focus();

                // DoDragDrop returns only when the drag ends. If the drop was accepted, DragDrop
                // has already added a clone under the target and committed. When the final effect
                // includes Move, the original node is removed, the grid redrawn and Chk_FuncEdit
                // set.
                if ((tvDir.DoDragDrop(e.Item, DragDropEffects.All) & DragDropEffects.Move) == DragDropEffects.Move) {
                    tvDir.Nodes.Remove((TreeNode)e.Item);
                    DispFunc(tvDir.SelectedNode);
                    Chk_FuncEdit = true;
                }
                // The row of the selected node is made current after the drag ends.
                for (int i = 0; i < Grid.RowCount; i++) {
                    if ((FuncItem)tvDir.SelectedNode.Tag == (FuncItem)Grid.Rows[i].Tag) {

                        Grid.CurrentCell = Grid.Rows[i].Cells[0];
                        Grid.Rows[i].Selected = true;
                    }
                }
            } catch (Exception ex) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29278), ex, 0);
            }

        }


        private void TreeViewDirectory_DragOver(object sender, DragEventArgs e) {
            try {
                if (e.Data.GetDataPresent(typeof(TreeNode))) {
                    // KeyState bit 8 is the Ctrl key, so a Ctrl-drag that offers copy is refused;
                    // otherwise a move is allowed if offered.
                    if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy) {
                        e.Effect = DragDropEffects.None;
                    } else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) {
                        e.Effect = DragDropEffects.Move;
                    } else {
                        e.Effect = DragDropEffects.None;
                    }
                } else {
                    e.Effect = DragDropEffects.None;
                }

                if (e.Effect != DragDropEffects.None) {
                    MacroTreeView tvDir = (MacroTreeView)sender;

                    TreeNode tnTarget = tvDir.FindNodeAt(e.X, e.Y);
                    TreeNode tnSource = (TreeNode)e.Data.GetData(typeof(TreeNode));
                    if (tnTarget == null || tnSource == null) {
                        e.Effect = DragDropEffects.None;
                    } else {
                        FuncItem Dt = (FuncItem)tnTarget.Tag;
                        FuncItem Ds = (FuncItem)tnSource.Tag;
                        // A move is accepted only onto a first-level node listed in
                        // GyoumuFuncList, from a second-level menu item that is not already its
                        // child, and never onto the node itself or one of its descendants.
                        if ((tnTarget != null) &&
                                    (tnTarget != tnSource) &&
                                    (!TreeViewDirectory_IsChildNode(tnSource, tnTarget)) &&
                                    tnTarget.Level == 1 && tnSource.Level == 2 &&
                                    Dt != null &&
                                    Ds != null &&
                                    Ds.IsMenuItem &&
                                    Ds.ParentFunc != Dt && AppStartup.FileLib.GyoumuFuncList.Contains(Dt)) {
                            // Selecting the hovered target raises AfterSelect, so passing over a
                            // new target commits pending edits and redraws the grid.
                            if (tnTarget.IsSelected == false) {
                                tvDir.SelectedNode = tnTarget;

                            }

                        } else {
                            e.Effect = DragDropEffects.None;
                        }

                    }
                }
            } catch (Exception emsg) {
                AppStartup.Err.Show("", emsg, 0);
            }

        }


        private void TreeViewDirectory_DragDrop(object sender, DragEventArgs e) {
            try {
                if (e.Data.GetDataPresent(typeof(TreeNode))) {
                    MacroTreeView tvDir = (MacroTreeView)sender;
                    TreeNode tnSource = (TreeNode)e.Data.GetData(typeof(TreeNode));

                    TreeNode tnTarget = tvDir.FindNodeAt(e.X, e.Y);

                    if ((tnTarget != null) &&
                        (tnTarget != tnSource) &&
                        (!TreeViewDirectory_IsChildNode(tnSource, tnTarget))) {
                        // Drops on the option root or its direct children are refused here as
                        // well.
                        if (tnTarget!=null && (FuncItem)tnTarget.Tag == AppStartup.FileLib.fcOptRoot || (tnTarget.Parent != null && (FuncItem)tnTarget.Parent.Tag == AppStartup.FileLib.fcOptRoot)) {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                        // A clone with its child nodes is added under the target; the original is
                        // removed later in ItemDrag when the drag reports a move.
                        TreeNode itm = (TreeNode)tnSource.Clone();
                        tnTarget.Nodes.Add(itm);
                        Chk_Index = true;
                        tnTarget.Expand();
                        Chk_Index = false;
                        // Selecting the clone raises AfterSelect before Chk_OrderChanged is set,
                        // so that commit does not yet write the new order; the Kakutei call below
                        // does.
                        tvDir.SelectedNode = itm;
                        Chk_OrderChanged = true;
                        ((FuncItem)tnSource.Tag).ParentFunc = (FuncItem)tnTarget.Tag;

                        Kakutei();
                    } else {
                        e.Effect = DragDropEffects.None;
                    }

                } else {
                    e.Effect = DragDropEffects.None;
                }
            } catch (Exception emsg) {
                AppStartup.Err.Show("", emsg, 0);
            }

        }

        /// <summary>
        /// True when tnParent is any ancestor of tnNode, found by walking up the Parent chain. For
        /// root → A → B, (A, B) is true and (B, A) is false.
        /// </summary>
        private static bool TreeViewDirectory_IsChildNode(TreeNode tnParent, TreeNode tnNode) {
            if (tnNode.Parent == tnParent) {

                return true;

            } else if (tnNode.Parent != null) {

                return TreeViewDirectory_IsChildNode(tnParent, tnNode.Parent);

            }
            return false;
        }

        private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            try {

                // Each edit session resets hokanStr and attaches the key and text handlers.
                // CellEndEdit detaches them, because DataGridView reuses the same editing control
                // and the handlers would otherwise pile up.
                hokanStr = null;

                cc = ((DataGridView)sender).CurrentCellAddress.X;
                EdtiControl = (DataGridViewTextBoxEditingControl)e.Control;
                EdtiControl.KeyPress += EdtiControl_KeyPress;
                EdtiControl.TextChanged += EdtiControl_TextChanged;
                // Starting to edit any cell marks the grid as changed.
                Chk_FuncEdit = true;
            } catch (Exception Ex) {
                AppStartup.Err.Show("", Ex, 0);
            }
        }

        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            try {
                if (EdtiControl != null) {
                    EdtiControl.KeyPress -= EdtiControl_KeyPress;
                    EdtiControl.TextChanged -= EdtiControl_TextChanged;
                    EdtiControl = null;
                    hokanStr = null;
                }
            } catch (Exception ex) {
                AppStartup.Err.Show("", ex, 0);
            }

        }

        private void Grid_CellEnter(object sender, DataGridViewCellEventArgs e) {
            currentColumn = e.ColumnIndex;
            currentRow = e.RowIndex;
            // The column, row and value at entry are kept for the key filter and for the
            // one-letter replacement in TextChanged.
            enteredValue = AppStartup.Ui.ConvS(Grid[e.ColumnIndex, e.RowIndex].Value, false);
        }

        private void EdtiControl_KeyPress(object sender, KeyPressEventArgs e) {
            try {
                string pattern;
                // Allowed keys are n, r and w in either case, plus control characters such as
                // backspace; everything else is swallowed by setting Handled.
                if (this.currentColumn >= Grid.ColumnCount - 2) {
                    pattern = "[rwnNRW]";
                } else {
                    pattern = @"[nrwNRW\x08]";
                }
                if (char.IsControl(e.KeyChar) || System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), pattern)) {
                    // In the last role column, typing W on a function whose option licence is not
                    // OK is refused with a message, unless the cell already held W on entry.
                    if (currentColumn == Grid.ColumnCount - 2 && e.KeyChar.In('W', 'w') && enteredValue.NotIn('W', 'w') && ((FuncItem)Grid.Rows[currentRow].Tag).IsOptLicenseOK == false) {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46371));
                        e.Handled = true;
                        return;
                    }


                    e.Handled = false;
                    return;
                } else {
                    e.Handled = true;
                    return;
                }
            } catch (Exception Err) {
                AppStartup.Err.Show("", Err, 0);
            }
        }

        private void EdtiControl_TextChanged(object sender, EventArgs e) {
            TextBox ctlTEdit = (TextBox)sender;
            // Cells hold one letter. When a second arrives, the old letter (hokanStr, or
            // enteredValue on the first keystroke) is removed, and setting Text raises this
            // handler again with one character. A cell holding R, after typing w, goes "Rw", then
            // "w", then "W" with hokanStr W.
            if (ctlTEdit.Text.Length > 1) {
                if (hokanStr == "" || hokanStr == null) {
                    hokanStr = enteredValue;
                }
                if (hokanStr != "" && hokanStr != null) {
                    ctlTEdit.Text = ctlTEdit.Text.Replace(hokanStr, "");
                }
                ctlTEdit.Select(1, 1);
                return;
            }

            // A single letter is upper-cased and remembered; anything else empties the cell.
            if (System.Text.RegularExpressions.Regex.IsMatch(ctlTEdit.Text, "[nrwNRW]")) {
                ctlTEdit.Text = ctlTEdit.Text == null || ctlTEdit.Text == "" ? null : ctlTEdit.Text.ToUpper();
                ctlTEdit.Select(1, 1);
                hokanStr = ctlTEdit.Text;
            } else {
                ctlTEdit.Text = null;
            }
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e) {
            try {
                AppGlobals.LastOpeTime = DateTime.Now;

                bool f = false;
                foreach (DataGridViewCell s in Grid.SelectedCells) {
                    if (s.ReadOnly == false) {
                        f = true;
                    }

                }
                // Delete and paste act only when at least one selected cell is editable; otherwise
                // the key is left alone here.
                if (f == false) {
                    return;
                }
                Chk_FuncEdit = true;

                DataGridView dv = (DataGridView)sender;
                int column = dv.CurrentCellAddress.X;
                int row = dv.CurrentCellAddress.Y;

                //キー入力が削除
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) {

                    // Delete and Backspace clear every editable selected cell that has text.
                    foreach (DataGridViewCell DGVC in Grid.SelectedCells) {
                        if (TextExtensions.isNotNull((string)DGVC.Value) == true && DGVC.ReadOnly == false) {
                            DGVC.Value = null;
                        }
                    }
                    //フォーカスが移ってしまうので。isReadOnlyがFalseの場合のみ上の編集は適用する
                    Grid.EndEdit();
                    Grid.Refresh();

                    //貼り付け処理
                } else if ((e.Modifiers & Keys.Control) == Keys.Control && (e.KeyCode == Keys.V)) {

                    //改行、タブ文字（区切り文字）を配列にする
                    string[] st = Clipboard.GetText().Replace("\r\n", "\n").
                                                Replace("\r", "\n").
                                                Split('\n');
                    //1行だけならデータ数同じかとチェック

                    if (st.GetLength(0) == 1) {
                        // A clipboard holding one character is checked through
                        // EdtiControl_KeyPress and written to every editable selected cell, or ""
                        // if refused. Case is kept here; ReadFuncList upper-cases cell text when
                        // it reads it back.
                        string[] stBangen = st[0].Split('\t');
                        if (stBangen.GetLength(0) == 1 && stBangen[0].Length == 1) {
                            string strBangen = "";
                            foreach (DataGridViewCell DGVC in Grid.SelectedCells) {
                                if (DGVC.ReadOnly == false) {
                                    KeyPressEventArgs Dr;
                                    // The first UTF-8 byte is used as the character; for an ASCII
                                    // letter such as R that byte is the letter itself.
                                    Dr = new KeyPressEventArgs((char)System.Text.Encoding.GetEncoding("UTF-8").GetBytes(stBangen[0].Substr(0, 1))[0]);
                                    Dr.Handled = false;
                                    EdtiControl_KeyPress(sender, Dr);
                                    if (Dr.Handled == false) {
                                        strBangen = stBangen[0].Substr(0, 1);
                                    } else {
                                        strBangen = "";
                                    }
                                    DGVC.Value = strBangen;
                                }
                            }
                            return;
                        }
                    }

                    //貼り付け処理
                    for (int i = 0; i <= st.GetLength(0) - 1; i++) {
                        // Larger pastes fill a block from the current cell: clipboard lines go
                        // down the rows, tab-separated items go right across the columns, and
                        // positions outside the grid are skipped.
                        string[] stbuf = st[i].Split('\t');
                        int ss = 0;
                        int sss = 0;
                        for (ss = 0; ss <= stbuf.GetLength(0) - 1; ss++) {
                            if ((column + sss) >= 0 && (column + sss) < dv.ColumnCount && (row + i) >= 0 && (row + i) < dv.RowCount) {
                                // A read-only target skips its clipboard item too, since ss and
                                // sss both advance; the next item goes to the next column.
                                if (dv[column + sss, row + i].ReadOnly == true) {
                                    sss++;
                                    continue;
                                }
                                string s = "";
                                // A one-character item is kept only if the key filter accepts it,
                                // an empty item clears the cell, and a longer item leaves the
                                // cell's current value.
                                if (stbuf[ss].Length == 1) {
                                    for (int j = 0; j <= stbuf[ss].Length - 1; j++) {
                                        cc = column + sss;
                                        KeyPressEventArgs k = new KeyPressEventArgs((char)System.Text.Encoding.GetEncoding("UTF-8").GetBytes(stbuf[ss].Substr(j, 1))[0]);
                                        k.Handled = false;
                                        EdtiControl_KeyPress(sender, k);
                                        if (k.Handled == false) {
                                            s += stbuf[ss].Substr(j,1);
                                        }
                                    }
                                } else if (stbuf[ss].ToString() == "") {
                                    s = "";
                                } else if (dv[column + sss, row + i].Value == null || dv[column + sss, row + i].Value.ToString() == "") {
                                    s = "";
                                } else {
                                    s = dv[column + sss, row + i].Value.ToString();
                                }

                                // AllowUserToAddRows is false on this grid, so the row count does
                                // not grow.
                                if (row + i == dv.RowCount - 1 && dv.AllowUserToAddRows) {
                                    dv.RowCount = dv.RowCount + 1;
                                }
                                // Pasted values are stored upper-cased.
                                dv[column + sss, row + i].Value = s.ToUpper();
                                sss++;
                            }
                        }


                    }
                }
            } catch (Exception emsg) {
                AppStartup.Err.Show("", emsg, 0);
            }
        }
        #endregion

        /// <summary>
        /// ツリーの展開・折りたたみ切替
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTreeSwitch(object sender, EventArgs e) {
            try {                
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;                
                ApplyTreeSwitch(sender);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            } catch (Exception emsg) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                AppStartup.Err.Show(MessageTranslator.TransMsg(29279), emsg, 0);
                Stp = false;
            }
        }
        private void ApplyTreeSwitch(object sender) {
            // Stp blocks AfterSelect while the tree is reshaped; pending edits are committed first
            // because the grid is rebuilt.
            Stp = true;
            TVFuncs.BeginUpdate();
            Grid.SuspendLayout();

            AppStartup.Ui.MsgFClear(Footer);

            Grid.EndEdit();
            this.Kakutei();

            // Checked expands every node; unchecked collapses everything and reopens only the
            // first root. Either way the first root is selected and shown in the grid.
            if (BtnTreeSwitch.Checked) {
                TVFuncs.ExpandAll();
            } else {
                TVFuncs.CollapseAll();
                TVFuncs.Nodes[0].Expand();
            }

            TVFuncs.SelectedNode = TVFuncs.Nodes[0];
            TVFuncs.Nodes[0].EnsureVisible();
            DispFunc(TVFuncs.SelectedNode);
            TVFuncs.EndUpdate();
            Grid.ResumeLayout();
            Stp = false;
        }

        /// <summary>
        /// Wired to both AfterCollapse and AfterExpand; it only clears the footer message.
        /// </summary>
        private void TreeViewService_AfterCollapse(object sender, TreeViewEventArgs e) {
            AppStartup.Ui.MsgFClear(Footer);
        }

        private void Grid_RowEnter(object sender, DataGridViewCellEventArgs e) {
            AppStartup.Ui.MsgFClear(Footer);
        }

        /// <summary>
        /// 戻るボタンを押下した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTitle_Click(object sender, EventArgs e) {

            // Closing goes through T2_FormClosing, which offers to commit pending changes.
            Close();
        }

        #region 検索欄の処理

        /// <summary>
        /// 検索欄のクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchFunc(Object sender, EventArgs e) {
            try {
                // The trimmed search text is split into words and matched against function texts.
                this.SearchFunc(EdtSearch._StrVal.Trim());
            } catch (Exception ex) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29309), ex, 0);
                
            }
        }

        /// <summary>
        /// 検索入力欄のキー入力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EdType_KeyDown(object sender, KeyEventArgs e) {
            // Enter in the search box runs the same search as clicking it.
            if (e.KeyCode == Keys.Return) {
                SearchFunc(sender, e);
            }
        }
        #endregion

        #region 検索の処理

        /// <summary>
        /// 検索欄の入力を検索語に分ける
        /// </summary>
        /// <param name="Str">入力文字列</param>
        public void SetKensakuList(string Str) {

            // Half-width and full-width spaces become commas, and CutStr takes one piece off the
            // front per pass until the string is empty.
            this.searchWords.Clear();
            Str = Str.Replace(" ", ",");
            Str = Str.Replace("　", ",");
            while (TextExtensions.isNotNull(Str)) {

                this.searchWords.Add(AppStartup.Ui.CutStr(ref Str));
            }
        }
        /// <summary>
        /// 文字が含まれるかを見る
        /// </summary>
        /// <param name="funcstr">対象文字列</param>
        /// <returns></returns>
        public bool Found(string funcstr) {
            // Every word must occur, ignoring case, and with no words everything matches. "ord
            // ent" matches "Order Entry" but not "Orders".
            if (searchWords.Count == 0) {
                return true;
            }
            bool found= true;
            foreach (string str in searchWords) {
                found &= funcstr.ToUpper().Contains(str.ToUpper());
            }
            return found;
        }
        /// <summary>
        /// 検索欄より、機能ツリーを検索
        /// </summary>
        private void SearchFunc(string Str) {
            // An empty search only shows a message.
            if (TextExtensions.isNull(Str)) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(29307));
                return;
            }
            // Expanding everything first lets GetTreeSourceData, which descends only into expanded
            // nodes, return every node; the tree is then collapsed so that only matches open.
            TVFuncs.ExpandAll();
            List<TreeNode> tnc = new List<TreeNode>();
            tnc = GetTreeSourceData(TVFuncs.Nodes);
            TVFuncs.CollapseAll();
            this.SetKensakuList(Str);

            bool myjt = false;
            // Each matching node is selected and expanded in turn, so the last match stays
            // selected. Stp is false here, so each selection raises AfterSelect, which commits and
            // redraws the grid.
            foreach (TreeNode TN in tnc) {
                if (TN.isNull()) {
                    continue;
                }
                if (TN.Tag is FuncItem) {
                    FuncItem Df = (FuncItem)TN.Tag;
                    if (this.Found(Df.Text)) {

                        TVFuncs.SelectedNode = TN;
                        TN.Expand();
                        TVFuncs.Select();
                        myjt = true;
                        continue;
                    }
                }
            }

            // With no match, the first root is reopened and a not-found message shown.
            if (myjt == false) {
                TVFuncs.Nodes[0].Expand();
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(32397));
            }
        }

        #endregion

        /// <summary>
        /// 位置重視のコントローラをリサイズする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalcForJobbleTop(Object sender, EventArgs e) {
            // Runs when the left panel resizes: each control is sized to the splitter distance
            // less its left offset on both sides, and the search box 5 pixels less. With distance
            // 210 and a button at Left 18, the button becomes 174 wide.
            if (EdtSearch.Visible) {                    // 検索欄
                EdtSearch.Width = splitContainer1.SplitterDistance - EdtSearch.Left * 2 - 5;
            }

            if (pnlFMHeader.Visible) {           // 権限の凡例
                pnlFMHeader.Width = splitContainer1.SplitterDistance - pnlFMHeader.Left * 2;
            }

            if (BtnRoleDel.Visible) {
                BtnRoleDel.Width = splitContainer1.SplitterDistance - BtnRoleDel.Left * 2;
            }

            if (BtnRoleNew.Visible) {
                BtnRoleNew.Width = splitContainer1.SplitterDistance - BtnRoleNew.Left * 2;
            }

            if (BtnRoleMod.Visible) {
                BtnRoleMod.Width = splitContainer1.SplitterDistance - BtnRoleMod.Left * 2;
            }
        }
        #endregion
    }
}
