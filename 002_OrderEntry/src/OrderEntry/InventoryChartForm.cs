/*
 * Lists stock records whose SAIGO and FINALOUTDATE both fall before a cutoff month, and draws the
 * loaded rows as a bar chart. Each override hooks into the base query flow. PrepareSQL fills the
 * [NENGETU] placeholder in the FROM clause, DesNameFilter ORs together one condition for each
 * checked toolbar button, and MakeFilter ANDs in the date cutoff. AfterGetData rebuilds the chart
 * from MainDh.Database.Table after every fetch.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class InventoryChartForm : BaseForm2
    {
        #region FrmProc
        public static InventoryChartForm Instance;
        public InventoryChartFormLib FrmLib;
        public InventoryChartForm()
        {
            FrmCnt.UseBarDesName = true;

            InitializeComponent();

            // FrmLib and the inherited Lib point to the same object, so FrmLib gives typed access
            // to it.
            FrmLib = new InventoryChartFormLib();
            this.Lib = FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e)
        {
            base.Each_Load(sender, e);
            // The translated text is appended on a new line to the button's existing tooltip
            // rather than replacing it.
            MainDh.BtnAll.ToolTipText += "\r\n" + MessageTranslator.TransMsg(30995);
            ChartTitle1.Text = MessageTranslator.TransMsg(42841);
            ChartTitle2.Text = "";

            // BtnDesShousai is removed from both toolbars, and DesNameFilter has no branch for it.
            MainDh.BarDesName.Items.Remove(MainDh.BtnDesShousai);
            SubDh.BarDesName.Items.Remove(SubDh.BtnDesShousai);
        }

        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
            // base.PrepareSQL runs first so that FromStr is built before the [NENGETU] placeholder
            // in it is replaced.
            FromStr = FromStr.Replace("[NENGETU]", SqlHelper.MojiIns(SqlHelper.GetZengetu("", false)));
        }

        public override string DesNameFilter(DataHouseControl Dh, string whereStr)
        {
            // h. and v2. are the table prefixes for the columns. r collects one parenthesised
            // group for each checked button.
            string r = "";
            string h = "h.";
            string v2 = "v2.";
            // This is the first check, so r is still empty and is assigned directly instead of
            // being OR-joined. With only this button checked, r ends as "((h.OYAK=0 and
            // <NotEqOrNull clause>))" before whereStr is joined in.
            if (Dh.BtnDesKansei.Checked)
            {
                var temp = h + "OYAK=0 and " + AppStartup.LedgerDb.NotEqOrNull(h + "DOFUKUSUU", "5");
                r = "(" + temp + ")";
            }
            if (Dh.BtnDesKout.Checked)
            {
                var temp = "";
                // OYAK must be strictly between 0 and 255, and the row must also match v2.DESNAME
                // like 'WORK%'.
                temp = h + "OYAK>0 and " + h + "OYAK<255 and " + AppStartup.LedgerDb.NotEqOrNull(h + "DOFUKUSUU", "5");
                temp = SqlHelper.BetweenAnd(temp, v2 + "DESNAME like " + SqlHelper.MojiIns("WORK%"));
                temp = "(" + temp + ")";
                r = SqlHelper.BetweenOr(r, temp);
            }
            if (Dh.BtnDesGai.Checked)
            {
                var temp = "";
                temp = AppStartup.LedgerDb.NotEqOrNull(h + "DOFUKUSUU", "5");
                temp = SqlHelper.BetweenAnd(temp, v2 + "DESNAME like " + SqlHelper.MojiIns("GAIC%"));
                temp = "(" + temp + ")";
                r = SqlHelper.BetweenOr(r, temp);
            }
            if (Dh.BtnDesHatu.Checked)
            {
                var temp = "";
                temp = AppStartup.LedgerDb.NotEqOrNull(h + "DOFUKUSUU", "5");
                temp = SqlHelper.BetweenAnd(temp, v2 + "DESNAME like " + SqlHelper.MojiIns("SLIP%"));
                temp = "(" + temp + ")";
                r = SqlHelper.BetweenOr(r, temp);
            }
            // The checked state of a hidden BtnDesShikyu is ignored. This is the only group that
            // selects DOFUKUSUU=5, where every other group excludes it through NotEqOrNull.
            if (Dh.BtnDesShikyu.Visible && Dh.BtnDesShikyu.Checked)
            {
                var temp = "";
                temp = h + "DOFUKUSUU=5";
                temp = "(" + temp + ")";
                r = SqlHelper.BetweenOr(r, temp);
            }
            // Wrapping the whole OR group keeps its ORs from mixing with the conditions already in
            // whereStr.
            if (r != "") r = "(" + r + ")";
            r = SqlHelper.BetweenAnd(whereStr, r);
            return r;
        }
        public override string MakeFilter(DataHouseControl Dh )
        {
            string r = "";
            string s1 = "";

            string ym;
            string ariStr1 = "";
            string ariStr2 = "";

            int daisu = AppStartup.Network.TeitaiMonth;

            // ym is CalcYYMM's result for Today19S shifted by -daisu months, followed by three
            // characters Substr takes from position 6 of Today19S.
            ym = AppStartup.Ui.CalcYYMM(AppGlobals.Today19S, -daisu) + TextExtensions.Substr(AppGlobals.Today19S, 6, 3);

            // When ZaikoSaigoHikiNull is false, a null date also passes its test ("or IS NULL").
            // When it is true, a null date fails it ("and IS NOT NULL").
            if (!AppStartup.Network.ZaikoSaigoHikiNull)
            {
                ariStr1 = ") or (" + SqlHelper.IsNull(MainDh.Betumei + "SAIGO", false) + ")";
                ariStr2 = ") or (" + SqlHelper.IsNull(MainDh.Betumei + "FINALOUTDATE", false) + ")";
            }
            else
            {
                ariStr1 = ") and (" + SqlHelper.IsNotNull( MainDh.Betumei + "SAIGO", false) + ")";
                ariStr2 = ") and (" + SqlHelper.IsNotNull( MainDh.Betumei + "FINALOUTDATE", false) + ")";
            }
            // Yields "(((B.SAIGO<'ym') or (N1)) and ((B.FINALOUTDATE<'ym') or (N2)))", where B is
            // MainDh.Betumei, so both dates must pass. MainDh is used here even when another Dh is
            // passed in.
            r = "((("
                + MainDh.Betumei + "SAIGO" + "<" + SqlHelper.MojiIns(ym) + ariStr1 + ") and ((" + MainDh.Betumei + "FINALOUTDATE" + "<" + SqlHelper.MojiIns(ym) + ariStr2 +
                "))";

            // r is saved on Dh before base.MakeFilter is called, and it is also ANDed into the
            // returned filter below.
            Dh.FilterAriJogaiStr = r;

            s1 = base.MakeFilter(Dh);

            s1 = SqlHelper.BetweenAnd(r, s1);
            return s1;
        }


        public override void AfterGetData(DataHouseControl Dh)
        {
            base.AfterGetData(Dh);
            CreateChart();
        }

        private void CreateChart()
        {
            // The series and areas are cleared first so that repeated fetches do not stack up.
            // With no records, the chart is left empty.
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            if (!MainDh.Database.ExistRecord) return;

            System.Windows.Forms.DataVisualization.Charting.ChartArea area = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            // An interval of 1 labels every row, and the -45 angle keeps long NAME labels
            // readable.
            area.AxisX.LabelStyle.Interval = 1;
            area.AxisX.LabelStyle.Angle = -45;
            // In a Bar chart the X axis runs vertically, so reversing it draws the first table row
            // at the top.
            area.AxisX.IsReversed = true;
            area.AxisX.MajorGrid.Enabled = false;
            area.AxisX.MajorTickMark.Enabled = false;
            Chart02.ChartAreas.Add(area);
            Chart02.DataSource = MainDh.Database.Table;
            Chart02.Series.Add(MessageTranslator.TransMsg(42841));
            // After Clear, this newly added series is the only one, so iss is 0.
            int iss = Chart02.Series.Count - 1;
            Chart02.Series[iss].XValueMember = "NAME";
            Chart02.Series[iss].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Bar;

            // DataBind reads NAME as the category and ZAIKGAKU as the bar length for each row of
            // the bound table.
            Chart02.Series[iss].YValueMembers = "ZAIKGAKU";
            Chart02.DataBind();
        }
        #endregion

    }
    public class InventoryChartFormLib : SharedServices
    {
        #region FrmProc
        #region 初期化 & Formの情報取得
        public InventoryChartFormLib()
        {
        }
        #endregion

        #endregion

    }
}
