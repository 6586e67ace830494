/*
 * Describes a payment log view whose SELECT text is built at each read from two table objects held
 * by AppStartup.
 */
namespace AlneNix
{
    public class PayLogView : PaymentLogTable
    {
        public PayLogView(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "VPAYA";
            TableCaption = MessageTranslator.TransMsg(46142);
            TableType = TTableType.View;
            TableKind = TTableKind.TransactionView;
        }

        public override string ViewSelect
        {
            get
            {
                // Base-class helper combines both tables into the view query.
                return MakeLogViewSQL(AppStartup.LPyATbl, AppStartup.PayATbl);
            }
        }
    }
}
