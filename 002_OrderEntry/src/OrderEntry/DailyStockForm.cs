/*
 * Shows each item's stock as days of coverage, in a grid and a bar chart. Toolbar buttons pick the
 * stock figure used for sorting and filtering, and the usage measure that the stock is divided by.
 * PrepareSQL turns the query's [_DAY] placeholder into six computed day columns. AfterGetData then
 * redraws the chart from the main table. A Koumoku menu of five check items picks which chart
 * series are drawn. Their states are read from a comma string on load and written back on closing,
 * in the same order.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
#nullable disable
namespace OrderEntry;

public class DailyStockForm : BaseForm2
{
    public static DailyStockForm Instance;

    public DailyStockFormLib FrmLib;
    private IContainer components;
    private StatefulToolStrip barStyle;
    public MacroButton BtnZaik;
    private MacroButton BtnPlan;
    private MacroButton BtnStZaik;
    private MacroButton BtnLotS;
    private ToolStripSeparator toolStripSeparator1;
    private MacroButton BtnZaikoZero;
    private MacroButton BtnVolZero;
    private ToolStripSeparator toolStripSeparator2;
    private MacroButton BtnSeik;
    private MacroButton BtnZOld;
    private MacroButton BtnRiron;
    private MacroButton BtnYotei;
    private ToolStripSeparator toolStripSeparator3;
    private MacroButton BtnZaikDay;
    private MacroButton BtnGaku;
    private MacroMenuItem MenuKoumoku = new MacroMenuItem();
    private MacroMenuItem MenuZaikDay = new MacroMenuItem();
    private MacroMenuItem MenuStZaikDay = new MacroMenuItem();
    private MacroMenuItem MenuLotS = new MacroMenuItem();
    private MacroMenuItem MenuLead = new MacroMenuItem();

    private MacroMenuItem MenuDkaku = new MacroMenuItem();

    public static Type FormType = typeof(DailyStockForm);

    /// <summary>
    /// FrmLib is also stored in Lib, so the base form and this form share one library object.
    /// </summary>
    public DailyStockForm()
    {
        FrmCnt.UseBarDesName = true;
        InitializeComponent();
        FrmLib = new DailyStockFormLib();
        Lib = FrmLib;
    }

    public override void On_DebBtn_Click(object sender, EventArgs e)
    {
    }

    public override void Each_Load(object sender, EventArgs e)
    {
        base.Each_Load(sender, e);
        ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42752);
        ChartTitle2.Text = AlneNix.MessageTranslator.TransMsg(42753);
        // settings is passed by ref to each CutInt call below, and the five flags are read in the
        // same order Form_FormClosing writes them. With the default string the first four items
        // start checked and MenuDkaku starts unchecked.
        string settings = CommonLib.GetTxt(Name, "Koumoku", "1,1,1,1,0,0,", AlneNix.AppGlobals.AttribType.prv);
        MenuKoumoku.Text = AlneNix.MessageTranslator.TransMsg(42754);
        MenuZaikDay.Text = AlneNix.MessageTranslator.TransMsg(42755);
        MenuZaikDay.Checked = AppStartup.Ui.CutInt(ref settings) == 1;
        MenuZaikDay.Click += MenuItem_Click;
        MenuStZaikDay.Text = AlneNix.MessageTranslator.TransMsg(42756);
        MenuStZaikDay.Checked = AppStartup.Ui.CutInt(ref settings) == 1;
        MenuStZaikDay.Click += MenuItem_Click;
        MenuLotS.Text = AlneNix.MessageTranslator.TransMsg(3075);
        MenuLotS.Checked = AppStartup.Ui.CutInt(ref settings) == 1;
        MenuLotS.Click += MenuItem_Click;
        MenuLead.Text = AlneNix.MessageTranslator.TransMsg(42757);
        MenuLead.Checked = AppStartup.Ui.CutInt(ref settings) == 1;
        MenuLead.Click += MenuItem_Click;
        MenuDkaku.Text = AlneNix.MessageTranslator.TransMsg(13373);
        MenuDkaku.Checked = AppStartup.Ui.CutInt(ref settings) == 1;
        MenuDkaku.Click += MenuItem_Click;
        MenuKoumoku.DropDownItems.AddRange(new ToolStripItem[] { MenuZaikDay, MenuStZaikDay, MenuLotS, MenuLead, MenuDkaku });
        // The position depends on the items the base form has already put in MenuMain.
        MenuMain.Items.Insert(4, MenuKoumoku);
    }

    /// <summary>
    /// The items do not set CheckOnClick, so the check is flipped here. Only the chart is redrawn:
    /// the series use columns that are already in the loaded table, so no new query is needed.
    /// </summary>
    private void MenuItem_Click(object sender, EventArgs e)
    {
        (sender as MacroMenuItem).Checked = !(sender as MacroMenuItem).Checked;
        DrawChart();
    }

    public override void Each_AfterShown()
    {
        base.Each_AfterShown();
        SetChecked(barStyle, chk: false);
        // Presses BtnZaikDay and BtnRiron, which PrepareSQL turns into "order by RIRONZAIK_DAY
        // desc".
        if (AppStartup.Network.DownBtnAll)
        {
            ClickInvoker.Click(BtnZaikDay, true);
            ClickInvoker.Click(BtnRiron, true);
        }
        foreach (DataHouseControl item in DhList)
        {
            foreach (DataGridViewColumn column in item.Grid.Columns)
            {
                // Tints the headers of the computed *_DAY columns and of SUMLEAD and DKAKU, the
                // same columns the chart series can show.
                if (column.DataPropertyName.ToString().Contains("_DAY") || AlneNix.TextExtensions.In(column.DataPropertyName, "SUMLEAD", "DKAKU"))
                {
                    column.HeaderCell.Style.BackColor = Color.LightYellow;
                }
            }
        }
    }

    /// <summary>
    /// Builds the flags in the order Each_Load reads them; for example, only MenuLotS checked gives
    /// "0,0,1,0,0,". Name is the settings key, and InitializeComponent sets it to "DD_Master".
    /// </summary>
    private void Form_FormClosing(object sender, FormClosingEventArgs e)
    {
        string text = "";
        if (MenuZaikDay.Checked)
        {
            text += "1,";
        }
        else
        {
            text += "0,";
        }
        if (MenuStZaikDay.Checked)
        {
            text += "1,";
        }
        else
        {
            text += "0,";
        }
        if (MenuLotS.Checked)
        {
            text += "1,";
        }
        else
        {
            text += "0,";
        }
        if (MenuLead.Checked)
        {
            text += "1,";
        }
        else
        {
            text += "0,";
        }
        if (MenuDkaku.Checked)
        {
            text += "1,";
        }
        else
        {
            text += "0,";
        }
        CommonLib.SetTxt(AlneNix.AppGlobals.MyUserID, Name, "Koumoku", text, AlneNix.AppGlobals.AttribType.prv);
    }

    /// <summary>
    /// Each checked category button adds one parenthesised clause. The clauses are joined with
    /// BetweenOr, wrapped in one more pair of parentheses and ANDed onto whereStr. When no button
    /// is checked, text stays empty and is passed to BetweenAnd as it is.
    /// </summary>
    public override string DesNameFilter(DataHouseControl Dh, string whereStr)
    {
        string text = "";
        string text2 = "m.";
        if (Dh.BtnDesKansei.Checked)
        {
            // Every category except the BtnDesShikyu one excludes rows with DOFUKUSUU=5 through
            // NotEqOrNull. The BtnDesShikyu clause selects only those rows.
            string text3 = text2 + "OYAK=0 and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull(text2 + "DOFUKUSUU", "5");
            text = "(" + text3 + ")";
        }
        if (Dh.BtnDesKout.Checked)
        {
            string text4 = "";
            text4 = text2 + "OYAK>0 and " + text2 + "OYAK<255 and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull(text2 + "DOFUKUSUU", "5");
            text4 = SqlHelper.BetweenAnd(text4, text2 + "DESNAME like " + SqlHelper.MojiIns("WORK%"));
            text4 = "(" + text4 + ")";
            text = SqlHelper.BetweenOr(text, text4);
        }
        if (Dh.BtnDesGai.Checked)
        {
            string text5 = "";
            text5 = AlneNix.AppStartup.LedgerDb.NotEqOrNull(text2 + "DOFUKUSUU", "5");
            text5 = SqlHelper.BetweenAnd(text5, text2 + "DESNAME like " + SqlHelper.MojiIns("GAIC%"));
            text5 = "(" + text5 + ")";
            text = SqlHelper.BetweenOr(text, text5);
        }
        if (Dh.BtnDesHatu.Checked)
        {
            string text6 = "";
            text6 = AlneNix.AppStartup.LedgerDb.NotEqOrNull(text2 + "DOFUKUSUU", "5");
            text6 = SqlHelper.BetweenAnd(text6, text2 + "DESNAME like " + SqlHelper.MojiIns("SLIP%"));
            text6 = "(" + text6 + ")";
            text = SqlHelper.BetweenOr(text, text6);
        }
        // A hidden BtnDesShikyu adds nothing, even when it is checked.
        if (Dh.BtnDesShikyu.Visible && Dh.BtnDesShikyu.Checked)
        {
            string text7 = "";
            text7 = text2 + "DOFUKUSUU=5";
            text7 = "(" + text7 + ")";
            text = SqlHelper.BetweenOr(text, text7);
        }
        if (text != "")
        {
            text = "(" + text + ")";
        }
        return SqlHelper.BetweenAnd(whereStr, text);
    }

    public override void AfterGetData(DataHouseControl Dh)
    {
        base.AfterGetData(Dh);
        DrawChart();
    }

    public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
    {
        // With BtnZaikDay checked, the sort follows the first checked button of BtnRiron, BtnPlan,
        // BtnYotei and BtnZaik, in that priority. If none of them is checked, OrderByStr is left
        // as it came in. Otherwise BtnGaku, BtnStZaik and BtnLotS are tried in that order.
        if (BtnZaikDay.Checked)
        {
            if (BtnRiron.Checked)
            {
                OrderByStr = "order by RIRONZAIK_DAY desc";
            }
            else if (BtnPlan.Checked)
            {
                OrderByStr = "order by PLANZAIK_DAY desc";
            }
            else if (BtnYotei.Checked)
            {
                OrderByStr = "order by YOTEIZAIK_DAY desc";
            }
            else if (BtnZaik.Checked)
            {
                OrderByStr = "order by ZAIK_DAY desc";
            }
        }
        else if (BtnGaku.Checked)
        {
            OrderByStr = "order by ZAIKGAKU desc";
        }
        else if (BtnStZaik.Checked)
        {
            OrderByStr = "order by STZAIK_DAY desc";
        }
        else if (BtnLotS.Checked)
        {
            OrderByStr = "order by LOTS_DAY desc";
        }
        // Unless BtnZaikoZero is checked, rows whose chosen stock figure is zero are dropped. The
        // figure is picked with the same button priority as the sort.
        if (!BtnZaikoZero.Checked)
        {
            if (BtnRiron.Checked)
            {
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "RIRONZAIK<>0");
            }
            else if (BtnPlan.Checked)
            {
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "PLANZAIK<>0");
            }
            else if (BtnYotei.Checked)
            {
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "YOTEIZAIK<>0");
            }
            else if (BtnZaik.Checked)
            {
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "ZAIK<>0");
            }
        }
        // The default divisor averages m.PV_36/Maxb and m.OUT_DAY; for example, 10 and 20 give 15.
        // BtnSeik alone keeps only the first term and BtnZOld alone keeps only OUT_DAY. Both or
        // neither checked keep the average.
        string text = "((m.PV_36/" + AlneNix.AppGlobals.Maxb + "+m.OUT_DAY)/2)";
        if (BtnSeik.Checked && !BtnZOld.Checked)
        {
            text = "(m.PV_36/" + AlneNix.AppGlobals.Maxb + ")";
        }
        else if (!BtnSeik.Checked && BtnZOld.Checked)
        {
            text = "m.OUT_DAY";
        }
        // Unless BtnVolZero is checked, rows with a zero divisor are dropped. With it checked,
        // those rows reach the CASE below and show 9999.
        if (!BtnVolZero.Checked)
        {
            WhereStr = SqlHelper.BetweenAnd(WhereStr, text + "<>0");
        }
        // Each stock column is divided by the divisor and rounded to one decimal, giving 9999 when
        // the divisor is zero so the query never divides by zero. For example, ZAIK 45 with a
        // divisor of 15 gives ZAIK_DAY 3.0.
        SelectStr = SelectStr.Replace("[_DAY]", "\r\n,case when " + text + "<>0 then round(m.RIRONZAIK/" + text + ",1) else 9999 end as RIRONZAIK_DAY\r\n,case when " + text + "<>0 then round(m.PLANZAIK/" + text + ",1) else 9999 end as PLANZAIK_DAY\r\n,case when " + text + "<>0 then round(m.YOTEIZAIK/" + text + ",1) else 9999 end as YOTEIZAIK_DAY\r\n,case when " + text + "<>0 then round(m.ZAIK/" + text + ",1) else 9999 end as ZAIK_DAY\r\n,case when " + text + "<>0 then round(m.STZAIK/" + text + ",1) else 9999 end as STZAIK_DAY\r\n,case when " + text + "<>0 then round(m.LOTS/" + text + ",1) else 9999 end as LOTS_DAY");
        // The base is called last so it receives the rewritten strings.
        base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
    }

    private void DrawChart()
    {
        // Series and areas are cleared before the empty check, so an empty result leaves a blank
        // chart.
        Chart chart = Chart02;
        chart.Series.Clear();
        chart.ChartAreas.Clear();
        if (!MainDh.Database.ExistRecord)
        {
            return;
        }
        ChartArea chartArea = new ChartArea();
        chartArea.AxisX.LabelStyle.Interval = 1d;
        chartArea.AxisX.LabelStyle.Angle = -45;
        chartArea.AxisX.IsReversed = true;
        chartArea.AxisX.MajorGrid.Enabled = false;
        chartArea.AxisX.MajorTickMark.Enabled = false;
        chart.ChartAreas.Add(chartArea);
        chart.DataSource = MainDh.Database.Table;
        // The day-coverage series uses the same BtnPlan, BtnYotei, BtnZaik priority as PrepareSQL.
        // When none of them is checked it falls back to RIRONZAIK_DAY instead of leaving the
        // choice open.
        if (MenuZaikDay.Checked)
        {
            string text = AlneNix.MessageTranslator.TransMsg(42758);
            string text2 = "RIRONZAIK_DAY";
            if (BtnPlan.Checked)
            {
                text = AlneNix.MessageTranslator.TransMsg(42759);
                text2 = "PLANZAIK_DAY";
            }
            else if (BtnYotei.Checked)
            {
                text = AlneNix.MessageTranslator.TransMsg(42760);
                text2 = "YOTEIZAIK_DAY";
            }
            else if (BtnZaik.Checked)
            {
                text = AlneNix.MessageTranslator.TransMsg(42761);
                text2 = "ZAIK_DAY";
            }
            chart.Series.Add(text);
            // The series just added is the last one, so its index is Count - 1. The other menu
            // items repeat this pattern with their own column.
            int num3 = chart.Series.Count - 1;
            chart.Series[num3].XValueMember = "NAME";
            chart.Series[num3].ChartType = SeriesChartType.Bar;
            chart.Series[num3].YValueMembers = text2;
        }
        if (MenuStZaikDay.Checked)
        {
            chart.Series.Add(AlneNix.MessageTranslator.TransMsg(3054));
            int num4 = chart.Series.Count - 1;
            chart.Series[num4].XValueMember = "NAME";
            chart.Series[num4].ChartType = SeriesChartType.Bar;
            chart.Series[num4].YValueMembers = "STZAIK_DAY";
        }
        if (MenuLotS.Checked)
        {
            chart.Series.Add(AlneNix.MessageTranslator.TransMsg(3075));
            int num5 = chart.Series.Count - 1;
            chart.Series[num5].XValueMember = "NAME";
            chart.Series[num5].ChartType = SeriesChartType.Bar;
            chart.Series[num5].YValueMembers = "LOTS_DAY";
        }
        if (MenuLead.Checked)
        {
            chart.Series.Add(AlneNix.MessageTranslator.TransMsg(42757));
            int num6 = chart.Series.Count - 1;
            chart.Series[num6].XValueMember = "NAME";
            chart.Series[num6].ChartType = SeriesChartType.Bar;
            chart.Series[num6].YValueMembers = "SUMLEAD";
        }
        if (MenuDkaku.Checked)
        {
            chart.Series.Add(AlneNix.MessageTranslator.TransMsg(13373));
            int num7 = chart.Series.Count - 1;
            chart.Series[num7].XValueMember = "NAME";
            chart.Series[num7].ChartType = SeriesChartType.Bar;
            chart.Series[num7].YValueMembers = "DKAKU";
        }
        // Binds every series to the rows of MainDh.Database.Table set as DataSource above.
        chart.DataBind();
    }

    /// <summary>
    /// All fifteen toolbar buttons share this handler. It shows the main tab and calls
    /// Redisplay(0). Errors are shown in a message instead of being thrown, and the default cursor
    /// is restored in finally either way.
    /// </summary>
    private void Btn_Click(object sender, EventArgs e)
    {
        try
        {
            MouseHG();
            TabCntMain.SelectedTab = TabMain;
            Redisplay(0);
        }
        catch (Exception ex)
        {
            AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(42725), ex, 0);
        }
        finally
        {
            MouseDef();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds barStyle's items in display order. Every button toggles with CheckOnClick and calls
    /// Btn_Click. Name "DD_Master" becomes the settings key used by Each_Load and Form_FormClosing.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DailyStockForm));
        barStyle = new StatefulToolStrip();
        BtnZaikDay = new MacroButton();
        BtnGaku = new MacroButton();
        BtnStZaik = new MacroButton();
        BtnLotS = new MacroButton();
        toolStripSeparator3 = new ToolStripSeparator();
        BtnRiron = new MacroButton();
        BtnPlan = new MacroButton();
        BtnYotei = new MacroButton();
        BtnZaik = new MacroButton();
        toolStripSeparator2 = new ToolStripSeparator();
        BtnSeik = new MacroButton();
        BtnZOld = new MacroButton();
        toolStripSeparator1 = new ToolStripSeparator();
        BtnZaikoZero = new MacroButton();
        BtnVolZero = new MacroButton();
        ((ISupportInitialize)Chart02).BeginInit();
        ((ISupportInitialize)SourceBinding).BeginInit();
        DPanelSQL.SuspendLayout();
        PnlHeader.SuspendLayout();
        TabCntMain.SuspendLayout();
        TabMain.SuspendLayout();
        TabSub.SuspendLayout();
        DPnlTrans.SuspendLayout();
        BatchPanel.SuspendLayout();
        DPnlCale.SuspendLayout();
        SplitBase.SuspendLayout();
        DPnlSort.SuspendLayout();
        plSort.SuspendLayout();
        barStyle.SuspendLayout();
        SuspendLayout();
        DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
        PnlHeader.Controls.Add(barStyle);
        PnlHeader.Controls.SetChildIndex(barStyle, 0);
        DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
        DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
        BatchPanel.Controls.SetChildIndex(CBxDelete, 0);
        BatchPanel.Controls.SetChildIndex(ECValue, 0);
        BatchPanel.Controls.SetChildIndex(BtnDoHenkan00, 0);
        BatchPanel.Controls.SetChildIndex(EditKoumoku00, 0);
        DPnlCale.Controls.SetChildIndex(Calendar, 0);
        DPnlSort.Controls.SetChildIndex(plSort, 0);
        barStyle._AllUpOnClosing = false;
        barStyle.Dock = DockStyle.None;
        barStyle.Items.AddRange(new ToolStripItem[]
        {
            BtnZaikDay,
            BtnGaku,
            BtnStZaik,
            BtnLotS,
            toolStripSeparator3,
            BtnRiron,
            BtnPlan,
            BtnYotei,
            BtnZaik,
            toolStripSeparator2,
            BtnSeik,
            BtnZOld,
            toolStripSeparator1,
            BtnZaikoZero,
            BtnVolZero
        });
        barStyle.Location = new Point(766, 2);
        barStyle.Name = "BarStyle";
        barStyle.Size = new Size(774, 25);
        barStyle.TabIndex = 20;
        barStyle.Text = "tBar1";
        BtnZaikDay.AccessibleName = "BtnNAUP";
        BtnZaikDay.CheckOnClick = true;
        BtnZaikDay.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnZaikDay.ForeColor = Color.MediumBlue;
        BtnZaikDay.Image = (Image)componentResourceManager.GetObject("BtnZaikDay.Image");
        BtnZaikDay.ImageTransparentColor = Color.Magenta;
        BtnZaikDay.Name = "BtnZaikDay";
        BtnZaikDay.Size = new Size(57, 22);
        BtnZaikDay.Text = AlneNix.MessageTranslator.TransMsg(42755);
        BtnZaikDay.ToolTipText = AlneNix.MessageTranslator.TransMsg(42774);
        BtnZaikDay.Click += Btn_Click;
        BtnGaku.AccessibleName = "BtnNAUP";
        BtnGaku.CheckOnClick = true;
        BtnGaku.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnGaku.ForeColor = Color.MediumBlue;
        BtnGaku.Image = (Image)componentResourceManager.GetObject("BtnGaku.Image");
        BtnGaku.ImageTransparentColor = Color.Magenta;
        BtnGaku.Name = "BtnGaku";
        BtnGaku.Size = new Size(57, 22);
        BtnGaku.Text = AlneNix.MessageTranslator.TransMsg(42775);
        BtnGaku.ToolTipText = AlneNix.MessageTranslator.TransMsg(42776);
        BtnGaku.Click += Btn_Click;
        BtnStZaik.AccessibleName = "BtnNAUP";
        BtnStZaik.CheckOnClick = true;
        BtnStZaik.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnStZaik.ForeColor = Color.MediumBlue;
        BtnStZaik.Image = (Image)componentResourceManager.GetObject("BtnStZaik.Image");
        BtnStZaik.ImageTransparentColor = Color.Magenta;
        BtnStZaik.Name = "BtnStZaik";
        BtnStZaik.Size = new Size(57, 22);
        BtnStZaik.Text = AlneNix.MessageTranslator.TransMsg(3054);
        BtnStZaik.ToolTipText = AlneNix.MessageTranslator.TransMsg(42777);
        BtnStZaik.Click += Btn_Click;
        BtnLotS.AccessibleName = "BtnNAUP";
        BtnLotS.CheckOnClick = true;
        BtnLotS.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnLotS.ForeColor = Color.MediumBlue;
        BtnLotS.Image = (Image)componentResourceManager.GetObject("BtnLotS.Image");
        BtnLotS.ImageTransparentColor = Color.Magenta;
        BtnLotS.Name = "BtnLotS";
        BtnLotS.Size = new Size(62, 22);
        BtnLotS.Text = AlneNix.MessageTranslator.TransMsg(3075);
        BtnLotS.ToolTipText = AlneNix.MessageTranslator.TransMsg(42778);
        BtnLotS.Click += Btn_Click;
        toolStripSeparator3.Name = "toolStripSeparator3";
        toolStripSeparator3.Size = new Size(6, 25);
        BtnRiron.AccessibleName = "BtnNAUP1";
        BtnRiron.CheckOnClick = true;
        BtnRiron.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnRiron.ForeColor = Color.MediumBlue;
        BtnRiron.Image = (Image)componentResourceManager.GetObject("BtnRiron.Image");
        BtnRiron.ImageTransparentColor = Color.Magenta;
        BtnRiron.Name = "BtnRiron";
        BtnRiron.Size = new Size(57, 22);
        BtnRiron.Text = AlneNix.MessageTranslator.TransMsg(42779);
        BtnRiron.ToolTipText = AlneNix.MessageTranslator.TransMsg(42780);
        BtnRiron.Click += Btn_Click;
        BtnPlan.AccessibleName = "BtnNAUP1";
        BtnPlan.CheckOnClick = true;
        BtnPlan.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnPlan.ForeColor = Color.MediumBlue;
        BtnPlan.Image = (Image)componentResourceManager.GetObject("BtnPlan.Image");
        BtnPlan.ImageTransparentColor = Color.Magenta;
        BtnPlan.Name = "BtnPlan";
        BtnPlan.Size = new Size(57, 22);
        BtnPlan.Text = AlneNix.MessageTranslator.TransMsg(42781);
        BtnPlan.ToolTipText = AlneNix.MessageTranslator.TransMsg(42782);
        BtnPlan.Click += Btn_Click;
        BtnYotei.AccessibleName = "BtnNAUP1";
        BtnYotei.CheckOnClick = true;
        BtnYotei.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnYotei.ForeColor = Color.MediumBlue;
        BtnYotei.Image = (Image)componentResourceManager.GetObject("BtnYotei.Image");
        BtnYotei.ImageTransparentColor = Color.Magenta;
        BtnYotei.Name = "BtnYotei";
        BtnYotei.Size = new Size(57, 22);
        BtnYotei.Text = AlneNix.MessageTranslator.TransMsg(42783);
        BtnYotei.ToolTipText = AlneNix.MessageTranslator.TransMsg(42784);
        BtnYotei.Click += Btn_Click;
        BtnZaik.AccessibleName = "BtnNAUP1";
        BtnZaik.CheckOnClick = true;
        BtnZaik.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnZaik.ForeColor = Color.MediumBlue;
        BtnZaik.Image = (Image)componentResourceManager.GetObject("BtnZaik.Image");
        BtnZaik.ImageTransparentColor = Color.Magenta;
        BtnZaik.Name = "BtnZaik";
        BtnZaik.Size = new Size(57, 22);
        BtnZaik.Text = AlneNix.MessageTranslator.TransMsg(3126);
        BtnZaik.ToolTipText = AlneNix.MessageTranslator.TransMsg(42785);
        BtnZaik.Click += Btn_Click;
        toolStripSeparator2.Name = "toolStripSeparator2";
        toolStripSeparator2.Size = new Size(6, 25);
        BtnSeik.AccessibleName = "";
        BtnSeik.CheckOnClick = true;
        BtnSeik.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnSeik.ForeColor = Color.MediumBlue;
        BtnSeik.Image = (Image)componentResourceManager.GetObject("BtnSeik.Image");
        BtnSeik.ImageTransparentColor = Color.Magenta;
        BtnSeik.Name = "BtnSeik";
        BtnSeik.Size = new Size(69, 22);
        BtnSeik.Text = AlneNix.MessageTranslator.TransMsg(42786);
        BtnSeik.ToolTipText = AlneNix.MessageTranslator.TransMsg(42787);
        BtnSeik.Click += Btn_Click;
        BtnZOld.AccessibleName = "";
        BtnZOld.CheckOnClick = true;
        BtnZOld.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnZOld.ForeColor = Color.MediumBlue;
        BtnZOld.Image = (Image)componentResourceManager.GetObject("BtnZOld.Image");
        BtnZOld.ImageTransparentColor = Color.Magenta;
        BtnZOld.Name = "BtnZOld";
        BtnZOld.Size = new Size(69, 22);
        BtnZOld.Text = AlneNix.MessageTranslator.TransMsg(42788);
        BtnZOld.ToolTipText = AlneNix.MessageTranslator.TransMsg(42789) + AlneNix.MessageTranslator.TransMsg(42790);
        BtnZOld.Click += Btn_Click;
        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(6, 25);
        BtnZaikoZero.AccessibleName = "";
        BtnZaikoZero.CheckOnClick = true;
        BtnZaikoZero.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnZaikoZero.ForeColor = Color.MediumBlue;
        BtnZaikoZero.Image = (Image)componentResourceManager.GetObject("BtnZaikoZero.Image");
        BtnZaikoZero.ImageTransparentColor = Color.Magenta;
        BtnZaikoZero.Name = "BtnZaikoZero";
        BtnZaikoZero.Size = new Size(52, 22);
        BtnZaikoZero.Text = AlneNix.MessageTranslator.TransMsg(42791);
        BtnZaikoZero.ToolTipText = AlneNix.MessageTranslator.TransMsg(42792);
        BtnZaikoZero.Click += Btn_Click;
        BtnVolZero.AccessibleName = "";
        BtnVolZero.CheckOnClick = true;
        BtnVolZero.DisplayStyle = ToolStripItemDisplayStyle.Text;
        BtnVolZero.ForeColor = Color.MediumBlue;
        BtnVolZero.Image = (Image)componentResourceManager.GetObject("BtnVolZero.Image");
        BtnVolZero.ImageTransparentColor = Color.Magenta;
        BtnVolZero.Name = "BtnVolZero";
        BtnVolZero.Size = new Size(64, 22);
        BtnVolZero.Text = AlneNix.MessageTranslator.TransMsg(42793);
        BtnVolZero.ToolTipText = AlneNix.MessageTranslator.TransMsg(42794);
        BtnVolZero.Click += Btn_Click;
        AutoScaleDimensions = new SizeF(6f, 12f);
        ClientSize = new Size(1257, 640);
        Name = "DD_Master";
        Text = "DD_Master";
        FormClosing += Form_FormClosing;
        Controls.SetChildIndex(Chart02, 0);
        Controls.SetChildIndex(DPnlTrans, 0);
        Controls.SetChildIndex(DPnlTxMessage, 0);
        Controls.SetChildIndex(DockPanelCondition, 0);
        Controls.SetChildIndex(SplitBase, 0);
        Controls.SetChildIndex(BatchPanel, 0);
        Controls.SetChildIndex(PnlHeader, 0);
        Controls.SetChildIndex(DPanelSQL, 0);
        Controls.SetChildIndex(DPnl10Key, 0);
        Controls.SetChildIndex(DPnlCale, 0);
        Controls.SetChildIndex(DPnlSort, 0);
        ((ISupportInitialize)Chart02).EndInit();
        ((ISupportInitialize)SourceBinding).EndInit();
        DPanelSQL.ResumeLayout(false);
        DPanelSQL.PerformLayout();
        PnlHeader.ResumeLayout(false);
        PnlHeader.PerformLayout();
        TabCntMain.ResumeLayout(false);
        TabMain.ResumeLayout(false);
        TabSub.ResumeLayout(false);
        DPnlTrans.ResumeLayout(false);
        DPnlTrans.PerformLayout();
        BatchPanel.ResumeLayout(false);
        BatchPanel.PerformLayout();
        DPnlCale.ResumeLayout(false);
        DPnlCale.PerformLayout();
        SplitBase.ResumeLayout(false);
        DPnlSort.ResumeLayout(false);
        DPnlSort.PerformLayout();
        plSort.ResumeLayout(false);
        plSort.PerformLayout();
        barStyle.ResumeLayout(false);
        barStyle.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
