using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The month closing (ecUpdate), the start's date with shifts shown, and the cost screens' work
    // table (XCOST, one set of rows per user), each through the screen's own code.
    [Collection("database")]
    public class ClosingAndCostTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        // A start date the closing refuses (#39410) stops the whole closing: the stock's monthly
        // counters stay, and the period is not moved.
        [Fact]
        public void A_month_closing_with_a_bad_start_date_is_refused_and_changes_nothing()
        {
            MaintenanceJobsTests.Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XZAIK where CODE='GETU-X'");
                db.ExeSQL("insert into XZAIK (CODE,HOKAN,GENKA,ZAIK,TMIN) values ('GETU-X','WH1','WH1',7,5)");
                try
                {
                    string period = AppStartup.Network.TogetuStartDate;
                    SharedState.Vocabulary.FormCreate(DateRangeForm.SelfType, null, AppStartup.FileLib.ecUpdate, false);
                    SharedState.Vocabulary.EnvPnlShow(DateRangeForm.Instance.ContentPanel, null, false);
                    Field<Button>(DateRangeForm.Instance, "StartDateBoxA").PerformClick();
                    Field<TextBoxWithLabel>(DateRangeForm.Instance, "TogetuStartInput")._StrVal = "20261345";
                    DateRangeForm.Instance.dPnlTogetu.BtnDo.PerformClick();

                    Assert.Equal(period, AppStartup.Network.TogetuStartDate);
                    Assert.Equal(5m, db.GetDcmParams("select TMIN from XZAIK where CODE={0}", "GETU-X"));
                    Assert.Equal(0, db.GetIntParams("select count(*) from XZOLD where CODE={0}", "GETU-X"));
                }
                finally
                {
                    db.ExeSQL("delete from XZAIK where CODE='GETU-X'");
                }
            });
        }

        // A history month the closing refuses (#39409) stops the whole closing too: the stock's
        // monthly counters are not zeroed without their history.
        [Fact]
        public void A_month_closing_with_a_bad_history_month_is_refused_and_keeps_the_counters()
        {
            MaintenanceJobsTests.Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                AppSettings settings = AppStartup.Network;
                string[] periods = { settings.ZengetuStartDate, settings.ZengetuEndDate, settings.TogetuStartDate, settings.TogetuEndDate };
                db.ExeSQL("delete from XZAIK where CODE='GETU-Y'");
                db.ExeSQL("insert into XZAIK (CODE,HOKAN,GENKA,ZAIK,TMIN) values ('GETU-Y','WH1','WH1',7,5)");
                try
                {
                    SharedState.Vocabulary.FormCreate(DateRangeForm.SelfType, null, AppStartup.FileLib.ecUpdate, false);
                    SharedState.Vocabulary.EnvPnlShow(DateRangeForm.Instance.ContentPanel, null, false);
                    Field<Button>(DateRangeForm.Instance, "StartDateBoxA").PerformClick();
                    Field<TextBoxWithLabel>(DateRangeForm.Instance, "TogetuStartInput")._StrVal = AppGlobals.Today19S.Substring(0, 6) + "011";
                    Field<TextBoxWithLabel>(DateRangeForm.Instance, "TargetMonthInput")._StrVal = "20261399";
                    DateRangeForm.Instance.dPnlTogetu.BtnDo.PerformClick();

                    Assert.Equal(5m, db.GetDcmParams("select TMIN from XZAIK where CODE={0}", "GETU-Y"));
                    Assert.Equal(periods[2], settings.TogetuStartDate);
                }
                finally
                {
                    settings.ZengetuStartDate = periods[0];
                    settings.ZengetuEndDate = periods[1];
                    settings.TogetuStartDate = periods[2];
                    settings.TogetuEndDate = periods[3];
                    db.ExeSQL("delete from XZAIK where CODE='GETU-Y'");
                }
            });
        }

        // With shifts shown (DispDateShift), the start's date (TodaySet) takes its shift from the
        // shift starts of the settings, which it parses from Shift2Start on.
        [Fact]
        public void With_shifts_shown_the_start_sets_the_date_with_its_shift()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppSettings settings = AppStartup.Network;
            try
            {
                settings.DispDateShift = true;
                AppGlobals.Today19S = "";
                // The default starts are 0:00 for shift 1 and then one every two hours (02:00 for
                // shift 2 up to 22:00 for shift C), so the shift follows the clock's hour.
                string shifts = "123456789ABC";
                char before = shifts[DateTime.Now.Hour / 2];
                AppStartup.LedgerDb.TodaySet("");
                char after = shifts[DateTime.Now.Hour / 2];
                Assert.Equal(9, AppGlobals.Today19S.Length);
                Assert.Contains(AppGlobals.Today19S[8], new[] { before, after });
            }
            finally
            {
                settings.DispDateShift = false;
                AppStartup.LedgerDb.TodaySet("");
                AppGlobals.AutoTask.On = false;
            }
        }

        // A time is given the shift whose start from the settings it has reached: 14:30 falls in
        // shift 8 (14:00 to 16:00), and 23:00 in the last shift, C, which runs to the day's end.
        [Fact]
        public void A_time_gets_the_shift_whose_start_it_has_reached()
        {
            ReceiptResultsTests.PrepareDatabase();
            Assert.Equal("8", AppStartup.LedgerDb.SetShift(new DateTime(2026, 3, 2, 14, 30, 0)));
            Assert.Equal("C", AppStartup.LedgerDb.SetShift(new DateTime(2026, 3, 2, 23, 0, 0)));
        }

        // The cost inquiry lists its work table (XCOST) with the current user's rows only, not the
        // rows another user's cost run left there.
        [Fact]
        public void The_cost_inquiry_lists_only_the_users_own_cost_rows()
        {
            ReceiptResultsTests.PrepareDatabase();
            SqlBuilder db = AppStartup.LedgerDb;
            db.ExeSQL("delete from XCOST where CODE in ('QX01','QX02')");
            db.ExeSQL("insert into XCOST (USERID,RCNO,HIMOKU,CODE) values ('OTHER',1,1,'QX01')");
            db.ExeSQL("insert into XCOST (USERID,RCNO,HIMOKU,CODE) values (" + db.MojiIns(AppGlobals.MyUserID) + ",1,1,'QX02')");
            bool itemMaster = ItemMasterForm2.Instance != null;
            CostForm form = null;
            try
            {
                form = (CostForm)SharedState.Vocabulary.FormShow(CostForm.FormType, null, "", AppStartup.FileLib.fcQCost);
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                string[] codes = Enumerable.Range(0, form.MainDh.Database.RecordCount).Select(i => form.MainDh.Database.GetVal("CODE", i).ToString()).ToArray();
                Assert.Contains("QX02", codes);
                Assert.DoesNotContain("QX01", codes);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                if (!itemMaster && ItemMasterForm2.Instance != null) ItemMasterForm2.Instance.Dispose();
                db.ExeSQL("delete from XCOST where CODE in ('QX01','QX02')");
            }
        }

        // The product run (CostSiboriForm's run, #9710) stores each cost category into the column of
        // the cost table (XCST2) titled with the category's name in the settings' cost list.
        [Fact]
        public void The_product_cost_run_stores_a_category_in_its_named_column()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            SqlBuilder db = AppStartup.LedgerDb;
            AppSettings settings = AppStartup.Network;
            string himoku = settings.HimokuStr;
            db.ExeSQL("delete from XPRTS where CODE='QH01'");
            db.ExeSQL("delete from XITEM where CODE in ('QH01','QH02')");
            db.ExeSQL("delete from XHEAD where CODE in ('QH01','QH02')");
            db.ExeSQL("delete from XZAIK where CODE='QH02'");
            db.ExeSQL("insert into XHEAD (CODE,NAME,MAINBUMO,OYAK) values ('QH01','Pump','RB01',0)");
            db.ExeSQL("insert into XHEAD (CODE,NAME,MAINBUMO,OYAK) values ('QH02','Casing','RV01',1)");
            db.ExeSQL("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,LOTS,HIMOKU) values ('QH01','RB01','RB01','RB01',1,1)");
            db.ExeSQL("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,LOTS,HIMOKU,SSUMPRICE) values ('QH02','RV01','RV01','RB01',1,2,150)");
            db.ExeSQL("insert into XPRTS (CODE,REV,KCODE,KEDA,BUMO,SIYOU,SIYOUW,SIYOUF,FURYOU) values ('QH01','','QH02',0,'RB01',2,1,0,0)");
            db.ExeSQL("insert into XZAIK (CODE,REV,HOKAN,ZAIK,ASUMPRICE,GENKA) values ('QH02','','RB01',50,160,'RV01')");
            bool itemMaster = ItemMasterForm2.Instance != null;
            CostForm form = null;
            try
            {
                settings._HimokuList.Clear();
                settings.HimokuStr = "2:Parts";
                form = (CostForm)SharedState.Vocabulary.FormShow(CostForm.FormType, null, "", AppStartup.FileLib.fcQCost);
                Application.DoEvents();
                Suite.Tests.DbTool.FormWatch.AnsweringYes(() => Field<MacroButton>(form, "btnSeihin").PerformClick());
                // The part's category 2, the list's first name, goes to HIMOKU1: 2 at 150, and at 160.
                Assert.Equal(300m, db.GetDcmParams("select HIMOKU1 from XCST2 where CODE={0} and CKUBU=0", "QH01"));
                Assert.Equal(320m, db.GetDcmParams("select HIMOKU1 from XCST2 where CODE={0} and CKUBU=1", "QH01"));
            }
            finally
            {
                settings.HimokuStr = himoku;
                settings._HimokuList.Clear();
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                if (!itemMaster && ItemMasterForm2.Instance != null) ItemMasterForm2.Instance.Dispose();
                db.ExeSQL("delete from XPRTS where CODE='QH01'");
                db.ExeSQL("delete from XITEM where CODE in ('QH01','QH02')");
                db.ExeSQL("delete from XHEAD where CODE in ('QH01','QH02')");
                db.ExeSQL("delete from XZAIK where CODE='QH02'");
                db.ExeSQL("delete from XCST2 where CODE='QH01'");
            }
        }

        // SummaryBoxA with the stock snapshot item (FourthChoice) opens the snapshot screen and its
        // filter panel. Cancelling the calendar question that screen's load asks leaves it unloaded
        // and closing; the button ends without an error and the screen closes.
        [Fact]
        public void Cancelling_the_snapshot_screens_calendar_question_ends_its_open_button_without_an_error()
        {
            MaintenanceJobsTests.Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("update XSEIK set CODE=' CaleX' where CODE=' Cale' and SKUBU=-1");
                try
                {
                    SharedState.Vocabulary.FormCreate(DateRangeForm.SelfType, null, AppStartup.FileLib.ecUpdate, false);
                    SharedState.Vocabulary.EnvPnlShow(DateRangeForm.Instance.ContentPanel, null, false);
                    Field<TabControl>(DateRangeForm.Instance, "MainTabs").SelectedIndex = 1;
                    Application.DoEvents(); // its first paint builds the radio items
                    Field<global::OrderEntry.RadioButtonGroup>(DateRangeForm.Instance, "FourthChoice").RadioButtons[0].PerformClick();
                    AppGlobals.AutoTask.On = false;
                    using (Timer cancel = new Timer { Interval = 300 })
                    {
                        cancel.Tick += (s, e) =>
                        {
                            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) form.DialogResult = DialogResult.Cancel;
                        };
                        cancel.Start();
                        Field<Button>(DateRangeForm.Instance, "SummaryBoxA").PerformClick();
                        Application.DoEvents();
                    }
                    Assert.True(ZoldStockForm.Current.IsDisposed);
                }
                finally
                {
                    db.ExeSQL("update XSEIK set CODE=' Cale' where CODE=' CaleX' and SKUBU=-1");
                }
            });
        }

        // The stock closing (fcQUkeb, its run button answered yes) cancelled in its summing pass
        // keeps no snapshot rows for its date (before: the summing swallowed the cancel, and the
        // corrections went on writing snapshot rows after the rollback).
        [Fact]
        public void A_stock_closing_cancelled_in_its_summing_pass_keeps_no_snapshot()
        {
            MaintenanceJobsTests.Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XZOLD where Y4MMDD='20250199'");
                db.ExeSQL("delete from XZAIK where CODE in ('SIME-A','SIME-B')");
                db.ExeSQL("delete from XHEAD where CODE in ('SIME-A','SIME-B')");
                db.ExeSQL("insert into XHEAD (CODE,NAME) values ('SIME-A','A'),('SIME-B','B')");
                db.ExeSQL("insert into XZAIK (CODE,HOKAN,GENKA,ZAIK) values ('SIME-A','WH1','WH1',3),('SIME-B','WH1','WH1',4)");
                try
                {
                    ClosingForm form = (ClosingForm)SharedState.Vocabulary.FormShow(ClosingForm.FormType, null, "", AppStartup.FileLib.fcQUkeb);
                    Field<MacroButton>(form, "BtnTougetu").PerformClick();
                    form.MainDh.BtnAll.PerformClick();
                    Field<TTextBox>(form, "EditOldDate").Text = "20250199";
                    form.MainDh.Database.Table.ColumnChanged += (s, e) => AppStartup.Counter.Canceled = true; // the user's cancel
                    Field<TransactionPanel>(form, "PnlMakeZOld").BtnDo.PerformClick();
                    Assert.Equal(0, db.GetIntParams("select count(*) from XZOLD where Y4MMDD={0}", "20250199"));
                }
                finally
                {
                    AppStartup.Counter.Canceled = false;
                    db.ExeSQL("delete from XZOLD where Y4MMDD='20250199'");
                    db.ExeSQL("delete from XZAIK where CODE in ('SIME-A','SIME-B')");
                    db.ExeSQL("delete from XHEAD where CODE in ('SIME-A','SIME-B')");
                }
            });
        }

        // The stock closing's check pass (its down button, #38514's screen) with the refresh
        // row limit at its default 0 sums every item: the second item's balance is its stock
        // (before: the pass stopped after its first row, and the second item kept 0).
        [Fact]
        public void A_stock_closings_check_pass_sums_every_item_with_the_default_row_limit()
        {
            MaintenanceJobsTests.Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XZAIK where CODE in ('SIME-C','SIME-D')");
                db.ExeSQL("delete from XHEAD where CODE in ('SIME-C','SIME-D')");
                db.ExeSQL("insert into XHEAD (CODE,NAME) values ('SIME-C','C'),('SIME-D','D')");
                db.ExeSQL("insert into XZAIK (CODE,HOKAN,GENKA,ZAIK) values ('SIME-C','WH1','WH1',3),('SIME-D','WH1','WH1',4)");
                try
                {
                    ClosingForm form = (ClosingForm)SharedState.Vocabulary.FormShow(ClosingForm.FormType, null, "", AppStartup.FileLib.fcQUkeb);
                    Field<MacroButton>(form, "BtnTougetu").PerformClick();
                    form.MainDh.BtnAll.PerformClick();
                    // the check pass (ClosingMode.Preview) that its up and down buttons run first
                    MethodInfo sum = typeof(ClosingForm).GetMethod("rZaikosyuukei", BindingFlags.NonPublic | BindingFlags.Instance);
                    sum.Invoke(form, new object[] { form.MainDh, Enum.Parse(sum.GetParameters()[1].ParameterType, "Preview"), "", false });
                    System.Data.DataRow second = form.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["CODE"] == "SIME-D");
                    Assert.Equal(4m, Convert.ToDecimal(second["ZAIK"]));
                }
                finally
                {
                    db.ExeSQL("delete from XZAIK where CODE in ('SIME-C','SIME-D')");
                    db.ExeSQL("delete from XHEAD where CODE in ('SIME-C','SIME-D')");
                }
            });
        }

        // The stock price recalculation by daily moving average (JituTankaH 0) cancelled in its
        // day loop ends its transaction (before: it returned with the transaction still open).
        [Fact]
        public void A_daily_average_price_run_cancelled_in_its_day_loop_leaves_no_transaction_open()
        {
            ReceiptResultsTests.PrepareDatabase();
            SharedState.Vocabulary.CaleCheck(false); // reads the calendar in, as the start does
            InventoryCalculator db = AppStartup.LedgerDb;
            AppSettings settings = AppStartup.Network;
            string[] period = { settings.TogetuStartDate, settings.TogetuEndDate };
            int method = settings.JituTankaH;
            try
            {
                settings.JituTankaH = 0;
                settings.TogetuStartDate = settings.TogetuEndDate = AppGlobals.Today19S; // a day of the calendar
                using (Timer cancel = new Timer { Interval = 1 })
                {
                    cancel.Tick += (s, e) => AppStartup.Counter.Canceled = true; // the user's cancel
                    cancel.Start();
                    System.Threading.Thread.Sleep(20);
                    db.CalcAPriceZaik();
                }
                Assert.False(db.InTrans());
            }
            finally
            {
                if (db.InTrans()) db.RBTrans("KyouseiRB");
                AppStartup.Counter.Canceled = false;
                settings.JituTankaH = method;
                settings.TogetuStartDate = period[0];
                settings.TogetuEndDate = period[1];
            }
        }

        // The cost work table's accessor (XCOST): a row added with AddSumi is stored with its
        // process number and work centre (KBAN, WCODE) as given.
        [Fact]
        public void A_cost_row_added_by_its_accessor_keeps_its_process_and_work_centre()
        {
            ReceiptResultsTests.PrepareDatabase();
            SqlBuilder db = AppStartup.LedgerDb;
            db.ExeSQL("delete from XCOST where CODE='QK01'");
            try
            {
                TCostRc rc = default(TCostRc);
                rc.Clear();
                rc.RcNo = 1;
                rc.Code = "QK01";
                rc.Himoku = 1;
                rc.KBan = 3;
                rc.WCode = "W3";
                Assert.True(new CostTableAccess().AddSumi(rc));
                Assert.Equal(3, db.GetIntParams("select KBAN from XCOST where CODE={0}", "QK01"));
                Assert.Equal("W3", db.GetStr("select WCODE from XCOST where CODE='QK01'"));
            }
            finally
            {
                db.ExeSQL("delete from XCOST where CODE='QK01'");
            }
        }

        // The daily stock price recalculation (CalcAPriceZaik, method 0) gives an allocation of a
        // regular category (K) its stock's price; before, it went by a category left over from an
        // earlier row (none here) and left the allocation's price as it was.
        [Fact]
        public void The_daily_price_recalculation_prices_a_regular_allocation_at_its_stocks_price()
        {
            ReceiptResultsTests.PrepareDatabase();
            InventoryCalculator db = AppStartup.LedgerDb;
            AppSettings settings = AppStartup.Network;
            int method = settings.JituTankaH;
            Assert.True(new SeikCalendarSync().Cale2Seik(AppGlobals.Today19S)); // the calendar read into memory, which the day loop steps through
            string day = SqlBuilder.Util.GetDate(SqlBuilder.Util.CaleFind(settings.TogetuStartDate, -1, out bool _));
            db.ExeSQL("update XHEAD set OYAK=0 where CODE='RM01'");
            db.ExeSQL("delete from XZOLD where CODE='RM01'");
            db.ExeSQL("insert into XZOLD (Y4MMDD,CODE,HOKAN,ZAIK,ASUMPRICE,ATUMIPRICE) values (" + db.MojiIns(db.GetZengetu("", false)) + ",'RM01','RB01',10,250,250)");
            db.ExeSQL("delete from XHACT where AID=9951");
            db.ExeSQL("insert into XHACT (AID,PORDER,PEDA,BUN,CODE,BUMO,HOKAN,AKUBU,JITU,JITU0,FDATE,HID,OYACODE,WCODE,HPRICE) values (9951,'QZ01',1,1,'RM01','RB01','RB01','K',2,2," + db.MojiIns(day) + ",9951,'RM01','NONE',999)");
            try
            {
                settings.JituTankaH = 0;
                db.CalcAPriceZaik(true);
                Assert.Equal(250m, db.GetDcmParams("select HPRICE from XHACT where AID={0}", 9951));
            }
            finally
            {
                settings.JituTankaH = method;
                AppGlobals.AutoTask.On = false;
                db.ExeSQL("delete from XHACT where AID=9951");
                db.ExeSQL("delete from XZOLD where CODE='RM01'");
            }
        }
    }
}
