using System;

namespace AlneNix
{
	public partial class InventoryCalculator : SqlBuilder
	{
		// The state part of CalcContext: the record sets and per-run values that
		// CalcAPriceZaik (InventoryCalculator.StockPrices.cs) sets and the Apply* steps
		// (InventoryCalculator.StockPosting.cs) read and write.
		private sealed partial class CalcContext
		{
			public InventoryCalculator Owner;
			public StockEntity LinkRecord;
			public ActTable2 ActRecords;
			public RActTable PriceRecords;
			public PActBusiness ReadRecords;
			public ActTable PriceRows;

			public int HikiCount;
			public string KeyJ = "";
			public string ColumnPrefix = "";
			public string ExtraWhere = "";
			public string FromDate = "";
			public string ToDate = "";
			public Func<string, int, int, string, bool> IsSeikiPredicate;

			public string Kubu = "";
			public string CodeQ = "";
			public string CodeR = "";
			public string CodeS = "";
			public string CodeV = "";
			public string CodeW = "";
			public decimal LineQuantity;
			public decimal AmountG;
			public decimal AmountM;
			public decimal AmountN;
			public decimal AmountT;
		}
	}
}
