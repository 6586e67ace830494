/*
 * Provides a form with two working areas. On the main tab, a table or view picked in CBoxTestTbl
 * loads into MainDh's editable grid, or a statement typed into MainDh.MemoSQL runs, and named
 * statements can be stored and reloaded per user. On tabpEditor, rtBox opens, saves, searches and
 * prints a plain text file, and BitBtnTeigi_Click writes a tab-separated listing of every table
 * definition and opens it there. Each_Load wires the layout and handlers, and Each_Shown fills the
 * table list. Search state is shared through ksKekkaLst, ksKekkaCnt and ksFindLen, and the search
 * panel's Do button text selects whether a click collects hits or steps between them.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
    public class TableViewForm : DataEntryForm
    {
        /// <summary>
        /// The FrmCnt layout flags are all set before InitializeComponent runs. FrmLib and the base
        /// Lib are then pointed at the same DefaultComponent6 instance, so either name reaches the
        /// same library object.
        /// </summary>
        public TableViewForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.NeedCaleOpen = false;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
            FrmLib = new DefaultComponent6();
            Lib = FrmLib;
            BtnRenkei.Visible = false;
        }

        #region クラス内共通変数定義 ///////////////////////////////////////////////////////////////

        /// <summary>
        /// Hides the base FrmLib with the concrete DefaultComponent6 type. The constructor assigns
        /// it, and the same object is also stored in Lib.
        /// </summary>
        public new DefaultComponent6 FrmLib;
        public static TableViewForm Frm;
        public static Type FormType = typeof(TableViewForm);
        public static int OldCount = 0;

        /// <summary>
        /// Static flag initialised to false. Nothing in this form reads or changes it.
        /// </summary>
        public static bool ssCanWriteTblEditor = false;		//テーブル定義追加／修正／削除可／不可フラグ

        /// <summary>
        /// Index into EditorFont.DropDownItems of the checked font item. Items are ordered
        /// MsFontItem, MsPFontItem, DataFont, SystemFont, so the default of 2 means DataFont.
        /// </summary>
        public static int ssEditorFontNum = 2;
        public static AlneNix.SectionTable dSectData = null;

        #region <拡張編集>用変数
        RichTextBoxStreamType nRTBoxEncoding = RichTextBoxStreamType.PlainText;
        /// <summary>
        /// Connection schema name with a trailing dot added in Each_Shown, for example "APP"
        /// becomes "APP.". It is used to strip the schema from listed names and to put it back
        /// before a table is queried.
        /// </summary>
        string kCnctSchema = "";
        //
        #region <<ユーザー生成部 検索[CriSearchStr]>>
        public const int OldPOrderCol = 0;      //検索時の旧仕切り
        public const int OldEdaCol = 1;         //検索時の旧枝番
        public const int NewPOrderCol = 2;      //検索時の新仕切り
        public const int NewEdaCol = 3;         //検索時の新枝番
        public const int ResultCol = 4;         //検索結果
        public const int FixedRow = 0;          //検索グリッドの見出し行数
        //
        public static bool KensakuTop = false;                        //'検索開始カーソル
        public static bool KensakuMode = false;

        //==========================================================================================
        RichTextBoxFinds CriSearchStr;         //'検索時の大小文字区別
        //
        #endregion <<ユーザー生成部 検索>>
        //
        #region <<ユーザー生成部 検索(フレーム)　REPLACE>>
        int ksFindLen;
        /// <summary>
        /// Index of the current hit in ksKekkaLst. A value of -1 (forward) or ksKekkaLst.Count
        /// (backward) means the end was passed, and the next step wraps around.
        /// </summary>
        int ksKekkaCnt;
        /// <summary>
        /// True only while Shift+F3 is being handled, which makes BtnKensaku_Click step backwards
        /// through the hits.
        /// </summary>
        bool mKensaku戻る;
        /// <summary>
        /// Maps hit ordinal 0, 1, 2… to the character position of each match. Because the keys run
        /// consecutively from 0, ksKekkaLst[i] gives the i-th hit.
        /// </summary>
        SortedList<int, int> ksKekkaLst = new SortedList<int, int>();
        #endregion <<ユーザー生成部 検索(FIND　REPLACE>>
        public static bool BtnSanshouClickBl = false;
        #endregion <拡張編集>

        public static string rtBoxKensakuStr = "";

        /// <summary>
        /// Character index where the next printed page starts. It is reset in BeginPrint and
        /// advanced in PrintPage.
        /// </summary>
        int printPosition;      //印刷済み文字位置
        /// <summary>
        /// Set while BtnOpenTbl01Click writes the resolved name back into CBoxTestTbl, so
        /// CBoxTestTbl_SelectedIndexChanged does not reload the table a second time.
        /// </summary>
        bool mCboChanging;      //テーブル名コンボ変更中

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.TabPage tabpEditor;
        public SingleButtonToolBar BarTextEditor;
        public MacroButton BtnOpen;
        public MacroButton BtnSave;
        public MacroButton BtnKensaku;
        public MacroButton BtnPrint;
        public MacroButton BtnTeigi;
        public StatefulToolStrip BarTableTest;
        public TToolStripComboBox CBoxTestTbl;
        public MacroButton BtnOpenTbl;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        public MacroButton BtnRead;
        public TToolStripComboBox CBoxSQLBun;
        public MacroButton BtnWrite;
        public MacroMenuItem EditorFont;
        public MacroMenuItem MsFontItem;
        public MacroMenuItem MsPFontItem;
        public MacroMenuItem DataFont;
        public MacroMenuItem SystemFont;
        public TToolStripComboBox CBoxFileName;
        public MacroButton BtnSanshou;
        public System.Windows.Forms.Panel pnlTestTbl;
        public TTextBox tBoxTxt;
        public System.Windows.Forms.Splitter SplitterSQL;
        public MacroButton BtnDoSQL;
        public MacroButton BtnSQLClear;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        public System.Windows.Forms.OpenFileDialog FileDlg;
        public System.Drawing.Printing.PrintDocument rtBoxPDocument;
        public System.Windows.Forms.PrintDialog rtBoxPDialog;
        public System.Windows.Forms.PrintPreviewDialog rtBoxPreviewDialog;
        public PrintableRichTextBox rtBox;
        private TransactionPanel DPnlKensaku;
        private System.Windows.Forms.Label label1;
        private BindingCheckBox cBxKensakuOomojiKomoji;
        private BindingCheckBox cBxKensakuAllItti;
        private TTextBox tBxKensakuStr;

        #endregion //////////////////////////////////////////////////////////////////////////////////


        #region 【FormLoad(共通処理以外)】―――‐--------------**************************************

        /// <summary>
        /// FormLoad　フォーム初期化
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Errors during setup are reported through Err.Show and are not rethrown, so the form
            // still opens with whatever part of the setup finished.
            try
            {
                //FormLoad　フォーム
                PnlBaseMain.Panel1.Visible = true;

                // Nesting order: pnlTestTbl fills the main panel, MemoSQL fills pnlTestTbl beside
                // the right-docked splitter and tBoxTxt, and rtBox fills the editor tab.
                SharedState.Vocabulary.SetFill(pnlTestTbl, PnlBaseMain.Panel1);
                SharedState.Vocabulary.SetFill(MainDh.MemoSQL, pnlTestTbl);
                MainDh.MemoSQL.Visible = true;//検索用のDataGrirdViewメモＳＱＬ非表示時

                SharedState.Vocabulary.SetFill(rtBox, tabpEditor);
                //
                BarGazou.Visible = false;
                tBoxTxt.Visible = false;
                SplitterSQL.Visible = false;
                MenuLog.Visible = false;                 //LOGViewはOff
                //
                MainDh.BarUser.Visible = false;          //検索用のDataGrirdViewメモＳＱＬ非表示　メモＳＱＬ用ユーザＩＤ表示
                BarBaseSeparator1.Visible = false;        //検索用のDataGrirdViewメモＳＱＬ非表示　１Ｓｐｌｉｔ
                // rtBox shares the base MenuMain as its context menu. The font submenu is added to
                // it and the SQL menu is removed, and the export items are disabled below.
                rtBox.ContextMenuStrip = MenuMain;
                MenuMain.Items.AddRange(new ToolStripItem[] { EditorFont });
                MenuMain.Items.Remove(MenuSQL);
                MenuExcel.Enabled = false;      //MS明朝Excel出力非表示
                MenuDirectPrint.Enabled = false;//ダイレクト印刷非表示
                MenuCSV.Enabled = false;        //MS明朝CSV出力非表示
                MenuXML.Enabled = false;        //MS明朝XML出力非表示
                //
                MsFontItem.Visible = AlneNix.AppGlobals.isJapanese;    //MS明朝（表示 true false）　true⇒表示
                MsPFontItem.Visible = AlneNix.AppGlobals.isJapanese;   //MSP明朝（表示 true false）　true⇒表示
                //
                ssEditorFontNum = AlneNix.AppStartup.Network.EditorFontNum;
                // The stored font index is clamped to the items that exist. With four items, a
                // saved value of 5 exceeds 3 and falls back to 2 (DataFont).
                if (ssEditorFontNum > EditorFont.DropDownItems.Count - 1)
                {
                    ssEditorFontNum = 2;
                }
                //
                DataFont.Click += DataFont_Click;
                SystemFont.Click += DataFont_Click;
                MsFontItem.Click += DataFont_Click;
                MsPFontItem.Click += DataFont_Click;
                DataFont_Click(EditorFont.DropDownItems[ssEditorFontNum], null);
                //
                DataFont.Text = AlneNix.MessageTranslator.TransMsg(24476) + " (" + AlneNix.AppStartup.Network.FontNameData + ")";
                SystemFont.Text = AlneNix.MessageTranslator.TransMsg(24477) + " (" + AlneNix.AppGlobals.FontNameSys + ")";

                BarTextEditor.BtnV.Image = BRABERIO.Properties.Resources.Folder;
                //
                SharedState.Vocabulary.SortToolBar(this, PnlHeader);
                //
                rtBoxPDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.rtBoxPDocument_BeginPrint);
                rtBoxPDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.rtBoxPDocument_PrintPage);
                CBoxTestTbl.Text = "";
                // The navigator's copy button is removed for this form.
                MainDh.Navigator.Items.Remove(MainDh.nvCopy);
                // The search panel's Do button runs BtnKensaku_Click, and its Cancel button hides
                // the panel.
                DPnlKensaku.BtnDo.Click += new EventHandler(BtnKensaku_Click);
                DPnlKensaku.BtnCancel.Click += new EventHandler(Cancel_Click);
            }
            catch (Exception ex)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30335), ex);
            }
        } // FormLoad　フォーム終わり

        /// <summary>
        /// FormShown
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            //テーブル一覧取得
            if (!CaleOpened) return;
            // The list is rebuilt from scratch: first the created base tables of the listed kinds
            // that are not in MngeTbl, sorted, then the created views, sorted separately and
            // appended after them.
            CBoxTestTbl.Items.Clear();
            List<string> lst = new List<string>();
            kCnctSchema = SqlHelper.Info.SchemaName;
            // A dot is appended so the Replace below removes "APP." from "APP.CUSTOMER", leaving
            // "CUSTOMER".
            if (AlneNix.TextExtensions.isNotNull(kCnctSchema) && !kCnctSchema.EndsWith(".")) kCnctSchema += ".";
            foreach (AlneNix.TxTable wkTable in AlneNix.AppStartup.Teigi.Tables)
            {
                if (wkTable.TableType == AlneNix.TTableType.Table &&
                    AlneNix.TextExtensions.In(wkTable.TableKind, AlneNix.TTableKind.Master, AlneNix.TTableKind.Kanri,
                                                     AlneNix.TTableKind.Transaction, AlneNix.TTableKind.HaisMst,
                                                     AlneNix.TTableKind.HaisTran, AlneNix.TTableKind.SrvcMst,
                                                     AlneNix.TTableKind.SrvcTran, AlneNix.TTableKind.Shuukei, AlneNix.TTableKind.System) &&
                    wkTable.IsCreated &&
                    AlneNix.TextExtensions.NotIn(wkTable.SchemaTable, AlneNix.AppStartup.MngeTbl))
                {
                    lst.Add(AlneNix.TextExtensions.isNotNull(kCnctSchema) ? wkTable.SchemaTable.Replace(kCnctSchema, "") : wkTable.SchemaTable);
                }
            }
            lst.Sort();
            CBoxTestTbl.Items.AddRange(lst.ToArray());
            // Views are stripped using SqlHelper.Info.Schema, whereas tables above use
            // SqlHelper.Info.SchemaName held in kCnctSchema.
            string cs = SqlHelper.Info.Schema;
            if (AlneNix.TextExtensions.isNotNull(cs) && !cs.EndsWith(".")) cs += ".";
            lst.Clear();
            foreach (AlneNix.TxTable wkTable in AlneNix.AppStartup.Teigi.Tables)
            {
                if (wkTable.TableType == AlneNix.TTableType.View && wkTable.IsCreated)
                {
                    lst.Add(AlneNix.TextExtensions.isNotNull(cs) ? wkTable.SchemaTable.Replace(cs, "") : wkTable.SchemaTable);
                }
            }
            lst.Sort();
            CBoxTestTbl.Items.AddRange(lst.ToArray());
            // A blank first entry is added to a non-empty saved-statement list and the text is
            // cleared, so no stored statement is preselected.
            if (CBoxSQLBun.Items.Count > 0) { CBoxSQLBun.Items.Insert(0, ""); CBoxSQLBun.Text = ""; }
        }
        #endregion

        #region 【FormClose×】−−−−−−−−------------********************************************************
        /// <summary>
        /// 「FormCloseボタン」に対応する処理
        /// </summary>
        void rtBoxPDocument_BeginPrint(object sender, FormClosingEventArgs e)
        {

            KakuninMSG();

            // '-------------------------------
            rtBox.Clear();
            // '-------------------------------
        }	//　FormCloseボタン終わり

        #endregion

        #region 【FormChildState】−−−−−−−−−-------------``````````````````````````````````````````````````
        /// <summary>
        /// 各フォーム個別　ＦｒｍＣｌｓ発生時処理
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode)
        {
            //元画面のLockが検索に干渉するのを防ぐ
            SqlHelper.SetNoLockCheck();//('LockCheckを行わない
            // Lock checking is switched off only around the base call. Clearing UnderLockWith
            // afterwards stops the lock clause from carrying into later queries.
            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
            SqlHelper.UnderLockWith = "";
        }	//　各フォーム個別　ＦｒｍＣｌｓ発生時処理終わり

        #endregion

        #region 【OnKeyDw】−−−−−----------******************************************************************
        /// <summary>
        /// 各フォーム個別　OnKeyDw時処理
        /// </summary>
        public override void TX00_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Alt+X or F5 runs the statement from any tab. The editor shortcuts below apply only
            // while tabpEditor is selected.
            if ((e.Alt && e.KeyCode == System.Windows.Forms.Keys.X) || e.KeyCode == System.Windows.Forms.Keys.F5)
            {
                SharedState.Vocabulary.Click(BtnDoSQL);
                return;
            }
            if (TabCntMain.SelectedTab == tabpEditor && e.Control && e.KeyCode == System.Windows.Forms.Keys.F)
            {
                BtnEditorFind_Click(null, null);
                return;
            }
            // Shift+F3 must be tested before plain F3, because the F3 branch does not check Shift
            // and would otherwise catch it. The flag is raised only for this one call, so
            // BtnKensaku_Click steps backwards.
            if (TabCntMain.SelectedTab == tabpEditor && e.Shift && e.KeyCode == System.Windows.Forms.Keys.F3)
            {
                mKensaku戻る = true;
                BtnKensaku_Click(null, null);
                mKensaku戻る = false;
                return;
            }
            if (TabCntMain.SelectedTab == tabpEditor && e.KeyCode == System.Windows.Forms.Keys.F3)
            {
                BtnKensaku_Click(null, null);
                return;
            }
            base.TX00_KeyDown(sender, e);
        } //　各フォーム個別　OnKeyDw時処理終わり
        #endregion

        #region 【TabCntMain】−−−−−----------***************************************************************
        /// <summary>
        /// TabContrl　選択時に於ける個別処理
        /// </summary>
        public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The base handler runs first. On the main tab the SQL and editor-font menus are then
            // disabled, and the toolbar is re-sorted on every tab change.
            base.On_TabCntMain_SelectedIndexChanged(sender, e);
            if (TabCntMain.SelectedTab == TabMain)
            {
                MenuSQL.Enabled = false;
                EditorFont.Enabled = false;
            }
            SharedState.Vocabulary.SortToolBar(this, PnlHeader);
        }	// TabContrl　選択時に於ける個別処理終わり
        #endregion

        // -----------------------------【RtBoxタブ処理】-------------------
        #region 【メッセージ】−−−−−--------******************************************************************
        public void KakuninMSG()
        {
            // Saves only when a file name is set, the text was changed since the last load or
            // save, and the user confirms the prompt. The file is always written as plain text.
            if (AlneNix.TextExtensions.isNotNull(CBoxFileName.Text) && rtBox.Modified && AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(1157) + CBoxFileName.Text))
            {
                nRTBoxEncoding = RichTextBoxStreamType.PlainText;
                rtBox.SaveFile(CBoxFileName.Text, nRTBoxEncoding);
                rtBox.Modified = false;
            }
        }	//終わり
        #endregion

        #region ■ｔｘ起動■−−−−−--------**************************************************************************

        /// <summary>
        /// 省略テーブル名の補填を行う
        /// </summary>
        private string KanaTblName(string tbl)
        {
            // A name that already contains a dot is returned as given. Otherwise the first table
            // in Teigi.Tables for which Pos of the upper-cased name in the upper-cased SchemaTable
            // is not negative supplies the name, with the connection schema removed. If no table
            // matches, the input comes back unchanged.
            string tbl2 = tbl;
            if (!tbl.Contains("."))
            {
                foreach (AlneNix.TxTable wkTable in AlneNix.AppStartup.Teigi.Tables)
                {
                    if (AlneNix.TextExtensions.Pos(wkTable.SchemaTable.ToUpper(), tbl.ToUpper(), false) >= 0)
                    {
                        tbl2 = AlneNix.TextExtensions.isNotNull(kCnctSchema) ? wkTable.SchemaTable.Replace(kCnctSchema, "") : wkTable.SchemaTable;
                        break;
                    }
                }
            }
            return tbl2;
        }

        /// <summary>
        /// テストテーブル選択
        /// </summary>
        void BtnOpenTbl01Click(object sender, EventArgs e)
        {
            // An empty combo shows a message and loads nothing.
            if (AlneNix.TextExtensions.isNull(CBoxTestTbl.Text))
            {
                AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(1330));
                return;
            }
            try
            {
                MainDh.SearchStrip.BtnV.Enabled = true;
                MainDh.BtnAll.Enabled = true;
                BtnRedisplay.Enabled = true;
                // Search and redisplay controls are turned back on, undoing the state
                // BtnDoSQL_Click leaves after a free-form query.
                MentBtnsChecked(MainDh.BtnAll, true, false);
                tBoxTxt.DataBindings.Clear();
                MainDh.Database.tName = KanaTblName(CBoxTestTbl.Text);
                // The guard is raised while writing the resolved name back into the combo. If that
                // write raises SelectedIndexChanged, the handler consumes the flag instead of
                // opening the table again.
                mCboChanging = true;
                CBoxTestTbl.Text = MainDh.Database.tName;
                mCboChanging = false;
                string sTempName = AlneNix.AppStartup.Ui.DropOwnerName(MainDh.Database.tName);
                // When GetAllDataType finds a data class for the owner-less name, the old editor
                // is freed and fresh instances are created for both Database and AddDb. ActiveData
                // and MainData are re-pointed at the new Database.
                Type dkt = AlneNix.AppStartup.Ui.GetAllDataType(sTempName);
                if (dkt != null)
                {
                    MainDh.Database.Free();
                    MainDh.Database = (AlneNix.DataRowEditor)Activator.CreateInstance(dkt);
                    ActiveData = MainDh.Database;
                    MainData = MainDh.Database;
                    MainDh.AddDb = (AlneNix.DataRowEditor)Activator.CreateInstance(dkt);
                    MainDh.SelectStrMain = "*";
                }

                // The name is reset to the combo text because creating a new editor above replaces
                // the earlier tName.
                MainDh.Database.tName = CBoxTestTbl.Text;
                //Schemaが入っていないテーブルについてはSchema管理されているので自動補完する
                if (SqlHelper.DBType == AlneNix.TDBType.OracleType && !MainDh.Database.tName.Contains(kCnctSchema) &&
                    AlneNix.TextExtensions.In(AlneNix.AppStartup.Teigi.GetTable(MainDh.Database.tName).TableType, AlneNix.TTableType.Table, AlneNix.TTableType.TempTable))
                {
                    // On Oracle, a table or temp table gets the connection schema prepended, so
                    // "CUSTOMER" with schema "APP." becomes "APP.CUSTOMER". When kCnctSchema is
                    // empty, Contains("") is true and nothing is added.
                    MainDh.Database.tName = kCnctSchema + MainDh.Database.tName;
                }
                // The base query is "select * from" followed by the resolved name. The where,
                // order and alias parts are cleared below, so no filter from an earlier table
                // carries over.
                MainDh.SelectOrgStr = "select * ";
                MainDh.FromOrgStr = " from " + MainDh.Database.tName;

                MainDh.LstMainTblField.Clear();

                if (AlneNix.TextExtensions.isNotNull(MainDh.Database.tName))
                {
                    MainDh.LstMainTblField = AlneNix.AppStartup.Teigi.GetTable(MainDh.Database.tName).GetFieldNameList;
                }
                if (TabCntMain.SelectedTab != TabMain)
                {
                    TabCntMain.SelectedTab = TabMain;
                }
                MainDh.WhereOrgStr = "";
                MainDh.OrderByOrgStr = "";
                MainDh.Betumei = "";
                // Both the data table columns and the grid columns are cleared, so GetSiboriData
                // rebuilds them for the new table's layout.
                MainDh.Database.Table.Columns.Clear();
                MainDh.Grid.Columns.Clear();
                MainDh.GetSiboriData(true, null);
                // Only the table named by ContTbl shows the side text box. It is bound to that
                // table's TEXTVAL column with OnPropertyChanged, so each keystroke is written to
                // the current row.
                bool db = MainDh.Database.tName == AlneNix.AppStartup.ContTbl;
                tBoxTxt.Visible = db;
                SplitterSQL.Visible = db;
                if (db)
                {
                    tBoxTxt.DataBindings.Add("Text", MainDh.bSrc, "TEXTVAL", true, DataSourceUpdateMode.OnPropertyChanged);
                }
                DataGridView dGrVu = MainDh.Grid;
                SharedState.Vocabulary.SetGridAlignment(dGrVu, true);
                // Tables opened this way are editable and get the read-write colour. Free-form
                // query results are made read-only in BtnDoSQL_Click.
                MainDh.Grid.ReadOnly = false;
                MainDh.Grid.DefaultCellStyle.BackColor = AlneNix.AppGlobals.NoFixReadWriteColor;
                // When the temporary-write menu is enabled but unchecked, adding, deleting and
                // conversion are all disabled. Otherwise they follow the grid's read-only state,
                // and conversion also needs read-write permission on fcHenkan.
                if (!MenuTempCanWrite.Enabled || MenuTempCanWrite.Checked)
                {
                    MainDh.nvAdd.Enabled = !MainDh.Grid.ReadOnly;
                    MainDh.nvDel.Enabled = !MainDh.Grid.ReadOnly;
                    MenuHenkan.Enabled = AlneNix.AppStartup.Sessions.MyKengenRW(AlneNix.AppStartup.FileLib.fcHenkan) && !MainDh.Grid.ReadOnly;
                }
                else
                {
                    MainDh.nvAdd.Enabled = false;
                    MainDh.nvDel.Enabled = false;
                    MenuHenkan.Enabled = false;
                }
            }
            catch (Exception eb)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30336) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30337), eb);
            }
        }
        void CBoxTestTbl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the table combo opens the typed name, the same as clicking the open button.
            if (e.KeyCode == Keys.Return) BtnOpenTbl01Click(sender, null);
        }

        void CBoxTestTbl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mCboChanging)
            {
                // The flag is consumed here, so only the one selection change raised by
                // BtnOpenTbl01Click is skipped.
                mCboChanging = !mCboChanging;
                return;
            }
            BtnOpenTbl01Click(sender, e);
        }
        #endregion

        /// <summary>
        /// エディタ内容の保存
        /// </summary>
        public void BitBtnSaveClick(object sender)
        {
            if (AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(1157) + CBoxFileName.Text))	//'上書きしませんか？
            {
                rtBox.SaveFile(ActiveDh.EditVal.Text);
                rtBox.Modified = false;
            }
        }

        #region SQL▼  文章を読み書き

        /// <summary>
        /// 文を呼ｖぶ
        /// </summary>
        private void BtnEditorRead_Click(object sender, EventArgs e)
        {
            if (TabCntMain.SelectedTab != TabMain)
            {
                TabCntMain.SelectedTab = TabMain;
            }
            // Loads the statement stored under the name in CBoxSQLBun into MemoSQL on the main
            // tab.
            MainDh.MemoSQL.Text = CommonLib.GetTxt("SQLBUN", CBoxSQLBun.Text, "", AlneNix.AppGlobals.AttribType.prv);
        }
        /// <summary>
        /// 文書き込み
        /// </summary>
        private void BtnEditorWrite_Click(object sender, EventArgs e)
        {
            // A statement is stored only under a non-empty name. It is saved for the current user
            // ID, the name is added to the pick list, and the stored text is echoed in a message.
            if (AlneNix.TextExtensions.isNull(CBoxSQLBun.Text)) return;
            if (TabCntMain.SelectedTab != TabMain)
            {
                TabCntMain.SelectedTab = TabMain;
            }
            string sql1 = MainDh.MemoSQL.Text;
            CommonLib.SetTxt(AlneNix.AppGlobals.MyUserID, "SQLBUN", CBoxSQLBun.Text, "", sql1, AlneNix.AppGlobals.AttribType.prv);
            SharedState.Vocabulary.MentPickList(CBoxSQLBun, true, 0);
            AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(30338) + "\r\n" + sql1);
        }

        void CBoxSQLBun_KeyDown(object sender, KeyEventArgs e)
        {
            if (TabCntMain.SelectedTab != TabMain)
            {
                TabCntMain.SelectedTab = TabMain;
            }
            // Enter loads the named statement, and Insert adds the typed name to the pick list.
            // Shift+Delete removes it from the list and, when MentPickList returns a non-empty
            // value, calls DelCnt for it under "TableVw"/"SQL".
            if (e.KeyCode == Keys.Return)
            {
                BtnEditorRead_Click(sender, null);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                //入力値で登録
                SharedState.Vocabulary.MentPickList(CBoxSQLBun, true, 0);
            }
            else if (e.KeyCode == Keys.Delete && e.Shift)
            {
                //入力値で削除
                string wk = SharedState.Vocabulary.MentPickList(CBoxSQLBun, false, 0);
                if (wk != "") CommonLib.DelCnt(AlneNix.AppGlobals.MyUserID, "TableVw", "SQL", wk, AlneNix.AppGlobals.AttribType.prv);
            }
        }

        /// <summary>
        /// Query▼
        /// </summary>
        private void BtnDoSQL_Click(object sender, EventArgs e)
        {
            try
            {
                // A free-form statement is refused while the batch panel is open with a
                // transaction in progress. If no transaction is open, the panel is closed first.
                if (BatchPanel.Visible)
                {
                    if (SqlHelper.InTrans())
                    {
                        AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(31152) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31153), System.Drawing.SystemIcons.Exclamation);
                        return;
                    }
                    BatchPanel.Switch();
                }
                if (MainDh.SearchStrip.BtnV.Checked) SharedState.Vocabulary.Click(MainDh.SearchStrip.BtnV);
                MainDh.SearchStrip.BtnV.Checked = false;
                MentBtnsChecked(MainDh.BtnAll, false, false);
                MainDh.SearchStrip.BtnV.Enabled = false;
                MainDh.BtnAll.Enabled = false;
                BtnRedisplay.Enabled = false;

                // Clearing the table name, base select/from and field list detaches the grid from
                // any table opened through BtnOpenTbl01Click, so the query result is not treated
                // as that table.
                MainDh.Database.tName = "";
                MainDh.SelectOrgStr = "";
                MainDh.FromOrgStr = "";
                MainDh.LstMainTblField.Clear();

                if (TabCntMain.SelectedTab != TabMain)
                {
                    TabCntMain.SelectedTab = TabMain;
                }

                // The statement kind is taken from the lower-cased value CutStr returns for the
                // trimmed text. Only insert, delete and update go through ExeSQL, and anything
                // else is loaded into the grid.
                string sql1 = MainDh.MemoSQL.Text;
                sql1 = sql1.TrimStart();
                sql1 = AlneNix.AppStartup.Ui.CutStr(" ", ref sql1).ToLower();
                if (sql1 == "insert" || sql1 == "delete" || sql1 == "update")
                {
                    SqlHelper.ExeSQL(MainDh.MemoSQL.Text);
                }
                else
                {
                    // The text-box binding and the old columns are dropped before GetData, so a
                    // result with different columns rebuilds the grid cleanly.
                    tBoxTxt.DataBindings.Clear();
                    MainDh.Database.Table.Columns.Clear();
                    MainDh.Grid.Columns.Clear();
                    MainDh.GetData();
                    tBoxTxt.Visible = false;
                    SplitterSQL.Visible = false;
                    DataGridView dGrVu = MainDh.Grid;
                    SharedState.Vocabulary.SetGridAlignment(dGrVu, true);
                    // Query results are shown read-only in the read-only colour. For insert,
                    // delete and update, the grid keeps its previous read-only state, and the
                    // buttons below follow it.
                    MainDh.Grid.ReadOnly = true;
                    MainDh.Grid.DefaultCellStyle.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                }
                if (!MenuTempCanWrite.Enabled || MenuTempCanWrite.Checked)
                {
                    MainDh.nvAdd.Enabled = !MainDh.Grid.ReadOnly;
                    MainDh.nvDel.Enabled = !MainDh.Grid.ReadOnly;
                    MenuHenkan.Enabled = AlneNix.AppStartup.Sessions.MyKengenRW(AlneNix.AppStartup.FileLib.fcHenkan) && !MainDh.Grid.ReadOnly;
                }
                else
                {
                    MainDh.nvAdd.Enabled = false;
                    MainDh.nvDel.Enabled = false;
                    MenuHenkan.Enabled = false;
                }


            }
            catch (Exception eb)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30339), eb);
            }
        }

        void BtnEditorClear_Click(object sender, EventArgs e)
        {
            MainDh.MemoSQL.Text = "";
        }
        #endregion SQL▲
        #region SQL▼  ファイルを開く

        /// <summary>
        /// 表示　・ファイルを開く処理
        /// </summary>
        public void BtnOpen01click(object sender, EventArgs e)//'ファイルを開く
        {
            try
            {
                // An empty file name does nothing. Otherwise the editor tab is shown, and the file
                // is loaded as plain text if it exists or a not-found message is shown.
                if (CBoxFileName.Text != "")	//'現在ファイル名
                {
                    if (TabCntMain.SelectedTab != tabpEditor)
                    {
                        TabCntMain.SelectedTab = tabpEditor;
                    }
                    if (System.IO.File.Exists(CBoxFileName.Text))
                    {
                        nRTBoxEncoding = RichTextBoxStreamType.PlainText;
                        rtBox.LoadFile(CBoxFileName.Text, nRTBoxEncoding);
                        // The freshly loaded text counts as unmodified, so KakuninMSG only prompts
                        // after the user edits it.
                        rtBox.Modified = false;
                        SharedState.Vocabulary.MentPickList(CBoxFileName, true, 0);
                    }
                    else
                    {
                        AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(1160) + CBoxFileName.Text);
                    }
                }
            }
            catch (Exception eb)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30307), eb);
            }
        }	//'ファイルを開く　終わり
        #endregion SQL▲

        #region SQL▼ 参照

        /// <summary>
        /// 「参照」に対応する処理
        /// </summary>
        private void BitBtnOpenClick(object sender, EventArgs e)//'ファイルを開く
        {

            if (TabCntMain.SelectedTab != tabpEditor)
            { TabCntMain.SelectedTab = tabpEditor; }
            // Choosing a file only records its name and adds it to the pick list. Loading is left
            // to BtnOpen01click.
            FileDlg.CheckFileExists = true;
            FileDlg.CheckPathExists = true;
            FileDlg.Title = AlneNix.MessageTranslator.TransMsg(30308);
            FileDlg.Filter = AlneNix.MessageTranslator.TransMsg(30309);

            DialogResult rs = FileDlg.ShowDialog();
            if (rs == DialogResult.OK)
            {
                CBoxFileName.Text = FileDlg.FileName;	//'ファイル名
                SharedState.Vocabulary.MentPickList(CBoxFileName, true, 0);
            }
        }	//'ファイルを開く　終わり
        #endregion SQL▲

    /// <summary>
    /// 検索対象文字列
    /// </summary>
    // This method finds all occurences of the search string and highlights it.
    private void BtnKensaku_Click(object sender, System.EventArgs e) {
      if( TabCntMain.SelectedTab != tabpEditor ) {
        TabCntMain.SelectedTab = tabpEditor;
      }
      int hitPos = 0;
      int hitCnt = -1;
      // The Modified flag is saved before searching because colouring each hit red marks the box
      // as modified.
      bool curPos = this.rtBox.Modified; //.IsModified は 改変によりリセットされるため保存しておく
      if( rtBox.Lines.Length == 0 ) {
        return;
      }
      // The Do button's text holds the mode. BtnEditorFind_Click and any change to the search
      // criteria reset it to TransMsg(3988), and that label starts a full scan. After a scan it
      // becomes TransMsg(35), and each later click steps one hit.
      if( this.DPnlKensaku.BtnDo.Text == AlneNix.MessageTranslator.TransMsg(3988) ) { //"検索"
        ksKekkaLst.Clear();
        this.rtBox.SelectionStart = 0;
        this.rtBox.SelectionLength = 0;
        this.rtBox.SelectionColor = System.Drawing.Color.Yellow;
        this.rtBox.Focus();
        rtBoxKensakuStr = this.tBxKensakuStr.Text;
        if( AlneNix.TextExtensions.isNull(TableViewForm.rtBoxKensakuStr) ) {
          return;
        }
        if( this.cBxKensakuAllItti.Checked ) {
          this.CriSearchStr = RichTextBoxFinds.WholeWord;
        } else {
          this.CriSearchStr = RichTextBoxFinds.None;
        }
        if( this.cBxKensakuOomojiKomoji.Checked ) {
          this.CriSearchStr |= RichTextBoxFinds.MatchCase;
        }
        // Each pass starts just past the previous selection, finds the next match and colours it
        // red. For "ab" in "abcab" the list becomes {0:0, 1:3}. The loop stops at the first -1,
        // and it reports "not found" only if no hit was recorded.
        do {
          hitCnt++;
          this.rtBox.SelectionStart = this.rtBox.SelectionStart + this.rtBox.SelectionLength;
          hitPos = this.rtBox.Find(this.tBxKensakuStr.Text, this.rtBox.SelectionStart, CriSearchStr);
          if( hitPos <= -1 ) {
            if( ksKekkaLst.Count > 0 ) {
              break;
            } else {
              AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(36364) + TableViewForm.rtBoxKensakuStr); //"次の文字列はありません : "
              this.ksKekkaCnt = -1;
              return;
            }
          } else {
            ksKekkaLst.Add(hitCnt, hitPos);
            this.rtBox.SelectionColor = System.Drawing.Color.Red;
          }
        } while( 0 <= hitPos );
        this.rtBox.Modified = curPos; //.IsModified は 改変によりリセットされるため保存しておく
        ksKekkaCnt = 0;
        // After the loop the last match is still selected, so its length is kept as the reference
        // length. The caret is then placed on the first hit.
        ksFindLen = this.rtBox.SelectionLength;
        this.rtBox.SelectionStart = ksKekkaLst[ksKekkaCnt];
        this.DPnlKensaku.BtnDo.Text = AlneNix.MessageTranslator.TransMsg(35); //"次";
      } else if( this.DPnlKensaku.BtnDo.Text == AlneNix.MessageTranslator.TransMsg(35) ) {
        // A selection length different from the stored match length means the user has moved the
        // selection since the last step. The match length is restored, and the first hit at or
        // after the caret (or at or before it when going back) becomes current.
        if( this.ksFindLen != this.rtBox.SelectionLength ) {
          this.rtBox.SelectionLength = this.ksFindLen;
          if( !this.mKensaku戻る ) {
            for( int i = 0; i < ksKekkaLst.Count; i++ ) {
              if( this.rtBox.SelectionStart <= ksKekkaLst[i] ) {
                this.rtBox.SelectionStart = ksKekkaLst[i];
                this.ksKekkaCnt = i;
                return;
              }
            }
          } else {
            for( int i = ksKekkaLst.Count - 1; 0 <= i; i-- ) {
              if( ksKekkaLst[i] <= this.rtBox.SelectionStart ) {
                this.rtBox.SelectionStart = ksKekkaLst[i];
                this.ksKekkaCnt = i;
                return;
              }
            }
          }
        } else if( !this.mKensaku戻る ) {
          // Forward step: a count equal to Count wraps to -1 before the increment. With hits {0:0,
          // 1:3} and the caret on 0, the next press jumps to 3. The press after that finds no
          // later hit, shows the message and sets -1, so the press after that returns to 0.
          if( ksKekkaCnt == ksKekkaLst.Count ) {
            ksKekkaCnt = -1;
          }
          ksKekkaCnt++;
          for( int i = ksKekkaCnt; i < ksKekkaLst.Count; i++ ) {
            if( ksKekkaLst.ContainsKey(i) && this.rtBox.SelectionStart != ksKekkaLst[i] ) {
              this.rtBox.SelectionStart = ksKekkaLst[i];
              return;
            }
          }
        } else {
          // Backward step mirrors the forward one: -1 wraps to Count before the decrement, and
          // hits equal to the current caret position are skipped.
          if( ksKekkaCnt == -1 ) {
            ksKekkaCnt = ksKekkaLst.Count;
          }
          ksKekkaCnt--;
          for( int i = ksKekkaCnt;0 <= i; i-- ) {
            if( ksKekkaLst.ContainsKey(i) && this.rtBox.SelectionStart != ksKekkaLst[i] ) {
              this.rtBox.SelectionStart = ksKekkaLst[i];
              return;
            }
          }
        }
        // Reached when no further hit exists in the chosen direction. The counter is set to the
        // wrap value for that direction, so the next press starts again from the other end.
        AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(36364) + TableViewForm.rtBoxKensakuStr); //"次の文字列はありません : "
        if( !this.mKensaku戻る ) {
          this.ksKekkaCnt = -1;
        } else {
          this.ksKekkaCnt = ksKekkaLst.Count;
        }
      }
    }

    private void RichTextBoxRecolorAll() {
      bool wkModified = this.rtBox.Modified; //.IsModified は 改変によりリセットされるため保存しておく
      // Resets every character, including the red hits, to black. Red is assigned first so that
      // the Black assignment changes the value even when ForeColor is already Black. The Modified
      // flag is restored afterwards.
      this.rtBox.ForeColor = System.Drawing.Color.Red;
      this.rtBox.ForeColor = System.Drawing.Color.Black;
      this.rtBox.Modified = wkModified; //.IsModified は 改変によりリセットされるため保存しておく
    }

    private void Cancel_Click(object sender, System.EventArgs e) {
      this.DPnlKensaku.Switch(false);
    }

    /// <summary>
    /// Hiding the search panel, by Cancel or otherwise, removes the hit colouring.
    /// </summary>
    private void DPnlKensaku_VisibleChanged(object sender, System.EventArgs e) {
      if( !this.DPnlKensaku.Visible ) {
        this.RichTextBoxRecolorAll();
      }
    }


    /// <summary>
    /// Editing the search text or toggling either option returns the Do button to its search label
    /// and clears the old colouring. The next click then rescans with the new criteria instead of
    /// stepping through stale hits.
    /// </summary>
    private void tBxKensakuStr_KeyUp(object sender, KeyEventArgs e) {
      if( this.DPnlKensaku.BtnDo.Text != AlneNix.MessageTranslator.TransMsg(3988) ) { //"検索"
        this.DPnlKensaku.BtnDo.Text = AlneNix.MessageTranslator.TransMsg(3988); //"検索";
        RichTextBoxRecolorAll();
      }
    }

    private void cBxKensakuAllItti_CheckedChanged(object sender, EventArgs e) {
      if( this.DPnlKensaku.BtnDo.Text != AlneNix.MessageTranslator.TransMsg(3988) ) { //"検索"
        this.DPnlKensaku.BtnDo.Text = AlneNix.MessageTranslator.TransMsg(3988); //"検索";
        RichTextBoxRecolorAll();
      }
    }

    private void cBxKensakuOomojiKomoji_CheckedChanged(object sender, EventArgs e) {
      if( this.DPnlKensaku.BtnDo.Text != AlneNix.MessageTranslator.TransMsg(3988) ) { //"検索"
        this.DPnlKensaku.BtnDo.Text = AlneNix.MessageTranslator.TransMsg(3988); //"検索";
        RichTextBoxRecolorAll();
      }
    }

    private void BtnEditorFind_Click(object sender, EventArgs e) {
      if( TabCntMain.SelectedTab != tabpEditor ) {
        TabCntMain.SelectedTab = tabpEditor;
      }
      // The search panel opens with focus in the search box. Its Do button is reset so the first
      // click performs a full scan.
      DPnlKensaku.Switch(this.tBxKensakuStr);
      this.DPnlKensaku.BtnDo.Text = AlneNix.MessageTranslator.TransMsg(3988);
    }

    private void tBxKensakuStr_KeyDown(object sender, KeyEventArgs e) {
    }
    private void BtnEditorSave_Click(object sender, EventArgs e) {
      this.KakuninMSG();
    }

    private void BtnEditorPrint_Click(object sender, EventArgs e) {
      //Rtbxが表示されていないときは印刷できない。
      if( TabCntMain.SelectedTab != tabpEditor ||
            this.rtBox.Lines.Length == 0 ) {
        return;
      }

      // Printing runs only when the editor tab is visible and has text, and the user confirms the
      // print dialog.
      if( rtBoxPDialog.ShowDialog() == DialogResult.OK ) {
        rtBoxPDocument.Print();
      }
    }
    //ｳﾗ // 印刷の開始 
    void rtBoxPDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
      // Resetting the position here makes every print job start from the first character, even if
      // an earlier job stopped part-way.
      printPosition = 0;
    }

    //ｳﾗ // ページのイベントハンドラ
    void rtBoxPDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
      // どれくらいが印刷されたのかをもっている文字列のインデックス
      printPosition = rtBox.Print(printPosition, rtBox.TextLength, e);

      // 残りがあれば次ページへ
      if( printPosition < rtBox.TextLength ) {
        // rtBox.Print returns the index after the last character that fitted on the page. For 5000
        // characters, a first page ending at 2100 asks for another page, and the loop stops once
        // the returned index reaches TextLength.
        e.HasMorePages = true;
      } else {
        e.HasMorePages = false;
      }
    } //印刷ｳﾗ終わり

    void BitBtnTeigi_Click(object sender, System.EventArgs e) {
      try {
        // The output path defaults to TeigiList.txt in the current directory, and the user can
        // change it. Cancelling the prompt writes nothing.
        string wkStr = System.IO.Directory.GetCurrentDirectory() + "\\TeigiList.txt";
        AlneNix.TResultRc rs;
        if( AlneNix.AppStartup.Ui.InputQuery(AlneNix.MessageTranslator.TransMsg(36365), "", new AlneNix.DialogButton[]{AlneNix.DialogButton.OK, AlneNix.DialogButton.Cancel}, "",
              AlneNix.MessageTranslator.TransMsg(30341), wkStr, AlneNix.TIQType.Txt, out rs) != AlneNix.DialogButton.OK )
          return;
        wkStr = rs.ResultStr;
        if( TabCntMain.SelectedTab != tabpEditor ) {
          TabCntMain.SelectedTab = tabpEditor;
        }
        string sep = "\t";
        string items = "";

        List<string> wkList = new List<string>();
        DateTime dt = DateTime.Now;
        // The title line holds the system name, a caption and the current date as yy/MM/dd.
        wkList.Add("  " + AlneNix.AppGlobals.MySystemName + AlneNix.MessageTranslator.TransMsg(30343) + dt.ToString("yy/MM/dd") +
                   ")"); //" 定義一覧 ("
        wkList.Add("");
        wkList.Add(AlneNix.MessageTranslator.TransMsg(30344)); //'　[テーブル情報]"
        wkList.Add(AlneNix.MessageTranslator.TransMsg(30345)); //"　(CSV文章の場合先頭に[　]が付きます"
        wkList.Add(AlneNix.MessageTranslator.TransMsg(893)); //"　テーブル名"
        wkList.Add(AlneNix.MessageTranslator.TransMsg(10253)); //"　フィールド　文字タイプ　必須　デフォルト　制約　説明"

        foreach (AlneNix.TxTable xw in AlneNix.AppStartup.Teigi.Tables)
        {
          // Class-only definitions and the four Mikan kinds are left out. Every other table or
          // view gets a caption line, a header row, one row per field and one row per index.
          if (xw.TableType == AlneNix.TTableType.ClassOnly) continue;
          if (xw.TableKind == AlneNix.TTableKind.MikanMst || xw.TableKind == AlneNix.TTableKind.MikanTran ||
              xw.TableKind == AlneNix.TTableKind.MikanLog || xw.TableKind == AlneNix.TTableKind.MikanView) continue;
          wkList.Add("");
          wkList.Add("---- " + xw._tableCaption + "(" + xw.TableName + ") -----------");
          items = AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(4456), sep) + //"テーブル"
                AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(7847), sep) + //"フィールド"
                AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(6468), sep) + //"項目名"
                AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(45718), sep) + //"タイプ"
                AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(5358), sep) + //"必須"
                AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(6278), sep) + //"初期値"
                AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(30348), sep) + //"制約"
                AlneNix.AppStartup.Ui.CSVTyp(AlneNix.MessageTranslator.TransMsg(5500), sep); //"説明"
          wkList.Add(items);

          foreach (AlneNix.FieldDef xf in xw.Fields)
          {
            // Decimal fields show length and scale, so length 10 with 2 decimals gives
            // "Decimal(10,2)". Fields of type Other list only table, name, caption and type. Every
            // other field shows its length alone. Line breaks in a description become ";" so each
            // field stays on one row.
            if (xf.Type == AlneNix.TFieldType.Decimal)
            {
              items = AlneNix.AppStartup.Ui.CSVTyp(xw.TableName, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Name, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Caption, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Type + "(" + xf.Length.ToString() + "," + xf.DecimalPoint.ToString() + ")", sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(AlneNix.AppStartup.Ui.ConvS(xf.DefaultVal, false), sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Required.ToString(), sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(AlneNix.AppStartup.Ui.ConvS(xf.CheckConstraint, false), sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Description.ToString().Replace("\r\n", ";"), sep);
            }
            else if (xf.Type == AlneNix.TFieldType.Other)
            {
              items = AlneNix.AppStartup.Ui.CSVTyp(xw.TableName, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Name, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Caption, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Type.ToString(), sep);
            }
            else
            {
              items = AlneNix.AppStartup.Ui.CSVTyp(xw.TableName, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Name, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Caption, sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Type + "(" + xf.Length.ToString() + ")", sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(AlneNix.AppStartup.Ui.ConvS(xf.DefaultVal, false), sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Required.ToString(), sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(AlneNix.AppStartup.Ui.ConvS(xf.CheckConstraint, false), sep) +
                      AlneNix.AppStartup.Ui.CSVTyp(xf.Description.ToString().Replace("\r\n", ";"), sep);
            }
            wkList.Add(items);
          }
          string pIndex = "";
          foreach (AlneNix.IndexDef xi in xw.Indexs) // csvにする
          {
            // The index whose name equals the table's primary index is marked " (PrimaryKey)".
            // Each index row lists the table, the word Index, the index name and its fields,
            // separated by tabs.
            if (xi.Name == xw.PrimaryIndex.Name) pIndex = " (PrimaryKey)";
            else pIndex = "";
          
            wkList.Add(AlneNix.AppStartup.Ui.CSVTyp(xw.TableName, sep) + "Index" + sep + xi.Name + sep + xi.FieldsStr + pIndex);
          }
        }
        // The file is overwritten, not appended to, as UTF-8. Its name is then put in the file
        // combo and it is opened straight into the editor.
        System.IO.StreamWriter wkSw = new System.IO.StreamWriter(wkStr, false, System.Text.Encoding.UTF8);
        wkSw.WriteLine(AlneNix.TextExtensions.Text(wkList));
        wkSw.Close();
        CBoxFileName.Text = wkStr;
        BtnOpen01click(null, null);
      }
      catch (Exception eb)
      {
        AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30349), eb);
      }
    }//

    void BitBtnSanshou_Click(object sender, EventArgs e) {
    }
    #region 　フォント設定処理　＊＊＊＊＊＊＊＊＊＊＊＊＊＊クリックで呼ばれる

    public void DataFont_Click(object sender, EventArgs e) {
      string fName = ""; double fSize = 0.0;
      // Every item is unchecked, and the index of the item that matches the sender is remembered.
      // The sender alone is then checked, so exactly one font shows as selected.
      for (int i = 0; i < EditorFont.DropDownItems.Count; i++)
      {
        if (EditorFont.DropDownItems[i] as MacroMenuItem == sender)
        {
          ssEditorFontNum = i;
        }
        (EditorFont.DropDownItems[i] as MacroMenuItem).Checked = false;
      }
      // The font name and size come from the clicked item's Name. The size is cut to a whole
      // number, so 10.5 becomes 10, while the current style is kept.
      AlneNix.AppStartup.Ui.GetEditorFont(((MacroMenuItem)sender).Name, out fName, out fSize);
      (sender as MacroMenuItem).Checked = true;
      //
      rtBox.Font = new Font(fName, (int)fSize, rtBox.Font.Style);
      // The chosen index is written back to Network.EditorFontNum, and Each_Load reads it from
      // there on the next start.
      AlneNix.AppStartup.Network.EditorFontNum = ssEditorFontNum;
    }

    #endregion

    // コンテナの後始末に使用されているリソースをすべて解放します。
    protected override void Dispose(bool disposing) {
      // Only managed resources held in the components container are released here. The base class
      // then performs its own cleanup.
      if( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    // デザイナ サポートに必要なメソッドです。
    // コード エディタでこのメソッドの内容を
    // 変更しないでください。
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderEntry.TableViewForm));
      this.tabpEditor = new System.Windows.Forms.TabPage();
      this.rtBox = new OrderEntry.PrintableRichTextBox();
      this.BarTextEditor = new OrderEntry.SingleButtonToolBar();
      this.BtnSanshou = new OrderEntry.MacroButton();
      this.CBoxFileName = new OrderEntry.TToolStripComboBox();
      this.BtnOpen = new OrderEntry.MacroButton();
      this.BtnKensaku = new OrderEntry.MacroButton();
      this.BtnSave = new OrderEntry.MacroButton();
      this.BtnPrint = new OrderEntry.MacroButton();
      this.BtnTeigi = new OrderEntry.MacroButton();
      this.BarTableTest = new OrderEntry.StatefulToolStrip();
      this.BtnOpenTbl = new OrderEntry.MacroButton();
      this.CBoxTestTbl = new OrderEntry.TToolStripComboBox();
      this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      this.BtnSQLClear = new OrderEntry.MacroButton();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.BtnDoSQL = new OrderEntry.MacroButton();
      this.CBoxSQLBun = new OrderEntry.TToolStripComboBox();
      this.BtnRead = new OrderEntry.MacroButton();
      this.BtnWrite = new OrderEntry.MacroButton();
      this.EditorFont = new OrderEntry.MacroMenuItem();
      this.MsFontItem = new OrderEntry.MacroMenuItem();
      this.MsPFontItem = new OrderEntry.MacroMenuItem();
      this.DataFont = new OrderEntry.MacroMenuItem();
      this.SystemFont = new OrderEntry.MacroMenuItem();
      this.pnlTestTbl = new System.Windows.Forms.Panel();
      this.SplitterSQL = new System.Windows.Forms.Splitter();
      this.tBoxTxt = new OrderEntry.TTextBox();
      this.FileDlg = new System.Windows.Forms.OpenFileDialog();
      this.rtBoxPDocument = new System.Drawing.Printing.PrintDocument();
      this.rtBoxPDialog = new System.Windows.Forms.PrintDialog();
      this.rtBoxPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
      this.DPnlKensaku = new OrderEntry.TransactionPanel();
      this.cBxKensakuOomojiKomoji = new OrderEntry.BindingCheckBox();
      this.cBxKensakuAllItti = new OrderEntry.BindingCheckBox();
      this.tBxKensakuStr = new OrderEntry.TTextBox();
      this.label1 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.DPanelSQL.SuspendLayout();
      this.PnlHeader.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.DPnlCale.SuspendLayout();
      this.SplitBase.SuspendLayout();
      this.DPnlSort.SuspendLayout();
      this.plSort.SuspendLayout();
      this.tabpEditor.SuspendLayout();
      this.BarTextEditor.SuspendLayout();
      this.BarTableTest.SuspendLayout();
      this.pnlTestTbl.SuspendLayout();
      this.DPnlKensaku.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Location = new System.Drawing.Point(487, 222);
      this.DPanelSQL.Margin = new System.Windows.Forms.Padding(4);
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // DPnlJyoku
      // 
      this.DockPanelCondition.Location = new System.Drawing.Point(524, 190);
      this.DockPanelCondition.Margin = new System.Windows.Forms.Padding(4);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.BarTableTest);
      this.PnlHeader.Controls.Add(this.BarTextEditor);
      this.PnlHeader.Margin = new System.Windows.Forms.Padding(4);
      this.PnlHeader.Size = new System.Drawing.Size(834, 58);
      this.PnlHeader.Controls.SetChildIndex(this.BarTextEditor, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BarTableTest, 0);
      // 
      // TabCntMain
      // 
      this.TabCntMain.Controls.Add(this.tabpEditor);
      this.TabCntMain.Margin = new System.Windows.Forms.Padding(4);
      this.TabCntMain.SelectedIndexChanged += new System.EventHandler(this.On_TabCntMain_SelectedIndexChanged);
      this.TabCntMain.Controls.SetChildIndex(this.tabpEditor, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
      // 
      // TabMain
      // 
      this.TabMain.Margin = new System.Windows.Forms.Padding(4);
      this.TabMain.Padding = new System.Windows.Forms.Padding(4);
      // 
      // PnlBaseMain
      // 
      this.PnlBaseMain.Location = new System.Drawing.Point(4, 4);
      this.PnlBaseMain.Margin = new System.Windows.Forms.Padding(2);
      this.PnlBaseMain.Size = new System.Drawing.Size(148, 96);
      // 
      // TabSub
      // 
      this.TabSub.Margin = new System.Windows.Forms.Padding(4);
      this.TabSub.Padding = new System.Windows.Forms.Padding(4);
      // 
      // PnlBaseSub
      // 
      this.PnlBaseSub.Location = new System.Drawing.Point(4, 4);
      this.PnlBaseSub.Size = new System.Drawing.Size(148, 96);
      // 
      // DPnlTxMessage
      // 
      this.DPnlTxMessage.Location = new System.Drawing.Point(555, 145);
      // 
      // DPnlTrans
      // 
      this.DPnlTrans.Location = new System.Drawing.Point(602, 104);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      // 
      // DPnlIkkatu
      // 
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // DPnlCale
      // 
      this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
      // 
      // DPnlSort
      // 
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      // 
      // tabpEditor
      // 
      this.tabpEditor.Controls.Add(this.rtBox);
      this.tabpEditor.Location = new System.Drawing.Point(4, 22);
      this.tabpEditor.Name = "tabpEditor";
      this.tabpEditor.Padding = new System.Windows.Forms.Padding(3);
      this.tabpEditor.Size = new System.Drawing.Size(156, 104);
      this.tabpEditor.TabIndex = 0;
      this.tabpEditor.Text = AlneNix.MessageTranslator.TransMsg(13855);
      this.tabpEditor.UseVisualStyleBackColor = true;
      // 
      // rtBox
      // 
      this.rtBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rtBox.Location = new System.Drawing.Point(3, 3);
      this.rtBox.Name = "rtBox";
      this.rtBox.Size = new System.Drawing.Size(150, 98);
      this.rtBox.TabIndex = 26;
      this.rtBox.Text = "";
      // 
      // BarTextEditor
      // 
      this.BarTextEditor._AllUpOnClosing = false;
      this.BarTextEditor._Hint = "";
      this.BarTextEditor.Dock = System.Windows.Forms.DockStyle.None;
      this.BarTextEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSanshou,
            this.CBoxFileName,
            this.BtnOpen,
            this.BtnKensaku,
            this.BtnSave,
            this.BtnPrint,
            this.BtnTeigi});
      this.BarTextEditor.Location = new System.Drawing.Point(446, 2);
      this.BarTextEditor.Name = "BarTextEditor";
      this.BarTextEditor.Size = new System.Drawing.Size(35, 25);
      this.BarTextEditor.TabIndex = 31;
      this.BarTextEditor.Text = "EditorButton";
      // 
      // BtnSanshou
      // 
      this.BtnSanshou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnSanshou.Image = ((System.Drawing.Image)(resources.GetObject("BtnSanshou.Image")));
      this.BtnSanshou.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnSanshou.Name = "BtnSanshou";
      this.BtnSanshou.Size = new System.Drawing.Size(36, 23);
      this.BtnSanshou.Text = AlneNix.MessageTranslator.TransMsg(1136); //"参照";
      this.BtnSanshou.ToolTipText = AlneNix.MessageTranslator.TransMsg(30316);
      this.BtnSanshou.Visible = false;
      this.BtnSanshou.Click += new System.EventHandler(this.BitBtnOpenClick);
      // 
      // CBoxFileName
      // 
      this.CBoxFileName.Name = "CBoxFileName";
      this.CBoxFileName.Size = new System.Drawing.Size(250, 26);
      this.CBoxFileName.ToolTipText = AlneNix.MessageTranslator.TransMsg(32637);
      this.CBoxFileName.Visible = false;
      // 
      // BtnOpen
      // 
      this.BtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnOpen.Image")));
      this.BtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnOpen.Name = "BtnOpen";
      this.BtnOpen.Size = new System.Drawing.Size(36, 22);
      this.BtnOpen.Text = AlneNix.MessageTranslator.TransMsg(5865);
      this.BtnOpen.ToolTipText = AlneNix.MessageTranslator.TransMsg(30318);
      this.BtnOpen.Visible = false;
      this.BtnOpen.Click += new System.EventHandler(this.BtnOpen01click);
      // 
      // BtnKensaku
      // 
      this.BtnKensaku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnKensaku.Image = ((System.Drawing.Image)(resources.GetObject("BtnKensaku.Image")));
      this.BtnKensaku.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnKensaku.Name = "BtnKensaku";
      this.BtnKensaku.Size = new System.Drawing.Size(36, 22);
      this.BtnKensaku.Text = AlneNix.MessageTranslator.TransMsg(1166);
      this.BtnKensaku.ToolTipText = AlneNix.MessageTranslator.TransMsg(30319);
      this.BtnKensaku.Visible = false;
      this.BtnKensaku.Click += new System.EventHandler(this.BtnEditorFind_Click);
      // 
      // BtnSave
      // 
      this.BtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnSave.Image = ((System.Drawing.Image)(resources.GetObject("BtnSave.Image")));
      this.BtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnSave.Name = "BtnSave";
      this.BtnSave.Size = new System.Drawing.Size(36, 22);
      this.BtnSave.Text = AlneNix.MessageTranslator.TransMsg(3873);
      this.BtnSave.ToolTipText = AlneNix.MessageTranslator.TransMsg(30320);
      this.BtnSave.Visible = false;
      this.BtnSave.Click += new System.EventHandler(this.BtnEditorSave_Click);
      // 
      // BtnPrint
      // 
      this.BtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrint.Image")));
      this.BtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnPrint.Name = "BtnPrint";
      this.BtnPrint.Size = new System.Drawing.Size(36, 22);
      this.BtnPrint.Text = AlneNix.MessageTranslator.TransMsg(1936);
      this.BtnPrint.ToolTipText = AlneNix.MessageTranslator.TransMsg(30321);
      this.BtnPrint.Visible = false;
      this.BtnPrint.Click += new System.EventHandler(this.BtnEditorPrint_Click);
      // 
      // BtnTeigi
      // 
      this.BtnTeigi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnTeigi.Image = ((System.Drawing.Image)(resources.GetObject("BtnTeigi.Image")));
      this.BtnTeigi.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnTeigi.Name = "BtnTeigi";
      this.BtnTeigi.Size = new System.Drawing.Size(36, 22);
      this.BtnTeigi.Text = AlneNix.MessageTranslator.TransMsg(3883);
      this.BtnTeigi.ToolTipText = AlneNix.MessageTranslator.TransMsg(30350);
      this.BtnTeigi.Visible = false;
      this.BtnTeigi.Click += new System.EventHandler(this.BitBtnTeigi_Click);
      // 
      // BarTableTest
      // 
      this.BarTableTest._AllUpOnClosing = false;
      this.BarTableTest.Dock = System.Windows.Forms.DockStyle.None;
      this.BarTableTest.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnOpenTbl,
            this.CBoxTestTbl,
            this.toolStripSeparator8,
            this.BtnSQLClear,
            this.toolStripSeparator6,
            this.BtnDoSQL,
            this.CBoxSQLBun,
            this.BtnRead,
            this.BtnWrite});
      this.BarTableTest.Location = new System.Drawing.Point(61, 27);
      this.BarTableTest.Name = "BarTableTest";
      this.BarTableTest.Size = new System.Drawing.Size(618, 26);
      this.BarTableTest.TabIndex = 29;
      this.BarTableTest.Text = "ttStrp3";
      // 
      // BtnOpenTbl
      // 
      this.BtnOpenTbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnOpenTbl.Image = ((System.Drawing.Image)(resources.GetObject("BtnOpenTbl.Image")));
      this.BtnOpenTbl.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnOpenTbl.Name = "BtnOpenTbl";
      this.BtnOpenTbl.Size = new System.Drawing.Size(84, 23);
      this.BtnOpenTbl.Text = AlneNix.MessageTranslator.TransMsg(30351);
      this.BtnOpenTbl.ToolTipText = AlneNix.MessageTranslator.TransMsg(30352);
      this.BtnOpenTbl.Click += new System.EventHandler(this.BtnOpenTbl01Click);
      // 
      // CBoxTestTbl
      // 
      this.CBoxTestTbl.MaxDropDownItems = 40;
      this.CBoxTestTbl.Name = "CBoxTestTbl";
      this.CBoxTestTbl.Size = new System.Drawing.Size(91, 26);
      this.CBoxTestTbl.ToolTipText = AlneNix.MessageTranslator.TransMsg(30353);
      this.CBoxTestTbl.SelectedIndexChanged += new System.EventHandler(this.CBoxTestTbl_SelectedIndexChanged);
      this.CBoxTestTbl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CBoxTestTbl_KeyDown);
      // 
      // toolStripSeparator8
      // 
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      this.toolStripSeparator8.Size = new System.Drawing.Size(6, 26);
      // 
      // BtnSQLClear
      // 
      this.BtnSQLClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnSQLClear.Image = ((System.Drawing.Image)(resources.GetObject("BtnSQLClear.Image")));
      this.BtnSQLClear.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnSQLClear.Name = "BtnSQLClear";
      this.BtnSQLClear.Size = new System.Drawing.Size(84, 23);
      this.BtnSQLClear.Text = AlneNix.MessageTranslator.TransMsg(30354);
      this.BtnSQLClear.ToolTipText = AlneNix.MessageTranslator.TransMsg(30355);
      this.BtnSQLClear.Click += new System.EventHandler(this.BtnEditorClear_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(6, 26);
      // 
      // BtnDoSQL
      // 
      this.BtnDoSQL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnDoSQL.Image = ((System.Drawing.Image)(resources.GetObject("BtnDoSQL.Image")));
      this.BtnDoSQL.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnDoSQL.Name = "BtnDoSQL";
      this.BtnDoSQL.Size = new System.Drawing.Size(60, 23);
      this.BtnDoSQL.Text = AlneNix.MessageTranslator.TransMsg(4137);
      this.BtnDoSQL.ToolTipText = AlneNix.MessageTranslator.TransMsg(30356);
      this.BtnDoSQL.Click += new System.EventHandler(this.BtnDoSQL_Click);
      // 
      // CBoxSQLBun
      // 
      this.CBoxSQLBun.Name = "CBoxSQLBun";
      this.CBoxSQLBun.Size = new System.Drawing.Size(151, 26);
      this.CBoxSQLBun.ToolTipText = AlneNix.MessageTranslator.TransMsg(30357);
      this.CBoxSQLBun.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CBoxSQLBun_KeyDown);
      // 
      // BtnRead
      // 
      this.BtnRead.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnRead.Image = ((System.Drawing.Image)(resources.GetObject("BtnRead.Image")));
      this.BtnRead.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnRead.Name = "BtnRead";
      this.BtnRead.Size = new System.Drawing.Size(60, 23);
      this.BtnRead.Text = AlneNix.MessageTranslator.TransMsg(30358);
      this.BtnRead.ToolTipText = AlneNix.MessageTranslator.TransMsg(30359);
      this.BtnRead.Click += new System.EventHandler(this.BtnEditorRead_Click);
      // 
      // BtnWrite
      // 
      this.BtnWrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnWrite.Image = ((System.Drawing.Image)(resources.GetObject("BtnWrite.Image")));
      this.BtnWrite.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnWrite.Name = "BtnWrite";
      this.BtnWrite.Size = new System.Drawing.Size(60, 23);
      this.BtnWrite.Text = AlneNix.MessageTranslator.TransMsg(30360);
      this.BtnWrite.ToolTipText = AlneNix.MessageTranslator.TransMsg(30361);
      this.BtnWrite.Click += new System.EventHandler(this.BtnEditorWrite_Click);
      // 
      // EditorFont
      // 
      this.EditorFont.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MsFontItem,
            this.MsPFontItem,
            this.DataFont,
            this.SystemFont});
      this.EditorFont.Name = "EditorFont";
      this.EditorFont.Size = new System.Drawing.Size(157, 22);
      this.EditorFont.Text = AlneNix.MessageTranslator.TransMsg(24475);
      // 
      // MS1
      // 
      this.MsFontItem.Name = "MS1";
      this.MsFontItem.Size = new System.Drawing.Size(292, 22);
      this.MsFontItem.Text = AlneNix.MessageTranslator.TransMsg(1172);
      // 
      // MSP1
      // 
      this.MsPFontItem.Name = "MSP1";
      this.MsPFontItem.Size = new System.Drawing.Size(292, 22);
      this.MsPFontItem.Text = AlneNix.MessageTranslator.TransMsg(622);
      // 
      // DataFont
      // 
      this.DataFont.Name = "DataFont";
      this.DataFont.Size = new System.Drawing.Size(292, 22);
      this.DataFont.Text = AlneNix.MessageTranslator.TransMsg(24476);
      // 
      // SystemFont
      // 
      this.SystemFont.Name = "SystemFont";
      this.SystemFont.Size = new System.Drawing.Size(292, 22);
      this.SystemFont.Text = AlneNix.MessageTranslator.TransMsg(30289);
      // 
      // pnlTestTbl
      // 
      this.pnlTestTbl.Controls.Add(this.SplitterSQL);
      this.pnlTestTbl.Controls.Add(this.tBoxTxt);
      this.pnlTestTbl.Location = new System.Drawing.Point(120, 206);
      this.pnlTestTbl.Name = "pnlTestTbl";
      this.pnlTestTbl.Size = new System.Drawing.Size(175, 51);
      this.pnlTestTbl.TabIndex = 1;
      // 
      // SplitterSQL
      // 
      this.SplitterSQL.Dock = System.Windows.Forms.DockStyle.Right;
      this.SplitterSQL.Location = new System.Drawing.Point(38, 0);
      this.SplitterSQL.Name = "SplitterSQL";
      this.SplitterSQL.Size = new System.Drawing.Size(3, 51);
      this.SplitterSQL.TabIndex = 1;
      this.SplitterSQL.TabStop = false;
      // 
      // tBoxTxt
      // 
      this.tBoxTxt.Dock = System.Windows.Forms.DockStyle.Right;
      this.tBoxTxt.Location = new System.Drawing.Point(41, 0);
      this.tBoxTxt.Multiline = true;
      this.tBoxTxt.Name = "tBoxTxt";
      this.tBoxTxt.Size = new System.Drawing.Size(134, 51);
      this.tBoxTxt.TabIndex = 0;
      // 
      // FileDlg
      // 
      this.FileDlg.FileName = "openFileDialog1";
      // 
      // rtBoxPDialog
      // 
      this.rtBoxPDialog.Document = this.rtBoxPDocument;
      this.rtBoxPDialog.UseEXDialog = true;
      // 
      // rtBoxPreviewDialog
      // 
      this.rtBoxPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.rtBoxPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.rtBoxPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
      this.rtBoxPreviewDialog.Document = this.rtBoxPDocument;
      this.rtBoxPreviewDialog.Enabled = true;
      this.rtBoxPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("rtBoxPreviewDialog.Icon")));
      this.rtBoxPreviewDialog.Name = "rtBoxPreviewDialog";
      this.rtBoxPreviewDialog.Visible = false;
      // 
      // DPnlKensaku
      // 
      this.DPnlKensaku._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
      this.DPnlKensaku._BtnDoText = AlneNix.MessageTranslator.TransMsg(3988);
      this.DPnlKensaku._CanClose = true;
      this.DPnlKensaku._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
      this.DPnlKensaku._HeaderText = AlneNix.MessageTranslator.TransMsg(1166);
      this.DPnlKensaku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.DPnlKensaku.Controls.Add(this.cBxKensakuOomojiKomoji);
      this.DPnlKensaku.Controls.Add(this.cBxKensakuAllItti);
      this.DPnlKensaku.Controls.Add(this.tBxKensakuStr);
      this.DPnlKensaku.Location = new System.Drawing.Point(445, 259);
      this.DPnlKensaku.MinimumSize = new System.Drawing.Size(100, 28);
      this.DPnlKensaku.Name = "DPnlKensaku";
      this.DPnlKensaku.Size = new System.Drawing.Size(262, 166);
      this.DPnlKensaku.TabIndex = 41;
      this.DPnlKensaku.Visible = false;
      this.DPnlKensaku.VisibleChanged += new System.EventHandler(this.DPnlKensaku_VisibleChanged);
      // 
      // cBxKensakuOomojiKomoji
      // 
      this.cBxKensakuOomojiKomoji.AutoSize = true;
      this.cBxKensakuOomojiKomoji.Location = new System.Drawing.Point(44, 117);
      this.cBxKensakuOomojiKomoji.Name = "cBxKensakuOomojiKomoji";
      this.cBxKensakuOomojiKomoji.Size = new System.Drawing.Size(148, 16);
      this.cBxKensakuOomojiKomoji.TabIndex = 4;
      this.cBxKensakuOomojiKomoji.Text = AlneNix.MessageTranslator.TransMsg(30313);
      this.cBxKensakuOomojiKomoji.UseVisualStyleBackColor = true;
      this.cBxKensakuOomojiKomoji.CheckedChanged += new System.EventHandler(this.cBxKensakuOomojiKomoji_CheckedChanged);
      // 
      // cBxKensakuAllItti
      // 
      this.cBxKensakuAllItti.AutoSize = true;
      this.cBxKensakuAllItti.Location = new System.Drawing.Point(44, 93);
      this.cBxKensakuAllItti.Name = "cBxKensakuAllItti";
      this.cBxKensakuAllItti.Size = new System.Drawing.Size(106, 16);
      this.cBxKensakuAllItti.TabIndex = 3;
      this.cBxKensakuAllItti.Text = AlneNix.MessageTranslator.TransMsg(30312);
      this.cBxKensakuAllItti.UseVisualStyleBackColor = true;
      this.cBxKensakuAllItti.CheckedChanged += new System.EventHandler(this.cBxKensakuAllItti_CheckedChanged);
      // 
      // tBxKensakuStr
      // 
      this.tBxKensakuStr.Location = new System.Drawing.Point(44, 64);
      this.tBxKensakuStr.Name = "tBxKensakuStr";
      this.tBxKensakuStr.Size = new System.Drawing.Size(177, 19);
      this.tBxKensakuStr.TabIndex = 2;
      this.tBxKensakuStr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tBxKensakuStr_KeyUp);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(42, 45);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(41, 12);
      this.label1.TabIndex = 1;
      this.label1.Text = AlneNix.MessageTranslator.TransMsg(30311);
      // 
      // XTableVw
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(837, 599);
      this.Controls.Add(this.DPnlKensaku);
      this.Controls.Add(this.pnlTestTbl);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "XTableVw";
      this.Text = "XTableVw";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.rtBoxPDocument_BeginPrint);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.pnlTestTbl, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DPnlKensaku, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.DPanelSQL.ResumeLayout(false);
      this.DPanelSQL.PerformLayout();
      this.PnlHeader.ResumeLayout(false);
      this.PnlHeader.PerformLayout();
      this.TabCntMain.ResumeLayout(false);
      this.TabMain.ResumeLayout(false);
      this.TabSub.ResumeLayout(false);
      this.DPnlTrans.ResumeLayout(false);
      this.DPnlTrans.PerformLayout();
      this.BatchPanel.ResumeLayout(false);
      this.BatchPanel.PerformLayout();
      this.DPnlCale.ResumeLayout(false);
      this.DPnlCale.PerformLayout();
      this.SplitBase.ResumeLayout(false);
      this.DPnlSort.ResumeLayout(false);
      this.DPnlSort.PerformLayout();
      this.plSort.ResumeLayout(false);
      this.plSort.PerformLayout();
      this.tabpEditor.ResumeLayout(false);
      this.BarTextEditor.ResumeLayout(false);
      this.BarTextEditor.PerformLayout();
      this.BarTableTest.ResumeLayout(false);
      this.BarTableTest.PerformLayout();
      this.pnlTestTbl.ResumeLayout(false);
      this.pnlTestTbl.PerformLayout();
      this.DPnlKensaku.ResumeLayout(false);
      this.DPnlKensaku.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
