/*
 * Holds a record as a value type. Clear writes defaults into each field, and All returns a copy
 * that shares no mutable state, since every field is a string, int or decimal.
 */
namespace AlneNix
{
	public struct TTankRc
	{
		public int TID;                     // 単価Index
		public string Code;                  // FK品目コード
		public string VCode;
		public string Vendor;
		public string WCode;
		public string MakerName;
		public string TDate, EDate;         // 開始＆終了日

		public decimal TVol;
		public int TEMA;
		public decimal SPrice;
		public decimal Price;
		public decimal TaxRate;              // 消費税率
		public int TaxKubu;                 // 消費税区分
		public decimal SouKingaku;           // 表示用合計金額
		public decimal SousuuIn;             // 受入数累計

		public decimal APrice;

		public string Hokan;

		public string Note, SysNote;         // 備考
		public decimal InputDate;
		public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
            TID = 0;
            Code = "";
            VCode = "";
            Vendor = "";
            WCode = "NONE";
            MakerName = "";
            // TDate and EDate default to the fixed strings "000000011" and "999999991", not to
            // empty strings. A cleared record therefore carries a nonempty pair, and TCurrRc.Clear
            // uses the same TDate string.
            TDate = "000000011";
            EDate = "999999991";
            TVol = 0;
            TEMA = 0;
            SPrice = 0;
            Price = 0;
            TaxRate = 0;
            // TaxKubu defaults to 1 while TaxRate stays 0.
            TaxKubu = 1;
            SouKingaku = 0;
            SousuuIn = 0;
            APrice = 0;
            Hokan = "";
            Note = "";
            SysNote = "";
            InputDate = 0;
            InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TTankRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
}
