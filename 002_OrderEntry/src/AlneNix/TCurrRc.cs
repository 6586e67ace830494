/*
 * Holds a record of string, decimal and int fields. Clear writes defaults into each field, and All
 * returns a copy that shares no mutable state.
 */
namespace AlneNix
{
    //----- 構造体 初期値指定 -----
    public struct TCurrRc
    {
        public string Curre;
        public string TDate;
        public decimal CRateS, CRateF;
        public string COpe;
        public int CPointT, CPointG;
        public string Note, SysNote;
        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			Curre = "";
			// TDate defaults to the fixed string "000000011" rather than to an empty string;
			// TTankRc.Clear uses the same value for its TDate.
			TDate = "000000011";
			CRateS = 1;
			CRateF = 1;
			COpe = "*";
			CPointT = 0;
			CPointG = 0;
			Note = "";
			SysNote = "";
			InputDate = 0;
			InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TCurrRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
    }
}
