/*
 * Shows stock figures in a grid and a chart on the base form, in one of two views picked from a
 * toolbar. Both toolbar buttons run BtnDate_Click, which writes SQL text into MainDh's work
 * strings, loads the grid through GetSiboriData, renames its columns and then calls one of the two
 * ShowGraph overloads. The date view first queries GENKA codes into the IPL cursor and turns each
 * code into an F_n pivot column tracked by a ChartItem. ShowGraph then walks the same cursor to
 * draw one line per code. The other view unions the top BNAME groups, an all-others row and a
 * total row, and charts them as stacked columns.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.ServiceModel;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using AlneNix;

    /// <summary>
    /// DModelFrm
    /// </summary>
    public class InventoryChangeForm : BaseForm2
    {
        /// <summary>
        /// Ties one GENKA code from the date query to its pivot column: No is the n in the F_n
        /// column name, Name is the BNAME used as header and legend, and Code is the GENKA used as
        /// a fallback header.
        /// </summary>
        public struct ChartItem
        {
            private int no;
            public int No
            {
                get => this.no;
                set => this.no = value;
            }

            private string name;
            public string Name
            {
                get => this.name;
                set => this.name = value;
            }

            private string code;
            public string Code
            {
                get => this.code;
                set => this.code = value;
            }
        }

        public static Type FormType = typeof(InventoryChangeForm);
        public static InventoryChangeForm Instance;
        public FormLibrary3 FrmLib;
        private System.ComponentModel.IContainer components;
        private StatefulToolStrip BarFnc;
        public MacroButton BtnDate;
        private MacroButton BtnVendor;
        private ToolStripSeparator Separator1;
        private ToolStripLabel LblBName;
        public ToolStripTextBox EditBName;
        private MacroButton BtnBName;
        /// <summary>
        /// Cursor over the GENKA and BNAME rows of the date query; BtnDate_Click fills and rewinds
        /// it, and ShowGraph(string, SortedList) walks it again, so it must be filled before that
        /// overload runs.
        /// </summary>
        private AlneNix.StockEntity IPL = new AlneNix.StockEntity();

        public InventoryChangeForm()
        {
            this.InitializeComponent();
            this.FrmLib = new FormLibrary3();
            // Hands the same FormLibrary3 to the base form's Lib, so base-class code and this form
            // share one instance.
            this.Lib = this.FrmLib;
        }

        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
        }

        public override void Each_Load(object sender, EventArgs e)
        {
            base.Each_Load(sender, e);
            this.BtnBName.Image = BRABERIO.Properties.Resources.Ten3;
            // Both chart titles start empty; each ShowGraph overload sets ChartTitle1 when it
            // draws.
            this.ChartTitle1.Text = "";
            this.ChartTitle2.Text = "";
        }

        /// <summary>
        /// After the form is shown, SetChecked(BarFnc, false) runs first; the date view is loaded
        /// at once only when Network.DownBtnAll is set, otherwise BtnDate stays unchecked and
        /// nothing is queried.
        /// </summary>
        public override void Each_AfterShown()
        {
            base.Each_AfterShown();
            this.SetChecked(this.BarFnc, false);
            if (AppStartup.Network.DownBtnAll)
            {
                ClickInvoker.Click((ToolStripItem)this.BtnDate, true);
            }
            else
            {
                this.BtnDate.Checked = false;
            }
        }

        /// <summary>
        /// Draws one line per GENKA of the date query across the Y4MM months, with SBName as a
        /// BNAME filter: empty draws every code plus an OTHER line, while a value draws only rows
        /// whose BName equals it and drops OTHER. Example: with codes A (BName X) and B (BName Y)
        /// and SBName X, only series A is drawn, bound to its F_ column.
        /// </summary>
        private void ShowGraph(string SBName, SortedList<string, InventoryChangeForm.ChartItem> ChartItemSLc)
        {
            this.Tate = true;
            this.StretchHorizontal = false;
            this.ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42796);
            this.Chart02.Series.Clear();
            this.Chart02.ChartAreas.Clear();
            // ExistRecord is checked on IPL rather than on the grid because the series come from
            // the code list; with no codes a message is shown and the chart stays cleared.
            if (this.IPL.ExistRecord)
            {
                ChartArea area = new ChartArea {
                    AxisY = { Title = AlneNix.MessageTranslator.TransMsg(42797) },
                    AxisX = { LabelStyle = { Interval = 1.0, Angle = -45 } }
                };
                this.Chart02.ChartAreas.Add(area);
                // The chart reads the grid's own table, whose F_n, OTHER and Y4MM columns were
                // built in BtnDate_Click.
                this.Chart02.DataSource = MainDh.Database.Table;
                this.IPL.First();
                do
                {
                    if (AlneNix.TextExtensions.isNull(SBName) || (SBName == this.IPL.BName))
                    {
                        this.Chart02.Series.Add(this.IPL.Genka);
                        // The series reads the column of this code's pivot number, e.g. the third
                        // code in query order has No 2 and reads F_2; the lookup needs the Genka
                        // to be a key added by BtnDate_Click.
                        this.Chart02.Series[this.Chart02.Series.Count - 1].YValueMembers = "F_" + ChartItemSLc[this.IPL.Genka].No.ToString();
                        this.Chart02.Series[this.Chart02.Series.Count - 1].LegendText = this.IPL.BName;
                    }
                }
                while (this.IPL.Next());
                // OTHER holds the GAKU of codes outside the list, so it is drawn only when no
                // BNAME filter narrows the chart.
                if (AlneNix.TextExtensions.isNull(SBName))
                {
                    this.Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(4200));
                    this.Chart02.Series[this.Chart02.Series.Count - 1].YValueMembers = "OTHER";
                }
                // Styling and the Y4MM X member are applied after all series exist, so the OTHER
                // series gets them too.
                for (int i = 0; i < this.Chart02.Series.Count; i++)
                {
                    this.Chart02.Series[i].XValueMember = "Y4MM";
                    this.Chart02.Series[i].ChartType = SeriesChartType.Line;
                    this.Chart02.Series[i].BorderWidth = 3;
                    this.Chart02.Series[i].MarkerStyle = MarkerStyle.Diamond;
                    this.Chart02.Series[i].MarkerSize = 15;
                    this.Chart02.Series[i].ToolTip = this.Chart02.Series[i].LegendText;
                }
                // Binding runs last so every series already has its X and Y members.
                this.Chart02.DataBind();
            }
            else
            {
                AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(42720), null, null);
            }
        }

        /// <summary>
        /// Draws the BNAME view as stacked columns in which GAKU and CHAKUSHUZAIK together reach
        /// the full ZAIK value, because GAKU is computed as (ZAIK-CHAKUSHUZAIK)*ATUMIPRICE. For
        /// example, ZAIK 100 and CHAKUSHUZAIK 30 give GAKU 70, and 70+30 stacks to 100, with
        /// SIKAZAIK and ZAIKM stacked above.
        /// </summary>
        private void ShowGraph()
        {
            this.Tate = false;
            this.StretchHorizontal = true;
            this.ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42798);
            this.Chart02.Series.Clear();
            this.Chart02.ChartAreas.Clear();
            if (MainDh.Database.ExistRecord)
            {
                ChartArea area = new ChartArea {
                    AxisY = { Title = AlneNix.MessageTranslator.TransMsg(42797) },
                    AxisX = { LabelStyle = { Interval = 1.0, Angle = -45 } }
                };
                this.Chart02.ChartAreas.Add(area);
                // Works on a copy, so removing the total row changes only the chart and not the
                // table behind the grid.
                DataTable table = MainDh.Database.Table.Copy();
                // Finds the total row, whose BNAME is message 2111, and removes the first match so
                // the total is not stacked as one more column beside the groups.
                DataRow[] rowArray = table.Select("BNAME=" + SqlHelper.MojiInsS(AlneNix.MessageTranslator.TransMsg(2111)));
                table.Rows.Remove(rowArray[0]);
                this.Chart02.DataSource = table;
                this.Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(42800));
                int index = 0;
                this.Chart02.Series[index].YValueMembers = "GAKU";
                this.Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(21515));
                index = 1;
                this.Chart02.Series[index].YValueMembers = "CHAKUSHUZAIK";
                this.Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(4670));
                index = 2;
                this.Chart02.Series[index].YValueMembers = "SIKAZAIK";
                // The last two series get light fills with a gray border so they stand apart from
                // the first two.
                this.Chart02.Series[index].Color = Color.WhiteSmoke;
                this.Chart02.Series[index].BorderColor = AlneNix.AppGlobals.Gray2;
                this.Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(38529));
                index = 3;
                this.Chart02.Series[index].YValueMembers = "ZAIKM";
                this.Chart02.Series[index].Color = Color.White;
                this.Chart02.Series[index].BorderColor = AlneNix.AppGlobals.Gray2;
                for (int j = 0; j < this.Chart02.Series.Count; j++)
                {
                    this.Chart02.Series[j].XValueMember = "BNAME";
                    this.Chart02.Series[j].ChartType = SeriesChartType.StackedColumn;
                    this.Chart02.Series[j].ToolTip = this.Chart02.Series[j].Name;
                }
                this.Chart02.DataBind();
            }
        }

        /// <summary>
        /// Handles clicks on both BtnDate and BtnVendor; BtnDate.Checked is tested first, so when
        /// both are checked the vendor branch never runs, and with neither checked only the grid is
        /// cleared. MouseHG is paired with MouseDef in finally so it is undone even after an error,
        /// which Err.Show reports.
        /// </summary>
        private void BtnDate_Click(object sender, EventArgs e)
        {
            try
            {
                // Columns are dropped and auto-generation is turned on so the grid rebuilds its
                // columns from whichever query runs, since the two views return different columns.
                this.MainDh.Grid.Columns.Clear();
                this.MainDh.Grid.AutoGenerateColumns = true;
                this.MouseHG();
                // The BNAME filter applies only to the date chart, so its controls follow BtnDate.
                bool enabled = this.BtnDate.Checked;
                this.LblBName.Enabled = enabled;
                this.EditBName.Enabled = enabled;
                this.BtnBName.Enabled = enabled;
                this.TabCntMain.SelectedTab = this.TabMain;
                SortedList<string, InventoryChangeForm.ChartItem> chartItemSLc = new SortedList<string, InventoryChangeForm.ChartItem>();
                if (this.BtnDate.Checked)
                {
                    string str = "select zz.Y4MM";
                    string str2 = "from( select z.Y4MM";
                    string str3 = "";
                    string where = "";
                    string order = "";
                    // MakeTopStr returns two limit fragments for LineNumOnChart rows: the first
                    // goes right after select, and the second, when not empty, becomes a where
                    // clause.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.LineNumOnChart, out where, "", out order);
                    if (AlneNix.TextExtensions.isNotNull(order))
                    {
                        order = " where " + order;
                    }
                    // Lists GENKA codes with their BNAME from the stock table, largest
                    // sum(ATUMIPRICE*ZAIK) first, so F_0 belongs to the biggest code.
                    if (this.IPL.GetSQL("select " + where + " z.GENKA,s.BNAME from " + AlneNix.AppStartup.ZaikTbl + " z left join " + AlneNix.AppStartup.SectTbl + " s on s.BUMO=z.GENKA " + order + " group by z.GENKA,s.BNAME order by sum(z.ATUMIPRICE*z.ZAIK) desc", false, null))
                    {
                        int num2 = 0;
                        do
                        {
                            InventoryChangeForm.ChartItem item;
                            item = new InventoryChangeForm.ChartItem();
                            // Each code adds one pivot column: e.g. for the second code num2 is 1,
                            // so the outer select gains sum(F_1)/1000 as F_1 and the inner select
                            // gains a case that yields GAKU only for that GENKA and 0 otherwise.
                            str = str + ",sum(F_" + num2.ToString() + ")/1000 as F_" + num2.ToString();
                            str2 = str2 + "\r\n,case when z.GENKA=" + SqlHelper.MojiIns(this.IPL.Genka) + " then GAKU else 0 end as F_" + num2.ToString();
                            item.Code = this.IPL.Genka;
                            item.Name = this.IPL.BName;
                            item.No = num2;
                            // SortedList keys must be unique, so a GENKA returned on two rows
                            // makes Add throw, and the catch below reports it.
                            chartItemSLc.Add(this.IPL.Genka, item);
                            num2++;
                            str3 = str3 + "," + SqlHelper.MojiIns(this.IPL.Genka);
                        }
                        while (this.IPL.Next());
                    }
                    // str3 gets a leading comma per code; RemoveStart drops the first one, e.g.
                    // ",a,b" becomes "a,b" for the not in list.
                    str3 = AlneNix.TextExtensions.RemoveStart(str3, 1);
                    MainDh.SelectWorkStr = str + ",sum(OTHER)/1000 as OTHER";
                    // OTHER takes the GAKU of rows whose GENKA is outside the listed codes, so
                    // codes below the top list are gathered in one column; the inner query reads
                    // VZSuiTbl, while the code list came from ZaikTbl.
                    MainDh.FromWorkStr = str2 + "\r\n,case when z.GENKA not in(" + str3 + ") then GAKU else 0 end as OTHER\r\nfrom " + AlneNix.AppStartup.VZSuiTbl + " z) zz";
                    MainDh.WhereWorkStr = " ";
                    MainDh.GroupByWorkStr = "group by zz.Y4MM";
                    MainDh.OrderByWorkStr = "order by zz.Y4MM";
                    MainDh.GetSiboriData(true);
                    MainDh.Grid.Columns["Y4MM"].HeaderText = AlneNix.MessageTranslator.TransMsg(42801);
                    MainDh.Grid.Columns["OTHER"].HeaderText = AlneNix.MessageTranslator.TransMsg(4200);
                    // Rewinds IPL to its first row so ShowGraph can walk the same code list from
                    // the start.
                    this.IPL.First();
                    for (int i = 0; i < chartItemSLc.Keys.Count; i++)
                    {
                        // Headers use the BNAME and fall back to the GENKA code when the left join
                        // found no name.
                        if (AlneNix.TextExtensions.isNotNull(chartItemSLc.Values[i].Name))
                        {
                            MainDh.Grid.Columns["F_" + chartItemSLc.Values[i].No.ToString()].HeaderText = chartItemSLc.Values[i].Name;
                        }
                        else
                        {
                            MainDh.Grid.Columns["F_" + chartItemSLc.Values[i].No.ToString()].HeaderText = chartItemSLc.Values[i].Code;
                        }
                    }
                    // EditBName.Text is passed as the filter, so an empty box charts every code.
                    this.ShowGraph(this.EditBName.Text, chartItemSLc);
                }
                else if (this.BtnVendor.Checked)
                {
                    string str5 = "";
                    string str6 = "";
                    // The vendor view limits by ColumnNumOnChart instead, giving one column per
                    // BNAME group.
                    SqlHelper.SQL.MakeTopStr(AppStartup.Network.ColumnNumOnChart, out str5, "", out str6);
                    if (AlneNix.TextExtensions.isNotNull(str6))
                    {
                        str6 = " where " + str6;
                    }
                    // Shared aggregate list for all three union parts, with each value divided by
                    // 1000; GAKU is ZAIK minus CHAKUSHUZAIK, both priced at ATUMIPRICE.
                    string str8 = ",sum(z.ZAIK*z.ATUMIPRICE)/1000 as ZAIK\r\n,sum(z.CHAKUSHUZAIK*z.ATUMIPRICE)/1000 as CHAKUSHUZAIK\r\n,sum((z.ZAIK-z.CHAKUSHUZAIK)*z.ATUMIPRICE)/1000 as GAKU\r\n,sum(z.SIKAZAIK*z.ATUMIPRICE)/1000 as SIKAZAIK\r\n,sum(z.ZAIKM*z.ATUMIPRICE)/1000 as ZAIKM";
                    string str9 = "";
                    string str10 = "";
                    string str11 = "";
                    // On Oracle the top-N parts are wrapped in an extra outer select and the label
                    // literal goes through SQL.Cast; other databases use the plain forms.
                    if (SqlHelper.Info.DBType == AlneNix.TDBType.OracleType)
                    {
                        str9 = "select * from (select " + str5 + " 1 as kubu,s.BNAME\r\n" + str8 + "\r\nfrom " + AlneNix.AppStartup.ZaikTbl + " z left join " + AlneNix.AppStartup.SectTbl + " s on s.BUMO=z.GENKA\r\n" + str6 + "\r\ngroup by s.BNAME\r\norder by sum(z.ZAIK*z.ATUMIPRICE) desc)";
                        str10 = "select 2 as kubu," + SqlHelper.SQL.Cast(SqlHelper.MojiIns(AlneNix.MessageTranslator.TransMsg(4200)), false) + " as BNAME\r\n" + str8 + "\r\nfrom " + AlneNix.AppStartup.ZaikTbl + " z\r\nwhere z.GENKA not in\r\n(select GENKA from( select " + str5 + " GENKA from " + AlneNix.AppStartup.ZaikTbl + " z " + str6 + " group by z.GENKA order by sum(z.ZAIK*z.ATUMIPRICE) desc)) ";
                    }
                    else
                    {
                        str9 = "select " + str5 + " 1 as kubu,s.BNAME\r\n" + str8 + "\r\nfrom " + AlneNix.AppStartup.ZaikTbl + " z left join " + AlneNix.AppStartup.SectTbl + " s on s.BUMO=z.GENKA\r\n" + str6 + "\r\ngroup by s.BNAME\r\norder by sum(z.ZAIK*z.ATUMIPRICE) desc";
                        str10 = "select 2 as kubu," + SqlHelper.MojiIns(AlneNix.MessageTranslator.TransMsg(4200)) + " as BNAME\r\n" + str8 + "\r\nfrom " + AlneNix.AppStartup.ZaikTbl + " z\r\nwhere z.GENKA not in\r\n(select " + str5 + " GENKA from " + AlneNix.AppStartup.ZaikTbl + " z " + str6 + " group by z.GENKA order by sum(z.ZAIK*z.ATUMIPRICE) desc)";
                    }
                    str11 = "select 3 as kubu," + SqlHelper.SQL.Cast(SqlHelper.MojiIns(AlneNix.MessageTranslator.TransMsg(2111)), false) + " as BNAME\r\n" + str8 + "\r\nfrom " + AlneNix.AppStartup.ZaikTbl + " z";
                    MainDh.SelectWorkStr = "select BNAME,ZAIK,CHAKUSHUZAIK,GAKU,SIKAZAIK,ZAIKM";
                    // Joins three parts: kubu 1 for the top BNAME groups, kubu 2 for one row
                    // covering GENKA codes outside the top list, and kubu 3 for a total over the
                    // whole table; union rather than union all means identical rows appear once.
                    MainDh.FromWorkStr = "from (\r\n" + str9 + "\r\nunion\r\n" + str10 + "\r\nunion\r\n" + str11 + "\r\n) zz";
                    MainDh.GroupByWorkStr = "";
                    // Sorting by kubu puts the groups first, then the others row, then the total
                    // row, which ShowGraph() later drops from its copy.
                    MainDh.OrderByWorkStr = "order by kubu,ZAIK desc";
                    MainDh.GetSiboriData(true);
                    MainDh.Grid.Columns["BNAME"].HeaderText = AlneNix.MessageTranslator.TransMsg(15628);
                    MainDh.Grid.Columns["ZAIK"].HeaderText = AlneNix.MessageTranslator.TransMsg(3126);
                    MainDh.Grid.Columns["CHAKUSHUZAIK"].HeaderText = AlneNix.MessageTranslator.TransMsg(21515);
                    MainDh.Grid.Columns["GAKU"].HeaderText = AlneNix.MessageTranslator.TransMsg(42800);
                    MainDh.Grid.Columns["SIKAZAIK"].HeaderText = AlneNix.MessageTranslator.TransMsg(4670);
                    MainDh.Grid.Columns["ZAIKM"].HeaderText = AlneNix.MessageTranslator.TransMsg(38529);
                    this.ShowGraph();
                }
            }
            catch (Exception exception)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(42725), exception, 0);
            }
            finally
            {
                this.MouseDef();
            }
        }

        /// <summary>
        /// Pressing Enter in EditBName reruns BtnDate's click, so a typed BNAME filter is applied
        /// without using the button.
        /// </summary>
        private void TxtKanaB_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ClickInvoker.Click((ToolStripItem)this.BtnDate, true);
            }
        }

        /// <summary>
        /// Opens SectionForm2 as a picker linked to EditBName through the BNAME column and
        /// restricted to GKU 1 or 2; the link and filter are set on SectionForm2.Frm after FormShow
        /// and BringToFront.
        /// </summary>
        private void BtnBName_Click(object sender, EventArgs e)
        {
            string lSWH = " v.GKU in (1,2)";
            ClickInvoker.FormShow(SectionForm2.SectionFormType, null, "", AlneNix.AppStartup.FileLib.fcSSect, null);
            ((Control)SectionForm2.Frm).BringToFront();
            SectionForm2.Frm.SetLinkedToolitem(this.EditBName, this.LblBName.Text, "BNAME", this);
            SectionForm2.Frm.andWhere = lSWH;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar: BtnDate and BtnVendor both toggle on click and share BtnDate_Click,
        /// and EditBName's key presses go to TxtKanaB_KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(InventoryChangeForm));
            this.BarFnc = new StatefulToolStrip();
            this.BtnDate = new MacroButton();
            this.BtnVendor = new MacroButton();
            this.Separator1 = new ToolStripSeparator();
            this.LblBName = new ToolStripLabel();
            this.EditBName = new ToolStripTextBox();
            this.BtnBName = new MacroButton();
            ((ISupportInitialize)this.Chart02).BeginInit();
            ((ISupportInitialize)this.SourceBinding).BeginInit();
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
            this.BarFnc.SuspendLayout();
            base.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.PnlHeader.Controls.Add(this.BarFnc);
            this.PnlHeader.Controls.SetChildIndex(this.BarFnc, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            this.BarFnc._AllUpOnClosing = false;
            this.BarFnc.Dock = DockStyle.None;
            this.BarFnc.Items.AddRange(new ToolStripItem[] { this.BtnDate, this.BtnVendor, this.Separator1, this.LblBName, this.EditBName, this.BtnBName });
            this.BarFnc.Location = new Point(0x2fe, 0);
            this.BarFnc.Name = "BarStyle";
            this.BarFnc.Size = new Size(0x13c, 0x19);
            this.BarFnc.TabIndex = 0x31;
            this.BarFnc.Text = "tBar1";
            this.BtnDate.AccessibleName = "BtnNAUP";
            this.BtnDate.CheckOnClick = true;
            this.BtnDate.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnDate.ForeColor = Color.MediumBlue;
            this.BtnDate.Image = (Image) manager.GetObject("BtnDate.Image");
            this.BtnDate.ImageTransparentColor = Color.Magenta;
            this.BtnDate.Name = "BtnDate";
            this.BtnDate.Size = new Size(0x21, 0x16);
            this.BtnDate.Text = AlneNix.MessageTranslator.TransMsg(42714);
            this.BtnDate.ToolTipText = AlneNix.MessageTranslator.TransMsg(42715);
            this.BtnDate.Click += new EventHandler(this.BtnDate_Click);
            this.BtnVendor.AccessibleName = "BtnNAUP";
            this.BtnVendor.CheckOnClick = true;
            this.BtnVendor.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnVendor.ForeColor = Color.MediumBlue;
            this.BtnVendor.Image = (Image) manager.GetObject("BtnVendor.Image");
            this.BtnVendor.ImageTransparentColor = Color.Magenta;
            this.BtnVendor.Name = "BtnVendor";
            this.BtnVendor.Size = new Size(0x45, 0x16);
            this.BtnVendor.Text = AlneNix.MessageTranslator.TransMsg(42716);
            this.BtnVendor.ToolTipText = AlneNix.MessageTranslator.TransMsg(42717);
            this.BtnVendor.Click += new EventHandler(this.BtnDate_Click);
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new Size(6, 0x19);
            this.LblBName.Name = "LblBName";
            this.LblBName.Size = new Size(0x35, 0x16);
            this.LblBName.Text = AlneNix.MessageTranslator.TransMsg(15628);
            this.EditBName.Name = "EditBName";
            this.EditBName.Size = new Size(0x78, 0x19);
            this.EditBName.KeyDown += new KeyEventHandler(this.TxtKanaB_KeyDown);
            this.BtnBName.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.BtnBName.ImageTransparentColor = Color.Magenta;
            this.BtnBName.Name = "BtnBName";
            this.BtnBName.Size = new Size(0x17, 0x16);
            this.BtnBName.Text = "toolStripButton1";
            this.BtnBName.Click += new EventHandler(this.BtnBName_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.ClientSize = new Size(0x4e9, 0x280);
            base.Name = "DD_ZaikSuii";
            this.Text = "DD_ZaikHenka";
            base.Controls.SetChildIndex(this.Chart02, 0);
            base.Controls.SetChildIndex(this.DPnlTrans, 0);
            base.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            base.Controls.SetChildIndex(this.DockPanelCondition, 0);
            base.Controls.SetChildIndex(this.SplitBase, 0);
            base.Controls.SetChildIndex(this.BatchPanel, 0);
            base.Controls.SetChildIndex(this.PnlHeader, 0);
            base.Controls.SetChildIndex(this.DPanelSQL, 0);
            base.Controls.SetChildIndex(this.DPnl10Key, 0);
            base.Controls.SetChildIndex(this.DPnlCale, 0);
            base.Controls.SetChildIndex(this.DPnlSort, 0);
            ((ISupportInitialize)this.Chart02).EndInit();
            ((ISupportInitialize)this.SourceBinding).EndInit();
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
            this.BarFnc.ResumeLayout(false);
            this.BarFnc.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

    }
}
