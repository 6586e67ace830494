using NonMailNet;

namespace AlneNix
{
	// TXｱﾌﾟﾘｹｰｼｮﾝ標準 （在庫出力テーブル） InventoryTableBase

    // 汎用API
	public class InventoryTable : InventoryTableBase
	{
        public InventoryTable() 
        {
            tName = AppGlobals.ZaisTbl;
        }
        /// <summary>
        /// The given ledger replaces DbControl after base construction.
        /// </summary>
        public InventoryTable(InventoryCalculator _LL)
		{
			DbControl = _LL;
            tName = AppGlobals.ZaisTbl;
		}
        /// <summary>
        /// The AutoCommit flag goes to the InventoryTableBase constructor.
        /// </summary>
        public InventoryTable(bool _AutoCommit) : base(_AutoCommit)
		{
            tName = AppGlobals.ZaisTbl;
		}
        public InventoryTable(InventoryCalculator _LL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _LL;
            tName = AppGlobals.ZaisTbl;
		}
    }
} // end namespace
