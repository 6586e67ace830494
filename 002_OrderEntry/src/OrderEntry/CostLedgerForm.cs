/*
 * Shows cost-ledger rows in a main list and a sub list. When the order view (BtnPOrder00) is on
 * and an order number is entered, it rewrites the base query so amounts scale with saiki.vol.
 * After each load it appends one subtotal row per Himoku, tagged rmt, and one grand-total row,
 * tagged rmw, which cell formatting then partly blanks. BtnShuukeiAll rebuilds the aggregate table
 * GnkLTbl from actual records inside one transaction, walking each order's tree and reusing
 * SummarySet to add the same summary rows. Tab changes enable the BtnMeisai filter only on the sub
 * tab and remember the order-view state across the switch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
namespace OrderEntry
{
    /// <summary>
    /// 原価管理照会画面
    /// </summary>
    public class CostLedgerForm : DataEntryForm
    {
        /// <summary> 画面への参照。これ使いたい時用 </summary>
        public static CostLedgerForm Current;
        /// <summary>
        /// Same instance the constructor also assigns to the inherited Lib, so the base class and
        /// this form share one library object.
        /// </summary>
        public CostLedgerFormLib FrmLib;
        /// <summary>
        /// Remembers whether order view was on when the user left tab 0, so that returning to tab 0
        /// can switch it back on.
        /// </summary>
        private bool BtnPOrder00_Leave;
        private System.ComponentModel.IContainer components;
        private StatefulToolStrip BarPOrderHyouji;
        private MacroButton BtnShuukeiAll;
        private MacroButton BtnMeisai;
        /// <summary>
        /// Label that marks the per-Himoku subtotal rows; Each_Load replaces this initial value
        /// with part of the configured title.
        /// </summary>
        private string rmt = MessageTranslator.TransMsg(33524);				// "目標"
        /// <summary>
        /// Label that marks the grand-total row; Each_Load replaces it as well, and MakeFilter and
        /// BtnShuukeiAll_Click match rows against both labels.
        /// </summary>
        private string rmw = MessageTranslator.TransMsg(21505);				// "計画"
        public CostLedgerForm()
        {
            // 画面の条件表示や補助ボタンを出すか出さないか
            FrmCnt.UseMainMei = true;			// 左のメイン一覧
            FrmCnt.UseSubDh = true;				// 右の抽出結果一覧
            FrmCnt.UseTabCnt = true;			// 真ん中のTabControl
            FrmCnt.UseLeftPanel = false;		// 左の条件欄
            FrmCnt.UseSubMei = true;			// 右の本体にくっついてるDgridView
            FrmCnt.UseRightPanel = false;		// 右の本体の条件
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBtnKousei = false;

            InitializeComponent();

            FrmLib = new CostLedgerFormLib();
            // The base class reaches the library through Lib, so it must point at the object just
            // created.
            Lib = FrmLib;
        }
        public override void Each_Load(Object sender, EventArgs e)
        {
            // 自分専用のボタンなど
            BarPOrderHyouji.Items.Remove(BtnMeisai);
            BarPOrderHyouji.Items.Add(BtnPOrder00);
            BarPOrderHyouji.Items.Add(BtnTreeSeib00);
            BarPOrderHyouji.Items.Add(CmbSeiban00);
            BarPOrderHyouji.Items.Add(EditEda00);
            BarPOrderHyouji.Items.Add(EditBun00);
            BarPOrderHyouji.Items.Add(BtnMeisai);
            // Stays disabled until tab index 1 is selected (see
            // On_TabCntMain_SelectedIndexChanged).
            BtnMeisai.Enabled = false;
            BtnPOrder00_Leave = false;

            foreach (Object obj in BarPOrderHyouji.Items)
            {
                // 筐体のつくりのせいで、ToolStripItemはVisible=falseで使えない設定になっているんです。Show/Hideするんです。
                ((ToolStripItem)obj).Visible = true;
            }

            BtnTreeSeib00.Image = BRABERIO.Properties.Resources.TreeView2;
            SetHint(BtnTreeSeib00, MessageTranslator.TransMsg(33526));
            BtnTreeSeib00.Click += new EventHandler(On_BtnTreeSeib_Click);

            // Clicking a row in the main grid copies its order keys into the toolbar fields
            // (MainDh_Click).
            this.MainDh.Grid.Click += new EventHandler(this.MainDh_Click);
            SetHint(BtnPOrder00, MessageTranslator.TransMsg(33839));
            SetHint(BtnMeisai, MessageTranslator.TransMsg(39549));
            // When MakeSummaryGnkL is set, the aggregation stores only rmt/rmw rows, which is
            // exactly what this filter button would narrow to, so it is hidden.
            BtnMeisai.Visible = !AppStartup.Network.MakeSummaryGnkL;

            rmw = AppStartup.Network.GnkLTitle;
            // CutStr takes rmw by ref, so both labels come from the one configured title: rmt gets
            // the returned value and rmw keeps whatever CutStr leaves in it.
            rmt = AppStartup.Ui.CutStr(ref rmw);

            // ATシステムの実績導入時は原価管理登録経由ではないので原価管理項目ATIME,ADTIMEに値を入れない。
            // 画面見直しのためこのフォームでは項目を利用しない。
            if (AppStartup.Network.UseATAct && MainDh.Grid.GridExist("ADTIME"))
            {
                // Only ADTIME is checked for existence, and both columns are then removed
                // together.
                MainDh.Grid.Columns.Remove("ADTIME");
                MainDh.Grid.Columns.Remove("ATIME");
            }
        }
        public override void Each_Shown(Object sender, EventArgs e)
        {
            // Toggles are reset only when CaleOpened is set; otherwise they keep their previous
            // state.
            if (!CaleOpened)
            {
                return;
            }
            BtnPOrder00.Checked = false;
            BtnShuukeiAll.Checked = false;
            BtnMeisai.Checked = false;
        }
        public override void On_BtnTreeSeib_Click(Object sender, EventArgs e)
        {
            // 仕番を入力してない状態なら実施しない
            if (CmbSeiban00.Text.isNull())
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(33527));				// 仕番が選択されていません。
                return;
            }

            // 伝票ツリーを呼び出す
            SharedState.Vocabulary.FormShow(SlipTreeForm.SlipTreeFormType, null, "", AppStartup.FileLib.fcSSlip);
            SlipTreeForm.Frm.BringToFront();
            SlipTreeForm.Frm.LinkedEdt = null;
            SlipTreeForm.Frm.BtnTekiyou01.Enabled = false;

            // Must be set before the simulated click below, because that click expands the tree
            // for whatever order number is in this field.
            SlipTreeForm.Frm.CmbSeiban00.Text = this.CmbSeiban00.Text;
            SlipTreeForm.Frm.OwnerFrm = this;

            // BtnPOrder00を押した事にして展開
            SharedState.Vocabulary.Click(SlipTreeForm.Frm.BtnPOrder00, true);
        }
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // The base class builds the whole statement, and this override only edits the strings
            // it produced.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);

            // The query is changed only in order view with an order number present; otherwise the
            // base query runs unchanged.
            if (BtnPOrder00.Checked && CmbSeiban00.Text.isNotNull())
            {
                // Unit-price expression, which is the plain ATANK column unless the branch below
                // replaces it.
                string cXP00 = "g.ATANK";
                // With CostViewKoutei off and KouteiType 1, the unit price is recomputed: rows
                // with KBAN 0 and a JCODE use KOUNYUUGAKU, others use AGAKU, divided by JITU0 and
                // cast with PeriodTanka precision. For example, 1200 / 4 gives an ATANK of 300.
                if (!AppStartup.Network.CostViewKoutei && AppStartup.Network.KouteiType == 1)
                {
                    string cXP01 = "(case when g.KBAN=0 and " + SqlHelper.IsNotNull("g.JCODE") + " then g.KOUNYUUGAKU else g.AGAKU end)";
                    cXP00 = "(cast(" + cXP01 + " / g.JITU0" + SqlHelper.DecimalTypeSuffix(AppStartup.Network.PeriodTanka) + ")";
                    // The computed expression keeps the alias ATANK, so the column name seen by
                    // the grid stays the same.
                    SelectStr = SelectStr.ReplaceUpLw(",g.ATANK", "," + cXP00 + " as ATANK");
                }
                // Removes the base placeholder columns so that the real AGAKU, VOL and SGAKU
                // appended below are not duplicated.
                SelectStr = SelectStr.ReplaceUpLw(",MK,0 as AGAKU,JITU0 as VOL,0 as SGAKU", "");
                // NotEqOrNull gives 0 for rows whose MK is 'P' and the product for any other MK,
                // including null. For example, STANK 50 with vol 3 gives an SGAKU of 150, and a
                // unit price of 300 gives an AGAKU of 900.
                SelectStr = SelectStr
                    + ",\r\n"
                    + "case when " + SqlHelper.NotEqOrNull("g.MK", SqlHelper.MojiIns("P")) + " then g.STANK*saiki.vol else 0 end "
                    + " as SGAKU, "
                    + "case when " + SqlHelper.NotEqOrNull("g.MK", SqlHelper.MojiIns("P")) + " then " + cXP00 + " * saiki.vol else 0 end" + " as AGAKU"
                    + ",saiki.vol as VOL";
                // Pos returns -1 when there is no ORDER BY yet. An existing clause gets MK desc as
                // a further key; otherwise a new clause is started.
                if (OrderByStr.ToUpper().Pos("ORDER BY ") >= 0)
                {
                    OrderByStr += ",g.MK desc";
                }
                else
                {
                    OrderByStr = "order by g.MK desc";
                }
            }
        }
        /// <summary>
        /// Does nothing and does not call base, so no calculated fields are filled for this form.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
        }
        public override void On_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataHouseControl dh = ((OrderGrid)sender).OwnerDh;
            // Returns before any cell is read when the event refers to a row index at or past
            // RowCount.
            if (e.RowIndex >= dh.Grid.RowCount)
                return;

            // 親
            base.On_CellFormatting(sender, e);

            string pName = ((OrderGrid)sender).Columns[e.ColumnIndex].DataPropertyName;

            // Summary rows are recognised by a PORDER equal to rmt or rmw. Only the listed columns
            // keep their values, and every other cell is shown empty.
            if (dh.Grid["PORDER", e.RowIndex].Value.isNotNull()
                && dh.Grid["PORDER", e.RowIndex].Value.ToString().In(rmt, rmw))
            {
                if (pName.NotIn("PORDER", "HIMOKU", "SGAKU", "AGAKU", "VMTIME", "OYAORDER", "OYAEDA", "OYACODE", "OYANAME"))
                {
                    e.Value = "";
                }
                // Only the grand-total row (rmw) gets a white background.
                if (dh.Grid["PORDER", e.RowIndex].Value.ToString() == rmw)
                {
                    dh.Grid[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.White;
                }
            }

            // ツリー表示の時は表示をちょいと変える
            if (pName == "tree"
                && e.Value.isNotNull()
                && dh.Grid.GetGridStr("MK", e.RowIndex, true) == "H")
            {
                e.Value = e.Value.ToString().Substr(0, e.Value.ToString().Length - 2) + "    -";
            }

            // Zero values in these columns are shown as empty cells instead of 0; ConvD turns the
            // cell value into a number for the test.
            if (pName.In("ADTIME", "ATIME", "VMTIME", "ARATE") && AppStartup.Ui.ConvD(e.Value) == 0)
            {
                e.Value = "";
            }

            if (pName.In("DTIME", "STIME", "RATE") && AppStartup.Ui.ConvD(e.Value) == 0)
            {
                e.Value = "";
            }

            // Outside order view the main grid shows a fixed message in AGAKU/SGAKU, since the
            // volume-scaled amounts are only selected by PrepareSQL in order view.
            if ((object)dh == (object)this.MainDh && !BtnPOrder00.Checked)
            {
                if (pName.In("AGAKU", "SGAKU"))
                {
                    e.Value = MessageTranslator.TransMsg(33528);
                }
            }
        }
        public override void On_BtnKousei_Click(Object sender, EventArgs e)
        {
            // Pressing BtnPOrder00 first switches to the main tab, so the base handler runs with
            // TabMain selected.
            if (sender == BtnPOrder00 && TabCntMain.SelectedTab != TabMain)
            {
                this.TabCntMain.SelectedTab = TabMain;
            }
            base.On_BtnKousei_Click(sender, e);
        }
        // ↓↓ Events ↓↓
        // *************
        private void MainDh_Click(object sender, EventArgs e)
        {
            // 左メイン画面からこの画面を開くとそのままパラメータ連動する。
            if (sender == MainDh.Grid)
            {
                // Takes the order number, process branch and portion of the clicked main-grid row.
                CmbSeiban00.Text = MainData.POrder;
                EditEda00.Text = MainData.ProcessBranch.ToString();
                EditBun00.Text = MainData.Portion.ToString();
            }
        }
        // ↑↑ Events ↑↑
        // *************

        // ↓↓ Methods ↓↓
        // *************
        private void SummarySet(DataRowEditor Db, bool miseOnly)
        {
            // An empty result gets no summary rows.
            if (!Db.ExistRecord)
                return;

            // Keyed by Himoku, so the subtotal rows come out in ascending Himoku order.
            SortedList<Int32, ProductionCostLot> hyouji = new SortedList<int, ProductionCostLot>();
            ProductionCostLot hyouji1 = new ProductionCostLot();

            // 仕番指定して線画面なら
            if (BtnPOrder00.Checked && CmbSeiban00.Text.isNotNull() || miseOnly)
            {
                decimal dSgaku = 0, dPtime = 0, dAgaku = 0, dVMTime = 0;
                // The do/while runs at least once, which relies on the ExistRecord check above.
                Db.First();
                do
                {
                    // Also writes the volume-scaled amounts back into each detail row. For
                    // example, ATank 300 with Volume2 2 gives an AdjustedAmount of 600.
                    Db.AdjustedAmount = Db.ATank * Db.Volume2;
                    Db.SubtotalAmount = Db.SurplusTank * Db.Volume2;
                    dSgaku += Db.SurplusTank * Db.Volume2; //切替え費用
                    dPtime += Db.DTime + Db.STime * Db.Volume2;
                    dAgaku += Db.ATank * Db.Volume2; //計画金額
                    dVMTime += Db.VMTime;

                    // Accumulates SGaku, AGaku and VMTime per Himoku, creating the entry on the
                    // first row for that Himoku.
                    int iHim = Db.Himoku;
                    if (hyouji.ContainsKey(iHim))
                    {
                        hyouji1 = hyouji[iHim];
                        hyouji1.SGaku += Db.SurplusTank * Db.Volume2;			// 切替え費用
                        hyouji1.AGaku += Db.ATank * Db.Volume2;			// 計画金額
                        hyouji1.VMTime += Db.VMTime;
                        hyouji[iHim] = hyouji1;
                    }
                    else
                    {
                        hyouji1.SGaku = Db.SurplusTank * Db.Volume2;			// 切替え費用
                        hyouji1.AGaku = Db.ATank * Db.Volume2;			// 計画金額
                        hyouji1.VMTime = Db.VMTime;
                        hyouji.Add(iHim, hyouji1);
                    }
                } while (Db.Next());

                // The summary rows are appended only after the loop has finished, so they are
                // never read back into the sums.
                foreach (KeyValuePair<int, ProductionCostLot> kv in hyouji)
                {
                    // 計画を準線に追加
                    Db.AddRow(true);
                    Db.POrder = rmt;				// "目標"
                    Db.Himoku = kv.Key;
                    Db.SubtotalAmount = kv.Value.SGaku;
                    Db.AdjustedAmount = kv.Value.AGaku;
                    Db.VMTime = kv.Value.VMTime;
                }

                // 合計を準線に追加
                Db.AddRow(true);
                Db.POrder = rmw;				// "計画"
                // Fixed Himoku 999 marks the grand-total row.
                Db.Himoku = 999;
                Db.SubtotalAmount = dSgaku;
                Db.AdjustedAmount = dAgaku;
                Db.VMTime = dVMTime;
                Db.AcceptChanges();
            }
        }
        // ↑↑ Methods ↑↑
        // *************
        public override void AfterGetData(DataHouseControl Dh)
        {
            // Runs after every load of any list; SummarySet itself decides, from the toggles,
            // whether to add rows.
            this.SummarySet(Dh.Database, false);
        }

        public override string MakeFilter(DataHouseControl Dh)
        {
            string Filter;
            // Sub list: with BtnMeisai checked, only rows whose PORDER is rmt or rmw pass.
            // BetweenAnd joins this with the base filter and skips an empty part.
            if ((object)Dh == (object)SubDh)
            {
                Filter = "";
                if (BtnMeisai.Checked)
                {
                    Filter = " g.PORDER in (" + SqlHelper.MojiIns(rmt) + "," + SqlHelper.MojiIns(rmw) + ") ";
                }
                return SqlHelper.BetweenAnd(Filter, base.MakeFilter(Dh));
            }

            // Other lists use the same process condition as kouteiCond in BtnShuukeiAll_Click:
            // JCODE null or KBAN non-zero when CostViewKoutei is on, otherwise only KBAN 0.
            if (AppStartup.Network.CostViewKoutei)
            {
                Filter = "(" + SqlHelper.IsNull("g.JCODE", false) + " or (KBAN<>0))";
            }
            else
            {
                Filter = "KBAN=0";
            }
            return SqlHelper.BetweenAnd(Filter, base.MakeFilter(Dh));
        }

        // 線画面／切替単価表示画面点滅ぼたん
        private void BtnMeisai_Click(Object sender, EventArgs e)
        {
            // BtnMeisai and BtnAll exclude each other. Checking this one unchecks BtnAll, and
            // SaiHyoujiSub(0) then reloads.
            if (BtnMeisai.Checked)
            {
                this.ActiveDh.BtnAll.Checked = false;
            }
            SaiHyoujiSub(0);
        }
        public override void On_BtnAll_Click(Object sender, EventArgs e)
        {
            // Clears BtnMeisai only while it is enabled, which is only on tab index 1.
            if (ActiveDh.BtnAll.Checked && BtnMeisai.Enabled)
            {
                BtnMeisai.Checked = false;
            }
            base.On_BtnAll_Click(sender, e);
        }

        public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the logic in the designer.
            if (this.DesignMode)
                return;

            base.On_TabCntMain_SelectedIndexChanged(sender, e);
            BtnMeisai.Enabled = TabCntMain.SelectedIndex == 1;

            // 線画面ボタンが事前に押されてたのなら、TabCntMainで戻った時にそのまま線画面に戻してみる
            if (TabCntMain.SelectedIndex == 1)
            {
                // Leaving for tab 1 saves the order-view state and turns it off. Returning to tab
                // 0 restores it, and other tab indices change nothing.
                BtnPOrder00_Leave = this.BtnPOrder00.Checked;
                this.BtnPOrder00.Checked = false;
            }
            if (TabCntMain.SelectedIndex == 0 && this.BtnPOrder00_Leave == true)
            {
                this.BtnPOrder00.Checked = true;
            }
        }

        // 実績から原価集計を作成する
        private void BtnShuukeiAll_Click(object sender, EventArgs e)
        {
            TResultRc[] res;
            // Seven inputs: six text fields, res[0] to res[5], and a checkbox, res[6], that
            // defaults to "1". Any button other than Jikkou aborts before the transaction starts.
            if (AppStartup.Ui.InputQuery(MessageTranslator.TransMsg(21388), MessageTranslator.TransMsg(33529),
                    new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel },
                    "", MessageTranslator.TransMsg(33530), "", TIQType.Txt,
                    "", MessageTranslator.TransMsg(33531), "", TIQType.Txt,
                    "", MessageTranslator.TransMsg(21422), "", TIQType.Txt,
                    "", MessageTranslator.TransMsg(33532), "", TIQType.Txt,
                    "", MessageTranslator.TransMsg(33533), "", TIQType.Txt,
                    "", MessageTranslator.TransMsg(33534), "0", TIQType.Txt,
                    "", MessageTranslator.TransMsg(33535), "1", TIQType.Cbx,
                    out res, null) != DialogButton.Jikkou)
            {
                return;
            }

            try
            {
                // All deletes and inserts run in one transaction: EndTrans commits at the end, and
                // any exception goes to RBTransErr.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(3814), true);

                string dateFrom = res[0].ResultStr;
                string dateTo = res[1].ResultStr;
                string vendor = res[2].ResultStr;
                string partName = res[3].ResultStr;
                string code = res[4].ResultStr;
                string oyak = res[5].ResultStr;

                string whereFrom = "";
                string whereTo = "";
                string whereVendor = "";
                string whereName = "";
                string whereCode = "";
                string whereOyak = "";
                string headJoin = "";
                string where = "";

                if (dateFrom.isNotNull())
                {
                    whereFrom = " s.FDATE>=" + SqlHelper.MojiIns(dateFrom);
                }
                if (dateTo.isNotNull())
                {
                    whereTo = " s.FDATE<=" + SqlHelper.MojiIns(dateTo);
                }
                if (vendor.isNotNull())
                {
                    whereVendor = " s.VENDOR=" + SqlHelper.MojiIns(vendor);
                }
                if (partName.isNotNull())
                {
                    // The part-name and OYAK filters both need the header table joined on CODE.
                    // headJoin is assigned the same text in both cases, so the table appears once
                    // even if both filters are given.
                    whereName = " h.NAME=" + SqlHelper.MojiIns(partName) + " and h.CODE=s.CODE";
                    headJoin = "," + AppStartup.HeadTbl + " h";
                }
                if (code.isNotNull())
                {
                    whereCode = " s.CODE=" + SqlHelper.MojiIns(code);
                }
                if (oyak.isNotNull())
                {
                    whereOyak = " h.OYAK=" + SqlHelper.MojiIns(oyak) + " and h.CODE=s.CODE";
                    headJoin = "," + AppStartup.HeadTbl + " h";
                }

                where = whereFrom;
                where = SqlHelper.BetweenAnd(where, whereTo);
                where = SqlHelper.BetweenAnd(where, whereVendor);
                where = SqlHelper.BetweenAnd(where, whereName);
                where = SqlHelper.BetweenAnd(where, whereCode);
                where = SqlHelper.BetweenAnd(where, whereOyak);
                // Only empty input fields gives an empty condition, and then every actual record
                // is a target.
                if (where.isNotNull())
                {
                    where = " where " + where;
                }

                ActTable2 acts = new ActTable2();
                // Each distinct (PORDER, PEDA, BUN, CODE) becomes one target. With none, nothing
                // is written, but the tab switch and reload below still happen.
                if (acts.GetSQL("select distinct s.PORDER,s.PEDA,s.BUN,s.CODE from " + AppStartup.SActTbl + " s" + headJoin + where, false, null))
                {
                    // 追加でなければ集計テーブルを空にする
                    bool truncated = false;
                    // Checkbox off clears the whole aggregate table. Checkbox on keeps it and
                    // deletes only the target parents below.
                    if (!res[6].Checked)
                    {
                        SqlHelper.TruncateTable(AppStartup.GnkLTbl, true);
                        truncated = true;
                    }

                    LotRecordTable src = new LotRecordTable();
                    LotRecordTable dest = new LotRecordTable();
                    // The condition 1=2 loads no rows but gives dest the GnkLTbl columns to add
                    // rows to.
                    dest.GetSQL("select * from " + AppStartup.GnkLTbl + " where 1=2", false, null);

                    string kouteiCond;
                    if (AppStartup.Network.CostViewKoutei)
                    {
                        kouteiCond = "(" + SqlHelper.IsNull("g.JCODE", false) + " or (g.KBAN<>0))";
                    }
                    else
                    {
                        kouteiCond = "g.KBAN=0";
                    }

                    string selectCols = "*";
                    // Same unit-price recomputation as PrepareSQL. The view's column list is read
                    // with no rows, AGAKU/ATANK are left out and replaced by computed expressions,
                    // and saiki.* is added.
                    if (!AppStartup.Network.CostViewKoutei && AppStartup.Network.KouteiType == 1)
                    {
                        LotRecordTable layout = new LotRecordTable();
                        layout.GetSQL("select * from " + AppStartup.VGnkLTbl + " where 1=2", false, null);
                        selectCols = "";
                        foreach (DataColumn col in layout.Table.Columns)
                        {
                            if (col.ColumnName.NotIn("AGAKU", "ATANK"))
                            {
                                selectCols += "g." + col.ColumnName + ",";
                            }
                        }
                        string amount = "(case when g.KBAN=0 and " + SqlHelper.IsNotNull("g.JCODE") + " then g.KOUNYUUGAKU else g.AGAKU end)";
                        string unitPrice = "(cast(" + amount + " / g.JITU0" + SqlHelper.DecimalTypeSuffix(AppStartup.Network.PeriodTanka) + ")";
                        selectCols += amount + " as AGAKU," + unitPrice + " as ATANK,saiki.*";
                    }

                    // 追加の時は対象の親の集計だけ消す
                    if (!truncated)
                    {
                        ActTable2 parents = new ActTable2();
                        if (parents.GetSQL("select distinct s.PORDER,s.PEDA,s.CODE from " + AppStartup.SActTbl + " s" + headJoin + where, false, null))
                        {
                            do
                            {
                                SqlHelper.ExeSQL("delete from " + AppStartup.GnkLTbl
                                    + " where OYAORDER=" + SqlHelper.MojiIns(parents.POrder)
                                    + " and OYAEDA=" + parents.ProcessBranch.ToString()
                                    + " and OYACODE=" + SqlHelper.MojiIns(parents.Code));
                            } while (parents.Next());
                        }
                    }

                    do
                    {
                        // Builds the WITH part that supplies saiki for this order, branch and
                        // portion. The view rows are joined to it on koip/koed/kobn and sorted by
                        // level, then MK descending.
                        string withSql = SqlHelper.MakeWithKuTreeRire(acts.POrder, acts.ProcessBranch, acts.Portion);
                        if (src.GetSQL(withSql + "select " + selectCols + " from " + AppStartup.VGnkLTbl
                                + " g,saiki where g.PORDER=saiki.koip and g.PEDA=saiki.koed and g.BUN=saiki.kobn and " + kouteiCond
                                + " order by saiki.lvl,g.MK desc", false, null))
                        {
                            // Appends the rmt/rmw summary rows to src whatever the toolbar toggles
                            // are, so they are copied along with the details.
                            this.SummarySet(src, true);
                            // SummarySet moved the cursor while summing, so src is rewound before
                            // copying.
                            src.First();
                            do
                            {
                                // With MakeSummaryGnkL only the summary rows are stored; otherwise
                                // every row is.
                                if (!AppStartup.Network.MakeSummaryGnkL || src.POrder.In(rmt, rmw))
                                {
                                    dest.AddRow(true);
                                    SqlHelper.CopyDt2Dt(src, dest, null, false, null, true, true);
                                    // Each copied row is tagged with the target's order, branch
                                    // and code, the keys used by the per-parent delete.
                                    dest.OyaOrder = acts.POrder;
                                    dest.OyaEda = acts.ProcessBranch;
                                    dest.OyaCode = acts.Code;
                                }
                            } while (src.Next());
                            // Posts the rows collected so far once per target.
                            dest.Post(true, false, true);
                        }
                    } while (acts.Next());
                }

                // Shows the sub tab and clicks its BtnAll so the rebuilt table is listed, before
                // the commit.
                TabCntMain.SelectedTab = TabSub;
                SharedState.Vocabulary.Click(SubDh.BtnAll, true);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(3814));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(3814), ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Releases designer components before the base form is disposed.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostLedgerForm));
            this.BarPOrderHyouji = new StatefulToolStrip();
            this.BtnShuukeiAll = new MacroButton();
            this.BtnMeisai = new MacroButton();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.BarPOrderHyouji.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarPOrderHyouji);
            this.PnlHeader.Size = new Size(997, 38);
            this.PnlHeader.Controls.SetChildIndex(this.BarPOrderHyouji, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // BarPOrderHyouji
            // 
            this.BarPOrderHyouji._AllUpOnClosing = false;
            this.BarPOrderHyouji.Dock = DockStyle.None;
            this.BarPOrderHyouji.Items.AddRange(new ToolStripItem[] {
                this.BtnShuukeiAll,
                this.BtnMeisai});
            this.BarPOrderHyouji.Location = new Point(753, 2);
            this.BarPOrderHyouji.Name = "BarPOrderHyouji";
            this.BarPOrderHyouji.Size = new Size(136, 25);
            this.BarPOrderHyouji.TabIndex = 22;
            this.BarPOrderHyouji.Text = "BarPOrder";
            // 
            // BtnShuukeiAll
            // 
            this.BtnShuukeiAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnShuukeiAll.ForeColor = Color.Maroon;
            this.BtnShuukeiAll.Image = ((Image)(resources.GetObject("BtnShuukeiAll.Image")));
            this.BtnShuukeiAll.ImageTransparentColor = Color.Magenta;
            this.BtnShuukeiAll.Name = "BtnShuukeiAll";
            this.BtnShuukeiAll.Size = new Size(69, 22);
            this.BtnShuukeiAll.Text = MessageTranslator.TransMsg(21381);
            this.BtnShuukeiAll.Click += new EventHandler(this.BtnShuukeiAll_Click);
            // 
            // BtnMeisai
            // 
            this.BtnMeisai.CheckOnClick = true;
            this.BtnMeisai.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnMeisai.ForeColor = Color.MediumBlue;
            this.BtnMeisai.Image = ((Image)(resources.GetObject("BtnMeisai.Image")));
            this.BtnMeisai.ImageTransparentColor = Color.Magenta;
            this.BtnMeisai.Name = "BtnMeisai";
            this.BtnMeisai.Size = new Size(57, 22);
            this.BtnMeisai.Text = MessageTranslator.TransMsg(39548);
            this.BtnMeisai.Click += new EventHandler(this.BtnMeisai_Click);
            // 
            // CostLedgerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(997, 599);
            this.Name = "QGnkL";
            this.Text = "QGnkL";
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
            this.BarPOrderHyouji.ResumeLayout(false);
            this.BarPOrderHyouji.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Exposes this form's Type as a static value.
        /// </summary>
        public static Type FormType = typeof(CostLedgerForm);
    }
    public class SecondaryFormLib : SharedServices
    {
    }
    /// <summary>
    /// Empty subclass, instantiated in the constructor and used as this form's Lib.
    /// </summary>
    public class CostLedgerFormLib : SharedServices
    {
    }
}
