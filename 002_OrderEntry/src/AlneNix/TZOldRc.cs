/*
 * Holds a record of many decimal fields plus string identifiers and dates as a value type. Clear
 * writes defaults into each field, and All returns a copy with no shared mutable state. Every
 * decimal starts at 0 after Clear.
 */
namespace AlneNix
{
    //----- ここからＤＢ対応レコード -----
    public struct TZOldRc
    {
		/// <summary>
		/// Y4MMDD is a string, and Clear empties it like the other date strings.
		/// </summary>
		public string Y4MMDD;
		public string Code;
		public string Rev;
		public int Jyogai;
		public string Hokan;
		public decimal Zaik, ZaikK, ZaikM, MinasiZaik, TMIn, TMOut, TMOIn, TMOOut, TMHiki;
		public decimal TMOHiki, TMKigenOut;
		public decimal ChakushuZaik;
		public decimal SikaZaik, TanaZen, ZaikTana, SousuuIn, SousuuOut, ASumPrice, ATumiPrice;
		public decimal TeikaSAct, TeikaTank, TeikaJika, TeikaBaik, TeikaRAct, Teika;
		public string TeikaFrom;
		public decimal TeikaTumi, SouKingaku, SouTumiKingaku, SouOutKinGaku;
		public string Saigo, Genka;
		public string FinalInDate, FinalOutDate;       // 最終入庫＆出庫日
		public string TanaSDate;
		public string ZenTanaDate;
		public string Note, SysNote;
		public decimal InputDate;
		public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			Y4MMDD = "";
			Code = "";
			Rev = "";
			Jyogai = 0;
			// Hokan and Genka both take AppStartup.Network.DefaultBumo as it stands each time
			// Clear runs, so a cleared record holds whatever that property returns at that moment.
			// The other strings are emptied.
			Hokan = AppStartup.Network.DefaultBumo;
			Zaik = 0;
			ZaikK = 0;
			ZaikM = 0;
			MinasiZaik = 0;
			TMIn = 0;
			TMOut = 0;
			TMOIn = 0;
			TMOOut = 0;
			TMHiki = 0;
			TMOHiki = 0;
			TMKigenOut = 0;
			ChakushuZaik = 0;
			SikaZaik = 0;
			TanaZen = 0;
			ZaikTana = 0;
			SousuuIn = 0;
			SousuuOut = 0;
			ASumPrice = 0;
			ATumiPrice = 0;
			TeikaSAct = 0;
			TeikaTank = 0;
			TeikaJika = 0;
			TeikaBaik = 0;
			TeikaRAct = 0;
			Teika = 0;
			TeikaFrom = "";
			TeikaTumi = 0;
			SouKingaku = 0;
			SouTumiKingaku = 0;
			SouOutKinGaku = 0;
            Saigo = "";
            Genka = AppStartup.Network.DefaultBumo;
            FinalInDate = "";
            FinalOutDate = "";
            TanaSDate = "";
            ZenTanaDate = "";
            Note = "";
            SysNote = "";
            InputDate = 0;
            InputUser = "";
        }

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TZOldRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
}
