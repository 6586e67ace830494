/*
 * Shows, per group, the percentage that sum(JITU2) makes of sum(JITU) from the VBdmrTbl rows, as a
 * grid plus a chart. Every toolbar mode button runs SiboriBtn_Click, which builds SQL into
 * MainDh's work strings, loads it with GetSiboriData and then draws the chart. The date modes
 * (department, manager or item per day) first fetch the top groups into sa and record each in a
 * ChartItem list. They then pivot one F_n column per group plus an OTHER column per FDATE, and
 * ShowData(mode, name, list) draws one line per group. The plain modes return one row per name
 * with a BUDOMARI percentage that the parameterless ShowData draws as bars.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using AlneNix;
using static AlneNix.AppGlobals;
using static AlneNix.TextExtensions;

namespace Inventory {
    /// <summary>全表示画面のパーツ・処理集</summary>
    public class BudomariForm : BaseDataForm {
        /// <summary>
        /// Both LL and DefaultDb hold the same AppStartup.LedgerDb; LL is read only for the
        /// database type and DefaultDb builds the SQL fragments.
        /// </summary>
        public InventoryCalculator LL = AppStartup.LedgerDb;
        public InventoryCalculator DefaultDb = AppStartup.LedgerDb;
        /// <summary>全表示画面コードのアクセス用変数</summary>
        public static BudomariForm Frm;
        /// <summary>ライブラリ部へのアクセス用変数</summary>
        public BudomariFormLib FrmLib;

        private System.ComponentModel.IContainer components;
        private FilterToolStrip tBar1;
        public MacroButton BtnDate;
        private MacroButton BtnVendor;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripLabel BLNameLbl;
        public System.Windows.Forms.ToolStripTextBox EditBName;
        private MacroButton BtnBName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel WManLbl;
        public System.Windows.Forms.ToolStripTextBox EditMName;
        private MacroButton BtnMName;
        private MacroButton BtnWMan;
        public MacroButton BtnDateMan;
        public MacroButton BtnDateItem;
        private MacroButton BtnItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Cursor over the top-group query of the date modes; SiboriBtn_Click fills it and
        /// ShowData(mode, name, list) walks it again to add one series per group.
        /// </summary>
        private DataRowEditor sa = new DataRowEditor();


        /// <summary>コンストラクタ</summary>
        public BudomariForm()  {
            //このコードはWindowsフォーム デザイナで必要です。
            InitializeComponent();

            // The library part is handed to the base form through Lib as well, so base code
            // reaches it without knowing this type.
            FrmLib = new BudomariFormLib();
            Lib = FrmLib;
        }


        /// <summary>ステップ実行ボタンが押された時を捉えるルーチン</summary>
        public override void On_DebBtn_Click(Object sender, EventArgs e) { }

        /// <summary>ローディングの後に呼ばれます</summary>
        public override void Each_Load(object sender, EventArgs e) {
            // Base loading runs first; the images and chart titles set afterwards override
            // whatever it applied.
            base.Each_Load(sender, e);

            //ボタンのイメージを戻す
            BtnBName.Image = Inventory.Properties.Resources.ao;
            BtnMName.Image = Inventory.Properties.Resources.ao;
            ChartTitle1.Text = MessageTranslator.TransMsg(43442);// "各部門（費目）別の推移";
            ChartTitle2.Text = MessageTranslator.TransMsg(42719);// "費目別の30%以上の部門";
        }


        public override void Each_AfterShown() {
            base.Each_AfterShown();
            // Starts with every toolbar button unchecked, so no mode looks active before a run.
            SetChecked(tBar1, false);
            // With the DownBtnAll network setting on, the per-day department view is run at once
            // through BtnDate, and the return keeps the uncheck below from undoing that click.
            if (AppStartup.Network.DownBtnAll) {
                ULF.Click(BtnDate, true);
                return;
            }
            BtnDate.Checked = false;
        }

        //
        // 指定された項目群を日付単位に、部門割合を合計する
        //
        private void ShowData(ChartMode k, string name, SortedList<string, ChartItem> hs) {
            // Grid and chart are rebuilt from scratch on each run, so the old series and areas are
            // removed before any new ones are added.
            ChartTitle1.Text = MessageTranslator.TransMsg(43443);// "日次の部門割合推移";

            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear(); //グラフエリアの削除

            // Needs at least one group row in sa; with none, only a message is shown and the chart
            // stays empty.
            if (sa.ExistRecord) {

                ChartArea ca = new ChartArea();
                ca.AxisY.Title = MessageTranslator.TransMsg(42718);// "部門の占める割合";
                ca.AxisX.LabelStyle.Interval = 1;
                ca.AxisX.LabelStyle.Angle = -45;

                Chart02.ChartAreas.Add(ca); //グラフエリアの追加


                Chart02.DataSource = MainDh.Db.Table;

                sa.First();
                do {
                    string code, name2;
                    // Picks the code and display name from the same columns that SiboriBtn_Click
                    // used when it filled the ChartItem list, so the lookup by code below finds
                    // its entry.
                    if (k == ChartMode.ByVendor) {
                        code = sa.Vendor;
                        name2 = sa.BName;
                    }
                    else if (k == ChartMode.ByManager) {
                        code = sa.WMan;
                        name2 = sa.MName;
                    }
                    else {
                        code = sa.Code;
                        name2 = sa.Name;
                    }

                    // Empty codes become "NoBody", the same key SiboriBtn_Click stores, otherwise
                    // hs[code] would throw for that group.
                    if (TextExtensions.isNull(code)) {
                        code = "NoBody"; name2 = "NoBody";
                    }


                    // An empty name draws every group; a name keeps only groups whose display name
                    // equals it exactly. For example, name "A" with groups A and B gives one
                    // series bound to A's F_n column.
                    if (TextExtensions.isNull(name) || (name == name2)) {
                        Chart02.Series.Add(code);
                        Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "F_" + hs[code].No.ToString();
                        Chart02.Series[Chart02.Series.Count - 1].LegendText = name2;
                    }

                } while (sa.Next());


                // The OTHER series is drawn only without a name filter, since it pools every group
                // outside the list.
                if (TextExtensions.isNull(name)) {
                    Chart02.Series.Add(MessageTranslator.TransMsg(4200));// "その他";
                    Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "OTHER";
                }


                for (int i = 0; i < Chart02.Series.Count; i++) {
                    Chart02.Series[i].XValueMember = "FDATE";
                    // DUMMYDATE holds the display-formatted date written by SiboriBtn_Click, so it
                    // wins over the raw FDATE when the table has it.
                    if (MainDh.Db.Table.Columns.Contains("DUMMYDATE")) {
                        Chart02.Series[i].XValueMember = "DUMMYDATE";
                    }

                    Chart02.Series[i].ChartType = SeriesChartType.Line;
                    Chart02.Series[i].BorderWidth = 3;

                    Chart02.Series[i].MarkerStyle = MarkerStyle.Diamond;
                    Chart02.Series[i].MarkerSize = 15;

                    Chart02.Series[i].ToolTip = Chart02.Series[i].LegendText;
                }

                Chart02.DataBind();
            }
            else {
                StringUtil.MsgS(MessageTranslator.TransMsg(42720), null, null);// "対象が無いのでグラフ作成が出来ません。");
            }
        }

        //
        // 指定された項目群の部門割合をグラフに表示する
        //
        private void ShowData() {
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear(); //グラフエリアの削除


            // Without rows the chart is left empty and no message is shown, unlike the per-day
            // chart.
            if (!MainDh.Db.ExistRecord) return;


            ChartArea ca = new ChartArea();

            ca.AxisX.LabelStyle.Interval = 1;
            ca.AxisX.LabelStyle.Angle = -45;
            // Reversing the category axis changes the order in which the bars appear; the row
            // order itself comes from the SQL ORDER BY.
            ca.AxisX.IsReversed = true;
            ca.AxisX.MajorGrid.Enabled = false;
            ca.AxisX.MajorTickMark.Enabled = false;

            if (BtnVendor.Checked || BtnWMan.Checked || BtnItem.Checked) {
                ChartTitle1.Text = MessageTranslator.TransMsg(43442);// "各部門（費目）別の推移";
            }

            Chart02.ChartAreas.Add(ca); //グラフエリアの追加


            Chart02.DataSource = MainDh.Db.Table;

            string xname;
            // The X column must match the name column chosen by nKey in SiboriBtn_Click, or the
            // binding finds no such column.
            if (BtnVendor.Checked) {
                xname = "BNAME";
            }
            else if (BtnWMan.Checked) {
                xname = "MNAME";
            }
            else {
                xname = "NAME";
            }

            Chart02.Series.Add(MessageTranslator.TransMsg(42721));// "部門別の百分率"];

            int ccc = Chart02.Series.Count - 1;
            Chart02.Series[ccc].XValueMember = xname;
            Chart02.Series[ccc].ChartType = SeriesChartType.Bar;
            Chart02.Series[ccc].YValueMembers = "BUDOMARI";

            Chart02.DataBind();
        }

        //
        // 実行エンター
        //
        private void SiboriBtn_Click(Object sender, EventArgs e) {
            try {

                MainDh.grid.Columns.Clear();
                MainDh.grid.AutoGenerateColumns = true;

                // Percentages are cast to 20 digits with 6 decimals; Oracle gets number(20,6) and
                // other database types decimal(20,6).
                string numberExpression = " decimal(20,6) ";
                if (LL.Info.DBType == TDBType.OracleType) {
                    numberExpression = " number(20,6) ";
                        }


                MouseHG();


                // The department and manager name filters are enabled only in their own per-day
                // mode, because only those modes use EditBName and EditMName.
                bool isDate = BtnDate.Checked;
                bool isManDate = BtnDateMan.Checked;
                BLNameLbl.Enabled = isDate;
                EditBName.Enabled = isDate;
                BtnBName.Enabled = isDate;

                WManLbl.Enabled = isManDate;
                EditMName.Enabled = isManDate;
                BtnMName.Enabled = isManDate;


                //必要なタブにフォーカス
                TabCntMain.SelectedTab = TabMain;

                //SQLの作成開始

                SortedList<string, ChartItem> hs = new SortedList<string, ChartItem>();

                // Per-day branch: first find the top groups, then pivot their ratios by date.
                if (BtnDate.Checked || BtnDateMan.Checked || BtnDateItem.Checked) {
                    //指定の項目群を日付単位に、部門割合を合計する

                    string vendor, bname, kkey, nkey;
                    if (BtnDate.Checked) {
                        kkey = "VENDOR";
                        nkey = "b.VENDOR,b.BNAME";
                    }
                    else if (BtnDateMan.Checked) {
                        kkey = "WMAN";
                        nkey = "b.WMAN,b.MNAME";
                    }
                    else {
                        kkey = "CODE";
                        nkey = "b.CODE,b.NAME";
                    }


                    string w00 = "select bb.FDATE";
                    string w10 = "from ( select b.FDATE";
                    string w20 = "";
                    string w31 = "", aa = "";

                    // MakeTopStr returns in w31 a prefix for the select list and in aa a
                    // condition, which together limit the group query to LineNumOnChart rows.
                    DefaultDb.SQL.MakeTopStr(AppStartup.Network.LineNumOnChart, out w31, "", out aa);//結果制限SQL構文の取得
                    if (TextExtensions.isNotNull(aa)) {
                        aa=" where "+ aa;//WhanキーワードのSQL構文の追加
                    }
                    // Groups are sorted by ascending sum of BUDOMARI, and the loop numbers them 0,
                    // 1, 2 in that order.
                    if (sa.GetSQL("select " + w31 + " " + nkey + " from " + VBdmrTbl + " b " + aa + " group by " + nkey + " order by sum(b.BUDOMARI)")) {

                        int i = 0;
                        do {
                            ChartItem hi = new ChartItem();

                            if (BtnDate.Checked) {
                                vendor = sa.Vendor; bname = sa.BName;
                            }
                            else if (BtnDateMan.Checked) {
                                vendor = sa.WMan; bname = sa.MName;
                            }
                            else {
                                vendor = sa.Code; bname = sa.Name;
                            }

                            if (TextExtensions.isNull(vendor)) {
                                vendor = "NoBody"; bname = "NoBody";
                            }


                            // For group i, the inner query copies JITU and JITU2 into J_i and R_i
                            // only on rows of that group, and the outer query gives F_i =
                            // sum(R_i)*100/sum(J_i) per date. Example: J=200 and R=150 on one day
                            // give F_i 75; a day with J 0 gives 100.
                            w00 += "\r\n,case when  sum(J_" + i.ToString() + ")<>0 then " + DefaultDb.SQL.Cast(" sum(R_" + i.ToString() + ")*100/sum(J_" + i.ToString() + ")", numberExpression) + " else 100 end as F_" + i.ToString();
                            w10 += "\r\n,case when b." + kkey + "=" + DefaultDb.MojiIns(vendor) + " then JITU else 0 end as J_" + i.ToString();
                            w10 += "\r\n,case when b." + kkey + "=" + DefaultDb.MojiIns(vendor) + " then JITU2 else 0 end as R_" + i.ToString();
                            // w20 gathers the quoted codes for the NOT IN list that builds the
                            // OTHER columns.
                            w20 = w20 + "," + DefaultDb.MojiIns(vendor);

                            hi.Code = vendor;
                            hi.Name = bname;
                            hi.No = i;
                            // SortedList.Add throws on a code that is already in the list, and the
                            // catch below reports it.
                            hs.Add(vendor, hi);

                            i++;
                        } while (sa.Next());
                    }

                    // Drops the leading comma; an empty list means no groups were found, and the
                    // method returns with the finally block still restoring the cursor.
                    w20 = RemoveStart(w20, 1);
                    if (TextExtensions.isNull(w20)) {
                        return;
                    }

                    // DUMMYDATE starts as a copy of FDATE so the loop below can overwrite it with
                    // display text while FDATE stays the grouping key.
                    MainDh.SelectWorkStr = w00
                                          + "\r\n,case when sum(J_OTHER)<>0 then " + DefaultDb.SQL.Cast("sum(R_OTHER)*100/sum(J_OTHER)", numberExpression) + " else 100 end as OTHER"
                                          + ",bb.FDATE as DUMMYDATE";
                    MainDh.FromWorkStr = w10
                                          + "\r\n,case when b." + kkey + " not in(" + w20 + ") then JITU else 0 end as J_OTHER"
                                          + "\r\n,case when b." + kkey + " not in(" + w20 + ") then JITU2 else 0 end as R_OTHER"
                                          + "\r\nfrom " + VBdmrTbl + " b) bb";
                    MainDh.WhereWorkStr = "";
                    MainDh.GroupByWorkStr = "group by bb.FDATE";
                    MainDh.OrderByWorkStr = "order by bb.FDATE";
                    MainDh.grid.Columns.Clear();
                    MainDh.grid.AutoGenerateColumns = true;
                    MainDh.GetSiboriData(true);
                    MainDh.grid.Columns["FDATE"].HeaderText = MessageTranslator.TransMsg(8758);// "伝票日";
                    MainDh.grid.Columns["OTHER"].HeaderText = MessageTranslator.TransMsg(4200);// "その他";


                    sa.First();
                    // SortedList orders its values by code, not by query order, so each grid
                    // column is found through No. A group without a name is headed by its code.
                    for (int i = 0; i < hs.Keys.Count; i++) {
                        if (TextExtensions.isNotNull(hs.Values[i].Name)) {
                            MainDh.grid.Columns["F_" + hs.Values[i].No.ToString()].HeaderText = hs.Values[i].Name;
                        }
                        else {
                            MainDh.grid.Columns["F_" + hs.Values[i].No.ToString()].HeaderText = hs.Values[i].Code;
                        }
                    }

                    string fDate = "";
                    // Walks MainDh.Db from its current record; when FDATE is missing on a row, the
                    // date of the previous row is reused.
                    do {
                        if (MainDh.Db.FieldExist("FDATE")) {
                            fDate = MainDh.Db.GetStr("FDATE");
                        }

                        if (TextExtensions.isNotNull(fDate)) {
                            MainDh.Db.SetStr("DUMMYDATE", StringUtil.ShowDateFormat(fDate));
                        }
                    } while (MainDh.Db.Next());


                    if (BtnDate.Checked) {
                        ShowData(ChartMode.ByVendor, EditBName.Text, hs);
                    }
                    else if (BtnDateMan.Checked) {
                        ShowData(ChartMode.ByManager, EditMName.Text, hs);
                    }
                    else {
                        ShowData(ChartMode.ByItem, "", hs);
                    }

                    //追加等した「グラフ表示用のDUMMYDATE」列があったら削除する
                    if (MainDh.grid.Columns.Contains("DUMMYDATE")) {
                        MainDh.grid.Columns.Remove("DUMMYDATE");
                    }

                }
                else {
                    //指定の項目群の部門割合を集計する

                    string w30r = "", w30w = "";
                    // Same limit as the per-day branch, here with BarNumOnChart; w30r goes in
                    // front of the name column and w30w becomes the WHERE clause.
                    DefaultDb.SQL.MakeTopStr(AppStartup.Network.BarNumOnChart, out w30r, "", out w30w);//結果制限SQL構文の取得


                    string nKey;
                    if (BtnVendor.Checked) nKey = "b.BNAME";
                    else if (BtnWMan.Checked) nKey = "b.MNAME";
                    else nKey = "b.NAME";


                    // BUDOMARI is sum(JITU2)/sum(JITU)*100, or 0 when sum(JITU) is 0. Example:
                    // JITU 400 and JITU2 100 give 25.
                    MainDh.SelectWorkStr = 
                         "select " + w30r + nKey
                        + ",sum(b.JITU) as JITU"
                        + "\r\n,sum(b.JITU2) as JITU2"
                        + "\r\n,case when sum(b.JITU)<>0 then " + DefaultDb.SQL.Cast("sum(b.JITU2)/sum(b.JITU) * 100", numberExpression) +" else 0 end as BUDOMARI";

                    // When MakeTopStr gives no condition, WhereWorkStr keeps the value it already
                    // had.
                    if (TextExtensions.isNotNull(w30w)) MainDh.WhereWorkStr = "where " + w30w;

                    MainDh.GroupByWorkStr = "group by " + nKey;

                    // The sort puts a zero JITU sum at 100 although BUDOMARI shows 0 for it; ties
                    // are broken by name.
                    MainDh.OrderByWorkStr = 
                        "order by case when sum(b.JITU)<>0 then sum(b.JITU2)/sum(b.JITU) else 100 end,"			+nKey;


                    MainDh.GetSiboriData(true);

                    if (BtnVendor.Checked) {
                        MainDh.grid.Columns["BNAME"].HeaderText = MessageTranslator.TransMsg(13969);// "部門";
                    }
                    else if (BtnWMan.Checked) {
                        MainDh.grid.Columns["MNAME"].HeaderText = MessageTranslator.TransMsg(42722);// "担当者名";
                    }
                    else {
                        MainDh.grid.Columns["NAME"].HeaderText = MessageTranslator.TransMsg(42723);// "費目名";
                    }

                    MainDh.grid.Columns["JITU"].HeaderText = MessageTranslator.TransMsg(34633);// "実査額";
                    MainDh.grid.Columns["JITU2"].HeaderText = MessageTranslator.TransMsg(42724);// "含む額";
                    MainDh.grid.Columns["BUDOMARI"].HeaderText = MessageTranslator.TransMsg(42718);// "部門割合";


                    ShowData();
                }
                return;
            }
            catch (Exception ss) {
                // Any failure, including a missing grid column or a repeated code, ends in this
                // one error message.
                Err.Show(MessageTranslator.TransMsg(42725), ss, 0);// "全表示画面で予期せぬエラーが発生しました。");
            }
            finally {
                // Runs on every exit path, including the early return when no groups exist.
                MouseDef();
            }
        }

        /// <summary>
        /// Enter in either name box reruns the matching per-day view: the per-department view from
        /// the department box, the per-manager view from the manager box.
        /// </summary>
        private void EditBName_KeyDown(Object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                ULF.Click(sender == EditMName ? BtnDateMan : BtnDate, true);
            }
        }


        private void BtnBName_Click(object sender, EventArgs e) {
            // The picker opened for department names gets this extra condition on DESNAME through
            // andWhere.
            string where = " v.DESNAME like 'WORK%'";

            // Opens the UDFtt picker and links it to EditBName with the BNAME column; the chosen
            // value lands in the text box.
            ULF.FormShow(UDFtt.t, null, "", FL.fcSSect, null);
            UDFtt.Frm.BringToFront();
            UDFtt.Frm.SetLinkedToolitem(EditBName, BLNameLbl.Text, "BNAME", this);
            UDFtt.Frm.andWhere = where;
        }

        private void BtnMName_Click(object sender, EventArgs e) {
            // Same picker flow for manager names, linked to EditMName with the MNAME column and
            // with no extra condition.
            ULF.FormShow(OBnxt.t, null, "", FL.fcSSect, null);
            OBnxt.Frm.BringToFront();
            OBnxt.Frm.SetLinkedToolitem(EditMName, WManLbl.Text, "MNAME", this);
        }

#region VS

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BudomariForm));
            tBar1 = new FilterToolStrip();
            BtnDate = new MacroButton();
            BtnDateMan = new MacroButton();
            BtnDateItem = new MacroButton();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            BtnVendor = new MacroButton();
            BtnWMan = new MacroButton();
            BtnItem = new MacroButton();
            Separator1 = new System.Windows.Forms.ToolStripSeparator();
            BLNameLbl = new System.Windows.Forms.ToolStripLabel();
            EditBName = new System.Windows.Forms.ToolStripTextBox();
            BtnBName = new MacroButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            WManLbl = new System.Windows.Forms.ToolStripLabel();
            EditMName = new System.Windows.Forms.ToolStripTextBox();
            BtnMName = new MacroButton();
            ((System.ComponentModel.ISupportInitialize)Chart02).BeginInit();
            ((System.ComponentModel.ISupportInitialize)BSS).BeginInit();
            DPanelSQL.SuspendLayout();
            PnlHeader.SuspendLayout();
            TabCntMain.SuspendLayout();
            TabMain.SuspendLayout();
            TabSub.SuspendLayout();
            DPnlTrans.SuspendLayout();
            DPnlIkkatu.SuspendLayout();
            DPnlCale.SuspendLayout();
            SplitBase.SuspendLayout();
            DPnlSort.SuspendLayout();
            plSort.SuspendLayout();
            tBar1.SuspendLayout();
            SuspendLayout();
            // 
            // DPanelSQL
            // 
            DPanelSQL.Controls.SetChildIndex(PnlSQL, 0);
            // 
            // PnlHeader
            // 
            PnlHeader.Controls.Add(tBar1);
            PnlHeader.Controls.SetChildIndex(tBar1, 0);
            // 
            // DPnlTrans
            // 
            DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
            DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
            // 
            // DPnlIkkatu
            // 
            DPnlIkkatu.Controls.SetChildIndex(CBxDelete, 0);
            DPnlIkkatu.Controls.SetChildIndex(ECValue, 0);
            DPnlIkkatu.Controls.SetChildIndex(BtnDoHenkan00, 0);
            DPnlIkkatu.Controls.SetChildIndex(EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            DPnlCale.Controls.SetChildIndex(Calendar, 0);
            // 
            // DPnlSort
            // 
            DPnlSort.Controls.SetChildIndex(plSort, 0);
            // 
            // tBar1
            // 
            tBar1._AllUpOnClosing = false;
            tBar1.Dock = System.Windows.Forms.DockStyle.None;
            tBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { BtnDate, BtnDateMan, BtnDateItem, toolStripSeparator2, BtnVendor, BtnWMan, BtnItem, Separator1, BLNameLbl, EditBName, BtnBName, toolStripSeparator1, WManLbl, EditMName, BtnMName });
            tBar1.Location = new System.Drawing.Point(766, 2);
            tBar1.Name = "BarStyle";
            tBar1.Size = new System.Drawing.Size(883, 25);
            tBar1.TabIndex = 48;
            tBar1.Text = "tBar1";
            // 
            // BtnDate
            // 
            BtnDate.AccessibleName = "BtnNAUP";
            BtnDate.CheckOnClick = true;
            BtnDate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            BtnDate.ForeColor = System.Drawing.Color.MediumBlue;
            BtnDate.Image = (System.Drawing.Image)resources.GetObject("BtnDate.Image");
            BtnDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnDate.Name = "BtnDate";
            BtnDate.Size = new System.Drawing.Size(93, 22);
            BtnDate.Text = MessageTranslator.TransMsg(42766);
            BtnDate.ToolTipText = MessageTranslator.TransMsg(42715);
            BtnDate.Click += SiboriBtn_Click;
            // 
            // BtnDateMan
            // 
            BtnDateMan.AccessibleName = "BtnNAUP";
            BtnDateMan.CheckOnClick = true;
            BtnDateMan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            BtnDateMan.ForeColor = System.Drawing.Color.MediumBlue;
            BtnDateMan.Image = (System.Drawing.Image)resources.GetObject("BtnDateMan.Image");
            BtnDateMan.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnDateMan.Name = "BtnDateMan";
            BtnDateMan.Size = new System.Drawing.Size(81, 22);
            BtnDateMan.Text = MessageTranslator.TransMsg(42767);
            BtnDateMan.ToolTipText = MessageTranslator.TransMsg(42765);
            BtnDateMan.Click += SiboriBtn_Click;
            // 
            // BtnDateItem
            // 
            BtnDateItem.AccessibleName = "BtnNAUP";
            BtnDateItem.CheckOnClick = true;
            BtnDateItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            BtnDateItem.ForeColor = System.Drawing.Color.MediumBlue;
            BtnDateItem.Image = (System.Drawing.Image)resources.GetObject("BtnDateItem.Image");
            BtnDateItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnDateItem.Name = "BtnDateItem";
            BtnDateItem.Size = new System.Drawing.Size(82, 22);
            BtnDateItem.Text = MessageTranslator.TransMsg(42768);
            BtnDateItem.ToolTipText = MessageTranslator.TransMsg(42765);
            BtnDateItem.Click += SiboriBtn_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnVendor
            // 
            BtnVendor.AccessibleName = "BtnNAUP";
            BtnVendor.CheckOnClick = true;
            BtnVendor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            BtnVendor.ForeColor = System.Drawing.Color.MediumBlue;
            BtnVendor.Image = (System.Drawing.Image)resources.GetObject("BtnVendor.Image");
            BtnVendor.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnVendor.Name = "BtnVendor";
            BtnVendor.Size = new System.Drawing.Size(69, 22);
            BtnVendor.Text = MessageTranslator.TransMsg(30748);
            BtnVendor.ToolTipText = MessageTranslator.TransMsg(42769);
            BtnVendor.Click += SiboriBtn_Click;
            // 
            // BtnWMan
            // 
            BtnWMan.AccessibleName = "BtnNAUP";
            BtnWMan.CheckOnClick = true;
            BtnWMan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            BtnWMan.ForeColor = System.Drawing.Color.MediumBlue;
            BtnWMan.Image = (System.Drawing.Image)resources.GetObject("BtnWMan.Image");
            BtnWMan.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnWMan.Name = "BtnWMan";
            BtnWMan.Size = new System.Drawing.Size(57, 22);
            BtnWMan.Text = MessageTranslator.TransMsg(42770);
            BtnWMan.ToolTipText = MessageTranslator.TransMsg(42771);
            BtnWMan.Click += SiboriBtn_Click;
            // 
            // BtnItem
            // 
            BtnItem.AccessibleName = "BtnNAUP";
            BtnItem.CheckOnClick = true;
            BtnItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            BtnItem.ForeColor = System.Drawing.Color.MediumBlue;
            BtnItem.Image = (System.Drawing.Image)resources.GetObject("BtnItem.Image");
            BtnItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnItem.Name = "BtnItem";
            BtnItem.Size = new System.Drawing.Size(58, 22);
            BtnItem.Text = MessageTranslator.TransMsg(15992);// "費目";
            BtnItem.ToolTipText = MessageTranslator.TransMsg(42772);// "費目による部門構成比推移";
            BtnItem.Click += SiboriBtn_Click;
            // 
            // Separator1
            // 
            Separator1.Name = "Separator1";
            Separator1.Size = new System.Drawing.Size(6, 25);
            // 
            // BLNameLbl
            // 
            BLNameLbl.Name = "LblBName";
            BLNameLbl.Size = new System.Drawing.Size(53, 22);
            BLNameLbl.Text = MessageTranslator.TransMsg(13968);
            // 
            // EditBName
            // 
            EditBName.Name = "EditBName";
            EditBName.Size = new System.Drawing.Size(120, 25);
            EditBName.KeyDown += EditBName_KeyDown;
            // 
            // BtnBName
            // 
            BtnBName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            BtnBName.Image = (System.Drawing.Image)resources.GetObject("BtnBName.Image");
            BtnBName.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnBName.Name = "BtnBName";
            BtnBName.Size = new System.Drawing.Size(23, 22);
            BtnBName.Text = "toolStripButton1";
            BtnBName.Click += BtnBName_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // WManLbl
            // 
            WManLbl.Name = "LblMName";
            WManLbl.Size = new System.Drawing.Size(41, 22);
            WManLbl.Text = MessageTranslator.TransMsg(42773);
            // 
            // EditMName
            // 
            EditMName.Name = "EditMName";
            EditMName.Size = new System.Drawing.Size(120, 25);
            EditMName.KeyDown += EditBName_KeyDown;
            // 
            // BtnMName
            // 
            BtnMName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            BtnMName.Image = (System.Drawing.Image)resources.GetObject("BtnMName.Image");
            BtnMName.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnMName.Name = "BtnMName";
            BtnMName.Size = new System.Drawing.Size(23, 22);
            BtnMName.Text = "toolStripButton1";
            BtnMName.Click += BtnMName_Click;
            // 
            // BudomariForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1257, 640);
            Name = "DD_Budomari";
            Text = "DD_Budomari";
            Controls.SetChildIndex(Chart02, 0);
            Controls.SetChildIndex(DPnlTrans, 0);
            Controls.SetChildIndex(DPnlTxMessage, 0);
            Controls.SetChildIndex(DPnlJyoku, 0);
            Controls.SetChildIndex(SplitBase, 0);
            Controls.SetChildIndex(DPnlIkkatu, 0);
            Controls.SetChildIndex(PnlHeader, 0);
            Controls.SetChildIndex(DPanelSQL, 0);
            Controls.SetChildIndex(DPnl10Key, 0);
            Controls.SetChildIndex(DPnlCale, 0);
            Controls.SetChildIndex(DPnlSort, 0);
            ((System.ComponentModel.ISupportInitialize)Chart02).EndInit();
            ((System.ComponentModel.ISupportInitialize)BSS).EndInit();
            DPanelSQL.ResumeLayout(false);
            DPanelSQL.PerformLayout();
            PnlHeader.ResumeLayout(false);
            PnlHeader.PerformLayout();
            TabCntMain.ResumeLayout(false);
            TabMain.ResumeLayout(false);
            TabSub.ResumeLayout(false);
            DPnlTrans.ResumeLayout(false);
            DPnlTrans.PerformLayout();
            DPnlIkkatu.ResumeLayout(false);
            DPnlIkkatu.PerformLayout();
            DPnlCale.ResumeLayout(false);
            DPnlCale.PerformLayout();
            SplitBase.ResumeLayout(false);
            DPnlSort.ResumeLayout(false);
            DPnlSort.PerformLayout();
            plSort.ResumeLayout(false);
            plSort.PerformLayout();
            tBar1.ResumeLayout(false);
            tBar1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
            }


        #endregion

        #endregion

        /// <summary>自フォームの型</summary>
        public static Type formType = typeof(BudomariForm);

        /// <summary>
        /// Links one group code to its pivot column number No (the n in F_n, J_n and R_n) and its
        /// display name for headers and legends.
        /// </summary>
        public struct ChartItem {
            int no;
            string name;
            string code;

            public int No { get { return no; } set { no = value; } }
            public string Name { get { return name; } set { name = value; } }
            public string Code { get { return code; } set { code = value; } }
        }

        /// <summary>
        /// Selects which pair of key and name columns ShowData reads from sa: vendor and BName,
        /// manager and MName, or code and Name.
        /// </summary>
        private enum ChartMode {
            ByVendor,
            ByManager,
            ByItem
        }
    }
}
