/*
 * Holds a record with eight decimal fields between its identifying strings and its note fields.
 * Clear writes defaults into every field, and All returns a copy that shares no mutable state with
 * the original.
 */
namespace AlneNix
{
    public struct LaborCostRecord
    {
        public string Code;     // FK to Items
        public string WCode;     // FK to Works
        public string Vendor;
        public int KBan;        // PK
        public decimal DTime, STime, DTSum, DanSuu, ADTime, SouTime, SousuuIn, ATime;
        public string Note, SysNote;
        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			Code = "";
			WCode = "NONE";
			// Vendor takes AppStartup.Network.DefaultBumo as it stands when Clear runs, so a
			// cleared record depends on that value being set up first.
			Vendor = AppStartup.Network.DefaultBumo;
			KBan = 0;
			DTime = 0;
			STime = 0;
            DTSum = 0;
            DanSuu = 0;
			ADTime = 0;
			SouTime = 0;
			SousuuIn = 0;
			ATime = 0;
			Note = "";
			SysNote = "";
			InputDate = 0;
			InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public LaborCostRecord All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
}
