using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // A dashboard screen as the menu opens it (FormManager.FormShow), after the client's start
    // steps, drawing its chart from rows the test wrote.
    [Collection("database")]
    public class DashboardChartTests
    {
        [Fact]
        public void The_stock_change_chart_draws_each_departments_stock_value_from_the_stock_rows()
        {
            new Bootstrapper();
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Opt = new OptionFlags();
            AppStartup.ClientDb.SetDefTime();
            AppStartup.LedgerDb.TodaySet("");
            InventoryCalculator db = AppStartup.LedgerDb;
            foreach (string name in new[] { AppStartup.ZaikTbl, AppStartup.SectTbl, AppStartup.ZOldTbl, AppStartup.JrnlTbl, AppStartup.EfldTbl, AppStartup.ETabTbl, AppStartup.VZSuiTbl })
            {
                if (!AppStartup.Teigi.GetTable(name).IsCreated) AppStartup.Teigi.GetTable(name).Create();
            }
            foreach (string[] row in new[] { new[] { "S1", "Sec One" }, new[] { "S2", "Sec Two" } })
            {
                db.ExeSQL("insert into " + AppStartup.SectTbl + " (BUMO,BNAME) values (" + db.MojiIns(row[0]) + "," + db.MojiIns(row[1]) + ")");
            }
            // Stock value ATUMIPRICE*ZAIK: S1 10*1000, S2 6*2000.
            db.ExeSQL("insert into " + AppStartup.ZaikTbl + " (CODE,REV,HOKAN,ZAIK,ATUMIPRICE,GENKA) values ('TA','','',10,1000,'S1')");
            db.ExeSQL("insert into " + AppStartup.ZaikTbl + " (CODE,REV,HOKAN,ZAIK,ATUMIPRICE,GENKA) values ('TB','','',6,2000,'S2')");
            // The screen's query as the field definitions screen stores it, and the number of lines.
            string dh = db.DhName("DD_ZaikSuii", 0);
            AppStartup.ClientDb.SetTxt("ALL", "DD_ZaikSuii", dh, "Select", "select z.*", AppGlobals.AttribType.pub);
            AppStartup.ClientDb.SetTxt("ALL", "DD_ZaikSuii", dh, "From", "from " + AppStartup.ZaikTbl + " z", AppGlobals.AttribType.pub);
            AppStartup.Network.LineNumOnChart = 5;
            AppGlobals.AutoTask.On = true; // a message closes by itself instead of waiting
            InventoryChangeForm form = null;
            try
            {
                SharedState.Vocabulary.FormShow(InventoryChangeForm.FormType, null, "", AppStartup.FileLib.fcZaikSuii);
                form = InventoryChangeForm.Instance;
                for (int i = 0; i < 20; i++) Application.DoEvents();
                Assert.True(form.Visible);
                SharedState.Vocabulary.Click(form.BtnDate, true);

                Chart chart = (Chart)typeof(BaseForm2).GetField("Chart02", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // One line a department, largest stock value first, then the rest; one point a
                // month, here the current stock's.
                Assert.Equal(new[] { "S2", "S1", MessageTranslator.TransMsg(4200) }, chart.Series.Select(s => s.Name));
                Assert.Equal(new[] { "Sec Two", "Sec One", "" }, chart.Series.Select(s => s.LegendText));
                Assert.Equal(new[] { 12d, 10d, 0d }, chart.Series.Select(s => s.Points.Single().YValues[0]));
                Assert.All(chart.Series, s => Assert.Equal(MessageTranslator.TransMsg(47242), s.Points.Single().AxisLabel));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
            }
        }
    }
}
