using System;

namespace AlneNix
{
    public partial class InventoryCalculator : SqlBuilder
    {
        // The ID sequence of a table on Oracle (TxTable.Create): a sequence named by
        // SQL.Sequence.MakeSequenceName and an insert trigger that fills the ID column from it.

        /// <summary>
        /// Drops the ID sequence of the table when it exists. Databases without sequences
        /// (SQL Server, MDB) have nothing to drop.
        /// </summary>
        public void DropSeqence(string TableName, string FieldName, string Schema)
        {
            string dropStr = SQL.Sequence.DropSequenceStr(TableName, FieldName, Schema);
            if (TextExtensions.isNull(dropStr) || TextExtensions.isNull(FieldName))
            {
                return;
            }
            // The existence query reads Oracle's all_sequences, so the check is made on Oracle;
            // elsewhere the drop is not tried.
            if (DBType != TDBType.OracleType || GetInt(SQL.Sequence.IsExistStr(TableName, FieldName, Schema)) == 0)
            {
                return;
            }
            ExeSQLNoInputDate(dropStr);
        }

        /// <summary>Creates the ID sequence of the table, starting at 1.</summary>
        public void CreateSequence(string TableName, string FieldName, string Schema)
        {
            string createStr = SQL.Sequence.CreateStr(Util.BetweenAddStr(".", Schema, SQL.Sequence.MakeSequenceName(TableName, FieldName)));
            if (TextExtensions.isNotNull(createStr))
            {
                ExeSQLNoInputDate(createStr);
            }
        }

        /// <summary>
        /// Creates the insert trigger that gives a new row with no ID the next value of the
        /// table's sequence (Oracle).
        /// </summary>
        public void CreateInsertTrigger(string TableName, string FieldName, string Schema)
        {
            if (DBType != TDBType.OracleType)
            {
                return;
            }
            string sequence = Util.BetweenAddStr(".", Schema, SQL.Sequence.MakeSequenceName(TableName, FieldName));
            ExeSQLNoInputDate("Create Or Replace Trigger " + SQL.Trigger.MakeTriggerName(TableName, FieldName, Schema)
                + " Before Insert On " + Util.BetweenAddStr(".", Schema, TableName)
                + " For Each Row When (new." + FieldName + " is null)"
                + " Begin Select " + sequence + ".NextVal Into :new." + FieldName + " From Dual; End;");
        }

        /// <summary>
        /// The expansion mode of the SeibTenkaiMode setting, which stores the position of the mode
        /// in the expansion menu: 0 normal, 1 manual, 2 without allocation.
        /// </summary>
        public TSeibanTenkaiMode GetTenkaiMode(int SeibTenkaiMode)
        {
            if (Enum.IsDefined(typeof(TSeibanTenkaiMode), SeibTenkaiMode))
            {
                return (TSeibanTenkaiMode)SeibTenkaiMode;
            }
            return TSeibanTenkaiMode.NormalSeibanTenkai;
        }
    }
}
