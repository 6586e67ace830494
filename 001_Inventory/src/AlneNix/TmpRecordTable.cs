/*
 * Binds a HikiTable to the name in AppGlobals.HTmpTbl. The constructors taking an
 * InventoryCalculator also make it the DbControl, and the bool is passed to the base as
 * AutoCommit.
 */
namespace AlneNix
{
    public class TmpRecordTable : HikiTable
    {
        public TmpRecordTable()
        {
            tName = AppGlobals.HTmpTbl;
        }
        public TmpRecordTable(InventoryCalculator _LL)
        {
            DbControl = _LL;
            tName = AppGlobals.HTmpTbl;
        }
        public TmpRecordTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppGlobals.HTmpTbl;
        }
        public TmpRecordTable(InventoryCalculator _LL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _LL;
            tName = AppGlobals.HTmpTbl;
        }
    }
}
