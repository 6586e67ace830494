/*
 * Holds a record as a value type. Clear writes defaults into each field, and All returns a copy
 * that shares no mutable state, since every field is a string, int or decimal.
 */
namespace AlneNix
{
    //----- ここからＤＢ対応レコード -----
    public struct TWorkRc
    {
        public string WCode, WName;
        public string Vendor;

        public decimal Lead;

        public decimal Kouki;
        public decimal TaniKouki;

        public int Kensa;
        public string KDesName;
        public decimal Furyou;
        public int Himoku;
        public string Note, SysNote;
        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			WCode = "";
			WName = "";
			Vendor = "";
			Lead = 0;
			// Kouki is the only field that Clear sets to a nonzero number, 1; TaniKouki beside it
			// starts at 0.
			Kouki = 1;
			TaniKouki = 0;
			Kensa = 0;
			KDesName = "";
			Furyou = 0;
			Himoku = 0;
			Note = "";
			SysNote = "";
			InputDate = 0;
			InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TWorkRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
}
