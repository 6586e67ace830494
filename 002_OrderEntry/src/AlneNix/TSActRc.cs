/*
 * Holds one record, starting with POrder, PEda, KBan and Bun, as a value type. Clear writes fixed
 * defaults into every field, and All returns a copy with no shared mutable state. GetHikiZan is
 * the one computed member: it reads Jitu0, TUVol and KariUVol and returns what remains after
 * subtracting the latter two, without changing the record.
 */
namespace AlneNix
{
    // ----- ここからＤＢ対応レコード -----
    public struct TSActRc
    {
        public string POrder;
        public int PEda;
        public int KBan;
        public int Bun;

        public string Code;

        public string Bumo;
        public string Vendor;
        public string WMan;

        public string AKubu, AKubu2;

        public decimal Jitu, Jitu0;
        public string IDate;
        public string BDate, BTime;
        public string FDate, FTime;

        public decimal ADTime, ATime, VMTime;

        public int SetTAct;
        public decimal Tax, Rate, CRate;

        public string LotName;
        public string Note, SysNote;

        public int Keiri;

        public decimal APrice, KounyuuGaku;
        public string WCode;
        public string Rev;

        public string VCode;
        public string Hokan;
        public decimal MinasiZaik;
        /// <summary>
        /// TUVol and KariUVol are the two amounts GetHikiZan subtracts from Jitu0; Clear sets both
        /// of them, and HVol, to 0.
        /// </summary>
        public decimal HVol, TUVol, KariUVol;

        public decimal Haiki;
        public decimal FuryouVol;

        public int DoSeiban;
        public int DoRirekiOya;
        public int DoRirekiKo;

        public string GDate;

        public int WAtrn;
        public string PayOrder;
        public int Himoku;
        public string GDDate;

        public decimal InputDate;

        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
        {
            POrder = "";
            PEda = 0;
            KBan = 0;
            Bun = 0;
            Code = "";
            Bumo = "";
            Vendor = "";
            WMan = "";
            AKubu = "";
            AKubu2 = "";
            Jitu = 0;
            Jitu0 = 0;
            IDate = "";
            BDate = "";
            BTime = "";
            FDate = "";
            FTime = "";
            ADTime = 0;
            ATime = 0;
            VMTime = 0;
            SetTAct = 0;
            Tax = 0;
            Rate = 0;
            CRate = 1.0M;
            LotName = "";
            Note = "";
            SysNote = "";
            Keiri = 0;
            APrice = 0;
            KounyuuGaku = 0;
            // WCode defaults to "NONE" and CRate to 1.0M, unlike the zero and empty defaults of
            // the other fields.
            WCode = "NONE";
            Rev = "";
            VCode = "";
            Hokan = "";
            MinasiZaik = 0;
            HVol = 0;
            TUVol = 0;
            KariUVol = 0;
            Haiki = 0;
            FuryouVol = 0;
            DoSeiban = 0;
            DoRirekiOya = 0;
            DoRirekiKo = 0;
            GDate = "";
            WAtrn = 0;
            PayOrder = "";
            Himoku = 0;
            GDDate = "";
            InputDate = 0;
            InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TSActRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
		#region DB Query
		public decimal GetHikiZan()
		{
			// This is plain subtraction with no floor at zero. Jitu0 = 100, TUVol = 30 and
			// KariUVol = 20 give 50, while TUVol = 90 with the same other values gives -10.
			// Callers therefore get a negative remainder when the two subtracted amounts exceed
			// Jitu0. On a cleared record all three are 0, so the result is 0.
			return Jitu0 - TUVol - KariUVol;
		}
		#endregion
	}
	// ----- ここまでＤＢ対応レコード -----
}
