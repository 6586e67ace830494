/*
 * Holds one record keyed by DID as a value type. It has string, int and decimal fields, a Clear
 * that writes fixed defaults into every field, and an All property that returns a copy with no
 * shared mutable state. Many of its field names, such as POrder, PEda, KBan, Seiban and KoutHiki,
 * also appear in TSlipRc.
 */
namespace AlneNix
{
	// ----- ここからＤＢ対応レコード -----
	public struct TDenpRc
	{
		public int DID;                     // PK

		public string Bumo;
		public string Vendor;
		public string DesName;
        
		public string Code;
		public string POrder;                    // POrder
		public int PEda;                        // PEda
		public int KBan;

		public decimal KVol;

		public string NDate;

		public int Ema;

		public string Opt;

		public string Seiban;
		public int BEda;
		public decimal HVol;
		public decimal DTime, STime;

		public decimal Rate, CRate;

		public string VCode;

		public int TID;

		public decimal Price;

		public decimal Tax;

		public string Hokan;

		public string JCode;

		public string WCode;
		public string NextBumo;
		public decimal CVol;

        public string Rev;
		public int DoFukusuu;
		public int DoSeiban;
		public int DoRirekiOya;
		public int DoRirekiKo;

		public int PickKu;

		public int CJyun;

		public int Hand;

		public int KoutHiki;

		public string Note, SysNote;
		public string PDate;
		public string YDate;

		public string PSumi;
		public string GSumi;

		public string ApproveKey;

		public string Approver;
		public string ApproveDate;

		public int Himoku;
		public string UserID;

		public decimal InputDate;
		public string InputUser;
		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			DID = 0;
			Bumo = "";
			Vendor = "";
			DesName = "";
			Code = "";
			POrder = "";
			PEda = 0;
			KBan = 0;
			KVol = 0;
			NDate = "";
			Ema = 0;
			Opt = "";
			Seiban = "";
			BEda = 0;
			HVol = 0;
			DTime = 0;
			STime = 0;
			Rate = 0;
			// CRate starts at 1.0M while Rate starts at 0, the same pair of defaults that
			// TSlipRc.Clear and TSActRc.Clear use.
			CRate = 1.0M;
			VCode = "";
			TID = 0;
			Price = 0;
			Tax = 0;
			Hokan = "";
			JCode = "";
			// WCode defaults to the literal "NONE" and NextBumo to AppGlobals.NotNextBumo, so a
			// cleared record compares equal to those values rather than to an empty string.
			WCode = "NONE";
			NextBumo = AppGlobals.NotNextBumo;
			CVol = 0;
			Rev = "";
			DoFukusuu = 0;
			DoSeiban = 0;
			DoRirekiOya = 0;
			DoRirekiKo = 0;
			PickKu = 0;
			CJyun = 0;
			Hand = 0;
			// KoutHiki is the only int that Clear sets to a nonzero value, 1.
			KoutHiki = 1;
			Note = "";
			SysNote = "";
			PDate = "";
			YDate = "";
			PSumi = "";
			GSumi = "";
			ApproveKey = "";
			Approver = "";
			ApproveDate = "";
			Himoku = 0;
			UserID = "";
			InputDate = 0;
			InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TDenpRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
	// ----- ここまでＤＢ対応レコード -----
}
