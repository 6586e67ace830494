/*
 * Holds one allocation row as a mutable value type: a flat set of string, int and decimal fields,
 * a Clear method that writes a fixed default into every field, and an All property that returns a
 * copy. Because it is a struct, assignment and parameter passing copy all fields. No field is an
 * array or other mutable reference, so a copy shares no changeable state with its source. A record
 * made with default or new has null strings and zero numbers until Clear runs.
 */
namespace AlneNix
{
    //----- ここからＤＢ対応レコード -----
    public struct AllocationTransactionRecord
    {
        public string DKubu;
        public int AStatus;
        public string POrder;
        public int PEda;
        public int KBan;
        public int Bun;

        public string Code;
        public string AKubu, AKubu2;
        /// <summary>
        /// Jitu, FuryouVol and Jitu0 start at 0 after Clear here. TAActRc.Clear, which has the same
        /// field list, starts them at -999, so code that tests for a cleared value must match the
        /// type it holds.
        /// </summary>
        public decimal Jitu, FuryouVol, Jitu0;
        public string VCode;
        public string Bumo;
        public string Vendor;
        public string Hokan;

        public string Moto;
        public string NextBumo;
        public int Ema;
        public string PDate;

        public decimal DTime, STime;

        public string JCode;
        public string WCode;

        public int Hand;

        public int PickKu, SPickKu;
        public string ApproveKey;
        public string Approver;
        public string ApproveDate;
        public int DoFukusuu;
        public int DoSeiban;
        public int LinkSlip;
        public int DoRirekiOya;
        public int DoRirekiKo;

        /// <summary>
        /// These dates are strings, not DateTime, so Clear leaves them empty rather than at a
        /// DateTime default.
        /// </summary>
        public string YDate, DDate, GDDate, IDate;

        public string BDate, BTime, FDate, FTime;
        public decimal MinasiZaik;
        public decimal Haiki;
        public decimal ADTime, ATime, VMTime;

        public string LotName, Opt, Rev;

        public decimal APrice, HPrice, KounyuuGaku;
        /// <summary>
        /// CRate is the only decimal that Clear sets to 1 instead of 0.
        /// </summary>
        public decimal Tax, Rate, CRate;

        public string OyaCode;

        //--------------------------
        //     原因を探すため
        //--------------------------
        public string iPOrder;
        public int iEda;
        public int iBun;

        //-----------------------------------
        //     欠品時に、代替えを探すため
        //-----------------------------------
        public string Kubu;
        public string GDate;

        //--------------------------
        //     変更前の記憶用
        //--------------------------

        public int HID;
        public string Seiban;
        public int BEda, JEda, Kahi, ItemKubu, DKaku, Himoku;

        public string Tani;
        public decimal MTime, MPrice, MGaku, HVol;

        public int SeibHku, HikiKu;
        public decimal PickVol, Need;

        public string CCode;
        public string Cust;

        public int RStatus;

        public int SLevel;

        public string CDate, NDate, HDate;
        public decimal CVol, KVol, Price, UriageGaku;
        public string Nouba;
        public string JDate;
        public string Eigyou;
        public decimal Discount;

        public string Note, SysNote;
        public string EResult;

        public int ZID;
        public int AID;

        public int KEda;
        public decimal KVol0;
        public int BID;

        /// <summary>
        /// InputDate is a decimal rather than a date string; Clear resets it to 0.
        /// </summary>
        public decimal InputDate;

        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			// Clear must be called on the variable that owns the data: calling it on the value
			// returned by All resets only that temporary copy. After it runs, no string field is
			// null.
			DKubu = "";
			AStatus = 0;
			POrder = "";
			PEda = 0;
			KBan = 0;
			Bun = 0;
			Code = "";
			AKubu = "";
			AKubu2 = "";
			Jitu = 0;
			FuryouVol = 0;
			Jitu0 = 0;
			VCode = "";
			Bumo = "";
			Vendor = "";
			Hokan = "";
			Moto = "";
			// NextBumo is reset to the shared AppGlobals.NotNextBumo constant rather than to an
			// empty string, so a cleared record compares equal to that constant.
			NextBumo = AppGlobals.NotNextBumo;
			Ema = 0;
			PDate = "";
			DTime = 0;
			STime = 0;
			JCode = "";
			WCode = "";
			Hand = 0;

			PickKu = 0;
			SPickKu = 0;
			Need = 0;
			ApproveKey = "";
			Approver = "";
			ApproveDate = "";
			DoFukusuu = 0;
			DoSeiban = 0;
			LinkSlip = 0;
			DoRirekiOya = 0;
			DoRirekiKo = 0;
			YDate = "";
			DDate = "";
			GDDate = "";
			IDate = "";
			BDate = "";
			BTime = "";
			FDate = "";
			FTime = "";
			MinasiZaik = 0;
			Haiki = 0;
			ADTime = 0;
			ATime = 0;
			VMTime = 0;
			LotName = "";
			Opt = "";
			Rev = "";
			APrice = 0;
			HPrice = 0;
			KounyuuGaku = 0;
			Tax = 0;
			Rate = 0;
			CRate = 1;
			OyaCode = "";
			iPOrder = "";
			iEda = 0;
			iBun = 0;
			Kubu = "";
			GDate = "";
			HID = 0;
			Seiban = "";
			BEda = 0;
			JEda = 0;
			Kahi = 0;
			ItemKubu = 0;
			DKaku = 0;
			Himoku = 0;
			Tani = "";
			MTime = 0;
			MPrice = 0;
			MGaku = 0;
			HVol = 0;
			SeibHku = 0;
			HikiKu = 0;
			PickVol = 0;
			Need = 0;
			CCode = "";
			Cust = "";
			RStatus = 0;
			SLevel = 0;
            CDate = "";
            NDate = "";
            HDate = "";
            CVol = 0;
			KVol = 0;
			Price = 0;
			UriageGaku = 0;
			Nouba = "";
			JDate = "";
			Eigyou = "";
			Discount = 0;
			Note = "";
			SysNote = "";
            EResult = "";
            ZID = 0;
			AID = 0;
			KEda = 0;
			KVol0 = 0;
			BID = 0;
			InputDate = 0;
			InputUser = "user";            // このレコードをUpdateした人を記録する
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public AllocationTransactionRecord All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
    }
    //----- ここまでＤＢ対応レコード -----
}
