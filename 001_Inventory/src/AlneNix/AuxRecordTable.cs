/*
 * Binds a HokanRows table to the name in AppGlobals.ZaisTbl. The constructors taking an
 * InventoryCalculator also make it the DbControl, and the bool is passed to the base as
 * AutoCommit.
 */
namespace AlneNix
{
    public class AuxRecordTable : HokanRows
    {
        public AuxRecordTable()
        {
            tName = AppGlobals.ZaisTbl;
        }
        public AuxRecordTable(InventoryCalculator _LL)
        {
            DbControl = _LL;
            tName = AppGlobals.ZaisTbl;
        }
        public AuxRecordTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppGlobals.ZaisTbl;
        }
        public AuxRecordTable(InventoryCalculator _LL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _LL;
            tName = AppGlobals.ZaisTbl;
        }
    }
}
