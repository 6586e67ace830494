/*
 * Rebuilds a flattened bill-of-materials table, AppStartup.MMstTbl, either for one end item or for
 * everything, and shows it in a read-only main grid with a history grid beside it. Each_Load lays
 * out the panels and prepares the date-range SQL fragments in the WG_TDATE and WG_SDATE fields.
 * PnlSyutoku_BtnGetData_Click then validates the input and asks for confirmation. Inside one
 * transaction it deletes the old rows and runs a single INSERT … WITH … SELECT built from those
 * fields plus per-level and per-process column lists. Moving through the main grid, by click or
 * scroll, reloads the history grid filtered on the current row's ContractId. Splitter positions
 * are read back in Each_AfterShown and saved in TX00_FormClosing under this form's Name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// A DataEntryForm whose main data house is shown as a read-only detail panel inside
    /// SPnlSyousai. SubDh, the history grid, sits in the other half of that splitter and has no
    /// edit buttons.
    /// </summary>
    public class BomMasterForm : DataEntryForm
    {
        /// <summary>
        /// フォームインスタンス
        /// </summary>
		public static BomMasterForm Instance;

        /// <summary>
        /// ライブラリ
        /// </summary>
        public DefaultFormLib2 FrmLib;

        public static Type FormType = typeof(BomMasterForm);

        private System.ComponentModel.IContainer components;
        public SplitContainer SPnlSyousai;
        private StatefulToolStrip BarSyutoku;
        private MacroButton BtnSyutoku;
        private ToolStripSeparator toolStripSeparator1;
        private MacroButton BtnKaisou;
        private TransactionPanel PnlSyutoku;
        private BindingCheckBox cBxGetAllData;
        private Button BtnGetData;
        private EditDbControl EdtSeihinCode;
        private Label label2;

        /// <summary>
        /// The FrmCnt flags are set before the base form builds its layout, so only the main detail
        /// area is created. Sub header, tab control, side panels, sub detail and tree view are all
        /// turned off. FrmLib is also exposed through the base Lib property.
        /// </summary>
        public BomMasterForm()
        {
            InitializeComponent();

            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;


            FrmLib = new DefaultFormLib2();
            this.Lib = FrmLib;
        }


        /// <summary>
        /// SQL fragments shared between Each_Load and the data-fetch handler. WG_TDATE and WG_SDATE
        /// are rebuilt on every load. WG_kai_, WG_lvl_ and WG_SAIKILVL are reassigned when the
        /// level loop reaches level 1 and then appended to, so each fetch starts them fresh.
        /// </summary>
        string WG_kai_ = "";
        string WG_lvl_ = "";
        string WG_SAIKILVL = "";
        string WG_TDATE = "";
        string WG_SDATE = "";




        /// <summary>
        /// The order of steps matters here. The data houses are attached to SPnlSyousai's panels
        /// before base.Each_Load runs, and navigator items are removed afterwards.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {

            // メインメイisanをメイ以外で使用する場合
            SPnlSyousai.Parent = PnlBaseMain.Panel1;
            SPnlSyousai.Dock = DockStyle.Fill;
            // Clears the main data house's field dictionary before SetMeiPnl registers
            // SPnlSyousai.Panel1 as its detail panel, so that panel is the one used.
            MainDh.Dict.Clear();
            MainDh.MeisaiPanel = SPnlSyousai.Panel1;
            MainDh.SetMeiPnl(MessageTranslator.TransMsg(44044), SPnlSyousai.Panel1);


            // Re-sorts the edit controls whenever the detail panel is resized.
            // MainMeiSarchWin_SizeChanged does the sorting.
            SPnlSyousai.Panel1.SizeChanged += new EventHandler(this.MainMeiSarchWin_SizeChanged);
            MainDh.SetReadOnlyAndColor(true);


            // サブヘッダ
            SetAllDh(
                ref SubDh, null, 1, null, false, null, SPnlSyousai.Panel2, null, false,
                true);
            SubData = SubDh.Database;

            // Detaches the data house's own row validation from the history grid, since that grid
            // is only viewed here and never edited.
            SubDh.Grid.RowValidating -= SubDh.On_g_RowValidating;

            SubDh.Grid.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            SubDh.Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

            SubDh.Navigator.Parent = SPnlSyousai.Panel2;
            // Gives the navigator's new parent (Panel2) the name of the SplitContainer that holds
            // it.
            SubDh.Navigator.Parent.Name = SubDh.Navigator.Parent.Parent.Name;
            SubDh.Navigator.Visible = true;
            SubDh.Navigator.Dock = DockStyle.Top;


            // The visibility toggle is checked and its buttons are shown as disabled, then the
            // toggle is removed from the navigator entirely. This leaves the history navigator
            // permanently visible.
            SubDh.BtnNavVisible.Checked = true;
            StatefulToolStrip.SetBtnsVisible(SubDh.BtnNavVisible, false);

            // 押せないだけでは分かりにくいので削除する
            SubDh.Navigator.Items.Remove(SubDh.BtnNavVisible);
            // ラベル
            ToolStripLabel SLB = new ToolStripLabel();
            SLB.Text = MessageTranslator.TransMsg(44126);
            SubDh.Navigator.Items.Insert(0, SLB);
            // Hiding the grip keeps the navigator from being dragged out of place by mistake.
            SubDh.Navigator.GripStyle = ToolStripGripStyle.Hidden;			// 誤操作防止

            base.Each_Load(sender, e);

            SPnlSyousai.BringToFront();


            // 編集ボタンを削除
            SubDh.Navigator.Items.Remove(SubDh.nvAdd);
            SubDh.Navigator.Items.Remove(SubDh.nvDel);
            SubDh.Navigator.Items.Remove(SubDh.nvPut);
            SubDh.Navigator.Items.Remove(SubDh.nvCancel);
            SubDh.Navigator.Items.Remove(SubDh.nvCopy);


            //問合せマスタ履歴表示
            MainDh.Grid.Click += new EventHandler(RReKId_Click);

            BtnKaisou.Visible = false;

            // Builds the dialect-specific date filters for the fetch. Today's date is formatted as
            // yyyymmdd, by CONVERT style 112 on SQL Server and by to_char elsewhere, then joined
            // with the literal '1' through SqlHelper.SQL.Joint(). The result must fall between
            // TDATE (or SDATE) and EDATE. A null start or end is replaced by a fixed literal so
            // the string comparison still yields a result.
            if (AppStartup.LedgerDb.DBType == AppGlobals.DBType1.SQLSVR)
            {
                WG_TDATE = " ((case when(" + SqlHelper.IsNull("TDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011")) + " else TDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") \r\n"
                                + " and (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991")) + " else EDATE end)) \r\n";

                WG_SDATE = " ((case when(" + SqlHelper.IsNull("SDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011")) + " else SDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") \r\n"
                                + " and (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991")) + " else EDATE end)) \r\n";
            }
            else
            {
                WG_TDATE = " ((case when(" + SqlHelper.IsNull("TDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011")) + " else TDATE end)<= (to_char(current_timestamp, "+SqlHelper.MojiIns("yyyymmdd") +") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ")\r\n"
                                + "and (to_char(current_timestamp, " + SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991")) + " else EDATE end))\r\n";

                WG_SDATE = " ((case when(" + SqlHelper.IsNull("SDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011")) + " else SDATE end)<= (to_char(current_timestamp, " + SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ")\r\n"
                                + "and (to_char(current_timestamp, " + SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE") + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991")) + " else EDATE end))\r\n";
            }

        }


        /// <summary>
        /// 明細パネルのサイズ変更時に項目を並べ直す
        /// </summary>
        private void MainMeiSarchWin_SizeChanged(object sender, EventArgs e)
        {
            // The arguments 0, true and false are passed through unchanged to
            // ClickInvoker.SortEditDb for the detail panel.
            ClickInvoker.SortEditDb(SPnlSyousai.Panel1, 0, true, false);
        }


        /// <summary>
        /// メイン行クリック時に履歴を表示
        /// </summary>
        private void RReKId_Click(object sender, EventArgs e)
        {
            // Skips the reload when the grid has no current row, when the main data is empty, or
            // when the current row is in Deleted state. This avoids reading ContractId from a row
            // that has no valid value.
            if (MainDh.Grid.CurrentRow == null)
            {
                return;
            }

            if (MainData.RecordCount == 0 || MainData.DbState.In(DataRowState.Deleted))
            {
                return;
            }


            // Filters the history grid to the current main row by its ContractId. The alias t2
            // belongs to the sub data house's own query.
            SubDh.GetSiboriData(" t2.CID=" + MainData.ContractId, "", true);
        }

        /// <summary>　メイン行カーソル変更時処理</summary>
        /// <param name="Dh"></param>
        /// <param name="e"></param>
        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            // The base scroll handling runs first. The history grid is reloaded only for the main
            // data house and only when a current row exists.
            base.On_AfterScroll(Dh, e);

            if (Dh == MainDh && MainDh.Grid.CurrentRow != null)
            {
                // Same guard as RReKId_Click, so an empty or deleted main row leaves the history
                // grid as it is.
                if (MainData.RecordCount == 0 || MainData.DbState.In(DataRowState.Deleted))
                {
                    return;
                }
                SubDh.GetSiboriData(" t2.CID=" + MainData.ContractId, "", true);
            }
        }

        /// <summary>
        /// 画面サイズ関連処理
        /// </summary>
        public override void Each_AfterShown()
        {
            base.Each_AfterShown();

            // A stored value of 0 means nothing was saved, so the main splitter falls back to 250.
            int PL = AppStartup.ClientDb.GetInt(this.Name, "SplitterDistance2", 0, AppGlobals.AttribType.prv);
            if (PL != 0)
                PnlBaseMain.SplitterDistance = PL;
            else
                PnlBaseMain.SplitterDistance = 250;

            // Moves the splitter by one pixel and back. Assigning the value it already has would
            // not count as a change, so this makes sure the restored distance is applied.
            PnlBaseMain.SplitterDistance = PnlBaseMain.SplitterDistance +1;
            PnlBaseMain.SplitterDistance = PnlBaseMain.SplitterDistance - 1;

            // The inner splitter falls back to its width minus 500. For example, a width of 1200
            // gives 700 for the detail panel and leaves 500 for the history grid.
            int P1 = AppStartup.ClientDb.GetInt(this.Name, "SplitterDistance1", 0, AppGlobals.AttribType.prv);

            if (P1 != 0)
                SPnlSyousai.SplitterDistance = P1;
            else
                SPnlSyousai.SplitterDistance = SPnlSyousai.Width - 500;
        }

        /// <summary>
        /// スプリッターのサイズ保存
        /// </summary>
        /// <param name="sender">イベント送信源</param>
        /// <param name="e">イベントデータ</param>
        public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both splitter distances are written under this.Name, which InitializeComponent sets.
            // Each_AfterShown reads them back under the same keys, so the key names and form Name
            // must stay consistent.
            int P1 = SPnlSyousai.SplitterDistance;
            AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, this.Name, "SplitterDistance1", "NONE", "", P1, decimal.Zero, "", AppGlobals.AttribType.prv);

            int P2 = PnlBaseMain.SplitterDistance;
            AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, this.Name, "SplitterDistance2", "NONE", "", P2, decimal.Zero, "", AppGlobals.AttribType.prv);

            base.TX00_FormClosing(sender, e);
        }


        void PnlSyutoku_BtnShowRowCount_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 表示データ一部クリア
        /// </summary>
        /// 
        void BtnSyutoku_BtClear_Click(object sender, EventArgs e)
        {
            // The input panel starts hidden (Visible = false in InitializeComponent). Switch is
            // called only when it is hidden, which brings it up. The product code and the all-data
            // check box are then reset.
            if (!PnlSyutoku.Visible)
            {
                PnlSyutoku.Switch();
            }
            EdtSeihinCode.SetStrVal("");
            cBxGetAllData.Checked = false;
        }


        /// <summary>
        /// 表示Data取得
        /// </summary>		
        private void PnlSyutoku_BtnGetData_Click(object sender, EventArgs e)
        {
            // CC is the CODE filter for validation and the WITH clause. DD is the ENDITEM filter
            // for the delete and the final WHERE. EE is the text appended to the confirmation
            // message. CcKaisou is the offset for first-level numbering. In all-data mode, CC and
            // DD stay empty and CcKaisou stays 0.
            string CC = "";
            string DD = "";
            string EE = "";
            int CcKaisou = 0;

            if (cBxGetAllData.Checked)
            {
                EE = MessageTranslator.TransMsg(44178);
            }
            else
            {
                // An empty product code without the all-data box checked shows a message naming
                // the check box and stops.
                if (TextExtensions.isNotNull(EdtSeihinCode._Value))
                {
                    CC = " CODE=" + SqlHelper.MojiIns(EdtSeihinCode._Value);
                    // Accepts the code only if it exists in HeadTbl and either has OYAK = 0 or
                    // never appears as KCODE in PrtsTbl. ReplaceOnce turns " CODE='X'" into "
                    // KCODE='X'" for the inner check. A code that fails shows a message and stops
                    // before anything is deleted.
                    if (TextExtensions.isNull(SqlHelper.GetStrField("Select CODE from " + AppStartup.HeadTbl + " where " + CC + " and (OYAK=0 or not exists(select KCODE from " + AppStartup.PrtsTbl + " where " + TextExtensions.ReplaceOnce(CC, "CODE", "KCODE", true) + "))")))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(44179));
                        return;
                    }


                    DD = " ENDITEM=" + SqlHelper.MojiIns(EdtSeihinCode._Value);
                    EE = EdtSeihinCode._Value;
                    // Reads the highest existing LVL01 number, counting empty values as 0. This
                    // runs before this item's rows are deleted. If the table holds LVL01 values 1,
                    // 2 and 5, CcKaisou becomes 5, and the new first-level rows are numbered from
                    // 6 by the lvl1 expression below.
                    CcKaisou = SqlHelper.GetInt("select MAX(case when LVL01 = " + SqlHelper.MojiIns("") + " then 0 else cast(LVL01 as int) end) from " + AppStartup.MMstTbl);
                }
                else
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(44180), cBxGetAllData.Text);
                    return;
                }
            }


            // Declining the confirmation shows a message and returns before the panel is switched
            // or the transaction begins.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(44181) + "\r\n"
                            + MessageTranslator.TransMsg(44182) + "\r\n"
                            + MessageTranslator.TransMsg(44183) + "\r\n\r\n"
                            + MessageTranslator.TransMsg(44184)
                            + EE))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(22929));
                return;
            }

            PnlSyutoku.Switch();

            // Timeout starts at the global command timeout. If an exception occurs before
            // SetTempCommandTimeout replaces it, the finally block still restores a valid value.
            int Timeout = AppGlobals.CommandTimeout;
            try
            {
                AppStartup.Counter.Start(MessageTranslator.TransMsg(44185), 2);
                AppStartup.Counter.Count_as1();

                SqlHelper.BeginTrans(MessageTranslator.TransMsg(44147));

                UiMessages.SetTempCommandTimeout(out Timeout);

                // With an end item, only that item's rows are deleted. In all-data mode, the whole
                // table is truncated.
                if (TextExtensions.isNotNull(DD))
                {
                    SqlHelper.ExeSQL("delete from " + AppStartup.MMstTbl + " where " + DD);
                }
                else
                {
                    SqlHelper.Ddl.Table.Truncate(AppStartup.MMstTbl);
                }

                string insert = "";
                string selectwith = "";
                string DY = "";
                string KW = "";
                string koKM = "";

                string koKU = "";
                string tvKU = "";
                string jiKU = "";

                // Emits a process column without null handling. For example, KUOKOUTIns(2,
                // "WCODE", "k2.") gives ",k2.WCODE as KOUTWCODE2". KUOKOUT gives the same alias
                // but wraps the column in a CASE that yields 0.
                Func<int, string, string, string> KUOKOUTIns = (no, col, prefix) => "," + prefix + col + " as KOUT" + col + no.ToString() + "\r\n";

                // Builds one lvlN column per hierarchy level, up to AppGlobals.KaisouSuu. Level 1
                // is numbered across all end items and offset by CcKaisou. Deeper levels restart
                // numbering for each ENDITEM. Each lvlN holds a number only on rows whose kai
                // equals N, and the empty string otherwise.
                for (int roopi = 1; roopi <= AppGlobals.KaisouSuu; ++roopi)
                {
                    if (roopi == 1)
                    {

                        if (AppStartup.LedgerDb.DBType == AppGlobals.DBType1.SQLSVR)
                        {
                            WG_kai_ = ",(case kai when 1 then cast(row_number() over(partition by saiki.kai order by saiki.lvl) +" + CcKaisou + " as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl1\r\n";
                        }
                        else
                        {
                            WG_kai_ = ",(case kai when 1 then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.kai order by saiki.lvl) +" + CcKaisou + " ) ") + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("")) +" end) as lvl1\r\n";
                        }
                        
                        WG_lvl_ = ",LVL01";
                        // WG_SAIKILVL copies each saikilvl.lvlN into LVLnn only for rows where
                        // i.main is above 0, and writes an empty value for the rest.
                        WG_SAIKILVL = ",(case when 0 < i.main then saikilvl.lvl1 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL01\r\n";
                    }
                    else
                    {
                        // Levels below 10 get a zero-padded column name and levels from 10 get a
                        // plain one. With KaisouSuu = 11, WG_lvl_ ends as
                        // ",LVL01,…,LVL09,LVL10,LVL11".
                        if (roopi < 10)
                        {
                            if (AppStartup.LedgerDb.DBType == AppGlobals.DBType1.SQLSVR)
                            {
                                WG_kai_ += ",(case kai when " + roopi.ToString() + " then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl" + roopi.ToString() + "\r\n";
                            }
                            else
                            {
                                WG_kai_ += ",(case kai when " + roopi.ToString() + " then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ") + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("")) + " end) as lvl" + roopi.ToString() + "\r\n";
                            }


                            WG_lvl_ += ",LVL0" + roopi.ToString();
                            WG_SAIKILVL += ",(case when 0 < i.main then saikilvl.lvl" + roopi.ToString() + " else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL0" + roopi.ToString() + "\r\n";
                        }
                        else
                        {
                            if (AppStartup.LedgerDb.DBType == AppGlobals.DBType1.SQLSVR)
                            {
                                WG_kai_ += ",(case kai when " + roopi.ToString() + " then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl" + roopi.ToString() + "\r\n";
                            }
                            else
                            {
                                WG_kai_ += ",(case kai when " + roopi.ToString() + " then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ") + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("")) + " end) as lvl" + roopi.ToString() + "\r\n";
                            }

                            WG_lvl_ += ",LVL" + roopi.ToString();
                            WG_SAIKILVL += ",(case when 0 < i.main then saikilvl.lvl" + roopi.ToString() + " else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL" + roopi.ToString() + "\r\n";
                        }

                    }
                }

                // 工程情報の取得
                for (int roopi = 1; roopi <= AppGlobals.KouteiSuu; ++roopi)
                {
                    koKU = "k" + roopi.ToString() +".";
                    tvKU = "tk" + roopi.ToString() +".";
                    jiKU = "jk" + roopi.ToString() +".";

                    // koKM (SELECT side) and DY (INSERT column list) must list the 19 process
                    // fields in the same order. The INSERT maps columns by position, not by alias.
                    koKM += KUOKOUT(roopi, "KBAN", koKU) + KUOKOUTIns(roopi, "WCODE", koKU) + KUOKOUTIns(roopi, "WNAME", koKU) + KUOKOUTIns(roopi, "VENDOR", koKU)
                                + KUOKOUT(roopi, "LEAD", koKU) + KUOKOUT(roopi, "KOUKI", koKU) + KUOKOUT(roopi, "TANIKOUKI", koKU) + KUOKOUT(roopi, "FURYOU", koKU)
                                + KUOKOUT(roopi, "TID", tvKU) + KUOKOUTIns(roopi, "VCODE", tvKU) + KUOKOUTIns(roopi, "TDATE", tvKU) + KUOKOUTIns(roopi, "EDATE", tvKU) + KUOKOUT(roopi, "TVOL", tvKU) + KUOKOUT(roopi, "SPRICE", tvKU)
                                + KUOKOUT(roopi, "PRICE", tvKU) + KUOKOUT(roopi, "TAXRATE", tvKU) + KUOKOUT(roopi, "TAXKUBU", tvKU)
                                + KUOKOUT(roopi, "DTIME", jiKU) + KUOKOUT(roopi, "STIME", jiKU);


                    KW += "left join kout k" + roopi.ToString() + " on i.JCODE = k" + roopi.ToString() + ".JCODE and k" + roopi.ToString()+ ".koutnum = " + roopi.ToString() + "\r\n" +
                            "left join jika_kout jk" + roopi.ToString() + " on i.CODE = jk" + roopi.ToString() + ".CODE and k" + roopi.ToString() + ".VENDOR = jk" + roopi.ToString() + ".VENDOR and k" + roopi.ToString() + ".WCODE = jk" + roopi.ToString() + ".WCODE\r\n" +
                            "left join tank tk" + roopi.ToString() + " on i.CODE = tk" + roopi.ToString() + ".CODE and k" + roopi.ToString() + ".VENDOR = tk" + roopi.ToString() + ".VENDOR and k" + roopi.ToString() + ".WCODE = tk" + roopi.ToString() + ".WCODE\r\n";

                    DY += ",KOUTKBAN" + roopi.ToString() +"\r\n" +
                          ",KOUTWCODE" + roopi.ToString() +"\r\n" +
                          ",KOUTWNAME" + roopi.ToString() +"\r\n" +
                          ",KOUTVENDOR" + roopi.ToString() +"\r\n" +
                          ",KOUTLEAD" + roopi.ToString() +"\r\n" +
                          ",KOUTKOUKI" + roopi.ToString() +"\r\n" +
                          ",KOUTTANIKOUKI" + roopi.ToString() +"\r\n" +
                          ",KOUTFURYOU" + roopi.ToString() +"\r\n" +
                          ",KOUTTID" + roopi.ToString() +"\r\n" +
                          ",KOUTVCODE" + roopi.ToString() +"\r\n" +
                          ",KOUTTDATE" + roopi.ToString() + "\r\n" +
                          ",KOUTEDATE" + roopi.ToString() + "\r\n" +
                          ",KOUTTVOL" + roopi.ToString() +"\r\n" +
                          ",KOUTSPRICE" + roopi.ToString() +"\r\n" +
                          ",KOUTPRICE" + roopi.ToString() +"\r\n" +
                          ",KOUTTAXRATE" + roopi.ToString() +"\r\n" +
                          ",KOUTTAXKUBU" + roopi.ToString() +"\r\n" +
                          ",KOUTDTIME" + roopi.ToString() +"\r\n" +
                          ",KOUTSTIME" + roopi.ToString() + "\r\n";
        
                }



                // SqlHelper.MakeWithKuForTogo receives the code filter, the level offset, both
                // date filters and the per-level numbering columns, and returns the WITH clause
                // that defines saikilvl.
                selectwith = SqlHelper.MakeWithKuForTogo(CC, CcKaisou, WG_SDATE, WG_TDATE, WG_kai_);

                string fldNam;
                string selectCmd;
                string fromCmd;
                string orderCmd;


                // The INSERT column list. Its order must match selectCmd column for column. For
                // example, saikilvl.kocode lands in CODE and saikilvl.oya (aliased CODE) lands in
                // OYACODE, because values are placed by position.
                fldNam = "TREE" + WG_lvl_ + "\r\n" +
                        ",SAIKILVL\r\n" +
                        ",TSTATUS\r\n" +
                        ",FLAG\r\n" +
                        ",ENDITEM\r\n" +
                        ",CODE\r\n" +
                        ",OYACODE\r\n" +
                        ",KEDA\r\n" +
                        ",OPT\r\n" +
                        ",SDATE\r\n" +
                        ",EDATE\r\n" +
                        ",NAME\r\n" +
                        ",TANI1\r\n" +
                        ",SIYOU\r\n" +
                        ",SIYOUW\r\n" +
                        ",SIYOUF\r\n" +
                        ",PRTSFURYOU\r\n" +
                        ",PRTSNOKANRI\r\n" +
                        ",DOFUKUSUU\r\n" +
                        ",DOSEIBAN\r\n" +
                        ",SEIBHKU\r\n" +
                        ",DORIREKIOYA\r\n" +
                        ",DORIREKIKO\r\n" +
                        ",DOLOT\r\n" +
                        ",MAINBUMO\r\n" +
                        ",PLANTID\r\n" +
                        ",PROJONLY\r\n" +
                        ",BUMO\r\n" +
                        ",BNAME\r\n" +
                        ",DESNAME\r\n" +
                        ",VENDOR\r\n" +
                        ",VENDORNAME\r\n" +
                        ",VENDORDESNAME\r\n" +
                        ",HOKAN\r\n" +
                        ",HOKANNAME\r\n" +
                        ",HOKANDESNAME\r\n" +
                        ",NEXTBUMO\r\n" +
                        ",BUNR\r\n" +
                        ",FIXLEVEL\r\n" +
                        ",DKAKU\r\n" +
                        ",KAKU\r\n" +
                        ",KOTEIM\r\n" +
                        ",STZAIK\r\n" +
                        ",LEAD\r\n" +
                        ",KOUKI\r\n" +
                        ",LEAD2\r\n" +
                        ",TANIKOUKI\r\n" +
                        ",KOUKI2\r\n" +
                        ",HOJYUU\r\n" +
                        ",KURIAGE\r\n" +
                        ",JCODE\r\n" +
                        ",KOUTHIKI\r\n" +
                        ",LOTH\r\n" +
                        ",LOTS\r\n" +
                        ",LOTS2\r\n" +
                        ",HIMOKU\r\n" +
                        ",FURYOU\r\n" +
                        ",LINKSLIP\r\n" +
                        ",NOKANRI\r\n" +
                        ",PICKKU\r\n" +
                        ",PICKLOTS\r\n" +
                        ",SPICKKU\r\n" +
                        ",HCTENKANRI\r\n" +
                        ",CHANGEKAKU\r\n" +
                        ",MAXZAIK\r\n" +
                        ",MINZAIK\r\n" +
                        ",MAXLOTH\r\n" +
                        ",MAXLOTS\r\n" +
                        ",LOTHT\r\n" +
                        ",LOTKIKAN\r\n" +
                        ",FLATJYUN\r\n" +
                        ",STZAIKEND\r\n" +
                        ",UCHIKIRI\r\n" +
                        ",MATOMEH\r\n" +
                        ",CALEM\r\n" +
                        ",HIKIKU\r\n" +
                        ",HIKILOTS\r\n" +
                        ",MINASIKUBU\r\n" +
                        ",MINASIGENDO\r\n" +
                        ",DOLOTBUNKATU\r\n" +
                        ",PCAPA\r\n" +
                        ",TANKAH\r\n" +
                        ",SSUMPRICE\r\n" +
                        ",PKET\r\n" +
                        ",GAKUJ\r\n" +
                        ",KANZANZ\r\n" +
                        ",KANZANP\r\n" +
                        ",KANZANZA\r\n" +
                        ",KANZANJ\r\n" +
                        ",KANZANV\r\n" +
                        ",KANZANK\r\n" +
                        ",TANI2\r\n" +
                        ",DFAKU\r\n" +
                        ",DFAKU2\r\n" +
                        ",DFJKU\r\n" +
                        ",DFJKU2\r\n" +
                        ",SETGRP\r\n" +
                        ",SETGRPRATIO\r\n" +
                        ",KIGENKUBU\r\n" +
                        ",KIGEN\r\n" +
                        ",ACTLIMIT\r\n" +
                        ",HIKILIMIT\r\n" +
                        ",REV\r\n" +
                        ",CHGGRP\r\n" +
                        ",DESNAMEGENP\r\n" +
                        ",GKU\r\n" +
                        ",CALEN\r\n" +
                        ",CALEPOWERN\r\n" +
                        ",SORTORDER\r\n" +
                        ",BUNRS\r\n" +
                        ",POWER\r\n" +
                        ",RATE\r\n" +
                        ",DOFLAT\r\n" +
                        ",DENPPATTERN\r\n" +
                        ",TANKSEARCHKU\r\n" +
                        ",SIME\r\n" +
                        ",CURRE\r\n" +
                        ",PAYEECODE\r\n" +
                        ",TID\r\n" +
                        ",VCODE\r\n" +
                        ",MAKERNAME\r\n" +
                        ",TDATE\r\n" +
                        ",TANKEDATE\r\n" +
                        ",TVOL\r\n" +
                        ",SPRICE\r\n" +
                        ",PRICE\r\n" +
                        ",TAXRATE\r\n" +
                        ",TAXKUBU\r\n" +
                        ",TANKHOKAN\r\n" +
                        ",DTIME\r\n" +
                        ",STIME\r\n" +
                        DY + "\r\n" +
                        SqlHelper.DateUserStr(false) + "\r\n";

                // Kakko is applied to the column list to form the INSERT's column part.
                insert = " insert into " + AppStartup.MMstTbl + "\r\n" +
                        UiMessages.Kakko(fldNam);
                // Every row uses TSTATUS = 0. Missing tank and actual-time values become 0 or an
                // empty string. Some section fields from b get fixed defaults when null, for
                // example POWER 8 and SIME 31. A SIYOUW of 0 is stored as 1.
                selectCmd = "select\r\n" +
                            "(case when 0 < i.main then saikilvl.tree else " + SqlHelper.MojiIns_Cast("") + " end) as TREE\r\n" +
                            WG_SAIKILVL +
                            ",saikilvl.lvl as SAIKILVL\r\n" +
                            ",0 as TSTATUS\r\n" +
                            ",saikilvl.FLAG as FLAG\r\n" +
                            ",saikilvl.ENDITEM as ENDITEM\r\n" +
                            ",saikilvl.kocode\r\n" +
                            ",saikilvl.oya as CODE\r\n" +
                            ",saikilvl.KEDA\r\n" +
                            ",saikilvl.OPT\r\n" +
                            ",saikilvl.SDATE\r\n" +
                            ",saikilvl.EDATE\r\n" +
                            ",h.NAME\r\n" +
                            ",h.TANI1\r\n" +
                            ",saikilvl.SIYOU\r\n" +
                            ",(case when saikilvl.SIYOUW <> 0 then saikilvl.SIYOUW else  1 end) as SIYOUW\r\n" +
                            ",saikilvl.SIYOUF\r\n" +
                            ",saikilvl.FURYOU as PRTSFURYOU\r\n" +
                            ",saikilvl.NOKANRI as PRTSNOKANRI\r\n" +
                            ",h.DOFUKUSUU\r\n" +
                            ",h.DOSEIBAN\r\n" +
                            ",h.SEIBHKU\r\n" +
                            ",h.DORIREKIOYA\r\n" +
                            ",h.DORIREKIKO\r\n" +
                            ",h.DOLOT\r\n" +
                            ",h.MAINBUMO\r\n" +
                            ",h.PLANTID\r\n" +
                            ",h.PROJONLY\r\n" +
                            ",i.BUMO\r\n" +
                            ",b.BNAME\r\n" +
                            ",b.DESNAME\r\n" +
                            ",i.VENDOR\r\n" +
                            ",v.BNAME as VENDORNAME\r\n" +
                            ",v.DESNAME as VENDORDESNAME\r\n" +
                            ",i.HOKAN\r\n" +
                            ",s3.BNAME as HOKANNAME\r\n" +
                            ",s3.DESNAME as HOKANDESNAME\r\n" +
                            ",i.NEXTBUMO\r\n" +
                            ",i.BUNR\r\n" +
                            ",i.FIXLEVEL\r\n" +
                            ",i.DKAKU\r\n" +
                            ",i.KAKU\r\n" +
                            ",i.KOTEIM\r\n" +
                            ",i.STZAIK\r\n" +
                            ",i.LEAD\r\n" +
                            ",i.KOUKI\r\n" +
                            ",i.LEAD2\r\n" +
                            ",i.TANIKOUKI\r\n" +
                            ",i.KOUKI2\r\n" +
                            ",i.HOJYUU\r\n" +
                            ",i.KURIAGE\r\n" +
                            ",i.JCODE\r\n" +
                            ",i.KOUTHIKI\r\n" +
                            ",i.LOTH\r\n" +
                            ",i.LOTS\r\n" +
                            ",i.LOTS2\r\n" +
                            ",i.HIMOKU\r\n" +
                            ",i.FURYOU\r\n" +
                            ",i.LINKSLIP\r\n" +
                            ",i.NOKANRI\r\n" +
                            ",i.PICKKU\r\n" +
                            ",i.PICKLOTS\r\n" +
                            ",i.SPICKKU\r\n" +
                            ",i.HCTENKANRI\r\n" +
                            ",i.CHANGEKAKU\r\n" +
                            ",i.MAXZAIK\r\n" +
                            ",i.MINZAIK\r\n" +
                            ",i.MAXLOTH\r\n" +
                            ",i.MAXLOTS\r\n" +
                            ",i.LOTHT\r\n" +
                            ",i.LOTKIKAN\r\n" +
                            ",i.FLATJYUN\r\n" +
                            ",i.STZAIKEND\r\n" +
                            ",i.UCHIKIRI\r\n" +
                            ",i.MATOMEH\r\n" +
                            ",i.CALEM\r\n" +
                            ",i.HIKIKU\r\n" +
                            ",i.HIKILOTS\r\n" +
                            ",i.MINASIKUBU\r\n" +
                            ",i.MINASIGENDO\r\n" +
                            ",i.DOLOTBUNKATU\r\n" +
                            ",i.PCAPA\r\n" +
                            ",i.TANKAH\r\n" +
                            ",i.SSUMPRICE\r\n" +
                            ",i.PKET\r\n" +
                            ",i.GAKUJ\r\n" +
                            ",i.KANZANZ\r\n" +
                            ",i.KANZANP\r\n" +
                            ",i.KANZANZA\r\n" +
                            ",i.KANZANJ\r\n" +
                            ",i.KANZANV\r\n" +
                            ",i.KANZANK\r\n" +
                            ",i.TANI2\r\n" +
                            ",i.DFAKU\r\n" +
                            ",i.DFAKU2\r\n" +
                            ",i.DFJKU\r\n" +
                            ",i.DFJKU2\r\n" +
                            ",i.SETGRP\r\n" +
                            ",i.SETGRPRATIO\r\n" +
                            ",i.KIGENKUBU\r\n" +
                            ",i.KIGEN\r\n" +
                            ",i.ACTLIMIT\r\n" +
                            ",i.HIKILIMIT\r\n" +
                            ", saikilvl.REV\r\n" +
                            ", saikilvl.CHGGRP\r\n" +
                            ", b.DESNAMEGENP\r\n" +
                            ", (case when b.GKU is null then 0 else b.GKU end)\r\n" +
                            ", (case when b.CALEN is null then 1 else b.CALEN end)\r\n" +
                            ", (case when b.CALEPOWERN is null then 1 else b.CALEPOWERN end)\r\n" +
                            ", (case when b.SORTORDER is null then 1 else b.SORTORDER end)\r\n" +
                            ", b.BUNRS\r\n" +
                            ", (case when b.POWER is null then 8 else b.POWER end)\r\n" +
                            ", (case when b.RATE is null then 0 else b.RATE end)\r\n" +
                            ", (case when b.DOFLAT is null then 0 else b.DOFLAT end)\r\n" +
                            ", b.DENPPATTERN\r\n" +
                            ", (case when b.TANKSEARCHKU is null then 1 else b.TANKSEARCHKU end)\r\n" +
                            ", (case when b.SIME is null then 31 else b.SIME end)\r\n" +
                            ", b.CURRE\r\n" +
                            ", b.PAYEECODE\r\n" +
                            ",(case when t.TID is not null then t.TID else  0 end) as TID\r\n" +
                            ",t.VCODE\r\n" +
                            ",t.MAKERNAME\r\n" +
                            ",(case when t.TDATE is not null then t.TDATE else  " + SqlHelper.MojiIns_Cast("") + " end) as TDATE\r\n" +
                            ",(case when t.EDATE is not null then t.EDATE else  " + SqlHelper.MojiIns_Cast("") + " end) as EDATE\r\n" +
                            ",(case when t.TVOL is not null then t.TVOL else  0 end) as TVOL\r\n" +
                            ",(case when t.SPRICE is not null then t.SPRICE else  0 end) as SPRICE\r\n" +
                            ",(case when t.PRICE is not null then t.PRICE else  0 end) as PRICE\r\n" +
                            ",(case when t.TAXRATE is not null then t.TAXRATE else  0 end) as TAXRATE\r\n" +
                            ",(case when t.TAXKUBU is not null then t.TAXKUBU else  0 end) as TAXKUBU\r\n" +
                            ",t.HOKAN\r\n" +
                            ",(case when ji.DTIME is not null then ji.DTIME else  0 end) as DTIME\r\n" +
                            ",(case when ji.STIME is not null then ji.STIME else  0 end) as STIME\r\n" +
                            koKM + "\r\n" +
                            SqlHelper.DateUserVal(false);


                // Item, sections (joined four times under different aliases), tank and jika_item
                // are all left joined, so a head row is kept even without matches. saikilvl is
                // added as a comma join, and the WHERE below ties it to h.CODE.
                fromCmd = " from " + AppStartup.HeadTbl + " h \r\n" +
                            " left join item i on i.CODE = h.CODE \r\n" +
                            " left join " + AppStartup.SectTbl + " b on i.BUMO = b.BUMO \r\n" +
                            " left join " + AppStartup.SectTbl + " v on i.VENDOR = v.BUMO \r\n" +
                            " left join " + AppStartup.SectTbl + " s3 on i.HOKAN = s3.BUMO \r\n" +
                            " left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO = s4.BUMO \r\n" +
                            " left join tank t on i.CODE = t.CODE and i.VENDOR = t.VENDOR \r\n" +
                            " left join jika_item ji on i.CODE = ji.CODE and i.VENDOR = ji.VENDOR \r\n" +
                            KW + "\r\n" +
                            " ,saikilvl \r\n";
                // The end-item filter is added to the WHERE only when DD is set. Rows are ordered
                // by level, code, main flag descending, then section.
                orderCmd = " where h.CODE = saikilvl.kocode " + SqlHelper.AndPlus(DD) + "\r\n" +
                            " order by saikilvl.lvl,h.CODE,i.main desc, i.BUMO \r\n";

                // On SQL Server the WITH clause is placed ahead of INSERT. Other databases get the
                // INSERT first and then WITH … SELECT, so the order of the pieces depends on
                // DBType.
                if (AppStartup.LedgerDb.DBType == AppGlobals.DBType1.SQLSVR)
                {
                    SqlHelper.ExeSQL(selectwith + insert + selectCmd + fromCmd + orderCmd);
                }
                else
                {
                    SqlHelper.ExeSQL(insert + selectwith + selectCmd + fromCmd + orderCmd);
                }

                AppStartup.Counter.Stop();


                // The main grid is redisplayed before EndTrans commits.
                Redisplay(0);

                SqlHelper.EndTrans(MessageTranslator.TransMsg(44147));

                UiMessages.MsgS(AppGlobals.EndMsg);
            }
            catch (Exception ex)
            {
                // Any failure rolls back the transaction through SqlHelper.RBTransErr.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(44147), ex);
            }
            finally
            {
                // The finally block runs on success, failure or rollback. It stops the progress
                // counter and restores the command timeout. It also reloads the history grid when
                // a valid main row is current, using the same guard as On_AfterScroll.
                AppStartup.Counter.Stop();
                UiMessages.ResetTempCommandTimeout(Timeout);

                // 履歴情報の再セット
                if (MainDh.Grid.CurrentRow != null && MainData.RecordCount != 0 && MainData.DbState.NotIn(DataRowState.Deleted))
                {
                    SubDh.GetSiboriData(" t2.CID=" + MainData.ContractId, "", true);
                }
            }
        }


        /// <summary>
        /// Same shape as KUOKOUTIns, but wraps the column in a CASE built by SqlHelper.SQL.Case,
        /// which yields 0 when the SqlHelper.IsNull0 test on the prefixed column holds. For
        /// example, KUOKOUT(1, "LEAD", "k1.") gives ",&lt;case on k1.LEAD&gt; as KOUTLEAD1".
        /// </summary>
        private string KUOKOUT(int roopi, string fldNam, string KU)
        {
            return "," + SqlHelper.SQL.Case("", new WhenThenPair(SqlHelper.IsNull0(KU + fldNam), "0"), KU + fldNam) + " as KOUT" + fldNam + roopi.ToString() + "\r\n";
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then passes the call
        /// to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the fetch toolbar to the header and creates SPnlSyousai. It also builds the input
        /// panel PnlSyutoku with the product code field, the all-data check box and the fetch
        /// button, starting hidden. The form's Name is set to "QMMst", which is the key used for
        /// the saved splitter settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BomMasterForm));
            this.SPnlSyousai = new System.Windows.Forms.SplitContainer();
            this.BarSyutoku = new StatefulToolStrip();
            this.BtnSyutoku = new MacroButton(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnKaisou = new MacroButton(this.components);
            this.PnlSyutoku = new TransactionPanel();
            this.cBxGetAllData = new BindingCheckBox();
            this.BtnGetData = new System.Windows.Forms.Button();
            this.EdtSeihinCode = new EditDbControl();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPnlSyousai)).BeginInit();
            this.SPnlSyousai.SuspendLayout();
            this.BarSyutoku.SuspendLayout();
            this.PnlSyutoku.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarSyutoku);
            this.PnlHeader.Controls.SetChildIndex(this.BarSyutoku, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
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
            // SPnlSyousai
            // 
            this.SPnlSyousai.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SPnlSyousai.Location = new System.Drawing.Point(394, 180);
            this.SPnlSyousai.Name = "SPnlSyousai";
            this.SPnlSyousai.Size = new System.Drawing.Size(150, 100);
            this.SPnlSyousai.TabIndex = 50;
            // 
            // BarSyutoku
            // 
            this.BarSyutoku._AllUpOnClosing = false;
            this.BarSyutoku.ClickThrough = false;
            this.BarSyutoku.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSyutoku.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSyutoku,
            this.toolStripSeparator1,
            this.BtnKaisou});
            this.BarSyutoku.Location = new System.Drawing.Point(850, 2);
            this.BarSyutoku.Name = "BarSyutoku";
            this.BarSyutoku.Size = new System.Drawing.Size(178, 25);
            this.BarSyutoku.TabIndex = 20;
            this.BarSyutoku.Text = "BarSyutoku";
            // 
            // BtnSyutoku
            // 
            this.BtnSyutoku._WriteSelectedRows = true;
            this.BtnSyutoku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSyutoku.Image = ((System.Drawing.Image)(resources.GetObject("BtnSyutoku.Image")));
            this.BtnSyutoku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSyutoku.Name = "BtnSyutoku";
            this.BtnSyutoku.Size = new System.Drawing.Size(70, 22);
            this.BtnSyutoku.Text = MessageTranslator.TransMsg(44144);
            this.BtnSyutoku.ToolTipText = MessageTranslator.TransMsg(44145);
            this.BtnSyutoku.Click += new System.EventHandler(this.BtnSyutoku_BtClear_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnKaisou
            // 
            this.BtnKaisou._WriteSelectedRows = true;
            this.BtnKaisou.CheckOnClick = true;
            this.BtnKaisou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKaisou.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKaisou.Image = ((System.Drawing.Image)(resources.GetObject("BtnKaisou.Image")));
            this.BtnKaisou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKaisou.Name = "BtnKaisou";
            this.BtnKaisou.Size = new System.Drawing.Size(59, 22);
            this.BtnKaisou.Text = MessageTranslator.TransMsg(44146);
            this.BtnKaisou.Click += new System.EventHandler(this.PnlSyutoku_BtnShowRowCount_Click);
            // 
            // PnlSyutoku
            // 
            this.PnlSyutoku._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.PnlSyutoku._BtnDoText = MessageTranslator.TransMsg(44147);
            this.PnlSyutoku._CanClose = true;
            this.PnlSyutoku._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.PnlSyutoku._HeaderText = MessageTranslator.TransMsg(44148);
            this.PnlSyutoku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlSyutoku.Controls.Add(this.cBxGetAllData);
            this.PnlSyutoku.Controls.Add(this.BtnGetData);
            this.PnlSyutoku.Controls.Add(this.EdtSeihinCode);
            this.PnlSyutoku.Controls.Add(this.label2);
            this.PnlSyutoku.Location = new System.Drawing.Point(12, 81);
            this.PnlSyutoku.MinimumSize = new System.Drawing.Size(100, 28);
            this.PnlSyutoku.Name = "PnlSyutoku";
            this.PnlSyutoku.OriginalHeight = 0;
            this.PnlSyutoku.Size = new System.Drawing.Size(364, 181);
            this.PnlSyutoku.TabIndex = 51;
            this.PnlSyutoku.Visible = false;
            // 
            // cBxGetAllData
            // 
            this.cBxGetAllData._PropertyName = "";
            this.cBxGetAllData._Text = MessageTranslator.TransMsg(44149);
            this.cBxGetAllData._UseSSBinding = false;
            this.cBxGetAllData.AutoSize = true;
            this.cBxGetAllData.Location = new System.Drawing.Point(49, 110);
            this.cBxGetAllData.Name = "cBxGetAllData";
            this.cBxGetAllData.Size = new System.Drawing.Size(140, 16);
            this.cBxGetAllData.TabIndex = 5;
            this.cBxGetAllData.Text = MessageTranslator.TransMsg(44149);
            this.cBxGetAllData.UseVisualStyleBackColor = true;
            // 
            // BtnGetData
            // 
            this.BtnGetData.Location = new System.Drawing.Point(129, 143);
            this.BtnGetData.Name = "BtnGetData";
            this.BtnGetData.Size = new System.Drawing.Size(75, 23);
            this.BtnGetData.TabIndex = 4;
            this.BtnGetData.Text = MessageTranslator.TransMsg(44147);
            this.BtnGetData.UseVisualStyleBackColor = true;
            this.BtnGetData.Click += new System.EventHandler(this.PnlSyutoku_BtnGetData_Click);
            // 
            // EdtSeihinCode
            // 
            this.EdtSeihinCode._BackColor = System.Drawing.Color.White;
            this.EdtSeihinCode._BxLeft = 123;
            this.EdtSeihinCode._Caption = MessageTranslator.TransMsg(40447);
            this.EdtSeihinCode._DataField = "CODE";
            this.EdtSeihinCode._DspOrder = 0;
            this.EdtSeihinCode._FieldType = AppGlobals.TFieldType.ftString;
            this.EdtSeihinCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtSeihinCode._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtSeihinCode._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdtSeihinCode._MaxLen = 0;
            this.EdtSeihinCode._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdtSeihinCode._OrgBxWidth = 0;
            this.EdtSeihinCode._OrgReadOnly = false;
            this.EdtSeihinCode._PullDownList = "";
            this.EdtSeihinCode._ReadOnly = false;
            this.EdtSeihinCode._RowCount = 0;
            this.EdtSeihinCode._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EdtSeihinCode._StrVal = "";
            this.EdtSeihinCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EdtSeihinCode._UseSearchBtn = true;
            this.EdtSeihinCode.BackColor = System.Drawing.SystemColors.Control;
            this.EdtSeihinCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtSeihinCode.Location = new System.Drawing.Point(34, 38);
            this.EdtSeihinCode.Name = "EdtSeihinCode";
            this.EdtSeihinCode.Size = new System.Drawing.Size(273, 21);
            this.EdtSeihinCode.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(46, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(174, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = MessageTranslator.TransMsg(44150);
            // 
            // BomMasterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Controls.Add(this.PnlSyutoku);
            this.Controls.Add(this.SPnlSyousai);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "QMMst";
            this.Text = "QMMst";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SPnlSyousai, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlSyutoku, 0);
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
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPnlSyousai)).EndInit();
            this.SPnlSyousai.ResumeLayout(false);
            this.BarSyutoku.ResumeLayout(false);
            this.BarSyutoku.PerformLayout();
            this.PnlSyutoku.ResumeLayout(false);
            this.PnlSyutoku.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
