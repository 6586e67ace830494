/*
 * Charts values from the AppStartup.VSncPTbl table in three ways: DEF_MAESA summed per date across
 * five fixed categories, summed per date for one BNAME, or per-BNAME counts of rows whose
 * DEF_MAESA falls into value buckets. Btn handles every BarStyle button. On_BtnDesName_Click
 * handles the category buttons and, in date mode, builds one column per vendor; otherwise it hands
 * over to Btn. Both write SQL fragments into MainDh's work strings, reload the grid, set its
 * headers and then call one of the ShowChart overloads, which bind Chart02 to
 * MainDh.Database.Table. D_date, D_DateStr and activeDesButton are shared between the handlers, so
 * the latest click decides the date column and category filter the next query uses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;



namespace OrderEntry {

    public partial class OutstandingChartForm: BaseForm2 {
        public static OutstandingChartForm Current;
        /// <summary>
        /// Created in the constructor and also assigned to the inherited Lib, so both names refer
        /// to the same instance.
        /// </summary>
        public DesignLibrary FrmLib;
        /// <summary>
        /// The category button that was last clicked while checked, or null once it is unchecked;
        /// Btn and BtnBName_Click read it to add a DESNAME condition.
        /// </summary>
        private MacroButton activeDesButton;
        /// <summary>
        /// Shared between On_BtnDesName_Click, which runs the vendor list query on it, and
        /// ShowChart, which walks the same rows again to create series, so the second pass sees the
        /// vendors in query order.
        /// </summary>
        private DataRowEditor Vn = new DataRowEditor();
        public static Type FormType = typeof(OutstandingChartForm);
        /// <summary>
        /// Each entry is one DEF_MAESA bucket as a comma list of values; "-30" and "30" are treated
        /// in Btn as open ends (&lt;= and &gt;=). The 21 entries cover every integer exactly once:
        /// ≤-30, -29..-20, -19..-15, -14..-10, -9..-6, each of -5..5, 6..9, 10..14, 15..19, 20..29,
        /// ≥30.
        /// </summary>
        public static List<string> NumList = new List<string> { "-30",
            "-20,-21,-22,-23,-24,-25,-26,-27,-28,-29",
            "-15,-16,-17,-18,-19",
            "-10,-11,-12,-13,-14",
            "-6,-7,-8,-9",
            "-5","-4","-3","-2","-1","0","1","2","3","4","5",
            "6,7,8,9","10,11,12,13,14","15,16,17,18,19",
            "20,21,22,23,24,25,26,27,28,29","30"
        };
        /// <summary>
        /// Indexed by series position in the parameterless ShowChart. With the 21 buckets, index 10
        /// falls on the bucket for 0 and gets Gray0; indexes 0 to 9 are the negative buckets and 11
        /// to 20 the positive ones. Yellow fills indexes 21 to 24, and a 26th series would exceed
        /// the list.
        /// </summary>
        public static List<Color> ClmColor = new List<Color> { AppGlobals.Red10,AppGlobals.Red9,AppGlobals.Red8,AppGlobals.Red7,AppGlobals.Red6,
            AppGlobals.Red5,AppGlobals.Red4,AppGlobals.Red3,AppGlobals.Red2,AppGlobals.Red1,
            AppGlobals.Gray0,
            AppGlobals.Nbrue1,AppGlobals.Nbrue2,AppGlobals.Nbrue3,AppGlobals.Nbrue4,AppGlobals.Nbrue5,
            AppGlobals.Nbrue6,AppGlobals.Nbrue7,AppGlobals.Nbrue8,AppGlobals.Nbrue9,AppGlobals.Nbrue10,
            Color.Yellow,Color.Yellow,Color.Yellow,Color.Yellow,
        };

        /// <summary>
        /// Maps one vendor to its generated column: Code is the vendor code, Name its BNAME and No
        /// the suffix n of the F_n column, so columns do not depend on what characters the code
        /// contains.
        /// </summary>
        public struct ChartItem {
            public int No { get; set; }
            public string Name { get; set; }
            public string Code { get; set; }
        }

        /// <summary>
        /// UseBarDesName is set before InitializeComponent, and FrmLib is created after it and also
        /// handed to the inherited Lib.
        /// </summary>
        public OutstandingChartForm() {
            FrmCnt.UseBarDesName = true;
            InitializeComponent();
            FrmLib = new DesignLibrary();
            Lib = FrmLib;
        }
        public override void On_DebBtn_Click(object sender, EventArgs e) {
        }
        /// <summary>
        /// Adds the name filter items (separator, label, text box, lookup button) to
        /// MainDh.BarDesName, placing them beside the category buttons, and hides each of them.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e) {
            base.Each_Load(sender, e);
            BtnBName.Image = BRABERIO.Properties.Resources.Ten3;
            MainDh.BarDesName.Items.Add(Separator1);
            Separator1.Visible = false;
            MainDh.BarDesName.Items.Add(LblBName);
            LblBName.Visible = false;
            MainDh.BarDesName.Items.Add(EditBName);
            EditBName.Visible = false;
            MainDh.BarDesName.Items.Add(BtnBName);
            BtnBName.Visible = false;
        }
        /// <summary>
        /// Clears the checks on BarStyle first. When DownBtnAll is set, BtnDate is passed to
        /// Vocabulary.Click with true; otherwise BtnDate is simply left unchecked.
        /// </summary>
        public override void Each_AfterShown() {
            base.Each_AfterShown();
            SetChecked(BarStyle, false);
            if (AppStartup.Network.DownBtnAll) {
                SharedState.Vocabulary.Click(BtnDate, true);
            } else {
                BtnDate.Checked = false;
            }
        }

        /// <summary>
        /// Draws a line chart with D_date on the X axis. When byKind is true, it draws five series
        /// for the WORK, KOUT, SLIP, GAIC and CONS sums. Otherwise it draws one series per vendor
        /// row, limited to B_NAME when that is given. Its Y column is F_n, taken from items, or F_
        /// plus the vendor code when items is null. An OTHER series is added only when no name
        /// filter is set.
        /// </summary>
        private void ShowChart(bool byKind, string B_NAME, SortedList<string, ChartItem> items) {
            Tate = true;
            StretchHorizontal = false;
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            ChartTitle1.Text = MessageTranslator.TransMsg(42736);

            ChartArea area = new ChartArea();
            area.AxisY.Title = MessageTranslator.TransMsg(42739);
            if (BtnNAUP.Checked) {
                ChartTitle2.Text = MessageTranslator.TransMsg(42746);
            } else {
                ChartTitle2.Text = MessageTranslator.TransMsg(42747);
            }
            area.AxisX.LabelStyle.Interval = 1;
            area.AxisX.LabelStyle.Angle = -45;
            Chart02.ChartAreas.Add(area);
            // DataSource is set here, but values are only pulled into the series by DataBind at
            // the end, after every series has its columns.
            Chart02.DataSource = MainDh.Database.Table;
            if (byKind) {
                int i = 0;
                // Each series is added with an empty name and renamed before the next Add, because
                // the chart's series collection does not accept two series with the same name.
                Chart02.Series.Add("");
                Chart02.Series[i].YValueMembers = "WORK";
                Chart02.Series[i].Name = MessageTranslator.TransMsg(42729);
                i = 1;
                Chart02.Series.Add("");
                Chart02.Series[i].YValueMembers = "KOUT";
                Chart02.Series[i].Name = MessageTranslator.TransMsg(28320);
                i = 2;
                Chart02.Series.Add("");
                Chart02.Series[i].YValueMembers = "SLIP";
                Chart02.Series[i].Name = MessageTranslator.TransMsg(8581);
                i = 3;
                Chart02.Series.Add("");
                Chart02.Series[i].YValueMembers = "GAIC";
                Chart02.Series[i].Name = MessageTranslator.TransMsg(8588);
                i = 4;
                Chart02.Series.Add("");
                Chart02.Series[i].YValueMembers = "CONS";
                Chart02.Series[i].Name = MessageTranslator.TransMsg(4991);
            } else {
                // Returning here leaves the new empty chart area on screen with no series bound.
                if (!Vn.ExistRecord) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(42740), null);
                    return;
                }
                Vn.First();
                do {
                    // The name filter is an exact match on BNAME; an empty B_NAME keeps every
                    // vendor.
                    if (TextExtensions.isNull(B_NAME) || B_NAME == Vn.BName) {
                        if (TextExtensions.isNotNull(items)) {
                            Chart02.Series.Add(Vn.Vendor);
                            // items is built from the same vendor rows in On_BtnDesName_Click, so
                            // each vendor code looked up here has an entry; for example, the third
                            // vendor queried has No 2 and is bound to column F_2.
                            Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "F_" + items[Vn.Vendor].No;
                            Chart02.Series[Chart02.Series.Count - 1].LegendText = Vn.BName;
                        } else {
                            Chart02.Series.Add(Vn.Vendor);
                            Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "F_" + Vn.Vendor;
                            Chart02.Series[Chart02.Series.Count - 1].LegendText = Vn.BName;
                        }
                    }
                } while (Vn.Next());
                // OTHER sums every vendor outside the listed ones. It is shown only for the
                // unfiltered view, where it keeps the per-date total complete.
                if (TextExtensions.isNull(B_NAME)) {
                    Chart02.Series.Add(MessageTranslator.TransMsg(4200));
                    Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "OTHER";
                }
            }
            // Common styling for whichever series were created above; each tooltip repeats the
            // series legend text.
            for (int i = 0; i < Chart02.Series.Count; i++) {
                Chart02.Series[i].XValueMember = D_date;
                Chart02.Series[i].ChartType = SeriesChartType.Line;
                Chart02.Series[i].BorderWidth = 3;
                Chart02.Series[i].MarkerStyle = MarkerStyle.Diamond;
                Chart02.Series[i].MarkerSize = 15;
                Chart02.Series[i].ToolTip = Chart02.Series[i].LegendText;
            }
            Chart02.DataBind();
        }

        // 取引先のみ
        private void ShowChart(string B_NAME) {
            // Single line series of the OS column (DEF_MAESA summed per date for one BNAME), named
            // after that BNAME, with D_date on the X axis.
            Tate = true;
            StretchHorizontal = false;
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            ChartTitle1.Text = MessageTranslator.TransMsg(42736);

            ChartArea area = new ChartArea();
            area.AxisY.Title = MessageTranslator.TransMsg(42739);
            if (BtnNAUP.Checked) {
                ChartTitle2.Text = MessageTranslator.TransMsg(42746);
            } else {
                ChartTitle2.Text = MessageTranslator.TransMsg(42747);
            }
            area.AxisX.LabelStyle.Interval = 1;
            area.AxisX.LabelStyle.Angle = -45;
            Chart02.ChartAreas.Add(area);
            Chart02.DataSource = MainDh.Database.Table;
            Chart02.Series.Add(B_NAME);
            Chart02.Series[0].XValueMember = D_date;
            Chart02.Series[0].YValueMembers = "OS";
            Chart02.Series[0].ChartType = SeriesChartType.Line;
            Chart02.Series[0].BorderWidth = 3;
            Chart02.Series[0].MarkerStyle = MarkerStyle.Diamond;
            Chart02.Series[0].MarkerSize = 15;
            Chart02.DataBind();
        }

        /// <summary>
        /// Stacked 3D column chart with one stack per BNAME row. Each result column from index 2
        /// onward becomes one series, so BNAME and okure are skipped. Series names and tooltips
        /// come from the grid headers, so Btn must set those headers before calling this.
        /// </summary>
        private void ShowChart() {
            Tate = false;
            StretchHorizontal = true;
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            ChartTitle1.Text = MessageTranslator.TransMsg(42741);
            ChartTitle2.Text = "";

            int i = 0;
            ChartArea area;
            for (int cln = 2; cln < MainData.Table.Columns.Count; cln++) {
                DataColumn clm = MainData.Table.Columns[cln];
                // i is the position the next series will take, and it is also used to pick its
                // colour from ClmColor.
                i = Chart02.Series.Count;
                Chart02.Series.Add(clm.ColumnName);
                Chart02.Series[i].XValueMember = "BNAME";
                Chart02.Series[i].YValueMembers = clm.ColumnName;
                Chart02.Series[i].Name = MainDh.Grid.Columns[cln].HeaderText;
                Chart02.Series[i].ChartType = SeriesChartType.StackedColumn;
                Chart02.Series[i].Color = ClmColor[i];
                Chart02.Series[i].BorderColor = Color.Black;
                Chart02.Series[i].ToolTip = MainDh.Grid.Columns[cln].HeaderText;
            }

            area = new ChartArea();
            area.AxisY.Title = MessageTranslator.TransMsg(28245);
            area.AxisX.LabelStyle.Interval = 1;
            area.AxisX.LabelStyle.Angle = -45;
            area.Area3DStyle.Enable3D = true;
            area.Area3DStyle.Inclination = 15;
            area.Area3DStyle.Rotation = 15;
            Chart02.ChartAreas.Add(area);
            Chart02.DataSource = MainDh.Database.Table;
            Chart02.DataBind();
        }

        /// <summary>
        /// Name of the date column, AFDATE or NDATE, chosen from BtnNAUP by both handlers. It is
        /// used in the SQL and as the X value member of the line charts.
        /// </summary>
        string D_date = "AFDATE";
        string D_DateStr = MessageTranslator.TransMsg(42745);

        /// <summary>
        /// Handles the category buttons. In date mode it first queries the vendors, most DEF_MAESA
        /// first and possibly limited by MakeTopStr with LineNumOnChart, then pivots the data so
        /// that each vendor n gets a column F_n per date. Example with vendors A and B: select
        /// pp.AFDATE,sum(F_0) as F_0,sum(F_1) as F_1,sum(OTHER) as OTHER over an inner select of
        /// case when p.VENDOR='A' then DEF_MAESA else 0 end as F_0 and so on, with OTHER covering
        /// VENDOR not in('A','B'). Outside date mode it hands over to Btn.
        /// </summary>
        public override void On_BtnDesName_Click(object sender, EventArgs e) {
            try {
                MouseHG();
                TabCntMain.SelectedTab = TabMain;
                SortedList<string, ChartItem> Dic = new SortedList<string, ChartItem>();

                // sender is cast to MacroButton; any other sender raises an exception, which the
                // catch below reports.
                if ((sender as MacroButton).Checked) {
                    activeDesButton = (sender as MacroButton);
                } else {
                    activeDesButton = null;
                }
                if (BtnDate.Checked) {
                    if (BtnNAUP.Checked) {
                        D_date = "AFDATE";
                        D_DateStr = MessageTranslator.TransMsg(42745);
                    } else {
                        D_date = "NDATE";
                        D_DateStr = MessageTranslator.TransMsg(19266);
                    }
                    // Unchecking the category clears the chart only; the grid keeps its earlier
                    // data.
                    if (activeDesButton == null) {
                        Chart02.Series.Clear();
                        Chart02.ChartAreas.Clear();
                        return;
                    }
                    string andWhere = "";
                    string desWhere = "";
                    if (activeDesButton == MainDh.BtnDesKansei) {
                        andWhere = " DESNAME=" + SqlHelper.MojiIns("WORK");
                    } else if (activeDesButton == MainDh.BtnDesKout) {
                        andWhere = " DESNAME=" + SqlHelper.MojiIns("KOUT");
                    } else if (activeDesButton == MainDh.BtnDesHatu) {
                        andWhere = " DESNAME=" + SqlHelper.MojiIns("SLIP");
                    } else if (activeDesButton == MainDh.BtnDesGai) {
                        andWhere = " DESNAME=" + SqlHelper.MojiIns("GAIC");
                    } else if (activeDesButton == MainDh.BtnDesShikyu) {
                        andWhere = " DESNAME=" + SqlHelper.MojiIns("CONS");
                    }
                    var sql = "select pp." + D_date;
                    var from = "from ( select p." + D_date;
                    var forIn = "";
                    string fld = "";
                    string desC = "";
                    // MakeTopStr returns two outputs: fld goes in front of the vendor columns of
                    // the list query, and desC goes into its where clause together with the
                    // category condition.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.LineNumOnChart, out fld, "", out desC);
                    // desWhere only applies to the vendor list query; the pivoted data query below
                    // filters only by andWhere.
                    if (TextExtensions.isNotNull(andWhere) || TextExtensions.isNotNull(desC)) {
                        desWhere = " where " + SqlHelper.BetweenAnd(desC, andWhere);
                    }
                    // If this query returns nothing, forIn stays empty, so the grid is not
                    // reloaded, and ShowChart is still called with an empty Dic.
                    if (Vn.GetSQL("select " + fld + " p.VENDOR,p.BNAME from " + AppStartup.VSncPTbl + " p " + desWhere + " group by p.VENDOR,p.BNAME order by sum(p.DEF_MAESA) desc")) {
                        int n = 0;
                        do {
                            var itm = new ChartItem();
                            sql += ",sum(F_" + n + ") as F_" + n;
                            from += "\r\n,case when p.VENDOR=" + SqlHelper.MojiIns(Vn.Vendor) + " then DEF_MAESA else 0 end as F_" + n;
                            forIn += "," + SqlHelper.MojiIns(Vn.Vendor);
                            itm.Code = Vn.Vendor;
                            itm.Name = Vn.BName;
                            itm.No = n;
                            // Dic is keyed by vendor code, so a code that appears in two rows (one
                            // vendor with two BNAMEs) makes Add throw, and the outer catch reports
                            // it.
                            Dic.Add(itm.Code, itm);
                            n++;
                        } while (Vn.Next());
                    }
                    if (TextExtensions.isNotNull(forIn)) {
                        // Drops the leading comma that each loop pass put in front of a vendor
                        // code.
                        forIn = TextExtensions.RemoveStart(forIn, 1);
                        MainDh.SelectWorkStr = sql + ",sum(OTHER) as OTHER";
                        MainDh.FromWorkStr = from + "\r\n,case when p.VENDOR not in(" + forIn + ") then DEF_MAESA else 0 end as OTHER\r\nfrom " + AppStartup.VSncPTbl + " p" + (TextExtensions.isNotNull(andWhere) ? " where" + andWhere : "") + ") pp";
                        MainDh.WhereWorkStr = "";
                        MainDh.GroupByWorkStr = "group by pp." + D_date;
                        MainDh.OrderByWorkStr = "order by pp." + D_date;
                        MainDh.Grid.Columns.Clear();
                        // Columns are regenerated from the query's aliases, so the header lookups
                        // below by F_n, OTHER and D_date must match the SQL text above.
                        MainDh.Grid.AutoGenerateColumns = true;
                        MainDh.GetSiboriData(true);
                        MainDh.Grid.Columns[D_date].HeaderText = D_DateStr;
                        MainDh.Grid.Columns["OTHER"].HeaderText = MessageTranslator.TransMsg(4200);
                        // Rewinds to the first vendor row so that ShowChart can walk the same list
                        // again.
                        Vn.First();
                        // SortedList iterates in code order rather than query order, but every
                        // header is reached through its own No, so each column still gets its
                        // vendor's name, or the code when the name is empty.
                        for (int i = 0; i < Dic.Keys.Count; i++) {
                            if (TextExtensions.isNotNull(Dic.Values[i].Name)) {
                                MainDh.Grid.Columns["F_" + Dic.Values[i].No].HeaderText = Dic.Values[i].Name;
                            } else {
                                MainDh.Grid.Columns["F_" + Dic.Values[i].No].HeaderText = Dic.Values[i].Code;
                            }
                        }
                    }
                    ShowChart(false, EditBName.Text, Dic);
                } else {
                    Btn(sender, e);
                }
            } catch (Exception ex) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(42725), ex);
            } finally {
                MouseDef();
            }
        }

        /// <summary>
        /// Shared Click handler for all BarStyle buttons, and the fallback for category clicks
        /// outside date mode. With BtnDate checked it charts per-date sums, either for all
        /// categories or, when EditBName has text, for that single BNAME. With BtnEma or BtnKuriage
        /// checked it charts bucket counts per BNAME. With none checked, only the grid columns are
        /// cleared.
        /// </summary>
        private void Btn(object obj, EventArgs e) {
            try {
                MainDh.Grid.Columns.Clear();
                MainDh.Grid.AutoGenerateColumns = true;
                MouseHG();
                // The date-only controls (date choice and name filter) are enabled only while
                // BtnDate is checked.
                bool chk = BtnDate.Checked;
                BtnNAUP.Enabled = chk;
                BtnFDate.Enabled = chk;
                LblBName.Enabled = chk;
                EditBName.Enabled = chk;
                BtnBName.Enabled = chk;
                TabCntMain.SelectedTab = TabMain;
                if (BtnDate.Checked) {
                    if (BtnNAUP.Checked) {
                        D_date = "AFDATE";
                        D_DateStr = MessageTranslator.TransMsg(42745);
                    } else {
                        D_date = "NDATE";
                        D_DateStr = MessageTranslator.TransMsg(19266);
                    }
                    // An empty name filter selects the five per-category sums for each date.
                    if (TextExtensions.isNull(EditBName.Text)) {
                        MainDh.SelectWorkStr = "select s." + D_date + ",sum(s.WORK) as WORK,sum(s.KOUT) as KOUT,sum(s.SLIP) as SLIP, sum(s.GAIC) as GAIC, sum(s.CONS) as CONS";
                        MainDh.WhereWorkStr = "";
                        MainDh.GroupByWorkStr = "group by s." + D_date;
                        MainDh.OrderByWorkStr = "order by s." + D_date;
                        MainDh.GetAllData();
                        MainDh.Grid.Columns[D_date].HeaderText = D_DateStr;
                        MainDh.Grid.Columns["WORK"].HeaderText = MessageTranslator.TransMsg(42729);
                        MainDh.Grid.Columns["KOUT"].HeaderText = MessageTranslator.TransMsg(28320);
                        MainDh.Grid.Columns["SLIP"].HeaderText = MessageTranslator.TransMsg(8581);
                        MainDh.Grid.Columns["GAIC"].HeaderText = MessageTranslator.TransMsg(8588);
                        MainDh.Grid.Columns["CONS"].HeaderText = MessageTranslator.TransMsg(4991);
                        // Both branches read the D_date column. The loop then writes each date
                        // back in display format, so the chart's X labels show formatted dates.
                        // Being a do-while, it handles the current row before testing Next.
                        string n = "";
                        do {
                            if (D_date == "NDATE") {
                                n = MainDh.Database.GetStr("NDATE");
                            }
                            if (D_date == "AFDATE") {
                                n = MainDh.Database.GetStr("AFDATE");
                            }
                            MainDh.Database.SetStr(D_date, AppStartup.Ui.ShowDateFormat(n));
                        } while (MainDh.Database.Next());
                        ShowChart(true, "", null);
                    } else {
                        // A name filter gives one OS sum per date, limited to rows whose BNAME
                        // equals the text exactly.
                        MainDh.SelectWorkStr = "select s." + D_date + ",s.BNAME,sum(s.DEF_MAESA) as OS";
                        MainDh.WhereWorkStr = "where s.BNAME=" + SqlHelper.MojiIns(EditBName.Text);
                        MainDh.GroupByWorkStr = "group by s." + D_date + ",s.BNAME";
                        MainDh.OrderByWorkStr = "order by s." + D_date + ",s.BNAME";
                        MainDh.Grid.Columns.Clear();
                        MainDh.GetSiboriData(true);
                        MainDh.Grid.Columns[D_date].HeaderText = D_DateStr;
                        MainDh.Grid.Columns["BNAME"].HeaderText = MessageTranslator.TransMsg(42748);
                        MainDh.Grid.Columns["OS"].HeaderText = MessageTranslator.TransMsg(42739);
                        ShowChart(EditBName.Text);
                    }
                } else if (BtnEma.Checked || BtnKuriage.Checked) {
                    bool isEMA = BtnEma.Checked;
                    string caseStrM = "";
                    string sumStrM = "";
                    string number = "";
                    // Each bucket becomes a 0/1 column that the outer query sums into a row count
                    // per name. For example, if CutStr leaves "-6" from "-6,-7,-8,-9", m is "m6"
                    // and the text becomes case when s.DEF_MAESA in(-6,-7,-8,-9) then 1 else 0 end
                    // as m6 plus ,sum(m6) as m6.
                    foreach (string num in NumList) {
                        var n = num;
                        var m = AppStartup.Ui.CutStr(ref n);
                        if (m.StartsWith("-")) {
                            m = "m" + TextExtensions.RemoveStart(m, 1);
                        } else {
                            m = "p" + m;
                        }
                        if (num == "-30") {
                            caseStrM += "\r\n,case when s.DEF_MAESA<=" + num + " then 1 else 0 end as " + m;
                        } else if (num == "30") {
                            caseStrM += "\r\n,case when s.DEF_MAESA>=" + num + " then 1 else 0 end as " + m;
                        } else {
                            caseStrM += "\r\n,case when s.DEF_MAESA in(" + num + ") then 1 else 0 end as " + m;
                        }
                        sumStrM += ",sum(" + m + ") as " + m;
                    }

                    // number is appended to BNAME in the subquery, so each name splits into two
                    // rows: by whether EMA is 0, or by whether DEFO_N is at most 0. The Kuriage
                    // case casts an empty literal for the first case.
                    if (isEMA) {
                        number = "case when s.EMA=0 then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns(MessageTranslator.TransMsg(42749)), false) + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns(MessageTranslator.TransMsg(42750)), false) + " end ";
                    } else {
                        number = "case when s.DEFO_N<=0 then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("''"), false) + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns(MessageTranslator.TransMsg(42751)), false) + " end ";
                    }
                    var topStr = "";
                    var wheStr = "";
                    // The second output of MakeTopStr, when present, is combined with the join
                    // condition by the added and.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.ColumnNumOnChart, out topStr, "", out wheStr);
                    if (TextExtensions.isNotNull(wheStr)) {
                        wheStr += " and ";
                    }
                    MainDh.SelectWorkStr = "select " + topStr + " ss.BNAME,kk.okure" + sumStrM;
                    // kk sums only the negative DEF_MAESA values per original BNAME into okure;
                    // for example, rows -3, -5 and 2 give -8. Ordering by okure ascending puts the
                    // most negative totals first.
                    MainDh.FromWorkStr = "from (select s.BNAME " + SqlHelper.SQL.Joint() + number + " as BNAME,s.BNAME as ORG_BNAME,s.DESNAME\r\n" + caseStrM + "\r\nfrom " + AppStartup.VSncPTbl + " s) ss\r\n,(select s.BNAME,sum(case when s.DEF_MAESA<0 then s.DEF_MAESA else 0 end) as okure\r\nfrom " + AppStartup.VSncPTbl + " s\r\ngroup by s.BNAME\r\n) kk";
                    // ss is joined to kk on the original name, because ss.BNAME has a status
                    // suffix added to it in the FROM.
                    MainDh.WhereWorkStr = "where " + wheStr + " ss.ORG_BNAME=kk.BNAME";
                    MainDh.GroupByWorkStr = "group by ss.BNAME,kk.okure";
                    MainDh.OrderByWorkStr = "order by kk.okure,ss.BNAME";
                    var dname = "";
                    // The category filter compares against ActiveDh's buttons. It begins with "
                    // and", which works because the where clause always contains the join
                    // condition.
                    if (activeDesButton != null) {
                        if (activeDesButton == ActiveDh.BtnDesKansei) {
                            dname = " and DESNAME=" + SqlHelper.MojiIns("WORK");
                        } else if (activeDesButton == ActiveDh.BtnDesKout) {
                            dname = " and DESNAME=" + SqlHelper.MojiIns("KOUT");
                        } else if (activeDesButton == ActiveDh.BtnDesHatu) {
                            dname = " and DESNAME=" + SqlHelper.MojiIns("SLIP");
                        } else if (activeDesButton == ActiveDh.BtnDesGai) {
                            dname = " and DESNAME=" + SqlHelper.MojiIns("GAIC");
                        } else if (activeDesButton == ActiveDh.BtnDesShikyu) {
                            dname = " and DESNAME=" + SqlHelper.MojiIns("CONS");
                        }
                    }
                    MainDh.WhereWorkStr += dname;
                    MainDh.GetSiboriData(true);
                    MainDh.Grid.Columns["BNAME"].HeaderText = MessageTranslator.TransMsg(42748);
                    MainDh.Grid.Columns["okure"].HeaderText = MessageTranslator.TransMsg(42743);
                    // Columns from index 2 onward are the buckets. p0 gets its own header; the
                    // others get "～" when the digits after the m or p prefix are in the list, and
                    // then m and p are replaced by message texts with a suffix appended.
                    for (int cln = 2; cln < MainData.Table.Columns.Count; cln++) {
                        DataColumn clm = MainData.Table.Columns[cln];
                        var cnm = clm.ColumnName;
                        if (cnm == "p0") {
                            cnm = MessageTranslator.TransMsg(42744);
                        } else {
                            if (TextExtensions.In(TextExtensions.RemoveStart(cnm, 1), new[] { "30", "25", "20", "16", "13", "10", "8", "6", })) {
                                cnm += "～";
                            }
                            cnm = cnm.Replace("m", MessageTranslator.TransMsg(3219)).Replace("p", MessageTranslator.TransMsg(3722)) + MessageTranslator.TransMsg(2849);
                        }
                        MainDh.Grid.Columns[cln].HeaderText = cnm;
                    }
                    // Called last, because the series names are read from the headers set just
                    // above.
                    ShowChart();
                }
            } catch (Exception ex) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(42725), ex);
            } finally {
                MouseDef();
            }
        }

        /// <summary>
        /// Enter in EditBName passes BtnDate to Vocabulary.Click; any other key unchecks BtnDate,
        /// so the chart must be run again after the name is edited.
        /// </summary>
        void OnKeyDown(object obj, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                SharedState.Vocabulary.Click(BtnDate, true);
            } else {
                BtnDate.Checked = false;
            }
        }

        /// <summary>
        /// Opens the name lookup form, or refreshes it if it is already shown. The default filter
        /// is v.GKU&lt;&gt;3; an active category replaces it with a DESNAME prefix match.
        /// </summary>
        private void BtnBName_Click(object sender, EventArgs e) {
            var andWhere = " v.GKU<>3";
            if (activeDesButton != null) {
                if (activeDesButton == ActiveDh.BtnDesKansei) {
                    andWhere = " v.DESNAME like " + SqlHelper.MojiIns("WORK%");
                } else if (activeDesButton == ActiveDh.BtnDesKout) {
                    andWhere = " v.DESNAME like " + SqlHelper.MojiIns("KOUT%");
                } else if (activeDesButton == ActiveDh.BtnDesHatu) {
                    andWhere = " v.DESNAME like " + SqlHelper.MojiIns("SLIP%");
                } else if (activeDesButton == ActiveDh.BtnDesGai) {
                    andWhere = " v.DESNAME like " + SqlHelper.MojiIns("GAIC%");
                } else if (activeDesButton == ActiveDh.BtnDesShikyu) {
                    andWhere = " v.DESNAME like " + SqlHelper.MojiIns("CONS%");
                }
            }
            // An already shown form takes the new filter and reloads its data at once.
            if (SharedState.Vocabulary.Appeared(SectionForm2.Frm)) {
                SectionForm2.Frm.andWhere = andWhere;
                SectionForm2.Frm.MainDh.GetSiboriData(true);
                SectionForm2.Frm.BringToFront();
            } else {
                // A newly shown form is linked to EditBName through the BNAME column and receives
                // the filter afterwards, without a reload in this method.
                SharedState.Vocabulary.FormShow(SectionForm2.SectionFormType, null, "", AppStartup.FileLib.fcSSect, null);
                SectionForm2.Frm.BringToFront();
                SectionForm2.Frm.SetLinkedToolitem(EditBName, LblBName.Text, "BNAME", this);
                SectionForm2.Frm.andWhere = andWhere;
            }
        }
    }
}
