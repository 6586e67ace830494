/*
 * Charts an operating rate, VMTIME as a percentage of STTIME, from the AppStartup.VNoriTbl table.
 * The designer toolbar buttons all raise BtnOnClick. In per-day mode (BtnDate or BtnDateMan),
 * BtnOnClick first loads the top vendor or WMAN groups into GroupDb. It then builds one F_n column
 * per group plus an OTHER column, runs the query through MainDh, and calls ChartShow(bool, ...),
 * which walks GroupDb again to draw one line per group. In totals mode (BtnVendor or BtnWMan), it
 * sets up a grouped rate query and calls ChartShow() for a single bar series. The name boxes
 * filter which lines are drawn, and the reference buttons open lookup forms that fill those boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;

// 稼働率分析2
namespace OrderEntry
{
    public partial class ProfitRateForm : BaseForm2
    {
        public static ProfitRateForm Instance;
        /// <summary>
        /// 関数ライブラリ通信用
        /// </summary>
        public ProfitRateFormLib FrmLib;

        /// <summary>
        /// Filled by the group query in BtnOnClick and read again by ChartShow(bool, ...), so it
        /// must be loaded before that overload runs; its row order fixes the F_n index of each
        /// group and the order of the series.
        /// </summary>
        private DataRowEditor GroupDb = new DataRowEditor();

        public ProfitRateForm(): base()
        {
            InitializeComponent();
            //
            FrmLib = new ProfitRateFormLib();
            // Hands the same instance to the inherited Lib member, so base-class code and FrmLib
            // refer to one library object.
            Lib = FrmLib;
        }

        /// <summary>
        /// デバッグボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 個別ならではの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Runs the base load first, then replaces the designer images of the two reference
            // buttons with the shared resource image.
            base.Each_Load(sender, e);
            BtnBName.Image = BRABERIO.Properties.Resources.Ten3;
            BtnMName.Image = BRABERIO.Properties.Resources.Ten3;
            //
            ChartTitle1.Text = MessageTranslator.TransMsg(42826);
            ChartTitle2.Text = MessageTranslator.TransMsg(42827);
        }

        /// <summary>
        /// キー情報の設定
        /// </summary>
        public override void Each_AfterShown()
        {
            // The toolbar state is set with false before deciding whether to start a query, so the
            // per-day date mode does not carry over from an earlier session.
            base.Each_AfterShown();
            SetChecked(BarStyle, false);
            //
            if (AppStartup.Network.DownBtnAll)
            {
                // When DownBtnAll is set, a simulated click on BtnDate runs BtnOnClick at once, so
                // the per-day vendor chart appears without user action.
                SharedState.Vocabulary.Click(BtnDate, true);
            }
            else
            {
                BtnDate.Checked = false;  //日付用は個別画面を開いたら解除して残さない
            }
        }

        /// <summary>
        /// チャート表示
        /// </summary>
        /// <param name="byVendor"></param>
        /// <param name="filterName"></param>
        /// <param name="items"></param>
        private void ChartShow(bool byVendor, string filterName, SortedList<string, ChartItem> items)
        {
            // byVendor selects the VENDOR/BNAME columns of GroupDb instead of WMAN/MNAME. A
            // non-empty filterName draws only the series whose legend text equals it exactly and
            // also drops the OTHER series. items maps each group code to its F_n column number.
            if (byVendor)
            {
                ChartTitle1.Text = MessageTranslator.TransMsg(43440); //ベンダごとの稼働率：
            }
            else
            {
                ChartTitle1.Text = MessageTranslator.TransMsg(43441); //担当者ごとの稼働率：
            }
            //
            Chart02.Series.Clear();
            // Series and areas are cleared on every call, so repeated clicks rebuild the chart
            // instead of stacking new series onto old ones.
            Chart02.ChartAreas.Clear();
            if (GroupDb.ExistRecord)
            {
                ChartArea ca = new ChartArea();
                ca.AxisY.Title = MessageTranslator.TransMsg(42826); //稼働率
                ca.AxisX.LabelStyle.Interval = 1;
                ca.AxisX.LabelStyle.Angle = -45;
                Chart02.ChartAreas.Add(ca);
                //
                Chart02.DataSource = MainDh.Database.Table;
                // The group loop in BtnOnClick leaves GroupDb past its last row, so it is rewound
                // before building one series per group.
                GroupDb.First();
                do
                {
                    string legend, code;
                    if (byVendor)
                    {
                        code = GroupDb.Vendor;
                        legend = GroupDb.BName;
                    }
                    else
                    {
                        code = GroupDb.WMan;
                        legend = GroupDb.MName;
                    }
                    // Applies the same empty-code substitution as BtnOnClick, so items[code] finds
                    // the key added there. For example, a group row with an empty VENDOR that was
                    // stored as "NoBody" with No 3 binds to column F_3.
                    if (TextExtensions.isNull(code))
                    {
                        code = "NoBody";
                        legend = "NoBody";
                    }
                    if (TextExtensions.isNull(filterName) || filterName == legend)
                    {
                        Chart02.Series.Add(code);
                        // Binds the series to the F_n alias produced by the outer select, with n
                        // taken from the ChartItem stored for this code.
                        Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "F_" + items[code].No;
                        Chart02.Series[Chart02.Series.Count - 1].LegendText = legend;
                    }
                } while (GroupDb.Next());
                // OTHER, the share of all codes outside the top-N list, is shown only when no name
                // filter is set.
                if (TextExtensions.isNull(filterName))
                {
                    Chart02.Series.Add(MessageTranslator.TransMsg(4200)); //その他
                    Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "OTHER";
                }
                //
                for (int index = 0; index < Chart02.Series.Count; index++)
                {
                    Chart02.Series[index].XValueMember = "FDATE";
                    // FDATE is the default X value, but the DUMMYDATE column, filled in BtnOnClick
                    // with formatted date text, takes its place whenever the table has it.
                    if (MainDh.Database.Table.Columns.Contains("DUMMYDATE"))
                    {
                        Chart02.Series[index].XValueMember = "DUMMYDATE";
                    }
                    Chart02.Series[index].ChartType = SeriesChartType.Line;
                    Chart02.Series[index].BorderWidth = 3;
                    Chart02.Series[index].MarkerStyle = MarkerStyle.Diamond;  //ポイントの形
                    Chart02.Series[index].MarkerSize = 15;  //ポイントの大きさ
                    Chart02.Series[index].ToolTip = Chart02.Series[index].LegendText;
                }
                // Binding happens once, after every series has its X and Y members set.
                Chart02.DataBind();
            }
            else
            {
                // GroupDb is empty, meaning the group query returned no rows, so a message is
                // shown instead of a chart.
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(42720)); //"データが１件も選択されていません。\r\n個別データ画面でチェックを入れて「実行」ボタンを\r\nクリックしてください。"
            }
        }

        /// <summary>
        /// チャート表示
        /// </summary>
        private void ChartShow()
        {
            // Totals overload: one bar series with BNAME on the X axis and the RITU rate column on
            // the Y axis. Unlike the per-day overload, it shows no message when there are no rows.
            ChartTitle1.Text = MessageTranslator.TransMsg(42830); //リソースごとの稼働率
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            if (MainDh.Database.ExistRecord)
            {
                ChartArea ca = new ChartArea();
                ca.AxisX.LabelStyle.Interval = 1;
                ca.AxisX.LabelStyle.Angle = -45;
                // Reverses the category axis, so rows from the ascending rate ordering appear in
                // the opposite order on screen.
                ca.AxisX.IsReversed = true;
                ca.AxisX.MajorGrid.Enabled = false;
                ca.AxisX.MajorTickMark.Enabled = false;
                Chart02.ChartAreas.Add(ca);
                //
                Chart02.DataSource = MainDh.Database.Table;
                //
                Chart02.Series.Add(MessageTranslator.TransMsg(42826));  //"稼働率";
                int seriesIndex = Chart02.Series.Count - 1;
                Chart02.Series[seriesIndex].XValueMember = "BNAME";
                Chart02.Series[seriesIndex].ChartType = SeriesChartType.Bar;
                Chart02.Series[seriesIndex].YValueMembers = "RITU";
                //
                Chart02.DataBind();
            }
        }

        /// <summary>
        /// 個別情報取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOnClick(object sender, EventArgs e) {
            try {
                // The grid columns are rebuilt from the query result on each click, because the
                // set of F_n columns changes with the groups found.
                MainDh.Grid.Columns.Clear();
                MainDh.Grid.AutoGenerateColumns = true;//グリッドの列オートセット
                string castType = " decimal(20,6) ";
                // Oracle gets number(20,6) as the cast type; all other database types use
                // decimal(20,6).
                if (AppStartup.LedgerDb.Info.DBType == TDBType.OracleType)
                {
                    castType = " number(20,6) ";
                }
                //
                MouseHG();
                bool byVendorDate = BtnDate.Checked;
                bool byManDate = BtnDateMan.Checked;
                // Each name filter is enabled only while its matching per-day mode is checked. If
                // both per-day buttons are checked, the vendor columns are used for grouping and
                // the vendor chart is drawn.
                LblBName.Enabled = byVendorDate;
                EditBName.Enabled = byVendorDate;
                BtnBName.Enabled = byVendorDate;
                LblMName.Enabled = byManDate;
                EditMName.Enabled = byManDate;
                BtnMName.Enabled = byManDate;
                TabCntMain.SelectedTab = TabMain;
                //
                SortedList<String, ChartItem> items = new SortedList<string, ChartItem>(); //判定用
                if (byVendorDate || byManDate)
                {
                    string name, code, keyColumn, groupColumns;
                    if (byVendorDate)
                    {
                        keyColumn = "VENDOR";
                        groupColumns = "VENDOR,BNAME";
                    }
                    else
                    {
                        keyColumn = "WMAN";
                        groupColumns = "WMAN,MNAME";
                    }
                    string selectSql = "select nn.FDATE";  //FDATE:日付順ソート間違い防止のためgroup byした値で出力
                    string fromSql = "from ( select n.FDATE";  //FDATE:日付順ソート間違い防止のためgroup byした値で出力
                    string codeList = "";
                    string topStr = "";
                    string whereStr = "";
                    int index = 0;
                    // Limits the group query to LineNumOnChart groups; any condition text it
                    // returns is prefixed with where below.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.LineNumOnChart, out topStr, "", out whereStr);
                    if (TextExtensions.isNotNull(whereStr))
                    {
                        whereStr = " where " + whereStr;
                    }
                    // Groups are ordered by total STTIME, descending, so the group with the most
                    // time gets index 0 and column F_0.
                    if (GroupDb.GetSQL("select " + topStr + " n." + groupColumns + " from " + AppStartup.VNoriTbl + " n " + whereStr + " group by n." + groupColumns + " order by sum(n.STTIME) desc", false))
                    {
                        do
                        {
                            ChartItem item = new ChartItem();
                            if (byVendorDate)
                            {
                                code = GroupDb.Vendor;
                                name = GroupDb.BName;
                            }
                            else
                            {
                                code = GroupDb.WMan;
                                name = GroupDb.MName;
                            }
                            if (TextExtensions.isNull(code))
                            {
                                code = "NoBody";
                                name = "NoBody";
                            }
                            // For a group code C at index 0, the inner select emits V_0 = VMTIME
                            // and S_0 = STTIME on rows where the key equals C, and 0 elsewhere.
                            // The outer select then computes F_0 = sum(V_0)*100/sum(S_0) per
                            // FDATE. A day with VMTIME 6 and STTIME 8 for C gives 75, and a day
                            // with no STTIME gives 0.
                            selectSql += "\r\n,case when sum(S_" + index + ")<>0 then " + SqlHelper.SQL.Cast("sum(V_" + index + ")*100/sum(S_" + index + ")", castType) + " else 0 end as F_" + index;
                            fromSql += "\r\n,case when n." + keyColumn + "=" + SqlHelper.MojiIns(code) + " then VMTIME else 0 end as V_" + index;
                            fromSql += "\r\n,case when n." + keyColumn + "=" + SqlHelper.MojiIns(code) + " then STTIME else 0 end as S_" + index;
                            //
                            codeList += "," + SqlHelper.MojiIns(code);
                            item.Code = code;
                            item.Name = name;
                            item.No = index;
                            // Keys must be unique; a code that repeats across group rows makes Add
                            // throw, which is reported by the catch below.
                            items.Add(item.Code, item);
                            index++;
                        } while (GroupDb.Next());
                    }
                    // Strips the leading comma. An empty list means the group query found nothing,
                    // so no day query is built.
                    codeList = TextExtensions.RemoveStart(codeList, 1);
                    if (TextExtensions.isNull(codeList))
                    {
                        return;
                    }
                    // DUMMYDATE starts as a copy of FDATE and is overwritten with display text
                    // below, while FDATE keeps the grouped value used for sorting.
                    MainDh.SelectWorkStr = selectSql + ",case when sum(S_OTHER)<>0 then " + SqlHelper.SQL.Cast("sum(V_OTHER)*100/sum(S_OTHER)", castType) + " else 0 end as OTHER,nn.FDATE as DUMMYDATE";
                    MainDh.FromWorkStr = fromSql + "\r\n,case when n." + keyColumn + " not in(" + codeList + ") then VMTIME else 0 end as V_OTHER" + "\r\n,case when n." + keyColumn + " not in(" + codeList + ") then STTIME else 0 end as S_OTHER" + "\r\nfrom " + AppStartup.VNoriTbl + " n) nn";
                    MainDh.WhereWorkStr = "";
                    // The day query groups and sorts by FDATE only; every per-group column is an
                    // aggregate.
                    MainDh.GroupByWorkStr = "group by nn.FDATE";
                    MainDh.OrderByWorkStr = "order by nn.FDATE";
                    MainDh.Grid.Columns.Clear();
                    MainDh.Grid.AutoGenerateColumns = true;//グリッドの列オートセット
                    // Runs only after the select, from, where, group-by and order-by work strings
                    // above are all set.
                    MainDh.GetSiboriData(true);
                    MainDh.Grid.Columns["FDATE"].HeaderText = MessageTranslator.TransMsg(8758);  //"日付";
                    MainDh.Grid.Columns["OTHER"].HeaderText = MessageTranslator.TransMsg(4200); //その他
                    GroupDb.First();
                    // Looks up columns by each item's No, so the code order of the SortedList does
                    // not matter. A header uses the group name when there is one and falls back to
                    // the code.
                    for (int i = 0; i < items.Keys.Count; i++)
                    {
                        if (TextExtensions.isNotNull(items.Values[i].Name))
                        {
                            MainDh.Grid.Columns["F_" + items.Values[i].No].HeaderText = items.Values[i].Name;
                        }
                        else
                        {
                            MainDh.Grid.Columns["F_" + items.Values[i].No].HeaderText = items.Values[i].Code;
                        }
                    }
                    // dateText is declared outside the loop, so a row without FDATE reuses the
                    // previous row's text.
                    string dateText = "";
                    do
                    {
                        if (MainDh.Database.FieldExist("FDATE"))
                        {
                            dateText = MainDh.Database.GetStr("FDATE");
                        }
                        if (TextExtensions.isNotNull(dateText))
                        {
                            MainDh.Database.SetStr("DUMMYDATE", AppStartup.Ui.ShowDateFormat(dateText));
                        }
                    } while (MainDh.Database.Next());
                    // The chart mode follows BtnDate, and the matching name box supplies the
                    // series filter.
                    if (BtnDate.Checked)
                    {
                        ChartShow(true, EditBName.Text, items);
                    }
                    else
                    {
                        ChartShow(false, EditMName.Text, items);
                    }
                    // DUMMYDATE exists only for the chart's X labels, so it is removed from the
                    // grid after binding.
                    if (MainDh.Grid.Columns.Contains("DUMMYDATE"))
                    {
                        MainDh.Grid.Columns.Remove("DUMMYDATE");
                    }
                }
                else if (BtnVendor.Checked || BtnWMan.Checked)
                {
                    string topStr = "";
                    string whereStr = "";
                    // Totals mode takes its row limit from BarNumOnChart instead of
                    // LineNumOnChart.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.BarNumOnChart, out topStr, "", out whereStr);
                    string groupColumn;
                    if (BtnVendor.Checked)
                    {
                        groupColumn = "BNAME";
                    }
                    else
                    {
                        groupColumn = "MNAME";
                    }
                    string nameColumns;
                    // The unused name column is emitted as an empty string, so both BNAME and
                    // MNAME exist and the header renames below find both.
                    if (BtnVendor.Checked)
                    {
                        nameColumns = " n.BNAME,'' as MNAME";
                    }
                    else
                    {
                        nameColumns = " '' as BNAME,n.MNAME";
                    }
                    // RITU divides first and multiplies by 100 afterwards. For example, VMTIME 6
                    // and STTIME 8 give 0.75 × 100 = 75, and a zero STTIME sum gives 0.
                    MainDh.SelectWorkStr = "select " + topStr + nameColumns + "\r\n,sum(n.VMTIME) as VMTIME" + "\r\n,sum(n.STTIME) as STTIME"
                    + "\r\n,case when sum(n.STTIME)<>0 then " + SqlHelper.SQL.Cast("sum(n.VMTIME)/sum(n.STTIME) * 100", castType)
                    + " else 0 end as RITU";
                    if (TextExtensions.isNotNull(whereStr))
                    {
                        MainDh.WhereWorkStr = "where " + whereStr;
                    }
                    MainDh.GroupByWorkStr = "group by n." + groupColumn;
                    // Sorts by rate, ascending, then by name, which breaks ties between groups
                    // with equal rates.
                    MainDh.OrderByWorkStr = "order by case when sum(n.STTIME)<>0" + " then " + SqlHelper.SQL.Cast("sum(n.VMTIME)/sum(n.STTIME)", castType) + " else 0 end,n." + groupColumn;
                    MainDh.Grid.Columns.Clear();
                    MainDh.Grid.AutoGenerateColumns = true;//グリッドの列オートセット
                    MainDh.GetSiboriData(true);
                    MainDh.Grid.Columns["BNAME"].HeaderText = MessageTranslator.TransMsg(13969); //リソース名;
                    MainDh.Grid.Columns["MNAME"].HeaderText = MessageTranslator.TransMsg(42831);        //加工会社
                    MainDh.Grid.Columns["VMTIME"].HeaderText = MessageTranslator.TransMsg(42832);       //実績稼働時間
                    MainDh.Grid.Columns["STTIME"].HeaderText = MessageTranslator.TransMsg(42833);       //負荷＋実績時間
                    MainDh.Grid.Columns["RITU"].HeaderText = MessageTranslator.TransMsg(42826);         //稼働率
                    ChartShow();
                }
                return;
            } catch (Exception ex) {
                // Any failure in either mode is reported through this message; the finally block
                // still restores the cursor.
                AppStartup.Err.Show(MessageTranslator.TransMsg(42725), ex, 0); //稼働率分析画面２で個別情報取得処理に失敗しました
            }finally {
                MouseDef();
            }
        }

        /// <summary>
        /// 個別データ取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOnKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in either name box runs the query through a BtnDate click.
            if (e.KeyCode == Keys.Return)
            {
                SharedState.Vocabulary.Click(BtnDate, true);
            }
        }

        private void BtnBName_Click(object sender, EventArgs e)
        {
            // Restricts the section lookup to entries whose DESNAME starts with WORK; it is
            // assigned after the lookup form is linked to EditBName.
            string condition = " v.DESNAME like 'WORK%'";
            SharedState.Vocabulary.FormShow(SectionForm2.SectionFormType, null, "", AppStartup.FileLib.fcSSect);  //参照が起動していない場合、起動します
            SectionForm2.Frm.BringToFront();  //参照を最前面に表示します
            SectionForm2.Frm.SetLinkedToolitem(EditBName, LblBName.Text, "BNAME", this);  //参照画面と呼び出し画面、他双方のボタン/返値をセットします
            SectionForm2.Frm.andWhere = condition;
        }

        private void BtnMName_Click(object sender, EventArgs e)
        {
            // Opens the manager lookup if it is not already open and links it to EditMName with
            // the MNAME column; unlike the section lookup, it adds no extra condition.
            SharedState.Vocabulary.FormShow(ManagerForm.FormType, null, "", AppStartup.FileLib.fcSWMan);  //参照が起動していない場合、起動します
            ManagerForm.Instance.BringToFront();  //参照を最前面に表示します
            ManagerForm.Instance.SetLinkedToolitem(EditMName, LblMName.Text, "MNAME", this);  //参照画面と呼び出し画面、他双方のボタン/返値をセットします
        }
    }

    /// <summary>
    /// Adds nothing to SharedServices; it exists so this form has its own instance to hand to Lib.
    /// </summary>
    public class ProfitRateFormLib : SharedServices
    {
        public ProfitRateFormLib() : base()
        {
        }
    }
}
