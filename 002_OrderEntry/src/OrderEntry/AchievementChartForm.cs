/*
 * Builds a query on the toolbar button's checked state and an optional name filter, loads the rows
 * through MainDh, rewrites each row's DUMMYDATE with a display-formatted date, and binds the table
 * to a two-series line chart. Enter in the name box and the show-time auto-click both go through
 * the same ActMain path as a click on BtnDate. The lookup button opens SectionForm2 tied to the
 * name box, so a picked value lands there for the next query. AchievementChartFormLib adds nothing
 * to SharedServices and is only handed to the base form as Lib.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;

namespace OrderEntry
{
    public partial class AchievementChartForm : OrderEntry.BaseForm2
    {
        public static new Type FormType = typeof(AchievementChartForm);
        public static AchievementChartForm Instance;

        public AchievementChartFormLib FrmLib;

        public AchievementChartForm()
        {
            InitializeComponent();
            FrmLib = new AchievementChartFormLib();
            // FrmLib is created after InitializeComponent and also stored in the base Lib slot, so
            // both names refer to the same instance.
            Lib = FrmLib;
        }

        public override void On_DebBtn_Click(object sender, EventArgs e)
        {

        }

        public override void Each_Load(object sender, EventArgs e)
        {
            base.Each_Load(sender, e);
            // Set after base.Each_Load, so it replaces the designer resource image for this
            // button.
            this.BtnBName.Image = BRABERIO.Properties.Resources.Ten3;
            //----------
            ChartTitle1.Text = MessageTranslator.TransMsg(42762);
            ChartTitle2.Text = "";
        }

        public override void Each_AfterShown()
        {
            base.Each_AfterShown();
            //-----------------
            SetChecked(BarGraph, false);
            // In both branches BtnDate ends up in a known state; the else branch clears it so the
            // name filter is not left looking active.
            if (AppStartup.Network.DownBtnAll)
            {
                // When AppStartup.Network.DownBtnAll is set, the chart is drawn as soon as the form is
                // shown.
                ClickInvoker.Click(BtnDate, true);
            }
            else
            {
                BtnDate.Checked = false;
            }
        }
            
        //**************************************
        //取得したデータを使用して折れ線グラフを描く
        //**************************************
        void DrawChart(string pBName)
        {
            // Series and areas are cleared first because each show click rebuilds them; without
            // this, repeated clicks would stack extra series and areas.
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            //-------------
            //グラフエリアを追加し、グラフを設定する
            ChartArea CA = new ChartArea();
            CA.AxisY.Title = MessageTranslator.TransMsg(42728);
            CA.AxisX.LabelStyle.Interval = 1;
            CA.AxisX.LabelStyle.Angle = -45;
            Chart02.ChartAreas.Add(CA);
            Chart02.DataSource = MainDh.Database.Table;
            //--------
            Chart02.Series.Add("");
            Chart02.Series[0].XValueMember = "Y4MMDD";
            Chart02.Series[0].YValueMembers = "FUKUMU";
            Chart02.Series[0].ChartType = SeriesChartType.Line;
            Chart02.Series[0].BorderWidth = 3;
            // Series 0 plots FUKUMU, which the query computes as (KEIKAKU+OKURE)/1000; series 1
            // plots JISSEKI/1000.
            Chart02.Series[0].Name = MessageTranslator.TransMsg(42763);
            Chart02.Series[0].ToolTip = Chart02.Series[0].Name;
            //-----
            Chart02.Series.Add("");
            Chart02.Series[0].XValueMember = "Y4MMDD";
            Chart02.Series[1].YValueMembers = "JISSEKI";
            Chart02.Series[1].ChartType = SeriesChartType.Line;
            Chart02.Series[1].BorderWidth = 3;
            Chart02.Series[1].Name = MessageTranslator.TransMsg(3325);
            Chart02.Series[1].ToolTip = Chart02.Series[1].Name;

            // The query in ActMain always selects DUMMYDATE, so series 0 normally takes its X
            // labels from the formatted date written in the row loop rather than raw Y4MMDD.
            if (MainDh.Database.Table.Columns.Contains("DUMMYDATE"))
            {
                Chart02.Series[0].XValueMember = "DUMMYDATE";
            }
            Chart02.Series[0].MarkerStyle = MarkerStyle.Diamond;
            Chart02.Series[0].MarkerSize = 15;
            Chart02.Series[1].MarkerStyle = MarkerStyle.Diamond;
            Chart02.Series[1].MarkerSize = 15;

            // DataBind reads the member names set above from the table assigned to DataSource, so
            // it must come after all series are configured.
            Chart02.DataBind();
        }
            
        //************
        //表示ボタン
        //************
        void ActMain(Object sender, EventArgs e)
        {
            try
            {
                MouseHG();
                // BtnDate has CheckOnClick, so Checked already holds the new state when this
                // handler runs; the name label, box and lookup button are usable only while it is
                // checked.
                bool Rdo = BtnDate.Checked;
                LblBName.Enabled = Rdo;
                EditBName.Enabled = Rdo;
                BtnBName.Enabled = Rdo;
                //
                TabCntMain.SelectedTab = TabMain;
                //--------------
                if (BtnDate.Checked)
                {
                    // With a blank name, rows are summed per day over all names and BNAME is a
                    // fixed translated label; e.g. one day with KEIKAKU 5000 and OKURE 2000 gives
                    // FUKUMU 7.
                    if (TextExtensions.isNull(EditBName.Text))
                    {
                        MainDh.SelectWorkStr = "select " + SqlHelper.MojiIns(MessageTranslator.TransMsg(2111)) + " as BNAME,s.Y4MMDD\r\n";
                        MainDh.SelectWorkStr += ",sum(s.JISSEKI)/1000 as JISSEKI\r\n";
                        MainDh.SelectWorkStr += ",sum(s.KEIKAKU+s.OKURE)/1000 as FUKUMU\r\n";
                        MainDh.SelectWorkStr += ",sum(s.KEIKAKU)/1000 as KEIKAKU\r\n";
                        MainDh.SelectWorkStr += ",sum(s.OKURE)/1000 as OKURE,s.Y4MMDD as DUMMYDATE";
                        MainDh.WhereWorkStr = "";
                        MainDh.GroupByWorkStr = "group by s.Y4MMDD";
                        MainDh.OrderByWorkStr = "order by s.Y4MMDD";
                    }
                    else
                    {
                        MainDh.SelectWorkStr = "select s.BNAME,s.Y4MMDD,s.JISSEKI/1000 as JISSEKI,(s.KEIKAKU+s.OKURE)/1000 as FUKUMU,s.KEIKAKU/1000 as KEIKAKU,s.OKURE/1000 as OKURE,s.Y4MMDD as DUMMYDATE";
                        // With a name, rows are not grouped, so each row is one day of that name
                        // only.
                        MainDh.WhereWorkStr = "where s.BNAME=" + SqlHelper.MojiIns(EditBName.Text);
                        MainDh.GroupByWorkStr = "";
                        MainDh.OrderByWorkStr = "order by s.Y4MMDD";
                    }
                    MainDh.GetSiboriData();
                    //'------------
                    string maxData = "";
                    // The body runs once before Next, so the current row is handled before
                    // advancing; maxData keeps the last value read, and if Y4MMDD is absent it
                    // stays empty and DUMMYDATE is not written.
                    do
                    {
                        if (MainDh.Database.FieldExist("Y4MMDD"))
                        {
                            maxData = MainDh.Database.GetStr("Y4MMDD");
                        }
                        //
                        if (TextExtensions.isNotNull(maxData))
                        {
                            MainDh.Database.SetStr("DUMMYDATE", AppStartup.Ui.ShowDateFormat(maxData));
                        }
                    } while (MainDh.Database.Next());
                    //'------------
                    DrawChart(EditBName.Text);
                    // Removing DUMMYDATE from the grid only hides it there; the table bound to the
                    // chart still holds it.
                    if (MainDh.Grid.Columns.Contains("DUMMYDATE"))
                    {
                        MainDh.Grid.Columns.Remove("DUMMYDATE");
                    }
                    //
                }
            }
            catch (Exception eX)
            {
                // Any failure in the query, row loop or drawing ends here, and the finally block
                // still restores the cursor set by MouseHG.
                AppStartup.Err.Show(MessageTranslator.TransMsg(42725), eX, 0);
            }
            finally
            {
                MouseDef();
            }
        }

        //*************
        //機能
        //*************
        private void ChKeyDownMain(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the name box runs the same path as a click on BtnDate.
                ClickInvoker.Click(BtnDate, true);
            }
        }
            
        //******
        //品名
        //******
        private void BtnBNameClick(object sender, EventArgs e)
        {
            string addWhere = " v.DESNAME like 'WORK%'";
            // The picker is shown first, then linked to EditBName under the BNAME column and
            // limited to DESNAME values starting with WORK.
            ClickInvoker.FormShow(SectionForm2.SectionFormType, null, "", AppStartup.FileLib.fcSSect, null);
            ((Control)SectionForm2.Frm).BringToFront();
            SectionForm2.Frm.SetLinkedToolitem(EditBName, LblBName.Text, "BNAME", this);
            SectionForm2.Frm.andWhere = addWhere;
        }
    }

    //****************************
    //****************************
    //****** Library Class *******
    //****************************
    //****************************
    public class AchievementChartFormLib : SharedServices
    {
        public AchievementChartFormLib()
            : base()
        {
        }
    }
}
