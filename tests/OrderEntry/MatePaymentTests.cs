using System.Windows.Forms;
using AlneNix;
using OrderEntry;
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
        [Fact]
        public void The_payment_plan_opens_with_no_purchases_yet()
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
                form.Dispose();
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
            }
        }
    }
}
