using NonMailNet;

namespace AlneNix
{
	// TXｱﾌﾟﾘｹｰｼｮﾝ標準 （一時テーブル） TableBase
	public class TempTable : TableBase
	{
        public TempTable() 
        {
            tName = AppGlobals.HTmpTbl;
        }
        /// <summary>
        /// Assigns DbControl after the base constructor has run, so the given ledger replaces whatever
        /// the base set.
        /// </summary>
        public TempTable(InventoryCalculator _LL)
		{
			DbControl = _LL;
            tName = AppGlobals.HTmpTbl;
		}
        /// <summary>
        /// The AutoCommit flag is handled by the TableBase constructor.
        /// </summary>
        public TempTable(bool _AutoCommit) : base(_AutoCommit)
		{
            tName = AppGlobals.HTmpTbl;
		}
        public TempTable(InventoryCalculator _LL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _LL;
            tName = AppGlobals.HTmpTbl;
		}
    }
} // end namespace
