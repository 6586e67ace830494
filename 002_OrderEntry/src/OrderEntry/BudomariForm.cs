/*
 * Shows yield-rate charts and a grid for the table named by AppStartup.VBdmrTbl, where yield is
 * sum(JITU2)*100/sum(JITU). All six sort-toolbar buttons run BtnDate_Click. The three date buttons
 * build a per-date pivot with one F_n column per top group (vendor, manager or item) plus OTHER,
 * and DrowChar_Cumulative draws it as lines. The other buttons build a per-group query that DdDw
 * draws as bars. BtnDate_Click fills LLBdmr and vSList before DrowChar_Cumulative reads them
 * again, so that order must hold.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Collections.Generic;


namespace OrderEntry
{
    /// <summary>
    /// 合格品率管理グラフ
    /// </summary>
    public class BudomariForm : BaseForm2
    {
        /// <summary>このフォームのインスタンス</summary>
        public static BudomariForm Instance;
        /// <summary>フォーム動作のライブラリ</summary>
        public BudomariFormLib FrmLib;

        /// <summary>
        /// Type handle of the same kind as ManagerForm.FormType, which BtnMName_Click passes to
        /// ClickInvoker.FormShow.
        /// </summary>
        public static Type FormType = typeof(BudomariForm);

        private System.ComponentModel.IContainer components;
        private StatefulToolStrip SortToolbar;
        public MacroButton BtnDate;
        private MacroButton BtnVendor;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripLabel LblBName;
        public System.Windows.Forms.ToolStripTextBox EditBName;
        private MacroButton BtnBName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel LblMName;
        public System.Windows.Forms.ToolStripTextBox EditMName;
        private MacroButton BtnMName;
        private MacroButton BtnWMan;
        public MacroButton BtnDateMan;
        public MacroButton BtnDateItem;
        private MacroButton BtnItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Holds the top-group rows that BtnDate_Click loads with GetSQL. DrowChar_Cumulative later
        /// rewinds it with First and walks the same rows, so the series follow the same order as
        /// the F_n columns.
        /// </summary>
        private DataRowEditor LLBdmr = new DataRowEditor();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BudomariForm()
        {
            InitializeComponent();
            FrmLib = new BudomariFormLib();
            // Points the base class's Lib at the same library object, so FrmLib and Lib share one
            // instance.
            Lib = FrmLib;
        }

        /// <summary>
        /// 印字ボタンが押されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// フォームの新規開起時
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // The base load runs first; the toolbar images and chart titles below are then
            // overwritten for this form.
            base.Each_Load(sender, e);
            this.BtnBName.Image = BRABERIO.Properties.Resources.Ten3;
            BtnMName.Image = BRABERIO.Properties.Resources.Ten3;

            ChartTitle1.Text = MessageTranslator.TransMsg(43442);
            ChartTitle2.Text = MessageTranslator.TransMsg(42719);

        }
        /// <summary>
        /// 表表示直後に実行する
        /// </summary>
        /// <notes>
        /// ただちにF5実行開始はここで記述
        /// </notes>
        public override void Each_AfterShown()
        {
            base.Each_AfterShown();
            //最初は日付のみクリックさせておく
            SetChecked(SortToolbar, false);
            // Whether the date chart draws at once depends on the network setting. Otherwise every
            // toolbar button, including BtnDate, is left unchecked and nothing is queried until
            // the user picks one.
            if (AppStartup.Network.DownBtnAll)
            {
                ClickInvoker.Click(BtnDate, true);
            }
            else
            {
                BtnDate.Checked = false;
            }

        }

        /// <summary>
        /// Selects which LLBdmr fields DrowChar_Cumulative reads as code and name: VENDOR/BNAME,
        /// WMAN/MNAME or CODE/NAME.
        /// </summary>
        private enum GroupKind
        {
            Vendor,
            Manager,
            Item,
        }
        /// <summary>
        /// Rebuilds Chart02 as one line series per group in LLBdmr, bound to MainDh.Database.Table.
        /// WBName narrows this to the group whose name equals it, and an empty WBName shows every
        /// group plus OTHER. vSList maps each group code to its column number, so F_n must already
        /// exist in the table.
        /// </summary>
        private void DrowChar_Cumulative(GroupKind BunruiIndex, string WBName, SortedList<string, ChartItem> vSList)
        {
            ChartTitle1.Text = MessageTranslator.TransMsg(43443);

            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            if (LLBdmr.ExistRecord)
            {
                System.Windows.Forms.DataVisualization.Charting.ChartArea ChartAreaAll = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
                ChartAreaAll.AxisY.Title = MessageTranslator.TransMsg(42718);
                ChartAreaAll.AxisX.LabelStyle.Interval = 1;
                ChartAreaAll.AxisX.LabelStyle.Angle = -45;

                Chart02.ChartAreas.Add(ChartAreaAll);

                Chart02.DataSource = MainDh.Database.Table;
                LLBdmr.First();
                do
                {
                    string WBunruiCode;//区分コード
                    string WBunruiName;//区分名
                    // Must pick the same fields BtnDate_Click used for the same GroupKind;
                    // otherwise the vSList lookup below misses and throws KeyNotFoundException.
                    if (BunruiIndex == GroupKind.Vendor)
                    {
                        WBunruiCode = LLBdmr.Vendor;
                        WBunruiName = LLBdmr.BName;
                    }
                    else if (BunruiIndex == GroupKind.Manager)
                    {
                        WBunruiCode = LLBdmr.WMan;
                        WBunruiName = LLBdmr.MName;
                    }
                    else
                    {
                        WBunruiCode = LLBdmr.Code;
                        WBunruiName = LLBdmr.Name;
                    }
                    // Applies the same "NoBody" substitution that BtnDate_Click used as the vSList
                    // key, so an empty code still finds its F_n column.
                    if (TextExtensions.isNull(WBunruiCode))
                    {
                        WBunruiCode = "NoBody";
                        WBunruiName = "NoBody";
                    }
                    // Example: with WBName empty, every group gets a series. With WBName equal to
                    // one vendor's BName, only that vendor's series is added and the OTHER series
                    // below is skipped.
                    if (TextExtensions.isNull(WBName) || WBName == WBunruiName)
                    {
                        // The series is named by group code, which is unique because vSList.Add
                        // already rejected duplicates; the legend shows the group name instead.
                        Chart02.Series.Add(WBunruiCode);
                        Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "F_" + vSList[WBunruiCode].No.ToString();
                        Chart02.Series[Chart02.Series.Count - 1].LegendText = WBunruiName;
                    }
                } while (LLBdmr.Next() == true);

                if (TextExtensions.isNull(WBName))
                {
                    Chart02.Series.Add(MessageTranslator.TransMsg(4200));
                    Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "OTHER";
                }

                for (int i = 0; i < Chart02.Series.Count; i++)
                {
                    Chart02.Series[i].XValueMember = "FDATE";
                    // DUMMYDATE, which BtnDate_Click sets to the display-formatted date, replaces
                    // raw FDATE as the X label when the column exists.
                    if (MainDh.Database.Table.Columns.Contains("DUMMYDATE") == true)
                    {
                        Chart02.Series[i].XValueMember = "DUMMYDATE";
                    }
                    Chart02.Series[i].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    Chart02.Series[i].BorderWidth = 3;
                    Chart02.Series[i].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Diamond;
                    Chart02.Series[i].MarkerSize = 15;
                    Chart02.Series[i].ToolTip = Chart02.Series[i].LegendText;
                }
                // DataBind reads the bound table for every series at once, so it must come after
                // all X and Y members are set.
                Chart02.DataBind();
            }
            else
            {
                // Reached when the top-group query in BtnDate_Click returned no rows.
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(42720));
            }
        }
        /// <summary>
        /// Rebuilds Chart02 as a single Bar series: one bar per group row of MainDh.Database.Table,
        /// using BUDOMARI as the value. It returns with an empty chart when there are no rows.
        /// </summary>
        private void DdDw()
        {
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();

            if (MainDh.Database.ExistRecord == false)
            {
                return;
            }

            System.Windows.Forms.DataVisualization.Charting.ChartArea ChartAreaAll = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            ChartAreaAll.AxisX.LabelStyle.Interval = 1;
            ChartAreaAll.AxisX.LabelStyle.Angle = -45;
            // In a Bar chart the X axis runs vertically. Reversing it puts the first row, which
            // the query sorts lowest in yield, at the top.
            ChartAreaAll.AxisX.IsReversed = true;
            ChartAreaAll.AxisX.MajorGrid.Enabled = false;
            ChartAreaAll.AxisX.MajorTickMark.Enabled = false;

            // When none of the three bar buttons is checked, the title keeps its previous text.
            if (BtnVendor.Checked || BtnWMan.Checked || BtnItem.Checked)
            {
                ChartTitle1.Text = MessageTranslator.TransMsg(43442);
            }
            Chart02.ChartAreas.Add(ChartAreaAll);

            Chart02.DataSource = MainDh.Database.Table;
            string WGrpField;
            // These column names are the BtnDate_Click select fields without the "b." prefix, so
            // the two choices must stay in step.
            if (BtnVendor.Checked)
            {
                WGrpField = "BNAME";
            }
            else if (BtnWMan.Checked)
            {
                WGrpField = "MNAME";
            }
            else
            {
                WGrpField = "NAME";
            }

            Chart02.Series.Add(MessageTranslator.TransMsg(42721));
            int WIndex = Chart02.Series.Count - 1;
            Chart02.Series[WIndex].XValueMember = WGrpField;
            Chart02.Series[WIndex].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Bar;
            Chart02.Series[WIndex].YValueMembers = "BUDOMARI";

            Chart02.DataBind();
        }

        /// <summary>
        /// Shared Click handler for all six sort buttons. A checked date button (BtnDate,
        /// BtnDateMan or BtnDateItem, tested in that order) builds the per-date pivot; if none is
        /// checked, it builds the per-group bar query. Any exception is shown through
        /// AppStartup.Err, and the cursor is always restored in finally.
        /// </summary>
        private void BtnDate_Click(object sender, EventArgs e)
        {
            //■■サイボリ設定
            try
            {                 
                MainDh.Grid.Columns.Clear();
                MainDh.Grid.AutoGenerateColumns = true;

                // Type used in every SqlHelper.SQL.Cast of a percentage; Oracle needs number
                // instead of decimal.
                string WKeta = " decimal(20,6) ";
                if (AppStartup.LedgerDb.Info.DBType == TDBType.OracleType)
                {
                    WKeta = " number(20,6) ";
                }

                // Paired with MouseDef in finally, which also runs on the early return when no
                // groups are found.
                MouseHG(); // マウスが砂時計になる

                // The vendor-name filter is enabled only for BtnDate, and the manager-name filter
                // only for BtnDateMan, because only those feed WBName into DrowChar_Cumulative.
                bool b = BtnDate.Checked;
                bool m = BtnDateMan.Checked;

                this.LblBName.Enabled = b;
                EditBName.Enabled = b;
                BtnBName.Enabled = b;

                this.LblMName.Enabled = m;
                EditMName.Enabled = m;
                BtnMName.Enabled = m;

                TabCntMain.SelectedTab = TabMain;

                // Maps each group code (or "NoBody") to its ChartItem, whose No is the n in the
                // F_n, J_n and R_n columns.
                SortedList<string, ChartItem> vSList = new SortedList<string, ChartItem>();

                if (BtnDate.Checked || BtnDateMan.Checked || BtnDateItem.Checked)
                {
                    string sk = "";
                    string sf = "";
                    string ss = "";

                    if (BtnDate.Checked)
                    {
                        sk = "VENDOR";
                        sf = "b.VENDOR,b.BNAME";
                    }
                    else if (BtnDateMan.Checked)
                    {
                        sk = "WMAN";
                        sf = "b.WMAN,b.MNAME";
                    }
                    else
                    {
                        sk = "CODE";
                        sf = "b.CODE,b.NAME";
                    }

                    string si = "select bb.FDATE";
                    string sj = "from ( select b.FDATE";
                    string sw = "";

                    string sm = "";
                    string sn = "";
                    string so = "";
                    // MakeTopStr turns LineNumOnChart into a select prefix (sm) and a where
                    // condition (so), either of which may be empty; so gets its "where" keyword
                    // only when non-empty.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.LineNumOnChart, out sm, "", out so);

                    if (TextExtensions.isNotNull(so))
                    {
                        so = " where " + so;
                    }

                    // Ordering by sum(BUDOMARI) ascending gives the groups with the smallest total
                    // the lowest n.
                    if (LLBdmr.GetSQL("select " + sm + " " + sf + " from " + AppStartup.VBdmrTbl + " b " + so + " group by " + sf + " order by sum(b.BUDOMARI)") == true)
                    {
                        int ii = 0;

                        do
                        {
                            ChartItem s = new ChartItem();

                            if (BtnDate.Checked)
                            {
                                ss = LLBdmr.Vendor;
                                sn = LLBdmr.BName;
                            }
                            else if (BtnDateMan.Checked)
                            {
                                ss = LLBdmr.WMan;
                                sn = LLBdmr.MName;
                            }
                            else
                            {
                                ss = LLBdmr.Code;
                                sn = LLBdmr.Name;
                            }
                            // Rows with an empty code are keyed and labeled "NoBody".
                            if (TextExtensions.isNull(ss))
                            {
                                ss = "NoBody";
                                sn = "NoBody";
                            }
                            // Per-date yield for group n. Example: on one FDATE, J_0 sums to 200
                            // and R_0 to 190, so F_0 = 190*100/200 = 95. A date where J_0 sums to
                            // 0 shows 100.
                            si = si + "\r\n" + ",case when  sum(J_" + ii.ToString() + ")<>0 then " + SqlHelper.SQL.Cast(" sum(R_" + ii.ToString() + ")*100/sum(J_" + ii.ToString() + ")", WKeta) + " else 100 end as F_" + ii.ToString();
                            // The inner subquery splits JITU and JITU2 into per-group columns: a
                            // row adds to J_n and R_n only when its key equals this group's code,
                            // and adds 0 to every other column.
                            sj = sj + "\r\n" + ",case when b." + sk + "=" + SqlHelper.MojiIns(ss) + " then JITU else 0 end as J_" + ii.ToString();
                            sj = sj + "\r\n" + ",case when b." + sk + "=" + SqlHelper.MojiIns(ss) + " then JITU2 else 0 end as R_" + ii.ToString();
                            sw = sw + "," + SqlHelper.MojiIns(ss);

                            s.Code = ss;
                            s.Name = sn;
                            s.No = ii;
                            // SortedList.Add requires unique keys. A code returned twice, for
                            // example with two names, throws ArgumentException, which lands in the
                            // catch below.
                            vSList.Add(ss, s);
                            ii = ii + 1;
                        } while (LLBdmr.Next() == true);
                    }
                    // Strips the leading comma. An empty list means the top-group query returned
                    // nothing, so the grid and chart are left as they were.
                    sw = TextExtensions.RemoveStart(sw, 1);
                    if (TextExtensions.isNull(sw))
                    {
                        return;
                    }
                    MainDh.SelectWorkStr = si + "\r\n" + ",case when sum(J_OTHER)<>0 then " + SqlHelper.SQL.Cast("sum(R_OTHER)*100/sum(J_OTHER)", WKeta) + " else 100 end as OTHER,bb.FDATE as DUMMYDATE";
                    // OTHER collects rows whose key is not one of the listed top codes, so
                    // F_0..F_n plus OTHER cover the whole table per date.
                    MainDh.FromWorkStr = sj + "\r\n" + ",case when b." + sk + " not in(" + sw + ") then JITU else 0 end as J_OTHER" + "\r\n" + ",case when b." + sk + " not in(" + sw + ") then JITU2 else 0 end as R_OTHER" + "\r\n" + "from " + AppStartup.VBdmrTbl + " b) bb";
                    MainDh.WhereWorkStr = "";
                    MainDh.GroupByWorkStr = "group by bb.FDATE";
                    MainDh.OrderByWorkStr = "order by bb.FDATE";

                    MainDh.Grid.Columns.Clear();
                    MainDh.Grid.AutoGenerateColumns = true;
                    // The grid columns are regenerated from the new query, so the header lookups
                    // by name below depend on AutoGenerateColumns being true.
                    MainDh.GetSiboriData(true);
                    MainDh.Grid.Columns["FDATE"].HeaderText = MessageTranslator.TransMsg(8758);
                    MainDh.Grid.Columns["OTHER"].HeaderText = MessageTranslator.TransMsg(4200);

                    LLBdmr.First();
                    for (int i = 0; i < vSList.Keys.Count; i++)
                    {
                        if (TextExtensions.isNotNull(vSList.Values[i].Name))
                        {
                            // Labels each F_n column with its group name, or with its code when
                            // the name is empty.
                            MainDh.Grid.Columns["F_" + vSList.Values[i].No.ToString()].HeaderText = vSList.Values[i].Name;
                        }
                        else
                        {
                            MainDh.Grid.Columns["F_" + vSList.Values[i].No.ToString()].HeaderText = vSList.Values[i].Code;
                        }
                    }

                    // sp keeps its value between rows. If FDATE is absent it stays empty and
                    // DUMMYDATE is not written.
                    string sp = "";
                    do
                    {
                        if (MainDh.Database.FieldExist("FDATE"))
                        {
                            sp = MainDh.Database.GetStr("FDATE");
                        }
                        if (TextExtensions.isNotNull(sp))
                        {
                            MainDh.Database.SetStr("DUMMYDATE", AppStartup.Ui.ShowDateFormat(sp));
                        }
                    } while (MainDh.Database.Next() == true);

                    //累計ドローグ
                    if (BtnDate.Checked)
                    {
                        DrowChar_Cumulative(GroupKind.Vendor, EditBName.Text, vSList);
                    }
                    else if (BtnDateMan.Checked)
                    {
                        DrowChar_Cumulative(GroupKind.Manager, EditMName.Text, vSList);
                    }
                    else
                    {
                        DrowChar_Cumulative(GroupKind.Item, "", vSList);
                    }
                    if (MainDh.Grid.Columns.Contains("DUMMYDATE"))
                    {
                        MainDh.Grid.Columns.Remove("DUMMYDATE");
                    }
                }
                else
                {
                    string sq = "";
                    string ss = "";
                    // Same prefix/where split as above, but limited by BarNumOnChart.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.BarNumOnChart, out sq, "", out ss);

                    string st;
                    if (BtnVendor.Checked)
                    {
                        st = "b.BNAME";
                    }
                    else if (BtnWMan.Checked)
                    {
                        st = "b.MNAME";
                    }
                    else
                    {
                        st = "b.NAME";
                    }
                    // A group whose JITU sums to 0 shows BUDOMARI 0. Example: JITU 400 and JITU2
                    // 380 give 95.
                    MainDh.SelectWorkStr = "select " + sq + st + ",sum(b.JITU) as JITU" + "\r\n" + ",sum(b.JITU2) as JITU2" + "\r\n" + ",case when sum(b.JITU)<>0 then " + SqlHelper.SQL.Cast("sum(b.JITU2)/sum(b.JITU) * 100", WKeta) + " else 0 end as BUDOMARI";
                    if (TextExtensions.isNotNull(ss))
                    {
                        MainDh.WhereWorkStr = "where " + ss;
                    }
                    MainDh.GroupByWorkStr = "group by " + st;
                    // Sorts by the unscaled ratio, ascending, so the order matches BUDOMARI. A
                    // zero-JITU group sorts as if its ratio were 100, while its displayed BUDOMARI
                    // is 0.
                    MainDh.OrderByWorkStr = "order by case when sum(b.JITU)<>0 then sum(b.JITU2)/sum(b.JITU) else 100 end," + st;

                    MainDh.GetSiboriData(true);

                    if (BtnVendor.Checked)
                    {
                        MainDh.Grid.Columns["BNAME"].HeaderText = MessageTranslator.TransMsg(13969);
                    }
                    else if (BtnWMan.Checked)
                    {
                        MainDh.Grid.Columns["MNAME"].HeaderText = MessageTranslator.TransMsg(42722);
                    }
                    else
                    {
                        MainDh.Grid.Columns["NAME"].HeaderText = MessageTranslator.TransMsg(42723);
                    }
                    MainDh.Grid.Columns["JITU"].HeaderText = MessageTranslator.TransMsg(34633);
                    MainDh.Grid.Columns["JITU2"].HeaderText = MessageTranslator.TransMsg(42724);
                    MainDh.Grid.Columns["BUDOMARI"].HeaderText = MessageTranslator.TransMsg(42718);

                    // Runs only after GetSiboriData has refilled MainDh.Database, because DdDw
                    // binds that table directly.
                    DdDw();
                }
            }
            catch (Exception Err)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(42725), Err, 0);
            }
            finally
            {
                MouseDef(); // マウスを元にもどす
            }
        }

        /// <summary>
        /// EditMName shares this handler, so Enter in either name box reruns the query through
        /// BtnDate.
        /// </summary>
        private void EditBName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ClickInvoker.Click(BtnDate, true);
            }
        }

        /// <summary>
        /// Opens the section lookup form, links its choice to EditBName through the BNAME field,
        /// and sets andWhere to restrict the list to DESNAME values starting with WORK.
        /// </summary>
        private void BtnBName_Click(object sender, EventArgs e)
        {
            string str = " v.DESNAME like 'WORK%'";
            ClickInvoker.FormShow(SectionForm2.SectionFormType, null, "", AppStartup.FileLib.fcSSect);
            SectionForm2.Frm.BringToFront();
            SectionForm2.Frm.SetLinkedToolitem(EditBName, LblBName.Text, "BNAME", this);
            SectionForm2.Frm.andWhere = str;
        }
        /// <summary>
        /// Opens the manager lookup form and links its choice to EditMName through the MNAME field.
        /// </summary>
        private void BtnMName_Click(object sender, EventArgs e)
        {
            ClickInvoker.FormShow(ManagerForm.FormType, null, "", AppStartup.FileLib.fcSSect);
            ManagerForm.Instance.BringToFront();
            ManagerForm.Instance.SetLinkedToolitem(EditMName, LblMName.Text, "MNAME", this);
        }
        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base class
        /// release its own.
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
        /// Builds the sort toolbar inside PnlHeader. Every sort button is wired to BtnDate_Click
        /// with CheckOnClick set, both name boxes are wired to EditBName_KeyDown, and each picker
        /// button is wired to its lookup handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BudomariForm));
            this.SortToolbar = new StatefulToolStrip();
            this.BtnDate = new MacroButton();
            this.BtnDateMan = new MacroButton();
            this.BtnDateItem = new MacroButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnVendor = new MacroButton();
            this.BtnWMan = new MacroButton();
            this.BtnItem = new MacroButton();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LblBName = new System.Windows.Forms.ToolStripLabel();
            this.EditBName = new System.Windows.Forms.ToolStripTextBox();
            this.BtnBName = new MacroButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LblMName = new System.Windows.Forms.ToolStripLabel();
            this.EditMName = new System.Windows.Forms.ToolStripTextBox();
            this.BtnMName = new MacroButton();
            ((System.ComponentModel.ISupportInitialize)(this.Chart02)).BeginInit();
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
            this.SortToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.SortToolbar);
            this.PnlHeader.Controls.SetChildIndex(this.SortToolbar, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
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
            // SortToolbar
            // 
            this.SortToolbar._AllUpOnClosing = false;
            this.SortToolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.SortToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDate,
            this.BtnDateMan,
            this.BtnDateItem,
            this.toolStripSeparator2,
            this.BtnVendor,
            this.BtnWMan,
            this.BtnItem,
            this.Separator1,
            this.LblBName,
            this.EditBName,
            this.BtnBName,
            this.toolStripSeparator1,
            this.LblMName,
            this.EditMName,
            this.BtnMName});
            this.SortToolbar.Location = new System.Drawing.Point(766, 2);
            this.SortToolbar.Name = "BarStyle";
            this.SortToolbar.Size = new System.Drawing.Size(883, 25);
            this.SortToolbar.TabIndex = 48;
            this.SortToolbar.Text = "tBar1";
            // 
            // BtnDate
            // 
            this.BtnDate.AccessibleName = "BtnNAUP";
            this.BtnDate.CheckOnClick = true;
            this.BtnDate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDate.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDate.Image = ((System.Drawing.Image)(resources.GetObject("BtnDate.Image")));
            this.BtnDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDate.Name = "BtnDate";
            this.BtnDate.Size = new System.Drawing.Size(93, 22);
            this.BtnDate.Text = MessageTranslator.TransMsg(42766);
            this.BtnDate.ToolTipText = MessageTranslator.TransMsg(42715);
            this.BtnDate.Click += new System.EventHandler(this.BtnDate_Click);
            // 
            // BtnDateMan
            // 
            this.BtnDateMan.AccessibleName = "BtnNAUP";
            this.BtnDateMan.CheckOnClick = true;
            this.BtnDateMan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDateMan.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDateMan.Image = ((System.Drawing.Image)(resources.GetObject("BtnDateMan.Image")));
            this.BtnDateMan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDateMan.Name = "BtnDateMan";
            this.BtnDateMan.Size = new System.Drawing.Size(81, 22);
            this.BtnDateMan.Text = MessageTranslator.TransMsg(42767);
            this.BtnDateMan.ToolTipText = MessageTranslator.TransMsg(42765);
            this.BtnDateMan.Click += new System.EventHandler(this.BtnDate_Click);
            // 
            // BtnDateItem
            // 
            this.BtnDateItem.AccessibleName = "BtnNAUP";
            this.BtnDateItem.CheckOnClick = true;
            this.BtnDateItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDateItem.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDateItem.Image = ((System.Drawing.Image)(resources.GetObject("BtnDateItem.Image")));
            this.BtnDateItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDateItem.Name = "BtnDateItem";
            this.BtnDateItem.Size = new System.Drawing.Size(82, 22);
            this.BtnDateItem.Text = MessageTranslator.TransMsg(42768);
            this.BtnDateItem.ToolTipText = MessageTranslator.TransMsg(42765);
            this.BtnDateItem.Click += new System.EventHandler(this.BtnDate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnVendor
            // 
            this.BtnVendor.AccessibleName = "BtnNAUP";
            this.BtnVendor.CheckOnClick = true;
            this.BtnVendor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnVendor.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnVendor.Image = ((System.Drawing.Image)(resources.GetObject("BtnVendor.Image")));
            this.BtnVendor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnVendor.Name = "BtnVendor";
            this.BtnVendor.Size = new System.Drawing.Size(69, 22);
            this.BtnVendor.Text = MessageTranslator.TransMsg(30748);
            this.BtnVendor.ToolTipText = MessageTranslator.TransMsg(42769);
            this.BtnVendor.Click += new System.EventHandler(this.BtnDate_Click);
            // 
            // BtnWMan
            // 
            this.BtnWMan.AccessibleName = "BtnNAUP";
            this.BtnWMan.CheckOnClick = true;
            this.BtnWMan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnWMan.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnWMan.Image = ((System.Drawing.Image)(resources.GetObject("BtnWMan.Image")));
            this.BtnWMan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnWMan.Name = "BtnWMan";
            this.BtnWMan.Size = new System.Drawing.Size(57, 22);
            this.BtnWMan.Text = MessageTranslator.TransMsg(42770);
            this.BtnWMan.ToolTipText = MessageTranslator.TransMsg(42771);
            this.BtnWMan.Click += new System.EventHandler(this.BtnDate_Click);
            // 
            // BtnItem
            // 
            this.BtnItem.AccessibleName = "BtnNAUP";
            this.BtnItem.CheckOnClick = true;
            this.BtnItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnItem.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnItem.Image = ((System.Drawing.Image)(resources.GetObject("BtnItem.Image")));
            this.BtnItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnItem.Name = "BtnItem";
            this.BtnItem.Size = new System.Drawing.Size(58, 22);
            this.BtnItem.Text = MessageTranslator.TransMsg(15992);
            this.BtnItem.ToolTipText = MessageTranslator.TransMsg(42772);
            this.BtnItem.Click += new System.EventHandler(this.BtnDate_Click);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(6, 25);
            // 
            // LblBName
            // 
            this.LblBName.Name = "LblBName";
            this.LblBName.Size = new System.Drawing.Size(53, 22);
            this.LblBName.Text = MessageTranslator.TransMsg(13968);
            // 
            // EditBName
            // 
            this.EditBName.Name = "EditBName";
            this.EditBName.Size = new System.Drawing.Size(120, 25);
            this.EditBName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditBName_KeyDown);
            // 
            // BtnBName
            // 
            this.BtnBName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnBName.Image = ((System.Drawing.Image)(resources.GetObject("BtnBName.Image")));
            this.BtnBName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBName.Name = "BtnBName";
            this.BtnBName.Size = new System.Drawing.Size(23, 22);
            this.BtnBName.Text = "toolStripButton1";
            this.BtnBName.Click += new System.EventHandler(this.BtnBName_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // LblMName
            // 
            this.LblMName.Name = "LblMName";
            this.LblMName.Size = new System.Drawing.Size(41, 22);
            this.LblMName.Text = MessageTranslator.TransMsg(42773);
            // 
            // EditMName
            // 
            this.EditMName.Name = "EditMName";
            this.EditMName.Size = new System.Drawing.Size(120, 25);
            this.EditMName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditBName_KeyDown);
            // 
            // BtnMName
            // 
            this.BtnMName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnMName.Image = ((System.Drawing.Image)(resources.GetObject("BtnMName.Image")));
            this.BtnMName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMName.Name = "BtnMName";
            this.BtnMName.Size = new System.Drawing.Size(23, 22);
            this.BtnMName.Text = "toolStripButton1";
            this.BtnMName.Click += new System.EventHandler(this.BtnMName_Click);
            // 
            // BudomariForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "DD_Budomari";
            this.Text = "DD_Budomari";
            this.Controls.SetChildIndex(this.Chart02, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            ((System.ComponentModel.ISupportInitialize)(this.Chart02)).EndInit();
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
            this.SortToolbar.ResumeLayout(false);
            this.SortToolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Links one top group to its pivot column: Code is the vSList key and the series name,
        /// Name is the header and legend text, and No is the n in F_n.
        /// </summary>
        public struct ChartItem
        {
            private int iSetNumber;
            private string sSetCode;
            private string sSetName;
            public int No
            {
                get
                {
                    return iSetNumber;
                }
                set
                {
                    iSetNumber = value;
                }
            }
            public string Name
            {
                get
                {
                    return sSetName;
                }
                set
                {
                    sSetName = value;
                }
            }
            public string Code
            {
                get
                {
                    return sSetCode;
                }
                set
                {
                    sSetCode = value;
                }
            }
        }
    }


        #region■BudomariFormLibクラス
    /// <summary>
    /// 合格品率管理グラフ
    /// </summary>
    public class BudomariFormLib : SharedServices
    {
    }
        #endregion
}
