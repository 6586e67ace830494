using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Suite.Tests.DbTool;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Materials and purchasing (menu family C): the payment plan (PaymentForm) lists the purchases
    // of the view VKAIK that no payment holds yet.
    [Collection("database")]
    public class MatePaymentTests
    {
        // On a new database the view is empty: its date columns (CASE expressions) are still
        // strings, so the screen's new-row defaults ('' for FDATE and KDATE) take and its Load ends.
        // Then an accepted delivery is planned for payment by the closing day of its payee: the
        // schedule is stored and the delivery's result carries its payment order.
        [Fact]
        public void The_payment_plan_opens_with_no_purchases_yet_and_plans_an_accepted_delivery()
        {
            ReceiptResultsTests.PrepareDatabase();
            foreach (TxTable view in AppStartup.Teigi.Tables)
            {
                if (view.TableName == "VKAIK" && !view.IsCreated) view.Create();
            }
            try
            {
                SharedState.Vocabulary.FormShow(PaymentForm.FormType, null, "", AppStartup.FileLib.fcPPay);
                PaymentForm form = PaymentForm.Current;
                Application.DoEvents();
                Assert.Equal(0, form.MainDh.Database.RecordCount);
                Assert.Equal("", form.MainDh.Database.Table.Columns["FDATE"].DefaultValue);

                ReceiptResultsTests.Exe("delete from XPAYM where PAYEECODE={0}", "RP01");
                ReceiptResultsTests.Exe("insert into XPAYM (PAYEECODE,PNAME,PAYMENTTERMSM,PAYMENTTERMSD,PAYH,SIME,TAXH,TAXRATE) values ({0},{1},1,31,{2},31,0,10)", "RP01", "Payee", "TRS");
                ReceiptResultsTests.Exe("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,APRICE,KOUNYUUGAKU,FDATE,HOKAN,RATE,CRATE) values ({0},0,0,1,{1},{2},{3},{4},10,10,100,1000,{5},{2},1,1)",
                    "RP01", "RM01", "RB01", "RV01", "K", AppGlobals.Today19S);
                FormWatch.Field<MacroButton>(form, "BtnSimebi").PerformClick();
                Assert.Equal(1, form.MainDh.Database.RecordCount);
                FormWatch.Field<MacroButton>(form, "TBtnMakePayData").PerformClick();
                string month = AppGlobals.Today19S.Substring(0, 6);
                FormWatch.Field<EditDbControl>(form, "EdtStart")._StrVal = month + "01";
                FormWatch.Field<EditDbControl>(form, "EdtLast")._StrVal = month + "31";
                FormWatch.Field<TextBoxWithLabel>(form, "EdtTuki")._StrVal = month;
                FormWatch.AnsweringYes(() => FormWatch.Field<TransactionPanel>(form, "DPnlCalc").BtnDo.PerformClick());
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XPAYS where PAYEECODE={0} and PMONTH={1} and YOTEIGAKU={2}", "RP01", month, 1000));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XSACT s join XPAYS p on p.PAYORDER=s.PAYORDER where s.PORDER={0} and p.PAYEECODE={1}", "RP01", "RP01"));
                form.Dispose();
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
            }
        }

        // A payee paid on a single-digit day (PAYMENTTERMSD 5) is planned for the 5th of its payment
        // month, not for that month's end.
        [Fact]
        public void A_payee_paid_on_the_5th_is_planned_for_the_5th()
        {
            ReceiptResultsTests.PrepareDatabase();
            foreach (TxTable view in AppStartup.Teigi.Tables)
            {
                if (view.TableName == "VKAIK" && !view.IsCreated) view.Create();
            }
            try
            {
                ReceiptResultsTests.Exe("delete from XPAYM where PAYEECODE={0}", "RP01");
                ReceiptResultsTests.Exe("insert into XPAYM (PAYEECODE,PNAME,PAYMENTTERMSM,PAYMENTTERMSD,PAYH,SIME,TAXH,TAXRATE) values ({0},{1},1,5,{2},31,0,10)", "RP01", "Payee", "TRS");
                ReceiptResultsTests.Exe("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,APRICE,KOUNYUUGAKU,FDATE,HOKAN,RATE,CRATE) values ({0},0,0,1,{1},{2},{3},{4},10,10,100,1000,{5},{2},1,1)",
                    "RP05", "RM01", "RB01", "RV01", "K", AppGlobals.Today19S);
                SharedState.Vocabulary.FormShow(PaymentForm.FormType, null, "", AppStartup.FileLib.fcPPay);
                PaymentForm form = PaymentForm.Current;
                Application.DoEvents();
                FormWatch.Field<MacroButton>(form, "BtnSimebi").PerformClick();
                FormWatch.Field<MacroButton>(form, "TBtnMakePayData").PerformClick();
                string month = AppGlobals.Today19S.Substring(0, 6);
                FormWatch.Field<EditDbControl>(form, "EdtStart")._StrVal = month + "01";
                FormWatch.Field<EditDbControl>(form, "EdtLast")._StrVal = month + "31";
                FormWatch.Field<TextBoxWithLabel>(form, "EdtTuki")._StrVal = month;
                FormWatch.AnsweringYes(() => FormWatch.Field<TransactionPanel>(form, "DPnlCalc").BtnDo.PerformClick());
                string due = AppStartup.LedgerDb.GetStr("select p.YOTEIDATE from XSACT s join XPAYS p on p.PAYORDER=s.PAYORDER where s.PORDER='RP05'");
                Assert.Equal("05", due.Substring(6, 2));
                form.Dispose();
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                ReceiptResultsTests.Exe("delete from XPAYS where PAYORDER in (select PAYORDER from XSACT where PORDER={0})", "RP05");
                ReceiptResultsTests.Exe("delete from XSACT where PORDER={0}", "RP05");
            }
        }

        // Requests (IraiQueryForm, fcQIrai): with its update panel (#4807) open, the list is read
        // again under the panel's seiban-kind filter on the item head (before: "Invalid column name
        // 'h.DOSEIBAN'", nothing listed).
        [Fact]
        public void The_requests_list_is_read_again_with_its_update_panel_open()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("update XHEAD set DOSEIBAN=0 where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XIRAI where PORDER={0}", "IR08");
            ReceiptResultsTests.Exe("insert into XIRAI (PORDER,PEDA,IBAN,CODE,VENDOR,KVOL,ISTATUS,ZENTEI) values ({0},0,1,{1},{2},2,0,0)", "IR08", "RM01", "RV01");
            BusinessJobsTests.LogIn();
            try
            {
                IraiQueryForm form = (IraiQueryForm)SharedState.Vocabulary.FormShow(IraiQueryForm.FormType, null, "", AppStartup.FileLib.fcQIrai, null);
                Application.DoEvents();
                FormWatch.Field<MacroButton>(form, "BtnKoushin").PerformClick();
                form.MainDh.GetSiboriData("r.PORDER='IR08'");
                Assert.Equal(1, form.MainDh.Database.RecordCount);
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XIRAI where PORDER={0}", "IR08");
            }
        }

        // A whole-number combo (the payment plan's box kind) with only a lower limit takes a
        // value above that limit (before: refused as more than 0).
        [Fact]
        public void A_whole_number_combo_with_only_a_lower_limit_takes_a_value_above_it()
        {
            using (FormWatch watch = new FormWatch())
            {
                LabeledComboBox box = new LabeledComboBox { _FieldType = AppGlobals.TFieldType.ftInteger, MinValue = 5 };
                box._StrVal = "10";
                Assert.True(box.CheckVal());
                Assert.Empty(watch.Shown);
            }
        }
    }
}
