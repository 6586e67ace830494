/*
 * Runs a two-database transfer screen. Its main pane reads through SqlHelper and its sub pane
 * reads through the shared FukuDb connection. Each_Load checks that the second database can be
 * reached, then builds the sub pane and a search-result pane. A transfer runs in two steps. First,
 * CallSrchRelatedItem and SrchRelatedItem fill the source side's search table with the selected
 * CODEs and their related part codes. Then BtnMoveKens_Click walks the table definitions and
 * copies each table's rows for those codes from the active pane's database to the other one,
 * deleting the source rows when moving. The direction is always taken from whether the active pane
 * is MainDh.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlneNix;
using System.Collections.Generic;
using OrderEntry;

namespace OrderEntry
{
    public class QFukuForm : DataEntryForm
    {
        /// <summary>
        /// 呼び出し元のフォーム
        /// </summary>
        public static QFukuForm Instance;
        public PlainComponent FrmLib;
        public DataHouseControl SearchDisplay;

        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip1;
        private MacroDropDownButton DDBtnIdou;
        private MacroMenuItem BtnKensakuIdou;
        private MacroMenuItem BtnIdou;
        private MacroDropDownButton DDBtnCopy;
        private MacroMenuItem BtnKensakuKo;
        private MacroMenuItem BtnCopyKo;
        private MacroMenuItem BtnIdouKensaku;
        private MacroMenuItem BtnCopyKensaku;

        /// <summary>
        /// Button captions differ by tab: the Main texts are shown while TabMain is selected, the
        /// Sub texts otherwise.
        /// </summary>
        private string idouTextMain = MessageTranslator.TransMsg(35433);
        private string idouTextSub = MessageTranslator.TransMsg(35434);
        private string copyTextMain = MessageTranslator.TransMsg(35435);
        private string copyTextSub = MessageTranslator.TransMsg(35436);
        /// <summary>
        /// Warning block appended to every move/copy confirmation dialog below.
        /// </summary>
        private string yearEx = "\r\n\r\n" + MessageTranslator.TransMsg(36885) + "\r\n" + MessageTranslator.TransMsg(36886);

        public static Type FormType = typeof(QFukuForm);
        /// <summary>
        /// Static, so every instance of the form shares this one connection object to the second
        /// database.
        /// </summary>
        public static InventoryCalculator FukuDb = new InventoryCalculator("LLFuku");

        /// <summary>
        /// Sets the base layout flags, builds the designer controls, then exposes FrmLib through
        /// the base Lib member.
        /// </summary>
        public QFukuForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = true;
            FrmCnt.UseTreeView = true;
            InitializeComponent();
            FrmLib = new PlainComponent();
            Lib = FrmLib;
        }

        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Debug output: whether BtnLRRight is visible and whether it is currently hosted
                // in BarTitle.
                Msg("v=" + BtnLRRight.Visible.ToString() + " p=" + BarTitle.Items.Contains(BtnLRRight).ToString());
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show("DebBtn_Click", ex);
                return;
            }
        }

        public override void Each_Load(object sender, EventArgs e)
        {
            // If the second database cannot be connected, every toolbar item except BtnTitle00 is
            // disabled and a settings guidance message is shown. The rest of the setup is skipped,
            // so SubDh and SearchDisplay stay unbuilt.
            if (!FukuDb.ConnectDB("Fuku", ""))
            {
                foreach (Control ctl in this.PnlHeader.Controls)
                {
                    if (ctl is ToolStrip)
                    {
                        ToolStrip tlb = (ToolStrip)ctl;
                        for (int i = 0; i < tlb.Items.Count; i++)
                        {
                            if (tlb.Items[i] != this.BtnTitle00) tlb.Items[i].Enabled = false;
                        }
                    }
                }

                UiMessages.MsgS(MessageTranslator.TransMsg(30980) + "\r\n" + UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(29613), MessageTranslator.TransMsg(30981), true));    // 誘導メッセージ表示
                return;
            }

            // The connection was opened only as a reachability check. For Oracle the isolation
            // level is set before it is closed.
            if (FukuDb.DBType == TDBType.OracleType) FukuDb.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
            FukuDb.CloseConnection();

            FrmCnt.UseSubDh = false;
            // Builds the sub pane on TabSub against FukuDb. SubData then points at that pane's
            // data object, which is loaded from the XHEAD table in FukuDb's schema.
            SetAllDh(ref SubDh, null, 1, this.TabSub, FrmCnt.UseSubMei, this.PnlBaseSub.Panel1, this.PnlBaseSub.Panel2, this.PnlBaseSub, true, true, FukuDb);
            SubData = SubDh.Database;

            SubData.GetSQL("select * from " + FukuDb.Info.SchemaName + ".XHEAD");

            this.TabCntMain.TabPages.Add(this.TabSub);

            // When the active pane's V button is already checked, the finished-goods filter and
            // multi-select are switched on as well.
            if (ActiveDh.BarDesName.BtnV.Checked)
            {
                ActiveDh.BtnDesKansei.Checked = true;
                BarMultiSelect.BtnV.Checked = true;
            }

            // 検索データのハンドリング用コントロール
            SetAllDh(ref SearchDisplay, null, 2, BasePnlRight, false, null, BasePnlRight, null, false, true, null);

            // Clears this user's rows from the main search table, so the search pane starts empty
            // for this session.
            SqlHelper.ExeSQL("delete from " + AppStartup.SrchTbl + " where USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID));
            // Clicking the search grid reloads it only when no records were loaded before
            // (RecordCount_Old <= 0).
            SearchDisplay.Grid.Click += delegate
            {
                if (SearchDisplay.Database.RecordCount_Old <= 0) SearchDisplay.GetAllData();
            };
            SearchDisplay.GetAllData();

            // Clicks the main pane's V button, which triggers that pane's DesName filtering, and
            // resets the drop-down captions to the main-tab texts.
            ClickInvoker.Click(MainDh.BarDesName.BtnV);
            DDBtnIdou.Text = idouTextMain;
            DDBtnCopy.Text = copyTextMain;

            // タブ見出しに接続先DBを追記
            string msi, msj;
            // Tab captions get "(server.database.schema)". For Oracle the database part is
            // dropped. For example, server S, database D and schema X give "(S.D.X)", or "(S.X)"
            // on Oracle.
            msi = "." + SqlHelper.Info.Database;
            msj = "." + FukuDb.Info.Database;
            if (SqlHelper.DBType == TDBType.OracleType) msi = "";
            if (FukuDb.DBType == TDBType.OracleType) msj = "";
            this.TabMain.Text += "(" + SqlHelper.Info.Server + msi + "." + SqlHelper.Info.Schema + ")";
            this.TabSub.Text += "(" + FukuDb.Info.Server + msj + "." + FukuDb.Info.Schema + ")";
        }

        /// <summary>
        /// Resolves a table name for the source side of a transfer. In main-to-sub mode it is
        /// returned unchanged (main database). Otherwise FukuDb's schema plus GetTableNameOnly's
        /// result is returned, e.g. schema F and a name resolving to T give "F.T".
        /// </summary>
        private string _SchemaSet(String strSQL, bool msiMain)
        {
            if (msiMain) return strSQL;
            return FukuDb.Info.SchemaName + "." + SqlHelper.SQL.Lib.GetTableNameOnly(strSQL);
        }

        /// <summary>
        /// Mirror of _SchemaSet for the target side. In main-to-sub mode the name is prefixed with
        /// FukuDb's schema; otherwise it is returned unchanged.
        /// </summary>
        private string _DBSet(String strSQL, bool msiMain)
        {
            if (!msiMain) return strSQL;
            return FukuDb.Info.SchemaName + "." + SqlHelper.SQL.Lib.GetTableNameOnly(strSQL);
        }

        #region 検索対象マスターのコードを
        /// <summary>
        /// 検索対象マスターのコードを検索テーブルに落とす
        /// </summary>
        /// <param name="SGrid"></param>
        /// <returns></returns>
        public bool SrchRelatedItem(EnhancedGrid SGrid, bool Main2FukuMode, List<int> lst)
        {
            #region ローカル関数
            //************************************************
            // 検索テーブルに登録
            //************************************************
            Func<List<string>, bool> _InsertInto = delegate(List<string> lstCode)
            {
                // Inserts each code as its own row. Only statements reporting exactly one affected
                // row are counted, and the delegate returns true if at least one insert succeeded.
                int insertCount = 0;

                foreach (string code in lstCode)
                {
                    if (1 == SqlHelper.ExeSQL("Insert into " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) +
                        " (CODE" +
                        SqlHelper.DateUserStr(true) +
                        ") " +
                        "VALUES (" +
                        SqlHelper.MojiIns(code) +
                        SqlHelper.DateUserVal(true) +
                        ")"))
                    {
                        insertCount++;
                    }
                }
                return insertCount > 0;
            };

            //================================================
            // 検索対象の品名に関連する品名の検索テーブルへの登録
            //================================================
            Action _RefItem = delegate()
            {
                string sql;
                // Walks the parts table downward. Each pass adds the KCODE children of codes
                // already in the search table that are not yet present, and it repeats while a
                // pass reports inserted rows. For example, selecting A with parts A→B and B→C adds
                // B, then C, then stops on a zero pass.
                sql = "Insert into " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " (CODE" + SqlHelper.DateUserStr(true) + ") " +
                        "Select Distinct p.KCODE" + SqlHelper.DateUserVal(true) + " " +
                        "From " + _SchemaSet(AppStartup.PrtsTbl, Main2FukuMode) + " p," + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " t " +
                        "Where t.CODE=p.CODE " +
                        "and " + SqlHelper.NotInOrNull("p.KCODE", "(Select CODE From " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + ")");
                int rtn = 0;
                do
                {
                    rtn = SqlHelper.ExeSQL(sql);
                } while (rtn > 0);

                // Adds one level of parents of any listed code, marked FLAG 'A'. These rows serve
                // only as markers for the next step and are deleted at the end.
                sql = "Insert into " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " (CODE,FLAG" + SqlHelper.DateUserStr(true) + ") " +
                        "Select Distinct p.CODE," + SqlHelper.MojiIns("A") + SqlHelper.DateUserVal(true) + " " +
                        "From " + _SchemaSet(AppStartup.PrtsTbl, Main2FukuMode) + " p," + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " t " +
                        "Where p.KCODE=t.CODE " +
                        "and " + SqlHelper.NotInOrNull("p.CODE", "(Select CODE From " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + ")");

                SqlHelper.ExeSQL(sql);

                // Repeatedly marks as 'C' unflagged codes that are children of any flagged row,
                // until no row changes. Continuing the example, a parent P of A (flag 'A') makes A
                // 'C', then B, then C in later passes.
                sql = "update " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " Set FLAG=" + SqlHelper.MojiIns("C") +
                        " where " + SqlHelper.IsNull("FLAG") +
                        " and CODE in (Select KCODE From " + _SchemaSet(AppStartup.PrtsTbl, Main2FukuMode) + " p," + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " t" +
                        " Where p.CODE=t.CODE" +
                        " and " + SqlHelper.IsNotNull("t.FLAG") + ")";
                int rtn2;
                do
                {
                    rtn2 = SqlHelper.ExeSQLNoInputDate(sql);
                } while (0 < rtn2);

                // ヘッダーに対応しないものを削除
                sql = "update " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " Set FLAG=" + SqlHelper.MojiIns("D") + " where " + SqlHelper.IsNull("FLAG", false) +
                " and " + SqlHelper.NotInOrNull("CODE", "(Select CODE From " + _SchemaSet(AppStartup.HeadTbl, Main2FukuMode) + ")");
                SqlHelper.ExeSQLNoInputDate(sql);

                // Finally removes the 'A' parent markers and the 'D' codes that have no header
                // row. The remaining rows are the codes the transfer will act on.
                string fMoji;
                fMoji = SqlHelper.MojiIns("A") + "," + SqlHelper.MojiIns("D");
                SqlHelper.ExeSQL("delete From " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " where FLAG in (" + fMoji + ")");
            };

            #endregion
            SqlHelper.SetNoLockCheck();
            // Nothing selected in the grid means nothing to transfer; the user is told and the
            // method returns false before any table is touched.
            if (SGrid.SelectedRows.Count <= 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(30982));    // 誘導メッセージ表示
                return false;
            }

            // Both search tables are emptied first: the source-side one and XSRCH in FukuDb. This
            // keeps codes from an earlier run out of this transfer.
            SqlHelper.TruncateTable(_SchemaSet(AppStartup.SrchTbl, Main2FukuMode), true);
            FukuDb.TruncateTable(FukuDb.Info.SchemaName + ".XSRCH", true);

            List<string> lstCode = new List<string>();
            // Reads the CODE cell of every selected row in selection order.
            if (1 <= SGrid.SelectedRows.Count)
            {
                string cd;
                foreach (DataGridViewRow iRow in SGrid.SelectedRows)
                {
                    cd = iRow.Cells["CODE"].Value.ToString();
                    lstCode.Add(cd);
                }
            }

            //================================
            // 検索マスターへデータを登録
            //================================
            _InsertInto(lstCode);

            //================================
            // 関連する品名の登録
            //================================
            _RefItem();
            // Shows the resulting search table in the right-hand pane, read from the source side
            // of the transfer.
            SearchDisplay.GetData(SearchDisplay.SelectOrgStr, " from " + _SchemaSet(AppStartup.SrchTbl, Main2FukuMode) + " s", SearchDisplay.WhereOrgStr, SearchDisplay.OrderByOrgStr, true, null, false);
            return true;

        }
        #endregion

        #region 検索対象マスターのコードを一覧見出し上に全て落とす
        /// <summary>
        /// 検索対象マスターのコードを一覧見出し上に全て落とす
        /// </summary>
        /// <param name="MoveModeTrueCopyFalse"></param>
        /// <param name="Dh"></param>
        /// <returns></returns>
        public bool CallSrchRelatedItem(bool MoveModeTrueCopyFalse, DataHouseControl Dh)
        {

            // The count of selected rows in the main pane is shown in the confirmation. Cancelling
            // returns false without changing any data.
            List<int> lst = MainDh.SelectedList(1, false);
            string msg;
            msg = MessageTranslator.TransMsg(41770) + "\r\n"
                + MessageTranslator.TransMsg(30633) + lst.Count + yearEx;
            if (!UiMessages.MsgDlg(msg))
            {
                return false;
            }

            try
            {
                // Clicks BtnLRRight unless its caption already equals AppGlobals.YoseMigiHe. That
                // caption is the state the search pane is shown in.
                if (BtnLRRight.Text != AppGlobals.YoseMigiHe)
                {
                    ClickInvoker.Click(BtnLRRight);
                }
                
                // The direction passed on is true exactly when the pane given is MainDh.
                // Exceptions from the search step are reported and turned into false.
                if (!SrchRelatedItem(Dh.Grid, (Dh == MainDh), lst)) return false;

                return true;
            }
            catch (Exception ex)
            {
                Err.Show(MessageTranslator.TransMsg(30983), ex);
                return false;
            }
        }
        #endregion

        #region 移動モード（検索対象）
        /// <summary>
        /// 移動モード（検索対象）
        /// </summary>
        private void BtnKensakuIdou_Click(object sender, EventArgs e)
        {
            CallSrchRelatedItem(true, ActiveDh);
        }
        #endregion

        #region コピーモード（検索対象）
        /// <summary>
        /// コピーモード（検索対象）
        /// </summary>
        private void BtnKensakuKo_Click(object sender, EventArgs e)
        {
            CallSrchRelatedItem(false, ActiveDh);
        }
        #endregion

        #region _MoveCopyTeimei 検索対象データの移動かコピー
        /// <summary>
        /// 検索対象のデータを移動またはコピーする
        /// </summary>
        /// <param name="LLM"></param>
        /// <param name="LLT"></param>
        /// <param name="TBCL"></param>
        /// <param name="msiMove"></param>
        /// <param name="main2FukuMode"></param>
        private void _MoveCopyTeimei(InventoryCalculator LLM, InventoryCalculator LLT, TxTable TBCL, bool msiMove, bool main2FukuMode)
        {
            Action act = delegate()
            {
                //列データの統一
                DataRowEditor tblMoto = new DataRowEditor(LLT);

                string mainColStr = "";
                DataRowEditor tblSaki = new DataRowEditor();

                // Extra filter on the search table. Only a move from main to sub limits itself to
                // rows whose FLAG is null; copies and sub-to-main moves use every search row of
                // this user.
                string wheMsiFuku;
                string sln;
                string insSql;
                string whe = "";
                if (msiMove)
                {
                    whe = " and " + LLM.IsNull("FLAG");
                }
                if (msiMove && (!main2FukuMode))
                {
                    whe = "";
                }
                mainColStr = "";

                // The two hiki tables are matched on OYACODE; every other table is matched on
                // CODE.
                if (TextExtensions.In(TBCL.SchemaTable, AppStartup.HikiTbl, AppStartup.HActTbl))
                {
                    wheMsiFuku = "OYACODE";
                }
                else
                {
                    wheMsiFuku = "CODE";
                }

                // The "where 1=2" query returns no rows, only the column schema, which gives the
                // explicit column list for the insert.
                tblSaki.GetSQL("select * from " + TBCL.SchemaTable + " where 1=2");

                foreach (DataColumn dc in tblSaki.Table.Columns)
                {
                    mainColStr = mainColStr + "," + dc.ColumnName;
                }

                // The list starts with a comma (e.g. ",A,B") and is trimmed to "A,B" before use.
                // An empty list means the table is skipped.
                if (TextExtensions.isNotNull(mainColStr))
                {
                    // In main-to-sub mode the target rows for these codes are deleted first, so
                    // the following insert replaces them instead of adding duplicates.
                    if (main2FukuMode)
                    {
                        LLT.ExeSQL("delete from " + _DBSet(TBCL.SchemaTable, main2FukuMode) +
                         " where " + wheMsiFuku + " in(select CODE from " + _SchemaSet(AppStartup.SrchTbl, main2FukuMode) + " where USERID=" +
                         LLM.MojiIns(AppGlobals.MyUserID) + whe + ")");
                    }

                    mainColStr = TextExtensions.RemoveStart(mainColStr, 1);
                    sln = " select " + mainColStr +
                            "\r\n from " + _SchemaSet(TBCL.SchemaTable, main2FukuMode) +
                            "\r\n where " + wheMsiFuku + " in(select CODE from " + _SchemaSet(AppStartup.SrchTbl, main2FukuMode) + " where USERID=" + LLM.MojiIns(AppGlobals.MyUserID) + whe + ")";


                    mainColStr = "(" + mainColStr + ")";
                    insSql = "insert into " + _DBSet(TBCL.SchemaTable, main2FukuMode) + mainColStr +
                        "\r\n" + sln;

                    #region システム制約無視
                    bool FiFlg;

                    // On SQL Server, the listed tables are inserted with IDENTITY_INSERT on so
                    // their identity values are carried over. It is switched off again right after
                    // the insert.
                    FiFlg = (LLT.DBType == TDBType.MSSQLType)
                    && (
                        TextExtensions.In(TBCL.SchemaTable,
                        AppStartup.GnkLTbl,
                        AppStartup.LRecTbl,
                        AppStartup.LRAcTbl,
                        AppStartup.LSAcTbl,
                        AppStartup.LHAcTbl,
                        AppStartup.LPAcTbl,
                        AppStartup.LSlpTbl,
                        AppStartup.LHikTbl,
                        AppStartup.TogoTbl,
                        AppStartup.LTogTbl,
                        AppStartup.MMstTbl,
                        AppStartup.TmplTbl
                        )
                    );

                    if (FiFlg)
                    {
                        LLT.ExeSQLNoInputDate("SET IDENTITY_INSERT " + _DBSet(TBCL.SchemaTable, main2FukuMode) + " ON");
                    }
                    #endregion


                    // For SeikTbl, the insert runs only when copying. Every other table is
                    // inserted in both modes.
                    if (TextExtensions.NotIn(TBCL.SchemaTable, AppStartup.SeikTbl) || (false == msiMove))
                    {
                        LLT.ExeSQL(insSql);
                    }


                    #region システム制約戻す
                    if (FiFlg)
                    {
                        LLT.ExeSQLNoInputDate("SET IDENTITY_INSERT " + _DBSet(TBCL.SchemaTable, main2FukuMode) + " OFF");
                    }
                    #endregion


                    // A move finishes by deleting the same code-matched rows from the source
                    // database.
                    if (msiMove)
                    {
                        LLM.ExeSQL("delete from " + _SchemaSet(TBCL.SchemaTable, main2FukuMode) +
                         " where " + wheMsiFuku + " in(select CODE from " + _SchemaSet(AppStartup.SrchTbl, main2FukuMode) + " where USERID=" +
                         LLM.MojiIns(AppGlobals.MyUserID) + whe + ")");
                    }
                }
            };


            act();

        }
        #endregion

        /// <summary>
        /// Whole-table variant with no code filter. The target table is emptied in main-to-sub
        /// mode, then every source row is copied across.
        /// </summary>
        private void _MoveCopyTeimeiEx(InventoryCalculator LLM, InventoryCalculator LLT, TxTable TBCL, bool main2FukuMode)
        {
            Action act = delegate()
            {
                //列データの統一
                DataRowEditor tblMoto = new DataRowEditor(LLT);

                string mainColStr = "";
                DataRowEditor tblSaki = new DataRowEditor();

                string sln;
                string insSql;

                mainColStr = "";

                tblSaki.GetSQL("select * from " + TBCL.SchemaTable + " where 1=2");

                foreach (DataColumn dc in tblSaki.Table.Columns)
                {
                    mainColStr = mainColStr + "," + dc.ColumnName;
                }

                if (TextExtensions.isNotNull(mainColStr))
                {
                    if (main2FukuMode)
                    {
                        LLT.ExeSQL("delete from " + _DBSet(TBCL.SchemaTable, main2FukuMode));
                    }

                    mainColStr = TextExtensions.RemoveStart(mainColStr, 1);
                    sln = " select " + mainColStr +
                          " from " + _SchemaSet(TBCL.SchemaTable, main2FukuMode);

                    mainColStr = "(" + mainColStr + ")";
                    insSql = "insert into " + _DBSet(TBCL.SchemaTable, main2FukuMode) + mainColStr +
                        "\r\n" + sln;


                    LLT.ExeSQL(insSql);

                }
            };

            act();
        }

        #region BtnMoveKens_Click 全部移動／コピー
        /// <summary>
        /// 対象テーブルのデータを本社と副DBの間で移動またはコピーする
        /// </summary>
        private void BtnMoveKens_Click(bool msiMove, bool main2FukuMode)
        {
            string msg;
            if (msiMove)
            {
                msg = MessageTranslator.TransMsg(30984);
            }
            else
            {
                msg = MessageTranslator.TransMsg(30985);
            }

            // The progress counter is sized to the number of defined tables and is advanced once
            // per table, including tables that are skipped.
            AppStartup.Counter.Start(msg, AppStartup.Teigi.Tables.Count, "", true);
            try
            {
                // Each database gets its own transaction, and all table copies below run inside
                // both.
                SqlHelper.BeginTrans(msg, false);
                FukuDb.BeginTrans(msg, false);

                if (main2FukuMode)
                {
                    // When sending from main, the head rows of the codes in the main search table
                    // are locked first.
                    SqlHelper.LockWithAllHead(" where CODE in(select CODE from " + AppStartup.SrchTbl + ")", true, "", false);
                }

                // If this call fails, both transactions are rolled back before the method returns.
                if (!FukuDb.SetSnapshotIsolationLevel(SystemSettings.DatabaseFuku))
                {
                    UiMessages.MsgBox("err");
                    SqlHelper.RBTrans(msg);
                    FukuDb.RBTrans(msg);
                    return;
                }

                foreach (TxTable TBCL in AppStartup.Teigi.Tables)
                {
                    // Only created, real tables with a CODE field, of the listed kinds, are
                    // transferred, apart from the four excluded log/search tables.
                    if (TBCL.TableType == TTableType.Table)
                    {
                        if (TextExtensions.NotIn(TBCL.SchemaTable, AppStartup.AActTbl, AppStartup.ATrnTbl, AppStartup.JrnlTbl, AppStartup.SrchTbl))
                        {
                            if (TextExtensions.In(TBCL.TableKind,
                                TTableKind.Kanri,
                                TTableKind.Master,
                                TTableKind.Transaction,
                                TTableKind.HaisMst,
                                TTableKind.HaisTran,
                                TTableKind.SrvcMst,
                                TTableKind.SrvcTran))
                            {
                                if (TBCL.GetFieldNameList.Contains("CODE"))
                                {
                                    if (TBCL.IsCreated == true)
                                    {
                                        // The source/target pair flips with direction: SqlHelper
                                        // to FukuDb from the main pane, FukuDb to SqlHelper from
                                        // the sub pane.
                                        if (main2FukuMode)
                                        {
                                            _MoveCopyTeimei(SqlHelper, FukuDb, TBCL, msiMove, main2FukuMode);
                                        }
                                        else
                                        {
                                            _MoveCopyTeimei(FukuDb, SqlHelper, TBCL, msiMove, main2FukuMode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    AppStartup.Counter.Count();
                }

                // Only when sending from main are these four tables copied in full, replacing
                // their contents in FukuDb.
                if (main2FukuMode)
                {
                    _MoveCopyTeimeiEx(SqlHelper, FukuDb, AppStartup.Teigi.GetTable(AppStartup.SectTbl), main2FukuMode);
                    _MoveCopyTeimeiEx(SqlHelper, FukuDb, AppStartup.Teigi.GetTable(AppStartup.CustTbl), main2FukuMode);
                    _MoveCopyTeimeiEx(SqlHelper, FukuDb, AppStartup.Teigi.GetTable(AppStartup.WorkTbl), main2FukuMode);
                    _MoveCopyTeimeiEx(SqlHelper, FukuDb, AppStartup.Teigi.GetTable(AppStartup.KoutTbl), main2FukuMode);
                }

                AppStartup.Counter.Stop();

                // The side that received the rows commits first, so a failure before the second
                // commit leaves moved rows on both sides instead of on neither.
                (main2FukuMode ? FukuDb : SqlHelper).EndTrans(msg);
                (main2FukuMode ? SqlHelper : FukuDb).EndTrans(msg);

                Redisplay(0);
            }
            catch (Exception ex)
            {
                // Any failure rolls back both transactions; the FukuDb rollback also receives the
                // exception.
                SqlHelper.RBTrans(msg);
                FukuDb.RBTransErr(msg, ex);
            }
            finally
            {
                // Runs on success, failure and the early return alike: both search tables are
                // emptied and the search pane is reloaded.
                AppStartup.Counter.Stop();
                SqlHelper.TruncateTable(_SchemaSet(AppStartup.SrchTbl, main2FukuMode), true);
                FukuDb.TruncateTable(FukuDb.Info.SchemaName + ".XSRCH", true);
                SearchDisplay.GetData(SearchDisplay.SelectOrgStr, " from " + _SchemaSet(AppStartup.SrchTbl, main2FukuMode) + " s", SearchDisplay.WhereOrgStr, SearchDisplay.OrderByOrgStr, true, null, false);
            }
        }
        #endregion

        #region BtnIdouHontai 完全に移動
        /// <summary>
        /// 完全に移動
        /// </summary>
        private void BtnIdouHontai(object sender, EventArgs e)
        {

            // Moves without refreshing the search table, so it acts on whatever codes that table
            // holds when clicked.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(36888) + yearEx)) return;

            BtnMoveKens_Click(true, ActiveDh == MainDh);
        }
        #endregion

        #region BtnCopyHontai 完全にコピー
        /// <summary>
        /// 完全にコピー
        /// </summary>
        private void BtnCopyHontai(object sender, EventArgs e)
        {
            // Copies using the current search-table contents, without a new search step.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(36889) + yearEx)) return;

            BtnMoveKens_Click(false, ActiveDh == MainDh);
        }
        #endregion

        #region 完全に移動（検索対象）
        /// <summary>
        /// 完全に移動（検索対象）
        /// </summary>
        private void BtnIdou_Click(object sender, EventArgs e)
        {

            // Two confirmations occur here: this one and the one inside CallSrchRelatedItem. The
            // move runs only if the search step returned true.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(35543) + yearEx)) return;
            if (CallSrchRelatedItem(true, ActiveDh))
            {
                BtnMoveKens_Click(true, ActiveDh == MainDh);
            }
        }
        #endregion

        #region 完全にコピー（検索対象）
        /// <summary>
        /// 完全にコピー（検索対象）
        /// </summary>
        private void BtnCopy(object sender, EventArgs e)
        {
            // Copy variant of the search-then-transfer flow; it runs only when the search step
            // succeeds.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(35544) + yearEx)) return;
            if (CallSrchRelatedItem(false, ActiveDh))
            {
                BtnMoveKens_Click(false, ActiveDh == MainDh);
            }
        }
        #endregion

        #region Fuku_TabCntMain_SelectedIndexChanged Tab切替に伴う移動/コピーボタンの文言切替
        /// <summary>
        /// Tab切替に伴う移動/コピーボタンの文言切替
        /// </summary>
        private void Fuku_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
        {

            // With the sub tab active, the drop-downs show the sub-tab captions and the copy
            // drop-down is disabled.
            if (TabCntMain.SelectedTab == this.TabMain)
            {
                DDBtnIdou.Text = idouTextMain;
                DDBtnCopy.Text = copyTextMain;
                DDBtnCopy.Enabled = true;
            }
            else
            {
                DDBtnIdou.Text = idouTextSub;
                DDBtnCopy.Text = copyTextSub;
                DDBtnCopy.Enabled = false;
            }


            // Re-arranges the header toolbars after the caption change.
            ClickInvoker.SortToolBar(this, this.PnlHeader);
        }
        #endregion
        #region DesNameFilter 見出し区分に基づいたフィルター
        /// <summary>
        /// Adds the checked and visible type filters to whereStr. Each filter is wrapped in
        /// parentheses, and they are joined with BetweenOr. For example, only the supplied-goods
        /// button checked gives "(h.DOFUKUSUU=5)" in its own parentheses. An empty result leaves
        /// whereStr combined with an empty string.
        /// </summary>
        public override string DesNameFilter(DataHouseControl Dh, string whereStr)
        {
            string dfStr = "";
            string mSection = "";
            // The joins to the item and section tables use the main tables for MainDh and FukuDb's
            // schema for SubDh. For any other pane mSection stays empty.
            if (Dh == MainDh)
            {
                mSection = " left join " + AppStartup.ItemTbl + " i on h.CODE= i.CODE and h.MAINBUMO = i.BUMO " +
                             "left join " + AppStartup.SectTbl + " s on i.VENDOR = s.BUMO ";
            }
            else if (Dh == SubDh)
            {
                mSection = " left join " + FukuDb.Info.SchemaName + ".XITEM i on h.CODE= i.CODE and h.MAINBUMO = i.BUMO " +
                           "left join " + FukuDb.Info.SchemaName + ".XSECT s on i.VENDOR = s.BUMO ";
            }

            //完成品
            if (Dh.BtnDesKansei.Visible && Dh.BtnDesKansei.Checked)
            {
                string wSql;

                // Finished goods: top-level rows (OYAK=0) whose DOFUKUSUU is not 5 or is null. No
                // join is needed, so FromWorkStr is left as is.
                wSql = "(h.OYAK=0) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
                if (wSql != "")
                {
                    dfStr = "(" + wSql + ")";
                }
            }
            if (Dh.BtnDesKout.Visible && Dh.BtnDesKout.Checked)
            {
                // Conditions on s.DESNAME need the joins above, so the working FROM clause is
                // rebuilt from FromOrgStr each time.
                Dh.FromWorkStr = Dh.FromOrgStr + mSection;

                string wSql;
                wSql = "(h.OYAK>0) and (h.OYAK<255) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
                wSql = SqlHelper.BetweenAnd(wSql, "(s.DESNAME like " + SqlHelper.MojiIns("WORK%") + ")");

                if (wSql != "")
                {
                    wSql = "(" + wSql + ")";
                    dfStr = SqlHelper.BetweenOr(dfStr, wSql);
                }
            }

            if (Dh.BtnDesGai.Visible && Dh.BtnDesGai.Checked)
            {
                Dh.FromWorkStr = Dh.FromOrgStr + mSection;

                string wSql;
                wSql = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
                wSql = SqlHelper.BetweenAnd(wSql, "(s.DESNAME like " + SqlHelper.MojiIns("GAIC%") + ")");

                if (wSql != "")
                {
                    wSql = "(" + wSql + ")";
                    dfStr = SqlHelper.BetweenOr(dfStr, wSql);
                }
            }

            //発注
            if (Dh.BtnDesHatu.Visible && Dh.BtnDesHatu.Checked)
            {
                Dh.FromWorkStr = Dh.FromOrgStr + mSection;

                string wSql;
                wSql = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
                wSql = SqlHelper.BetweenAnd(wSql, "(s.DESNAME like " + SqlHelper.MojiIns("SLIP%") + ")");

                if (wSql != "")
                {
                    wSql = "(" + wSql + ")";
                    dfStr = SqlHelper.BetweenOr(dfStr, wSql);
                }
            }
            // 支給品
            if (Dh.BtnDesShikyu.Visible && Dh.BtnDesShikyu.Checked)
            {

                string wSql;
                // Supplied goods are the only filter that selects DOFUKUSUU=5; every other filter
                // excludes it.
                wSql = "(h.DOFUKUSUU=5)";
                if (wSql != "")
                {
                    wSql = "(" + wSql + ")";
                    dfStr = SqlHelper.BetweenOr(dfStr, wSql);
                }
            }

            // The OR group is parenthesised so it binds as one unit when AND-ed onto whereStr.
            if (dfStr != "") dfStr = "(" + dfStr + ")";
            return SqlHelper.BetweenAnd(whereStr, dfStr);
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

        /// <summary>
        /// Designer setup. Search-only items call the Kensaku handlers. BtnIdou and BtnCopyKo run
        /// the transfer on the current search table, and BtnIdouKensaku and BtnCopyKensaku search
        /// first and then transfer.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QFukuForm));
            this.toolStrip1 = new ToolStrip();
            this.DDBtnIdou = new MacroDropDownButton();
            this.BtnKensakuIdou = new MacroMenuItem();
            this.BtnIdou = new MacroMenuItem();
            this.BtnIdouKensaku = new MacroMenuItem();
            this.DDBtnCopy = new MacroDropDownButton();
            this.BtnKensakuKo = new MacroMenuItem();
            this.BtnCopyKo = new MacroMenuItem();
            this.BtnCopyKensaku = new MacroMenuItem();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.toolStrip1);
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            this.PnlHeader.Controls.SetChildIndex(this.toolStrip1, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.SelectedIndexChanged += new EventHandler(this.Fuku_TabCntMain_SelectedIndexChanged);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.DDBtnIdou,
            this.DDBtnCopy});
            this.toolStrip1.Location = new System.Drawing.Point(727, 4);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(212, 25);
            this.toolStrip1.TabIndex = 21;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // DDBtnIdou
            // 
            this.DDBtnIdou.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DDBtnIdou.DropDownItems.AddRange(new ToolStripItem[] {
            this.BtnKensakuIdou,
            this.BtnIdou,
            this.BtnIdouKensaku});
            this.DDBtnIdou.Image = ((System.Drawing.Image)(resources.GetObject("DDBtnIdou.Image")));
            this.DDBtnIdou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DDBtnIdou.Name = "DDBtnIdou";
            this.DDBtnIdou.Size = new System.Drawing.Size(90, 22);
            this.DDBtnIdou.Text = MessageTranslator.TransMsg(9482);
            // 
            // BtnKensakuIdou
            // 
            this.BtnKensakuIdou.Name = "BtnKensakuIdou";
            this.BtnKensakuIdou.Size = new System.Drawing.Size(152, 22);
            this.BtnKensakuIdou.Text = MessageTranslator.TransMsg(10162);
            this.BtnKensakuIdou.ToolTipText = MessageTranslator.TransMsg(35413);
            this.BtnKensakuIdou.Click += new EventHandler(this.BtnKensakuIdou_Click);
            // 
            // BtnIdou
            // 
            this.BtnIdou.Name = "BtnIdou";
            this.BtnIdou.Size = new System.Drawing.Size(152, 22);
            this.BtnIdou.Text = MessageTranslator.TransMsg(30986);
            this.BtnIdou.ToolTipText = MessageTranslator.TransMsg(35414);
            this.BtnIdou.Click += new EventHandler(this.BtnIdouHontai);
            // 
            // BtnIdouKensaku
            // 
            this.BtnIdouKensaku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnIdouKensaku.Name = MessageTranslator.TransMsg(35415);
            this.BtnIdouKensaku.Size = new System.Drawing.Size(152, 22);
            this.BtnIdouKensaku.Text = MessageTranslator.TransMsg(35416);
            this.BtnIdouKensaku.ToolTipText = MessageTranslator.TransMsg(35417);
            this.BtnIdouKensaku.Click += new EventHandler(this.BtnIdou_Click);
            // 
            // DDBtnCopy
            // 
            this.DDBtnCopy.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DDBtnCopy.DropDownItems.AddRange(new ToolStripItem[] {
            this.BtnKensakuKo,
            this.BtnCopyKo,
            this.BtnCopyKensaku});
            this.DDBtnCopy.Image = ((System.Drawing.Image)(resources.GetObject("DDBtnCopy.Image")));
            this.DDBtnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DDBtnCopy.Name = "DDBtnCopy";
            this.DDBtnCopy.Size = new System.Drawing.Size(81, 22);
            this.DDBtnCopy.Text = MessageTranslator.TransMsg(10508);
            // 
            // BtnKensakuKo
            // 
            this.BtnKensakuKo.Name = "BtnKensakuKo";
            this.BtnKensakuKo.Size = new System.Drawing.Size(145, 22);
            this.BtnKensakuKo.Text = MessageTranslator.TransMsg(30987);
            this.BtnKensakuKo.ToolTipText = MessageTranslator.TransMsg(35418);
            this.BtnKensakuKo.Click += new EventHandler(this.BtnKensakuKo_Click);
            // 
            // BtnCopyKo
            // 
            this.BtnCopyKo.Name = "BtnCopyKo";
            this.BtnCopyKo.Size = new System.Drawing.Size(145, 22);
            this.BtnCopyKo.Text = MessageTranslator.TransMsg(30988);
            this.BtnCopyKo.ToolTipText = MessageTranslator.TransMsg(35419);
            this.BtnCopyKo.Click += new EventHandler(this.BtnCopyHontai);
            // 
            // BtnCopyKensaku
            // 
            this.BtnCopyKensaku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnCopyKensaku.Name = MessageTranslator.TransMsg(35420);
            this.BtnCopyKensaku.Size = new System.Drawing.Size(145, 22);
            this.BtnCopyKensaku.Text = MessageTranslator.TransMsg(35421);
            this.BtnCopyKensaku.ToolTipText = MessageTranslator.TransMsg(35422);
            this.BtnCopyKensaku.Click += new EventHandler(this.BtnCopy);
            // 
            // QFukuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "QFuku";
            this.Text = "QFuku";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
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
            this.SplitBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
