/*
 * Presents the log table's columns and OrgDate/LID key as the view VSACT. MakeLogViewSQL builds
 * its select text from two startup tables.
 */
namespace AlneNix
{
    public class TransactionViewTable : TransactionLogTable
    {
        public TransactionViewTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            this.TableName = "VSACT";
            this.TableCaption = MessageTranslator.TransMsg(0x8e3d);
            this.TableType = TTableType.View;
            this.TableKind = TTableKind.TransactionView;
        }

        public override string ViewSelect =>
            this.MakeLogViewSQL(AppStartup.LSAcTbl, AppStartup.SActTbl);
    }
}
