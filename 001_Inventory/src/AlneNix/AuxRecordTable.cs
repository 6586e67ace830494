namespace AlneNix
{
    /// <summary>
    /// Binds HokanRows to the ZaisTbl table; constructors differ only in connection and AutoCommit.
    /// </summary>
    public class AuxRecordTable : HokanRows
    {
        public AuxRecordTable()
        {
            tName = AppGlobals.ZaisTbl;
        }
        public AuxRecordTable(DatabaseClient _LL)
        {
            // Uses the given client in place of the default.
            DBL = _LL;
            tName = AppGlobals.ZaisTbl;
        }
        public AuxRecordTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppGlobals.ZaisTbl;
        }
        public AuxRecordTable(DatabaseClient _LL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DBL = _LL;
            tName = AppGlobals.ZaisTbl;
        }
    }
}
